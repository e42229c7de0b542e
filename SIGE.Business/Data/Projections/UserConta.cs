namespace SIGE.Business.Data.Projections
{
    /// <summary>An account of the user the kiosk signed in: the account (ID), its kind's name and kind (Tipo, of
    /// UtilizadorContaTipos) and its balance.</summary>
    public class UserConta
    {
        public long ID { get; set; }
        public string Nome { get; set; }
        public int Tipo { get; set; }
        public decimal Saldo { get; set; }
    }
}
