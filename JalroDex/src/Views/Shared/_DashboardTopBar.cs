namespace JalroDex.Views.Shared
{
    #line 1 "..\..\Views\Shared\_DashboardTopBar.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Collections.Generic;
    using System.Linq;
    
    #line 2 "..\..\Views\Shared\_DashboardTopBar.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Helpers;
    using JalroDex;
    using QuabeLor.Pages;
    
    #line 3 "..\..\Views\Shared\_DashboardTopBar.cshtml"
    using QuabeLor.Core.Extensions;
    
    #line default
    #line hidden
    using System.Web.Optimization;
    
    #line 4 "..\..\Views\Shared\_DashboardTopBar.cshtml"
    using QuabeLor.Pages.MVC.Extensions;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Shared\_DashboardTopBar.cshtml"
    using MioResources;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Shared\_DashboardTopBar.cshtml"
    using JalroDex.ViewModels;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Shared\_DashboardTopBar.cshtml"
    using JalroDex.Enums;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\Shared\_DashboardTopBar.cshtml"
    using SIGE.Business.Apps;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\Shared\_DashboardTopBar.cshtml"
    using SIGE.Business.Data;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\Shared\_DashboardTopBar.cshtml"
    using SIGE.Business.Logica.Autenticacao;
    
    #line default
    #line hidden
    using System.Web.Security;
    using System.Web.UI;
    
    #line 11 "..\..\Views\Shared\_DashboardTopBar.cshtml"
    using Newtonsoft.Json;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\Shared\_DashboardTopBar.cshtml"
    using System.Reflection;
    
    #line default
    #line hidden

[System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
[System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_DashboardTopBar.cshtml")]
public class _DashboardTopBar : System.Web.Mvc.WebViewPage<System.Collections.Generic.IEnumerable<JalroDex.ViewModels.MainMenuItem>>
{
        public _DashboardTopBar()
        {
        }
        public override void Execute()
        {
            
            #line 36 "..\..\Views\Shared\_DashboardTopBar.cshtml"
  
    Boolean IsAuthenticated = User.Identity.IsAuthenticated;
    PortalUserInfo LoggedUserInfo = null;
    string fName = "";
    string tipoNome = "";
    string referenciaUtilizador = "";
    

    if (IsAuthenticated)
    {
        LoggedUserInfo = ((SIGE.Business.Apps.SigeWebIdentity)User.Identity).UserInfo as PortalUserInfo;


        if (LoggedUserInfo.TerceiroId != 0)
        {
            string conta = LoggedUserInfo.AccountSelected == 0 ? "A minha conta" : LoggedUserInfo.ContasSubordinadas.FirstOrDefault(c => c.ID == LoggedUserInfo.AccountSelected).Name;
            fName = LoggedUserInfo.FullName;
            tipoNome = MioResources.Strings.Cliente;
            referenciaUtilizador = MioResources.Strings.Conta_seleccionada + ": " + conta;

        }
        else if (LoggedUserInfo.AccountType == SIGE.Business.Enums.AuthenticationTypes.TPA)
        {
            fName = LoggedUserInfo.FullName.ToUpper();
            tipoNome = MioResources.Strings.Utilizador;
        }
        else if (LoggedUserInfo.AccountType == SIGE.Business.Enums.AuthenticationTypes.Portal)
        {
            fName = LoggedUserInfo.NomeDoEncarregadoDeEducacao;
            tipoNome = MioResources.Strings.EncarregadoEducacao.ToUpper();
            referenciaUtilizador = MioResources.Strings.Utilizador.ToUpperCaseFirstLetter() + ": " + LoggedUserInfo.FullName;
        }

        if (LoggedUserInfo.PinInseguro)
        {
            fName = LoggedUserInfo.CardNumber.ToString();
        }



    }
    #line default
    #line hidden
    
    #line 85 "..\..\Views\Shared\_DashboardTopBar.cshtml"
          
    decimal SaldoAtual = 0;
    decimal SaldoSiga = 0;
    bool IntegracaoSigaActiva = SIGE.Business.Apps.App.Parametros.Integracao.IntegracaoSIGAActiva;
    bool SaldoSigaActiva = false;
    var operador = SIGE.Business.Apps.App.Operador as PortalUserInfo;

    if (operador.AccountType == SIGE.Business.Enums.AuthenticationTypes.Terceiro && operador.AccountSelected == 0)
    {
        SaldoAtual = DOTerceiro.GetTerceiro(operador.UserId).Plano.GetSaldo();
    }
    else
    {
        DOUtilizador obj = DOUtilizador.GetById(operador.AccountSelected);
        SaldoAtual = obj.GetSaldoNormal();
        SaldoSigaActiva = obj.SIGA.TemWallet ?? false;

        var result = obj.SIGA.GetSaldoFromSIGA(5000);
        if (result.Ok)
        {
            SaldoSiga = result.Value ?? 0;
        }

    }

    string flexDirection = "end";
    if (IntegracaoSigaActiva && SaldoSigaActiva)
    {
        flexDirection = "space-between";
    }
    
    
    #line default
    #line hidden
WriteLiteral("\r\n\r\n<script>\r\n    function showVersion() {\r\n        quabelor.showAlertInfo(\'");
            
            #line 128 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                          Write(MioResources.Strings.VersaoSoftware);

            
            #line default
            #line hidden
WriteLiteral(": ");
            
            #line 128 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                                                                 Write(Assembly.GetExecutingAssembly().GetName().Version.ToString());

            
            #line default
            #line hidden
WriteLiteral("\');\r\n    }\r\n</script>\r\n\r\n<div");

WriteLiteral(" class=\"sg-header-inner-container sg-header-inner-container-meals-and-accesses\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"container\"");

WriteLiteral(" style=\"height: 100%;\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"row\"");

WriteLiteral(" style=\"height: 100%;\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"d-none d-md-block col-sm-6 sg-header-inner-container-left sg-no-padding\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"sg-logo sg-logo-system\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3097), Tuple.Create("\"", 3132)
            , Tuple.Create(Tuple.Create("", 3105), Tuple.Create<System.Object, System.Int32>(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Valnotra_sige)
            , 3105), false)
);

WriteLiteral(" onclick=\"showVersion()\"");

WriteLiteral("></span>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"col-xs-12 col-sm-6 sg-header-inner-container-right sg-no-padding\"");

WriteLiteral(" style=\"height: 100% !important;\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"sg-menu-user-header\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"item-container\"");

WriteLiteral(" style=\"min-width: 300px; width: auto; max-width: 360px;\"");

WriteLiteral(">\r\n                        <h4");

WriteLiteral(" class=\'text-uppercase\'");

WriteLiteral(">");

            
            #line 143 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                          Write(fName);

            
            #line default
            #line hidden
WriteLiteral("</h4>\r\n                        <p");

WriteLiteral(" class=\'text-right\'");

WriteLiteral(">");

            
            #line 144 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                        Write(tipoNome);

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n                        <p");

WriteLiteral(" class=\'text-right hidden-xs\'");

WriteLiteral(">");

            
            #line 145 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                                 Write(referenciaUtilizador);

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n");

            
            #line 146 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                        
                            
            
            #line default
            #line hidden
            
            #line 147 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                       if (SIGE.Business.Apps.App.Parametros.Web.WebMenuMovimentos)
                        {

            
            #line default
            #line hidden
WriteLiteral("                            <div");

WriteAttribute("style", Tuple.Create(" style=\"", 3822), Tuple.Create("\"", 3872)
            , Tuple.Create(Tuple.Create("", 3830), Tuple.Create("display:", 3830), true)
            , Tuple.Create(Tuple.Create(" ", 3838), Tuple.Create("flex;", 3839), true)
            , Tuple.Create(Tuple.Create(" ", 3844), Tuple.Create("justify-content:", 3845), true)
            , Tuple.Create(Tuple.Create(" ", 3861), Tuple.Create<System.Object, System.Int32>(flexDirection
            , 3862), false)
            , Tuple.Create(Tuple.Create("", 3871), Tuple.Create(";", 3871), true)
);

WriteLiteral(">\r\n");

            
            #line 150 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                                
                                    
            
            #line default
            #line hidden
            
            #line 151 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                                     if (IntegracaoSigaActiva && SaldoSigaActiva)
                                    {
                                        

            
            #line default
            #line hidden
WriteLiteral("                                    <h4");

WriteLiteral(" class=\"text-uppercase saldoSiga\"");

WriteLiteral(">");

            
            #line 153 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                                                                     Write(MvcExtensions.Raw(MioResources.Strings.SaldoSiga));

            
            #line default
            #line hidden
WriteLiteral(": ");

            
            #line 153 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                                                                                           Write(SaldoSiga.ToString("C"));

            
            #line default
            #line hidden
WriteLiteral("</h4>\r\n");

WriteLiteral("                                    <h4");

WriteLiteral(" class=\"text-uppercase saldoSiga\"");

WriteLiteral(" style=\"padding: 0px 10px;\"");

WriteLiteral(">|</h4>\r\n");

            
            #line 157 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                                        
                                    }

            
            #line default
            #line hidden
WriteLiteral("                                <h4");

WriteLiteral(" class=\"text-uppercase saldo\"");

WriteLiteral(">");

            
            #line 158 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                                                         Write(MvcExtensions.Raw(MioResources.Strings.Saldo));

            
            #line default
            #line hidden
WriteLiteral(": ");

            
            #line 158 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                                                                             Write(SaldoAtual.ToString("C"));

            
            #line default
            #line hidden
WriteLiteral("</h4>\r\n                            </div>\r\n");

            
            #line 160 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                        }

            
            #line default
            #line hidden
WriteLiteral("                    </div>\r\n                    <div");

WriteLiteral(" class=\"col-xs-3 col-sm-3\"");

WriteLiteral(" style=\"display: flex; justify-content: center; align-items: center; \"");

WriteLiteral(">\r\n");

            
            #line 163 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                        
                            
            
            #line default
            #line hidden
            
            #line 164 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                       if (LoggedUserInfo.PinInseguro)
                        {

            
            #line default
            #line hidden
WriteLiteral("                            <img");

WriteLiteral(" style=\"width:100%; height:auto; max-width: 90px;\"");

WriteAttribute("src", Tuple.Create(" src=\"", 4748), Tuple.Create("\"", 4803)
            , Tuple.Create(Tuple.Create("", 4754), Tuple.Create<System.Object, System.Int32>(Href("~/Content/images/utilizador_foto_desconhecido.svg")
            , 4754), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 4804), Tuple.Create("\"", 4831)
            , Tuple.Create(Tuple.Create("", 4812), Tuple.Create<System.Object, System.Int32>(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Foto)
            , 4812), false)
);

WriteLiteral(" />\r\n");

            
            #line 166 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                        }
                        else
                        {

            
            #line default
            #line hidden
WriteLiteral("                            <img");

WriteLiteral(" style=\"width:100%; height:auto; max-width: 90px;\"");

WriteAttribute("src", Tuple.Create(" src=\"", 5003), Tuple.Create("\"", 5070)
            , Tuple.Create(Tuple.Create("", 5009), Tuple.Create<System.Object, System.Int32>(Url.Action("GetImagem", "Account")
            , 5009), false)
            
            #line 169 "..\..\Views\Shared\_DashboardTopBar.cshtml"
, Tuple.Create(Tuple.Create("", 5044), Tuple.Create("/", 5044), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create("", 5045), Tuple.Create<System.Object, System.Int32>(LoggedUserInfo.refImagem
            , 5045), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 5071), Tuple.Create("\"", 5125)
            , Tuple.Create(Tuple.Create("", 5079), Tuple.Create<System.Object, System.Int32>(LoggedUserInfo.FullName
            , 5079), false)
            , Tuple.Create(Tuple.Create(" ", 5103), Tuple.Create("-", 5104), true)
            , Tuple.Create(Tuple.Create(" ", 5105), Tuple.Create<System.Object, System.Int32>(QuabeLor.Pages.MVC.Extensions.MvcExtensions.Raw(MioResources.Strings.Foto)
            , 5106), false)
);

WriteLiteral(" />\r\n");

            
            #line 171 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                        }

            
            #line default
            #line hidden
WriteLiteral("                    </div>\r\n\r\n                    <div");

WriteLiteral(" class=\"btn-container\"");

WriteLiteral(">\r\n                        <span");

WriteLiteral(" id=\"toggle-user-menu\"");

WriteLiteral(" class=\"sg-btn sg-btn-seta-down sg-btn-medium\"");

WriteLiteral("></span>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n");

            
            #line 181 "..\..\Views\Shared\_DashboardTopBar.cshtml"
Write(Html.Partial("~/Views/Shared/_ModalUtilizador.cshtml"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<script>\r\n    $(function () {\r\n        $(\"#toggle-user-menu\").on(\"click\",\r\n            function () {\r\n                var wnd = $(\"#sg-user-menu-window\").data(\"kendoWindow\");\r\n\r\n                if (wnd.element.is(\":hidden\")) {\r\n                    // calcula a posição do modal com base no container da navbar\r\n                    var marginLeft = parseInt($(\"div .container\").css(\"marginLeft\")) + 15;\r\n\r\n                    $(\"#sg-user-menu-window\").data(\"kendoWindow\").open()\r\n                        .wrapper\r\n                        .css({ top: 76, left: \"auto\", right: marginLeft, bottom: \"auto\" });\r\n                } else {\r\n                    $(\"#sg-user-menu-window\").data(\"kendoWindow\").close();\r\n                }\r\n\r\n                $(\"#toggle-user-menu\").toggleClass(\"sg-btn-seta-down sg-btn-seta-up\");\r\n            });\r\n    });\r\n</script>\r\n\r\n");

            
            #line 203 "..\..\Views\Shared\_DashboardTopBar.cshtml"
 if (IsAuthenticated && ViewBag.SelectedItemMenuTipo != MainMenuTipos.No_Menu)
{
    
    #line default
    #line hidden
    
    #line 205 "..\..\Views\Shared\_DashboardTopBar.cshtml"
     if (!SIGE.Business.Data.DOLicenca.IsValnotra())
    {
        
    #line default
    #line hidden
    
    #line 207 "..\..\Views\Shared\_DashboardTopBar.cshtml"
   Html.RenderPartial("_DashboardNavBarPortal", JalroDex.Controllers.HomeController.GetMainMenuItems(("primary"), ((SIGE.Business.Apps.SigeWebIdentity)User.Identity).UserInfo as PortalUserInfo), new ViewDataDictionary() {
            { "SelectedItemMenuTipo", ViewBag.SelectedItemMenuTipo }
        });

    
    #line default
    #line hidden
    
    #line 209 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                                    
    }
    else
    {
        
    #line default
    #line hidden
    
    #line 213 "..\..\Views\Shared\_DashboardTopBar.cshtml"
   Html.RenderPartial("_DashboardNavBarBussiness", JalroDex.Controllers.HomeController.GetMainMenuItems(("primary"), ((SIGE.Business.Apps.SigeWebIdentity)User.Identity).UserInfo as PortalUserInfo), new ViewDataDictionary() {
            { "SelectedItemMenuTipo", ViewBag.SelectedItemMenuTipo }
        });

    
    #line default
    #line hidden
    
    #line 215 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                                                        
    }
}

    
    #line default
    #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 219 "..\..\Views\Shared\_DashboardTopBar.cshtml"
 if (IsAuthenticated)
{

    
    #line default
    #line hidden
WriteLiteral("    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        quabelor.casa.setUserSession(true, ");

            
            #line 222 "..\..\Views\Shared\_DashboardTopBar.cshtml"
                                    Write(Html.Raw(JsonConvert.SerializeObject(LoggedUserInfo, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml })));

            
            #line default
            #line hidden
WriteLiteral(");\r\n    </script>\r\n");

            
            #line 224 "..\..\Views\Shared\_DashboardTopBar.cshtml"
}
else
{

    
    #line default
    #line hidden
WriteLiteral("    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        quabelor.casa.setUserSession(false);\r\n    </script>\r\n");

            
            #line 230 "..\..\Views\Shared\_DashboardTopBar.cshtml"
}

    
    #line default
    #line hidden

        }
}
}
