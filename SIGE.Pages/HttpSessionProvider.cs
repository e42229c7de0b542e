/*
 * Keeps the logged-in operator and the selected application id in the ASP.NET session, and caches
 * per-request objects in HttpContext.Items under a prefix. Reads look at the request's Items
 * before the session, so a value set during this request wins even where no session state is
 * available. DisposeDBContext removes only the prefixed request items and leaves the operator
 * entry in place.
 */
using System;
using System.Web;
using QuabeLor.Core.Models;

namespace SIGE.Business.Apps
{
    /// <summary>Keeps the operator and the selected application in the ASP.NET session, and per-request values in HttpContext.Items.</summary>
    public class HttpSessionProvider : ISessionProvider
    {
        private const string OperadorKey = "SIGE.Operador", AppKey = "SIGE.AppID", ItemsPrefix = "SIGE.Request.";

        public UserInfo GetOperador()
        {
            var context = HttpContext.Current;
            if (context == null) return null;
            return context.Items[OperadorKey] as UserInfo ?? (context.Session == null ? null : context.Session[OperadorKey] as UserInfo);
        }

        public void SetOperador(UserInfo operador)
        {
            var context = HttpContext.Current;
            // The operator is also written to Items so that later reads in the same request see it
            // even without session state. HttpContext.Current must not be null here.
            context.Items[OperadorKey] = operador;
            if (context.Session != null) context.Session[OperadorKey] = operador;
        }

        public void SetUser(UserInfo user)
        {
            SetOperador(user);
        }

        public int GetAppID()
        {
            var session = HttpContext.Current == null ? null : HttpContext.Current.Session;
            // The result is 0 when there is no context, no session, or no int stored under the
            // key.
            return session != null && session[AppKey] is int ? (int)session[AppKey] : 0;
        }

        public void SetAppID(int appId)
        {
            var session = HttpContext.Current == null ? null : HttpContext.Current.Session;
            if (session != null) session[AppKey] = appId;
        }

        public void DisposeDBContext()
        {
            var context = HttpContext.Current;
            if (context == null) return;
            // The keys are copied into an ArrayList first, because removing entries from Items
            // while enumerating its live key collection would throw.
            foreach (var key in new System.Collections.ArrayList(context.Items.Keys))
                if (key is string && ((string)key).StartsWith(ItemsPrefix, StringComparison.Ordinal)) context.Items.Remove(key);
        }

        public T RequestItem<T>(string key, Func<T> create) where T : class
        {
            var context = HttpContext.Current;
            if (context == null) return create();
            // create runs once per key per request. If it returns null, nothing is cached and the
            // next call runs it again. Without a context nothing is cached, and create runs on
            // every call.
            var value = context.Items[ItemsPrefix + key] as T;
            if (value == null) context.Items[ItemsPrefix + key] = value = create();
            return value;
        }
    }
}
