/*
 * Confirmation dialog whose layout comes from InitializeComponent; Umrechnen reports the checkbox
 * choice for converting tiered prices.
 */
namespace WaWi.Artikel.Lieferantenkatalog
{
    using System.Windows.Forms;

    public partial class WährungUmstellenDialog : WindowsControlLibrary.FenvitoDialog
    {
        public WährungUmstellenDialog()
        {
            this.InitializeComponent();
            var u = WindowsControlLibrary.Benutzerverwaltung.User.Current;
        }

        /// <summary>
        /// True unless the user clears the checkbox, which the designer starts as checked.
        /// </summary>
        public bool Umrechnen
        {
            get
            {
                return this.cb.Checked;
            }
        }
    }
}
