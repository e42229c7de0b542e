using System.ComponentModel.DataAnnotations;

namespace QuabeLor.Pages.MVC
{
    /// <summary>The property is edited as a date (Html.Micro().LabelAndEditor writes a date picker).</summary>
    public class CDateAttribute : UIHintAttribute
    {
        public CDateAttribute() : base("Date") { }
    }

    /// <summary>The property is edited as a time of day.</summary>
    public class CTimeAttribute : UIHintAttribute
    {
        public CTimeAttribute() : base("Time") { }
    }

    /// <summary>The property is edited as a text of several lines.</summary>
    public class CTextAreaAttribute : UIHintAttribute
    {
        public CTextAreaAttribute() : base("MultilineText") { }
    }

    /// <summary>The property is edited as an amount of money.</summary>
    public class CCurrencyAttribute : UIHintAttribute
    {
        public CCurrencyAttribute() : base("Currency") { }
    }
}
