using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WaWi.Artikel.Lieferantenkatalog
{
	/// <summary>
	/// Die Teile des Katalogimports, die in den Stücken des Formulars fehlen: Formatwahl, Laden/Zurücksetzen,
	/// Anzeige eines Artikels, Warengruppenpfade und das Schreiben der Artikel (Katalog- und Stammartikel).
	/// </summary>
	public partial class Import
	{
		/// <summary>
		/// Gewähltes Format: 4 oder 5 für DATANORM 4/5, 0 für automatische Erkennung, 1 für die benutzerdefinierte Norm.
		/// </summary>
		private byte NormChecked()
		{
			if (miDatanorm4.Checked) return 4;
			if (miDatanorm5.Checked) return 5;
			if (miAutomatischeErkennung.Checked) return 0;
			return 1;
		}

		/// <summary>
		/// Fortschrittsbalken in einem eigenen kleinen Fenster (progressbar.Parent); Maximum = Anzahl der Schritte.
		/// </summary>
		private ProgressBar progress(string Fenstername, uint Anzahl)
		{
			Form f = new Form();
			f.Size = new Size(213, 43);
			ProgressBar bar = new ProgressBar();
			bar.Parent = f;
			bar.Width = 207;
			bar.Height = 20;
			bar.Maximum = (int)Anzahl;
			bar.Location = new Point(0, 0);
			bar.Visible = true;
			f.Text = Fenstername;
			f.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			f.StartPosition = FormStartPosition.CenterScreen;
			f.ControlBox = false;
			return bar;
		}

		private void IncrementProgressbar(int stepsize)
		{
			lock (progressbar)
			{
				if (progressbar.Value + stepsize <= progressbar.Maximum)
					progressbar.Increment(stepsize);
			}
		}

		/// <summary>
		/// Holt die Einträge einer Liste für den Hintergrundthread (ItemsForThread).
		/// </summary>
		private void GetItems(ZephirListView lv)
		{
			lock (lv)
			{
				ItemsForThread.Clear();
				foreach (ListViewItem item in lv.Items)
					ItemsForThread.Add(item);
			}
		}

		/// <summary>
		/// Verwirft die geladene Datei: Felder, Baum und Daten leeren, Lademenüs wieder freigeben.
		/// </summary>
		private void GeladeneDatenZurücksetzen()
		{
			miPreisDatei.Enabled = true;
			miRabattDatei.Enabled = true;
			miArtikelDatei.Enabled = true;
			buImport.Enabled = false;
			AllesCheck = false;
			preismodus = false;
			DeleteFelder();
			tbDatum.Text = "";
			tbAnzahl.Text = "";
			tbWährung.Text = "";
			tbPro.Text = "";
			rtFehler.Text = "";
			rtInfo.Text = "";
			lvKategorien.Items.Clear();
			lvEinheiten.Items.Clear();
			tvDaten.BeginUpdate();
			tvDaten.Nodes.Clear();
			tvDaten.EndUpdate();
			DN.Delete_All();
		}

		/// <summary>
		/// Zeigt den gewählten Artikel (Tag = Index in DN); Gruppen- und Preisknoten leeren die Felder.
		/// </summary>
		private void tvDaten_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			ReferenzNode = e.Node;
			ReferenzNodeFlag = true;
			if (e.Node.Nodes.Count == 0 && e.Node.Tag is int && DN.Index((int)e.Node.Tag))
			{
				tbKurztext1.Text = DN.Daten.Kurztext1;
				tbKurztext2.Text = DN.Daten.Kurztext2;
				rtLangtext.Text = DN.Daten.Langtext;
				tbArtikelnummer.Text = DN.Daten.Artikelnummer;
				tbMatchcode.Text = DN.Daten.Matchcode;
				tbEANnummer.Text = DN.Daten.EAN_Nummer;
				tbKatalogSeite.Text = DN.Daten.Katalogseite;
				tbKostenart.Text = DN.Daten.Kostenart.ToString();
				tbReferenznummer.Text = DN.Daten.Referenznummer;
				tbKürzelReferenzNr.Text = DN.Daten.Kürzel_Referenznummer;
				tbVerpackungsmenge.Text = DN.Daten.Verpackungsmenge.ToString();
				tbPreis.Value = DN.Daten.Preis_Brutto;
				tbAlternativeArtikelnummer.Text = DN.Daten.AArtikelnummer;
				tbPreiskennzeichen.Text = DN.Daten.Preiskennzeichen;
				laEinheit.Text = DN.Daten.Einheit;
				// Preiseinheit ist eine Zehnerpotenz: 2 heißt "pro 100"
				tbPro.Value = Convert.ToDecimal(Math.Pow(10, DN.Daten.Preiseinheit));
				tbRabattInfo.Text = DN.Daten.RabattInfotext;
				tbPreisNachRabatt.Value = DN.Daten.Preis_Netto;
				tbRabattFaktor.Value = DN.Daten.Rabattfaktor;
				cbArtikelSelektiert.Enabled = true;
				cbArtikelSelektiert.Checked = e.Node.Checked;
			}
			else
				DeleteFelder();
			ReferenzNodeFlag = false;
		}

		/// <summary>
		/// Wechsel zur benutzerdefinierten Norm (nur, wenn sie nicht schon gewählt ist).
		/// </summary>
		private void SetBenutzerNorm()
		{
			if (NormChecked() != 1)
			{
				GeladeneDatenZurücksetzen();
				tabControl1.TabPages.Add(tpBenutzerdefiniert);
				buHinzufügenSatzdefinition.Tag = 0;
				buHinzufügenVerweise.Tag = 0;
				buHinzufügenDateiname.Tag = 0;
				buHinzufügenSatztypen.Tag = 0;
				cobPreisFormat.SelectedIndex = 0;
				cobRabattFormat.SelectedIndex = 0;
				cmNormSetzen(1);
				DN = new BenutzerdefinierteNorm();
				if (BD == null)
				{
					BD = new BenutzerdefinierteDaten(user);
					AnzeigenDateinamen();
				}
				lvKürzel.Items.Clear();
				foreach (KürzelClass k in DN.getKürzelList())
					lvKürzel.Items.Add(k.Name).SubItems.Add("&" + k.Alias);
				LöscheBenutzerdefiniertListViews();
				SetBenutzerdefProtected1(true);
			}
			tpBenutzerdefiniert.Hide();
		}

		private void LöscheBenutzerdefiniertListViews()
		{
			lvVerweise.Items.Clear();
			lvSatztypen.Items.Clear();
			lvSatzdefinition.Items.Clear();
		}

		/// <summary>
		/// Sperrt oder entsperrt die Bearbeitung der gewählten Datei samt Satztypen und Verweisen.
		/// </summary>
		private void SetBenutzerdefProtected1(bool protect)
		{
			tbSatzdefinition.Protected = protect;
			cobSatzdefinition.Protected = protect;
			cobPreisFormat.Protected = protect;
			cobRabattFormat.Protected = protect;
			cobTrennzeichen.Protected = protect;
			cbSatztypen.Protected = protect;
			lvSatzdefinition.Protected = protect;
			SetBenutzerdefProtected2(protect);
		}

		private void SetBenutzerdefProtected2(bool protect)
		{
			tbSatztyp.Protected = protect;
			tbSatztypInfo.Protected = protect;
			lvSatztypen.Protected = protect;
			tbVerweis.Protected = protect;
			lvVerweise.Protected = protect;
		}

		private void SetBenutzerdefiniertOptionen(Dateiname d)
		{
			cobTrennzeichen.Text = d.Trennzeichen.ToString();
			cobPreisFormat.SelectedIndex = Convert.ToInt16(d.Preisformat);
			cobRabattFormat.SelectedIndex = Convert.ToInt16(d.Rabattformat);
			cbSatztypen.Checked = d.Satztypen;
		}

		/// <summary>
		/// Fragt nach und importiert die selektierten Artikel im Hintergrund (ImportWorker) mit Fortschrittsdialog.
		/// </summary>
		private void Importieren()
		{
			if (tvDaten.Nodes.Count == 0)
				return;
			AnzSelektierteArtikel = ArtikelSelektierenUndZählen(true, false, null);
			if (MessageBox.Show(this, Sprachtools.Translate("Importierung von {0} Artikeln starten?", AnzSelektierteArtikel.ToString()),
				Sprachtools.Translate("Info"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;
			using (ProgressDialogBGW PD = new ProgressDialogBGW(Sprachtools.Translate("Importierung läuft..."), null))
			{
				PD.Workerthread = new ProgressDialogBGW.WorkerThread(ImportWorker);
				PD.ShowDialog(this);
			}
		}

		/// <summary>
		/// Sucht die Warengruppen eines Pfads ("A/B" oder "A\B") unter der Kategorie kategorienTyp: feld[i] ist die
		/// KategorienID des i-ten Pfadteils oder -1, wenn er fehlt. Stammartikel suchen Kategorien ohne Lieferant,
		/// sonst die des Lieferanten. Gibt feld[0] zurück.
		/// </summary>
		private int ParsePath(string path, int kategorienTyp, int lieferantID, ref int[] feld, bool Stammartikel)
		{
			char[] trennzeichen = { '\\', '/' };
			if (string.IsNullOrEmpty(path))
				return kategorienTyp;
			string[] pfad = path.Trim(trennzeichen).Split(trennzeichen);
			Kategorie Stamm = new Kategorie(user, kategorienTyp);
			for (int j = 0; j < pfad.Length && j < feld.Length; j++)
			{
				string id = null;
				if (Stamm != null)
				{
					if (Stammartikel)
						id = dbConn.gettext("SELECT KategorienID FROM kategorien WHERE lft>? AND rgt<? AND aBez=? AND LieferantID IS NULL ORDER BY lft LIMIT 1",
							new Parameter("lft", Stamm.Left), new Parameter("rgt", Stamm.Right), new Parameter("aBez", pfad[j]));
					else
						id = dbConn.gettext("SELECT KategorienID FROM kategorien WHERE lft>? AND rgt<? AND aBez=? AND LieferantID=? ORDER BY lft LIMIT 1",
							new Parameter("lft", Stamm.Left), new Parameter("rgt", Stamm.Right), new Parameter("aBez", pfad[j]), new Parameter("LieferantID", lieferantID));
				}
				feld[j] = string.IsNullOrEmpty(id) ? -1 : Convert.ToInt32(id);
				Stamm = feld[j] > 0 ? new Kategorie(user, feld[j]) : null;
			}
			return feld[0];
		}

		/// <summary>
		/// Warengruppe Stamm unter der Hauptwarengruppe Topstamm; fehlt sie, wird sie angelegt (für Katalogartikel
		/// beim Lieferanten). Ohne Stamm die Hauptwarengruppe.
		/// </summary>
		private int StammAnlegen(string Topstamm, string Stamm, bool Stammartikel)
		{
			if (string.IsNullOrEmpty(Stamm))
				return TopStammAnlegen(Topstamm, Stammartikel);
			int[] Ergebnis = new int[2];
			ParsePath(Topstamm + "/" + Stamm, 1, Lieferant.ID, ref Ergebnis, Stammartikel);
			if (Ergebnis[1] > 0)
				return Ergebnis[1];
			int TopID = Ergebnis[0] > 0 ? Ergebnis[0] : TopStammAnlegen(Topstamm, Stammartikel);
			Kategorie Top = new Kategorie(user, TopID);
			return (Stammartikel ? Top.AddChild(Stamm) : Top.AddChild(Stamm, Lieferant.ID)).KategorienID;
		}

		/// <summary>
		/// Schreibt den aktuellen Artikel (DN.Index) in die Warengruppe ids[1] (sonst ids[0]): als Stammartikel
		/// (Artikelnummer = Katalognummer) oder als Katalogartikel des Lieferanten (Bestellnummer). Neue Sätze
		/// bekommen die unter "Neu" gewählten Felder, vorhandene die unter "Update" (Beschreibung: der Langtext;
		/// die Datei hat keine Herstellernummer). Bei Beide wird der
		/// Katalogartikel mit der zuvor geschriebenen Variante (variantenid) verknüpft.
		/// </summary>
		private void InsertDB(ref int[] ids, bool Stammartikel, bool Beide)
		{
			int WarengruppenID = ids[1] > 0 ? ids[1] : ids[0];
			decimal Faktor = cbPreisUmrechnen.Checked ? tbUmrechnungsfaktor.Value : 1;
			decimal Menge = Convert.ToDecimal(Math.Pow(10, DN.Daten.Preiseinheit));
			if (Stammartikel)
			{
				string ID = dbConn.gettext("SELECT BasisArtikelID FROM varianten WHERE aArtikelNummer=?", new Parameter("aArtikelNummer", DN.Daten.Artikelnummer));
				bool Neu = string.IsNullOrEmpty(ID);
				BasisArtikel ba = Neu ? new BasisArtikel(user) : new BasisArtikel(user, Convert.ToInt32(ID));
				ba.QueryEditmode();
				if (Neu)
					ba.DefaultVariante.Artikelnummer = DN.Daten.Artikelnummer;
				if (Neu ? cbNeuBezeichnung1.Checked : cbUpdateBezeichnung1.Checked) ba.DefaultVariante.Bezeichnung = DN.Daten.Kurztext1;
				if (Neu ? cbNeuBezeichnung2.Checked : cbUpdateBezeichnung2.Checked) ba.DefaultVariante.Beschreibung = DN.Daten.Kurztext2;
				if (Neu ? cbNeuBarcode.Checked : cbUpdateBarcode.Checked) ba.DefaultVariante.Barcode = DN.Daten.EAN_Nummer;
				if (Neu ? cbNeuMatchcode.Checked : cbUpdateMatchcode.Checked) ba.Matchcode = DN.Daten.Matchcode;
				if ((Neu ? cbNeuBeschreibung.Checked : cbUpdateBeschreibung.Checked) && !string.IsNullOrEmpty(DN.Daten.Langtext)) ba.DefaultVariante.Beschreibung = DN.Daten.Langtext;
				if (Neu ? cbNeuEinheit.Checked : cbUpdateEinheit.Checked)
				{
					WaWiEinheit e = new WaWiEinheit(_EinheitErsetzen_());
					ba.EkEinheit = e;
					ba.VkEinheit = e;
				}
				if (Neu ? cbNeuNettopreis.Checked : cbUpdateNettopreis.Checked)
				{
					ba.EKMenge = Menge;
					ba.EkpSchema = EkpSchema.EkpManuell;
					ba.DefaultVariante.EKPmanuell = DN.Daten.Preis_Netto * Faktor;
				}
				if (Neu ? cbNeuBruttopreis.Checked : cbUpdateBruttopreis.Checked)
					for (int i = 0; i < 6; i++) ba.DefaultVariante.PreisListe[i] = DN.Daten.Preis_Brutto * Faktor;
				ba.Save();
				if (!Neu)
					ba.LeaveEditmode();
				if (WarengruppenID > 0 && !ba.KategorienListe.Contains(WarengruppenID))
					ba.KategorienListe.Add(WarengruppenID, new Kategorie(user, WarengruppenID).Bezeichnung);
				variantenid = ba.DefaultVariante.ID;
				return;
			}

			string KatID = dbConn.gettext("SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm WHERE LieferantID=? AND aBestellnummer=?",
				new Parameter("LieferantID", Lieferant.ID), new Parameter("aBestellnummer", DN.Daten.Artikelnummer));
			bool NeuKat = string.IsNullOrEmpty(KatID);
			Lieferantenkatalog lk = NeuKat ? new Lieferantenkatalog() : new Lieferantenkatalog(Convert.ToInt32(KatID));
			if (!NeuKat)
				lk.QueryEditmode();
			lk.LieferantenID = Lieferant.ID;
			lk.Bestellnummer = DN.Daten.Artikelnummer;
			if (WarengruppenID > 0)
				lk.WarengruppenID = WarengruppenID;
			if (Beide && variantenid > 0)
				lk.VariantenID = variantenid;
			if (NeuKat ? cbNeuBezeichnung1.Checked : cbUpdateBezeichnung1.Checked) lk.Bezeichnung1 = DN.Daten.Kurztext1;
			if (NeuKat ? cbNeuBezeichnung2.Checked : cbUpdateBezeichnung2.Checked) lk.Bezeichnung2 = DN.Daten.Kurztext2;
			if (NeuKat ? cbNeuBarcode.Checked : cbUpdateBarcode.Checked) lk.Barcode = DN.Daten.EAN_Nummer;
			if (NeuKat ? cbNeuMatchcode.Checked : cbUpdateMatchcode.Checked) lk.Matchcode = DN.Daten.Matchcode;
			if (NeuKat ? cbNeuEinheit.Checked : cbUpdateEinheit.Checked) lk.WaWiEinheit = new WaWiEinheit(_EinheitErsetzen_());
			bool Preise = false;
			if (NeuKat ? cbNeuNettopreis.Checked : cbUpdateNettopreis.Checked)
			{
				lk.Einkaufspreis = DN.Daten.Preis_Netto * Faktor;
				Preise = true;
			}
			if (NeuKat ? cbNeuBruttopreis.Checked : cbUpdateBruttopreis.Checked)
			{
				lk.EVP = DN.Daten.Preis_Brutto * Faktor;
				Preise = true;
			}
			if (Preise)
			{
				lk.MengeProPreis = Menge;
				// Währung der Datei, bei Umrechnung die gewählte; unbekannte Kürzel lassen die Mandantenwährung
				string Kürzel = cbPreisUmrechnen.Checked && cobWährung.Text != "" ? cobWährung.Text : DN.Währung;
				WährungsModul.Währung w = string.IsNullOrEmpty(Kürzel) ? null : WährungsModul.Währung.GetByTag(Kürzel);
				if (w != null)
				{
					lk.Währung = w;
					währungID = w.ID;
				}
			}
			lk.Save();
			if (!NeuKat)
				lk.LeaveEditmode();
		}
	}
}
