/*
 * Registers the site's script, style and Less bundles under virtual paths, then resets the ignore
 * list and attaches a version transform to every bundle. Script bundles group culture files per
 * language, jQuery validation with the custom validators, Kendo with its helpers, the base client
 * framework and plugins. Style bundles combine Kendo, Bootstrap and local overrides. The Less
 * bundle at "~/bundles/newLess" is registered once, with its first file chosen by a license check.
 * The version transform is added last, after every bundle exists, so it reaches each of them.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Optimization;
using QuabeLor.Pages.MVC;

namespace JalroDex
{
    public class BundleConfig
    {
        // Para obter mais informações sobre Agrupamento, visite http://go.microsoft.com/fwlink/?LinkId=301862
        public static void RegisterBundles(BundleCollection bundles)
        {
            // Includes the single virtual path "~/Resources" rather than a file pattern.
            bundles.Add(new ScriptBundle("~/bundles/resources").Include("~/Resources"));

            // Each language bundle pairs validation messages and methods with the Kendo culture
            // and widget files; pt-PT and pt-BR share methods_pt.js, and en-US carries only the
            // Kendo files.
            var languagePtPT = new[] { "~/Scripts/localization/messages_pt.js", "~/Scripts/localization/methods_pt.js", "~/Scripts/cultures/kendo.culture.pt-PT.min.js", "~/Scripts/cultures/kendo.widgets.pt-PT.js" };
            bundles.Add(new ScriptBundle("~/bundles/language-pt-PT").Include(languagePtPT));

            var languagePtBR = new[] { "~/Scripts/localization/messages_pt-BR.js", "~/Scripts/localization/methods_pt.js", "~/Scripts/cultures/kendo.culture.pt-BR.min.js", "~/Scripts/cultures/kendo.widgets.pt-BR.js" };
            bundles.Add(new ScriptBundle("~/bundles/language-pt-BR").Include(languagePtBR));

            var languageEnUS = new[] { "~/Scripts/cultures/kendo.culture.en-US.min.js", "~/Scripts/cultures/kendo.widgets.en-US.js" };
            bundles.Add(new ScriptBundle("~/bundles/language-en-US").Include(languageEnUS));

            // es-MX takes the generic messages_es.js and has no methods file.
            var languageEsMX = new[] { "~/Scripts/localization/messages_es.js", "~/Scripts/cultures/kendo.culture.es-MX.min.js", "~/Scripts/cultures/kendo.widgets.es-MX.js" };
            bundles.Add(new ScriptBundle("~/bundles/language-es-MX").Include(languageEsMX));

            bundles.Add(new ScriptBundle("~/bundles/bootstrapjs").Include(
                "~/Scripts/bootstrap/bootstrap.js",
                "~/Scripts/respond/respond.js"));

            // Takes jquery.cookie.js from the Scripts root, while quabelor-base takes a file of
            // that name from Scripts/jquery.
            var cookie = new[] { "~/Scripts/jquery.cookie.js" };
            bundles.Add(new ScriptBundle("~/bundles/jquery-cookie").Include(cookie));

            // The first entry is a wildcard matching every file in Scripts/jquery whose name
            // starts with jquery.unobtrusive; the quabeLor validators are listed after the jQuery
            // Validate files.
            var bundleJQueryValidation = new[]
            {
                "~/Scripts/jquery/jquery.unobtrusive*",
                "~/Scripts/jquery/jquery.validate.min.js",
                "~/Scripts/jquery/jquery.validate.unobtrusive.min.js",
                // Validações quabeLor
                "~/Scripts/quabelor/quabelor.validation.mandatory.js",
                "~/Scripts/quabelor/quabelor.validation.requirediftrue.js",
                "~/Scripts/quabelor/quabelor.validation.requiredifequal.js",
                "~/Scripts/quabelor/quabelor.validation.isnumeric.js",
                "~/Scripts/quabelor/quabelor.validation.stringminlength.js",
                "~/Scripts/quabelor/quabelor.validation.dategreaterthan.js",
                "~/Scripts/quabelor/quabelor.validation.atleastonecheckboxselected.js",
                "~/Scripts/quabelor/quabelor.validation.onecheckboxselected.js",
                "~/Scripts/quabelor/quabelor.validation.positivenumber.js"
            };
            bundles.Add(new ScriptBundle("~/bundles/jqueryval").Include(bundleJQueryValidation));

            // Besides the Kendo core, MVC wrappers and time zones, this bundle carries the pt-PT
            // culture file, so it loads with Kendo itself, apart from the language bundles above.
            var bundleKendo = new[]
            {
                "~/Scripts/kendo/kendo.all.min.js",
                "~/Scripts/kendo/kendo.aspnetmvc.min.js",
                "~/Scripts/kendo/kendo.timezones.min.js",
                // quabeLor
                "~/Scripts/quabelor/quabelor.templateLoader.js",
                "~/Scripts/quabelor/quabelor.kendo.helpers.js",
                "~/Scripts/quabelor/quabelor.kendo.grid.js",
                "~/Scripts/quabelor/quabelor.kendo.listview.js",
                "~/Scripts/quabelor/quabelor.kendo.scheduler.js",
                // Culture
                "~/Scripts/cultures/kendo.culture.pt-PT.min.js"
            };
            bundles.Add(new ScriptBundle("~/bundles/kendo-all").Include(bundleKendo));

            var bundleKendoDataViz = new[]
            {
                "~/Scripts/kendo/kendo.dataviz.min.js"
            };
            bundles.Add(new ScriptBundle("~/bundles/kendo-data-viz").Include(bundleKendoDataViz));

            // modernizr-* is a wildcard picking whichever Modernizr file matches in Scripts;
            // jQuery 1.10.2 is listed before the easing plugin and the quabeLor jQuery and Ajax
            // scripts that follow it.
            var bundleQuabeLorBase = new[] {
                // matchMedia (IE9)
                "~/Scripts/matchMedia/matchMedia.js",
                "~/Scripts/matchMedia/matchMedia.addListener.js",

                "~/Scripts/modernizr-*",
                "~/Scripts/jquery/jquery-1.10.2.js",
                "~/Scripts/jquery/jquery.easing.1.3.js",
                // QuabeLor jquery
                "~/Scripts/quabelor/quabelor.jquery.js",
                // Moment.js
                "~/Scripts/moment/moment-with-locales.js",
                // Helpers e Ajax
                "~/Scripts/quabelor.helpers.js",
                "~/Scripts/quabelor/quabelor.ajax.js",
                // PushState
                "~/Scripts/jquery/jquery.cookie.js",
                "~/Scripts/jquery/jquery.history.js",
                // JITRouter
                "~/Scripts/JITRouter.js",
                // BlockUI
                "~/Scripts/jquery/jquery.blockUI.js",
                // Enquire
                "~/Scripts/enquire/enquire.js",
                // Export to Excel
                "~/Scripts/jszip.min.js",
                // Drag And Drop
                "~/Scripts/jquery/jquery-ui-1.12.1.js"
            };
            bundles.Add(new ScriptBundle("~/bundles/quabelor-base").Include(bundleQuabeLorBase));

            // IncludeDirectory with a pattern takes every .js file directly inside Scripts/Casa
            // and Scripts/Business, without subfolders; quabelor.ajax.js is also in quabelor-base
            // and quabelor.kendo.helpers.js in kendo-all.
            bundles.Add(new ScriptBundle("~/bundles/quabelor-casa")
                // Diretoria Casa
                .IncludeDirectory("~/Scripts/Casa", "*.js")
                // Diretoria Business
                .IncludeDirectory("~/Scripts/Business", "*.js")
                // QuabeLor Ajax
                .Include("~/Scripts/quabelor/quabelor.ajax.js")
                // Quabelor.Kendo Native
                .Include("~/Scripts/quabelor/quabelor.kendo.helpers.js"));

            var bundleCommonHelpers = new[]
            {
                "~/Scripts/sg.grid.commons.js",
                "~/Scripts/sg.helpers.js"
            };
            bundles.Add(new ScriptBundle("~/bundles/sigescripts").Include(bundleCommonHelpers));

            var bundlePlugins = new[]
            {
                // Plugins (não fazem parte do QuabeLor Base)
                "~/Scripts/vegas.min.js",
                "~/Scripts/ap-scroll-top.min.js",
                // SweetAlert 2
                "~/Scripts/sweetalert2/core.min.js",
                "~/Scripts/sweetalert2/sweetalert2.min.js"
            };
            bundles.Add(new ScriptBundle("~/bundles/plugins").Include(bundlePlugins));

            // Gathers the PNG files of Content/Bootstrap under a StyleBundle path; the next line
            // takes every .css file from the same folder.
            bundles.Add(new StyleBundle("~/Content/Bootstrap").IncludeDirectory("~/Content/Bootstrap/", "*.png"));
            bundles.Add(new StyleBundle("~/bundles/BootstrapCss").IncludeDirectory("~/Content/Bootstrap/", "*.css"));
            
            // Kendo's base styles come before the Bootstrap theme and the quabeLor overrides so
            // later rules win.
            bundles.Add(new StyleBundle("~/bundles/css")
                .Include("~/Content/kendo/kendo.common.min.css")
                .Include("~/Content/kendo/kendo.bootstrap.min.css")
                .Include("~/Content/bootstrap/bootstrap.min.css")
                .Include("~/Content/font-awesome/font-awesome.min.css")
                .Include("~/Content/kendo/kendo.common-bootstrap.min.css")
                .Include("~/Content/quabelor.kendo.bootstrap.css")
                .Include("~/Content/jquery-ui.min.css")
                .Include("~/Content/vegas.min.css"));

            // Site.less goes through the Less bundle type, so it is compiled to CSS rather than
            // served as written.
            bundles.Add(new LessBundle("~/bundles/less").Include("~/Content/Site.less"));
            
            // Both branches register the same path with NEWStyle.less second; only the first file
            // differs, PortalConfig.less when IsValnotra is false and BusinessConfig.less when it
            // is true, so views reference one path either way.
            if(!SIGE.Business.Data.DOLicenca.IsValnotra()) { 
            bundles.Add(new LessBundle("~/bundles/newLess").Include("~/Content/PortalConfig.less",
                                                                "~/Content/NEWStyle.less"
                ));
            }
            else if (SIGE.Business.Data.DOLicenca.IsValnotra())
            {
                bundles.Add(new LessBundle("~/bundles/newLess").Include("~/Content/BusinessConfig.less",
                                                                "~/Content/NEWStyle.less"
                ));
            }

            // Takes every .js file directly in Scripts/Widgets, so scripts added to that folder
            // join the bundle with no code change.
            bundles.Add(new ScriptBundle("~/bundles/widgets").IncludeDirectory("~/Scripts/Widgets/", "*.js"));

            bundles.Add(new StyleBundle("~/bundles/calendarCSS").Include("~/Content/bootstrap-calendar/calendar.css"));


            // Underscore is listed first, followed by the pt-PT language file, the calendar script
            // and jstz.
            bundles.Add(new ScriptBundle("~/bundles/calendarJS").Include(
                     "~/Scripts/bootstrap-calendar/underscore-min.js").Include(
                     "~/Scripts/bootstrap-calendar/language/pt-PT.js").Include(
                     "~/Scripts/bootstrap-calendar/calendar.js").Include(
                     "~/Scripts/bootstrap-calendar/jstz.min.js"));
            
            // Clearing drops the collection's default ignore patterns, so only the three below
            // apply: .intellisense.js and -vsdoc.js files are always skipped, .debug.js files only
            // while optimization is enabled.
            bundles.IgnoreList.Clear();
            bundles.IgnoreList.Ignore("*.intellisense.js");
            bundles.IgnoreList.Ignore("*-vsdoc.js");
            bundles.IgnoreList.Ignore("*.debug.js", OptimizationMode.WhenEnabled);

            // Version du framework ?v=
            bundles.ToList().ForEach(b => b.Transforms.Add(new VersionTransform(Assembly.GetExecutingAssembly().GetName().Version.ToString())));
        }
    }
}
