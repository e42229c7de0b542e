using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A third party (customer or supplier) of the accounting, known by its tax number.</summary>
    [Table("tblTerceiro")]
    public class DOTerceiro : DataObject, IPerson, SIGE.Business.Logica.Documentos.Bases.IEntidadeDeFacturacao
    {
        public string Nome { get; set; }
        public string NIF { get; set; }
        public string Morada { get; set; }
        public string CodigoPostal { get; set; }
        public string Localidade { get; set; }
        public bool Cliente { get; set; }
        public string Email { get; set; }
        /// <summary>The customer's PIN for the users' portal (salted hash) and its salt.</summary>
        public string Pin { get; set; }
        public string Salt { get; set; }
        /// <summary>The customer's ledger account.</summary>
        public long? refPlano { get; set; }

        public DOPlano Plano
        {
            get { return refPlano.HasValue ? App.DB2.FindByKey<DOPlano>(refPlano.Value) : new DOPlano(); }
        }

        public static DOTerceiro GetTerceiro(long id)
        {
            return App.DB2.FindByKey<DOTerceiro>(id);
        }

        /// <summary>The customer with that tax number, or null.</summary>
        public static DOTerceiro GetClienteByNIF(string nif)
        {
            return App.DB2.Query<DOTerceiro>().Where("Cliente = true and NIF = @NIF").Parameters(new { NIF = (nif ?? "").Trim() }).FirstOrDefault();
        }

        /// <summary>Adds a customer; null when it could not be saved.</summary>
        public static DOTerceiro CriarCliente(string nome, string nif, string morada, string codigoPostal, string localidade)
        {
            var terceiro = new DOTerceiro { Nome = nome, NIF = (nif ?? "").Trim(), Morada = morada, CodigoPostal = codigoPostal, Localidade = localidade, Cliente = true };
            return App.DB2.Insert(terceiro).Ok ? terceiro : null;
        }
    }
}
