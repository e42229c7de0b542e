/*
 * Runs the built WebConfigManager as its own process against a sample web.config and checks what
 * it writes. Setup gives each test a folder with a copy of the exe and the sample. RunTool runs
 * the tool there and loads the result, and AssertHardened states what the default job must leave
 * behind. The sample carries Elmah wiring, custom errors off and two binding redirects, so each
 * change shows. Other arguments either add an HTTPS redirect rule or export the redirects as code,
 * leaving the rest as it was.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace SIGE.Tests.WebConfigManager
{
    public class WebConfigManagerTests
    {
        /// <summary>
        /// assemblyBinding declares this namespace, so its child elements are found only by names
        /// in it.
        /// </summary>
        const string Asm = "urn:schemas-microsoft-com:asm.v1";

        const string WebConfig =
@"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <configSections>
    <sectionGroup name=""elmah""><section name=""security"" type=""Elmah.SecuritySectionHandler, Elmah"" /></sectionGroup>
    <section name=""other"" type=""Other, Other"" />
  </configSections>
  <elmah><security allowRemoteAccess=""false"" /></elmah>
  <appSettings>
    <add key=""elmah.mvc.disableHandler"" value=""false"" />
    <add key=""webpages:Enabled"" value=""false"" />
  </appSettings>
  <system.web>
    <customErrors mode=""Off"" />
    <httpModules><add name=""ErrorLog"" type=""Elmah.ErrorLogModule, Elmah"" /></httpModules>
  </system.web>
  <location path=""elmah.axd""><system.web /></location>
  <system.webServer />
  <runtime>
    <assemblyBinding xmlns=""urn:schemas-microsoft-com:asm.v1"">
      <dependentAssembly>
        <assemblyIdentity name=""Old.Library"" publicKeyToken=""0123456789abcdef"" culture=""neutral"" />
        <bindingRedirect oldVersion=""0.0.0.0-1.0.0.0"" newVersion=""1.0.0.0"" />
      </dependentAssembly>
      <dependentAssembly>
        <assemblyIdentity name=""System.Web.Mvc"" publicKeyToken=""31bf3856ad364e35"" />
        <bindingRedirect oldVersion=""1.0.0.0-5.2.6.0"" newVersion=""5.2.6.0"" />
      </dependentAssembly>
    </assemblyBinding>
  </runtime>
</configuration>";

        // The tool reads the web.config beside its exe, so each test gets a folder of its own
        // holding a copy of the built exe and the web.config it writes.
        static string Setup(string folderName = null)
        {
            string dir = TestUtil.TempDir();
            // With a folder name, the exe goes into a subfolder and the web.config one level above
            // it, the layout the tools-folder test checks.
            if (folderName != null) dir = Directory.CreateDirectory(Path.Combine(dir, folderName)).FullName;
            // The test project references the tool, so the location of its assembly is the built
            // exe.
            File.Copy(typeof(global::WebConfigManager.DocumentExtensions).Assembly.Location, Path.Combine(dir, "WebConfigManager.exe"));
            File.WriteAllText(Path.Combine(folderName == null ? dir : Path.GetDirectoryName(dir), "web.config"), WebConfig);
            return dir;
        }

        static XDocument RunTool(string dir, string args, string configDir = null)
        {
            // The tool runs with dir as its working folder; a failing exit throws from
            // TestUtil.Run.
            TestUtil.Run(Path.Combine(dir, "WebConfigManager.exe"), args, dir);
            return XDocument.Load(Path.Combine(configDir ?? dir, "web.config"));
        }

        static void AssertHardened(XDocument doc)
        {
            var root = doc.Root;
            Assert.Equal("false", root.Element("system.webServer").Element("directoryBrowse").Attribute("enabled").Value);
            Assert.Equal("On", root.Element("system.web").Element("customErrors").Attribute("mode").Value);
            Assert.Equal("false", root.Element("system.web").Element("httpRuntime").Attribute("enableVersionHeader").Value);

            // Exactly 48 identities remain; the file's Old.Library is gone and System.Web.Mvc is
            // kept.
            var names = root.Element("runtime").Descendants(XName.Get("assemblyIdentity", Asm)).Select(a => a.Attribute("name").Value).ToList();
            Assert.Equal(48, names.Count);
            Assert.DoesNotContain("Old.Library", names);
            Assert.Contains("System.Web.Mvc", names);

            // Everything for Elmah is gone (its section group, location, module and appSetting),
            // while other sections stay.
            Assert.Empty(doc.Descendants("elmah"));
            Assert.Empty(doc.Descendants("sectionGroup"));
            Assert.Empty(doc.Descendants("location"));
            Assert.Empty(doc.Descendants("httpModules").Elements());
            Assert.Equal(new[] { "webpages:Enabled" }, root.Element("appSettings").Elements("add").Select(a => a.Attribute("key").Value));
            Assert.NotNull(root.Element("configSections").Element("section"));
        }

        [Fact]
        public void NoArgument_HardensWebConfig()
        {
            string dir = Setup();
            AssertHardened(RunTool(dir, ""));
        }

        [Fact]
        public void UnknownArgument_RunsTheDefaultJob()
        {
            string dir = Setup();
            // An argument the tool doesn't recognise falls back to hardening.
            AssertHardened(RunTool(dir, "whatever"));
        }

        [Fact]
        public void InToolsFolder_UsesTheWebConfigOneLevelUp()
        {
            string dir = Setup("tools");
            AssertHardened(RunTool(dir, "", Path.GetDirectoryName(dir)));
        }

        [Fact]
        public void AddHttps_AddsTheRedirectRuleAndLeavesTheRestAsItWas()
        {
            string dir = Setup();
            // add-https only adds the rule; the remaining Elmah entries and customErrors Off show
            // that hardening didn't run.
            var doc = RunTool(dir, "add-https");

            var rule = doc.Root.Element("system.webServer").Element("rewrite").Element("rules").Element("rule");
            Assert.Equal("Redirect to https", rule.Attribute("name").Value);
            Assert.Equal("https://{HTTP_HOST}{REQUEST_URI}", rule.Element("action").Attribute("url").Value);
            Assert.Equal("{HTTPS}", rule.Element("conditions").Element("add").Attribute("input").Value);
            Assert.NotEmpty(doc.Descendants("elmah"));
            Assert.Equal("Off", doc.Root.Element("system.web").Element("customErrors").Attribute("mode").Value);

            // a second run adds no second rule of the same name
            doc = RunTool(dir, "add-https");
            Assert.Single(doc.Root.Element("system.webServer").Element("rewrite").Element("rules").Elements("rule"));
        }

        [Fact]
        public void Runtime_WritesTheRedirectsAsCodeLines()
        {
            string dir = Setup();
            // The argument is accepted in upper case, so matching ignores case.
            var doc = RunTool(dir, "RUNTIME");

            // A heading line, then one line for each dependentAssembly. Culture appears only when
            // the identity has one, so the Mvc line has four arguments.
            var lines = File.ReadAllLines(Path.Combine(dir, "runtime.txt"));
            Assert.Equal(new[]
            {
                "//linhas para colocar no projeto",
                "runtime.AddDependentAssembly(\"Old.Library\", \"0123456789abcdef\", \"neutral\", \"0.0.0.0-1.0.0.0\", \"1.0.0.0\");",
                "runtime.AddDependentAssembly(\"System.Web.Mvc\", \"31bf3856ad364e35\", \"1.0.0.0-5.2.6.0\", \"5.2.6.0\");"
            }, lines);
            // The config keeps Elmah, so this job does not harden it.
            Assert.NotEmpty(doc.Descendants("elmah"));
        }
    }
}
