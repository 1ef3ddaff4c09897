/*
 * Declares a three-valued status enum whose members have fixed integer values 0, 1 and 2.
 */
using System.Windows.Forms;
using WindowsControlLibrary;

namespace DrataLio
{
    public enum Status
    {
        Begonnen = 0,
        Abgeschlossen = 1,
        Abgebrochen = 2,
    }
}
