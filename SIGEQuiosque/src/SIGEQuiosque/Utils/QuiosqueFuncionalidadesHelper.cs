/*
 * Maps kiosk feature types and menu option types to how the single-page app presents them: layout
 * expansion flags, hash route URLs, tile names, extra alert icons and security key names. Each
 * method is a stateless switch with a fallback for unlisted values. Every URL is "#" plus the path
 * from SPARoutePathsGetter, so it works as a client-side hash route. Only the MarcacaoRefeicao
 * route depends on runtime state, namely the SIGA integration parameter.
 */
using System;

namespace SIGEQuiosque.Utils
{
    public class QuiosqueFuncionalidadesHelper
    {
        /// <summary>
        /// At most one of the two flags is ever true. AlterarPin and ConsultarHorarioUtilizador set
        /// the first, ConsultarSaldoUtilizador and VerDocumentos set the second, and every other
        /// type gets (false, false).
        /// </summary>
        public static Tuple<bool, bool> ItemExpandVerticallyOrHorizontally(SIGE.Business.Enums.QuiosqueFuncionalidadesTipos tipo)
        {
            switch (tipo)
            {
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.AlterarPin:
                    return new Tuple<bool, bool>(true, false);
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.ConsultarSaldoUtilizador:
                    return new Tuple<bool, bool>(false, true);
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.ConsultarHorarioUtilizador:
                    return new Tuple<bool, bool>(true, false);
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.VerDocumentos:
                    return new Tuple<bool, bool>(false, true);
                default:
                    return new Tuple<bool, bool>(false, false);
            }
        }

        /// <summary>
        /// Feature tile target. ServicosSenhas opens UserMenu, and any feature not listed,
        /// including enum values added later, falls to ConsultaMediaRefeicoes.
        /// </summary>
        public static string GetURLPathForItem(SIGE.Business.Enums.QuiosqueFuncionalidadesTipos tipo)
        {
            switch (tipo)
            {
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.Carregamento:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.Comprar);
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.VendasComCartao:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.VendasComCartao);
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.AlterarPin:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.AlterarPin);
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.ConsultarMensagens:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.Mensagens);
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.MarcacaoRefeicao:
                    // The integration parameter is read on every call, so switching it changes the
                    // meal-booking route without rebuilding any menu data cached elsewhere.
                    if (SIGE.Business.Apps.App.Parametros.Integracao.IntegracaoSIGAActiva)
                    {
                        return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.RefeicoesSIGA);
                    }
                    else
                    {
                        return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.MarcarRefeicoes);
                    }
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.PedirDocumentos:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.PedirDocumentos);
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.ConsultarSaldoUtilizador:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.ConsultarSaldo);
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.ConsultarHorarioUtilizador:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.Horarios);
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.AssociarCartao:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.AssociarCartao);
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.ConsultarAcessos:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.Acessos);
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.FecharCaixa:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.FecharCaixa);
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.RegistoAssiduidade:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.Assiduidade);
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.VerDocumentos:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.ManualDocumentos);
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.ServicosSenhas:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.UserMenu);
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.ConsultarMovimentos:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.Movimentos);
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.ConsultarEmentas:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.Ementas);
                default:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.ConsultaMediaRefeicoes);
            }

           
        }
        /// <summary>
        /// Menu-option overload. Unlisted options fall back to UserMenu, the same target as
        /// Refeicoes. The option RegistoAssiduidade goes to route RegistoAssiduidade, while the
        /// feature of the same name goes to route Assiduidade.
        /// </summary>
        public static string GetURLPathForItem(SIGE.Business.Enums.QuiosqueMenuOpcoesTipos tipo)
        {
            switch (tipo)
            {
                case SIGE.Business.Enums.QuiosqueMenuOpcoesTipos.Standy:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.StandBy);
                case SIGE.Business.Enums.QuiosqueMenuOpcoesTipos.ComprarRefeicoes:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.MenuMeals);
                case SIGE.Business.Enums.QuiosqueMenuOpcoesTipos.EscolhaDaConta:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.EscolhaConta);
                case SIGE.Business.Enums.QuiosqueMenuOpcoesTipos.Refeicoes:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.UserMenu);
                case SIGE.Business.Enums.QuiosqueMenuOpcoesTipos.RegistoAssiduidade:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.RegistoAssiduidade);
                case SIGE.Business.Enums.QuiosqueMenuOpcoesTipos.TakeAway:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.TakeAway);
                case SIGE.Business.Enums.QuiosqueMenuOpcoesTipos.OperadorMenu:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.OperadorMenu);
                case SIGE.Business.Enums.QuiosqueMenuOpcoesTipos.OperadorMovimentos:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.OperadorMovimentos);
                case SIGE.Business.Enums.QuiosqueMenuOpcoesTipos.VendaDireta:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.VendaDireta);
                default:
                    return "#" + SIGE.Pages.Enums.SPARoutePathsGetter.GetPath(SIGE.Pages.Enums.QuiosqueRoutePaths.UserMenu);
            }
        }

        /// <summary>
        /// The name a function's tile, icon (icone_{name}.svg) and screen share (the screens' functionality bar and the menu's
        /// scripts read item-func-{name}); other functions keep their own name.
        /// </summary>
        public static string GetNomeFuncionalidade(SIGE.Business.Enums.QuiosqueFuncionalidadesTipos tipo)
        {
            switch (tipo)
            {
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.Carregamento: return "carregar";
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.VendasComCartao: return "comprar";
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.MarcacaoRefeicao: return "marcarrefeicoes";
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.ConsultarSaldoUtilizador: return "saldo";
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.ConsultarMovimentos: return "movimentos";
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.ConsultarAcessos: return "acessos";
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.ConsultarHorarioUtilizador: return "horario";
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.ConsultarMensagens: return "mensagens";
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.RegistoAssiduidade: return "assiduidade";
                // Unlisted types use their lower-cased enum name, for example AlterarPin gives
                // "alterarpin". A numeric value with no enum name makes GetName return null, and
                // ToLower then throws.
                default: return Enum.GetName(typeof(SIGE.Business.Enums.QuiosqueFuncionalidadesTipos), tipo).ToLower();
            }
        }

        /// <summary>
        /// Only messages and document requests have an extra alert icon; every other type returns
        /// null, which callers must handle.
        /// </summary>
        public static string GetURLExtraIconeName(SIGE.Business.Enums.QuiosqueFuncionalidadesTipos tipo)
        {
            switch (tipo)
            {
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.ConsultarMensagens:
                    return "icone_alerta_mensagens_1.svg";
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.PedirDocumentos:
                    return "icone_alerta_pedir_documentos.svg";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps each feature to its security key name. FecharCaixa, RegistoAssiduidade,
        /// ServicosSenhas and every unlisted type share "SemSeguranca".
        /// </summary>
        public static string GetSecurityKeyForItem(SIGE.Business.Enums.QuiosqueFuncionalidadesTipos tipo)
        {
            switch (tipo)
            {
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.VerDocumentos:
                    return "VerDocumentos";
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.ConsultarMensagens:
                    return "ConsultarMensagens";
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.PedirDocumentos:
                    return "PedirDocumentos";
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.Carregamento:
                    return "Carregamento";
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.VendasComCartao:
                    return "VendasComCartao";
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.AlterarPin:
                    return "AlterarPin";
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.MarcacaoRefeicao:
                    return "MarcacaoRefeicao";
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.ConsultarSaldoUtilizador:
                    return "ConsultarSaldoUtilizador";
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.ConsultarHorarioUtilizador:
                    return "ConsultarHorarioUtilizador";
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.ConsultarAcessos:
                    return "ConsultarAcessos";
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.FecharCaixa:
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.RegistoAssiduidade:
                case SIGE.Business.Enums.QuiosqueFuncionalidadesTipos.ServicosSenhas:
                default:
                    return "SemSeguranca";
            }
        }
    }
}
