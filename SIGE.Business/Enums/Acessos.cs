namespace SIGE.Business.Enums
{
    /// <summary>The outcome of an access check (tblUtilizadorAcesso.TipoAcesso, tblAutocarroAcesso.TipoAcesso): 0 is authorised.</summary>
    public enum AccessValidation
    {
        Ok = 0,
        NotAuth = 1,
        PercursoErrado = 2
    }

    /// <summary>The kind of viewing permission an operator has (tblPermissoesVisualizacao.Tipo, as FilterTypes).</summary>
    public enum PermissoesVisualizacaoOperador
    {
        Refeitorio = QuabeLor.Core.DataObjects.FilterTypes.Refeitorio
    }
}
