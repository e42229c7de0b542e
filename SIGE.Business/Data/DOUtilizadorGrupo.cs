using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Data.Projections;

namespace SIGE.Business.Data
{
    /// <summary>A group of users (students, teachers, staff ...); a user's group is tblUtilizador.refUtilizadorGrupo.</summary>
    [Table("tblUtilizadorGrupo")]
    public class DOUtilizadorGrupo : DataObject
    {
        public string Nome { get; set; }

        /// <summary>Each group with its number of users.</summary>
        public static List<NameQuantity> GetCountUtilizadoresPorGrupo()
        {
            return DOUtilizador.CountPor<DOUtilizadorGrupo>("refUtilizadorGrupo");
        }
    }
}
