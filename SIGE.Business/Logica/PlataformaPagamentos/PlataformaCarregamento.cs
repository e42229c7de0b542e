using System.Collections.Generic;
using System.Globalization;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;
using SIGE.Business.ViewModels;

namespace SIGE.Business.Logica.PlataformaPagamentos
{
    /// <summary>
    /// Top-ups through the wallet platform (stubs/Pagamentos): a user registers its customer data once and gets a
    /// Multibanco reference of its own (DOReferenciaUtilizador); it may then ask for a PayShop reference or a top-up by
    /// Multibanco or MB WAY. The fee (commission) is paid by the user unless the entity pays it.
    /// </summary>
    public static class PlataformaCarregamento
    {
        /// <summary>The commission of a top-up: 1.5% between the minimum and maximum amounts.</summary>
        static readonly LvComissoes Comissao = new LvComissoes { TipoValor = ValorTipos.Percentagem, Valor = 1.5m };

        static LvComissoes ComissaoAtual()
        {
            return new LvComissoes { TipoValor = Comissao.TipoValor, Valor = Comissao.Valor, Minimo = App.Parametros.Multibanco.MontanteMinimo, Maximo = App.Parametros.Multibanco.MontanteMaximo };
        }

        public static Result RegistarUtilizador(DOUtilizador utilizador, string nome, string morada, string localidade, string codigoPostal, string nif, string email, string telemovel, string observacoes)
        {
            if (string.IsNullOrWhiteSpace(nome) || string.IsNullOrWhiteSpace(nif))
                return Result.Error("Nome e NIF obrigatórios");
            if (DOReferenciaUtilizador.GetAtivoByUtilizador(utilizador.ID) != null)
                return Result.Error("O utilizador já tem registo ativo");
            var pedido = Pagamentos.Servico.PedidoReferencia(App.Parametros.Multibanco.SIBSEntidade, 0, "cliente:" + utilizador.ID);
            var registo = new DOReferenciaUtilizador
            {
                refUtilizador = utilizador.ID, Entidade = pedido.Entidade, Referencia = pedido.Referencia, Ativo = true,
                NomeCliente = nome, MoradaCliente = morada, LocalidadeCliente = localidade, CodigoPostal = codigoPostal, NIFCliente = nif,
                EmailCliente = email, Telemovel = telemovel
            };
            var r = App.DB2.Insert(registo);
            return r.Ok ? Result.NewOk(registo.ID) : Result.Error(r.Message);
        }

        public static Result AlteraDadosUtilizador(DOReferenciaUtilizador registo, DOUtilizador utilizador, string nome, string morada, string localidade, string codigoPostal, string nif, string email, string telemovel, string observacoes)
        {
            if (registo == null)
                return Result.Error("Não tem registo ativo na valnotrawallet");
            registo.NomeCliente = nome; registo.MoradaCliente = morada; registo.LocalidadeCliente = localidade; registo.CodigoPostal = codigoPostal;
            registo.NIFCliente = nif; registo.EmailCliente = email; registo.Telemovel = telemovel;
            var r = App.DB2.Update(registo);
            return r.Ok ? Result.NewOk(registo.ID) : Result.Error(r.Message);
        }

        /// <summary>The ways a user of that kind can top up, with the amounts of the settings MontanteMinimo/MontanteMaximo: a
        /// reference for an amount (Multibanco), MB WAY, PayShop, and the registration's own reference (Unica).</summary>
        public static Result<List<TiposCarregamentoVM>> GetTiposCarregamento(UtilizadorGrupoTipos tipoUtilizador)
        {
            var lista = new List<TiposCarregamentoVM>();
            foreach (var tipo in new[] { TiposCarregamentosMultibanco.Multibanco, TiposCarregamentosMultibanco.MBWay, TiposCarregamentosMultibanco.PayShop, TiposCarregamentosMultibanco.Unica })
                lista.Add(new TiposCarregamentoVM
                {
                    Tipo = tipo, Taxa = true, ValorMinimo = App.Parametros.Multibanco.MontanteMinimo, ValorMaximo = App.Parametros.Multibanco.MontanteMaximo,
                    Comissoes = new List<LvComissoes> { ComissaoAtual() }
                });
            return Result.NewOk(lista);
        }

        /// <summary>Whether the entity pays the top-up fees of the user (setting CarregamentoSocial).</summary>
        public static bool EntidadePagaTaxas(DOUtilizador utilizador)
        {
            return App.Parametros.Integracao.CarregamentoSocial;
        }

        /// <summary>The fee of a top-up of that amount (text, either decimal separator).</summary>
        public static Result<TaxaResponse> GetTaxa(string montante, int tipo)
        {
            decimal valor;
            if (!decimal.TryParse((montante ?? "").Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out valor))
                return Result.Error<TaxaResponse>("Montante inválido");
            var resposta = new TaxaResponse { MontanteMinimo = App.Parametros.Multibanco.MontanteMinimo, MontanteMaximo = App.Parametros.Multibanco.MontanteMaximo };
            resposta.Ok = valor > 0 && (resposta.MontanteMinimo == 0 || valor >= resposta.MontanteMinimo) && (resposta.MontanteMaximo == 0 || valor <= resposta.MontanteMaximo);
            resposta.Message = resposta.Ok ? "" : "O montante tem de estar entre " + resposta.MontanteMinimo.ToString("C") + " e " + resposta.MontanteMaximo.ToString("C");
            resposta.Taxa = resposta.Ok ? decimal.Round(valor * Comissao.Valor / 100, 2) : 0;
            return Result.NewOk(resposta);
        }

        public static Result<PedidoReferenciaResponse> PedidoReferenciaPayShop(DOUtilizador utilizador)
        {
            var pedido = Pagamentos.Servico.PedidoReferencia("", 0, "payshop:" + utilizador.ID);
            return Result.NewOk(new PedidoReferenciaResponse { Referencia = pedido.Referencia });
        }

        /// <summary>A Multibanco reference for a top-up of that amount, now.</summary>
        public static Result<PedidoReferenciaResponse> CarregarUtilizadorNow(DOReferenciaUtilizador registo, decimal valor)
        {
            var taxa = GetTaxa(valor.ToString(CultureInfo.InvariantCulture), (int)TiposCarregamentosMultibanco.Multibanco);
            if (!taxa.Value.Ok) return Result.Error<PedidoReferenciaResponse>(taxa.Value.Message);
            var pedido = Pagamentos.Servico.PedidoReferencia(registo.Entidade, valor, "carregamento:" + registo.refUtilizador);
            return Result.NewOk(new PedidoReferenciaResponse { Entidade = pedido.Entidade, Referencia = pedido.Referencia, Valor = pedido.Valor });
        }

        /// <summary>A top-up request of that kind ("4": MB WAY to the phone).</summary>
        public static Result<CarregamentoPagamentoResponse> CarregarUtilizador(DOReferenciaUtilizador registo, decimal valor, string tipo, string telemovel)
        {
            var taxa = GetTaxa(valor.ToString(CultureInfo.InvariantCulture), (int)TiposCarregamentosMultibanco.MBWay);
            if (!taxa.Value.Ok) return Result.Error<CarregamentoPagamentoResponse>(taxa.Value.Message);
            try
            {
                var pedido = Pagamentos.Servico.PedidoMBWay(telemovel, valor, "carregamento:" + tipo + ":" + registo.refUtilizador);
                return Result.NewOk(new CarregamentoPagamentoResponse { Referencia = pedido.Referencia, Valor = pedido.Valor });
            }
            catch (System.ArgumentException e)
            {
                return Result.Error<CarregamentoPagamentoResponse>(e.Message);
            }
        }

        /// <summary>The terms of the wallet service (the setting TermosCondicoesWallet, HTML).</summary>
        public static string GetTermosCondicoesHtml(DOUtilizador utilizador)
        {
            return App.Parametros.Multibanco.TermosCondicoesWallet;
        }

        /// <summary>The address of the terms as a PDF (setting TermosCondicoesWalletPdf).</summary>
        public static string GetTermosCondicoesPdf(DOUtilizador utilizador)
        {
            return App.Parametros.Multibanco.TermosCondicoesWalletPdf;
        }
    }
}
