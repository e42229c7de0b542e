/*
 * Exposes each UI text as a static string property that reads its entry from the resource set
 * embedded in this assembly. Every getter goes through one lazily created ResourceManager and
 * passes the shared Culture, so every property follows the same lookup and fallback rules. Nothing
 * is cached per property: each read performs a fresh lookup. Changing Culture therefore affects
 * every later read, on every thread. The class is only read and holds no state besides the manager
 * and the culture.
 */
using System.Globalization;
using System.Resources;

namespace CalteviaResources
{
    /// <summary>UI strings (Resources/CalteviaResources.resx, embedded as CalteviaResources.Strings.resources).</summary>
    public class Strings
    {
        /// <summary>
        /// Backing field for ResourceManager. It stays null until the first property read, so
        /// loading the resources costs nothing until a string is actually used.
        /// </summary>
        private static ResourceManager _resourceManager;

        /// <summary>
        /// The base name "CalteviaResources.Strings" must match the embedded manifest resource name
        /// exactly. If it does not, the first GetString call throws
        /// MissingManifestResourceException instead of returning a string.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            // The ?? with assignment creates the manager on the first read and reuses it
            // afterwards. If two threads read at the same moment, each may build a manager, but
            // both read the same assembly, and the last assignment is kept.
            get { return _resourceManager ?? (_resourceManager = new ResourceManager("CalteviaResources.Strings", typeof(Strings).Assembly)); }
        }

        /// <summary>
        /// When Culture is null, GetString uses the calling thread's CurrentUICulture. When it is
        /// set, for example to pt-PT, lookup tries pt-PT, then pt, then the neutral resources.
        /// Because the property is static, a value set here applies to every caller in the process.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each getter passes its own name as a string literal key. The literal, not the property
        /// name, must match the resx entry. If an entry is absent from every culture in the
        /// fallback chain, the getter returns null.
        /// </summary>
        public static string CartoesPendentesEE { get { return ResourceManager.GetString("CartoesPendentesEE", Culture); } }
        /// <summary>
        /// The stored text is returned unchanged. Any count or value that belongs in the message
        /// has to be inserted by the caller.
        /// </summary>
        public static string ExistemNCartoesComValidadeAExpirar { get { return ResourceManager.GetString("ExistemNCartoesComValidadeAExpirar", Culture); } }
        public static string Mensagem_nao_encontrada { get { return ResourceManager.GetString("Mensagem_nao_encontrada", Culture); } }
        public static string NaoTemPermissoesParaEfectuarEstaOperacao { get { return ResourceManager.GetString("NaoTemPermissoesParaEfectuarEstaOperacao", Culture); } }
        /// <summary>
        /// Long keys are looked up exactly like short ones. The whole literal, underscores
        /// included, must equal the resx name.
        /// </summary>
        public static string Nao_e_possivel_efectuar_a_operacao_pois_o_servico_de_hardware_nao_esta_a_ser_executado { get { return ResourceManager.GetString("Nao_e_possivel_efectuar_a_operacao_pois_o_servico_de_hardware_nao_esta_a_ser_executado", Culture); } }
        public static string Pagina_inicial { get { return ResourceManager.GetString("Pagina_inicial", Culture); } }
        public static string SemPostoConfigurado { get { return ResourceManager.GetString("SemPostoConfigurado", Culture); } }
        public static string Sistema { get { return ResourceManager.GetString("Sistema", Culture); } }
        public static string TemNCartoesPendentesSolicitadosEE { get { return ResourceManager.GetString("TemNCartoesPendentesSolicitadosEE", Culture); } }
        public static string Acesso_indevido { get { return ResourceManager.GetString("Acesso_indevido", Culture); } }
        public static string AlarmedePanico { get { return ResourceManager.GetString("AlarmedePanico", Culture); } }
        public static string AutorizacaoRegistada { get { return ResourceManager.GetString("AutorizacaoRegistada", Culture); } }
        /// <summary>
        /// The doubled and trailing underscores are part of the key. Dropping one makes the lookup
        /// miss and return null.
        /// </summary>
        public static string Autorizo_o_meu_filho_a_sair_das_instalacoes_da_escola__com_a_minha_permissao__na_seguinte_situacao_ { get { return ResourceManager.GetString("Autorizo_o_meu_filho_a_sair_das_instalacoes_da_escola__com_a_minha_permissao__na_seguinte_situacao_", Culture); } }
        public static string Detalhes { get { return ResourceManager.GetString("Detalhes", Culture); } }
        public static string Download { get { return ResourceManager.GetString("Download", Culture); } }
        public static string Enviar { get { return ResourceManager.GetString("Enviar", Culture); } }
        public static string Movimentos { get { return ResourceManager.GetString("Movimentos", Culture); } }
        public static string Nao_foi_possivel_comunicar_com_o_servidor { get { return ResourceManager.GetString("Nao_foi_possivel_comunicar_com_o_servidor", Culture); } }
        public static string Posto { get { return ResourceManager.GetString("Posto", Culture); } }
        public static string Saldo { get { return ResourceManager.GetString("Saldo", Culture); } }
        public static string Saldo_Atual { get { return ResourceManager.GetString("Saldo_Atual", Culture); } }
        public static string Sem_informacao_para_apresentar { get { return ResourceManager.GetString("Sem_informacao_para_apresentar", Culture); } }
        /// <summary>
        /// The lookup does not differ from the others. The key is matched as written, mixed case
        /// included.
        /// </summary>
        public static string Valnotra_sige { get { return ResourceManager.GetString("Valnotra_sige", Culture); } }
        /// <summary>
        /// This key contains accented characters. The comparison is exact, so a resx entry spelled
        /// without the accents would not be found and the getter would return null.
        /// </summary>
        public static string É_necessário_preencher_a_descricao { get { return ResourceManager.GetString("É_necessário_preencher_a_descricao", Culture); } }
    
        /// <summary>
        /// The getters from here on follow the same pattern: one key literal per property, resolved
        /// against Culture at each read.
        /// </summary>
        public static string Aceder_a_venda_direta { get { return ResourceManager.GetString("Aceder_a_venda_direta", Culture); } }
        public static string Cartao { get { return ResourceManager.GetString("Cartao", Culture); } }
        public static string Confirmar { get { return ResourceManager.GetString("Confirmar", Culture); } }
        public static string Consumidas { get { return ResourceManager.GetString("Consumidas", Culture); } }
        public static string Desmarcar { get { return ResourceManager.GetString("Desmarcar", Culture); } }
        public static string Desmarcar_refeicoes { get { return ResourceManager.GetString("Desmarcar_refeicoes", Culture); } }
        public static string E_acede_ao_quiosque { get { return ResourceManager.GetString("E_acede_ao_quiosque", Culture); } }
        public static string Entrada { get { return ResourceManager.GetString("Entrada", Culture); } }
        public static string EntradaManual { get { return ResourceManager.GetString("EntradaManual", Culture); } }
        public static string EscolherConta { get { return ResourceManager.GetString("EscolherConta", Culture); } }
        public static string Marcadas { get { return ResourceManager.GetString("Marcadas", Culture); } }
        public static string Marcar { get { return ResourceManager.GetString("Marcar", Culture); } }
        public static string Passa_o_teu_cartao { get { return ResourceManager.GetString("Passa_o_teu_cartao", Culture); } }
        public static string Periodo { get { return ResourceManager.GetString("Periodo", Culture); } }
        /// <summary>
        /// Abbreviated keys are matched as they stand. The resx entry must use the same
        /// abbreviation and casing.
        /// </summary>
        public static string Pr_sub { get { return ResourceManager.GetString("Pr_sub", Culture); } }
        public static string Preco { get { return ResourceManager.GetString("Preco", Culture); } }
        public static string Produto { get { return ResourceManager.GetString("Produto", Culture); } }
        public static string Qtd { get { return ResourceManager.GetString("Qtd", Culture); } }
        public static string Refeicoes { get { return ResourceManager.GetString("Refeicoes", Culture); } }
        public static string Refeitorio { get { return ResourceManager.GetString("Refeitorio", Culture); } }
        public static string Registo_de_assiduidade { get { return ResourceManager.GetString("Registo_de_assiduidade", Culture); } }
        public static string Saida { get { return ResourceManager.GetString("Saida", Culture); } }
        public static string Voltar { get { return ResourceManager.GetString("Voltar", Culture); } }
        /// <summary>
        /// The key contains a NUM marker. The getter returns the text as stored, so replacing any
        /// marker in it is the caller's job.
        /// </summary>
        public static string As_refeicoes_selecionadas__NUM__foram_consumidas { get { return ResourceManager.GetString("As_refeicoes_selecionadas__NUM__foram_consumidas", Culture); } }
        public static string Ciclo { get { return ResourceManager.GetString("Ciclo", Culture); } }
        public static string ConsumirRefeicoes { get { return ResourceManager.GetString("ConsumirRefeicoes", Culture); } }
        public static string DesligarComputador { get { return ResourceManager.GetString("DesligarComputador", Culture); } }
        public static string Escalao { get { return ResourceManager.GetString("Escalao", Culture); } }
        public static string Estatisticas { get { return ResourceManager.GetString("Estatisticas", Culture); } }
        /// <summary>
        /// As with every getter here, no formatting is applied, and the raw resource text reaches
        /// the caller.
        /// </summary>
        public static string Existem_N_refeicoes_que_nao_foram_consumidas { get { return ResourceManager.GetString("Existem_N_refeicoes_que_nao_foram_consumidas", Culture); } }
        public static string Grupo { get { return ResourceManager.GetString("Grupo", Culture); } }
        public static string Importacao_de_Refeicoes_SIGA { get { return ResourceManager.GetString("Importacao_de_Refeicoes_SIGA", Culture); } }
        public static string Pesquisa { get { return ResourceManager.GetString("Pesquisa", Culture); } }
        public static string PorServir { get { return ResourceManager.GetString("PorServir", Culture); } }
        public static string PorServirComMulta { get { return ResourceManager.GetString("PorServirComMulta", Culture); } }
        public static string Posto_sem_refeitorios_configurados { get { return ResourceManager.GetString("Posto_sem_refeitorios_configurados", Culture); } }
        public static string Pratos { get { return ResourceManager.GetString("Pratos", Culture); } }
        public static string Processo { get { return ResourceManager.GetString("Processo", Culture); } }
        public static string Refeicao { get { return ResourceManager.GetString("Refeicao", Culture); } }
        public static string Refeitorio_invalido { get { return ResourceManager.GetString("Refeitorio_invalido", Culture); } }
        public static string Restricoes { get { return ResourceManager.GetString("Restricoes", Culture); } }
        public static string Servidas { get { return ResourceManager.GetString("Servidas", Culture); } }
        /// <summary>
        /// Another key with a NUM marker. As above, the text comes back unchanged for the caller to
        /// fill in.
        /// </summary>
        public static string Todas_as_refeicoes_da_lista__NUM__foram_consumidas { get { return ResourceManager.GetString("Todas_as_refeicoes_da_lista__NUM__foram_consumidas", Culture); } }
        public static string Turma { get { return ResourceManager.GetString("Turma", Culture); } }
        public static string Turno { get { return ResourceManager.GetString("Turno", Culture); } }
        public static string UtilizadorDesconhecido { get { return ResourceManager.GetString("UtilizadorDesconhecido", Culture); } }
        public static string VendaRefeicao { get { return ResourceManager.GetString("VendaRefeicao", Culture); } }
        /// <summary>
        /// The key starts with a lowercase letter. ResourceManager compares names case-sensitively
        /// by default, so "Periodo_invalido" in the resx would not match.
        /// </summary>
        public static string periodo_invalido { get { return ResourceManager.GetString("periodo_invalido", Culture); } }
        public static string Acessos { get { return ResourceManager.GetString("Acessos", Culture); } }
        public static string AcessosAcompanhados { get { return ResourceManager.GetString("AcessosAcompanhados", Culture); } }
        public static string Acompanhados { get { return ResourceManager.GetString("Acompanhados", Culture); } }
        public static string Acompanhante { get { return ResourceManager.GetString("Acompanhante", Culture); } }
        public static string Atribuir { get { return ResourceManager.GetString("Atribuir", Culture); } }
        public static string Atribuir_cartao { get { return ResourceManager.GetString("Atribuir_cartao", Culture); } }
        /// <summary>
        /// This and the neighbouring keys share a prefix but are separate entries. Each must exist
        /// on its own, or its getter returns null.
        /// </summary>
        public static string CartaoComValidadeExpirada { get { return ResourceManager.GetString("CartaoComValidadeExpirada", Culture); } }
        public static string CartaoInativo { get { return ResourceManager.GetString("CartaoInativo", Culture); } }
        public static string CartaoNaoRegistado { get { return ResourceManager.GetString("CartaoNaoRegistado", Culture); } }
        public static string CartaoSemUtilizadorAtribuido { get { return ResourceManager.GetString("CartaoSemUtilizadorAtribuido", Culture); } }
        public static string Data { get { return ResourceManager.GetString("Data", Culture); } }
        public static string Devolver { get { return ResourceManager.GetString("Devolver", Culture); } }
        public static string DiasComPermissaoAcessoAoAlmoco { get { return ResourceManager.GetString("DiasComPermissaoAcessoAoAlmoco", Culture); } }
        public static string ErroIntroduzirRegisto { get { return ResourceManager.GetString("ErroIntroduzirRegisto", Culture); } }
        public static string HistoricoDeAcessos { get { return ResourceManager.GetString("HistoricoDeAcessos", Culture); } }
        public static string Horario { get { return ResourceManager.GetString("Horario", Culture); } }
        public static string LibertarCartao { get { return ResourceManager.GetString("LibertarCartao", Culture); } }
        public static string Local { get { return ResourceManager.GetString("Local", Culture); } }
        /// <summary>
        /// A short key like this still needs an exact match in every culture file where a
        /// translation is wanted. Otherwise the neutral text is used.
        /// </summary>
        public static string NCartao { get { return ResourceManager.GetString("NCartao", Culture); } }
        public static string Nao_existem_impressoras_configuradas { get { return ResourceManager.GetString("Nao_existem_impressoras_configuradas", Culture); } }
        public static string Nome { get { return ResourceManager.GetString("Nome", Culture); } }
        public static string Nome_cartao_ou_processo { get { return ResourceManager.GetString("Nome_cartao_ou_processo", Culture); } }
        public static string Selecionar_movimento { get { return ResourceManager.GetString("Selecionar_movimento", Culture); } }
        public static string Utilizador { get { return ResourceManager.GetString("Utilizador", Culture); } }
        public static string Visitante { get { return ResourceManager.GetString("Visitante", Culture); } }
        /// <summary>
        /// The last getter. Adding a string means adding both a resx entry and a getter whose
        /// literal matches it.
        /// </summary>
        public static string Visitantes_Dentro { get { return ResourceManager.GetString("Visitantes_Dentro", Culture); } }
    }
}
