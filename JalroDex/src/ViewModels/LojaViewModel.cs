/*
 * Groups plain data carriers for the pages: delivery points and pages, guardian and parent contact
 * details, top-up responses and payment texts, timetables, meals, grades, stationery products,
 * balances, teachers and users. Nearly all are passive property bags; Saldos is the only one that
 * looks data up, loading a user record, reading four balances from it and exposing one global
 * setting. The constructors of CarregarMBTiposViewModel, HorarioDisciplinas and ListaRefeicoes set
 * defaults, so callers start from non-null values.
 */
using System.Collections.Generic;
using SIGE.Business.Data;

namespace JalroDex.ViewModels
{
    public class PostoLoja
    {
        public long ID { get; set; }
        public string Descricao { get; set; }
    }

    public class PaginaLoja
    {
        public long POSPaginaID { get; set; }
        public string Nome { get; set; }
        public long refPontoEntrega { get; set; }
    }

    public class GuardianAccount
    {
        public string EncEducacao { get; set; }
        public string TelCasa { get; set; }
        public string TelEmprego { get; set; }
        public string Email { get; set; }
        public string Telemovel { get; set; }
    }

    public class CarregarResponseViewModel
    {
        public string View { get; set; }
        public int Step { get; set; }
        public bool Ok { get; set; }
        public string Message { get; set; }
        public int Tipo { get; set; }
    }

    public class CarregarMBTiposViewModel
    {
        /// <summary>
        /// Creates TipoCarregamento up front so the nested object is non-null before any caller
        /// fills it.
        /// </summary>
        public CarregarMBTiposViewModel()
        {
            TipoCarregamento = new SIGE.Business.ViewModels.TiposCarregamentoVM();
        }

        public string Texto { get; set; }
        public long Imagem { get; set; }
        public string Introducao { get; set; }
        public string TituloTabela { get; set; }
        public string Entidade { get; set; }
        public string Referencia { get; set; }
        /// <summary>
        /// Amount is kept as text, so any formatting is done before it is assigned.
        /// </summary>
        public string Montante { get; set; }
        public string Tempo { get; set; }
        public string Obs { get; set; }
        public SIGE.Business.ViewModels.TiposCarregamentoVM TipoCarregamento { get; set; }
    }

    public class HorarioDisciplinas
    {
        /// <summary>
        /// Every text column starts as an empty string, so an unset weekday cell holds "" rather
        /// than null.
        /// </summary>
        public HorarioDisciplinas()
        {
            Disciplina = "";
            Professor = "";
            SegundaHoras = "";
            TercaHoras = "";
            QuartaHoras = "";
            QuintaHoras = "";
            SextaHoras = "";
        }
        
        public long ID { get; set; }        
        public string Disciplina { get; set; }        
        public string Professor { get; set; }        
        public string SegundaHoras { get; set; }        
        public string TercaHoras { get; set; }        
        public string QuartaHoras { get; set; }        
        public string QuintaHoras { get; set; }        
        public string SextaHoras { get; set; }
    }

    public class HorarioInfo
    {
        public long ID { get; set; }
        public string Disciplina { get; set; }
        public string Professor { get; set; }
        /// <summary>
        /// The weekday is stored apart from Inicio and Fim, and nothing here keeps it consistent
        /// with their date part.
        /// </summary>
        public System.DayOfWeek DiaDaSemana { get; set; }
        public System.DateTime Inicio { get; set; }
        public System.DateTime Fim { get; set; }
    }

    public class ListaRefeicoes
    {
        /// <summary>
        /// A new instance reports success as 1 with an empty, non-null result list until a caller
        /// changes them.
        /// </summary>
        public ListaRefeicoes()
        {
            result = new List<RefeicoesViewModel>();
            success = 1;
        }
        
        public int success { get; set; }
        public List<RefeicoesViewModel> result { get; set; }
    }

    public class LojaViewModel
    {
        public List<DOPOSPagina> Pagina { get; set; }
    }

    public class MainMenuItemChildren
    {
        public long ID { get; set; }
        public string Label { get; set; }
        public string Action { get; set; }
        public string Controller { get; set; }
        /// <summary>
        /// Typed as object, so it accepts any value; its shape is set by the code that fills and
        /// reads it.
        /// </summary>
        public object Parameters { get; set; }
        public JalroDex.Enums.MainMenuTipos MainMenuTipo { get; set; }
    }

    public class NotasUtilizadorVM
    {
        public long ID { get; set; }
        public string Nome { get; set; }
        public string Nota { get; set; }
        public int FaltasJustificadas { get; set; }
        public int FaltasInjustificadas { get; set; }
        public string Periodo { get; set; }
    }

    public class PapelariaViewModel
    {
        public long ProdutoID { get; set; }

        public string Descricao { get; set; }

        public string DescricaoCompleta { get; set; }

        public decimal PrecoBase { get; set; }

        /// <summary>
        /// A second price held next to PrecoBase; which one applies is decided outside this class.
        /// </summary>
        public decimal PrecoSubsidio { get; set; }

        public long refImagem { get; set; }

        public string Codigo { get; set; }

        public SIGE.Business.Enums.ProdutoEstadoTipos Estado { get; set; }

        /// <summary>
        /// Account types are held as plain strings rather than an enum.
        /// </summary>
        public List<string> DisponivelParaOsTiposDeConta { get; set; }

        /// <summary>
        /// Uses PostoLoja, the ID and description pair declared above.
        /// </summary>
        public PostoLoja PontoEntrega { get; set; }

        /// <summary>
        /// Nullable, so a product may have no entity attached.
        /// </summary>
        public long? EntidadeID { get; set; }
    }

    public class Saldos
    {
        public decimal Normal { get; set; }
        public decimal Subsidiada { get; set; }
        public decimal Livros { get; set; }
        public decimal VisitasEstudo { get; set; }
        /// <summary>
        /// Not stored: each read goes to the global accounting parameter, so it shows the current
        /// setting rather than the one in force when the balances were loaded.
        /// </summary>
        public bool VendaTransferenciaDeContaPortal { get { return SIGE.Business.Apps.App.Parametros.Contabilidade.VendaTransferenciaDeContaPortal; } }
        /// <summary>
        /// Looks the user up by key, then fills Normal, Subsidiada, VisitasEstudo and Livros from
        /// four separate getters on the record; if the lookup returns null, the first getter call
        /// throws a NullReferenceException.
        /// </summary>
        public static Saldos GetFromUtilizadorID(long utilizadorid)
        {
            DOUtilizador u = SIGE.Business.Apps.App.DB2.FindByKey<DOUtilizador>(utilizadorid, true);
            Saldos sal = new Saldos()
            {
                Normal = u.GetSaldoNormal(),
                Subsidiada = u.GetSaldoSubsidiado(),
                VisitasEstudo = u.GetSaldoVisitasEstudo(),
                Livros = u.GetSaldoContaManuais()
            };
            return sal;
        }
    }

    public class SchedulerTeachers
    {
        public long ID { get; set;  }
        public long Foto { get; set;  }
        public string Professor { get; set;  }
        public string Email { get; set; }
        public string Telemovel { get; set; }
        public bool IsDiretorTurma { get; set;  }
        /// <summary>
        /// All subjects for a teacher are packed into one string.
        /// </summary>
        public string Disciplinas { get; set; }
    }

    public class MealsViewModel
    {
        public long id { get; set; }
        public string title { get; set; }
        public string url { get; set; }
        public string classe { get; set; }
        /// <summary>
        /// start and end are doubles rather than DateTime, so their unit is set by whoever fills
        /// them.
        /// </summary>
        public double start { get; set; }
        public double end { get; set; }
    }

    public class AffiliationAccount
    {
        /// <summary>
        /// Father and mother details are kept as two parallel sets of seven fields, with no shared
        /// type.
        /// </summary>
        public string Pai { get; set; }
        public string TelemovelPai { get; set; }
        public string LocalidadePai { get; set; }
        public string MoradaPai { get; set; }
        public string CodigoPostalPai { get; set; }
        public string TelTrabalhoPai { get; set; }
        public string EmailPai { get; set; }

        public string Mae { get; set; }
        public string TelemovelMae { get; set; }
        public string LocalidadeMae { get; set; }
        public string MoradaMae { get; set; }
        public string CodigoPostalMae { get; set; }
        public string TelTrabalhoMae { get; set; }
        public string EmailMae { get; set; }
    }

    public class UserViewModel
    {
        public long UtilizadorID { get; set; }
        public string Nome { get; set; }
        public string Email { get; set; }
    }
}
