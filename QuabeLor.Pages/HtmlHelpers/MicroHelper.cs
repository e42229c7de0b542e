using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;

namespace QuabeLor.Pages.HtmlHelpers
{
    public static class HtmlExtensions
    {
        /// <summary>The form helpers of the pages (Html.Micro().LabelAndEditor(...)) and the touch screens' widgets (kiosk, point
        /// of sale).</summary>
        public static MicroHelper<TModel> Micro<TModel>(this HtmlHelper<TModel> html)
        {
            return new MicroHelper<TModel>(html);
        }
    }

    /// <summary>Writes a property's label and its editor: an input of the kind its type and editor attribute (CDate, CTime: Kendo's
    /// pickers; CTextArea, CCurrency) give, with the html attributes given and its validation message.</summary>
    public class MicroHelper<TModel> : CalteviaWidgetFactory
    {
        readonly HtmlHelper<TModel> _html;

        public MicroHelper(HtmlHelper<TModel> html) : base(html)
        {
            _html = html;
        }

        public IHtmlString LabelAndEditor<TValue>(Expression<Func<TModel, TValue>> expression, object htmlAttributes = null)
        {
            var metadata = ModelMetadata.FromLambdaExpression(expression, _html.ViewData);
            var attributes = new RouteValueDictionary(htmlAttributes);
            var value = attributes.ContainsKey("Value") ? attributes["Value"] : metadata.Model;
            attributes.Remove("Value");
            attributes["class"] = "form-control";
            var type = Nullable.GetUnderlyingType(metadata.ModelType) ?? metadata.ModelType;
            var hint = metadata.TemplateHint ?? metadata.DataTypeName;
            string texto = value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
            MvcHtmlString editor;
            if (hint == "MultilineText")
                editor = _html.TextAreaFor(expression, attributes);
            else if (hint == "Date" || hint == "Time") // Kendo's date and time pickers, which the pages read (data("kendoDatePicker"))
                editor = MvcHtmlString.Create(new Kendo.Mvc.UI.Fluent.InputBuilder(hint.ToLowerInvariant() + "picker", "kendo" + hint + "Picker")
                    .Name(ExpressionHelper.GetExpressionText(expression)).Value(value).HtmlAttributes(attributes).ToHtmlString());
            else
            {
                string inputType = "text";
                if (hint == "Currency" || type == typeof(decimal) || type == typeof(double) || type == typeof(int) || type == typeof(long)) inputType = "number";
                attributes["type"] = inputType;
                editor = _html.TextBox(ExpressionHelper.GetExpressionText(expression), texto, attributes);
            }
            return new HtmlString("<div class=\"form-group\">" + _html.LabelFor(expression) + editor + _html.ValidationMessageFor(expression) + "</div>");
        }
    }
}
