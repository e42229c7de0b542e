/*
 * Serves a script that publishes a fixed set of localised strings to client code as
 * quabelor.resources. The keys are gathered into a PropertyDictionary built for the requested
 * language. The dictionary is serialised to JSON and wrapped in JavaScript that attaches it to a
 * shared namespace object.
 */
using QuabeLor.Pages;
using System.Text;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using MioResources;

namespace JalroDex.Controllers
{
    public class ResourcesCasaController : Controller
    {
        /// <summary>
        /// The script is cached for a day (86400 seconds), one copy per language value, so changes
        /// to the key list or the texts appear only after the cache expires.
        /// </summary>
        [OutputCache(Duration = 86400, VaryByParam = "language")]
        public ActionResult Index(string language)
        {
            // Keys given with nameof are checked against MioResources.Strings at compile time. The
            // plain string keys are not, so a renamed resource is not caught here.
            var Strings = new PropertyDictionary(language);
            Strings.Add("A_tentar_estabelecer_ligacao");
            Strings.Add("Ligacao_estabelecida");

            Strings.Add("Procurar");
            Strings.Add("Limpar_selecao");

            Strings.Add("ACarregar");

            //Carregamentos
            Strings.Add("OsDadosInseridosVaoSerPerdidos");
            //fim

            //Widget page calendar
            Strings.Add("X_a_Y_de_Mes_de_Ano");
            //fim

            Strings.Add(nameof(MioResources.Strings.InterrupcaoEscolar));

            //TourismCards - compraTodoOCartao
            //PSE - pinAltertado
            Strings.Add("CompraSucessoTitle");
            Strings.Add("CompraSucessoBody");
            Strings.Add("PinSucessoTitle");
            Strings.Add("PinSucessoBody");

            //Toast do Select do
            Strings.Add("Produto_adicionado");

            // Notificacoes
            Strings.Add("Informacao");
            Strings.Add("Aviso");
            Strings.Add("Sucesso");
            Strings.Add("Erro");

            //Icons das Listas Horizontais
            Strings.Add("Alterar");

            //modal.js
            Strings.Add("Tem_a_certeza");
            Strings.Add("Cancelar");
            Strings.Add("Sim_remover");
            Strings.Add("Pretende_Debitar_Conta");
            Strings.Add("Conta");
            Strings.Add("SelecioneContaPretendida");
            Strings.Add("Sem_ementa");
            Strings.Add("Feriado");
            Strings.Add("Sopa");
            Strings.Add("Prato");
            Strings.Add("Salada");
            Strings.Add("Sobremesa");
            Strings.Add("ImprimirDocumento");
            Strings.Add(nameof(MioResources.Strings.Perdera_as_refeicoes_marcadas_para_esta_semana_));
            Strings.Add(nameof(MioResources.Strings.Tem_a_certeza_que_quer_cancelar_a_ementa_));
            Strings.Add(nameof(MioResources.Strings.Confirmar_ementa));
            Strings.Add(nameof(MioResources.Strings.Confirmar_cancelar_ementa));
            Strings.Add(nameof(MioResources.Strings.Dia));
            Strings.Add(nameof(MioResources.Strings.Saldo));

            var json = new StringBuilder();
            // This keeps any quabelor object already defined, so the resources are attached without
            // replacing the namespace.
            json.Append("var quabelor = quabelor || {};");
            json.Append("quabelor = quabelor || {};");
            json.Append("quabelor.resources = ");
            // The result is exposed to scripts as quabelor.resources.
            json.Append(new JavaScriptSerializer().Serialize(Strings));
            json.Append(";");

            var js = json.ToString();
            // JavaScript wraps the text in a JavaScriptResult, which is returned with a script
            // content type.
            return JavaScript(js);
        }
    }
}
