namespace SIGEQuiosque.Views.Templates
{
    using System.Web.Mvc.Html;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueLogin.tmpl.cshtml")]
    public class _quiosqueLogin_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _quiosqueLogin_tmpl()
        {
        }
        public override void Execute()
        {

WriteLiteral("\r\n\r\n");

            if (!SIGE.Business.Data.DOLicenca.IsValnotra())
            {
Write(Html.Partial("_LoginQuiosque"));
            }
            else
            {
Write(Html.Partial("_LoginBusiness"));
            }
        }
    }
}
