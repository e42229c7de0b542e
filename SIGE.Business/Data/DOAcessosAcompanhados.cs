using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.DataObjects;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.ViewModels;

namespace SIGE.Business.Data
{
    /// <summary>A pupil (refAcompanhado) who leaves only with an escort (refAcompanhante): a parent or another adult.</summary>
    [Table("tblAcessosAcompanhados")]
    public class DOAcessosAcompanhados : DataObject
    {
        public long refAcompanhante { get; set; }
        public long refAcompanhado { get; set; }

        /// <summary>The escorts of the pupil: each one's name (Key) and kind of user (Value).</summary>
        public static List<CKeyValue<string, string>> GetAcompanhantes(long acompanhadoID)
        {
            return App.DB2.Query<DOUtilizador>()
                .InnerJoin<DOAcessosAcompanhados>("tblAcessosAcompanhados.refAcompanhante = tblUtilizador.UtilizadorID and tblAcessosAcompanhados.refAcompanhado = @Acompanhado")
                .Parameters(new { Acompanhado = acompanhadoID }).OrderBy("tblUtilizador.Nome")
                .Columns("tblUtilizador.Nome as Key", "coalesce(cast(tblUtilizador.Tipo as varchar), '') as Value").ToList<CKeyValue<string, string>>();
        }

        /// <summary>Whether the user accompanies anyone.</summary>
        public static bool TemAcompanhados(long utilizadorID)
        {
            return App.DB2.Query<DOAcessosAcompanhados>().Where("refAcompanhante = @Utilizador").Parameters(new { Utilizador = utilizadorID }).Any();
        }

        /// <summary>The pupils of the escort with that e-mail address, when the PIN is the escort's; none otherwise.</summary>
        public static List<IvAcompanhados> GetAcompanhadosByAcompanhanteEmail(string email, string pin)
        {
            var acompanhante = App.DB2.Query<DOUtilizador>().Where("Email = @Email").Parameters(new { Email = email }).FirstOrDefault();
            if (acompanhante == null || !acompanhante.ValidaPassword(pin)) return new List<IvAcompanhados>();
            return App.DB2.Query<DOUtilizador>()
                .InnerJoin<DOAcessosAcompanhados>("tblAcessosAcompanhados.refAcompanhado = tblUtilizador.UtilizadorID and tblAcessosAcompanhados.refAcompanhante = @Acompanhante")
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
    }
}
