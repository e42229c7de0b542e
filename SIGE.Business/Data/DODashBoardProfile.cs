using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>An operator's dashboard of a module of an application.</summary>
    [Table("tblDashBoardProfile")]
    public class DODashBoardProfile : DataObject
    {
        public long refOperador { get; set; }
        public AppIDs Aplicacao { get; set; }
        public int Modulo { get; set; }

        /// <summary>The operator's dashboard of the application's module; 0 when it has none.</summary>
        public static long GetProfileIDByOperador(long operadorID, AppIDs app, int modulo)
        {
            return App.DB2.Query<DODashBoardProfile>().Columns("ID").Where("refOperador = @Operador and Aplicacao = @Aplicacao and Modulo = @Modulo")
                .Parameters(new { Operador = operadorID, Aplicacao = app, Modulo = modulo }).Scalar<long>();
        }
    }
}
