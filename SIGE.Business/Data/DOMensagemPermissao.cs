using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data2
{
    /// <summary>Whom the portal's users of a kind may write to: their class director, their account manager, the school (its user).</summary>
    public interface IDOMensagemPermissaoAluno
    {
        bool? DirectorTurma { get; set; }
        bool? GestorConta { get; set; }
        bool? Escola { get; set; }
        long? DestinatarioEscola { get; set; }
    }
}

namespace SIGE.Business.Data
{
    /// <summary>Whom pupils may write to (the one row of the settings).</summary>
    [Table("tblMensagemPermissaoAluno")]
    public class DOMensagemPermissaoAluno : DataObject, Data2.IDOMensagemPermissaoAluno
    {
        public bool? DirectorTurma { get; set; }
        public bool? GestorConta { get; set; }
        public bool? Escola { get; set; }
        public long? DestinatarioEscola { get; set; }

        public static DOMensagemPermissaoAluno GetPermissoesDoDestinatario()
        {
            return App.DB2.Query<DOMensagemPermissaoAluno>().OrderByDescending("ID").FirstOrDefault();
        }
    }

    /// <summary>Whom guardians may write to (the one row of the settings).</summary>
    [Table("tblMensagemPermissaoEncarregado")]
    public class DOMensagemPermissaoEncarregado : DataObject, Data2.IDOMensagemPermissaoAluno
    {
        public bool? DirectorTurma { get; set; }
        public bool? GestorConta { get; set; }
        public bool? Escola { get; set; }
        public long? DestinatarioEscola { get; set; }

        public static DOMensagemPermissaoEncarregado GetPermissoesDoDestinatario()
        {
            return App.DB2.Query<DOMensagemPermissaoEncarregado>().OrderByDescending("ID").FirstOrDefault();
        }
    }
}
