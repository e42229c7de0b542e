using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A user's MyBrivoza ID.</summary>
    [Table("tblUtilizadorMyBrivoza")]
    public class DOUtilizadorMyBrivoza : DataObject
    {
        public long refUtilizador { get; set; }
        public string MyBrivozaID { get; set; }

        /// <summary>The users of that kind with those tax numbers, each with its MyBrivoza row when it has one.</summary>
        public static BaseQuery<DOUtilizador> GetExternalIDsByTipoAndNIFs(UtilizadorGrupoTipos tipo, List<string> nifs)
        {
            return App.DB2.Query<DOUtilizador>()
                .LeftJoin<DOUtilizadorMyBrivoza>("tblUtilizadorMyBrivoza.refUtilizador = tblUtilizador.UtilizadorID")
                .Where("tblUtilizador.Tipo = @Tipo").Parameters(new { Tipo = (int)tipo })
                .In("tblUtilizador.NContribuinte", nifs);
        }
    }
}
