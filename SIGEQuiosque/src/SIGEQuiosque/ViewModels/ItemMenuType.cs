/*
 * Kinds of kiosk menu item, with fixed numeric values: button, image, empty.
 */
using System.Web;

namespace SIGEQuiosque.ViewModels
{
    public enum ItemMenuType {
        Button = 0,
        Image = 1,
        Empty = 2
    }
}
