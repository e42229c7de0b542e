using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>An access point (a door, gate or turnstile) of a place (tblAcessoLocal); one may be a time clock; its time profile says when it may be used.</summary>
    [Table("tblAcessoPonto")]
    public class DOAcessoPonto : DataObject
    {
        [Key]
        public long AcessoPontoID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return AcessoPontoID; }
            set { AcessoPontoID = value; }
        }

        public string Nome { get; set; }
        public long? refAcessoLocal { get; set; }
        /// <summary>The times and days the point may be used (tblAcessoRegraTime).</summary>
        public long? refAcessoRegraTimeProfile { get; set; }
        /// <summary>Its accesses are attendance records (time clock).</summary>
        public bool RelogioPonto { get; set; }

        /// <summary>The attendance points: the time clocks (RelogioPonto), whose passes are attendance events, not accesses.</summary>
        public static List<long> GetIdsPontosAcessoAssiduidade()
        {
            return App.DB2.Query<DOAcessoPonto>().Where("RelogioPonto = true").ToValueList<long>("AcessoPontoID").Select(v => v.Value).ToList();
        }

        public static DOAcessoPonto GetById(long id)
        {
            return App.DB2.FindByKey<DOAcessoPonto>(id);
        }

        /// <summary>The point's name, or null when there is no such point.</summary>
        public static string GetDescricaoById(long id)
        {
            var ponto = GetById(id);
            return ponto == null ? null : ponto.Nome;
        }

        /// <summary>Whether the user's accesses here are attendance records: those of every user at a time clock.</summary>
        public bool IsRelogioPonto(long utilizadorID)
        {
            return RelogioPonto;
        }
    }
}
