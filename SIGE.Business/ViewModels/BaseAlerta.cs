namespace SIGE.Business.ViewModels
{
    /// <summary>An entry of the alerts side bar (a group of alerts of one kind), as the alerts list reads it.</summary>
    public class BaseAlerta
    {
        public string Tipo { get; set; }
        public string Descricao { get; set; }
        public int Total { get; set; }
    }
}
