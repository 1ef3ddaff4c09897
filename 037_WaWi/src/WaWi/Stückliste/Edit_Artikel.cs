/*
 * Edits one position of a Stückliste in a dialog: the constructor copies the position's values
 * from slpos into the controls, and buOK_Click writes changed values back to slpos and its
 * Stückliste. Choosing an article in ucArtikel fills descriptions, units, prices and cost centres
 * from that article, and shows or hides the objects tab for serial or batch numbers. The KB and LB
 * boxes share one handler, which zeroes and locks the price fields while either is ticked,
 * restores them when both are cleared, and picks a matching storage place. The artikelchanging
 * flag makes ucArtikel_ArtikelAusgewählt skip exactly one call, so code that sets the picker
 * itself does not run the selection logic. ProcessCmdKey and TAB_Tastentest replace the default
 * Tab, Enter and arrow-key focus order.
 */
using System;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Änderungsverfolgung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Serials;
using WindowsControlLibrary.Globalization;
using WaWi.Artikel.Serials;
using DatabaseLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WaWi.Stückliste
{
    public class Edit_Artikel : Edit_ArtikelBase
	{
		/// <summary>
		/// These four values are the saved prices that KBSausgrauen writes back when both
		/// supplied-part boxes are cleared. KBSausgrauen fills them before it zeroes the fields,
		/// and the constructor and the article handler seed them with freshly loaded values.
		/// </summary>
		private decimal dtbEKPreisValue;
		private decimal dtbEzPreisValue;
		private decimal dtbGPreisValue;
		private decimal dtbRabattValue;
		/// <summary>
		/// Saved copy of the full-precision working cost price skPreis, kept alongside the four
		/// saved field values.
		/// </summary>
		private decimal skPreisCache;
		/// <summary>
		/// True while the price fields are zeroed by a ticked box, so a repeated call does not
		/// overwrite the saved prices with zeros.
		/// </summary>
		private bool kbsAusgegraut;
		/// <summary>
		/// Designer container that Dispose releases.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private WaWi.Artikel.Artikelstamm.ArtikelPicker ucArtikel;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbKundenbeistellung;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbLieferantenbeistellung;

		/// <summary>
		/// Builds only the controls; no position is loaded and no handlers beyond the designer's
		/// are attached.
		/// </summary>
		public Edit_Artikel()
		{
			InitializeComponent();

			User user = User.Current;
		}
		/// <summary>
		/// Loads the position StklstPos into the controls; the order matters because several
		/// property setters below fire handlers that read controls filled earlier.
		/// </summary>
		public Edit_Artikel(User User, StücklistenPosition StklstPos, Edit_Form.Daten Daten) : base(User, StklstPos, Daten)
		{
			InitializeComponent();

			// Without a current user the constructor stops right after building the controls,
			// leaving every field at its designer default.
			if (User.Current == null)
				return;

			// Tag starts at 1; when the stored setting Edit_Form.bEditArtikelErweitert is not 1
			// the button handler runs once, and erw then keeps whatever Tag that leaves.
			buErweitert.Tag = 1;

			if (Edit_Form.bEditArtikelErweitert != 1)
				buErweitert_Click(this, EventArgs.Empty);
			else
				dtbEKPreis.Enabled = true;

			erw = (int)buErweitert.Tag;

			ucArtikel.User = user;

			// Extrafenster wird beim Zuweisen des Artikels angezeigt.
			// (Hintergrund: Nachträgliche Aktivierung von Seriennnummern o. Chargennummern.)
			artikelchanging = true;
			// The boxes are still at their designer default here; they are set from the position
			// near the end of the constructor.
			try
			{
				if (!cbLieferantenbeistellung.Checked)
				cbKundenbeistellung.Enabled = !ucArtikel.Protected;
			else
				{
					cbKundenbeistellung.Enabled = false;
					cbKundenbeistellung.Checked = false;
				}

				// Assigning the number may raise the picker's selection event, which the
				// artikelchanging flag set above makes the handler skip.
				if (slpos.Artikelnummer.Length > 0)
					ucArtikel.ArtikelNummer = slpos.Artikelnummer;

				// With no article number nothing is assigned, so no event will clear the flag and
				// it is cleared here; a direct article with ID -1 also loses the second (objects)
				// tab.
				if (slpos.Artikelnummer.Length == 0)
				{
					if (slpos.ArtikelID == -1 && tabControl1.TabPages.Count == 2)
						tabControl1.TabPages.RemoveAt(1);

					artikelchanging = false;
				}
			}
			catch (ZephirRecordNotFoundException ex)
			{
                // An article number that no longer resolves turns the position into a direct
                // article: picker cleared, number emptied and ArtikelID set to -1.
                MessageBox.Show(this, Sprachtools.Translate("Der Artikel konnte nicht gefunden werden.\r\n(Die Position wird in einen Direktartikel umgewandelt.)"),
                Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ucArtikel.Artikel = null;
				slpos.Artikelnummer = "";
				slpos.ArtikelID = -1;
			}

            // Display formats come from the decimal-place settings, e.g. EinzelpreiseNKS 2 gives
            // "N2" for both unit-price fields; ep_nks and gp_nks are kept for later rounding.
            ZephirEinrichtung ze = ZephirEinrichtung.GetEinrichtung();
            ep_nks = ze.EinzelpreiseNKS;
			gp_nks = ze.WährungsangabenNKS;
			dtbMenge.Format = "N" + ze.MengenangabenNKS.ToString();
			string s = "N" + ze.EinzelpreiseNKS.ToString();
			dtbEzPreis.Format = s;
			dtbEKPreis.Format = s;
			dtbGPreis.Format = "N" + ze.WährungsangabenNKS.ToString();

			preisProMenge	= slpos.MengeProPreis;

			// Each loaded price is also copied into its saved field, so ticking and then clearing
			// a box brings back the loaded values.
			dtbEzPreis.Value = slpos.Einzelpreis;
			dtbEzPreisValue = dtbEzPreis.Value;
			skPreis			= slpos.EkPreis;
			// The EK field shows skPreis rounded to ep_nks places while skPreis keeps full
			// precision; e.g. skPreis 5.12345 with ep_nks 2 shows 5.12.
			dtbEKPreisValue = FMath.Round(skPreis, ep_nks);
			dtbEKPreis.Value = dtbEKPreisValue;
			dtbRabattValue = slpos.Rabatt;
			dtbRabatt.Value	= dtbRabattValue;
			dtbRabatt.Tag		= false;
			dtbMenge.Value		= slpos.Menge;

			dtbLohnminuten.Value= slpos.EzLohnminuten;
			tbBez.Text			= slpos.Bezeichnung;
			tbBez2.Text			= slpos.Beschreibung;
			tbBemerkungen.Text = slpos.Beschreibung2;

			// Without an article the unit picker works in LagerModus; its Suchen2 event lets
			// ucEinheitenPicker_Suchen2 prepare the unit dialog.
			ucEinheitenPicker.SetzeEinheit(slpos.WaWiEinheit);
			ucEinheitenPicker.LagerModus = (ucArtikel.Artikel == null);
			ucEinheitenPicker.Suchen2 += new EinheitenPicker2.SuchenEventHandler(ucEinheitenPicker_Suchen2);

			// A LagerplatzID of 0 means no storage place, so the picker stays empty.
			if (slpos.LagerplatzID != 0)
				lagerPicker.Lagerplatz = LagerManager.GetLagerPlatz(slpos.LagerplatzID);

			dtbGPreisValue = slpos.Gesamtpreis;
			dtbGPreis.Value = dtbGPreisValue;

			// Daten von der Stückliste, da die Positionen immer in SQL sind.
			// man kann nur von der Stückliste auf die Position zugreifen.
			Stückliste s2 = slpos.Stückliste;

			// The Vorgabe enum values are used directly as combo indices; buOK_Click maps the
			// index back with GetByID, so combo order must match the IDs.
			posObjCtrl.cobChargenVorgabe.SelectedIndex = (int)s2.SL_ChargenVorgabe;
			posObjCtrl.cobSerialVorgabe.SelectedIndex = (int)s2.SL_SerialVorgabe;
			posObjCtrl.tbChargeAddonStellen.Value = s2.SL_ChargenAddon;
			posObjCtrl.tbSerialAddonStellen.Value = s2.SL_SerialAddon;

			Update_LbEPMenge(false);
			Update_LbNegRohertrag();

            // Setting the boxes fires their handlers, and the explicit call covers the case
            // where neither box is ticked.
            cbLieferantenbeistellung.Checked = StklstPos.Art == PositionsTyp.Lieferantenbeistelllager;
            cbKundenbeistellung.Checked = StklstPos.Art == PositionsTyp.Kundenbeistelllager;
            if (!cbKundenbeistellung.Checked && !cbLieferantenbeistellung.Checked)
                cbKundenbeistellung_CheckedChanged(null, null);

            // Focus starts in the article picker, where TAB_Tastentest begins its focus chain.
            ActiveControl = ucArtikel;
		}

        /// <summary>
        /// What true locks the cost-centre, cost-object and tax-key pickers, disables the four
        /// price fields and zeroes them; What false re-enables everything and restores the saved
        /// prices.
        /// </summary>
        private void KBSausgrauen(bool What)
        {
            kostenstellePicker.Protected = What;
            kostenträgerPicker.Protected = What;
            steuerschlüsselPicker.Protected = What;
            dtbEKPreis.Enabled = !What;
            dtbEzPreis.Enabled = !What;
            dtbGPreis.Enabled = !What;
            dtbRabatt.Enabled = !What;

            // Callers pass true only while a box is ticked. The supplier box is set to the
            // opposite of the customer box, so if both were ticked only KB stays ticked. Setting
            // Checked can raise CheckedChanged and re-enter this method.
            if (What)
            {
                cbKundenbeistellung.Enabled = !cbLieferantenbeistellung.Checked;
                cbLieferantenbeistellung.Enabled = !cbKundenbeistellung.Checked;
                cbLieferantenbeistellung.Checked = !cbKundenbeistellung.Checked;

                // Stores the current prices before zeroing them, so the else branch can put them
                // back when both boxes are cleared. Only the first call after the boxes were clear
                // saves; a repeated call would save the zeroed prices.
                if (!kbsAusgegraut)
                {
                    dtbEKPreisValue = dtbEKPreis.Value;
                    dtbEzPreisValue = dtbEzPreis.Value;
                    dtbGPreisValue = dtbGPreis.Value;
                    dtbRabattValue = dtbRabatt.Value;
                    skPreisCache = skPreis;
                }
                kbsAusgegraut = true;
                dtbEKPreis.Value = 0;
                dtbEzPreis.Value = 0;
                dtbGPreis.Value = 0;
                dtbRabatt.Value = 0;
                skPreis = 0;
            }
            else
            {
                // Both boxes become available again and the prices saved at the first true call
                // return, including the unrounded skPreis.
                cbKundenbeistellung.Enabled = true;
                cbLieferantenbeistellung.Enabled = true;
                kbsAusgegraut = false;
                dtbEKPreis.Value = dtbEKPreisValue;
                dtbEzPreis.Value = dtbEzPreisValue;
                dtbGPreis.Value = dtbGPreisValue;
                dtbRabatt.Value = dtbRabattValue;
                skPreis = skPreisCache;
            }
        }

        /// <summary>
        /// Moves focus for Tab or Enter along the dialog's own order. It returns true when the key
        /// is handled and false to leave it to default processing.
        /// </summary>
        private bool TAB_Tastentest()
        {
            // Leaving the picker: a typed number that did not resolve is validated once more. If
            // still no article and no description, the number is copied into the description, OK
            // stays disabled and focus goes to the description.
            if (ucArtikel.getFocus)
            {
                String s = ucArtikel.ArtikelNummer;
                if (ucArtikel.Artikel == null && s != "")
                    ucArtikel.ValidateAndAcceptChanges();

                if ((ucArtikel.Artikel == null) && (tbBez.Text == ""))
                {
                    if (s != "")
                    {
                        tbBez.Text = ucArtikel.ArtikelNummer;
                        // Setting the flag makes the next ucArtikel_ArtikelAusgewählt call return
                        // at once, so the copied number is not handled as a picker choice.
                        artikelchanging = true;
                    }
                    buOK.Enabled = false;
                    tbBez.Focus();
                }
                else
                {
                    buOK.Enabled = true;

                    if (ucArtikel.Artikel == null)
                        tbBez.Focus();
                    else
                        dtbMenge.Focus();
                }

                return true;
            }
            else
            if (tbBez.Focused)
            {
                // With OK disabled the description cannot be left forward, so focus goes back to
                // the picker. An empty description with OK enabled still returns true, so the key
                // is used up without moving focus.
                if (!buOK.Enabled)
                {
                    ucArtikel.setFocus();
                    return true;
                }

                if (tbBez.Text != "")
                {
                    tbBez2.Focus();
                    return true;
                }
            }
            else
            if (tbBez2.Focused)
                dtbMenge.Focus();
            else
            if (dtbMenge.Focused)
                ucEinheitenPicker.Focus();
            else
            if (dtbEzPreis.Focused)
                dtbGPreis.Focus();
            else
            if (buOK.Focused)
                buAbbrechen.Focus();
            else
            if (buAbbrechen.Focused)
                buErweitert.Focus();
            else
            if (buErweitert.Focused)
            {
                // Tag 1 means the extended panel is active, so focus continues into the EK price
                // field; otherwise the chain wraps to the picker.
                if ((int)buErweitert.Tag == 1)
                    dtbEKPreis.Focus();
                else
                    ucArtikel.setFocus();
            }
            else
            if (ucEinheitenPicker.Focused)
                dtbEzPreis.Focus();
            else
                return false;
            return true;
        }
		/// <summary>
		/// Checks the object list against the quantity, then writes every changed control value
		/// into slpos and the Stückliste settings and sets DialogResult to OK.
		/// </summary>
		private void buOK_Click(object sender, System.EventArgs e)
		{
			if (slpos.Objekte != null)
			{
				// Diff compares the objects' total with the absolute quantity, e.g. objects 5 and
				// Menge -3 gives Diff 2 and blocks saving. DialogResult None keeps the dialog open
				// and the objects tab is shown.
				decimal Diff = slpos.Objekte.GesamtMenge - Math.Abs(dtbMenge.Value);
				if (Diff > 0) {
					DialogResult = DialogResult.None;
					tabControl1.SelectedIndex = 1;
          			Application.DoEvents();
					// A whole excess prints without decimals, e.g. 2 gives "2" and 0.5 gives
					// "0.500"; the singular message is used only when the text is exactly "1".
					var s = Diff % 1 == 0 ? Diff.ToString("F0") : Diff.ToString("F3");
					var tx = s == "1" 
						? Sprachtools.Translate("Bitte entfernen sie 1 überzähliges Objekt.") 
						: Sprachtools.Translate("Bitte entfernen sie {0} überzählige Objekte.", s);
					MessageBox.Show(this, 
						Sprachtools.Translate("Die Gesamtmenge der Objekte ist größer als die Menge des Artikels.\r{0}", tx),
						Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				// Objects are cleared when the position carries no serial or batch handling.
				if (slpos.SerialChargenType == 0 && so != null) 
				{
					so.Clear();
				}
			}

			History History = slpos.Stückliste.History;

			// ArtikelID 0 marks a new position: both branches below then set the description and
			// log the item as added to the Stückliste history.
			bool psBezClear = (slpos.ArtikelID == 0);

			// Falls ein Artikel ausgewählt wurde, dann schlage ihn nach.
			if (ucArtikel.Artikel == null)

			{
				// No article selected: the position becomes a direct article with ID -1, no
				// number, no labour minutes, no serial or batch handling and no drawing data.
				slpos.ArtikelID = -1;
				slpos.Artikelnummer = "";

				if (psBezClear)
				{
					slpos.Bezeichnung = tbBez.Text;
					History.LogItemHinzugefügt(Sprachtools.Translate("Artikel"), StücklisteHistoryHelper.FormatLogString(slpos));
				}

				slpos.EzLohnminuten = 0;
				slpos.SerialChargenType = 0;

				slpos.ZeichnungsNummer 		= "";
				slpos.ZeichnungsVersion		= "";
				slpos.ZeichnungsDatum			= null;
			}
			else
			{
                WaWi.Artikel.Artikelstamm.Artikel artikel = ucArtikel.Artikel;

                // The position stores the variant's ID, and drawing data, labour minutes and unit
                // come from the basis article.
                slpos.ArtikelID = artikel.VariantenID;
                slpos.Artikelnummer = ucArtikel.ArtikelNummer;

				if (psBezClear)
				{
					slpos.Bezeichnung = tbBez.Text;
					History.LogItemHinzugefügt(Sprachtools.Translate("Artikel"), StücklisteHistoryHelper.FormatLogString(slpos));
				}

                BasisArtikel ba = artikel.BasisArtikel;            
                slpos.EinkaufsFaktorID = ba.EKFaktorID;
                slpos.WaWiEinheit = ucEinheitenPicker.WaWiEinheit;
				slpos.EzLohnminuten	= ba.Lohnminuten;

				slpos.ZeichnungsNummer 		= ba.Zeichnungsnummer;
				slpos.ZeichnungsVersion		= ba.Version;
				slpos.ZeichnungsDatum			= ba.VersionVon;
				// Batch mode goes into the bits above the lowest four and serial mode into the
				// lowest four, e.g. ChargenNrVerw 1 and SerienNrVerw 2 give 0x12 = 18.
				slpos.SerialChargenType		= (int)ba.ChargenNrVerw << 4 | (int)ba.SerienNrVerw;

                // The calculation lock is only ever set here, never cleared.
                if (ba.Kalkulationssperre) 
					slpos.KalkulationsSperre = true;
            }

			// Only quantity and price-unit changes are logged as changes; the other fields below
			// are written without a history entry.
			if (dtbMenge.Value != slpos.Menge)
			{
				slpos.Menge = dtbMenge.Value;
				History.LogItemGeändert(Sprachtools.Translate("Menge"), dtbMenge.Text);
			}

			if (preisProMenge != slpos.MengeProPreis)
			{
                slpos.MengeProPreis = preisProMenge;
                History.LogItemGeändert(Sprachtools.Translate("Preis pro"), preisProMenge.ToString("N3"));
			}

			// skPreis keeps its full precision unless the shown EK differs from its rounding. E.g.
			// 5.12345 shown as 5.12 stays 5.12345, but entering 5.20 stores 5.20.
			if (FMath.Round(skPreis, ep_nks) != dtbEKPreis.Value)
			{
				skPreis = dtbEKPreis.Value;
			}

			if (slpos.EkPreis != skPreis)
				slpos.EkPreis = skPreis;

			if (dtbEzPreis.Value != slpos.Einzelpreis)
			{
				slpos.Einzelpreis = dtbEzPreis.Value;
			}

			if (dtbGPreis.Value != slpos.Gesamtpreis)
			{
				slpos.Gesamtpreis = dtbGPreis.Value;
			}

			if (dtbRabatt.Value != slpos.Rabatt)
				slpos.Rabatt = dtbRabatt.Value;

			if (tbBez.Text != slpos.Bezeichnung)
				slpos.Bezeichnung = tbBez.Text;

			if (tbBez2.Text != slpos.Beschreibung)
				slpos.Beschreibung = tbBez2.Text;

			if (tbBemerkungen.Text != slpos.Beschreibung2)
				slpos.Beschreibung2 = tbBemerkungen.Text;

			if (slpos.KostenstelleID != kostenstellePicker.KostenstelleID )
				slpos.KostenstelleID = kostenstellePicker.KostenstelleID;

			if (slpos.KostentraegerID != kostenträgerPicker.KostenstelleID )
				slpos.KostentraegerID = kostenträgerPicker.KostenstelleID;

			if (slpos.StSchl_VK != steuerschlüsselPicker.StSchlID)
				slpos.StSchl_VK = steuerschlüsselPicker.StSchlID;

			// Daten, weil sie in der Stückliste und nicht in der Position sind.
			Stückliste s2 = slpos.Stückliste;

			// The combo indices become Vorgabe IDs again, the reverse of the constructor's
			// mapping.
			s2.SL_ChargenVorgabe 	= ChargenVorgabe.GetByID(posObjCtrl.cobChargenVorgabe.SelectedIndex);
			s2.SL_SerialVorgabe 	= SerialVorgabe.GetByID(posObjCtrl.cobSerialVorgabe.SelectedIndex);
			s2.SL_ChargenAddon 		= Convert.ToInt32(posObjCtrl.tbChargeAddonStellen.Value);
			s2.SL_SerialAddon 		= Convert.ToInt32(posObjCtrl.tbSerialAddonStellen.Value);
			
			// An empty storage picker stores 0, the same value the constructor reads as no place.
			if (lagerPicker.Lagerplatz != null)
			{
				if (slpos.LagerplatzID != lagerPicker.Lagerplatz.ID)
					slpos.LagerplatzID = lagerPicker.Lagerplatz.ID;
			}
			else
				if (slpos.LagerplatzID != 0)
					slpos.LagerplatzID = 0;

            // KB takes precedence over LB; with neither ticked the position is a normal article.
            if (cbKundenbeistellung.Checked)
                slpos.Art = PositionsTyp.Kundenbeistelllager;
            else
                if (cbLieferantenbeistellung.Checked)
                    slpos.Art = PositionsTyp.Lieferantenbeistelllager;
                else
                    slpos.Art = PositionsTyp.Artikel;

			DialogResult = DialogResult.OK;
		}

        /// <summary>
        /// Shared by both boxes and also called directly with null arguments. It locks or restores
        /// prices, and for a selected article limits the storage picker to the matching LagerTyp
        /// and picks a place.
        /// </summary>
        private void cbKundenbeistellung_CheckedChanged(object sender, System.EventArgs e)
		{
			bool KundenBeistellung = cbKundenbeistellung.Checked || cbLieferantenbeistellung.Checked;
			KBSausgrauen(KundenBeistellung);

			WaWi.Artikel.Artikelstamm.Artikel artikel2 = ucArtikel.Artikel;

			if (artikel2 != null)
			{
				BasisArtikel ba = artikel2.BasisArtikel;
				// The place is judged from the position's stored LagerplatzID, not from the
				// picker's current value.
				LagerBereich lb = slpos.LagerplatzID == 0 ? null : LagerManager.GetLagerBereichByLagerplatzID(slpos.LagerplatzID);

				lagerPicker.ZulässigeLagerTypen.Clear();
				lagerPicker.ZulässigeLagerTypen.Add(
					cbKundenbeistellung.Checked ? LagerTyp.Kundenbeistelllager :
					cbLieferantenbeistellung.Checked ? LagerTyp.Lieferantenbeistelllager :
					LagerTyp.Normal);

				// Without a stored place the default for the ticked type is used, or the article's
				// DefaultLager with no box. A stored place is kept only if its area has the
				// matching type, otherwise that type's default is taken.
				if (lb == null)
					lagerPicker.Lagerplatz = cbKundenbeistellung.Checked ? LagerManager.GetKBSLagerDefaultPlatz() : 
                        cbLieferantenbeistellung.Checked ? LagerManager.GetLBSLagerDefaultPlatz() : artikel2.DefaultLager;
				else
				{
					if (cbKundenbeistellung.Checked)
						lagerPicker.Lagerplatz = (lb.LagerTyp != LagerTyp.Kundenbeistelllager) ? lagerPicker.Lagerplatz = LagerManager.GetKBSLagerDefaultPlatz() : LagerManager.GetLagerPlatz(slpos.LagerplatzID);
					else
					if (cbLieferantenbeistellung.Checked)
						lagerPicker.Lagerplatz = (lb.LagerTyp != LagerTyp.Lieferantenbeistelllager) ? lagerPicker.Lagerplatz = LagerManager.GetLBSLagerDefaultPlatz() : LagerManager.GetLagerPlatz(slpos.LagerplatzID);
					else
						lagerPicker.Lagerplatz = (lb.LagerTyp != LagerTyp.Normal) ? lagerPicker.Lagerplatz = artikel2.DefaultLager : LagerManager.GetLagerPlatz(slpos.LagerplatzID);
				}

				// For stock-managed articles a missing area falls back to the article's default
				// area or the Standardlager's area.
				if (ba.Bestandführung)
				{
					if (lb == null)
						lb = (artikel2.DefaultLager == null ? LagerEinrichtung.GetEinrichtung().Standardlager.LagerBereich : artikel2.DefaultLager.LagerBereich);

					// With no box ticked but a place in a KB or LB area, TempDefaultLager is
					// taken; if that is itself in such an area the Standardlager is used instead,
					// and if it is null the picker keeps its place.
					if (KundenBeistellung == false)
					{
						// Falls kein Häkchen aber ein KB-/TLB-Lagerplatz gewählt wurde... dann Standardlager oder TempDefaultLager nehmen.
						if ((lb.LagerTyp == LagerTyp.Kundenbeistelllager) || (lb.LagerTyp == LagerTyp.Lieferantenbeistelllager))
						{
							LagerPlatz lp = artikel2.TempDefaultLager;
							if (lp != null)
							{
								LagerBereich lb2 = lp.LagerBereich;
								if ((lb2.LagerTyp == LagerTyp.Kundenbeistelllager) || (lb2.LagerTyp == LagerTyp.Lieferantenbeistelllager))
									lagerPicker.Lagerplatz = LagerEinrichtung.GetEinrichtung().Standardlager;
								else
									lagerPicker.Lagerplatz = lp;
							}
						}
					}

					// Last fallback so a stock-managed article always gets a place:
					// TempDefaultLager, else the Standardlager.
					if (lagerPicker.Lagerplatz == null)
						lagerPicker.Lagerplatz = artikel2.TempDefaultLager ?? LagerEinrichtung.GetEinrichtung().Standardlager;
				}

                // The chosen place is written into slpos right away, not only in buOK_Click; no
                // place stores 0.
                int lagerId = lagerPicker.Lagerplatz == null ? 0 : lagerPicker.Lagerplatz.ID;

                if (slpos.LagerplatzID != lagerId)
                    slpos.LagerplatzID = lagerId;

				if (KundenBeistellung) // Dann Direktartikel
				{
					LagerVariante lv = new LagerVariante(artikel2, lagerPicker.LagerBereich.DefaultLagerPlatz);
				}
				else
				{
					// For MLFührung articles with a place and no box ticked, the storage picker is
					// unlocked.
					if (lagerPicker.Lagerplatz != null)
                        if (ba.MLFührung)
                            lagerPicker.Protected = false;
				}
			}
		}

		/// <summary>
		/// LB changes run the same logic as KB, since the handler reads both boxes.
		/// </summary>
		private void cbLieferantenbeistellung_CheckedChanged(object sender, EventArgs e)
		{
            cbKundenbeistellung_CheckedChanged(sender, e);
		}

		/// <summary>
		/// Stores whether the extended view was on. On the objects tab the view is always forced
		/// on, so the state saved in erw before switching is used there.
		/// </summary>
		private void Edit_Artikel_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Edit_Form.EditArtikelExtended = tabControl1.SelectedIndex == 1 ? erw == 1 : (int)buErweitert.Tag == 1;
		}

		/// <summary>
		/// Handles the configured save and extended-view keys before the base class. The base
		/// result is ignored, then Escape, arrows, Tab and Enter are handled here.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Save acts like pressing OK; buOK_Click can still reset DialogResult to None when
			// there are too many objects.
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Save))
			{
				DialogResult = DialogResult.OK;
				buOK.Focus();
				buOK_Click(this, EventArgs.Empty);
				return true;
			}

			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.ErweitertsEinblenden))
			{
				buErweitert_Click(this, EventArgs.Empty);
				return true;
			}
			
			base.ProcessCmdKey(ref msg, keyData);

			switch (keyData)
			{
				case Keys.Escape:	// ESCAPE -> Abbrechen
					DialogResult = DialogResult.Cancel;
					return true;

				case Keys.Left:		// Left -> Taste
					if (buOK.Focused)
					{
						buErweitert.Focus();
						return true;
					}
					return false;

				case Keys.Right:	// Right -> Taste
					if (buErweitert.Focused)
						buOK.Focus();
					else
					if (buOK.Focused)
						buAbbrechen.Focus();
					else
						return false;
					return true;

				// Down from the extended button wraps to the picker only while the extended panel
				// is off (Tag 0).
				case Keys.Down:
					if ((buErweitert.Focused) && ((int)buErweitert.Tag == 0))
					{
						ucArtikel.setFocus();
						return true;
					}
					return false;

				// On the buttons and the total-price field Tab and Enter keep their default
				// behaviour; elsewhere TAB_Tastentest decides.
				case Keys.Tab:
				case Keys.Enter:
					if (buOK.Focused || buErweitert.Focused || buAbbrechen.Focused || dtbGPreis.Focused)
						return false;
					
					return TAB_Tastentest();
			}

			return false;
		}
		
		/// <summary>
		/// Switching to the objects tab saves the extended state in erw and forces it on; switching
		/// back restores it if it differs.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (tabControl1.SelectedIndex == 0)
			{
				if (erw != (int)buErweitert.Tag)
				{
					buErweitert_Click(tabControl1, new EventArgs());
					return;
				}
			}
			else
			{
				erw = (int)buErweitert.Tag;
				if (erw != 1) 
					buErweitert_Click(tabControl1, new EventArgs());
			}

			if (tabControl1.SelectedIndex == 1)
			{
				// Without an article and description there is nothing to attach objects to, so the
				// control stays locked.
				if (ucArtikel.Artikel == null && tbBez.Text == "")
				{
					posObjCtrl.Protected = true;
					return;
				}
				
				posObjCtrl.Protected = false;

				// The object list is created once with the current article and quantity and shared
				// with slpos.Objekte, so buOK_Click checks the same list; later visits only update
				// article and quantity.
				if (so == null) 
				{
					so = new SingleObjects(slpos.Stückliste.SL_ID,slpos.ID,ucArtikel.Artikel,dtbMenge.Value);
					slpos.Objekte = so;
				}
				else
				{
					so.Artikel = ucArtikel.Artikel;
					so.Menge = dtbMenge.Value;
				}

				// Serial and batch handling follow the basis article; a direct article gets
				// neither and its SerialChargenType is reset to 0.
				if (ucArtikel.Artikel != null)
				{
                    WaWi.Artikel.Artikelstamm.BasisArtikel ba = ucArtikel.Artikel.BasisArtikel;
					so.ChargenBehandlung = (ba.ChargenNrVerw == ChargenNrVerw.Keine) ? ChargenBehandlung.Keine : ChargenBehandlung.Ja;
					so.SerialBehandlung	 = (ba.SerienNrVerw  == SerienNrVerw.Keine) ? SerialBehandlung.Keine  : SerialBehandlung.Ja;
				}
				else
				{
					so.ChargenBehandlung = ChargenBehandlung.Keine;
					so.SerialBehandlung = SerialBehandlung.Keine;
					slpos.SerialChargenType = 0;
				}

				posObjCtrl.DefaultLagerplatz = lagerPicker.Lagerplatz;
				posObjCtrl.Laden(so);
			}
		}
		
		/// <summary>
		/// The article search key opens the article dialog seeded with the description text, and
		/// the chosen variant is put into the picker.
		/// </summary>
		private void tbBez_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.SearchForArticle))
			{
				using (ArtikelFormular af = new ArtikelFormular(true, tbBez.Text, "", true, true, 0, null))
				{
					if (af.ShowDialog(this) == DialogResult.OK)
					{
						ucArtikel.Artikel = af.GewählteVariante;
					}
				}
			}
		}

		/// <summary>
		/// OK needs either a description or a selected article.
		/// </summary>
		private void tbBez_TextChanged(object sender, System.EventArgs e)
		{
			buOK.Enabled = ((tbBez.Text != "") || (ucArtikel.Artikel != null));
		}

		/// <summary>
		/// Handles the picker's AuswahlGeändert event. One call is skipped while artikelchanging is
		/// set, and the flag is cleared by that skip.
		/// </summary>
		private void ucArtikel_ArtikelAusgewählt(object sender, EventArgs e)
		{
			if (artikelchanging)
			{
				artikelchanging = false;
				return;
			}

			if (ucArtikel.Artikel == null)
			{	// Falls ein leeres Feld bestätigt wurde liegt möglicherweise
				// ein leerer Artikel zum editieren vor -> Artikel-Tab ausblenden...
				if (slpos.ArtikelID == -1) {
					if (tabControl1.TabPages.Count == 2)
						tabControl1.TabPages.Remove(tabPage4);
					return;
				}

				// Otherwise the typed number is kept as a direct entry, and units, labour minutes,
				// cost centres and tax key fall back to the defaults in daten. The flag is set
				// before clearing the picker so the event from that clearing is skipped.
				ucArtikel.ArtikelValidieren = false;
				if  (tbBez.Text == "") 	tbBez.Text = ucArtikel.ArtikelNummer;

				ucEinheitenPicker.SetzeEinheit(slpos.WaWiEinheit);
				ucEinheitenPicker.LagerModus = true;

				dtbLohnminuten.Value = 0;
				kostenstellePicker.KostenstelleID = daten.KostenstelleID;
				kostenträgerPicker.KostenstelleID = daten.KostenträgerID;
				steuerschlüsselPicker.StSchlID = daten.SteuerschlüsselID;
				lagerPicker.Lagerplatz = null;
				artikelchanging = true;
				ucArtikel.Artikel = null;
			}
			else										// Ein vorliegender Artikel wurde ausgewählt...
			{								
				ucArtikel.ArtikelValidieren = true;
			WaWi.Artikel.Artikelstamm.Artikel artikel2 = ucArtikel.Artikel;
			WaWi.Artikel.Artikelstamm.BasisArtikel ba = artikel2.BasisArtikel;

				// A locked article is refused: OK is disabled, the picker and description are
				// emptied and nothing else is loaded.
				if (ba.ArtikelSperreEK || ba.ArtikelSperreVK)
				{ 
					buOK.Enabled = false;
					MessageBox.Show(this, Sprachtools.Translate("Der Artikel ist gesperrt."), Sprachtools.Translate("Artikelsperre"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					ucArtikel.Artikel = null;
					tbBez.Text = "";
					return;
				}

				buOK.Enabled = true;

				tbBez.Text 		= artikel2.Bezeichnung;
				tbBez2.Text 	= artikel2.Beschreibung;
				tbBemerkungen.Text = "";

				ucEinheitenPicker.SetzeEinheit(ba.VkEinheit);
				ucEinheitenPicker.LagerModus = false;

				// A sales quantity of 0 counts as 1, so prices are per single unit in that case.
				preisProMenge = (ba.VKMenge == 0) ? 1 : ba.VKMenge;
				
				// Cost price per price unit: scales the article's purchase price from the purchase
				// quantity to the sales quantity and divides by the purchase-to-stock factor.
				// Example: VKMenge 1, EKMenge 10, EP 50, factor 1 gives 1/10*50/1 = 5.0000. Like the
				// sales quantity, a zero EKMenge or factor counts as 1.
				skPreisCache		= FMath.Round(((ba.VKMenge == 0) ? 1 : ba.VKMenge)/((ba.EKMenge == 0) ? 1 : ba.EKMenge)*artikel2.EP/((ba.FaktorEkZuLagerZurBerechnung == 0) ? 1 : ba.FaktorEkZuLagerZurBerechnung), 4);
				// The handler called below saves this price and sets the working price to 0 while a
				// supplied-part box is ticked, so unticking the box can restore it.
				skPreis 		= skPreisCache;

				// The EK field shows the cost price rounded to ep_nks places, and that rounded
				// value is also saved for restoring.
				dtbEKPreisValue 	= FMath.Round(skPreis, ep_nks);
				dtbEKPreis.Value	= dtbEKPreisValue;
				
				// The unit sales price is the article's net price from the price list in daten,
				// rounded to ep_nks places.
				int pl = daten.PreislisteID;
				dtbEzPreisValue 	= FMath.Round(artikel2.GetVK(artikel2.PreisListe[pl], BruttoNetto.Netto), ep_nks);
				dtbEzPreis.Value	= dtbEzPreisValue;

				dtbLohnminuten.Value = ba.Lohnminuten;

				kostenstellePicker.Kostenstelle 	= ba.Kostenstelle;
				kostenträgerPicker.Kostenstelle 	= ba.Kostenträger;
				steuerschlüsselPicker.Steuerschlüssel 	= ba.SteuerschlüsselVK;

				// && binds tighter than ||, so the KB box is enabled (unless the picker is
				// protected) for variant ID 1. Otherwise it is enabled only for a
				// non-EinmalArtikel above ID 1 while LB is clear; in every other case it is
				// cleared and disabled.
				if ((artikel2.VariantenID > 1) && (ba.ArtikelTyp != ArtikelTyp.EinmalArtikel) && !cbLieferantenbeistellung.Checked || artikel2 == null || artikel2.VariantenID == 1)
					cbKundenbeistellung.Enabled = !ucArtikel.Protected;
				else
				{
					cbKundenbeistellung.Enabled = false;
					cbKundenbeistellung.Checked = false;
				}
		
				// Runs the box logic so price locking and storage place match the new article
				// before the total is recalculated.
				cbKundenbeistellung_CheckedChanged(null, null);
				gPreisBerechnung(true);

				_ = slpos.Objekte;

				// Serial- or batch-managed articles bring back the objects tab and get a shared
				// object list marked for that handling.
				if (ba.SerienNrVerw != SerienNrVerw.Keine) 
				{
					if (tabControl1.TabPages.Count == 1)
						tabControl1.TabPages.Add(tabPage4);

					if (so == null)
					{
						so = new SingleObjects(slpos.Stückliste.SL_ID,slpos.ID,artikel2,dtbMenge.Value);
						slpos.Objekte = so;
					}

					so.SerialBehandlung = SerialBehandlung.Ja;
				}

				if (ba.ChargenNrVerw != ChargenNrVerw.Keine)
				{
					if (tabControl1.TabPages.Count == 1)
						tabControl1.TabPages.Add(tabPage4);

					if (so == null) {
						so = new SingleObjects(slpos.Stückliste.SL_ID,slpos.ID,artikel2,dtbMenge.Value);
						slpos.Objekte = so;
					}

					so.ChargenBehandlung = ChargenBehandlung.Ja;
				}
				
				// Same bit packing as in buOK_Click, e.g. batch 1 and serial 0 give 0x10 = 16.
				slpos.SerialChargenType = (int)ba.ChargenNrVerw << 4 | (int)ba.SerienNrVerw;
			}

			Update_LbEPMenge(false);
		}

		/// <summary>
		/// Prepares the unit dialog: no EK unit, the picker's current unit as VK unit, and editing
		/// allowed.
		/// </summary>
		private void ucEinheitenPicker_Suchen2(object sender, ArtikelEinheitenDlg AEDlg)
		{
			AEDlg.EkEinheit = null;
			AEDlg.VkEinheit = ucEinheitenPicker.WaWiEinheit.Einheit;
			AEDlg.Protected = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose ( bool disposing )
		{
			// Only the designer container is released here; the base class handles the rest.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Edit_Artikel));
			this.cbLieferantenbeistellung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.ucArtikel = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
			this.cbKundenbeistellung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.panelExtension.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cbLieferantenbeistellung);
			this.groupBox1.Controls.Add(this.cbKundenbeistellung);
			this.groupBox1.Controls.Add(this.ucArtikel);
			this.groupBox1.Controls.SetChildIndex(this.ucEinheitenPicker, 0);
			this.groupBox1.Controls.SetChildIndex(this.ucArtikel, 0);
			this.groupBox1.Controls.SetChildIndex(this.label2, 0);
			this.groupBox1.Controls.SetChildIndex(this.dtbEzPreis, 0);
			this.groupBox1.Controls.SetChildIndex(this.dtbGPreis, 0);
			this.groupBox1.Controls.SetChildIndex(this.dtbRabatt, 0);
			this.groupBox1.Controls.SetChildIndex(this.dtbMenge, 0);
			this.groupBox1.Controls.SetChildIndex(this.tbBez2, 0);
			this.groupBox1.Controls.SetChildIndex(this.tbBez, 0);
			this.groupBox1.Controls.SetChildIndex(this.buOK, 0);
			this.groupBox1.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.groupBox1.Controls.SetChildIndex(this.buErweitert, 0);
			this.groupBox1.Controls.SetChildIndex(this.panelExtension, 0);
			this.groupBox1.Controls.SetChildIndex(this.lbNegRohertrag, 0);
			this.groupBox1.Controls.SetChildIndex(this.cbKundenbeistellung, 0);
			this.groupBox1.Controls.SetChildIndex(this.cbLieferantenbeistellung, 0);
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			this.tbBez.TextChanged += new System.EventHandler(this.tbBez_TextChanged);
			this.tbBez.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbBez_KeyDown);
			this.label2.Text = "Artikel-Nr.";
			this.lbNegRohertrag.Location = new System.Drawing.Point(228, 128);
			// 
			// tabPage4
			// 
			this.tabPage4.Location = new System.Drawing.Point(4, 24);
			this.tabPage4.Size = new System.Drawing.Size(655, 354);
			this.btOK2.Location = new System.Drawing.Point(464, 314);
			this.btOK2.Click += new System.EventHandler(this.buOK_Click);
			this.btCancel2.Location = new System.Drawing.Point(553, 314);
			this.posObjCtrl.Size = new System.Drawing.Size(646, 286);
			this.tbBemerkungen.Size = new System.Drawing.Size(544, 68);
			this.panelExtension.Size = new System.Drawing.Size(637, 180);
			// 
			// cbLieferantenbeistellung
			// 
			this.cbLieferantenbeistellung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbLieferantenbeistellung.Location = new System.Drawing.Point(181, 132);
			this.cbLieferantenbeistellung.Name = "cbLieferantenbeistellung";
			this.cbLieferantenbeistellung.Size = new System.Drawing.Size(52, 18);
			this.cbLieferantenbeistellung.TabIndex = 199;
			this.cbLieferantenbeistellung.Text = "LB";
			this.toolTip.SetToolTip(this.cbLieferantenbeistellung, "Setzen Sie dieses Häkchen wenn Sie den Beleg abschließen möchten. Danach kann der" +
        " Beleg solange nicht geändert werden bis der Haken wieder entfernt wurde");
			this.cbLieferantenbeistellung.CheckedChanged += new System.EventHandler(this.cbLieferantenbeistellung_CheckedChanged);
			// 
			// ucArtikel
			// 
			this.ucArtikel.Artikel = null;
			this.ucArtikel.ArtikelNummer = "";
			this.ucArtikel.ArtikelValidieren = true;
			this.ucArtikel.BezeichnungVisible = false;
			this.ucArtikel.Location = new System.Drawing.Point(121, 24);
			this.ucArtikel.Name = "ucArtikel";
			this.ucArtikel.Size = new System.Drawing.Size(110, 21);
			this.ucArtikel.Suchmodus = false;
			this.ucArtikel.TabIndex = 199;
			this.ucArtikel.AuswahlGeändert += new System.EventHandler(this.ucArtikel_ArtikelAusgewählt);
			// 
			// cbKundenbeistellung
			// 
			this.cbKundenbeistellung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbKundenbeistellung.Location = new System.Drawing.Point(121, 132);
			this.cbKundenbeistellung.Name = "cbKundenbeistellung";
			this.cbKundenbeistellung.Size = new System.Drawing.Size(53, 18);
			this.cbKundenbeistellung.TabIndex = 198;
			this.cbKundenbeistellung.Text = "KB";
			this.toolTip.SetToolTip(this.cbKundenbeistellung, "Setzen Sie dieses Häkchen wenn Sie den Beleg abschließen möchten. Danach kann der" +
        " Beleg solange nicht geändert werden bis der Haken wieder entfernt wurde");
			this.cbKundenbeistellung.CheckedChanged += new System.EventHandler(this.cbKundenbeistellung_CheckedChanged);
			// 
			// Edit_Artikel
			// 
			this.ClientSize = new System.Drawing.Size(654, 387);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Edit_Artikel";
			this.Text = "Stückliste: Artikel";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Edit_Artikel_Closing);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tabPage4.ResumeLayout(false);
			this.panelExtension.ResumeLayout(false);
			this.panelExtension.PerformLayout();
			this.ResumeLayout(false);

        }
		#endregion
		
	}
}
