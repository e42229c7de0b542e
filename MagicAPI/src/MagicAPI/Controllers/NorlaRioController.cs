/*
 * Serves a user's alerts over HTTP GET: one action reads every alert row for a user id into
 * ApiAlerta objects, the other marks a single alert as read. Both go straight to App.DB2 and share
 * no state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using MagicAPI.Models;
using SIGE.Business.Apps;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Data;
using Newtonsoft.Json;

namespace MagicAPI.Controllers
{
	[Magic.ApiSecurity]
	public class NorlaRioController : ApiController
	{
        [HttpGet]
		public List<ApiAlerta> GetFerias(long utilizadorID)
		{
			var listagem = App.DB2.Query<DOUtilizadorAlerta>()
            .Where("refUtilizador = @refUtilizador")
			.Columns("ID", "Assunto", "Texto", "Data", "Lida")
            .Parameters(new
            {
                refUtilizador = utilizadorID
            })
            .ToList<ApiAlerta>();

			return listagem;
		}
		[HttpGet]
		public bool SetLida(long alertaID)
		{
			// Sets Lida to true and also sets Data to App.DB2.Now, then returns only the update
			// result's Ok flag.
			return App.DB2.UpdateProperties<DOUtilizadorAlerta>(new { Data = App.DB2.Now , Lida = true}, alertaID).Ok;
		}
	}
}
