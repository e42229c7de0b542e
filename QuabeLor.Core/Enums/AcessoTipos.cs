namespace QuabeLor.Core.Enums
{
    /// <summary>The direction of an access, as tblUtilizadorAcesso.InOut keeps it (1 in, 9 out).</summary>
    public enum AcessoTipos
    {
        Indefinido = 0,
        Entrada = 1,
        Saida = 9
    }
}
