using System;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>Where a user stands at a place: the user's last allowed access there (read from tblUtilizadorAcesso).</summary>
    [Table("tblUtilizadorAcesso")]
    public class DOAcessoLocalUtilizador
    {
        public long ID { get; set; }
        public DateTime? Data { get; set; }
        public AcessoTipos? AcessoTipo { get; set; }

        static BaseQuery<DOAcessoLocalUtilizador> Permitidos(long localID, long utilizadorID)
        {
            return App.DB2.Query<DOAcessoLocalUtilizador>()
                .Columns("ID", "Data", "InOut as AcessoTipo")
                .Where("deleted = false and refLocal = @Local and refUtilizador = @Utilizador")
                .In("TipoAcesso", new[] { AccessValidation.Nenhuma, AccessValidation.ValidaQrCode, AccessValidation.OK, AccessValidation.Aceite })
                .Parameters(new { Local = localID, Utilizador = utilizadorID })
                .OrderByDescending("Data", "ID");
        }

        /// <summary>The user's last allowed access of today at the place, or null.</summary>
        public static DOAcessoLocalUtilizador GetUltimoAcessoHoje(DOAcessoLocal local, DOUtilizador utilizador)
        {
            if (local == null || utilizador == null) return null;
            return Permitidos(local.ID, utilizador.ID).Where("Data >= current_date").FirstOrDefault();
        }

        /// <summary>The direction of an access at the place at <paramref name="data"/> from the user's access before it:
        /// out after an entry, else in.</summary>
        public static AcessoTipos GetAcessoTipoAnteriorA(long localID, long utilizadorID, DateTime data)
        {
            var anterior = Permitidos(localID, utilizadorID).Where("Data < @Antes").Parameters(new { Antes = data }).FirstOrDefault();
            return anterior != null && anterior.AcessoTipo == AcessoTipos.Entrada ? AcessoTipos.Saida : AcessoTipos.Entrada;
        }
    }
}
