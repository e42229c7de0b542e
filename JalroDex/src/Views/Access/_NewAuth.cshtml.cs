namespace JalroDex.Views.Access
{
    #line 2 "..\..\Views\Access\_NewAuth.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Access\_NewAuth.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Access\_NewAuth.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    using System.Web.Security;
    
    #line 5 "..\..\Views\Access\_NewAuth.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    using System.Web.WebPages;
    using System.Web.Mvc;
    
    #line 6 "..\..\Views\Access\_NewAuth.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line 7 "..\..\Views\Access\_NewAuth.cshtml"
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\Access\_NewAuth.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\Access\_NewAuth.cshtml"
    using QuabeLor.Pages.HtmlHelpers;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\Access\_NewAuth.cshtml"
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\Access\_NewAuth.cshtml"
    using QuabeLor.Pages.MVC;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\Access\_NewAuth.cshtml"
    using JalroDex.Models;
    
    #line default
    #line hidden
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    #line 14 "..\..\Views\Access\_NewAuth.cshtml"
    using QuabeLor.Pages.MVC.Extensions;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\Access\_NewAuth.cshtml"
    
    #line default
    #line hidden
    using SIGE.Business.Apps;
    
    #line 16 "..\..\Views\Access\_NewAuth.cshtml"
    
    #line default
    #line hidden
    using Kendo.Mvc.UI.Fluent;
    using Kendo.Mvc.Extensions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Access/_NewAuth.cshtml")]
    public class _NewAuth : System.Web.Mvc.WebViewPage<JalroDex.Models.SpecificAuthModel>
    {
        public _NewAuth()
        {
        }
        public override void Execute()
        {
WriteLiteral(@"<script>
    var specificAuthAlterarViewModel = kendo.observable({
        dia: """",
        hora_inicio: """",
        hora_fim: """",
        Obs: """"
    });
</script>

<script>
    function onOpen() {
        console.log(""New Specific Auth Opened"");
        $(""html, body"").css(""overflow"", ""hidden"");
        $("".btn-success"").css(""margin-right"", ""20px"");
        kendo.bind($(""#sg-new-specific-auth-window""), specificAuthAlterarViewModel);
    }

    function onClose() {
        $(""html, body"").css(""overflow"", """");
    }
</script>

");
            
            #line 48 "..\..\Views\Access\_NewAuth.cshtml"
Write(Html.Kendo().Window()
        .Name("sg-new-specific-auth-window")
        .HtmlAttributes(new {@class="sg-modal-window"})
        .Title("")
        .Actions(actions => actions.Close())
        .Modal(true)
        .Height(340)
        .Visible(false)
        .Content(item => new HelperResult(writer =>
        {
            WriteLiteralTo(writer, "\r\n                 <form id=\"sg-new-specific-auth-form\">\r\n" +
                "                     <div class=\"row\">\r\n" +
                "                         <div class=\"col-md-12 info\">\r\n");
            WriteTo(writer, MvcExtensions.Raw(CalteviaResources.Strings.Autorizo_o_meu_filho_a_sair_das_instalacoes_da_escola__com_a_minha_permissao__na_seguinte_situacao_));
            WriteLiteralTo(writer, "\r\n                         </div>\r\n" +
                "                     </div>\r\n\r\n" +
                "                     <div class=\"row\">\r\n" +
                "                         <div class=\"col-md-12\">\r\n" +
                "                             <div class=\"col-md-4\">\r\n");
            WriteTo(writer, Html.Micro<SpecificAuthModel>().LabelAndEditor(m => m.Dia, new { Value = SIGE.Business.Apps.App.DB2.Now }));
            WriteLiteralTo(writer, "\r\n                             </div>\r\n" +
                "                             <div class=\"col-md-4\">\r\n");
            WriteTo(writer, Html.Micro<SpecificAuthModel>().LabelAndEditor(m => m.HoraInicio));
            WriteLiteralTo(writer, "\r\n                             </div>\r\n" +
                "                             <div class=\"col-md-4\">\r\n");
            WriteTo(writer, Html.Micro<SpecificAuthModel>().LabelAndEditor(m => m.HoraFim));
            WriteLiteralTo(writer, "\r\n                             </div>\r\n" +
                "                         </div>\r\n" +
                "                     </div>\r\n\r\n" +
                "                     <div class=\"row no-label-field\">\r\n" +
                "                         <div class=\"col-md-12\">\r\n");
            WriteTo(writer, Html.Micro<SpecificAuthModel>().LabelAndEditor(m => m.Obs));
            WriteLiteralTo(writer, "\r\n                         </div>\r\n" +
                "                     </div>\r\n\r\n" +
                "                     <div class=\"row\">\r\n" +
                "                         <div class=\"col-md-12 text-center\">\r\n");
            WriteTo(writer, Html.HiddenFor(m => m.UtilizadorSaidaAutorizadaID));
            WriteLiteralTo(writer, "\r\n                             <button type=\"submit\" class=\"sg-btn-floating sg-btn-send\" title=\"");
            WriteTo(writer, MvcExtensions.Raw(CalteviaResources.Strings.Enviar));
            WriteLiteralTo(writer, "\"></button>\r\n" +
                "                         </div>\r\n" +
                "                     </div>\r\n" +
                "                 </form>\r\n\r\n              ");
        }))
        .Events(ev => ev.Open("onOpen").Close("onClose"))
        .Width(700)
);

#line default
#line hidden
WriteLiteral("\r\n\r\n<script>\r\n    $(document).ready(function () {\r\n        $(\"#sg-new-specific" +
"-auth-window\").off().on(\"submit\", \"#sg-new-specific-auth-form\", function () {\r\n    " +
"        var form = $(this);\r\n            var formData = form.serializeObj" +
"ect();\r\n            event.preventDefault();\r\n\r\n            var day = $(\"#sg" +
"-new-specific-auth-window #sg-new-specific-auth-form #Dia\").data(\"kendoDatePicke" +
"r\").value();");
WriteLiteral(@"
            var timeFrom = $(""#sg-new-specific-auth-window #sg-new-specific-auth-form #HoraInicio"").data(""kendoTimePicker"").value();
            var timeTo = $(""#sg-new-specific-auth-window #sg-new-specific-auth-form #HoraFim"").data(""kendoTimePicker"").value();
            var obs = $(""#sg-new-specific-auth-window #sg-new-specific-auth-form #Obs"").val();
            console.log(day);
            console.log(timeFrom);
            console.log(timeTo);
            console.log(obs);
            if (obs.length == 0)
                quabelor.showAlertError(""");
            
            #line 86 "..\..\Views\Access\_NewAuth.cshtml"
                                 Write(MvcExtensions.Raw(CalteviaResources.Strings.É_necessário_preencher_a_descricao));
            
            #line default
            #line hidden
WriteLiteral(".\");\r\n            else {\r\n                quabelor.casa.addSpecificAuth" +
"Call( formData)\r\n                    .done(function (data) {\r\n              " +
"          if (data.Ok) {\r\n" +
"                            //Reinicia os campos do formulário\r\n          " +
"                  $(\"#sg-new-specific-auth-form\")[0].reset();\r\n\r\n          " +
"                  //Esconde a janela da nova mensagem e o overlay\r\n           " +
"                 $(\"#sg-new-specific-auth-window\").data(\"kendoWindow\").setOpti" +
"ons({ visible: false });\r\n                            $(\".k-overlay\").css(" +
"\"display\", \"none\");\r\n                            $(\"html, body\").css(\"overfl" +
"ow\", \"\");\r\n\r\n                            quabelor.showAlertSuccess(\"");
            
            #line 107 "..\..\Views\Access\_NewAuth.cshtml"
                                                Write(MvcExtensions.Raw(CalteviaResources.Strings.AutorizacaoRegistada));
            
            #line default
            #line hidden
WriteLiteral("\");\r\n\r\n                            // refresh the grid\r\n                  " +
"          quabelor.casa.refreshSpecificAuthGrid();\r\n                        } " +
"else {\r\n                            quabelor.showAlertError(data.Message);\r\n     " +
"                   }\r\n                    })\r\n                    .fail(function () " +
"{\r\n                        quabelor.showAlertError(\"");
            
            #line 115 "..\..\Views\Access\_NewAuth.cshtml"
                                           Write(MvcExtensions.Raw(CalteviaResources.Strings.Nao_foi_possivel_comunicar_com_o_servidor));
            
            #line default
            #line hidden
WriteLiteral(".\");\r\n                    });\r\n            }\r\n        });\r\n    });\r\n</sc" +
"ript>");
        }
    }
}
#pragma warning restore 1591
