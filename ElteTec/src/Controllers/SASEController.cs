/*
 * Endpoints for escalões and for setting balances on a user's special accounts. The escalão
 * actions read levels and assign one to the user's enrolment in the active school year. The three
 * SetSaldo* actions all pass through SetSaldo, which accepts only the subsidy, manual-balance and
 * study-visit account types and creates the account if needed. Inside one transaction it then runs
 * a balance return on that account followed by a top-up of the given value.
 */
using ElteTec.Models;
using QuabeLor.Core.Types;
using QuabeLor.Core.WebApi;
using MioResources;
using NLog;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Data2.Projections;
using SIGE.Business.Enums;
using SIGE.Business.Logica;
using SIGE.Business.Logica.Documentos.Bases;
using SIGE.Business.Logica.PlataformaPagamentos;
using SIGE.Business.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Http;

namespace ElteTec.Controllers
{
    /// <summary>
    /// Both filters are declared on the class, so they apply to every action below.
    /// </summary>
    [GalmelioSecurity]
    [HttpsFilter]
    public class SASEController : ApiController
    {
        [HttpGet]
        public Result<ApiEscalao> GetEscalao(long id)
        {
            DOEscaloes escalao = DOEscaloes.ByID(id);
            if (escalao == null)
                return Result.Error<ApiEscalao>("Escalão não existe!");
            return Result.NewOk(new ApiEscalao()
            {
                ID = escalao.ID,
                Nome = escalao.Nome,
                ExternalID = escalao.ExternalID
            });
        }
        [HttpGet]
        public Result<List<ApiEscalao>> GetAllEscalao()
        {
            // EscalaoID is aliased to ID so that each row converts straight into ApiEscalao; an
            // empty table gives an empty list.
            List<ApiEscalao> escalaos = App.DB2.Query<DOEscaloes>()
                .Columns("EscalaoID as ID", "Nome", "ExternalID").Convert<ApiEscalao>()
                .ToList();
            return Result.NewOk(escalaos);
        }
        [HttpPost]
        public Result<bool> SetEscalao(long UtilizadorID, long EscalaoID)
        {
            DOUtilizador utilizadorSige = DOUtilizador.GetById(UtilizadorID);
            if (utilizadorSige == null)
                return Result.Error<bool>("Utilizador não existe!");
            DOEscaloes escalao = DOEscaloes.ByID(EscalaoID);
            if (escalao == null)
                return Result.Error<bool>("Escalão não existe!");
            // The level is stored on the enrolment for the currently active school year, not on
            // the user, so a user not enrolled that year is refused.
            DOUtilizadorAnoLectivo utilizadorMatricula =
                DOUtilizadorAnoLectivo.GetByAnoLectivo(utilizadorSige.ID, DOAnoLectivo.GetAnoLectivoActivo().ID);
            if (utilizadorMatricula == null)
                return Result.Error<bool>("Utilizador sem matricula!");

            utilizadorMatricula.refEscalao = escalao.ID;

            // A failed save returns its message as the error.
            Result<long> result = App.DB2.Save(utilizadorMatricula);
            if (!result.Ok)
                return Result.Error<bool>(result.Message);
            return Result.NewOk(true);
        }
        /// <summary>
        /// Atualiza valor na Conta "Subsidio Alimentação"
        /// </summary>
        /// <param name="UtilizadorID">ID utilizador</param>
        /// <param name="valor">Valor a carregar</param>
        [HttpPost]
        public Result<bool> SetSaldoSubsidio(long UtilizadorID, decimal valor)
        {
            return SetSaldo(UtilizadorID, UtilizadorContaTipos.SubsidioAlimentacao, valor);
        }
        /// <summary>
        /// Atualiza valor na Conta "Saldo Manual"
        /// </summary>
        /// <param name="UtilizadorID">ID utilizador</param>
        /// <param name="valor">Valor a carregar</param>
        [HttpPost]
        public Result<bool> SetSaldoManuais(long UtilizadorID, decimal valor)
        {
            return SetSaldo(UtilizadorID, UtilizadorContaTipos.SaldoManuais, valor);
        }
        /// <summary>
        /// Atualiza valor na Conta "Visita de Estudo"
        /// </summary>
        /// <param name="UtilizadorID">ID utilizador</param>
        /// <param name="valor">Valor a carregar</param>
        [HttpPost]
        public Result<bool> SetSaldoVisitasEstudo(long UtilizadorID, decimal valor)
        {
            return SetSaldo(UtilizadorID, UtilizadorContaTipos.VisitaEstudo, valor);
        }

        /// <summary>
        /// Shared by the three public SetSaldo* actions; any exception is logged and turned into an
        /// error Result carrying its message.
        /// </summary>
        private static Result<bool> SetSaldo(long UtilizadorID, UtilizadorContaTipos tipo, decimal valor)
        {
            try
            {
                var utilizador = DOUtilizador.GetById(UtilizadorID);
                if (utilizador == null)
                    return Result.Error<bool>("Utilizador não encontrado");
                // The type is checked again here, so only these three account types can be
                // changed, whichever caller passes it.
                if (tipo != UtilizadorContaTipos.SaldoManuais && tipo != UtilizadorContaTipos.SubsidioAlimentacao &&
                    tipo != UtilizadorContaTipos.VisitaEstudo)
                    return Result.Error<bool>("O tipo de conta não permite a operação!");

                // The account is created when missing, before and outside the transaction below.
                Result<DOUtilizadorConta> resultConta = utilizador.CriarContaSeNaoExistir(tipo);
                if (!resultConta.Ok)
                    return Result.Error<bool>(resultConta.Message);

                DOUtilizadorConta conta = resultConta.Value;

                // If either step fails, the method returns before scope.Complete(), so the scope
                // is disposed uncompleted and its transaction is not committed.
                using (System.Transactions.TransactionScope scope = App.DB2.GetTransationScope())
                {
                    // The account's balance return is dated now and runs before the top-up that
                    // loads the given value.
                    Result<DODocumento> result = DocOperations.RetornoSaldo(conta, DateTime.Now);
                    if (!result.Ok)
                    {
                        Log.Warn("SetSaldo | RetornarSaldo > " + result.Message);
                        return Result<bool>.Error(result.Message);
                    }

                    result = DocOperations.Carregamento(valor, conta);
                    if (!result.Ok)
                    {
                        Log.Warn("SetSaldo | Carregamento > " + result.Message);
                        return Result<bool>.Error(result.Message);
                    }

                    scope.Complete();
                }

                return Result<bool>.NewOk(true, "");
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                return Result.Error<bool>(ex.Message);
            }
        }
        /// <summary>
        /// Static logger, since SetSaldo is static.
        /// </summary>
        static readonly Logger Log = LogManager.GetCurrentClassLogger();
    }
}
