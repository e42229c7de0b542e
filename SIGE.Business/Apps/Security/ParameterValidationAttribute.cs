using System;
using System.Reflection;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Apps.Security
{
    /// <summary>
    /// Marks an ID (an action parameter, a property, or a type whose instances are IDs) as one of a data filter's kind:
    /// the authorization filter refuses a value the operator's viewing permissions of that kind do not include.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Struct)]
    public class ParameterValidationAttribute : Attribute
    {
        public ParameterValidationAttribute(FilterTypes type) { Type = type; }

        public FilterTypes Type { get; private set; }

        public static ParameterValidationAttribute Get(Type type)
        {
            return type.GetCustomAttribute<ParameterValidationAttribute>(true);
        }

        public static ParameterValidationAttribute Get(PropertyInfo property)
        {
            return property.GetCustomAttribute<ParameterValidationAttribute>(true);
        }
    }
}
