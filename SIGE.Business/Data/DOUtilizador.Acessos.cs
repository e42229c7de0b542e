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

        /// <summary>The number of the active card, as text; null without one.</summary>
        public string CardNumber
        {
            get
            {
                var cartao = CartaoAtivo;
                return cartao == null || !cartao.CardNumber.HasValue ? null : cartao.CardNumber.Value.ToString();
            }
        }

        public DOImagem Imagem
        {
            get { return refImagem.HasValue ? App.DB2.FindByKey<DOImagem>(refImagem.Value) : null; }
        }

        /// <summary>Whether the user escorts pupils (has any in tblAcessosAcompanhados).</summary>
        public bool IsAcompanhante()
        {
            return DOAcessosAcompanhados.TemAcompanhados(UtilizadorID);
        }
    }
}
