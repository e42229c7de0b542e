/*
 * Configuration payload holding version, school, school contact and a card-number login flag.
 */
using System.Web;

namespace MagicAPI.Models
{
	public class ApiConfiguracao
	{
		public string Versao{ get; set; }
		public string Escola{ get; set; }
		public ApiContactoEscola Contacto{ get; set; }
		public bool LoginNumeroCartao{ get; set; }
	}
}
