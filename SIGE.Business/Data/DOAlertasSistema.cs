using System.Collections.Generic;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Data.Projections;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>A guardian's (EE) request for a second card, pending until the card is issued.</summary>
    [Table("tblSIGACartaoSegundaVia")]
    public class DOSIGACartaoSegundaVia : DataObject
    {
        public long refUtilizador { get; set; }
        public bool Emitido { get; set; }

        public static BaseQuery<DOSIGACartaoSegundaVia> GetPedidosDeCartoesEEPorEmitir()
        {
            return App.DB2.Query<DOSIGACartaoSegundaVia>().Where("Emitido = false");
        }
    }

    /// <summary>A user that the SIGA integration could not link.</summary>
    [Table("tblSIGAErro")]
    public class DOSIGAErro : DataObject
    {
        public long? refUtilizador { get; set; }
        public string Erro { get; set; }

        public static BaseQuery<DOSIGAErro> GetErrosUtilizadores()
        {
            return App.DB2.Query<DOSIGAErro>().Where("refUtilizador is not null");
        }
    }

    /// <summary>A document series (its AT validation code and validity).</summary>
    [Table("tblTipoDocumentoSerie")]
    public partial class DOTipoDocumentoSerie : DataObject
    {
        public long refTipoDocumento { get; set; }
        public long? refEntidade { get; set; }
        public string CodigoValidacao { get; set; }
        public bool Activa { get; set; }
        public bool FimActivo { get; set; }
        public System.DateTime? DataFim { get; set; }
    }

    /// <summary>The last event state of a biometric terminal.</summary>
    [Table("tblBioActualizarUPD")]
    public class DOBioActualizarUPD : DataObject
    {
        public long refTerminalID { get; set; }
        public System.DateTime? LastEventTime { get; set; }
        public System.DateTime? LastEventLocalTime { get; set; }
        public long? LastEventLogID { get; set; }

        /// <summary>The terminals whose status (tblBioTerminalInfo2) says offline.</summary>
        public static BaseQuery<DOBioActualizarUPD> GetOfflineTerminals()
        {
            return App.DB2.Query<DOBioActualizarUPD>()
                .Where("refTerminalID in (select refTerminal from tblBioTerminalInfo2 where IsOnline = false and deleted = false)");
        }
    }

    /// <summary>A product imported from a supplier's file, waiting for confirmation.</summary>
    [Table("tblProdutoImportado")]
    public class DOProdutoImportado : DataObject
    {
        public string Nome { get; set; }
        public bool Confirmado { get; set; }

        public static BaseQuery<DOProdutoImportado> GetProdutosImportadosNaoConfirmados()
        {
            return App.DB2.Query<DOProdutoImportado>().Where("Confirmado = false");
        }
    }

    /// <summary>A product with its stock.</summary>
    [Table("tblProduto")]
    public class DOProduto : DataObject
    {
        [Key]
        public long ProdutoID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return ProdutoID; }
            set { ProdutoID = value; }
        }

        public string Descricao { get; set; }
        /// <summary>The product's kind (2: a meal).</summary>
        public int Tipo { get; set; }
        public long? refFamilia { get; set; }
        /// <summary>The days a pre-sold product stays valid.</summary>
        public int ValidadeDias { get; set; }
        /// <summary>Its sales leave the stock to a later update (AtualizarStockComLancamentoDeferido).</summary>
        public bool LancamentoDeferido { get; set; }
        /// <summary>Sold at the canteen (meals on sale) at its base price.</summary>
        public bool PodeVender { get; set; }
        public decimal PrecoBase { get; set; }

        /// <summary>Takes from the stock of the products with a deferred update the quantities of their closed sales' lines
        /// not yet taken (tblDocumentoLinha.StockLancado), and marks those lines taken.</summary>
        public static void AtualizarStockComLancamentoDeferido()
        {
            using (var scope = App.DB2.GetTransationScope())
            {
                App.DB2.Execute(@"update tblProduto set Stock = Stock - l.Quantidade
                    from (select tblDocumentoLinha.refProduto, sum(tblDocumentoLinha.Quant) as Quantidade from tblDocumentoLinha
                          inner join tblDocumento on tblDocumento.DocumentoID = tblDocumentoLinha.refDocumento and tblDocumento.Status = 30 and tblDocumento.deleted = false
                          inner join tblProduto p on p.ProdutoID = tblDocumentoLinha.refProduto and p.LancamentoDeferido = true
                          where tblDocumentoLinha.StockLancado = false and tblDocumentoLinha.deleted = false group by tblDocumentoLinha.refProduto) l
                    where tblProduto.ProdutoID = l.refProduto;
                    update tblDocumentoLinha set StockLancado = true
                    from tblDocumento, tblProduto
                    where tblDocumento.DocumentoID = tblDocumentoLinha.refDocumento and tblDocumento.Status = 30 and tblDocumento.deleted = false
                      and tblProduto.ProdutoID = tblDocumentoLinha.refProduto and tblProduto.LancamentoDeferido = true
                      and tblDocumentoLinha.StockLancado = false and tblDocumentoLinha.deleted = false", null);
                scope.Complete();
            }
        }
        public decimal Stock { get; set; }
        public decimal? StockMinimo { get; set; }

        /// <summary>Products (Name, Quantity) whose stock is at or under their minimum.</summary>
        public static List<NameQuantity> GetNameQuantityProdutosAbaixoStockMinimo()
        {
            return App.DB2.Query<DOProduto>().Columns("Descricao as Name", "Stock as Quantity")
                .Where("StockMinimo is not null and Stock <= StockMinimo").OrderBy("Descricao").ToList<NameQuantity>();
        }
    }

    /// <summary>An alert an operator subscribed to (for meal debts, per fee band).</summary>
    [Table("tblOperadorAlerta")]
    public class DOOperadorAlerta : DataObject
    {
        public long refOperador { get; set; }
        public OperadorAlertaTipos Tipo { get; set; }
        public long refEscalao { get; set; }
        public bool? Visual { get; set; }

        public static List<DOOperadorAlerta> GetAlertasByRefOperadorAndTipo(long operadorID, OperadorAlertaTipos tipo)
        {
            return App.DB2.Query<DOOperadorAlerta>().Where("refOperador = @Operador and Tipo = @Tipo").Parameters(new { Operador = operadorID, Tipo = (int)tipo }).ToList();
        }
    }

    /// <summary>A fee band (escalão) of users.</summary>
    [Table("tblEscaloes")]
    public class DOEscaloes : DataObject
    {
        [Key]
        public long EscalaoID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return EscalaoID; }
            set { EscalaoID = value; }
        }

        public string Nome { get; set; }
        public string ExternalID { get; set; }

        public static DOEscaloes ByID(long id)
        {
            return App.DB2.FindByKey<DOEscaloes>(id);
        }

        /// <summary>Each fee band with its number of students (tblUtilizador.refEscalao).</summary>
        public static List<NameQuantity> GetCountAlunosPorEscalao()
        {
            return DOUtilizador.CountPor<DOEscaloes>("refEscalao");
        }
    }

    /// <summary>A card.</summary>
    [Table("tblCartao")]
    public partial class DOCartao : DataObject
    {
        [Key]
        public long CartaoID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return CartaoID; }
            set { CartaoID = value; }
        }

        public long? refUtilizador { get; set; }
        /// <summary>Whether the card has an end of validity (DataValidade).</summary>
        public bool? ValidadeActiva { get; set; }
        public System.DateTime? DataValidade { get; set; }

        /// <summary>Cards whose validity ends within 30 days.</summary>
        public static BaseQuery<DOCartao> GetCartoesComValidadeAExpirar()
        {
            return App.DB2.Query<DOCartao>().Where("ValidadeActiva = true and DataValidade between localtimestamp and localtimestamp + interval '30 days'");
        }
    }

    /// <summary>A sale made in the users' portal, pending until the point of sale delivers it.</summary>
    [Table("tblVendaPortalEstado")]
    public class DOVendaPortalEstado : DataObject
    {
        public long refDocumentoLinha { get; set; }
        public bool Entregue { get; set; }

        /// <summary>The pending sales with their document line, document and buyer (tblDocumentoLinha, tblDocumento, tblUtilizador).</summary>
        public static BaseQuery<DOVendaPortalEstado> VendasPortalPendentes()
        {
            return App.DB2.Query<DOVendaPortalEstado>()
                .InnerJoin<DODocumentoLinha>("tblDocumentoLinha.ID = tblVendaPortalEstado.refDocumentoLinha")
                .InnerJoin<DODocumento>("tblDocumento.DocumentoID = tblDocumentoLinha.refDocumento")
                .InnerJoin<DOUtilizador>("tblUtilizador.UtilizadorID = tblDocumento.refUtilizador")
                .Where("tblVendaPortalEstado.Entregue = false");
        }

        public static BaseQuery<DOVendaPortalEstado> GetVendasPendentes()
        {
            return App.DB2.Query<DOVendaPortalEstado>().Where("Entregue = false");
        }
    }

    [Table("tblDocumentoLinha")]
    public partial class DODocumentoLinha : DataObject
    {
        public long refDocumento { get; set; }
        public long? refProduto { get; set; }
        public string Referencia { get; set; }
        public string Descricao { get; set; }
        public decimal Quant { get; set; }
        public decimal PrecoUnitario { get; set; }
        public decimal TotalSemIva { get; set; }
        /// <summary>The discount, without VAT.</summary>
        public decimal Total2SemIva { get; set; }
        public decimal TotalIva { get; set; }
        /// <summary>Its quantity was taken from the stock (a product with deferred stock update).</summary>
        public bool StockLancado { get; set; }
    }

    /// <summary>What an operator may see: per filter kind, the group, establishment, canteen, supplier or user group.</summary>
    [Table("tblPermissoesVisualizacao")]
    public class DOPermissoesVisualizacao : DataObject
    {
        public long refOperador { get; set; }
        public FilterTypes? Tipo { get; set; }
        public long? refAgrupamento { get; set; }
        public long? refEstabelecimento { get; set; }
        public long? refRefeitorio { get; set; }
        public long? refFornecedor { get; set; }
        public long? refUtilizadorGrupo { get; set; }

        public static List<DOPermissoesVisualizacao> GetPermissoesByOperador(long operadorID)
        {
            return App.DB2.Query<DOPermissoesVisualizacao>().Where("refOperador = @Operador").Parameters(new { Operador = operadorID }).ToList();
        }

        /// <summary>The operator's permissions of that kind.</summary>
        public static BaseQuery<DOPermissoesVisualizacao> GetByOperadorAndTipo(long operadorID, PermissoesVisualizacaoOperador tipo)
        {
            return App.DB2.Query<DOPermissoesVisualizacao>().Where("refOperador = @Operador and Tipo = @Tipo").Parameters(new { Operador = operadorID, Tipo = (int)tipo });
        }
    }
}
