using ElteTec.Models;
using IntegracoesDeDados.Logica.Inovar;
using QuabeLor.Core.Types;
using QuabeLor.Core.WebApi;
using NLog;
using SIGE.Business.Data;
using SIGE.Business.Logica.Inovar;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using IntegracoesDeDados.Logica.Inovar.Models;
using SIGE.Business.Enums;
using System;
using QuabeLor.Core.Utils;
using SIGE.Business.Apps;

namespace ElteTec.Controllers
{
    [InovarSecurity]
    [HttpsFilter]
    public class BrivozaController : ApiController
    {
        private Logger Log = LogManager.GetCurrentClassLogger();

        [HttpPost]
        public Result UpdateMyBrivozaID(List<AlunosInovar> alunosInovar)
        {
            // A null or empty list answers Ok with an empty string instead of an error list.
            if (alunosInovar == null || !alunosInovar.Any()) return Result.NewOk("");

            var errors = new List<AlunosInovar>();
            // Entries are grouped by user type, and each pass loops over the current group only.
            foreach (var alunos in alunosInovar.GroupBy(x => x.TipoUtilizador))
            {
                // A null user type falls back to the enum default through GetValueOrDefault.
                var tipoInovar = alunos.First().TipoUtilizador.GetValueOrDefault();
                var tipo = SincronizarInovarService.TipoUtilizadorInovarParaTipoUtilizadorSige(tipoInovar);

                // NIFs are collected from the current group and deduplicated.
                var allNIFs = alunos.Where(x => !string.IsNullOrWhiteSpace(x.NIF)).Select(x => x.NIF).Distinct().ToList();

                var externalIDsBrivoza = GetExternalIDsByTipoAndNIFs(tipo, allNIFs).ToLookup(k => k.NContribuinte);
                // If no user matches, every entry of the group is reported and the next group is processed.
                if (externalIDsBrivoza == null || !externalIDsBrivoza.Any()) { errors.AddRange(alunos); continue; }

                foreach (var aluno in alunos)
                {
                    // Each entry needs a NIF, an ExternalID and a MyBrivozaID; missing any of
                    // these marks it as an error.
                    if (string.IsNullOrWhiteSpace(aluno.NIF) || string.IsNullOrWhiteSpace(aluno.ExternalID) || string.IsNullOrWhiteSpace(aluno.MyBrivozaID))
                    {
                        errors.Add(aluno);
                        continue;
                    }

                    //Se nao tem o ExternalID ou MyBrivozaID, dá erro. (Não deixa criar para dados que já estavam)
                    var helper = externalIDsBrivoza[aluno.NIF].FirstOrDefault();
                    // The stored ExternalID must match the sent one for the same NIF, so a NIF
                    // alone cannot link an account to a different user. Only the first match for a
                    // NIF is checked.
                    if (helper == null || helper.ExternalID != aluno.ExternalID)
                    {
                        errors.Add(aluno);
                        continue;
                    }

                    var myBrivozaID = helper.MyBrivozaID;
                    if (!string.IsNullOrEmpty(myBrivozaID))
                    {
                        //Se está tudo ok, não faz nda
                        if (myBrivozaID == aluno.MyBrivozaID) continue;

                        //Se é diferente, então tem que atualizar
                        var res = App.DB2.UpdateProperties<DOUtilizadorMyBrivoza>(new { aluno.MyBrivozaID }, "refUtilizador =" + helper.UtilizadorID);
                        // A failed update is reported but the loop continues with the next entry.
                        if (!res.Ok) errors.Add(aluno);
                        continue;
                    }

                    //Se não existe, cria
                    var utilizadorMC = new DOUtilizadorMyBrivoza() { refUtilizador = helper.UtilizadorID, MyBrivozaID = aluno.MyBrivozaID };
                    var result = App.DB2.Save(utilizadorMC);
                    if (!result.Ok) errors.Add(aluno);

                }
            }
            // The result is Ok even when entries failed; callers must inspect the returned list of
            // rejected entries.
            return Result.NewOk(errors);
        }

        [HttpGet]
        public Result GetDadosMobiBrivoza(int ano)
        {
            long anoLectivoID = DOAnoLectivo.GetIDByAno(ano);

            // An ID of 0 means no school year was found for the given year.
            if (anoLectivoID == 0) return Result.Error("Não tem o ano letivo configurado");

            // Only users with a non-empty ExternalID and at least one authorisation (transport or
            // bike) are listed; users without a MyBrivoza row still appear with a null ID.
            var dados = DOUtilizador.GetByAnoLectivo(anoLectivoID)
                    .LeftJoin(new DOMobiBrivozaAutorizacao(), "tblMobiBrivozaAutorizacao.refUtilizador = tblUtilizador.UtilizadorID")
                    .LeftJoin(new DOUtilizadorMyBrivoza(), "tblUtilizadorMyBrivoza.refUtilizador = tblUtilizador.UtilizadorID")
                    .Columns("tblUtilizadorMyBrivoza.MyBrivozaID", "tblUtilizador.ExternalID", "tblMobiBrivozaAutorizacao.UsaTransportes as Buscas", "tblMobiBrivozaAutorizacao.UsaBike as Bicas")
                    .Where(@"(tblUtilizador.ExternalID is not null and tblUtilizador.ExternalID <> '') and
                                      (tblMobiBrivozaAutorizacao.UsaTransportes = 1 or tblMobiBrivozaAutorizacao.UsaBike = 1)")
                    .ToList<DadosMobiBrivoza>();

            return Result.NewOk(dados);
        }

        [HttpGet]
        public Result GetResultadosCriacaoCartoes(List<int> idsPedidos)
        {
            var res = new List<InovarBrivozaCriarCartoesResult>();
            // The query is built but never run, and the returned list is always empty.
            var resultados = App.DB2.Query<DOMyBrivozaResultLog>()
                .In("IdPedidoBrivoza", idsPedidos);

            return Result.NewOk(res);
        }

        private static List<UtilizadorHelper> GetExternalIDsByTipoAndNIFs(UtilizadorGrupoTipos tipo, List<string> nifs)
        {
            // Column names must match the UtilizadorHelper property names for Convert to fill
            // them.
            return DOUtilizadorMyBrivoza.GetExternalIDsByTipoAndNIFs(tipo, nifs)
                .Columns("UtilizadorID", "NContribuinte", "ExternalID", "MyBrivozaID")
                .Convert<UtilizadorHelper>()
                .ToList();
        }

        /// <summary>
        /// Helper para fazer o lookup
        /// </summary>
        private class UtilizadorHelper
        {
            public long UtilizadorID { get; set; }
            public string NContribuinte { get; set; }
            public string ExternalID { get; set; }
            public string MyBrivozaID { get; set; }
        }
    }
}
