using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;

namespace SIGE.Pages.ViewModels.Gestor
{
    /// <summary>A user's application form (who applies, the address and the parents), with the part of its kind: social support
    /// (CandidaturaASE), meals and family support (CandidaturaMAF) or school transport (CandidaturaTE).</summary>
    public class CandidaturaFicha
    {
        public CandidaturaFicha()
        {
            CandidaturaASE = new CandidaturaASE();
            CandidaturaMAF = new CandidaturaMAF();
            CandidaturaTE = new CandidaturaTE();
        }

        public long refUtilizador { get; set; }
        public long refCandidatura { get; set; }
        [Required]
        public string Nome { get; set; }
        public string NIF { get; set; }
        public string Morada { get; set; }
        public string CodigoPostal { get; set; }
        public string CodigoPostalExtensao { get; set; }
        public string CodigoPostalLocalidade { get; set; }
        public string PaiNome { get; set; }
        public string PaiEmail { get; set; }
        public string PaiNIF { get; set; }
        public string PaiTelemovel { get; set; }
        public string MaeNome { get; set; }
        public string MaeEmail { get; set; }
        public string MaeNIF { get; set; }
        public string MaeTelemovel { get; set; }
        /// <summary>The form's one-time keys of its parts (a form sent twice saves its part once).</summary>
        public string FichaASECustomID { get; set; }
        public string FichaMAFCustomID { get; set; }
        public CandidaturaASE CandidaturaASE { get; set; }
        public CandidaturaMAF CandidaturaMAF { get; set; }
        public CandidaturaTE CandidaturaTE { get; set; }

        /// <summary>Writes the form as submitted now (the user's earlier form of the application, when there is one, takes the new
        /// data); returns its ID.</summary>
        public Result<long> Save()
        {
            if (App.DB2.FindByKey<DOCandidatura>(refCandidatura) == null)
                return Result.Error<long>("Candidatura não encontrada");
            var ficha = App.DB2.Query<DOCandidaturaFicha>().Where("refCandidatura = @Candidatura and refUtilizador = @Utilizador")
                .Parameters(new { Candidatura = refCandidatura, Utilizador = refUtilizador }).FirstOrDefault() ?? new DOCandidaturaFicha();
            ficha.refCandidatura = refCandidatura; ficha.refUtilizador = refUtilizador; ficha.Estado = EstadoCandidaturaFichaTipos.Submetida;
            ficha.Data = App.DB2.Now; ficha.Nome = Nome; ficha.NIF = NIF; ficha.Morada = Morada; ficha.CodigoPostal = CodigoPostal;
            ficha.CodigoPostalExtensao = CodigoPostalExtensao; ficha.CodigoPostalLocalidade = CodigoPostalLocalidade;
            ficha.PaiNome = PaiNome; ficha.PaiEmail = PaiEmail; ficha.PaiNIF = PaiNIF; ficha.PaiTelemovel = PaiTelemovel;
            ficha.MaeNome = MaeNome; ficha.MaeEmail = MaeEmail; ficha.MaeNIF = MaeNIF; ficha.MaeTelemovel = MaeTelemovel;
            return App.DB2.Save(ficha);
        }

        /// <summary>Writes a part of the form (tblCandidaturaFichaASE/MAF/TE) once per one-time key.</summary>
        internal static Result<long> SaveParte<T>(T parte, long fichaID, string customID) where T : DOCandidaturaFichaParte, new()
        {
            if (!string.IsNullOrEmpty(customID))
            {
                var existente = App.DB2.Query<T>().Where("refCandidaturaFicha = @Ficha and CustomID = @CustomID").Parameters(new { Ficha = fichaID, CustomID = customID }).FirstOrDefault();
                if (existente != null) return Result.NewOk(existente.ID);
            }
            parte.refCandidaturaFicha = fichaID;
            parte.CustomID = customID;
            return App.DB2.Insert(parte);
        }
    }

    /// <summary>The social support (ASE) part of a form: the household.</summary>
    public class CandidaturaASE
    {
        public int NumeroElementosAgregadoFamiliar { get; set; }
        public decimal RendimentoAgregadoFamiliar { get; set; }
        public string Observacoes { get; set; }

        public Result<long> Save(long fichaID, string customID)
        {
            return CandidaturaFicha.SaveParte(new DOCandidaturaFichaASE { NumeroElementosAgregadoFamiliar = NumeroElementosAgregadoFamiliar, RendimentoAgregadoFamiliar = RendimentoAgregadoFamiliar, Observacoes = Observacoes }, fichaID, customID);
        }
    }

    /// <summary>The meals and family support (MAF) part of a form: the household, the meals' allergies and diet, the extended hours.</summary>
    public class CandidaturaMAF
    {
        public int NumeroElementosAgregadoFamiliar { get; set; }
        public bool RefeicaoTemAlergias { get; set; }
        public string RefeicaoAlergias { get; set; }
        public bool RefeicaoTemDietaAlimentar { get; set; }
        public string RefeicaoDietaAlimentar { get; set; }
        public bool ServicoProlongamentoHorario { get; set; }
        public bool ProlongamentoManha { get; set; }
        public bool ProlongamentoTarde { get; set; }
        public bool ProlongamentoExtra { get; set; }

        public Result<long> Save(long fichaID, string customID)
        {
            return CandidaturaFicha.SaveParte(new DOCandidaturaFichaMAF
            {
                NumeroElementosAgregadoFamiliar = NumeroElementosAgregadoFamiliar, RefeicaoTemAlergias = RefeicaoTemAlergias, RefeicaoAlergias = RefeicaoAlergias,
                RefeicaoTemDietaAlimentar = RefeicaoTemDietaAlimentar, RefeicaoDietaAlimentar = RefeicaoDietaAlimentar, ServicoProlongamentoHorario = ServicoProlongamentoHorario,
                ProlongamentoManha = ProlongamentoManha, ProlongamentoTarde = ProlongamentoTarde, ProlongamentoExtra = ProlongamentoExtra
            }, fichaID, customID);
        }
    }

    /// <summary>The school transport (TE) part of a form.</summary>
    public class CandidaturaTE
    {
        public TiposTransporte TipoTransporte { get; set; }
        public string OutroTransporte { get; set; }
        public string LocalEmbarque { get; set; }

        public Result<long> Save(long fichaID)
        {
            return CandidaturaFicha.SaveParte(new DOCandidaturaFichaTE { TipoTransporte = TipoTransporte, OutroTransporte = OutroTransporte, LocalEmbarque = LocalEmbarque }, fichaID, null);
        }
    }

    /// <summary>The enrolment page of an activity: the activity and its price for the user.</summary>
    public class CandidaturaAFAtividade
    {
        public long refAFAtividade { get; set; }
        public decimal preco { get; set; }
    }

    /// <summary>A file of a user's application form (its list).</summary>
    public class LvCandidaturaFichaDocumento
    {
        public long ID { get; set; }
        public long refCandidaturaFicha { get; set; }
        public CandidaturaFichaDocumentoTipos Tipo { get; set; }
        public string Ficheiro { get; set; }
    }

    /// <summary>A file of a user's activity enrolment (its list).</summary>
    public class LvAtividadeInscricaoDocumento
    {
        public long ID { get; set; }
        public string Ficheiro { get; set; }
    }
}
