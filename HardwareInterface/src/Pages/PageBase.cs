/*
 * Defines the base page type whose ToHTML wraps the Header and Content hooks in a minimal HTML
 * document, so subclasses such as Index supply only the head and body markup.
 */
namespace HardwareInterface.Pages
{
    public class PageBase
    {
        /// <summary>
        /// The defaults give the literal text header and an empty body, so a subclass that
        /// overrides neither still renders.
        /// </summary>
        public virtual string Header() { return "header"; }
        public virtual string Content() { return "";  }
        
        public string ToHTML()
        {
            string pagereturn = "<!DOCTYPE html>\r\n" +
                            "                            <html>\r\n" +
                            "                            <head> \r\n" +
                            "                                " + Header() + " \r\n" +
                            "                            </head>\r\n" +
                            "                            <body>\r\n" +
                            "                                " + Content() + "\r\n" +
                            "                            </body>\r\n" +
                            "                            </html>";

            return pagereturn;
        }
    }
}
