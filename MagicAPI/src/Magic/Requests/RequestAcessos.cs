/*
 * Request filter holding lists of external IDs and access-point IDs, plus a date range from De to
 * Ate.
 */
using System;
using System.Collections.Generic;

namespace Magic.Requests
{
    public class RequestAcessos
    {
        public List<int> ExternalIDS { get; set; }
        public List<int> IDsPontosDeAcesso { get; set; }
        public DateTime De { get; set; }
        public DateTime Ate { get; set; }
    }
}
