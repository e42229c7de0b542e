/*
 * Builds a JavaScript snippet that exposes selected application parameters to the browser as an
 * object literal under quabelor.geral.parameters. Each Add call renders one name:value pair with a
 * trailing comma and line break, and GERAL joins these pairs together. CreateClass then wraps the
 * result in guards that create any missing namespace objects before assigning the parameters
 * object.
 */
using System;
using System.ComponentModel.Composition;
using System.Text;
using System.Web;
using System.Web.Mvc;
using SIGE.Business.Apps;

namespace JalroDex.Controllers
{
    [Export(typeof(IController))]
    public class ParametersCasaController : Controller
    {
        /// <summary>
        /// Output depends on the runtime type: booleans become lowercase true or false, strings are
        /// single-quoted as given, TimeSpan values become quoted hours and minutes (1 h 30 min
        /// gives '0130'), and other types use ToString. A null value drops the entry.
        /// </summary>
        private string Add(string Name, Func<string, object> getter)
        {
            object value = getter.Invoke(Name);
            if (value == null )
                return "";
            string str = "";
            if (value.GetType() == typeof(bool))
                str = value.ToString().ToLower();
            else if (value.GetType() == typeof(string))
                str = "'" + value + "'";
            else if (value.GetType() == typeof(TimeSpan))
                str = "'" + ((TimeSpan)value).ToString("hhmm") + "'";
            else
                str = value.ToString();
            return Name + ":" + str + ",\r\n";
        }

        private string Add(string Name, string value)
        {
            return Name + ":'" + value + "',\r\n";
        }

        private string CreateClass(string appName, string constants)
        {
            StringBuilder result = new StringBuilder();
            // The || guards reuse quabelor objects that already exist, so members set by earlier
            // scripts survive; only parameters is replaced by the new literal.
            result.Append("var quabelor = quabelor || {};");
            result.AppendFormat("quabelor.{0} = quabelor.{0} || {{}};", appName);
            result.AppendFormat("quabelor.{0}.parameters = quabelor.{0}.parameters || {{}};", appName);
            result.AppendFormat("quabelor.{0}.parameters = ", appName);
            result.Append("{");
            result.Append(constants);
            result.Append("}");
            result.Append(";");
            return result.ToString();
        }

        public ActionResult GERAL()
        {
            string result = "";
            result += Add("ValidateTransactionToken", (j) => true);
            result += Add("HoraFimMarcacaoTakeAway", (j) => App.Parametros.Refeitorio.HoraFimMarcacaoTakeAway);
            result += Add("HoraFimMarcacaoMenuMeals", (j) => App.Parametros.Refeitorio.HoraFimMarcacaoMenuMeals);
            result += Add("MenusDisponiveisAoFimDeSemana", (j) => App.Parametros.Refeitorio.MenusDisponiveisAoFimDeSemana);
            // The printer name is JavaScript-encoded here because Add's string branch only wraps
            // the value in quotes.
            result += Add("PrinterDefaultName", (j) => HttpUtility.JavaScriptStringEncode(App.Parametros.QuabeLor.PrinterDefaultName));
            result += Add("MBWayTimeoutTransacao", (j) => App.Parametros.Multibanco.MBWayTimeoutTransacao);

            // Returned as a JavaScript result so a page can load this action as a script.
            return JavaScript(CreateClass("geral", result));
        }
    }
}
