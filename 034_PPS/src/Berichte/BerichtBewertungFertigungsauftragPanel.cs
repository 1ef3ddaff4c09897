/*
 * Builds, saves, loads and deletes a production-order evaluation report inside a report form. The
 * user sets a date range plus a production order and an employee, and the panel lists the report's
 * feedback rows in a two-level tree grouped by operation number. BerichtErstellen copies the
 * filter controls into fields, creates the report object and calls FertigungsaufträgeListen. That
 * method fills the tree and, for each feedback row with a linked position, calls
 * MaterialPositionenHinzufügen to query material withdrawals and compute their actual costs. Costs
 * flow upward: material rows sum into their feedback row's PositionTag, and those tags sum into
 * the operation row. The bericht field is the shared state that Neu, Speichern, Laden and Löschen
 * read to decide prompts and toolbar button states.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using PersonalModul;
using PPS.Fertigungsaufträge;
using PPS.Ressourcen;
using PPS.Ressourcen.Mitarbeiter;
using WaWi.Berichtsgenerator.SpezialBerichte;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace PPS.Berichte
{
	public class BerichtBewertungFertigungsauftragPanel : BerichtPanel
	{
		private IContainer components = null;
		private GroupBox gbFilter;
		private ZephirDatePicker dateBis;
		private ZephirDatePicker dateVon;
		private ZephirLabel laMA;
		private ZephirLabel laBis;
		private ZephirLabel laVon;
		private RessourcenPicker ucMitarbeiter;
		private GroupBox gbAusgabe;
		private GroupBox gbÜbersicht;
		private PPSComponentTreeView tlvUebersicht;
		private TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1;
		private ZephirLabel laFA;
		private FertigungsauftragPicker ucFertigungsauftrag;
		private ColumnHeader chPosition;
		private ColumnHeader chBez;
		private ColumnHeader chSollmenge;
		private ColumnHeader chIstmenge;
		private ColumnHeader chAusschuss;
		private ColumnHeader chMitarbeiter;
		private ColumnHeader chIstkosten;

		/// <summary>
		/// The current report. It is null until one is created or loaded, and Neu and a successful
		/// Löschen reset it. FertigungsaufträgeListen returns false while it is null, and Speichern
		/// expects it to be set.
		/// </summary>
		private BewertungFertigungsauftragBericht bericht = null;
		/// <summary>
		/// Only BerichtErstellen copies these from the date pickers. MaterialPositionenHinzufügen
		/// reads both to restrict withdrawals, so Laden, which fills the pickers but not these
		/// fields, leaves the values of the last created report in effect.
		/// </summary>
		private ZephirDate von = null;
		private ZephirDate bis = null;
		/// <summary>
		/// BerichtErstellen sets this and mitarbeiter from the pickers and passes both into the
		/// report constructor.
		/// </summary>
		private Fertigungsauftrag fertigungsauftrag = null;
		private Arbeitskraft mitarbeiter=null;
		/// <summary>
		/// Currency suffix for cost cells: the client's currency code, or its description when the
		/// code is an empty string.
		/// </summary>
		private string währung;
		/// <summary>
		/// Static, so all panel instances share it. It marks operation headers, the quantity column
		/// of material rows and every cost total.
		/// </summary>
		private static Font fontBold = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel);
		public BerichtBewertungFertigungsauftragPanel()
		{
			InitializeComponent();
			// Without a current user the setup below is skipped, leaving währung null and the
			// context menu unchanged.
			if (User.Current == null)
				return;

			ucMitarbeiter.Typ = WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft;
			währung = User.Current.Mandant.Währung.WKZ != "" ? User.Current.Mandant.Währung.WKZ : User.Current.Mandant.Währung.Bezeichnung;

			// Inserting at indexes 0 to 2 puts expand, collapse and a separator ahead of any items
			// the tree view's menu already holds.
			tlvUebersicht.ContextMenu.MenuItems.Add(0, new MenuItem(Sprachtools.Translate("alle aufklappen"), this.miAufklappen_Click));
			tlvUebersicht.ContextMenu.MenuItems.Add(1, new MenuItem(Sprachtools.Translate("alle zuklappen"), this.miZuklappen_Click));
			tlvUebersicht.ContextMenu.MenuItems.Add(2, new MenuItem("-"));

		}

		/// <summary>
		/// Lädt die RückmeldungsDaten+Ausgabe
		/// </summary>
		private bool FertigungsaufträgeListen()
		{

			// With no report, returns false without touching the tree. Otherwise the tree is
			// cleared first. It also returns false after an empty result or an exception, each of
			// which informs the user, and returns true only when the listing completed.
			if (bericht == null)
				return false;

			tlvUebersicht.Items.Clear();

			try
			{
				List<LightWeightArbeitsgang> tempCollection;

				tempCollection = this.bericht.RÜckmeldungenLaden();

				if (tempCollection.Count == 0)
				{
					MessageBox.Show(this, Sprachtools.Translate("Die Auswahl hat kein Ergebnis"), Sprachtools.S_Information);
					return false;
				}
				// Holds the operation numbers seen so far. The first row with a number creates a
				// header node; later rows with that number become children only.
				List<string> listeAgNr = new List<string>();

				TreeListViewItem tlvAG = null;
				TreeListViewItem tlvPosition = null;
				foreach (LightWeightArbeitsgang arbeitsgang in tempCollection)
				{
					if (!listeAgNr.Contains(arbeitsgang.AgNummer))
					{

						#region ArbeitsgangsPosition
						// Each node gets one empty string per column, so SubItems can be indexed
						// by any column header's Index.
						tlvAG = new TreeListViewItem(new string[tlvUebersicht.Columns.Count], false);
						tlvAG.SubItems[this.chPosition.Index].Text = Sprachtools.Translate("Arbeitsgang ({0})", arbeitsgang.AgNummer);
						tlvAG.SubItems[this.chPosition.Index].Font = fontBold;
						tlvAG.SubItems[this.chBez.Index].Text = arbeitsgang.AgBezeichnung;

						listeAgNr.Add(arbeitsgang.AgNummer);

						#endregion


						#region Rückmeldungspostion
						tlvPosition = new TreeListViewItem(new string[tlvUebersicht.Columns.Count], false);

						// The tag carries the numeric quantities and, after the material lookup,
						// the actual cost. The summing pass below totals these values without
						// parsing cell text.
						PositionTag ptag = new PositionTag();
						tlvPosition.SubItems[this.chPosition.Index].Text = Sprachtools.Translate("{0} {1} (Pos. {2})", arbeitsgang.Kürzel, arbeitsgang.auftragNr, arbeitsgang.PositionsNr);
						tlvPosition.SubItems[this.chBez.Index].Text = arbeitsgang.TechnologieBez;

						tlvPosition.SubItems[this.chSollmenge.Index].Text = arbeitsgang.Sollmenge.ToString("n2");
						ptag.Sollmenge = arbeitsgang.Sollmenge;

						tlvPosition.SubItems[this.chIstmenge.Index].Text = arbeitsgang.IstMenge.ToString("n2");
						ptag.Istmenge = arbeitsgang.IstMenge;

						tlvPosition.SubItems[this.chAusschuss.Index].Text = arbeitsgang.Ausschuss.ToString("n2");
						ptag.Ausschuss = arbeitsgang.Ausschuss;


						tlvPosition.SubItems[this.chMitarbeiter.Index].Text = arbeitsgang.gemeldetVon;

						// Material rows are loaded only when both the technology position and the
						// production order position IDs are non-zero; otherwise this code never
						// sets the tag's Istkosten.
						if (arbeitsgang.TechposID != 0 && arbeitsgang.fapID != 0)
						{
							MaterialPositionenHinzufügen(tlvPosition, ptag, arbeitsgang.fapID);
						}

						tlvPosition.Tag = ptag;
						tlvAG.Items.Add(tlvPosition);
						#endregion

						// The summing pass below uses this tag type to tell header rows from other
						// top-level items.
						tlvAG.Tag = FAPositionsTyp.Arbeitsgang;
						this.tlvUebersicht.Items.Add(tlvAG);
					}
					else
					{ // nur die Rückmeldungspostion einfügen
						#region Rückmeldungspostion
						// Repeated operation numbers go to tlvAG, the header created last; the
						// header is not looked up by number. Rows of one operation therefore land
						// under their own header only when they arrive one after another.
						tlvPosition = new TreeListViewItem(new string[tlvUebersicht.Columns.Count], false);

						PositionTag ptag = new PositionTag();
						tlvPosition.SubItems[this.chPosition.Index].Text = Sprachtools.Translate("{0} {1} (Pos. {2})", arbeitsgang.Kürzel, arbeitsgang.auftragNr, arbeitsgang.PositionsNr);
						tlvPosition.SubItems[this.chBez.Index].Text = arbeitsgang.TechnologieBez;

						tlvPosition.SubItems[this.chSollmenge.Index].Text = arbeitsgang.Sollmenge.ToString("n2");
						ptag.Sollmenge = arbeitsgang.Sollmenge;

						tlvPosition.SubItems[this.chIstmenge.Index].Text = arbeitsgang.IstMenge.ToString("n2");
						ptag.Istmenge = arbeitsgang.IstMenge;

						tlvPosition.SubItems[this.chAusschuss.Index].Text = arbeitsgang.Ausschuss.ToString("n2");
						ptag.Ausschuss = arbeitsgang.Ausschuss;

						tlvPosition.SubItems[this.chMitarbeiter.Index].Text = arbeitsgang.gemeldetVon;

						if (arbeitsgang.TechposID != 0 && arbeitsgang.fapID != 0)
						{
							MaterialPositionenHinzufügen(tlvPosition, ptag, arbeitsgang.fapID);
						}

						if (tlvAG != null)
						{
							tlvAG.Items.Add(tlvPosition);
							tlvPosition.Tag = ptag;
						}
						#endregion

					}
				}
				// Second pass: for every header, add up the quantities and costs of its
				// PositionTag children and write the totals into the header row.
				if (this.tlvUebersicht.Items.Count > 0)
				{ // Istkosten den Arbeitsgängen addieren
					foreach (TreeListViewItem tlviUebergeord in this.tlvUebersicht.Items)
					{
						if (tlviUebergeord.Tag is FAPositionsTyp)
						{
							// Quantities start null and are combined with the WertEinheit +
							// operator. If any of the three sums is still null afterwards, all
							// total cells of the header, cost included, stay empty.
							WertEinheit sollmenge = null;
							WertEinheit istmenge = null;
							WertEinheit ausschuss = null;
							decimal istkosten = 0;
							foreach (TreeListViewItem tlviUnterAG in tlviUebergeord.Items)
							{
								if (tlviUnterAG.Tag is PositionTag)
								{
									PositionTag ptag = (PositionTag)tlviUnterAG.Tag;

									sollmenge += ptag.Sollmenge;
									istkosten += ptag.Istkosten;
									ausschuss += ptag.Ausschuss;
									istmenge += ptag.Istmenge;
								}
							}
							if (sollmenge != null && istmenge != null && ausschuss != null)
							{
								tlviUebergeord.SubItems[this.chSollmenge.Index].Text = sollmenge.ToString("n2");
								tlviUebergeord.SubItems[this.chIstmenge.Index].Text = istmenge.ToString("n2");
								tlviUebergeord.SubItems[this.chAusschuss.Index].Text = ausschuss.ToString("n2");
								tlviUebergeord.SubItems[this.chIstkosten.Index].Text = istkosten.ToString("n2")+ währung;
								tlviUebergeord.SubItems[this.chIstkosten.Index].Font = fontBold;
							}

						}
					}
				}
				return true;

			}
			catch (Exception ex)
			{
				// Any failure while loading or building ends here and leaves the rows added so far
				// in the tree. This includes a DivideByZeroException from a zero purchase quantity
				// in MaterialPositionenHinzufügen.
				ZephirEvents.Notification(Sprachtools.Translate("Bericht konnte nicht erstellt werden, da ein Fehler aufgetreten ist.\n\r") + ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Lädt Materialpositionen aus Entnahmen rein (SummenArtikelListen nicht mehr aktuell, da alles von Rückmeldungswerten)
		/// </summary>
		private void MaterialPositionenHinzufügen(TreeListViewItem tlvPosition, PositionTag tag, int fap)
		{
      // Queries executed withdrawals for the child positions of the given production order
      // position, one row per child position with the withdrawn quantity summed. Each becomes a
      // material row under tlvPosition, and the total cost is written to that row and to
      // tag.Istkosten.
      string sql = @"SELECT
v.aartikelnummer AS Artikelnummer,
v.aBez AS ArtikelBez, IFNULL(v.fpEp, 0) AS EKP,
ekf.bFaktorVkZuEk,ekf.fpFaktorEkZuVk AS Faktor,ekf.fpEkMenge AS EKMenge,
fap.fpSollmenge AS Sollmenge, fap.fpSollmengeWE AS SollmengeWE, SUM(num.fpMenge) AS Menge, num.fpMengeWE AS MengeWE,
num.dateEintrag "+
"FROM entnahmeeinlagerungzuo num " +
"JOIN fertigungsauftragsposition fap ON num.PositionID=fap.PositionID "+
"JOIN varianten v ON v.variantenid=fap.komponentenid "+
"JOIN basisartikel ba ON ba.basisartikelid=v.basisartikelid "+
"JOIN einkauffaktor ekf ON ba.ekfaktorid=ekf.ekfaktorid "+
"LEFT JOIN lagereinzelobjekte leo ON num.LagerEinzelobjektID=leo.LagerObjektID "
+
"WHERE fap.oberpositionid=" + fap.ToString() + " AND num.bentnahme=1 AND num.bDurchgefuehrt=1 ";

			if (von != null && bis != null)
			{
				// Applies only when both dates are set. The end is widened to the last second of
				// the bis day, so a bis of day D becomes D plus one day minus one second, D
				// 23:59:59. The start uses the von value as given.
				sql += "AND (num.dateEintrag BETWEEN " + DbTools.DateToDBValue(von) + " AND " + DbTools.DateTimeToDBValueApostr(bis.Date.AddDays(1).AddSeconds(-1)) + ") ";
			}

			sql +=
@"GROUP BY num.PositionId";

			decimal dIstkosten = 0;
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (dr.Read())
				{
					// A missing bFaktorVkZuEk counts as true, so the factor is then used as it is.
					bool bFaktorVzuEK = true;
					decimal kompfaktor = dr.GetNullsafeDecimal("Faktor");
					decimal ekMenge = dr.GetNullsafeDecimal("EKMenge");


					TreeListViewItem tlvMaterialposition = new TreeListViewItem(new string[tlvUebersicht.Columns.Count], false);

					tlvMaterialposition.SubItems[this.chPosition.Index].Text = Sprachtools.Translate("Material ({0})", dr.GetString("Artikelnummer"));
					tlvMaterialposition.SubItems[this.chBez.Index].Text = dr.GetString("ArtikelBez");

					tlvMaterialposition.SubItems[this.chSollmenge.Index].Text = WE.GetWertEinheit(dr, "Sollmenge").ToString("n2");
					tlvMaterialposition.SubItems[this.chIstmenge.Index].Text = WE.GetWertEinheit(dr, "Menge").ToString("n2");
					tlvMaterialposition.SubItems[this.chIstmenge.Index].Font = fontBold;

					if (!dr.IsDBNull("bFaktorVkZuEk"))
					{
						bFaktorVzuEK = dr.GetBoolean("bFaktorVkZuEk");
					}
					// A zero or missing factor is treated as 1, which also keeps the inversion
					// below from dividing by zero.
					if (kompfaktor == 0)
					{
						kompfaktor = 1;
					}
					if (!bFaktorVzuEK)
					{
						kompfaktor = 1 / kompfaktor;
					}

					// Cost is the withdrawn quantity in purchase units times the factor. For
					// example, Menge 10, EKMenge 5 and Faktor 4 give 10 / 5 * 4 = 8; with
					// bFaktorVkZuEk false the factor becomes 0.25 and the result 0.5. An EKMenge
					// of 0 throws DivideByZeroException.
					decimal iKosten = dr.GetDecimal("Menge") / ekMenge * kompfaktor;

					tlvMaterialposition.SubItems[this.chIstkosten.Index].Text = (iKosten).ToString("n2") + " " + währung;
					// Material rows carry a plain decimal tag rather than a PositionTag. Their
					// cost reaches the header only through dIstkosten.
					tlvMaterialposition.Tag = iKosten;

					dIstkosten += iKosten;

					tlvPosition.Items.Add(tlvMaterialposition);
				}

				// This also runs when the query returns no rows, so the feedback row then shows
				// and stores a cost of 0.
				tlvPosition.SubItems[this.chIstkosten.Index].Text = (dIstkosten).ToString("n2") + " " + währung;

				tag.Istkosten = dIstkosten;

				tlvPosition.SubItems[this.chIstkosten.Index].Font = fontBold;
			}

		}

		public override void InitForm()
		{
			// Only New is available until a report is created or loaded.
			this.form.TsSpeichern.Enabled = false;
			this.form.TsDrucken.Enabled = false;
			this.form.TsNeu.Enabled = true;
			this.form.TsLöschen.Enabled = false;
		}

		public override SpezialBerichtTyp SpezialBerichtTyp
		{
			get { return SpezialBerichtTyp.FertigungsuafträgeBewertungBericht; }
		}

		public override void Neu()
		{
			// An unsaved report triggers a three-way prompt. Cancel keeps everything. Yes saves,
			// then aborts if the report is still new, as after cancelling the name dialog. No
			// discards it.
			if (bericht != null)
			{
				if (bericht.IsNew)
				{
					DialogResult speichern;
					speichern = MessageBox.Show(this, Sprachtools.Translate("Der Bericht wurde noch nicht gespeichert. Soll er jetzt gespeichert werden?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

					if (speichern == DialogResult.Cancel)
					{
						return;					
					}
					if (speichern == DialogResult.Yes)
					{
						this.Speichern();
						if (bericht != null)
						{
							if (bericht.IsNew)
							{ //bei Fehler der nicht geworfen wird, aber kein Bericht erstellt wurde
								return;
							}
						}
					}
				}
			}
			// Clears the report, tree and filters, and disables New as well as Delete and Print.
			bericht = null;
			tlvUebersicht.Items.Clear();
			ucFertigungsauftrag.Fertigungsauftrag = null;
			ucMitarbeiter.Ressource = null;
			dateVon.ZephirValue = null;
			dateBis.ZephirValue = null;
			form.TsLöschen.Enabled = false;
			form.TsDrucken.Enabled = false;
			form.TsNeu.Enabled = false;
		}

		public override void Speichern()
		{

			// An already saved report is refused with a warning, so each report is saved at most
			// once from this panel.
			if (bericht.IsNew == false)
			{
				MessageBox.Show(this, Sprachtools.Translate("Der Bericht wurde bereits gespeichert."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			using (BerichtBezeichnungEingabeDialog ibed = new BerichtBezeichnungEingabeDialog())
			{
				ibed.FormPrompt = Sprachtools.Translate("Geben Sie eine Bezeichnung für den Bericht an.");
				ibed.FormCaption = Sprachtools.Translate("Bericht speichern");
				ibed.DefaultValue = "";
				// Repeats until a non-empty name is entered or the dialog is cancelled. The
				// suggestion is built from order kind and number, employee name and the date
				// range.
				while (true)
				{
					if (bericht.fertigungsauftrag != null)
					{
						ibed.DefaultValue = bericht.fertigungsauftrag.Art.Kürzel + bericht.fertigungsauftrag.AuftragNummer + ", ";
					}
					if (bericht.Mitarbeiter != null)
					{
						ibed.DefaultValue = ibed.DefaultValue + Sprachtools.Translate("Mitarbeiter: ")+ bericht.Mitarbeiter.Personal.VollName + ", ";
					}
					if (bericht.VonDatum != null && bericht.BisDatum != null)
					{

						ibed.DefaultValue = ibed.DefaultValue + Sprachtools.Translate("Von: {0} bis: {1}", bericht.VonDatum.Date.ToShortDateString(), bericht.BisDatum.Date.ToShortDateString());
					}

					// Texts over 255 characters are cut to 250 plus "...", giving 253 characters.
					if (ibed.DefaultValue.Length > 255)
					{
						ibed.DefaultValue = ibed.DefaultValue.Substring(0, 250) + "...";
					}

					// Cancelling leaves the report unsaved, which Neu then detects through IsNew.
					if (ibed.ShowDialog(this.form) == DialogResult.Cancel)
					{
						return;
					}

					if (ibed.InputResponse == "")
					{
						MessageBox.Show(this,Sprachtools.Translate("Die Bezeichnung darf keine leere Zeichenkette sein."),Sprachtools.S_Warnung,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					}
					else
					{
						break;
					}
				}

				bericht.Bezeichnung = ibed.InputResponse;

				if (bericht.Bezeichnung.Length > 255)
				{
					bericht.Bezeichnung = bericht.Bezeichnung.Substring(0, 250) + "...";
				}

				try
				{
					// Only after a successful save is the report added to the form's list and
					// Delete enabled. On failure the stack trace is shown and the buttons stay
					// unchanged.
					bericht.Save();

					this.form.BerichtZuListeHinzufügen(bericht);
					form.TsSpeichern.Enabled = false;
					form.TsLöschen.Enabled = true;
					form.TsNeu.Enabled = true;

				}
				catch (Exception ex)
				{
					MessageBox.Show(this, Sprachtools.Translate("Unbehandelter Ausnahmefehler beim Speichern.\n\n") + ex.StackTrace, Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

		}

		public override void Laden(int BerichtID)
		{
			try
			{
				// Loads the stored report by ID and mirrors its filters into the pickers before
				// listing. If listing fails, the toolbar is left as it was.
				bericht = new BewertungFertigungsauftragBericht(BerichtID);

				ucFertigungsauftrag.Fertigungsauftrag = bericht.fertigungsauftrag;
				ucMitarbeiter.Ressource = bericht.Mitarbeiter;
				dateVon.ZephirValue = bericht.VonDatum;
				dateBis.ZephirValue = bericht.BisDatum;

				if (!FertigungsaufträgeListen())
				{
					return;
				}

				tlvUebersicht.ExpandAll();

				form.TsLöschen.Enabled = true;
				form.TsDrucken.Enabled = true;
				form.TsNeu.Enabled = true;

			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		public override void Löschen()
		{
			if (bericht == null) return;

			if (MessageBox.Show(this, Sprachtools.Translate("Soll der Bericht Nr. {0} wirklich gelöscht werden?", bericht.ID), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}

			// Clearing the tree and deleting the report share one database transaction, which any
			// exception rolls back with an error message.
			User.Current.Datenbankverbindung.BeginTransaction();
			try
			{
				tlvUebersicht.Items.Clear();

				// The ID is kept so that bericht is cleared only if it still refers to the same
				// report after BerichtLöschen returns.
				int BerichtID = bericht.ID;

				form.BerichtLöschen(bericht);

				if (bericht != null)
				{
					if (BerichtID == bericht.ID)
					{
						bericht = null;
					}
				}
				User.Current.Datenbankverbindung.Commit();
			}
			catch (Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				MessageBox.Show(this, Sprachtools.Translate("Beim Löschen ist ein unbehandelter Ausnahmefehler aufgetreten.\n\n") + ex.StackTrace, Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			// Delete stays enabled only while a report is still held, for example after an
			// exception before it was cleared.
			form.TsLöschen.Enabled = bericht != null;
			form.TsNeu.Enabled = true;
			form.TsSpeichern.Enabled = false;
		}

		public override void BerichtErstellen()
		{
			// The filters are copied into fields because MaterialPositionenHinzufügen reads von
			// and bis during listing. A resource that is not an Arbeitskraft makes the cast throw
			// InvalidCastException.
			this.von = dateVon.ZephirValue;
			this.bis = dateBis.ZephirValue;
			this.fertigungsauftrag = ucFertigungsauftrag.Fertigungsauftrag;
			this.mitarbeiter = (Arbeitskraft)ucMitarbeiter.Ressource;

			bool fehler = false;


			if (von == null || bis == null)
			{
				MessageBox.Show(this, Sprachtools.Translate("Geben Sie bitte den Betrachtungszeitraum ein."), Sprachtools.Translate("Bericht erstellen"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// Only the dates are compared, so a range of a single day passes.
			if (von.Date > bis.Date)
			{
				MessageBox.Show(this, Sprachtools.Translate("Der Beginn des Betrachtungszeitraumes darf nicht vor dem Ende des selben liegen."), Sprachtools.Translate("Bericht erstellen"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			try
			{

				bericht = new BewertungFertigungsauftragBericht(von, bis, fertigungsauftrag, mitarbeiter);


				if (!FertigungsaufträgeListen())
				{
					fehler = true;
				}

				tlvUebersicht.ExpandAll();
			}
			catch (Exception ex)
			{
				// The rethrown exception carries only the original message.
				throw new Exception(ex.Message);
			}
			finally
			{
				// After a successful listing this enables Save and Print and opens the name dialog
				// straight away. A failed listing sets fehler and skips this.
				if (bericht != null && !fehler)
				{
					this.form.TsSpeichern.Enabled = true;
					this.form.TsDrucken.Enabled = true;
					Speichern();
				}
			}
		}

		/// <summary>
		/// Clears filters and tree but keeps bericht and the toolbar state.
		/// </summary>
		public override void LeereMaskeLaden()
		{
			ucFertigungsauftrag.Fertigungsauftrag = null;
			ucMitarbeiter.Ressource = null;
			dateBis.ZephirValue = null;
			dateVon.ZephirValue = null;
			tlvUebersicht.Items.Clear();
		}

		private void miAufklappen_Click(object sender, EventArgs e)
		{
			// The null check covers a click arriving after the tree view was released.
			if (tlvUebersicht != null)
				tlvUebersicht.ExpandAll();
		}

		private void miZuklappen_Click(object sender, EventArgs e)
		{
			if (tlvUebersicht != null)
				tlvUebersicht.CollapseAll();
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer-created components only on explicit disposal, then lets the
			// base class release the control.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.treeListViewItemCollectionComparer1 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
			this.gbFilter = new System.Windows.Forms.GroupBox();
			this.laFA = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucFertigungsauftrag = new PPS.Fertigungsaufträge.FertigungsauftragPicker();
			this.ucMitarbeiter = new PPS.Ressourcen.RessourcenPicker();
			this.laMA = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.gbAusgabe = new System.Windows.Forms.GroupBox();
			this.gbÜbersicht = new System.Windows.Forms.GroupBox();
			this.tlvUebersicht = new WindowsControlLibrary.SpecialControls.PPSComponentTreeView();
			this.chPosition = new System.Windows.Forms.ColumnHeader();
			this.chBez = new System.Windows.Forms.ColumnHeader();
			this.chSollmenge = new System.Windows.Forms.ColumnHeader();
			this.chIstmenge = new System.Windows.Forms.ColumnHeader();
			this.chAusschuss = new System.Windows.Forms.ColumnHeader();
			this.chIstkosten = new System.Windows.Forms.ColumnHeader();
			this.chMitarbeiter = new System.Windows.Forms.ColumnHeader();
			this.gbFilter.SuspendLayout();
			this.gbAusgabe.SuspendLayout();
			this.gbÜbersicht.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeListViewItemCollectionComparer1
			// 
			this.treeListViewItemCollectionComparer1.Column = 0;
			this.treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.None;
			// 
			// gbFilter
			// 
			this.gbFilter.Controls.Add(this.laFA);
			this.gbFilter.Controls.Add(this.ucFertigungsauftrag);
			this.gbFilter.Controls.Add(this.ucMitarbeiter);
			this.gbFilter.Controls.Add(this.laMA);
			this.gbFilter.Controls.Add(this.laBis);
			this.gbFilter.Controls.Add(this.laVon);
			this.gbFilter.Controls.Add(this.dateBis);
			this.gbFilter.Controls.Add(this.dateVon);
			this.gbFilter.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbFilter.Location = new System.Drawing.Point(0, 0);
			this.gbFilter.Name = "gbFilter";
			this.gbFilter.Size = new System.Drawing.Size(561, 73);
			this.gbFilter.TabIndex = 0;
			this.gbFilter.TabStop = false;
			this.gbFilter.Text = "Filterkriterien";
			// 
			// laFA
			// 
			this.laFA.Location = new System.Drawing.Point(6, 23);
			this.laFA.Name = "laFA";
			this.laFA.Size = new System.Drawing.Size(134, 21);
			this.laFA.TabIndex = 7;
			this.laFA.Text = "Fertigungsauftrag";
			this.laFA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucFertigungsauftrag
			// 
			this.ucFertigungsauftrag.Fertigungsauftrag = null;
			this.ucFertigungsauftrag.Location = new System.Drawing.Point(146, 23);
			this.ucFertigungsauftrag.Name = "ucFertigungsauftrag";
			this.ucFertigungsauftrag.Size = new System.Drawing.Size(232, 21);
			this.ucFertigungsauftrag.TabIndex = 6;
			// 
			// ucMitarbeiter
			// 
			this.ucMitarbeiter.Location = new System.Drawing.Point(146, 51);
			this.ucMitarbeiter.Name = "ucMitarbeiter";
			this.ucMitarbeiter.Ressource = null;
			this.ucMitarbeiter.RessourcenNummer = "";
			this.ucMitarbeiter.Size = new System.Drawing.Size(232, 22);
			this.ucMitarbeiter.TabIndex = 5;
			this.ucMitarbeiter.Typ = null;
			// 
			// laMA
			// 
			this.laMA.Location = new System.Drawing.Point(6, 52);
			this.laMA.Name = "laMA";
			this.laMA.Size = new System.Drawing.Size(134, 21);
			this.laMA.TabIndex = 4;
			this.laMA.Text = "Mitarbeiter";
			this.laMA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laBis
			// 
			this.laBis.Location = new System.Drawing.Point(376, 53);
			this.laBis.Name = "laBis";
			this.laBis.Size = new System.Drawing.Size(78, 18);
			this.laBis.TabIndex = 3;
			this.laBis.Text = "bis";
			this.laBis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// laVon
			// 
			this.laVon.Location = new System.Drawing.Point(376, 23);
			this.laVon.Name = "laVon";
			this.laVon.Size = new System.Drawing.Size(78, 21);
			this.laVon.TabIndex = 2;
			this.laVon.Text = "von";
			this.laVon.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dateBis
			// 
			this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateBis.Location = new System.Drawing.Point(457, 52);
			this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateBis.Name = "dateBis";
			this.dateBis.Size = new System.Drawing.Size(88, 21);
			this.dateBis.TabIndex = 1;
			this.dateBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.dateBis.Uhrzeitmöglich = false;
			// 
			// dateVon
			// 
			this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateVon.Location = new System.Drawing.Point(457, 23);
			this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateVon.Name = "dateVon";
			this.dateVon.Size = new System.Drawing.Size(88, 21);
			this.dateVon.TabIndex = 0;
			this.dateVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
			this.dateVon.Uhrzeitmöglich = false;
			// 
			// gbAusgabe
			// 
			this.gbAusgabe.Controls.Add(this.gbÜbersicht);
			this.gbAusgabe.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbAusgabe.Location = new System.Drawing.Point(0, 73);
			this.gbAusgabe.Name = "gbAusgabe";
			this.gbAusgabe.Size = new System.Drawing.Size(561, 312);
			this.gbAusgabe.TabIndex = 1;
			this.gbAusgabe.TabStop = false;
			// 
			// gbÜbersicht
			// 
			this.gbÜbersicht.Controls.Add(this.tlvUebersicht);
			this.gbÜbersicht.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbÜbersicht.Location = new System.Drawing.Point(3, 17);
			this.gbÜbersicht.Name = "gbÜbersicht";
			this.gbÜbersicht.Size = new System.Drawing.Size(555, 292);
			this.gbÜbersicht.TabIndex = 2;
			this.gbÜbersicht.TabStop = false;
			this.gbÜbersicht.Text = "Übersicht";
			// 
			// tlvUebersicht
			// 
			this.tlvUebersicht.AllowColumnReorder = true;
			this.tlvUebersicht.BackColor = System.Drawing.SystemColors.Window;
			this.tlvUebersicht.CollapseOnDblClick = true;
			this.tlvUebersicht.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosition,
            this.chBez,
            this.chSollmenge,
            this.chIstmenge,
            this.chAusschuss,
            this.chIstkosten,
            this.chMitarbeiter});
            this.tlvUebersicht.Comparer = this.treeListViewItemCollectionComparer1;
					this.tlvUebersicht.Dock = System.Windows.Forms.DockStyle.Fill;
					this.tlvUebersicht.ForeColor = System.Drawing.SystemColors.ControlText;
					this.tlvUebersicht.GridLines = true;
					this.tlvUebersicht.HasMarquee = false;
					this.tlvUebersicht.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
					this.tlvUebersicht.HideSelection = false;
					this.tlvUebersicht.InEdit = false;
					this.tlvUebersicht.IsSortable = false;
					this.tlvUebersicht.Location = new System.Drawing.Point(3, 17);
					this.tlvUebersicht.MultiSelect = true;
					this.tlvUebersicht.Name = "tlvUebersicht";
					this.tlvUebersicht.Protected = false;
					this.tlvUebersicht.RecoverBackgroundColor = System.Drawing.Color.Empty;
					this.tlvUebersicht.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
					this.tlvUebersicht.RecoverIndexes = new int[] {
        -1,
        -1};
					this.tlvUebersicht.RecoverText = "";
					this.tlvUebersicht.Size = new System.Drawing.Size(549, 272);
					this.tlvUebersicht.SpalteAnpassen = true;
					this.tlvUebersicht.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0,
        0,
        0};
					this.tlvUebersicht.SucheErmöglichen = false;
					this.tlvUebersicht.TabIndex = 0;
					this.tlvUebersicht.Updating = false;
					this.tlvUebersicht.UseCompatibleStateImageBehavior = false;
					// 
					// chPosition
					// 
					this.chPosition.Text = "Position";
					this.chPosition.Width = 139;
					// 
					// chBez
					// 
					this.chBez.Text = "Bezeichnung";
					this.chBez.Width = 149;
					// 
					// chSollmenge
					// 
					this.chSollmenge.Text = "Sollmenge";
					this.chSollmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
					this.chSollmenge.Width = 132;
					// 
					// chIstmenge
					// 
					this.chIstmenge.Text = "Istmenge";
					this.chIstmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
					this.chIstmenge.Width = 99;
					// 
					// chAusschuss
					// 
					this.chAusschuss.Text = "Ausschuss";
					this.chAusschuss.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
					this.chAusschuss.Width = 109;
					// 
					// chIstkosten
					// 
					this.chIstkosten.DisplayIndex = 6;
					this.chIstkosten.Text = "Ist-Kosten";
					this.chIstkosten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
					this.chIstkosten.Width = 82;
					// 
					// chMitarbeiter
					// 
					this.chMitarbeiter.DisplayIndex = 5;
					this.chMitarbeiter.Text = "Mitarbeiter";
					this.chMitarbeiter.Width = 109;
					// 
					// BerichtBewertungFertigungsauftragPanel
					// 
					this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
					this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
					this.Controls.Add(this.gbAusgabe);
					this.Controls.Add(this.gbFilter);
					this.Name = "BerichtBewertungFertigungsauftragPanel";
					this.Size = new System.Drawing.Size(561, 385);
					this.gbFilter.ResumeLayout(false);
					this.gbAusgabe.ResumeLayout(false);
					this.gbÜbersicht.ResumeLayout(false);
					this.ResumeLayout(false);

		}

		#endregion

		#endregion
	}
}
