/*
 * Reads and updates a user's school exit permissions for the active school year. GetAutorizacoes
 * maps the matching tblUtilizadorAnoLectivo row onto ApiAutorizacoesSaida through column aliases.
 * UpdateAutorizacoes writes the same fields back and then inserts a DOAcessoEscolar record that
 * copies the new values, so every change leaves a history row. Both actions find the row by user
 * and by the year returned from DOAnoLectivo.GetAnoLectivoActivo.
 */
using MagicAPI.Models;
using Magic;
using SIGE.Business.Data;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;

namespace MagicAPI.Controllers
{
    public class AutorizacoesSaidaController : System.Web.Http.ApiController
    {
        [System.Web.Http.HttpGet]
        [ApiSecurity]
        public ApiAutorizacoesSaida GetAutorizacoes(long utilizadorID)
        {
            // Permissions are kept per school year, so only the row for the currently active year
            // is read.
            var anoLectivo = DOAnoLectivo.GetAnoLectivoActivo();

            return App.DB2.Query<DOUtilizadorAnoLectivo>()
                .Where("refUtilizador = @refUtilizador AND refAnoLectivo = @refAnoLectivo")
                .Parameters(new
                {
                    refUtilizador  = utilizadorID,
                    refAnoLectivo = anoLectivo.ID
                })
                .Columns(
                    "tblUtilizadorAnoLectivo.refUtilizador",
                    "tblUtilizadorAnoLectivo.AcessoLivre AS PermissaoTotal",
                    "tblUtilizadorAnoLectivo.AcessoUltimoTempo AS UltimosTempos",
                    "tblUtilizadorAnoLectivo.AcessoFuros AS FurosHorarios",
                    "tblUtilizadorAnoLectivo.AcessoIntervalos AS Intervalos",
                    "tblUtilizadorAnoLectivo.AcessoAlmoco AS HorasAlmoco",
                    "tblUtilizadorAnoLectivo.AlmocoSeg AS Segunda",
                    "tblUtilizadorAnoLectivo.AlmocoTer AS Terca",
                    "tblUtilizadorAnoLectivo.AlmocoQua AS Quarta",
                    "tblUtilizadorAnoLectivo.AlmocoQui AS Quinta",
                    "tblUtilizadorAnoLectivo.AlmocoSex AS Sexta"
                )
                .WithNoLock()
                .FirstOrDefault<ApiAutorizacoesSaida>();

        }

        [System.Web.Http.HttpPost]
        [ApiSecurity]
        public Result UpdateAutorizacoes(ApiAutorizacoesSaida model)
        {
            // determinar o ano lectivo activo
            var anoLectivo = DOAnoLectivo.GetAnoLectivoActivo();
            // The ID is kept so the same year is used both to find the row to update and as
            // refAnoLetivo of the history record.
            var anoLectivoID = anoLectivo.ID;

            var aux = App.DB2.Query<DOUtilizadorAnoLectivo>()
                .Where("refUtilizador = @refUtilizador AND refAnoLectivo = @refAnoLectivo")
                .Parameters(new
                {
                    refUtilizador = model.refUtilizador,
                    refAnoLectivo = anoLectivoID
                })
                .WithNoLock()
                .FirstOrDefault();

            // With no row for this user in the active year there is nothing to update, and the
            // method stops before any history is written.
            if (aux == null)
                return Result.Error("Não existem tuplos");

            aux.AcessoLivre = model.PermissaoTotal;
            aux.AcessoUltimoTempo = model.UltimosTempos;
            aux.AcessoFuros = model.FurosHorarios;
            aux.AcessoIntervalos = model.Intervalos;
            aux.AcessoAlmoco = model.HorasAlmoco;

            // The lunch day flags are stored only while lunch access is granted. With HorasAlmoco
            // false, every day is cleared whatever the model sent; for example, Segunda=true is
            // stored as AlmocoSeg=false.
            if (model.HorasAlmoco)
            {
                aux.AlmocoSeg = model.Segunda;
                aux.AlmocoTer = model.Terca;
                aux.AlmocoQua = model.Quarta;
                aux.AlmocoQui = model.Quinta;
                aux.AlmocoSex = model.Sexta;
            }
            else
            {
                aux.AlmocoSeg = false;
                aux.AlmocoTer = false;
                aux.AlmocoQua = false;
                aux.AlmocoQui = false;
                aux.AlmocoSex = false;
            }

            // The row update has to succeed before the history insert. If it fails, its message is
            // returned and no DOAcessoEscolar is written.
            var res = App.DB2.Update(aux);
            if(!res.Ok) return Result.Error(res.Message);

            // guardar o registo do acesso
            DOAcessoEscolar acessoEscolar = new DOAcessoEscolar()
            {
                AcessoLivre = model.PermissaoTotal,
                AcessoUltimoTempo = model.UltimosTempos,
                AcessoFuros = model.FurosHorarios,
                AcessoIntervalos = model.Intervalos,
                AcessoAlmoco = model.HorasAlmoco,
                AcessoSeg = model.Segunda,
                AcessoTer = model.Terca,
                AcessoQua = model.Quarta,
                AcessoQui = model.Quinta,
                AcessoSex = model.Sexta,
                refUtilizador = model.refUtilizador,
                refAnoLetivo = anoLectivoID,
                Data = App.DB2.Now,
                Tipo = 1
            };

            // The history row takes its day flags from the model as sent, not from the values
            // stored above, and always uses Tipo 1. Nothing in this method reverts the row update
            // if this insert fails.
            res = App.DB2.Insert(acessoEscolar);
            if(!res.Ok) return Result.Error(res.Message);

            // Success carries an empty message.
            return Result.NewOk("");
        }
        
    }
}
