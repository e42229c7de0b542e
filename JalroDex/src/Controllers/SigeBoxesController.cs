/*
 * Serves the box-menu reservation screens. Index and Detalhesbox first find the periods whose
 * ordering window contains the current time. Detalhesbox then lists today's boxes in those periods
 * with remaining stock, pickup hours, canteen, price, dishes and allergens, returned as a Kendo
 * data source. SaveReservas checks stock again, prices the box and issues a sale on the user's
 * current account. It then stores the reservation and a history row linked to the sale's document
 * line. In both Detalhesbox and SaveReservas, remaining stock is the box Quantidade minus the
 * summed Reservas of every reservation on that box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using SIGE.Business.Data;
using SIGE.Business.Data.Projections;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data2.Projections;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Documentos.Bases;
using SIGE.Business.Logica.Documentos.Faturacao;
using SIGE.Business.Types;
using SIGE.Pages.ViewModels.Gestor;
using Kendo.Mvc.Extensions;

namespace JalroDex.Controllers
{
    /// <summary>
    /// Every action reads the current user through UserID and works directly against App.DB2. The
    /// class has no fields, so nothing is shared between requests.
    /// </summary>
    public class SigeBoxesController : Controller
    {
        public ActionResult Index()
        {
            // Keeps only configurations whose HoraInicioEncomenda to HoraFimEncomenda range
            // contains the current time. Outside ordering hours, the refPeriodo list used below is
            // empty.
            List<DOBoxConfiguracao> boxConfigs = App.DB2.Query<DOBoxConfiguracao>().Where(DbFunctions.BetweenTime(DateTime.Now, "HoraInicioEncomenda", "HoraFimEncomenda")).ToList();

            DOUtilizador utilizador = DOUtilizador.GetById(this.UserID());
            // Counts the units this user has reserved on boxes dated today in the open periods.
            // The join condition Levantadas <> Reservas drops reservations whose units have all
            // been picked up.
            int totalReservas = App.DB2.Query<DOBox>()
                .InnerJoin<DOBoxReserva>("tblBoxReserva.refBox = tblBox.ID and tblBoxReserva.Levantadas <> tblBoxReserva.Reservas", "", true, true)
                .Where("tblBox.Data = @Data AND tblBoxReserva.refUtilizador = @UtilizadorID")
                .Parameters(new { UtilizadorID = utilizador.ID, Data = DateTime.Now.Date })
                .In<Int64>("tblBox.refPeriodo", boxConfigs.Select(o => o.refPeriodo).ToList())
                .Columns("SUM(tblBoxReserva.Reservas) as Reservas")
                .Scalar<int>();
            ViewBag.Reservas = totalReservas;

            return View("~/Views/Sigebox/Index.cshtml");
        }
        [JalroDex.Filters.MenuType(JalroDex.Enums.MainMenuTipos.SigeBox)]
        public ActionResult Detalhesbox([DataSourceRequest] DataSourceRequest request)
        {
            
            // Uses the same open-period lookup as Index. Here it gates the whole listing.
            List<DOBoxConfiguracao> boxConfigs = App.DB2.Query<DOBoxConfiguracao>().Where(DbFunctions.BetweenTime(DateTime.Now, "HoraInicioEncomenda", "HoraFimEncomenda")).ToList();
            // With no open period nothing can be ordered, so an empty grid result is returned and
            // none of the queries below run.
            if (boxConfigs.Count() == 0)
            {
                List<BoxList> emptyBoxList = new List<BoxList>();
                return Json(emptyBoxList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            else
            {
                DOUtilizador utilizador = DOUtilizador.GetById(this.UserID());

                
                // Unlike the count in Index, this join has no Levantadas condition, so fully
                // picked-up reservations are included in the total.
                int totalReservas = App.DB2.Query<DOBox>()
                .InnerJoin<DOBoxReserva>("tblBoxReserva.refBox = tblBox.ID", "", true, true)
                .Where("tblBox.Data = @Data AND tblBoxReserva.refUtilizador = @UtilizadorID")
                .Parameters(new { UtilizadorID = utilizador.ID, Data = DateTime.Now.Date })
                .In<Int64>("tblBox.refPeriodo", boxConfigs.Select(o => o.refPeriodo).ToList())
                .Columns("SUM(tblBoxReserva.Reservas) as Reservas")
                .Scalar<int>();


                ViewBag.Reservas = totalReservas;

                
                // Subquery of reserved units per box across all users. It is left-joined below
                // under the alias totais, so boxes with no reservation still produce a row.
                BaseQuery<DOBoxReserva> boxReservas = App.DB2.Query<DOBoxReserva>()
                        .Columns("refBox", "SUM(Reservas) as Reservas")
                        .GroupBy("refBox");

                // Produces one row per box dated today whose product has a meal schedule covering
                // today in an open period. Quantidade becomes remaining stock: for example, 10
                // made minus 7 reserved gives 3, and ISNULL counts an unreserved box as 0
                // reserved. Pickup hours come from the box's own pickup configuration. When that
                // configuration is missing or set to midnight, the period configuration's hours
                // are used instead.
                List<BoxList> AllBoxes = App.DB2.Query<DORefeicaoAgenda>()
                .InnerJoin<DOProduto>("tblProduto.ProdutoID = tblRefeicaoAgenda.refProduto", "", true, true)
                .InnerJoin<DOBox>("tblBox.refProduto = tblRefeicaoAgenda.refProduto AND tblBox.refPeriodo = tblRefeicaoAgenda.refPeriodo AND tblbox.Data = @Data", "", true, true)
                .LeftJoin<DOBoxLevantamentoConfiguracao>("tblBoxLevantamentoConfiguracao.ID = tblBox.refBoxLevantamentoConfiguracao", "", true, true)
                .LeftJoin<DOBoxReserva>(boxReservas, "totais", "totais.refBox = tblBox.ID")
                .InnerJoin<DOBoxConfiguracao>("tblBoxConfiguracao.refPeriodo = tblBox.refPeriodo", "", true, true)
                .LeftJoin<DOBoxConfiguracaoRefeitorio>("tblBoxConfiguracaoRefeitorio.refBoxConfiguracao = tblBoxConfiguracao.ID", "", true, true)
                .Columns("tblbox.ID as BoxID", "tblbox.refPeriodo", "tblbox.Quantidade - isnull(totais.Reservas, 0) as Quantidade", "tblbox.refProduto", "CASE WHEN tblBoxLevantamentoConfiguracao.HoraInicioLevantamento IS NULL OR CAST(tblBoxLevantamentoConfiguracao.HoraInicioLevantamento AS TIME) = '00:00:00' THEN tblBoxConfiguracao.HoraInicioLevantamento ELSE tblBoxLevantamentoConfiguracao.HoraInicioLevantamento END AS HoraInicioLevantamento",
                    "CASE WHEN tblBoxLevantamentoConfiguracao.HoraFimLevantamento IS NULL OR CAST(tblBoxLevantamentoConfiguracao.HoraFimLevantamento AS TIME) = '00:00:00' THEN tblBoxConfiguracao.HoraFimLevantamento ELSE tblBoxLevantamentoConfiguracao.HoraFimLevantamento END AS HoraFimLevantamento",
                    "tblProduto.Descricao as NomeAgenda", "tblbox.Data", "tblbox.refBoxLevantamentoConfiguracao",
                    "tblbox.refRefeitorio", "tblRefeicaoAgenda.ID as RefeicaoAgendaID",  "tblBoxConfiguracao.Preco as CustoBox", "tblBoxConfiguracao.TipoPreco", "tblBoxLevantamentoConfiguracao.refPosto", "tblBoxConfiguracaoRefeitorio.refRefeitorio as ConfigRefeitorioID")
                .Where("tblRefeicaoAgenda.Inicio <= @Data AND tblRefeicaoAgenda.Fim >= @Data AND tblbox.Quantidade != 0")
                .In<Int64>("tblRefeicaoAgenda.refPeriodo", boxConfigs.Select(o => o.refPeriodo).ToList())
                .Parameters(new { Data = DateTime.Now.Date })
                .Convert<BoxList>("_Converted")
                .ToList();

                // The SQL filter only excludes boxes made with zero quantity. This drops sold-out
                // ones as well: 10 made and 10 reserved leaves 0 and is removed.
                AllBoxes.RemoveAll(o => o.Quantidade <= 0);

                foreach (var box in AllBoxes)
                {
                    // The canteen name is taken first from the period's canteen configuration,
                    // then from the first canteen of the pickup post. If neither is set,
                    // Refeitorio keeps whatever the conversion produced.
                    if (box.ConfigRefeitorioID != 0)
                    {
                        box.Refeitorio = DORefeitorio.GetNome(box.ConfigRefeitorioID);
                    }
                    else if (box.refPosto != 0)
                    {
                        var refeitorio = DORefeitorio.GetRefeitoriosByPostoID(box.refPosto).FirstOrDefault();
                        if (refeitorio != null)
                        {
                            box.Refeitorio = DORefeitorio.GetNome(refeitorio.ID);
                        }
                    }
                    // TipoPreco 0 means CustoBox is the box's fixed price. Any other value treats
                    // CustoBox as a percentage discount on the product's normal price for this
                    // user.
                    if (box.TipoPreco == 0)
                    {
                        box.preco = box.CustoBox;
                    }
                    else
                    {
                        DORefeicaoAgenda refAgenda = DORefeicaoAgenda.GetRefeicaoAgendas(DateTime.Now, null, box.refPeriodo, box.refProduto).FirstOrDefault();
                        DOProduto produto = App.DB2.FindByKey<DOProduto>(box.refProduto);
                        decimal preco = produto.GetPrecoEValorDaMulta(null, null, false, utilizador, refAgenda, DateTime.Now).Preco;
                        // Example: a product price of 4.00 with CustoBox 25 gives valorBox 0.25,
                        // so the box price is 4.00 - 1.00 = 3.00. The percentage passes through
                        // double before going back to decimal.
                        double valorBox = (double)box.CustoBox.Value / 100;
                        preco = preco - (preco * (decimal)valorBox);
                        box.preco = preco;
                    }
                    // Returns the allergens of every dish slot set on this schedule entry, already
                    // ordered by Categoria.
                    var alergenicosRefeicao = GetAlergenicosRefeicao(box.RefeicaoAgendaID);

                    var alergenicosLista = new List<AlergenicosList>();
                    foreach (var alergenico in alergenicosRefeicao)
                    {
                        var categoria = alergenico.Categoria;
                        // Converts the numeric category into its AlergenicoCategorias member name
                        // for the client. A value with no matching member gives null.
                        var categoriaName = Enum.GetName(typeof(AlergenicoCategorias), categoria);

                        // Keeps one entry per Descricao. Because the source is ordered by
                        // Categoria, the first category met for a description is the one kept.
                        var exists = alergenicosLista.Any(a => a.Descricao == alergenico.Descricao);
                        if (!exists)
                        {
                            var alergenicoList = new AlergenicosList
                            {
                                Descricao = alergenico.Descricao,
                                Categoria = categoriaName,
                                Valor = alergenico.Valor
                            };
                            
                            alergenicosLista.Add(alergenicoList);
                        }
                    }
                    box.Alergenicos = alergenicosLista;
                    DORefeicaoAgenda refeicaoAgenda = App.DB2.FindByKey<DORefeicaoAgenda>(box.RefeicaoAgendaID);

                    // Slots map as follows: soup goes to Prato1, the two main dishes to Prato2 and
                    // Prato3, dessert to Prato4 and others to Prato5.
                    box.Prato1 = refeicaoAgenda.GetSopa();
                    box.Prato2 = refeicaoAgenda.GetPrato1();
                    box.Prato3 = refeicaoAgenda.GetPrato2();
                    box.Prato4 = refeicaoAgenda.GetSobremesa();
                    box.Prato5 = refeicaoAgenda.GetOutros();
                    const int maxLength = 50;
                    // A name longer than 50 characters is cut to 32. TruncateString keeps 29
                    // characters and appends three dots, so a 60-character soup name becomes 29
                    // characters plus "...". Names of 50 characters or fewer pass through
                    // unchanged.
                    box.Prato1 = box.Prato1.Length > maxLength ? TruncateString(box.Prato1, 32) : box.Prato1;
                    box.Prato2 = box.Prato2.Length > maxLength ? TruncateString(box.Prato2, 32) : box.Prato2;
                    box.Prato3 = box.Prato3.Length > maxLength ? TruncateString(box.Prato3, 32) : box.Prato3;

                }


                // ToDataSourceResult applies the grid request's paging, sorting and filtering to
                // the list in memory.
                return Json(AllBoxes.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Null or empty input is returned unchanged. Otherwise a value longer than maxLength
        /// becomes its first maxLength - 3 characters plus "...", which is exactly maxLength long.
        /// maxLength must be at least 3, or Substring throws.
        /// </summary>
        private string TruncateString(string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value)) return value;
            return value.Length > maxLength ? value.Substring(0, maxLength - 3) + "..." : value;
        }

        /// <summary>
        /// Collects allergens for every product in the menus scheduled for the given meal schedule
        /// entry. Only the first allergen record of each product is used, and products without a
        /// record add nothing.
        /// </summary>
        public List<Alergenico> GetAlergenicosMenu(long refRefeicaoAgenda)
        {
            List<Alergenico> alergenicos = new List<Alergenico>();

            var query = App.DB2.Query<DOMenuAgendaComponente>()
                .InnerJoin<DOMenuAgenda>("tblMenuAgenda.ID = tblMenuAgendaComponente.refMenuAgenda", "", true, true)
                .InnerJoin<DOMenu>("tblMenuAgenda.refMenu = tblMenu.ID", "", true, true)
                .Where("tblMenuAgenda.refRefeicaoAgenda = @refRefeicaoAgenda")
                .Parameters(new { refRefeicaoAgenda })
                .ToList();

            foreach (DOMenuAgendaComponente prod in query)
            {
                // A null refProduto becomes 0 through GetValueOrDefault before the lookup.
                DOProdutoAlergenicos prodAlergenicos = DOProdutoAlergenicos.GetByProduto(prod.refProduto.GetValueOrDefault()).FirstOrDefault();

                if (prodAlergenicos != null)
                {
                    alergenicos.AddRange(prodAlergenicos.GetAlergenicos());
                }
            }

            // Distinct removes duplicates as Alergenico equality defines them, and the result is
            // ordered by Categoria.
            var ae = alergenicos.Distinct().OrderBy(o => o.Categoria).ToList();


            return ae;
        }

        /// <summary>
        /// Gathers allergens from each of the five dish slots whose reference is set on the
        /// schedule entry. Empty slots are skipped, so an entry with no dishes yields an empty
        /// list.
        /// </summary>
        public List<Alergenico> GetAlergenicosRefeicao(long refRefeicaoAgenda)
        {
            var alergenicos = new List<Alergenico>();

            DORefeicaoAgenda agenda = App.DB2.FindByKey<DORefeicaoAgenda>(refRefeicaoAgenda);
            if (agenda.refEmentaPrato1 != null) alergenicos.AddRange(agenda.EmentaPrato1.GetAlergenicos());
            if (agenda.refEmentaPrato2 != null) alergenicos.AddRange(agenda.EmentaPrato2.GetAlergenicos());
            if (agenda.refEmentaSopa != null) alergenicos.AddRange(agenda.EmentaSopa.GetAlergenicos());
            if (agenda.refEmentaSobremesa != null) alergenicos.AddRange(agenda.EmentaSobremesa.GetAlergenicos());
            if (agenda.refEmentaOutros != null) alergenicos.AddRange(agenda.EmentaOutros.GetAlergenicos());

            // Duplicates are removed by Alergenico equality, then the list is sorted by Categoria.
            // Detalhesbox relies on this order when it deduplicates by description.
            var ae = alergenicos.Distinct().OrderBy(o => o.Categoria).ToList();
            return ae;
        }

        /// <summary>
        /// Runs in a fixed order: stock check, price, sale document, reservation row, history row.
        /// Each step runs only after the previous one succeeded. A failure returns a Result.Error
        /// JSON carrying its message and does not undo earlier steps.
        /// </summary>
        [HttpPost]
        public ActionResult SaveReservas(IvBoxReservas viewModel)
        {
            var utilizador = DOUtilizador.GetById(this.UserID());
            var selBox = App.DB2.FindByKey<DOBox>(viewModel.refBox);
            // Server-side values overwrite whatever the client sent for user, school year, tier
            // and establishment. refUtilizadorClasse is kept as received from the request.
            viewModel.refUtilizador = utilizador.UtilizadorID;
            viewModel.refAnoLectivo = DOAnoLectivo.GetIDAnoLectivoActivo();
            viewModel.refEscalao = utilizador.Escalao.EscalaoID;
            viewModel.refEstabelecimento = DOEstablecimento.GetAtual().ID;
            BaseQuery<DOBoxReserva> boxReservas = App.DB2.Query<DOBoxReserva>()
                    .Columns("refBox", "SUM(Reservas) as Reservas")
                    .GroupBy("refBox");
            // Computes remaining stock for this single box with the same formula as the listing. A
            // box with no reservations reports its full Quantidade.
            var max = App.DB2.Query<DOBox>()
                .Columns("tblBox.Quantidade - ISNULL(totais.Reservas, 0) AS QuantidadeDisponivel")
                .LeftJoin<DOBoxReserva>(boxReservas, "totais", "totais.refBox = tblBox.ID")
                .Where("tblBox.ID = @BoxID")
                .Parameters(new { BoxID = viewModel.refBox })
                .Scalar<int?>();

            // The listing the user chose from may no longer be current, so stock is read again
            // before anything is charged.
            if (max <= 0)
            {
                    return Json(Result.Error("Não há quantidade disponível para esta BoxMenu."));
            }
            else
            {
                // The request must ask for between 1 and max units. For example, with 3 left, 0 or
                // 4 is rejected.
                if (viewModel.Reservas <= 0 || viewModel.Reservas > max)
                {
                    return Json(Result.Error("Quantidade de reserva inválida."));
                }
                else
                {

                    // Uses the first configuration of the box's period for the pricing rule.
                    DOBoxConfiguracao boxConfig = App.DB2.FindByReference<DOBoxConfiguracao>("refPeriodo", selBox.refPeriodo).FirstOrDefault();
                    var utiConta = DOUtilizadorConta.GetByUserAndTipo(utilizador.UtilizadorID, UtilizadorContaTipos.ContaCorrente);
                    decimal preco = 0;
                    // Applies the same rule as Detalhesbox, but passes the user's tier and class
                    // to the price lookup and does the discount in decimal. A price of 4.00 with
                    // Preco 25 gives 4.00 - 4.00 * 0.25 = 3.00.
                    if (boxConfig.TipoPreco == 0)
                    {
                        preco = boxConfig.Preco;
                    }
                    else
                    {
                        DOProduto boxProduto = App.DB2.FindByKey<DOProduto>(selBox.refProduto);
                        DORefeicaoAgenda refAgenda = DORefeicaoAgenda.GetRefeicaoAgendas(DateTime.Now, null, selBox.refPeriodo, selBox.refProduto).FirstOrDefault();
                        preco = boxProduto.GetPrecoEValorDaMulta(utilizador.Escalao, utilizador.Classe, false, utilizador, refAgenda, DateTime.Now).Preco;
                        preco = preco - (preco * (boxConfig.Preco / 100));
                    }


                    // A single sale line for the box's product, charged to the current account.
                    // Both price fields carry the unit price.
                    var itens = new List<ItemVendaIV>
                    {
                        new ItemVendaIV
                        {
                            id = selBox.refProduto,
                            quantity = viewModel.Reservas,
                            tipoConta = UtilizadorContaTipos.ContaCorrente,
                            price = preco,
                            pricePerUnit = preco,
                        }
                    };

                    // Issues the sale for the user's current account. Its returned document
                    // supplies the line ID that the history row stores.
                    var faturaProforma = DocOperations.Venda(
                       utiConta, itens, null, "", false, null, null, null, false, null, false, null, false, false,
                        null, false, false, null, null, false, false, false, null, null, null, false, null, false
                        );

                    if (!faturaProforma.Ok) return Json(Result.Error(faturaProforma.Message));

                    else
                    {
                        // Levantadas and Anuladas start at 0, so all reserved units count as
                        // pending. CustoBox records the unit price charged.
                        var reserva = new DOBoxReserva
                        {
                            refBox = viewModel.refBox,
                            refUtilizador = viewModel.refUtilizador,
                            Reservas = viewModel.Reservas,
                            Levantadas = 0,
                            Anuladas = 0,
                            CustoBox = preco,
                            refEscalao = viewModel.refEscalao,
                            refUtilizadorClasse = viewModel.refUtilizadorClasse,
                            refEstabelecimento = viewModel.refEstabelecimento,
                            refAnoLectivo = viewModel.refAnoLectivo,
                        };

                        var res = App.DB2.Save<DOBoxReserva>(reserva);

                        if (!res.Ok)
                        {
                            return Json(Result.Error(res.Message));
                        }
                        else
                        {
                            

                            // The ID of the newly saved reservation, used to link the history row.
                            long refres = res.Value;
                            
                            // Takes the ID of the sale document's first line. This ties the
                            // history entry to the billing record.
                            var refLinhaDoc = faturaProforma.Value.DocumentoLinhaDocumentos?.Select(x => x.ID).FirstOrDefault();
                            DOBoxReservaHistorico reservasBoxHist = new DOBoxReservaHistorico
                            {
                                refBoxReserva = refres,
                                Data = DateTime.Now,
                                refDocumentoLinha = refLinhaDoc.Value,
                                Quantidade = viewModel.Reservas,

                            };

                            var resbox = App.DB2.Save<DOBoxReservaHistorico>(reservasBoxHist);

                            if (!resbox.Ok) {
                                return Json(Result.Error(resbox.Message));
                            }
                            else
                            {
                                return Json(Result.NewOk());
                            }


                        }
                        

                    }
                }
            }
        }

        /// <summary>
        /// Passes the chosen box's details from the list into the confirmation view through
        /// ViewBag. Nothing is read from the database.
        /// </summary>
        public ActionResult ConfCSigeBox(long boxid, string nomeAgenda, string horaInicio, string horaFim, int quantidade, decimal custo, string refeitorio)
        {
            ViewBag.BoxId = boxid;
            ViewBag.NomeAgenda = nomeAgenda;
            ViewBag.HoraInicioLevantamento = horaInicio;
            ViewBag.HoraFimLevantamento = horaFim;
            ViewBag.Quantidade = quantidade;
            ViewBag.CustoBox = custo;
            ViewBag.Refeitorio = refeitorio;
            return View("~/Views/Sigebox/_ConfReserva_SigeBox.cshtml");
        }

        public ActionResult showReservasPorUtilizador()
        {

            return View("~/Views/Sigebox/_ReservasPorUtl_SigeBox.cshtml");
        }
        /// <summary>
        /// Lists the user's reservations on boxes dated today that still have units to pick up. The
        /// preco value is the unit price stored when the reservation was made.
        /// </summary>
        public ActionResult GetReservasPorUtilizador([DataSourceRequest] DataSourceRequest request)
        {
            var utilizador = DOUtilizador.GetById(this.UserID());
            List<reservas> Boxes = App.DB2.Query<DOBoxReserva>()
                .InnerJoin<DOBox>("tblBox.ID = tblBoxReserva.refBox", "", true, true)
                .InnerJoin<DOProduto>("tblProduto.ProdutoID = tblbox.refProduto", "", true, true)
                .Where("tblBoxReserva.refUtilizador = @refUtilizador and tblBoxReserva.Levantadas != tblBoxReserva.Reservas and tblBox.Data = @Data")
                .Columns("tblProduto.Descricao as NomeAgenda", "tblBoxReserva.ID as BoxReservaID", "tblBoxReserva.Reservas as Quantidade", "tblBoxReserva.CustoBox as preco")
                .Parameters(new { refUtilizador = utilizador.ID, Data = DateTime.Now.Date }).Convert<reservas>("_Converted").ToList();



            return Json(Boxes.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }
}
