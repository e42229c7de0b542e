/*
 * Plain data holder for a user's father (…Pai fields) and mother (…Mae fields): name, contacts,
 * address, postcode and tax number. It is linked to the user through refUtilizador and has no
 * behaviour of its own.
 */
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A user's parents.</summary>
    [Table("tblUtilizadorFiliacao")]
    public class DOUtilizadorFiliacao : DataObject
    {
        /// <summary>
        /// Links the parents' row to its user; every other field is free text that the class does
        /// not validate.
        /// </summary>
        public long refUtilizador { get; set; }
        public string Pai { get; set; }
        public string TelemovelPai { get; set; }
        public string LocalidadePai { get; set; }
        public string MoradaPai { get; set; }
        public string CodigoPostalPai { get; set; }
        public string TelTrabalhoPai { get; set; }
        public string EmailPai { get; set; }
        public string NIFPai { get; set; }
        public string Mae { get; set; }
        public string TelemovelMae { get; set; }
        public string LocalidadeMae { get; set; }
        public string MoradaMae { get; set; }
        public string CodigoPostalMae { get; set; }
        public string TelTrabalhoMae { get; set; }
        public string EmailMae { get; set; }
        public string NIFMae { get; set; }
    }
}
