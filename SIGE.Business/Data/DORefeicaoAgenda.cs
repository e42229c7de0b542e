using System.Collections.Generic;
using System.Linq;
using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A meal schedule: a product (meal) served in a canteen and period between two dates, at a price, under a rule; its menu is the components of its menus (tblMenuAgenda).</summary>
    [Table("tblRefeicaoAgenda")]
    public class DORefeicaoAgenda : DataObject
    {
        public long refProduto { get; set; }
        public long? refRefeitorio { get; set; }
        public long? refPeriodo { get; set; }
        public long? refRefeicaoRegra { get; set; }
        public DateTime? Inicio { get; set; }
        public DateTime? Fim { get; set; }
        public decimal Preco { get; set; }

        List<string> Componentes(MenuComponenteTipos tipo)
        {
            return App.DB2.Query<DOMenuAgendaComponente>()
                .InnerJoin<DOMenuAgenda>("tblMenuAgenda.ID = tblMenuAgendaComponente.refMenuAgenda")
                .Where("tblMenuAgenda.refRefeicaoAgenda = @Agenda and tblMenuAgendaComponente.Tipo = @Tipo")
                .Parameters(new { Agenda = ID, Tipo = (int)tipo })
                .OrderBy("tblMenuAgendaComponente.ID").ToList().Select(c => c.NomeProduto).ToList();
        }

        /// <summary>The first dish of the menu ("" when none).</summary>
        public string GetPrato1()
        {
            return Componentes(MenuComponenteTipos.Prato).FirstOrDefault() ?? "";
        }

        /// <summary>The second dish of the menu ("" when none).</summary>
        public string GetPrato2()
        {
            return Componentes(MenuComponenteTipos.Prato).Skip(1).FirstOrDefault() ?? "";
        }

        public string GetSopa()
        {
            return string.Join(" | ", Componentes(MenuComponenteTipos.Sopa));
        }

        public string GetSobremesa()
        {
            return string.Join(" | ", Componentes(MenuComponenteTipos.Sobremesa));
        }

        public string GetOutros()
        {
            return string.Join(" | ", Componentes(MenuComponenteTipos.Outro));
        }
    }
}
