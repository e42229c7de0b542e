/*
 * Builds the 20-slot grid of user function items shown on the kiosk page. GetUserMenuItems starts
 * from a null-filled list and passes it through static steps that each take and return the same
 * list. Function buttons are placed according to the licence mode, buttons the current operator
 * may not execute are cleared back to null, and free slots become images or spacers. When fewer
 * than eight buttons remain, some items are flagged to span and a neighbouring slot is emptied.
 * The security step must run before the image fill so the slots it frees get filled rather than
 * left null.
 */
using SIGEBusiness.Enums;
using SIGEQuiosque.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using MioResources;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;

namespace SIGEQuiosque.ViewModels
{
    public class UserMenuItemViewModel
    {
        /// <summary>
        /// Item counter
        /// </summary>
        private static int MaxItems = 20;

        #region Properties

        public string Title { get; set; }
        public string SubTitle { get; set; }
        public string IconURL { get; set; }
        public string ExtraIconURL { get; set; }
        public string ClassCSS { get; set; }
        /// <summary>
        /// RealType is the function type itself. TypeAndIndex holds the enum value one below it,
        /// and ChangeItemsToExpand uses its integer as a list index.
        /// </summary>
        public QuiosqueFuncionalidadesTipos RealType { get; set; }
        public QuiosqueFuncionalidadesTipos TypeAndIndex { get; set; }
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

        public string SecurityKey { get; set; }
        #endregion

        #region Static Methods

        /// <summary>
        /// Retorna lista final de items a serem renderizados como HTML na página
        /// </summary>
        /// <param name="urlContentFolder"></param>
        /// <returns></returns>
        public static List<UserMenuItemViewModel> GetUserMenuItems(string urlContentFolder)
        {
            // Pre-filled with nulls so FillItemButtons can RemoveAt/Insert at computed indices and
            // later steps can test slots for null.
            List<UserMenuItemViewModel> retorno = new List<UserMenuItemViewModel>(UserMenuItemViewModel.MaxItems);

            for (int i = 0; i < UserMenuItemViewModel.MaxItems; i++)
            {
                retorno.Add(null);
            }

            // 1º NATUREZA, PRIMEIRO PEGA OS BOTÕES DAS FUNCIONALIDADES
            retorno = UserMenuItemViewModel.FillItemButtons(urlContentFolder, retorno);
            // Runs before the image fill, so a denied button becomes null and its slot is then
            // filled like any other free slot.
            retorno = RemoveButtonsWithSecurity(retorno);

            if (!DOLicenca.IsValnotra())
                retorno = UserMenuItemViewModel.FillItemImagesQuiosque(urlContentFolder, retorno);
            else if (DOLicenca.IsValnotra())
                retorno = UserMenuItemViewModel.FillItemImagesBusiness(urlContentFolder, retorno);

            // Aumenta o tamanho dos itens para ficar bonito quando botões < 8
            int count = retorno.Where(p => p.ItemMenuType == ItemMenuType.Button).Count();

            // The count is taken after the image fill, when no slot is null. Example: in the
            // Business branch with integrated menus and every button permitted, there are seven
            // buttons (Creditar, Poupar, Consumir, GestaoStock, MenusIntegrados, FecharPostoMenus,
            // FecharAplicação), so the expand step runs.
            if (count < 8)
            {
                retorno = UserMenuItemViewModel.ChangeItemsToExpand(retorno);
            }

            return retorno;
        }


        /// <summary>
        /// Muda os items de posição para parecer mais bonitinho
        /// </summary>
        /// <returns></returns>
        private static List<UserMenuItemViewModel> ChangeItemsToExpand(List<UserMenuItemViewModel> listaFunc)
        {
            // The query is deferred, so Count() and ElementAt(i) re-run the filter on each loop
            // pass. The items it yields are the list's own objects, so changes made to elem show
            // in listaFunc.
            var itemsToExpand =
                from p in listaFunc
                where p.TypeAndIndex == QuiosqueFuncionalidadesTipos.Poupar ||
                      p.TypeAndIndex == QuiosqueFuncionalidadesTipos.Menus ||
                      p.TypeAndIndex == QuiosqueFuncionalidadesTipos.Consumir ||
                      p.TypeAndIndex == QuiosqueFuncionalidadesTipos.GestaoStock ||
                      p.TypeAndIndex == QuiosqueFuncionalidadesTipos.MenusIntegrados ||
                      p.TypeAndIndex == QuiosqueFuncionalidadesTipos.FecharPostoMenus
                select p;

            // Promove os items 
            for (int i = 0; i < itemsToExpand.Count(); i++)
            {
                UserMenuItemViewModel elem = itemsToExpand.ElementAt(i);
                elem.CanSpan = true;

                // Writes the item to the slot whose index is its TypeAndIndex integer. In the
                // Business branch FillItemButtons already put it there (slot type - 1), so it
                // stays in place.
                listaFunc[(int)elem.TypeAndIndex] = elem;

                // Vai procurar o buraco
                switch (elem.TypeAndIndex)
                {
                    // Poupar and Menus mark the slot six places after them as Empty, while
                    // Consumir and GestaoStock mark the slot just before them. Only ItemMenuType
                    // changes in that slot, so its other properties remain. MenusIntegrados and
                    // FecharPostoMenus get CanSpan without clearing a neighbour. The index plus
                    // six must stay below 20.
                    case QuiosqueFuncionalidadesTipos.Poupar:
                    case QuiosqueFuncionalidadesTipos.Menus:
                        listaFunc[(int)elem.TypeAndIndex + 6].ItemMenuType = ItemMenuType.Empty; 
                        break;
                    case QuiosqueFuncionalidadesTipos.Consumir:
                    case QuiosqueFuncionalidadesTipos.GestaoStock:
                        listaFunc[(int)elem.TypeAndIndex - 1].ItemMenuType = ItemMenuType.Empty; 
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
        private static List<UserMenuItemViewModel> FillItemImagesQuiosque(string urlContentFolder, List<UserMenuItemViewModel> listaFunc)
        {
            // Only free slots are filled and menuCount advances only on those, so pictures are
            // numbered in order of free slot. With buttons in slots 0 to 12, slots 13 to 19 get
            // menu_1_small.jpg to menu_7_small.jpg.
            int menuCount = 1;

            for (int i = 0; i < UserMenuItemViewModel.MaxItems; i++)
            {
                if (listaFunc[i] == null)
                {
                    listaFunc[i] = new UserMenuItemViewModel()
                    {
                        ItemMenuType = ItemMenuType.Image,
                        ImageURL = urlContentFolder + "/images/Quiosque/menu_" + menuCount.ToString() + "_small.jpg"
                    };

                    menuCount++;
                }
            }

            return listaFunc;
        }

        /// <summary>
        /// Retorna Business rotulos
        /// </summary>
        /// <param name="urlContentFolder"></param>
        /// <param name="listaFunc"></param>
        /// <returns></returns>
        private static List<UserMenuItemViewModel> FillItemImagesBusiness(string urlContentFolder, List<UserMenuItemViewModel> listaFunc)
        {
            int menuCount = 1;

            for (int i = 0; i < UserMenuItemViewModel.MaxItems; i++)
            {
                if (listaFunc[i] == null)
                {
                    // Free slots at these indices become spacers with class item-func-none, other
                    // free slots become image items with an empty ImageURL, and occupied slots are
                    // not touched.
                    if (i == 4 || i == 7 || i == 11 || i == 12)
                    {
                        // Spacer rotulos para Business
                        listaFunc[i] = new UserMenuItemViewModel()
                        {
                            ItemMenuType = ItemMenuType.Empty,
                            ClassCSS = "item-func-none"
                        };
                        menuCount++;
                    }
                    else
                    {
                        listaFunc[i] = new UserMenuItemViewModel()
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
        /// Coloca os Buttons dentro de cada UserMenuItemViewModel em listaFunc (NEW)
        /// </summary>
        /// <param name="urlContentFolder"></param>
        /// <param name="listaFunc"></param>
        /// <returns></returns>
        private static List<UserMenuItemViewModel> FillItemButtons(string urlContentFolder, List<UserMenuItemViewModel> listaFunc)
        {
            List<QuiosqueFuncionalidadesTipos> funcsDoPosto = new List<QuiosqueFuncionalidadesTipos>();

            string iconFolder = "";

            // Without the licence twelve functions are always listed, plus SolicitarApoio when the
            // GefAPIUrl setting is non-empty. With the licence the list depends on
            // TipoDeRefeicoes: MenuIntegrado adds MenusIntegrados and FecharPostoMenus, and any
            // other value adds Registos.
            if (!DOLicenca.IsValnotra())
            {
                funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.Carregamento);
                funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.VendasComCartao);
                funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.MarcacaoRefeicao);
                funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.ConsultarSaldoUtilizador);
                funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.ConsultarMovimentos);
                funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.ConsultarAcessos);
                funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.ConsultarHorarioUtilizador);
                funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.ConsultarMensagens);
                funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.PedirDocumentos);
                funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.AlterarPin);
                funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.AssociarCartao);
                funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.RegistoAssiduidade);
                if (!String.IsNullOrEmpty(App.Parametros.Integracao.GefAPIUrl))
                {
                    funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.SolicitarApoio);
                }
                iconFolder = "/icons/Quiosque/icone_";
            }
            else if (DOLicenca.IsValnotra())
            {
                funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.Creditar);
                funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.Poupar);
                funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.Consumir);
                funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.GestaoStock);
                if (App.Parametros.Gerais.TipoDeRefeicoes == TipoRefeicoes.MenuIntegrado)
                {
                    funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.MenusIntegrados);
                } else {
                    funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.Registos);    
                }
                
                if (App.Parametros.Gerais.TipoDeRefeicoes == TipoRefeicoes.MenuIntegrado)
                {
                    funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.FecharPostoMenus);
                }
                funcsDoPosto.Add(QuiosqueFuncionalidadesTipos.FecharAplicação);
                iconFolder = "/icons/Business/business_";
            }

            int realIndex = 0;
            // Iterates the posto items, and putting the translated values and each type and index and icon url
            foreach (QuiosqueFuncionalidadesTipos type in funcsDoPosto)
            {
                // With the licence the slot follows the enum value. Without it, buttons fill
                // consecutive slots in list order: the first listed function goes to slot 0, the
                // second to slot 1, and so on. Both cases use slot realIndex - 1; for example, a
                // licensed type with value 3 lands in slot 2.
                if (DOLicenca.IsValnotra())
                    realIndex = (int)type;
                else
                    realIndex++;

                // A Vazio entry would already have advanced realIndex, so its slot would stay
                // null.
                if (type == QuiosqueFuncionalidadesTipos.Vazio)
                    continue;

                // Item1 becomes ExpandVertical and Item2 becomes ExpandHorizontal.
                Tuple<bool, bool> tuplaRetorno = QuiosqueFuncionalidadesHelper.ItemExpandVerticallyOrHorizontally(type);
                String urlIcone = QuiosqueFuncionalidadesHelper.GetURLExtraIconeName(type);

                string title = EnumTranslator.Translate(type);
                string subtitle = "";

                // faz esta masult catita para o caso das refeições com reserva
                if (type == QuiosqueFuncionalidadesTipos.Registos && DOLicenca.IsValnotra() && App.Parametros.Gerais.TipoDeRefeicoes == TipoRefeicoes.Reservas)
                {
                    // Only reached for Registos under the licence when meals use reservations. The
                    // title is swapped for the Menus resource string and a "(reserva)" subtitle is
                    // added.
                    title = MioResources.Strings.Menus;
                    subtitle = "(reserva)";
                }

                // RemoveAt then Insert at the same index replaces the slot in place, keeping the
                // list at 20 entries. ExtraIconURL is set only when the helper returns a name, and
                // always under /icons/Quiosque/, even in the Business branch.
                listaFunc.RemoveAt(realIndex - 1);
                listaFunc.Insert(realIndex - 1, new UserMenuItemViewModel()
                {
                    RealType = type,
                    Title = title,
                    SubTitle = subtitle,
                    TypeAndIndex = (QuiosqueFuncionalidadesTipos)((int)type - 1),
                    IconURL = urlContentFolder + iconFolder + QuiosqueFuncionalidadesHelper.GetNomeFuncionalidade(type) + ".svg",
                    ClassCSS = "item-func-" + QuiosqueFuncionalidadesHelper.GetNomeFuncionalidade(type),
                    ItemMenuType = ItemMenuType.Button,
                    ExpandVertical = tuplaRetorno.Item1,
                    ExpandHorizontal = tuplaRetorno.Item2,
                    URL = QuiosqueFuncionalidadesHelper.GetURLPathForItem(type),
                    ExtraIconURL = urlIcone != null ? urlContentFolder + "/icons/Quiosque/" + urlIcone : null,
                    SecurityKey = QuiosqueFuncionalidadesHelper.GetSecurityKeyForItem(type)
                });
            }

            return listaFunc;
        }

        private static List<UserMenuItemViewModel> RemoveButtonsWithSecurity(List<UserMenuItemViewModel> listaFunc)
        {
            for (int i = 0; i < UserMenuItemViewModel.MaxItems; i++)
            {
                // At this point slots hold only buttons or null, so only buttons can be removed.
                // Each button is checked against the current operator using its own SecurityKey,
                // and a denied one is set to null.
                if (listaFunc[i] != null && !App.DOOperador.CanExecute(new string[] { listaFunc[i].SecurityKey }))
                {
                    listaFunc[i] = null;
                }
            }

            return listaFunc;
        }
        #endregion
    }
}
