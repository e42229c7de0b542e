using System;

namespace SIGEPorteiro.ViewModels
{
    /// <summary>A user inside a place: their last entry there.</summary>
    public class UtilizadoresDentroViewModel
    {
        public long ID { get; set; }
        public long? Processo { get; set; }
        public long? CardNumber { get; set; }
        public string Nome { get; set; }
        public DateTime? Data { get; set; }
        public string Local { get; set; }
    }
}
