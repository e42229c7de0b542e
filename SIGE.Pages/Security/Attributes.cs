using System;
using QuabeLor.Pages.Enums;

namespace SIGE.Business.Apps.Security
{
    /// <summary>The action needs the operator's permission named by <see cref="SecurityKey"/> (checked by the authorization filter).</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, AllowMultiple = true)]
    public class SecureAttribute : Attribute
    {
        public SecureAttribute(string securityKey)
        {
            SecurityKey = securityKey;
            ReturnResultType = ActionResultType.View;
        }

        public SecureAttribute(string securityKey, ActionResultType returnResultType) : this(securityKey)
        {
            ReturnResultType = returnResultType;
        }

        public string SecurityKey { get; private set; }
        /// <summary>How a refusal answers: a view, a Result as JSON, or a grid's DataSourceResult.</summary>
        public ActionResultType ReturnResultType { get; set; }
    }
}

namespace SIGE.Pages
{
    /// <summary>The action needs the workstation's hardware interface (a "hostname" cookie naming a known posto).</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
    public class HardwareInterfaceRequiredAttribute : Attribute
    {
        public HardwareInterfaceRequiredAttribute() { ReturnResultType = ActionResultType.View; }

        public ActionResultType ReturnResultType { get; set; }
    }
}
