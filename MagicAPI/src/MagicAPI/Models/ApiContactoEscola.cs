/*
 * School contact pair of email and phone, nested inside ApiConfiguracao.
 */
using System.Web;

namespace MagicAPI.Models
{
	public class ApiContactoEscola
	{
		public string Email{ get; set; }
		public string Telefone{ get; set; }
	}
}
