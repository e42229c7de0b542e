// Stand-in for the Inovar API's guardian attendance service (the school management system's outside server, not part of
// this code): the meetings Inovar schedules are kept in the process (none until a test's own call puts one in with
// Agenda), each with the QR code of its key ({"Tipo": 1, "Valor": key}); validation finds them, and the notices to the
// class director are recorded (Notificacoes).
using System;
using System.Collections.Generic;
using System.Linq;
using IntegracoesDeDados.Logica.Inovar.Models;
using QuabeLor.Core.Types;

namespace IntegracoesDeDados.Logica.Inovar
{
    public static class InovarAtendimentoEE
    {
        static readonly List<InovarPedidoAtendimentoEE> Reunioes = new List<InovarPedidoAtendimentoEE>();

        /// <summary>The meetings whose class director was told of the guardian's arrival.</summary>
        public static readonly List<long> Notificacoes = new List<long>();

        static readonly HashSet<long> SemNotificacao = new HashSet<long>();

        /// <summary>Inovar schedules the meeting, whose QR code carries <paramref name="chave"/> (its class director can't be
        /// told of the guardian's arrival unless <paramref name="notificavel"/>).</summary>
        public static void Agenda(InovarPedidoAtendimentoEE reuniao, string chave, bool notificavel = true)
        {
            reuniao.QRCode = "{\"Tipo\":1,\"Valor\":\"" + chave + "\"}";
            lock (Reunioes)
            {
                Reunioes.Add(reuniao);
                if (!notificavel) SemNotificacao.Add(reuniao.Id);
            }
        }

        static Result<InovarPedidoAtendimentoEE> Procura(Func<InovarPedidoAtendimentoEE, bool> criterio)
        {
            InovarPedidoAtendimentoEE reuniao;
            lock (Reunioes) reuniao = Reunioes.FirstOrDefault(criterio);
            return reuniao == null ? Result.Error<InovarPedidoAtendimentoEE>("Reunião não encontrada no Inovar.") : Result.NewOk(reuniao);
        }

        /// <summary>The guardian attendance of a QR code's key.</summary>
        public static Result<InovarPedidoAtendimentoEE> AtendimentoEE_ValidaByChave(this InovarApiService service, string chave)
        {
            return Procura(r => r.QRCode == "{\"Tipo\":1,\"Valor\":\"" + chave + "\"}");
        }

        public static Result<InovarPedidoAtendimentoEE> AtendimentoEE_ValidaById(this InovarApiService service, int id)
        {
            return Procura(r => r.Id == id);
        }

        /// <summary>The meetings scheduled between the dates.</summary>
        public static Result<List<InovarPedidoAtendimentoEE>> AtendimentoEE_GetReunioesAgendadas(this InovarApiService service, DateTime inicio, DateTime fim)
        {
            lock (Reunioes) return Result.NewOk(Reunioes.Where(r => r.Data >= inicio && r.Data <= fim).ToList());
        }

        /// <summary>Tells the meeting's class director the guardian arrived.</summary>
        public static Result TryNotificarDT(this InovarApiService service, int id)
        {
            bool notificavel;
            lock (Reunioes) notificavel = !SemNotificacao.Contains(id);
            if (!notificavel || !Procura(r => r.Id == id).Ok) return Result.Error("Não foi possível notificar o diretor de turma.");
            lock (Notificacoes) Notificacoes.Add(id);
            return Result.NewOk("", "Diretor de turma notificado.");
        }
    }
}
