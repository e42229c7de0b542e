/*
 * Holds a module's 64-bit ID plus name, controller URL and icon URL as settable properties.
 */
using System;

namespace SIGEPortal.Models
{
    public class ModuloAplicacaoViewModel
    {
        public Int64 ID { get; set; }
        public String Nome { get; set; }
        public String ControllerUrl { get; set; }
        public String IconUrl { get; set; }

        /// <summary>
        /// Sets nothing, so ID starts at 0 and the strings at null.
        /// </summary>
        public ModuloAplicacaoViewModel()
        { 
        }
    }
}
