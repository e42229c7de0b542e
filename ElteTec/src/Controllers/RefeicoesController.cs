/*
 * Web API endpoints for the external school-management integration: meals, second-copy cards, app
 * user info, a DGESTE-secured set for staff sync and access reports, and a ping. Security comes
 * from the attribute on each controller, so every action in it inherits the same check. Most
 * actions forward directly to business classes. The ones with their own logic are menu batching,
 * booked-meal trimming, user lookup with token issuing, terminal permissions, collaborator removal
 * and the biometric query.
 */
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using QuabeLor.Core.WebApi;
using SIGE.Business.Apps;
using SIGE.Business.Apps.Security;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.Logica.Inovar;
using static SIGE.Business.Logica.Inovar.Refeicoes;
using SIGE.Business.Logica.Refeicoes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace ElteTec.Controllers
{
    /// <summary>
    /// Every action here passes the InovarSecurity check and is a thin wrapper over the static
    /// Refeicoes logic.
    /// </summary>
    [InovarSecurity]
    public class RefeicoesController : ApiController
    {
        [HttpGet]
        public List<ApiRefeicao> EntreDatas(DateTime inicio, DateTime fim, long utilizadorID)
        {
            return Refeicoes.EntreDatas(inicio, fim, utilizadorID);
        }

        /// <summary>
        /// refeitorioID is checked by ParameterValidation with FilterTypes.GreaterThan before the
        /// body runs; the other ids get no such check.
        /// </summary>
        [HttpGet]
        public ApiEmenta Ementa(DateTime data, long utilizadorID, long periodoID, long produtoID, [ParameterValidation(FilterTypes.GreaterThan)] long refeitorioID)
        {
            return Refeicoes.Ementa(data, utilizadorID, periodoID, produtoID, refeitorioID);
        }

        /// <summary>
        /// Makes one Refeicoes.Ementa call per request item, in order, so each result index matches
        /// its request index. A null or empty list gives an empty result rather than an error.
        /// </summary>
        [HttpPost]
        public List<Models.ApiEmentasDoDia> EmentasDoDia(List<Models.ApiEmentaDoDia> ementasDoDia)
        {
            List<Models.ApiEmentasDoDia> result = new List<Models.ApiEmentasDoDia>();
            if (ementasDoDia == null || !ementasDoDia.Any()) return result;

            foreach (Models.ApiEmentaDoDia edd in ementasDoDia)
            {
                result.Add(new Models.ApiEmentasDoDia()
                {
                    PeriodoName = edd.PeriodoName,
                    ProdutoName = edd.ProdutoName,
                    RefeitorioName = edd.RefeitorioName,
                    Ementa = Refeicoes.Ementa(edd.Data, edd.UtilizadorID, edd.PeriodoID, edd.ProdutoID, edd.RefeitorioID),
                });
            }

            return result;
        }

        [HttpPost]
        public Result Marcar(long utilizadorID, [FromBody] List<RefeicoesInfo> items)
        {
            return Refeicoes.Marcar(utilizadorID, items);
        }

        [HttpGet]
        public List<ApiPeriodoInfo> Periodos()
        {
            return Refeicoes.GetPeriodos();
        }

        [HttpGet]
        public List<ApiRefeicaoMarcada> RefeicoesMarcadas(DateTime inicio, DateTime fim, long utilizadorID)
        {
            return Refeicoes.GetRefeicoesMarcadas(inicio, fim, utilizadorID);
        }

        /// <summary>
        /// Lists, from inicio up to the end of the active school year, only the days with booked or
        /// consumed meals. Each day is cut down to its active agendas and true-flagged canteens. An
        /// active school year with an end date must exist.
        /// </summary>
        [HttpGet]
        public List<ApiRefeicao> RefeicoesMarcadasLista(DateTime inicio, long utilizadorID)
        {
            DOAnoLectivo ano = DOAnoLectivo.GetAnoLectivoActivo();

            // When inicio is already past the active year's end, the end moves one year later so
            // the range is not empty. For example, a year ending in July with inicio in September
            // of that calendar year queries up to July of the next year.
            if (ano.Fim.Value.Date < inicio.Date) ano.Fim = ano.Fim.Value.AddYears(1);

            return Refeicoes.EntreDatas(inicio, ano.Fim.Value, utilizadorID)
                .Where(x => x.Marcadas > 0 || x.Consumidas > 0)
                .Select(x =>
                {
                    // An index loop is used because agendas are removed in place. The --i after
                    // Remove keeps the element that slides into slot i from being skipped.
                    for(int i=0; i < x.Agendas.Count; ++i)
                    {
                        ApiRefeicaoAgenda ra = x.Agendas[i];
                        if (ra == null) continue;
                        // Keeps only canteens whose Value flag is true.
                        ra.Refeitorios = ra.Refeitorios.Where(r => r.Value).ToList();
                        // Drops agendas with neither booked nor consumed meals, so every agenda
                        // left shows activity; null entries stay as they are.
                        if(ra.Marcadas == 0 && ra.Consumidas == 0)
                        {
                            x.Agendas.Remove(ra);
                            --i;
                        }
                    }

                    return x;
                } )
                .ToList();
        }
    }

    /// <summary>
    /// Second-copy card endpoints, all passed to the SegundaVia logic, with Consulta as the origin
    /// for requests made through this API.
    /// </summary>
    [InovarSecurity]
    public class CartaoController : ApiController
    {
        [HttpPost]
        public Result<long> CriarSegundaViaCartao(long utilizadorID)
        {
            return SIGE.Business.Logica.Cartoes.SegundaVia.CriarSegundaViaCartaoInovarConsulta(utilizadorID);
        }

        [HttpPost]
        public Result CancelarSegundaViaCartao(long idSegundaVia)
        {
            return SIGE.Business.Logica.Cartoes.SegundaVia.CancelarSegundaViaCartao(idSegundaVia);
        }

        [HttpGet]
        public Result<List<Models.ApiSegundaVia>> GetListaSegundaVia(long utilizadorID, DateTime? inicio = null, DateTime? fim = null)
        {
            return Result.NewOk(SIGE.Business.Logica.Cartoes.SegundaVia.GetListaSegundaViaInovarConsulta(utilizadorID, inicio, fim).ToList<Models.ApiSegundaVia>());
        }

        [HttpGet]
        public Result<bool> PossoCriarSegundaViaCartao(long utilizadorID, DateTime? inicio = null, DateTime? fim = null)
        {
            return SIGE.Business.Logica.Cartoes.SegundaVia.PossoCriarSegundaViaCartao(utilizadorID, SegundaViaOrigem.Consulta, inicio, fim);
        }

        /// <summary>
        /// The price is that of the product set as the second-copy card product in the general
        /// parameters, read for the user's fee band by ProdutosHelper.
        /// </summary>
        [HttpGet]
        public Result<decimal?> GetPrecoProdutoSegundaViaCartao(long utilizadorID)
        {
            return Helpers.ProdutosHelper.GetPrecoProduto(utilizadorID, App.Parametros.Gerais.ProdutoSegundaViaCartao);
        }
    }

    [InovarSecurity]
    public class UtilizadoresAppController : ApiController
    {
        /// <summary>
        /// Users that cannot be resolved, including blank ids, are left out without any per-id
        /// error, so the result can be shorter than the input. externalIds must not be null.
        /// </summary>
        [HttpPost]
        public Result<List<Models.ApiUtilizadorMagic>> GetUsersInfo(List<string> externalIds)
        {
            List<Models.ApiUtilizadorMagic> list = new List<Models.ApiUtilizadorMagic>();

            foreach (string s in externalIds)
            {
                var res = GetUserInfo_Implementation(s);
                if (res.Ok) list.Add(res.Value);
            }

            return Result<List<Models.ApiUtilizadorMagic>>.NewOk(list);
        }

        /// <summary>
        /// Like GetUsersInfo, but each student uses the Processo/NIF fallback search when the
        /// external id is unknown; failures are dropped from the list.
        /// </summary>
        [HttpPost]
        public Result<List<Models.ApiUtilizadorMagic>> GetUsersInfoV2(List<Models.AlunosInovarInfo> alunosInovarInfo)
        {
            List<Models.ApiUtilizadorMagic> list = new List<Models.ApiUtilizadorMagic>();

            foreach(Models.AlunosInovarInfo alunoInfo in alunosInovarInfo)
            {
                var res = GetUserInfo_ImplementationV2(alunoInfo.ExternalID, alunoInfo.NIF, alunoInfo.Processo, true);
                if (res.Ok) list.Add(res.Value);
            }

            return Result<List<Models.ApiUtilizadorMagic>>.NewOk(list);
        }

        /// <summary>
        /// Looks up by external id only, with the fallback search disabled; a failed lookup Result
        /// is returned as it is.
        /// </summary>
        [HttpGet]
        public Result<Models.ApiUtilizadorMagic> GetUserInfoV2_Docente(string externalId)
        {
            var res = GetUserInfo_ImplementationV2(externalId, null, 0, false);
            if (!res.Ok) return res;
            Models.ApiUtilizadorMagic apiUtilizador = res.Value;
            return Result<Models.ApiUtilizadorMagic>.NewOk(apiUtilizador);
        }

        [HttpPost]
        public Result GetUserInfo(string externalId)
        {
            return GetUserInfo_Implementation(externalId);
        }

        class UtilizadorHelper
        {
            public long UtilizadorID { get; set; }
            public string NContribuinte { get; set; }
            public string ExternalID { get; set; }
            public string MyBrivozaID { get; set; }
        }

        /// <summary>
        /// Resolves a user by external id and builds its app profile with a fresh token pair. A
        /// blank id and an unknown id give the same Autenticação inválida error.
        /// </summary>
        private Result<Models.ApiUtilizadorMagic> GetUserInfo_Implementation(string externalId)
        {
            if (string.IsNullOrWhiteSpace(externalId))
                return Result<Models.ApiUtilizadorMagic>.Error("Autenticação inválida");

            DOUtilizador utilizador = DOUtilizador.GetByExternalID(externalId);

            if(utilizador == null)
            {
                return Result<Models.ApiUtilizadorMagic>.Error("Autenticação inválida");
            }

            DateTime? validade = null;
            DOCartao cartao = utilizador.CartaoAtivo;
            // Validity is reported only when the active card has ValidadeActiva equal to true; a
            // null flag leaves it null.
            if (cartao != null && cartao.ValidadeActiva == true)
                validade = cartao.DataValidade;

            Models.ApiUtilizadorMagic apiUtilizador = new Models.ApiUtilizadorMagic()
            {
                ExternalId = externalId,
                ID = utilizador.ID,
                ValidadeCartao = validade,
                CardNumber = cartao?.CardNumber,
                TipoRefeicoes = (App.Parametros.Integracao.IntegracaoSIGAActiva) ? Models.TipoRefeicoes.EmentasPorTipoRefeicao : Models.TipoRefeicoes.EmentasPorRefeitorio,
                Jwt = CreateJwt(utilizador.ID)
            };

            return Result<Models.ApiUtilizadorMagic>.NewOk(apiUtilizador);
        }

        /// <summary>
        /// Differs from GetUserInfo_Implementation only in the fallback. When the external id is
        /// unknown and pesquisaPorProcessoNifAndTipo is true, the user is searched by process
        /// number and NIF among the Aluno group type.
        /// </summary>
        private Result<Models.ApiUtilizadorMagic> GetUserInfo_ImplementationV2
            (string externalId, 
            string nif,
            long processo,
            bool pesquisaPorProcessoNifAndTipo)
        {
            if (string.IsNullOrWhiteSpace(externalId))
                return Result<Models.ApiUtilizadorMagic>.Error("Autenticação inválida");

            DOUtilizador utilizador = DOUtilizador.GetByExternalID(externalId);

            if(utilizador == null && pesquisaPorProcessoNifAndTipo)
            {
                utilizador = DOUtilizador.GetByProcessoAndNIFAndTipo(
                    processo,
                    nif,
                    SIGE.Business.Enums.UtilizadorGrupoTipos.Aluno
                );
            }

            if (utilizador == null)
                return Result<Models.ApiUtilizadorMagic>.Error("Autenticação inválida");

            DateTime? validade = null;
            DOCartao cartao = utilizador.CartaoAtivo;
            if (cartao != null && cartao.ValidadeActiva == true)
                validade = cartao.DataValidade;

            // ExternalId stays the requested id even when the user was found by process and NIF.
            Models.ApiUtilizadorMagic apiUtilizador = new Models.ApiUtilizadorMagic()
            {
                ExternalId = externalId,
                ID = utilizador.ID,
                ValidadeCartao = validade,
                CardNumber = cartao?.CardNumber,
                TipoRefeicoes = (App.Parametros.Integracao.IntegracaoSIGAActiva) ? Models.TipoRefeicoes.EmentasPorTipoRefeicao : Models.TipoRefeicoes.EmentasPorRefeitorio,
                Jwt = CreateJwt(utilizador.ID)
            };

            return Result<Models.ApiUtilizadorMagic>.NewOk(apiUtilizador);
        }

        [HttpGet]
        public Result<List<SIGE.Business.Logica.Inovar.Utilizadores.ApiUtilizadorConta>> GetUtilizadorContas(long utilizadorId)
        {
            return SIGE.Business.Logica.Inovar.Utilizadores.GetUtilizadorContas(utilizadorId);
        }

        [HttpGet]
        public List<SIGE.Business.Logica.Inovar.Utilizadores.ApiMovimento> GetMovimentos(long utilizadorID, int tipoConta, int linesPerPage, int page)
        {
            return SIGE.Business.Logica.Inovar.Utilizadores.GetMovimentos(utilizadorID, tipoConta, linesPerPage, page);
        }

        [HttpGet]
        public List<SIGE.Business.Logica.Inovar.Utilizadores.ApiMovimentoDetalhe> GetDetalhesMovimento(long documentoID)
        {
            return SIGE.Business.Logica.Inovar.Utilizadores.GetDetalhesMovimento(documentoID);
        }

        /// <summary>
        /// True only when the document exists and its refUtilizador equals userId.
        /// </summary>
        private bool PodeImprimirDocumento(long userId, long id)
        {
            DODocumento doc = DODocumento.GetByID(id);
            if (doc == null || doc.refUtilizador != userId)
                return false;

            return true;
        }

        /// <summary>
        /// Both tokens are built from one UtcNow tick count and the user id as a string, so they
        /// are issued as a matching pair.
        /// </summary>
        private Models.Jwt CreateJwt(long utilizadorID)
        {
            long ticks = DateTime.UtcNow.Ticks;

            return new Models.Jwt()
            {
                Token = IntegracoesDeDados.Logica.Inovar.AppDalraBex.CreateJwt(utilizadorID.ToString(), "0", ticks),
                RefreshToken = IntegracoesDeDados.Logica.Inovar.AppDalraBex.CreateRefreshToken(utilizadorID.ToString(), ticks)
            };
        }

        [HttpGet]
        public List<SIGE.Business.Logica.Inovar.Utilizadores.ApiAcessos> GetAcessos(long utilizadorID, int linesPerPage, int page)
        {
            return SIGE.Business.Logica.Inovar.Utilizadores.GetAcessos(utilizadorID, linesPerPage, page);
        }

        [HttpGet]
        public decimal? GetSaldoNormal(long utilizadorID)
        {
            return DOUtilizadorConta.GetSaldoNormal(utilizadorID);
        }
    }

    /// <summary>
    /// Endpoints behind DGESTESecurity, keyed by external ids: staff import, terminal admin rights,
    /// collaborator removal, access and biometric reports.
    /// </summary>
    [DGESTESecurity]
    public class DGESTEController : ApiController
    {
        /// <summary>
        /// Returns Ok with a fixed text, letting a caller check that it reaches the API through
        /// DGESTESecurity.
        /// </summary>
        [HttpGet]
        public Result Test()
        {
            return Result.NewOk("Ok");
        }

        [HttpPost]
        public Result<List<string>> ImportarAlunos(List<IntegracoesDeDados.Logica.Inovar.Models.InovarUtilizador> alunos)
        {
            List<string> res = new List<string>();

            return Result.NewOk(res);
        }

        /// <summary>
        /// A new SincronizarInovar is made per call and its import result is returned unchanged;
        /// ImportarFuncionarios works the same way.
        /// </summary>
        [HttpPost]
        public Result<List<IntegracoesDeDados.Logica.Inovar.Models.ResultInovarUtilizador>> ImportarDocentes(List<IntegracoesDeDados.Logica.Inovar.Models.InovarUtilizador> docentes)
        {
            IntegracoesDeDados.Logica.Inovar.SincronizarInovar service = new IntegracoesDeDados.Logica.Inovar.SincronizarInovar();
            return service.ImportarDocentes(docentes);
        }

        [HttpPost]
        public Result<List<IntegracoesDeDados.Logica.Inovar.Models.ResultInovarUtilizador>> ImportarFuncionarios(List<IntegracoesDeDados.Logica.Inovar.Models.InovarUtilizador> funcionarios)
        {
            IntegracoesDeDados.Logica.Inovar.SincronizarInovar service = new IntegracoesDeDados.Logica.Inovar.SincronizarInovar();
            return service.ImportaFuncionarios(funcionarios);
        }

        /// <summary>
        /// Sets or clears the terminal admin flag on the user's custom record. When the user has
        /// none, a new record linked to the user's ID is created and saved through the same call.
        /// </summary>
        [HttpPost]
        public Result PermissaoTerminais(string externalID, bool administrador)
        {
            DOUtilizador utilizador = DOUtilizador.GetByExternalID(externalID);
            if (utilizador == null)
                return Result.Error("Utilizador não encontrado");

            DOCustomUtilizador customUtilizador = utilizador.CustomUtilizador;
            if (customUtilizador == null)
            {
                customUtilizador = new DOCustomUtilizador();
                customUtilizador.refUtilizador = utilizador.ID;
            }

            customUtilizador.ZKTecoAdmin = administrador;

            return App.DB2.Save(customUtilizador);
        }

        /// <summary>
        /// Deletes the user's group memberships first and then its access-rule links, one row at a
        /// time, before handing the user id to OfuscarUtilizador. The user record itself is not
        /// deleted here.
        /// </summary>
        [HttpPost]
        public Result ApagarColaborador(string externalID)
        {
            DOUtilizador utilizador = DOUtilizador.GetByExternalID(externalID);
            if (utilizador == null)
                return Result.Error("Utilizador não encontrado");

            utilizador.Grupos.ForEach(o => App.DB2.Delete<DOUtilizadorGrupos>(o.ID));
            utilizador.AcessoRegraUtilizadorUtilizadors.ForEach(o => App.DB2.Delete<DOAcessoRegraUtilizador>(o.ID));

            return SIGE.Business.Logica.Utilizadores.UtilizadorHelper.OfuscarUtilizador(utilizador.ID);
        }

        [HttpPost]
        public List<Models.ApiAcesso> AssiduidadeByExternalIds([FromBody] Models.ApiAcessoRequest request)
        {
            // A null body gives an empty list rather than an error.
            if (request == null)
                return new List<Models.ApiAcesso>();

            SIGE.Business.Logica.Acessos.ConsultaDeAcessos service = new SIGE.Business.Logica.Acessos.ConsultaDeAcessos();
            // Rows are copied into ApiAcesso field by field; nothing is filtered or sorted here.
            var _acessos = service.ListaDeAcessos(request.ExternalIDS, request.De, request.Ate);

            return _acessos.Select(x => new Models.ApiAcesso()
            {
                Data = x.Data,
                PontoAcesso = x.PontoAcesso,
                ID = x.ID,
                Local = x.Local,
                Sentido = x.Sentido,
                Resultado = x.Resultado,
                Autorizado = x.Autorizado,
                UtilizadorExternalID = x.UtilizadorExternalID,
                CodigoEscolaMISI = x.CodigoEscolaMISI,
            })
                .ToList();
        }

        [HttpPost]
        public List<Models.ApiBiometria> GetBiometriaUtilizadores([FromBody] Models.ApiBiometriaRequest request)
        {
            if (request == null) return new List<Models.ApiBiometria>();

            // ExternalIDS must not be null. Blank ids are removed, and when none remain no query
            // is run.
            List<string> externalIDS = request.ExternalIDS.ToList().FindAll(x => !string.IsNullOrWhiteSpace(x));
            if(!externalIDS.Any()) return new List<Models.ApiBiometria>();


            // Because of the inner join, users without a biometric row are absent from the result
            // rather than returned with all flags false. Each CASE yields 1 only for a non-null
            // value longer than one character, so a one-character value counts as no template.
            var result = App.DB2.Query<DOZKTecoUtilizador>()
                .InnerJoin<DOUtilizador>("tblZKTecoUtilizador.refUtilizador=tblUtilizador.UtilizadorID")
                .In("tblUtilizador.ExternalID", externalIDS)
                .Columns(new[] {
                    "tblUtilizador.ExternalID as ExternalID",
                    "tblZKTecoUtilizador.UpdateTime as UpdateTime",
                    "CASE WHEN tblZKTecoUtilizador.Fingerprint IS NULL OR LEN(tblZKTecoUtilizador.Fingerprint) <= 1 THEN CAST(0 as BIT) ELSE CAST(1 as BIT) END AS haveFingerprint",
                    "CASE WHEN tblZKTecoUtilizador.Face IS NULL OR LEN(tblZKTecoUtilizador.Face) <= 1 THEN CAST(0 as BIT) ELSE CAST(1 as BIT) END AS haveFace",
                    "CASE WHEN tblZKTecoUtilizador.Palm IS NULL OR LEN(tblZKTecoUtilizador.Palm) <= 1 THEN CAST(0 as BIT) ELSE CAST(1 as BIT) END AS havePalm",
                    "CASE WHEN tblZKTecoUtilizador.VlFace IS NULL OR LEN(tblZKTecoUtilizador.VlFace) <= 1 THEN CAST(0 as BIT) ELSE CAST(1 as BIT) END AS haveVlFace"
                 })
                .ToList<Models.ApiBiometria>();

            return result;
        }

        [HttpPost]
        public Result<List<string>> ImportarHorarios(List<IntegracoesDeDados.Logica.Inovar.Models.InovarHorarioUtilizador>horarios)
        {
            List<string> res = new List<string>();

            return Result.NewOk(res);
        }
    }

    /// <summary>
    /// Ping sits behind both InovarSecurity and HttpsFilter, so a true reply shows the request
    /// passed both filters.
    /// </summary>
    [InovarSecurity]
    [HttpsFilter]
    public class InfoController : ApiController
    {
        [HttpGet]
        public bool Ping()
        {
            return true;
        }
    }
}
