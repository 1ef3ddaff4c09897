using FormularModul;
using System.Data;
using System.Collections;
using System.Linq;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using System.Collections.Generic;

namespace WaWi.Artikel.Lagerverwaltung
{
    /// <summary>
    /// Klasse für LagerBarcodes.
    /// </summary>
    public class LagerBarcode
    {
        /// <summary>
        /// Das DataSet für den Druck.
        /// </summary>
        private DataSet dsLager;
        /// <summary>
        /// Die DataTable für den Druck.
        /// </summary>
        private DataTable dtLager;

        #region DataColumns
        
        /// <summary>
        /// Die Spalte für den Barcode.
        /// </summary>
        private DataColumn dcBarcode;
        /// <summary>
        /// Die Spalte für den Barcode (Code128).
        /// </summary>
        private DataColumn dcBarcode_C128;
        /// <summary>
        /// Die Spalte für den Barcode (Code128) für PPS-Scanner.
        /// </summary>
        private DataColumn dcBarcode_C128_PPS;
        /// <summary>
        /// Die Spalte für den Grafikpfad des Code128-Barcodes.
        /// </summary>
        private DataColumn dcGrafikpfad_C128;
        /// <summary>
        /// Die Spalte für die Lagerortnummer.
        /// </summary>
        private DataColumn dcLagerOrtNr;
        /// <summary>
        /// Die Spalte für den Lagerort.
        /// </summary>
        private DataColumn dcLagerOrt;
        /// <summary>
        /// Die Spalte für die Lagerbereichsnummer.
        /// </summary>
        private DataColumn dcLagerBereichNr;
        /// <summary>
        /// Die Spalte für den Lagerbereich.
        /// </summary>
        private DataColumn dcLagerBereich;
        /// <summary>
        /// Die Spalte für die Lagerplatznummer.
        /// </summary>
        private DataColumn dcLagerPlatzNr;
        /// <summary>
        /// Die Spalte für den Lagerplatz.
        /// </summary>
        private DataColumn dcLagerPlatz;

        #endregion DataColumns
        /// <summary>
        /// Konstruktor. Erzeugt ein DataSet und setzt DataTables und DataColumns ein.
        /// </summary>
        public LagerBarcode()
        {
            // The report receives this DataSet, so table and column names act as the field names
            // it binds to.
            this.dsLager = new DataSet("Lager");

            this.dtLager = new DataTable("Lager");
            this.dcBarcode = new DataColumn("Barcode", typeof(string));
            this.dcBarcode_C128 = new DataColumn("Barcode_C128", typeof(string));
            this.dcBarcode_C128_PPS = new DataColumn("Barcode_C128_PPS", typeof(string));
            this.dcLagerOrtNr = new DataColumn("LagerOrtNr", typeof(string));
            this.dcLagerOrt = new DataColumn("LagerOrt", typeof(string));
            this.dcLagerBereichNr = new DataColumn("LagerBereichNr", typeof(string));
            this.dcLagerBereich = new DataColumn("LagerBereich", typeof(string));
            // This is the only integer column; default storage locations write 0 here, not an
            // empty string.
            this.dcLagerPlatzNr = new DataColumn("LagerPlatzNr", typeof(int));
            this.dcLagerPlatz = new DataColumn("LagerPlatz", typeof(string));
            this.dcGrafikpfad_C128 = new DataColumn("Grafikpfad_C128", typeof(string));

            this.dtLager.Columns.Add(this.dcBarcode);
            this.dtLager.Columns.Add(this.dcBarcode_C128);
            this.dtLager.Columns.Add(this.dcBarcode_C128_PPS);
            this.dtLager.Columns.Add(this.dcLagerOrtNr);
            this.dtLager.Columns.Add(this.dcLagerOrt);
            this.dtLager.Columns.Add(this.dcLagerBereichNr);
            this.dtLager.Columns.Add(this.dcLagerBereich);
            this.dtLager.Columns.Add(this.dcLagerPlatzNr);
            this.dtLager.Columns.Add(this.dcLagerPlatz);
            this.dtLager.Columns.Add(this.dcGrafikpfad_C128);

            this.dsLager.Tables.Add(this.dtLager);
        }
        /// <summary>
        /// Löscht die Datentabelle.
        /// </summary>
        public void Clear()
        {
            // Rows accumulate across EtikettenInDataTable calls until this is called, so one print
            // can carry many labels.
            this.dtLager.Rows.Clear();
        }
        /// <summary>
        /// Druckt Lagerplatz-Etiketten basierend auf einem Formular.
        /// </summary>
        /// <param name="ModulID">Die ID des Programmmoduls.</param>
        /// <param name="MaskeID">Die ID der Auftragsmaske.</param>
        /// <param name="SubmaskeID">Die ID der Submaske.</param>
        /// <param name="VarianteID">Die ID der Formularvariante.</param>
        /// <param name="Parent">Das übergeordnete Formular.</param>
        /// <param name="DocParams">Parameter für den Druck.</param>
        /// <param name="Quick">Quick-Print? Bei Preview auf 'false' setzen.</param>
        /// <param name="Parameter">Parameter für den Fusszeilentext des Formulars</param>
        /// <param name="PictureFiles">Grafiken, die nach Beenden gelöscht werden sollen</param>
        public void Drucken(
            ModulNummer ModulID,
            Formular.Maske MaskeID,
            Formular.SubMaske SubmaskeID,
            int VarianteID,
            Form Parent,
            ArrayList DocParams,
            bool Quick,
            string Parameter,
            List<string> PictureFiles
            )
        {
            // Failures in either path are reported through the notification helper and are not
            // rethrown to the caller.
            try
            {
                if (Quick)
                {
                    // The report ID is always encoded with ModulNummer.Benutzerlisten, whatever
                    // ModulID is; only the preview path uses ModulID.
                    int ReportID = Tools.EncodeID(ModulNummer.Benutzerlisten, MaskeID, SubmaskeID, VarianteID);
                    FormularModul.CRXI_R2.KernelBase kernel = FormularModul.CRXI_R2.KernelBase.CreateKernel(User.Current);
                    kernel.QuickPrint(ReportID, null, DocParams, true, true, null, this.dsLager, null, "");
                    // Quick print completes synchronously here, so the barcode images can be
                    // removed right away.
                    FormularModul.CRXI_R2.KernelBase.DeleteTempFiles(PictureFiles);
                }
                else
                {
                    // The preview form takes over PictureFiles, so the images must outlive this
                    // call until the form is done with them.
                    WindowsControlLibrary.Base.MdiHelper.AddChild(new PreviewForm(User.Current, ModulID,
                        MaskeID, SubmaskeID, VarianteID, DocParams, Parameter,
                        this.dsLager, null, true, true, true, null, null, -1, null) { TempPictureFiles = PictureFiles }, Parent);
                }
            }
            catch (System.Exception exc)
            {
                WindowsControlLibrary.FenvitoEvents.Notification(exc);
            }
        }
        /// <summary>
        /// Erzeugt eine Datatable mit Barcodes f&uuml;r das Drucken von Lagerplatz-Labels
        /// (im Unterschied zur regul&auml;ren &bdquo;Etikettenabfrage&ldquo;, wo 
        /// die Datentabelle Schritt für Schritt erzeugt wird) 
        /// </summary>
        /// <param name="LagerPlatz">Der Lagerplatz für den ein Label erstellt werden soll.<br />
        /// Ist dieser Parameter &lt;<b>null</b>&gt; oder hat er die ID = 0, so wird aus diesem ein 
        /// Default-Lagerplatz-Datensatz für den ausgewählten Lagerort erzeugt.
        /// </param>
        /// <param name="PictureFiles">Liste der zu löschenden Barcode-Grafiken..</param>
        /// <param name="Labelsize">Labelsize.</param>
        /// <returns>Die generierte Datentabelle.</returns>
        public DataTable EtikettenInDataTable(LagerPlatz LagerPlatz, ref List<string> PictureFiles, WaWi.Artikel.Artikelstamm.LabelSize Labelsize)
        {            
            // The row is filled completely before it is added to the shared table.
            DataRow row = this.dtLager.NewRow();

            //Barcode-Feld
            if (LagerPlatz == null) LagerPlatz = LagerManager.GetLagerPlatz(1);
            string Barcode = (LagerPlatz== null ? 1 : LagerPlatz.ID).ToString();
            // IDs are left-padded to at least six digits, e.g. 42 becomes "000042"; IDs of six or
            // more digits stay unchanged.
            Barcode = Barcode.Length < 6 ? Barcode.PadLeft(6, '0') : Barcode;
            // An empty path means rendering failed; the graphic column then stays unset and
            // nothing is queued for deletion.
            string GrafikpfadC128 = LagerBarcode.GeneriereBarcodeUndGrafik_Code128(Barcode, false, Labelsize);
            if (GrafikpfadC128 != "")
            {
                row[this.dcGrafikpfad_C128] = GrafikpfadC128;
                // A null list is accepted; the temp file is then not tracked for cleanup.
                if (PictureFiles != null)
                    PictureFiles.Add(GrafikpfadC128);
            }
            // All three text barcodes are escaped for RTF because the report fields render them as
            // RTF.
            row[this.dcBarcode] = Barcode.Encode4RTF();
            row[this.dcBarcode_C128] = Code128.Encode(Barcode).Encode4RTF();            
            // The PPS scanner variant encodes the same number behind a "99:" prefix, e.g.
            // "99:000042".
            row[this.dcBarcode_C128_PPS] = Code128.Encode("99:" + Barcode).Encode4RTF();
                        
            //Lager
            row[this.dcLagerOrtNr] = LagerPlatz.Lager.Nummer;
            row[this.dcLagerOrt] = LagerPlatz.Lager.Bezeichnung;

            //LagerBereich
            LagerBereich lb = LagerPlatz.LagerBereich;
            // Default areas print blank number and name, so no placeholder area appears on the
            // label.
            if (lb.IsDefault)
            {
                row[this.dcLagerBereichNr] = "";
                row[this.dcLagerBereich] = "";
            }
            else
            {
                string lbb = lb.Bezeichnung.Trim();
                row[this.dcLagerBereichNr] = lb.Nummer;
                // A blank or whitespace-only name falls back to the area number, so the name field
                // is never empty.
                row[this.dcLagerBereich] = string.IsNullOrEmpty(lbb) ? lb.Nummer : lbb;
            }

            //LagerPlatz
            if (LagerPlatz.IsDefault)
            {
                // Default locations get 0 and an empty name.
                row[this.dcLagerPlatzNr] = 0;
                row[this.dcLagerPlatz] = "";
            }
            else
            {
                string lpb = LagerPlatz.Bezeichnung.Trim();
                row[this.dcLagerPlatzNr] = LagerPlatz.Nummer;
                // As with the area, a blank name falls back to the number, converted to text for
                // the string column.
                row[this.dcLagerPlatz] = string.IsNullOrEmpty(lpb) ? LagerPlatz.Nummer.ToString() : lpb;
            }

            this.dtLager.Rows.Add(row);
            // This returns the shared table with every row added so far, not just the new one.
            return this.dtLager;
        }

        /// <summary>
        /// Erzeugt aus einem Text einen Barcode (Code128)
        /// </summary>
        /// <param name="Text">Der Text, der in einen Barcode (Code128) gewandelt werden soll.</param>
        /// <param name="KleinerBC">Soll ein kleinerer Barcode erzeugt werden (G&uuml;ltigkeitsbereich: 0 oder 1).</param>
        /// <param name="Labelsize"></param>
        /// <returns>Der Pfad auf die generierte Grafikdatei.</returns>
        public static string GeneriereBarcodeUndGrafik_Code128(string Text, bool KleinerBC, WaWi.Artikel.Artikelstamm.LabelSize Labelsize)
        {
            // GetTempFileName creates an empty file on disk; the path is passed by ref, so the
            // renderer may replace it.
            string TempGrafik = System.IO.Path.GetTempFileName();
            string ErzeugteGrafik = TempGrafik;
            // The small variant uses 100 and 135 in place of 180 and 150 for the two size
            // arguments.
            if (WaWi.Artikel.Artikelstamm.BarcodeHelper.Barcode2Grafik(
                BarcodeTyp.Code_128, Text, "Code 128", (KleinerBC ? 100 : 180), false, 
                true, (KleinerBC ? 135 : 150), 0, ref TempGrafik, Labelsize))
                return TempGrafik;
            else
            {
                try
                {
                    System.IO.File.Delete(ErzeugteGrafik);
                    if (!string.IsNullOrEmpty(TempGrafik) && TempGrafik != ErzeugteGrafik)
                        System.IO.File.Delete(TempGrafik);
                }
                catch (System.Exception) { }
                return "";
            }
        }
        /// <summary>
        /// Existiert die Schriftart f&uuml;r den Code128-Barcode (Erstmal auf dem localen Rechner)?
        /// </summary>
        /// <returns>Ist die Code128-Schriftart installiert?</returns>
        public static bool PossesFont4BarCode_C128()
        {
            using (System.Drawing.Text.InstalledFontCollection fc = new System.Drawing.Text.InstalledFontCollection())
            {
                // The family name must match "Code 128" exactly, and only fonts installed on this
                // machine are checked.
                return fc.Families.Any(ff => ff.Name == "Code 128");
            }
        }
        /// <summary>
        /// Ereignishandler für das Schliessen des PreviewForms.
        /// </summary>
        /// <param name="sender">Aufrufendes Objekt.</param>
        /// <param name="e">Das Ereignisargument.</param>
        private void pf_FormClosed(object sender, FormClosedEventArgs e)
        {
            ((IPreviewForm)sender).Dispose();
        }
    }
}
