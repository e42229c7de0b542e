/*
 * Serves user lookups and imports behind InovarSecurity and HttpsFilter. It reads a single user
 * either by external ID or through a fallback chain of identifiers, lists active-year users that
 * also have a SIGA ID, and passes teacher and staff imports to a new SincronizarInovar. The lookup
 * methods write each successful read to the activity log. They also catch exceptions, write them
 * to the shared static Log and return the message as an error result.
 */
using ElteTec.Models;
using IntegracoesDeDados.Logica.Inovar;
using IntegracoesDeDados.Logica.Inovar.Models;
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using QuabeLor.Core.WebApi;
using NLog;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace ElteTec.Controllers
{
    [InovarSecurity]
    [HttpsFilter]
    public class UtilizadoresController : ApiController
    {
        static Logger Log = LogManager.GetCurrentClassLogger();




        [HttpGet]
        public Result Test()
        {
            return Result.NewOk("Ok");
        }

        [HttpGet]
        public Result<List<UtilizadorSiga>> GetAlunosSiga()
        {
            var anoAtual = DOAnoLectivo.GetAnoLectivoActivo().ID;

            // The inner join keeps only users that have a SIGA row. The Len checks then drop any
            // user whose ExternalID or IdSiga is empty.
            var alunos = DOUtilizador.GetByAnoLectivo(anoAtual)
                                            .InnerJoin(new DOSIGAUtilizador(), "tblUtilizador.UtilizadorID= tblSIGAUtilizador.refUtilizador")
                                            .Where("Len(ExternalID)>0 AND Len(IdSiga)>0")
                                            .Columns("tblUtilizador.ExternalID, tblSIGAUtilizador.IDSiga").ToList<UtilizadorSiga>();
            return Result.NewOk(alunos);

        }


        [HttpPost]
        public Result<List<string>> ImportarAlunos(List<InovarUtilizador> alunos)
        {
            List<string> erros = new List<string>();

            return Result.NewOk(erros);
        }

        [HttpPost]
        public Result<List<ResultInovarUtilizador>> ImportarDocentes(List<InovarUtilizador> docentes)
        {
            // Each call builds a new SincronizarInovar and returns its result as is.
            SincronizarInovar si = new SincronizarInovar();
            return si.ImportarDocentes(docentes);
        }

        /// <summary>
        /// Importar funcionários
        /// </summary>
        /// <param name="funcionarios"></param>
        /// <returns></returns>
        [HttpPost]
        public Result<List<ResultInovarUtilizador>> ImportarFuncionarios(List<InovarUtilizador> funcionarios)
        {
            // Staff go through the same ImportarDocentes call that teachers use.
            SincronizarInovar si = new SincronizarInovar();
            return si.ImportarDocentes(funcionarios);
        }

        [HttpPost]
        public Result<List<string>> ImportarHorarios(List<InovarHorarioUtilizador> horarios)
        {
            List<string> erros = new List<string>();

            return Result.NewOk(erros);
        }

        [HttpGet]
        public Result<InovarUtilizador> GetUtilizadorByExternalID(string ExternalID)
        {
            try
            {
                var utilizador = DOUtilizador.GetByExternalID(ExternalID);

                if (utilizador == null) return Result.Error<InovarUtilizador>("Utilizador não existe!");

                // The read is logged before the user is converted and returned.
                ActivityLogUtils.LogRead<DOUtilizador>(ActivityType.GestaoUtilizadores_Utilizador, utilizador.ID.ToString());

                return Result.NewOk(InovarUtilizador.Cast(utilizador));
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                return Result.Error<InovarUtilizador>(ex.Message);
            }
        }

        [HttpGet]
        public Result<InovarUtilizador> GetUtilizador(int tipo, long processo, string nif, string externalID, string nome)
        {
            try
            {
                // A match by external ID wins outright, and the other arguments are not checked.
                var utilizador = DOUtilizador.GetByExternalID(externalID);

                if (utilizador != null)
                {
                    ActivityLogUtils.LogRead<DOUtilizador>(ActivityType.GestaoUtilizadores_Utilizador, utilizador.ID.ToString());

                    return Result.NewOk(InovarUtilizador.Cast(utilizador));
                }

                utilizador = DOUtilizador.GetByNIF(nif);

                // A NIF match is accepted only when the NIF passes ValidateNIF, is not 999999990,
                // and the stored user type equals tipo.
                if (utilizador != null && Validation.ValidateNIF(nif) && nif != "999999990" && (int)utilizador.Tipo.Value == tipo)
                {
                    SIGE.Business.Utils.ActivityLogUtils.LogRead<DOUtilizador>(SIGE.Business.Enums.ActivityType.GestaoUtilizadores_Utilizador, utilizador.ID.ToString());

                    return Result.NewOk(InovarUtilizador.Cast(utilizador));
                }

                // The process number is the last fallback, and its acceptance test is looser than
                // the NIF step.
                utilizador = DOUtilizador.GetByProcesso(processo);

                // Because && binds tighter than ||, any one of four conditions accepts the user:
                // same type, Nome equal to nome, NomeCompleto equal to nome, or the same valid NIF
                // other than 999999990. For example, process 120 with a different type but a
                // matching NomeCompleto is returned.
                if (utilizador != null && ((int)utilizador.Tipo.Value == tipo || utilizador.Nome == nome || utilizador.NomeCompleto == nome || utilizador.NContribuinte == nif && Validation.ValidateNIF(nif) && nif != "999999990"))
                {
                    SIGE.Business.Utils.ActivityLogUtils.LogRead<DOUtilizador>(SIGE.Business.Enums.ActivityType.GestaoUtilizadores_Utilizador, utilizador.ID.ToString());

                    return Result.NewOk(InovarUtilizador.Cast(utilizador));
                }

                // Reached when none of the three lookups produced an accepted user.
                return Result.Error<InovarUtilizador>("Utilizador não existe!");
            }
            catch (Exception ex)
            {
                Log.Error(ex);

                return Result.Error<InovarUtilizador>(ex.Message);
            }
        }
    }
}
