using System;

namespace SIGE.Business.Logica.Refeicoes
{
    /// <summary>A meal check as the canteen screens and the app show it (NewAcess): who, when, which meal, granted or why not.</summary>
    public class RefeicaoResult
    {
        public string name { get; set; }
        public long number { get; set; }
        public string cardNumber { get; set; }
        public string className { get; set; }
        public string escalao { get; set; }
        public long? userId { get; set; }
        public long? processNumber { get; set; }
        public string imageUrl { get; set; }
        public DateTime dateAccess { get; set; }
        public bool granted { get; set; }
        public string reason { get; set; }
        public string product { get; set; }
        public bool temRestricoes { get; set; }

        public override string ToString()
        {
            return string.Format("RefeicaoResult: name={0} | number={1} | granted={2} | reason={3}", name, number, granted, reason);
        }
    }
}
