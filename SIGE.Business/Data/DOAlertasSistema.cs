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
        public string Descricao { get; set; }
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
        public string Nome { get; set; }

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
        public System.DateTime? Validade { get; set; }

        /// <summary>Cards whose validity ends within 30 days.</summary>
        public static BaseQuery<DOCartao> GetCartoesComValidadeAExpirar()
        {
            return App.DB2.Query<DOCartao>().Where("Validade is not null and Validade between localtimestamp and localtimestamp + interval '30 days'");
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
        public string Descricao { get; set; }
        public decimal Quant { get; set; }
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
    }
}
