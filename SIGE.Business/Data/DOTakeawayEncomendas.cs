using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Enums;
using SIGE.Business.ViewModels;

namespace SIGE.Business.Data
{
    /// <summary>A take-away order: a product the user ordered for a day (Data), how many, at what price, by which sale, and its
    /// state (ordered, served when, cancelled).</summary>
    [Table("tblTakeawayEncomendas")]
    public class DOTakeawayEncomendas : DataObject
    {
        public long refUtilizador { get; set; }
        public long refProduto { get; set; }
        public string Descricao { get; set; }
        public decimal Quantidade { get; set; }
        public decimal Preco { get; set; }
        public DateTime Data { get; set; }
        public DateTime? DataEncomenda { get; set; }
        public TakeawayEncomendasEstados Estado { get; set; }
        public DateTime? DataServido { get; set; }
        public long? refDocumento { get; set; }

        /// <summary>The user's orders of the day, as the basket's table lists them.</summary>
        public static List<LvCartIten> GetCartByDate(long utilizadorID, DateTime dia)
        {
            return App.DB2.Query<DOTakeawayEncomendas>().Where("refUtilizador = @Utilizador and cast(Data as date) = @Dia and Estado <> @Anulado")
                .Parameters(new { Utilizador = utilizadorID, Dia = dia.Date, Anulado = (int)TakeawayEncomendasEstados.Anulado }).OrderBy("ID").ToList()
                .Select(e => new LvCartIten { ID = e.ID, Name = e.Descricao, Quantity = e.Quantidade, PricePerUnit = e.Preco, Estado = e.Estado }).ToList();
        }
    }
}
