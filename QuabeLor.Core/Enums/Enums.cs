namespace QuabeLor.Core.Enums
{
    /// <summary>A coin or a note.</summary>
    public enum NumerarioTipos
    {
        Nota = 1,
        Moeda = 2
    }

    /// <summary>The state of a row of an editable grid.</summary>
    public enum GridViewItemStateType
    {
        Unchanged = 0,
        Added = 1,
        Modified = 2,
        Deleted = 3
    }

    /// <summary>The periods a date filter offers.</summary>
    public enum DateFilterTypes
    {
        Hoje = 0,
        Semana = 1,
        Mes = 2,
        Ano = 3
    }
}
