using QuabeLor.Core.Types;
using SIGE.Business.Data;

namespace SIGE.Business.QRCode
{
    /// <summary>
    /// A user's access QR code (shown by the users' app in place of the card): "{user ID}:{card number}", valid while that
    /// number is the user's active card's.
    /// </summary>
    public static class QRCodeAccess
    {
        public static Result<long?> GetUtilizadorID(string code)
        {
            var parts = (code ?? "").Split(':');
            long utilizadorID, cardNumber;
            if (parts.Length != 2 || !long.TryParse(parts[0], out utilizadorID) || !long.TryParse(parts[1], out cardNumber))
                return Result.Error<long?>("QRCode não é válido");
            var utilizador = DOUtilizador.GetById(utilizadorID);
            var cartao = utilizador == null ? null : utilizador.CartaoAtivo;
            if (cartao == null || cartao.CardNumber != cardNumber)
                return Result.Error<long?>("QRCode não é válido");
            return Result.NewOk<long?>(utilizadorID);
        }
    }
}
