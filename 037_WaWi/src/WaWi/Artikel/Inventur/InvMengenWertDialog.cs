/*
 * Dialog that shows copies of selected inventory rows and lets the user change the counted
 * quantity, the actual value, or both. The constructor that takes rows fills the grid, trims
 * optional columns and applies number formats from the ZephirEinrichtung settings, while the
 * parameterless one only shows the narrow input area. The checkbox and radio handlers keep the
 * Enabled state of the input fields consistent, and OK is enabled only while at least one checkbox
 * is ticked. The input controls are public so that their values can be read from outside.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.ZephirEinrichtung;
using static WindowsControlLibrary.Benutzerverwaltung.User;

namespace WaWi.Artikel.Inventur
{
    /// <summary>
    /// Dialogfenster zur Inventurerfassung und Mengenkorrektur
    /// </summary>
    public partial class InvMengenWertDialog : Form
    {

        public InvMengenWertDialog()
        {

            this.InitializeComponent();

            // When Current is null, the constructor stops right after InitializeComponent and
            // skips the translation and the resize below.
            if (Current == null) { return; }


            Sprachtools.ControlÜbersetzen(this);

            // A width of 204 pixels shows only the input group boxes, because the article grid
            // starts further right. The fixed border keeps the user from enlarging the dialog.
            this.Size = new System.Drawing.Size(204,203);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;


        }

        /// <summary>
        /// <para>Füllt das Fenster mit Kopien der übergebenen markierten Zeilen.</para>
        /// </summary>
        public InvMengenWertDialog(DataGridViewSelectedRowCollection DgvRows, bool SeriennummernspalteAnzeigen, bool ChargennummernspalteAnzeigen, bool ZeichnungsnummernspalteAnzeigen)
        {
            this.InitializeComponent();
            if (Current == null) { return; }


            Sprachtools.ControlÜbersetzen(this);

            // At 759 pixels the input area and part of the grid are visible, and the border stays
            // resizable.
            this.Size = new System.Drawing.Size(759,203);



            dgcIstgesamt.HeaderText = "Σ" + dgcIstgesamt.HeaderText;
            dgcSollgesamt.HeaderText = "Σ" + dgcSollgesamt.HeaderText;



            ZephirEinrichtung E = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();



            // The designer formats are replaced by the configured formats for quantities, unit
            // prices and currency totals.
            dgcSollbestand.DefaultCellStyle.Format = E.MengenangabenFormat;
            dgcIstbestand.DefaultCellStyle.Format = E.MengenangabenFormat;
            dgcSollwert.DefaultCellStyle.Format = E.EinzelpreiseFormat;
            dgcIstwert.DefaultCellStyle.Format = E.EinzelpreiseFormat;
            dgcSollgesamt.DefaultCellStyle.Format = E.WährungsangabenFormat;
            dgcIstgesamt.DefaultCellStyle.Format = E.WährungsangabenFormat;


            // The decimal places come from the currency setting, so a value of 2 gives the format
            // "N2".
            this.tbIstWertAbsolut.Format = "N" + E.WährungsangabenNKS.ToString();


            this.dtbIstWertRelativ.Format = "N" + E.WährungsangabenNKS.ToString();

            DataGridViewRow[] DgvRowArray = new DataGridViewRow[DgvRows.Count];
            DataGridViewCell[] DgvCellArray = null;



            // Rows are rebuilt because a row can belong to only one DataGridView. A cloned cell
            // does not carry its value, so each Value is copied explicitly.
            for (int i = 0; i <= DgvRows.Count - 1; i++)
            {
                DgvRowArray[i] = (DataGridViewRow)DgvRows[i].Clone();
                DgvRowArray[i].Cells.Clear();
                DgvCellArray = new DataGridViewCell[DgvRows[i].Cells.Count];
                for (int ii = 0; ii <= DgvRows[i].Cells.Count - 1; ii++)
                {
                    DgvCellArray[ii] = (DataGridViewCell)DgvRows[i].Cells[ii].Clone();
                    DgvCellArray[ii].Value = DgvRows[i].Cells[ii].Value;
                }

                DgvRowArray[i].Cells.AddRange(DgvCellArray);
                DgvCellArray = null;
            }


            // The rows are added before the optional columns are removed, so each removal also
            // drops that column's cell from every copied row.
            this.dgvPositionen.Rows.AddRange(DgvRowArray);

            // Each column's Index is read at the moment it is removed, so an earlier removal
            // cannot shift the wrong column out.
            if (!(SeriennummernspalteAnzeigen)) { this.dgvPositionen.Columns.RemoveAt(dgcSeriennummer.Index); }
            if (!(ChargennummernspalteAnzeigen)) { this.dgvPositionen.Columns.RemoveAt(dgcChargennummer.Index); }
            if (!(ZeichnungsnummernspalteAnzeigen)) { this.dgvPositionen.Columns.RemoveAt(dgcZeichnungsnummer.Index); }

            dgvPositionen.ClearSelection();




        }

        private void cbvIstmenge_CheckedChanged(object sender, EventArgs e)
        {


            this.tbIstMenge.Enabled = this.cbvIstmenge.Checked;
            this.buOK.Enabled = this.cbvIstwert.Checked || this.cbvIstmenge.Checked;
            

            if (this.cbvIstmenge.Checked)
            {
                this.ActiveControl = this.tbIstMenge;
            }
            


        }

        private void cbvIstwert_CheckedChanged(object sender, EventArgs e)
        {



            this.tbIstWertAbsolut.Enabled = this.cbvIstwert.Checked;

            this.dtbIstWertRelativ.Enabled = this.cbvIstwert.Checked;

            this.buOK.Enabled = this.cbvIstwert.Checked || this.cbvIstmenge.Checked;

            if (this.cbvIstwert.Checked)
            {
                this.rbIstWertAbsolut.Enabled = true;
                this.rbIstWertRelativ.Enabled = true;
                // Checking Absolut runs its handler, which disables the relative box that was
                // enabled just above.
                this.rbIstWertAbsolut.Checked = true;


            }
            else
            {
                // Both radios are unchecked so that the next tick sets Absolut afresh and its
                // handler fires again.
                this.rbIstWertAbsolut.Checked = false;
                this.rbIstWertRelativ.Checked = false;
                this.rbIstWertAbsolut.Enabled = false;
                this.rbIstWertRelativ.Enabled = false;

            }



        }

        /// <summary>
        /// Only the radio that became checked acts and the unchecked event is ignored, so the two
        /// handlers never undo each other.
        /// </summary>
        private void rbIstWertAbsolut_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbIstWertAbsolut.Checked) 
            {
                this.tbIstWertAbsolut.Enabled = true;
                this.dtbIstWertRelativ.Enabled = false;

            }

        }

        private void rbIstWertRelativ_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbIstWertRelativ.Checked)
            {
                this.dtbIstWertRelativ.Enabled = true;
                this.tbIstWertAbsolut.Enabled = false;

            }
        }
    }
}
