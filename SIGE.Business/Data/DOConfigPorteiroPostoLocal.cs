using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>What a workstation's gatehouse or canteen screens show: an access point (refLocal) or a canteen (refRefeitorio).</summary>
    [Table("tblConfigPorteiroPostoLocal")]
    public class DOConfigPorteiroPostoLocal : DataObject
    {
        public long refPosto { get; set; }
        /// <summary>The access point (tblAcessoPonto) whose accesses the screen shows.</summary>
        public long? refLocal { get; set; }
        public long? refRefeitorio { get; set; }

        /// <summary>The configuration of the workstation.</summary>
        public static BaseQuery<DOConfigPorteiroPostoLocal> GetPorteiroByPosto(long postoID)
        {
            return App.DB2.Query<DOConfigPorteiroPostoLocal>().Where("tblConfigPorteiroPostoLocal.refPosto = @PostoPorteiro").Parameters(new { PostoPorteiro = postoID });
        }

        /// <summary>The configuration of the workstation of that name (ignoring case).</summary>
        public static List<DOConfigPorteiroPostoLocal> GetByMachineName(string nome)
        {
            return App.DB2.Query<DOConfigPorteiroPostoLocal>()
                .InnerJoin<DOPosto>("tblPosto.PostoID = tblConfigPorteiroPostoLocal.refPosto")
                .Where("lower(tblPosto.Nome) = lower(@Nome)").Parameters(new { Nome = nome })
                .Columns("tblConfigPorteiroPostoLocal.*").OrderBy("tblConfigPorteiroPostoLocal.ID").ToList();
        }
    }
}
