/*
 * Serves account movements for the portal: paged lists of ledger entries for a user's account of a
 * given type, the details of a document, and an entry count. ByProcesso finds the user by process
 * number and refuses account types hidden from the portal. It then builds the tblPlanoCC query,
 * maps one page onto ApiMovimento and recomputes running balances. The other list action and the
 * detail action delegate to Utilizadores.
 */
using MagicAPI.Models;
using Magic;
using SIGE.Business.Data;
using System.Collections.Generic;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Logica.Autenticacao;
using SIGE.Business.Data.Projections;
using SIGE.Business.Enums;
using System.Linq;
using SIGE.Business.Logica;
using SIGE.Business.Types;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Logica.Inovar;

namespace MagicAPI.Controllers
{
    public class MovimentosController : System.Web.Http.ApiController
    {
        
        [ApiSecurity]
        [System.Web.Http.HttpGet]
        public List<Utilizadores.ApiMovimento> ByProcesso(long processo, int tipoConta, int linesPerPage, int page)
        {
            var res = new List<Utilizadores.ApiMovimento>();

            // Takes the first UtilizadorID for that process number as a nullable long. When
            // nothing matches, an empty list is returned.
            var utilizador = App.DB2.Query<DOUtilizador>().Where("Processo=@processo").Parameters(new { processo = processo }).Columns("UtilizadorID").ToValueList<long>("", true).FirstOrDefault();

            if (utilizador == null)
                return res;

            // Account types set to be hidden from the portal yield an empty list rather than an
            // error.
            var bloqueadas = DOPlano.GetTiposContaOcultarPortal();

            if (bloqueadas.Contains(tipoConta))
                return res;

            var conta = DOUtilizadorConta.GetByUserAndTipo(utilizador.Value, (UtilizadorContaTipos)tipoConta);

            BaseQuery<DOPlanoCC> query;

            // Type 4 reads movements by the account's plan, so it needs the user's account to
            // exist. Other types query by user and type directly and can run with conta null.
            if (tipoConta == 4) //Encarregado
            {
                if (conta == null)
                    return res;

                query = DOPlanoCC.GetByPlanoContaTipo(conta.refPlano.Value, (UtilizadorContaTipos)tipoConta);
            }
            else
            {
                query = DOPlanoCC.GetByUtilizadorTipoConta(utilizador.Value, (UtilizadorContaTipos)tipoConta);
            }

            // Saldo starts as the negated Valor, and entries with no document (refDocumento 0 or
            // NULL) show 'Lançamento' as Operacao. The aliases must match ApiMovimento properties.
            query = query.Columns("tblPlanoCC.PlanoCCID as ID",
                          "tblPlanoCC.Descricao",
                          "CASE WHEN  tblPlanoCC.refDocumento=0 OR tblPlanoCC.refDocumento is NULL " + 
                          " THEN 'Lançamento' ELSE tblDocumento.NomeDocumento END " + 
                          " as Operacao",
                          "tblPlanoCC.Valor",
                          "-Valor as Saldo",
                          "tblPlanoCC.Data",
                          "tblPlanoCC.refDocumento as DocumentoID");


            // The database page is fetched first and only then sorted by Data in memory, so the
            // ordering applies within the page, not across pages.
            var registos = query.Page<Utilizadores.ApiMovimento>(linesPerPage, page).OrderByDescending(p => p.Data).ToList();

            if (conta != null)
            {
                // Balances are recomputed only when the account exists, using its plan. Without an
                // account, each entry keeps the negated Valor as its Saldo.
                PlanoCCHelper.UpdateSaldo(registos.Cast<ISaldoPlanoCC>().ToList(), conta.refPlano.Value, true);
            }
            return registos;
        }

        [System.Web.Http.HttpGet]
        [ApiSecurity]
        public List<Utilizadores.ApiMovimento> ByUtilizadorID(long utilizadorID, int tipoConta, int linesPerPage, int page)
        {
            return Utilizadores.GetMovimentos(utilizadorID, tipoConta, linesPerPage, page);
        }
        
        [System.Web.Http.HttpGet]
        [ApiSecurity]
        public List<Utilizadores.ApiMovimentoDetalhe> DetalhesByMovimento(long documentoID)
        {
            return Utilizadores.GetDetalhesMovimento(documentoID);
        }


        [System.Web.Http.HttpGet]
        [ApiSecurity]
        public int TotalByUtilizadorID(long utilizadorID, int tipoConta)
        {
            var tipo = (UtilizadorContaTipos)tipoConta;

            // The query only confirms that the user exists; when nothing matches, the count is 0.
            var utilizador = App.DB2.Query<DOUtilizador>().Where("UtilizadorID=@utilizadorID").Parameters(new { utilizadorID = utilizadorID }).Columns("UtilizadorID").ToValueList<long>("", true).FirstOrDefault();

            if (utilizador == null)
                return 0;

            var bloqueadas = DOPlano.GetTiposContaOcultarPortal();

            if (bloqueadas.Contains(tipoConta))
                return 0;

            var conta = DOUtilizadorConta.GetByUserAndTipo(utilizador.Value, tipo);

            if (conta == null)
                return 0;

            var contaID = conta.refPlano.Value;

            // A missing user, a hidden type or a missing account all return 0 above. Otherwise the
            // documents on the account's plan for this type are counted.
            return DODocumento.GetDocumentosByConta(contaID, tipo).Columns("tblPlanoCC.PlanoCCID as ID").Count();
        }



        
    }
}
