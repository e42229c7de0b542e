using System.Globalization;
using NLog;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace SIGE.Business.Logica.Vending
{
    /// <summary>A vending machine as its workstation's service drives it.</summary>
    public class VendingModel
    {
        public long ID { get; set; }
        public string Nome { get; set; }
        public string Porta { get; set; }
    }

    /// <summary>A session started at a vending machine: the machine, the user (0: none) and the user's balance.</summary>
    public class VendingStartSession
    {
        public long ID { get; set; }
        public long UtilizadorID { get; set; }
        public decimal Saldo { get; set; }
    }

    /// <summary>
    /// The sales of a vending machine, paid from the users' accounts: a session starts with a card (its number or serial)
    /// and the user's PIN, and shows the account's balance (its credit); a purchase is a debit of the price on the account.
    /// </summary>
    public class VendingHelper
    {
        static readonly Logger Log = LogManager.GetCurrentClassLogger();
        readonly DOVending _vending;

        public VendingHelper(DOVending vending)
        {
            _vending = vending;
        }

        public VendingStartSession IniciarSessao(string card, string pin)
        {
            long numero;
            var cartao = (long.TryParse(card, out numero) ? DOCartao.GetByCardNumber(numero) : null) ?? DOCartao.GetBySerial(card);
            var utilizador = cartao == null ? null : cartao.Utilizador;
            if (utilizador == null || cartao.ValidadeExpirada() || !utilizador.ValidaPassword(pin))
                return new VendingStartSession { ID = _vending.ID };
            var conta = utilizador.GetUtilizadorContaNormal();
            return new VendingStartSession { ID = _vending.ID, UtilizadorID = utilizador.ID, Saldo = Saldo(conta) };
        }

        /// <summary>Debits the price (text, "." decimal point) of <paramref name="item"/> on the user's account, when its credit covers it.</summary>
        public Result Buy(long utilizadorID, string item, string preco)
        {
            decimal valor;
            if (!decimal.TryParse(preco, NumberStyles.Number, CultureInfo.InvariantCulture, out valor) || valor <= 0)
                return Result.Error("Preço inválido");
            var utilizador = DOUtilizador.GetById(utilizadorID);
            var conta = utilizador == null ? null : utilizador.GetUtilizadorContaNormal();
            if (conta == null || !conta.refPlano.HasValue) return Result.Error("O utilizador não tem conta");
            if (Saldo(conta) < valor) return Result.Error("Saldo insuficiente");
            var movimento = App.DB2.Insert(new DOPlanoCC { refPlano = conta.refPlano.Value, Data = App.DB2.Now, Descricao = "Vending " + _vending.Nome + ": " + item, Valor = valor });
            if (!movimento.Ok) return Result.Error(movimento.Message);
            DOVendingEvento.Log(_vending.ID, "Venda: " + item + " " + valor.ToString(CultureInfo.InvariantCulture) + " (" + utilizador.Nome + ")");
            return Result.NewOk();
        }

        public void Debug(string mensagem)
        {
            Log.Debug("Vending {0} ({1}): {2}", _vending.ID, _vending.Nome, mensagem);
        }

        public void Error(string mensagem)
        {
            Log.Error("Vending {0} ({1}): {2}", _vending.ID, _vending.Nome, mensagem);
        }

        /// <summary>The account's credit (its ledger balance is debits less credits).</summary>
        static decimal Saldo(DOUtilizadorConta conta)
        {
            return conta == null || !conta.refPlano.HasValue ? 0 : -DOPlanoCC.GetSaldoAData(conta.refPlano.Value, App.DB2.Now);
        }
    }
}
