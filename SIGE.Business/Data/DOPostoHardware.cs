using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>
    /// A device of a workstation (posto) that its hardware service drives: its type (HardwareTipos codes above 1000, the
    /// device layer's own below), port and activation code; a card reader may be the terminal of an access point, with the
    /// direction it reads (InOut; -2: a point that calls escorted pupils).
    /// </summary>
    [Table("tblPostoHardware")]
    public class DOPostoHardware : DataObject
    {
        public long refPosto { get; set; }
        public int? Tipo { get; set; }
        public string Porta { get; set; }
        public string CodigoAtivacao { get; set; }
        public long? refAcessoPonto { get; set; }
        public bool? IsTerminal { get; set; }
        public AcessoTipos? InOut { get; set; }

        public DOPosto Posto
        {
            get { return App.DB2.FindByKey<DOPosto>(refPosto); }
        }

        public DOAcessoPonto AcessoPonto
        {
            get { return refAcessoPonto.HasValue ? App.DB2.FindByKey<DOAcessoPonto>(refAcessoPonto.Value) : null; }
        }

        public static List<DOPostoHardware> GetByPosto(long postoID)
        {
            return App.DB2.Query<DOPostoHardware>().Where("refPosto = @Posto").Parameters(new { Posto = postoID }).OrderBy("ID").ToList();
        }

        /// <summary>The posto's note and coin acceptors.</summary>
        public static List<DOPostoHardware> GetMoneyReaders(long postoID)
        {
            var tipos = new[] { HardwareTipos.NoteiroJCM, HardwareTipos.NoteiroJCM2, HardwareTipos.MoedeiroNRI, HardwareTipos.MoedeiroEMP800 };
            return App.DB2.Query<DOPostoHardware>().Where("refPosto = @Posto").Parameters(new { Posto = postoID })
                .In("Tipo", tipos).OrderBy("ID").ToList();
        }
    }
}
