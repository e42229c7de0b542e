using System;
using System.Collections.Generic;
using QuabeLor.Core.Enums;

namespace QuabeLor.Core.Hardware.Suprema
{
    /// <summary>A Suprema biometric terminal as the hardware service drives it (RetrieveSupremaConfig).</summary>
    public class SupremaModel
    {
        /// <summary>Terminal types below this one are of the first SDK generation, which resends events already read.</summary>
        public const int PrimeiroTipoV2 = 10;

        public long ID { get; set; }
        public int Tipo { get; set; }
        public string Endereco { get; set; }
        public int Porta { get; set; }
        public long? PontoAcessoID { get; set; }
        /// <summary>The time of the last event the server has of it.</summary>
        public DateTime LastEventTime { get; set; }

        public bool IsV1()
        {
            return IsV1(Tipo);
        }

        public static bool IsV1(int tipo)
        {
            return tipo < PrimeiroTipoV2;
        }
    }

    /// <summary>A user as a terminal stores it: ID, name, PIN, validity, cards, fingerprints (with their checksums) and faces.</summary>
    public class UserBlob
    {
        public long bioTerminalTransferID { get; set; }
        public long utilizadorID { get; set; }
        public string userID { get; set; }
        public string name { get; set; }
        public string pin { get; set; }
        public DateTime startTime { get; set; }
        public DateTime endTime { get; set; }
        public BiometriaModoTipos TipoBio { get; set; }
        public List<string> cards { get; set; }
        public ushort[] fingerChecksum { get; set; }
        public List<Fingerprint> fingerprints { get; set; }
        public List<Face> faces { get; set; }
        public uint accessGroupMask { get; set; }
    }

    /// <summary>A user's fingerprint templates (768 bytes each).</summary>
    public class UserFingerprint
    {
        public long utilizadorID { get; set; }
        public List<byte[]> fingerprints { get; set; }
    }

    public class Fingerprint
    {
        public byte[] data { get; set; }
    }

    public class Face
    {
        public byte faceIndex { get; set; }
        public byte numOfTemplate { get; set; }
        public byte flag { get; set; }
        public ushort imageLen { get; set; }
        public byte[] imageData { get; set; }
        public byte[] templateData { get; set; }
    }

    /// <summary>How a terminal took one transfer of a user (SupremaUtilizadoresResult).</summary>
    public class TerminalTransferResult
    {
        public long TerminalTransferID { get; set; }
        public long UtilizadorID { get; set; }
        public bool Ok { get; set; }
        public string Info { get; set; }
    }

    /// <summary>An event of a terminal's log: the user, its TNA key, time, code, direction and whether access was allowed.</summary>
    public class Event
    {
        public long ID { get; set; }
        public string UserID { get; set; }
        public int? TnaKey { get; set; }
        public DateTime Time { get; set; }
        public int Code { get; set; }
        public bool Image { get; set; }
        public AcessoTipos InOut { get; set; }
        public bool? AccessAllowed { get; set; }

        /// <summary>What identifies the event in a terminal's log (the same as the DOBioLogAcesso row it becomes).</summary>
        public string GetKey()
        {
            return GetKey(ID, Time);
        }

        public static string GetKey(long id, DateTime time)
        {
            return id + "|" + time.ToString("yyyyMMddHHmmss");
        }
    }
}
