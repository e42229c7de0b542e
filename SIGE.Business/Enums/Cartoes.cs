namespace SIGE.Business.Enums
{
    /// <summary>The state of a card-printing request (tblCartaoPedido.Estado).</summary>
    public enum CartaoPedidoEstados
    {
        EmAberto = 1
    }

    /// <summary>Where a replacement card was asked for.</summary>
    public enum SegundaViaOrigem
    {
        Consulta = 1
    }
}
