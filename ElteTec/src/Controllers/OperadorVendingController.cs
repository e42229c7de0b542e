/*
 * Read-only endpoints for vending operators, all guarded by OperadorVendingSecurity on the class.
 * One lists the machines with their establishment. The other two list one machine's Status 30
 * documents joined to their lines, either after a known document ID or after a point in time.
 */
using ElteTec.Models;
using QuabeLor.Core.Types;
using NLog;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace ElteTec.Controllers
{
    [OperadorVendingSecurity]
    public class OperadorVendingController : ApiController
    {
        private Logger Log = LogManager.GetCurrentClassLogger();

        [HttpGet]
        public Result<List<ApiVendingMaquina>> Maquinas()
        {
            // The inner join leaves out machines without a matching establishment.
            var lst = App.DB2.Query<DOVending>()
                  .InnerJoin<DOEstablecimento>("tblEstablecimento.ID = tblVending.refEstablecimento")
                  .Columns("tblVending.VendingID as ID", "tblVending.Nome", "tblVending.Ativa", "tblEstablecimento.Nome as Estabelecimento")
                  .ToList<ApiVendingMaquina>();

            return Result.NewOk<List<ApiVendingMaquina>>(lst);
        }

        [HttpGet]
        public Result<List<ApiVendingMovimento>> MovimentosPorMaquina(long maquinaID, long ultimoMovimentoID)
        {
            // Rows are per document line, so a document with three lines gives three rows that
            // repeat the same DocumentoID and the same Valor taken from the document Total. The ID
            // comparison is strict: passing 100 returns documents from 101 up, so a caller can
            // pass the highest ID already received to poll for new movements.
            var lst = App.DB2.Query<DODocumento>()
                  .InnerJoin<DODocumentoLinha>("tblDocumentoLinha.refDocumento = tblDocumento.DocumentoID")
                  .Where("tblDocumento.Status = 30 AND tblDocumento.refVending = @MaquinaID AND tblDocumento.DocumentoID > @UltimoMovimentoID")
                  .Parameters(new { MaquinaID = maquinaID, UltimoMovimentoID = ultimoMovimentoID })
                  .Columns("tblDocumento.DocumentoID", "tblDocumento.refVending as MaquinaID", "tblDocumento.Data", "tblDocumento.Total as Valor", "tblDocumentoLinha.Referencia", "tblDocumentoLinha.Descricao")
                  .ToList<ApiVendingMovimento>();

            return Result.NewOk<List<ApiVendingMovimento>>(lst);
        }

        [HttpGet]
        public Result<List<ApiVendingMovimento>> MovimentosPorMaquinaApartirDe(long maquinaID, DateTime data)
        {
            // The Data comparison is strict, so a document stamped exactly at data is left out.
            // Rows are per line, as in MovimentosPorMaquina.
            var lst = App.DB2.Query<DODocumento>()
                  .InnerJoin<DODocumentoLinha>("tblDocumentoLinha.refDocumento = tblDocumento.DocumentoID")
                  .Where("tblDocumento.Status = 30 AND tblDocumento.refVending = @MaquinaID AND tblDocumento.Data > @Data")
                  .Parameters(new { MaquinaID = maquinaID, Data = data })
                  .Columns("tblDocumento.DocumentoID", "tblDocumento.refVending as MaquinaID", "tblDocumento.Data", "tblDocumento.Total as Valor", "tblDocumentoLinha.Referencia", "tblDocumentoLinha.Descricao")
                  .ToList<ApiVendingMovimento>();

            return Result.NewOk<List<ApiVendingMovimento>>(lst);
        }
    }
}
