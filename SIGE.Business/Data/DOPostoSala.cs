using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A workstation in a classroom (its screen shows the calls of escorted pupils in that room).</summary>
    [Table("tblPostoSala")]
    public class DOPostoSala : DataObject
    {
        public long refPosto { get; set; }
        public long refSala { get; set; }

        /// <summary>The rooms the user is in: those of the user's valid room reads of today, the latest first.</summary>
        public static IEnumerable<DOSala> GetSalaByUserID(long utilizadorID)
        {
            return App.DB2.Query<DOSala>()
                .InnerJoin<DOAcessoSala>("tblAcessoSala.refSala = tblSala.ID and tblAcessoSala.Valid = true and tblAcessoSala.Data >= current_date " +
                                         "and tblAcessoSala.refUtilizador = @Utilizador")
                .Parameters(new { Utilizador = utilizadorID })
                .Columns("tblSala.ID", "tblSala.Nome", "tblSala.refTurma", "max(tblAcessoSala.Data) as Ultima")
                .GroupBy("tblSala.ID", "tblSala.Nome", "tblSala.refTurma").OrderByDescending("Ultima").ToList();
        }

        /// <summary>The workstations that show the calls of all rooms (their setting VisualizaTodasSalas).</summary>
        public static List<long> GetPostosComTodasSalas()
        {
            return App.DB2.Query<DOConfigParam>().Where("Chave = 'VisualizaTodasSalas' and Valor = 'True' and refPosto is not null")
                .ToValueList<long>("refPosto", true).Select(id => id.Value).ToList();
        }

        /// <summary>The workstations of the rooms the user is in.</summary>
        public static List<DOPosto> GetPostoSalaByUserID(long utilizadorID)
        {
            var postos = new List<DOPosto>();
            foreach (var sala in GetSalaByUserID(utilizadorID))
                postos.AddRange(App.DB2.Query<DOPosto>().InnerJoin<DOPostoSala>("tblPostoSala.refPosto = tblPosto.PostoID and tblPostoSala.refSala = @Sala")
                    .Parameters(new { Sala = sala.ID }).Columns("tblPosto.*").ToList());
            return postos;
        }
    }
}
