using System;
using QuabeLor.Core.DataObjects;

namespace SIGE.Business.Data
{
    /// <summary>A route planned for a driver on a day.</summary>
    [Table("tblBusPlaneamentoPercurso")]
    public class DOBusPlaneamentoPercurso : DataObject
    {
        public long refPercurso { get; set; }
        public long refUtilizador { get; set; }
        public DateTime Data { get; set; }
    }
}
