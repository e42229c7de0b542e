using System.Collections.Generic;
using QuabeLor.Core.Models;
using QuabeLor.Core.Types;
using SIGE.Business.Data;
using SIGE.Business.Enums;

namespace SIGE.Business.Logica.Autenticacao
{
    /// <summary>A user of the users' portal (not an operator of the back office): who signed in, as what kind of account,
    /// and the account (own or of a dependant) being looked at.</summary>
    public class PortalUserInfo : SIGE.Business.Data.DOUserInfo
    {
        public PortalUserInfo()
        {
        }

        /// <summary>The portal user of a user of the school (its own account selected).</summary>
        public PortalUserInfo(DOUtilizador utilizador)
        {
            AccountType = AuthenticationTypes.Utilizador;
            UserId = utilizador.ID;
            Name = utilizador.Nome;
            FullName = utilizador.NomeCompleto;
            Email = utilizador.Email;
            EmailUtilizador = utilizador.Email;
            ProcessNumber = utilizador.Processo ?? 0;
            var cartao = utilizador.CartaoAtivo;
            CardNumber = cartao == null ? 0 : cartao.CardNumber ?? 0;
            refImagem = utilizador.refImagem ?? 0;
            NomeDoEncarregadoDeEducacao = utilizador.EncEducacao;
            AccountSelected = utilizador.ID;
            ContasSubordinadas = new List<NamedItem>();
            Tipo = (int)utilizador.Tipo.GetValueOrDefault();
        }

        /// <summary>How the user signed in (e.g. as a guardian).</summary>
        public AuthenticationTypes AccountType { get; set; }
        /// <summary>The user's kind (tblUtilizador.Tipo).</summary>
        public int Tipo { get; set; }
        public string FullName { get; set; }
        public string EmailUtilizador { get; set; }
        public long ProcessNumber { get; set; }
        public long CardNumber { get; set; }
        public long refImagem { get; set; }
        public string NomeDoEncarregadoDeEducacao { get; set; }
        /// <summary>The dependants' accounts a guardian or customer may look at.</summary>
        public List<NamedItem> ContasSubordinadas { get; set; }
        /// <summary>The account being looked at (0: a customer's own, none).</summary>
        public long AccountSelected { get; set; }
        /// <summary>The customer (third party) of a customer account.</summary>
        public long TerceiroId { get; set; }
        public long PerfilID { get; set; }
        /// <summary>The PIN is one anyone could guess (1234): the user must change it before anything else.</summary>
        public bool PinInseguro { get; set; }
        /// <summary>The token of an outside sign-in (Inovar).</summary>
        public string Token { get; set; }

        /// <summary>Signed in as a pupil's guardian.</summary>
        public bool IsEncarregado()
        {
            return AccountType == AuthenticationTypes.EncarregadoDeEducacao;
        }

        /// <summary>A user of the school signed in as itself (not a guardian or a customer).</summary>
        public bool IsUtilizador()
        {
            return AccountType == AuthenticationTypes.Utilizador;
        }

        /// <summary>A customer (third party) rather than a user of the school.</summary>
        public bool IsCliente()
        {
            return AccountType == AuthenticationTypes.Terceiro || AccountType == AuthenticationTypes.CustomerAccount;
        }
    }
}
