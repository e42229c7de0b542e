using System.Collections.Generic;
using System.Linq;
using QuabeLor.Core.Impressao.Grafic;

namespace SIGE.Business.Impressao
{
    /// <summary>A ticket for the till's printer: its lines, as text (GetDocString) or drawn by the printer's driver (GetDocGrafic).</summary>
    public class Ticket
    {
        readonly List<ItemDraw> _linhas = new List<ItemDraw>();

        public Ticket Linha(string texto, bool negrito = false)
        {
            _linhas.Add(new ItemDraw { Texto = texto, Negrito = negrito });
            return this;
        }

        public string GetDocString()
        {
            return string.Join("\n", _linhas.Select(l => l.Texto)) + "\n";
        }

        public List<ItemDraw> GetDocGrafic()
        {
            return _linhas;
        }
    }
}
