/*
 * Lets the user pick a target position in the given list items with a slider. Each slider change
 * rebuilds the label from the chosen item and records the 1-based choice, which Position exposes.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WaWi.Belege.Interfaces;

namespace WaWi.Belege.BaseGUI
{
    public partial class PositionenVerschiebenDialog : ZephirDialog
    {
        /// <summary>
        /// The untranslated label text is captured once, so each update starts from it instead of
        /// appending to an already extended text.
        /// </summary>
        private string VerschiebenAnText;
        private int LetzterPos;
        ListViewItemsBase positionen;
        int position;

        /// <summary>
        /// This is 1-based like the slider, not a list index.
        /// </summary>
        public int Position
        {
            get { return position; }
        }

        public PositionenVerschiebenDialog(ListViewItemsBase items)
        {
            InitializeComponent();

            positionen = items;
            VerschiebenAnText = lbverschiebenan.Text;
            sliderPos.Maximum = items.Count;
            sliderPos.Minimum = 1;
            sliderPos.Value = 1;
            sliderPos.LargeChange = 10;
            // This is skipped for an empty list, where index 0 would not exist.
            if (items.Count > 0)
                updatepostext(sliderPos.Value);
        }

        private void updatepostext(int position)
        {
            lbverschiebenan.Text = WindowsControlLibrary.Globalization.Sprachtools.TranslateVar(VerschiebenAnText) + " ";
            // Slider values start at 1, so value 3 reads positionen[2]. The Tag is tried as an
            // article position, then as a text position, and otherwise the first column's text is
            // used.
            IArtikelPosition artikelItem = positionen[position - 1].Tag as IArtikelPosition;
            if (artikelItem != null) //Artikelposition
                lbverschiebenan.Text += artikelItem.BelegPositionsNummerAngezeigt;
            else
            {
                ITextPosition textposition = positionen[position - 1].Tag as ITextPosition;
                if (textposition != null) //Text Position
                    lbverschiebenan.Text += textposition.Text;
                else
                    lbverschiebenan.Text += positionen[position - 1].SubItems[0].Text;
            }
            this.position = position;
        }

        private void sliderPos_ValueChanged(object sender, EventArgs e)
        {
            updatepostext(sliderPos.Value);
        }
    }
}
