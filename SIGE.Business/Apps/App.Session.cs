using QuabeLor.Core.Models;
using SIGE.Business.Data;

namespace SIGE.Business.Apps
{
    /// <summary>Where the host keeps the signed-in operator and the selected application (per session on the web).</summary>
    public interface ISessionProvider
    {
        UserInfo GetOperador();
        void SetOperador(UserInfo operador);
        /// <summary>The signed-in user of the users' portal (held where the operator is).</summary>
        void SetUser(UserInfo user);
        int GetAppID();
        void SetAppID(int appId);
        /// <summary>Per-request state (the operator's and posto's rows read for this request) is dropped.</summary>
        void DisposeDBContext();
        /// <summary>A value kept for the current request only.</summary>
        T RequestItem<T>(string key, System.Func<T> create) where T : class;
    }

    /// <summary>The operator and workstation of the current session, through <see cref="SessionProvider"/>.</summary>
    public static partial class App
    {
        public static ISessionProvider SessionProvider { get; set; }

        /// <summary>True when the host is the web site (not a service or a desktop program).</summary>
        public static bool IsIIS { get; set; }

        /// <summary>True in the users' portal (not the back office).</summary>
        public static bool IsPortal { get; set; }

        public static UserInfo Operador
        {
            get { return SessionProvider == null ? null : SessionProvider.GetOperador(); }
            set { SessionProvider.SetOperador(value); }
        }

        public static long OperadorID
        {
            get { return Operador == null ? 0 : Operador.OperadorId.GetValueOrDefault(); }
        }

        public static long UtilizadorID
        {
            get { return Operador == null ? 0 : Operador.UserId; }
        }

        /// <summary>The entity the session is signed in to (0 with no session).</summary>
        public static long? GetEntidadeID()
        {
            return Operador == null ? 0 : Operador.EntidadeID;
        }

        public static string HostName
        {
            get { return Operador == null ? null : Operador.HostName; }
        }

        /// <summary>The operator's row, read once per request.</summary>
        public static DOOperador DOOperador
        {
            get
            {
                if (Operador == null || !Operador.OperadorId.HasValue) return null;
                return SessionProvider.RequestItem("App.DOOperador", () => DB2.FindByKey<DOOperador>(Operador.OperadorId.Value));
            }
        }

        /// <summary>The workstation the browser runs on (its "hostname" cookie), read once per request.</summary>
        public static DOPosto Posto
        {
            get
            {
                if (string.IsNullOrEmpty(HostName)) return null;
                return SessionProvider.RequestItem("App.Posto", () => DOPosto.GetByName(HostName));
            }
        }

        public static long PostoID
        {
            get { return Posto == null ? 0 : Posto.ID; }
        }

        /// <summary>Whether the signed-in operator may use the function named by the security key.</summary>
        public static bool CheckSecurity(string securityKey)
        {
            var operador = DOOperador;
            return operador != null && operador.CanExecute(securityKey);
        }

        /// <summary>Whether the operator may open a report: one without a security key, or whose key it holds.</summary>
        public static bool CheckSecurityReport(string securityKey)
        {
            return string.IsNullOrEmpty(securityKey) || CheckSecurity(securityKey);
        }
    }
}

namespace SIGE.Business.Apps
{
    public static partial class App
    {
        /// <summary>The workstations.</summary>
        public static class Postos
        {
            public static DOPosto GetByName(string nome)
            {
                return DOPosto.GetByName(nome);
            }
        }
    }
}
