using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data.Projections;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    /// <summary>What the gatehouse reads of a user: their searches, their enrolment's access flags, cards, rules and classes,
    /// and the visitors.</summary>
    public partial class DOUtilizador
    {
        public bool? AcessoLivre { get { return UtilizadorAnoLetivo?.AcessoLivre; } }
        public bool? AcessoUltimoTempo { get { return UtilizadorAnoLetivo?.AcessoUltimoTempo; } }
        public bool? AcessoFuros { get { return UtilizadorAnoLetivo?.AcessoFuros; } }
        public bool? AcessoIntervalos { get { return UtilizadorAnoLetivo?.AcessoIntervalos; } }
        public bool? AcessoAlmoco { get { return UtilizadorAnoLetivo?.AcessoAlmoco; } }
        public bool? SaidaAcompanhado { get { return UtilizadorAnoLetivo?.SaidaAcompanhado; } }
        public bool? AlmocoDom { get { return UtilizadorAnoLetivo?.AlmocoDom; } }
        public bool? AlmocoSeg { get { return UtilizadorAnoLetivo?.AlmocoSeg; } }
        public bool? AlmocoTer { get { return UtilizadorAnoLetivo?.AlmocoTer; } }
        public bool? AlmocoQua { get { return UtilizadorAnoLetivo?.AlmocoQua; } }
        public bool? AlmocoQui { get { return UtilizadorAnoLetivo?.AlmocoQui; } }
        public bool? AlmocoSex { get { return UtilizadorAnoLetivo?.AlmocoSex; } }
        public bool? AlmocoSab { get { return UtilizadorAnoLetivo?.AlmocoSab; } }

        /// <summary>The user's cards.</summary>
        public List<DOCartao> Cartoes
        {
            get { return App.DB2.FindByReference<DOCartao>("refUtilizador", ID).ToList(); }
        }

        /// <summary>The access rules given to the user.</summary>
        public List<DOAcessoRegra> RegrasAcesso
        {
            get { return DOAcessoRegra.RegrasUtilizador(ID).ToList(); }
        }

        /// <summary>The user's classes in the active school year.</summary>
        public List<DOTurma> GetTurmas()
        {
            var turma = GetTurma();
            return turma == null ? new List<DOTurma>() : new List<DOTurma> { turma };
        }

        /// <summary>
        /// Users (with their first card, tblCartao, and their enrolment of the active school year, tblUtilizadorAnoLectivo,
        /// and its establishment) of the group, establishment and class given; a text searches the name, the process
        /// number and the card number, or only one of them by <paramref name="filtro"/> (2 name, 3 process, 4 card).
        /// </summary>
        static BaseQuery<DOUtilizador> Pesquisa(long? grupoID, long? estabelecimentoID, long? turmaID, string texto, int? filtro)
        {
            var ano = DOAnoLectivo.GetAnoLectivoActivo();
            var query = App.DB2.Query<DOUtilizador>()
                .LeftJoin<DOCartao>("tblCartao.CartaoID = (select min(c.CartaoID) from tblCartao c where c.refUtilizador = tblUtilizador.UtilizadorID and c.deleted = false)")
                .LeftJoin<DOUtilizadorAnoLectivo>("tblUtilizadorAnoLectivo.refUtilizador = tblUtilizador.UtilizadorID and tblUtilizadorAnoLectivo.refAnoLectivo = @AnoLectivoPesquisa")
                .LeftJoin<DOEstablecimento>("tblEstablecimento.ID = tblUtilizadorAnoLectivo.refEstabelecimento")
                .Parameters(new { AnoLectivoPesquisa = ano == null ? 0 : ano.ID });
            if (grupoID > 0)
                query.Where("(tblUtilizador.refUtilizadorGrupo = @GrupoPesquisa or tblUtilizador.UtilizadorID in " +
                            "(select refUtilizador from tblUtilizadorGrupos where refUtilizadorGrupo = @GrupoPesquisa and deleted = false))").Parameters(new { GrupoPesquisa = grupoID });
            if (estabelecimentoID > 0)
                query.Where("tblUtilizadorAnoLectivo.refEstabelecimento = @EstabelecimentoPesquisa").Parameters(new { EstabelecimentoPesquisa = estabelecimentoID });
            if (turmaID > 0)
                query.Where("tblUtilizadorAnoLectivo.refTurma = @TurmaPesquisa").Parameters(new { TurmaPesquisa = turmaID });
            if (!string.IsNullOrWhiteSpace(texto))
            {
                var nome = "(tblUtilizador.Nome ilike @TextoPesquisa or tblUtilizador.NomeCompleto ilike @TextoPesquisa)";
                const string processo = "cast(tblUtilizador.Processo as varchar) = @NumeroPesquisa", cartao = "cast(tblCartao.CardNumber as varchar) = @NumeroPesquisa";
                query.Where(filtro == 2 ? nome : filtro == 3 ? processo : filtro == 4 ? cartao : "(" + nome + " or " + processo + " or " + cartao + ")")
                    .Parameters(new { TextoPesquisa = "%" + texto.Trim().Replace(' ', '%') + "%", NumeroPesquisa = texto.Trim() });
            }
            return query.OrderBy("tblUtilizador.Nome");
        }

        /// <summary>Users as the search grids list them (UtilizadorFirstCartao's columns with the user's own).</summary>
        public static BaseQuery<DOUtilizador> GetUtilizadoresFirstCartao(long? grupoID, long? turmaID, string texto, int? filtro = null)
        {
            return Pesquisa(grupoID, null, turmaID, texto, filtro)
                .Columns("tblUtilizador.*", "tblUtilizador.UtilizadorID as ID", "tblUtilizador.Processo as NumProcesso", "tblCartao.CardNumber as NumCartao",
                         "tblEstablecimento.Nome as Estabelecimentos", "tblUtilizador.refImagem as refImagemUtilizador");
        }

        /// <summary>Users as the consult grid lists them (UtilizadorConsulta's columns with the user's own).</summary>
        public static BaseQuery<DOUtilizador> GetUtilizadoresConsulta(long? grupoID, long? estabelecimentoID, long? turmaID, string texto)
        {
            return Pesquisa(grupoID, estabelecimentoID, turmaID, texto, null)
                .LeftJoin<DOUtilizadorGrupo>("tblUtilizadorGrupo.ID = tblUtilizador.refUtilizadorGrupo")
                .Columns("tblUtilizador.*", "tblUtilizador.UtilizadorID as ID", "tblUtilizador.Processo as NumProcesso", "tblCartao.CardNumber as NumCartao",
                         "tblUtilizadorGrupo.Nome as Grupo", "tblEstablecimento.Nome as Estabelecimentos");
        }

        /// <summary>The users found (joined to their first card, tblCartao, and their enrolment), for the caller's columns.</summary>
        public static BaseQuery<DOUtilizador> GetUtilizadoresPesquisa(long? grupoID, long? turmaID, string texto)
        {
            return Pesquisa(grupoID, null, turmaID, texto, null);
        }

        /// <summary>The visitors whose name or identity card (BI) has the text.</summary>
        public static BaseQuery<DOUtilizador> GetVisitantes(string nomeOuBI)
        {
            var query = App.DB2.Query<DOUtilizador>().Where("tblUtilizador.Tipo = @Visitante").Parameters(new { Visitante = (int)UtilizadorGrupoTipos.Visitante });
            if (!string.IsNullOrWhiteSpace(nomeOuBI))
                query.Where("(tblUtilizador.Nome ilike @NomeOuBI or tblUtilizador.NomeCompleto ilike @NomeOuBI or tblUtilizador.BI ilike @NomeOuBI)")
                    .Parameters(new { NomeOuBI = "%" + nomeOuBI.Trim() + "%" });
            return query.OrderBy("tblUtilizador.Nome");
        }

        /// <summary>Those visitors inside the place (their last access there today an entry).</summary>
        public static BaseQuery<DOUtilizador> GetVisitantesDentro(string nomeOuBI, long? refAcessoLocal)
        {
            return GetVisitantes(nomeOuBI).Where("tblUtilizador.UtilizadorID in (select r.refUtilizador from regAcessoLocalUtilizador r where r.ID in " +
                "(select max(ID) from regAcessoLocalUtilizador where deleted = false and Data >= current_date and refAcessoLocal = @LocalVisitantes group by refUtilizador) " +
                "and r.AcessoTipo = 1)").Parameters(new { LocalVisitantes = refAcessoLocal.GetValueOrDefault() });
        }

        /// <summary>The users holding a visitor's card (joined to the card, tblCartao, and their establishment), whose name,
        /// BI or card number has the text.</summary>
        public static BaseQuery<DOCartao> GetUtilizadoresComCartaoDeVisitanteActivo(string texto)
        {
            var query = App.DB2.Query<DOCartao>()
                .InnerJoin<DOUtilizador>("tblUtilizador.UtilizadorID = tblCartao.refUtilizador")
                .LeftJoin<DOUtilizadorAnoLectivo>("tblUtilizadorAnoLectivo.refUtilizador = tblUtilizador.UtilizadorID")
                .LeftJoin<DOEstablecimento>("tblEstablecimento.ID = tblUtilizadorAnoLectivo.refEstabelecimento")
                .Where("tblCartao.Tipo = @CartaoVisitante and coalesce(tblCartao.Estado, 1) = 1").Parameters(new { CartaoVisitante = (int)CartaoTipos.Visitante });
            if (!string.IsNullOrWhiteSpace(texto))
                query.Where("(tblUtilizador.NomeCompleto ilike @TextoVisitante or tblUtilizador.Nome ilike @TextoVisitante or tblUtilizador.BI ilike @TextoVisitante " +
                            "or cast(tblCartao.CardNumber as varchar) like @TextoVisitante)").Parameters(new { TextoVisitante = "%" + texto.Trim() + "%" });
            return query;
        }

        /// <summary>
        /// The visitor is registered (a user of type Visitante) and its ID set; with <paramref name="obrigaBI"/> it needs an
        /// identity card, and a visitor already known by the same tax number (<paramref name="porNIF"/>) or identity card
        /// (<paramref name="porBI"/>) is reused, its data updated with <paramref name="atualiza"/>.
        /// </summary>
        public static Result AdicionaVisitante(Visitante visitante, bool obrigaBI, bool porNIF, bool porBI, bool atualiza)
        {
            var nome = string.IsNullOrWhiteSpace(visitante.Nome) ? visitante.NomeCompleto : visitante.Nome;
            if (string.IsNullOrWhiteSpace(nome)) return Result.Error("O visitante não tem nome");
            if (obrigaBI && string.IsNullOrWhiteSpace(visitante.BI)) return Result.Error("O visitante não tem documento de identificação");
            DOUtilizador existente = null;
            if (porNIF && !string.IsNullOrWhiteSpace(visitante.NContribuinte))
                existente = App.DB2.Query<DOUtilizador>().Where("NContribuinte = @NIF").Parameters(new { NIF = visitante.NContribuinte.Trim() }).FirstOrDefault();
            if (existente == null && porBI && !string.IsNullOrWhiteSpace(visitante.BI))
                existente = App.DB2.Query<DOUtilizador>().Where("BI = @BI").Parameters(new { BI = visitante.BI.Trim() }).FirstOrDefault();
            if (existente != null && !atualiza)
            {
                visitante.ID = existente.ID;
                return Result.NewOk(existente.ID);
            }
            var utilizador = existente ?? new DOUtilizador { Tipo = UtilizadorGrupoTipos.Visitante };
            utilizador.Nome = nome;
            utilizador.NomeCompleto = string.IsNullOrWhiteSpace(visitante.NomeCompleto) ? nome : visitante.NomeCompleto;
            utilizador.BI = visitante.BI;
            utilizador.NContribuinte = visitante.NContribuinte;
            utilizador.Telemovel = visitante.Telemovel;
            utilizador.Email = visitante.Email;
            var gravado = App.DB2.Save(utilizador);
            if (!gravado.Ok) return Result.Error(gravado.Message);
            visitante.ID = utilizador.ID;
            return Result.NewOk(utilizador.ID);
        }
    }
}
