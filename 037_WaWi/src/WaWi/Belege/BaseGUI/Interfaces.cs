/*
 * Declares ÜberführungsProlog, a void delegate taking one BelegeFormularBase.
 */
using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Reststückverwaltung;

namespace WaWi.Belege.BaseGUI
{
    public delegate void ÜberführungsProlog(BelegeFormularBase BFB);

}
