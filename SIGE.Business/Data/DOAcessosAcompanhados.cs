using System;
using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;
using SIGE.Business.Data2.Projections;
using SIGE.Business.ViewModels;

namespace SIGE.Business.Data
{
    /// <summary>
    /// A pupil (refUtilizadorAcompanhado) who leaves only with an escort (refUtilizadorAcompanhante): a parent or another
    /// adult (Parentesco), until DataValidade when it has one.
    /// </summary>
    [Table("tblAcessosAcompanhados")]
    public class DOAcessosAcompanhados : DataObject
    {
        public long refUtilizadorAcompanhante { get; set; }
        public long refUtilizadorAcompanhado { get; set; }
        public string Parentesco { get; set; }
        public DateTime? DataValidade { get; set; }

        /// <summary>Whether the user accompanies anyone.</summary>
        public static bool TemAcompanhados(long utilizadorID)
        {
            return App.DB2.Query<DOAcessosAcompanhados>().Where("refUtilizadorAcompanhante = @Utilizador").Parameters(new { Utilizador = utilizadorID }).Any();
        }

        /// <summary>The pupils of the escort with that e-mail address, when the PIN is the escort's; none otherwise.</summary>
        public static List<IvAcompanhados> GetAcompanhadosByAcompanhanteEmail(string email, string pin)
        {
            var acompanhante = App.DB2.Query<DOUtilizador>().Where("Email = @Email").Parameters(new { Email = email }).FirstOrDefault();
            if (acompanhante == null || !acompanhante.ValidaPassword(pin)) return new List<IvAcompanhados>();
            return App.DB2.Query<DOUtilizador>()
                .InnerJoin<DOAcessosAcompanhados>("tblAcessosAcompanhados.refUtilizadorAcompanhado = tblUtilizador.UtilizadorID and tblAcessosAcompanhados.refUtilizadorAcompanhante = @Acompanhante")
                .Parameters(new { Acompanhante = acompanhante.ID }).OrderBy("tblUtilizador.Nome")
                .Columns("tblUtilizador.UtilizadorID as ID", "tblUtilizador.Nome").ToList<IvAcompanhados>()
                .Select(a => { a.NomeAcompanhante = acompanhante.Nome; return a; }).ToList();
        }

        /// <summary>The pupil <paramref name="id"/> as called by <paramref name="nomeAcompanhante"/>, or null.</summary>
        public static IvAcompanhados GetAcompanhadosByID(long id, string nomeAcompanhante)
        {
            var acompanhado = DOUtilizador.GetById(id);
            return acompanhado == null ? null : new IvAcompanhados { ID = acompanhado.ID, Nome = acompanhado.Nome, NomeAcompanhante = nomeAcompanhante };
        }

        /// <summary>Users who have escorts (or escort someone, with <paramref name="acompanhantes"/>), whose name, card or
        /// process number has the text, as Acompanhado/Acompanhante rows.</summary>
        static BaseQuery<DOUtilizador> Pesquisa(string texto, bool acompanhantes)
        {
            var coluna = acompanhantes ? "refUtilizadorAcompanhante" : "refUtilizadorAcompanhado";
            var query = App.DB2.Query<DOUtilizador>()
                .In("tblUtilizador.UtilizadorID", App.DB2.Query<DOAcessosAcompanhados>().Columns(coluna))
                .LeftJoin(DOCartao.GetFirstCards(), "cartoes", "cartoes.refUtilizador = tblUtilizador.UtilizadorID");
            if (!string.IsNullOrWhiteSpace(texto))
                query.Where("(tblUtilizador.Nome ilike @Texto or tblUtilizador.NomeCompleto ilike @Texto or cast(cartoes.CardNumber as varchar) like @Texto " +
                            "or cast(tblUtilizador.Processo as varchar) like @Texto)").Parameters(new { Texto = "%" + texto.Trim() + "%" });
            return query;
        }

        /// <summary>The escorted pupils (of the class <paramref name="turma"/>, when given) matching the text.</summary>
        public static BaseQuery<Acompanhado> GetAcompanhados(string texto, long? turma)
        {
            var query = Pesquisa(texto, false);
            if (turma.HasValue && turma.Value > 0)
                query.InnerJoin(DOTurma.GetFirstTurmas(), "turmas", "turmas.refUtilizador = tblUtilizador.UtilizadorID and turmas.refTurma = @Turma")
                     .Parameters(new { Turma = turma.Value });
            return query.Columns("tblUtilizador.UtilizadorID as ID", "tblUtilizador.Nome", "cartoes.CardNumber as NumCartao", "tblUtilizador.Processo as NumProcesso",
                                 "tblUtilizador.refImagem as refImagemUtilizador").Convert<Acompanhado>();
        }

        /// <summary>The escorts matching the text.</summary>
        public static BaseQuery<Acompanhante> GetAcompanhantes(string texto)
        {
            return Pesquisa(texto, true)
                .Columns("tblUtilizador.UtilizadorID as ID", "tblUtilizador.Nome", "cartoes.CardNumber as NumCartao", "tblUtilizador.BI as NumDocumento",
                         "tblUtilizador.refImagem as refImagemUtilizador").Convert<Acompanhante>();
        }

        /// <summary>The escort's pupils, with whether a call of each is open today.</summary>
        public static List<Acompanhado> GetAcompanhadosByAcompanhanteID(long acompanhanteID)
        {
            return App.DB2.Query<DOUtilizador>()
                .InnerJoin<DOAcessosAcompanhados>("tblAcessosAcompanhados.refUtilizadorAcompanhado = tblUtilizador.UtilizadorID and tblAcessosAcompanhados.refUtilizadorAcompanhante = @Acompanhante")
                .LeftJoin(DOCartao.GetFirstCards(), "cartoes", "cartoes.refUtilizador = tblUtilizador.UtilizadorID")
                .Parameters(new { Acompanhante = acompanhanteID })
                .Columns("tblUtilizador.UtilizadorID as ID", "tblUtilizador.Nome", "cartoes.CardNumber as NumCartao", "tblUtilizador.Processo as NumProcesso",
                         "tblUtilizador.refImagem as refImagemUtilizador",
                         "exists (select 1 from tblChamadaAcompanhantes c where c.refAcompanhado = tblUtilizador.UtilizadorID and c.Finalizado = 0 " +
                         "and c.deleted = false and cast(c.DataChamada as date) = current_date) as EmChamada")
                .OrderBy("tblUtilizador.Nome").ToList<Acompanhado>();
        }

        /// <summary>The pupil's escorts.</summary>
        public static List<Acompanhante> GetAcompanhantesByAcompanhadoID(long acompanhadoID)
        {
            return App.DB2.Query<DOUtilizador>()
                .InnerJoin<DOAcessosAcompanhados>("tblAcessosAcompanhados.refUtilizadorAcompanhante = tblUtilizador.UtilizadorID and tblAcessosAcompanhados.refUtilizadorAcompanhado = @Acompanhado")
                .LeftJoin(DOCartao.GetFirstCards(), "cartoes", "cartoes.refUtilizador = tblUtilizador.UtilizadorID")
                .Parameters(new { Acompanhado = acompanhadoID })
                .Columns("tblUtilizador.UtilizadorID as ID", "tblUtilizador.Nome", "cartoes.CardNumber as NumCartao", "tblUtilizador.BI as NumDocumento",
                         "tblAcessosAcompanhados.Parentesco", "tblUtilizador.refImagem as refImagemUtilizador")
                .OrderBy("tblUtilizador.Nome").ToList<Acompanhante>();
        }
    }
}
