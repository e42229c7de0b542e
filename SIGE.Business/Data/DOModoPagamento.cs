using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A way to pay (cash, card ...).</summary>
    [Table("tblModoPagamento")]
    public class DOModoPagamento : DataObject
    {
        public string Descricao { get; set; }
        public bool Numerario { get; set; }
        /// <summary>The kind of mode (TipoMultibanco: the gateways' payments).</summary>
        public int? Tipo { get; set; }

        public const int TipoMultibanco = 4;

        /// <summary>The first Multibanco mode's ID; 0 when there is none.</summary>
        public static long GetFirstModoPagamentoMultibanco()
        {
            var modo = App.DB2.Query<DOModoPagamento>().Where("Tipo = @Tipo").Parameters(new { Tipo = TipoMultibanco }).OrderBy("ID").FirstOrDefault();
            return modo == null ? 0 : modo.ID;
        }

        /// <summary>The first cash mode's ID; 0 when there is none.</summary>
        public static long GetFirstModoPagamentoNumerario()
        {
            var modo = App.DB2.Query<DOModoPagamento>().Where("Numerario = true").OrderBy("ID").FirstOrDefault();
            return modo == null ? 0 : modo.ID;
        }
    }
}
