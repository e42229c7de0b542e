namespace QuabeLor.Pages.Enums
{
    /// <summary>The kinds of API a token of <see cref="APIAuthenticationManager"/> is for.</summary>
    public enum APITipos
    {
        IntegracaoGeral = 1
    }
}
