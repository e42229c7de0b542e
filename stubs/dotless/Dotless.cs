// Stand-in for dotless (the LESS compiler for .NET): only the types a site uses to add its own LESS functions (a plug-in
// that names them, the function base with its arguments, the nodes they take and give). It compiles no LESS: the pages
// load plain CSS.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace dotless.Core.Parser.Infrastructure
{
    /// <summary>The evaluation environment of a LESS expression.</summary>
    public class Env
    {
    }
}

namespace dotless.Core.Parser.Infrastructure.Nodes
{
    /// <summary>A node of a LESS expression; its CSS text.</summary>
    public abstract class Node
    {
        public abstract string ToCSS(dotless.Core.Parser.Infrastructure.Env env);

        public override string ToString()
        {
            return ToCSS(new dotless.Core.Parser.Infrastructure.Env());
        }
    }
}

namespace dotless.Core.Parser.Tree
{
    using dotless.Core.Parser.Infrastructure;
    using dotless.Core.Parser.Infrastructure.Nodes;

    public class Number : Node
    {
        public Number(double value, string unit = "")
        {
            Value = value;
            Unit = unit ?? "";
        }

        public double Value { get; set; }
        public string Unit { get; set; }

        public double ToNumber()
        {
            return Value;
        }

        public override string ToCSS(Env env)
        {
            return Value.ToString(CultureInfo.InvariantCulture) + Unit;
        }
    }

    public class TextNode : Node
    {
        public TextNode(string value)
        {
            Value = value;
        }

        public string Value { get; set; }

        public override string ToCSS(Env env)
        {
            return Value;
        }
    }
}

namespace dotless.Core.Parser.Functions
{
    using dotless.Core.Parser.Infrastructure;
    using dotless.Core.Parser.Infrastructure.Nodes;

    /// <summary>A LESS function: its arguments, and what it evaluates to.</summary>
    public abstract class Function
    {
        public List<Node> Arguments { get; set; }

        public Node Call(Env env, IEnumerable<Node> arguments)
        {
            Arguments = arguments.ToList();
            return Evaluate(env);
        }

        protected abstract Node Evaluate(Env env);
    }
}

namespace dotless.Core.Plugins
{
    /// <summary>A plug-in that adds LESS functions, by name.</summary>
    public interface IFunctionPlugin
    {
        Dictionary<string, Type> GetFunctions();
    }

    public interface IPluginConfigurator
    {
        Type PluginType { get; }
    }

    /// <summary>Registers the plug-in of type T.</summary>
    public class GenericPluginConfigurator<T> : IPluginConfigurator where T : new()
    {
        public Type PluginType { get { return typeof(T); } }

        public T CreatePlugin()
        {
            return new T();
        }
    }
}

namespace dotless.Core.configuration
{
    using dotless.Core.Plugins;

    public class DotlessConfiguration
    {
        static readonly DotlessConfiguration defaultConfiguration = new DotlessConfiguration();

        public List<IPluginConfigurator> Plugins { get; } = new List<IPluginConfigurator>();

        public static DotlessConfiguration GetDefault()
        {
            return defaultConfiguration;
        }
    }
}
