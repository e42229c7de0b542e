namespace SIGEPortal.Views.Home
{
    using System;
    
    #line 1 "..\..\Views\Home\MenuPrincipal.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    
    #line 2 "..\..\Views\Home\MenuPrincipal.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    using System.Web.Mvc.Html;
    
    #line 3 "..\..\Views\Home\MenuPrincipal.cshtml"
    using QuabeLor.Core.Types;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Home\MenuPrincipal.cshtml"
    using QuabeLor.Core.Utils;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Home\MenuPrincipal.cshtml"
    using QuabeLor.Pages.MVC.Extensions;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Home\MenuPrincipal.cshtml"
    using MioResources;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Home\MenuPrincipal.cshtml"
    using SIGE.Business;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\Home\MenuPrincipal.cshtml"
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\Home\MenuPrincipal.cshtml"
    using SIGE.Business.Data;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\Home\MenuPrincipal.cshtml"
    using SIGE.Business.Enums;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\Home\MenuPrincipal.cshtml"
    using SIGE.Pages.ViewModels.Gestor;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Home/MenuPrincipal.cshtml")]
    public class MenuPrincipal : QuabeLor.Pages.MVC.Views.ExtensibleViewPage<dynamic>
    {
        public MenuPrincipal()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Views\Home\MenuPrincipal.cshtml"
  
    ViewBag.Title = Strings.Menu;

    Layout = "~/Views/Shared/_LayoutMenuPrincipal.cshtml";

            
            #line default
            #line hidden
WriteLiteral("\r\n");
            
            #line 110 "..\..\Views\Home\MenuPrincipal.cshtml"
Write(Styles.Render("~/Content/boot"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");
WriteLiteral("\r\n\r\n<style>\r\n    a.menu-principal-module-button {\r\n        line-height: 1 !important;\r\n" +
"    }\r\n\r\n        a.menu-principal-module-button:hover, a.menu-principal-module-butt" +
"on:focus {\r\n            color: #fffff1 !important;\r\n            text-decoration" +
": none !important;\r\n        }\r\n\r\n    a:hover, a:focus {\r\n        color: inherit !" +
"important;\r\n        text-decoration: none !important;\r\n    }\r\n\r\n    .logoSige {\r\n " +
"       width: 306px !important;\r\n        height: 79px !important;\r\n    }\r\n\r\n  " +
"  .containerLogoSige {\r\n        display: flex;\r\n        justify-content: center;" +
"\r\n        align-items: flex-end;\r\n        height: 100%;\r\n    }\r\n\r\n    .row.cent" +
"er-vertical {\r\n        margin-left: 55px !important;\r\n    }\r\n\r\n    .flex-container" +
" {\r\n        padding: 0;\r\n        margin: 0;\r\n        list-style: none;\r\n        dis" +
"play: -webkit-box;\r\n        display: -moz-box;\r\n        display: -ms-flexbox;\r\n  " +
"      display: -webkit-flex;\r\n        display: flex;\r\n        -webkit-flex-flow: " +
"row;\r\n        justify-content: space-around;\r\n        line-height: 30px;\r\n       " +
" flex-wrap: wrap;\r\n        align-items: center;\r\n    }\r\n\r\n    .flex-item {\r\n        m" +
"argin: 5px 10px 5px 10px;\r\n        flex: 1 0 30%;\r\n        height: 200px;\r\n        d" +
"isplay: flex;\r\n    }\r\n\r\n        .flex-item:before {\r\n            content: \'\';\r\n     " +
"       padding-top: 100%;\r\n        }\r\n\r\n    ");
WriteLiteral(@"@media (max-width: 1366px) {
        .flex-item {
            height: 150px;
        }
    }

    ");
WriteLiteral(@"@media (max-width: 1360px) {
        .logoSige {
            width: 100% !important;
            height: 50px !important;
        }

        .containerLogoSige {
            align-items: center;
        }

        .row.center-vertical {
            margin-left: 0 !important;
        }
        /*.flex-item {
            height: 150px;
        }*/
    }
</style>


");
            
            #line 115 "..\..\Views\Home\MenuPrincipal.cshtml"
  
    Result licenseStatus = LicenseChecker.GetLicenseStatus();

    bool hostExists = SIGE.Business.Apps.App.Postos.GetByName(SystemUtils.GetHostName()) != null;

    bool hasChamadaAcompanhadaLicense = SIGE.Business.Apps.App.CheckSecurity("AppChamadaAcompanhada") && DOLicenca.GetChaveUtilizacao(AppIDs.ChamadaAcompanhada) != null;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");
            
            #line 128 "..\..\Views\Home\MenuPrincipal.cshtml"
  
    if (SIGE.Business.Apps.App.DOOperador != null)
    {
        bool showPasswordWarning = false;
        bool showPasswordExpiresIn = false;
        double expiresInDays = 0;

        if (!SIGE.Business.Apps.App.Operador.LDAPLogin && SIGE.Business.Apps.App.DOOperador.OperadorGeral != true)
        {
            if (SIGE.Business.Apps.App.DOOperador.OperadorAdmin == true)
            {
                showPasswordWarning = SIGE.Business.Apps.App.DOOperador.DataAlteracaoPassword.GetValueOrDefault().Date.AddDays(180) < SIGE.Business.Apps.App.DB2.Now.Date;
            }
            else
            {
                var changePasswordDate = SIGE.Business.Apps.App.DOOperador.Utilizador.DataAlteracaoPassword.GetValueOrDefault().Date;

                showPasswordWarning = changePasswordDate.AddDays(180) < SIGE.Business.Apps.App.DB2.Now.Date
                                      || string.IsNullOrEmpty(SIGE.Business.Apps.App.DOOperador.Utilizador.Password);

            }
            if (SIGE.Business.Apps.App.DOOperador.Utilizador != null
                && SIGE.Business.Apps.App.DOOperador.Utilizador.DataAlteracaoPassword.GetValueOrDefault().Date.AddDays(173) < SIGE.Business.Apps.App.DB2.Now.Date
                && SIGE.Business.Apps.App.DOOperador.Utilizador.DataAlteracaoPassword.GetValueOrDefault().Date.AddDays(180) >= SIGE.Business.Apps.App.DB2.Now.Date
                && !string.IsNullOrEmpty(SIGE.Business.Apps.App.DOOperador.Utilizador.Password)
                && !SIGE.Business.Apps.App.Parametros.Gerais.LDAPUsa)
            {
                var changePasswordDate = SIGE.Business.Apps.App.DOOperador.Utilizador.DataAlteracaoPassword.GetValueOrDefault().Date;

                showPasswordExpiresIn = true;
                expiresInDays = (changePasswordDate.AddDays(180) - SIGE.Business.Apps.App.DB2.Now.Date).TotalDays;
            }
        }

        var ivm = new IvAlterarPassword
        {
            UtilizadorID = SIGE.Business.Apps.App.DOOperador.refUtilizador.GetValueOrDefault()
        };

        if (showPasswordWarning)
        {
            ivm.WindowTitle = Strings.PasswordExpirada;
        }
            
            
            #line default
            #line hidden
WriteLiteral("    <script>\r\n\r\n        var showPasswordExpiresIn = ");
            
            #line 185 "..\..\Views\Home\MenuPrincipal.cshtml"
                              Write(showPasswordExpiresIn.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(";\r\n        var diasExpirarPassword = ");
            
            #line 186 "..\..\Views\Home\MenuPrincipal.cshtml"
                             Write(expiresInDays);

            
            #line default
            #line hidden
WriteLiteral(";\r\n\r\n        if (showPasswordExpiresIn && diasExpirarPassword > 0) {\r\n            mi" +
"croio.showAlertWarning(`Password expira em ${diasExpirarPassword} dias.`);\r\n       " +
" }\r\n\r\n        if (");
            
            #line 191 "..\..\Views\Home\MenuPrincipal.cshtml"
      Write(((Session["AdminShouldAskToChangePassword"]) != null).ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(") {\r\n            quabelor.widget.showWindowAskAlterarPassword(");
            
            #line 192 "..\..\Views\Home\MenuPrincipal.cshtml"
                                                   Write(SIGE.Business.Apps.App.DOOperador.refUtilizador.GetValueOrDefault());

            
            #line default
            #line hidden
WriteLiteral(", true);\r\n        }\r\n        else {\r\n            if (");
            
            #line 195 "..\..\Views\Home\MenuPrincipal.cshtml"
           Write(showPasswordWarning.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(")\r\n            {\r\n                quabelor.widget.showWindowAlterarPassword(");
            
            #line 197 "..\..\Views\Home\MenuPrincipal.cshtml"
                                                   Write(SIGE.Business.Apps.App.DOOperador.refUtilizador.GetValueOrDefault());

            
            #line default
            #line hidden
WriteLiteral(",true);\r\n            }\r\n        }\r\n\r\n    </script>\r\n");
            
            #line 202 "..\..\Views\Home\MenuPrincipal.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");
            
            #line 210 "..\..\Views\Home\MenuPrincipal.cshtml"
  
        HttpCookie cookieHostname = System.Web.HttpContext.Current.Request.Cookies["hostname"];

    bool posExists = false;
    bool operadorPostoExists = !string.IsNullOrWhiteSpace(DOOperador.GetDefaultPostoName(SIGE.Business.Apps.App.DOOperador.ID));

    if (cookieHostname != null)
    {
        posExists = DOPosto.ExistsByName(cookieHostname.Value);
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");
            
            #line 225 "..\..\Views\Home\MenuPrincipal.cshtml"
 if (!posExists && !operadorPostoExists)
{
 
            
            #line default
            #line hidden
WriteLiteral("    <script>\r\n        var justStarted = sessionStorage.getItem(\"JustStarted\");\r\n " +
"       if (!justStarted) {\r\n            quabelor.helpers.showNotificationInfo(\"\",");
WriteLiteral(" \"Este posto não se encontra registado no sistema. Algumas funcionalidades do" +
" sistema estarão limitadas até que o mesmo seja adicionado/registado.\");\r\n      " +
"  }\r\n    </script>\r\n");
            
            #line 229 "..\..\Views\Home\MenuPrincipal.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n<script>\r\n    if ((\"");
            
            #line 232 "..\..\Views\Home\MenuPrincipal.cshtml"
        Write(licenseStatus.Ok.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral("\") == \"false\") {\r\n\r\n        quabelor.showAlertWarning(\"");
            
            #line 234 "..\..\Views\Home\MenuPrincipal.cshtml"
                           Write((licenseStatus.Message ?? "").Replace(Environment.NewLine, "<br>").Raw());

            
            #line default
            #line hidden
WriteLiteral("\");\r\n    }\r\n    else if ((\"");
            
            #line 236 "..\..\Views\Home\MenuPrincipal.cshtml"
             Write(hostExists.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral("\") == \"false\") {\r\n        quabelor.showAlertWarning(\"");
            
            #line 237 "..\..\Views\Home\MenuPrincipal.cshtml"
                           Write(Strings.ENecessarioConfigurarPostoServidor);

            
            #line default
            #line hidden
WriteLiteral("\" + \".\");\r\n    }\r\n</script>\r\n\r\n\r\n<div style=\"display: flex; height: 100%; flex-" +
"direction: column;\">\r\n\r\n    <div class=\"row\" style=\"flex: 0.85; margin: 0;\">\r\n  " +
"      <div class=\"col-md-4 d-none d-lg-flex\" style=\"height: 100%;\"></div>\r\n       " +
" <div class=\"col-md-4 col-sm-12 col-xs-12 containerLogoSige\">\r\n            <img cl" +
"ass=\"img-responsive logoSige\" src=\"");
            
            #line 253 "..\..\Views\Home\MenuPrincipal.cshtml"
                                           Write(Href("~/Content/images/Logo_DalraBex_cor.svg"));

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n        </div>\r\n        <div class=\"col-md-4 d-none d-lg-flex\" style=\"he" +
"ight: 100%;\"></div>\r\n    </div>\r\n\r\n    <div class=\"row\" style=\"flex: 3; padding: 4p" +
"x; margin: 0;\">\r\n        <div class=\"col-md-3 d-none d-lg-flex\" style=\"height: 100%;" +
"\"></div>\r\n        <div class=\"col-md-6 col-sm-12 col-xs-12\" style=\"height: 100%; disp" +
"lay: flex; flex-direction: column; justify-content: center;\">\r\n            <div c" +
"lass=\"flex-container\">\r\n");
            
            #line 263 "..\..\Views\Home\MenuPrincipal.cshtml"
                
                int numAppsShown = 0;
                bool appBoxShown = false;
                
                #line default
                #line hidden
                
                #line 265 "..\..\Views\Home\MenuPrincipal.cshtml"
                
                    if (SIGE.Business.Apps.App.CheckSecurity("AppGestor"))
                    {
                        appBoxShown = true;

                
                #line default
                #line hidden
WriteLiteral("                        <div class=\"flex-item\">\r\n");
WriteLiteral("                            ");
            
            #line 270 "..\..\Views\Home\MenuPrincipal.cshtml"
                       Write(Html.ActionLink(Strings.GestorDescricao,("Index"), "Main", new { area = "Gestor" }, new { @class = "menu-principal-module-button logo-gestor background-gestor", style = "padding-top: 0px; display: flex;" + "flex-direction: column-reverse; margin-bottom: 15px; padding-bottom: 25px; height: 100%; width: 100%;" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        </div>\r\n");
            
            #line 272 "..\..\Views\Home\MenuPrincipal.cshtml"
                        ++numAppsShown;
                    }

                    if (SIGE.Business.Apps.App.CheckSecurity("AppPorteiro"))
                    {
                        appBoxShown = true;

            
            #line default
            #line hidden
WriteLiteral("                        <div class=\"flex-item\">\r\n");
WriteLiteral("                            ");
            
            #line 278 "..\..\Views\Home\MenuPrincipal.cshtml"
                       Write(Html.ActionLink(Strings.PorteiroDescricao, "Index", "Porteiro", new { area = "Apps" }, new { @class = "menu-principal-module-button logo-porteiro", style = "padding-top: 0px; display: flex;" + "flex-direction: column-reverse; margin-bottom: 15px; padding-bottom: 25px; height: 100%; width: 100%;" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        </div>\r\n");
            
            #line 280 "..\..\Views\Home\MenuPrincipal.cshtml"
                        ++numAppsShown;
                    }

            
            #line default
            #line hidden
            
            #line 283 "..\..\Views\Home\MenuPrincipal.cshtml"
                    if (hasChamadaAcompanhadaLicense)
                    {
                        appBoxShown = true;
                
            
            #line default
            #line hidden
WriteLiteral("                        <div class=\"flex-item\">\r\n");
WriteLiteral("                            ");
            
            #line 286 "..\..\Views\Home\MenuPrincipal.cshtml"
                       Write(Html.ActionLink(Strings.ChamadaAcompanhada.ToUpper(), "Index", "ChamadaAcompanhada", new { area = "Apps" }, new { @class = "menu-principal-module-button logo-chamada-acompanhada", style = "padding-top: 0px; display: flex;" + "flex-direction: column-reverse; margin-bottom: 15px; padding-bottom: 25px; height: 100%; width: 100%;" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        </div>\r\n");
            
            #line 288 "..\..\Views\Home\MenuPrincipal.cshtml"
                        ++numAppsShown;

            
            #line default
            #line hidden
            
            #line 290 "..\..\Views\Home\MenuPrincipal.cshtml"
                    }

            
            #line default
            #line hidden
            
            #line 292 "..\..\Views\Home\MenuPrincipal.cshtml"
                    if (!appBoxShown)
                    {
                
            
            #line default
            #line hidden
WriteLiteral("                        <h2 style=\"margin-left: auto; margin-right: auto; margin-" +
"top: 10px;\">");
            
            #line 294 "..\..\Views\Home\MenuPrincipal.cshtml"
                                                                 Write(Strings.SemAplicacoes);

            
            #line default
            #line hidden
WriteLiteral("</h2>\r\n");
            
            #line 295 "..\..\Views\Home\MenuPrincipal.cshtml"
                    }

                    if (SIGE.Business.Apps.App.CheckSecurity("AppPOS"))
                    {
            
            #line default
            #line hidden
WriteLiteral("                        <div class=\"flex-item\">\r\n");
WriteLiteral("                            ");
            
            #line 299 "..\..\Views\Home\MenuPrincipal.cshtml"
                       Write(Html.ActionLink(Strings.POSDescricao, "Index", "POS", new { area = "Apps" }, new { @class = "menu-principal-module-button logo-pos", style = "padding-top: 0px; display: flex;" + "flex-direction: column-reverse; margin-bottom: 15px; padding-bottom: 25px; height: 100%; width: 100%;" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        </div>\r\n");
            
            #line 301 "..\..\Views\Home\MenuPrincipal.cshtml"
                        ++numAppsShown;
                    }

                    if (SIGE.Business.Apps.App.CheckSecurity("AppRefeitorio"))
                    {
            
            #line default
            #line hidden
WriteLiteral("                        <div class=\"flex-item\">\r\n");
WriteLiteral("                            ");
            
            #line 305 "..\..\Views\Home\MenuPrincipal.cshtml"
                       Write(Html.ActionLink(Strings.RefeitorioDescricao, "Index", "Refeitorio", new { area = "Apps" }, new { @class = "menu-principal-module-button logo-refeitorio", style = "padding-top: 0px; display: flex;" + "flex-direction: column-reverse; margin-bottom: 15px; padding-bottom: 25px; height: 100%; width: 100%;" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        </div>\r\n");
            
            #line 307 "..\..\Views\Home\MenuPrincipal.cshtml"
                        ++numAppsShown;
                    }

                    if (SIGE.Business.Apps.App.CheckSecurity("AppQuiosque"))
                    {
            
            #line default
            #line hidden
WriteLiteral("                        <div class=\"flex-item\">\r\n");
WriteLiteral("                            ");
            
            #line 311 "..\..\Views\Home\MenuPrincipal.cshtml"
                       Write(Html.ActionLink(Strings.QuiosqueDescricao, "Index", "Quiosque", new { area = "Apps" }, new { @class = "menu-principal-module-button logo-quiosque", style = "padding-top: 0px; display: flex;" + "flex-direction: column-reverse; margin-bottom: 15px; padding-bottom: 25px; height: 100%; width: 100%;" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        </div>\r\n");
            
            #line 313 "..\..\Views\Home\MenuPrincipal.cshtml"
                    }

                    if (SIGE.Business.Apps.App.DOOperador.OperadorGeral == true)
                    {
            
            #line default
            #line hidden
WriteLiteral("                        <div class=\"flex-item\">\r\n");
WriteLiteral("                            ");
            
            #line 317 "..\..\Views\Home\MenuPrincipal.cshtml"
                       Write(Html.ActionLink(Strings.Faturacao, "Index", "Faturacao", new { area = "Apps" }, new { @class = "menu-principal-module-button logo-gestor", style = "padding-top: 0px; display: flex;" + "flex-direction: column-reverse; margin-bottom: 15px; padding-bottom: 25px; height: 100%; width: 100%;" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        </div>\r\n");
            
            #line 319 "..\..\Views\Home\MenuPrincipal.cshtml"
                        ++numAppsShown;
                    }

                
            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n        <div class=\"col-md-3 d-none d-lg-f" +
"lex\" style=\"height: 100%;\"></div>\r\n    </div>\r\n\r\n    <div class=\"row d-none d-md-fl" +
"ex\" style=\"background: #34495E; flex: 0.9; margin: 0;\">\r\n");
WriteLiteral("        ");
            
            #line 335 "..\..\Views\Home\MenuPrincipal.cshtml"
   Write(Html.Partial("_Footer"));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n    $(function " +
"() {\r\n        $(\".module-buttons-container .column\").show(\"slow\", \"swing\");\r\n     " +
"   $(\'#toggle-menu-left\').hide();\r\n        $(\'.inline-block.center-vertical.hidde" +
"n-xs.top-menu-bar-column\').css(\"margin-left\", \"0\");\r\n    });\r\n</script>\r\n");
        }
    }
}
#pragma warning restore 1591
