/*
 * A dialog for showing, editing and printing one remnant piece: its name, dimensions, quantities,
 * warehouse area, picture and description. It has two entry paths. One opens an existing remnant
 * and its linked stock object. The other builds a new remnant during an inventory count, from a
 * stock object that is either found by serial and batch or newly assembled from the article. Laden
 * copies the remnant into the controls and Speichern copies it back and saves it. The protect,
 * edit and inventory flags decide which fields are unlocked and which toolbar buttons are enabled.
 * In the inventory path, saving finishes in the closing handler: the stock object's quantity is
 * set, both records are saved against the inventory, and the remnant is handed back through Tag.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FormularModul;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Artikelstamm;

namespace WaWi.Artikel.Reststückverwaltung
{
	/// <summary>
	/// Holds one remnant in rs at a time; the protect flag locks the edit fields and the edit flag
	/// marks changes that are not yet saved.
	/// </summary>
	public class ReststückEditDialog : ZephirBaseDialog
	{
		private WaWi.Artikel.Artikelstamm.Artikel artikel;
		private Reststück rs;
		/// <summary>
		/// Stock object the remnant belongs to: loaded by ID for an existing remnant, or searched
		/// or newly built for a new one.
		/// </summary>
		private LagerEinzelobjekt leo;
		private bool edit;
		private ZephirEinrichtung ze;
		/// <summary>
		/// Inventory passed to rs.Save in the closing handler; it stays 0 when the existing-remnant
		/// constructor is used.
		/// </summary>
		private int inventurID;
		private string rolle;
		private CallaTia.LizenzTyp lizenzTyp;
		private DatensatzPermSet dsPermSet;
		/// <summary>
		/// Set to true only at the end of the new-remnant constructor; it routes saving through
		/// ReststückGenerieren and the closing handler and keeps buSpeichern off.
		/// </summary>
		private bool CallByInventur;
		private ZephirLabel laPPS;
		private EinheitenControl ucMengePPS;
		/// <summary>
		/// Starts true so the edit fields come up locked until Bearbeiten is pressed.
		/// </summary>
		private bool protect = true;

		/// <summary>
		/// Both other constructors chain here, so units and precision are in place before Laden
		/// writes values into the controls.
		/// </summary>
		public ReststückEditDialog()
		{
			InitializeComponent();

			//Standardeinheiten für Länge, Breite und Höhe setzen
			ucLänge.Einheit = EinheitenTabelle.GetEinheitByMatchCode("cm"); ;
			ucBreite.Einheit = EinheitenTabelle.GetEinheitByMatchCode("cm");
			ucHöhe.Einheit = EinheitenTabelle.GetEinheitByMatchCode("cm");
			ucMenge.Einheit = EinheitenTabelle.GetEinheitByMatchCode("Stück");
            // Kept in a field because Drucken uses the same precision settings for its number
            // formats.
            ze = ZephirEinrichtung.GetEinrichtung();
			ucLänge.MaxNachkommaStellen = ze.MengenangabenNKS;
			ucHöhe.MaxNachkommaStellen = ze.MengenangabenNKS;
			ucBreite.MaxNachkommaStellen = ze.MengenangabenNKS;
			ucMenge.MaxNachkommaStellen = 4;
			ucMengePPS.MaxNachkommaStellen = 4;
			Protected = true;
		}


		//Mit bestehendem Reststück
		public ReststückEditDialog(CallaTia.LizenzTyp LizenzTyp, string Rolle, Reststück rs) : this()
		{
            Lizenz_und_Rechte(LizenzTyp,Rolle);

			this.rs = rs;
			this.Text = "Reststück " + rs.Reststücknummer;

			// An ID of 0 or less means there is no linked stock object, so leo stays null and the
			// serial, batch and drawing fields are left empty.
			if(rs.LagerEinzelobjektID > 0)
			{
				leo = new LagerEinzelobjekt(rs.LagerEinzelobjektID);
			}

			artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(rs.VariantenID);
            tbReststücknummer.Text = this.rs.Reststücknummer;
			lpLager.Artikel = artikel;
			// The warehouse area is chosen in order: the remnant's own place, then the first
			// StandardlagerID row of lagereinrichtung, then (after Laden) the article's first
			// LagerVariante.
			if(this.rs.LagerPlatz !=  null)
              	lpLager.LagerBereich = this.rs.LagerPlatz.LagerBereich;
			else if(artikel != null)
			{
                IList lagerIdCol=User.Current.Datenbankverbindung.getSingleColumn("Select StandardlagerID from lagereinrichtung");
				if(lagerIdCol.Count != 0)
				{
				      int standardLagerID=Convert.ToInt32(lagerIdCol[0]);
				      lpLager.LagerBereich = LagerManager.GetLagerPlatz(standardLagerID).LagerBereich;
				}
			}

			Laden();
			// The loop breaks after one assignment, so only the first variant is used; an article
			// without variants leaves the area empty.
			if (lpLager.LagerBereich == null && artikel != null)
			{
			    foreach(LagerVariante lv in artikel.LagerVarianten)
			    {
					lpLager.LagerBereich = lv.LagerBereich;
					break;
			    }
			}
			if(leo != null)
			{
				tbSeriennummer.Text = leo.Serial;
				tbChargennummer.Text = leo.Charge;
				tbZeichnungsnummer.Text = leo.Zeichnungsnummer;
			}
		}

		/// <summary>
		/// Mit neuem Reststück
		/// </summary>
		/// <param name="VID">VarianteID</param>
		/// <param name="sn">Seriennummer</param>
		/// <param name="cn">Chargennummer</param>
		public ReststückEditDialog(CallaTia.LizenzTyp LizenzTyp, string Rolle, int VID, string sn, string cn, int inventurID) : this()
		{
            Lizenz_und_Rechte(LizenzTyp,Rolle);

			string temp1 = "";
			string temp2 = "";
			bool found = false;
			this.inventurID = inventurID;

                // With a variant ID below 1, the dialog keeps only the defaults from the
                // parameterless constructor; artikel, leo and rs are not set.
                if(VID < 1)
                    return;

			artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(VID);

			// Null serial or batch values are turned into empty strings before the search and
			// before they are stored on a new stock object.
			if(sn != null && sn != "")
				temp1 = sn;
			if(cn != null && cn != "")
				temp2 = cn;

			//Es wird versucht das entsprechende Lagerobjekt zu laden falls vorhanden
			LEOList leoList;
			// Any exception from the search is swallowed, so a failing search is handled like no
			// match and a new stock object is built; on a match the first entry is used.
			try
			{
				leoList = LagerEinzelobjekt.Suchen(artikel,temp1,temp2,null,null,null,null,null,null,-1,LEOTyp.Bestand);
				if(leoList != null && leoList.Count > 0)
				{
					leo = leoList[0];
					found = true;
				}
			}
			catch(Exception)
			{
			}

			//Wenn es noch kein entsprechendes Lagerobjekt gibt wird ein neues angelegt
			if(!found)
			{
				leo = new LagerEinzelobjekt();
				leo.Bezeichnung = artikel.Bezeichnung;
				leo.Charge = temp2;
				leo.DB = User.Current.Datenbankverbindung;
                leo.Hersteller = artikel.BasisArtikel.Hersteller;
				leo.LagerplatzID = GetLagerPlatzID();
                leo.Lieferant = artikel.BasisArtikel.Lieferant;
				leo.Serial = temp1;
				leo.VariantenID = VID;
                leo.Version = artikel.BasisArtikel.Version;
				leo.Zeichnungsnummer = artikel.BasisArtikel.Zeichnungsnummer;
				leo.Menge =0;
			}

			//Reststück generieren
			rs = new Reststück();
			rs.Kopieren(leo);
			rs.Reststücknummer = Reststück.NächsteNummer(artikel);

			tbReststücknummer.Text = rs.Reststücknummer;
			lpLager.Artikel = artikel;
			if(rs.LagerPlatz !=  null)
				lpLager.LagerBereich = rs.LagerPlatz.LagerBereich;
			else
			{
				if(artikel != null)
			       lpLager.LagerBereich = artikel.DefaultLager.LagerBereich;
			}

			Laden();

			// Unlocks every EinheitenControl in gbAngaben, including ucMenge and ucMengePPS, which
			// the designer locks. Quantities can only be typed in this new-remnant path.
			foreach(Control c in Controls)
			{
				if(c is GroupBox && c.Name == "gbAngaben")
				 {
					foreach(Control d in c.Controls)
					{
						if(d is EinheitenControl)
				         ((EinheitenControl)d).Protected = false;
					}
                 }
			}

			//Reststück-Werte überschreiben mit evtl geladenem LEO
			tbSeriennummer.Text = leo.Serial;
			tbChargennummer.Text = leo.Charge;
			tbZeichnungsnummer.Text = leo.Zeichnungsnummer;
            
			ucMenge.Einheit = EinheitenTabelle.GetEinheitByMatchCode(artikel.BasisArtikel.VKEinheit);
			ucMengePPS.Einheit = artikel.BasisArtikel.PPSEinheit;
			Protected = false;
			Edit = true;

			// Edit = true ran while CallByInventur was still false and so enabled buSpeichern; it
			// is switched off explicitly here.
			buBearbeiten.Enabled = false;
			buSpeichern.Enabled = false;
			CallByInventur = true;
			this.Text = "Neues Reststück anlegen";
			// Starts with quantity 1 in the sales unit. Calling the Leave handler directly fills
			// the PPS quantity; for example, with factor 2.5 and a sales unit equal to unit 32,
			// the PPS field gets 2.5.
			ucMenge.WertEinheit = new WertEinheit(1, EinheitenTabelle.GetEinheitByMatchCode(artikel.BasisArtikel.VKEinheit));
			ucMenge_Leave(null,null);
		}


		#region Properties

		/// <summary>
		/// Locks or unlocks the name, picture, dimensions, description and archive box together;
		/// the quantity controls, lpLager and the read-only number fields keep their own state.
		/// </summary>
		bool Protected
		{
			get{return protect;}
			set
			{
				protect = value;
				
				tbBezeichnung.Protected = value;
				picReststück.Protected = value;
				ucBreite.Protected = value;
				ucHöhe.Protected = value;
				ucLänge.Protected = value;
				riBeschreibung.Protected = value;
                cbArchiv.Protected = value;
			}
		}

		/// <summary>
		/// True means pending changes: Verwerfen is enabled, Drucken is disabled, and Speichern is
		/// enabled only outside inventory mode; Drucken() returns early while buDrucken is
		/// disabled.
		/// </summary>
		bool Edit
		{
			get{return edit;}
			set
			{
				edit = value;
				buSpeichern.Enabled = value && !CallByInventur;
				buVerwerfen.Enabled = value;
				buDrucken.Enabled = !value;
			}
		}

		public Reststück Reststück 
		{
			get
			{
				return rs;
			}
		}

		#endregion

		#region private Methoden

        /// <summary>
        /// Stores licence type and role and creates the permission set bound to this dialog, which
        /// Dispose releases; it returns true in every case.
        /// </summary>
        private bool Lizenz_und_Rechte(CallaTia.LizenzTyp LizenzTyp, string Rolle)
        {
            lizenzTyp = LizenzTyp;
            rolle = Rolle;
            dsPermSet = new DatensatzPermSet(rolle, lizenzTyp, false, this);
            return true;
        }


		/// <summary>
		/// In inventory mode, links and quantities are filled from leo and the quantity controls
		/// first; then the edit fields are copied into rs and saved. Edit = false re-enables
		/// printing. It returns true unless Save throws.
		/// </summary>
		private bool Speichern()
		{
			if(CallByInventur)
				ReststückGenerieren();

			rs.Bezeichnung = tbBezeichnung.Text;
			rs.Länge = ucLänge.WertEinheit;
			rs.Breite = ucBreite.WertEinheit;
			rs.Höhe = ucHöhe.WertEinheit;
			rs.Archiv = cbArchiv.Checked;
			rs.Beschreibung = riBeschreibung.Text;
			rs.ImageData = picReststück.ImageData;
			rs.Save();
			Edit = false;

			return true;
		}

		/// <summary>
		/// Copies identifiers from leo into rs. A newly built leo still has ID 0 here, since leo is
		/// only saved in the closing handler.
		/// </summary>
		private void ReststückGenerieren()
		{
			rs.CallFromInventur = CallByInventur;
			rs.Artikel = artikel;
			rs.LagerEinzelobjektID = leo.ID;
			rs.Chargennummer = leo.Charge;
			rs.LagerPlatzID = leo.LagerplatzID;
			rs.Reststücknummer = Reststück.NächsteNummer(artikel);
			rs.Seriennummer = leo.Serial;
			rs.Zeichnungsnummer = leo.Zeichnungsnummer;
			rs.Menge = ucMenge.WertEinheit;
			rs.MengePPS = ucMengePPS.WertEinheit;
			rs.db_Conn = User.Current.Datenbankverbindung;
			// Without picture data the Bild property is cleared as well.
			if(picReststück.ImageData == null)
				rs.Bild = null;
		}

		/// <summary>
		/// Uses the base article's default store if present. Otherwise it takes the first non-null
		/// LagerPlatzID among the variant's LagerVariante rows, or -1 if there is none. The finally
		/// block closes the reader even when returning from inside the loop.
		/// </summary>
		private int GetLagerPlatzID()
		{
			if(artikel.BasisArtikel.DefaultLager != null)
				return artikel.BasisArtikel.DefaultLager.ID;

            DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT lv.LagerPlatzID FROM LagerVariante lv WHERE lv.VariantenID="+artikel.VariantenID);
            try
            {
                while(dr.Read())
                {
                    if(!dr.IsDBNull("LagerPlatzID"))
                    return dr.GetInt32("LagerPlatzID");
                }
            }
            finally
            {
                dr.Close();
            }
            return -1;
		}

		/// <summary>
		/// Used at construction and by Verwerfen and the Cancel key to throw away edits. It does
		/// not touch the serial, batch or drawing fields or lpLager, and ends with no pending
		/// changes.
		/// </summary>
		private void Laden()
		{
			tbBezeichnung.Text = rs.Bezeichnung;
			riBeschreibung.Text = rs.Beschreibung;

			ucLänge.WertEinheit = rs.Länge;
			ucBreite.WertEinheit = rs.Breite;
			ucHöhe.WertEinheit = rs.Höhe;
			ucMenge.WertEinheit = rs.Menge;
			ucMengePPS.WertEinheit = rs.MengePPS;

			cbArchiv.Checked = rs.Archiv;

			picReststück.ImageData = rs.ImageData;
			Edit = false;
		}

		/// <summary>
		/// Builds a one-table, one-row DataSet of strings for the report. Numbers are formatted
		/// with "n" plus the configured precision; for example, precision 2 gives format "n2", so
		/// 1234.5 becomes 1,234.50 with the current culture's separators.
		/// </summary>
		private void Drucken()
		{
			if(!buDrucken.Enabled)
				return;
			try
			{
				//Schemaaufbau
				using(DataSet ds = new DataSet("ReststückDruck"))
				{
					///Schema erstellen
					DataTable RS = new DataTable("ReststückDruck");
					DataColumn colRSNr = new DataColumn("Reststücknummer", typeof(string));
					DataColumn colArtikelNr = new DataColumn("Artikelnummer", typeof(string));
					DataColumn colBezeichnung = new DataColumn("Bezeichnung", typeof(string));
					DataColumn colMenge = new DataColumn("Menge", typeof(string));
					DataColumn colMengePPS = new DataColumn("MengePPS", typeof(string));
					DataColumn colLänge = new DataColumn("Länge", typeof(string));
					DataColumn colBreite = new DataColumn("Breite", typeof(string));
					DataColumn colHöhe = new DataColumn("Höhe", typeof(string));
					DataColumn colBeschreibung = new DataColumn("Beschreibung", typeof(string));
					DataColumn colSeriennummer = new DataColumn("Seriennummer", typeof(string));
					DataColumn colChargennummer = new DataColumn("Chargennummer", typeof(string));
					DataColumn colZeichnungsnummer = new DataColumn("Zeichnungsnnummer", typeof(string));
					DataColumn colLagerNummer = new DataColumn("Lager-Nr.", typeof(string));
					DataColumn colLagerort = new DataColumn("Lagerort", typeof(string));
 
					RS.Columns.Add(colRSNr);
					RS.Columns.Add(colArtikelNr);
					RS.Columns.Add(colBezeichnung);
					RS.Columns.Add(colMenge);
					RS.Columns.Add(colMengePPS);
					RS.Columns.Add(colLänge);
					RS.Columns.Add(colBreite);
					RS.Columns.Add(colHöhe);
					RS.Columns.Add(colBeschreibung);
					RS.Columns.Add(colSeriennummer);
					RS.Columns.Add(colChargennummer);
					RS.Columns.Add(colZeichnungsnummer);
					RS.Columns.Add(colLagerNummer);
					RS.Columns.Add(colLagerort);

                    ds.Tables.Add(RS);

					//Zeilen
					DataRow newRow = RS.NewRow();
					newRow[colRSNr] = rs.Reststücknummer;
					newRow[colArtikelNr] = rs.Artikel.Artikelnummer;
					newRow[colBezeichnung] = rs.Bezeichnung;
					// The PPS quantity uses its own precision setting; the other quantities and
					// the dimensions share MengenangabenNKS.
					newRow[colMenge] = rs.Menge.ToString("n" + ze.MengenangabenNKS);
					newRow[colMengePPS] = rs.MengePPS.ToString("n" + ze.MengenAngabenNKS_PPS);
					newRow[colLänge] = rs.Länge.ToString("n" + ze.MengenangabenNKS);
					newRow[colBreite] = rs.Breite.ToString("n" + ze.MengenangabenNKS);
					newRow[colHöhe] = rs.Höhe.ToString("n" + ze.MengenangabenNKS);
					newRow[colBeschreibung] = rs.Beschreibung;
					newRow[colSeriennummer] = rs.Seriennummer;
					newRow[colChargennummer] = rs.Chargennummer;
					newRow[colZeichnungsnummer] = rs.Zeichnungsnummer;
					newRow[colLagerNummer] = rs.LagerPlatz.FullNumber;
					newRow[colLagerort] = rs.LagerPlatz.FullName;
					RS.Rows.Add(newRow);
					Drucken(ds, ModulNummer.Artikel, Formular.Maske.Ar_Reststueck, Formular.SubMaske.AL_Bestand, 0);
				}
			}
			catch(Exception ex)
			{
				// Any exception while building the row, such as a missing place, is reported only
				// by its message.
				ZephirEvents.Notification(ex.Message);
			}
		}

		/// <summary>
		/// Passes the remnant ID as form parameter "ReststueckID" along with the DataSet and shows
		/// the preview modally; the using block disposes the preview afterwards.
		/// </summary>
		private void Drucken(DataSet ds, ModulNummer modulID, Formular.Maske maskeID, Formular.SubMaske submaskeID, int varianteID)
		{
            ArrayList fpAr = new ArrayList();
			fpAr.Add(new FormParam("ReststueckID", rs.ID));
			try
			{
				using(PreviewForm pf = new PreviewForm(User.Current, modulID, maskeID, submaskeID, varianteID, fpAr, ds, null, false, null))
					pf.ShowDialog();
			}
			catch(Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Rejects a warehouse area that is not one of the article's LagerVarianten: it shows a
		/// message, clears the choice and puts focus back on the picker.
		/// </summary>
		private void lpLager_Validated(object sender, System.EventArgs e)
		{
			//Prüfen ob der ausgewählte Lagerplatz diesen Artikel führt
			if(lpLager.LagerBereich != null)
			{
				bool schonVorhanden = false;
				foreach(LagerVariante lv in artikel.LagerVarianten)
				{
					if(lv.LagerBereich.ID == lpLager.LagerBereich.ID)
						schonVorhanden = true;
				}

				if(!schonVorhanden)
				{
					MessageBox.Show("Dieses Lager führt den Artikel nicht!");
					lpLager.LagerBereich = null;
					lpLager.Focus();
				}
			}
		}


		/// <summary>
		/// Changes count as edits only while buBearbeiten is disabled, that is after Bearbeiten was
		/// pressed or in the new-remnant path. A new area resets the place list to its first entry.
		/// </summary>
		private void ContentChanged(object sender, EventArgs e)
		{
			if(!buBearbeiten.Enabled)
				Edit = true;
			if(sender is LagerPicker)
			{
				if(cobLagerplatz.Items.Count > 0)
					cobLagerplatz.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Only an OK close checks pending changes: Yes saves, No closes without saving, and Cancel
		/// keeps the dialog open.
		/// </summary>
		private void ReststückEditDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if(DialogResult==DialogResult.OK)
			{
				if(Edit)
				{
					DialogResult dlg = MessageBox.Show("Möchten Sie die vorgenommenen Änderungen speichern?","Speichern",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question);

					if(dlg == DialogResult.Yes)
					{
						if(!Speichern())
						{
							e.Cancel = true;
							return;
						}
					}

					if(dlg == DialogResult.Cancel)
					{
						e.Cancel = true;
						return;
					}
				}
				// In inventory mode the remnant is returned through Tag. The quantity is converted
				// into the unit with ID 32 and stored as a plain value. The purchase date comes
				// from the database server. leo is saved before rs.Save(leo, inventurID) so the
				// remnant is saved with it.
				if(CallByInventur)
				{
					this.Tag = rs;
					if(leo != null)
					{
						//Wenn es ein neues leo ist muss der Lieferant gesetzt werden
						if(leo.ID == 0 && leo.LieferantID == 0 && rs.Artikel != null && rs.Artikel.BasisArtikel.Lieferant != null)
							leo.Lieferant = rs.Artikel.BasisArtikel.Lieferant;
						leo.Menge = rs.Menge.Convert(EinheitenTabelle.GetEinheitByID(32)).Wert;
						leo.EinkaufsDatum = new ZephirDate(User.Current.Datenbankverbindung.GetDate());
						leo.SaveInventur();
						rs.Save(leo,inventurID);
					}
				}
			}
			else
			{
				// Any non-OK close in inventory mode clears Tag so the caller gets no remnant.
				if(CallByInventur)
					this.Tag = null;
			}
		}

		/// <summary>
		/// Disabling Bearbeiten is what makes ContentChanged start recording edits. Beenden sets
		/// OK, so the closing handler asks about unsaved changes.
		/// </summary>
		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button == buBearbeiten)
			{
				e.Button.Enabled = false;
				Protected = false;
				tbBezeichnung.Focus();
				return;
			}

			if (e.Button == buSpeichern)
			{
				this.Speichern();
				return;
			}

			if(e.Button == buVerwerfen)
			{
				Laden();
				return;
			}

			if(e.Button == buDrucken)
			{
				Drucken();
				return;
			}

			if(e.Button == buBeenden)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}
		
		/// <summary>
		/// Keyboard shortcuts mirror the toolbar and return true to consume the key. The Save key
		/// does nothing in inventory mode. The Cancel key discards edits if any are pending,
		/// otherwise it closes with OK.
		/// </summary>
		protected override bool	ProcessCmdKey(ref Message msg, Keys keyData) 
		{
			if(keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Edit)) 
			{
				buBearbeiten.Enabled = false;
				Protected = false;
				tbBezeichnung.Focus();
				return true;
			}

			if(keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Save))
			{
				if(!CallByInventur)
					Speichern();
				return true;
			}

			if(keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Cancel))
			{
				if(Edit)
					Laden();
				else
				{
					DialogResult = DialogResult.OK;
					Close();
				}
				return true;
			}

			if(keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Print))
			{
				Drucken();
				return true;
			}

			return base.ProcessCmdKey (ref msg, keyData);
		}

        /// <summary>
        /// Converts the entered quantity into the unit with ID 32 and multiplies by the factor; for
        /// example, 3 units and a factor of 0.5 give 1.5 in the PPS unit. It is skipped without an
        /// article, with a factor of zero or less, or while the field is locked.
        /// </summary>
        private void ucMenge_Leave(object sender, EventArgs e)
        {
			if(artikel == null || artikel.BasisArtikel.FaktorVkZuPPS <= 0 || ucMenge.Protected)
				return;

			WertEinheit menge = ucMenge.WertEinheit;
			menge.ConvertTo(EinheitenTabelle.GetEinheitByID(32));
			WertEinheit mengePPS = new WertEinheit(menge.Wert * artikel.BasisArtikel.FaktorVkZuPPS, artikel.BasisArtikel.PPSEinheit);
			ucMengePPS.WertEinheit = mengePPS;
        }

        /// <summary>
        /// Converts the PPS quantity into the article's PPS unit and divides by the factor; for
        /// example, 1.5 divided by 0.5 gives 3 in unit 32. The factor &gt; 0 guard keeps the
        /// division away from zero.
        /// </summary>
        private void ucMengePPS_Leave(object sender, EventArgs e)
        {
            if(artikel == null || artikel.BasisArtikel.FaktorVkZuPPS <= 0 || ucMengePPS.Protected)
				return;

			WertEinheit mengePPS = ucMengePPS.WertEinheit;
			mengePPS.ConvertTo(artikel.BasisArtikel.PPSEinheit);
			WertEinheit menge = new WertEinheit(mengePPS.Wert / artikel.BasisArtikel.FaktorVkZuPPS, EinheitenTabelle.GetEinheitByID(32));
			ucMenge.WertEinheit = menge;
        }

        /// <summary>
        /// Saves whether or not anything changed. Edit is then false, so the closing handler skips
        /// its question; in inventory mode it still saves leo and the remnant against the
        /// inventory.
        /// </summary>
        private void buOK_Click(object sender, EventArgs e)
        {
            Speichern();
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// A Cancel result skips saving in the closing handler and, in inventory mode, leaves Tag
        /// null.
        /// </summary>
        private void buAbbrechen_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
		#endregion

		#region dispose-Methode
		/// <summary>
		/// The permission set is released on both the disposing and finaliser paths; the designer
		/// components are released only when disposing.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(dsPermSet != null)
				dsPermSet.Dispose();

			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

        #region Vom Windows Form-Designer generierter Code
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbBeschreibung;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox riBeschreibung;
		private System.Windows.Forms.GroupBox gbAngaben;
		private WindowsControlLibrary.BaseControls.ZephirLabel laLager;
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
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ToolBarButton buÄnderungen;
		private LagerPicker lpLager;
		private ZephirComboBox cobLagerplatz;
        private ZephirButton buOK;
        private ZephirButton buAbbrechen;

		/// <summary>
		/// Builds the layout and wires ContentChanged on the editable controls for change tracking,
		/// the Leave handlers that keep the two quantities in step, and the toolbar, button and
		/// closing events. ucMenge and ucMengePPS start locked.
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
			this.lpLager = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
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
		
		#endregion

    }
}
