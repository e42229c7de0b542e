using System;

namespace SIGE.Business.Logica.Acessos
{
    /// <summary>The answer to a device's access request: open or not, and the server's time.</summary>
    public class AccessResultModel
    {
        public AccessResultModel()
        {
        }

        public AccessResultModel(bool granted, DateTime date)
        {
            Granted = granted;
            Date = date;
        }

        public bool Granted { get; set; }
        public DateTime Date { get; set; }
    }

    /// <summary>A card read, as a screen waiting for one takes it (NewCardDetected): the user, the card, and whether the
    /// PIN may be skipped (a session the user's app started).</summary>
    public class SimpleUserInfo
    {
        public string Serial { get; set; }
        public long UserId { get; set; }
        public long CardNumber { get; set; }
        public bool SemPin { get; set; }

        public override string ToString()
        {
            return "SimpleUserInfo: UserId=" + UserId + " | CardNumber=" + CardNumber + " | Serial=" + Serial + " | SemPin=" + SemPin;
        }
    }
}
