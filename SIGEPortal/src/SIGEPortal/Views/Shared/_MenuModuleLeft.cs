#pragma warning disable 1591

namespace SIGEPortal.Views.Shared
{
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using QuabeLor.Core.Extensions;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using SIGE.Business.Enums;
    using QuabeLor.Pages.Menus;
    using QuabeLor.Pages.Enums;
    using QuabeLor.Pages;
    using Telerik.Reporting;
    using System.Xml.Xsl;
    using System.Xml.XPath;
    using SIGE.Pages;
    using CalleNor;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_MenuModuleLeft.cshtml")]
    public class _MenuModuleLeft : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<CMenu>
    {
        public void Render(PanelBarItemFactory panelBar, IList<MenuItemData> itens, MenuItemData parent, int level)
        {
            for (int i = 0; i < itens.Count; i++)
            {
                MenuItemData item = itens[i];
                /*Tem de sair da cena quando não tem filhos e nao é relatorios - os relatórios podem não estar activos no sistema como addon*/
                if (item.IsParent && item.ChildItems.Count == 0 && item.Text != Strings.Relatorios) continue;
                
                string shortuctBadge = item.ShortcutKey == null ? "" : string.Format("<span class=\"badge keyboard-shortcut\" title=\"{1}\">{0}</span>", item.ShortcutKey.Name, item.ShortcutKey.Title);
                if (!item.AjaxRequest)
                {
                    var htmlLink = new Dictionary<string, object>
                    {
                        ["data-menu-level"] = level,
                        ["title"] = item.Text
                    };

                    if (item.HtmlAtributesDictionary != null)
                    {
                        htmlLink = htmlLink.MergeLeft(item.HtmlAtributesDictionary);
                    }

                    string iconClass = item.IconClass != "" ? ("k-icon icon " + item.IconClass) : "";

                    panelBar.Add().Expanded(false)
                        .Text("<div class=\"text-item-container\"><div class=\"" + iconClass + "\"></div><span class=\"left-menu-module-level" + (level) + "-text\">" + item.Text + "</span></div><div class='clear'></div>" + shortuctBadge)
                        .Encoded(false)
                        .HtmlAttributes(htmlLink)
                        .Url(Url.Action(item.Action, item.Controller, item.RouteValues))
                        .Items(children =>
                        {
                            for (int ch = 0; ch < item.ChildItems.Count; ch++)
                            {
                                MenuItemData childItem = item.ChildItems.ElementAt(ch);

                                if (!childItem.AjaxRequest)
                                {
                                    var htmlLinkChild = new Dictionary<string, object>
                                    {
                                        ["data-menu-level"] = level + 1,
                                        ["title"] = childItem.Text
                                    };

                                    if (childItem.HtmlAtributesDictionary != null)
                                        htmlLinkChild = htmlLinkChild.MergeLeft(childItem.HtmlAtributesDictionary);

                                    children.Add().Expanded(false)
                                    .Text("<div class=\"text-item-container\"><span class=\"left-menu-module-level" + (level) + (1) + "-text\">" + childItem.Text + "</span></div><div class='clear'></div>")
                                    .Encoded(false)
                                    .HtmlAttributes(htmlLinkChild)
                                    .Url(Url.Action(childItem.Action, childItem.Controller, childItem.RouteValues))
                                    .Items(i3 => Render(i3, childItem.ChildItems, childItem, level + 2));
                                }
                                else
                                {
                                    var htmlLinkChild = new Dictionary<string, object>
                                    {
                                        ["data-menu-level"] = (level + 1),
                                        ["title"] = (childItem.Text),
                                        ["data-sige-name"] = (childItem.Action),
                                        ["onClick"] = (childItem.JavaScriptCall)
                                    };

                                    if (childItem.HtmlAtributesDictionary != null)
                                        htmlLinkChild = htmlLinkChild.MergeLeft(childItem.HtmlAtributesDictionary);

                                    var itemBuilder = children.Add().Expanded(false)
                                        .Text("<div class=\"text-item-container\"><span class=\"left-menu-module-level" + (level) + (1) + "-text\">" + childItem.Text +
                                            "</span></div><div class='clear'></div>")
                                        .Encoded(false)
                                        .HtmlAttributes(htmlLinkChild)
                                        .Url(Url.Action(childItem.Action, childItem.Controller, childItem.RouteValues))
                                        .Items(i3 => Render(i3, childItem.ChildItems, childItem, level + 2));

                                    if (!childItem.JITRouter)
                                    {
                                        var linkHtmlDict = new Dictionary<string, object>
                                        {
                                            ["data-ajax"] = (childItem.AjaxRequest.ToString().ToLowerCaseFirstLetter()),
                                            ["data-ajax-method"] = (childItem.AjaxOptions.HttpMethod),
                                            ["data-ajax-mode"] = (childItem.AjaxOptions.InsertionMode.ToString().ToLowerCaseFirstLetter()),
                                            ["data-ajax-update"] = (childItem.AjaxOptions.UpdateTargetId),
                                            ["data-ajax-loading"] = (childItem.AjaxOptions.LoadingElementId),
                                            ["data-ajax-success"] = (childItem.AjaxOptions.OnSuccess),
                                            ["data-ajax-failure"] = (childItem.AjaxOptions.OnFailure),
                                            ["data-ajax-begin"] = (childItem.AjaxOptions.OnBegin),
                                            ["data-shortcut-code"] = (childItem.ShortcutKey == null ? "" : ("#" + string.Join("#,#", childItem.ShortcutKey.KeyCodes) + "#"))
                                        };

                                        if (childItem.RestartBreadCrumb)
                                            linkHtmlDict.Add("data-breadcrumb-restart", childItem.RestartBreadCrumb.ToString().ToLowerCaseFirstLetter());
                                        if (childItem.LinkHtmlAtributesDictionary != null)
                                        {
                                            linkHtmlDict = linkHtmlDict.MergeLeft(childItem.LinkHtmlAtributesDictionary);
                                        }

                                        itemBuilder.LinkHtmlAttributes(linkHtmlDict);
                                    }
                                    else
                                    {
                                        var linkHtmlDict = new Dictionary<string, object>
                                        {
                                            ["data-prevent-default"] = ("true"),
                                            ["data-jitrouter"] = ("true"),
                                            ["data-shortcut-code"] = (childItem.ShortcutKey == null ? "" : ("#" + string.Join("#,#", childItem.ShortcutKey.KeyCodes) + "#")),
                                            ["data-page-title"] = (childItem.Text),
                                        };

                                        if (childItem.RestartBreadCrumb)
                                            linkHtmlDict.Add("data-breadcrumb-restart", childItem.RestartBreadCrumb.ToString().ToLowerCaseFirstLetter());
                                        if (childItem.LinkHtmlAtributesDictionary != null)
                                        {
                                            linkHtmlDict = linkHtmlDict.MergeLeft(childItem.LinkHtmlAtributesDictionary);
                                        }

                                        itemBuilder.LinkHtmlAttributes(linkHtmlDict);
                                    }
                                }
                            }
                        });
                }
                else
                {
                    var htmlLink = new Dictionary<string, object>
                    {
                        ["data-menu-level"] = (level),
                        ["title"] = (item.Text),
                        ["data-sige-name"] = (item.Action),
                        ["onClick"] = (item.JavaScriptCall)
                    };

                    if (item.HtmlAtributesDictionary != null)
                    {
                        htmlLink = htmlLink.MergeLeft(item.HtmlAtributesDictionary);
                    }

                    string iconClass = item.IconClass != "" ? ("k-icon icon " + item.IconClass) : "";

                    var itemBuilder = panelBar.Add().Expanded(false)
                        .Text("<div class=\"text-item-container\"><div class=\"" + iconClass + "\"></div><span class=\"left-menu-module-level" + (level) +
                            "-text\">" + item.Text + "</span></div><div class='clear'></div>" + shortuctBadge)
                        .Encoded(false)
                        .HtmlAttributes(htmlLink)
                        .Url(Url.Action(item.Action, item.Controller, item.RouteValues))
                        .Items(children =>
                        {
                            for (int ch = 0; ch < item.ChildItems.Count; ch++)
                            {
                                MenuItemData childItem = item.ChildItems.ElementAt(ch);

                                if (!childItem.AjaxRequest)
                                {
                                    var htmlLinkChild = new Dictionary<string, object>
                                    {
                                        ["data-menu-level"] = (level + 1),
                                        ["title"] = (childItem.Text)
                                    };

                                    if (childItem.HtmlAtributesDictionary != null)
                                        htmlLinkChild = htmlLinkChild.MergeLeft(childItem.HtmlAtributesDictionary);

                                    children.Add().Expanded(false)
                                    .Text("<div class=\"text-item-container\"><span class=\"left-menu-module-level" + (level) + (1) +
                                            "-text\">" + childItem.Text + "</span></div><div class='clear'></div>")
                                    .Encoded(false)
                                    .HtmlAttributes(htmlLinkChild)
                                    .Url(Url.Action(childItem.Action, childItem.Controller, childItem.RouteValues))
                                    .Items(i3 => Render(i3, childItem.ChildItems, childItem, level + 2));
                                }
                                else
                                {
                                    var htmlLinkChild = new Dictionary<string, object>
                                    {
                                        ["data-menu-level"] = (level + 1),
                                        ["title"] = (childItem.Text),
                                        ["data-sige-name"] = (childItem.Action),
                                        ["onClick"] = (childItem.JavaScriptCall)
                                    };

                                    if (childItem.HtmlAtributesDictionary != null)
                                        htmlLinkChild = htmlLinkChild.MergeLeft(childItem.HtmlAtributesDictionary);

                                    var itemBuilder = children.Add().Expanded(false)
                                        .Text("<div class=\"text-item-container\"><span class=\"left-menu-module-level" + (level) + (1) + "-text\">" + childItem.Text +
                                            "</span></div><div class='clear'></div>")
                                        .Encoded(false)
                                        .HtmlAttributes(htmlLinkChild)
                                        .Url(Url.Action(childItem.Action, childItem.Controller, childItem.RouteValues))
                                        .Items(i3 => Render(i3, childItem.ChildItems, childItem, level + 2));

                                    if (!childItem.JITRouter)
                                    {
                                        var linkHtmlDict = new Dictionary<string, object>
                                        {
                                            ["data-ajax"] = (childItem.AjaxRequest.ToString().ToLowerCaseFirstLetter()),
                                            ["data-ajax-method"] = (childItem.AjaxOptions.HttpMethod),
                                            ["data-ajax-mode"] = (childItem.AjaxOptions.InsertionMode.ToString().ToLowerCaseFirstLetter()),
                                            ["data-ajax-update"] = (childItem.AjaxOptions.UpdateTargetId),
                                            ["data-ajax-loading"] = (childItem.AjaxOptions.LoadingElementId),
                                            ["data-ajax-success"] = (childItem.AjaxOptions.OnSuccess),
                                            ["data-ajax-failure"] = (childItem.AjaxOptions.OnFailure),
                                            ["data-ajax-begin"] = (childItem.AjaxOptions.OnBegin),
                                            ["data-shortcut-code"] = (childItem.ShortcutKey == null ? "" : ("#" + string.Join("#,#", childItem.ShortcutKey.KeyCodes) + "#"))
                                        };

                                        if (childItem.RestartBreadCrumb)
                                            linkHtmlDict.Add("data-breadcrumb-restart", childItem.RestartBreadCrumb.ToString().ToLowerCaseFirstLetter());
                                        if (childItem.LinkHtmlAtributesDictionary != null)
                                        {
                                            linkHtmlDict = linkHtmlDict.MergeLeft(childItem.LinkHtmlAtributesDictionary);
                                        }

                                        itemBuilder.LinkHtmlAttributes(linkHtmlDict);
                                    }
                                    else
                                    {
                                        var linkHtmlDict = new Dictionary<string, object>
                                        {
                                            ["data-prevent-default"] = ("true"),
                                            ["data-jitrouter"] = ("true"),
                                            ["data-shortcut-code"] = (childItem.ShortcutKey == null ? "" : ("#" + string.Join("#,#", childItem.ShortcutKey.KeyCodes) + "#")),
                                            ["data-page-title"] = (childItem.Text)
                                        };

                                        if (childItem.RestartBreadCrumb)
                                            linkHtmlDict.Add("data-breadcrumb-restart", childItem.RestartBreadCrumb.ToString().ToLowerCaseFirstLetter());
                                        if (childItem.LinkHtmlAtributesDictionary != null)
                                        {
                                            linkHtmlDict = linkHtmlDict.MergeLeft(childItem.LinkHtmlAtributesDictionary);
                                        }

                                        itemBuilder.LinkHtmlAttributes(linkHtmlDict);
                                    }
                                }
                            }
                        });

                    if (!item.JITRouter)
                    {
                        var linkHtmlDict = new Dictionary<string, object>
                        {
                            ["data-ajax"] = (item.AjaxRequest.ToString().ToLowerCaseFirstLetter()),
                            ["data-ajax-method"] = (item.AjaxOptions.HttpMethod),
                            ["data-ajax-mode"] = (item.AjaxOptions.InsertionMode.ToString().ToLowerCaseFirstLetter()),
                            ["data-ajax-update"] = (item.AjaxOptions.UpdateTargetId),
                            ["data-ajax-loading"] = (item.AjaxOptions.LoadingElementId),
                            ["data-ajax-success"] = (item.AjaxOptions.OnSuccess),
                            ["data-ajax-failure"] = (item.AjaxOptions.OnFailure),
                            ["data-ajax-begin"] = (item.AjaxOptions.OnBegin),
                            ["data-shortcut-code"] = (item.ShortcutKey == null ? "" : ("#" + string.Join("#,#", item.ShortcutKey.KeyCodes) + "#"))
                        };
                        if (item.RestartBreadCrumb)
                        {
                            linkHtmlDict.Add("data-breadcrumb-restart", item.RestartBreadCrumb.ToString().ToLowerCaseFirstLetter());
                        }
                        if (item.LinkHtmlAtributesDictionary != null)
                        {
                            linkHtmlDict = linkHtmlDict.MergeLeft(item.LinkHtmlAtributesDictionary);
                        }
                        itemBuilder.LinkHtmlAttributes(linkHtmlDict);
                    }
                    else
                    {
                        var linkHtmlDict = new Dictionary<string, object>
                        {
                            ["data-prevent-default"] = ("true"),
                            ["data-jitrouter"] = ("true"),
                            ["data-shortcut-code"] = (item.ShortcutKey == null ? "" : ("#" + string.Join("#,#", item.ShortcutKey.KeyCodes) + "#")),
                            ["data-page-title"] = (item.Text)
                        };
                        if (item.RestartBreadCrumb)
                        {
                            linkHtmlDict.Add("data-breadcrumb-restart", item.RestartBreadCrumb.ToString().ToLowerCaseFirstLetter());
                        }
                        if (item.LinkHtmlAtributesDictionary != null)
                        {
                            linkHtmlDict = linkHtmlDict.MergeLeft(item.LinkHtmlAtributesDictionary);
                        }
                        itemBuilder.LinkHtmlAttributes(linkHtmlDict);
                    }
                }
            }
        }

        public override void Execute()
        {
            Html.Kendo().DropDownList()
               .Name("Estabelecimento")
             .HtmlAttributes(new { style = "margin-bottom;width:100%" })
             .BindTo(new SelectList(SIGE.Business.Data.DOEstablecimento.GetAllNamedIten(), "ID", "Name"))
               .ValuePrimitive(true).Events(ev => ev.Change("mudaEstablecimento")).Value(Session["estabelecimento"] == null ? "" : Session["estabelecimento"].ToString()).Deferred();

            var haveSeriesPorComunicar = ViewBag.HaveSeriesPorComunicar;
            var boolHaveSeriesPorComunicar = ViewBag.BoolHaveSeriesPorComunicar;

            WriteLiteral("\r\n\r\n");

            if (SIGE.Pages.AppManager.GetAppID() == AppIDs.SIGE5Desktop)
            {
                if (boolHaveSeriesPorComunicar)
                {
            WriteLiteral("<script");

            WriteLiteral(" id=\"have-series-form-content-template\"");

            WriteLiteral(" type=\"text/x-kendo-template\"");

            WriteLiteral(">\r\n            <div class=\"col-md-12\">\r\n                    <strong>Ainda existem" +
" séries sem código de validação atribuído pela AT. <br/> As vendas deixarão de" +
" ser permitidas a partir de 1/1/2023 até que esta atribuição seja realizada. </" +
"strong>\r\n                    <br/>\r\n                    <br/>\r\n                    Introd" +
"uza as suas credenciais para realizar a atribuição:\r\n            </div>\r\n\r\n   " +
"         <div class=\"col-md-12\" style=\"margin-top: 2%;\">\r\n                <div c" +
"lass=\"col-md-4\">\r\n                    <label>Utilizador AT</label><br>\r\n            " +
"    </div>\r\n                <div class=\"col-md-8\">\r\n                    <input cl" +
"ass=\"k-textbox\" id=\"Username\" name=\"Username\" type=\"text\" value=\"\" required>\r\n   " +
"             </div>\r\n            </div>\r\n            <div class=\"col-md-12\" style" +
"=\"margin-top: 2%;\">\r\n                <div class=\"col-md-4\">\r\n                    <" +
"label>Senha AT</label><br>\r\n                </div>\r\n\r\n                <div clas" +
"s=\"col-md-8\">\r\n                    <input class=\"k-textbox\" id=\"Password\" name=\"Pas" +
"sword\" type=\"password\" value=\"\" required>\r\n                </div>\r\n            </di" +
"v>\r\n\r\n            <div class=\"col-md-12\" style=\"margin-top: 2%;\">\r\n                " +
"<div class=\"col-md-4\">\r\n                    <label>Data de início da serie</lab" +
"el><br>\r\n                </div>\r\n\r\n                <div class=\"col-md-8\">\r\n       " +
"             <input class=\"k-textbox\" id=\"dataInicioPrevUtiliz\" name=\"dataInicioPrev" +
"Utiliz\" type=\"date\" value=\"");

            Write(ViewBag.DataInicioPrevUtiliz.ToString("yyyy-MM-dd"));

            WriteLiteral("\">\r\n                </div>\r\n            </div>\r\n\r\n            <div class=\"" +
"col-md-12\" style=\"margin-top: 2%;\">\r\n                <label>Nota: as credencias" +
" introduzidas não serão gravadas</label> <br/>\r\n            </div>\r\n\r\n           " +
" <div class=\"col-md-12\" style=\"margin-top: 2%; text-align: -webkit-right;\">\r\n     " +
"           <button class=\"close-button-alert k-button\" role=\"button\" aria-disabled" +
"=\"false\"  onclick=\"alertaComunicarAt()\" tabindex=\"0\" style=\"margin-right:11%\">\r\n   " +
"                 Atribuir séries\r\n                </button>\r\n            </div>\r\n" +
"</script>\r\n");

WriteLiteral("         <script>\r\n\r\n            $(function () {\r\n                if (");

            Write(haveSeriesPorComunicar);

            WriteLiteral(@") {
                    showPopHaveSeries();
                 }
            });



        function showPopHaveSeries() {

            quabelor.widget.showWindowAjaxForm({
                windowId: ""have-series-window"",
                windowTitle: ""Existem séries por comunicar"",
                formContentTemplateId: ""have-series-form-content-template"",
                content: null,
                Width: 500,
                maxWidth: 500
            });
        }


        function alertaComunicarAt() {

                var msg = ""Esta operação vai comunicar à AT todas as séries que ainda não tenham sido comunicadas e que não tenham documentos já emitidos.""
                    + ""<br/>""
                    + ""Pretende continuar?"";

                quabelor.widget.showYesNoDialog({ windowTitle:'Confirmação', message:msg },
                function (ok) {
                    if (ok) {

                        var username = $(""#Username"").val();
                        var password = $(""#Password"").val();
                        var data = $(""#dataInicioPrevUtiliz"").val();
           
                        var url = '");
            Write(Url.Action("ComunicarSeriesSeExistirem", "ComunicacaoDeSeries"));

            WriteLiteral("\';\r\n                        var dataToSend = {\r\n                            username: username,\r\n                            password: password,\r\n                            dataInicioPrevUtiliz: data\r\n                        };\r\n\r\n                        var blockUiOptionsObject = { message: \"");
            Write(CalleNor.Strings.A_executar_pedido);

            WriteLiteral(@""" };
                        var ajaxOptions = {
                            type: 'POST'
                        };

                        quabelor.ajax.blockCall(url, dataToSend, blockUiOptionsObject, ajaxOptions)
                            .done(function (result) {
                                if (!result.Ok) {
                                    quabelor.showAlertError(result.Message);
                                } else {
                                    quabelor.showAlertSuccess(""Sucesso."");
                                    $('#have-series-window').data(""kendoWindow"").close();

                                }
                            });
                    }
                });
            };
        </script>
");
                }
            }

            WriteLiteral("\r\n\r\n\r\n\r\n\r\n<div>\r\n    <div");

            WriteLiteral(" class=\"left-menu-wrapper inline-block\"");

            WriteLiteral(">\r\n\r\n\r\n        <div");

            WriteLiteral(" class=\"left-menu\"");

            WriteLiteral(" style=\"height: 100%\"");

            WriteLiteral(">\r\n\r\n");

            WriteLiteral("            ");

       Write(Html.Kendo().PanelBar()
           .Name("left-menu-module")
           .ExpandAll(false)
           .HtmlAttributes(new { cssClass = "left-icon" })
           .Items(items =>
           {
               if (Model != null)
               {
                   Render(items, Model.Items, null, 1);
               }
           })
        .ExpandMode(PanelBarExpandMode.Single)
        .Events(events => events
            .Select("onLeftMenuItemSelected")
           .Expand("onLeftMenuItemExpand")
        )
        .Animation(false));

            WriteLiteral("\r\n\r\n        </div>\r\n        <!--leftmenu-->\r\n    </div>\r\n\r\n    <div");

            WriteLiteral(" id=\"left-menu-ajax-wrapper\"");

            WriteLiteral(" class=\"k-content inline-block k-popup\"");

            WriteLiteral(">\r\n        <div");

            WriteLiteral(" class=\"left-menu-ajax-header\"");

            WriteLiteral(">\r\n            <h2");

            WriteLiteral(" class=\"functionality-title center-vertical\"");

            WriteLiteral(">Entrada Manual</h2>\r\n            <div");

            WriteLiteral(" class=\"k-icon k-i-close float-right\"");

            WriteLiteral(" onclick=\"hideMenuContentAjax();\"");

            WriteLiteral("></div>\r\n            <div");

            WriteLiteral(" class=\"clear\"");

            WriteLiteral("></div>\r\n        </div>\r\n        <div");

            WriteLiteral(" id=\"left-menu-ajax-container\"");

            WriteLiteral(">\r\n        </div>\r\n    </div>\r\n\r\n</div>\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n<script>\r\n    $(" +
"function () {\r\n    });\r\n\r\n\r\n");

WriteLiteral("    ");

Write(Html.Kendo().DeferredScripts(false));

            WriteLiteral(@"
    function collapseAll(e) {

        if (e && e.item &&  $(e.item).is("".k-state-active"")) {
            var that = this;
            window.setTimeout(function () {
                that.collapse(e.item);

            }, 1);
        }
    }
    mudaEstablecimento = function () {
        quabelor.ajax.blockCall(
                """);
              Write(Url.Action("MudaEstabelecimento", "Main"));

            WriteLiteral("\",\r\n                { \"estabelecimento\": this.value() },\r\n                { me" +
"ssage: \"");
                    Write(CalleNor.Strings.A_executar_pedido);

            WriteLiteral(@""" },
                { type: ""POST"" }
            )
            .done(function (result) {
                JITRouter.reloadView();
                $("".main-left-inner"").load(""");
                                      Write(Url.Action("MenuModuleLeft", "Main"));

            WriteLiteral(@""",function(){
                    $(""#left-menu-module"").data(""kendoPanelBar"").expand($("".icon-left-menu-utilizadores"").closest("".k-item""));
                });

                //location.reload();
            });
    }

    $(""#left-menu-module"").on(""click"",
        "".k-state-default .k-panelbar-collapse"",
        function(e) {
            e.preventDefault();
            e.stopPropagation();
            $(this).closest("".k-state-active"").removeClass(""k-state-active"").addClass(""k-state-default"");
            $(this).removeClass(""k-panelbar-collapse"").addClass(""k-panelbar-expand"");
            $(this).closest("".k-item"").find("".k-group"").css({ display: ""none"" });


        });

    $(""#left-menu-module"").on(""click"",
        "".k-state-default .k-panelbar-expand"",
        function() {
            $(this).removeClass(""k-panelbar-expand"").addClass(""k-panelbar-collapse"");
            $(this).closest(""[data-menu-level='2'].k-item"").find("".k-group"").css(""max-height"", ""initial"");

        });
    $(document).ready(function () {

        $("".combo-place-holder"").html();
        $(""ul.k-group"").css(""max-height"", ""initial"");
        collapseAll();
    });
    // configuração de shortcuts
    var $shortcutList = $(""#left-menu-module a[data-shortcut-code!='']"");

    var canActiveElementHandleKeyDown = function () {
        return !($(document.activeElement).is('input') || $(document.activeElement).is('textarea') || $(document.activeElement).is('span.k-dropdown'))
    }

    $(function () {
        $(document).on(""keypress"",

            function (event) {
                if (event.shiftKey) return;
                if (event.keyCode == 27) return;//keypress não funciona com o ESC no Chrome. usamos o keydown para esse

                if (canActiveElementHandleKeyDown()) {
                    var $shortcutLink = $shortcutList.filter(""[data-shortcut-code*='#"" + event.keyCode + ""#']"");

                    console.log(""keypress-leftmenu"");

                    console.log(event.keyCode);

                    if ($shortcutLink.length) {
                        //Se tem evento js não faz o pedido de ajax - se for preciso ter as duas funcionalidades é preciso alterar de outra forma
                        if ($shortcutLink[0].parentElement.getAttribute(""onclick"")) {
                            $shortcutLink[0].href = ""#"";
                        }
                        else {
                            openLeftMenuIfClosed();
                        }
                        $shortcutLink.click();
                        event.preventDefault();
                    //} else if (event.keyCode == 27) { //não funciona com o Chrome
                        //hideMenuContentAjax(); // esconde o menu
                    };
                }
            });

        //KeyPRess não funciona com o ESC no chrome, mas o keydown dá confusão com o QRCode nas teclas de numeros
        $(document).on(""keydown"",
            function (event) {
                if (event.shiftKey) return;
                if (canActiveElementHandleKeyDown()) {
                    if (event.keyCode == 27) {
                        hideMenuContentAjax(); // esconde o menu
                    };
                }
            });
    });


    quabelor.handleLeftMenuAjaxWrapperPosition();
    //if (typeof (equired) != ""undefined"") {
    //    enquire.register(""screen and (max-width:900px)"", {
    //        match: function () {
    //            closeLeftMenu();
    //        },
    //        unmatch: function () {
    //            openLeftMenu();
    //        }
    //    });
    //}
</script>

");

        }
    }
}
#pragma warning restore 1591
