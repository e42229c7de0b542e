namespace SIGEPorteiro.Views.WizardHistoricoDeAcessos
{
    #line 2 "..\..\Views\WizardHistoricoDeAcessos\_Step2.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\WizardHistoricoDeAcessos\_Step2.cshtml"
    
    #line default
    #line hidden
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;


    using Kendo.Mvc.UI;

    using QuabeLor.Pages;

    using QuabeLor.Pages.Resources;

    using Kendo.Mvc.UI.Fluent;

    using CalteviaResources;

    using System.Linq.Expressions;





    #line 11 "..\..\Views\WizardHistoricoDeAcessos\_Step2.cshtml"
    using SIGEPorteiro.Models.Wizards;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\WizardHistoricoDeAcessos\_Step2.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\WizardHistoricoDeAcessos\_Step2.cshtml"
    using SIGE.Pages;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\WizardHistoricoDeAcessos\_Step2.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\WizardHistoricoDeAcessos\_Step2.cshtml"
    using SIGEPorteiro.Controllers;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardHistoricoDeAcessos/_Step2.cshtml")]
    public class _Step2 : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<HistoricoDeAcessosWizardModel>
    {
public _Step2()
        : base()
        {
        }
public override void Execute()
{




 var wrd = Model; 


WriteLiteral("<div");

WriteLiteral(" class=\"entrada-manual-wizard-step-container wizard-step-container-generic\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"wizard-step-title k-header\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"center\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

Write(CalteviaResources.Strings.HistoricoDeAcessos);

WriteLiteral("\r\n        </div>\r\n    </div>");

WriteLiteral(@"
    <div class=""wizard-step-inner-container fields-left-user-info-right"">
        <div class=""full-column"">
            <fieldset>
                <legend></legend>
                <ol>
                    <li>
                        <div class=""left50"">
");


WriteLiteral("                            ");

Write(Html.LabelFor(m => m.Reason));

WriteLiteral("\r\n");

WriteLiteral("                            ");

Write(Html.TextBoxFor(m => m.Reason, new { @class = "k-textbox k-state-disabled", @readonly = "readonly" }));

WriteLiteral(@"
                        </div>
                        <div class=""right50"">
");







WriteLiteral("                            ");

Write(Html.LabelFor(m => m.Time));

WriteLiteral("\r\n");

WriteLiteral("                            ");

Write(Html.TextBoxFor(m => m.Time, new { @class = "k-textbox k-state-disabled", @readonly = "readonly" }));



WriteLiteral(@"
                        </div>
                    </li>
                    <li>
                        <div class=""left50"">
");

WriteLiteral("                            ");

Write(Html.LabelFor(m => m.Local));

WriteLiteral("\r\n");

WriteLiteral("                            ");

Write(Html.TextBoxFor(m => m.Local, new { @class = "k-textbox k-state-disabled", @readonly = "readonly" }));



WriteLiteral("\r\n                        </div>\r\n\r\n                        <div class=\"right50\">\r\n");

WriteLiteral("                            ");

Write(Html.LabelFor(m => m.PontoAcesso));

WriteLiteral("\r\n");

WriteLiteral("                            ");

Write(Html.TextBoxFor(m => m.PontoAcesso, new { @class = "k-textbox k-state-disabled", @readonly = "readonly" }));



WriteLiteral("\r\n                        </div>\r\n                    </li>\r\n\r\n                    <li style=\"padding-top:0\">\r\n");

WriteLiteral("                        ");

Write(Html.LabelFor(m => m.Obs));

WriteLiteral("\r\n");

WriteLiteral("                        ");

Write(Html.TextAreaFor(m => m.Obs, new { @class = "k-textbox", rows = 20, @readonly = "readonly" }));



WriteLiteral("\r\n                    </li>\r\n\r\n                    <li>\r\n                        <div class=\"left50 matricula\">\r\n");

WriteLiteral("                            ");

Write(Html.LabelFor(m => m.Matricula));

WriteLiteral("\r\n");

WriteLiteral("                            ");

Write(Html.TextBoxFor(m => m.Matricula, new { @class = "k-textbox", @readonly = "readonly" }));



WriteLiteral("\r\n                        </div>\r\n          \r\n                        <div class=\"right50 matricula-imagem matricula-imagem-container\">\r\n                           \r\n                        </div>\r\n\r\n                    </li>\r\n\r\n                </ol>\r\n            </fieldset>\r\n        </div>\r\n\r\n        <div class=\"row\" id=\"utilizador\"> \r\n            <h2 style=\"text-align: left\">");

            Write(CalteviaResources.Strings.Utilizador);

            WriteLiteral(@"</h2>
            <div class=""left-column"">
                <fieldset>
                    <legend></legend>

                    <ol>
                        <li style=""padding:0"">
");

WriteLiteral("                            ");

Write(Html.HiddenFor(m => m.UserId));

WriteLiteral(@"
                        </li>
                        <li style=""padding-top:0"">
");

WriteLiteral("                            ");

Write(Html.LabelFor(m => m.Name));

WriteLiteral("\r\n");

WriteLiteral("                            ");

Write(Html.TextBoxFor(m => m.Name, new { @class = "k-textbox k-state-disabled", @readonly = "readonly" }));


WriteLiteral(@"
                        </li>

                        <li>
                            <div class=""left50"">
");

WriteLiteral("                                ");

Write(Html.LabelFor(m => m.CardNumber));

WriteLiteral("\r\n");

WriteLiteral("                                ");

Write(Html.TextBoxFor(m => m.CardNumber, new { @class = "k-textbox k-state-disabled", @readonly = "readonly" }));

WriteLiteral(" ");

WriteLiteral("\r\n                            </div>\r\n                            <div class=\"right50\">\r\n");

WriteLiteral("                                ");

Write(Html.LabelFor(m => m.ValidDate));

WriteLiteral("\r\n");

WriteLiteral("                                ");

Write(Html.TextBoxFor(m => m.ValidDate, "{0:dd/MM/yyyy}", new { @class = "k-textbox k-state-disabled", @readonly = "readonly" }));


WriteLiteral(@"
                            </div>
                        </li>

                        <li>
                            <div class=""left50"">
");

WriteLiteral("                                ");

Write(Html.LabelFor(m => m.Tipo));

WriteLiteral("\r\n");

WriteLiteral("                                ");

Write(Html.TextBoxFor(m => m.Tipo, new { @class = "k-textbox k-state-disabled", @readonly = "readonly" }));

WriteLiteral("\r\n                            </div>\r\n                            <div class=\"right50 turma\">\r\n");

WriteLiteral("                                ");

Write(Html.LabelFor(p => p.Turmas));

WriteLiteral("\r\n");

WriteLiteral("                                ");

Write(Html.TextBoxFor(p => p.Turmas, new { @class = "k-textbox k-state-disabled", @readonly = "readonly" }));


WriteLiteral("\r\n                            </div>\r\n\r\n                        </li>\r\n                        <li>\r\n");

WriteLiteral("                            ");

Write(Html.LabelFor(p => p.Grupos));

WriteLiteral("\r\n");

WriteLiteral("                            ");

Write(Html.TextBoxFor(p => p.Grupos, new { @class = "k-textbox k-state-disabled", @readonly = "readonly" }));

WriteLiteral("\r\n                        </li>\r\n                        <li>\r\n");

WriteLiteral("                            ");

Write(Html.LabelFor(p => p.Regras));

WriteLiteral("\r\n");

WriteLiteral("                            ");

Write(Html.TextBoxFor(p => p.Regras, new { @class = "k-textbox k-state-disabled", @readonly = "readonly" }));


WriteLiteral(@"
                        </li>
                        <li id=""permissoes""");

WriteAttribute("class", Tuple.Create(" class=\"", 5098), Tuple.Create("\"", 5159)
, Tuple.Create(Tuple.Create("", 5106), Tuple.Create("spacing-bottom", 5106), true)
, Tuple.Create(Tuple.Create(" ", 5120), Tuple.Create("clearfix", 5121), true)
, Tuple.Create(Tuple.Create(" ", 5129), Tuple.Create<System.Object, System.Int32>((!wrd.IsAluno) ? "hidden" : "", 5130), false)
);

WriteLiteral(">\r\n                            <div class=\"left50\">\r\n");

WriteLiteral("                                ");

Write(Html.Kendo().CheckBoxFor(p => p.AcessoLivre).Enable(false));

WriteLiteral(@"
                            </div>
                            <div class=""right50"">
");

WriteLiteral("                                ");

Write(Html.Kendo().CheckBoxFor(p => p.AcessoIntervalos).Enable(false));

WriteLiteral(@"
                            </div>
                            <div class=""left50"">
");

WriteLiteral("                                ");

Write(Html.Kendo().CheckBoxFor(p => p.AcessoUltimoTempo).Enable(false));

WriteLiteral(@"
                            </div>
                            <div class=""right50"">
");

WriteLiteral("                                ");

Write(Html.Kendo().CheckBoxFor(p => p.AcessoFuros).Enable(false));

WriteLiteral(@"
                            </div>
                            <div class=""left50"">
");

WriteLiteral("                                ");

Write(Html.Kendo().CheckBoxFor(p => p.AcessoAlmoco).Enable(false));

WriteLiteral(@"
                            </div>
                            <div class=""right50"">
");

WriteLiteral("                                ");

Write(Html.Kendo().CheckBoxFor(p => p.SaidaAcompanhado).Enable(false));

WriteLiteral(@"
                            </div>

");

WriteLiteral("                            ");

Write(Html.Label(CalteviaResources.Strings.DiasComPermissaoAcessoAoAlmoco, new { style = "margin-top:5px", @class = "float-left" }));

WriteLiteral("\r\n\r\n\r\n                            <div class=\"clearfix float-left\">\r\n\r\n                                <div class=\"spacing-top clearfix\">\r\n                                    <div class=\"float-left\" style=\"width:14%\">\r\n");

WriteLiteral("                                        ");

Write(Html.Kendo().CheckBoxFor(p => p.AcessoAlmocoDom).Enable(false));

WriteLiteral("\r\n                                    </div>\r\n                                    <div class=\"float-left\" style=\"width:14%\">\r\n");

WriteLiteral("                                        ");

Write(Html.Kendo().CheckBoxFor(p => p.AcessoAlmocoSeg).Enable(false));

WriteLiteral("\r\n                                    </div>\r\n                                    <div class=\"float-left\" style=\"width:14%\">\r\n");

WriteLiteral("                                        ");

Write(Html.Kendo().CheckBoxFor(p => p.AcessoAlmocoTer).Enable(false));

WriteLiteral("\r\n                                    </div>\r\n                                    <div class=\"float-left\" style=\"width:14%\">\r\n");

WriteLiteral("                                        ");

Write(Html.Kendo().CheckBoxFor(p => p.AcessoAlmocoQua).Enable(false));

WriteLiteral("\r\n                                    </div>\r\n                                    <div class=\"float-left\" style=\"width:14%\">\r\n");

WriteLiteral("                                        ");

Write(Html.Kendo().CheckBoxFor(p => p.AcessoAlmocoQui).Enable(false));

WriteLiteral("\r\n                                    </div>\r\n                                    <div class=\"float-left\" style=\"width:14%\">\r\n");

WriteLiteral("                                        ");

Write(Html.Kendo().CheckBoxFor(p => p.AcessoAlmocoSex).Enable(false));

WriteLiteral("\r\n                                    </div>\r\n                                    <div class=\"float-left\" style=\"width:14%\">\r\n");

WriteLiteral("                                        ");

Write(Html.Kendo().CheckBoxFor(p => p.AcessoAlmocoSab).Enable(false));

WriteLiteral("\r\n                                    </div>\r\n                                </div>\r\n\r\n                            </div>\r\n");


WriteLiteral(@"                        </li>
                    </ol>
                </fieldset>
            </div>

            <div class=""right-column"">
                <div class=""user-photo-container"">

                </div>
                <div class=""user-actions"">
");

WriteLiteral("                    <input type=\"button\" class=\"caltevia-wizard-jump k-button\" data-jump=\"3\" data-call-function='wizCA.schedulerUpdate'");

WriteAttribute("value", Tuple.Create(" value=\"", 8616), Tuple.Create("\"", 8640)
, Tuple.Create(Tuple.Create("", 8624), Tuple.Create<System.Object, System.Int32>(CalteviaResources.Strings.Horario, 8624), false)
);

WriteLiteral(" />\r\n                    <input type=\"button\" class=\"caltevia-wizard-jump k-button\" data-jump=\"4\" data-call-function='wizCA.gridAcessosByUtilizadorUpdate'");

WriteAttribute("value", Tuple.Create(" value=\"", 8790), Tuple.Create("\"", 8814)
, Tuple.Create(Tuple.Create("", 8798), Tuple.Create<System.Object, System.Int32>(CalteviaResources.Strings.Acessos, 8798), false)
);

WriteLiteral(" />\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
