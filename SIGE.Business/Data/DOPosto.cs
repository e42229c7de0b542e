/*
 * Maps the workstations of tblPosto, keyed by PostoID, with lookups by application, by name
 * (ignoring case) and by key.
 */
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A workstation ("posto"), known by its machine name.</summary>
    [Table("tblPosto")]
    public class DOPosto : DataObject
    {
        [Key]
        public long PostoID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return PostoID; }
            set { PostoID = value; }
        }

        public string Nome { get; set; }
        public string Descricao { get; set; }
        /// <summary>The application the workstation runs (AppIDs).</summary>
        public int? Aplicacao { get; set; }

        /// <summary>
        /// Returns an unexecuted query, so callers can add ordering or filters. Workstations whose
        /// Aplicacao is null never match.
        /// </summary>
        public static BaseQuery<DOPosto> GetByAplicacao(int aplicacao)
        {
            return App.DB2.Query<DOPosto>().Where("Aplicacao = @Aplicacao").Parameters(new { Aplicacao = aplicacao });
        }

        /// <summary>The workstation of that name (ignoring case), or null.</summary>
        public static DOPosto GetByName(string nome)
        {
            // Names are lowered on both sides, so a difference in case still matches. When several
            // rows match, the first one returned is used.
            return App.DB2.Query<DOPosto>().Where("lower(Nome) = lower(@Nome)").Parameters(new { Nome = nome }).FirstOrDefault();
        }

        public static DOPosto GetByID(long id)
        {
            return App.DB2.FindByKey<DOPosto>(id);
        }

        /// <summary>
        /// Uses the same case-insensitive test as GetByName, so a true result means GetByName finds
        /// a row.
        /// </summary>
        public static bool ExistsByName(string nome)
        {
            return App.DB2.Query<DOPosto>().Where("lower(Nome) = lower(@Nome)").Parameters(new { Nome = nome }).Any();
        }
    }
}
