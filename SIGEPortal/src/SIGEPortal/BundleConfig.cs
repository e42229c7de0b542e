/*
 * Registers the portal's script and style bundles on an ASP.NET BundleCollection, each under a
 * virtual path that views render by name. Common file lists are built once as local string arrays
 * and then appended to several bundles, so each application bundle (porteiro, refeitorio, POS,
 * quiosque, gestor, logviewer) is a mix of these shared lists plus its own files and folders.
 * Scripts go through ScriptBundle, styles through StyleBundle or LessBundle, and the sources of
 * the quiosque and POS styles depend on a licence check. Once every bundle is added, the ignore
 * list is rebuilt and each registered bundle gets a VersionTransform carrying the executing
 * assembly's version.
 */
using SIGE.Business.Data;
using QuabeLor.Pages.MVC;
using System.Reflection;
using System.Web.Optimization;
using System.Linq;
using System;

namespace SIGEPortal
{
    /// <summary>
    /// Has only static members and keeps no state of its own; all state goes into the
    /// BundleCollection passed to RegisterBundles. The version transform is attached at the very
    /// end of RegisterBundles to the bundles present at that moment, so a bundle added to the
    /// collection after that call would be served without it.
    /// </summary>
    public class BundleConfig
    {
        public static void AddVersion()
        {
        }

        /// <summary>
        /// Registers every script and style bundle under its virtual path. The order of Include
        /// calls within a bundle is the order the files are concatenated, so a library must come
        /// before the scripts that use it. For example, jQuery comes before quabelor.jquery.js, and
        /// kendo.web comes before kendo.aspnetmvc. Path strings are matched exactly by views that
        /// render them, so renaming a path means updating every view that references it.
        /// </summary>
        public static void RegisterBundles(BundleCollection bundles)
        {
            /* Bundles de quabelor.base.js às cultures do Kendo */
            var languageBundlePT = new string[]
            {
                "~/Scripts/localization/messages_pt.js",
                "~/Scripts/localization/methods_pt.js",
                "~/Scripts/cultures/kendo.culture.pt-PT.min.js",
                "~/Scripts/cultures/kendo.widgets.pt-PT.js",
                "~/Scripts/kendo/messages/kendo.messages.pt-PT.min.js"
            };

            // The pt-PT language bundle puts the portal's own localization messages and methods
            // first, then the Kendo culture, widget and message files for the same culture. Each
            // language bundle stands alone for one culture, and its path ends in that culture's
            // name.
            bundles.Add(new ScriptBundle("~/bundles/language-pt-PT").Include(languageBundlePT));

            // pt-BR has its own messages file and Brazilian Kendo files, but it reuses
            // methods_pt.js from the pt-PT list. An edit to methods_pt.js therefore changes both
            // Portuguese bundles at once.
            var languageBundlePtBR = new string[]
            {
                "~/Scripts/localization/messages_pt-BR.js",
                "~/Scripts/localization/methods_pt.js",
                "~/Scripts/cultures/kendo.culture.pt-BR.min.js",
                "~/Scripts/cultures/kendo.widgets.pt-BR.js",
                "~/Scripts/kendo/messages/kendo.messages.pt-BR.min.js"
            };

            // Registered as language-pt-BR. The array is used only here, so it shares no list
            // object with the pt-PT bundle, only the methods file named in both.
            bundles.Add(new ScriptBundle("~/bundles/language-pt-BR").Include(languageBundlePtBR));


            // The en-US bundle has no localization messages or methods file, unlike the pt and es
            // bundles, so it carries only the Kendo culture and message files.
            var languageBundleEN = new string[]
            {
                "~/Scripts/cultures/kendo.culture.en-US.min.js",
                "~/Scripts/cultures/kendo.widgets.en-US.js",
                "~/Scripts/kendo/messages/kendo.messages.en-US.min.js"
            };

            // Registered as language-en-US, carrying the three Kendo files in the same culture,
            // widgets, messages order as the other language bundles.
            bundles.Add(new ScriptBundle("~/bundles/language-en-US").Include(languageBundleEN));

            // The Spanish list has messages_es.js but no methods file, whereas both Portuguese
            // lists include methods_pt.js. So es-ES pages get Spanish messages with no localized
            // methods script from this bundle.
            var languageBundleES = new string[]
            {
                "~/Scripts/localization/messages_es.js",
                "~/Scripts/cultures/kendo.culture.es-ES.min.js",
                "~/Scripts/cultures/kendo.widgets.es-ES.js",
                "~/Scripts/kendo/messages/kendo.messages.es-ES.min.js"
            };

            // Registered as language-es-ES; the four files are concatenated in the order of the
            // array above.
            bundles.Add(new ScriptBundle("~/bundles/language-es-ES").Include(languageBundleES));


            // A StyleBundle, so the calendar stylesheet gets the framework's CSS minifying
            // transform. The quiosque LESS bundles include the same calendar.css directly, not
            // through this path.
            bundles.Add(new StyleBundle("~/bundles/calendarCSS").Include("~/Content/bootstrap-calendar/calendar.css"));

            // Underscore, the calendar's pt-PT language file and calendar.js, in that order. The
            // quiosque script bundle lists these three files again by path in the same order, so
            // changing this bundle leaves the quiosque copy as it is.
            bundles.Add(new ScriptBundle("~/bundles/calendarJS").Include("~/Scripts/bootstrap-calendar/underscore-min.js")
                                                                .Include("~/Scripts/bootstrap-calendar/language/pt-PT.js")
                                                                .Include("~/Scripts/bootstrap-calendar/calendar.js"));
            /* Justgage */

            bundles.Add(new ScriptBundle("~/bundles/justGage").Include(
                "~/Scripts/justgage/justgage.js").Include("~/Scripts/justgage/raphael-2.1.4.min.js"));


            /* PDFJS */
            bundles.Add(new ScriptBundle("~/bundles/pdf").Include(
                   "~/Scripts/pdfjs/viewer.js"));



            /* Bundles móduilos do wizzard/timeline */

            var bundleQuabeLorWizardJS = new string[]
            {
            "~/Scripts/quabelor.wizard.plugin.js",
                "~/Scripts/SimpleWizardForm.js"
            };

            // The wizard list is also appended to the porteiro and refeitorio bundles, so adding a
            // file to the array changes those two bundles as well as this one.
            bundles.Add(new ScriptBundle("~/bundles/quabelor-wizard").Include(bundleQuabeLorWizardJS));

            // The timeline plugin comes before its scripts file. Like the wizard list, this array
            // is reused in the porteiro and refeitorio bundles.
            var bundleQuabeLorTimelineJS = new string[]
            {
                "~/Scripts/quabelor.timeline.plugin.js",
                "~/Scripts/quabelor.timeline.scripts.js"
            };

            // Registered under quabelor-timeline; pages that render the porteiro or refeitorio
            // bundle already get these two files inside them.
            bundles.Add(new ScriptBundle("~/bundles/quabelor-timeline").Include(bundleQuabeLorTimelineJS));

            /* Bundles de Scripts */
            var bundleQuabeLorScripts = new string[]
            {
                "~/Scripts/jquery/jquery-1.10.2.js",
                "~/Scripts/quabelor.jquery.js"
            };

            // This array holds only jquery.cookie.js. The quabelor-base list names
            // jquery.cookie.js directly rather than through this array, so the two stay
            // independent.
            var bundleQuabeLorCookie = new string[]
            {
                "~/Scripts/jquery.cookie.js"
            };

            // jQuery first, then quabelor.jquery.js. The quabelor-base list also contains both
            // files, in the same relative order, as separate entries.
            bundles.Add(new ScriptBundle("~/bundles/jquery").Include(bundleQuabeLorScripts));
            // The cookie plugin bundle has no jQuery of its own; it relies on a page having
            // rendered a bundle with jQuery earlier.
            bundles.Add(new ScriptBundle("~/bundles/jquery-cookie").Include(bundleQuabeLorCookie));

            /* Bundles de Scripts */
            var bundleQuabeLorScriptsJQueryUI = new string[]
            {
                "~/Scripts/jquery-ui-1.12.1.js"
            };

            // The jQuery UI array is appended to all six application bundles (porteiro,
            // refeitorio, POS, quiosque, gestor, logviewer), in each case after that application's
            // own script folder.
            bundles.Add(new ScriptBundle("~/bundles/jqueryui").Include(bundleQuabeLorScriptsJQueryUI));

            // The trailing wildcards match every file sharing each prefix. jquery.validate* also
            // matches jquery.validate.unobtrusive files, so the third pattern overlaps the second.
            // The custom quabelor.validation rules are listed after the jQuery validation scripts
            // because they register their rules with those libraries.
            var bundleJQueryValidationScripts = new string[]
            {
                "~/Scripts/jquery.unobtrusive*",
                "~/Scripts/jquery.validate*",
                "~/Scripts/jquery.validate.unobtrusive*",
                "~/Scripts/quabelor.validation.mandatory.js",
                "~/Scripts/quabelor.validation.requirediftrue.js",
                "~/Scripts/quabelor.validation.requiredifequal.js",
                "~/Scripts/quabelor.validation.isnumeric.js",
                "~/Scripts/quabelor.validation.stringminlength.js",
                "~/Scripts/quabelor.validation.dategreaterthan.js",
                "~/Scripts/quabelor.validation.atleastonecheckboxselected.js",
                "~/Scripts/quabelor.validation.onecheckboxselected.js",
                "~/Scripts/quabelor.validation.positivenumber.js"
            };

            // The validation list is appended to the same six application bundles, each time right
            // after the jQuery UI list, so its order within those bundles follows this array.
            bundles.Add(new ScriptBundle("~/bundles/jqueryval").Include(bundleJQueryValidationScripts));

            // kendo.web, then the ASP.NET MVC helpers, then the time zones. Porteiro and
            // refeitorio include this array right after the quabelor-base list; POS, quiosque,
            // gestor and logviewer do not include it.
            var bundleKendoWebScripts = new string[]
            {
                "~/Scripts/kendo/kendo.web.min.js",
                "~/Scripts/kendo/kendo.aspnetmvc.min.js",
                "~/Scripts/kendo/kendo.timezones.min.js"
            };
            // A ScriptBundle, so, unlike kendo-all below, these files get the framework's script
            // minifying transform.
            bundles.Add(new ScriptBundle("~/bundles/kendo-base").Include(bundleKendoWebScripts));

            // The carousel script only; its stylesheets are in a separate style array registered
            // under ~/Content/owl-base.
            var vendorjsOwl = new string[]
            {
                "~/Scripts/Widgets/owl.carousel.min.js",
            };

            // Registered as owl-base under ~/bundles, while the matching CSS path is
            // ~/Content/owl-base; the two prefixes keep them apart.
            bundles.Add(new ScriptBundle("~/bundles/owl-base").Include(vendorjsOwl));


            /* Bundles de Scripts */
            var bundleKendoWebBaseScripts = new string[]
            {
                "~/Scripts/kendo/kendo.all.min.js",
                "~/Scripts/kendo/kendo.aspnetmvc.min.js",
                "~/Scripts/kendo/kendo.timezones.min.js"
            };
            // This uses the plain Bundle type rather than ScriptBundle, so these files are
            // concatenated with no minifying transform. Only the version transform added at the
            // end of this method applies to them.
            bundles.Add(new Bundle("~/bundles/kendo-all").Include(bundleKendoWebBaseScripts));


            /* Scripts do DataViz Kendo */
            var bundleKendoDatavizScripts = new string[]
            {
                "~/Scripts/kendo/kendo.dataviz.min.js"
            };

            // The dataviz script sits in its own bundle, apart from kendo-base and kendo-all; its
            // stylesheet is registered separately under ~/Content/kendo-data-viz.
            bundles.Add(new ScriptBundle("~/bundles/kendo-data-viz").Include(bundleKendoDatavizScripts));

            /* Bundle imgAreaSelect */
            var bundleQuabeLorImgAreaScripts = new string[]
            {
                "~/Scripts/jquery.imgAreaSelect.js"
            };

            // This array is reused by the gestor and logviewer bundles. The plugin's CSS is
            // registered separately under ~/Content/img-area-select.
            bundles.Add(new ScriptBundle("~/bundles/img-area-select").Include(bundleQuabeLorImgAreaScripts));

            /* Bundles IWC SignalR */
            var bundleQuabeLorIwcSignalRScripts = new string[]
            {
                "~/Scripts/IWC/iwc-all.js",
                "~/Scripts/IWC/signalr-patch.js",
                "~/Scripts/IWC/iwc-signalr.js",
                "~/Scripts/quabelor.iwc.js"
            };

            // Four files in a fixed order, the patch sitting between iwc-all.js and
            // iwc-signalr.js. The SignalR jQuery client itself is not part of this bundle; it
            // lives in ~/bundles/signalr and quabelor-base.
            bundles.Add(new ScriptBundle("~/bundles/iwc-signalr").Include(bundleQuabeLorIwcSignalRScripts));

            /* Bundles SignalR */
            var bundleQuabeLorSignalRScripts = new string[]
            {
                "~/Scripts/jquery.signalR-2.0.3.js",
                "~/Scripts/quabelor.helpers.js",
                "~/Scripts/quabelor.signalr.js",
                "~/Scripts/Widgets/quabelor.widget.windows.js",
            };

            // jquery.signalR is a jQuery plugin, and this bundle carries no jQuery, so a page has
            // to render a bundle with jQuery before this one. The helpers file comes before
            // quabelor.signalr.js, the same relative order as in quabelor-base.
            bundles.Add(new ScriptBundle("~/bundles/signalr").Include(bundleQuabeLorSignalRScripts));

            // This list is reused as the opening part of the porteiro and refeitorio bundles.
            // Editing it changes those bundles as well as quabelor-base.
            var bundleQuabeLorScriptsPortalSigeBase = new string[]
            {
                "~/Scripts/modernizr-*",
                "~/Scripts/jquery/jquery-1.10.2.js",
                "~/Scripts/jquery.easing.1.3.js",
                "~/Scripts/quabelor.jquery.js",
                "~/Scripts/moment.js",
                "~/Scripts/moment.lang.pt.js",
                "~/Scripts/jquery.signalR-2.0.3.js",
                "~/Scripts/quabelor.sige.portal.base.js",
                "~/Scripts/quabelor.helpers.js",
                "~/Scripts/quabelor.signalr.js",
                "~/Scripts/quabelor/quabelor.ajax.js",
                "~/Scripts/quabelor.templateLoader.js",
                "~/Scripts/quabelor.kendo.helpers.js",
                "~/Scripts/quabelor.kendo.grid.js",
                "~/Scripts/quabelor.kendo.listview.js",
                "~/Scripts/quabelor.kendo.scheduler.js",
                "~/Scripts/jquery.cookie.js",
                "~/Scripts/Widgets/quabelor.widget.window.ajax-form.js",
                "~/Scripts/Widgets/quabelor.widget.windows.js",
                "~/Scripts/download.js",
                "~/Scripts/jszip.min.js",
                "~/Scripts/simple-scrollbar/simple-scrollbar.min.js"
            };

            // The modernizr-* entry matches whichever modernizr file exists in Scripts;
            // ~/bundles/modernizr uses the same pattern, so a page rendering both gets that file
            // twice.
            bundles.Add(new ScriptBundle("~/bundles/quabelor-base").Include(bundleQuabeLorScriptsPortalSigeBase));

            /* Bundle hardware interfaces*/

            var bundleQuabeLorHardwareScriptsPortalSigeBase = new string[]
            {
                "~/Scripts/quabelor.hardware.js"
            };

            // The hardware script list is reused only by the gestor and logviewer bundles, each
            // time as their last-but-one or last entry.
            bundles.Add(new ScriptBundle("~/bundles/quabelor-hardware").Include(bundleQuabeLorHardwareScriptsPortalSigeBase));


            /* Bundle Common Scripts */
            bundles.Add(new ScriptBundle("~/bundles/quabelor-logica").Include("~/Scripts/Logica/quabelor.logica.aplicacoes.js"));

            /* Bundle block-ui */
            var bundleBlockUI = new string[]
            {
                "~/Scripts/jquery.blockUI.js"
            };

            // blockUI is appended to all six application bundles. In gestor and logviewer it comes
            // before their Gestor folder, while in porteiro, refeitorio, POS and quiosque it comes
            // after the application's own scripts.
            bundles.Add(new ScriptBundle("~/bundles/block-ui").Include(bundleBlockUI));

            /* Bundle log4javascript */
            var bundleLog4j = new string[]
            {
                "~/Scripts/log4javascript/log4javascript.js"
            };

            // log4javascript is reused only by the gestor and logviewer bundles, after their
            // validation and image-area-select lists.
            bundles.Add(new ScriptBundle("~/bundles/log4javascript").Include(bundleLog4j));

            /* Bundle enquire */
            var bundleEnquire = new string[]
            {
                "~/Scripts/enquire/enquire.js"
            };

            // enquire is appended to porteiro, refeitorio and gestor only; POS, quiosque and
            // logviewer do not get it from this array.
            bundles.Add(new ScriptBundle("~/bundles/enquire").Include(bundleEnquire));

            /* Bundle Porteiro Scripts */
            bundles.Add(new ScriptBundle("~/bundles/quabelor-porteiro")
               .Include(bundleQuabeLorScriptsPortalSigeBase)
               .Include(bundleKendoWebScripts)
               .Include("~/Scripts/Widgets/quabelor.widget.inbox-message-touch.js")
               .Include("~/Scripts/Widgets/quabelor.widget.overflow-container-touch.js")
               .Include("~/Scripts/Logica/quabelor.logica.utilizador.js")
               .Include("~/Scripts/Logica/quabelor.logica.mensagens.js")
               .Include("~/Scripts/Logica/quabelor.logica.aplicacoes.js")
               .Include("~/Scripts/quabelor.app.ui.left-menu-handler.js")
               .Include("~/Scripts/Widgets/quabelor.widget.multiselect-checkbox.js")
               .Include("~/Scripts/webcam/webcam.js")
               .Include("~/Scripts/cctvExactVison.js")
               .Include("~/Scripts/api-v2.js")
               .IncludeDirectory("~/Scripts/Porteiro", "*.js")
               .Include(bundleQuabeLorScriptsJQueryUI)
               .Include(bundleJQueryValidationScripts)
               .Include(bundleQuabeLorWizardJS)
               .Include(bundleQuabeLorTimelineJS)
               .Include(bundleBlockUI)
               .Include(bundleEnquire)
               );

            /* Bundle Refeitorio Scripts */
            bundles.Add(new ScriptBundle("~/bundles/quabelor-refeitorio")
              .Include(bundleQuabeLorScriptsPortalSigeBase)
              .Include(bundleKendoWebScripts)
              .Include("~/Scripts/Widgets/quabelor.widget.inbox-message-touch.js")
              .Include("~/Scripts/Widgets/quabelor.widget.overflow-container-touch.js")
              .Include("~/Scripts/Logica/quabelor.logica.utilizador.js")
              .Include("~/Scripts/Logica/quabelor.logica.mensagens.js")
              .Include("~/Scripts/Logica/quabelor.logica.aplicacoes.js")
              .Include("~/Scripts/quabelor.app.ui.left-menu-handler.js")
              .IncludeDirectory("~/Scripts/Refeitorio", "*.js")
              .Include(bundleQuabeLorScriptsJQueryUI)
              .Include(bundleJQueryValidationScripts)
              .Include(bundleQuabeLorWizardJS)
              .Include(bundleQuabeLorTimelineJS)
              .Include(bundleBlockUI)
              .Include(bundleEnquire)
              );

            /* Bundle POS Scripts */
            bundles.Add(new ScriptBundle("~/bundles/quabelor-pos")
                .Include("~/Scripts/Widgets/quabelor.widget.keyboard.js")
                .Include("~/Scripts/Widgets/quabelor.widget.shopping-basket.js")
                .Include("~/Scripts/Widgets/quabelor.widget.inbox-message-touch.js")
                .Include("~/Scripts/Widgets/quabelor.widget.overflow-container-touch.js")
                .Include("~/Scripts/Widgets/quabelor.widget.numeric-keypad-touch.js")
                .Include("~/Scripts/Widgets/quabelor.widget.spa-ajax-form-wrapper.js")
                .Include("~/Scripts/Logica/quabelor.logica.documentos.js")
                .Include("~/Scripts/Logica/quabelor.logica.stocks.js")
                .Include("~/Scripts/Logica/quabelor.logica.assiduidade.js")
                .Include("~/Scripts/Logica/quabelor.logica.caixa.js")
                .Include("~/Scripts/Logica/quabelor.logica.mensagens.js")
                .Include("~/Scripts/Logica/quabelor.logica.refeicoes.js")
                .Include("~/Scripts/Logica/quabelor.logica.aplicacoes.js")
                .Include("~/Scripts/Logica/quabelor.logica.utilizador.js")
                .Include("~/Scripts/Logica/quabelor.logica.entrega-incremental.js")
                .Include("~/Scripts/Logica/quabelor.logica.aluguer-espacos.js")
                .Include("~/Scripts/Logica/quabelor.logica.utilizador-notificacao.js")
                .Include("~/Scripts/quabelor.produtos-model.js")
                .Include("~/Scripts/quabelor.restaurante-model.js")
                .Include("~/Scripts/quabelor.refeicoes-model.js")
                .Include("~/Scripts/quabelor.produtos-aluguer-espacos-model.js")
                .IncludeDirectory("~/Scripts/POS", "*.js")
                .Include(bundleQuabeLorScriptsJQueryUI)
                .Include(bundleJQueryValidationScripts)
                .Include(bundleBlockUI)
                );

            /* Bundle QUIOSQUE Scripts */


            bundles.Add(new ScriptBundle("~/bundles/quabelor-quiosque")
                .Include("~/Scripts/Widgets/quabelor.widget.keyboard.js")
                .Include("~/Scripts/Widgets/quabelor.widget.shopping-basket.js")
                .Include("~/Scripts/Widgets/quabelor.widget.scheduler-touch.js")
                .Include("~/Scripts/Widgets/quabelor.widget.inbox-message-touch.js")
                .Include("~/Scripts/Widgets/quabelor.widget.overflow-container-touch.js")
                .Include("~/Scripts/Widgets/quabelor.widget.numeric-keypad-touch.js")
                .Include("~/Scripts/Widgets/quabelor.widget.windows.js")
                .Include("~/Scripts/Logica/quabelor.logica.documentos.js")
                .Include("~/Scripts/Logica/quabelor.logica.stocks.js")
                .Include("~/Scripts/Logica/quabelor.logica.assiduidade.js")
                .Include("~/Scripts/Logica/quabelor.logica.caixa.js")
                .Include("~/Scripts/Logica/quabelor.logica.utilizador.js")
                .Include("~/Scripts/Logica/quabelor.logica.mensagens.js")
                .Include("~/Scripts/Logica/quabelor.logica.aplicacoes.js")
                .Include("~/Scripts/Logica/quabelor.logica.refeicoes.js")
                .Include("~/Scripts/quabelor.produtos-model.js")
                .Include("~/Scripts/quabelor.refeicoes-model.js")
                .Include("~/Scripts/responsiveslides.js")
                .Include("~/Scripts/bootstrap-calendar/underscore-min.js")
                .Include("~/Scripts/bootstrap-calendar/language/pt-PT.js")
                .Include("~/Scripts/bootstrap-calendar/calendar.js")
                .Include("~/Scripts/Business/quabelor.business.basket.js")
                .Include("~/Scripts/Business/quabelor.business.weekNavigation.js")
                .Include("~/Scripts/Business/quabelor.business.menu-meals.js")
                .Include("~/Scripts/quabelor.ajax.js")
                .Include("~/Scripts/sg.helpers.js")
                .Include("~/Scripts/ap-scroll-top.min.js")
                .IncludeDirectory("~/Scripts/Quiosque", "*.js")
                .Include(bundleQuabeLorScriptsJQueryUI)
                .Include(bundleJQueryValidationScripts)
                .Include(bundleBlockUI)
                );

            /* Bundle Gestor Scripts */


            bundles.Add(new ScriptBundle("~/bundles/quabelor-gestor")
                .Include("~/Scripts/moment-with-locales-2.20.1.js")
                .Include("~/Scripts/Widgets/quabelor.widget.inbox-message-touch.js")
                .Include("~/Scripts/Widgets/quabelor.widget.overflow-container-touch.js")
                .Include("~/Scripts/Widgets/quabelor.widget.block-container.js")
                .Include("~/Scripts/Widgets/quabelor.widget.grid-ajax.js")
                .Include("~/Scripts/Widgets/quabelor.widget.grid-viewer.js")
                .Include("~/Scripts/Widgets/quabelor.widget.item-viewer.js")
                .Include("~/Scripts/Widgets/quabelor.widget.find-in-form.js")
                .Include("~/Scripts/Widgets/quabelor.widget.group-editor.js")
                .Include("~/Scripts/Widgets/quabelor.widget.dashboard.js")
                .Include("~/Scripts/Widgets/quabelor.widget.select-receiver.js")
                .Include("~/Scripts/Widgets/quabelor.widget.window.ajax-form.js")
                .Include("~/Scripts/Widgets/quabelor.widget.multiselect-checkbox.js")
                .Include("~/Scripts/Widgets/quabelor.widget.date-filter.js")
                .Include("~/Scripts/Widgets/quabelor.widget.document-items-grid-editor.js")
                .Include("~/Scripts/Logica/quabelor.logica.utilizador.js")
                .Include("~/Scripts/Logica/quabelor.logica.mensagens.js")
                .Include("~/Scripts/Logica/quabelor.logica.aplicacoes.js")
                .Include("~/Scripts/Logica/quabelor.logica.caixa.js")
                .Include("~/Scripts/Logica/quabelor.logica.documentos.js")
                .Include("~/Scripts/Logica/quabelor.logica.refeicoes.js")
                .Include("~/Scripts/Logica/quabelor.logica.cartao.js")
                .Include("~/Scripts/Logica/quabelor.logica.sms.js")
                .Include("~/Scripts/Logica/quabelor.logica.stocks.js")
                .Include("~/Scripts/quabelor.app.ui.left-menu-handler.js")
                .Include("~/Scripts/jquery.history.js")
                .Include("~/Scripts/Widgets/jquery.jBreadCrumb.1.1.js")
                .Include("~/Scripts/Widgets/quabelor.widget.breadCrumb.js")
                .Include("~/Scripts/Widgets/gmap.js")
                .Include("~/Scripts/Widgets/quabelor.widget.map.js")
                .Include("~/Scripts/gridster/jquery.gridster.js")
                .Include("~/Scripts/cctvExactVison.js")
                .Include("~/Scripts/api-v2.js")
                .Include("~/Scripts/FullCalendar/fullcalendar.js")
                .Include("~/Scripts/FullCalendar/locale-all.js")
                .Include("~/Scripts/webcam/webcam.js")
                .Include(bundleBlockUI)
                .IncludeDirectory("~/Scripts/Gestor", "*.js")
                .Include(bundleQuabeLorScriptsJQueryUI)
                .Include(bundleJQueryValidationScripts)
                .Include(bundleQuabeLorImgAreaScripts)
                .Include(bundleLog4j)
                .Include(bundleQuabeLorHardwareScriptsPortalSigeBase)
                .Include(bundleEnquire)
                );

            // The sign-in page bundle carries only quabelor.logica.aplicacoes.js, the same single
            // file as ~/bundles/quabelor-logica, under a second path.
            bundles.Add(new ScriptBundle("~/bundles/login-page")
               .Include("~/Scripts/Logica/quabelor.logica.aplicacoes.js")
               );


            /* Bundle LogViewer Scripts */
            bundles.Add(new ScriptBundle("~/bundles/quabelor-logviewer")
                .Include("~/Scripts/Widgets/quabelor.widget.inbox-message-touch.js")
                .Include("~/Scripts/Widgets/quabelor.widget.overflow-container-touch.js")
                .Include("~/Scripts/Widgets/quabelor.widget.block-container.js")
                .Include("~/Scripts/Widgets/quabelor.widget.grid-ajax.js")
                .Include("~/Scripts/Widgets/quabelor.widget.grid-viewer.js")
                .Include("~/Scripts/Widgets/quabelor.widget.item-viewer.js")
                .Include("~/Scripts/Widgets/quabelor.widget.group-editor.js")
                .Include("~/Scripts/Widgets/quabelor.widget.dashboard.js")
                .Include("~/Scripts/Logica/quabelor.logica.utilizador.js")
                .Include("~/Scripts/Logica/quabelor.logica.mensagens.js")
                .Include("~/Scripts/Logica/quabelor.logica.aplicacoes.js")
                .Include("~/Scripts/Logica/quabelor.logica.caixa.js")
                .Include("~/Scripts/Logica/quabelor.logica.documentos.js")
                .Include("~/Scripts/Logica/quabelor.logica.refeicoes.js")
                .Include("~/Scripts/Logica/quabelor.logica.cartao.js")
                .Include("~/Scripts/quabelor.app.ui.left-menu-handler.js")
                .Include("~/Scripts/jquery.history.js")
                .Include("~/Scripts/Widgets/jquery.jBreadCrumb.1.1.js")
                .Include("~/Scripts/Widgets/quabelor.widget.breadCrumb.js")
                .Include("~/Scripts/gridster/jquery.gridster.js")
                .Include(bundleBlockUI)
                .IncludeDirectory("~/Scripts/Gestor", "*.js")
                .Include(bundleQuabeLorScriptsJQueryUI)
                .Include(bundleJQueryValidationScripts)
                .Include(bundleQuabeLorImgAreaScripts)
                .Include(bundleLog4j)
                .Include(bundleQuabeLorHardwareScriptsPortalSigeBase)
                );

            /* Bundles de CSS */

            bundles.Add(new LessBundle("~/Content/windows").Include("~/Content/quabelor.windows.less"));
            // The two Kendo stylesheets come common first, default second. Every application LESS
            // bundle (quiosque, POS, porteiro, refeitorio, gestor, logviewer) includes this array
            // right after QuabeLorBase.less, while the portal menu bundle lists the two files by
            // path instead.
            var bundleKendoCSS = new string[]
            {
                "~/Content/kendo/kendo.common.min.css",
                "~/Content/kendo/kendo.default.min.css"
            };

            // As a StyleBundle this path gets plain CSS minifying, not the LessBundle handling
            // used by the application style bundles.
            bundles.Add(new StyleBundle("~/Content/kendo-base").Include(bundleKendoCSS));

            // The owl carousel styles, core before theme. Besides owl-base, this array is included
            // only in the POS LESS bundle, in both licence branches.
            var bundleVendorDependencies = new string[]
            {
                "~/Content/owl/owl.carousel.min.css",
                "~/Content/owl/owl.theme.default.min.css"
            };

            // Registered under ~/Content/owl-base, the style side of the carousel whose script is
            // at ~/bundles/owl-base.
            bundles.Add(new StyleBundle("~/Content/owl-base").Include(bundleVendorDependencies));

            // The dataviz stylesheet alone; none of the application LESS bundles include it.
            var bundleKendoDataVizCSS = new string[]
            {
                "~/Content/kendo/kendo.dataviz.min.css"
            };

            // Registered under ~/Content/kendo-data-viz, mirroring the dataviz script path under
            // ~/bundles.
            bundles.Add(new StyleBundle("~/Content/kendo-data-viz").Include(bundleKendoDataVizCSS));

            /* Bundles de quabelor.base.less
             * Múltiplos Bundles devido ao processamento dos ficheiros LESS (conflitos de ficheiros) */
            var bundleQuabeLorMaxImageCSS = new string[]
            {
                "~/Content/jquery.maximage.min.css"
            };

            // A single stylesheet in its own StyleBundle; nothing else in this method includes
            // this array.
            bundles.Add(new StyleBundle("~/Content/maximage").Include(bundleQuabeLorMaxImageCSS));

            // QuabeLorBase.less on its own. The same file opens every application LESS bundle and
            // the portal menu bundle, so it is always the first source in those.
            var bundleQuabeLorCSS = new string[]
            {
                "~/Content/QuabeLorBase.less"
            };

            // Registered through LessBundle, unlike the plain StyleBundle paths above, since its
            // only source is a .less file.
            bundles.Add(new LessBundle("~/Content/quabelor-base-less").Include(bundleQuabeLorCSS));

            /* Bundle Jquery UI */
            var bundleJqueryUI = new string[]
            {
                "~/Content/themes/base/jquery-ui.css"
            };
            // The jQuery UI theme array is appended to all six application LESS bundles; in all of
            // them but gestor it is the last entry, and in gestor further styles follow and can
            // override it.
            bundles.Add(new StyleBundle("~/Content/jqueryui").Include(bundleJqueryUI));

            /* Bundle Error Page */
            var bundleErrorPage = new string[]
            {
                "~/Content/quabelor.error-page.css"
            };

            // The single source is a .css file, yet it goes through LessBundle and a path ending
            // in -less.
            bundles.Add(new LessBundle("~/Content/quabelor-error-page-less").Include(bundleErrorPage));


            // Use a versão em desenvolvimento do Modernizr para desenvolver e aprender. Depois, quando estiver
            // pronto para a produção, utilize a ferramenta de criação em http://modernizr.com para escolher somente os testes que precisa.
            bundles.Add(new ScriptBundle("~/bundles/modernizr").Include("~/Scripts/modernizr-*"));

            /* Bundle img-area-select CSS */
            var bundleIMGAreaSelectInner = new string[]
            {
                "~/Content/imgareaselect/imgareaselect-animated.css"
            };

            // The animated image-area-select stylesheet through LessBundle. The gestor LESS bundle
            // includes the same file directly by path rather than through this array.
            bundles.Add(new LessBundle("~/Content/img-area-select").Include(bundleIMGAreaSelectInner));

            /* Bundle Site CSS */
            bundles.Add(new StyleBundle("~/Content/css").Include(
                "~/Content/site.css",
                "~/Content/bootstrap.css",
                "~/Content/ca.style.css"));

            /* Bundle Bootstrap CSS */
            bundles.Add(new StyleBundle("~/Content/boot").Include(
                "~/Content/bootstrap.css"));

            /* Bundles de Scripts */
            var bundleBootstrapScripts = new string[]
            {
                "~/Scripts/bootstrap.min.js",
                "~/Scripts/respond.min.js"
            };

            // bootstrap.min.js before respond.min.js; this bundle carries no jQuery, so a page
            // needs a bundle with jQuery rendered first for Bootstrap's scripts.
            bundles.Add(new ScriptBundle("~/bundles/bootstrap").Include(bundleBootstrapScripts));


            /* Bundles de Scripts */
            var bundlePluginsScripts = new string[]
            {
                "~/Scripts/MixItUp/jquery.mixitup.min.js",
                "~/Scripts/MixItUp/jquery.mixitup.pagination.min.js",
            };

            // The MixItUp core comes before its pagination extension, which is concatenated after
            // it in this order.
            bundles.Add(new ScriptBundle("~/bundles/plugins-js").Include(bundlePluginsScripts));

            /* Bundles de Scripts */
            var bundleScripts = new string[]
            {
                "~/Scripts/ca.script.js",
                "~/Scripts/moment.js",
                "~/Scripts/moment.lang.pt.js"
            };

            // ca.script.js, then moment.js, then its Portuguese language file, which comes after
            // moment.js as it does in the quabelor-base list.
            bundles.Add(new ScriptBundle("~/bundles/cascripts").Include(bundleScripts));

            /* Bundle Portal Sige Menu Less */
            var bundleQuabeLorPortalSigeMenuLess = new string[]
            {
                "~/Content/QuabeLorBase.less",
                "~/Content/kendo/kendo.common.min.css",
                "~/Content/kendo/kendo.default.min.css",
                "~/Content/bootstrap.min.css",
                "~/Content/kendo/kendo.common-bootstrap.min.css",
                "~/Content/quabelor.kendo.bootstrap.css",
                "~/Content/quabelor.kendo.portal-sige.menu.css",
                "~/Content/quabelor.portal-sige.menu.less",
                "~/Content/themes/base/jquery-ui.css"
            };

            // This bundle, like the other LessBundle instances, mixes plain .css files into LESS
            // processing. Each file is listed in cascade order, so later files override earlier
            // rules of equal specificity.
            bundles.Add(new LessBundle("~/Content/quabelor-portal-sige-menu-less").Include(bundleQuabeLorPortalSigeMenuLess));

            // Both branches register the same two virtual paths, quabelor-quiosque-less and
            // quabelor-pos-less, so views never need to know the licence type. Only the source
            // files differ, and the choice is fixed once, when bundles are registered at startup;
            // a licence change takes effect only after the application restarts.
            if (!DOLicenca.IsValnotra())
            {
                /* Bundle Quiosque Less */
                bundles.Add(new LessBundle("~/Content/quabelor-quiosque-less")
                    .Include("~/Content/QuabeLorBase.less")
                    .Include(bundleKendoCSS)
                    .Include("~/Content/quabelor.kendo.quiosque.css")
                    .Include("~/Content/responsiveslides.css")
                    .Include("~/Content/quabelor.quiosque.less")
                    .Include("~/Content/bootstrap-calendar/calendar.css")
                    .Include("~/Content/BootPrefix.less")
                    .Include("~/Content/ap-scroll-top.min.css")
                    .Include(bundleJqueryUI)
                    );

                /* Bundle POS Less */
                bundles.Add(new LessBundle("~/Content/quabelor-pos-less")
                       .Include("~/Content/QuabeLorBase.less")
                       .Include(bundleKendoCSS)
                       .Include(bundleVendorDependencies)
                       .Include("~/Content/quabelor.kendo.pos.css")
                       .Include("~/Content/quabelor.pos.less")
                       .Include(bundleJqueryUI)
                       );
            }
            else if (DOLicenca.IsValnotra())
            {
                /* Bundle Quiosque Less */
                bundles.Add(new LessBundle("~/Content/quabelor-quiosque-less")
                    .Include("~/Content/QuabeLorBase.less")
                    .Include(bundleKendoCSS)
                    .Include("~/Content/Business/Quiosque/quabelor.kendo.business.quiosque.css")
                    .Include("~/Content/responsiveslides.css")
                    .Include("~/Content/Business/Quiosque/quabelor.business.quiosque.less")
                    .Include("~/Content/bootstrap-calendar/calendar.css")
                    .Include("~/Content/BootPrefix.less")
                    .Include(bundleJqueryUI)
                    );

                /* Bundle POS Less */
                bundles.Add(new LessBundle("~/Content/quabelor-pos-less")
                       .Include("~/Content/QuabeLorBase.less")
                       .Include(bundleKendoCSS)
                       .Include(bundleVendorDependencies)
                       .Include("~/Content/Business/POS/quabelor.kendo.pos.css")
                       .Include("~/Content/Business/POS/quabelor.pos.less")
                       .Include(bundleJqueryUI)
                       );
            }

            /* Bundle Porteiro Less */
            bundles.Add(new LessBundle("~/Content/quabelor-porteiro-less")
                   .Include("~/Content/QuabeLorBase.less")
                   .Include(bundleKendoCSS)
                   .Include("~/Content/quabelor.kendo.porteiro.css")
                   .Include("~/Content/quabelor.porteiro.less")
                   .Include(bundleJqueryUI)
                   );


            /* Bundle Refeitorio Less */
            bundles.Add(new LessBundle("~/Content/quabelor-refeitorio-less")
                   .Include("~/Content/QuabeLorBase.less")
                   .Include(bundleKendoCSS)
                   .Include("~/Content/quabelor.kendo.refeitorio.css")
                   .Include("~/Content/quabelor.refeitorio.less")
                   .Include(bundleJqueryUI)
                   );

            /* Bundle Gestor Less */
            bundles.Add(new LessBundle("~/Content/quabelor-gestor-less")
                .Include("~/Content/QuabeLorBase.less")
                .Include(bundleKendoCSS)
                .Include("~/Content/font-awesome/css/font-awesome.min.css")
                .Include("~/Content/bootstrap.min.css")
                .Include("~/Content/kendo/kendo.common-bootstrap.min.css")
                .Include("~/Content/quabelor.kendo.bootstrap.css")
                .Include("~/Content/quabelor.kendo.gestor.css")
                .Include("~/Content/quabelor.gestor.less")
                .Include("~/Content/Kids/quabelor.kids.less")
                .Include("~/Content/gridster/jquery.gridster.css")
                .Include("~/ReportViewer/styles/telerikReportViewer-{version}.css")
                .Include(bundleJqueryUI)
                .Include("~/Content/simple-scrollbar.css")
                .Include("~/Content/FullCalendar/fullcalendar.css")
                .Include("~/Content/imgareaselect/imgareaselect-animated.css")
                );

            /* Bundle LogViewer Less */
            bundles.Add(new LessBundle("~/Content/quabelor-logviewer-less")
                .Include("~/Content/QuabeLorBase.less")
                .Include(bundleKendoCSS)
                .Include("~/Content/font-awesome/css/font-awesome.min.css")
                .Include("~/Content/bootstrap.min.css")
                .Include("~/Content/kendo/kendo.common-bootstrap.min.css")
                .Include("~/Content/quabelor.kendo.bootstrap.css")
                .Include("~/Content/quabelor.kendo.logviewer.css")
                .Include("~/Content/quabelor.logviewer.less")
                .Include("~/Content/gridster/jquery.gridster.css")
                .Include(bundleJqueryUI)
                );

            /* Bundles PDFJS */
            bundles.Add(new ScriptBundle("~/bundles/pdf")
                          .Include("~/Scripts/pdfjs/viewer.js"));

            // Clearing first drops the framework's default ignore patterns, so only the three
            // patterns added below are skipped; any default that still matters has to be re-added
            // here explicitly.
            bundles.IgnoreList.Clear();
            // With the defaults cleared, this pattern is re-added in every optimization mode.
            // Ignore rules are checked when a bundle's files are enumerated, so they apply to the
            // wildcard entries registered above, for example a jquery.validate.intellisense.js
            // file matching "~/Scripts/jquery.validate*".
            bundles.IgnoreList.Ignore("*.intellisense.js");
            // Likewise a file such as jquery.validate-vsdoc.js would match the
            // "~/Scripts/jquery.validate*" entry of the validation list; this rule drops it from
            // every bundle in both debug and optimized modes.
            bundles.IgnoreList.Ignore("*-vsdoc.js");

            /* Include debug.js files only when optimization is set to debug mode -> BundleTable.EnableOptimizations = false */
            bundles.IgnoreList.Ignore("*.debug.js", OptimizationMode.WhenEnabled);

            /* attach transforms to all bundles to add version to the url, should add the specified version */
            bundles.ToList().ForEach(b => b.Transforms.Add(new VersionTransform(Assembly.GetExecutingAssembly().GetName().Version.ToString())));
        }
    }
}
