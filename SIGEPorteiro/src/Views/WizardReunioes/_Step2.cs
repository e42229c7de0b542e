/*
 * Renders the second step of the meetings wizard. It shows a header with the student name and
 * direction, then hidden inputs for the access point, Direction, Id and NifEE, then a list of
 * labelled read-only text boxes. Every visible field goes through WriteReadOnlyField, which pairs
 * a label with a text box bound to the same string property of ReunioesWizardModel. None of the
 * inputs can be edited, so the step only displays the model's values and posts them back.
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc.Html;
using System.Web.WebPages;
using QuabeLor.Pages.MVC.Views;
using SIGEPorteiro.Models.Wizards;

namespace SIGEPorteiro.Views.WizardReunioes
{
    /// <summary>
    /// Binds this class to the cshtml virtual path, so that view resolves to this compiled page.
    /// </summary>
    [PageVirtualPath("~/Views/WizardReunioes/_Step2.cshtml")]
    public class _Step2 : ExtensibleViewPage<ReunioesWizardModel>
    {
        public _Step2()
        {
        }

        /// <summary>
        /// Writes the markup in one pass, interleaving literal HTML with model values. The indent
        /// strings given to WriteReadOnlyField only align the output source and have no effect on
        /// layout.
        /// </summary>
        public override void Execute()
        {
            WriteLiteral("<div class=\"reunioes-wizard-step-container wizard-step-container-generic\">\r\n" +
                         "    <div class=\"wizard-step-title k-header\">\r\n" +
                         "        <div class=\"center\">\r\n" +
                         "            <span id=\"user-name-reunioes-wizard-step\">\r\n" +
                         "                ");
            // DisplayTextFor writes encoded plain text rather than an input, so the header values
            // are shown but never submitted.
            Write(Html.DisplayTextFor(m => m.NomeAluno));
            WriteLiteral("\r\n            </span>\r\n" +
                         "            -\r\n" +
                         "            <span id=\"direction-reunioes-wizard-step\">\r\n" +
                         "                ");
            Write(Html.DisplayTextFor(m => m.Direction));
            WriteLiteral("\r\n            </span>\r\n" +
                         "        </div>\r\n" +
                         "    </div>\r\n" +
                         "    <div class=\"wizard-step-inner-container fields-left-user-info-right\">\r\n" +
                         "        <div class=\"left-column\" style=\"width: 100%;\">\r\n" +
                         "            <fieldset>\r\n" +
                         "                <legend></legend>\r\n" +
                         "\r\n" +
                         "                <ol>\r\n" +
                         "                    <li style=\"padding:0\">\r\n" +
                         "                        ");
            // accessPoint is not a model property. Its value is read at render time from the
            // PorteiroLocalManual setting, so every post of this step carries that name.
            Write(Html.Hidden("accessPoint", SIGE.Business.Apps.App.Parametros.Porteiro.PorteiroLocalManual.Nome));
            WriteLiteral("\r\n                        ");
            // Direction, Id and NifEE have no visible input, so these hidden fields are the only
            // way their values reach the server on post.
            Write(Html.HiddenFor(m => m.Direction));
            WriteLiteral("\r\n                        ");
            Write(Html.HiddenFor(m => m.Id));
            WriteLiteral("\r\n                        ");
            Write(Html.HiddenFor(m => m.NifEE));
            WriteLiteral("\r\n                    </li>\r\n" +
                         "                    <li style=\"clear:both;\">\r\n" +
                         "                        ");
            // NomeEE and NomeDT each take a full row, cleared below any floated content above
            // them.
            WriteReadOnlyField(m => m.NomeEE, "                        ");
            WriteLiteral("\r\n                    </li>\r\n" +
                         "                    <li style=\"clear:both;\">\r\n" +
                         "                        ");
            WriteReadOnlyField(m => m.NomeDT, "                        ");
            WriteLiteral("\r\n                    </li>\r\n" +
                         "                    <li>\r\n" +
                         "                        <div class=\"left50\">\r\n" +
                         "                            ");
            // Hora and Sala share a row in two halves. The empty styled li that follows divides
            // the meeting fields from the student fields.
            WriteReadOnlyField(m => m.Hora, "                            ");
            WriteLiteral("\r\n                        </div>\r\n" +
                         "                        <div class=\"right50 turma\">\r\n" +
                         "                            ");
            WriteReadOnlyField(p => p.Sala, "                            ");
            WriteLiteral("\r\n                        </div>\r\n" +
                         "                    </li>\r\n" +
                         "\r\n" +
                         "                    <li style=\"clear: both; border-bottom: 1px solid #f7601b;\"></li>\r\n" +
                         "\r\n" +
                         "                    <li style=\"margin-top: 5px;\">\r\n" +
                         "                        ");
            // NomeAluno is repeated here as a read-only input, which, unlike the header text, is
            // included in the post.
            WriteReadOnlyField(m => m.NomeAluno, "                        ");
            WriteLiteral("\r\n                    </li>\r\n" +
                         "                    <li>\r\n" +
                         "                        <div class=\"left33\">\r\n" +
                         "                            ");
            // Processo, Ano and Turma share one row in thirds.
            WriteReadOnlyField(m => m.Processo, "                            ");
            WriteLiteral("\r\n                        </div>\r\n" +
                         "                        <div class=\"left33\">\r\n" +
                         "                            ");
            WriteReadOnlyField(p => p.Ano, "                            ");
            WriteLiteral("\r\n                        </div>\r\n" +
                         "                        <div class=\"right33\">\r\n" +
                         "                            ");
            WriteReadOnlyField(p => p.Turma, "                            ");
            WriteLiteral("\r\n                        </div>\r\n" +
                         "                    </li>\r\n" +
                         "                </ol>\r\n" +
                         "          \r\n" +
                         "            </fieldset>\r\n" +
                         "        </div>\r\n" +
                         "    </div>\r\n" +
                         "</div>\r\n" +
                         "\r\n");
        }

        /// <summary>
        /// Accepts only string-typed properties, so every model field shown through it must be
        /// declared as string. The indent argument is just the whitespace written between the label
        /// and the box.
        /// </summary>
        private void WriteReadOnlyField(Expression<Func<ReunioesWizardModel, string>> field, string indent)
        {
            // LabelFor and TextBoxFor receive the same expression, so the label's for attribute
            // matches the box's id, and the box's name binds back to the property on post.
            Write(Html.LabelFor(field));
            WriteLiteral("\r\n" + indent);
            // readonly keeps the value in the form post, which the disabled attribute would drop.
            // The k-state-disabled class only gives the box a disabled look.
            Write(Html.TextBoxFor(field, new { @class = "k-textbox k-state-disabled", @readonly = "readonly" }));
        }
    }
}
