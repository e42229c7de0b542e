namespace JalroDex.Views.Messages
{
    #line 1 "..\..\Views\Messages\_MessageDetail_Inbox.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Linq;
    
    #line 2 "..\..\Views\Messages\_MessageDetail_Inbox.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Messages\_MessageDetail_Inbox.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Messages\_MessageDetail_Inbox.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using Kendo.Mvc.UI;
    
    #line 6 "..\..\Views\Messages\_MessageDetail_Inbox.cshtml"
    using QuabeLor.Pages.MVC.Extensions;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Messages\_MessageDetail_Inbox.cshtml"
    using SIGE.Business.Apps;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Messages\_MessageDetail_Inbox.cshtml"
    using SIGE.Business.Logica.Autenticacao;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Messages/_MessageDetail_Inbox.cshtml")]
    public class _MessageDetail_Inbox : System.Web.Mvc.WebViewPage<object>
    {

public override void Execute()
{
            
            #line 1 "..\..\Views\Messages\_MessageDetail_Inbox.cshtml"
  
    PortalUserInfo portalUserInfo = ((SigeWebIdentity)User.Identity).UserInfo as PortalUserInfo;

            
            #line default
            #line hidden

WriteLiteral("\r\n\r\n<script>\r\n    function onOpen() {\r\n        $(\"html, body\").css(\"overflow\"," +
" \"hidden\");\r\n\r\n        kendo.bind($(\"#sg-message-detail-inbox-window\"), mensagemRec" +
"ebidaViewModel);\r\n    }\r\n\r\n    function onClose() {\r\n        $(\"html, body\").css(" +
"\"overflow\", \"\");\r\n        $(\'.popover[role=\"tooltip\"]\').popover(\'destroy\');\r\n " +
"   }\r\n</script>\r\n\r\n");

            
            #line 22 "..\..\Views\Messages\_MessageDetail_Inbox.cshtml"
Write(Html.Kendo().Window()
    .Name("sg-message-detail-inbox-window")
    .HtmlAttributes(new { @class = "sg-modal-window", style = "300px" })
    .Title("")
    .Actions(actions =>
    {
        actions.Custom("custom");
        actions.Close();
    })
    .Modal(true)
    .Visible(false)
    .Scrollable(true)
    .Resizable(r => r.Enabled(true))
    .Events(ev => ev.Open("onOpen").Close("onClose"))
    .Width(700)
    .Content(item => new System.Web.WebPages.HelperResult(__razor_template_writer =>
    {
        WriteLiteralTo(__razor_template_writer, "\r\n        <div class=\"row\">\r\n            <div class=\"col-md-12\">\r\n" +
"                <dl class=\"sg-message-detail-window-header\" data-bind=\"\">\r\n" +
"                    <dt class=\"sg-message-detail-window-header-top\"><span class=\"text-left\" data-bind=\"text: subject\"></span><span class=\"pull-right\" data-bind=\"text: getDate\"></span></dt>\r\n" +
"                    <dt class=\"sg-message-detail-window-header-bottom\"><span class=\"text-left\" data-bind=\"text: from\"></span><span class=\"pull-right\" data-bind=\"text: getHour\"></span></dt>\r\n" +
"                </dl>\r\n                <p class=\"sg-message-detail-window-content\" data-bind=\"html: body\"></p>\r\n" +
"            </div>\r\n        </div>\r\n            <div class=\"row\">\r\n                <div class=\"col-md-12 text-center\">\r\n" +
"                    <button style=\"border: 0px; background: transparent;\" type=\"button\" class=\"sg-btn sg-btn-send sg-btn-medium\"");
        WriteAttributeTo(__razor_template_writer, "title", Tuple.Create(" title=\"", 1732), Tuple.Create("\"", 1764),
            Tuple.Create(Tuple.Create("", 1740), Tuple.Create<System.Object, System.Int32>(MvcExtensions.Raw(MioResources.Strings.Responder), 1740), false));
        WriteLiteralTo(__razor_template_writer, " onclick=\"msgResponder()\"></button>\r\n                </div>\r\n            </div>\r\n    ");
    }))
);

            
            #line default
            #line hidden

WriteLiteral("\r\n\r\n<script>\r\n    $(document).ready(function () {\r\n        $(\"#sg-message-detail" +
"-inbox-window\").data(\"kendoWindow\").wrapper.find(\".k-i-custom\").on(\"click\", functio" +
"n (e) {\r\n            e.preventDefault();\r\n        });\r\n\r\n        $(\"#sg-message-de" +
"tail-inbox-window\").data(\"kendoWindow\").wrapper.find(\".k-i-custom\").on(\"click\", func" +
"tion () {\r\n            $(this).popover({\r\n                title: \"\",\r\n               " +
" content: \"<p onclick=\'msgEncaminhar()\'>");

            
            #line 58 "..\..\Views\Messages\_MessageDetail_Inbox.cshtml"
                                          Write(MvcExtensions.Raw(MioResources.Strings.Reencaminhar));

            
            #line default
            #line hidden

WriteLiteral("</p>\",\r\n                trigger: \'click\',\r\n                html: true,\r\n     " +
"           placement: \"bottom\"\r\n            });\r\n            $(this).popover(\"show\"" +
");\r\n        });\r\n    });\r\n\r\n    function msgResponder() {\r\n        $(\"#sg-message-det" +
"ail-inbox-window\").data(\"kendoWindow\").close();\r\n        $(\"#sg-forward-message-wi" +
"ndow\").data(\"kendoWindow\").center().open();\r\n\r\n        mensagemEnviarViewModel.set(" +
"\"assunto\", \"RE: \" + mensagemRecebidaViewModel.subject);\r\n        mensagemEnviarVi" +
"ewModel.set(\"emRespostaA\", mensagemRecebidaViewModel.messageId);\r\n\r\n        var " +
"kendoFieldPara = $(\"#sg-forward-message-form #Para\").data(\"kendoMultiSelect\");\r\n   " +
"     kendoFieldPara.dataSource.read({ messageId: mensagemRecebidaViewModel.messageI" +
"d });\r\n\r\n        $(\"#sg-forward-message-window #sg-forward-message-form #Assunto\")." +
"addClass(\"sg-disabled\");\r\n        $(\"#sg-forward-message-window #sg-forward-messag" +
"e-form #Assunto\").prop(\"readonly\", true);\r\n    }\r\n\r\n    function msgEncaminhar() " +
"{\r\n        $(\"#sg-message-detail-inbox-window\").data(\"kendoWindow\").close();\r\n    " +
"    $(\"#sg-forward-message-window\").data(\"kendoWindow\").center().open();\r\n\r\n      " +
"  mensagemEnviarViewModel.set(\"assunto\", \"FWD: \" + mensagemRecebidaViewModel.subjec" +
"t);\r\n        mensagemEnviarViewModel.set(\"corpo\", \"");

            
            #line 106 "..\..\Views\Messages\_MessageDetail_Inbox.cshtml"
                                           Write(MvcExtensions.Raw(MioResources.Strings.Mensagem_original));

            
            #line default
            #line hidden

WriteLiteral(@" :\n--------------------------------\n"" + mensagemRecebidaViewModel.body);

        $(""#sg-forward-message-window #sg-forward-message-form #Assunto"").addClass(""sg-disabled"");
        $(""#sg-forward-message-window #sg-forward-message-form #Assunto"").prop(""readonly"", true);
    }
</script>");

        }
    }
}
#pragma warning restore 1591
