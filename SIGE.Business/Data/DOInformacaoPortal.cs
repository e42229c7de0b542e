using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A piece of news of a portal, shown at a location (refPortalChaveLocalizacao; 5 is the app) within its validity.</summary>
    [Table("tblInformacaoPortal")]
    public class DOInformacaoPortal : DataObject
    {
        public string Titulo { get; set; }
        public string Conteudo { get; set; }
        public long? refImagem { get; set; }
        public DateTime? DataInicio { get; set; }
        public DateTime? DataFim { get; set; }
        public bool TemValidade { get; set; }
        public long refPortalChaveLocalizacao { get; set; }
    }
}
