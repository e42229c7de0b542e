using System;

namespace SIGE.Business.Data2.Projections
{
    /// <summary>A user's pass as the portal's access lists show it: Permitido is the pass's TipoAcesso (0 allowed), Tipo its
    /// direction (AcessoTipos), with its place, access point, reason and notes.</summary>
    public class AcessoInfo
    {
        public long ID { get; set; }
        public int Permitido { get; set; }
        public int Tipo { get; set; }
        public string Local { get; set; }
        public string PontoAcesso { get; set; }
        public DateTime Data { get; set; }
        public string Motivo { get; set; }
        public string Obs { get; set; }
    }

    /// <summary>A pass at an access point, with the user's name.</summary>
    public class AcessoInfoUtilizador : AcessoInfo
    {
        public string Nome { get; set; }
    }

    /// <summary>A day of a user's monthly attendance board: the morning's and afternoon's entry and exit, the hours done and the day's state.</summary>
    public class QuadroMensal
    {
        public long ID { get; set; }
        public DateTime Data { get; set; }
        public string DiaSemana { get; set; }
        public DateTime EntradaManha { get; set; }
        public DateTime SaidaManha { get; set; }
        public DateTime EntradaTarde { get; set; }
        public DateTime SaidaTarde { get; set; }
        public DateTime HorasFeitas { get; set; }
        public string Estado { get; set; }
    }
}

namespace SIGE.Business.Data2.Projections
{
    /// <summary>A document a user may ask for or asked for: its price, when it was asked, when it is expected and when it was done.</summary>
    public class RequisicaoViewModel
    {
        public long ID { get; set; }
        public string Nome { get; set; }
        public long? refProduto { get; set; }
        public decimal Preco { get; set; }
        public DateTime? DataPedido { get; set; }
        public DateTime? DataPrevista { get; set; }
        public DateTime? DataConclusao { get; set; }
    }
}
