/*
 * Link label whose constructor clears the Selectable style, so it cannot take focus.
 */
using System.Windows.Forms;

namespace FormularModul
{
    internal class ZephirLinkLabel : LinkLabel
    { 
        public ZephirLinkLabel()
        {
            SetStyle(ControlStyles.Selectable, false);
        }
    }
}
