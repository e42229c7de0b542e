/*
 * Exposes the application's UI strings as static properties, each reading the resource key of its
 * own name through a ResourceManager created on first use. Every read asks the manager again with
 * the static Culture, so the text follows whatever Culture holds at that moment. A null Culture
 * leaves the choice to the thread's current UI culture. Keys are matched exactly, so a property
 * must keep the same spelling, case and accents as its resx entry.
 */
using System.Globalization;
using System.Resources;

namespace CalleNor
{
    /// <summary>UI strings (Resources/CalleNor.resx, embedded as CalleNor.Strings.resources).</summary>
    public class Strings
    {
        /// <summary>
        /// Stays null until ResourceManager is first read, and is then kept for the life of the app
        /// domain.
        /// </summary>
        private static ResourceManager _resourceManager;

        /// <summary>
        /// The base name CalleNor.Strings, with this assembly, must match the embedded resource's
        /// name. If no resources of that name can be found, GetString throws
        /// MissingManifestResourceException rather than returning null.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            // The ?? operator creates the manager only while the field is null and stores it in
            // the same expression, so later reads reuse that instance.
            get { return _resourceManager ?? (_resourceManager = new ResourceManager("CalleNor.Strings", typeof(Strings).Assembly)); }
        }

        /// <summary>
        /// Culture is static, so one value serves every thread and request in the app domain.
        /// Setting it for one caller changes the text every other caller gets.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// If the chosen culture lacks a key, the lookup falls back through its parent cultures to
        /// the neutral resources. GetString returns null only when no level has the key.
        /// </summary>
        public static string A_executar_pedido { get { return ResourceManager.GetString("A_executar_pedido", Culture); } }
        public static string AcessoAoPortalDeAlunosEEncarregadosDeEducacao { get { return ResourceManager.GetString("AcessoAoPortalDeAlunosEEncarregadosDeEducacao", Culture); } }
        public static string AcessosNegados { get { return ResourceManager.GetString("AcessosNegados", Culture); } }
        public static string AcessosValidos { get { return ResourceManager.GetString("AcessosValidos", Culture); } }
        public static string Alunos { get { return ResourceManager.GetString("Alunos", Culture); } }
        /// <summary>
        /// Consumidas, Marcadas and NaoConsumidas are separate keys, each looked up on its own, so
        /// one text never depends on another.
        /// </summary>
        public static string Consumidas { get { return ResourceManager.GetString("Consumidas", Culture); } }
        public static string EncarregadoEducacao { get { return ResourceManager.GetString("EncarregadoEducacao", Culture); } }
        public static string Marcadas { get { return ResourceManager.GetString("Marcadas", Culture); } }
        public static string NaoConsumidas { get { return ResourceManager.GetString("NaoConsumidas", Culture); } }
        public static string Numero_de_alunos_por_escalao { get { return ResourceManager.GetString("Numero_de_alunos_por_escalao", Culture); } }
        public static string NumeroDeAcessosValidosENegados { get { return ResourceManager.GetString("NumeroDeAcessosValidosENegados", Culture); } }
        public static string NumeroDeUtilizadoresPorGrupo { get { return ResourceManager.GetString("NumeroDeUtilizadoresPorGrupo", Culture); } }
        /// <summary>
        /// The text comes back exactly as stored and nothing here formats it, so any value the text
        /// expects must be inserted by the caller.
        /// </summary>
        public static string PassErradaDemasidasVezes_minutos { get { return ResourceManager.GetString("PassErradaDemasidasVezes_minutos", Culture); } }
        public static string Refeicoes { get { return ResourceManager.GetString("Refeicoes", Culture); } }
        public static string Refeicoes_e_prato { get { return ResourceManager.GetString("Refeicoes_e_prato", Culture); } }
        public static string Relatorios { get { return ResourceManager.GetString("Relatorios", Culture); } }
        public static string ErroNaConfiguracaoDoSistema { get { return ResourceManager.GetString("ErroNaConfiguracaoDoSistema", Culture); } }
        public static string ErroInterno { get { return ResourceManager.GetString("ErroInterno", Culture); } }
        public static string UtilizadorInvalido { get { return ResourceManager.GetString("UtilizadorInvalido", Culture); } }
        public static string UtilizadorNaoEncontrado { get { return ResourceManager.GetString("UtilizadorNaoEncontrado", Culture); } }
        public static string Abertura_de_caixa { get { return ResourceManager.GetString("Abertura_de_caixa", Culture); } }
        public static string Aluno_nao_esta_matriculado_no_ano_letivo_atual { get { return ResourceManager.GetString("Aluno_nao_esta_matriculado_no_ano_letivo_atual", Culture); } }
        public static string CartaoComValidadeExpirada { get { return ResourceManager.GetString("CartaoComValidadeExpirada", Culture); } }
        public static string CartaoInativo { get { return ResourceManager.GetString("CartaoInativo", Culture); } }
        public static string CartaoNaoRegistado { get { return ResourceManager.GetString("CartaoNaoRegistado", Culture); } }
        public static string CartaoSemUtilizadorAtribuido { get { return ResourceManager.GetString("CartaoSemUtilizadorAtribuido", Culture); } }
        public static string Insercao_moeda { get { return ResourceManager.GetString("Insercao_moeda", Culture); } }
        public static string Insercao_nota { get { return ResourceManager.GetString("Insercao_nota", Culture); } }
        /// <summary>
        /// Property and key share this exact spelling. Changing one without the other makes every
        /// read return null.
        /// </summary>
        public static string Nao_foi_possivel_concluir_a_opercao { get { return ResourceManager.GetString("Nao_foi_possivel_concluir_a_opercao", Culture); } }
        public static string Plano_de_caixa_nao_configurado_para_este_posto { get { return ResourceManager.GetString("Plano_de_caixa_nao_configurado_para_este_posto", Culture); } }
        public static string SaldoCaixa { get { return ResourceManager.GetString("SaldoCaixa", Culture); } }
        public static string StockMinimo { get { return ResourceManager.GetString("StockMinimo", Culture); } }
        public static string TotalDeCarregamento { get { return ResourceManager.GetString("TotalDeCarregamento", Culture); } }
        public static string UtilizadoresNaEscola { get { return ResourceManager.GetString("UtilizadoresNaEscola", Culture); } }
        public static string ValorDoSaldoEmConta { get { return ResourceManager.GetString("ValorDoSaldoEmConta", Culture); } }
        public static string AlteracaoConcluida { get { return ResourceManager.GetString("AlteracaoConcluida", Culture); } }
        public static string As { get { return ResourceManager.GetString("As", Culture); } }
        public static string AtualmenteNaoExistemCandidaturasDisponiveis { get { return ResourceManager.GetString("AtualmenteNaoExistemCandidaturasDisponiveis", Culture); } }
        public static string Candidaturas { get { return ResourceManager.GetString("Candidaturas", Culture); } }
        public static string Carregamento { get { return ResourceManager.GetString("Carregamento", Culture); } }
        public static string Carregamento_Via_MBWay { get { return ResourceManager.GetString("Carregamento_Via_MBWay", Culture); } }
        public static string Carregamentos { get { return ResourceManager.GetString("Carregamentos", Culture); } }
        public static string CodigoPostal { get { return ResourceManager.GetString("CodigoPostal", Culture); } }
        public static string Comprovativo { get { return ResourceManager.GetString("Comprovativo", Culture); } }
        public static string CondicoesDeUtilizacao { get { return ResourceManager.GetString("CondicoesDeUtilizacao", Culture); } }
        public static string Confirmar { get { return ResourceManager.GetString("Confirmar", Culture); } }
        public static string Contactos { get { return ResourceManager.GetString("Contactos", Culture); } }
        public static string Documentos { get { return ResourceManager.GetString("Documentos", Culture); } }
        public static string Email { get { return ResourceManager.GetString("Email", Culture); } }
        public static string Erro_Adesao { get { return ResourceManager.GetString("Erro_Adesao", Culture); } }
        /// <summary>
        /// Erro_Adesao_Desconhecido is its own key, not something built from Erro_Adesao, so each
        /// needs its own resx entry.
        /// </summary>
        public static string Erro_Adesao_Desconhecido { get { return ResourceManager.GetString("Erro_Adesao_Desconhecido", Culture); } }
        public static string Localidade { get { return ResourceManager.GetString("Localidade", Culture); } }
        public static string Morada { get { return ResourceManager.GetString("Morada", Culture); } }
        public static string NIF { get { return ResourceManager.GetString("NIF", Culture); } }
        public static string Nome { get { return ResourceManager.GetString("Nome", Culture); } }
        public static string Privacidade_e_Seguranca { get { return ResourceManager.GetString("Privacidade_e_Seguranca", Culture); } }
        public static string Telemovel { get { return ResourceManager.GetString("Telemovel", Culture); } }
        public static string TelemovelAlternativo { get { return ResourceManager.GetString("TelemovelAlternativo", Culture); } }
        public static string Tudo_Ok { get { return ResourceManager.GetString("Tudo_Ok", Culture); } }
        public static string Valnotra_wallet { get { return ResourceManager.GetString("Valnotra_wallet", Culture); } }
        public static string Grupo { get { return ResourceManager.GetString("Grupo", Culture); } }
        /// <summary>
        /// Nome_ou_cartao_ou_processo and Nome_cartao_ou_processo further down are two distinct
        /// keys, and their texts are kept apart.
        /// </summary>
        public static string Nome_ou_cartao_ou_processo { get { return ResourceManager.GetString("Nome_ou_cartao_ou_processo", Culture); } }
        public static string Numero_de_refeicoes_tem_de_ser_positivo { get { return ResourceManager.GetString("Numero_de_refeicoes_tem_de_ser_positivo", Culture); } }
        /// <summary>
        /// This key contains accented letters. The lookup compares characters exactly, so the resx
        /// key must carry the same accented characters, not their plain forms.
        /// </summary>
        public static string Número_de_cartao_inválido { get { return ResourceManager.GetString("Número_de_cartao_inválido", Culture); } }
        /// <summary>
        /// The Tem_que_ keys here and the Tem_de_ keys further down resolve separately.
        /// Tem_que_escolher_um_utilizador and Tem_de_escolher_um_utilizador can therefore hold
        /// different texts.
        /// </summary>
        public static string Tem_que_escolher_um_utilizador { get { return ResourceManager.GetString("Tem_que_escolher_um_utilizador", Culture); } }
        public static string Tem_que_seleccionar_pelo_menos_um_utilizador { get { return ResourceManager.GetString("Tem_que_seleccionar_pelo_menos_um_utilizador", Culture); } }
        public static string Tem_que_seleccionar_um_utilizador { get { return ResourceManager.GetString("Tem_que_seleccionar_um_utilizador", Culture); } }
        public static string Tem_que_seleccionar_uma_refeicao { get { return ResourceManager.GetString("Tem_que_seleccionar_uma_refeicao", Culture); } }
        public static string Turma { get { return ResourceManager.GetString("Turma", Culture); } }
        public static string Utilizador_nao_encontrado_ou_numero_de_cartao_invalido { get { return ResourceManager.GetString("Utilizador_nao_encontrado_ou_numero_de_cartao_invalido", Culture); } }
        /// <summary>
        /// The key keeps its lower-case first letter. ResourceManager compares keys
        /// case-sensitively unless IgnoreCase is set, and it is not set here, so the resx key must
        /// start lower-case too.
        /// </summary>
        public static string refeicao_nao_encontrada { get { return ResourceManager.GetString("refeicao_nao_encontrada", Culture); } }
        public static string AbrirPorta { get { return ResourceManager.GetString("AbrirPorta", Culture); } }
        public static string AcessoAcompanhado { get { return ResourceManager.GetString("AcessoAcompanhado", Culture); } }
        public static string AcessoHoraAlmoco { get { return ResourceManager.GetString("AcessoHoraAlmoco", Culture); } }
        public static string Acompanhado { get { return ResourceManager.GetString("Acompanhado", Culture); } }
        public static string Acompanhantes { get { return ResourceManager.GetString("Acompanhantes", Culture); } }
        public static string Aluno { get { return ResourceManager.GetString("Aluno", Culture); } }
        public static string Ano { get { return ResourceManager.GetString("Ano", Culture); } }
        public static string AutorizaEntrada_SaidaLivre { get { return ResourceManager.GetString("AutorizaEntrada_SaidaLivre", Culture); } }
        public static string AutorizaSaidaFuros { get { return ResourceManager.GetString("AutorizaSaidaFuros", Culture); } }
        public static string AutorizaSaidaSeAcompanhado { get { return ResourceManager.GetString("AutorizaSaidaSeAcompanhado", Culture); } }
        public static string AutorizaSaidaUltimoTempo { get { return ResourceManager.GetString("AutorizaSaidaUltimoTempo", Culture); } }
        public static string Autoriza_saida_em_intervalos { get { return ResourceManager.GetString("Autoriza_saida_em_intervalos", Culture); } }
        public static string BI { get { return ResourceManager.GetString("BI", Culture); } }
        public static string ConsultaDeAcessos { get { return ResourceManager.GetString("ConsultaDeAcessos", Culture); } }
        public static string Data { get { return ResourceManager.GetString("Data", Culture); } }
        public static string Data_de_Validade { get { return ResourceManager.GetString("Data_de_Validade", Culture); } }
        public static string DesligarComputador { get { return ResourceManager.GetString("DesligarComputador", Culture); } }
        public static string DirectorTurma { get { return ResourceManager.GetString("DirectorTurma", Culture); } }
        public static string Dom { get { return ResourceManager.GetString("Dom", Culture); } }
        /// <summary>
        /// These resource texts are separate from the Entrada and Saída words that the access query
        /// in GetAcessos writes in SQL. Those words do not follow Culture.
        /// </summary>
        public static string Entrada { get { return ResourceManager.GetString("Entrada", Culture); } }
        public static string EntradaManual { get { return ResourceManager.GetString("EntradaManual", Culture); } }
        public static string Erro_ao_inserir_registo { get { return ResourceManager.GetString("Erro_ao_inserir_registo", Culture); } }
        public static string Fim { get { return ResourceManager.GetString("Fim", Culture); } }
        public static string Grupos { get { return ResourceManager.GetString("Grupos", Culture); } }
        public static string HistoricoDeAcessos { get { return ResourceManager.GetString("HistoricoDeAcessos", Culture); } }
        public static string Hora { get { return ResourceManager.GetString("Hora", Culture); } }
        public static string Horarios { get { return ResourceManager.GetString("Horarios", Culture); } }
        /// <summary>
        /// ID is a string property like all the others here, returning a resource text. It is not a
        /// record key.
        /// </summary>
        public static string ID { get { return ResourceManager.GetString("ID", Culture); } }
        public static string Inicio { get { return ResourceManager.GetString("Inicio", Culture); } }
        public static string Matricula { get { return ResourceManager.GetString("Matricula", Culture); } }
        public static string Motivo { get { return ResourceManager.GetString("Motivo", Culture); } }
        public static string NCartao { get { return ResourceManager.GetString("NCartao", Culture); } }
        /// <summary>
        /// NCartao and N_cartao are two distinct keys, read separately, so their texts may differ.
        /// </summary>
        public static string N_cartao { get { return ResourceManager.GetString("N_cartao", Culture); } }
        public static string Nome_cartao_ou_processo { get { return ResourceManager.GetString("Nome_cartao_ou_processo", Culture); } }
        public static string Observacoes { get { return ResourceManager.GetString("Observacoes", Culture); } }
        public static string Processo { get { return ResourceManager.GetString("Processo", Culture); } }
        public static string Professor { get { return ResourceManager.GetString("Professor", Culture); } }
        public static string Qua { get { return ResourceManager.GetString("Qua", Culture); } }
        public static string Qui { get { return ResourceManager.GetString("Qui", Culture); } }
        public static string Regras { get { return ResourceManager.GetString("Regras", Culture); } }
        public static string Reunioes { get { return ResourceManager.GetString("Reunioes", Culture); } }
        public static string Sab { get { return ResourceManager.GetString("Sab", Culture); } }
        public static string Saida { get { return ResourceManager.GetString("Saida", Culture); } }
        public static string Sala { get { return ResourceManager.GetString("Sala", Culture); } }
        public static string Seg { get { return ResourceManager.GetString("Seg", Culture); } }
        public static string SelecionarAcompanhante { get { return ResourceManager.GetString("SelecionarAcompanhante", Culture); } }
        public static string Selecionar_acompanhado { get { return ResourceManager.GetString("Selecionar_acompanhado", Culture); } }
        public static string Selecionar_movimento { get { return ResourceManager.GetString("Selecionar_movimento", Culture); } }
        public static string Sex { get { return ResourceManager.GetString("Sex", Culture); } }
        public static string SubstituicaoCartao { get { return ResourceManager.GetString("SubstituicaoCartao", Culture); } }
        public static string Tem_de_escolher_um_cartao { get { return ResourceManager.GetString("Tem_de_escolher_um_cartao", Culture); } }
        public static string Tem_de_escolher_um_professor { get { return ResourceManager.GetString("Tem_de_escolher_um_professor", Culture); } }
        public static string Tem_de_escolher_um_utilizador { get { return ResourceManager.GetString("Tem_de_escolher_um_utilizador", Culture); } }
        public static string Tem_de_escolher_uma_reuniao { get { return ResourceManager.GetString("Tem_de_escolher_uma_reuniao", Culture); } }
        public static string Tem_de_escolher_uma_turma { get { return ResourceManager.GetString("Tem_de_escolher_uma_turma", Culture); } }
        public static string Ter { get { return ResourceManager.GetString("Ter", Culture); } }
        public static string Tipo { get { return ResourceManager.GetString("Tipo", Culture); } }
        public static string Turmas { get { return ResourceManager.GetString("Turmas", Culture); } }
        public static string UltimoTempoEFuros { get { return ResourceManager.GetString("UltimoTempoEFuros", Culture); } }
        public static string UtilizadorNaoDeuEntrada { get { return ResourceManager.GetString("UtilizadorNaoDeuEntrada", Culture); } }
        public static string UtilizadoresDentro { get { return ResourceManager.GetString("UtilizadoresDentro", Culture); } }
        /// <summary>
        /// Every property is read-only and looked up on each access, so nothing is cached in this
        /// class. Caching of loaded resource sets is left to the ResourceManager.
        /// </summary>
        public static string Visitantes { get { return ResourceManager.GetString("Visitantes", Culture); } }
    }
}
