namespace SIGEPorteiro.Views.WizardHistoricoAlertas
{
    #line 1 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
    using QuabeLor.Pages.MVC.Extensions;
    
    #line default
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using QuabeLor.Pages.MVC.Views;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using MioResources;
    
    #line 2 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
    using QuabeLor.Pages.MVC.Extensions;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
    using MioResources;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
    
    #line default
    #line hidden
    
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Mvc.Async;
    using System.Web.Routing;
    using System.Web.WebPages;
    using System.ComponentModel.DataAnnotations;
    
    #line 7 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
    
    #line default
    #line hidden
    
    
    #line 6 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
    
    #line default
    #line hidden
    
    
    #line 5 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
    using SIGEPorteiro.Models;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
    using Kendo.Mvc;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WizardHistoricoAlertas/_Step1.cshtml")]
    public class _Step1 : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<System.Collections.Generic.IEnumerable<SIGEPorteiro.Models.PorteiroAcessosViewModel>>
    {
        public _Step1()
        {
        }
        public override void Execute()
        {
WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    // Apply filtering in the listview\r\n    function gk_filterList(granted, di" +
"rection) {\r\n        $filter = new Array();\r\n        if (granted !== null) $filte" +
"r.push({ field: \"Granted\", operator: \"eq\", value: granted });\r\n        if (dir" +
"ection !== null) $filter.push({ field: \"Direction\", operator: \"eq\", value: dire" +
"ction });\r\n        var list = $(\"#lvPorteiroAcessos\").data(\"kendoListView\");\r\n  " +
"      list.dataSource.filter($filter);\r\n    };\r\n    // On cbb change call correc" +
"t filter\r\n    function cbbPorteiroAcessos_change(e) {\r\n        var dataItem = t" +
"his.dataItem(e.item);\r\n        if (dataItem.Value == \"0\") gk_filterList(null, nu" +
"ll);\r\n        else if (dataItem.Value == \"1\") gk_filterList(false, \"");

            
            #line 24 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
                                                           Write(1);

            
            #line default
            #line hidden
WriteLiteral("\");\r\n        else if (dataItem.Value == \"2\") gk_filterList(false, \"");

            
            #line 25 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
                                                           Write(9);

            
            #line default
            #line hidden
WriteLiteral("\");\r\n        else if (dataItem.Value == \"3\") gk_filterList(true, \"");

            
            #line 26 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
                                                          Write(1);

            
            #line default
            #line hidden
WriteLiteral("\");\r\n        else if (dataItem.Value == \"4\") gk_filterList(true, \"");

            
            #line 27 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
                                                          Write(9);

            
            #line default
            #line hidden
WriteLiteral("\");\r\n    };\r\n    // Refresh the listview\r\n    function gk_refreshList() {\r\n  " +
"      var list = $(\"#lvPorteiroAcessos\").data(\"kendoListView\");\r\n        list." +
"dataSource.read();\r\n    };\r\n\r\n    function gk_acessos_select(id) {\r\n        va" +
"r options = {\r\n            destinationStep: 2,\r\n            requireValidatio" +
"n: false,\r\n            selectedUserId: id\r\n        };\r\n        $(\'#mio-wizard" +
"-form\').wizard(\"jump\", options.destinationStep, options.requireValidation,\r\n   " +
"         wizCA.updateUserInfo(options.selectedUserId));\r\n    };\r\n\r\n</script>" +
"\r\n\r\n<div");

WriteLiteral(" class=\"consulta-acessos-wizard-step-container wizard-step-container-generic" +
"\"");

WriteLiteral(" style=\"overflow:initial;\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"wizard-step-title k-header\"");

WriteLiteral(">\r\n        <span");

WriteLiteral(" class=\"center\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 54 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
       Write(Strings.HistoricoAlertas);

            
            #line default
            #line hidden
WriteLiteral("\r\n        </span>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"wizard-step-inner-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" id=\"lista-consultar-acessos\"");

WriteLiteral(" class=\"custom-listview-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"inner-container\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 59 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
           Write(Html.Kendo().ListView(Model)
                            .Name("lvPorteiroAcessos")
                            .TagName("div")
                            .ClientTemplateId("porteiro-access-template")
                            .DataSource(dataSource => dataSource
                                .Ajax()
                                .Read(read => read.Action("HistoricoAlertas_Read", "Porteiro"))
                                .ServerOperation(true)
                                .PageSize(10)
                                .Sort(sort=>sort.Add(m=>m.Time).Descending())
                            )
                            .Pageable(p => p.Messages(m => m.Display("{0} - {1} ("+Strings.Em+" {2})").Empty(Strings.Nenhum_registo_encontrado).Page("Página").Of("de {0}").ItemsPerPage("registos por página").First("Ir para a primeira página").Last("Ir para a última página").Next("Ir para a próxima página").Previous("Ir para a página anterior").Refresh("Actualizar")).ButtonCount(3))
                            .Navigatable()
                        );

            
            #line default
            #line hidden
WriteLiteral(@"
            </div>
        </div>
    </div>

</div>

<script");

WriteLiteral(" id=\"porteiro-access-template\"");

WriteLiteral(" type=\"text/x-kendo-tmpl\"");

WriteLiteral(">\r\n\r\n    #\r\n    var classNameToShow = \"");

            
            #line 79 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
                      Write(MvcExtensions.Raw(Strings.SemTurma));

            
            #line default
            #line hidden
WriteLiteral("\";\r\n    if (ClassName != null)\r\n    {\r\n    classNameToShow = ClassName;\r\n    }" +
"\r\n    var cardNumberToShow = \"\";\r\n    if (CardNumber != -1)\r\n    {\r\n    cardN" +
"umberToShow = CardNumber;\r\n    }\r\n    var tipoAcessoEMotivoToShow = \"\";\r\n    " +
"if(Direction == ");

            
            #line 90 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
                Write(1);

            
            #line default
            #line hidden
WriteLiteral(") {\r\n    tipoAcessoEMotivoToShow = \"");

            
            #line 91 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
                          Write(MvcExtensions.Raw(Strings.Entrada));

            
            #line default
            #line hidden
WriteLiteral("\";\r\n    } else {\r\n    tipoAcessoEMotivoToShow = \"");

            
            #line 93 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
                          Write(MvcExtensions.Raw(Strings.Saida));

            
            #line default
            #line hidden
WriteLiteral("\";\r\n    }\r\n\r\n    if(Granted) {\r\n    tipoAcessoEMotivoToShow = \"");

            
            #line 97 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
                          Write(MvcExtensions.Raw(Strings.Local));

            
            #line default
            #line hidden
WriteLiteral("\" + \": \" + Reason;\r\n    } else {\r\n    tipoAcessoEMotivoToShow = \"");

            
            #line 99 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
                          Write(MvcExtensions.Raw(Strings.Local));

            
            #line default
            #line hidden
WriteLiteral("\" + \": \" + Reason;\r\n    }\r\n    #\r\n\r\n    <div class=\"list-item-container\" o" +
"nclick=\"gk_acessos_select(#=CardNumber#)\">\r\n        <div class=\"left-container\"" +
">\r\n            # if(refImage == 0) { #\r\n            <img class=\"user-img unkn" +
"own\" src=\"");

            
            #line 104 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
                              Write(Url.Action("View", "Imagem"));

            
            #line default
            #line hidden
WriteLiteral("?id=#:refImage#\" alt=\"#:Name#\" />\r\n            #} else {#\r\n            <img " +
"class=\"user-img\" src=\"");

            
            #line 106 "..\..\Views\WizardHistoricoAlertas\_Step1.cshtml"
                               Write(Url.Action("View", "Imagem"));

            
            #line default
            #line hidden
WriteLiteral("?id=#:refImage#\" alt=\"#:Name#\" />\r\n            #}#\r\n        </div>\r\n\r\n   " +
"     <div class=\"right-container\">\r\n            <div class=\"top\">\r\n            " +
"    <span class=\"float-left\">\r\n                    <b>#: cardNumberToShow #</b>" +
" #: Name #\r\n                </span>\r\n                <span class=\"float-" +
"right\">#: classNameToShow #</span>\r\n            </div>\r\n            <div cla" +
"ss=\"bottom\">\r\n                <span class=\"float-left\">#: tipoAcessoEMotivoToSh" +
"ow #</span>\r\n                <span class=\"float-right\">#: kendo.toString(Tim" +
"e, \"g\") #</span>\r\n            </div>\r\n        </div>\r\n        <div class=" +
"\"clear\"></div>\r\n    </div>\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
