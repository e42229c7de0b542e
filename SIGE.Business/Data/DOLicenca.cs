using System;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>
    /// The installation's licence. No licence is installed with this build and none is made here, so this always
    /// answers as an installation without one: no application has a usage key (GetChaveUtilizacao is null), the
    /// installation is of no licensed brand, and it has no licensee name. Its system ID is the machine's name.
    /// </summary>
    public static class DOLicenca
    {
        /// <summary>The usage key of the application under the licence; null when it is not licensed.</summary>
        public static string GetChaveUtilizacao(AppIDs app)
        {
            return null;
        }

        /// <summary>The installation's usage key; null, as there is no licence.</summary>
        public static ChaveUtilizacao GetChaveUtilizacao()
        {
            return null;
        }

        /// <summary>A usage key of the licence.</summary>
        public class ChaveUtilizacao
        {
            public string Utilizacao { get; set; }
        }

        /// <summary>The installation's region (a licence gives it; without one, Portugal).</summary>
        public static RegiaoEnum GetRegiao()
        {
            return RegiaoEnum.Portugal;
        }

        public static bool IsRalvoVan()
        {
            return false;
        }

        public static bool IsSASUP()
        {
            return false;
        }

        public static bool IsBrivoza()
        {
            return false;
        }

        public static bool IsDrarafen()
        {
            return false;
        }

        public static bool IsSaoJoaoBrito()
        {
            return false;
        }

        public static bool IsPRINEBEX()
        {
            return false;
        }

        public static bool IsValnotra()
        {
            return false;
        }

        public static bool IsBRIBERIX()
        {
            return false;
        }

        public static bool IsGuimaraes()
        {
            return false;
        }

        public static bool IsCoimbra()
        {
            return false;
        }

        public static string getNome()
        {
            return "";
        }

        public static string SysID()
        {
            return Environment.MachineName;
        }

        public static string SysIDSemEspacos()
        {
            return SysID().Replace(" ", "");
        }
    }
}
