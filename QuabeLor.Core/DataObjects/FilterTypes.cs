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
        /// <summary>Kinds that only describe a value (an ID, a number greater than 0, a text): no permission restricts them.</summary>
        ID,
        GreaterThan,
        String,
        List,
        Equals,
        EntityZeroAllowed,
        /// <summary>Canteens and user groups chosen in the screens' lists: no permission restricts them.</summary>
        Refeitorios,
        Grupo,
        /// <summary>An establishment chosen in a list (the left menu's): it must equal one of those the operator may see.</summary>
        Igual = Estabelecimento
    }
}
