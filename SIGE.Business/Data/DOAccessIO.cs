using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;

namespace SIGE.Business.Data
{
    /// <summary>An AccessIO door controller, known by its Identificador: enabled (Ativa), seen alive (Ativo, set by its pings),
    /// and the direction it reads.</summary>
    [Table("tblAccessIO")]
    public class DOAccessIO : DataObject
    {
        public string Identificador { get; set; }
        public bool Ativa { get; set; }
        public bool Ativo { get; set; }
        public AcessoTipos? Sentido { get; set; }
    }
}
