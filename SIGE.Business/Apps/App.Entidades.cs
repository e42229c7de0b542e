using System;
using System.Collections.Generic;
using SIGE.Business.Data;

namespace SIGE.Business.Apps
{
    public static partial class App
    {
        /// <summary>
        /// The entities whose databases the portal reads, each read while its scope (ChangeEntidade) is open. This installation has
        /// one database, shared by its entities (tblEntidade): the list holds its principal entity (the default one, else an entity 0).
        /// </summary>
        public static List<DOEntidade> ConnectionList
        {
            get
            {
                var id = DOEntidade.GetEntidadePorDefeito();
                var entidade = id > 0 ? DB2.FindByKey<DOEntidade>(id) : new DOEntidade { Nome = "" };
                entidade.Principal = true;
                return new List<DOEntidade> { entidade };
            }
        }

        /// <summary>Reads from the entity's database until disposed (the one database here: nothing changes).</summary>
        public static IDisposable ChangeEntidade(DOEntidade entidade)
        {
            return new EntidadeScope();
        }

        class EntidadeScope : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
