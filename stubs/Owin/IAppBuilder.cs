// Stand-in for the Owin package (not served): the OWIN application builder interface that Microsoft.Owin's AppBuilder
// implements and its extensions (Map, Run, UseWebApi, UseCors, UseFileServer) take.
using System;
using System.Collections.Generic;

namespace Owin
{
    public interface IAppBuilder
    {
        IDictionary<string, object> Properties { get; }

        IAppBuilder Use(object middleware, params object[] args);

        object Build(Type returnType);

        IAppBuilder New();
    }
}
