namespace JalroDex.Views.Sigebox
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using QuabeLor.Pages.MVC.Extensions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Sigebox/_ConfReserva_SigeBox.cshtml")]
    public class _ConfReserva_SigeBox : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _ConfReserva_SigeBox()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n\r\n");

WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    function SaveReserva(id) {\r\n      // quabelor.showAlertInfo(\"");

           Write(MioResources.Strings.PorFavorAguarde);

WriteLiteral("\");\r\n\r\n        if ($(\'#saveButton\').data(\'busy\')) return;\r\n        $(\'#saveButton\').data(\'busy\', true);\r\n\r\n        var boxId = id;\r\n        var reservas = ");

      Write(ViewBag.Quantidade);

WriteLiteral(";\r\n        //var refUtilizadorClasse = 101;\r\n        //var refEstabelecimento = 101;\r\n        var Levantadas = 0;\r\n        var Anuladas = 0;\r\n        var CustoBox = $(\'.Total\').text();\r\n\r\n        var requestData = {\r\n            refBox: boxId,\r\n            Reservas: reservas,\r\n            //refUtilizadorClasse: refUtilizadorClasse,\r\n            //refEstabelecimento: refEstabelecimento,\r\n            Levantadas: Levantadas,\r\n            Anuladas: Anuladas,\r\n            CustoBox: CustoBox\r\n        };\r\n        console.log(\"data\", requestData);\r\n\r\n   $.ajax({\r\n        url: \"");

      Write(Url.Action("SaveReservas", "SigeBoxes"));

WriteLiteral("\",\r\n        type: \"POST\",\r\n        contentType: \"application/json\",\r\n        data: JSON.stringify(requestData),\r\n        success: function (result) {\r\n            if (result.Ok === false) {\r\n                $(\'#saveButton\').data(\'busy\', false);\r\n                quabelor.showAlertError(result.Message);\r\n            } else {\r\n                quabelor.showAlertSuccess(\"");

                                 Write(MioResources.Strings.OperacaoEfectuadaComSucesso.Raw());

WriteLiteral("\");\r\n                window.location.href = \'");

                                 Write(Url.Action("Index", "SigeBoxes"));

WriteLiteral("\';\r\n            }\r\n        },\r\n        error: function (jqXHR, textStatus) {\r\n            $(\'#saveButton\').data(\'busy\', false);\r\n            quabelor.showAlertError(\"");

                                 Write(MioResources.Strings.Pedido_Falhou);

WriteLiteral("\" + textStatus);\r\n        }\r\n    });\r\n    }\r\n</script>\r\n");

WriteLiteral("\r\n");

   var Custobox = ViewBag.CustoBox;
    var Quanti = ViewBag.Quantidade;
    var Total = Custobox * Quanti;

WriteLiteral("<div");

WriteLiteral(" id=\"adicionar-hora-refeitorio-wrapper-container sigebox-data\"");

WriteLiteral(">\r\n\r\n    <div");

WriteLiteral(" class=\"Reserva-Container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"reservas-sigebox-main-header\"");

WriteLiteral(">\r\n\r\n            <p");

WriteLiteral(" style=\"display:none\"");

WriteLiteral("> ");

              Write(ViewBag.BoxId);

WriteLiteral("</p>\r\n\r\n            <p>");

         Write(ViewBag.NomeAgenda);

WriteLiteral("</p>\r\n\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"reservas-sigebox-main-time\"");

WriteLiteral(">\r\n            <div>\r\n                <span>Recolha: ");

              Write(ViewBag.HoraInicioLevantamento);

WriteLiteral(" - ");

                                          Write(ViewBag.HoraFimLevantamento);

WriteLiteral("</span>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"day\"");

WriteLiteral(">\r\n                <span> hoje </span>\r\n            </div>\r\n        </div>\r\n        <div>\r\n            <span>");

          Write(ViewBag.Refeitorio);

WriteLiteral("</span>\r\n        </div>\r\n\r\n\r\n        <div");

WriteLiteral(" class=\"Box-Vale\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"BoxMenus\"");

WriteLiteral(">\r\n                <span> ");

                  Write(ViewBag.Quantidade);

WriteLiteral(" BoxMenu</span>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"value\"");

WriteLiteral(">\r\n                <span>");

                   Write(Custobox.ToString("C"));

WriteLiteral("</span>\r\n            </div>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"Box-fotter\"");

WriteLiteral(">\r\n            <span>Confirma a compra desta BoxMenu?</span>\r\n            <div");

WriteLiteral(" class=\"TotalValue\"");

WriteLiteral(">\r\n                <span>\r\n                    TOTAL:\r\n                </span>\r\n                <span");

WriteLiteral(" class=\"Total\"");

WriteLiteral(" style=\"display:none\"");

WriteLiteral("> ");

                                               Write(Total);

WriteLiteral("</span>\r\n                <span >");

                   Write(Total.ToString("C"));

WriteLiteral("</span>\r\n\r\n            </div>\r\n\r\n            <div");

WriteLiteral(" class=\"BoxAction\"");

WriteLiteral(">\r\n                <div");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 2992), Tuple.Create("\"", 3030)
, Tuple.Create(Tuple.Create("", 3002), Tuple.Create("SaveReserva(", 3002), true)
, Tuple.Create(Tuple.Create("", 3014), Tuple.Create<System.Object, System.Int32>(ViewBag.BoxId
, 3014), false)
, Tuple.Create(Tuple.Create("", 3028), Tuple.Create(");", 3028), true));

WriteLiteral(" id=\"saveButton\"");

WriteLiteral(">\r\n                    <img");

WriteLiteral(" style=\"height:50px;\"");

WriteAttribute("src", Tuple.Create(" src=\"", 3095), Tuple.Create("\"", 3160)
, Tuple.Create(Tuple.Create("", 3101), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/icons/Business/certo_business.svg")
, 3101), false)
);

WriteLiteral(" />\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n    </div>\r\n\r\n\r\n\r\n        <style>\r\n\r\n            .BoxMenus {\r\n                border: 2px solid #46C2EC; /*#7F9F26*/\r\n                border-radius: 18px;\r\n                padding: 5px;\r\n                width: 40%;\r\n                display: flex;\r\n                justify-content: center;\r\n            }\r\n            .Box-Vale {\r\n                display: flex;\r\n                justify-content: space-between;\r\n                align-items: center;\r\n                font-size: 1.1em;\r\n                margin: 20px 0 20px 0;\r\n            }\r\n            .value {\r\n                color: #46C2EC; /*#a3cc00*/\r\n                font-size: 1.5em;\r\n            }\r\n            .TotalValue {\r\n                font-size: 1.2em;\r\n                font-weight: bold;\r\n                text-align: center;\r\n            }\r\n            .Reserva-Container {\r\n                display: flex;\r\n                flex-direction: column;\r\n                flex-wrap: wrap;\r\n                padding:10px;\r\n            }\r\n            .BoxAction{\r\n                text-align:center;\r\n            }\r\n            .Box-fotter {\r\n                gap: 18px;\r\n                display: flex;\r\n                flex-direction: column;\r\n            }\r\n        </style>\r\n");

        }
    }
}
#pragma warning restore 1591
