/*
 * Lists access locations for API clients, reading only ID and Nome from DOAcessoLocal and mapping
 * them to ApiLocal.
 */
using Magic;
using Magic.Models;
using MagicAPI.Models;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Results;

namespace MagicAPI.Controllers
{
    [ApiSecurity]
    public class LocaisController : ApiController
    {
        [HttpGet]
        public List<ApiLocal> Lista()
        {            
            // Only these two columns are selected and mapped into ApiLocal.
            var lista = App.DB2.Query<DOAcessoLocal>().Columns("ID, Nome").ToList<ApiLocal>();
           return lista;
        }
            
    }
}
