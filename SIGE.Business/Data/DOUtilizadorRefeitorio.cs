using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.ViewModels;

namespace SIGE.Business.Data
{
    /// <summary>A canteen where the user eats, besides the main one (DOUtilizador.refRefeitorio).</summary>
    [Table("tblUtilizadorRefeitorio")]
    public class DOUtilizadorRefeitorio : DataObject
    {
        public long refUtilizador { get; set; }
        public long refRefeitorio { get; set; }

        /// <summary>The user's canteens (its main one first), of the portal's entity.</summary>
        public static List<IvRefeitorio> GetByUtilizadorRefeitorios(long utilizadorID)
        {
            var utilizador = DOUtilizador.GetById(utilizadorID);
            var entidade = App.ConnectionList.First().ID;
            return (utilizador == null ? new List<long>() : utilizador.Refeitorios).Distinct().Select(id => App.DB2.FindByKey<DORefeitorio>(id)).Where(r => r != null)
                .Select(r => new IvRefeitorio { ID = r.ID, Nome = r.Nome, refEstabelecimento = r.refEstabelecimento, EntidadeID = entidade }).ToList();
        }
    }
}
