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
        /// <summary>An establishment chosen in a list (the left menu's): it must equal one of those the operator may see.</summary>
        Igual = Estabelecimento,
        /// <summary>Canteens, a group of users, and an entity where 0 (none) is allowed: kinds no permission restricts.</summary>
        Refeitorios,
        Grupo,
        EntityZeroAllowed
    }
}
