using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A file (in ~/Candidaturas) sent with an activity's enrolment.</summary>
    [Table("tblAFAtividadeInscricaoDocumento")]
    public class DOAFAtividadeInscricaoDocumento : DataObject
    {
        public long refAFAtividadeInscricao { get; set; }
        public string Ficheiro { get; set; }
    }
}
