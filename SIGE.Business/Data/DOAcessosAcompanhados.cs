using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A companion (acompanhante) who may accompany a user (acompanhado) in and out.</summary>
    [Table("tblAcessosAcompanhados")]
    public class DOAcessosAcompanhados : DataObject
    {
        public long refAcompanhante { get; set; }
        public long refAcompanhado { get; set; }

        /// <summary>Whether the user accompanies anyone.</summary>
        public static bool TemAcompanhados(long utilizadorID)
        {
            return App.DB2.Query<DOAcessosAcompanhados>().Where("refAcompanhante = @Utilizador").Parameters(new { Utilizador = utilizadorID }).Any();
        }
    }
}
