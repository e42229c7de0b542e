using System;

namespace SIGE.Business.Data
{
    /// <summary>The user's password and when it was last changed (the apps menu warns when it expires).</summary>
    public partial class DOUtilizador
    {
        public string Password { get; set; }
        public DateTime? DataAlteracaoPassword { get; set; }
    }
}
