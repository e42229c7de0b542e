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
    using SIGE.Business.ViewModels;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueStandBy.tmpl.cshtml")]
    public class _quiosqueStandBy_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public _quiosqueStandBy_tmpl()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 4 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
var MenuMealsOptions = new MenuMealsOptions { Base = true, HoraFimMarcacao = "", ReadOnly = true, RefeicoesMultiplas = SIGE.Business.Data.DOUtilizador.HasRefeicoesMultiplas(SIGE.Business.Apps.App.Operador.UserId) };
            
            #line default
            #line hidden
            
            #line 5 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
string QRCodeAppRaw = new SIGE.Business.QRCode.QRCodeLoginApp(SIGE.Business.Enums.QRCodeTipos.Aplicacao, 0, SIGE.Business.Data.DOLicenca.SysID() + "_" + SIGE.Business.Apps.App.PostoID).GenerateBase64ToImageSrc();
            
            #line default
            #line hidden
            
            #line 6 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
string QRCodeApp = QRCodeAppRaw;
            
            #line default
            #line hidden
            
            #line 7 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
bool ManualEntrada = SIGE.Business.Apps.App.Parametros.Quiosque.QuiosqueEntradaManual;
            
            #line default
            #line hidden
            
            #line 8 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
var isValnotra = SIGE.Business.Data.DOLicenca.IsValnotra();
            
            #line default
            #line hidden
            WriteLiteral("\r\n<script");

WriteLiteral(" id=\"quiosque-standby-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-standby-page-container\"></div>\r\n</script>\r\n\r\n<script" +
"");

WriteLiteral(" id=\"hardwareState-status-content-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <iframe id=\"iframe\" src=\"http://localhost:12344/status\" frameborder=\"0\" style=" +
"\"overflow:hidden;overflow-x:hidden;overflow-y:hidden;height:55vh;width:100%;top:" +
"0px;left:0px;right:0px;bottom:0px\" height=\"100%\" width=\"100%\" ></iframe>\r\n</scrip" +
"t>\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-standby-content-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n\r\n    <div id=\"quiosque-standby\">\r\n        <table cellspacing=\"0\" class=\"main\">\r\n" +
"            <tr>\r\n                <td class=\"logo-title background-color\" colspan=\"" +
"2\" rowspan=\"2\">\r\n                <div id=\'quiosque-hardware-connection-status\'" +
" class=\'k-image hardware-connection-status connection-connecting\' onclick=\"hardwa" +
"reState()\"></div>\r\n                    <span class=\"sg-logo sg-logo-system\"></span" +
">\r\n                </td>\r\n                <td class=\"background-none\"></td>\r\n     " +
"           <td class=\"background-color\"></td>\r\n                <td class=\"backgr" +
"ound-none\"></td>\r\n                <td class=\"background-none\"></td>\r\n            <" +
"/tr>\r\n            <tr>\r\n                <td class=\"background-color\"></td>\r\n       " +
"         <td class=\"background-none\"></td>\r\n                <td class=\"icon-conta" +
"iner background-color\">\r\n");

            
            #line 36 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 36 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
                     if (SIGE.Business.Data.DOLicenca.IsValnotra() && SIGE.Business.Apps.App.Parametros.Gerais.TipoDeRefeicoes == SIGEBusiness.Enums.TipoRefeicoes.RefeicoesDeHorario)
                    {

            
            #line default
            #line hidden
            WriteLiteral("                        <button");

WriteLiteral(" id=\"ver-ementa\"");

WriteLiteral(">\r\n                            <span");

WriteLiteral(" class=\"sg-btn sg-btn-ementa\"");

WriteLiteral("></span>\r\n                        </button>\r\n");

            
            #line 39 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
                    }

            
            #line default
            #line hidden
            WriteLiteral("                </td>\r\n                <td class=\"background-none\"></td>\r\n" +
"            </tr>\r\n            <tr>\r\n                <td class=\"background-none\">" +
"</td>\r\n                <td class=\"background-none\"></td>\r\n                <td" +
" class=\"background-none\"></td>\r\n                <td class=\"background-color\"></" +
"td>\r\n                <td class=\"background-none\"></td>\r\n                <td cl" +
"ass=\"background-none\"></td>\r\n            </tr>\r\n            <tr>\r\n              " +
"  <td class=\"background-none\"></td>\r\n                <td class=\"background-none" +
"\"></td>\r\n                <td class=\"icon-container background-color\">\r\n");

            
            #line 54 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 54 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
                     if (isValnotra && ManualEntrada)
                    {

            
            #line default
            #line hidden
            WriteLiteral("                        <button");

WriteLiteral(" id=\"entrada-manual\"");

WriteLiteral(">\r\n                            <span");

WriteLiteral(" class=\"sg-btn sg-btn-entrada-manual\"");

WriteLiteral("></span>\r\n                        </button>\r\n");

            
            #line 57 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
                    }

            
            #line default
            #line hidden
            WriteLiteral("                </td>\r\n                <td class=\"background-none\"></td>\r\n" +
"                <td class=\"pass-card\">\r\n                    <p>\r\n");

WriteLiteral("                        ");

            
            #line 63 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
                   Write(Html.Raw(MioResources.Strings.Passa_o_teu_cartao.ToUpper()));

            
            #line default
            #line hidden
            WriteLiteral("<br />\r\n");

WriteLiteral("                        ");

            
            #line 64 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
                   Write(Html.Raw(MioResources.Strings.E_acede_ao_quiosque.ToUpper()));

            
            #line default
            #line hidden
            WriteLiteral("<br />\r\n\r\n");

            
            #line 66 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 66 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
                         if (!isValnotra && ManualEntrada)
                        {

            
            #line default
            #line hidden
            WriteLiteral("                             <button");

WriteLiteral(" id=\"entrada-manual\"");

WriteLiteral(" style=\"width: 95%;\"");

WriteLiteral(" >\r\n                                ENTRADA MANUAL\r\n                            <" +
"/button>\r\n");

            
            #line 70 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
                        }

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n                        <button class=\"venda-direta-button\" onclick=\"quabelor" +
".quiosque.standby.goToVendaDireta();\" style=\"display: none; width: 95%;\">\r\n");

WriteLiteral("                            ");

            
            #line 74 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
                       Write(MioResources.Strings.Aceder_a_venda_direta.ToUpper().Raw());

            
            #line default
            #line hidden
            WriteLiteral("\r\n                        </button>\r\n\r\n                    </p>\r\n             " +
"   </td>\r\n                <td class=\"pass-card\">\r\n                    <div style=" +
"\"display: flex; width: 100%; height: 100%; justify-content: space-around; align" +
"-items: center; flex-direction: column;\">\r\n                        <p style=\"pad" +
"ding-bottom: 0px!important;\">\r\n                            ACEDE ATRAVÉS DA APP\r\n" +
"                            <br>\r\n                        </p>\r\n                " +
"        <img src=\"");

            
            #line 84 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
                         Write(QRCodeApp);

            
            #line default
            #line hidden
            WriteLiteral("\" style=\"height: 130px;\" />\r\n                    </div>\r\n                " +
"</td>\r\n            </tr>\r\n            <tr>\r\n\r\n");

            
            #line 89 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
            if (SIGE.Business.Data.DOLicenca.IsValnotra() && SIGE.Business.Apps.App.Parametros.Gerais.ModoEmpresa)
            {

            
            #line default
            #line hidden
            WriteLiteral("                 <td");

WriteLiteral(" class=\"logo-quabelor background-color\"");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">\r\n                   <span");

WriteLiteral(" class=\"sg-logo-micro\"");

WriteLiteral("></span>\r\n                 </td>\r\n");

            
            #line 93 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
            }
            else
            {

            
            #line default
            #line hidden
            WriteLiteral("                <td");

WriteLiteral(" class=\"logo-quabelor background-color\"");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">\r\n                   <span");

WriteLiteral(" class=\"sg-logo-inovar\"");

WriteLiteral("></span>\r\n                </td>\r\n");

            
            #line 97 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
            }

            
            #line default
            #line hidden
            WriteLiteral("                <td class=\"background-none\"></td>\r\n                <td c" +
"lass=\"background-color\"></td>\r\n");

            
            #line 99 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
                
            
            #line default
            #line hidden
            
            #line 99 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
                 if (SIGE.Business.Data.DOLicenca.IsBRIBERIX())
                {

            
            #line default
            #line hidden
            WriteLiteral("                    <td");

WriteLiteral(" class=\"logo-cliente background-color\"");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(">\r\n                        <span");

WriteLiteral(" class=\"sg-logo-client\"");

WriteLiteral("></span>\r\n                    </td>\r\n");

            
            #line 102 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
                }

            
            #line default
            #line hidden
            WriteLiteral("            </tr>\r\n        </table>\r\n    </div>\r\n\r\n");

            
            #line 106 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
    if (SIGE.Business.Data.DOLicenca.IsValnotra())
    {
            
            #line default
            #line hidden
            
            #line 107 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
   Write(Html.Micro().ContainerOverFlowTouch(new QuabeLor.Pages.ViewModels.ContainerOverflowViewModel()
        {
            Id = "quiosque-ementa-standby",
            HtmlContent = Html.Partial("~/Views/MenuMeals/Index.cshtml", MenuMealsOptions).ToHtmlString().ToKendoMvcClientTemplate(),
            Duration = 500,
            ToClientTemplate = true
        }));

            
            #line default
            #line hidden
            
            #line 114 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
    }

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n</script>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\r\n\r\n    function closePop() {\r\n        $(\"#hardwareState-status\").data(\"ken" +
"doWindow\").close();\r\n    }\r\n\r\n\r\n    function hardwareState() {\r\n        quabelor" +
".ajax.blockCall(\"http://localhost:12344/status\", {}, null, { type: \"Get\", dataT" +
"ype: \"html\", contentType: \"text/plain\" })\r\n            .done(function (data) {\r\n\r" +
"\n                quabelor.widget.showWindowAjaxForm({\r\n                    windo" +
"wId: \"hardwareState-status\",\r\n                    windowTitle: \"Serviço do Hardw" +
"are\",\r\n                    formContentTemplateId: \"hardwareState-status-content-" +
"template\",\r\n                    maxWidth: 1050,\r\n                    width: \"60%\",\r" +
"\n                });\r\n\r\n                setTimeout(function () { closePop(); }, 1" +
"5000);\r\n\r\n            }).fail(function () {\r\n                quabelor.showAlertErro" +
"r(\"O serviço de hardware não está operacional.\");\r\n            });\r\n    }\r\n\r\n\r\n   " +
" function _standbyFirstTimeViewShownCallback() {\r\n        quabelor.quiosque.stand" +
"by.renderHandleStandbyPage();\r\n        quabelor.quiosque.standby.configureButton" +
"VendaDireta();\r\n    };\r\n\r\n    function _standbyMenuViewShownCallback() {\r\n     " +
"   quabelor.quiosque.functionalityBar.hideBar();\r\n    };\r\n\r\n");

WriteLiteral("    ");

            
            #line 144 "..\..\Views\Templates\_quiosqueStandBy.tmpl.cshtml"
Write(Html.Micro().SPAViewInit("quiosque-standby-template", "_standbyFirstTimeViewShownCallback", "", "_standbyMenuViewShownCallback", false));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n</script>\r\n\r\n");

        }
    }
}
