using System;

namespace SIGE.Business.Exceptions
{
    /// <summary>An argument an operation cannot go on without is missing.</summary>
    public class CInvalideArgumentException : ArgumentException
    {
        public CInvalideArgumentException(string paramName) : base("Argumento em falta: " + paramName, paramName)
        {
        }

        public static void CheckNull(object value, string paramName)
        {
            if (value == null) throw new CInvalideArgumentException(paramName);
        }
    }
}
