using QuabeLor.Core.DataObjects;
using SIGE.Business.Enums;

namespace SIGE.Business.Data
{
    [Table("tblUtilizador")]
    public partial class DOUtilizador : DataObject, IPerson
    {
        [Key]
        public long UtilizadorID { get; set; }

        [NotMapped]
        public override long ID
        {
            get { return UtilizadorID; }
            set { UtilizadorID = value; }
        }

        public long? Processo { get; set; }
        public string ExternalID { get; set; }
        public string Nome { get; set; }
        public string NomeCompleto { get; set; }
        public string BI { get; set; }
        public string Email { get; set; }
        /// <summary>The user's kind (0 until one is given, as the column's default).</summary>
        public UtilizadorGrupoTipos? Tipo { get; set; } = 0;
        public long? refImagem { get; set; }
        /// <summary>The tax number.</summary>
        public string NContribuinte { get; set; }
        public string Sexo { get; set; }
        public string Telemovel { get; set; }
        public string WindowsUserName { get; set; }
        /// <summary>Whether the user may book more than one meal a day.</summary>
        public bool RefeicoesMultiplas { get; set; }
        /// <summary>Whether the school's access rule (refAcessoRegraEscolar) applies to the user.</summary>
        public bool? UsaAcessoEscolar { get; set; }
        public long? refAcessoRegraEscolar { get; set; }
        /// <summary>The guardian: name, tax number, e-mail and PIN (for the guardian's sign-in to the users' portal).</summary>
        public string EncEducacao { get; set; }
        public string EENIF { get; set; }
        public string EEEmail { get; set; }
        public string EEPin { get; set; }
        /// <summary>The customer (third party) the user is a dependant of.</summary>
        public long? refTerceiro { get; set; }
        /// <summary>The most the user may spend a day (null: no limit).</summary>
        public decimal? LimiteDiario { get; set; }
        public long? refLanguage { get; set; }

        /// <summary>The user's e-mail address (Email).</summary>
        [NotMapped]
        public string EmailUtilizador
        {
            get { return Email; }
            set { Email = value; }
        }
    }
}
