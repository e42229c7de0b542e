using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace IntegracoesDeDados.Logica.AT
{
    /// <summary>The document series that the tax authority (AT) must validate: each gets its validation code once communicated.</summary>
    public static class ATSeriesService
    {
        /// <summary>Whether an active series of a document type the AT validates (types 2, 3, 7, 8) has no validation code yet.</summary>
        public static bool HaveSeriesPorComunicar()
        {
            return App.DB2.Query<DOTipoDocumentoSerie>().InnerJoin<DOTipoDocumento>("refTipoDocumento = TipoDocumentoID")
                .Where("tblTipoDocumento.Tipo in (2, 3, 7, 8) and tblTipoDocumentoSerie.Activa = true")
                .Where("coalesce(tblTipoDocumentoSerie.CodigoValidacao, '') = ''").Any();
        }
    }
}
