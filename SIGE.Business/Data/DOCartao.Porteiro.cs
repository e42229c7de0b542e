using System.Linq;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>The cards as the gatehouse lends, replaces and returns them.</summary>
    public partial class DOCartao
    {
        /// <summary>Why the card was annulled (replaced).</summary>
        public string Motivo { get; set; }

        /// <summary>Each user's first card number, as a query to join: refUtilizador, CardNumber.</summary>
        public static BaseQuery<DOCartao> GetFirstCards()
        {
            return App.DB2.Query<DOCartao>().Where("tblCartao.refUtilizador is not null").Columns("tblCartao.refUtilizador", "min(tblCartao.CardNumber) as CardNumber")
                .GroupBy("tblCartao.refUtilizador");
        }

        /// <summary>The cards of that kind no user holds, whose number has the text.</summary>
        public static BaseQuery<DOCartao> GetCartoesNaoAtribuidos(CartaoTipos tipo, string numero)
        {
            var query = App.DB2.Query<DOCartao>().Where("tblCartao.Tipo = @TipoCartao and tblCartao.refUtilizador is null and coalesce(tblCartao.Estado, 1) = 1")
                .Parameters(new { TipoCartao = (int)tipo });
            if (!string.IsNullOrWhiteSpace(numero)) query.Where("cast(tblCartao.CardNumber as varchar) like @NumeroCartao").Parameters(new { NumeroCartao = "%" + numero.Trim() + "%" });
            return query.OrderBy("tblCartao.CardNumber");
        }

        /// <summary>The user's cards of that kind (in that state, when given), the latest first.</summary>
        public static BaseQuery<DOCartao> GetAllByUserId(long utilizadorID, CartaoEstados? estado, CartaoTipos tipo)
        {
            var query = App.DB2.Query<DOCartao>().Where("refUtilizador = @Utilizador and Tipo = @TipoCartao").Parameters(new { Utilizador = utilizadorID, TipoCartao = (int)tipo });
            if (estado.HasValue) query.Where("Estado = @EstadoCartao").Parameters(new { EstadoCartao = (int)estado.Value });
            return query.OrderByDescending("CartaoID");
        }

        /// <summary>The user's latest card of that kind, or null.</summary>
        public static DOCartao GetByUserId(long utilizadorID, CartaoTipos tipo)
        {
            return GetAllByUserId(utilizadorID, null, tipo).FirstOrDefault();
        }

        /// <summary>
        /// The user <paramref name="utilizadorID"/> gets the card <paramref name="novo"/> (lent while their own is replaced, when
        /// <paramref name="temporario"/>); the card <paramref name="antigo"/> is annulled for the reason.
        /// </summary>
        public static Result<string> SubstituiCartao(DOCartao antigo, DOCartao novo, long utilizadorID, bool temporario, string motivo)
        {
            if (antigo == null || novo == null) return Result<string>.Error("Cartão não encontrado");
            if (novo.refUtilizador.HasValue && novo.refUtilizador.Value != utilizadorID) return Result<string>.Error("O cartão " + novo.CardNumber + " já está atribuído");
            using (var scope = App.DB2.GetTransationScope())
            {
                antigo.Estado = CartaoEstados.Anulado;
                antigo.Motivo = motivo;
                novo.refUtilizador = utilizadorID;
                novo.Estado = CartaoEstados.Activo;
                if (temporario) novo.Tipo = CartaoTipos.TemporarioSubstituicao;
                var gravado = App.DB2.Save(antigo);
                if (gravado.Ok) gravado = App.DB2.Save(novo);
                if (!gravado.Ok) return Result<string>.Error(gravado.Message);
                scope.Complete();
            }
            return Result<string>.NewOk(novo.CardNumber.ToString(), "Cartão " + antigo.CardNumber + " substituído pelo cartão " + novo.CardNumber);
        }

        /// <summary>
        /// The user returns the lent card <paramref name="cartao"/>, a visitors' card again that no one holds; with
        /// <paramref name="reativaCartao"/>, the user's own card annulled last is active again.
        /// </summary>
        public static Result<string> DevolveCartao(DOCartao cartao, long utilizadorID, bool reativaCartao)
        {
            if (cartao == null || cartao.refUtilizador != utilizadorID) return Result<string>.Error("O utilizador não tem cartão de substituição");
            using (var scope = App.DB2.GetTransationScope())
            {
                cartao.refUtilizador = null;
                cartao.Tipo = CartaoTipos.Visitante;
                Result gravado = App.DB2.Save(cartao);
                var proprio = App.DB2.Query<DOCartao>().Where("refUtilizador = @Utilizador and Estado = @Anulado and Tipo <> @Temporario")
                    .Parameters(new { Utilizador = utilizadorID, Anulado = (int)CartaoEstados.Anulado, Temporario = (int)CartaoTipos.TemporarioSubstituicao })
                    .OrderByDescending("CartaoID").FirstOrDefault();
                if (gravado.Ok && reativaCartao && proprio != null)
                    gravado = App.DB2.UpdateProperties<DOCartao>(new { Estado = (int)CartaoEstados.Activo, Motivo = (string)null }, proprio.ID);
                if (!gravado.Ok) return Result<string>.Error(gravado.Message);
                scope.Complete();
            }
            return Result<string>.NewOk(cartao.CardNumber.ToString(), "Cartão " + cartao.CardNumber + " devolvido");
        }
    }
}
