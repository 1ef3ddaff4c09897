/*
 * Edits one barcode record. The Barcode setter fills the text box, type list, extern checkbox and
 * one of the two pickers while isLoading holds back the preview handlers, then redraws the preview
 * once. Typing or changing the type redraws the preview label in the EAN13 font. Speichern writes
 * the fields back into the record, entering edit mode first if needed, and saves it. Closing the
 * form ends any open edit mode and disposes the font.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FormularModul;
using KundenModul;
using LieferantenModul;
using WindowsControlLibrary;

namespace ArtikelModul
{
    public partial class BarcodeForm : ZephirBaseForm
    {
        /// <summary>
        /// Record being edited; while null, Speichern writes nothing but still returns true if the
        /// user may edit.
        /// </summary>
        private Barcode barcode;
        /// <summary>
        /// Created lazily by PrepareFont_EAN13, shared with lbBarcode and disposed in
        /// BarcodeForm_FormClosed.
        /// </summary>
        private Font ean13Font;

        private void zephirButton3_Click(object sender, EventArgs e)
        {
            // The cast assumes the combo box holds BarcodeTyp values; a null SelectedValue would
            // throw here.
            BarcodeTyp barcodeTyp = (BarcodeTyp)this.cobBarcodeTyp.SelectedValue;
            // Only the three GTIN types produce a graphic; every other type makes the button do
            // nothing.
            switch (barcodeTyp)
            {
                case BarcodeTyp.GTIN_8:
                case BarcodeTyp.GTIN_12:
                case BarcodeTyp.GTIN_13:
                    BarcodeHelper.Barcode2Grafik(barcodeTyp, this.tbBarcode.Text, "Code EAN13", 100, true, true);
                    break;
            }

        }

        private void BarcodeForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.barcode != null && this.barcode.Editiermodus)
            {
                this.barcode.Modify_and_LeaveEditmode();
            }

            if (this.ean13Font != null)
            {
                this.ean13Font.Dispose();
            }
        }

        /// <summary>
        /// Returns false without edit permission; otherwise true, whether or not a record is
        /// loaded.
        /// </summary>
        protected override bool Speichern()
        {
            if (!this.PermSet.Edit)
            {
                return false;
            }

            if (this.barcode != null)
            {
                if (!this.barcode.Editiermodus)
                {
                    this.barcode.QueryEditmode();
                }

                this.barcode.BarcodeTyp = (BarcodeTyp)this.cobBarcodeTyp.SelectedValue;
                this.barcode.Code = this.tbBarcode.Text;
                this.barcode.Extern = this.cbExtern.Checked;

                // Extern decides which ID is written; the other ID keeps its stored value. An
                // empty picker writes 0.
                if (this.barcode.Extern)
                {
                    this.barcode.KundenID = this.ucKundenPicker.Kunde == null ? 0 : this.ucKundenPicker.KundenID;
                }
                else
                {
                    this.barcode.HerstellerID = this.ucHerstellerPicker.Lieferant == null ? 0 : this.ucHerstellerPicker.LieferantID;
                }
                this.barcode.Save();
            }

            return true;
        }

        private void cbExtern_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps exactly one picker editable: the customer picker for external codes, the
            // manufacturer picker otherwise.
            if (this.cbExtern.Checked)
            {
                this.ucHerstellerPicker.ProtectedSperre = true;
                this.ucHerstellerPicker.Protected = true;
                this.ucKundenPicker.ProtectedSperre = false;
                this.ucKundenPicker.Protected = false;
            }
            else
            {
                this.ucHerstellerPicker.ProtectedSperre = false;
                this.ucHerstellerPicker.Protected = false;
                this.ucKundenPicker.ProtectedSperre = true;
                this.ucKundenPicker.Protected = true;
            }
        }

        private void cobBarcodeTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips the redraw while the Barcode setter is still filling the controls.
            if (this.isLoading == false)
            {
                this.Update_Barcodelabel();
            }
        }

        private bool PrepareFont_EAN13()
        {
            if (this.ean13Font == null)
            {
                this.ean13Font = new Font("Code EAN13", 65, GraphicsUnit.Pixel);
                // System.Drawing substitutes another family when the requested font is not
                // installed, so a different Name means the font is missing; it is discarded and
                // the next call tries again.
                if (this.ean13Font.Name != "Code EAN13")
                {
                    this.ean13Font.Dispose();
                    this.ean13Font = null;
                    return false;
                }
            }
            if (this.lbBarcode.Font != this.ean13Font)
            {
                this.lbBarcode.Font = this.ean13Font;
            }

            return true;
        }

        private void Update_Barcodelabel()
        {
            if (this.isLoading == true)
			{
                return;
            }

            BarcodeTyp barcodeTyp = (BarcodeTyp)this.cobBarcodeTyp.SelectedValue;
            // AZTEC has no text preview, so its label stays empty like an empty input.
            if (this.tbBarcode.Text == "" || barcodeTyp == BarcodeTyp.AZTEC)
            {
                this.lbBarcode.Text = "";
                return;
            }
            try
            {
                string barcode = this.tbBarcode.Text;

                // If the font is missing, each branch fails its condition and the else clears the
                // label.
                if (barcodeTyp == BarcodeTyp.GTIN_8 && this.PrepareFont_EAN13())
                {
                    // PadRight fills short input with zeros, for example "1234" becomes
                    // "12340000"; longer input is passed on unchanged.
                    barcode = barcode.PadRight(8, '0');
                    this.lbBarcode.Text = ' ' + EAN8.Encode(barcode);
                }
                else if (barcodeTyp == BarcodeTyp.GTIN_12 && this.PrepareFont_EAN13())
                {
                    barcode = barcode.PadRight(12, '0');
                    this.lbBarcode.Text = ' ' + EAN12.Encode(barcode);
                }
                else if (barcodeTyp == BarcodeTyp.GTIN_13 && this.PrepareFont_EAN13())
                {
                    barcode = barcode.PadRight(13, '0');
                    this.lbBarcode.Text = EAN13.Encode(barcode);
                }
                else
                {
                    this.lbBarcode.Text = "";
                }
            }
            catch
            {
                // Any encoding error just clears the preview instead of reaching the user.
                this.lbBarcode.Text = "";
            }
        }

        private void tbBarcode_TextChanged(object sender, EventArgs e)
        {
            if (this.isLoading == false)
            {
                this.Update_Barcodelabel();
            }
        }


        public Barcode Barcode
        {
            get { return this.barcode; }
            set
            {
                // Null clears only the reference; the controls keep showing the previous record.
                if (value == null)
                {
                    this.barcode = null; return;
                }

                // Setting Text, Checked and SelectedValue fires their change handlers; the flag
                // keeps them from redrawing with half-loaded data, while cbExtern_CheckedChanged
                // still runs and sets which picker is editable.
                this.isLoading = true;

                this.barcode = value;

                this.tbBarcode.Text = this.barcode.Code;
                this.cbExtern.Checked = this.barcode.Extern;
                if (this.barcode.Extern)
				{
                    this.ucKundenPicker.KundenID = this.barcode.KundenID;
                }
                else
                {
                    this.ucHerstellerPicker.LieferantID = this.barcode.HerstellerID;
                }
                this.cobBarcodeTyp.SelectedValue = this.barcode.BarcodeTyp;

                this.isLoading = false;

                // One redraw after all fields are set, since the handlers were suppressed.
                this.Update_Barcodelabel();
            }
        }
    }
}
