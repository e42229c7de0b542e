using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A workstation's further data: an identifier (e.g. of a QR code) and the place (tblAcessoLocal) it watches.</summary>
    [Table("corPostoDadosExtra")]
    public class DOPostoDadosExtra : DataObject
    {
        public string Identificador { get; set; }
        public long refPosto { get; set; }
        public long? refLocal { get; set; }

        /// <summary>The place the workstation watches, or null.</summary>
        public static long? GetRefAcessoLocal(long postoID)
        {
            var dados = App.DB2.Query<DOPostoDadosExtra>().Where("refPosto = @Posto and refLocal is not null").Parameters(new { Posto = postoID }).FirstOrDefault();
            return dados == null ? null : dados.refLocal;
        }

        public static DOAcessoLocal GetAcessoLocal(long postoID)
        {
            var local = GetRefAcessoLocal(postoID);
            return local.HasValue ? App.DB2.FindByKey<DOAcessoLocal>(local.Value) : null;
        }
    }
}
