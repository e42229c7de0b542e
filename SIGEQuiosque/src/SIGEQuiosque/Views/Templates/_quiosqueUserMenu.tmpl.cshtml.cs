namespace SIGEQuiosque.Views.Templates
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using QuabeLor.Pages;
    using Kendo.Mvc.UI;
    using SIGE.Pages.Enums;
    using QuabeLor.Pages.HtmlHelpers;
    using Kendo.Mvc.UI.Fluent;
    using QuabeLor.Pages.MVC.Extensions;
    using QuabeLor.Core.Extensions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueUserMenu.tmpl.cshtml")]
    public class _quiosqueUserMenu_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _quiosqueUserMenu_tmpl()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Views\Templates\_quiosqueUserMenu.tmpl.cshtml"
            var today = SIGE.Business.Apps.App.DB2.Now;
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-user-menu-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-user-menu-page-container\" class=\"height100 quiosque-menu\"><" +
"/div>\r\n</script>\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-user-menu-content-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div class=\"menu-table-container k-content\">\r\n");

WriteLiteral("        ");

            
            #line 9 "..\..\Views\Templates\_quiosqueUserMenu.tmpl.cshtml"
      Write(Html.Raw(Html.Partial("_UserMenuTableLayout").ToHtmlString().ToKendoMvcClientTemplate()));

            
            #line default
            #line hidden
            WriteLiteral("\r\n    </div>\r\n    <div class=\"footer-container k-content\">\r\n        <div class=" +
"\"upper-container\"></div>\r\n        <div class=\"bottom-container\">\r\n            " +
"<div class=\"left-container center-vertical float-left\">\r\n                <div " +
"class=\"calendar-icon\">\r\n                    <div class=\"day-digit center\">\r\n      " +
"                  ");

            
            #line 16 "..\..\Views\Templates\_quiosqueUserMenu.tmpl.cshtml"
               Write(today.Day);

            
            #line default
            #line hidden
            WriteLiteral("\r\n                    </div>\r\n                </div>\r\n                <div" +
" class=\"date-field\">\r\n");

WriteLiteral("                    ");

            
            #line 20 "..\..\Views\Templates\_quiosqueUserMenu.tmpl.cshtml"
               Write(Html.Raw(today.ToString("dddd, MMMM yyyy", System.Threading.Thread.CurrentThread.CurrentCulture)));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                </div>\r\n            </div>\r\n\r\n");

            
            #line 23 "..\..\Views\Templates\_quiosqueUserMenu.tmpl.cshtml"
            if (SIGE.Business.Data.DOLicenca.IsValnotra() && SIGE.Business.Apps.App.Parametros.Gerais.ModoEmpresa)
            {

            
            #line default
            #line hidden
            WriteLiteral("           <div");

WriteLiteral(" class=\"right-container center-vertical float-right\"");

WriteLiteral(">\r\n             <img");

WriteLiteral(" class=\"logo-micro\"");

WriteAttribute("src", Tuple.Create(" src=\"", 1294), Tuple.Create("\"", 1350)
            
            #line 25 "..\..\Views\Templates\_quiosqueUserMenu.tmpl.cshtml"
, Tuple.Create(Tuple.Create("", 1300), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/images/microIconLogo.svg")
            
            #line default
            #line hidden
, 1300), false)
);

WriteLiteral(" style=\"max-width:90px\"");

WriteLiteral(" title=\"Quabelor\"");

WriteLiteral(" />\r\n           </div>\r\n");

            
            #line 27 "..\..\Views\Templates\_quiosqueUserMenu.tmpl.cshtml"
            }
            else
            {

            
            #line default
            #line hidden
            WriteLiteral("            <div");

WriteLiteral(" class=\"right-container center-vertical float-right\"");

WriteLiteral(">\r\n               <img");

WriteLiteral(" class=\"logo-micro\"");

WriteAttribute("src", Tuple.Create(" src=\"", 1540), Tuple.Create("\"", 1599)
            
            #line 29 "..\..\Views\Templates\_quiosqueUserMenu.tmpl.cshtml"
, Tuple.Create(Tuple.Create("", 1546), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/images/Logo_Inovar_hrzt.svg")
            
            #line default
            #line hidden
, 1546), false)
);

WriteLiteral(" style=\"max-width:200px\"");

WriteLiteral(" title=\"Inovar+\"");

WriteLiteral(" />\r\n            </div>\r\n");

            
            #line 31 "..\..\Views\Templates\_quiosqueUserMenu.tmpl.cshtml"
            }

            
            #line default
            #line hidden
            WriteLiteral("\r\n            <div class=\"clear\"></div>\r\n        </div>\r\n    </div>\r\n</script" +
">\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function _userMenuViewShownCallback() {\r\n        quabelor.quiosque.functiona" +
"lityBar.hideBar();\r\n        quabelor.quiosque.HandleMensagensPath.updateMensagensN" +
"ovasfields();\r\n        quabelor.quiosque.HandlePedirDocumentos.updatePedirDocu" +
"mentosNovosfields();\r\n        var user = quabelor.getSessionObject(\"POSUserInSess" +
"ion\");\r\n        var userContaTipo = quabelor.getSessionObject(\"POSUserContaTipoS" +
"elected\");\r\n        var tr = $(\".item-func-opcoes\");\r\n        if (user != null) {" +
"\r\n\r\n            if (user.IsOperadorQuiosque) {\r\n                tr.addClass(\"no" +
"-background-image\");\r\n                tr.removeClass(\"no-menu-item\");\r\n              " +
"  tr.removeClass(\"item-sem-permissao\");\r\n            }\r\n            else {\r\n   " +
"             tr.removeClass(\"no-background-image\");\r\n                tr.addClass" +
"(\"no-menu-item\");\r\n                tr.addClass(\"item-sem-permissao\");\r\n         " +
"   }\r\n\r\n\r\n            // actualiza o saldo\r\n            quabelor.logica.UserSessi" +
"onUpdateSaldo();\r\n\r\n            $(\"#quiosque-functionality-bar-wrapper\").find(\"" +
".functionality-bar\").css(\"visibility\", \"\");\r\n\r\n            if (");

            
            #line 61 "..\..\Views\Templates\_quiosqueUserMenu.tmpl.cshtml"
          Write(SIGE.Business.Apps.App.Parametros.Acessos.RegistaAssiduidade.ToString().ToLower());

            
            #line default
            #line hidden
            WriteLiteral(@"!= true ||
                typeof user.Tipo !== 'undefined' && (user.Tipo == '-5' || user.Tipo == '-2')) {
                $("".item-func-assiduidade"").addClass(""item-sem-permissao"").addClass(""no-background-image"");
            }
            else {
                $("".item-func-assiduidade"").removeClass(""item-sem-permissao"").removeClass(""no-background-image"");
            }

            var topBarCarregarButton = document.getElementById(""top-bar-carregar-button"");

            if (userContaTipo.value != 1) { /*apenas apresenta a opção de carregar para contas normais*/
                $("".item-func-carregar"").addClass(""item-sem-permissao"").addClass(""no-background-image"");
                topBarCarregarButton.style.display = ""none"";
            }
            else {
                $("".item-func-carregar"").removeClass(""item-sem-permissao"").removeClass(""no-background-image"");
                topBarCarregarButton.style.display = ""inline-block"";
            }

            if (");

            
            #line 79 "..\..\Views\Templates\_quiosqueUserMenu.tmpl.cshtml"
          Write(SIGE.Business.Apps.App.Parametros.Quiosque.QuiosqueRefeicoes.ToString().ToLower());

            
            #line default
            #line hidden
            WriteLiteral(@" == false) {
                $("".item-func-marcarrefeicoes"").addClass(""item-sem-permissao"").addClass(""no-background-image"");
            }
            else {
                $("".item-func-marcarrefeicoes"").removeClass(""item-sem-permissao"").removeClass(""no-background-image"");
            }

            if (");

            
            #line 87 "..\..\Views\Templates\_quiosqueUserMenu.tmpl.cshtml"
          Write(SIGE.Business.Apps.App.Parametros.Quiosque.QuiosqueHorario.ToString().ToLower());

            
            #line default
            #line hidden
            WriteLiteral(@" == false) {
                $("".item-func-horario"").addClass(""item-sem-permissao"").addClass(""no-background-image"");
            }
            else {
                $("".item-func-horario"").removeClass(""item-sem-permissao"").removeClass(""no-background-image"");
            }

            if (");

            
            #line 95 "..\..\Views\Templates\_quiosqueUserMenu.tmpl.cshtml"
          Write(SIGE.Business.Apps.App.Parametros.Quiosque.QuiosqueAlterarPIN.ToString().ToLower());

            
            #line default
            #line hidden
            WriteLiteral(@" == false) {
                $("".item-func-alterarpin"").addClass(""item-sem-permissao"").addClass(""no-background-image"");
            }
            else {
                $("".item-func-alterarpin"").removeClass(""item-sem-permissao"").removeClass(""no-background-image"");
            }

            if (");

            
            #line 103 "..\..\Views\Templates\_quiosqueUserMenu.tmpl.cshtml"
          Write(SIGE.Business.Apps.App.Parametros.Quiosque.QuiosqueAcessos.ToString().ToLower());

            
            #line default
            #line hidden
            WriteLiteral(@" == false) {
                $("".item-func-acessos"").addClass(""item-sem-permissao"").addClass(""no-background-image"");
            }
            else {
                $("".item-func-acessos"").removeClass(""item-sem-permissao"").removeClass(""no-background-image"");
            }

            if (");

            
            #line 111 "..\..\Views\Templates\_quiosqueUserMenu.tmpl.cshtml"
          Write(SIGE.Business.Apps.App.Parametros.Quiosque.QuiosqueMensagens.ToString().ToLower());

            
            #line default
            #line hidden
            WriteLiteral(@" == false) {
                $("".item-func-mensagens"").addClass(""item-sem-permissao"").addClass(""no-background-image"");
            }
            else {
                $("".item-func-mensagens"").removeClass(""item-sem-permissao"").removeClass(""no-background-image"");
            }

            if (");

            
            #line 119 "..\..\Views\Templates\_quiosqueUserMenu.tmpl.cshtml"
          Write(SIGE.Business.Apps.App.Parametros.Quiosque.QuiosqueComprarProdutos.ToString().ToLower());

            
            #line default
            #line hidden
            WriteLiteral(@" == false) {
                $("".item-func-comprar"").addClass(""item-sem-permissao"").addClass(""no-background-image"");
            }
            else {
                $("".item-func-comprar"").removeClass(""item-sem-permissao"").removeClass(""no-background-image"");
            }

            if (");

            
            #line 127 "..\..\Views\Templates\_quiosqueUserMenu.tmpl.cshtml"
          Write(SIGE.Business.Apps.App.Parametros.Quiosque.QuiosquePedirDocumentos.ToString().ToLower());

            
            #line default
            #line hidden
            WriteLiteral(@" == false) {
                $("".item-func-pedirdocumentos"").addClass(""item-sem-permissao"").addClass(""no-background-image"");
            }
            else {
                $("".item-func-pedirdocumentos"").removeClass(""item-sem-permissao"").removeClass(""no-background-image"");
            }

            if (");

            
            #line 135 "..\..\Views\Templates\_quiosqueUserMenu.tmpl.cshtml"
          Write(SIGE.Business.Apps.App.Parametros.Quiosque.QuiosqueAssociarCartao.ToString().ToLower());

            
            #line default
            #line hidden
            WriteLiteral(@" == false) {
                $("".item-func-associarcartao"").addClass(""item-sem-permissao"").addClass(""no-background-image"");
            }
            else {
                $("".item-func-associarcartao"").removeClass(""item-sem-permissao"").removeClass(""no-background-image"");
            }

        } else {
            _quiosqueRouter.navigate(""#"" + """);

            
            #line 140 "..\..\Views\Templates\_quiosqueUserMenu.tmpl.cshtml"
                                   Write(SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(QuiosqueRoutePaths.Empty));

            
            #line default
            #line hidden
            WriteLiteral("\");\r\n        }\r\n    }\r\n\r\n");

WriteLiteral("    ");

            
            #line 144 "..\..\Views\Templates\_quiosqueUserMenu.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-user-menu-template", "quabelor.quiosque.HandleUserMenuPath.renderHandleUserMenuPage", "", "_userMenuViewShownCallback", false));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n</script>");

        }
    }
}
