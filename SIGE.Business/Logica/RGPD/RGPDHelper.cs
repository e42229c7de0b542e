using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace SIGE.Business.Logica.RGPD
{
    /// <summary>The data-protection (RGPD) migration of a new version: users removed (soft-deleted) keep their records but
    /// lose their personal data, as UtilizadorHelper.OfuscarUtilizador removes it. Done once (the setting RGPDMigrado).</summary>
    public static class RGPDHelper
    {
        public static void TryMigrate()
        {
            if (DOConfigParam.GetStringValue("RGPDMigrado") == "True") return;
            App.DB2.Execute("update tblUtilizador set Nome = 'Utilizador ' || UtilizadorID, NomeCompleto = 'Utilizador ' || UtilizadorID, NContribuinte = null, " +
                            "BI = null, Email = null, Telemovel = null, ExternalID = null, refImagem = null " +
                            "where deleted = true and (NContribuinte is not null or BI is not null or Email is not null or Telemovel is not null)", null);
            DOConfigParam.SaveParam("RGPDMigrado", "True");
        }
    }
}
