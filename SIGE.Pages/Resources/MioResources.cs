using System.Globalization;
using System.Resources;

namespace MioResources
{
    /// <summary>UI strings (Resources/MioResources.resx, embedded as MioResources.Strings.resources).</summary>
    public class Strings
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager
        {
            get { return _resourceManager ?? (_resourceManager = new ResourceManager("MioResources.Strings", typeof(Strings).Assembly)); }
        }

        public static CultureInfo Culture { get; set; }

        public static string AAAF { get { return ResourceManager.GetString("AAAF", Culture); } }
        public static string Aberturas_e_fechos_de_caixa { get { return ResourceManager.GetString("Aberturas_e_fechos_de_caixa", Culture); } }
        public static string AcertoStocks { get { return ResourceManager.GetString("AcertoStocks", Culture); } }
        public static string Acesso_em_locais { get { return ResourceManager.GetString("Acesso_em_locais", Culture); } }
        public static string Acessos { get { return ResourceManager.GetString("Acessos", Culture); } }
        public static string Acessos_a_autocarros { get { return ResourceManager.GetString("Acessos_a_autocarros", Culture); } }
        public static string AcessosSalas { get { return ResourceManager.GetString("AcessosSalas", Culture); } }
        public static string AcompanhantesAcompanhados { get { return ResourceManager.GetString("AcompanhantesAcompanhados", Culture); } }
        public static string Agenda { get { return ResourceManager.GetString("Agenda", Culture); } }
        public static string Agenda_Vista_Mensal { get { return ResourceManager.GetString("Agenda_Vista_Mensal", Culture); } }
        public static string AgendamentoCaucoes { get { return ResourceManager.GetString("AgendamentoCaucoes", Culture); } }
        public static string AgendamentoDeMenus { get { return ResourceManager.GetString("AgendamentoDeMenus", Culture); } }
        public static string Alertas { get { return ResourceManager.GetString("Alertas", Culture); } }
        public static string AlterarTurmas { get { return ResourceManager.GetString("AlterarTurmas", Culture); } }
        public static string Alunos_em_espera { get { return ResourceManager.GetString("Alunos_em_espera", Culture); } }
        public static string ApagarHorario { get { return ResourceManager.GetString("ApagarHorario", Culture); } }
        public static string Armarios { get { return ResourceManager.GetString("Armarios", Culture); } }
        public static string Assiduidade { get { return ResourceManager.GetString("Assiduidade", Culture); } }
        public static string Atividades { get { return ResourceManager.GetString("Atividades", Culture); } }
        public static string Atribuicao_Refeitorios { get { return ResourceManager.GetString("Atribuicao_Refeitorios", Culture); } }
        public static string AtribuirPinsPapercut { get { return ResourceManager.GetString("AtribuirPinsPapercut", Culture); } }
        public static string Autocarros { get { return ResourceManager.GetString("Autocarros", Culture); } }
        public static string Autocarros_Autocarro { get { return ResourceManager.GetString("Autocarros_Autocarro", Culture); } }
        public static string AutoConsumos { get { return ResourceManager.GetString("AutoConsumos", Culture); } }
        public static string Camaras { get { return ResourceManager.GetString("Camaras", Culture); } }
        public static string Candidaturas { get { return ResourceManager.GetString("Candidaturas", Culture); } }
        public static string Carregamento_de_contas { get { return ResourceManager.GetString("Carregamento_de_contas", Culture); } }
        public static string CarregamentoSocial { get { return ResourceManager.GetString("CarregamentoSocial", Culture); } }
        public static string Cartao { get { return ResourceManager.GetString("Cartao", Culture); } }
        public static string Cartoes { get { return ResourceManager.GetString("Cartoes", Culture); } }
        public static string CartoesTUC { get { return ResourceManager.GetString("CartoesTUC", Culture); } }
        public static string Caucao { get { return ResourceManager.GetString("Caucao", Culture); } }
        public static string CaucaoUtilizador { get { return ResourceManager.GetString("CaucaoUtilizador", Culture); } }
        public static string ChamadaAcompanhada { get { return ResourceManager.GetString("ChamadaAcompanhada", Culture); } }
        public static string Clientes { get { return ResourceManager.GetString("Clientes", Culture); } }
        public static string Compras { get { return ResourceManager.GetString("Compras", Culture); } }
        public static string Concluido { get { return ResourceManager.GetString("Concluido", Culture); } }
        public static string Configuracoes { get { return ResourceManager.GetString("Configuracoes", Culture); } }
        public static string CredenciaisDeAcessoInvalidas { get { return ResourceManager.GetString("CredenciaisDeAcessoInvalidas", Culture); } }
        public static string Criar_Acompanhantes_Filiacao { get { return ResourceManager.GetString("Criar_Acompanhantes_Filiacao", Culture); } }
        public static string CriarCartoes { get { return ResourceManager.GetString("CriarCartoes", Culture); } }
        public static string DashBoard { get { return ResourceManager.GetString("DashBoard", Culture); } }
        public static string Desmarcar { get { return ResourceManager.GetString("Desmarcar", Culture); } }
        public static string Divida { get { return ResourceManager.GetString("Divida", Culture); } }
        public static string Documento_de_fornecedor { get { return ResourceManager.GetString("Documento_de_fornecedor", Culture); } }
        public static string Documentos { get { return ResourceManager.GetString("Documentos", Culture); } }
        public static string EliminarCartoesComValidadeExpirada { get { return ResourceManager.GetString("EliminarCartoesComValidadeExpirada", Culture); } }
        public static string EmailDesconhecido { get { return ResourceManager.GetString("EmailDesconhecido", Culture); } }
        public static string EmAtualizacao { get { return ResourceManager.GetString("EmAtualizacao", Culture); } }
        public static string EmentasExcel { get { return ResourceManager.GetString("EmentasExcel", Culture); } }
        public static string Encomendas { get { return ResourceManager.GetString("Encomendas", Culture); } }
        public static string ENecessarioConfigurarPostoServidor { get { return ResourceManager.GetString("ENecessarioConfigurarPostoServidor", Culture); } }
        public static string EntradaAutomaticaProdutos { get { return ResourceManager.GetString("EntradaAutomaticaProdutos", Culture); } }
        public static string Entrar { get { return ResourceManager.GetString("Entrar", Culture); } }
        public static string Eventos { get { return ResourceManager.GetString("Eventos", Culture); } }
        public static string Exportacao_de_consumos { get { return ResourceManager.GetString("Exportacao_de_consumos", Culture); } }
        public static string Exportacao_de_documentos { get { return ResourceManager.GetString("Exportacao_de_documentos", Culture); } }
        public static string Exportacao_saft_t { get { return ResourceManager.GetString("Exportacao_saft_t", Culture); } }
        public static string ExportacaoFicheiroInventario { get { return ResourceManager.GetString("ExportacaoFicheiroInventario", Culture); } }
        public static string Exportacoes { get { return ResourceManager.GetString("Exportacoes", Culture); } }
        public static string ExportaçãoDeCartões { get { return ResourceManager.GetString("ExportaçãoDeCartões", Culture); } }
        public static string ExportaçãoFotografias { get { return ResourceManager.GetString("ExportaçãoFotografias", Culture); } }
        public static string Faltas { get { return ResourceManager.GetString("Faltas", Culture); } }
        public static string Familias { get { return ResourceManager.GetString("Familias", Culture); } }
        public static string Faturacao { get { return ResourceManager.GetString("Faturacao", Culture); } }
        public static string FechosCaixa { get { return ResourceManager.GetString("FechosCaixa", Culture); } }
        public static string Ferramentas { get { return ResourceManager.GetString("Ferramentas", Culture); } }
        public static string FinalizarPedido { get { return ResourceManager.GetString("FinalizarPedido", Culture); } }
        public static string Financeiro { get { return ResourceManager.GetString("Financeiro", Culture); } }
        public static string Fornecedores { get { return ResourceManager.GetString("Fornecedores", Culture); } }
        public static string Gestao_de_hora_extra_falta { get { return ResourceManager.GetString("Gestao_de_hora_extra_falta", Culture); } }
        public static string GestaoDeCartoes { get { return ResourceManager.GetString("GestaoDeCartoes", Culture); } }
        public static string GestorDescricao { get { return ResourceManager.GetString("GestorDescricao", Culture); } }
        public static string Horarios { get { return ResourceManager.GetString("Horarios", Culture); } }
        public static string Importacao_de_cartoes { get { return ResourceManager.GetString("Importacao_de_cartoes", Culture); } }
        public static string Importacao_de_caucoes { get { return ResourceManager.GetString("Importacao_de_caucoes", Culture); } }
        public static string Importacao_de_familias { get { return ResourceManager.GetString("Importacao_de_familias", Culture); } }
        public static string Importacao_de_produtos { get { return ResourceManager.GetString("Importacao_de_produtos", Culture); } }
        public static string Importacao_de_Refeicoes { get { return ResourceManager.GetString("Importacao_de_Refeicoes", Culture); } }
        public static string Importacao_de_saldo { get { return ResourceManager.GetString("Importacao_de_saldo", Culture); } }
        public static string Importacao_de_saldos { get { return ResourceManager.GetString("Importacao_de_saldos", Culture); } }
        public static string Importacao_de_utilizadores { get { return ResourceManager.GetString("Importacao_de_utilizadores", Culture); } }
        public static string ImportacaoFornecedores { get { return ResourceManager.GetString("ImportacaoFornecedores", Culture); } }
        public static string ImportacaoFotografiasDeProdutos { get { return ResourceManager.GetString("ImportacaoFotografiasDeProdutos", Culture); } }
        public static string ImportacaoFotografiasDeUtilizadores { get { return ResourceManager.GetString("ImportacaoFotografiasDeUtilizadores", Culture); } }
        public static string ImportacaoHorarios { get { return ResourceManager.GetString("ImportacaoHorarios", Culture); } }
        public static string ImportacaoStocks { get { return ResourceManager.GetString("ImportacaoStocks", Culture); } }
        public static string Importacoes { get { return ResourceManager.GetString("Importacoes", Culture); } }
        public static string ImportarPercursosUtilizadores { get { return ResourceManager.GetString("ImportarPercursosUtilizadores", Culture); } }
        public static string Inativos { get { return ResourceManager.GetString("Inativos", Culture); } }
        public static string InscricoesDeAtividades { get { return ResourceManager.GetString("InscricoesDeAtividades", Culture); } }
        public static string Lista { get { return ResourceManager.GetString("Lista", Culture); } }
        public static string Lista_de_regularizacoes { get { return ResourceManager.GetString("Lista_de_regularizacoes", Culture); } }
        public static string ListaEncomendas { get { return ResourceManager.GetString("ListaEncomendas", Culture); } }
        public static string Listagem { get { return ResourceManager.GetString("Listagem", Culture); } }
        public static string Listagem_de_cartoes { get { return ResourceManager.GetString("Listagem_de_cartoes", Culture); } }
        public static string Locais { get { return ResourceManager.GetString("Locais", Culture); } }
        public static string Login { get { return ResourceManager.GetString("Login", Culture); } }
        public static string Loja { get { return ResourceManager.GetString("Loja", Culture); } }
        public static string MapaMensal { get { return ResourceManager.GetString("MapaMensal", Culture); } }
        public static string Marcar { get { return ResourceManager.GetString("Marcar", Culture); } }
        public static string Medidata { get { return ResourceManager.GetString("Medidata", Culture); } }
        public static string Menu { get { return ResourceManager.GetString("Menu", Culture); } }
        public static string Menus { get { return ResourceManager.GetString("Menus", Culture); } }
        public static string Migracao_Ano_Letivo { get { return ResourceManager.GetString("Migracao_Ano_Letivo", Culture); } }
        public static string MigrarAcompanhantes { get { return ResourceManager.GetString("MigrarAcompanhantes", Culture); } }
        public static string MigrarArtigosApoio { get { return ResourceManager.GetString("MigrarArtigosApoio", Culture); } }
        public static string MigrarSuplementos { get { return ResourceManager.GetString("MigrarSuplementos", Culture); } }
        public static string Movimentos { get { return ResourceManager.GetString("Movimentos", Culture); } }
        public static string Movimentos_de_fornecedor { get { return ResourceManager.GetString("Movimentos_de_fornecedor", Culture); } }
        public static string MultiAtribuicaoPIN { get { return ResourceManager.GetString("MultiAtribuicaoPIN", Culture); } }
        public static string N_cartao { get { return ResourceManager.GetString("N_cartao", Culture); } }
        public static string Nao_inscritos { get { return ResourceManager.GetString("Nao_inscritos", Culture); } }
        public static string NovaPasswordEnviada { get { return ResourceManager.GetString("NovaPasswordEnviada", Culture); } }
        public static string NumeroDeCartaoOuPinErrado { get { return ResourceManager.GetString("NumeroDeCartaoOuPinErrado", Culture); } }
        public static string Outros_Modulos { get { return ResourceManager.GetString("Outros_Modulos", Culture); } }
        public static string Paginas { get { return ResourceManager.GetString("Paginas", Culture); } }
        public static string PainelDeControlo { get { return ResourceManager.GetString("PainelDeControlo", Culture); } }
        public static string Paragens { get { return ResourceManager.GetString("Paragens", Culture); } }
        public static string PasswordExpirada { get { return ResourceManager.GetString("PasswordExpirada", Culture); } }
        public static string Percursos { get { return ResourceManager.GetString("Percursos", Culture); } }
        public static string PermissoesEmLocais { get { return ResourceManager.GetString("PermissoesEmLocais", Culture); } }
        public static string Pesquisar { get { return ResourceManager.GetString("Pesquisar", Culture); } }
        public static string PlaneamentoDePercursos { get { return ResourceManager.GetString("PlaneamentoDePercursos", Culture); } }
        public static string PorFavorAguarde { get { return ResourceManager.GetString("PorFavorAguarde", Culture); } }
        public static string PorteiroDescricao { get { return ResourceManager.GetString("PorteiroDescricao", Culture); } }
        public static string POSDescricao { get { return ResourceManager.GetString("POSDescricao", Culture); } }
        public static string Produtos { get { return ResourceManager.GetString("Produtos", Culture); } }
        public static string QuiosqueDescricao { get { return ResourceManager.GetString("QuiosqueDescricao", Culture); } }
        public static string Refeicoes { get { return ResourceManager.GetString("Refeicoes", Culture); } }
        public static string Refeicoes_nao_consumidas { get { return ResourceManager.GetString("Refeicoes_nao_consumidas", Culture); } }
        public static string RefeitorioDescricao { get { return ResourceManager.GetString("RefeitorioDescricao", Culture); } }
        public static string RegistoDeAcessos { get { return ResourceManager.GetString("RegistoDeAcessos", Culture); } }
        public static string RegrasAcesso { get { return ResourceManager.GetString("RegrasAcesso", Culture); } }
        public static string Relatorios { get { return ResourceManager.GetString("Relatorios", Culture); } }
        public static string RetornoSaldo { get { return ResourceManager.GetString("RetornoSaldo", Culture); } }
        public static string SaidasAcompanhadas { get { return ResourceManager.GetString("SaidasAcompanhadas", Culture); } }
        public static string SemAplicacoes { get { return ResourceManager.GetString("SemAplicacoes", Culture); } }
        public static string Senha { get { return ResourceManager.GetString("Senha", Culture); } }
        public static string Senhas { get { return ResourceManager.GetString("Senhas", Culture); } }
        public static string Senhas_de_refeicao { get { return ResourceManager.GetString("Senhas_de_refeicao", Culture); } }
        public static string SenhasDeProdutos { get { return ResourceManager.GetString("SenhasDeProdutos", Culture); } }
        public static string Sige_Box { get { return ResourceManager.GetString("Sige_Box", Culture); } }
        public static string Stocks { get { return ResourceManager.GetString("Stocks", Culture); } }
        public static string Stocks_de_produtos { get { return ResourceManager.GetString("Stocks_de_produtos", Culture); } }
        public static string Tesouraria { get { return ResourceManager.GetString("Tesouraria", Culture); } }
        public static string Tipos_documento_a_fornecedor { get { return ResourceManager.GetString("Tipos_documento_a_fornecedor", Culture); } }
        public static string Todos { get { return ResourceManager.GetString("Todos", Culture); } }
        public static string TransferenciaEntreCaixas { get { return ResourceManager.GetString("TransferenciaEntreCaixas", Culture); } }
        public static string TransformacaoEscalao { get { return ResourceManager.GetString("TransformacaoEscalao", Culture); } }
        public static string Turmas { get { return ResourceManager.GetString("Turmas", Culture); } }
        public static string Utilizador { get { return ResourceManager.GetString("Utilizador", Culture); } }
        public static string Utilizadores { get { return ResourceManager.GetString("Utilizadores", Culture); } }
        public static string VendaManual { get { return ResourceManager.GetString("VendaManual", Culture); } }
        public static string VerMais { get { return ResourceManager.GetString("VerMais", Culture); } }
        public static string VerMenus { get { return ResourceManager.GetString("VerMenus", Culture); } }
        public static string _UtilizadorInativo { get { return ResourceManager.GetString("_UtilizadorInativo", Culture); } }
        public static string Acompanhado { get { return ResourceManager.GetString("Acompanhado", Culture); } }
        public static string Acompanhante { get { return ResourceManager.GetString("Acompanhante", Culture); } }
        public static string Aluno_nao_esta_matriculado_no_ano_letivo_atual { get { return ResourceManager.GetString("Aluno_nao_esta_matriculado_no_ano_letivo_atual", Culture); } }
        public static string CartaoComValidadeExpirada { get { return ResourceManager.GetString("CartaoComValidadeExpirada", Culture); } }
        public static string CartaoInativo { get { return ResourceManager.GetString("CartaoInativo", Culture); } }
        public static string CartaoNaoRegistado { get { return ResourceManager.GetString("CartaoNaoRegistado", Culture); } }
        public static string CartaoSemUtilizadorAtribuido { get { return ResourceManager.GetString("CartaoSemUtilizadorAtribuido", Culture); } }
        public static string Nao_existem_impressoras_configuradas { get { return ResourceManager.GetString("Nao_existem_impressoras_configuradas", Culture); } }
        public static string Posto_sem_refeitorios_para_visualizar { get { return ResourceManager.GetString("Posto_sem_refeitorios_para_visualizar", Culture); } }
        public static string PostoSemPontosDeAcessoAVisualizar { get { return ResourceManager.GetString("PostoSemPontosDeAcessoAVisualizar", Culture); } }
        public static string Tipo_de_cliente_nao_suportado { get { return ResourceManager.GetString("Tipo_de_cliente_nao_suportado", Culture); } }
        public static string Utilizador_nao_encontrado { get { return ResourceManager.GetString("Utilizador_nao_encontrado", Culture); } }
        public static string Zonas { get { return ResourceManager.GetString("Zonas", Culture); } }
    }
}
