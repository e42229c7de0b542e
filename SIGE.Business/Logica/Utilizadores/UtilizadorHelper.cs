using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;

namespace SIGE.Business.Logica.Utilizadores
{
    public static class UtilizadorHelper
    {
        /// <summary>Removes the user's personal data (name, tax and ID numbers, contacts, external ID), keeping its records.</summary>
        public static Result OfuscarUtilizador(long utilizadorID)
        {
            var nome = "Utilizador " + utilizadorID;
            return App.DB2.UpdateProperties<DOUtilizador>(new
            {
                Nome = nome, NomeCompleto = nome, NContribuinte = (string)null, BI = (string)null, Email = (string)null,
                Telemovel = (string)null, ExternalID = (string)null, refImagem = (long?)null
            }, utilizadorID);
        }
    }
}
