/*
 * Imports teacher and staff records sent by Inovar into SIGE users. Both public entry points go
 * through Importar, which matches each incoming record by ExternalID, creates a user of the given
 * type when none is found, overwrites the personal data, and saves. It returns one outcome per
 * input record, in input order, including rejected ones. SincronizarInovarService separately maps
 * Inovar's user types to SIGE group types.
 */
using System.Collections.Generic;
using IntegracoesDeDados.Logica.Inovar.Models;
using QuabeLor.Core.Types;
using SIGE.Business.Apps;
using SIGE.Business.Data;
using SIGE.Business.Enums;

namespace IntegracoesDeDados.Logica.Inovar
{
    /// <summary>Imports the users Inovar sends: each is found by its ExternalID (else added) and its data updated.</summary>
    public class SincronizarInovar
    {
        public Result<List<ResultInovarUtilizador>> ImportarDocentes(List<InovarUtilizador> docentes)
        {
            return Importar(docentes, UtilizadorGrupoTipos.Docente);
        }

        public Result<List<ResultInovarUtilizador>> ImportaFuncionarios(List<InovarUtilizador> funcionarios)
        {
            return Importar(funcionarios, UtilizadorGrupoTipos.NaoDocente);
        }

        static Result<List<ResultInovarUtilizador>> Importar(List<InovarUtilizador> utilizadores, UtilizadorGrupoTipos tipo)
        {
            var resultados = new List<ResultInovarUtilizador>();
            // A null list is treated as empty, giving an Ok result with no entries.
            foreach (var u in utilizadores ?? new List<InovarUtilizador>())
            {
                var resultado = new ResultInovarUtilizador { ExternalID = u.ExternalID };
                // The outcome is added before validation, so invalid records still show up with
                // their message.
                resultados.Add(resultado);
                if (string.IsNullOrWhiteSpace(u.ExternalID) || string.IsNullOrWhiteSpace(u.Nome))
                {
                    resultado.Mensagem = "ExternalID e nome obrigatórios";
                    continue;
                }
                // The type is set only on new users; existing users keep their current type. A new
                // user stores the ExternalID trimmed.
                var utilizador = DOUtilizador.GetByExternalID(u.ExternalID) ?? new DOUtilizador { ExternalID = u.ExternalID.Trim(), Tipo = tipo };
                utilizador.Nome = u.Nome;
                // Every contact field is overwritten even when Inovar sends null, while Processo
                // below is changed only when a value is supplied.
                utilizador.NomeCompleto = u.NomeCompleto ?? u.Nome;
                utilizador.NContribuinte = u.NIF;
                utilizador.Email = u.Email;
                utilizador.Telemovel = u.Telemovel;
                if (u.Processo.HasValue) utilizador.Processo = u.Processo;
                var r = App.DB2.Save(utilizador);
                resultado.Ok = r.Ok;
                resultado.UtilizadorID = utilizador.ID;
                resultado.Mensagem = r.Ok ? "" : r.Message;
            }
            // The overall result is always Ok; failures are reported only per record.
            return Result.NewOk(resultados);
        }
    }

    public static class SincronizarInovarService
    {
        public static UtilizadorGrupoTipos TipoUtilizadorInovarParaTipoUtilizadorSige(TipoUtilizadorInovar tipo)
        {
            switch (tipo)
            {
                case TipoUtilizadorInovar.Docente: return UtilizadorGrupoTipos.Docente;
                case TipoUtilizadorInovar.NaoDocente: return UtilizadorGrupoTipos.NaoDocente;
                // Any Inovar type other than teacher or non-teacher staff maps to Aluno.
                default: return UtilizadorGrupoTipos.Aluno;
            }
        }
    }
}
