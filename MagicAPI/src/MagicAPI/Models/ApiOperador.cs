/*
 * Defines the data shapes for an operator and the access checks it handles. The operator record
 * carries its tokens and two nested groups of menu flags. Gate, canteen and bus access rows are
 * bound to their database tables through Table attributes. Separate reply classes describe the
 * outcome of a single gate or canteen check. The replies add user, image and reason fields that
 * the stored rows lack, so a row and a reply are not interchangeable.
 */
using System;
using System.Web;
using QuabeLor.Core.DataObjects;

namespace MagicAPI.Models
{
	public class ApiOperador
	{
		public long ID{ get; set; }
		public string Nome{ get; set; }
		/// <summary>
		/// The menu flags live in two nested objects, so a client reads MenuAppAcessos and
		/// MenuAutocarro separately rather than as flat properties.
		/// </summary>
		public MenuAppAcessos MenuAppAcessos{ get; set; }
		public MenuAutocarro MenuAutocarro{ get; set; }
		public string Token{ get; set; }
		public string RefreshToken{ get; set; }
	}

	public class MenuAppAcessos
	{
		public bool TemMenuAcessos{ get; set; }
		public bool TemMenuRefeitorio{ get; set; }
		public bool TemMenuAutocarro{ get; set; }
	}

	public class MenuAutocarro
	{
		public bool TemVisitasEstudo{ get; set; }
		public bool TemAtividades{ get; set; }
	}

	/// <summary>
	/// Bound to tblUtilizadorAcesso, the same table ApiAcesso in DTOs.cs uses, so the two classes
	/// are different column views of the same rows.
	/// </summary>
	[Table("tblUtilizadorAcesso")]
	public class ApiPorteiroAcesso
	{
		public long ID{ get; set; }
		public DateTime Data{ get; set; }
		public string Nome{ get; set; }
		/// <summary>
		/// Nullable, so a row with no process number maps to null rather than zero.
		/// </summary>
		public long? Processo{ get; set; }
		public string Sentido{ get; set; }
		public string Resultado{ get; set; }
		public bool Autorizado{ get; set; }
	}

	public class ApiRefeitorioAcessoResposta
	{
		public long ID{ get; set; }
		public DateTime Data{ get; set; }
		public bool Autorizado{ get; set; }
		public string Motivo{ get; set; }
		/// <summary>
		/// UtilizadorID, ImagemID and Processo are nullable, so a reply can leave the user
		/// unidentified.
		/// </summary>
		public long? UtilizadorID{ get; set; }
		public long? ImagemID{ get; set; }
		public string Nome{ get; set; }
		public long? Processo{ get; set; }
		public string Produto{ get; set; }
		public long? ProdutoID{ get; set; }
	}

	/// <summary>
	/// Bound to logAcessoRefeitorio; compared with the gate row it carries Produto in place of
	/// Sentido.
	/// </summary>
	[Table("logAcessoRefeitorio")]
	public class ApiRefeitorioAcesso
	{
		public long ID{ get; set; }
		public DateTime Data{ get; set; }
		public string Nome{ get; set; }
		public long? Processo{ get; set; }
		public string Resultado{ get; set; }
		public string Produto{ get; set; }
		public bool Autorizado{ get; set; }
	}

	/// <summary>
	/// Bus access rows repeat the gate row's fields and add Paragem.
	/// </summary>
	[Table("tblAutocarroAcesso")]
	public class ApiAutocarroAcesso
	{
		public long ID{ get; set; }
		public DateTime Data{ get; set; }
		public string Nome{ get; set; }
		public long? Processo{ get; set; }
		public string Sentido{ get; set; }
		public string Resultado{ get; set; }
		public bool Autorizado{ get; set; }
		public string Paragem{ get; set; }
	}

	public class ApiPorteiroAcessoResposta
	{
		public long ID{ get; set; }
		public DateTime Data{ get; set; }
		public bool Autorizado{ get; set; }
		/// <summary>
		/// Tipo is the AcessoTipos enum from QuabeLor.Core.Enums, so its allowed values are defined
		/// there.
		/// </summary>
		public QuabeLor.Core.Enums.AcessoTipos Tipo{ get; set; }
		public string Sentido{ get; set; }
		public string Motivo{ get; set; }
		public long? UtilizadorID{ get; set; }
		public long? ImagemID{ get; set; }
		public string Nome{ get; set; }
		public long? Processo{ get; set; }
	}
}
