using System;
using System.ComponentModel;

namespace SIGE.Business.Enums
{
    public static class EnumTranslator
    {
        /// <summary>The value's [Description], else its name (its number when it has none).</summary>
        public static string Translate(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var description = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return description != null ? description.Description : value.ToString();
        }
    }
}
