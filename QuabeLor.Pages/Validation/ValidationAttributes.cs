using System;
using System.ComponentModel.DataAnnotations;

namespace QuabeLor.Pages.Validation
{
    /// <summary>A dotted IPv4 address, four numbers 0-255.</summary>
    public class IPv4Attribute : RegularExpressionAttribute
    {
        public IPv4Attribute() : base(@"^((25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)\.){3}(25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)$") { }
    }

    /// <summary>Required when the boolean property <see cref="PropertyName"/> of the same object is true.</summary>
    public class RequiredIfTrueAttribute : RequiredAttribute
    {
        public RequiredIfTrueAttribute(string propertyName) { PropertyName = propertyName; }

        public string PropertyName { get; private set; }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            return Equals(OtherValue(validationContext, PropertyName), true) ? base.IsValid(value, validationContext) : ValidationResult.Success;
        }

        internal static object OtherValue(ValidationContext context, string propertyName)
        {
            var property = context.ObjectType.GetProperty(propertyName);
            if (property == null) throw new ArgumentException("No property " + propertyName + " on " + context.ObjectType.Name);
            return property.GetValue(context.ObjectInstance, null);
        }
    }

    /// <summary>Required when the property <see cref="PropertyName"/> of the same object equals <see cref="Value"/>.</summary>
    public class RequiredIfEqualAttribute : RequiredAttribute
    {
        public RequiredIfEqualAttribute(string propertyName, object value)
        {
            PropertyName = propertyName;
            Value = value;
        }

        public string PropertyName { get; private set; }
        public object Value { get; private set; }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            return Equals(RequiredIfTrueAttribute.OtherValue(validationContext, PropertyName), Value) ? base.IsValid(value, validationContext) : ValidationResult.Success;
        }
    }

    /// <summary>A number greater than zero (e.g. the ID of a row chosen in a form); an empty value is left to [Required].</summary>
    public class PositiveNumberAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            return value == null || Convert.ToDecimal(value) > 0;
        }
    }

    /// <summary>Digits only (a tax number, a phone); an empty value is left to [Required].</summary>
    public class IsNumericAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            var texto = value == null ? "" : value.ToString().Trim();
            if (texto.Length == 0) return true;
            foreach (var c in texto)
                if (!char.IsDigit(c)) return false;
            return true;
        }
    }
}
