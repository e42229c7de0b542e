/*
 * Renders a two-step Ajax wizard for looking up a user's accesses. Step one holds the
 * user-selection partial and step two the access-history partial. The form posts to the
 * WizardConsultaDeAcessos action, and the reply replaces #ajax-result-test. The first script
 * defines the success callback and the submit click handler. The trailing script creates the wizEM
 * object that those handlers and step one's jump button call, so wizEM only has to exist by the
 * time a user clicks.
 */
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.WebPages;
using QuabeLor.Pages.MVC.Extensions;
using QuabeLor.Pages.MVC.Views;
using MioResources;
using SIGEPorteiro.Models.Wizards;

namespace SIGEPorteiro.Views.WizardConsultaDeAcessos
{
    /// <summary>
    /// Binds this compiled class to the cshtml virtual path, so a request for that view resolves to
    /// this page.
    /// </summary>
    [PageVirtualPath("~/Views/WizardConsultaDeAcessos/_ConsultaDeAcessosWizardForm.cshtml")]
    public class _ConsultaDeAcessosWizardForm : ExtensibleViewPage<ConsultaDeAcessosWizardModel>
    {
        public _ConsultaDeAcessosWizardForm()
        {
        }

        public override void Execute()
        {
            // onResultCallback branches on the server's own Ok flag, not the HTTP status. When Ok
            // is set, it hides the menu, adds data.Value to the timeline and passes
            // data.Value.userId to the hardwareHub saidaAcompanhante call. Otherwise it shows
            // data.Message as an alert and in the result div. The click handler stores the
            // selected user in wizEM before the post is sent.
            WriteLiteral("<script type=\"text/javascript\">\r\n" +
                         "    function onResultCallback(data, status, xhr) {\r\n" +
                         "        if (data.Ok) {\r\n" +
                         "            console.log(\"onResultCallback:\" + JSON.stringify(data));\r\n" +
                         "            hideMenuContentAjax();\r\n" +
                         "            quabelor.timeline.newTimelinePass(data.Value);\r\n" +
                         "            console.log(\"ID:\" + data.userId);\r\n" +
                         "            $.connection.hardwareHub.server.saidaAcompanhante(data.Value.userId);\r\n" +
                         "        } else {\r\n" +
                         "            quabelor.showAlertError(data.Message);\r\n" +
                         "            $('#ajax-result-test').html(data.Message);\r\n" +
                         "        }\r\n" +
                         "    }\r\n" +
                         "\r\n" +
                         "    // init custom wizard plugin\r\n" +
                         "    $('#mio-wizard-form').wizard();\r\n" +
                         "\r\n" +
                         "    // configure submit button to clear the result div before send to server\r\n" +
                         "    $(':submit').on('click', function () {\r\n" +
                         "        wizEM.setSelectedUser();\r\n" +
                         "        $('#ajax-result-test').html(\"\");\r\n" +
                         "    });\r\n" +
                         "</script>\r\n" +
                         "\r\n");

            // The id and name given here are what the wizard() call and the jQuery selectors
            // target. Strings.Erro is placed inside single quotes in the failure script, so that
            // text must not contain an unescaped single quote.
            using (Ajax.BeginForm("WizardConsultaDeAcessos", new { }, new AjaxOptions { UpdateTargetId = "ajax-result-test", InsertionMode = InsertionMode.Replace, HttpMethod = "POST", OnSuccess = "onResultCallback(data, status, xhr)", OnFailure = "quabelor.showAlertError('" + Strings.Erro + "');" }, new { id = "mio-wizard-form", name = "mio-wizard-form" }))
            {
                // Each mio-wizard-step div is one page of the wizard, identified by its data-step
                // number.
                WriteLiteral("    <fieldset>\r\n" +
                             "        <legend></legend>\r\n" +
                             "        <div class=\"mio-wizard-step\" data-step=\"1\" data-step-filter=\"user\">\r\n");
                Html.RenderPartial("_Step1");
                // The button's data attributes make it call wizEM.accessDetails and jump to step
                // 2, with validation required first.
                WriteLiteral("\r\n            <div class=\"wizard-nav\">\r\n" +
                             "                <input type=\"button\" class=\"mio-wizard-jump k-button\" data-call-function='wizEM.accessDetails' data-jump=\"2\" data-requires-validation=\"true\" value=\"");
                Write(Strings.Acessos);
                WriteLiteral("\" />\r\n            </div>\r\n" +
                             "\r\n" +
                             "        </div>\r\n" +
                             "        <div class=\"mio-wizard-step\" data-step=\"2\">\r\n");
                Html.RenderPartial("_GenericWizardStepHistoricoAcessosByUtilizador");
                // The back button uses a negative jump value, unlike the absolute target of 2 used
                // by step 1.
                WriteLiteral("\r\n            <div class=\"wizard-nav\">\r\n" +
                             "                <input type=\"button\" class=\"mio-wizard-jump k-button\" data-jump=\"-1\" value=\"");
                Write(Strings.Voltar.Raw());
                WriteLiteral("\" />\r\n            </div>\r\n" +
                             "        </div>\r\n" +
                             "    </fieldset>\r\n");
            }

            // The selectors passed to wizEM.init must match elements already on the page when this
            // script runs. On document ready, the page raises RedirectConsultaDeAcessos for any
            // listener.
            WriteLiteral("\r\n<div class=\"ajax-submit-feedback-container\">\r\n" +
                         "    <div id=\"ajax-submit-feedback\" class=\"k-error-colored\">\r\n" +
                         "    </div>\r\n" +
                         "</div>\r\n" +
                         "\r\n" +
                         "<script type=\"text/javascript\">\r\n" +
                         "    var wizEM = new quabelor.WizardConsultaDeAcessos();\r\n" +
                         "\twizEM.init({\r\n" +
                         "\t\t$grid: $('#users-grid').data('kendoGrid'),\r\n" +
                         "\t\t$direction: $(\"#direction-entrada-manual-wizard-step\"),\r\n" +
                         "        $fieldUser: $(\"#WizardUserId\"),\r\n" +
                         "        ajaxUrl: \"");
            // Url.Action builds the routed URL of UtilizadorSelecionado_Info, so the script's
            // ajaxUrl follows the routing table.
            Write(Url.Action("UtilizadorSelecionado_Info", "WizardConsultaDeAcessos"));
            WriteLiteral("\"\r\n\t});\r\n" +
                         "\r\n" +
                         "    $(document).ready(function () {\r\n" +
                         "        $(document).trigger(\"RedirectConsultaDeAcessos\");\r\n" +
                         "    });\r\n" +
                         "</script>\r\n");
        }
    }
}
