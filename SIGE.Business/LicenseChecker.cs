/*
 * Answers licence questions by looking up a usage key for an application id in DOLicenca: a key
 * found gives an OK result, none gives an error carrying MensagemSemLicenca.
 */
using QuabeLor.Core.Types;
using SIGE.Business.Data;
using SIGE.Business.Enums;

namespace SIGE.Business
{
    /// <summary>Whether the installation holds a valid licence of the back office (DOLicenca).</summary>
    public class LicenseChecker
    {
        public const string MensagemSemLicenca = "Não existe uma licença válida para esta instalação.";

        private static readonly LicenseChecker _instance = new LicenseChecker();

        public static LicenseChecker Instance { get { return _instance; } }

        public bool Ok()
        {
            // Delegates to the static SIGE check, so Ok and GetLicenseStatus always agree.
            return GetLicenseStatus().Ok;
        }

        /// <summary>Whether the licence includes the PaperCut integration.</summary>
        public Result CheckPaperCut()
        {
            // Looks up the PaperCut id only, so it can pass or fail independently of the SIGE
            // licence.
            return DOLicenca.GetChaveUtilizacao(AppIDs.PaperCut) != null ? Result.NewOk() : Result.Error(MensagemSemLicenca);
        }

        public static Result GetLicenseStatus()
        {
            return DOLicenca.GetChaveUtilizacao(AppIDs.SIGE) != null ? Result.NewOk() : Result.Error(MensagemSemLicenca);
        }
    }
}
