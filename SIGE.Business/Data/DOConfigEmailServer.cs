using QuabeLor.Core.DataObjects;
using SIGE.Business.Apps;

namespace SIGE.Business.Data
{
    /// <summary>A mail server the application sends through.</summary>
    [Table("tblConfigEmailServer")]
    public class DOConfigEmailServer : DataObject
    {
        public string Servidor { get; set; }
        public int Porta { get; set; }
        public string Utilizador { get; set; }
        public bool PorDefeito { get; set; }

        /// <summary>What sends mail through this server (from its user).</summary>
        public EmailSender GetSender()
        {
            return new EmailSender(this);
        }

        /// <summary>The default mail server (else the first); null when none is configured.</summary>
        public static DOConfigEmailServer GetDefault()
        {
            return App.DB2.Query<DOConfigEmailServer>().OrderByDescending("PorDefeito").OrderBy("ID").FirstOrDefault();
        }
    }

    /// <summary>Sends mail through a configured server (SMTP).</summary>
    public class EmailSender
    {
        readonly DOConfigEmailServer _servidor;

        public EmailSender(DOConfigEmailServer servidor)
        {
            _servidor = servidor;
        }

        /// <summary>Sends the message (HTML when <paramref name="html"/>) with its attachments; an error when the server refuses it.
        /// (The callers' fifth argument changes nothing here.)</summary>
        public QuabeLor.Core.Types.Result Send(string para, string assunto, string corpo, bool html, bool opcao5, System.Net.Mail.Attachment[] anexos)
        {
            try
            {
                using (var smtp = new System.Net.Mail.SmtpClient(_servidor.Servidor, _servidor.Porta))
                using (var mensagem = new System.Net.Mail.MailMessage(_servidor.Utilizador, para, assunto, corpo) { IsBodyHtml = html })
                {
                    foreach (var anexo in anexos ?? new System.Net.Mail.Attachment[0]) mensagem.Attachments.Add(anexo);
                    smtp.Send(mensagem);
                }
                return QuabeLor.Core.Types.Result.NewOk();
            }
            catch (System.Exception e) when (e is System.Net.Mail.SmtpException || e is System.FormatException || e is System.ArgumentException)
            {
                return QuabeLor.Core.Types.Result.Error(e.Message);
            }
        }
    }
}
