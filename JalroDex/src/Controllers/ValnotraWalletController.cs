using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Logica.PlataformaPagamentos;
using JalroDex.ViewModels;
using System.Web.Mvc;

namespace JalroDex.Controllers
{
    /// <summary>The wallet's adhesion (Charging/ValnotraWallet/_Aderir posts its form here): the user's customer data registered
    /// with the wallet platform, which gives the user a Multibanco reference of its own.</summary>
    [Authorize]
    public class ValnotraWalletController : Controller
    {
        [HttpPost]
        public ActionResult Subscribe(CarregarCartaoViewModel model)
        {
            if (ModelState.IsValid == false)
                return Json(Result.Error(MioResources.Strings.Falta_preencher_campo_obrigatorio_));
            if (!model.AceitoCondicoesServico)
                return Json(Result.Error(MioResources.Strings.Li_e_aceito_as_condicoes_do_servico));

            var user = App.DB2.FindByKey<DOUtilizador>(App.UtilizadorID, true);
            if (user == null) return Json(Result.Error(MioResources.Strings.Utilizador_nao_encontrado));
            return Json(PlataformaCarregamento.RegistarUtilizador(user, model.Nome, model.Morada, model.Localidade, model.CodigoPostal,
                model.Nif, model.Email, model.Telemovel, model.TelemovelAlternativo));
        }
    }
}
