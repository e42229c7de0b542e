using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>An operator of the back office: a user with permissions (security keys) to functions.</summary>
    [Table("corOperador")]
    public partial class DOOperador : DataObject
    {
        [Key]
        public long OperadorID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return OperadorID; }
            set { OperadorID = value; }
        }

        public string Nome { get; set; }
        public long? refUtilizador { get; set; }
        public long? refPosto { get; set; }
        public bool? OperadorAdmin { get; set; }
        public bool? OperadorGeral { get; set; }
        public DateTime? DataAlteracaoPassword { get; set; }
        /// <summary>The operator's language (e.g. pt-PT).</summary>
        public string Idioma { get; set; }

        public DOUtilizador Utilizador
        {
            get { return refUtilizador.HasValue ? App.DB2.FindByKey<DOUtilizador>(refUtilizador.Value) : null; }
        }

        /// <summary>
        /// What the security profiles given to the operator grant (tblSecurityOperatorProfile -> tblSecurityProfileKey, keys
        /// that tblSecurityKey makes available), for any of the keys given; "SemSeguranca" (no security) is always granted, as menus read it. The operator's keys are read once and kept in the cache scope
        /// "Security{ID}" (dropped when the session ends).
        /// </summary>
        public bool CanExecute(params string[] securityKeys)
        {
            var cached = CacheLogic.Cache.Get<List<string>>("Security" + ID, "Keys");
            var keys = cached.Ok ? cached.Value : App.DB2.Query<DOSecurityProfileKey>()
                .InnerJoin<DOSecurityKey>("tblSecurityProfileKey.SecurityKey = tblSecurityKey.Value AND Disponivel=1")
                .InnerJoin<DOSecurityOperatorProfile>("tblSecurityOperatorProfile.refSecurityProfile = tblSecurityProfileKey.refSecurityProfile AND tblSecurityOperatorProfile.refOperador = @Operador")
                .Parameters(new { Operador = ID })
                .Columns("tblSecurityProfileKey.SecurityKey").ToList().Select(k => k.SecurityKey).ToList();
            if (!cached.Ok) CacheLogic.Cache.AddOrUpdate("Security" + ID, "Keys", keys);
            return securityKeys.Any(k => k == "SemSeguranca" || keys.Contains(k));
        }

        public static DOOperador GetOperadorById(long operadorID)
        {
            return App.DB2.FindByKey<DOOperador>(operadorID);
        }

        /// <summary>The operator of a user, or null.</summary>
        public static DOOperador GetOperador(long utilizadorID)
        {
            return App.DB2.Query<DOOperador>().Where("refUtilizador = @Utilizador").Parameters(new { Utilizador = utilizadorID }).FirstOrDefault();
        }

        /// <summary>The operator of a user; 0 when the user is no operator.</summary>
        public static long GetOperadorByUtilizador(long utilizadorID)
        {
            var operador = GetOperador(utilizadorID);
            return operador == null ? 0 : operador.OperadorID;
        }

        /// <summary>The name of the operator's default workstation, or null.</summary>
        public static string GetDefaultPostoName(long operadorID)
        {
            var operador = App.DB2.FindByKey<DOOperador>(operadorID);
            if (operador == null || !operador.refPosto.HasValue) return null;
            var posto = App.DB2.FindByKey<DOPosto>(operador.refPosto.Value);
            return posto == null ? null : posto.Nome;
        }
    }

    /// <summary>A security key (a function that permissions name) and whether it is available.</summary>
    [Table("tblSecurityKey")]
    public class DOSecurityKey : DataObject
    {
        public string Value { get; set; }
        public bool Disponivel { get; set; }
    }

    /// <summary>A key a security profile grants.</summary>
    [Table("tblSecurityProfileKey")]
    public class DOSecurityProfileKey : DataObject
    {
        public long refSecurityProfile { get; set; }
        public string SecurityKey { get; set; }
    }

    /// <summary>A security profile given to an operator.</summary>
    [Table("tblSecurityOperatorProfile")]
    public class DOSecurityOperatorProfile : DataObject
    {
        public long refSecurityProfile { get; set; }
        public long refOperador { get; set; }
    }
}
