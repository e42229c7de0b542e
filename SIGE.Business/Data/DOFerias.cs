using System;
using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A school break (from Inicio to Fim) of a holiday profile (the users' refFeriasPerfil).</summary>
    [Table("tblFerias")]
    public class DOFerias : DataObject
    {
        [Key]
        public long FeriasID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return FeriasID; }
            set { FeriasID = value; }
        }

        public string Nome { get; set; }
        public DateTime? Inicio { get; set; }
        public DateTime? Fim { get; set; }
        public long refFeriasPerfil { get; set; }

        /// <summary>The breaks of the profile.</summary>
        public static List<DOFerias> GetByPerfil(long perfilID)
        {
            return App.DB2.Query<DOFerias>().Where("refFeriasPerfil = @Perfil").Parameters(new { Perfil = perfilID }).OrderBy("Inicio").ToList();
        }
    }
}
