using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>What the access points, canteens and biometric terminals read of a user.</summary>
    public partial class DOUtilizador
    {
        public UtilizadorEstados Estado { get; set; }
        /// <summary>The user's group (tblUtilizadorGrupo), whose access rules apply.</summary>
        public long? refUtilizadorGrupo { get; set; }
        /// <summary>The fingerprint templates (768 bytes each) and their checksums.</summary>
        public byte[] FingerPrint { get; set; }
        public int? FingerPrintNumber { get; set; }
        public int? Checksum1 { get; set; }
        public int? Checksum2 { get; set; }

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
            return App.DB2.Query<DOUtilizador>().Where("ExternalID = @ExternalID").Parameters(new { ExternalID = externalID }).FirstOrDefault();
        }

        /// <summary>The user's active card (the latest), or null.</summary>
        public DOCartao CartaoAtivo
        {
            get
            {
                return App.DB2.Query<DOCartao>().Where("refUtilizador = @Utilizador and Estado = @Activo")
                    .Parameters(new { Utilizador = UtilizadorID, Activo = (int)CartaoEstados.Activo }).OrderByDescending("CartaoID").FirstOrDefault();
            }
        }

        /// <summary>The number of the active card, as text; null without one.</summary>
        public string CardNumber
        {
            get
            {
                var cartao = CartaoAtivo;
                return cartao == null || !cartao.CardNumber.HasValue ? null : cartao.CardNumber.Value.ToString();
            }
        }

        /// <summary>The user's enrolment in the active school year, or null.</summary>
        public DOUtilizadorAnoLetivo UtilizadorAnoLetivo
        {
            get
            {
                return App.DB2.Query<DOUtilizadorAnoLetivo>()
                    .InnerJoin<DOAnoLectivo>("tblAnoLectivo.ID = tblUtilizadorAnoLetivo.refAnoLectivo and tblAnoLectivo.Activo = true")
                    .Where("tblUtilizadorAnoLetivo.refUtilizador = @Utilizador").Parameters(new { Utilizador = UtilizadorID })
                    .Columns("tblUtilizadorAnoLetivo.*").FirstOrDefault();
            }
        }

        /// <summary>The user's class in the active school year, or null.</summary>
        public DOTurma GetTurma()
        {
            var inscricao = UtilizadorAnoLetivo;
            return inscricao == null || !inscricao.refTurma.HasValue ? null : App.DB2.FindByKey<DOTurma>(inscricao.refTurma.Value);
        }

        public DOImagem Imagem
        {
            get { return refImagem.HasValue ? App.DB2.FindByKey<DOImagem>(refImagem.Value) : null; }
        }

        /// <summary>The user's biometric settings (a new, empty one when there are none).</summary>
        public DOCustomUtilizador CustomUtilizador
        {
            get
            {
                return App.DB2.Query<DOCustomUtilizador>().Where("refUtilizador = @Utilizador").Parameters(new { Utilizador = UtilizadorID })
                    .FirstOrDefault() ?? new DOCustomUtilizador { refUtilizador = UtilizadorID };
            }
        }

        /// <summary>Whether the user escorts pupils (has any in tblAcessosAcompanhados).</summary>
        public bool IsAcompanhante()
        {
            return App.DB2.Query<DOAcessosAcompanhados>().Where("refAcompanhante = @Utilizador").Parameters(new { Utilizador = UtilizadorID }).Any();
        }
    }
}
