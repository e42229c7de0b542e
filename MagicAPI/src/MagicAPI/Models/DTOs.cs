/*
 * Holds the transfer objects exchanged by the API: access log rows, exit permissions, menus,
 * student data, timetables, alerts, messages, news and user profiles. Most are flat property bags
 * with no behaviour. ApiAlunoDalraBexServer is the exception: it derives Processo and TurmaCurso
 * from other properties and nests a list of ApiPerfilUtilizadorServer. Some values appear under
 * different types in different classes, such as TipoRefeicoes, which is an int in one class and an
 * enum in others, so callers converting between them must map the value explicitly.
 */
using System;
using System.Collections.Generic;
using System.Web;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Enums;
using SIGE.Business.Data;

namespace MagicAPI.Models
{
	/// <summary>
	/// Another column view of tblUtilizadorAcesso, next to ApiPorteiroAcesso; it adds access point,
	/// place, external user id and a school code.
	/// </summary>
	[Table("tblUtilizadorAcesso")]
	public class ApiAcesso
	{
		public DateTime Data{ get; set; }
		public string PontoAcesso{ get; set; }
		public long ID{ get; set; }
		public string Local{ get; set; }
		public string Sentido{ get; set; }
		public string Resultado{ get; set; }
		public bool Autorizado{ get; set; }
		public string UtilizadorExternalID{ get; set; }
		public int CodigoEscolaMISI{ get; set; }
	}

	/// <summary>
	/// Exit permissions for one user, linked through refUtilizador. PermissaoTotal and the weekday
	/// flags are independent booleans, and nothing in this class makes one imply another.
	/// </summary>
	public class ApiAutorizacoesSaida
	{
		public long refUtilizador{ get; set; }

		public bool PermissaoTotal{ get; set; }

		public bool UltimosTempos{ get; set; }

		public bool FurosHorarios{ get; set; }

		public bool Intervalos{ get; set; }

		public bool HorasAlmoco{ get; set; }

		/// <summary>
		/// One flag for each weekday from Monday (Segunda) to Friday (Sexta); no flags exist for
		/// the weekend.
		/// </summary>
		public bool Segunda{ get; set; }

		public bool Terca{ get; set; }

		public bool Quarta{ get; set; }

		public bool Quinta{ get; set; }

		public bool Sexta{ get; set; }
	}

	public class ApiLocal
	{
		public long Id{ get; set; }
		public string Nome{ get; set; }
	}

	public class ApiPontoAcesso
	{
		public long Id{ get; set; }
		public string Nome{ get; set; }
	}

	public class ApiEmenta
	{
		public long ID{ get; set; }
		public string Prato1{ get; set; }
		public string Prato2{ get; set; }
		public string Sopa{ get; set; }
		public string Sobremesa{ get; set; }
		public string Outro{ get; set; }
		/// <summary>
		/// Kept as decimal, so the price holds exact cents with no binary rounding.
		/// </summary>
		public decimal Preco{ get; set; }
		public string NotaDesmarcarRefeicao{ get; set; }
	}

	public class ApiDadosAluno
	{
		public long IDUtilizador{ get; set; }
		public long? Processo{ get; set; }
		public string NIF{ get; set; }
		public string CartaoNumero{ get; set; }
		public string CartaoSerial{ get; set; }
		/// <summary>
		/// The three balances sit side by side; none is computed from the others here.
		/// </summary>
		public decimal SaldoSIGE{ get; set; }
		public decimal SaldoSIGA{ get; set; }
		public decimal SaldoContaSubsidiada{ get; set; }
		/// <summary>
		/// An enum here, whereas ApiAlunoDalraBexServer stores the same idea as an int.
		/// </summary>
		public TipoRefeicoes TipoRefeicoes{ get; set; }
		public DateTime? CartaoValidade{ get; set; }
		public bool SIGA{ get; set; }
		public ApiAutorizacoesSaida AutorizacoesSaida{ get; set; }
	}

	public class ApiHorario
	{
		public long ID{ get; set; }
		public string Disciplina{ get; set; }
		public string Professor{ get; set; }
		public DayOfWeek DiaDaSemana{ get; set; }
		public DateTime Inicio{ get; set; }
		public DateTime Fim{ get; set; }
		public string cor{ get; set; }
	}

	/// <summary>
	/// GetFerias in NorlaRioController fills this class from the columns ID, Assunto, Texto, Data
	/// and Lida.
	/// </summary>
	public class ApiAlerta
	{
		public long Id{ get; set; }
		public DateTime Data{ get; set; }
		public string Assunto{ get; set; }
		public string Texto{ get; set; }
		public bool Lida{ get; set; }
	}

	public class ApiMensagem
	{
		public long Id{ get; set; }
		public DateTime DataEnvio{ get; set; }
		public string NomeRemetente{ get; set; }
		public string Assunto{ get; set; }
		public string Texto{ get; set; }
		public bool Lida{ get; set; }
		public long MensagemOrigemId{ get; set; }
	}

	public class ApiNoticia
	{
		public long Id{ get; set; }
		public string Titulo{ get; set; }
		public string Texto{ get; set; }
		public long? refImagem{ get; set; }
		public DateTime Data{ get; set; }
	}

	public class ApiAlunoDalraBexServer
	{
		/// <summary>
		/// Public fields rather than properties. Newtonsoft.Json serialises public fields by
		/// default, but these stay null until they are assigned.
		/// </summary>
		public List<int> Menus;
		public List<string> Disciplinas;

		/// <summary>
		/// A read-only alias of NumeroIdentificador with no setter of its own; for example, a
		/// NumeroIdentificador of "123" makes Processo "123".
		/// </summary>
		public string Processo{
			get{ return NumeroIdentificador; }
		}

		public string Nome{ get; set; }
		public string Turma{ get; set; }
		public string Curso{ get; set; }
		public string RequestFoto{ get; set; }
		public string Escola{ get; set; }
		public string TipoDeEnsino{ get; set; }
		public bool PodeJustificarFaltas{ get; set; }
		public bool PodeConsultar{ get; set; }
		public string InovarServerURI{ get; set; }
		public string UrlSige{ get; set; }
		public long IDAlunoSige{ get; set; }
		public long IDAlunoInovar{ get; set; }
		public string SchoolUID{ get; set; }
		public bool SemAuthInovar{ get; set; }

		/// <summary>
		/// Joins Turma and Curso with one space. For example, "10A" and "Ciencias" give "10A
		/// Ciencias". If both are null, the result is a single space, because concatenation treats
		/// null as empty.
		/// </summary>
		public string TurmaCurso{
			get{ return Turma + " " + Curso; }
		}

		public string NumeroIdentificador{ get; set; }
		public DateTime DataNascimento{ get; set; }
		public string Genero{ get; set; }
		public string Foto{ get; set; }
		public bool RecebeMensagens{ get; set; }
		public DateTime? ValidadeCartao{ get; set; }
		public string ValidadeCartaoTexto{ get; set; }
		/// <summary>
		/// An int here, while ApiDadosAluno and ApiUtilizador use the TipoRefeicoes enum for the
		/// same name.
		/// </summary>
		public int TipoRefeicoes{ get; set; }
		public string NIF{ get; set; }
		public string EscolaMISI{ get; set; }
		public string Ano{ get; set; }
		public string Ciclo{ get; set; }
		public string CardSerial{ get; set; }
		public string CartaoEstado{ get; set; }
		public string UserName{ get; set; }
		public string Cargo{ get; set; }
		/// <summary>
		/// Each profile carries its own card serial and expiry, next to the top-level CardSerial
		/// and ValidadeCartao.
		/// </summary>
		public List<Models.ApiPerfilUtilizadorServer> Perfis{ get; set; }
		public string Email{ get; set; }
		public string Telefone{ get; set; }
	}

	public class ApiPerfilUtilizadorServer
	{
		public long PerfilID{ get; set; }
		public string Descricao{ get; set; }
		public string Cargo{ get; set; }
		public string CardSerial{ get; set; }
		public DateTime? DataValidade{ get; set; }
	}

	public class ApiUtilizadorVCard
	{
		public string Nome{ get; set; }
		public string TipoUtilizador{ get; set; }
		public string Telefone{ get; set; }
		public string Email{ get; set; }
	}

	public class ApiUtilizador
	{
		public long ID{ get; set; }
		public long? Processo{ get; set; }
		public string NIF{ get; set; }
		public string Nome{ get; set; }
		public string Escola{ get; set; }
		public string EscolaMISI{ get; set; }
		public string Turma{ get; set; }
		public string Ano{ get; set; }
		public string Ciclo{ get; set; }
		public TipoRefeicoes TipoRefeicoes{ get; set; }
		public DateTime? ValidadeCartao{ get; set; }
		public string CardSerial{ get; set; }
		/// <summary>
		/// The same Token and RefreshToken pair also appears on ApiOperador.
		/// </summary>
		public string Token{ get; set; }
		public string RefreshToken{ get; set; }
	}
}
