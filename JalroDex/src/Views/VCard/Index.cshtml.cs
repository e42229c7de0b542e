namespace JalroDex.Views.VCard
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/VCard/Index.cshtml")]
    public class Index : System.Web.Mvc.WebViewPage<dynamic>
    {
        public Index()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");


  Layout = "~/Views/Shared/_LayoutVCard.cshtml";

WriteLiteral(@"

<body id=""body"" style=""background-color: #202938;"">


    <div id=""modal"" style=""background-color: rgb(249, 250, 251); visibility: hidden; top: 2rem; opacity: 0;"">
        <div id=""closeModal""><a id=""close"" class=""closeBtnColor""><div class=""icon""><svg xmlns=""http://www.w3.org/2000/svg"" viewBox=""0 0 24 24"" fill=""none"" stroke=""#fff"" stroke-width=""2"" stroke-linecap=""round"" stroke-linejoin=""round""><path d=""M18 6L6 18M6 6l12 12""></path></svg></div></a></div> <div id=""modalView"">
            <div id=""keyInfo"">
                <p class=""text"">
                    Use my public key to send me encrypted messages
                </p> <a download="""" target=""_blank"" id=""dlKey"" rel=""noreferrer"" tabindex=""-1"" href=""./null's public key.asc"" style=""background-color: rgb(55, 65, 81);""><div class=""icon action""><svg xmlns=""http://www.w3.org/2000/svg"" width=""24"" height=""24"" fill=""none"" stroke=""#fff"" stroke-width=""2"" stroke-linecap=""round"" stroke-linejoin=""round""><path d=""M21 15v4a2 2 0 01-2 2H5a2 2 0 01-2-2v-4m4-5l5 5 5-5m-5 5V3""></path></svg></div> <span class=""action"">Download Key</span></a>
            </div> <div id=""copyView"">
                <p class=""text"">
                    Copy and send the URL to share my Business Card
                </p> <button id=""copyURL"" style=""background-color: rgb(55, 65, 81);""><div class=""icon action""><svg xmlns=""http://www.w3.org/2000/svg"" width=""24"" height=""24"" fill=""none"" stroke=""#fff"" stroke-width=""2"" stroke-linecap=""round"" stroke-linejoin=""round""><rect x=""9"" y=""9"" width=""13"" height=""13"" rx=""2"" ry=""2""></rect><path d=""M5 15H4a2 2 0 01-2-2V4a2 2 0 012-2h9a2 2 0 012 2v1""></path></svg></div> <span class=""action"">Copy URL</span></button>
            </div> <div id=""qrView""><div id=""qr""></div> <h2 class=""text"">Scan the QR Code</h2> <p class=""text"">to view my Business Card on another device</p></div>
        </div>
    </div>
    <header>
        <div id=""topActions"" style=""display: none;""><div><a id=""share""><div class=""icon topAction""><svg viewBox=""0 0 24 24"" xmlns=""http://www.w3.org/2000/svg"" fill-rule=""evenodd"" clip-rule=""evenodd"" stroke-linecap=""round"" stroke-linejoin=""round"" fill=""none"" stroke=""#fff"" stroke-width=""2""><circle cx=""17"" cy=""5"" r=""3""></circle><circle cx=""5"" cy=""12"" r=""3""></circle><circle cx=""17"" cy=""19"" r=""3""></circle><path d=""M7.59 13.51l6.83 3.98m-.01-10.98l-6.82 3.98""></path></svg></div></a> <a id=""showQR""><div class=""icon topAction""><svg viewBox=""0 0 24 24"" xmlns=""http://www.w3.org/2000/svg"" fill-rule=""evenodd"" clip-rule=""evenodd"" stroke-linejoin=""round""><g fill=""none"" stroke=""#fff"" stroke-width=""2""><path d=""M4 4h4v4H4zm0 12h4v4H4zM16 4h4v4h-4z""></path><path d=""M12 3v15a2 2 0 002 2h4a2 2 0 002-2v-4a2 2 0 00-2-2H3""></path></g><path fill=""#fff"" d=""M15 15h2v2h-2z""></path></svg></div></a></div> <!----></div>
        <div class=""headerImgC""><!----> <!----></div>
    </header> <main style=""background-color: rgb(249, 250, 251); margin-top: 5rem;"">
        <div id=""profile"">
            <img");

WriteAttribute("src", Tuple.Create(" src=\"", 3056), Tuple.Create("\"", 3122)
, Tuple.Create(Tuple.Create("", 3062), Tuple.Create<System.Object, System.Int32>(Url.Action("GetImage", "VCard", new { ID = ViewBag.VCardID })
, 3062), false)
);

WriteLiteral(@" alt=""Photo"" style=""height: auto; border-radius: 60px;""> <div id=""info"">
                <p class=""name text"">
                    ");

Write(ViewBag.Nome);

WriteLiteral("\r\n                </p>\r\n            </div>\r\n        </div>\r\n\r\n        <br>\r\n        <div class=\"actions\">\r\n            <div id=\"cta\">\r\n                <a id=\"vcard\" rel=\"noreferrer\" download=\"\" target=\"_blank\" aria-label=\"Save Contact\"");

WriteAttribute("href", Tuple.Create(" href=\"", 3504), Tuple.Create("\"", 3569)
, Tuple.Create(Tuple.Create("", 3511), Tuple.Create<System.Object, System.Int32>(Url.Action("Read", "vcard", new { ID = ViewBag.VCardID })
, 3511), false)
);

WriteLiteral(@" style=""background-color: rgb(199, 211, 1); width: 90%; padding: 1rem 1.5rem;"">
                    <div class=""icon action"">
                        <svg viewBox=""0 0 24 24"" xmlns=""http://www.w3.org/2000/svg"" fill-rule=""evenodd"" clip-rule=""evenodd"" stroke-linecap=""round"" stroke-linejoin=""round"" stroke-miterlimit=""2""><path d=""M0 0h24v24H0z"" fill=""none""></path><circle cx=""8.5"" cy=""7"" r=""4"" transform=""matrix(.875 0 0 .875 4.563 -.625)"" fill=""none"" stroke=""#000"" stroke-width=""2.29""></circle><path d=""M5 18c0-3.863 3.137-7 7-7s7 3.137 7 7m-7-2v6m3-3l-3 3-3-3"" fill=""none"" stroke=""#000"" stroke-width=""2""></path></svg>
                    </div>
                    <p class=""action"" style=""color:black;"">Salvar Contacto</p>
                </a>
            </div>
            <div class=""actionsC"">
                <div class=""actionBtn"">
                    <a");

WriteAttribute("href", Tuple.Create(" href=\"", 4440), Tuple.Create("\"", 4469)
, Tuple.Create(Tuple.Create("", 4447), Tuple.Create("tel:", 4447), true)
, Tuple.Create(Tuple.Create("", 4451), Tuple.Create<System.Object, System.Int32>(ViewBag.Telemovel
, 4451), false)
);

WriteLiteral(" target=\"_blank\" rel=\"noopener noreferrer\" aria-label=\"call\" style=\"background-color: rgb(199, 211, 1);\"><div class=\"icon action\"><svg xmlns=\"http://www.w3.org/2000/svg\" viewBox=\"0 0 24 24\" fill=\"none\" stroke=\"#000\" stroke-width=\"2\" stroke-linecap=\"round\" stroke-linejoin=\"round\"><path d=\"M22 16.92v3a2 2 0 01-2.18 2 19.79 19.79 0 01-8.63-3.07 19.5 19.5 0 01-6-6 19.79 19.79 0 01-3.07-8.67A2 2 0 014.11 2h3a2 2 0 012 1.72 12.84 12.84 0 00.7 2.81 2 2 0 01-.45 2.11L8.09 9.91a16 16 0 006 6l1.27-1.27a2 2 0 012.11-.45 12.84 12.84 0 002.81.7A2 2 0 0122 16.92z\"></path></svg></div></a> <p class=\"text\">\r\n                        Chamada\r\n                    </p>\r\n                </div>\r\n            </div>\r\n");

            
            #line 48 "..\..\Views\VCard\Index.cshtml"
             if (!String.IsNullOrEmpty(ViewBag.Email)) { 

            
            #line default
            #line hidden
WriteLiteral("                <div class=\"actionsC\">\r\n                    <div class=\"actionBtn" +
"\">\r\n                        <a");

WriteAttribute("href", Tuple.Create(" href=\"", 5354), Tuple.Create("\"", 5382)
, Tuple.Create(Tuple.Create("", 5361), Tuple.Create("mailto:", 5361), true)
, Tuple.Create(Tuple.Create("", 5368), Tuple.Create<System.Object, System.Int32>(ViewBag.Email
, 5368), false)
);

WriteLiteral(" target=\"_blank\" rel=\"noopener noreferrer\" aria-label=\"email\" style=\"background-colo" +
"r: rgb(199, 211, 1);\"><div class=\"icon action\"><svg xmlns=\"http://www.w3.org/2000/" +
"svg\" width=\"24\" height=\"24\" fill=\"none\" stroke=\"#000\" stroke-width=\"2\" stroke-lin" +
"ecap=\"round\" stroke-linejoin=\"round\"><path d=\"M4 4h16c1.1 0 2 .9 2 2v12c0 1.1-" +
".9 2-2 2H4c-1.1 0-2-.9-2-2V6c0-1.1.9-2 2-2z\"></path><path d=\"M22 6l-10 7L2 6\"></" +
"path></svg></div></a> <p class=\"text\">\r\n                            Email\r\n                 " +
"       </p>\r\n                    </div>\r\n                </div>\r\n");

            
            #line 67 "..\..\Views\VCard\Index.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral(@"        </div>
        <div>

            <div class=""actions"">
                <img");

WriteAttribute("src", Tuple.Create(" src=\"", 6048), Tuple.Create("\"", 6088)
, Tuple.Create(Tuple.Create("", 6054), Tuple.Create<System.Object, System.Int32>(Href("~/Content/Images/NORLARIO_Logo.png")
, 6054), false)
);

WriteLiteral(@" width=""250"">
            </div>

                <div class=""actions secondary""></div>
            </div> <div class=""attachments""><h2 class=""section text""></h2> </div>
</main>
    <footer class=""text"" style=""background-color: rgb(249, 250, 251);"">
    </footer>
    <script");

WriteAttribute("src", Tuple.Create(" src=\"", 6372), Tuple.Create("\"", 6401)
, Tuple.Create(Tuple.Create("", 6378), Tuple.Create<System.Object, System.Int32>(Href("~/Scripts/qrcode.min.js")
, 6378), false)
);

WriteLiteral("></script>\r\n    <script>");

            
            #line 85 "..\..\Views\VCard\Index.cshtml"
       Write(Html.Raw("let m = document.getElementById(\"modal\"), c = document.getElementById(\"close\"), ki = document.getElementById(\"keyInfo\"), cv = document.getElementById(\"copyView\"), curl = document.getElementById(\"copyURL\"), qrv = document.getElementById(\"qrView\"), qr = document.getElementById(\"qr\"), s = document.getElementById(\"share\"), sqr = document.getElementById(\"showQR\"), sk = document.getElementById(\"showKey\"); function tC(e) { \"2rem\" == e.style.top ? (e.style.visibility = \"visible\", e.style.top = \"0px\", e.style.opacity = 1) : (e.style.top = \"2rem\", e.style.opacity = 0, setTimeout(() => { e.style.visibility = \"hidden\" }, 200)) } function dN(e) { e.style.display = \"none\" } window.addEventListener(\"load\", () => { document.querySelector(\"#topActions\").style.display = \"flex\", qr.innerHTML = new QRCode({ content: window.location.href, container: \"svg-viewbox\", join: !0, ecl: \"L\", padding: 0 }).svg() }), navigator.canShare ? s.addEventListener(\"click\", () => { navigator.share({ title: document.title, text: \"You can view my Digital Business Card here:\", url: window.location.href }) }) : s.addEventListener(\"click\", () => { tC(m), cv.style.display = \"flex\", dN(qrv), ki && dN(ki) }), sqr.addEventListener(\"click\", () => { tC(m), qrv.style.display = \"block\", dN(cv), ki && dN(ki) }), sk && sk.addEventListener(\"click\", () => { tC(m), ki && (ki.style.display = \"flex\"), dN(cv), dN(qrv) }), c.addEventListener(\"click\", () => tC(m)), curl.addEventListener(\"click\", async () => { let e = curl.querySelectorAll(\".action\")[1]; await navigator.clipboard.writeText(window.location.href).then(t => { e.innerText = \"Copied\", setTimeout(() => { e.innerText = \"Copy URL\" }, 1e3) }) });"));

            
            #line default
            #line hidden
WriteLiteral("</script>\r\n    <script>");

            
            #line 86 "..\..\Views\VCard\Index.cshtml"
       Write(Html.Raw("let pC = document.querySelectorAll(\".pCtrl\"), pP = document.querySelectorAll(\".playPause\"), srcs = document.querySelectorAll(\".source\"); srcs.forEach(e => { e.style.pointerEvents = \"none\", e.removeAttribute(\"controls\") }), pC.forEach((e, l) => { e.style.display = \"flex\"; let r = e.querySelector(\".currentTime\"), s = e.querySelector(\".seekBar\"), t = e.querySelector(\".playPause\"), a = t.querySelector(\".play\"), c = t.querySelector(\".pause\"); srcs[l].addEventListener(\"timeupdate\", () => { let e = srcs[l].currentTime, t = 100 / srcs[l].duration * e; s.value = t, 100 == t && (s.value = 0, a.style.display = \"block\", c.style.display = \"none\"); let o = Math.floor(e / 60), y = Math.floor(e % 60); o.toString().length < 2 && (o = \"0\" + o), y.toString().length < 2 && (y = \"0\" + y), r.value = o + \":\" + y }), s.addEventListener(\"change\", () => { srcs[l].currentTime = srcs[l].duration * (parseInt(s.value) / 100) }), t.addEventListener(\"click\", () => { srcs[l].paused ? (srcs.forEach((e, r) => { l != r && (e.paused || e.pause()) }), pP.forEach((e, l) => { let r = e.querySelector(\".play\"), s = e.querySelector(\".pause\"); r.style.display = \"block\", s.style.display = \"none\" }), srcs[l].play(), a.style.display = \"none\", c.style.display = \"block\") : (srcs[l].pause(), c.style.display = \"none\", a.style.display = \"block\") }) });"));

            
            #line default
            #line hidden
WriteLiteral("</script>\r\n</body>");

        }
    }
}
#pragma warning restore 1591
