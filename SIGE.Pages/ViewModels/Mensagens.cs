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
            ID = id;
            DataEnvio = dataEnvio;
            Remetente = remetente;
            RefImagemRemetente = refImagemRemetente;
            Assunto = assunto;
            Lida = lida.GetValueOrDefault();
            MensagemOrigemID = mensagemOrigemID;
            Tipo = tipo;
        }

        public long ID { get; set; }
        public DateTime? DataEnvio { get; set; }
        public string Remetente { get; set; }
        public long? RefImagemRemetente { get; set; }
        public string Assunto { get; set; }
        public bool Lida { get; set; }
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
            Texto = texto;
        }

        public string Texto { get; set; }
    }
}

namespace SIGE.Pages.ViewModels.Gestor
{
    /// <summary>The change-password window: whose password and the window's title.</summary>
    public class IvAlterarPassword
    {
        public long UtilizadorID { get; set; }
        public string WindowTitle { get; set; }
    }
}
