namespace SIGE.Business.Logica.Acessos
{
    /// <summary>A guardian's meeting access, with whether the class director was told of it.</summary>
    public class AccessResultAtendimentoEE : AccessResult
    {
        public bool ConseguiuNotificarDT { get; set; }
        public bool MostraMensagemNotificacaoDT { get; set; }
        public string MensagemNotificacaoDT { get; set; }
    }
}
