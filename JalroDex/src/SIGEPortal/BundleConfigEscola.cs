/*
 * Registers the portal's ASP.NET Web Optimization bundles: per-locale script bundles, one bundle
 * per library or plugin, composite script bundles for each application area, and the stylesheet
 * bundles that go with them. File lists are kept in local string arrays that several bundles
 * reuse, so editing one array changes every bundle that includes it. One licence check decides
 * which stylesheet list backs the kiosk stylesheet path. After all bundles are added, the ignore
 * list is rebuilt and a version transform is attached to every bundle in the collection, so that
 * step only reaches bundles registered before it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Optimization;
using QuabeLor.Pages.MVC;
using System.Reflection;

namespace SIGEPortal
{
    /// <summary>
    /// Holds only static members and no fields, so no state outlives a call; every file list is a
    /// local of RegisterBundles and is rebuilt on each call.
    /// </summary>
    public class BundleConfigEscola
    {
        public static void AddVersion()
        {
        }

        /// <summary>
        /// Fills the given collection in three stages that must keep this order: every Add call
        /// first, then the ignore-list reset, then the loop that adds a VersionTransform to each
        /// bundle already in the collection. Include takes a params string array, so the local
        /// arrays are passed straight through, and a composite bundle gets its files in the order
        /// of its Include calls. Paths starting with "~" are application-relative virtual paths,
        /// and a "*" in a file name is expanded to matching files when the bundle is enumerated.
        /// </summary>
        public static void RegisterBundles(BundleCollection bundles)
        {
            // localização de messages_xx-XX.min.js para português de Portugal
            string[] ptPT_JSLocalizationFiles = new [] 
            {
                "~/Scripts/localization/messages_pt.js",
                "~/Scripts/localization/methods_pt.js",
                "~/Scripts/cultures/kendo.culture.pt-PT.min.js", 
                "~/Scripts/cultures/kendo.widgets.pt-PT.js",
                "~/Scripts/kendo/messages/kendo.messages.pt-PT.min.js"
            };

            // The pt-PT and pt-BR bundles both use methods_pt.js but load different messages
            // files; the Kendo culture, widgets and messages files differ only by the culture
            // suffix.
            bundles.Add(new ScriptBundle("~/bundles/language-pt-PT").Include(ptPT_JSLocalizationFiles));

            // localização de messages_xx-XX.min.js para português do Brasil
            string[] ptBR_JSLocalizationFiles = new[] 
            {
                "~/Scripts/localization/messages_pt-BR.js",
                "~/Scripts/localization/methods_pt.js",
                "~/Scripts/cultures/kendo.culture.pt-BR.min.js",
                "~/Scripts/cultures/kendo.widgets.pt-BR.js",
                "~/Scripts/kendo/messages/kendo.messages.pt-BR.min.js"
            };

            // Same five-file layout as pt-PT, with messages_pt-BR.js as the only localization file
            // that changes; methods_pt.js is shared between the two.
            bundles.Add(new ScriptBundle("~/bundles/language-pt-BR").Include(ptBR_JSLocalizationFiles));

            // localização de messages_xx-XX.min.js para inglês americano
            string[] enUS_JSLocalizationFiles = new[]
            {
                "~/Scripts/cultures/kendo.culture.en-US.min.js",
                "~/Scripts/cultures/kendo.widgets.en-US.js",
                "~/Scripts/kendo/messages/kendo.messages.en-US.min.js"
            };

            // Holds three files only, because there is no messages or methods localization file
            // for English; only the Kendo culture, widgets and messages files are loaded.
            bundles.Add(new ScriptBundle("~/bundles/language-en-US").Include(enUS_JSLocalizationFiles));

            // localização de messages_xx-XX.min.js para espanhol de Espanha
            string[] esES_JSLocalizationFiles = new[] 
            {
                "~/Scripts/localization/messages_es.js",
                "~/Scripts/cultures/kendo.culture.es-ES.min.js",
                "~/Scripts/cultures/kendo.widgets.es-ES.js",
                "~/Scripts/kendo/messages/kendo.messages.es-ES.min.js"
            };

            // Four files: the Spanish messages file plus the three Kendo files, with no methods
            // file in this locale.
            bundles.Add(new ScriptBundle("~/bundles/language-es-ES").Include(esES_JSLocalizationFiles));
                       
            // calendar
            bundles.Add(new StyleBundle("~/bundles/calendarCSS")
                .Include("~/Content/bootstrap-calendar/calendar.css"));

            // Underscore comes first and the pt-PT language file comes before calendar.js, and the
            // locale is fixed to pt-PT whichever language bundle the page uses. The same three
            // files are also listed one by one in the kiosk script bundle.
            bundles.Add(new ScriptBundle("~/bundles/calendarJS")
                .Include("~/Scripts/bootstrap-calendar/underscore-min.js")
                .Include("~/Scripts/bootstrap-calendar/language/pt-PT.js")
                .Include("~/Scripts/bootstrap-calendar/calendar.js"));

            // bundles for the justGage widget
            bundles.Add(new ScriptBundle("~/bundles/justGage")
                .Include("~/Scripts/justgage/justgage.js")
                .Include("~/Scripts/justgage/raphael-2.1.4.min.js"));
                                  
            //PDF js Viewver
            bundles.Add(new ScriptBundle("~/bundles/pdf")                    
                    .Include("~/Scripts/pdfjs/viewer.js"));

            // The porteiro and refeitorio composite bundles also include this array, after their
            // jqueryval files, as well as the standalone wizard bundle.
            string[] wizard = {
                "~/Scripts/quabelor.wizard.plugin.js",
                "~/Scripts/SimpleWizardForm.js"
            };

            // adiciona o bundle do wizard
            bundles.Add(new ScriptBundle("~/bundles/quabelor-wizard")
                .Include(wizard));
            
            // The porteiro and refeitorio composite bundles reuse this array, so the timeline
            // plugin, its scripts and the timer travel together.
            string[] timeline = {
                "~/Scripts/quabelor.timeline.plugin.js",
                "~/Scripts/quabelor.timeline.scripts.js",
                "~/Scripts/quabelor.timer.js"
            };

            // adiciona o bundle de linha de tempo
            bundles.Add(new ScriptBundle("~/bundles/quabelor-timeline")
                .Include(timeline));

            // adiciona o bundle da biblioteca jQuery e os plugins de quabeLor
            string[] jQueryFiles = {
                "~/Scripts/jquery/jquery-1.10.2.js",
                "~/Scripts/quabelor/quabelor.jquery.js"
            };

            // This bundle and quabelor-base-escola both include jQuery 1.10.2, so a page that
            // renders both loads jQuery twice.
            bundles.Add(new ScriptBundle("~/bundles/jquery")
                .Include(jQueryFiles));

            // jquery.cookie.js is also the seventeenth entry of escolaCommonFiles, so pages that
            // use the common bundle already get it without this one.
            string[] jQueryCookies = {
                "~/Scripts/jquery.cookie.js"
            };

            // Holds no jQuery, so a page using it on its own must load jQuery first from another
            // bundle.
            bundles.Add(new ScriptBundle("~/bundles/jquery-cookie")
                .Include(jQueryCookies));

            // Seven composite bundles include this array: porteiro, refeitorio, POS, kiosk,
            // gestor, logviewer and login-page. Changing the jQuery UI file here changes all of
            // them.
            string[] jqueryuiFiles = {
                "~/Scripts/jquery/jquery-ui-1.12.1.js"
            };

            // adiciona o bundle da biblioteca jQuery UI
            bundles.Add(new ScriptBundle("~/bundles/jqueryui")
                .Include(jqueryuiFiles));

            // The first three entries end in "*", so each one picks up every file in ~/Scripts
            // whose name starts with that prefix. The named quabelor validators follow one by one.
            // Six composite bundles (porteiro, refeitorio, POS, kiosk, gestor, logviewer) reuse
            // the whole array.
            string[] jqueryvalFiles = {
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

            // adiciona o bundle das validações do jQuery 
            bundles.Add(new ScriptBundle("~/bundles/jqueryval")
                        .Include(jqueryvalFiles));

            // kendo.web.min.js comes before kendo.aspnetmvc.min.js and kendo.timezones.min.js. The
            // porteiro and refeitorio script bundles include this array right after
            // escolaCommonFiles, so jQuery is listed before Kendo there.
            string[] kendouiFiles = {
                        "~/Scripts/kendo/kendo.web.min.js",
                        "~/Scripts/kendo/kendo.aspnetmvc.min.js",
                        "~/Scripts/kendo/kendo.timezones.min.js"
                    };

            // adiciona o bundle do kendo ui
            bundles.Add(new ScriptBundle("~/bundles/kendo-base")
                        .Include(kendouiFiles));

            // Pairs with sliderCSSFiles, which backs the ~/Content/owl-base stylesheet bundle and
            // is also part of the POS stylesheet bundle.
            string[] sliderFiles = {
                        "~/Scripts/Widgets/owl.carousel.min.js",
                        "~/Scripts/Widgets/tiny-slider.js"
                    };

            // adicionar o bundle o slider widget.
            bundles.Add(new ScriptBundle("~/bundles/slider-base")
                        .Include(sliderFiles));

            // Differs from kendouiFiles only in the first entry: kendo.all.min.js takes the place
            // of kendo.web.min.js.
            string[] kendouiFilesv2 = {
                        "~/Scripts/kendo/kendo.all.min.js",
                        "~/Scripts/kendo/kendo.aspnetmvc.min.js",
                        "~/Scripts/kendo/kendo.timezones.min.js"
                    };

            // Built as a plain Bundle, not a ScriptBundle, so it gets no JsMinify transform and
            // its already-minified files are joined as they are; the VersionTransform added at the
            // end is its only transform.
            bundles.Add(new Bundle("~/bundles/kendo-all")
                        .Include(kendouiFilesv2));


            // Kendo's data visualization script on its own; its stylesheet is registered under
            // ~/Content/kendo-data-viz.
            string[] dataVisualizationFiles = {
                        "~/Scripts/kendo/kendo.dataviz.min.js"
                    };

            // Kept apart from the kendo-base and kendo-all bundles, so pages that draw charts add
            // it beside one of those.
            bundles.Add(new ScriptBundle("~/bundles/kendo-data-viz")
                        .Include(dataVisualizationFiles));

            // The gestor and logviewer composite bundles reuse this array; the matching stylesheet
            // is imgAreaSelectCSSLess.
            string[] imgAreaSelectFiles = {
                        "~/Scripts/jquery.imgAreaSelect.js"
                    };

            // adiciona o bundle do plugin imgareaselect.js do jQuery
            bundles.Add(new ScriptBundle("~/bundles/img-area-select")
                .Include(imgAreaSelectFiles));

            // jquery.signalR-2.2.2.js is included before the array so the SignalR client comes
            // before quabelor.signalr.js. The bundle has no jQuery of its own, and the SignalR
            // jQuery client needs jQuery on the page first.
            string[] signalrFiles = {
                        "~/Scripts/quabelor.helpers.js",
                        "~/Scripts/quabelor.signalr.js",
                        "~/Scripts/Widgets/quabelor.widget.windows.js"
                    };

            // adiciona o bundle do signalr
            bundles.Add(new ScriptBundle("~/bundles/signalr")
                        .Include("~/Scripts/jquery.signalR-2.2.2.js")
                        .Include(signalrFiles));

            // Each shared script appears once, in dependency order: jQuery comes before its
            // plugins and quabelor.jquery.js, and moment.js before its Portuguese locale. The
            // doubled slash in the ajax path is kept as written.
            string[] escolaCommonFiles = {  
                        "~/Scripts/modernizr-*",
                        "~/Scripts/jquery/jquery-1.10.2.js",
                        "~/Scripts/jquery.easing.1.3.js",
                        "~/Scripts/quabelor/quabelor.jquery.js",
                        "~/Scripts/moment.js",
                        "~/Scripts/moment.lang.pt.js",
                        "~/Scripts/jquery.signalR-2.2.2.js",
                        "~/Scripts/quabelor.sige.portal.base.js",
                        "~/Scripts/quabelor.helpers.js",
                        "~/Scripts/quabelor.signalr.js",
                        "~/Scripts//quabelor/quabelor.ajax.js",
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

            // adiciona o bundle de quabelor-base-escola
            bundles.Add(new ScriptBundle("~/bundles/quabelor-base-escola")
                .Include(escolaCommonFiles));

            // Reused by the gestor and logviewer composite bundles, besides its own
            // quabelor-hardware bundle.
            string[] hardwareFiles = {
                "~/Scripts/quabelor.hardware.js"
            };

            // adiciona o bundle de quabelor-hardware
            bundles.Add(new ScriptBundle("~/bundles/quabelor-hardware")
                .Include(hardwareFiles));

            // The same aplicacoes script is also included by path in the porteiro, refeitorio,
            // POS, kiosk, gestor, logviewer and login-page bundles; this array backs only the
            // standalone bundle.
            string[] quabelorLogicaFiles = {
                "~/Scripts/Logica/quabelor.logica.aplicacoes.js"
            };

            // adiciona o bundle da biblioteca de lógica de negócio
            bundles.Add(new ScriptBundle("~/bundles/quabelor-logica")
                .Include(quabelorLogicaFiles));

            // Reused by six composite bundles: porteiro, refeitorio, POS, kiosk, gestor and
            // logviewer.
            string[] blockUI = {
                "~/Scripts/jquery.blockUI.js"
            };

            // adiciona o bundle para o bloco de caixas de diálogo
            bundles.Add(new ScriptBundle("~/bundles/block-ui")
                .Include(blockUI));

            // Reused only by the gestor and logviewer bundles, after their imgAreaSelect files.
            string[] log4javascript = {
                "~/Scripts/log4javascript/log4javascript.js"
            };

            // adiciona o plugin de log4javascript js
            bundles.Add(new ScriptBundle("~/bundles/log4javascript")
                .Include(log4javascript));

            // Reused by the porteiro, refeitorio and gestor bundles; POS, kiosk and logviewer
            // leave it out.
            string[] enquire = {
                "~/Scripts/enquire/enquire.js"
            };

            // adiciona o plugin de enquire
            bundles.Add(new ScriptBundle("~/bundles/enquire")
                .Include(enquire));

            // adiciona o bundle de quabelor-porteiro
            bundles.Add(new ScriptBundle("~/bundles/quabelor-porteiro")
                .Include(escolaCommonFiles)
                .Include(kendouiFiles)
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
                .Include("~/Scripts/sweetalert2/core.min.js")
                .Include("~/Scripts/sweetalert2/sweetalert2.min.js")
                .IncludeDirectory("~/Scripts/Porteiro", "*.js")
                .Include(jqueryuiFiles)
                .Include(jqueryvalFiles)
                .Include(wizard)
                .Include(timeline)
                .Include(blockUI)
                .Include(enquire)
                );

            //" adiciona bundle de quabelor-refeitorio "
            bundles.Add(new ScriptBundle("~/bundles/quabelor-refeitorio")
                .Include(escolaCommonFiles)
                .Include(kendouiFiles)
                .Include("~/Scripts/Widgets/quabelor.widget.inbox-message-touch.js")
                .Include("~/Scripts/Widgets/quabelor.widget.overflow-container-touch.js")
                .Include("~/Scripts/Logica/quabelor.logica.utilizador.js")
                .Include("~/Scripts/Logica/quabelor.logica.mensagens.js")
                .Include("~/Scripts/Logica/quabelor.logica.aplicacoes.js")
                .Include("~/Scripts/quabelor.app.ui.left-menu-handler.js")
                .IncludeDirectory("~/Scripts/Refeitorio", "*.js")
                .Include(jqueryuiFiles)
                .Include(jqueryvalFiles)
                .Include(wizard)
                .Include(timeline)
                .Include(blockUI)
                .Include(enquire)
                );

            //" adiciona bundle de quabelor-POS "
            bundles.Add(new ScriptBundle("~/bundles/quabelor-pos")
                .Include("~/Scripts/Widgets/quabelor.widget.keyboard.js")
                .Include("~/Scripts/Widgets/quabelor.widget.shopping-basket.js")
                .Include("~/Scripts/Widgets/quabelor.widget.shopping-basket-restaurant.js")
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
                .Include("~/Scripts/Logica/quabelor.logica.cartao.js")
                .Include("~/Scripts/Logica/quabelor.logica.aplicacoes.js")
                .Include("~/Scripts/Logica/quabelor.logica.utilizador.js")
                .Include("~/Scripts/Logica/quabelor.logica.entrega-incremental.js")
                .Include("~/Scripts/Logica/quabelor.logica.aluguer-espacos.js")
                .Include("~/Scripts/Logica/quabelor.logica.utilizador-notificacao.js")
                .Include("~/Scripts/quabelor.produtos-model.js")
                .Include("~/Scripts/quabelor.restaurante-model.js")
                .Include("~/Scripts/quabelor.menus-model.js")
                .Include("~/Scripts/quabelor.refeicoes-model.js")
                .Include("~/Scripts/quabelor.produtos-aluguer-espacos-model.js")
                .Include("~/Scripts/sweetalert2/core.min.js")
                .Include("~/Scripts/sweetalert2/sweetalert2.min.js")
                .IncludeDirectory("~/Scripts/POS", "*.js")
                .Include(jqueryuiFiles)
                .Include(jqueryvalFiles)
                .Include(blockUI)
                .IncludeDirectory("~/Scripts/jquery-keyboard", "*.js")
                );

            //" adiciona bundle de quabelor-quiosque "
            bundles.Add(new ScriptBundle("~/bundles/quabelor-quiosque")
                .Include("~/Scripts/moment.lang.pt.js")
                .Include("~/Scripts/moment/moment-with-locales.js")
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
                .Include("~/Scripts/Logica/quabelor.logica.cartao.js")
                .Include("~/Scripts/quabelor.produtos-model.js")
                .Include("~/Scripts/quabelor.refeicoes-model.js")
                .Include("~/Scripts/responsiveslides.js")
                .Include("~/Scripts/bootstrap-calendar/underscore-min.js")
                .Include("~/Scripts/bootstrap-calendar/language/pt-PT.js")
                .Include("~/Scripts/bootstrap-calendar/calendar.js")
                .Include("~/Scripts/Business/quabelor.business.basket.js")
                .Include("~/Scripts/Business/quabelor.business.weekNavigation.js")
                .Include("~/Scripts/Business/quabelor.business.menu-meals.js")
                .Include("~/Scripts/quabelor/quabelor.ajax.js")
                
                .Include("~/Scripts/sg.helpers.js")
                .Include("~/Scripts/ap-scroll-top.min.js")
                .IncludeDirectory("~/Scripts/Quiosque", "*.js")
                .Include(jqueryuiFiles)
                .Include(jqueryvalFiles)
                .Include(blockUI)
                );

            //" adiciona bundle de quabelor-gestor "
            bundles.Add(new ScriptBundle("~/bundles/quabelor-gestor")
                .Include("~/Scripts/openstreetmap/leaflet.js")
                .Include("~/Scripts/moment-with-locales-2.20.1.js")
                .Include("~/Scripts/Widgets/quabelor.widget.inbox-message-touch.js")
                .Include("~/Scripts/Widgets/quabelor.widget.overflow-container-touch.js")
                .Include("~/Scripts/Widgets/quabelor.widget.block-container.js")
                .Include("~/Scripts/Widgets/quabelor.widget.grid-ajax.js")
                .Include("~/Scripts/Widgets/quabelor.widget.rgpd.js")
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
                .Include("~/Scripts/Widgets/quabelor.widget.searchGrid.js")
                .Include("~/Scripts/Logica/quabelor.logica.utilizador.js")
                .Include("~/Scripts/Logica/quabelor.logica.mensagens.js")
                .Include("~/Scripts/Logica/quabelor.logica.aplicacoes.js")
                .Include("~/Scripts/Logica/quabelor.logica.caixa.js")
                .Include("~/Scripts/Logica/quabelor.logica.documentos.js")
                .Include("~/Scripts/Logica/quabelor.logica.refeicoes.js")
                .Include("~/Scripts/Logica/quabelor.logica.cartao.js")
                .Include("~/Scripts/Logica/quabelor.logica.cartao-pedido.js")
                .Include("~/Scripts/Logica/quabelor.logica.sms.js")
                .Include("~/Scripts/Logica/quabelor.logica.stocks.js")
                .Include("~/Scripts/Logica/quabelor.logica.sincronizar-inovar.js")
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
                .Include("~/Scripts/sweetalert2/core.min.js")
                .Include("~/Scripts/sweetalert2/sweetalert2.min.js")
                .Include(blockUI)
                .IncludeDirectory("~/Scripts/Gestor", "*.js")
                .Include(jqueryuiFiles)
                .Include(jqueryvalFiles)
                .Include(imgAreaSelectFiles)
                .Include(log4javascript)
                .Include(hardwareFiles)
                .Include(enquire)
                .IncludeDirectory("~/Scripts/jquery-keyboard", "*.js")
                );


            // The login bundle has no jQuery itself; it holds jQuery UI, every .js file directly
            // inside ~/Scripts/jquery-keyboard (IncludeDirectory does not look in subfolders by
            // default), and the aplicacoes logic. Its stylesheets are registered as
            // ~/bundles/login-page-css.
            bundles.Add(new ScriptBundle("~/bundles/login-page")
                .Include(jqueryuiFiles)
                .IncludeDirectory("~/Scripts/jquery-keyboard", "*.js")
                .Include("~/Scripts/Logica/quabelor.logica.aplicacoes.js")
                    );
            //" adiciona bundle de quabelor-logviewer "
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
                .Include("~/Scripts/Logica/quabelor.logica.cartao-pedido.js")
                .Include("~/Scripts/quabelor.app.ui.left-menu-handler.js")
                .Include("~/Scripts/jquery.history.js")
                .Include("~/Scripts/Widgets/jquery.jBreadCrumb.1.1.js")
                .Include("~/Scripts/Widgets/quabelor.widget.breadCrumb.js")
                .Include("~/Scripts/gridster/jquery.gridster.js")
                .Include(blockUI)
                .IncludeDirectory("~/Scripts/Gestor", "*.js")
                .Include(jqueryuiFiles)
                .Include(jqueryvalFiles)
                .Include(imgAreaSelectFiles)
                .Include(log4javascript)
                .Include(hardwareFiles)
                );

            // adicionar o bundle (less) de windows
            bundles.Add(new LessBundle("~/Content/windows")
                .Include("~/Content/quabelor.windows.less"));

            // adiciona o bundle de css de kendoui
            string[] kendouiCSSFiles = {
                "~/Content/kendo/kendo.common.min.css",
                "~/Content/kendo/kendo.default.min.css"
            };

            // This pair of Kendo stylesheets is the second include of each quabelor-*-less
            // stylesheet bundle: portal-sige-menu, kiosk (both licence branches), POS, porteiro,
            // refeitorio, gestor and logviewer.
            bundles.Add(new StyleBundle("~/Content/kendo-base")
                .Include(kendouiCSSFiles));

            // adiciona o bundle das imagens scroll image <content
            string[] sliderCSSFiles = {
                "~/Content/owl/owl.carousel.min.css",
                "~/Content/owl/owl.theme.default.min.css"
            };

            // The same two Owl stylesheets are also folded into ~/Content/quabelor-pos-less,
            // between the Kendo and POS lists.
            bundles.Add(new StyleBundle("~/Content/owl-base")
                .Include(sliderCSSFiles));

            // Stylesheet counterpart of the ~/bundles/kendo-data-viz script bundle.
            string[] kendouiDataVisualizationCSSFiles = {
                "~/Content/kendo/kendo.dataviz.min.css"
            };

            // Registered as a StyleBundle, so it gets the CssMinify transform, unlike the
            // LessBundle paths in this method.
            bundles.Add(new StyleBundle("~/Content/kendo-data-viz")
                .Include(kendouiDataVisualizationCSSFiles));

            // Holds one stylesheet; this method registers no script bundle for it.
            string[] maximageCSSFiles = {
                        "~/Content/jquery.maximage.min.css"
                    };

            // adiciona o bundle das imagens <content
            bundles.Add(new StyleBundle("~/Content/maximage")
                .Include(maximageCSSFiles));

            // QuabeLorBase.less is the first include of every quabelor-*-less bundle, so each
            // application's stylesheet starts from this shared base. Editing the array changes all
            // seven of them.
            string[] cssLessFiles =
                {
                    "~/Content/QuabeLorBase.less"
                };

            // adiciona ficheiros less
            bundles.Add(new LessBundle("~/Content/quabelor-base-less")
                .Include(cssLessFiles));

            // The same jquery-ui.css path is also written out in the portal-sige-menu bundle, both
            // kiosk lists and the POS, porteiro, refeitorio, gestor and logviewer lists, so it is
            // added there by path and not through this array.
            string[] cssJQueryUi =
            {
                "~/Content/themes/base/jquery-ui.css"
            };

            // Standalone jQuery UI theme, which pairs with the ~/bundles/jqueryui script bundle.
            bundles.Add(new StyleBundle("~/Content/jqueryui")
                .Include(cssJQueryUi));

            // cssLessTouch holds a single .css file, and it is registered through LessBundle under
            // the error-page path.
            string[] cssLessTouch =
                {
                    "~/Content/quabelor.error-page.css"
                };

            // adiciona ficheiros less
            bundles.Add(new LessBundle("~/Content/quabelor-error-page-less")
                .Include(cssLessTouch));

            // Uses the same modernizr-* wildcard as the first entry of escolaCommonFiles, so any
            // file in ~/Scripts whose name starts with "modernizr-" is included.
            bundles.Add(new ScriptBundle("~/bundles/modernizr")
                .Include("~/Scripts/modernizr-*"));

            // The same imgareaselect stylesheet is also listed by path in cssPOSLessFiles, and the
            // gestor stylesheet bundle includes this array at its end.
            string[] imgAreaSelectCSSLess =
            {
                "~/Content/imgareaselect/imgareaselect-animated.css"
            };

            // adiciona o bundle das imagens <content - imgareaselect
            bundles.Add(new LessBundle("~/Content/img-area-select")
                .Include(imgAreaSelectCSSLess));

            // adiciona bundle de CSS principal
            bundles.Add(new StyleBundle("~/Content/css")
                .Include("~/Content/site.css")
                .Include("~/Content/bootstrap.css")
                .Include("~/Content/ca.style.css"));

            // Bootstrap's unminified stylesheet on its own; ~/Content/css includes the same file
            // between site.css and ca.style.css.
            bundles.Add(new StyleBundle("~/Content/boot")
                .Include("~/Content/bootstrap.css"));

            // bootstrap.min.js comes before respond.min.js; neither this bundle nor the two files
            // bring jQuery, which Bootstrap's scripts need already loaded.
            bundles.Add(new ScriptBundle("~/bundles/bootstrap")
                    .Include("~/Scripts/bootstrap.min.js")
                    .Include("~/Scripts/respond.min.js"));

            // The MixItUp core script comes before its pagination extension, which builds on it.
            bundles.Add(new ScriptBundle("~/bundles/plugins-js")
                .Include("~/Scripts/MixItUp/jquery.mixitup.min.js")
                .Include("~/Scripts/MixItUp/jquery.mixitup.pagination.min.js"));

            //bundle de escrita para uso generico
            bundles.Add(new ScriptBundle("~/bundles/cascripts")
                .Include("~/Scripts/ca.script.js")
                .Include("~/Scripts/moment.js")
                .Include("~/Scripts/moment.lang.pt.js"));
            

            // The same two keyboard stylesheets are also the last two entries of cssPOSLessFiles.
            string[] cssJQueryKeyboard =
            {
                 "~/Content/jquery-keyboard/keyboard.min.css",
                 "~/Content/jquery-keyboard/keyboard-quabelor.css"
            };

            // Registered under the ~/bundles prefix like the script bundles, and it combines the
            // keyboard stylesheets with the jQuery UI theme for the login page.
            bundles.Add(new LessBundle("~/bundles/login-page-css")
            .Include(cssJQueryKeyboard)
            .Include(cssJQueryUi));

            //bundles com menus
            bundles.Add(new LessBundle("~/Content/quabelor-portal-sige-menu-less")
               .Include(cssLessFiles)
               .Include(kendouiCSSFiles)
               .Include("~/Content/bootstrap.min.css")
               .Include("~/Content/kendo/kendo.common-bootstrap.min.css")
               .Include("~/Content/quabelor.kendo.bootstrap.css")
               .Include("~/Content/quabelor.kendo.portal-sige.menu.css")
               .Include("~/Content/quabelor.portal-sige.menu.less")
                .Include("~/Content/themes/base/jquery-ui.css")

           );

           

            //Só é usado nos outros projetos
            if (!SIGE.Business.Data.DOLicenca.IsValnotra())

            {
                //Bundles com quiosque
                string[] cssQuiosqueLessFiles =
                 {
                    "~/Content/quabelor.kendo.quiosque.css",
                    "~/Content/responsiveslides.css",
                    "~/Content/quabelor.quiosque.less",
                    "~/Content/bootstrap-calendar/calendar.css",
                    "~/Content/BootPrefix.less",
                    "~/Content/ap-scroll-top.min.css",
                    "~/Content/themes/base/jquery-ui.css"
                };
                              
                // Built from the shared base less, the Kendo stylesheets and this list, in that
                // order; only one of this branch and the Valnotra branch runs for a given licence
                // result.
                bundles.Add(new LessBundle("~/Content/quabelor-quiosque-less")
                    .Include(cssLessFiles)
                    .Include(kendouiCSSFiles)
                    .Include(cssQuiosqueLessFiles)
                    );

                
            }
            //Só é usado no quiosque do Valnotra
            else if (SIGE.Business.Data.DOLicenca.IsValnotra())
            {

                // Unlike the non-Valnotra list, this one has no "ap-scroll-top.min.css", even
                // though the "~/bundles/quabelor-quiosque" script bundle includes
                // "ap-scroll-top.min.js" for every licence.
                string[] cssQuiosqueValnotraLessFiles =
                {
                   "~/Content/Business/Quiosque/quabelor.kendo.business.quiosque.css",
                  "~/Content/responsiveslides.css",
                    "~/Content/Business/Quiosque/quabelor.business.quiosque.less",
                    "~/Content/bootstrap-calendar/calendar.css",
                    "~/Content/BootPrefix.less",
                   "~/Content/themes/base/jquery-ui.css"
                };

                // Same virtual path as the non-Valnotra branch, built from the Valnotra business
                // stylesheets, so only one of the two is ever registered.
                bundles.Add(new LessBundle("~/Content/quabelor-quiosque-less")
                    .Include(cssLessFiles)
                    .Include(kendouiCSSFiles)
                    .Include(cssQuiosqueValnotraLessFiles)
                );
            }

            // Adds animate.css, the imgareaselect and jQuery UI themes and the keyboard
            // stylesheets to the POS-specific Kendo and less files.
            string[] cssPOSLessFiles =
                {
                    "~/Content/quabelor.kendo.pos.css",
                    "~/Content/quabelor.pos.less",
                    "~/Content/animate.css",
                    "~/Content/themes/base/jquery-ui.css",
                    "~/Content/imgareaselect/imgareaselect-animated.css",
                    "~/Content/jquery-keyboard/keyboard.min.css",
                 "~/Content/jquery-keyboard/keyboard-quabelor.css"
                };
            // Four arrays in order: base less, Kendo stylesheets, Owl slider stylesheets, then the
            // POS list, so the POS rules come after those they may override.
            bundles.Add(new LessBundle("~/Content/quabelor-pos-less")
                .Include(cssLessFiles)
                .Include(kendouiCSSFiles)
                .Include(sliderCSSFiles)
                .Include(cssPOSLessFiles)
            );
			
			// The porteiro-specific Kendo stylesheet and less file, then the jQuery UI theme.
			string[] cssPorteiroLessFiles =
                {
                    "~/Content/quabelor.kendo.porteiro.css",
					"~/Content/quabelor.porteiro.less",
                    "~/Content/themes/base/jquery-ui.css"
                };
            // The same base-then-Kendo-then-area layout as the other per-application stylesheet
            // bundles.
            bundles.Add(new LessBundle("~/Content/quabelor-porteiro-less")
                .Include(cssLessFiles)
                .Include(kendouiCSSFiles)
				.Include(cssPorteiroLessFiles)
                );

            // The refeitorio list has the same three-part shape as the porteiro one: area Kendo
            // stylesheet, area less file, jQuery UI theme.
            string[] cssRefeitorioLessFiles =
                {
                    "~/Content/quabelor.kendo.refeitorio.css",
                    "~/Content/quabelor.refeitorio.less",
                    "~/Content/themes/base/jquery-ui.css"
                };
            // Mirrors the porteiro stylesheet bundle with the refeitorio files in the last slot.
            bundles.Add(new LessBundle("~/Content/quabelor-refeitorio-less")
                .Include(cssLessFiles)
                .Include(kendouiCSSFiles)
                .Include(cssRefeitorioLessFiles)
                );

            // The "{version}" token in the ReportViewer path is expanded by the bundling library
            // to match a versioned file name such as telerikReportViewer-1.2.3.css, so that file
            // need not be edited here when the report viewer is upgraded. Like the
            // portal-sige-menu bundle, this list brings bootstrap.min.css and the Kendo
            // common-bootstrap theme.
            string[] cssGestorLessFiles =
                {
                    "~/Content/font-awesome/css/font-awesome.min.css",
                    "~/Content/bootstrap.min.css",
                    "~/Content/kendo/kendo.common-bootstrap.min.css",
                    "~/Content/quabelor.kendo.bootstrap.css",
                    "~/Content/quabelor.kendo.gestor.css",
                    "~/Content/quabelor.gestor.less",
                    "~/Content/Kids/quabelor.kids.less",
                    "~/Content/gridster/jquery.gridster.css",
                    "~/ReportViewer/styles/telerikReportViewer-{version}.css",
                    "~/Content/themes/base/jquery-ui.css",
                    "~/Content/simple-scrollbar.css",
                    "~/Content/FullCalendar/fullcalendar.css",
                    "~/Content/animate.css",
                    "~/Content/leaflet.css"
                };
            //bundle (less) principal que contém todos os estilos comuns a aplicação
            bundles.Add(new LessBundle("~/Content/quabelor-gestor-less")
                .Include(cssLessFiles)
                .Include(kendouiCSSFiles)
                .Include(cssGestorLessFiles)
                .Include(imgAreaSelectCSSLess)
            );

            // A subset of the gestor list: the same font, bootstrap, Kendo-bootstrap and gridster
            // stylesheets, with logviewer files in place of the gestor and kids less files, and
            // none of the report viewer, calendar, scrollbar, animate or map stylesheets.
            string[] cssLogViewerLessFiles =
                {
                    "~/Content/font-awesome/css/font-awesome.min.css",
                    "~/Content/bootstrap.min.css",
                    "~/Content/kendo/kendo.common-bootstrap.min.css",
                    "~/Content/quabelor.kendo.bootstrap.css",
                    "~/Content/quabelor.kendo.logviewer.css",
                    "~/Content/quabelor.logviewer.less",
                    "~/Content/gridster/jquery.gridster.css",
                    "~/Content/themes/base/jquery-ui.css"
                };
            //bundle (less) principal que contém todos os estilos comuns a aplicação
            bundles.Add(new LessBundle("~/Content/quabelor-logviewer-less")
                .Include(cssLessFiles)
                .Include(kendouiCSSFiles)
                .Include(cssLogViewerLessFiles));

            // Registers a second bundle under the same virtual path as the earlier "~/bundles/pdf"
            // script bundle, with the same ScriptBundle type and the same .js file.
            bundles.Add(new ScriptBundle("~/bundles/pdf")
                   .Include("~/Scripts/pdfjs/viewer.js"));

        // Clearing drops the collection's default ignore patterns, among them the rule that skips
        // *.min.js and *.min.css while optimizations are off. Without this, files such as
        // kendo.web.min.js or owl.carousel.min.js, which have no unminified copy listed, would go
        // missing from bundles in debug mode.
        bundles.IgnoreList.Clear();

        // Mode left at its default, so Visual Studio IntelliSense helper scripts are skipped
        // whether optimizations are on or off, including when a "*" pattern or IncludeDirectory
        // would match them.
        bundles.IgnoreList.Ignore("*.intellisense.js");
        // Also applies in every mode, so files ending in -vsdoc.js never reach a bundle.
        bundles.IgnoreList.Ignore("*-vsdoc.js");
        // OptimizationMode.WhenEnabled means *.debug.js files are skipped only while optimizations
        // are on; in debug mode they are served like any other matched file.
        bundles.IgnoreList.Ignore("*.debug.js", OptimizationMode.WhenEnabled);

        bundles.ToList().ForEach(b => b.Transforms.Add(new VersionTransform(Assembly.GetExecutingAssembly().GetName().Version.ToString())));
        }
    }
}
