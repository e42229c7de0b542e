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
        public static string Grupo { get { return ResourceManager.GetString("Grupo", Culture); } }
        public static string Nome_ou_cartao_ou_processo { get { return ResourceManager.GetString("Nome_ou_cartao_ou_processo", Culture); } }
        public static string Numero_de_refeicoes_tem_de_ser_positivo { get { return ResourceManager.GetString("Numero_de_refeicoes_tem_de_ser_positivo", Culture); } }
        public static string Número_de_cartao_inválido { get { return ResourceManager.GetString("Número_de_cartao_inválido", Culture); } }
        public static string Tem_que_escolher_um_utilizador { get { return ResourceManager.GetString("Tem_que_escolher_um_utilizador", Culture); } }
        public static string Tem_que_seleccionar_pelo_menos_um_utilizador { get { return ResourceManager.GetString("Tem_que_seleccionar_pelo_menos_um_utilizador", Culture); } }
        public static string Tem_que_seleccionar_um_utilizador { get { return ResourceManager.GetString("Tem_que_seleccionar_um_utilizador", Culture); } }
        public static string Tem_que_seleccionar_uma_refeicao { get { return ResourceManager.GetString("Tem_que_seleccionar_uma_refeicao", Culture); } }
        public static string Turma { get { return ResourceManager.GetString("Turma", Culture); } }
        public static string Utilizador_nao_encontrado_ou_numero_de_cartao_invalido { get { return ResourceManager.GetString("Utilizador_nao_encontrado_ou_numero_de_cartao_invalido", Culture); } }
        public static string refeicao_nao_encontrada { get { return ResourceManager.GetString("refeicao_nao_encontrada", Culture); } }
    }
}
