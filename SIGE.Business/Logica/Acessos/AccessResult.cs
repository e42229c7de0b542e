using System;
using QuabeLor.Core.Enums;
using SIGE.Business.Data;

namespace SIGE.Business.Logica.Acessos
{
    /// <summary>An access as the gatehouse screens show it (NewAcess): who, when, where, in or out, granted or why not.</summary>
    public class AccessResult
    {
        public const string ImagemDesconhecida = "../Content/images/utilizador_foto_desconhecido_padding.svg";

        public long ID { get; set; }
        public long userId { get; set; }
        public string name { get; set; }
        public long number { get; set; }
        public string className { get; set; }
        public string imageUrl { get; set; }
        public DateTime dateAccess { get; set; }
        public bool granted { get; set; }
        public string reason { get; set; }
        /// <summary>"E" (in) or "S" (out).</summary>
        public string direction { get; set; }
        public string accessPoint { get; set; }
        public bool IsAutocarro { get; set; }

        /// <summary>Fills in the decision <paramref name="acesso"/> on the card's user (without a card: the decision's user), at the point,
        /// recorded as <paramref name="acessoID"/>.</summary>
        public void Load(UserAccessResults acesso, DOCartao cartao, string card, DOAcessoPonto ponto, long acessoID)
        {
            Load(acesso, cartao == null ? acesso.Utilizador : cartao.Utilizador, card, ponto, acessoID);
            if (cartao != null) number = cartao.CardNumber.GetValueOrDefault();
        }

        /// <summary>Fills in the decision <paramref name="acesso"/> on the user, at the point, recorded as <paramref name="acessoID"/>.</summary>
        public void Load(UserAccessResults acesso, DOUtilizador utilizador, string card, DOAcessoPonto ponto, long acessoID)
        {
            ID = acessoID;
            userId = utilizador.ID;
            name = utilizador.Nome;
            long numero;
            number = long.TryParse(utilizador.CardNumber, out numero) ? numero : 0;
            var turma = utilizador.GetTurma();
            className = turma == null ? "-" : turma.AnoTurma;
            imageUrl = utilizador.refImagem > 0 ? "../Imagem/View/" + utilizador.refImagem : ImagemDesconhecida;
            granted = acesso.Permit;
            reason = acesso.Motivo;
            direction = Direcao(acesso.AccessTypes);
            accessPoint = ponto == null ? null : ponto.Nome;
            if (dateAccess == default(DateTime)) dateAccess = DateTime.Now;
        }

        public static string Direcao(AcessoTipos tipo)
        {
            return tipo == AcessoTipos.Saida || tipo == AcessoTipos.SaidaDoPosto || tipo == AcessoTipos.SOUT ? "S" : "E";
        }

        public override string ToString()
        {
            return string.Format("AccessResult: ID={0} | userId={1} | name={2} | number={3} | granted={4} | reason={5} | direction={6} | accessPoint={7}",
                                 ID, userId, name, number, granted, reason, direction, accessPoint);
        }
    }
}
