using System;

namespace SIGE.Business.Controlo.Entidades
{
    public static class Utilizador
    {
        /// <summary>A full name shortened to its first and last names ("Ana Maria Costa" → "Ana Costa").</summary>
        public static string ObterNomeUtilizadorUltimo(string nome)
        {
            var partes = (nome ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            return partes.Length <= 1 ? string.Join("", partes) : partes[0] + " " + partes[partes.Length - 1];
        }
    }
}
