/*
 * A dialog that edits one article line of a parts list (Stückliste). The constructor loads the
 * line's values into the base form's fields. Picking an article fills in prices, unit, cost
 * objects and the serial/batch tab. The two provision boxes (KBS, LBS) zero the price fields and
 * keep the old values for later, and they steer which storage type may be picked. The OK button
 * first checks the object quantity, then writes each changed field back to the same position
 * object and logs quantity and price-per changes in the parts list history. Tab, Enter and arrow
 * keys are routed through a fixed focus order.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.Sql;

using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Änderungsverfolgung;

using WindowsControlLibrary.Benutzerverwaltung;
using CrystalDecisions.Shared;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using ArtikelModul;
using BelegeModul;
using LagerModul;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace StücklistenModul
{
	/// <summary>
	/// Works on the position slpos and the defaults daten held by Edit_ArtikelBase, and shares the
	/// artikelchanging flag with the picker event so that programmatic article changes are ignored
	/// once.
	/// </summary>
	public class Edit_Artikel : Edit_ArtikelBase
	{
		/// <summary>
		/// Saved field values. KBSausgrauen stores them before zeroing the fields for KBS/LBS and
		/// writes them back when both boxes are cleared. The constructor and article selection set
		/// them in advance.
		/// </summary>
		private decimal dtbEKPreisValue;
		private decimal dtbEzPreisValue;
		private decimal dtbGPreisValue;
		private decimal dtbRabattValue;
		/// <summary>
		/// Full-precision EK price kept alongside the display fields, so unticking KBS/LBS restores
		/// skPreis, not just the rounded display value.
		/// </summary>
		private decimal skPreisCache;
		/// <summary>
		/// True while the price fields are zeroed. A second zeroing call then leaves the cached
		/// values alone instead of overwriting them with zeros.
		/// </summary>
		private bool kbsAusgegraut;
		
		private ArtikelModul.ArtikelPicker ucArtikel;
		private System.ComponentModel.IContainer components;
		
		private ZephirCheckBox cbKundenbeistellung;

		private ZephirCheckBox cbLieferantenbeistellung;
		
		#region Konstruktoren
		/// <summary>
		/// Parameterless constructor: it only builds the controls and loads no position.
		/// </summary>
		public Edit_Artikel()
		{
			InitializeComponent();
		}

		/// <param name="user">Aktueller Benutzer</param>
		/// <param name="StklstPos">Zu Editierende Position</param>
		/// <param name="daten">Standardwerte</param>
		public Edit_Artikel(User user, StücklistenPosition StklstPos, Edit_Form.Daten daten) : base(user, StklstPos, daten)
		{
			//
			// Erforderlich für die Designerunterstützung
			//
			InitializeComponent();
			// Tag holds the expanded state (1 = expanded). When the stored setting is not 1, the
			// expand handler is run once; otherwise the EK price field is simply enabled. erw then
			// records the resulting state.
			buErweitert.Tag = 1;
			if (Edit_Form.bEditArtikelErweitert != 1)
			{
				buErweitert_Click(this, EventArgs.Empty);
			}
			else
			{
				dtbEKPreis.Enabled = true;
			}
			erw = (int)buErweitert.Tag;

			ucArtikel.User = user;
			// Setting ArtikelNummer below raises the picker's selection event. This flag makes
			// ucArtikel_ArtikelAusgewählt skip that one call, so the stored prices and texts are
			// not overwritten by article defaults.
			artikelchanging = true;
			try
			{
				if (cbLieferantenbeistellung.Checked != true)
				{
					cbKundenbeistellung.Enabled = !ucArtikel.Protected;
				}
				else
				{
					cbKundenbeistellung.Enabled = false;
                    cbKundenbeistellung.Checked = false;
				}
				if (slpos.Artikelnummer.Length > 0)
				{
					ucArtikel.ArtikelNummer = slpos.Artikelnummer;
				}

				// With no article number no selection event follows, so the flag is reset here. A
				// direct article without an ID also loses the serial/batch tab.
				if (slpos.Artikelnummer.Length == 0)
				{
					if (slpos.ArtikelID == -1
                        && tabControl1.TabPages.Count == 2)
					{
						tabControl1.TabPages.RemoveAt(1);
					}

					artikelchanging = false;
				}
			}
			catch (ZephirRecordNotFoundException )
			{
				// A stored article number that no longer resolves turns the position into a direct
				// article: the number is cleared and the ID set to -1.
				MessageBox.Show(Sprachtools.Translate("Der Artikel konnte nicht gefunden werden.\r\n(Die Position wird in einen Direktartikel umgewandelt.)"),
					Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				ucArtikel.Artikel = null;
				slpos.Artikelnummer = "";
				slpos.ArtikelID = -1;
			}
			ZephirEinrichtung einrichtung = ZephirEinrichtung.GetEinrichtung();
			ep_nks = einrichtung.EinzelpreiseNKS;
			gp_nks = einrichtung.WährungsangabenNKS;
			dtbMenge.Format = "N" + einrichtung.MengenangabenNKS;
			string epFormat = "N" + einrichtung.EinzelpreiseNKS;
			dtbEzPreis.Format = epFormat;
			dtbEKPreis.Format = epFormat;
			dtbGPreis.Format = "N" + einrichtung.WährungsangabenNKS;
			// Laden
			preisProMenge = slpos.PreisProMenge;
			dtbEzPreis.Value = slpos.Einzelpreis;
			dtbEzPreisValue = dtbEzPreis.Value;
			skPreis = slpos.EkPreis;
			// The field shows the EK price rounded to the unit-price decimals (ep_nks), while
			// skPreis keeps the unrounded value for saving.
			dtbEKPreisValue = FMath.Round(skPreis, ep_nks);
			dtbEKPreis.Value = dtbEKPreisValue;
			dtbRabattValue = slpos.Rabatt;
			dtbRabatt.Value = dtbRabattValue;
			dtbRabatt.Tag = false;
			dtbMenge.Value = slpos.Menge;
			dtbLohnminuten.Value = slpos.EzLohnminuten;
			tbBez.Text = slpos.Bezeichnung;
			tbBez2.Text = slpos.Beschreibung;
			tbBemerkungen.Text = slpos.Beschreibung2;
			cobEinheit.Text = slpos.Einheit;
			cobEinheit.SelectionLength = 0;
			if (slpos.LagerplatzID != 0)
			{
				lagerPicker.Lagerplatz = LagerManager.GetLagerPlatz(slpos.LagerplatzID);
			}
			dtbGPreisValue = slpos.Gesamtpreis;
			dtbGPreis.Value = dtbGPreisValue;

			Stückliste sl = slpos.Stückliste;
			posObjCtrl.cobChargenVorgabe.SelectedIndex = (int)sl.SL_ChargenVorgabe;
			posObjCtrl.cobSerialVorgabe.SelectedIndex = (int)sl.SL_SerialVorgabe;
			posObjCtrl.tbChargeAddonStellen.Value = sl.SL_ChargenAddon;
			posObjCtrl.tbSerialAddonStellen.Value = sl.SL_SerialAddon;

			Update_LbEPMenge(false);
			Update_LbNegRohertrag();
			// Ticking a box here runs its CheckedChanged handler. When neither is ticked, the
			// handler is called directly, so KBSausgrauen(false) and the storage setup still run
			// once.
			cbLieferantenbeistellung.Checked = (StklstPos.Art == PositionsTyp.Lieferantenbeistellung);
			cbKundenbeistellung.Checked = (StklstPos.Art == PositionsTyp.Kundenbeistellung);
			if (!cbKundenbeistellung.Checked && !cbLieferantenbeistellung.Checked)
				cbKundenbeistellung_CheckedChanged(null, null);
			ActiveControl = ucArtikel;
		}

		#endregion

		/// <summary>
		/// Controls die beim Kundenbeistellung (KBS) gesperrt werden sollen
		/// </summary>
		private void KBSausgrauen(bool what)
		{
			kostenstellePicker.Protected = what;
			kostenträgerPicker.Protected = what;
			steuerschlüsselPicker.Protected = what;

			dtbEKPreis.Enabled = !what;
			dtbEzPreis.Enabled = !what;
			dtbGPreis.Enabled = !what;
			dtbRabatt.Enabled = !what;

			if (what)
			{
				// At most one box stays tickable. With KBS ticked, LBS is disabled and unticked.
				// Unticking LBS fires its handler, which calls this method again with true;
				// kbsAusgegraut then stops the zeros from being cached.
				cbKundenbeistellung.Enabled = !cbLieferantenbeistellung.Checked ;
				cbLieferantenbeistellung.Enabled = !cbKundenbeistellung.Checked;
				cbLieferantenbeistellung.Checked = !cbKundenbeistellung.Checked;
				// EK-Preise "wegspeichern" & null setzen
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
			else			//alte Werten wieder herstellen
			{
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
		/// Runs when the picker's selection changes. If the picker is empty, the line becomes a
		/// direct article with default cost centre, cost unit and tax key from daten. If an article
		/// was picked, its texts, unit, prices, cost objects, provision state and serial/batch tab
		/// are taken over.
		/// </summary>
		private void ucArtikel_ArtikelAusgewählt(object sender, System.EventArgs e)
		{
			if (artikelchanging)
			{
				artikelchanging = false;
				return;
			}
			if (ucArtikel.Artikel == null)
			{
				// A line that never had an article (ID -1) only loses the serial/batch tab.
				if (slpos.ArtikelID == -1)
				{
					if (tabControl1.TabPages.Count == 2)
					{
						tabControl1.TabPages.Remove(tabPage4);
					}
					return;
				}
				ucArtikel.ArtikelValidieren = false;
				if (tbBez.Text == "")
				{
					tbBez.Text = ucArtikel.ArtikelNummer;
				}
				cobEinheit.Text = slpos.Einheit;
				cobEinheit.SelectionLength = 0;
				dtbLohnminuten.Value = 0;
				kostenstellePicker.KostenstelleID = daten.KostenstelleID;
				kostenträgerPicker.KostenstelleID = daten.KostenträgerID;
				steuerschlüsselPicker.StSchlID = daten.SteuerschlüsselID;
				lagerPicker.Lagerplatz = null;
				// The flag is set before the picker is cleared, so a selection event caused by
				// that assignment returns at once.
				artikelchanging = true;
				ucArtikel.Artikel = null;
			}
			else
			{
				ucArtikel.ArtikelValidieren = true;
				// Maske anpassen
				Artikel artikel = ucArtikel.Artikel;
				BasisArtikel BA = artikel.BasisArtikel;
				// A locked article is rejected: OK is disabled and the picker and name are
				// cleared.
				if (BA.ArtikelSperre)
				{
					buOK.Enabled = false;
					MessageBox.Show(this,
						"Der Artikel ist gesperrt.",
						"Artikelsperre", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					ucArtikel.Artikel = null;
					tbBez.Text = "";
					return;
				}
				else
				{
					buOK.Enabled = true;
				}
				tbBez.Text = artikel.Bezeichnung;
				tbBez2.Text = artikel.Beschreibung;
				tbBemerkungen.Text = "";
				cobEinheit.Text = BA.VKEinheit;
                cobEinheit.SelectionLength = 0;
                if (BA.VKMenge == 0)
				{
					preisProMenge = 1;
				}
				else
				{
					preisProMenge = BA.VKMenge;
				}

				
				// Turns the article's EK price into a price per VK unit: VKMenge / EKMenge × EP /
				// FaktorEkZuVKZurBerechnung, with each 0 read as 1, rounded to 4 places. Example:
				// VKMenge 10, EKMenge 100, EP 50, factor 0 gives 10 / 100 × 50 / 1 = 5.0000.
				skPreisCache = FMath.Round((((BA.VKMenge == 0) ? 1 : BA.VKMenge) / ((BA.EKMenge == 0) ? 1 : BA.EKMenge) * artikel.EP / ((BA.FaktorEkZuVKZurBerechnung == 0) ? 1 : BA.FaktorEkZuVKZurBerechnung)), 4);
				// The handler called below saves this price and sets the working price to 0 while
				// KBS is ticked, so unticking restores it.
				skPreis = skPreisCache;
				dtbEKPreisValue = FMath.Round(skPreisCache, ep_nks);
				dtbEKPreis.Value = FMath.Round(skPreis, ep_nks);
				dtbEzPreisValue = FMath.Round(artikel.GetVK(artikel.PreisListe[daten.PreislisteID], BruttoNetto.Netto), ep_nks);
				dtbEzPreis.Value = dtbEzPreisValue;
				dtbLohnminuten.Value = BA.Lohnminuten;
				kostenstellePicker.Kostenstelle = BA.Kostenstelle;
				kostenträgerPicker.Kostenstelle = BA.Kostenträger;
				steuerschlüsselPicker.Steuerschlüssel = BA.SteuerschlüsselVK;

				// The KBS box is offered for variant 1, or for variants above 1 that are not
				// one-time articles while LBS is not ticked. Otherwise it is cleared and disabled.
				if ((artikel.VariantenID > 1 &&
                    BA.ArtikelTyp != ArtikelTyp.EinmalArtikel
                    && cbLieferantenbeistellung.Checked != true)
					|| artikel == null || artikel.VariantenID == 1)
				{
					cbKundenbeistellung.Enabled = !ucArtikel.Protected;
				}
				else
				{
					cbKundenbeistellung.Enabled = false;
					cbKundenbeistellung.Checked = false;
				}
				cbKundenbeistellung_CheckedChanged(null, null);
				gPreisBerechnung(true);
				SingleObjects so = slpos.Objekte;
				// Serial or batch management adds the objects tab if it is missing. It creates the
				// object list once with the current quantity and switches the matching treatment
				// on.
				if (BA.SerienNrVerw != SerienNrVerw.Keine)
				{
					if (tabControl1.TabPages.Count == 1)
					{
						tabControl1.TabPages.Add(tabPage4);
					}
					if (so == null)
					{
						so = new SingleObjects(slpos.Stückliste.SL_ID, slpos.ID, artikel, dtbMenge.Value);
						slpos.Objekte = so;
					}
					so.SerialBehandlung = SerialBehandlung.Ja;
				}
				if (BA.ChargenNrVerw != ChargenNrVerw.Keine)
				{
					if (tabControl1.TabPages.Count == 1)
					{
						tabControl1.TabPages.Add(tabPage4);
					}
					if (so == null)
					{
						so = new SingleObjects(slpos.Stückliste.SL_ID, slpos.ID, artikel, dtbMenge.Value);
						slpos.Objekte = so;
					}
					so.ChargenBehandlung = ChargenBehandlung.Ja;
				}

				// Packs both management kinds into one int: batch × 16 + serial. For example,
				// batch 1 and serial 2 give 18. buOK_Click reads a value of 0 as "no object
				// lines".
				slpos.SerialChargenType = (int)BA.ChargenNrVerw * 16 + (int)BA.SerienNrVerw;
			}
			Update_LbEPMenge(false);
		}

		/// <summary>
		/// Saves the expanded state for the next dialog. On the objects tab the form is forced
		/// expanded, so the state recorded in erw before switching is used instead of the button's
		/// Tag.
		/// </summary>
		private void Edit_Artikel_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (tabControl1.SelectedIndex == 1)
			{
				Edit_Form.EditArtikelExtended = erw == 1;
			}
			else
			{
				Edit_Form.EditArtikelExtended = ((int)buErweitert.Tag == 1);
			}
		}

		/// <summary>
		/// OK is possible once there is either a picked article or a name for a direct article.
		/// </summary>
		private void tbBez_TextChanged(object sender, System.EventArgs e)
		{
			if (tbBez.Text == "" && ucArtikel.Artikel == null)
			{
				buOK.Enabled = false;
			}
			else
			{
				buOK.Enabled = true;
			}
		}

		private void buOK_Click(object sender, System.EventArgs e)
		{
			// Seriennummern und Chargennummern
			if (slpos.Objekte != null)
			{
				// Compares the total quantity of the serial/batch objects with the absolute line
				// quantity. For example, objects 5 and Menge -3 give 2. Any surplus keeps the
				// dialog open on the objects tab and asks for that many objects to be removed.
				decimal tempSoAnzahl = slpos.Objekte.GesamtMenge - Math.Abs(dtbMenge.Value);
				if (tempSoAnzahl > 0)
				{
					DialogResult = DialogResult.None;
					tabControl1.SelectedIndex = 1;
					Application.DoEvents(); //notwendig wenn erstes Objekt editiert werden soll
					// Whole surpluses print without decimals and others with three, e.g. 2 → "2",
					// 1.5 → "1.500". Only exactly "1" gets the singular text.
					string temp = tempSoAnzahl % 1 == 0 ? tempSoAnzahl.ToString("F0") : tempSoAnzahl.ToString("F3");
					string temp2 = "";
					if (temp == "1")
					{
						temp2 = Sprachtools.Translate("Bitte entfernen sie 1 überzähliges Objekt.");
					}
					else
					{
						temp2 = Sprachtools.Translate("Bitte entfernen sie {0} überzählige Objekte.", temp);
					}
					MessageBox.Show(Sprachtools.Translate("Die Gesamtmenge der Objekte ist größer als die Menge des Artikels.\r{0}", temp2),
						Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				if (slpos.SerialChargenType == 0 && so != null)
				{ //Wenn keine Seriennummernverwaltung, dann alle Objectlines löschen
					so.Clear();
				}
			}

			History history = slpos.Stückliste.History;
			// Only a position whose ArtikelID was 0 on entry gets its name set early and an
			// "added" entry in the parts list history, for both the direct and the article case.
			bool artikelIDWasNull = slpos.ArtikelID == 0;
			if (ucArtikel.Artikel == null)
			{
				slpos.ArtikelID = -1;
				slpos.Artikelnummer = "";
				if (artikelIDWasNull)
				{
					slpos.Bezeichnung = tbBez.Text;
					history.LogItemHinzugefügt("Artikel", StücklisteHistoryHelper.FormatLogString(slpos));
				}
				slpos.EzLohnminuten = 0;
				slpos.SerialChargenType = 0;
				slpos.ZeichnungsNummer = "";
				slpos.ZeichnungsVersion = "";
				slpos.ZeichnungsDatum = null;
			}
			else
			{
				Artikel artikel = ucArtikel.Artikel;
				slpos.ArtikelID = artikel.VariantenID;
				slpos.Artikelnummer = ucArtikel.ArtikelNummer;
				if (artikelIDWasNull)
				{
					slpos.Bezeichnung = tbBez.Text;
					history.LogItemHinzugefügt("Artikel", StücklisteHistoryHelper.FormatLogString(slpos));
				}
				BasisArtikel ba = artikel.BasisArtikel;
				slpos.EzLohnminuten = ba.Lohnminuten;
				slpos.ZeichnungsNummer = ba.Zeichnungsnummer;
				slpos.ZeichnungsVersion = ba.Version;
				slpos.ZeichnungsDatum = ba.VersionVon;
				slpos.SerialChargenType = (int)ba.ChargenNrVerw * 16 + (int)ba.SerienNrVerw;
				if (ba.Kalkulationssperre)
				{
					slpos.KalkulationsSperre = true;
				}
			}
			if (dtbMenge.Value != slpos.Menge)
			{
				slpos.Menge = dtbMenge.Value;
				history.LogItemGeändert("Menge",dtbMenge.Text);
			}
			if (preisProMenge != slpos.PreisProMenge)
			{
				slpos.PreisProMenge = preisProMenge;
				history.LogItemGeändert("Preis pro", preisProMenge.ToString("N3"));
			}
			// skPreis keeps its 4-place value unless the user changed the rounded display. For
			// example, with skPreis 1.2345 and ep_nks 2, a displayed 1.23 keeps 1.2345, while
			// typing 1.30 stores 1.30.
			if (FMath.Round(skPreis, ep_nks) != dtbEKPreis.Value)
			{
				skPreis = dtbEKPreis.Value;
			}
			if (slpos.EkPreis != skPreis)
			{
				slpos.EkPreis = skPreis;
			}
			if (dtbEzPreis.Value != slpos.Einzelpreis)
			{
				slpos.Einzelpreis = dtbEzPreis.Value;
			}
			if (dtbGPreis.Value != slpos.Gesamtpreis)
			{
				slpos.Gesamtpreis = dtbGPreis.Value;
			}
			if (dtbRabatt.Value != slpos.Rabatt)
			{
				slpos.Rabatt = dtbRabatt.Value;
			}
			if (tbBez.Text != slpos.Bezeichnung)
			{
				slpos.Bezeichnung = tbBez.Text;
			}
			if (tbBez2.Text != slpos.Beschreibung)
			{
				slpos.Beschreibung = tbBez2.Text;
			}
			if (tbBemerkungen.Text != slpos.Beschreibung2)
			{
				slpos.Beschreibung2 = tbBemerkungen.Text;
			}
			if (cobEinheit.Text != slpos.Einheit)
			{
				slpos.Einheit = cobEinheit.Text;
			}
			if (slpos.KostenstelleID != kostenstellePicker.KostenstelleID)
			{
				slpos.KostenstelleID = kostenstellePicker.KostenstelleID;
			}
			if (slpos.KostentraegerID != kostenträgerPicker.KostenstelleID)
			{
				slpos.KostentraegerID = kostenträgerPicker.KostenstelleID;
			}
			if (slpos.StSchl_VK != steuerschlüsselPicker.StSchlID)
			{
				slpos.StSchl_VK = steuerschlüsselPicker.StSchlID;
			}
			Stückliste sl = slpos.Stückliste;
			sl.SL_ChargenVorgabe = ChargenVorgabe.GetByID(posObjCtrl.cobChargenVorgabe.SelectedIndex);
			sl.SL_SerialVorgabe = SerialVorgabe.GetByID(posObjCtrl.cobSerialVorgabe.SelectedIndex);
			sl.SL_ChargenAddon = Convert.ToInt32(posObjCtrl.tbChargeAddonStellen.Value);
			sl.SL_SerialAddon = Convert.ToInt32(posObjCtrl.tbSerialAddonStellen.Value);

			if (lagerPicker.Lagerplatz != null)
			{
				if (slpos.LagerplatzID != lagerPicker.Lagerplatz.ID)
				{
					slpos.LagerplatzID = lagerPicker.Lagerplatz.ID;
				}
			}
			else
			{
				if (slpos.LagerplatzID != 0)
				{
					slpos.LagerplatzID = 0;
				}
			}
			// Sets the position type from the boxes. When neither is ticked, only a former
			// Lieferantenbeistellung is turned back into a plain Artikel.
			if (cbKundenbeistellung.Checked)
			{
				slpos.Art = PositionsTyp.Kundenbeistellung;
			}
			else if (cbLieferantenbeistellung.Checked)
			{
				slpos.Art = PositionsTyp.Lieferantenbeistellung;
			}
			else if (cbLieferantenbeistellung.Checked == false && slpos.Art == PositionsTyp.Lieferantenbeistellung)
			{
				slpos.Art = PositionsTyp.Artikel;
			}

			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Tab 0 puts back the expanded state recorded in erw. Tab 1 records the current state and
		/// forces the form expanded. On tab 1 the object control is protected until there is an
		/// article or a name, then loaded with an object list matched to the current article and
		/// quantity.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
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
				{
					buErweitert_Click(tabControl1, new System.EventArgs());
				}
			}
			if (tabControl1.SelectedIndex == 1) {
			if (ucArtikel.Artikel == null && tbBez.Text == "") {
				posObjCtrl.Protected = true;
				return;
			}
			posObjCtrl.Protected = false;
			if (so == null) {
				so = new SingleObjects(slpos.Stückliste.SL_ID, slpos.ID, ucArtikel.Artikel, dtbMenge.Value);
				slpos.Objekte = so;
			}
			else
			{
				so.Artikel = ucArtikel.Artikel;
				so.Menge = dtbMenge.Value;
			}
			if (ucArtikel.Artikel != null)
			{
			BasisArtikel BA = ucArtikel.Artikel.BasisArtikel;
				so.ChargenBehandlung = (BA.ChargenNrVerw == ChargenNrVerw.Keine) ? ChargenBehandlung.Keine : ChargenBehandlung.Ja;
				so.SerialBehandlung = (BA.SerienNrVerw == SerienNrVerw.Keine) ? SerialBehandlung.Keine : SerialBehandlung.Ja;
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
		/// The quick-create key opens the article form prefilled with the typed name and puts the
		/// chosen variant into the picker.
		/// </summary>
		private void tbBez_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.SchnellNeuerAnzulegenderArtikel))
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
		/// The save key runs the OK handler after setting DialogResult to OK; the handler sets it
		/// back to None when the object check fails. The expand key toggles the extended panel.
		/// Arrow keys move between the three buttons. Tab and Enter follow TAB_Tastentest except on
		/// the buttons and the total price field. Returning false leaves a key to default handling.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.AktuellenBildschirmSpeicherns))
			{
				DialogResult = DialogResult.OK;
				buOK.Focus();
				buOK_Click(this, EventArgs.Empty);
				return true;
			}
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.FensterErweitern))
			{
				buErweitert_Click(this, EventArgs.Empty);
				return true;
			}
			base.ProcessCmdKey(ref msg, keyData);
			switch (keyData)
			{
				case Keys.Escape:
					DialogResult = DialogResult.Cancel;
					return true;
					// Button Navigation
				case Keys.Left:
					if (buOK.Focused)
					{
						buErweitert.Focus();
					}
					else
					{
						return false;
					}
					break;
				case Keys.Right:
					if (buErweitert.Focused)
					{
						buOK.Focus();
					}
					else if (buOK.Focused)
					{
						buAbbrechen.Focus();
					}
					else
					{
						return false;
					}
					break;
				case Keys.Down:
					if (buErweitert.Focused && (int)buErweitert.Tag == 0)
					{
						ucArtikel.setFocus();
					}
					else
					{
						return false;
					}
					break;
				case Keys.Tab:
				case Keys.Enter:
					if (!(buOK.Focused || buErweitert.Focused || buAbbrechen.Focused || dtbGPreis.Focused))
					{
						return TAB_Tastentest();
					}
					return false;
				default:
					return false;
			}
			return true;
		}

		/// <summary>
		/// Moves focus along the order article → name → description → quantity → unit → unit price
		/// → total price, and OK → cancel → expand → EK price or article. Returns true when the key
		/// is consumed. An empty name with OK enabled swallows the key without moving focus.
		/// </summary>
		private bool TAB_Tastentest()
		{
			if (ucArtikel.getFocus)
			{
				// A typed but unaccepted number is validated first. If that still yields no
				// article and no name, the number is copied into the name and OK stays disabled
				// until a name exists.
				string tempARTNr = ucArtikel.ArtikelNummer;
				if (ucArtikel.Artikel == null && tempARTNr != "")
				{
					ucArtikel.ValidateAndAcceptChanges();
				}
				if (ucArtikel.Artikel == null && tbBez.Text == "")
				{
					if (tempARTNr != "")
					{
						tbBez.Text = ucArtikel.ArtikelNummer;
						artikelchanging = true;
					}
					buOK.Enabled = false;
					tbBez.Focus();
				}
				else
				{
					buOK.Enabled = true;
					if (ucArtikel.Artikel == null)
					{
						tbBez.Focus();
					}
					else
					{
						dtbMenge.Focus();
					}
				}
				return true;
			}
			else if (tbBez.Focused)
			{
				if (!buOK.Enabled)
				{
					ucArtikel.setFocus();
					return true;
				}
				if(tbBez.Text != "")
				{
					tbBez2.Focus();
					return true;
				}
			}
			else if (tbBez2.Focused)
			{
				dtbMenge.Focus();
			}
			else if(dtbMenge.Focused)
			{
				cobEinheit.Focus();
			}
			else if (dtbEzPreis.Focused)
			{
				dtbGPreis.Focus();
			}
			else if(buOK.Focused)
			{
				buAbbrechen.Focus();
			}
			else if(buAbbrechen.Focused)
			{
				buErweitert.Focus();
			}
			else if(buErweitert.Focused)
			{
				if ((int)buErweitert.Tag == 1)
				{
					dtbEKPreis.Focus();
				}
				else
				{
					ucArtikel.setFocus();
				}
			}
			else if (cobEinheit.Focused)
			{
				dtbEzPreis.Focus();
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Also handles the LBS box. It first greys or restores the price fields, then, for a
		/// picked article, limits the storage picker to the one storage type matching the ticked
		/// box. A current place is kept when its area already has that type; otherwise the default
		/// place for that type is used. With neither box ticked the article's default storage is
		/// always taken.
		/// </summary>
		private void cbKundenbeistellung_CheckedChanged(object sender, System.EventArgs e)
		{
			KBSausgrauen(cbKundenbeistellung.Checked || cbLieferantenbeistellung.Checked);
			// Lager
			Artikel artikel = ucArtikel.Artikel;
			if (artikel == null)
			{
				return;
			}
			BasisArtikel BA = artikel.BasisArtikel;
			LagerBereich curbereich = slpos.LagerplatzID == 0 ? null
				: LagerManager.GetLagerBereichByLagerplatzID(slpos.LagerplatzID);
			lagerPicker.ZulässigeLagerTypen.Clear();
			lagerPicker.ZulässigeLagerTypen.Add(cbKundenbeistellung.Checked ? LagerTyp.Kundenbeistelllager : (cbLieferantenbeistellung.Checked ? LagerTyp.Lieferantenbeistelllager : LagerTyp.Normal));
			
			if (curbereich == null)
			{
				lagerPicker.Lagerplatz = cbKundenbeistellung.Checked ? LagerManager.GetKBSLagerDefaultPlatz() :
                    cbLieferantenbeistellung.Checked ? LagerManager.GetLBSLagerDefaultPlatz() : artikel.DefaultLager;
			}
			else if (cbKundenbeistellung.Checked)
			{
				lagerPicker.Lagerplatz = (curbereich.LagerTyp == LagerTyp.Kundenbeistelllager) ?
					LagerManager.GetLagerPlatz(slpos.LagerplatzID) :
					lagerPicker.Lagerplatz = LagerManager.GetKBSLagerDefaultPlatz();
			}
			else if (cbLieferantenbeistellung.Checked)
			{

				lagerPicker.Lagerplatz = (curbereich.LagerTyp == LagerTyp.Lieferantenbeistelllager) ?
					LagerManager.GetLagerPlatz(slpos.LagerplatzID) :
					lagerPicker.Lagerplatz = LagerManager.GetLBSLagerDefaultPlatz();
			}
			else
			{
				lagerPicker.Lagerplatz = (curbereich.LagerTyp == LagerTyp.Normal) ?
					LagerManager.GetLagerPlatz(slpos.LagerplatzID) :
					lagerPicker.Lagerplatz = artikel.DefaultLager;
			}
			if(!cbKundenbeistellung.Checked && !cbLieferantenbeistellung.Checked && lagerPicker.Lagerplatz != artikel.DefaultLager)
			{
				lagerPicker.Lagerplatz = artikel.DefaultLager;
			}
			// A stock-managed article with no place falls back to its temporary default storage or
			// the configured standard storage. The resulting place ID, 0 for none, is written to
			// the position at once.
			if(lagerPicker.Lagerplatz == null && BA.Bestandführung)
			{
				lagerPicker.Lagerplatz = artikel.TempDefaultLager ?? LagerEinrichtung.GetEinrichtung().Standardlager;
			}
			int lagerID = (lagerPicker.Lagerplatz == null) ? 0 : lagerPicker.Lagerplatz.ID;
			if (slpos.LagerplatzID != lagerID)
			{
				slpos.LagerplatzID = lagerID;
			}
			if (cbKundenbeistellung.Checked || cbLieferantenbeistellung.Checked)
			{
				// For KBS/LBS a storage variant of the article at the area's default place is
				// created and saved when it does not yet exist.
				LagerVariante kblagerVariante = new LagerVariante(artikel, lagerPicker.LagerBereich.DefaultLagerPlatz);
				if (kblagerVariante.IsNew)
					kblagerVariante.Save();
			}

			else if(lagerPicker.Lagerplatz != null)
			{
				if(BA.MLFührung) lagerPicker.Protected = false;
			}
		}
		private void cbLieferantenbeistellung_CheckedChanged(object sender, EventArgs e)
		{
			cbKundenbeistellung_CheckedChanged(sender, e);
		}

		#region Vom Designer generierter Code
		/// <summary>
		/// Frees the designer container before the base class disposes its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing )
				if (components != null) components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the article picker and both provision boxes, places them in the base group box
		/// and wires the selection, checkbox, tab, name, closing and both OK buttons (buOK and
		/// btOK2) to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Edit_Artikel));
			this.cbLieferantenbeistellung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.ucArtikel = new ArtikelModul.ArtikelPicker();
			this.cbKundenbeistellung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();

			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.panelExtension.SuspendLayout();
			this.SuspendLayout();


			#region ucArtikel
			this.ucArtikel.Artikel = null;
			this.ucArtikel.ArtikelNummer = "";
			this.ucArtikel.ArtikelValidieren = true;
			this.ucArtikel.BezeichnungVisible = false;
			this.ucArtikel.Location = new System.Drawing.Point(96, 24);
			this.ucArtikel.Name = "ucArtikel";
			this.ucArtikel.TabIndex = 199;
			this.ucArtikel.Size = new System.Drawing.Size(104, 21);
			this.ucArtikel.AuswahlGeändert += new EventHandler(this.ucArtikel_ArtikelAusgewählt);
			#endregion

			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);

			#region cbKundenbeistellung
			this.cbKundenbeistellung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbKundenbeistellung.Location = new System.Drawing.Point(96, 132);
			this.cbKundenbeistellung.Name = "cbKundenbeistellung";
			this.cbKundenbeistellung.Size = new System.Drawing.Size(53, 18);
			this.cbKundenbeistellung.TabIndex = 198;
			this.cbKundenbeistellung.Text = "KBS";
			this.toolTip.SetToolTip(this.cbKundenbeistellung, "Setzen Sie dieses Häkchen wenn Sie den Beleg abschließen möchten. Danach kann der Beleg solange nicht geändert werden bis der Haken wieder entfernt wurde");
			this.cbKundenbeistellung.CheckedChanged += new System.EventHandler(this.cbKundenbeistellung_CheckedChanged);
			#endregion

			#region cbLieferantenbeistellung
			this.cbLieferantenbeistellung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbLieferantenbeistellung.Location = new System.Drawing.Point(156, 132);
			this.cbLieferantenbeistellung.Name = "cbLieferantenbeistellung";
			this.cbLieferantenbeistellung.Size = new System.Drawing.Size(52, 18);
			this.cbLieferantenbeistellung.TabIndex = 199;
			this.cbLieferantenbeistellung.Text = "LBS";
			this.toolTip.SetToolTip(this.cbLieferantenbeistellung, "Setzen Sie dieses Häkchen wenn Sie den Beleg abschließen möchten. Danach kann der Beleg solange nicht geändert werden bis der Haken wieder entfernt wurde");
			this.cbLieferantenbeistellung.CheckedChanged += new System.EventHandler(this.cbLieferantenbeistellung_CheckedChanged);
			#endregion
			this.groupBox1.Controls.Add(this.cbLieferantenbeistellung);
			this.groupBox1.Controls.Add(this.cbKundenbeistellung);
			this.groupBox1.Controls.Add(this.ucArtikel);
			this.groupBox1.Controls.SetChildIndex(this.ucArtikel, 0);
			this.groupBox1.Controls.SetChildIndex(this.label2, 0);
			this.groupBox1.Controls.SetChildIndex(this.dtbEzPreis, 0);
			this.groupBox1.Controls.SetChildIndex(this.dtbGPreis, 0);
			this.groupBox1.Controls.SetChildIndex(this.dtbRabatt, 0);
			this.groupBox1.Controls.SetChildIndex(this.dtbMenge, 0);
			this.groupBox1.Controls.SetChildIndex(this.tbBez2, 0);
			this.groupBox1.Controls.SetChildIndex(this.tbBez, 0);
			this.groupBox1.Controls.SetChildIndex(this.cobEinheit, 0);
			this.groupBox1.Controls.SetChildIndex(this.buOK, 0);
			this.groupBox1.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.groupBox1.Controls.SetChildIndex(this.buErweitert, 0);
			this.groupBox1.Controls.SetChildIndex(this.panelExtension, 0);
			this.groupBox1.Controls.SetChildIndex(this.lbNegRohertrag, 0);
			this.groupBox1.Controls.SetChildIndex(this.cbKundenbeistellung, 0);
			this.groupBox1.Controls.SetChildIndex(this.cbLieferantenbeistellung, 0);
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			this.cobEinheit.Size = new System.Drawing.Size(104, 23);
			this.tbBez.TextChanged += new System.EventHandler(this.tbBez_TextChanged);
			this.tbBez.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbBez_KeyDown);
			this.label2.Text = "Artikel-Nr.";
			this.lbNegRohertrag.Location = new System.Drawing.Point(228, 128);
			// TabPage4
			this.tabPage4.Location = new System.Drawing.Point(4, 24);
			this.tabPage4.Size = new System.Drawing.Size(647, 354);
			this.btOK2.Location = new System.Drawing.Point(464, 324);
			this.btOK2.Click += new EventHandler(buOK_Click);
			this.btCancel2.Location = new System.Drawing.Point(553, 324);
			this.posObjCtrl.Size = new System.Drawing.Size(638, 296);
			this.tbBemerkungen.Size = new System.Drawing.Size(544, 68);
			this.panelExtension.Size = new System.Drawing.Size(637, 180);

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
