/*
 * Builds the body of a local status page as HTML. It loads a template from the application's
 * Assets folder and swaps placeholder tokens for live values: build version, SignalR connection
 * state and URL, host name, update UID, a status icon path, links to log files, configured
 * hardware rows and installed printers. Header and Content override the base page hooks, and
 * ToHTML calls them to wrap the result in a document. The footer and logo flags are set in the
 * constructor and read on every Content call, and each call reads the template files from disk
 * again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using NLog.Fluent;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Enums;
using System.Drawing.Printing;
using System.Net;

namespace HardwareInterface.Pages
{
    public class Index : PageBase
    {
        /// <summary>
        /// Both flags default to true, but the constructor always overwrites them with its
        /// arguments.
        /// </summary>
        private bool _withLogo = true;
        private bool _withFooter = true;
        public Index(bool withFooter, bool withLogo)
        {
            _withFooter = withFooter;
            _withLogo = withLogo;
        }

        public override string Header()
        {
            // The path is resolved against the application base directory rather than the working
            // directory; if the file is missing, ReadAllText throws.
            string content = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets/page/header.html"));

            return content;
        }
        public override string Content()
        {
            string HtmlPage = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets/page/body.html"));

            // Replace swaps every occurrence of a token, and a token not present in the template
            // leaves the page unchanged.
            HtmlPage = HtmlPage.Replace("{Version}", GetVersion());
            // The state is written as its enum name, for example Connected, which is the same text
            // ServerStatusImg compares against.
            HtmlPage = HtmlPage.Replace("{ConnectionState}", SignalRClient.State.ToString());
            HtmlPage = HtmlPage.Replace("{URL}", SignalRClient.Url);
            HtmlPage = HtmlPage.Replace("{PcName}", Dns.GetHostName());
            HtmlPage = HtmlPage.Replace("{UID}", "UID: " + LocalInfoController.UpdateUID);
            // The value is a relative image path, or an empty string for Connecting, Reconnecting
            // or any other state.
            HtmlPage = HtmlPage.Replace("{SrvStatusIcon}", ServerStatusImg());
            // The M3 browser and the full browser below scan the same logs folder, but this one
            // keeps at most three files.
            HtmlPage = HtmlPage.Replace("{FileBrowserM3}", FileBrowserM3());
            HtmlPage = HtmlPage.Replace("{FileBrowser}", FileBrowser());                  //Explora os logs todos
            HtmlPage = HtmlPage.Replace("{ServiceRow}", ServiceRow());
            HtmlPage = HtmlPage.Replace("{PrintersList}", PrintersList());
            // The footer file is read only when it is enabled; otherwise the token is replaced
            // with an empty string and disappears.
            HtmlPage = HtmlPage.Replace("{Footer}", _withFooter ? GetFooter() : "");
            HtmlPage = HtmlPage.Replace("{Logo}", _withLogo ? GetLogo() : "");

            return HtmlPage;
        }
        private string GetVersion()
        {
            // The version comes from the file version resource of the executing assembly, not from
            // its assembly version.
            string assemblyLocation = Assembly.GetExecutingAssembly().Location;
            return FileVersionInfo.GetVersionInfo(assemblyLocation).FileVersion;
        }
        private string ServerStatusImg()
        {
            string image = "";

            // The match is on the state's string name: Connected gives img/statuson.svg,
            // Disconnected gives img/statusoff.svg, and anything else keeps the empty default.
            if (SignalRClient.State.ToString() == "Connected")
            {
                image = "img/statuson.svg";
            }
            else if (SignalRClient.State.ToString() == "Disconnected")
            {
                image = "img/statusoff.svg";
            }
            else if (SignalRClient.State.ToString() == "Connecting")
            {
                image = "";
            }
            else if (SignalRClient.State.ToString() == "Reconnecting")
            {
                image = "";
            }

            return image;
        }
        private string FileBrowserM3()
        {
            string filebrowser = "";
            string filebrowserlist = "";

            var directory = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs/"));

            // Returning an empty string when the folder is missing leaves the placeholder blank
            // instead of letting GetFiles throw.
            if (!directory.Exists) return "";

            var myFiles = directory.GetFiles("*.log");

            // With two log files both are listed; with ten, only the first three in the order
            // GetFiles returns them are listed.
            foreach (var item in myFiles.Take(3))
            {
                var file = item.Name;
                // Each file becomes a card whose link is /logs/ plus the file name, and the
                // download attribute makes the browser save the file.
                filebrowser = "<div class=\"doc col-md-4 col-lg-3\">\r\n" +
                  "                  <img src=\"img/file.svg\" class=\"file-img\" alt=\"log\" />\r\n" +
                "                <a class=\"doc-filename\" href =\"/logs/" + file + " \" download=\"\"> " + file + "</a></div>";

                filebrowserlist += filebrowser;
            }
            return filebrowserlist;
        }

        private string FileBrowser()
        {
            string filebrowser = "";
            string filebrowserlist = "";

            var directory = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs/"));

            if (!directory.Exists) return "";

            var myFiles = directory.GetFiles("*.log");

            // Unlike FileBrowserM3, this lists every .log file and uses a different card layout
            // class.
            foreach (var item in myFiles)
            {
                var file = item.Name;

                filebrowser = "<div class=\"browser-doc col-lg-2\">\r\n" +
                        "\t\t\t\t\t\t\t<img src=\"img/file.svg\" class=\"browser-doc-icon\" alt=\"log\" />\r\n" +
                        "\t\t\t\t\t\t\t<a class=\"doc-filename\" href =\"/logs/" + file + " \" download=\"\"> " + file + "</a></div> ";

                filebrowserlist += filebrowser;
            }

            return filebrowserlist;
        }

        private string PrintersList()
        {
            string otcTableDat = "";
            string otcRows = "";

            // InstalledPrinters yields printer names, and each name is used both as the visible
            // text and as the button id, so a button can be matched back to its printer.
            foreach (var printerName in PrinterSettings.InstalledPrinters)
            {
                otcRows = "<div class=\"table-row container\">\r\n" +
                            "                        <div class=\"printer-name col-8\">" + printerName + "</div>\r\n" +
                            "                        <div class=\"option-container\">\r\n" +
                            "                        <button class=\"printbtn open\" id=\"" + printerName + "\">Imprimir folha de teste</button></div></div>";

                otcTableDat += otcRows;
            }
            return otcTableDat;
        }

        private string ServiceRow()
        {
            string Row = "";
            string RowList = "";
            string Printername = "";

            // HardwareLista is read from the SignalR client on each call, so the rows show the
            // configuration known when the page is built.
            foreach (HardwareConfig hardware in SignalRClient.HardwareLista)
            {
                // Only types above 1000 get a row. Each one is compared with every HardwareTipos
                // value, so Tipo 1001 shows the name of the member whose value is 1001 next to its
                // PortName, and a type with no matching member adds nothing.
                if (hardware.Tipo > 1000)
                {
                    foreach (HardwareTipos var in ((HardwareTipos[])Enum.GetValues(typeof(HardwareTipos))))
                    {
                        int hardwareTipo = (int)var;
                        if (hardwareTipo == hardware.Tipo)
                        {
                            Printername = Enum.GetName(typeof(HardwareTipos), hardwareTipo);

                            Row = "<div class=\"table-row container\">\r\n"+
                                "                                <div class=\"service-name service-name col-md-3 col-lg-4\"> "+Printername +"  </div>"+
                                "<div class=\"service-id col-md-2 col-lg-2\"> "+hardware.PortName +" </div></div>";

                            RowList += Row;
                        }
                    }
                }
                else if (hardware.Tipo < 1000 | hardware.Tipo > 10000)
                {
                    Log.Debug().Message("Unknown Hardware").Write();
                }
                
            }
            return RowList;
        }
        /// <summary>
        /// This uses the same state-to-icon mapping as ServerStatusImg.
        /// </summary>
        private string ServiceStatusImg()
        {
            string image = "";

            if (SignalRClient.State.ToString() == "Connected")
            {
                image = "img/statuson.svg";
            }
            else if (SignalRClient.State.ToString() == "Disconnected")
            {
                image = "img/statusoff.svg";
            }
            else if (SignalRClient.State.ToString() == "Connecting")
            {
                image = "";
            }
            else if (SignalRClient.State.ToString() == "Reconnecting")
            {
                image = "";
            }

            return image;
        }

        private string ServiceTextAndColor()
        {
            string Text = "";

            // Connected gives color:#A3CC00>OK and Disconnected gives color:#EE0000>NOK; every
            // other state gives an empty string.
            if (SignalRClient.State.ToString() == "Connected")
            {
                Text = "color:#A3CC00>OK";
            }
            else if (SignalRClient.State.ToString() == "Disconnected")
            {
                Text = "color:#EE0000>NOK";
            }
            else
            {
                Text = "";
            }

            return Text;
        }
        private string GetFooter()
        {
            // Like the header and body templates, the footer is read from disk on every call.
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets/page/footer.html"));
        }

        private string GetLogo()
        {
            // The logo markup is fixed, and its image path is relative to the page.
            return "<div class=\"header-logo\">\r\n" +
                        "                        <img src =\"img/Logo_DalraBex_cor.svg\" class=\"header-logo-img img-fluid\" alt=\"DalraBex\">\r\n" +
                    "                    </div>";
        }
    }
}
