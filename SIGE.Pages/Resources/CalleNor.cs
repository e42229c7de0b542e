using System.Globalization;
using System.Resources;

namespace CalleNor
{
    /// <summary>UI strings (Resources/CalleNor.resx, embedded as CalleNor.Strings.resources).</summary>
    public class Strings
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager
        {
            get { return _resourceManager ?? (_resourceManager = new ResourceManager("CalleNor.Strings", typeof(Strings).Assembly)); }
        }

        public static CultureInfo Culture { get; set; }

        public static string A_executar_pedido { get { return ResourceManager.GetString("A_executar_pedido", Culture); } }
        public static string AcessoAoPortalDeAlunosEEncarregadosDeEducacao { get { return ResourceManager.GetString("AcessoAoPortalDeAlunosEEncarregadosDeEducacao", Culture); } }
        public static string AcessosNegados { get { return ResourceManager.GetString("AcessosNegados", Culture); } }
        public static string AcessosValidos { get { return ResourceManager.GetString("AcessosValidos", Culture); } }
        public static string Alunos { get { return ResourceManager.GetString("Alunos", Culture); } }
        public static string Consumidas { get { return ResourceManager.GetString("Consumidas", Culture); } }
        public static string EncarregadoEducacao { get { return ResourceManager.GetString("EncarregadoEducacao", Culture); } }
        public static string Marcadas { get { return ResourceManager.GetString("Marcadas", Culture); } }
        public static string NaoConsumidas { get { return ResourceManager.GetString("NaoConsumidas", Culture); } }
        public static string Numero_de_alunos_por_escalao { get { return ResourceManager.GetString("Numero_de_alunos_por_escalao", Culture); } }
        public static string NumeroDeAcessosValidosENegados { get { return ResourceManager.GetString("NumeroDeAcessosValidosENegados", Culture); } }
        public static string NumeroDeUtilizadoresPorGrupo { get { return ResourceManager.GetString("NumeroDeUtilizadoresPorGrupo", Culture); } }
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
    }
}
