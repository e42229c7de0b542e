/*
 * Maps a guardian-authorised exit for a pupil and lists one user's authorisations of a given kind
 * as a query. Generic data code addresses rows through ID, which reads and writes the table's key.
 */
using System;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>An exit a guardian authorised for a pupil on a day, between two times (DataInicio/DataFim: the day with each time).</summary>
    [Table("tblUtilizadorSaidaAutorizada")]
    public class DOUtilizadorSaidaAutorizada : DataObject
    {
        [Key]
        public long UtilizadorSaidaAutorizadaID { get; set; }

        /// <summary>
        /// NotMapped keeps this alias of UtilizadorSaidaAutorizadaID from being mapped as a second
        /// column.
        /// </summary>
        [NotMapped]
        public override long ID
        {
            get { return UtilizadorSaidaAutorizadaID; }
            set { UtilizadorSaidaAutorizadaID = value; }
        }

        public long refUtilizador { get; set; }
        public DateTime? Data { get; set; }
        public DateTime? HoraInicio { get; set; }
        public DateTime? HoraFim { get; set; }
        public DateTime? DataInicio { get; set; }
        public DateTime? DataFim { get; set; }
        public SaidaAutorizadaTipos? Tipo { get; set; }
        public string Obs { get; set; }

        /// <summary>The user's authorisations of that kind.</summary>
        public static BaseQuery<DOUtilizadorSaidaAutorizada> GetSpecificAuthsByUtilizador(long utilizadorID, SaidaAutorizadaTipos tipo)
        {
            // Both conditions must hold, and the query is returned unread, so callers can add
            // further conditions or ordering before fetching.
            return App.DB2.Query<DOUtilizadorSaidaAutorizada>().Where("refUtilizador = @Utilizador and Tipo = @Tipo")
                .Parameters(new { Utilizador = utilizadorID, Tipo = tipo });
        }
    }
}
