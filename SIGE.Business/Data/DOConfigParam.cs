using System.Collections.Generic;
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

        /// <summary>The value of a setting for all postos (or for one), or the default when it has no row.</summary>
        public static string GetStringValue(string chave, long? refPosto = null, string defaultValue = "")
        {
            var row = App.DB2.Query<DOConfigParam>().Where("Chave = @Chave and (refPosto = @Posto or (@Posto::bigint is null and refPosto is null))")
                .Parameters(new { Chave = chave, Posto = refPosto }).FirstOrDefault();
            return row == null || row.Valor == null ? defaultValue : row.Valor;
        }

        /// <summary>The setting's rows for all postos.</summary>
        public static List<DOConfigParam> GetByChave(string chave)
        {
            return App.DB2.Query<DOConfigParam>().Where("Chave = @Chave and refPosto is null").Parameters(new { Chave = chave }).ToList();
        }

        /// <summary>Sets the value of a setting for all postos (or for one), adding its row when there is none.</summary>
        public static Result SaveParam(string chave, string valor, long? refPosto = null)
        {
            var row = App.DB2.Query<DOConfigParam>().Where("Chave = @Chave and (refPosto = @Posto or (@Posto::bigint is null and refPosto is null))")
                          .Parameters(new { Chave = chave, Posto = refPosto }).FirstOrDefault()
                      ?? new DOConfigParam { Chave = chave, refPosto = refPosto };
            row.Valor = valor;
            return App.DB2.Save(row);
        }
    }
}
