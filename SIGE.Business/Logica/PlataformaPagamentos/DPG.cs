using System;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;

namespace SIGE.Business.Logica.PlataformaPagamentos.DPG
{
    /// <summary>A request to SIBS's direct payment gateway (stubs/Pagamentos): a Multibanco reference of the entity (setting
    /// SIBSEntidade) or an MB WAY request to a phone, for an amount.</summary>
    public class DPGClient
    {
        readonly decimal _valor;
        readonly string _telemovel;
        bool _mbway, _preparado;

        public DPGClient(decimal valor, string telemovel)
        {
            _valor = valor;
            _telemovel = (telemovel ?? "").Trim();
        }

        public Result createMbRequest()
        {
            if (_valor <= 0) return Result.Error("Montante inválido");
            _mbway = false;
            _preparado = true;
            return Result.NewOk();
        }

        public Result createMBWayRequest()
        {
            if (_valor <= 0) return Result.Error("Montante inválido");
            if (_telemovel.Length != 9) return Result.Error("Número de telemóvel inválido");
            _mbway = true;
            _preparado = true;
            return Result.NewOk();
        }

        /// <summary>Sends the prepared request; the gateway's answer (pending: nothing is paid until the gateway says so).</summary>
        public static Result<SIBSResponse> Request(DPGClient pedido)
        {
            if (!pedido._preparado) return Result.Error<SIBSResponse>("Pedido não preparado");
            try
            {
                var resposta = pedido._mbway
                    ? Pagamentos.Servico.PedidoMBWay(pedido._telemovel, pedido._valor, "DPG_MBWAY")
                    : Pagamentos.Servico.PedidoReferencia(App.Parametros.Multibanco.SIBSEntidade, pedido._valor, "DPG_MB");
                return Result.NewOk(new SIBSResponse
                {
                    id = resposta.Referencia, merchantTransactionId = resposta.Referencia, amount = resposta.Valor.ToString("0.00"),
                    result = new SIBSResult { Code = Sucesso, Description = "Pending" },
                    resultDetails = new SIBSResultDetails { ptmntEntty = resposta.Entidade, pmtRef = resposta.Referencia }
                });
            }
            catch (ArgumentException e)
            {
                return Result.Error<SIBSResponse>(e.Message);
            }
        }

        const string Sucesso = "000.200.000";

        /// <summary>Whether the gateway's result code is one of its successes ("000.000.000" to "000.200.xxx").</summary>
        public static bool isSuccess(string code)
        {
            return !string.IsNullOrEmpty(code) && (code.StartsWith("000.000.") || code.StartsWith("000.100.1") || code.StartsWith("000.200"));
        }
    }

    /// <summary>The direct gateway's answer to a request: its transaction, amount (text), result and, for Multibanco, the
    /// entity and reference to pay.</summary>
    public class SIBSResponse
    {
        public string id { get; set; }
        public string merchantTransactionId { get; set; }
        public string amount { get; set; }
        public SIBSResult result { get; set; }
        public SIBSResultDetails resultDetails { get; set; }
    }

    public class SIBSResult
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }

    public class SIBSResultDetails
    {
        public string ptmntEntty { get; set; }
        public string pmtRef { get; set; }
    }
}
