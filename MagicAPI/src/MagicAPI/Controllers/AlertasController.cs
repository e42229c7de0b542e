/*
 * Lets a client list a user's alerts and mark one of them as read, reading and writing
 * DOUtilizadorAlerta records through App.DB2. Both actions carry ApiSecurity. GetAlertas is the
 * read step, and SetLida is the follow-up write made with an alert's ID.
 */
using MagicAPI.Models;
using Magic;
using SIGE.Business.Data;
using System.Collections.Generic;
using SIGE.Business.Logica.Autenticacao;
using System.Security.Cryptography;
using System.Diagnostics.Eventing.Reader;
using SIGE.Business.Enums;
using QuabeLor.Core.Types;
using QuabeLor.Core.DataObjects;
using NLog;
using SIGE.Business.Apps;
using SIGE.Business.Data.Projections;

namespace MagicAPI.Controllers
{
    public class AlertasController : System.Web.Http.ApiController
    {
        /// <summary>
        /// Alertas para o utilizador indicado
        /// </summary>
        /// <param name="utilizadorID">Utilizador a ser Consultado</param>
        [ApiSecurity]
        public List<ApiAlerta> GetAlertas(long utilizadorID)
        {
            // Only five columns are projected, so each ApiAlerta is filled with ID, Assunto,
            // Texto, Data and Lida, filtered by the refUtilizador parameter.
            List<ApiAlerta> alertas = App.DB2.Query<DOUtilizadorAlerta>()
                .Where("refUtilizador = @refUtilizador")
                .Columns("ID","Assunto","Texto","Data","Lida")
                .Parameters(new 
                {
                    refUtilizador = utilizadorID
                })
                .ToList<ApiAlerta>();

            return alertas;
        }

        [System.Web.Http.HttpGet]
        [ApiSecurity]
        public bool SetLida(long alertaID)
        {
            // Besides setting Lida, this overwrites Data with the database's current time, so the
            // alert's date becomes the moment it was read. Only the Ok flag is returned, not the
            // update's message.
            return App.DB2.UpdateProperties<DOUtilizadorAlerta>(new
            {
                Lida = true,
                Data = App.DB2.Now
            }, alertaID).Ok;  
        }
    }
}
