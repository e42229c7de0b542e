using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A user's card, school year, groups, rules and accounts.</summary>
    public partial class DOUtilizador
    {
        public static DOUtilizador GetById(long id)
        {
            return App.DB2.FindByKey<DOUtilizador>(id);
        }

        public static DOUtilizador GetByProcesso(long processo)
        {
            return App.DB2.Query<DOUtilizador>().Where("Processo = @Processo").Parameters(new { Processo = processo }).FirstOrDefault();
        }

        public static DOUtilizador GetByExternalID(string externalID)
        {
            if (string.IsNullOrWhiteSpace(externalID)) return null;
            return App.DB2.Query<DOUtilizador>().Where("ExternalID = @ExternalID").Parameters(new { ExternalID = externalID.Trim() }).FirstOrDefault();
        }

        public static DOUtilizador GetByNIF(string nif)
        {
            if (string.IsNullOrWhiteSpace(nif)) return null;
            return App.DB2.Query<DOUtilizador>().Where("NContribuinte = @NIF").Parameters(new { NIF = nif.Trim() }).FirstOrDefault();
        }

        public static DOUtilizador GetByProcessoAndNIFAndTipo(long processo, string nif, UtilizadorGrupoTipos tipo)
        {
            return App.DB2.Query<DOUtilizador>().Where("Processo = @Processo and NContribuinte = @NIF and Tipo = @Tipo")
                .Parameters(new { Processo = processo, NIF = (nif ?? "").Trim(), Tipo = (int)tipo }).FirstOrDefault();
        }

        /// <summary>The users enrolled in that school year.</summary>
        public static BaseQuery<DOUtilizador> GetByAnoLectivo(long anoLectivoID)
        {
            return App.DB2.Query<DOUtilizador>()
                .Where("tblUtilizador.UtilizadorID in (select refUtilizador from tblUtilizadorAnoLectivo where deleted = false and refAnoLectivo = @AnoLectivo)")
                .Parameters(new { AnoLectivo = anoLectivoID });
        }

        /// <summary>The user of that directory (Windows) user name, or null.</summary>
        public static DOUtilizador GetByWindowsUserName(string userName)
        {
            if (string.IsNullOrWhiteSpace(userName)) return null;
            return App.DB2.Query<DOUtilizador>().Where("lower(WindowsUserName) = lower(@UserName)").Parameters(new { UserName = userName.Trim() }).FirstOrDefault();
        }

        /// <summary>Sets the most the user may spend a day (not negative).</summary>
        public static Result<long> UpdateLimiteDiario(DOUtilizador utilizador, decimal limite)
        {
            if (limite < 0) return Result.Error<long>("Limite inválido");
            var r = App.DB2.UpdateProperties<DOUtilizador>(new { LimiteDiario = limite }, utilizador.ID);
            return r.Ok ? Result.NewOk(utilizador.ID) : Result.Error<long>(r.Message);
        }

        /// <summary>The user's SIGA registration (an empty one when it has none).</summary>
        public DOSIGAUtilizador SIGA
        {
            get { return App.DB2.FindByReference<DOSIGAUtilizador>("refUtilizador", ID).FirstOrDefault() ?? new DOSIGAUtilizador { refUtilizador = ID }; }
        }

        public static bool HasRefeicoesMultiplas(long utilizadorID)
        {
            var utilizador = GetById(utilizadorID);
            return utilizador != null && utilizador.RefeicoesMultiplas;
        }

        /// <summary>The user's card (the latest), or null; its readers check its state and validity (ValidadeExpirada).</summary>
        public DOCartao CartaoAtivo
        {
            get { return App.DB2.Query<DOCartao>().Where("refUtilizador = @Utilizador").Parameters(new { Utilizador = ID }).OrderByDescending("CartaoID").FirstOrDefault(); }
        }

        /// <summary>The user's enrolment in the active school year, or null.</summary>
        public DOUtilizadorAnoLectivo UtilizadorAnoLetivo
        {
            get
            {
                var ano = DOAnoLectivo.GetAnoLectivoActivo();
                return ano == null ? null : DOUtilizadorAnoLectivo.GetByAnoLectivo(ID, ano.ID);
            }
        }

        /// <summary>The class of the user's enrolment in the active school year, or null.</summary>
        public DOTurma GetTurma()
        {
            var matricula = UtilizadorAnoLetivo;
            return matricula == null || !matricula.refTurma.HasValue ? null : App.DB2.FindByKey<DOTurma>(matricula.refTurma.Value);
        }

        /// <summary>The user's extra data and biometric settings (a new, empty one when it has none).</summary>
        public DOCustomUtilizador CustomUtilizador
        {
            get { return App.DB2.FindByReference<DOCustomUtilizador>("refUtilizador", ID).FirstOrDefault() ?? new DOCustomUtilizador { refUtilizador = ID }; }
        }

        /// <summary>The operators the user is.</summary>
        public List<DOOperador> OperadorUtilizadors
        {
            get { return App.DB2.FindByReference<DOOperador>("refUtilizador", ID).ToList(); }
        }

        public List<DOUtilizadorGrupos> Grupos
        {
            get { return App.DB2.FindByReference<DOUtilizadorGrupos>("refUtilizador", ID).ToList(); }
        }

        public List<DOAcessoRegraUtilizador> AcessoRegraUtilizadorUtilizadors
        {
            get { return App.DB2.FindByReference<DOAcessoRegraUtilizador>("refUtilizador", ID).ToList(); }
        }

        decimal GetSaldo(int tipo)
        {
            var conta = DOUtilizadorConta.GetByUserAndTipo(ID, (UtilizadorContaTipos)tipo);
            return conta == null ? 0 : conta.GetSaldo();
        }

        public decimal GetSaldoNormal()
        {
            return GetSaldo((int)UtilizadorContaTipos.Normal);
        }

        public decimal GetSaldoSubsidiado()
        {
            return GetSaldo((int)UtilizadorContaTipos.SubsidioAlimentacao);
        }

        /// <summary>The balance of the PaperCut (printing) account, type 101.</summary>
        public decimal GetSaldoPaperCut()
        {
            return GetSaldo(101);
        }

        /// <summary>The user's account of that kind, made (with its ledger account) when the user has none.</summary>
        public Result<DOUtilizadorConta> CriarContaSeNaoExistir(UtilizadorContaTipos tipo)
        {
            var conta = DOUtilizadorConta.GetByUserAndTipo(ID, tipo);
            if (conta != null) return Result.NewOk(conta);
            var plano = new DOPlano { Nome = Nome + " - " + tipo, TipoConta = (int)tipo };
            var r = App.DB2.Insert(plano);
            if (!r.Ok) return Result.Error<DOUtilizadorConta>(r.Message);
            conta = new DOUtilizadorConta { refUtilizador = ID, refPlano = plano.ID, Tipo = tipo };
            r = App.DB2.Insert(conta);
            return r.Ok ? Result.NewOk(conta) : Result.Error<DOUtilizadorConta>(r.Message);
        }
    }
}
