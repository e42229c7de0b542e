namespace SIGERefeitorio.Views.WizardVenderRefeicoes
{
    #line 37 "..\..\Views\WizardVenderRefeicoes\_Step1.cshtml"
    using Kendo.Mvc.UI;
    
    #line default
    #line hidden
    
    #line 36 "..\..\Views\WizardVenderRefeicoes\_Step1.cshtml"
    using Kendo.Mvc.UI.Fluent;
    
    #line default
    #line hidden
    
    #line 35 "..\..\Views\WizardVenderRefeicoes\_Step1.cshtml"
    using MioResources;
    
    #line default
    #line hidden
    
    #line 38 "..\..\Views\WizardVenderRefeicoes\_Step1.cshtml"
    using SIGERefeitorio.ViewModels;
    
    #line default
    #line hidden
    using System;
    using System.Linq;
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
    using QuabeLor.Pages.MVC;
    using QuabeLor.Pages.MVC.Extensions;
    using SIGE.Pages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardVenderRefeicoes/_Step1.cshtml")]
    public class _Step1 : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<SIGERefeitorio.ViewModels.VenderRefeicoesViewModel>
    {
        public _Step1()
        {
        }
        public override void Execute()
        {
WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    function refeicoesRead_Change() {\r\n        if (this.dataSource.total() == 0) {\r\n            quabelor.kendo.kListView_SetEmptyMessage($(\"#lvRefeicoes\").data(\"kendoListView\"), \"");

            
            #line 12 "..\..\Views\WizardVenderRefeicoes\_Step1.cshtml"
                                                                                                                                                 Write(MvcExtensions.Raw(MioResources.Strings.Listagem_sem_dados_a_apresentar));

            
            #line default
            #line hidden
WriteLiteral("\");\r\n        }\r\n        var index = this.select().index(),\r\n            dataItem = this.dataSource.view()[index];\r\n        if (dataItem) {\r\n            $(\"#SelectedRefeicaoAgendaId\").val(dataItem.ID);\r\n        } else {\r\n            $(\"#SelectedRefeicaoAgendaId\").val(0);\r\n        }\r\n    };\r\n\r\n    function RefeicoesRead_filterApply() {\r\n        return {\r\n            refeitorioId: quabelor.getSessionObject(\"RefeitorioIDSelected\"),\r\n            periodoId: quabelor.getSessionObject(\"RefeitorioPeriodoIdSelected\"),\r\n            //turnoId: quabelor.getSessionObject(\"RefeitorioTurnoIdSelected\"),\r\n            utilizadorId: $(\'#WizardUserId\').val(),\r\n        };\r\n    };\r\n\r\n</script>\r\n\r\n<div");

WriteLiteral(" class=\"vender-refeicoes-wizard-step-container wizard-step-container-generic\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"wizard-step-title k-header\"");

WriteLiteral("><span");

WriteLiteral(" class=\"center\"");

WriteLiteral(">");

            
            #line 34 "..\..\Views\WizardVenderRefeicoes\_Step1.cshtml"
                             Write(MvcExtensions.Raw(MioResources.Strings.VendaRefeicoes));

            
            #line default
            #line hidden
WriteLiteral("</span></div>\r\n    <ol");

WriteLiteral(" class=\"wizard-step-inner-container\"");

WriteLiteral(" style=\"padding-bottom: 0; padding-top: 0;\"");

WriteLiteral(">\r\n        <li>\r\n            <div");

WriteLiteral(" class=\"passar-cartao-message\"");

WriteLiteral(">");

            
            #line 39 "..\..\Views\WizardVenderRefeicoes\_Step1.cshtml"
                                       Write(MvcExtensions.Raw(MioResources.Strings.Passe_o_cartao_no_leitor));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"passar-cartao-image\"");

WriteLiteral(">\r\n                <img");

WriteAttribute("src", Tuple.Create(" src=\"", 1457), Tuple.Create("\"", 1535)
, Tuple.Create(Tuple.Create("", 1463), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/images/Refeitorio/passar_cartao_refeitorio.svg")
, 1463), false)
);

WriteLiteral(" />\r\n            </div>\r\n            <div");

WriteLiteral(" id=\"selected-user\"");

WriteLiteral("></div>\r\n        </li>\r\n        <li>\r\n            <div");

WriteLiteral(" id=\"quantidade-container\"");

WriteLiteral(">\r\n                <label>");

            
            #line 48 "..\..\Views\WizardVenderRefeicoes\_Step1.cshtml"
                  Write(MvcExtensions.Raw(MioResources.Strings.Quantidade));

            
            #line default
            #line hidden
WriteLiteral(" </label>\r\n");

            
            #line 49 "..\..\Views\WizardVenderRefeicoes\_Step1.cshtml"
                
            
            #line default
            #line hidden
WriteLiteral("                ");

            
            #line 49 "..\..\Views\WizardVenderRefeicoes\_Step1.cshtml"
                  Write(Html.Kendo()
                                    .NumericTextBox()
                                    .Name("quantidade")
                                    .Min(1)
                                    .Max(100)
                                    .Value(1)
                                    .DecreaseButtonTitle("Diminuir número de refeições")
                                    .IncreaseButtonTitle("Aumentar número de refeições")
                                    .Step(1)
                                    .Format("n0")
                                );

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </li>\r\n        <li>\r\n            <div>\r\n                <div");

WriteLiteral(" id=\"lista-refeicoes-vender\"");

WriteLiteral(" class=\"custom-listview-container\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n");

WriteLiteral("                        ");

            
            #line 65 "..\..\Views\WizardVenderRefeicoes\_Step1.cshtml"
                   Write(MvcExtensions.Raw(MioResources.Strings.Refeicoes));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"inner-container\"");

WriteLiteral(">\r\n");

WriteLiteral("                       ");

            
            #line 67 "..\..\Views\WizardVenderRefeicoes\_Step1.cshtml"
                  Write(Html.Kendo()
                                .ListView<RefeicoesViewModel>()
                                .Name("lvRefeicoes")
                                .TagName("div")
                                .ClientTemplateId("refeicoes-template")
                                .DataSource(dataSource => dataSource
                                    .Ajax()
                                    .Read(read => read.Action("Refeicoes_Read", "Refeitorio")
                                    .Data("RefeicoesRead_filterApply"))
                                    .ServerOperation(true)
                                    .PageSize(5)
                                    .Sort(sort => sort
                                         .Add(m => m.name)
                                         .Ascending()
                                         )
                                )
                                .Events(e => e
                                    .Change("refeicoesRead_Change")
                                    .DataBound("refeicoesRead_Change")
                                )
                                .Selectable()
                                .Pageable(p => p
                                    .Messages(m => m
                                        .Display("{0} - {1} (" + MioResources.Strings.Em + " {2})")
                                        .Empty(MioResources.Strings.Nenhum_registo_encontrado)
                                        .Page("Página")
                                        .Of("de {0}")
                                        .ItemsPerPage("registos por página")
                                        .First("Ir para a primeira página")
                                        .Last("Ir para a última página")
                                        .Next("Ir para a próxima página")
                                        .Previous("Ir para a página anterior")
                                        .Refresh("Actualizar")
                                    )
                                    .ButtonCount(3)
                                )
                                .Navigatable()
                            );

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </li>\r\n        <li");

WriteLiteral(" class=\"k-error-colored\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 104 "..\..\Views\WizardVenderRefeicoes\_Step1.cshtml"
       Write(Html.HiddenFor(m => m.SelectedRefeicaoAgendaId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 105 "..\..\Views\WizardVenderRefeicoes\_Step1.cshtml"
       Write(Html.ValidationMessageFor(m => m.SelectedRefeicaoAgendaId));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </li>\r\n    </ol>\r\n</div>\r\n\r\n<script");

WriteLiteral(" id=\"refeicoes-template\"");

WriteLiteral(" type=\"text/x-kendo-tmpl\"");

WriteLiteral(">\r\n\r\n    <div class=\"list-item-container\" style=\"height: 50px;\">\r\n        <div class=\"center\">\r\n            <div class=\"float-left\">");

            
            #line 113 "..\..\Views\WizardVenderRefeicoes\_Step1.cshtml"
                              Write(MvcExtensions.Raw(MioResources.Strings.Prato));

            
            #line default
            #line hidden
WriteLiteral(": #= (Name == null)? \"");

            
            #line 113 "..\..\Views\WizardVenderRefeicoes\_Step1.cshtml"
                                                                                                        Write(MvcExtensions.Raw(MioResources.Strings.Prato1_nao_definido));

            
            #line default
            #line hidden
WriteLiteral("\" : kendo.htmlEncode(Name) # </div>\r\n            <div class=\"float-right\">");

            
            #line 114 "..\..\Views\WizardVenderRefeicoes\_Step1.cshtml"
                               Write(MvcExtensions.Raw(MioResources.Strings.Preco));

            
            #line default
            #line hidden
WriteLiteral(": #= quabelor.getCurrencyString(Type)#</div>\r\n            <div class=\"clear\"></div>\r\n        </div>\r\n    </div>\r\n\r\n</script>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
