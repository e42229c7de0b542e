/*
 * Maps a language's regional settings and finds them by language code.
 */
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>The regional settings of a language (e.g. pt-PT): its currency symbol.</summary>
    [Table("tblLanguageRegional")]
    public class DOLanguageRegional : DataObject
    {
        public string Language { get; set; }
        public string MoneySymbol { get; set; }

        public static DOLanguageRegional GetFromLanguage(string language)
        {
            // Both sides are lowered, so case is ignored; when no row matches, the result is null.
            return App.DB2.Query<DOLanguageRegional>().Where("lower(Language) = lower(@Language)").Parameters(new { Language = language }).FirstOrDefault();
        }
    }
}
