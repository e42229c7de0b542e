using System.Web.Mvc;

namespace JalroDex
{
    /// <summary>The mobile app's API (MagicAPI): /Magic/{controller}/{action}, the controller found in MagicAPI.dll by the route's area.</summary>
    public class MagicAreaRegistration : AreaRegistration
    {
        public override string AreaName { get { return "Magic"; } }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            context.MapHttpRoute("Magic_api", "Magic/{controller}/{action}");
        }
    }

    /// <summary>The integration API (ElteTec): /ElteTec/{controller}/{action}, the controller found in ElteTec.dll by the route's area.</summary>
    public class ElteTecAreaRegistration : AreaRegistration
    {
        public override string AreaName { get { return "ElteTec"; } }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            context.MapHttpRoute("ElteTec_api", "ElteTec/{controller}/{action}");
        }
    }
}

namespace API.Controllers
{
    /// <summary>Marks the assembly of the area "Api" (no part of this installation has its controllers: the area has none).</summary>
    public class AcessosController
    {
    }
}

namespace Vending.Controllers
{
    /// <summary>Marks the assembly of the area "Vending" (no part of this installation has its controllers: the area has none).</summary>
    public class AutenticacaoController
    {
    }
}

namespace FaturacaoAPI.Controllers
{
    /// <summary>Marks the assembly of the area "FaturacaoAPI" (no part of this installation has its controllers: the area has none).</summary>
    public class DocumentosController
    {
    }
}
