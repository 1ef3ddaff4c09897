/*
 * Asks whether documents are copied and offers two checkboxes, directories only or directories
 * with files, which act as mutually exclusive choices. Checking either box clears the other, but
 * both may be left unchecked. The aktualisieren flag is false while one handler changes the other
 * box, so the second handler ignores that change.
 */
using System;
using System.Windows.Forms;

namespace WaWi.Artikel.Artikelstamm
{
    public partial class ArtikelNeuDialog : WindowsControlLibrary.Base.ZephirDialog
    {
        private bool aktualisieren = true;
        public ArtikelNeuDialog()
        {
            InitializeComponent();
        }

        public bool DateienVerzeichnisseKopieren
        {
            get { return cbVerzeichnisseDateien.Checked; }
        }

        public bool VerzeichnisseKopieren
        {
            get { return cbVerzeichnisse.Checked; }
        }

        private void cbVerzeichnisse_CheckedChanged(object sender, EventArgs e)
        {
            if (aktualisieren)
                if  (cbVerzeichnisse.Checked)
                {
                    aktualisieren = false;
                    // Inside this branch the box is checked, so this always clears
                    // cbVerzeichnisseDateien.
                    cbVerzeichnisseDateien.Checked = !cbVerzeichnisse.Checked;
                    aktualisieren = true;
                }
        }

        private void cbVerzeichnisseDateien_CheckedChanged(object sender, EventArgs e)
        {
            if (aktualisieren)
                if (cbVerzeichnisseDateien.Checked)
                {
                    aktualisieren = false;
                    // Same rule in reverse: this always clears cbVerzeichnisse.
                    cbVerzeichnisse.Checked = !cbVerzeichnisseDateien.Checked;
                    aktualisieren = true;
                }
        }
    }
}
