namespace JalroDex.Views.Messages
{
    using Kendo.Mvc.UI;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Messages/Index.cshtml")]
    public class Index : System.Web.Mvc.WebViewPage<dynamic>
    {
        public Index()
        {
        }
        public override void Execute()
        {
            ViewBag.Title = QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Mensagens);

            ViewBag.SelectedItemMenuTipo = JalroDex.Enums.MainMenuTipos.Mensagens;

WriteLiteral("\r\n\r\n<script>\r\n    function onSelect(e) {\r\n        window.scrollTo(0, 0);\r\n    }\r\n\r\n    function select" +
"Tab(index) {\r\n        var tabstrip = $(\"#sg-tabstrip-messages\").data(\"kendoTabStrip\");\r\n     " +
"   var myTab = tabstrip.tabGroup.children(\"li\").eq(index);\r\n        tabstrip.select(myT" +
"ab);\r\n    }\r\n</script>\r\n\r\n<div class=\"container\">\r\n");

WriteLiteral("    ");

Write(Html.Kendo().TabStrip()
            .Name("sg-tabstrip-messages")
            .Animation(animation => animation.Enable(false))
            .Items(tabstrip =>
            {
                tabstrip.Add().Text(MioResources.Strings.Recebidas).Selected(true).LoadContentFrom("_Inbox", "Messages");

                tabstrip.Add().Text(MioResources.Strings.Enviadas).LoadContentFrom("_Sent", "Messages");
            })
            .Events(events => events.Select("onSelect")));

WriteLiteral("\r\n</div>\r\n\r\n<script>\r\n    var mensagemRecebidaViewModel = kendo.observable({\r\n        e" +
"rrorOcurred: false,\r\n        messageId: \"\",\r\n        from: \"");

           Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.De));

WriteLiteral("\",\r\n        refImagemRemetente: 0,\r\n        date: moment(),\r\n        getDate: func" +
"tion () { return moment(mensagemRecebidaViewModel.get(\"date\")).format(\"D/MM/YYYY\") },\r\n   " +
"     getHour: function () { return moment(mensagemRecebidaViewModel.get(\"date\")).format(" +
"\"HH:mm\") },\r\n        subject: \"");

            Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Assunto));

WriteLiteral("\",\r\n        body: \"");

          Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Conteudo));

WriteLiteral("\"\r\n    });\r\n\r\n    var mensagemEnviadaViewModel = kendo.observable({\r\n        errorOcu" +
"rred: false,\r\n        messageId: \"\",\r\n        to: \"");

         Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Para));

WriteLiteral("\",\r\n        refImagemDestinatario: 0,\r\n        date: moment(),\r\n        getDate:" +
" function () { return moment(mensagemEnviadaViewModel.get(\"date\")).format(\"D/MM/YYYY\") }" +
",\r\n        getHour: function () { return moment(mensagemEnviadaViewModel.get(\"date\")).form" +
"at(\"HH:mm\") },\r\n        subject: \"");

            Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Assunto));

WriteLiteral("\",\r\n        body: \"");

          Write(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Conteudo));

WriteLiteral("\"\r\n    });\r\n\r\n    var mensagemEnviarViewModel = kendo.observable({\r\n        emRespo" +
"staA: \"\",\r\n        para: \"\",\r\n        assunto: \"\",\r\n        corpo: \"\"\r\n    });\r\n</s" +
"cript>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
