using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Web;
using dotless.Core.Parser.Functions;
using dotless.Core.Parser.Infrastructure.Nodes;
using dotless.Core.Parser.Tree;
using dotless.Core.Plugins;
using dotless.Core.Parser;
using dotless.Core.Parser.Infrastructure;

namespace JalroDex
{
    /// <summary>
    /// Função que permite aplicar rotação através do filtro do IE 8
    /// </summary>
    public class Ie8Rotate : Function
    {
        /// <summary>
        /// Turns degrees into the IE8 Matrix filter string; for example, 90 degrees gives M11 and
        /// M22 of 0 and M21 of 1.
        /// </summary>
        protected override Node Evaluate(Env env)
        {
            // Only the first argument is read; it must be a number.
            var degrees = (this.Arguments[0] as Number).ToNumber();
            // Zero rotation emits nothing, so no filter is written for unrotated elements.
            if (degrees == 0) return new TextNode("");

            var radiansPerDegree = Math.PI / 180;
            degrees = degrees * radiansPerDegree;

            // M12 is the negated sine; the values are formatted with ten decimals in the invariant
            // culture.
            var matrixString = string.Format("\"progid:DXImageTransform.Microsoft.Matrix(M11 = {0},M12 = {2},M21 = {1},M22 = {0},SizingMethod = 'auto expand')\"",
                                             Math.Cos(degrees).ToString("F10", CultureInfo.InvariantCulture), 
                                             Math.Sin(degrees).ToString("F10", CultureInfo.InvariantCulture),
                                             (-Math.Sin(degrees)).ToString("F10", CultureInfo.InvariantCulture));

            return new TextNode(matrixString);
        }
    }

    /// <summary>
    /// Plugin com as funções IE8
    /// </summary>
    [DisplayName("UtilPlugins")]
    public class UtilPlugins : IFunctionPlugin
    {
        /// <summary>
        /// Exposes the function to LESS under the name ie8-rotate.
        /// </summary>
        public Dictionary<string, Type> GetFunctions()
        {
            var functions = new Dictionary<string, Type>();

            functions.Add("ie8-rotate", typeof(Ie8Rotate));

            return functions;
        }
    }
}
