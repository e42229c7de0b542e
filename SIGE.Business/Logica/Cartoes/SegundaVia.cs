/*
 * Manages requests for a replacement card, allowing at most one non-cancelled request per user in
 * a period. Pedidos builds the shared period query, which the check, the creation and the listing
 * all use. Cancelling a request sets its flag, which frees the period for a new one.
 */
using System;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;

namespace SIGE.Business.Logica.Cartoes
{
    /// <summary>Requests for replacement cards: one at a time per period (the active school year when none is given).</summary>
    public static class SegundaVia
    {
        static BaseQuery<DOCartaoSegundaVia> Pedidos(long utilizadorID, DateTime? inicio, DateTime? fim)
        {
            var ano = DOAnoLectivo.GetAnoLectivoActivo();
            // With no dates and no active school year, the window runs from a year before today to
            // a year after. A school year without a start or end date gives DateTime.MinValue, so
            // that side effectively has no bound.
            var de = inicio ?? (ano == null ? DateTime.Today.AddYears(-1) : ano.Inicio.GetValueOrDefault());
            var ate = fim ?? (ano == null ? DateTime.Today.AddYears(1) : ano.Fim.GetValueOrDefault());
            // The end date is inclusive for the whole day: Ate is the midnight after fim, compared
            // with "<".
            return App.DB2.Query<DOCartaoSegundaVia>().Where("refUtilizador = @Utilizador and Data >= @De and Data < @Ate")
                .Parameters(new { Utilizador = utilizadorID, De = de.Date, Ate = ate.Date.AddDays(1) });
        }

        public static Result<bool> PossoCriarSegundaViaCartao(long utilizadorID, SegundaViaOrigem origem, DateTime? inicio, DateTime? fim)
        {
            if (DOUtilizador.GetById(utilizadorID) == null) return Result.Error<bool>("Utilizador não encontrado");
            // Only non-cancelled requests block; the answer is true when none exist in the window.
            return Result.NewOk(!Pedidos(utilizadorID, inicio, fim).Where("Cancelado = false").Any());
        }

        public static Result<long> CriarSegundaViaCartaoInovarConsulta(long utilizadorID)
        {
            var posso = PossoCriarSegundaViaCartao(utilizadorID, SegundaViaOrigem.Consulta, null, null);
            if (!posso.Ok) return Result.Error<long>(posso.Message);
            if (!posso.Value) return Result.Error<long>("Já existe um pedido de segunda via");
            // The check and the insert are separate steps, so two concurrent calls could both pass
            // the check. The request date uses the local clock.
            return App.DB2.Insert(new DOCartaoSegundaVia { refUtilizador = utilizadorID, Data = DateTime.Now, Origem = SegundaViaOrigem.Consulta });
        }

        public static Result CancelarSegundaViaCartao(long segundaViaID)
        {
            // The row is kept and only flagged, so it still appears in the listing.
            return App.DB2.UpdateProperties<DOCartaoSegundaVia>(new { Cancelado = true }, segundaViaID);
        }

        /// <summary>The user's requests in the period (ID, Data, Origem, Cancelado).</summary>
        public static BaseQuery<DOCartaoSegundaVia> GetListaSegundaViaInovarConsulta(long utilizadorID, DateTime? inicio, DateTime? fim)
        {
            // The listing includes cancelled requests, newest first.
            return Pedidos(utilizadorID, inicio, fim).OrderByDescending("Data");
        }
    }
}
