/*
 * Data-carrying classes with only public get/set properties and no logic, used as request and
 * response bodies by the web API controllers. The controllers fill the response types field by
 * field from data objects such as users, cards, accesses and biometric rows. They read the request
 * types from posted bodies. Nothing here validates values, so nulls, zeros and default dates pass
 * straight through to whatever consumes them.
 */
using System;
using System.Collections.Generic;
using IntegracoesDeDados.Logica.Inovar.Models;
using SIGE.Business.Enums;
using InovarRefeicoes = SIGE.Business.Logica.Inovar.Refeicoes;

namespace ElteTec.Models
{
    public class ApiLicenca
    {
        public string Nome { get; set; }
        public string NIF { get; set; }
        public string Value { get; set; }
    }

    public class ApiLigacao
    {
        public string NIFCliente { get; set; }
        public bool Ativar { get; set; }
        public string EndrecoInovar { get; set; }
        public string SharedKey { get; set; }
    }

    /// <summary>
    /// A token pair issued for one user. The controller builds both strings from the same UtcNow
    /// tick count, so the two belong together.
    /// </summary>
    public class Jwt
    {
        public string Token { get; set; }
        public string RefreshToken { get; set; }
    }

    /// <summary>
    /// Built per user by UtilizadoresAppController. ExternalId echoes the id the caller sent rather
    /// than being read back from the user record, even when the user was found another way.
    /// </summary>
    public class ApiUtilizadorMagic
    {
        public string ExternalId { get; set; }
        public long ID { get; set; }
        /// <summary>
        /// Null unless the user has an active card whose ValidadeActiva flag is true; a null flag
        /// counts as not active.
        /// </summary>
        public DateTime? ValidadeCartao { get; set; }
        /// <summary>
        /// Null when the user has no active card.
        /// </summary>
        public long? CardNumber { get; set; }
        /// <summary>
        /// Set from the SIGA integration switch: EmentasPorTipoRefeicao when that integration is
        /// active, EmentasPorRefeitorio otherwise.
        /// </summary>
        public TipoRefeicoes TipoRefeicoes { get; set; }
        public Jwt Jwt { get; set; }
    }

    /// <summary>
    /// Lookup keys for GetUsersInfoV2. ExternalID is tried first; Processo and NIF are only used
    /// for the fallback search among students.
    /// </summary>
    public class AlunosInovarInfo
    {
        public string ExternalID { get; set; }
        public string NIF { get; set; }
        public long Processo { get; set; }
    }

    public class UtilizadorSiga
    {
        public string ExternalID { get; set; }
        public string IDSiga { get; set; }
    }

    /// <summary>
    /// One menu lookup inside a batch. Only Data and the ID fields drive the lookup. The three Name
    /// fields are not resolved; they are copied unchanged into the matching ApiEmentasDoDia.
    /// </summary>
    public class ApiEmentaDoDia
    {
        public DateTime Data { get; set; }
        public long UtilizadorID { get; set; }
        public long PeriodoID { get; set; }
        public long ProdutoID { get; set; }
        public long RefeitorioID { get; set; }
        public string PeriodoName { get; set; }
        public string ProdutoName { get; set; }
        public string RefeitorioName { get; set; }
    }

    /// <summary>
    /// One batch result: the caller's own names plus the menu computed from the ID fields of the
    /// request at the same position.
    /// </summary>
    public class ApiEmentasDoDia
    {
        public string PeriodoName { get; set; }
        public string ProdutoName { get; set; }
        public string RefeitorioName { get; set; }
        public InovarRefeicoes.ApiEmenta Ementa { get; set; }
    }

    /// <summary>
    /// One second-copy card request as listed by the card controller. Origem holds a
    /// SegundaViaOrigem value, such as the Consulta origin used there.
    /// </summary>
    public class ApiSegundaVia
    {
        public long ID { get; set; }
        public DateTime Data { get; set; }
        public SegundaViaOrigem Origem { get; set; }
        public bool Cancelado { get; set; }
    }

    /// <summary>
    /// Copied field for field from the access query rows in AssiduidadeByExternalIds.
    /// UtilizadorExternalID lets a caller match each row back to the ids it sent.
    /// </summary>
    public class ApiAcesso
    {
        public DateTime Data { get; set; }
        public string PontoAcesso { get; set; }
        public long ID { get; set; }
        public string Local { get; set; }
        public string Sentido { get; set; }
        public string Resultado { get; set; }
        public bool Autorizado { get; set; }
        public string UtilizadorExternalID { get; set; }
        public int CodigoEscolaMISI { get; set; }
    }

    /// <summary>
    /// Filter for the access report. The ids and the De–Ate range are passed unchanged to the
    /// access query.
    /// </summary>
    public class ApiAcessoRequest
    {
        public List<string> ExternalIDS { get; set; }
        public DateTime De { get; set; }
        public DateTime Ate { get; set; }
    }

    /// <summary>
    /// Filled straight from SQL column aliases, so property names must stay equal to those aliases
    /// in GetBiometriaUtilizadores, including the lower-case have prefix. Each flag is true only
    /// when the stored template column is non-null and longer than one character.
    /// </summary>
    public class ApiBiometria
    {
        public string ExternalID { get; set; }
        public DateTime? UpdateTime { get; set; }
        public bool haveFingerprint { get; set; }
        public bool haveFace { get; set; }
        public bool havePalm { get; set; }
        public bool haveVlFace { get; set; }
    }

    /// <summary>
    /// When the request itself is present, ExternalIDS must not be null. Blank or whitespace
    /// entries are ignored, and an all-blank list returns an empty result without querying.
    /// </summary>
    public class ApiBiometriaRequest
    {
        public List<string> ExternalIDS { get; set; }
    }

    public class ApiCarregamentosDadosUtilizador
    {
        public long UtilizadorID { get; set; }
        public string Nome { get; set; }
        public string Morada { get; set; }
        public string Localidade { get; set; }
        public string CodigoPostal { get; set; }
        public string NIF { get; set; }
        public string Email { get; set; }
        public string Telemovel { get; set; }
    }

    public class ApiCarregamentosTipo
    {
        public TiposCarregamentosMultibanco Tipo { get; set; }
        public bool Taxa { get; set; }
        public decimal ValorMaximo { get; set; }
        public decimal ValorMinimo { get; set; }
        public List<string> Comissoes { get; set; }
        public List<decimal> Montantes { get; set; }
    }

    public class ApiCarregamentosTaxa
    {
        public string Messagem { get; set; }
        public bool Ok { get; set; }
        public decimal MontanteMaximo { get; set; }
        public decimal MontanteMinimo { get; set; }
        public decimal Taxa { get; set; }
    }

    public class ApiCarregamentosResposta
    {
        public string Entidade { get; set; }
        public string Referencia { get; set; }
        public string Montante { get; set; }
    }

    public class ApiCarregamentosMBWay
    {
        public string Telemovel { get; set; }
    }

    public class ContabilidadeFamiliaReceita
    {
        public long ID { get; set; }
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public decimal Total { get; set; }
    }

    public class ContabilidadeRefeicaoTotal
    {
        public decimal TotalRefeicoes { get; set; }
        public decimal TotalMultas { get; set; }
    }

    public class ApiVendingMaquina
    {
        public long ID { get; set; }
        public string Nome { get; set; }
        public bool Ativa { get; set; }
        public string Estabelecimento { get; set; }
    }

    public class ApiVendingMovimento
    {
        public long DocumentoID { get; set; }
        public long MaquinaID { get; set; }
        public DateTime Data { get; set; }
        public decimal Valor { get; set; }
        public string Referencia { get; set; }
        public string Descricao { get; set; }
    }

    public class ApiPreInscricaoPedido
    {
        public long Id { get; set; }
        public decimal Valor { get; set; }
    }

    public class ApiPagamentoResposta
    {
        public string Entidade { get; set; }
        public string Referencia { get; set; }
        public decimal Valor { get; set; }
    }

    public class ApiFaturarDados
    {
        public string Nif { get; set; }
        public string Nome { get; set; }
        public string Morada { get; set; }
        public string CodigoPostal { get; set; }
        public string Localidade { get; set; }
        public decimal Valor { get; set; }
    }

    public class ApiFaturarResposta
    {
        public long IdDocumento { get; set; }
    }

    public class ApiPedidoCartao
    {
        public long CartaoPedidoID { get; set; }
        public DateTime Data { get; set; }
        public CartaoPedidoEstados Estado { get; set; }
        public bool ImprimirFotografia { get; set; }
        public string NomeTipoAbreviatura { get; set; }
        public int NomeMaxCaracteres { get; set; }
    }

    public class ApiEscalao
    {
        public long ID { get; set; }
        public string Nome { get; set; }
        public string ExternalID { get; set; }
    }

    public class AlunosInovar
    {
        public TipoUtilizadorInovar? TipoUtilizador { get; set; }
        public string NIF { get; set; }
        public string ExternalID { get; set; }
        public string MyBrivozaID { get; set; }
    }

    public class DadosMobiBrivoza
    {
        public string MyBrivozaID { get; set; }
        public string ExternalID { get; set; }
        public bool Buscas { get; set; }
        public bool Bicas { get; set; }
    }

    public class InovarBrivozaCriarCartoesResult
    {
        public long IdPedidoBrivoza { get; set; }
        public string Resultado { get; set; }
    }
}
