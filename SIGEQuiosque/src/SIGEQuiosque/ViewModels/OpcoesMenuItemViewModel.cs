/*
 * Builds the fixed 19-slot grid of operator option items for the kiosk page. GetOperadorMenuItems
 * starts from a list of nulls and passes it through a chain of static fill steps, each taking and
 * returning the same list. Option buttons go into the slot matching their enum value, and the
 * remaining slots become images or spacers depending on the licence check. JavaScript handlers and
 * security keys are then assigned by option type. The order matters because the handler step reads
 * TypeAndIndex on every slot and needs all of them filled first.
 */
using MioResources;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGEQuiosque.Utils;
using System;
using System.Collections.Generic;
using System.Web;

namespace SIGEQuiosque.ViewModels
{
    public class OpcoesMenuItemViewModel
    {
        /// <summary>
        /// Item counter
        /// </summary>
        private static int MaxItems = 19;


        #region Properties

        public string Title { get; set; }
        public string IconURL { get; set; }
        public string ExtraIconURL { get; set; }
        public string JavaScriptHandler { get; set; }
        public string ClassCSS { get; set; }
        public string SecurityKey { get; set; }

        /// <summary>
        /// Option type, also used by FillItemButtonsOpcoes as the slot index; image and spacer
        /// slots keep the enum's default value.
        /// </summary>
        public QuiosqueMenuOpcoesTipos TypeAndIndex { get; set; }

        /// <summary>
        /// Can the item span over the neighbouring divs (keeps the grid shape)
        /// </summary>
        public bool CanSpan { get; set; }
        /// <summary>
        /// Can the item expand horizontally
        /// </summary>
        public bool ExpandHorizontal { get; set; }
        /// <summary>
        /// Can the item expand vertically
        /// </summary>
        public bool ExpandVertical { get; set; }

        public string URL { get; set; }
        public ItemMenuType ItemMenuType { get; set; }

        public string ImageURL { get; set; }

        #endregion


        #region Static Methods

        /// <summary>
        /// Retorna lista final de items a serem renderizados como HTML na página
        /// </summary>
        /// <param name="urlContentFolder"></param>
        /// <returns></returns>
        public static List<OpcoesMenuItemViewModel> GetOperadorMenuItems(string urlContentFolder)
        {
            // Filled with nulls first so the index-based RemoveAt/Insert in FillItemButtonsOpcoes
            // can target any slot from 0 to 18 without shifting the others.
            List<OpcoesMenuItemViewModel> retorno = new List<OpcoesMenuItemViewModel>(OpcoesMenuItemViewModel.MaxItems);

            for (int i = 0; i < OpcoesMenuItemViewModel.MaxItems; i++)
            {
                retorno.Add(null);
            }

            // 1º NATUREZA, PRIMEIRO PEGA OS BOTÕES DAS FUNCIONALIDADES
            retorno = OpcoesMenuItemViewModel.FillItemButtonsOpcoes(urlContentFolder, retorno);

            // Buttons are placed before this step, so the image fill only has to handle leftover
            // slots. After either branch no slot is null, which FillJavaScriptHandlers relies on
            // when it reads TypeAndIndex on each slot.
            if (!DOLicenca.IsValnotra())
                retorno = OpcoesMenuItemViewModel.FillItemImagesQuiosque(urlContentFolder, retorno);
            else if (DOLicenca.IsValnotra())
                retorno = OpcoesMenuItemViewModel.FillItemImagesBusiness(urlContentFolder, retorno);

            // O Handler deles
            retorno = OpcoesMenuItemViewModel.FillJavaScriptHandlers(retorno);

            // A Security Key deles
            retorno = OpcoesMenuItemViewModel.FillSecurityKeys(retorno);

            return retorno;
        }

        private static List<OpcoesMenuItemViewModel> FillSecurityKeys(List<OpcoesMenuItemViewModel> listaFunc)
        {
            // Types without a case keep a null SecurityKey. Two keys differ from their type names:
            // FecharPosto maps to DesligarPosto and FecharApp maps to DesligarAplicacao.
            listaFunc.ForEach(j =>
            {
                switch (j.TypeAndIndex)
                {
                    case QuiosqueMenuOpcoesTipos.FecharCaixa: j.SecurityKey = "FecharCaixa"; break;
                    case QuiosqueMenuOpcoesTipos.TestarMoneyReader: j.SecurityKey = "TestarMoneyReader"; break;
                    case QuiosqueMenuOpcoesTipos.TestarImpressora: j.SecurityKey = "TestarImpressora"; break;
                    case QuiosqueMenuOpcoesTipos.FecharPosto: j.SecurityKey = "DesligarPosto"; break;
                    case QuiosqueMenuOpcoesTipos.FecharApp: j.SecurityKey = "DesligarAplicacao"; break;
                    case QuiosqueMenuOpcoesTipos.MudarDeOperador: j.SecurityKey = "MudarDeOperador"; break;
                    default: break;
                }
            });
            return listaFunc;
        }

        /// <summary>
        /// Fills Javascript handlers for each item
        /// </summary>
        /// <param name="listaFunc"></param>
        /// <returns></returns>
        private static List<OpcoesMenuItemViewModel> FillJavaScriptHandlers(List<OpcoesMenuItemViewModel> listaFunc)
        {
            // Reads TypeAndIndex on every slot, so it must run after the image fill has replaced
            // all nulls. Types without a case, such as TestarMoneyReader and AbrirCaixa, keep a
            // null handler.
            for (int i = 0; i < OpcoesMenuItemViewModel.MaxItems; i++)
            {
                switch (listaFunc[i].TypeAndIndex) // Atenção: Aqui, TypeAndIndex é IGUAL a RealType.
                {
                    case QuiosqueMenuOpcoesTipos.FecharCaixa:
                        listaFunc[i].JavaScriptHandler = "quabelor.quiosque.HandleOpcoes.confirmarFechoCaixa";
                        break;
                    case QuiosqueMenuOpcoesTipos.TestarImpressora:
                        listaFunc[i].JavaScriptHandler = "quabelor.quiosque.HandleOpcoes.testeImpressao";
                        break;
                    case QuiosqueMenuOpcoesTipos.FecharPosto:
                        listaFunc[i].JavaScriptHandler = "quabelor.quiosque.HandleOpcoes.fecharPosto";
                        break;
                    case QuiosqueMenuOpcoesTipos.IniciarAppQuiosque:
                        listaFunc[i].JavaScriptHandler = "quabelor.quiosque.HandleOpcoes.paginaHardware";
                        break;
                    case QuiosqueMenuOpcoesTipos.MudarDeOperador:
                        listaFunc[i].JavaScriptHandler = "quabelor.logoffQuiosque";
                        break;
                    case QuiosqueMenuOpcoesTipos.FecharApp:
                        listaFunc[i].JavaScriptHandler = "quabelor.helpers.closeBrowser";
                        break;
                }
            }

            return listaFunc;
        }

        /// <summary>
        /// Retorna Quiosques rotulos
        /// </summary>
        /// <param name="urlContentFolder"></param>
        /// <param name="listaFunc"></param>
        /// <returns></returns>
        private static List<OpcoesMenuItemViewModel> FillItemImagesQuiosque(string urlContentFolder, List<OpcoesMenuItemViewModel> listaFunc)
        {
            // menuCount always equals i + 1 here, so the image number follows the slot index: slot
            // 0 gets menu_1_small.jpg and slot 18 gets menu_19_small.jpg.
            int menuCount = 1;

            for (int i = 0; i < OpcoesMenuItemViewModel.MaxItems; i++)
            {
                // Empty slots become plain image items. Slots already holding a button keep it but
                // also receive the same numbered ImageURL.
                if (listaFunc[i] == null)
                {
                    listaFunc[i] = new OpcoesMenuItemViewModel()
                    {
                        ItemMenuType = ItemMenuType.Image,
                        ImageURL = urlContentFolder + "/images/Quiosque/menu_" + menuCount.ToString() + "_small.jpg"
                    };
                }
                else
                    listaFunc[i].ImageURL = urlContentFolder + "/images/Quiosque/menu_" + menuCount.ToString() + "_small.jpg";

                menuCount++;
            }

            return listaFunc;
        }

        /// <summary>
        /// Retorna Business rotulos
        /// </summary>
        /// <param name="urlContentFolder"></param>
        /// <param name="listaFunc"></param>
        /// <returns></returns>
        private static List<OpcoesMenuItemViewModel> FillItemImagesBusiness(string urlContentFolder, List<OpcoesMenuItemViewModel> listaFunc)
        {
            int menuCount = 1;

            for (int i = 0; i < OpcoesMenuItemViewModel.MaxItems; i++)
            {
                if (listaFunc[i] == null)
                {
                    // Free slots at these fixed indices become invisible spacers with class
                    // item-func-none, and every other free slot becomes an image item with an
                    // empty ImageURL. Slots holding buttons are left unchanged.
                    if (i == 2 || i == 4 || i == 6 || i == 9 || i == 11 || i == 13 || i == 16)
                    {
                        // Spacer rotulos para Business
                        listaFunc[i] = new OpcoesMenuItemViewModel()
                        {
                            ItemMenuType = ItemMenuType.Empty,
                            ClassCSS = "item-func-none"
                        };
                        menuCount++;
                    }
                    else
                    {
                        listaFunc[i] = new OpcoesMenuItemViewModel()
                        {
                            ItemMenuType = ItemMenuType.Image,
                            ImageURL = ""
                        };
                        menuCount++;
                    }
                }
            }

            return listaFunc;
        }

        /// <summary>
        /// Coloca os Buttons dentro de cada OpcoesMenuItemViewModel em listaFunc (NEW)
        /// </summary>
        /// <param name="urlContentFolder"></param>
        /// <param name="listaFunc"></param>
        /// <returns></returns>
        private static List<OpcoesMenuItemViewModel> FillItemButtonsOpcoes(string urlContentFolder, List<OpcoesMenuItemViewModel> listaFunc)
        {
            List<QuiosqueMenuOpcoesTipos> opcoesDoPosto = new List<QuiosqueMenuOpcoesTipos>();

            string iconFolder = "";

            // Without the licence every value of the enum is offered, so each value's integer must
            // lie in 0..18 or RemoveAt throws. With the licence only the seven listed options are
            // used, and icons come from the Business folder.
            if (!DOLicenca.IsValnotra())
            {
                foreach (var i in Enum.GetValues(typeof(QuiosqueMenuOpcoesTipos)))
                {
                    opcoesDoPosto.Add((QuiosqueMenuOpcoesTipos)i);
                }
                iconFolder = "/icons/Quiosque/icone_";
            }
            else if (DOLicenca.IsValnotra())
            {
                opcoesDoPosto.Add(QuiosqueMenuOpcoesTipos.IniciarAppQuiosque);
                opcoesDoPosto.Add(QuiosqueMenuOpcoesTipos.FecharCaixa);
                opcoesDoPosto.Add(QuiosqueMenuOpcoesTipos.TestarMoneyReader);
                opcoesDoPosto.Add(QuiosqueMenuOpcoesTipos.TestarImpressora);
                opcoesDoPosto.Add(QuiosqueMenuOpcoesTipos.FecharPosto);
                opcoesDoPosto.Add(QuiosqueMenuOpcoesTipos.FecharApp);
                opcoesDoPosto.Add(QuiosqueMenuOpcoesTipos.AbrirCaixa);
                iconFolder = "/icons/Business/business_";
            }
            
            // Iterates the posto items, and putting the translated values and each type and index and icon url
            foreach (QuiosqueMenuOpcoesTipos type in opcoesDoPosto)
            {
                // RemoveAt followed by Insert at the same index replaces the slot in place and
                // keeps the list at 19 entries. Example in the Business branch: FecharCaixa yields
                // IconURL urlContentFolder + "/icons/Business/business_fecharcaixa.svg" and
                // ClassCSS "item-func-fecharcaixa no-background-image".
                listaFunc.RemoveAt((int)type);
                listaFunc.Insert((int)type, new OpcoesMenuItemViewModel()
                {
                    Title = EnumTranslator.Translate(type).ToUpper(),
                    TypeAndIndex = type,
                    IconURL = urlContentFolder + iconFolder + Enum.GetName(typeof(QuiosqueMenuOpcoesTipos), type).ToLower() + ".svg",
                    ClassCSS = "item-func-" + Enum.GetName(typeof(QuiosqueMenuOpcoesTipos), type).ToLower() + " no-background-image",
                    ItemMenuType = ItemMenuType.Button,
                    ExpandVertical = true,
                    ExpandHorizontal = false,
                    URL = QuiosqueFuncionalidadesHelper.GetURLPathForItem(type)
                });
            }

            return listaFunc;
        }

        #endregion
    }
}
