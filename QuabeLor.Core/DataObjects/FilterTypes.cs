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
        IN
    }
}
