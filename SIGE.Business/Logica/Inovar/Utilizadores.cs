/*
 * Reads a user's accounts, a page of one account's document movements, the lines of a document and
 * a page of the user's access records, and copies each into the flat classes below.
 * GetUtilizadorContas and GetMovimentos both leave out the account kinds that
 * DOPlano.GetTiposContaOcultarPortal lists, so a hidden kind never shows a balance or any
 * movements. GetMovimentos first reads one page and then passes it to PlanoCCHelper.UpdateSaldo,
 * which fills in the balances. A movement's DocumentoID is the key GetDetalhesMovimento takes to
 * list that document's lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.Types;

namespace SIGE.Business.Logica.Inovar
{
    /// <summary>A user's accounts, their movements and the user's accesses, as the mobile app and Inovar read them.</summary>
    public static class Utilizadores
    {
        /// <summary>
        /// One account row. Tipo is the UtilizadorContaTipos value cast to int, and it is 0 when
        /// the stored kind is null.
        /// </summary>
        public class ApiUtilizadorConta
        {
            public long ID { get; set; }
            public int Tipo { get; set; }
            public string Descricao { get; set; }
            public decimal Saldo { get; set; }
        }

        /// <summary>
        /// This class implements ISaldoPlanoCC so that PlanoCCHelper.UpdateSaldo can set Saldo. The
        /// query never selects a Saldo column, so Saldo is only ever filled in afterwards.
        /// </summary>
        public class ApiMovimento : ISaldoPlanoCC
        {
            public long ID { get; set; }
            public string Descricao { get; set; }
            public string Operacao { get; set; }
            public decimal Valor { get; set; }
            public decimal Saldo { get; set; }
            public DateTime Data { get; set; }
            public long? DocumentoID { get; set; }
        }

        /// <summary>
        /// Total is not a stored column. It is computed in SQL from the line's totals, as
        /// GetDetalhesMovimento shows.
        /// </summary>
        public class ApiMovimentoDetalhe
        {
            public long ID { get; set; }
            public string Descricao { get; set; }
            public decimal Quantidade { get; set; }
            public decimal PrecoUnitario { get; set; }
            public decimal Total { get; set; }
        }

        /// <summary>
        /// Sentido and Autorizado are computed in SQL by GetAcessos. They are not columns of
        /// tblUtilizadorAcesso.
        /// </summary>
        public class ApiAcessos
        {
            public long ID { get; set; }
            public DateTime Data { get; set; }
            public string PontoAcesso { get; set; }
            public string Local { get; set; }
            public string Sentido { get; set; }
            public string Resultado { get; set; }
            public bool Autorizado { get; set; }
        }

        /// <summary>The user's accounts the portals show, with their balances.</summary>
        public static Result<List<ApiUtilizadorConta>> GetUtilizadorContas(long utilizadorID)
        {
            // The hidden kinds are loaded once and then used to filter every account of the user.
            var ocultas = DOPlano.GetTiposContaOcultarPortal();
            // The filter on the user runs in SQL, ordered by Tipo. Hidden kinds are dropped
            // afterwards in memory, and a null Tipo is checked as 0. Descricao is the enum
            // member's name, or the number as text when Tipo has no named member: an undefined
            // value 7 gives "7".
            var contas = App.DB2.Query<DOUtilizadorConta>().Where("refUtilizador = @Utilizador").Parameters(new { Utilizador = utilizadorID }).OrderBy("Tipo").ToList()
                .Where(c => !ocultas.Contains((int)c.Tipo.GetValueOrDefault()))
                .Select(c => new ApiUtilizadorConta { ID = c.ID, Tipo = (int)c.Tipo.GetValueOrDefault(), Descricao = Enum.GetName(typeof(UtilizadorContaTipos), c.Tipo) ?? c.Tipo.ToString(), Saldo = c.GetSaldo() })
                .ToList();
            // The result is always Ok. A user with no visible accounts gets an empty list, not an
            // error.
            return Result.NewOk(contas);
        }

        /// <summary>A page of the movements (of documents) of the user's account of that kind, newest first, with the balance after each.</summary>
        public static List<ApiMovimento> GetMovimentos(long utilizadorID, int tipoConta, int linesPerPage, int page)
        {
            // tipoConta is cast to the enum with no check that it names a defined kind.
            var conta = DOUtilizadorConta.GetByUserAndTipo(utilizadorID, (UtilizadorContaTipos)tipoConta);
            // When the account is missing, has no refPlano, or is of a hidden kind, the caller
            // gets an empty page rather than an error.
            if (conta == null || !conta.refPlano.HasValue || DOPlano.GetTiposContaOcultarPortal().Contains(tipoConta))
                return new List<ApiMovimento>();
            // Reads the plan entries of the account's plan joined to their documents, newest
            // first. PlanoCCID breaks ties between equal dates, so the order and the page
            // boundaries stay the same from one request to the next.
            var movimentos = DODocumento.GetDocumentosByConta(conta.refPlano.Value, (UtilizadorContaTipos)tipoConta)
                .Columns("tblPlanoCC.PlanoCCID as ID", "tblPlanoCC.Descricao", "tblDocumento.NomeDocumento as Operacao", "tblPlanoCC.Valor",
                         "tblPlanoCC.Data", "tblPlanoCC.refDocumento as DocumentoID")
                .OrderByDescending("tblPlanoCC.Data", "tblPlanoCC.PlanoCCID")
                .Page<ApiMovimento>(linesPerPage, page).ToList();
            // Saldo is filled in after paging, from this page and the plan refPlano. Cast and
            // ToList build a new list of the same objects, so the movements returned carry the
            // balances that were set.
            PlanoCCHelper.UpdateSaldo(movimentos.Cast<ISaldoPlanoCC>().ToList(), conta.refPlano.Value, true);
            return movimentos;
        }

        /// <summary>The lines of a movement's document.</summary>
        public static List<ApiMovimentoDetalhe> GetDetalhesMovimento(long documentoID)
        {
            // Each line's Total is TotalSemIva minus Total2SemIva plus TotalIva: 10 minus 2 plus
            // 1.84 gives 9.84. Lines are ordered by ID, and a document with no lines gives an
            // empty list.
            return App.DB2.Query<DODocumentoLinha>().Where("refDocumento = @Documento").Parameters(new { Documento = documentoID })
                .Columns("ID", "Descricao", "Quant as Quantidade", "PrecoUnitario", "TotalSemIva - Total2SemIva + TotalIva as Total")
                .OrderBy("ID").ToList<ApiMovimentoDetalhe>();
        }

        /// <summary>A page of the user's accesses, newest first.</summary>
        public static List<ApiAcessos> GetAcessos(long utilizadorID, int linesPerPage, int page)
        {
            // The left joins keep an access that has no point or place, leaving PontoAcesso or
            // Local null. InOut 1 reads as Entrada, 9 as Saída and any other value as Indefinido.
            // Autorizado is true only when TipoAcesso is 0.
            return App.DB2.Query<DOUtilizadorAcesso>()
                .LeftJoin<DOAcessoPonto>("tblUtilizadorAcesso.refPontoAcesso = tblAcessoPonto.AcessoPontoID")
                .LeftJoin<DOAcessoLocal>("tblUtilizadorAcesso.refLocal = tblAcessoLocal.ID")
                .Where("tblUtilizadorAcesso.refUtilizador = @Utilizador").Parameters(new { Utilizador = utilizadorID })
                .Columns("tblUtilizadorAcesso.UtilizadorAcessoID as ID", "tblUtilizadorAcesso.Data", "tblAcessoPonto.Nome as PontoAcesso", "tblAcessoLocal.Nome as Local",
                         "CASE InOut WHEN 1 THEN 'Entrada' When 9 THEN 'Saída' ELSE 'Indefinido' END as Sentido", "tblUtilizadorAcesso.Motivo as Resultado",
                         "tblUtilizadorAcesso.TipoAcesso = 0 as Autorizado")
                .OrderByDescending("tblUtilizadorAcesso.Data")
                .Page<ApiAcessos>(linesPerPage, page).ToList();
        }
    }
}
