/*
 * Edits a site's web.config in place from the command line. Main looks for the file next to the
 * executable, or one level up when the executable's folder ends in "tools", and loads it into one
 * XmlDocument. It then picks a mode from a single argument: RUNTIME writes the existing assembly
 * redirects as code lines to runtime.txt, ADD-HTTPS adds a redirect rule, and any other input
 * applies a fixed set of changes. The SystemWebServer, SystemWeb and Runtime helpers each hold
 * that same document plus a section taken from the root, and they change it in place. Utils
 * supplies child lookup and attribute helpers. The default mode then copies the document through
 * XDocument to strip entries by prefix before the final save.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace WebConfigManager
{
    class Program
    {
        static void Main(string[] args)
        {
            XmlDocument Dom = new XmlDocument();
            string docPath = "";
            // This is the directory of the running executable, not the current working directory;
            // runtime.txt below is written relative to the working directory instead.
            string dirPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

            // Both forms are checked because the path may or may not end in a separator. For
            // example, C:\site\tools gives C:\site\tools\..\web.config, which is
            // C:\site\web.config. The comparison is lowercase, and any folder name ending in those
            // letters, such as mytools, also matches.
            if (dirPath.ToLower().EndsWith("tools") || dirPath.ToLower().EndsWith("tools\\"))
            {
                docPath = Path.Combine(dirPath, "..", "web.config");
            }
            else
            {
                docPath = Path.Combine(dirPath, "web.config");
            }
            // Load throws if the file is missing or is not well-formed XML, and nothing below runs
            // then.
            Dom.Load(docPath);

            XmlElement root = Dom.DocumentElement;

            // RUNTIME mode only reads the config and never saves web.config.
            if (args.Length == 1 && args[0].ToUpper() == "RUNTIME")
            {
                XmlNode runtimeNode = root["runtime"];
                // WriteAllText creates or truncates runtime.txt and writes a header line. Each
                // binding is appended after it, so output from an earlier run never piles up.
                File.WriteAllText("runtime.txt", "//linhas para colocar no projeto"+Environment.NewLine);

                // This assumes the first child of <runtime> is the binding container and that each
                // of its children holds assemblyIdentity and bindingRedirect elements with the
                // attributes read below. A missing child or attribute throws a
                // NullReferenceException.
                foreach (XmlNode node in runtimeNode.FirstChild.ChildNodes)
                {
                    XmlNode assemblyIdentity = Utils.FindNode(node, "assemblyIdentity");
                    string name = assemblyIdentity.Attributes["name"].Value;
                    string publicKeyToken = assemblyIdentity.Attributes["publicKeyToken"].Value;
                    // Culture is optional; the null-conditional gives null when the attribute is
                    // absent.
                    string culture = assemblyIdentity.Attributes["culture"]?.Value;

                    XmlNode bindingRedirect = Utils.FindNode(node, "bindingRedirect");
                    string oldVersion = bindingRedirect.Attributes["oldVersion"].Value;
                    string newVersion = bindingRedirect.Attributes["newVersion"].Value;
                    // The emitted line matches the Runtime.AddDependentAssembly overloads used in
                    // the default mode: four arguments without a culture, five with one. For
                    // example, a binding with culture neutral becomes
                    // runtime.AddDependentAssembly("name", "token", "neutral", "old", "new");.
                    if (String.IsNullOrEmpty(culture))
                        File.AppendAllText("runtime.txt", "runtime.AddDependentAssembly(\"" + name + "\", \"" + publicKeyToken + "\", \"" + oldVersion + "\", \"" + newVersion + "\");"+Environment.NewLine);
                    else
                        File.AppendAllText("runtime.txt", "runtime.AddDependentAssembly(\"" + name + "\", \"" + publicKeyToken + "\", \"" + culture + "\", \"" + oldVersion + "\", \"" + newVersion + "\");"+ Environment.NewLine);
                }
            }
            else
            {
                var systemWebServer = new SystemWebServer(Dom, root);
                // ADD-HTTPS only adds the rewrite rule and saves; none of the default-mode changes
                // are applied.
                if (args.Length == 1 && args[0].ToUpper() == "ADD-HTTPS")
                {
                    systemWebServer.AddRedirectHttps();
                    Dom.Save(docPath);
                    Console.WriteLine("Adicionado o redirect to https");
                }
                else
                {
                    systemWebServer.DisableDirectoryBrowse();
                    // This first save writes only what has changed so far. Everything below is
                    // written by the final save, which also includes this change.
                    Dom.Save(docPath);
                    Console.WriteLine("Desativado o directoryBrowse");

                    // customErrors is changed only if it already exists, while httpRuntime is
                    // created when missing.
                    SystemWeb systemWeb = new SystemWeb(Dom, root);
                    systemWeb.EnableCustomErros();
                    systemWeb.DisableVersionHeadere();

                    // Building Runtime empties the existing binding container, so the calls below
                    // replace every redirect instead of merging with them. Entries appear in the
                    // file in call order, and nothing removes a name added twice.
                    Runtime runtime = new Runtime(Dom, root);
                    runtime.AddDependentAssembly("WebGrease", "31bf3856ad364e35", "0.0.0.0-1.6.5135.21930", "1.6.5135.21930");

                    runtime.AddDependentAssembly("Microsoft.Owin", "31bf3856ad364e35", "neutral", "0.0.0.0-4.1.0.0", "4.1.0.0");
                    runtime.AddDependentAssembly("Microsoft.Owin.Security", "31bf3856ad364e35", "neutral", "0.0.0.0-4.1.0.0", "4.1.0.0");
                    runtime.AddDependentAssembly("EntityFramework", "b77a5c561934e089", "neutral", "0.0.0.0-6.0.0.0", "6.0.0.0");
                    runtime.AddDependentAssembly("System.Web.Optimization", "31bf3856ad364e35", "neutral", "0.0.0.0-1.0.0.0", "1.0.0.0");
                    runtime.AddDependentAssembly("System.Net.Http", "b03f5f7f11d50a3a", "neutral", "0.0.0.0-4.0.0.0", "4.0.0.0");
                    runtime.AddDependentAssembly("Newtonsoft.Json", "30ad4fe6b2a6aeed", "neutral", "0.0.0.0-12.0.0.0", "12.0.0.0");
                    runtime.AddDependentAssembly("Microsoft.AspNet.SignalR.Core", "31bf3856ad364e35", "neutral", "0.0.0.0-2.2.0.0", "2.2.0.0");
                    runtime.AddDependentAssembly("MiniProfiler", "b44f9351044011a3", "neutral", "0.0.0.0-3.2.0.157", "3.2.0.157");
                    runtime.AddDependentAssembly("FluentMigrator", "aacfc7de5acabf05", "neutral", "0.0.0.0-1.5.1.0", "1.5.1.0");
                    runtime.AddDependentAssembly("System.Net.Http.Formatting", "31bf3856ad364e35", "neutral", "0.0.0.0-5.2.7.0", "5.2.7.0");
                    runtime.AddDependentAssembly("MySql.Data", "c5687fc88969c44d", "neutral", "0.0.0.0-6.9.11.0", "6.9.11.0");
                    runtime.AddDependentAssembly("Antlr3.Runtime", "eb42632606e9261f", "neutral", "0.0.0.0-3.5.0.2", "3.5.0.2");
                    runtime.AddDependentAssembly("System.Web.Http", "31bf3856ad364e35", "neutral", "0.0.0.0-5.2.7.0", "5.2.7.0");
                    runtime.AddDependentAssembly("System.Web.WebPages.Razor", "31bf3856ad364e35", "neutral", "0.0.0.0-3.0.0.0", "3.0.0.0");
                    runtime.AddDependentAssembly("System.Web.Razor", "31bf3856ad364e35", "neutral", "0.0.0.0-3.0.0.0", "3.0.0.0");
                    runtime.AddDependentAssembly("Microsoft.Data.OData", "31bf3856ad364e35", "neutral", "0.0.0.0-5.8.3.0", "5.8.3.0");
                    runtime.AddDependentAssembly("System.Spatial", "31bf3856ad364e35", "neutral", "0.0.0.0-5.8.4.0", "5.8.4.0");
                    runtime.AddDependentAssembly("Microsoft.Data.Edm", "31bf3856ad364e35", "neutral", "0.0.0.0-5.8.3.0", "5.8.3.0");

                    runtime.AddDependentAssembly("Telerik.Reporting.Services.WebApi", "a9d7983dfcc261be", "neutral", "0.0.0.0-9.2.15.1126", "9.2.15.1126");
                    runtime.AddDependentAssembly("Telerik.Reporting", "a9d7983dfcc261be", "neutral", "0.0.0.0-9.2.15.1126", "9.2.15.1126");
                    runtime.AddDependentAssembly("Telerik.Reporting.Service", "a9d7983dfcc261be", "neutral", "0.0.0.0-9.2.15.1126", "9.2.15.1126");

                    runtime.AddDependentAssembly("WebMatrix.WebData", "31bf3856ad364e35", "neutral", "0.0.0.0-2.0.0.0", "2.0.0.0");
                    runtime.AddDependentAssembly("WebMatrix.Data", "31bf3856ad364e35", "neutral", "0.0.0.0-2.0.0.0", "2.0.0.0");
                    runtime.AddDependentAssembly("System.Web.Http.WebHost", "31bf3856ad364e35", "neutral", "0.0.0.0-5.2.3.0", "5.2.3.0");
                    runtime.AddDependentAssembly("DotNetOpenAuth.AspNet", "2780ccd10d57b246", "neutral", "0.0.0.0-4.3.0.0", "4.3.0.0");
                    runtime.AddDependentAssembly("DotNetOpenAuth.Core", "2780ccd10d57b246", "neutral", "0.0.0.0-4.3.0.0", "4.3.0.0");
                    runtime.AddDependentAssembly("dotless.Core", "96b446c9e63eae34", "neutral", "0.0.0.0-1.5.2.0", "1.5.2.0");
                    runtime.AddDependentAssembly("System", "b77a5c561934e089", "neutral", "0.0.0.0-4.0.0.0", "4.0.0.0");
                    runtime.AddDependentAssembly("System.Web", "b03f5f7f11d50a3a", "neutral", "0.0.0.0-4.0.0.0", "4.0.0.0");
                    runtime.AddDependentAssembly("System.Xml", "b77a5c561934e089", "neutral", "0.0.0.0-4.0.0.0", "4.0.0.0");
                    runtime.AddDependentAssembly("System.Data", "b77a5c561934e089", "neutral", "0.0.0.0-4.0.0.0", "4.0.0.0");
                    runtime.AddDependentAssembly("System.Configuration", "b03f5f7f11d50a3a", "neutral", "0.0.0.0-4.0.0.0", "4.0.0.0");
                    runtime.AddDependentAssembly("System.Core", "b77a5c561934e089", "neutral", "0.0.0.0-4.0.0.0", "4.0.0.0");
                    runtime.AddDependentAssembly("System.Drawing", "b03f5f7f11d50a3a", "neutral", "0.0.0.0-4.0.0.0", "4.0.0.0");
                    runtime.AddDependentAssembly("System.Web.WebPages.Deployment", "31bf3856ad364e35", "neutral", "0.0.0.0-3.0.0.0", "3.0.0.0");
                    runtime.AddDependentAssembly("DocumentFormat.OpenXml", "31bf3856ad364e35", "neutral", "0.0.0.0-2.5.5631.0", "2.5.5631.0");

                    runtime.AddDependentAssembly("Microsoft.Owin.Security.OAuth", "31bf3856ad364e35", "neutral", "0.0.0.0-3.0.1.0", "3.0.1.0");
                    runtime.AddDependentAssembly("Microsoft.Owin.Security.Cookies", "31bf3856ad364e35", "neutral", "0.0.0.0-3.0.1.0", "3.0.1.0");


                    runtime.AddDependentAssembly("NPOI", "0df73ec7942b34e1", "neutral", "0.0.0.0-2.3.0.0", "2.3.0.0");
                    runtime.AddDependentAssembly("NPOI.OOXML", "0df73ec7942b34e1", "neutral", "0.0.0.0-2.3.0.0", "2.3.0.0");
                    runtime.AddDependentAssembly("CsvHelper", "8c4959082be5c823", "neutral", "0.0.0.0-1.0.0.37785", "1.0.0.37785");

                    // These three use the four-argument overload, so their assemblyIdentity gets
                    // no culture attribute.
                    runtime.AddDependentAssembly("System.Web.Helpers", "31bf3856ad364e35", "0.0.0.0-3.0.0.0", "3.0.0.0");
                    runtime.AddDependentAssembly("System.Web.WebPages", "31bf3856ad364e35", "0.0.0.0-3.0.0.0", "3.0.0.0");
                    runtime.AddDependentAssembly("System.Web.Mvc", "31bf3856ad364e35", "0.0.0.0-5.2.7.0", "5.2.7.0");
                    runtime.AddDependentAssembly("ICSharpCode.SharpZipLib", "1b03e6acf1164f73", "neutral", "0.0.0.0-1.0.0.999", "1.0.0.999");

                    runtime.AddDependentAssembly("System.Web.Cors", "31bf3856ad364e35", "neutral", "0.0.0.0-5.2.7.0", "5.2.7.0");
                    runtime.AddDependentAssembly("System.Buffers", "cc7b13ffcd2ddd51", "neutral", "0.0.0.0-4.0.3.0", "4.0.3.0");

                    // Copies the edited document, with every change above, into an XDocument so
                    // LINQ to XML can remove elements by query.
                    var doc = Dom.ToXDocument();
                    // The queries are lazy, so each one runs only when its Remove call runs and
                    // sees the tree after the earlier removals. Matching is a lowercase StartsWith
                    // on "elmah", so a key such as "ELMAH.x" matches.
                    var XElmList = doc.Descendants("elmah");
                    // Unlike the location query, this query and the two after it read the
                    // attribute without a null check. Every element they reach must carry a name,
                    // key or type attribute respectively.
                    var sectionGroupList = doc.Descendants("configSections").Descendants("sectionGroup").Where(x => x.Attribute("name").Value.ToLower().StartsWith("elmah"));
                    var appSettingsList = doc.Descendants("appSettings").Descendants("add").Where(x => x.Attribute("key").Value.ToLower().StartsWith("elmah"));
                    var httpModulesList = doc.Descendants("system.web").Descendants("httpModules").Descendants("add").Where(x => x.Attribute("type").Value.ToLower().StartsWith("elmah"));
                    var locationList = doc.Descendants("location").Where(x => x.Attribute("path") != null && x.Attribute("path").Value.ToLower().StartsWith("elmah"));
                    // Remove copies the matches into a list before detaching them, so removing
                    // from the live tree does not skip any element.
                    XElmList.Remove();
                    sectionGroupList.Remove();
                    appSettingsList.Remove();
                    httpModulesList.Remove();
                    locationList.Remove();

                    // Dom now refers to a new XmlDocument. The helper objects above still hold the
                    // old one, so any further edits made through them would not reach this save.
                    Dom = doc.ToXmlDocument();


                    try
                    {
                        // This save writes the rebuilt document, which includes every edit made
                        // before the conversion.
                        Dom.Save(docPath);
                    }
                    catch (IOException e)
                    {

                        throw e;
                    }
                }
            }
        }
    }

    public static class DocumentExtensions
    {
        /// <summary>
        /// Builds an XmlDocument by streaming the XDocument through its reader. That reader does
        /// not report the XML declaration, so the declaration is rebuilt from XDocument.Declaration
        /// and put before the first node. When the source has no declaration, the result has none
        /// either.
        /// </summary>
        public static XmlDocument ToXmlDocument(this XDocument xDocument)
        {
            var xmlDocument = new XmlDocument();
            using (var xmlReader = xDocument.CreateReader())
            {
                xmlDocument.Load(xmlReader);
            }

            var decl = xDocument.Declaration;
            if (decl != null)
            {
                var xmlDeclaration = xmlDocument.CreateXmlDeclaration(decl.Version, decl.Encoding, decl.Standalone);
                xmlDocument.InsertBefore(xmlDeclaration, xmlDocument.FirstChild);
            }

            return xmlDocument;
        }

        /// <summary>
        /// Loads the whole XmlDocument through an XmlNodeReader into a new XDocument tree, so later
        /// edits to one leave the other unchanged.
        /// </summary>
        public static XDocument ToXDocument(this XmlDocument xmlDocument)
        {
            using (var nodeReader = new XmlNodeReader(xmlDocument))
            {
                return XDocument.Load(nodeReader);
            }
        }
    }


    /// <summary>
    /// Appends dependentAssembly entries under the first child of the root's &lt;runtime&gt;
    /// element. Build one instance before any Add call, because the constructor clears that
    /// container.
    /// </summary>
    class Runtime
    {
        XmlDocument _doc;
        XmlNode _assemblyBinding;

        public Runtime(XmlDocument doc, XmlElement root)
        {
            _doc = doc;
            XmlNode runtimeNode = root["runtime"];

            // root["runtime"] returns the first child element with that name, or null, and
            // <runtime> must have at least one child. RemoveAll drops every child node and
            // attribute of that container, but its namespace stays because it is part of the
            // element's name.
            runtimeNode.FirstChild.RemoveAll();
            _assemblyBinding = runtimeNode.FirstChild;
        }

        /// <summary>
        /// Passes a null culture, so the entry gets no culture attribute.
        /// </summary>
        public void AddDependentAssembly(string name, string publicKeyToken, string oldVersion, string newVersion)
        {
            AddDependentAssembly(name, publicKeyToken, null, oldVersion, newVersion);

        }

        public void AddDependentAssembly(string name, string publicKeyToken, string culture, string oldVersion, string newVersion)
        {

            // Each new element takes the container's namespace URI. Without it, the saved file
            // would put xmlns="" on the element and move it out of that namespace.
            XmlNode dependentAssembly = _doc.CreateElement("dependentAssembly", _assemblyBinding.NamespaceURI);

            XmlNode assemblyIdentityNode = _doc.CreateNode(XmlNodeType.Element, "assemblyIdentity", _assemblyBinding.NamespaceURI);
            assemblyIdentityNode.Attributes.Append(Utils.createXMLAttribute(_doc, "name", name));
            assemblyIdentityNode.Attributes.Append(Utils.createXMLAttribute(_doc, "publicKeyToken", publicKeyToken));
            // A null or empty culture leaves the attribute out entirely.
            if (!String.IsNullOrEmpty(culture))
                assemblyIdentityNode.Attributes.Append(Utils.createXMLAttribute(_doc, "culture", culture));
            dependentAssembly.AppendChild(assemblyIdentityNode);

            XmlNode bindingRedirect = _doc.CreateNode(XmlNodeType.Element, "bindingRedirect", _assemblyBinding.NamespaceURI);
            bindingRedirect.Attributes.Append(Utils.createXMLAttribute(_doc, "oldVersion", oldVersion));
            bindingRedirect.Attributes.Append(Utils.createXMLAttribute(_doc, "newVersion", newVersion));
            dependentAssembly.AppendChild(bindingRedirect);

            // Appended at the end of the container, so file order follows call order.
            _assemblyBinding.AppendChild(dependentAssembly);
        }
    }



    class SystemWeb
    {
        XmlDocument _doc;
        XmlNode _systemWebNode;

        public SystemWeb(XmlDocument doc, XmlElement root)
        {
            _doc = doc;
            // The indexer gives the first child element named system.web, or null; both methods
            // below need it to be non-null.
            _systemWebNode = root["system.web"];
        }

        /// <summary>
        /// Sets mode to On, adding the attribute if needed, only when a customErrors child already
        /// exists; without one, nothing changes.
        /// </summary>
        public void EnableCustomErros()
        {
            XmlNode httpRuntimeNode = Utils.FindNode(_systemWebNode, "customErrors");
            if (httpRuntimeNode != null)
            {
                Utils.ChangeXMLAttributeValue(_doc, httpRuntimeNode, "mode", "On");

            }

        }

        /// <summary>
        /// Sets enableVersionHeader to false on the existing httpRuntime. If there is none, it
        /// creates one at the end of system.web with only that attribute.
        /// </summary>
        public void DisableVersionHeadere()
        {
            XmlNode httpRuntimeNode = Utils.FindNode(_systemWebNode, "httpRuntime");
            if (httpRuntimeNode != null)
            {
                Utils.ChangeXMLAttributeValue(_doc, httpRuntimeNode, "enableVersionHeader", "false");

            }
            else
            {
                // Created in the section's namespace so the saved element carries no xmlns="".
                httpRuntimeNode = _doc.CreateElement("httpRuntime", _systemWebNode.NamespaceURI);
                _systemWebNode.AppendChild(httpRuntimeNode);
                httpRuntimeNode.Attributes.Append(Utils.createXMLAttribute(_doc, "enableVersionHeader", "false"));
            }

        }
    }

    class SystemWebServer
    {
        XmlDocument _doc;
        XmlNode _systemWebServer;

        public SystemWebServer(XmlDocument doc, XmlElement root)
        {
            _doc = doc;
            // First child element named system.webServer, or null; every method here needs it.
            _systemWebServer = root["system.webServer"];
        }

        /// <summary>
        /// Creates directoryBrowse with enabled="false" when it is absent; otherwise it forces the
        /// existing enabled value to false.
        /// </summary>
        public void DisableDirectoryBrowse()
        {
            XmlNode httpDirectoryBrowseNode = Utils.FindNode(_systemWebServer, "directoryBrowse");
            if (httpDirectoryBrowseNode == null)
            {
                httpDirectoryBrowseNode = _doc.CreateElement("directoryBrowse", _systemWebServer.NamespaceURI);
                _systemWebServer.AppendChild(httpDirectoryBrowseNode);
                httpDirectoryBrowseNode.Attributes.Append(Utils.createXMLAttribute(_doc, "enabled", "false"));

            }
            else if (httpDirectoryBrowseNode != null)
            {
                Utils.ChangeXMLAttributeValue(_doc, httpDirectoryBrowseNode, "enabled", "false");
            }

        }

        /// <summary>
        /// The rule matches every URL while HTTPS is off and issues a permanent redirect to the
        /// same host and path. appendQueryString is false because REQUEST_URI already carries the
        /// query string. When a rule with the same name already exists, nothing is appended.
        /// </summary>
        public void AddRedirectHttps()
        {
            // The rule is built before the duplicate check, so an early return just leaves this
            // detached node unused.
            XmlNode ruleNode = _doc.CreateElement("rule", _systemWebServer.NamespaceURI);
            ruleNode.Attributes.Append(Utils.createXMLAttribute(_doc, "name", "Redirect to https"));
            ruleNode.Attributes.Append(Utils.createXMLAttribute(_doc, "stopProcessing", "true"));

            XmlNode matchNode = _doc.CreateElement("match", _systemWebServer.NamespaceURI);
            matchNode.Attributes.Append(Utils.createXMLAttribute(_doc, "url", ".*"));
            ruleNode.AppendChild(matchNode);

            XmlNode conditionsNode = _doc.CreateElement("conditions", _systemWebServer.NamespaceURI);
            XmlNode addNode = _doc.CreateElement("add", _systemWebServer.NamespaceURI);
            addNode.Attributes.Append(Utils.createXMLAttribute(_doc, "input", "{HTTPS}"));
            addNode.Attributes.Append(Utils.createXMLAttribute(_doc, "pattern", "off"));
            addNode.Attributes.Append(Utils.createXMLAttribute(_doc, "ignoreCase", "true"));
            conditionsNode.AppendChild(addNode);
            ruleNode.AppendChild(conditionsNode);

            XmlNode actionNode = _doc.CreateElement("action", _systemWebServer.NamespaceURI);
            actionNode.Attributes.Append(Utils.createXMLAttribute(_doc, "type", "Redirect"));
            actionNode.Attributes.Append(Utils.createXMLAttribute(_doc, "url", "https://{HTTP_HOST}{REQUEST_URI}"));
            actionNode.Attributes.Append(Utils.createXMLAttribute(_doc, "redirectType", "Permanent"));
            actionNode.Attributes.Append(Utils.createXMLAttribute(_doc, "appendQueryString", "false"));
            ruleNode.AppendChild(actionNode);

            // FindNode looks only at direct children, so rewrite and rules are found only directly
            // under system.webServer and rewrite respectively.
            XmlNode rewriteNode = Utils.FindNode(_systemWebServer, "rewrite");
            if (rewriteNode == null)
            {
                rewriteNode = _doc.CreateElement("rewrite", _systemWebServer.NamespaceURI);
                _systemWebServer.AppendChild(rewriteNode);
            }

            XmlNode rulesNode = Utils.FindNode(rewriteNode, "rules");
            if (rulesNode == null)
            {
                rulesNode = _doc.CreateElement("rules", _systemWebServer.NamespaceURI);
                rewriteNode.AppendChild(rulesNode);
            }
            // The name comparison ignores case, so an existing rule named "redirect to HTTPS" also
            // stops the append.
            foreach (XmlNode existingRule in rulesNode.ChildNodes)
            {
                if (existingRule.Name == "rule" && string.Equals(existingRule.Attributes?["name"]?.Value, "Redirect to https", StringComparison.OrdinalIgnoreCase))
                    return;
            }
            rulesNode.AppendChild(ruleNode);
        }
    }




    class Utils
    {
        /// <summary>
        /// Creates an attribute with no prefix or namespace. The value is stored as given and
        /// escaped only when the document is written.
        /// </summary>
        public static XmlAttribute createXMLAttribute(XmlDocument doc, string attributeName, string attributeValue)
        {
            XmlAttribute attr = doc.CreateAttribute(attributeName);
            attr.Value = attributeValue;
            return attr;
        }

        /// <summary>
        /// Adds the attribute when missing, otherwise overwrites it only if the value differs. For
        /// example, enabled="true" becomes "false", while enabled="false" is left as is.
        /// </summary>
        public static void ChangeXMLAttributeValue(XmlDocument doc, System.Xml.XmlNode globalizationNode, string attributeName, string newAttributeValue)
        {
            XmlAttribute att = null;

            att = globalizationNode.Attributes[attributeName];
            if (att == null)
            {
                globalizationNode.Attributes.Append(createXMLAttribute(doc, attributeName, newAttributeValue));
            }
            else
            {
                if (att.Value != newAttributeValue)
                {
                    att.Value = newAttributeValue;
                }


            }
        }
        /// <summary>
        /// Runs an XPath query from node. When the root has a namespace, path gets a prefix,
        /// because unprefixed XPath names match only elements in no namespace. Only the start of
        /// path is prefixed, so "a/b" becomes "ww:a/b".
        /// </summary>
        public static XmlNode SelectNode(XmlDocument doc, System.Xml.XmlNode node, string path)
        {
            string XmlNamespacePrefix;
            System.Xml.XmlNamespaceManager XmlNamespaces = null;


            XmlNamespacePrefix = "";
            GetXMLNameSpaceInfo(doc, ref XmlNamespacePrefix, ref XmlNamespaces);

            XmlNode nd = node.SelectSingleNode(XmlNamespacePrefix + path, XmlNamespaces);
            return nd;
        }
        /// <summary>
        /// Fills both ref outputs. If the root is in no namespace, the prefix is empty and the
        /// manager null. Otherwise the root's own prefix, or "ww" when it has none, is mapped to
        /// the root's namespace URI and returned with a trailing colon. For example, a root with a
        /// default namespace N gives "ww:" and a manager mapping ww to N.
        /// </summary>
        public static void GetXMLNameSpaceInfo(XmlDocument Dom, ref string XmlNamespacePrefix, ref System.Xml.XmlNamespaceManager XmlNamespaces)
        {
            if (Dom.DocumentElement.NamespaceURI == null || Dom.DocumentElement.NamespaceURI == "")
            {
                XmlNamespaces = null;
                XmlNamespacePrefix = "";
            }
            else
            {

                if (Dom.DocumentElement.Prefix == null || Dom.DocumentElement.Prefix == "")
                    XmlNamespacePrefix = "ww";
                else
                    XmlNamespacePrefix = Dom.DocumentElement.Prefix;

                XmlNamespaces = new System.Xml.XmlNamespaceManager(Dom.NameTable);
                XmlNamespaces.AddNamespace(XmlNamespacePrefix, Dom.DocumentElement.NamespaceURI);
                XmlNamespacePrefix = XmlNamespacePrefix + ":";
            }
        }

        /// <summary>
        /// Scans direct children in order and returns the first whose Name matches exactly,
        /// case-sensitive and including any prefix. It returns null when none does, and deeper
        /// descendants are never searched.
        /// </summary>
        public static XmlNode FindNode(XmlNode node, string name)
        {
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.Name == name)
                    return item;

            }
            return null;
        }
    }


}
