/*
 * Holds two static values for the import dialog: a bullet string, and a column count that is
 * public and not readonly, so any code may change it.
 */
using System.Windows.Forms;
using AsciiImport.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Interfaces;
using FiBuModul;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;

namespace AsciiImport.Dialoge
{
    public partial class Importdialog : ZephirBaseForm3, IImportDialog
    {

        // bei Änderung => der anderen Stelle ändern
        public static readonly string Bullet = "●";
        public static int DatevSpaltenanzahl = 120;
    }
}
