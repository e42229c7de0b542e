using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>An entity (company or school group) users sign in to.</summary>
    [Table("tblEntidade")]
    public class DOEntidade : DataObject
    {
        public string Nome { get; set; }
        /// <summary>Offered in the sign-in form's list.</summary>
        public bool Login { get; set; }
        public bool PorDefeito { get; set; }
        /// <summary>The entity of the portal's own database (App.ConnectionList), not a column.</summary>
        [NotMapped]
        public bool? Principal { get; set; }

        public static List<DOEntidade> GetAll()
        {
            return App.DB2.Query<DOEntidade>().OrderBy("Nome").ToList();
        }

        public static List<NamedItem> GetEntidadesLogin()
        {
            return App.DB2.Query<DOEntidade>().Where("Login = true").ToNamedItemList();
        }

        /// <summary>The default entity's ID (else the first one's); 0 when there is none.</summary>
        public static long GetEntidadePorDefeito()
        {
            var entidade = App.DB2.Query<DOEntidade>().OrderByDescending("PorDefeito").OrderBy("ID").FirstOrDefault();
            return entidade == null ? 0 : entidade.ID;
        }
    }
}
