using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A setting: Chave and its Valor as text, for all postos (refPosto null) or for one.</summary>
    [Table("corConfigParam")]
    public class DOConfigParam : DataObject
    {
        public string Chave { get; set; }
        public string Valor { get; set; }
        public long? refPosto { get; set; }

        /// <summary>Sets the value of a setting for all postos, adding its row when there is none.</summary>
        public static Result SaveParam(string chave, string valor)
        {
            var row = App.DB2.Query<DOConfigParam>().Where("Chave = @Chave and refPosto is null").Parameters(new { Chave = chave }).FirstOrDefault()
                      ?? new DOConfigParam { Chave = chave };
            row.Valor = valor;
            return App.DB2.Save(row);
        }
    }
}
