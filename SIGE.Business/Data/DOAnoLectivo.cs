using System;
using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A school year: its start and end, one of them active.</summary>
    [Table("tblAnoLectivo")]
    public class DOAnoLectivo : DataObject
    {
        public string Nome { get; set; }
        public int Ano { get; set; }
        public DateTime? Inicio { get; set; }
        public DateTime? Fim { get; set; }
        public bool Activo { get; set; }

        /// <summary>The active school year (else the one today falls in), or null.</summary>
        public static DOAnoLectivo GetAnoLectivoActivo()
        {
            return App.DB2.Query<DOAnoLectivo>().Where("Activo = true or (Inicio <= localtimestamp and Fim >= localtimestamp)")
                .OrderByDescending("Activo", "ID").FirstOrDefault();
        }

        /// <summary>The ID of the active school year; 0 when there is none.</summary>
        public static long GetIDAnoLectivoActivo()
        {
            var ano = GetAnoLectivoActivo();
            return ano == null ? 0 : ano.ID;
        }

        /// <summary>The ID of the school year that starts in that calendar year; 0 when there is none.</summary>
        public static long GetIDByAno(int ano)
        {
            var row = App.DB2.Query<DOAnoLectivo>().Where("Ano = @Ano").Parameters(new { Ano = ano }).FirstOrDefault();
            return row == null ? 0 : row.ID;
        }

        /// <summary>The users enrolled in the active school year.</summary>
        public static List<DOUtilizador> GetUtilizadoresAnoLetivoActivo()
        {
            var ano = GetAnoLectivoActivo();
            return ano == null ? new List<DOUtilizador>() : DOUtilizador.GetByAnoLectivo(ano.ID).OrderBy("UtilizadorID").ToList();
        }
    }
}
