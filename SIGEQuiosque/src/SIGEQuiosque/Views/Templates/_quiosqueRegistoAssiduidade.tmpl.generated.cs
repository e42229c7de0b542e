namespace SIGEQuiosque.Views.Templates {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Kendo.Mvc;
    using Kendo.Mvc.UI;
    using QuabeLor.Pages;
    using QuabeLor.Pages.HtmlHelpers;
    using QuabeLor.Pages.MVC;
    using QuabeLor.Pages.MVC.Extensions;
    using QuabeLor.Pages.Resources;
    using QuabeLor.Pages.ViewModels;
    using CalteviaResources;
    using Newtonsoft.Json;
    using SIGE;
    using SIGE.Business;
    using SIGE.Business.Data2.Projections;
    using QuabeLor.Pages.Resources;
    using QuabeLor.Pages.HtmlHelpers;
    using Newtonsoft.Json.Linq;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Templates/_quiosqueRegistoAssiduidade.tmpl.cshtml")]
    public class _quiosqueRegistoAssiduidade_tmpl : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<object> {
        
        public _quiosqueRegistoAssiduidade_tmpl() {
        }
        public override void Execute() {
WriteLiteral("<script");

WriteLiteral(" id=\"quiosque-registo-assiduidade-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div id=\"quiosque-registo-assiduidade-container\"></div>\r\n</script>\r\n\r\n<style>\r\n" +
"    .assiduidade-user-photo {\r\n        width:60%!important;\r\n        margin-left" +
": auto;\r\n        margin-right: auto;\r\n        position: unset!important;\r\n   " +
" }\r\n    .ap-name {\r\n        color: black;\r\n        border: 3px solid #ff5200;" +
"\r\n        padding: 10px;\r\n    }\r\n</style>\r\n\r\n<script");

WriteLiteral(" id=\"quiosque-registo-assiduidade-form-template\"");

WriteLiteral(" type=\"text/x-kendo-template\"");

WriteLiteral(">\r\n    <div class=\"registo-assiduidade-content\">\r\n        ");

WriteLiteral(@"
        <div id=""quiosque-registo-assiduidade-user-personal-details"" class=""registo-assiduidade-user-personal-details"" data-bind=""visible: showUserInfo"">
            <div class=""info-container center-vertical"">
                <div class=""item"">
                    <div class=""info"">
                        <div class=""nome"" data-bind=""text: getnome""></div>
                        <div class=""grupo"" data-bind=""text: getgrupo""></div>
                        ");

WriteLiteral(@"
                    </div>
                    <div class=""foto"">
                        <img id=""user-photo-assiduidade"" class=""assiduidade-user-photo"" src="""" title="""" data-bind=""attr: { src: userPhoto }"" />
                    </div>
                </div>
                ");

WriteLiteral(@"
                <div class=""clear""></div>
                <div class=""info-container center-vertical"">
                    <div class=""ap-name"" data-bind=""text: getap""></div>
                </div>
            </div>
        </div>
        <p class=""button-navigation-container up"">
");

WriteLiteral("            ");

Write(((Kendo.Mvc.UI.Fluent.WidgetBuilderBase<Kendo.Mvc.UI.Button, Kendo.Mvc.UI.Fluent.ButtonBuilder>)((Kendo.Mvc.UI.Fluent.WidgetBuilderBase<Kendo.Mvc.UI.Button, Kendo.Mvc.UI.Fluent.ButtonBuilder>)((Kendo.Mvc.UI.Fluent.WidgetBuilderBase<Kendo.Mvc.UI.Button, Kendo.Mvc.UI.Fluent.ButtonBuilder>)((Kendo.Mvc.UI.Fluent.WidgetFactory)Kendo.Mvc.UI.HtmlHelperExtension.Kendo<object>(Html)).Button()).Name("quiosque-registo-assiduidade-saida-button").Content(CalteviaResources.Strings.Saida).ImageUrl(Url.Content("~/Content/icons/Quiosque/icone_saida.svg"))).HtmlAttributes(new {@class = "image-on-top saida-button"}).Events(e => e.Click("quabelor.quiosque.HandleRegistoAssiduidadePage.saida"))).ToClientTemplate());

WriteLiteral("\r\n");

WriteLiteral("            ");

Write(((Kendo.Mvc.UI.Fluent.WidgetBuilderBase<Kendo.Mvc.UI.Button, Kendo.Mvc.UI.Fluent.ButtonBuilder>)((Kendo.Mvc.UI.Fluent.WidgetBuilderBase<Kendo.Mvc.UI.Button, Kendo.Mvc.UI.Fluent.ButtonBuilder>)((Kendo.Mvc.UI.Fluent.WidgetBuilderBase<Kendo.Mvc.UI.Button, Kendo.Mvc.UI.Fluent.ButtonBuilder>)((Kendo.Mvc.UI.Fluent.WidgetFactory)Kendo.Mvc.UI.HtmlHelperExtension.Kendo<object>(Html)).Button()).Name("quiosque-registo-assiduidade-entrada-button").Content(CalteviaResources.Strings.Entrada).ImageUrl(Url.Content("~/Content/icons/Quiosque/icone_entrada.svg"))).HtmlAttributes(new {@class = "image-on-top entrada-button"}).Events(e => e.Click("quabelor.quiosque.HandleRegistoAssiduidadePage.entrada"))).ToClientTemplate());

WriteLiteral("\r\n        </p>\r\n        <p class=\"button-navigation-container down\">\r\n");

WriteLiteral("            ");

Write(((Kendo.Mvc.UI.Fluent.WidgetBuilderBase<Kendo.Mvc.UI.Button, Kendo.Mvc.UI.Fluent.ButtonBuilder>)((Kendo.Mvc.UI.Fluent.WidgetBuilderBase<Kendo.Mvc.UI.Button, Kendo.Mvc.UI.Fluent.ButtonBuilder>)((Kendo.Mvc.UI.Fluent.WidgetBuilderBase<Kendo.Mvc.UI.Button, Kendo.Mvc.UI.Fluent.ButtonBuilder>)((Kendo.Mvc.UI.Fluent.WidgetFactory)Kendo.Mvc.UI.HtmlHelperExtension.Kendo<object>(Html)).Button()).Name("quiosque-registo-assiduidade-cancelar-button").Content(QuabeLor.Pages.Resources.QuabeLorPages.Cancel).ImageUrl(Url.Content("~/Content/icons/Quiosque/icone_cancelar.svg"))).HtmlAttributes(new {@class = "image-on-top"}).Events(e => e.Click("quabelor.quiosque.HandleRegistoAssiduidadePage.cancelar"))).ToClientTemplate());

WriteLiteral("\r\n        </p>\r\n    </div>\r\n\r\n</script>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    quiosqueRegistoAssiduidadeViewModel = kendo.observable({\r\n        userInfoDete" +
"cted: null,     //ExtendedUserInfoSelected\r\n        userDetectedMoment: null,\r\n  " +
"      userPhoto: function () {\r\n            return getUserPhoto();\r\n        }," +
"\r\n        showUserInfo: function () {\r\n            if (this.get(\"userInfoDetecte" +
"d\") == null) {\r\n                return false;\r\n            } else {\r\n           " +
"     return true;\r\n            }\r\n        },\r\n        getnome: function () {\r\n  " +
"          return this.get(\"userInfoDetected.Name\");\r\n        },\r\n        getgrupo" +
": function () {\r\n            var groups = this.get(\"userInfoDetected.Groups\");\r\n   " +
"         if (groups != undefined && groups.length > 0)\r\n                return grou" +
"ps.join(\", \");\r\n            else\r\n                return \"-\";\r\n        },\r\n       " +
" getdate: function () {\r\n            var timeDetection = this.get(\"userDetectedMoment" +
"\");\r\n            var momentTime = moment(timeDetection);\r\n            if (moment" +
"Time != undefined)\r\n                return momentTime.format(\'D-MM-YYYY\');\r\n       " +
"     else\r\n                return \"-\";\r\n        },\r\n        gettime: function () {" +
"\r\n            var timeDetection = this.get(\"userDetectedMoment\");\r\n            var " +
"momentTime = moment(timeDetection);\r\n            if (momentTime != undefined)\r\n    " +
"            return momentTime.format(\'h:mm:ss\');\r\n            else\r\n              " +
"  return \"-\";\r\n        },\r\n        getap: function () {\r\n            var ap = micr" +
"oio.getSessionObject(\"AccessPointName\");\r\n            if (ap != null && ap != \"u" +
"ndefined\") {\r\n                return \"Ponto de acesso: \" + ap.toString();\r\n       " +
"     }\r\n            return \"Sem ponto de acesso configurado\";\r\n        }\r\n    });\r\n" +
"\r\n    function _registoAssiduidadeViewShownCallback() {\r\n        $(\"#quiosque-fun" +
"ctionality-bar-wrapper .functionality-bar\").find(\".functionality-bar-icon\").attr" +
"(\"src\", \"");

Write(Url.Content("~/Content/icons/Quiosque/icone_assiduidade.svg"));

WriteLiteral("\");\r\n        quabelor.quiosque.functionalityBar.showBar(quabelor.pos.parameters.Quios" +
"queSistema, \"assiduidade\",\r\n                \"");

Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(CalteviaResources.Strings.Registo_de_assiduidade));

WriteLiteral("\", \"item-func-assiduidade\");\r\n        quabelor.quiosque.HandleRegistoAssiduidad" +
"ePage.updateUserInfo(quabelor.getSessionObject(\"POSUserInSession\"));\r\n    }\r\n\r\n    fu" +
"nction getUserPhoto() {\r\n        var userInfo = quabelor.getSessionObject(\"POSUse" +
"rInSession\");\r\n        if (userInfo != null && userInfo != \"undefined\" && userIn" +
"fo.refImagem > 0) {\r\n            return quabelor.concatAndResolveUrl(quabelor.siteRo" +
"ot(), \'Imagem/View\') + \"/\" + userInfo.refImagem;\r\n        }\r\n        return mi" +
"croio.concatAndResolveUrl(quabelor.siteRoot(), \'Imagem/View\');\r\n    }\r\n\r\n    funct" +
"ion _registoAssiduidadeAlreadyViewShownCallback() {\r\n        //para recarregar a " +
"foto, ficava sempre com a do primeiro utilizador mesmo mudando para outro\r\n      " +
"  document.getElementById(\"user-photo-assiduidade\").src = getUserPhoto();\r\n    }" +
"\r\n\r\n");

WriteLiteral("    ");

Write(((QuabeLor.Pages.HtmlHelpers.CalteviaWidgetFactory)QuabeLor.Pages.HtmlHelpers.HtmlExtensions.Micro<object>(Html)).SPAViewInit("quiosque-registo-assiduidade-template", "quabelor.quiosque.HandleRegistoAssiduidadePage.renderHandleRegistoAssiduidadePage", "_registoAssiduidadeAlreadyViewShownCallback", "_registoAssiduidadeViewShownCallback", false));

WriteLiteral("\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
