/*
 * Keeps an in-memory registry of SignalR client connections, one SignalRClientInfo per entry with
 * its connection ID, posto name, notification type and selected refeitorio, periodo and turno IDs.
 * AddOrUpdate keys entries on posto name, ignoring case, plus notification type, while the Remove
 * methods find them by connection ID. Every list read and write except Count runs inside the
 * Locked extension. Queries return new lists built there, so later registry changes do not alter a
 * result, though its entries are the same objects.
 */
using Microsoft.AspNet.SignalR.Hubs;
using QuabeLor.Core.Extensions;
using NLog;
using SIGE.Business.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

public class ConnectionMapping
{
    /// <summary>
    /// Shared registry; each element is one posto and notification-type registration.
    /// </summary>
    private readonly List<SignalRClientInfo> _connections =
        new List<SignalRClientInfo>();

    private NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

    public int Count
    {
        get
        {

            return _connections.Count;
        }
    }

    public void AddOrUpdate(SignalRClientInfo clientInfo)
    {
        _connections.Locked(list =>
        {
            // One posto holds at most one entry per notification type; a newer registration from
            // the same posto replaces the old one and its connection ID. A null PostoName on
            // either side throws here.
            int indice = list.FindIndex(m => m.PostoName.ToLower() == clientInfo.PostoName.ToLower() && m.NotificacaoCartaoTipo == clientInfo.NotificacaoCartaoTipo);
            if (indice >= 0)
                list[indice] = clientInfo;
            else
                list.Add(clientInfo);
        });
    }

    public void Remove(SignalRClientInfo clientInfo)
    {
        _connections.Locked(list =>
        {
            // Both connection ID and type must match, so the same connection registered under
            // another type is kept.
            var clientsToRemove = list.Where(m => m.ConnectionID == clientInfo.ConnectionID && m.NotificacaoCartaoTipo == clientInfo.NotificacaoCartaoTipo).ToList();

            foreach (var clientToRemove in clientsToRemove)
            {
                list.Remove(clientToRemove);
            }
        });
    }

    public void RemoveByConnectionID(string clientConnectionID)
    {
        _connections.Locked(list =>
        {
            // Drops every entry of this connection, whatever its notification type.
            var clientsToRemove = list.Where(m => m.ConnectionID == clientConnectionID).ToList();

            foreach (var clientToRemove in clientsToRemove)
            {
                list.Remove(clientToRemove);
            }
        });
    }


    public List<SignalRClientInfo> GetConnections()
    {
        var ListToReturn = new List<SignalRClientInfo>();
        _connections.Locked(list =>
        {
            // The snapshot is copied inside Locked, and the initial empty list is replaced by this
            // copy.
            ListToReturn = list.ToList();
        });
        return ListToReturn;
    }

    public SignalRClientInfo GetClientInfo(string connectionId)
    {
        var toReturn = new SignalRClientInfo();
        _connections.Locked(list =>
        {
            // FirstOrDefault replaces the placeholder instance, so an unknown connection ID yields
            // null rather than an empty info.
            toReturn = list.Where(d => d.ConnectionID == connectionId).FirstOrDefault();
        });

        return toReturn;
    }

    public List<SignalRClientInfo> GetRefeitorioClients()
    {
        var ListToReturn = new List<SignalRClientInfo>();
        _connections.Locked(list =>
        {
            // A refeitorio client qualifies only once it has a periodo above zero and any non-zero
            // turno; for example, periodo 3 with turno 0 is left out.
            ListToReturn = list.Where(m => m.NotificacaoCartaoTipo == QuabeLor.Core.Enums.NotificacaoCartaoTipos.Refeitorio  && m.RefeicaoPeriodoIDSelected > 0 && m.RefeicaoTurnoIDSelected != 0).ToList();
        });
        return ListToReturn;
    }

    public List<SignalRClientInfo> GetClientsByPosto(string postoNome)
    {
        var ListToReturn = new List<SignalRClientInfo>();
        _connections.Locked(list =>
        {
            // Uppercases both names, unlike the lowercase match in AddOrUpdate. A null postoNome
            // throws.
            ListToReturn = list.Where(m => m.PostoName.ToUpper() == postoNome.ToUpper()).ToList();
        });

        return ListToReturn;
    }

    public List<SignalRClientInfo> GetRefeitorioClientsByPosto(string postoNome)
    {
        var ListToReturn = new List<SignalRClientInfo>();
        _connections.Locked(list =>
        {
            ListToReturn = list.Where(m => m.NotificacaoCartaoTipo == QuabeLor.Core.Enums.NotificacaoCartaoTipos.Refeitorio  &&  m.PostoName.ToUpper() == postoNome.ToUpper() && m.RefeicaoPeriodoIDSelected > 0 && m.RefeicaoTurnoIDSelected != 0).ToList();
        });
        return ListToReturn;
    }

    public List<SignalRClientInfo> GetRefeitorioClientsByRefeitorioAndPeriodoETurnoSelected([SIGE.Business.Apps.Security.ParameterValidation(QuabeLor.Core.DataObjects.FilterTypes.IN)]long refeitorioId)
    {
        var ListToReturn = new List<SignalRClientInfo>();
        _connections.Locked(list =>
        {
            // Same filter as GetRefeitorioClients, narrowed to one refeitorio ID.
            ListToReturn = list.Where(m => m.NotificacaoCartaoTipo == QuabeLor.Core.Enums.NotificacaoCartaoTipos.Refeitorio  && m.RefeitorioIDSelected == refeitorioId && m.RefeicaoPeriodoIDSelected > 0 && m.RefeicaoTurnoIDSelected != 0).ToList();
        });
        return ListToReturn;
    }

    public List<SignalRClientInfo> GetRefeitorioClientsByRefeitorio([SIGE.Business.Apps.Security.ParameterValidation(QuabeLor.Core.DataObjects.FilterTypes.IN)]long refeitorioId)
    {
        var ListToReturn = new List<SignalRClientInfo>();
        _connections.Locked(list =>
        {
            // Unlike the previous query, refeitorio clients with no periodo or turno selected are
            // included.
            ListToReturn = list.Where(m => m.NotificacaoCartaoTipo == QuabeLor.Core.Enums.NotificacaoCartaoTipos.Refeitorio  && m.RefeitorioIDSelected == refeitorioId).ToList();
        });
        return ListToReturn;
    }

    public List<SignalRClientInfo> GetRefeitorioClientByConnectionID(string connectionId)
    {
        var ListToReturn = new List<SignalRClientInfo>();
        _connections.Locked(list =>
        {
            // Returns a list, empty when the connection is unknown or registered only under
            // another type.
            ListToReturn = list.Where(m => m.NotificacaoCartaoTipo == QuabeLor.Core.Enums.NotificacaoCartaoTipos.Refeitorio && m.ConnectionID == connectionId).ToList();
        });
        return ListToReturn;
    }
}

/// <summary>
/// Plain data record of one registration; ToString renders every field on a single line.
/// </summary>
public class SignalRClientInfo
{
    public string ConnectionID { get; set; }
    public string PostoName { get; set; }
    public QuabeLor.Core.Enums.NotificacaoCartaoTipos NotificacaoCartaoTipo { get; set; }
    public long RefeitorioIDSelected { get; set; }
    public long RefeicaoPeriodoIDSelected { get; set; }
    public long RefeicaoTurnoIDSelected { get; set; }

    public bool IsSameClient(SignalRClientInfo clientToCompare)
    {
        // Compares connection IDs only, ignoring posto, type and selections.
        return this.ConnectionID == clientToCompare.ConnectionID;
    }

    public override string ToString()
    {
        return "SignalRClient: ConnectionID=" + this.ConnectionID + " | PostoName=" + this.PostoName + " | NotificacaoCartaoTipo=" + this.NotificacaoCartaoTipo.ToString() + " | RefeitorioIDSelected=" + this.RefeitorioIDSelected + " | RefeicaoPeriodoIDSelected=" + this.RefeicaoPeriodoIDSelected + " | RefeicaoTurnoIDSelected=" + this.RefeicaoTurnoIDSelected;
    }
}
