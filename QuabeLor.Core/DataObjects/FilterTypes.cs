namespace QuabeLor.Core.DataObjects
{
    /// <summary>The kinds of data filter an operator's viewing permissions restrict (see ParameterValidationAttribute).</summary>
    public enum FilterTypes
    {
        Agrupamento,
        Estabelecimento,
        Refeitorio,
        Fornecedor,
        Usergroup,
        Numero,
        IN,
        /// <summary>An establishment chosen in a list (the left menu's): it must equal one of those the operator may see.</summary>
        Igual = Estabelecimento
    }
}
