/*
 * View models for the message list and the message window, plus the data for the change-password
 * window. The message models only hold values passed in. MensagemCompletaViewModel's constructors
 * all end in the base constructor, and the read flag each one supplies marks a sent message, an
 * announcement or a received message.
 */
using System;
using SIGE.Business.Enums;

namespace SIGE.Pages.ViewModels
{
    /// <summary>A message in the notification list.</summary>
    public class MensagemSimplesViewModel
    {
        public MensagemSimplesViewModel(long id, DateTime? dataEnvio, string remetente, long? refImagemRemetente, string assunto, bool? lida,
                                        long? mensagemOrigemID, MensagemTipo tipo = MensagemTipo.Normal)
        {
            Id = id;
            DataEnvio = dataEnvio;
            NomeRemetente = remetente;
            refImagemUtilizador = refImagemRemetente;
            Assunto = assunto;
            // A null read flag becomes false, so an unknown state is shown as unread.
            FlagLida = lida.GetValueOrDefault();
            MensagemOrigemID = mensagemOrigemID;
            // Tipo comes from the optional parameter, which defaults to Normal. The derived
            // class's constructors never pass it, so their messages are always Normal.
            Tipo = tipo;
        }

        public long Id { get; set; }
        public DateTime? DataEnvio { get; set; }
        /// <summary>
        /// No constructor sets IdRemetente. It stays null unless the caller assigns it after
        /// construction.
        /// </summary>
        public long? IdRemetente { get; set; }
        public string NomeRemetente { get; set; }
        public long? refImagemUtilizador { get; set; }
        public string Assunto { get; set; }
        public bool FlagLida { get; set; }
        public long? MensagemOrigemID { get; set; }
        public MensagemTipo Tipo { get; set; }
    }

    /// <summary>A message with its text, as the message window shows it.</summary>
    public class MensagemCompletaViewModel : MensagemSimplesViewModel
    {
        public MensagemCompletaViewModel(long id, DateTime? dataEnvio, string remetente, long? refImagemRemetente, string assunto, string texto,
                                         bool? lida, long? mensagemOrigemID)
            : base(id, dataEnvio, remetente, refImagemRemetente, assunto, lida, mensagemOrigemID)
        {
            Conteudo = texto;
        }

        /// <summary>A message the user sent, to that number of recipients (remetente: the first one's name).</summary>
        public MensagemCompletaViewModel(long id, DateTime? dataEnvio, int numeroDeDestinatarios, string remetente, long? refImagemRemetente, string assunto, string texto,
                                         long? mensagemOrigemID)
            : this(id, dataEnvio, remetente, refImagemRemetente, assunto, texto, true, mensagemOrigemID)
        {
            // Only this constructor sets the count. The other constructors leave it at 0.
            NumeroDeDestinatarios = numeroDeDestinatarios;
        }

        /// <summary>An announcement (no sender, not read).</summary>
        public MensagemCompletaViewModel(long id, DateTime? dataEnvio, string remetente, long? refImagemRemetente, string assunto, string texto, long? mensagemOrigemID)
            : this(id, dataEnvio, remetente, refImagemRemetente, assunto, texto, false, mensagemOrigemID)
        {
        }

        public string Conteudo { get; set; }
        public int NumeroDeDestinatarios { get; set; }
    }
}

namespace SIGE.Pages.ViewModels.Gestor
{
    /// <summary>The change-password window: whose password and the window's title.</summary>
    public class IvAlterarPassword
    {
        /// <summary>
        /// Identifies the user whose password the window changes. It defaults to 0 if never set.
        /// </summary>
        public long UtilizadorID { get; set; }
        public string WindowTitle { get; set; }
    }
}
