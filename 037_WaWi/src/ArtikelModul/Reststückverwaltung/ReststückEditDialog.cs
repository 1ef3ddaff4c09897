/*
 * Shows and edits one remnant piece (Reststück) in a Windows Forms dialog: its description,
 * dimensions, quantities, picture, archive flag and storage area, plus the serial, batch and
 * drawing numbers of its linked stock object. There are two ways in. One takes an existing
 * Reststück. The other takes an article variant ID with serial and batch numbers from an
 * inventory; it then finds a matching stock object or builds an unsaved one, and prepares a new
 * Reststück from it. The Protected and Edit properties control which fields can be typed into and
 * which toolbar buttons work, and ContentChanged switches the dialog into edit mode. On an OK
 * close in inventory mode, the stock object and the Reststück are saved together and the Reststück
 * is handed back through Tag.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using DatabaseLibrary;
using WindowsControlLibrary;
using LagerModul;
using CallaTia;
using WindowsControlLibrary.Benutzerverwaltung;
using FormularModul;
using WindowsControlLibrary.SpecialControls.Einheiten;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Reststückverwaltung
{
	public class ReststückEditDialog : WindowsControlLibrary.Base.ZephirBaseDialog
	{
        private Artikel artikel;
        private Reststück rs;
        private LagerModul.LagerEinzelobjekt leo;
        /// <summary>
        /// True while there are unsaved changes. Only the Edit property writes it, and that
        /// property also sets the toolbar buttons to match.
        /// </summary>
        private bool edit = false;
        /// <summary>
        /// Backing value for Protected. It starts true because the base constructor locks the
        /// fields.
        /// </summary>
        private bool protect = true;
        private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung ze;
        /// <summary>
        /// Only the inventory constructor sets this. It is passed to rs.Save when the dialog closes
        /// in inventory mode.
        /// </summary>
        private int inventurID = 0;
        private string rolle;
        private LizenzTyp lizenzTyp;
        /// <summary>
        /// Created in Lizenz_und_Rechte and disposed in Dispose.
        /// </summary>
        private DatensatzPermSet dsPermSet;
        /// <summary>
        /// Set only at the very end of the inventory constructor. From then on Speichern runs
        /// ReststückGenerieren first, and the Save button and the save shortcut stay off.
        /// </summary>
        private bool CallByInventur = false;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbBeschreibung;
        private WindowsControlLibrary.BaseControls.ZephirRichTextBox riBeschreibung;
        private System.Windows.Forms.GroupBox gbAngaben;
        private WindowsControlLibrary.BaseControls.ZephirLabel laLager;
        private LagerModul.LagerPicker lpLager;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobLagerplatz;
        private WindowsControlLibrary.BaseControls.ZephirLabel laLagerplatz;
        private WindowsControlLibrary.BaseControls.ZephirLabel laZeichnungsnummer;
        private WindowsControlLibrary.BaseControls.ZephirLabel laChargennummer;
        private WindowsControlLibrary.BaseControls.ZephirLabel laSeriennummer;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbZeichnungsnummer;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbChargennummer;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSeriennummer;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbArchiv;
        private WindowsControlLibrary.SpecialControls.PictureHolder picReststück;
        private WindowsControlLibrary.BaseControls.ZephirLabel laMenge;
        private WindowsControlLibrary.BaseControls.ZephirLabel laMaße;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucMenge;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucHöhe;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucBreite;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucLänge;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbReststücknummer;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
        private WindowsControlLibrary.BaseControls.ZephirLabel laReststücknummer;
        private WindowsControlLibrary.BaseControls.ZephirLabel laBezeichnung;
        private System.Windows.Forms.ToolBar toolBar;
        private System.Windows.Forms.ToolBarButton buBearbeiten;
        private System.Windows.Forms.ToolBarButton buSpeichern;
        private System.Windows.Forms.ToolBarButton buVerwerfen;
        private System.Windows.Forms.ToolBarButton buDrucken;
        private System.Windows.Forms.ToolBarButton buBeenden;
        private System.Windows.Forms.ToolBarButton buÄnderungen;
        private System.Windows.Forms.ImageList imageList;
        private WindowsControlLibrary.BaseControls.ZephirLabel laPPS;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucMengePPS;
        private WindowsControlLibrary.BaseControls.ZephirButton buOK;
        private WindowsControlLibrary.BaseControls.ZephirButton buAbbrechen;

        /// <summary>
        /// Every other constructor chains to this one, so ze is always loaded before Drucken
        /// formats numbers with it.
        /// </summary>
        public ReststückEditDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            //set zusätzliche Werte für die Einheitencontrols (wegen Subklassifizierung)
            ucLänge.Einheit = EinheitenTabelle.GetEinheitByMatchCode("cm");
            // Length, width and height all default to centimetres. The quantity defaults to pieces
            // until the inventory path replaces that unit.
            ucBreite.Einheit = EinheitenTabelle.GetEinheitByMatchCode("cm");
            ucHöhe.Einheit = EinheitenTabelle.GetEinheitByMatchCode("cm");
            ucMenge.Einheit = EinheitenTabelle.GetEinheitByMatchCode("Stück");
            ze = ZephirEinrichtung.GetEinrichtung();
            // The dimension fields take their decimal places from the setup. The two quantity
            // fields are fixed at 4.
            ucLänge.MaxNachkommaStellen = ze.MengenangabenNKS;
            ucHöhe.MaxNachkommaStellen = ze.MengenangabenNKS;
            ucBreite.MaxNachkommaStellen = ze.MengenangabenNKS;
            ucMenge.MaxNachkommaStellen = 4;
            ucMengePPS.MaxNachkommaStellen = 4;
            // The dialog starts read-only. The user must press Bearbeiten (or its shortcut key),
            // or come in through the inventory path, before the fields open.
            this.Protected = true;
        }

        /// <summary>
        /// Opens an existing Reststück. The storage area comes from, in order: the Reststück's own
        /// storage place, then the first StandardlagerID in the Lagereinrichtung table, then, after
        /// Laden, the article's first allowed storage variant.
        /// </summary>
        public ReststückEditDialog(LizenzTyp LizenzTyp, string Rolle, Reststück rs)
            : this()
        {
            Lizenz_und_Rechte(LizenzTyp, Rolle);

            this.rs = rs;
            this.Text = "Reststück " + rs.Reststücknummer;
            // A stock object is loaded only for a positive ID. Otherwise leo stays null, and the
            // serial, batch and drawing fields stay empty.
            if (rs.LagerEinzelobjektID > 0)
                this.leo = new LagerModul.LagerEinzelobjekt(rs.LagerEinzelobjektID);
            this.artikel = Artikel.Load(rs.VariantenID);

            this.tbReststücknummer.Text = this.rs.Reststücknummer;
            //Lager vorher zuordnen - wegen Fokus!
            this.lpLager.Artikel = this.artikel;
            if (this.rs.LagerPlatz != null)
                this.lpLager.LagerBereich = this.rs.LagerPlatz.LagerBereich;
            else
                if (this.artikel != null)
                {
                    //wenn kein RS-Lagerplatz vorhanden ist, versuchen wir es mit dem Standardlager aus der Lagereinrichtung
                    IList lid = User.Current.Datenbankverbindung.getSingleColumn("Select StandardlagerID from lagereinrichtung");
                    // An empty result leaves the storage area unset, so the fallback after Laden
                    // decides it.
                    if (lid.Count != 0)
                    {
                        int standardlagerId = Convert.ToInt32(lid[0]);
                        this.lpLager.LagerBereich = LagerManager.GetLagerPlatz(standardlagerId).LagerBereich;
                    }
                }

            // Laden fills the fields from rs and ends with Edit = false. So the dialog opens out
            // of edit mode, with Drucken enabled.
            Laden();
            //kein Lager auf der RS-Karte, dann nehmen wir das erste zulässige Lager des Artikels
            if (this.lpLager.LagerBereich == null && this.artikel != null)
            {
                // The loop breaks after its first element, so only the first LagerVariante is
                // used. An article with no variants leaves the area null.
                foreach (LagerVariante lv in this.artikel.LagerVarianten)
                {
                    this.lpLager.LagerBereich = lv.LagerBereich;
                    break;
                }
            }
            // Serial, batch and drawing numbers come from the stock object, not from the
            // Reststück.
            if (this.leo != null)
            {
                this.tbSeriennummer.Text = this.leo.Serial;
                this.tbChargennummer.Text = this.leo.Charge;
                this.tbZeichnungsnummer.Text = this.leo.Zeichnungsnummer;
            }
        }

        /// <summary>
        /// Edit-Dialog für neu anzulegende Reststücke über die Inventurcollection. Die Id des Leo
        /// kann sowohl positiv (alter Bestand) oder 0 (neuer Bestand) sein.
        /// </summary>
        public ReststückEditDialog(LizenzTyp LizenzTyp, string Rolle, int VID, string sn, string cn, int inventurID)
            : this()
        {
            // Sets up the permission set before anything else. The early return below still leaves
            // it in place.
            Lizenz_und_Rechte(LizenzTyp, Rolle);

            string sNr = "";
            string cNr = "";
            bool gefunden = false;
            this.inventurID = inventurID;

            // Returns before artikel, leo and rs are created, so Reststück returns null and
            // CallByInventur stays false.
            if (VID < 1)
                return;
            //da die VarianteID hier zuverlässig ist, holen wir den Artikel
            this.artikel = Artikel.Load(VID);
            // Null and empty inputs both become "", so the search always gets non-null strings.
            if (sn != null && sn != "")
                sNr = sn;
            if (cn != null && cn != "")
                cNr = cn;

            //ist das Artikel auf Lager vorhanden? Wenn ja, wird LEO geholt
            try
            {
                // Looks up existing stock of this article with the given serial and batch numbers,
                // limited to the Bestand type.
                LEOList list = LagerEinzelobjekt.Suchen(this.artikel, sNr, cNr,
                    null, null, null, null, null, null, -1, LEOTyp.Bestand);

                if (list != null)
                {
                    if (list.Count > 0)
                    {
                        // When several stock objects match, the first one is used.
                        this.leo = list[0];
                        gefunden = true;
                    }
                }
            }
            catch (Exception) { }

            //nicht auf Lager vorhanden, dann Klasse ungespeichert anlegen
            if (!gefunden)
            {
                // The new stock object takes its data from the article and starts with quantity 0.
                // Its storage place comes from GetLagerPlatzID, which can be -1.
                this.leo = new LagerModul.LagerEinzelobjekt();
                this.leo.Bezeichnung = this.artikel.Bezeichnung;
                this.leo.Charge = cNr;
                leo.DB = User.Current.Datenbankverbindung;
                this.leo.Hersteller = this.artikel.BasisArtikel.Hersteller;
                this.leo.LagerplatzID = GetLagerPlatzID();
                this.leo.Lieferant = this.artikel.BasisArtikel.Lieferant;
                this.leo.Serial = sNr;
                this.leo.VariantenID = VID;
                this.leo.Version = this.artikel.BasisArtikel.Version;
                this.leo.Zeichnungsnummer = this.artikel.BasisArtikel.Zeichnungsnummer;
                this.leo.Menge = 0;
            }

            this.rs = new Reststück();
            // The new Reststück takes its starting data from the stock object, whether that was
            // found or just built.
            this.rs.Kopieren(this.leo);

            //RS-Nummer generieren und einsetzen
            rs.Reststücknummer = Reststück.NächsteNummer(this.artikel);
            // This number is only for display. ReststückGenerieren calls NächsteNummer again when
            // saving, and that result overwrites this one.
            this.tbReststücknummer.Text = this.rs.Reststücknummer;
            //Lager vorher zuordnen - wegen Fokus!
            this.lpLager.Artikel = this.artikel;
            //Lager nicht aus der Lagervariante holen, weil der Artikel nicht vorhanden oder womöglich
            //mehrfach an verschiedenen Lagerplätzen gelagert wird
            if (this.rs.LagerPlatz != null)
                this.lpLager.LagerBereich = this.rs.LagerPlatz.LagerBereich;
            else
                if (this.artikel != null)
                    this.lpLager.LagerBereich = this.artikel.DefaultLager.LagerBereich;

            // Laden leaves the quantity fields protected, as the designer set them, so the loop
            // below opens them.
            Laden();

            //Felder freigeben
            foreach (Control c in this.Controls)
            {
                if (c is GroupBox && c.Name == "gbAngaben")
                {
                    foreach (Control ct in c.Controls)
                    {
                        if (ct is EinheitenControl)
                            ((EinheitenControl)ct).Protected = false;
                    }
                }
            }

            //Inventurdaten nachsetzen
            this.tbSeriennummer.Text = this.leo.Serial;
            this.tbChargennummer.Text = this.leo.Charge;
            this.tbZeichnungsnummer.Text = this.leo.Zeichnungsnummer;
            // The quantity field switches to the article's sales unit, found by match code. The
            // PPS field takes the article's PPS unit.
            ucMenge.Einheit = EinheitenTabelle.GetEinheitByMatchCode(this.artikel.BasisArtikel.VKEinheit);
            ucMengePPS.Einheit = this.artikel.BasisArtikel.PPSEinheit;

            // CallByInventur is still false here, so the Edit setter turns Save on. The next lines
            // turn it off by hand and then set the inventory flag.
            this.Protected = false;
            this.Edit = true;
            this.buBearbeiten.Enabled = false;
            this.buSpeichern.Enabled = false;
            CallByInventur = true;
            this.Text = "Neues Reststück anlegen";

            //Mengenüberrechnung triggern
            ucMenge.WertEinheit = new WertEinheit(1, EinheitenTabelle.GetEinheitByMatchCode(this.artikel.BasisArtikel.VKEinheit));
            ucMenge_Leave(null, null);
        }

        

        /// <summary>
        /// Locks or unlocks only the description, picture, dimensions and archive fields. The
        /// storage pickers and the two quantity fields keep their own state.
        /// </summary>
        private bool Protected
        {
            get { return this.protect; }
            set
            {
                protect = value;
                this.tbBezeichnung.Protected = value;
                this.picReststück.Protected = value;
                this.ucBreite.Protected = value;
                this.ucHöhe.Protected = value;
                this.ucLänge.Protected = value;
                this.riBeschreibung.Protected = value;
                this.cbArchiv.Protected = value;
            }
        }

        /// <summary>
        /// Save is on only while editing and only outside inventory mode. Discard follows the edit
        /// state. Printing is on only when nothing is pending, and Drucken checks that same button
        /// state.
        /// </summary>
        private bool Edit
        {
            get { return this.edit; }
            set
            {
                this.edit = value;
                this.buSpeichern.Enabled = value && !this.CallByInventur;
                this.buVerwerfen.Enabled = value;
                this.buDrucken.Enabled = !value;
            }
        }

        /// <summary>
        /// wird im Hauptsuchdialog Reststückverwaltung/Reststück aufgerufen, da nach dem Schließen
        /// das Objekt wichtig ist, um es in der ObjektCollection aktualisiert zurückzugeben, je nach 
        /// Bedarf
        /// </summary>
        public Reststück Reststück
        {
            // Null when the inventory constructor returned early because the variant ID was below
            // 1.
            get { return this.rs; }
        }

        //****************************************************

        private bool Lizenz_und_Rechte(LizenzTyp LizenzTyp, string Rolle)
        {
            this.lizenzTyp = LizenzTyp;
            this.rolle = Rolle;
            this.dsPermSet = new DatensatzPermSet(this.rolle, this.lizenzTyp, false);
            return true;
        }

        /// <summary>
        /// Always returns true. Quantities are written to rs only through ReststückGenerieren, so
        /// outside inventory mode they are never copied from the controls here.
        /// </summary>
        private bool Speichern()
        {
            //abspeichern Reststück und/oder LEO, je nach Aufruf!
            if(this.CallByInventur)
                this.ReststückGenerieren();

            rs.Bezeichnung = this.tbBezeichnung.Text;
            rs.Länge = this.ucLänge.WertEinheit;
            rs.Breite = this.ucBreite.WertEinheit;
            rs.Höhe = this.ucHöhe.WertEinheit;
            rs.Archiv = this.cbArchiv.Checked;
            rs.Beschreibung = this.riBeschreibung.Text;
            rs.ImageData = this.picReststück.ImageData;

            //Speichern
            rs.Save();
            // Leaving edit mode turns printing back on. The fields stay unprotected and Bearbeiten
            // stays disabled.
            Edit = false;
            return true;
        }

        /// <summary>
        /// Funktion sammelt die Daten, wenn der RS generiert werden soll,
        /// z. B. für die Inventur
        /// </summary>
        private void ReststückGenerieren()
        {
            rs.CallFromInventur = CallByInventur;
            rs.Artikel = this.artikel;
            // This is 0 when the stock object was built unsaved in the constructor.
            rs.LagerEinzelobjektID = this.leo.ID;
            rs.Chargennummer = this.leo.Charge;
            rs.LagerPlatzID = this.leo.LagerplatzID;
            rs.Reststücknummer = Reststück.NächsteNummer(this.artikel);
            rs.Seriennummer = this.leo.Serial;
            rs.Zeichnungsnummer = this.leo.Zeichnungsnummer;
            rs.Menge = this.ucMenge.WertEinheit;
            rs.MengePPS = this.ucMengePPS.WertEinheit;
            rs.db_Conn = User.Current.Datenbankverbindung;
            // When no picture is present, Bild is set to null explicitly so the stored picture is
            // cleared.
            if (picReststück.ImageData == null)
                rs.Bild = null; //zum löschen
            
        }

        /// <summary>
        /// Tries three sources in order: the base article's default storage ID, then the first
        /// non-null LagerPlatzID among the variant's LagerVariante rows, then -1 when neither gives
        /// a value.
        /// </summary>
        private int GetLagerPlatzID()
        {
            //zunächst bei Defaultlager nachschauen
            if (this.artikel.BasisArtikel.DefaultLager != null)
                return this.artikel.BasisArtikel.DefaultLager.ID;
            //sonst irgendwelches zulässige Lager holen
            DataReaderEx dtrlx = User.Current.Datenbankverbindung.getResultReaderEx("SELECT lv.LagerPlatzID FROM LagerVariante lv WHERE lv.VariantenID=" + this.artikel.VariantenID);
            try
            {
                while (dtrlx.Read())
                    if (!dtrlx.IsDBNull("LagerPlatzID"))
                        return dtrlx.GetInt32("LagerPlatzID");
            }
            finally
            {
                // The finally block closes the reader even when the loop returns early with a
                // match.
                dtrlx.Close();
            }
            return -1;
        }

        /// <summary>
        /// Copies the stored Reststück values back into the fields and leaves edit mode. Verwerfen
        /// and Escape use it to discard changes. Storage, serial and batch fields are not reloaded,
        /// and protection is not restored.
        /// </summary>
        private void Laden()
        {
            this.tbBezeichnung.Text = rs.Bezeichnung;
            this.riBeschreibung.Text = rs.Beschreibung;
            this.ucLänge.WertEinheit = rs.Länge ;
            this.ucBreite.WertEinheit = rs.Breite;
            this.ucHöhe.WertEinheit = rs.Höhe;
            ucMenge.WertEinheit = rs.Menge;
            ucMengePPS.WertEinheit = rs.MengePPS;
            this.cbArchiv.Checked = rs.Archiv;
            this.picReststück.ImageData = rs.ImageData;

            this.Edit = false;
        }

        private void Drucken()
        {
            // Blocks printing while there are unsaved edits. This covers both the toolbar button
            // and the print shortcut.
            if (!buDrucken.Enabled)
                return;
            try
            {
                // Builds a one-table, one-row DataSet with string columns only, so the values are
                // formatted here before the report gets them.
                using (DataSet dsp = new DataSet("ReststückDruck"))
                {
                    DataTable dtabp = new DataTable("ReststückDruck");
                    DataColumn dcRSN = new DataColumn("Reststücknummer", typeof(string));
                    DataColumn dcAtN = new DataColumn("Artikelnummer", typeof(string));
                    DataColumn dcBez = new DataColumn("Bezeichnung", typeof(string));
                    DataColumn dcM = new DataColumn("Menge", typeof(string));
                    DataColumn dcMP = new DataColumn("MengePPS", typeof(string));
                    DataColumn dcL = new DataColumn("Länge", typeof(string));
                    DataColumn dcB = new DataColumn("Breite", typeof(string));
                    DataColumn dcH = new DataColumn("Höhe", typeof(string));
                    DataColumn dcBs = new DataColumn("Beschreibung", typeof(string));
                    DataColumn dcSN = new DataColumn("Seriennummer", typeof(string));
                    DataColumn dcCNr = new DataColumn("Chargennummer", typeof(string));
                    DataColumn dcZN = new DataColumn("Zeichnungsnnummer", typeof(string));
                    DataColumn dcLg = new DataColumn("Lagerort", typeof(string));

                    dtabp.Columns.Add(dcRSN);
                    dtabp.Columns.Add(dcAtN);
                    dtabp.Columns.Add(dcBez);
                    dtabp.Columns.Add(dcM);
                    dtabp.Columns.Add(dcMP);
                    dtabp.Columns.Add(dcL);
                    dtabp.Columns.Add(dcB);
                    dtabp.Columns.Add(dcH);
                    dtabp.Columns.Add(dcBs);
                    dtabp.Columns.Add(dcSN);
                    dtabp.Columns.Add(dcCNr);
                    dtabp.Columns.Add(dcZN);
                    dtabp.Columns.Add(dcLg);

                    dsp.Tables.Add(dtabp);

                    DataRow dr = dtabp.NewRow();

                    dr[dcRSN] = this.rs.Reststücknummer;
                    dr[dcAtN] = this.rs.Artikel.Artikelnummer;
                    dr[dcBez] = this.rs.Bezeichnung;
                    // The format "n" plus the setup's decimal places, for example "n2", prints
                    // 1234.5 as 1,234.50 with group separators for the current culture. The PPS
                    // quantity uses its own decimal setting.
                    dr[dcM] = this.rs.Menge.ToString("n" + ze.MengenangabenNKS);
                    dr[dcMP] = this.rs.MengePPS.ToString("n" + ze.MengenAngabenNKS_PPS);
                    dr[dcL] = this.rs.Länge.ToString("n" + ze.MengenangabenNKS);
                    dr[dcB] = this.rs.Breite.ToString("n" + ze.MengenangabenNKS);
                    dr[dcH] = this.rs.Höhe.ToString("n" + ze.MengenangabenNKS);
                    dr[dcBs] = this.rs.Beschreibung;
                    dr[dcSN] = this.rs.Seriennummer;
                    dr[dcCNr] = this.rs.Chargennummer;
                    dr[dcZN] = this.rs.Zeichnungsnummer;
                    // If any line in this block throws, the catch below reports the message and no
                    // preview opens.
                    dr[dcLg] = this.rs.LagerPlatz.FullName;
                    dtabp.Rows.Add(dr);

                    // Hands the data to the preview overload with fixed module, mask, sub-mask and
                    // variant numbers.
                    Drucken(dsp, 4, 3, 1, 0);
                }
            }
            catch (Exception exp)
            {
                ZephirEvents.Notification(@exp.Message);
            }
        }

        /// <summary>
        /// Passes the Reststück ID as the single form parameter, along with the DataSet, to a modal
        /// preview. Any error is reported as a notification.
        /// </summary>
        private void Drucken(DataSet ds, int modulID, int maskeID, int submaskeID, int varianteID)
        {
            System.Collections.ArrayList parameter = new System.Collections.ArrayList();
            parameter.Add(new FormularModul.FormParam("ReststueckID", this.rs.ID));
            try
            {
                PreviewForm pForm = new PreviewForm(
                    Benutzerverwaltung.User.Current,
                    modulID,
                    maskeID,
                    submaskeID,
                    varianteID,
                    parameter,
                    ds,
                    null,
                    false,
                    null);
                pForm.ShowDialog();
            }
            catch (Exception exc)
            {
                ZephirEvents.Notification(exc);
            }
        }

        //validierungen der LagerComboboxen...
        private void lpLager_Validated(object sender, System.EventArgs e)
        {
            // An empty selection is accepted. Otherwise the chosen area must match a LagerVariante
            // of the article by ID, or it is cleared and focus goes back to the picker.
            if (this.lpLager.LagerBereich != null)
            {
                bool gefunden = false;
                foreach (LagerVariante lv in this.artikel.LagerVarianten) //zulässige Lager
                {
                    if (lv.LagerBereich.ID == this.lpLager.LagerBereich.ID)
                        gefunden = true;
                }
                if (!gefunden)
                {
                    MessageBox.Show("Dieses Lager führt den Artikel nicht!");
                    this.lpLager.LagerBereich = null;
                    this.lpLager.Focus();
                }
            }
        }

        /// <summary>
        /// Hooked to the change events of every editable control.
        /// </summary>
        private void ContentChanged(object sender, EventArgs e)
        {
            //die Comboboxen laufen erst auf ContentChanged, bevor das Edit gesetzt wird.
            //Daher der Trick über das Bearbeiten-Flag:
            if (!buBearbeiten.Enabled)
                Edit = true;

            //nachfolgende Combobox nachladen
            if (sender is LagerPicker)
                if (cobLagerplatz.Items.Count != 0)
                    cobLagerplatz.SelectedIndex = 0;//an das erste anpassen
        }

        /// <summary>
        /// Acts only on an OK result. With pending edits it asks the user: Yes saves, Cancel keeps
        /// the dialog open, No closes without saving. Inside that edit block the local rs holds the
        /// answer and hides the field.
        /// </summary>
        private void ReststückEditDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                if (this.Edit)
                {

                    DialogResult rs = MessageBox.Show("Möchten Sie die vorgenommenen Änderungen abspeichern?", "Speichern", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (rs == DialogResult.Yes)
                    {
                        if (!Speichern())
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                    else
                        if (rs == DialogResult.Cancel)
                        {
                            e.Cancel = true;
                            return;
                        }
                }
                //die folgenden Daten müssen im InventurCollectionScreen wieder ins Listenelement geschrieben werden
                if (this.CallByInventur)
                {
                    this.Tag = this.rs;

                    //in jedem Fall LeoID, falls nachgelegt wurde
                    if (leo != null)
                    {
                        // A stock object that was never stored and has no supplier takes the
                        // supplier of the base article.
                        if (leo.ID == 0 && leo.LieferantID == 0)
                            if (rs.Artikel != null)
                                if (rs.Artikel.BasisArtikel.Lieferant != null)
                                    leo.Lieferant = rs.Artikel.BasisArtikel.Lieferant;
                        //Menge fehlt natürlich noch in BasisEinheit
                        leo.Menge = rs.Menge.Convert(EinheitenTabelle.GetEinheitByID(32)).Wert; //Stueck
                        leo.EinkaufsDatum = new ZephirDate(User.Current.Datenbankverbindung.GetDate());
                        // The stock object is stored first, and then the Reststück is saved with
                        // it and the inventory ID.
                        leo.SaveInventur();
                        this.rs.Save(this.leo, inventurID);
                    }
                }
            }
            else if (this.CallByInventur)
                this.Tag = null;
        }


        /// <summary>
        /// Bearbeiten only unlocks the fields. Edit becomes true on the first ContentChanged.
        /// Beenden closes with OK, so FormClosing can still ask about saving.
        /// </summary>
        private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if (e.Button == buBearbeiten)
            {
                e.Button.Enabled = false;
                this.Protected = false;
                this.tbBezeichnung.Focus();
            }
            else if (e.Button == buSpeichern)
                Speichern();
            else if (e.Button == buVerwerfen)
                Laden();
            else if (e.Button == buDrucken)
                Drucken();
            else if (e.Button == buBeenden)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Bildet die Standardzuweisung von Tastenkombinationen ab:
        /// 
        /// F4: Bearbeiten
        /// F2: Speichern;
        /// ESC abhängig von Edit (true=Verwerfen; false=Schließen);
        /// F9: Drucken
        /// </summary>
        /// <param name="msg">die Fensternachricht</param>
        /// <param name="keyData">die zu analysierende Taste</param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Each key comes from the configured key mapping. A matched key returns true, so it is
            // not passed on to other handlers.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Bearbeiten))
            {
                this.buBearbeiten.Enabled = false;
                this.Protected = false;
                this.tbBezeichnung.Focus();
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Speichern))
            {
                // The save shortcut does nothing in inventory mode, matching the disabled Save
                // button.
                if (!this.CallByInventur)
                    this.Speichern();
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Schliessen))
            {
                // Close discards pending edits first. Only a second press, outside edit mode,
                // closes the dialog with OK.
                if (this.Edit)
                    Laden();
                else
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                return true;
            }
            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Drucken))
            {
                this.Drucken();
                return true;
            }
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Runs only when the article has a positive sales-to-PPS factor and the quantity field is
        /// open. The quantity is converted to unit 32 and multiplied by the factor. Example: 4
        /// pieces × 2.5 = 10 in the PPS unit.
        /// </summary>
        private void ucMenge_Leave(object sender, EventArgs e)
        {
            if (this.artikel != null)
            {
                //wenn Werte für eine Umrechnung von Menge in VKE und PPS vorliegt
                if (this.artikel.BasisArtikel.FaktorVkZuPPS > 0 && !ucMenge.Protected)
                {
                    WertEinheit weVKE = ucMenge.WertEinheit;
                    weVKE.ConvertTo(EinheitenTabelle.GetEinheitByID(32)); //Stueck
                    WertEinheit weMPP = new WertEinheit(weVKE.Wert * artikel.BasisArtikel.FaktorVkZuPPS, artikel.BasisArtikel.PPSEinheit);
                    ucMengePPS.WertEinheit = weMPP;
                }
            }
        }

        /// <summary>
        /// The reverse of ucMenge_Leave. The PPS value is divided by the factor and shown in unit
        /// 32. Example: 10 ÷ 2.5 = 4. The check for a factor above 0 also rules out division by
        /// zero.
        /// </summary>
        private void ucMengePPS_Leave(object sender, EventArgs e)
        {
            if (this.artikel != null)
            {
                //wenn Werte für eine Umrechnung von Menge in VKE und PPS vorliegt
                if (this.artikel.BasisArtikel.FaktorVkZuPPS > 0 && !ucMengePPS.Protected)
                {
                    WertEinheit wePPE = ucMengePPS.WertEinheit;
                    wePPE.ConvertTo(artikel.BasisArtikel.PPSEinheit);
                    WertEinheit weVKE = new WertEinheit(wePPE.Wert / artikel.BasisArtikel.FaktorVkZuPPS, EinheitenTabelle.GetEinheitByID(32));
                    ucMenge.WertEinheit = weVKE;
                }
            }
        }

        /// <summary>
        /// Saves even when nothing was changed. Speichern sets Edit to false, so FormClosing does
        /// not ask again.
        /// </summary>
        private void buOK_Click(object sender, System.EventArgs e)
        {
            Speichern();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// A Cancel result skips the save prompt in FormClosing. In inventory mode it also clears
        /// Tag.
        /// </summary>
        private void buAbbrechen_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The permission set is disposed whatever the value of disposing is. The designer
        /// components are disposed only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (dsPermSet != null)
                dsPermSet.Dispose();
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It wires ContentChanged on the editable controls, Leave on both
        /// quantity fields, Validated on the storage picker, the toolbar click and FormClosing.
        /// Both quantity fields start protected, and Save and Discard start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReststückEditDialog));
            this.gbBeschreibung = new System.Windows.Forms.GroupBox();
            this.riBeschreibung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.gbAngaben = new System.Windows.Forms.GroupBox();
            this.laPPS = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucMengePPS = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.laLager = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lpLager = new LagerModul.LagerPicker();
            this.cobLagerplatz = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.laLagerplatz = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laZeichnungsnummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laChargennummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laSeriennummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbZeichnungsnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbChargennummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbSeriennummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.cbArchiv = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.picReststück = new WindowsControlLibrary.SpecialControls.PictureHolder();
            this.laMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laMaße = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucHöhe = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucBreite = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ucLänge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.tbReststücknummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laReststücknummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laBezeichnung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.toolBar = new System.Windows.Forms.ToolBar();
            this.buBearbeiten = new System.Windows.Forms.ToolBarButton();
            this.buSpeichern = new System.Windows.Forms.ToolBarButton();
            this.buVerwerfen = new System.Windows.Forms.ToolBarButton();
            this.buÄnderungen = new System.Windows.Forms.ToolBarButton();
            this.buDrucken = new System.Windows.Forms.ToolBarButton();
            this.buBeenden = new System.Windows.Forms.ToolBarButton();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.buOK = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buAbbrechen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.gbBeschreibung.SuspendLayout();
            this.gbAngaben.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbBeschreibung
            // 
            this.gbBeschreibung.Controls.Add(this.riBeschreibung);
            this.gbBeschreibung.Location = new System.Drawing.Point(0, 272);
            this.gbBeschreibung.Name = "gbBeschreibung";
            this.gbBeschreibung.Size = new System.Drawing.Size(668, 160);
            this.gbBeschreibung.TabIndex = 61;
            this.gbBeschreibung.TabStop = false;
            this.gbBeschreibung.Text = "Beschreibung";
            // 
            // riBeschreibung
            // 
            this.riBeschreibung.AcceptsTab = true;
            this.riBeschreibung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.riBeschreibung.HideSelection = false;
            this.riBeschreibung.Location = new System.Drawing.Point(3, 17);
            this.riBeschreibung.MaxLength = 65535;
            this.riBeschreibung.Name = "riBeschreibung";
            this.riBeschreibung.Protected = false;
            this.riBeschreibung.Size = new System.Drawing.Size(662, 140);
            this.riBeschreibung.TabIndex = 11;
            this.riBeschreibung.TabStop = false;
            this.riBeschreibung.Text = "";
            this.riBeschreibung.ContentChanged += new System.EventHandler(this.ContentChanged);
            // 
            // gbAngaben
            // 
            this.gbAngaben.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAngaben.Controls.Add(this.laPPS);
            this.gbAngaben.Controls.Add(this.ucMengePPS);
            this.gbAngaben.Controls.Add(this.laLager);
            this.gbAngaben.Controls.Add(this.lpLager);
            this.gbAngaben.Controls.Add(this.cobLagerplatz);
            this.gbAngaben.Controls.Add(this.laLagerplatz);
            this.gbAngaben.Controls.Add(this.laZeichnungsnummer);
            this.gbAngaben.Controls.Add(this.laChargennummer);
            this.gbAngaben.Controls.Add(this.laSeriennummer);
            this.gbAngaben.Controls.Add(this.tbZeichnungsnummer);
            this.gbAngaben.Controls.Add(this.tbChargennummer);
            this.gbAngaben.Controls.Add(this.tbSeriennummer);
            this.gbAngaben.Controls.Add(this.cbArchiv);
            this.gbAngaben.Controls.Add(this.picReststück);
            this.gbAngaben.Controls.Add(this.laMenge);
            this.gbAngaben.Controls.Add(this.laMaße);
            this.gbAngaben.Controls.Add(this.ucMenge);
            this.gbAngaben.Controls.Add(this.ucHöhe);
            this.gbAngaben.Controls.Add(this.ucBreite);
            this.gbAngaben.Controls.Add(this.ucLänge);
            this.gbAngaben.Controls.Add(this.tbReststücknummer);
            this.gbAngaben.Controls.Add(this.tbBezeichnung);
            this.gbAngaben.Controls.Add(this.laReststücknummer);
            this.gbAngaben.Controls.Add(this.laBezeichnung);
            this.gbAngaben.Location = new System.Drawing.Point(0, 36);
            this.gbAngaben.Name = "gbAngaben";
            this.gbAngaben.Size = new System.Drawing.Size(668, 236);
            this.gbAngaben.TabIndex = 60;
            this.gbAngaben.TabStop = false;
            // 
            // laPPS
            // 
            this.laPPS.Location = new System.Drawing.Point(256, 160);
            this.laPPS.Name = "laPPS";
            this.laPPS.Size = new System.Drawing.Size(89, 23);
            this.laPPS.TabIndex = 73;
            this.laPPS.Text = "in PPS-Einheit";
            this.laPPS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucMengePPS
            // 
            this.ucMengePPS.ComboboxProtected = true;
            this.ucMengePPS.EinheitenListe = null;
            this.ucMengePPS.Location = new System.Drawing.Point(380, 160);
            this.ucMengePPS.Name = "ucMengePPS";
            this.ucMengePPS.Protected = true;
            this.ucMengePPS.ShowBerechnenButton = false;
            this.ucMengePPS.Size = new System.Drawing.Size(134, 23);
            this.ucMengePPS.TabIndex = 72;
            this.ucMengePPS.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMengePPS.TextboxProtected = true;
            this.ucMengePPS.TextboxProtectedSperre = false;
            this.ucMengePPS.Leave += new System.EventHandler(this.ucMengePPS_Leave);
            // 
            // laLager
            // 
            this.laLager.Location = new System.Drawing.Point(4, 184);
            this.laLager.Name = "laLager";
            this.laLager.Size = new System.Drawing.Size(79, 22);
            this.laLager.TabIndex = 71;
            this.laLager.Text = "Lager";
            this.laLager.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lpLager
            // 
            this.lpLager.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lpLager.LagerAuswahlAusInventur = false;
            this.lpLager.Location = new System.Drawing.Point(100, 184);
            this.lpLager.Name = "lpLager";
            this.lpLager.Protected = true;
            this.lpLager.Size = new System.Drawing.Size(414, 21);
            this.lpLager.TabIndex = 7;
            this.lpLager.TabStop = false;
            this.lpLager.ContentChanged += new System.EventHandler(this.ContentChanged);
            this.lpLager.Validated += new System.EventHandler(this.lpLager_Validated);
            // 
            // cobLagerplatz
            // 
            this.cobLagerplatz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cobLagerplatz.BackColor = System.Drawing.Color.Beige;
            this.cobLagerplatz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobLagerplatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobLagerplatz.FormattingEnabled = true;
            this.cobLagerplatz.Location = new System.Drawing.Point(100, 208);
            this.cobLagerplatz.Name = "cobLagerplatz";
            this.cobLagerplatz.Protected = true;
            this.cobLagerplatz.Size = new System.Drawing.Size(414, 23);
            this.cobLagerplatz.TabIndex = 8;
            this.cobLagerplatz.TabStop = false;
            this.cobLagerplatz.ContentChanged += new System.EventHandler(this.ContentChanged);
            // 
            // laLagerplatz
            // 
            this.laLagerplatz.Location = new System.Drawing.Point(4, 208);
            this.laLagerplatz.Name = "laLagerplatz";
            this.laLagerplatz.Size = new System.Drawing.Size(79, 24);
            this.laLagerplatz.TabIndex = 68;
            this.laLagerplatz.Text = "Lagerplatz";
            this.laLagerplatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laZeichnungsnummer
            // 
            this.laZeichnungsnummer.Location = new System.Drawing.Point(4, 112);
            this.laZeichnungsnummer.Name = "laZeichnungsnummer";
            this.laZeichnungsnummer.Size = new System.Drawing.Size(88, 21);
            this.laZeichnungsnummer.TabIndex = 67;
            this.laZeichnungsnummer.Text = "Zeichnungsnr.";
            this.laZeichnungsnummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laChargennummer
            // 
            this.laChargennummer.Location = new System.Drawing.Point(4, 88);
            this.laChargennummer.Name = "laChargennummer";
            this.laChargennummer.Size = new System.Drawing.Size(79, 21);
            this.laChargennummer.TabIndex = 66;
            this.laChargennummer.Text = "Chargennr.";
            this.laChargennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laSeriennummer
            // 
            this.laSeriennummer.Location = new System.Drawing.Point(4, 64);
            this.laSeriennummer.Name = "laSeriennummer";
            this.laSeriennummer.Size = new System.Drawing.Size(79, 21);
            this.laSeriennummer.TabIndex = 65;
            this.laSeriennummer.Text = "Seriennr.";
            this.laSeriennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbZeichnungsnummer
            // 
            this.tbZeichnungsnummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbZeichnungsnummer.BackColor = System.Drawing.Color.Beige;
            this.tbZeichnungsnummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZeichnungsnummer.Location = new System.Drawing.Point(100, 112);
            this.tbZeichnungsnummer.Name = "tbZeichnungsnummer";
            this.tbZeichnungsnummer.Protected = true;
            this.tbZeichnungsnummer.ReadOnly = true;
            this.tbZeichnungsnummer.Size = new System.Drawing.Size(414, 21);
            this.tbZeichnungsnummer.TabIndex = 64;
            this.tbZeichnungsnummer.TabStop = false;
            // 
            // tbChargennummer
            // 
            this.tbChargennummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbChargennummer.BackColor = System.Drawing.Color.Beige;
            this.tbChargennummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbChargennummer.Location = new System.Drawing.Point(100, 88);
            this.tbChargennummer.Name = "tbChargennummer";
            this.tbChargennummer.Protected = true;
            this.tbChargennummer.ReadOnly = true;
            this.tbChargennummer.Size = new System.Drawing.Size(414, 21);
            this.tbChargennummer.TabIndex = 63;
            this.tbChargennummer.TabStop = false;
            // 
            // tbSeriennummer
            // 
            this.tbSeriennummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSeriennummer.BackColor = System.Drawing.Color.Beige;
            this.tbSeriennummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSeriennummer.Location = new System.Drawing.Point(100, 64);
            this.tbSeriennummer.Name = "tbSeriennummer";
            this.tbSeriennummer.Protected = true;
            this.tbSeriennummer.ReadOnly = true;
            this.tbSeriennummer.Size = new System.Drawing.Size(414, 21);
            this.tbSeriennummer.TabIndex = 62;
            this.tbSeriennummer.TabStop = false;
            // 
            // cbArchiv
            // 
            this.cbArchiv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbArchiv.Location = new System.Drawing.Point(520, 208);
            this.cbArchiv.Name = "cbArchiv";
            this.cbArchiv.Size = new System.Drawing.Size(104, 22);
            this.cbArchiv.TabIndex = 10;
            this.cbArchiv.Text = "Archiv";
            this.cbArchiv.UseVisualStyleBackColor = true;
            this.cbArchiv.ContentChanged += new System.EventHandler(this.ContentChanged);
            // 
            // picReststück
            // 
            this.picReststück.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picReststück.BackColor = System.Drawing.SystemColors.Window;
            this.picReststück.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picReststück.ForeColor = System.Drawing.SystemColors.ControlText;
            this.picReststück.ImageData = null;
            this.picReststück.Location = new System.Drawing.Point(519, 17);
            this.picReststück.Name = "picReststück";
            this.picReststück.Protected = false;
            this.picReststück.Size = new System.Drawing.Size(144, 184);
            this.picReststück.TabIndex = 9;
            this.picReststück.TabStop = false;
            this.picReststück.Title = "Bild";
            this.picReststück.ContentChanged += new System.EventHandler(this.ContentChanged);
            // 
            // laMenge
            // 
            this.laMenge.Location = new System.Drawing.Point(4, 160);
            this.laMenge.Name = "laMenge";
            this.laMenge.Size = new System.Drawing.Size(79, 23);
            this.laMenge.TabIndex = 56;
            this.laMenge.Text = "Menge";
            this.laMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laMaße
            // 
            this.laMaße.Location = new System.Drawing.Point(4, 136);
            this.laMaße.Name = "laMaße";
            this.laMaße.Size = new System.Drawing.Size(79, 23);
            this.laMaße.TabIndex = 55;
            this.laMaße.Text = "L/B/H";
            this.laMaße.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucMenge
            // 
            this.ucMenge.ComboboxProtected = true;
            this.ucMenge.EinheitenListe = null;
            this.ucMenge.Location = new System.Drawing.Point(100, 160);
            this.ucMenge.Name = "ucMenge";
            this.ucMenge.Protected = true;
            this.ucMenge.ShowBerechnenButton = false;
            this.ucMenge.Size = new System.Drawing.Size(134, 23);
            this.ucMenge.TabIndex = 6;
            this.ucMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMenge.TextboxProtected = true;
            this.ucMenge.TextboxProtectedSperre = false;
            this.ucMenge.ContentChanged += new System.EventHandler(this.ContentChanged);
            this.ucMenge.Leave += new System.EventHandler(this.ucMenge_Leave);
            // 
            // ucHöhe
            // 
            this.ucHöhe.ComboboxProtected = false;
            this.ucHöhe.EinheitenListe = null;
            this.ucHöhe.Location = new System.Drawing.Point(380, 136);
            this.ucHöhe.Name = "ucHöhe";
            this.ucHöhe.Protected = false;
            this.ucHöhe.ShowBerechnenButton = false;
            this.ucHöhe.Size = new System.Drawing.Size(134, 23);
            this.ucHöhe.TabIndex = 5;
            this.ucHöhe.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucHöhe.TextboxProtected = false;
            this.ucHöhe.TextboxProtectedSperre = false;
            this.ucHöhe.ContentChanged += new System.EventHandler(this.ContentChanged);
            // 
            // ucBreite
            // 
            this.ucBreite.ComboboxProtected = false;
            this.ucBreite.EinheitenListe = null;
            this.ucBreite.Location = new System.Drawing.Point(240, 136);
            this.ucBreite.Name = "ucBreite";
            this.ucBreite.Protected = false;
            this.ucBreite.ShowBerechnenButton = false;
            this.ucBreite.Size = new System.Drawing.Size(134, 23);
            this.ucBreite.TabIndex = 4;
            this.ucBreite.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucBreite.TextboxProtected = false;
            this.ucBreite.TextboxProtectedSperre = false;
            this.ucBreite.ContentChanged += new System.EventHandler(this.ContentChanged);
            // 
            // ucLänge
            // 
            this.ucLänge.ComboboxProtected = false;
            this.ucLänge.EinheitenListe = null;
            this.ucLänge.Location = new System.Drawing.Point(100, 136);
            this.ucLänge.Name = "ucLänge";
            this.ucLänge.Protected = false;
            this.ucLänge.ShowBerechnenButton = false;
            this.ucLänge.Size = new System.Drawing.Size(134, 23);
            this.ucLänge.TabIndex = 3;
            this.ucLänge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucLänge.TextboxProtected = false;
            this.ucLänge.TextboxProtectedSperre = false;
            this.ucLänge.ContentChanged += new System.EventHandler(this.ContentChanged);
            // 
            // tbReststücknummer
            // 
            this.tbReststücknummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbReststücknummer.BackColor = System.Drawing.Color.Beige;
            this.tbReststücknummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbReststücknummer.Location = new System.Drawing.Point(100, 16);
            this.tbReststücknummer.Name = "tbReststücknummer";
            this.tbReststücknummer.Protected = true;
            this.tbReststücknummer.ReadOnly = true;
            this.tbReststücknummer.Size = new System.Drawing.Size(414, 21);
            this.tbReststücknummer.TabIndex = 2;
            this.tbReststücknummer.TabStop = false;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBezeichnung.Location = new System.Drawing.Point(100, 40);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(414, 21);
            this.tbBezeichnung.TabIndex = 2;
            this.tbBezeichnung.ContentChanged += new System.EventHandler(this.ContentChanged);
            // 
            // laReststücknummer
            // 
            this.laReststücknummer.Location = new System.Drawing.Point(4, 16);
            this.laReststücknummer.Name = "laReststücknummer";
            this.laReststücknummer.Size = new System.Drawing.Size(79, 21);
            this.laReststücknummer.TabIndex = 48;
            this.laReststücknummer.Text = "Reststücknr.";
            this.laReststücknummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laBezeichnung
            // 
            this.laBezeichnung.Location = new System.Drawing.Point(4, 40);
            this.laBezeichnung.Name = "laBezeichnung";
            this.laBezeichnung.Size = new System.Drawing.Size(79, 21);
            this.laBezeichnung.TabIndex = 50;
            this.laBezeichnung.Text = "Bezeichnung";
            this.laBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolBar
            // 
            this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.buBearbeiten,
            this.buSpeichern,
            this.buVerwerfen,
            this.buÄnderungen,
            this.buDrucken,
            this.buBeenden});
            this.toolBar.ButtonSize = new System.Drawing.Size(80, 40);
            this.toolBar.Divider = false;
            this.toolBar.DropDownArrows = true;
            this.toolBar.ImageList = this.imageList;
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.ShowToolTips = true;
            this.toolBar.Size = new System.Drawing.Size(668, 42);
            this.toolBar.TabIndex = 1;
            this.toolBar.Wrappable = false;
            this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
            // 
            // buBearbeiten
            // 
            this.buBearbeiten.ImageIndex = 2;
            this.buBearbeiten.Name = "buBearbeiten";
            this.buBearbeiten.Text = "Bearbeiten";
            this.buBearbeiten.ToolTipText = "Den ausgewählten Datensatz bearbeiten - F4";
            // 
            // buSpeichern
            // 
            this.buSpeichern.Enabled = false;
            this.buSpeichern.ImageIndex = 3;
            this.buSpeichern.Name = "buSpeichern";
            this.buSpeichern.Text = "Speichern";
            this.buSpeichern.ToolTipText = "Den ausgewählten Datensatz speichern - F2";
            // 
            // buVerwerfen
            // 
            this.buVerwerfen.Enabled = false;
            this.buVerwerfen.ImageIndex = 4;
            this.buVerwerfen.Name = "buVerwerfen";
            this.buVerwerfen.Text = "Verwerfen";
            this.buVerwerfen.ToolTipText = "Verwirft alle Änderungen seit dem letzten Speichern - Escape";
            // 
            // buÄnderungen
            // 
            this.buÄnderungen.Name = "buÄnderungen";
            this.buÄnderungen.Text = "Historie";
            this.buÄnderungen.ToolTipText = "Zeigt alle Änderungen dieses Datensatzes an";
            this.buÄnderungen.Visible = false;
            // 
            // buDrucken
            // 
            this.buDrucken.ImageIndex = 8;
            this.buDrucken.Name = "buDrucken";
            this.buDrucken.Text = "Drucken";
            this.buDrucken.ToolTipText = "Den ausgewählten Datensatz ausdrucken - F9";
            // 
            // buBeenden
            // 
            this.buBeenden.ImageIndex = 10;
            this.buBeenden.Name = "buBeenden";
            this.buBeenden.Text = "Beenden";
            this.buBeenden.ToolTipText = "Beendet dieses Modul - Escape";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "drucker.gif");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "reload.gif");
            this.imageList.Images.SetKeyName(20, "lkw.gif");
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(492, 440);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(84, 23);
            this.buOK.TabIndex = 62;
            this.buOK.Text = "OK";
            this.buOK.UseVisualStyleBackColor = true;
            this.buOK.Click += new System.EventHandler(this.buOK_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(580, 440);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(84, 23);
            this.buAbbrechen.TabIndex = 63;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.UseVisualStyleBackColor = true;
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // ReststückEditDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(668, 470);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.gbAngaben);
            this.Controls.Add(this.toolBar);
            this.Controls.Add(this.gbBeschreibung);
            this.Name = "ReststückEditDialog";
            this.Text = "Reststück";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ReststückEditDialog_FormClosing);
            this.gbBeschreibung.ResumeLayout(false);
            this.gbAngaben.ResumeLayout(false);
            this.gbAngaben.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
