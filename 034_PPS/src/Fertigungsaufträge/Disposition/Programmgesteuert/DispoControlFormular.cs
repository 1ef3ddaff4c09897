/*
 * Lets a planner assign stock withdrawal proposals to the materials and bought-in assemblies of
 * one production order, operation by operation, and then runs the material planning for the whole
 * order. The constructor fills the material list and keeps a list of proposal collections in
 * evCollections, each paired with a technology position ID. Choosing a material row sets fap,
 * matPos and artikel and refills the proposal and storage lists; choosing a storage row suggests a
 * quantity, and the add and remove buttons change both the matching collection and the proposal
 * list. The Disponieren button checks the start date and lead time, generates stock planning for
 * each collection, offers to complete missing quantities, and may advance the order status.
 * Position caching on the order is switched on in the constructor and off in Dispose, and article
 * caching is on only during the planning run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Einrichtung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.PPSUtils;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert {
	/// <summary>
	/// Zusammenfassungsbeschreibung für DispositionFormular.
	/// </summary>
	public class DispoControlFormular : WindowsControlLibrary.Base.ZephirBaseDialog {
		private Container components;
		private ColumnHeader chBezMaterial;
		private ColumnHeader chBezLager;
		private ColumnHeader chBezEntnahme;
		private GroupBox gbControl;
		private ZephirButton buAdd;
		private GroupBox gbLager;
		private ZephirListView lvLager;
		private ZephirButton buRemove;
		private GroupBox gbEntnahmevorschlag;
		private ZephirListView lvEntnahmevorschlag;
		private GroupBox gbMaterial;
		private ZephirListView lvMaterial;
		private ZephirButton buWeiter;
		private ColumnHeader chArtNrMaterial;
		private ColumnHeader chMengeMaterial;
		private ColumnHeader chMengeEntnahme;
		private ColumnHeader chEvDatum;
		private EinheitenControl ucMenge;
		private GroupBox gbEigenschaften;
		private ZephirTextBox tbArbeitsgang;
		private FertigungsauftragPicker ucAuftrag;
		private ZephirTextBox tbAuftragTyp;
		private ZephirLabel laAuftrag;
		private ZephirLabel laArbeitsgang;
		private ZephirLabel laAuftragTyp;
		private ZephirDateTimePicker dtStartdatum;
		private ColumnHeader chArtNrEntnahme;
		private ZephirLabel laEntnahmeMenge;
		private ZephirDateTimePicker dtEnddatum;
		private ZephirButton buDefLager;
		private ZephirButton buAllLager;
		private GroupBox gbAutomatisch;
		private GroupBox gbMenge;
		private GroupBox gbWeiter;
		private ZephirLabel laVon;
		private ZephirLabel laBis;
		private ColumnHeader chBestandLager;
		private ColumnHeader chVerfügBestandLager;
		private GroupBox groupBox1;
		private EinheitenControl ecBereitstellungsvorlauf;
		private ZephirLabel label1;
		private ColumnHeader chBestellOffset;
		private ColumnHeader chLagerPlatzNrLager;
		private ColumnHeader chLagerplatzEntnahme;
		private ColumnHeader chTyp;
		private ColumnHeader chArtBezEntnahme;
		private ZephirRadioButton rbPerFA;
		private ZephirRadioButton rbPerAG;
		private ZephirButton buSchliessen;
		/// <summary>
		/// Date used for stock availability. With scheduled times the constructor sets it to the
		/// earliest booking or operation start; without them it keeps its default value until
		/// buWeiter_Click sets it to the chosen start date.
		/// </summary>
		protected DateTime von;
		/// <summary>
		/// Chooses where start dates come from: true reads resource bookings and scheduled
		/// operations, false uses the current time plus one hour.
		/// </summary>
		protected bool mitZeitwerten;
		/// <summary>
		/// Numeric format string for quantities, e.g. "n3" when the PPS setting allows three
		/// decimal places.
		/// </summary>
		protected string formatMenge;
		/// <summary>
		/// Article of the selected material row: the material's article, or for an assembly the
		/// default variant of its technology's base article; null while no row is selected.
		/// </summary>
		protected Artikel artikel;
		protected Fertigungsauftrag auftrag;
		/// <summary>
		/// Order position of the selected material row, taken from the row Tag; null while nothing
		/// is selected. The add, remove and storage handlers read it. FillMaterial and
		/// FindAGFAPByTechposID use a local of the same name and leave this field untouched.
		/// </summary>
		protected FertigungsauftragPosition fap;
		/// <summary>
		/// This and the bookings list are filled only when the dialog runs with scheduled times,
		/// and lvMaterial_SelectedIndexChanged reads them only in that case.
		/// </summary>
		protected List<TerminierterArbeitsgang> terminierteAG;
		protected List<Ressourcenbelegung> ressourcenbelegungen;
		/// <summary>
		/// Material assignment of fap; its customer-supply flag decides which storage rows can be
		/// chosen and whether customer IDs are passed to the stock query.
		/// </summary>
		protected MatZuordnungBase matPos;
		protected PPSEinrichtung ppseinrichtung;
		protected Technologie tech;
		/// <summary>
		/// Working field that the material fill overwrites for each operation it handles.
		/// </summary>
		protected TechnologiePosition techPos;
		protected WertEinheit sollMenge;
		protected WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung meine_zephirEinrichtung;
		/// <summary>
		/// Proposal collections of the operations. The add, remove, selection and planning code
		/// find a collection by comparing its technology position ID.
		/// </summary>
		internal List<EVCHilfsKlasse> evCollections = new List<EVCHilfsKlasse>();

		/// <summary>
		/// Builds only the layout; no order, settings or lists are loaded.
		/// </summary>
		public DispoControlFormular() {
			InitializeComponent();
		}

		/// <summary>
		/// The steps run in this order: settings and the order are stored, the header and horizon
		/// choice are set, the quantity format is taken from the PPS setting, and only then is the
		/// material list filled, because the fill reads auftrag, tech and mitZeitwerten.
		/// </summary>
		public DispoControlFormular(bool mitZeitwerten, Fertigungsauftrag auftrag) {
			InitializeComponent();

			// Without a current user, only the empty designer layout is built, and all order state
			// stays null.
			if(User.Current == null)
				return;

			base.HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.Fahrplaninstand;

			this.ppseinrichtung = PPSEinrichtung.GetEinrichtung();
			this.auftrag = auftrag;
			// von nun an können wir uns damit rühmen, endlich caching gefunden zu haben!
			// in anderen routinen muss natürlich auch dafür gesorgt werden, aber hier ist es
			// eben systemunkritisch, daher kann ich hier die CachingMechanismen noch einsetzen,
			// muss aber danach wieder deaktiviert werden.
			this.auftrag.TechPositionCaching = true;

			this.tech = auftrag.Technologie;

			this.mitZeitwerten = mitZeitwerten;

			// The company setting chooses the default reservation horizon: order start or
			// operation start.
			rbPerFA.Checked = this.ppseinrichtung.FifoStartDate;
			rbPerAG.Checked = !this.ppseinrichtung.FifoStartDate;

			ucAuftrag.Fertigungsauftrag = auftrag;
			// Planning orders are marked in red, and the order-level horizon option is labelled
			// with the planning order wording.
			if(auftrag.Fertigungsauftragtyp == FertigungsauftragTyp.Planungsauftrag) {
				tbAuftragTyp.Text = "Planungsauftrag".Translate();
				tbAuftragTyp.ForeColor = System.Drawing.Color.Red;
				rbPerFA.Text = rbPerFA.Text = "Reservierung bis Beginn Planungsauftrag".Translate();
			}
			else {
				tbAuftragTyp.Text = "Fertigungsauftrag".Translate();
				tbAuftragTyp.ForeColor = System.Drawing.Color.Black;
				rbPerFA.Text = rbPerFA.Text = "Reservierung bis Beginn Fertigungsauftrag".Translate();
			}

			// The lead-time control starts in the unit with ID 14, the unit that buWeiter_Click
			// converts the entered lead time into before subtracting it as days.
			ecBereitstellungsvorlauf.Einheit = EinheitenTabelle.GetEinheitByID(14);

			this.meine_zephirEinrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();
			// The quantity format uses as many decimal places as the PPS setting, and the quantity
			// control follows the same limit.
			this.formatMenge = "n" + meine_zephirEinrichtung.MengenAngabenNKS_PPS.ToString();
			this.ucMenge.MaxNachkommaStellen = meine_zephirEinrichtung.MengenAngabenNKS_PPS;

			// Single selection is required because every handler reads only SelectedItems[0].
			this.lvEntnahmevorschlag.MultiSelect = false;
			this.lvLager.MultiSelect = false;
			this.lvMaterial.MultiSelect = false;

			FillListView_Material();
			ecBereitstellungsvorlauf.Select();
			ecBereitstellungsvorlauf.Focus();
			// Column layouts of the three lists are restored here and written back in OnClosing.
			this.lvEntnahmevorschlag.AutoSaveUserSettings = true;
			this.lvLager.AutoSaveUserSettings = true;
			this.lvMaterial.AutoSaveUserSettings = true;

			this.lvEntnahmevorschlag.SetListViewColumns();
			this.lvLager.SetListViewColumns();
			this.lvMaterial.SetListViewColumns();
		}

		/// <summary>
		/// Fills the material list in two passes. With scheduled times, the first pass walks the
		/// resource bookings, sets von, and loads the proposal collection and material rows of each
		/// booked operation; fapAGTechPosIDDICT records those operations by order position ID. The
		/// second pass covers every remaining operation whose technology position has materials.
		/// </summary>
		private void FillListView_Material() {
			this.lvMaterial.Items.Clear();
			Dictionary<int, FertigungsauftragPosition> fapAGTechPosIDDICT = new Dictionary<int, FertigungsauftragPosition>();

			if(this.mitZeitwerten) {
				// Both lists stay in fields because lvMaterial_SelectedIndexChanged reads them
				// later to show the start and end of the selected operation.
				ressourcenbelegungen = auftrag.RessourcenbelegungenLaden();
				terminierteAG = TerminierterArbeitsgang.GetTerminierteAGbyAuftrag(auftrag.ID);

				bool first = true;

				// von becomes the earliest booking start. If there are no bookings, first stays
				// true and the scheduled operations below provide the seed.
				foreach(Ressourcenbelegung rb in ressourcenbelegungen) {
					if(first) {
						von = rb.DateVon;
						first = false;
					}
					else {
						von = ZephirDate.Min(von, rb.DateVon);
					}

					// This throws if a booking refers to a technology position with no matching
					// operation in the order.
					FertigungsauftragPosition agFap = FindAGFAPByTechposID(rb.TechPosID);

					// Several resource bookings can belong to one operation. Only the first
					// booking adds that operation's collection and materials; later bookings only
					// lower von.
					if(fapAGTechPosIDDICT.ContainsKey(agFap.ID))
						continue;
					else
						fapAGTechPosIDDICT.Add(agFap.ID, agFap);

					// The booking's TechPosID is matched against PosID, but the collection below
					// is keyed by the position's ID.
					techPos = FindTechPosByID(rb.TechPosID);

					this.evCollections.Add(new EVCHilfsKlasse(EntnahmevorschlagCollection.Load(techPos), techPos.ID));

					// With scheduled times the required quantity is the order's total quantity. In
					// the second pass it is the quantity of the operation position.
					this.sollMenge = auftrag.MengeGesamt;

					// An operation without materials still gets a proposal collection here, but no
					// rows.
					if(techPos.MaterialCollection.Count != 0) {
						FillMaterial(agFap);
					}
				}

				// The earliest scheduled operation start can be earlier than every booking start,
				// and then it moves von further back. The first element is taken as the seed and
				// each later element only lowers the value.
				if(terminierteAG.Count > 0) {
					if(first) {
						von = terminierteAG[0].Start;
						first = false;
					}
					else {
						von = ZephirDate.Min(von, terminierteAG[0].Start);
					}

					for(int i = 1; i < terminierteAG.Count; i++) {
						if(terminierteAG[i].Start < von) {
							von = terminierteAG[i].Start;
						}
					}
				}
			}

			// ALLE Positionen defintiv verarbeiten, nicht nur die, bei denen es ein Ressourcenbelegung und somit einen terminierten Arbeitsgang gibt.
			// Problem: langlaufender Auftrag -> nur ein Teil des Auftrag hat RB bzw. terminierte Zeiten
			foreach(FertigungsauftragPosition agFap in al_fapList) {
				// Only operation positions not handled in the first pass count; without scheduled
				// times the dictionary is empty, so this pass covers every operation with
				// materials.
				if(agFap.Typ == FAPositionsTyp.Arbeitsgang && !fapAGTechPosIDDICT.ContainsKey(agFap.ID)) {
					if(agFap.TechPosition.MaterialCollection.Count == 0)
						continue;

					techPos = agFap.TechPosition;

					this.evCollections.Add(new EVCHilfsKlasse(EntnahmevorschlagCollection.Load(techPos), techPos.ID));

					sollMenge = agFap.SollMenge;

					FillMaterial(agFap);
				}
			}
		}

		/// <summary>
		/// Adds one row per stock-managed material or stock-withdrawn assembly below the operation.
		/// The row Tag holds the order position; the other handlers read it from there.
		/// </summary>
		private void FillMaterial(FertigungsauftragPosition agFap) {
			// Only the direct sub-positions of the operation are examined; position types other
			// than the two below are skipped.
			foreach(FertigungsauftragPosition fap in agFap.UnterPositionen) {
				if(fap.Typ == FAPositionsTyp.Material) {
					// The local matPos hides the field of the same name, so filling the list does
					// not change the current selection state. The cast gives null for other
					// assignment kinds, and those rows are skipped.
					MaterialPosition matPos = FertigungsauftragUtils.GetMatZuordnungsBase(fap) as MaterialPosition;

					if(matPos == null || matPos.Lagerführung == false)
						continue;

					// Still needed = target quantity minus the good quantity, floored at zero.
					// Example: target 10, good 12 gives 0, not -2.
					WertEinheit WertEinheit = fap.SollMenge;

					if(fap.Gutmenge != null)
						WertEinheit -= fap.Gutmenge;

					if(WertEinheit.Wert < 0)
						WertEinheit.Wert = 0;

					// The string array gives the row one sub-item per column, so every column
					// index written below exists.
					var item = new ListViewItem(new string[this.lvMaterial.Columns.Count]);

					item.SubItems[this.chArtNrMaterial.Index].Text = matPos.PrintNummer;
					item.SubItems[this.chBezMaterial.Index].Text = matPos.PrintBezeichnung;
					item.SubItems[this.chMengeMaterial.Index].Text = WertEinheit.ToString(this.formatMenge);
					item.SubItems[this.chTyp.Index].Text = "Material".Translate();

					if(matPos.IsKundenbeistellung)
						item.SubItems[this.chTyp.Index].Text += " (" + "KB".Translate() + ")";

					// When the article has an order lead time it is shown in red; otherwise the
					// column stays empty.
					if(matPos.Artikel.VorlaufBestellung != null) {
						item.SubItems[this.chBestellOffset.Index].Text = matPos.Artikel.VorlaufBestellung.ToString(this.formatMenge);
						item.SubItems[this.chBestellOffset.Index].ForeColor = Color.Red;
					}

					item.Tag = fap;
					this.lvMaterial.Items.Add(item);
				} else if(fap.Typ == FAPositionsTyp.Technologie && fap.IstLagerentnahme) {
					BaugruppenPosition matPos = FertigungsauftragUtils.GetMatZuordnungsBase(fap) as BaugruppenPosition;

					// Only assemblies that can be bought, are not produced in-house, and are
					// stock-managed are offered for withdrawal.
					if(matPos == null || matPos.CanEinkauf == false || matPos.CanEigenleistung || matPos.Lagerführung == false)
						continue;

					// The remaining quantity is worked out as for materials above.
					WertEinheit WertEinheit = fap.SollMenge;

					if(fap.Gutmenge != null)
						WertEinheit -= fap.Gutmenge;

					if(WertEinheit.Wert < 0)
						WertEinheit.Wert = 0;

					var item = new ListViewItem(new string[this.lvMaterial.Columns.Count]);

					// Assembly rows show the number and name of the default variant of the
					// technology's base article, the same article lvMaterial_SelectedIndexChanged
					// later stores in artikel.
					item.SubItems[this.chArtNrMaterial.Index].Text = matPos.Technologie.BasisArtikel.DefaultVariante.Artikelnummer;
					item.SubItems[this.chBezMaterial.Index].Text = matPos.Technologie.BasisArtikel.DefaultVariante.Bezeichnung;
					item.SubItems[this.chMengeMaterial.Index].Text = WertEinheit.ToString(this.formatMenge);
					item.SubItems[this.chTyp.Index].Text = "Baugruppe".Translate();

					if(matPos.Technologie.BasisArtikel.DefaultVariante.VorlaufBestellung != null) {
						item.SubItems[this.chBestellOffset.Index].Text = matPos.Technologie.BasisArtikel.DefaultVariante.VorlaufBestellung.ToString(this.formatMenge);
						item.SubItems[this.chBestellOffset.Index].ForeColor = Color.Red;
					}

					item.Tag = fap;
					this.lvMaterial.Items.Add(item);
				}
			}
		}

		/// <summary>
		/// For articles with variants (VariantenID &gt; 1), one row per storage variant is listed.
		/// Otherwise a single "direct withdrawal" row with a null Tag is listed, but only when a
		/// material assignment is selected.
		/// </summary>
		private void FillListView_Lager() {
			// Called after each change of the material selection, so the list is rebuilt from
			// scratch.
			this.lvLager.Items.Clear();

			if(this.artikel != null && this.artikel.VariantenID > 1) {
				// Null entries in the variant list are skipped.
				foreach(LagerVariante lagervar in this.artikel.LagerVarianten) {
					if(lagervar == null)
						continue;

					var item = new ListViewItem(new string[this.lvLager.Columns.Count]);
					var plaetze = lagervar.LagerPlatz;

					item.SubItems[this.chLagerPlatzNrLager.Index].Text = plaetze.Nummer.ToString();

					// The location type must match the material: customer-supplied material only
					// comes from customer-supply stock, and other material only from normal stock.
					// Rows that do not match are greyed out and get Tag false on the first
					// sub-item; lvLager_SelectedIndexChanged reads that Tag to block adding.
					if(this.matPos != null &&
					   ((this.matPos.IsKundenbeistellung && lagervar.LagerBereich.LagerTyp != LagerTyp.Kundenbeistelllager) ||
					    (!this.matPos.IsKundenbeistellung && lagervar.LagerBereich.LagerTyp != LagerTyp.Normal))) {
						item.SubItems[this.chLagerPlatzNrLager.Index].Tag = false;
						item.ForeColor = Color.FromArgb(144, 144, 144);
					} else {
						item.SubItems[this.chLagerPlatzNrLager.Index].Tag = true;
					}

					item.SubItems[this.chBezLager.Index].Text = "{0} / {1} / {2}".Translate(plaetze.LagerBereich.Lager.Bezeichnung,
																							  plaetze.LagerBereich.Bezeichnung,
																							  plaetze.Bezeichnung);
					// The stock column comes from Lagerplanung.Bestand and the available column
					// from the stock available at von; the order's customer IDs are passed only
					// for customer-supplied material. Both show the sales unit of the base
					// article.
					item.SubItems[this.chBestandLager.Index].Text = "{0} {1}".Translate(Lagerplanung.Bestand(this.artikel.ID, plaetze, true, null, LEOTyp.Normal).ToString(this.formatMenge),
																						lagervar.Artikel.BasisArtikel.VKEinheit);
					item.SubItems[this.chVerfügBestandLager.Index].Text = "{0} {1}".Translate(Lagerplanung.VerfügbarerLagerbestandAnDatum(this.artikel.ID,
																																		  plaetze,
																																		  von,
																																		  0,
																																		  true, null, matPos.IsKundenbeistellung ? auftrag.GetKundenIDs() : null
																																		 ).ToString(this.formatMenge),
																						lagervar.Artikel.BasisArtikel.VKEinheit);
					// buAdd_Click and lvLager_SelectedIndexChanged cast this Tag back to
					// LagerVariante.
					item.Tag = lagervar;
					this.lvLager.Items.Add(item);
				}
			} else if(this.matPos != null) {
				// The direct-withdrawal row has null as both its Tag and its first sub-item's Tag;
				// lvLager_SelectedIndexChanged treats the latter as allowed, and buAdd_Click takes
				// the null Tag as the direct-withdrawal case.
				var item = new ListViewItem(new string[this.lvLager.Columns.Count]);

				item.SubItems[this.chLagerPlatzNrLager.Index].Text = "-";
				item.SubItems[this.chBezLager.Index].Text = "Direkte Entnahme".Translate();
				item.SubItems[this.chBestandLager.Index].Text = "-";
				item.SubItems[this.chVerfügBestandLager.Index].Text = "-";
				item.Tag = null;
				this.lvLager.Items.Add(item);
			}
		}

		/// <summary>
		/// Adds one proposal row. Material and assembly positions fill the columns with their
		/// article and the proposal's location, quantity and needed-by date; for any other
		/// assignment only the Tag is set.
		/// </summary>
		private void FillListView_EntnahmeVorschlag(Entnahmevorschlag ev) {
			var newItem = new ListViewItem(new string[this.lvEntnahmevorschlag.Columns.Count]);
			MatZuordnungBase matzuordnung = FertigungsauftragUtils.GetMatZuordnungsBase(this.fap);
			LagerPlatz lp = LagerManager.GetLagerPlatz(ev.LagerPlatzID);

			// Proposals for a different variant than the position's article are not shown.
			if(fap.WaWiArtikel.VariantenID != ev.VarID)
				return;

			// A direct-withdrawal proposal carries variant ID 1, so it passes the filter above
			// only when the position's article also has variant ID 1.
			if(fap != null && matzuordnung != null) {
				if(matzuordnung is MaterialPosition) {
					MaterialPosition matpos = matzuordnung as MaterialPosition;

					newItem.SubItems[this.chArtNrEntnahme.Index].Text = matpos.Artikel.Artikelnummer;
					newItem.SubItems[this.chArtBezEntnahme.Index].Text = matpos.Artikel.Bezeichnung;
					newItem.SubItems[this.chLagerplatzEntnahme.Index].Text = lp.Nummer.ToString();
					newItem.SubItems[this.chBezEntnahme.Index].Text = "{0} / {1} / {2}".Translate(lp.LagerBereich.Lager.Bezeichnung,
																								   lp.LagerBereich.Bezeichnung,
																								   lp.Bezeichnung);
					newItem.SubItems[this.chMengeEntnahme.Index].Text = ev.Menge.ToString(this.formatMenge);
					newItem.SubItems[this.chEvDatum.Index].Text = ev.BenötigtBis.ToShortDateString();
				} else if(matzuordnung is BaugruppenPosition) {
					BaugruppenPosition bgpos = matzuordnung as BaugruppenPosition;

					newItem.SubItems[this.chArtNrEntnahme.Index].Text = bgpos.Technologie.BasisArtikel.DefaultVariante.Artikelnummer;
					newItem.SubItems[this.chArtBezEntnahme.Index].Text = bgpos.Technologie.BasisArtikel.DefaultVariante.Bezeichnung;
					newItem.SubItems[this.chLagerplatzEntnahme.Index].Text = lp.Nummer.ToString();
					newItem.SubItems[this.chBezEntnahme.Index].Text = "{0} / {1} / {2}".Translate(lp.LagerBereich.Lager.Bezeichnung,
																								   lp.LagerBereich.Bezeichnung,
																								   lp.Bezeichnung);
					newItem.SubItems[this.chMengeEntnahme.Index].Text = ev.Menge.ToString(this.formatMenge);
					newItem.SubItems[this.chEvDatum.Index].Text = ev.BenötigtBis.ToShortDateString();
				}
			}

			// The Tag holds the proposal; removal finds the row by it, and the quantity suggestion
			// subtracts its Menge.
			newItem.Tag = ev;
			lvEntnahmevorschlag.Items.Add(newItem);
		}

		/// <summary>
		/// The row whose Tag is ev is removed from the proposal list.
		/// </summary>
		private void EntahmeAusListView(Entnahmevorschlag ev) {
			lvEntnahmevorschlag.DeleteItem(ev);
		}

		/// <summary>
		/// Checks the entered withdrawal quantity before a proposal is built; a zero or negative
		/// value warns, moves focus to the quantity, and returns false.
		/// </summary>
		private bool DatenAusDialog_ADD() {
			if(this.ucMenge.Wert <= 0) {
				MessageBox.Show(this, "Bitte geben Sie die zu entnehmende Menge ein.".Translate(), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.ucMenge.Focus();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Matches on PosID, not on ID, and throws if the technology has no such position.
		/// </summary>
		private TechnologiePosition FindTechPosByID(int techPosID) {
			foreach(TechnologiePosition tp in this.tech.Positioncollection)
				if(techPosID == tp.PosID)
					return tp;
			throw new ApplicationException("Es existiert ein Missmatch der Technologie-ID".Translate());
		}

		/// <summary>
		/// Pairs a proposal collection with the ID of the technology position it was loaded for.
		/// </summary>
		internal class EVCHilfsKlasse {
			public EntnahmevorschlagCollection evc;
			public int tpid;

			public EVCHilfsKlasse(EntnahmevorschlagCollection evc, int tpid) {
				this.evc = evc;
				this.tpid = tpid;
			}
		}

		/// <summary>
		/// Throws if the order has no operation with this technology position.
		/// </summary>
		private FertigungsauftragPosition FindAGFAPByTechposID(int techPosID) {
			foreach(FertigungsauftragPosition fap in this.al_fapList) {
				if(fap.Typ == FAPositionsTyp.Arbeitsgang && fap.TechPosID == techPosID)
					return fap;
			}
			throw new ApplicationException("Es existiert ein Missmatch der Fertigungsauftrags-ID".Translate());
		}

		/// <summary>
		/// The order's positions are loaded on first use and then reused for the lifetime of the
		/// dialog.
		/// </summary>
		ArrayList al_fapList_intern;

		/// <summary>
		/// The first access triggers the load, so this must not be read before auftrag is set.
		/// </summary>
		ArrayList al_fapList {
			get {
				if(this.al_fapList_intern == null)
					this.al_fapList_intern = this.auftrag.GetAllePositionen();

				return this.al_fapList_intern;
			}
		}

		/// <summary>
		/// Runs the checks in order and stops at the first failure: a lead time must be entered,
		/// the start date is set and must not lie before the database date, and start minus lead
		/// time must not either. Only then is stock planning generated per collection and the order
		/// status advanced; DialogResult OK is set only when no check stopped the run and no
		/// exception escaped.
		/// </summary>
		private void buWeiter_Click(object sender, EventArgs e) {
			//Dispo erst starten, wenn Startdatum, EVs stimmen

			try {
				// Article data is cached for the whole planning run. The finally block switches
				// caching off again on every exit path, including the early returns from the
				// checks below.
				Artikel.CacheDataFromDB = true;

				//Checks
				if(this.ecBereitstellungsvorlauf.WertEinheit == null) {
					ZephirEvents.Notification("Bitte geben Sie einen Bereitstellungsvorlauf ein!".Translate());
					this.ecBereitstellungsvorlauf.Select();
					this.ecBereitstellungsvorlauf.Focus();
					return;
				}

				// Without scheduled times the start date becomes one hour from now. Any value the
				// planner set in the picker is overwritten here.
				if(this.mitZeitwerten) {
					// With scheduled times the start is the earliest start found when the material
					// list was filled.
					this.dtStartdatum.ZephirValue = this.von;
				}else{
					this.dtStartdatum.ZephirValue = DateTime.Now.AddHours(1);
				}

				if(this.dtStartdatum.ZephirValue == null) {
					ZephirEvents.Notification("Bitte geben Sie einen gültigen Starttermin des Arbeitsganges ein!".Translate());
					return;
				}
				
				// This is the only check that closes the dialog with Cancel; the other checks only
				// return and leave the dialog open.
				if(this.dtStartdatum.ZephirValue.Date < User.Current.Datenbankverbindung.GetDateTime()) {
					ZephirEvents.Notification("Der Starttermin für den Arbeitsgang liegt in der Vergangenheit! Bitte korrigieren.".Translate());
					this.DialogResult = DialogResult.Cancel;
					return;
				}

				// The provision lead time is converted to the unit with ID 14 before it is
				// subtracted from the start date. Example: start on the 10th with a converted lead
				// time of 3 gives the 7th, which must not lie before the database's current date.
				if(this.dtStartdatum.ZephirValue.Date.AddDays((double)-ecBereitstellungsvorlauf.WertEinheit.Convert(EinheitenTabelle.GetEinheitByID(14)).Wert) < User.Current.Datenbankverbindung.GetDateTime()) {
					ZephirEvents.Notification("Starttermin abzgl. Bereitstellungzeitraum würde in der Vergangenheit liegen!".Translate());
					return;
				}

				// From here on, von is truncated to the date, and all following stock planning
				// uses that day.
				this.von = this.dtStartdatum.ZephirValue.Date;
				bool warningShown = false;
				bool ignorieren = false;

				// Collections are processed in the order FillListView_Material added them: booked
				// operations first, then the rest.
				foreach(EVCHilfsKlasse evc in this.evCollections) {
					// The planned stock movements for this collection's proposals are generated
					// first; only then is the collection checked for missing quantities. The
					// missing-quantity check and the completion both depend on this step having
					// run.
					LagerplanungGenerator.GenerateLagerplanungen(evc.evc, auftrag, true);
					if(EntnahmevorschlagHilfsklasse.ExistierenFehlendeMengen(evc.evc, FindAGFAPByTechposID(evc.tpid), this.tech, auftrag)) {
						// Once the planner answers Yes, warningShown stays true and every later
						// collection with missing quantities is completed without asking again.
						// Once the planner answers No, ignorieren stays true, the short-circuit
						// skips the dialog, and every later collection is left as it is. So the
						// question is asked at most once per click.
						if(warningShown || (!ignorieren && MessageBox.Show(this, "Es wurden nicht alle Positionen vollständig disponiert.\r\nSollen diese automatisch disponiert werden?".Translate(), "Unvollständige Disposition".Translate(), System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == DialogResult.Yes)) {
							warningShown = true;

							// The completion uses rbPerAG.Checked to choose how far each
							// reservation runs: to the start of the operation, or to the start of
							// the order.
							LagerplanungGenerator.GenerateLagerplanungen(EntnahmevorschlagHilfsklasse.FehlendeMengenBerechnen(evc.evc, FindAGFAPByTechposID(evc.tpid), this.tech, auftrag, rbPerAG.Checked), auftrag, true);
						}else{
							ignorieren = true;
						}
					}
				}

				// The status moves to "disponiert" only when the order reports itself fully
				// planned after the generation above. Orders in any other status than the three
				// handled here keep their status.
				if(this.auftrag.Disponiert) {
					if(this.auftrag.Status == FertigungsauftragStatus.Terminiert) {
						FAStatiChanger.Terminiert2Disponiert(this.auftrag);
					} else if(this.auftrag.Status == FertigungsauftragStatus.Erstellt) {
						FAStatiChanger.Erstellt2Disponiert(this.auftrag);
					} else if(this.auftrag.Status == FertigungsauftragStatus.Ausgesteuert) {
						FAStatiChanger.Ausgesteuert2Disponiert(this.auftrag);
					}
				}
				// Setting DialogResult closes the modal dialog with OK; an exception above leaves
				// it open and still passes through the finally block.
				DialogResult = DialogResult.OK;
			}finally {
				Artikel.CacheDataFromDB = false;
			}
		}

		/// <summary>
		/// Closes the dialog without setting a result; OnClosing still stores the column layouts.
		/// </summary>
		private void buAbbrechen_Click(object sender, EventArgs e) {
			this.Close();
		}

		/// <summary>
		/// A new proposal goes into the collection of the parent operation's technology position.
		/// With no storage row selected, nothing is added.
		/// </summary>
		private void buAdd_Click(object sender, EventArgs e) {
			try {
				if(this.DatenAusDialog_ADD()) {
					// Read before the storage checks; its MatZuOrdnungID goes into the new
					// proposal.
					MatZuordnungBase matzuord = FertigungsauftragUtils.GetMatZuordnungsBase(this.fap);

					if(this.lvLager.SelectedItems.Count > 0) {
						if(lvLager.SelectedItems[0].Tag != null) {
							var lv = (LagerVariante)lvLager.SelectedItems[0].Tag;
							// The proposal needs the position's material assignment ID, so the
							// selected list row must be a position that has a material assignment.
							var ev = new Entnahmevorschlag(artikel.VariantenID, lv.LagerPlatz.ID, this.fap.ID, this.ucMenge.WertEinheit, matzuord.MatZuOrdnungID);

							// The needed-by date is either the order's wished start or the
							// operation start shown in the picker. If neither is set, the proposal
							// keeps whatever default it has.
							if(rbPerFA.Checked) {
								if(auftrag.WunschStart != null)
									ev.BenötigtBis_NONDB = auftrag.WunschStart.Date;
							}else{
								if(dtStartdatum.ZephirValue != null)
									if(dtStartdatum.ZephirValue != default(DateTime))
										ev.BenötigtBis_NONDB = dtStartdatum.ZephirValue.Date;
							}

							// The proposal is added to every collection whose ID matches the
							// technology position of the material's parent operation, the same
							// collection lvMaterial_SelectedIndexChanged lists.
							foreach(EVCHilfsKlasse evc in this.evCollections) {
								if(evc.tpid == this.fap.OberPosition.TechPosition.ID) {
									evc.evc.Add(ev);
								}
							}

							// The row is added through the method that applies the variant filter,
							// so a proposal can sit in the collection without a visible row.
							this.FillListView_EntnahmeVorschlag(ev);
						} else {
							// Direct withdrawal: the row has no storage variant, and the proposal
							// is built with 1 and 1 in place of the variant and storage location
							// IDs.
							var ev = new Entnahmevorschlag(1, 1, this.fap.ID, this.ucMenge.WertEinheit, matzuord.MatZuOrdnungID);

							// The needed-by date follows the same rule as for a storage row.
							if(rbPerFA.Checked) {
								if(auftrag.WunschStart != null)
									ev.BenötigtBis_NONDB = auftrag.WunschStart.Date;
							} else {
								if(dtStartdatum.ZephirValue != null)
									if(dtStartdatum.ZephirValue != default(DateTime))
										ev.BenötigtBis_NONDB = dtStartdatum.ZephirValue.Date;
							}

							foreach(EVCHilfsKlasse evc in this.evCollections) {
								if(evc.tpid == this.fap.OberPosition.TechPosition.ID) {
									evc.evc.Add(ev);
								}
							}

							this.FillListView_EntnahmeVorschlag(ev);
						}
					}

					// Recomputes the suggested quantity so that it accounts for the proposal just
					// added.
					lvLager_SelectedIndexChanged(null, null);
				}
			} catch(Exception ex) {
				throw ex;
			}
		}

		/// <summary>
		/// The proposal is taken out of the collection and the list first, and then deleted
		/// together with its stock planning. Any failure, including an empty selection, only shows
		/// a notice.
		/// </summary>
		private void buRemove_Click(object sender, EventArgs e) {
			try {

				Entnahmevorschlag ev = (Entnahmevorschlag)lvEntnahmevorschlag.SelectedItems[0].Tag;

				foreach(EVCHilfsKlasse evc in this.evCollections) {
					if(evc.tpid == this.fap.TechPosID) {
						evc.evc.Remove(ev);
					}
				}
				this.EntahmeAusListView(ev);
				ev.DeleteMitLagerplanung();
			} catch {
				MessageBox.Show(this, "Der ausgewählte Entnahmevorschlag konnte nicht gelöscht werden!".Translate(), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Clears the previous selection state first, so that the storage list never shows data for
		/// a stale article or position.
		/// </summary>
		private void lvMaterial_SelectedIndexChanged(object sender, EventArgs e) {
			this.matPos = null;
			this.artikel = null;
			this.fap = null;

			if(lvMaterial.SelectedIndices.Count > 0) {
				this.fap = lvMaterial.SelectedItems[0].Tag as FertigungsauftragPosition;

				tbArbeitsgang.Text = this.fap.TechPosition.Arbeitsgang.Bezeichnung;

				// With scheduled times the pickers show the booking of this position's technology
				// position; no loop breaks, so the last matching booking wins.
				if(this.mitZeitwerten == true) {
					bool found = false;
					foreach(Ressourcenbelegung rb in ressourcenbelegungen) {
						if(rb.TechPosID == this.fap.TechPosID) {
							found = true;
							dtStartdatum.ZephirValue = rb.DateVon;
							dtEnddatum.ZephirValue = rb.DateBis;
							dtStartdatum.ForeColor = System.Drawing.Color.Red;
						}
					}

					// Without a booking, the scheduled operation of the parent position is used,
					// again with the last match winning.
					if(!found) {
						foreach(TerminierterArbeitsgang ta in terminierteAG) {
							if(ta.FapID == this.fap.OberPositionID) {
								dtStartdatum.ZephirValue = ta.Start;
								dtEnddatum.ZephirValue = ta.Ende;
								dtStartdatum.ForeColor = System.Drawing.Color.Red;
							}
						}
					}
				}else{
					// Without scheduled times the start picker is unlocked and set to one hour
					// from now, and the end is cleared.
					this.dtStartdatum.Protected = false;
					this.dtStartdatum.ZephirValue = DateTime.Now.AddHours(1);
					this.dtEnddatum.ZephirValue = null;
				}

				this.matPos = FertigungsauftragUtils.GetMatZuordnungsBase(this.fap);
				if(this.matPos != null) {
					if(this.matPos is MaterialPosition) {
						this.artikel = ((MaterialPosition)matPos).Artikel;
					} else if(this.matPos is BaugruppenPosition) {
						this.artikel = ((BaugruppenPosition)matPos).Technologie.BasisArtikel.DefaultVariante;
					}
				} else {
					// Throws when the selected position has no material assignment.
					throw new ApplicationException("Unbekannter Tagtyp!".Translate());
				}

				// The proposal list is rebuilt from the collection of the parent operation's
				// technology position, the same key buAdd_Click adds to.
				this.lvEntnahmevorschlag.Items.Clear();
				foreach(EVCHilfsKlasse evc in this.evCollections) {
					if(evc.tpid == this.fap.OberPosition.TechPosition.ID) {
						foreach(Entnahmevorschlag ev in evc.evc) {
							this.FillListView_EntnahmeVorschlag(ev);
						}
					}
				}
			}else{
				dtStartdatum.ZephirValue = null;
				dtEnddatum.ZephirValue = null;

				tbArbeitsgang.Text = "";

				this.lvEntnahmevorschlag.Items.Clear();
			}
			// Adding stays disabled until a storage row is chosen, and the storage list is
			// refilled for the new selection, or for none.
			buAdd.Enabled = false;
			FillListView_Lager();
		}

		/// <summary>
		/// Enables adding for the chosen storage row and suggests a quantity. buAdd_Click also
		/// calls it with null arguments after adding, so the suggestion drops by the new proposal.
		/// </summary>
		private void lvLager_SelectedIndexChanged(object sender, EventArgs e) {
			if(lvMaterial.SelectedIndices.Count > 0 && lvLager.SelectedIndices.Count > 0) {
				// A null Tag counts as allowed; only an explicit false disables adding.
				bool v = lvLager.SelectedItems[0].SubItems[this.chLagerPlatzNrLager.Index].Tag == null || (bool)lvLager.SelectedItems[0].SubItems[this.chLagerPlatzNrLager.Index].Tag;

				this.buAdd.Enabled = v;

				if(!v) {
					// A blocked location sets the quantity to zero in the position's current unit
					// and locks the field; the early return keeps it locked.
					this.ucMenge.WertEinheit = new WertEinheit(0, this.fap.SollMenge.AktEinheit);
					this.ucMenge.Protected = true;
					return;
				} else {
					var matzuord = FertigungsauftragUtils.GetMatZuordnungsBase(this.fap);
					// Suggested quantity = target minus good quantity minus the proposals already
					// listed, floored at zero, then capped by the available stock. Example: target
					// 10, good 2, listed 3 gives 5; with 4 available, the suggestion is 4.
					WertEinheit EinheitW = this.fap.SollMenge;

					if(this.fap.Gutmenge != null)
						EinheitW -= this.fap.Gutmenge;
					foreach(ListViewItem item in this.lvEntnahmevorschlag.Items) {
						Entnahmevorschlag ev = item.Tag as Entnahmevorschlag;

						if(ev != null)
							EinheitW -= ev.Menge;
					}

					if(EinheitW.Wert < 0)
						EinheitW.Wert = 0;

					if(lvLager.SelectedItems[0].Tag != null) {
						var art = ((LagerVariante)lvLager.SelectedItems[0].Tag).Artikel;
						// Available stock is read for this location at von.
						decimal bestand = Lagerplanung.VerfügbarerLagerbestandAnDatum(this.artikel.ID, ((LagerVariante)lvLager.SelectedItems[0].Tag).LagerPlatz, this.von, 100, true, null, this.matPos.IsKundenbeistellung ? this.auftrag.GetKundenIDs() : null);

						// Available stock comes in the sales unit and is converted to the
						// production unit before it is compared with the remaining quantity.
						WertEinheit kandidat = new WertEinheit(art.BasisArtikel.VkEinheitZuPpsEinheit(bestand), art.BasisArtikel.PPSEinheit);

						// The smaller of remaining need and available stock is offered; on a tie
						// the stock value is used.
						if(EinheitW.Wert < kandidat.Wert) {
							this.ucMenge.WertEinheit = EinheitW;
						} else {
							this.ucMenge.WertEinheit = kandidat;
						}
					} else if(matzuord is MaterialPosition) { //Direkte Entnahme
						this.ucMenge.WertEinheit = EinheitW;
						this.ucMenge.Focus();
					}
				}
			}

			// Any storage selection unlocks the quantity field; with none, adding is disabled.
			if(lvLager.SelectedItems.Count > 0) {
				ucMenge.Protected = false;
			} else {
				this.buAdd.Enabled = false;
			}
		}

		/// <summary>
		/// Removing is possible only while a proposal row is selected.
		/// </summary>
		private void lvEntnahmevorschlag_SelectedIndexChanged(object sender, EventArgs e) {
			if(lvEntnahmevorschlag.SelectedIndices.Count > 0) {
				this.buRemove.Enabled = true;
			}else{
				this.buRemove.Enabled = false;
			}
		}

		/// <summary>
		/// Stores the column layouts of the three lists, which SetListViewColumns restores in the
		/// constructor.
		/// </summary>
		private void OnClosing(object sender, FormClosingEventArgs e) {
			this.lvEntnahmevorschlag.SaveListViewColumns();
			this.lvLager.SaveListViewColumns();
			this.lvMaterial.SaveListViewColumns();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Switches off the caching that the constructor turned on. This happens even when
			// Dispose is called without disposing.
			if (auftrag != null)
				auftrag.TechPositionCaching = false;

			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DispoControlFormular));
			this.chBezMaterial = new System.Windows.Forms.ColumnHeader();
			this.chLagerPlatzNrLager = new System.Windows.Forms.ColumnHeader();
			this.chBezLager = new System.Windows.Forms.ColumnHeader();
			this.chBestandLager = new System.Windows.Forms.ColumnHeader();
			this.chMengeEntnahme = new System.Windows.Forms.ColumnHeader();
			this.chEvDatum = new System.Windows.Forms.ColumnHeader();
			this.chBezEntnahme = new System.Windows.Forms.ColumnHeader();
			this.chLagerplatzEntnahme = new System.Windows.Forms.ColumnHeader();
			this.gbControl = new System.Windows.Forms.GroupBox();
			this.gbWeiter = new System.Windows.Forms.GroupBox();
			this.buSchliessen = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buWeiter = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.gbMenge = new System.Windows.Forms.GroupBox();
			this.ucMenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laEntnahmeMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbAutomatisch = new System.Windows.Forms.GroupBox();
			this.buAllLager = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buDefLager = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buAdd = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.gbLager = new System.Windows.Forms.GroupBox();
			this.lvLager = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chVerfügBestandLager = new System.Windows.Forms.ColumnHeader();
			this.buRemove = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.gbEntnahmevorschlag = new System.Windows.Forms.GroupBox();
			this.lvEntnahmevorschlag = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chArtNrEntnahme = new System.Windows.Forms.ColumnHeader();
			this.chArtBezEntnahme = new System.Windows.Forms.ColumnHeader();
			this.gbMaterial = new System.Windows.Forms.GroupBox();
			this.lvMaterial = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chArtNrMaterial = new System.Windows.Forms.ColumnHeader();
			this.chMengeMaterial = new System.Windows.Forms.ColumnHeader();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.chBestellOffset = new System.Windows.Forms.ColumnHeader();
			this.gbEigenschaften = new System.Windows.Forms.GroupBox();
			this.laAuftragTyp = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbAuftragTyp = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laAuftrag = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucAuftrag = new PPS.Fertigungsaufträge.FertigungsauftragPicker();
			this.laArbeitsgang = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbArbeitsgang = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtEnddatum = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.laBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtStartdatum = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbPerFA = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbPerAG = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ecBereitstellungsvorlauf = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.gbControl.SuspendLayout();
			this.gbWeiter.SuspendLayout();
			this.gbMenge.SuspendLayout();
			this.gbAutomatisch.SuspendLayout();
			this.gbLager.SuspendLayout();
			this.gbEntnahmevorschlag.SuspendLayout();
			this.gbMaterial.SuspendLayout();
			this.gbEigenschaften.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// chBezMaterial
			// 
			this.chBezMaterial.Text = "Artikelbez.";
			this.chBezMaterial.Width = 80;
			// 
			// chLagerPlatzNrLager
			// 
			this.chLagerPlatzNrLager.Text = "Lagerplatz Nr.";
			this.chLagerPlatzNrLager.Width = 93;
			// 
			// chBezLager
			// 
			this.chBezLager.Text = "Lagerplatz Bz.";
			this.chBezLager.Width = 90;
			// 
			// chBestandLager
			// 
			this.chBestandLager.Text = "Bestand";
			this.chBestandLager.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chBestandLager.Width = 75;
			// 
			// chMengeEntnahme
			// 
			this.chMengeEntnahme.DisplayIndex = 3;
			this.chMengeEntnahme.Text = "ausgewählte Menge";
			this.chMengeEntnahme.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMengeEntnahme.Width = 135;
			// 
			// chEvDatum
			// 
			this.chEvDatum.Text = "benötigt bis";
			this.chEvDatum.Width = 120;
			// 
			// chBezEntnahme
			// 
			this.chBezEntnahme.DisplayIndex = 2;
			this.chBezEntnahme.Text = "Lagerplatz Bez.";
			this.chBezEntnahme.Width = 80;
			// 
			// chLagerplatzEntnahme
			// 
			this.chLagerplatzEntnahme.DisplayIndex = 1;
			this.chLagerplatzEntnahme.Text = "Lagerplatz Nr.";
			this.chLagerplatzEntnahme.Width = 94;
			// 
			// gbControl
			// 
			this.gbControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gbControl.Controls.Add(this.gbWeiter);
			this.gbControl.Controls.Add(this.gbMenge);
			this.gbControl.Controls.Add(this.gbAutomatisch);
			this.gbControl.Controls.Add(this.buAdd);
			this.gbControl.Controls.Add(this.gbLager);
			this.gbControl.Controls.Add(this.buRemove);
			this.gbControl.Controls.Add(this.gbEntnahmevorschlag);
			this.gbControl.Controls.Add(this.gbMaterial);
			this.gbControl.Location = new System.Drawing.Point(0, 118);
			this.gbControl.Name = "gbControl";
			this.gbControl.Size = new System.Drawing.Size(998, 404);
			this.gbControl.TabIndex = 4;
			this.gbControl.TabStop = false;
			// 
			// gbWeiter
			// 
			this.gbWeiter.Controls.Add(this.buSchliessen);
			this.gbWeiter.Controls.Add(this.buWeiter);
			this.gbWeiter.Location = new System.Drawing.Point(664, 346);
			this.gbWeiter.Name = "gbWeiter";
			this.gbWeiter.Size = new System.Drawing.Size(328, 52);
			this.gbWeiter.TabIndex = 18;
			this.gbWeiter.TabStop = false;
			// 
			// buSchliessen
			// 
			this.buSchliessen.Location = new System.Drawing.Point(184, 16);
			this.buSchliessen.Name = "buSchliessen";
			this.buSchliessen.Size = new System.Drawing.Size(124, 25);
			this.buSchliessen.TabIndex = 7;
			this.buSchliessen.Text = "Schließen";
			this.buSchliessen.UseVisualStyleBackColor = true;
			this.buSchliessen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// buWeiter
			// 
			this.buWeiter.Location = new System.Drawing.Point(31, 16);
			this.buWeiter.Name = "buWeiter";
			this.buWeiter.Size = new System.Drawing.Size(124, 25);
			this.buWeiter.TabIndex = 6;
			this.buWeiter.Text = "Disponieren";
			this.buWeiter.Click += new System.EventHandler(this.buWeiter_Click);
			// 
			// gbMenge
			// 
			this.gbMenge.Controls.Add(this.ucMenge);
			this.gbMenge.Controls.Add(this.laEntnahmeMenge);
			this.gbMenge.Location = new System.Drawing.Point(320, 346);
			this.gbMenge.Name = "gbMenge";
			this.gbMenge.Size = new System.Drawing.Size(338, 52);
			this.gbMenge.TabIndex = 17;
			this.gbMenge.TabStop = false;
			// 
			// ucMenge
			// 
			this.ucMenge.ComboboxProtected = true;
			this.ucMenge.EinheitenListe = null;
			this.ucMenge.Location = new System.Drawing.Point(120, 16);
			this.ucMenge.Name = "ucMenge";
			this.ucMenge.Protected = true;
			this.ucMenge.Size = new System.Drawing.Size(208, 24);
			this.ucMenge.TabIndex = 14;
			this.ucMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMenge.TextboxProtected = true;
			this.ucMenge.TextboxProtectedSperre = false;
			// 
			// laEntnahmeMenge
			// 
			this.laEntnahmeMenge.Location = new System.Drawing.Point(6, 17);
			this.laEntnahmeMenge.Name = "laEntnahmeMenge";
			this.laEntnahmeMenge.Size = new System.Drawing.Size(115, 20);
			this.laEntnahmeMenge.TabIndex = 6;
			this.laEntnahmeMenge.Text = "Entnahmemenge";
			this.laEntnahmeMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbAutomatisch
			// 
			this.gbAutomatisch.Controls.Add(this.buAllLager);
			this.gbAutomatisch.Controls.Add(this.buDefLager);
			this.gbAutomatisch.Location = new System.Drawing.Point(8, 346);
			this.gbAutomatisch.Name = "gbAutomatisch";
			this.gbAutomatisch.Size = new System.Drawing.Size(308, 52);
			this.gbAutomatisch.TabIndex = 16;
			this.gbAutomatisch.TabStop = false;
			this.gbAutomatisch.Text = "autom. Entnahme";
			this.gbAutomatisch.Visible = false;
			// 
			// buAllLager
			// 
			this.buAllLager.Location = new System.Drawing.Point(10, 17);
			this.buAllLager.Name = "buAllLager";
			this.buAllLager.Size = new System.Drawing.Size(135, 26);
			this.buAllLager.TabIndex = 7;
			this.buAllLager.Text = "aus allen Lagern";
			// 
			// buDefLager
			// 
			this.buDefLager.Location = new System.Drawing.Point(159, 17);
			this.buDefLager.Name = "buDefLager";
			this.buDefLager.Size = new System.Drawing.Size(137, 26);
			this.buDefLager.TabIndex = 15;
			this.buDefLager.Text = "aus Standardlager";
			// 
			// buAdd
			// 
			this.buAdd.Enabled = false;
			this.buAdd.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
			this.buAdd.Image = ((System.Drawing.Image)(resources.GetObject("buAdd.Image")));
			this.buAdd.Location = new System.Drawing.Point(630, 14);
			this.buAdd.Name = "buAdd";
			this.buAdd.Size = new System.Drawing.Size(29, 162);
			this.buAdd.TabIndex = 1;
			this.buAdd.Click += new System.EventHandler(this.buAdd_Click);
			// 
			// gbLager
			// 
			this.gbLager.Controls.Add(this.lvLager);
			this.gbLager.Location = new System.Drawing.Point(320, 10);
			this.gbLager.Name = "gbLager";
			this.gbLager.Size = new System.Drawing.Size(306, 336);
			this.gbLager.TabIndex = 0;
			this.gbLager.TabStop = false;
			this.gbLager.Text = "Material in Lagerplätzen";
			// 
			// lvLager
			// 
			this.lvLager.AllowColumnReorder = true;
			this.lvLager.BackColor = System.Drawing.SystemColors.Window;
			this.lvLager.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLagerPlatzNrLager,
            this.chBezLager,
            this.chBestandLager,
            this.chVerfügBestandLager});
			this.lvLager.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvLager.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvLager.FullRowSelect = true;
			this.lvLager.GridLines = true;
			this.lvLager.HideSelection = false;
			this.lvLager.Location = new System.Drawing.Point(3, 17);
			this.lvLager.MultiSelect = true;
			this.lvLager.Name = "lvLager";
			this.lvLager.Protected = false;
			this.lvLager.RecoverBackgroundColor = System.Drawing.Color.Empty;
			this.lvLager.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
			this.lvLager.RecoverIndexes = new int[] {
        -1,
        -1};
			this.lvLager.RecoverText = "";
			this.lvLager.Size = new System.Drawing.Size(300, 316);
			this.lvLager.SpalteAnpassen = true;
			this.lvLager.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0};
			this.lvLager.TabIndex = 2;
			this.lvLager.UseCompatibleStateImageBehavior = false;
			this.lvLager.View = System.Windows.Forms.View.Details;
			this.lvLager.SelectedIndexChanged += new System.EventHandler(this.lvLager_SelectedIndexChanged);
			// 
			// chVerfügBestandLager
			// 
			this.chVerfügBestandLager.Text = "verfügbarer Bestand";
			this.chVerfügBestandLager.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chVerfügBestandLager.Width = 98;
			// 
			// buRemove
			// 
			this.buRemove.Enabled = false;
			this.buRemove.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
			this.buRemove.Image = ((System.Drawing.Image)(resources.GetObject("buRemove.Image")));
			this.buRemove.Location = new System.Drawing.Point(630, 182);
			this.buRemove.Name = "buRemove";
			this.buRemove.Size = new System.Drawing.Size(29, 162);
			this.buRemove.TabIndex = 1;
			this.buRemove.Click += new System.EventHandler(this.buRemove_Click);
			// 
			// gbEntnahmevorschlag
			// 
			this.gbEntnahmevorschlag.Controls.Add(this.lvEntnahmevorschlag);
			this.gbEntnahmevorschlag.Location = new System.Drawing.Point(664, 10);
			this.gbEntnahmevorschlag.Name = "gbEntnahmevorschlag";
			this.gbEntnahmevorschlag.Size = new System.Drawing.Size(328, 336);
			this.gbEntnahmevorschlag.TabIndex = 0;
			this.gbEntnahmevorschlag.TabStop = false;
			this.gbEntnahmevorschlag.Text = "Entnahmevorschlag";
			// 
			// lvEntnahmevorschlag
			// 
			this.lvEntnahmevorschlag.AllowColumnReorder = true;
			this.lvEntnahmevorschlag.BackColor = System.Drawing.SystemColors.Window;
			this.lvEntnahmevorschlag.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArtNrEntnahme,
            this.chArtBezEntnahme,
            this.chLagerplatzEntnahme,
            this.chBezEntnahme,
            this.chMengeEntnahme,
            this.chEvDatum});
			this.lvEntnahmevorschlag.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvEntnahmevorschlag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvEntnahmevorschlag.FullRowSelect = true;
			this.lvEntnahmevorschlag.GridLines = true;
			this.lvEntnahmevorschlag.HideSelection = false;
			this.lvEntnahmevorschlag.Location = new System.Drawing.Point(3, 17);
			this.lvEntnahmevorschlag.MultiSelect = true;
			this.lvEntnahmevorschlag.Name = "lvEntnahmevorschlag";
			this.lvEntnahmevorschlag.Protected = false;
			this.lvEntnahmevorschlag.RecoverBackgroundColor = System.Drawing.Color.Empty;
			this.lvEntnahmevorschlag.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
			this.lvEntnahmevorschlag.RecoverIndexes = new int[] {
        -1,
        -1};
			this.lvEntnahmevorschlag.RecoverText = "";
			this.lvEntnahmevorschlag.Size = new System.Drawing.Size(322, 316);
			this.lvEntnahmevorschlag.SpalteAnpassen = true;
			this.lvEntnahmevorschlag.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0,
        0};
			this.lvEntnahmevorschlag.TabIndex = 3;
			this.lvEntnahmevorschlag.UseCompatibleStateImageBehavior = false;
			this.lvEntnahmevorschlag.View = System.Windows.Forms.View.Details;
			this.lvEntnahmevorschlag.SelectedIndexChanged += new System.EventHandler(this.lvEntnahmevorschlag_SelectedIndexChanged);
			// 
			// chArtNrEntnahme
			// 
			this.chArtNrEntnahme.Text = "Art. Nr.";
			this.chArtNrEntnahme.Width = 65;
			// 
			// chArtBezEntnahme
			// 
			this.chArtBezEntnahme.DisplayIndex = 4;
			this.chArtBezEntnahme.Text = "Artikelbezeichnung";
			// 
			// gbMaterial
			// 
			this.gbMaterial.Controls.Add(this.lvMaterial);
			this.gbMaterial.Location = new System.Drawing.Point(8, 10);
			this.gbMaterial.Name = "gbMaterial";
			this.gbMaterial.Size = new System.Drawing.Size(308, 336);
			this.gbMaterial.TabIndex = 4;
			this.gbMaterial.TabStop = false;
			this.gbMaterial.Text = "Material";
			// 
			// lvMaterial
			// 
			this.lvMaterial.AllowColumnReorder = true;
			this.lvMaterial.BackColor = System.Drawing.SystemColors.Window;
			this.lvMaterial.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArtNrMaterial,
            this.chBezMaterial,
            this.chMengeMaterial,
            this.chTyp,
            this.chBestellOffset});
			this.lvMaterial.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvMaterial.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvMaterial.FullRowSelect = true;
			this.lvMaterial.GridLines = true;
			this.lvMaterial.HideSelection = false;
			this.lvMaterial.Location = new System.Drawing.Point(3, 17);
			this.lvMaterial.MultiSelect = true;
			this.lvMaterial.Name = "lvMaterial";
			this.lvMaterial.Protected = false;
			this.lvMaterial.RecoverBackgroundColor = System.Drawing.Color.Empty;
			this.lvMaterial.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
			this.lvMaterial.RecoverIndexes = new int[] {
        -1,
        -1};
			this.lvMaterial.RecoverText = "";
			this.lvMaterial.Size = new System.Drawing.Size(302, 316);
			this.lvMaterial.SpalteAnpassen = true;
			this.lvMaterial.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0};
			this.lvMaterial.TabIndex = 2;
			this.lvMaterial.UseCompatibleStateImageBehavior = false;
			this.lvMaterial.View = System.Windows.Forms.View.Details;
			this.lvMaterial.SelectedIndexChanged += new System.EventHandler(this.lvMaterial_SelectedIndexChanged);
			// 
			// chArtNrMaterial
			// 
			this.chArtNrMaterial.Text = "Art. Nr.";
			this.chArtNrMaterial.Width = 58;
			// 
			// chMengeMaterial
			// 
			this.chMengeMaterial.Text = "noch benötigt";
			this.chMengeMaterial.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chMengeMaterial.Width = 75;
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ";
			// 
			// chBestellOffset
			// 
			this.chBestellOffset.Text = "Bestellvorlauf";
			this.chBestellOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chBestellOffset.Width = 105;
			// 
			// gbEigenschaften
			// 
			this.gbEigenschaften.Controls.Add(this.laAuftragTyp);
			this.gbEigenschaften.Controls.Add(this.tbAuftragTyp);
			this.gbEigenschaften.Controls.Add(this.laAuftrag);
			this.gbEigenschaften.Controls.Add(this.ucAuftrag);
			this.gbEigenschaften.Controls.Add(this.laArbeitsgang);
			this.gbEigenschaften.Controls.Add(this.tbArbeitsgang);
			this.gbEigenschaften.Location = new System.Drawing.Point(0, 0);
			this.gbEigenschaften.Name = "gbEigenschaften";
			this.gbEigenschaften.Size = new System.Drawing.Size(998, 48);
			this.gbEigenschaften.TabIndex = 5;
			this.gbEigenschaften.TabStop = false;
			this.gbEigenschaften.Text = "Eigenschaften";
			// 
			// laAuftragTyp
			// 
			this.laAuftragTyp.Location = new System.Drawing.Point(341, 16);
			this.laAuftragTyp.Name = "laAuftragTyp";
			this.laAuftragTyp.Size = new System.Drawing.Size(80, 20);
			this.laAuftragTyp.TabIndex = 7;
			this.laAuftragTyp.Text = "Auftragtyp";
			this.laAuftragTyp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbAuftragTyp
			// 
			this.tbAuftragTyp.BackColor = System.Drawing.Color.Beige;
			this.tbAuftragTyp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAuftragTyp.Location = new System.Drawing.Point(424, 16);
			this.tbAuftragTyp.MaxLength = 32767;
			this.tbAuftragTyp.Name = "tbAuftragTyp";
			this.tbAuftragTyp.Protected = true;
			this.tbAuftragTyp.ReadOnly = true;
			this.tbAuftragTyp.Size = new System.Drawing.Size(202, 21);
			this.tbAuftragTyp.TabIndex = 6;
			this.tbAuftragTyp.TabStop = false;
			// 
			// laAuftrag
			// 
			this.laAuftrag.Location = new System.Drawing.Point(8, 16);
			this.laAuftrag.Name = "laAuftrag";
			this.laAuftrag.Size = new System.Drawing.Size(64, 20);
			this.laAuftrag.TabIndex = 3;
			this.laAuftrag.Text = "Auftrag";
			this.laAuftrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucAuftrag
			// 
			this.ucAuftrag.Fertigungsauftrag = null;
			this.ucAuftrag.Location = new System.Drawing.Point(72, 16);
			this.ucAuftrag.Name = "ucAuftrag";
			this.ucAuftrag.Protected = true;
			this.ucAuftrag.Size = new System.Drawing.Size(244, 22);
			this.ucAuftrag.TabIndex = 2;
			this.ucAuftrag.TabStop = false;
			// 
			// laArbeitsgang
			// 
			this.laArbeitsgang.Location = new System.Drawing.Point(637, 16);
			this.laArbeitsgang.Name = "laArbeitsgang";
			this.laArbeitsgang.Size = new System.Drawing.Size(88, 20);
			this.laArbeitsgang.TabIndex = 1;
			this.laArbeitsgang.Text = "Arbeitsgang";
			this.laArbeitsgang.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbArbeitsgang
			// 
			this.tbArbeitsgang.BackColor = System.Drawing.Color.Beige;
			this.tbArbeitsgang.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbArbeitsgang.Location = new System.Drawing.Point(728, 16);
			this.tbArbeitsgang.MaxLength = 32767;
			this.tbArbeitsgang.Name = "tbArbeitsgang";
			this.tbArbeitsgang.Protected = true;
			this.tbArbeitsgang.ReadOnly = true;
			this.tbArbeitsgang.Size = new System.Drawing.Size(264, 21);
			this.tbArbeitsgang.TabIndex = 0;
			this.tbArbeitsgang.TabStop = false;
			// 
			// laVon
			// 
			this.laVon.Location = new System.Drawing.Point(8, 17);
			this.laVon.Name = "laVon";
			this.laVon.Size = new System.Drawing.Size(58, 20);
			this.laVon.TabIndex = 10;
			this.laVon.Text = "von";
			this.laVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtEnddatum
			// 
			this.dtEnddatum.Algorithmus = 0;
			this.dtEnddatum.CustomFormat = null;
			this.dtEnddatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtEnddatum.LeftAllign = false;
			this.dtEnddatum.Location = new System.Drawing.Point(72, 40);
			this.dtEnddatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dtEnddatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtEnddatum.Name = "dtEnddatum";
			this.dtEnddatum.Protected = true;
			this.dtEnddatum.Size = new System.Drawing.Size(160, 21);
			this.dtEnddatum.TabIndex = 9;
			this.dtEnddatum.TabStop = false;
			this.dtEnddatum.TopAllign = false;
			// 
			// laBis
			// 
			this.laBis.Location = new System.Drawing.Point(8, 40);
			this.laBis.Name = "laBis";
			this.laBis.Size = new System.Drawing.Size(58, 20);
			this.laBis.TabIndex = 8;
			this.laBis.Text = "bis";
			this.laBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtStartdatum
			// 
			this.dtStartdatum.Algorithmus = 0;
			this.dtStartdatum.CustomFormat = null;
			this.dtStartdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtStartdatum.LeftAllign = false;
			this.dtStartdatum.Location = new System.Drawing.Point(72, 16);
			this.dtStartdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dtStartdatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtStartdatum.Name = "dtStartdatum";
			this.dtStartdatum.Protected = true;
			this.dtStartdatum.Size = new System.Drawing.Size(160, 21);
			this.dtStartdatum.TabIndex = 4;
			this.dtStartdatum.TabStop = false;
			this.dtStartdatum.TopAllign = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbPerFA);
			this.groupBox1.Controls.Add(this.rbPerAG);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.ecBereitstellungsvorlauf);
			this.groupBox1.Controls.Add(this.dtStartdatum);
			this.groupBox1.Controls.Add(this.laBis);
			this.groupBox1.Controls.Add(this.dtEnddatum);
			this.groupBox1.Controls.Add(this.laVon);
			this.groupBox1.Location = new System.Drawing.Point(0, 48);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(998, 70);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "geplanter Zeitraum der Bearbeitung";
			// 
			// rbPerFA
			// 
			this.rbPerFA.AutoSize = true;
			this.rbPerFA.Checked = true;
			this.rbPerFA.Location = new System.Drawing.Point(327, 18);
			this.rbPerFA.Name = "rbPerFA";
			this.rbPerFA.Size = new System.Drawing.Size(261, 19);
			this.rbPerFA.TabIndex = 11;
			this.rbPerFA.TabStop = true;
			this.rbPerFA.Text = "Reservierung bis Beginn Fertigungsauftrag";
			this.rbPerFA.UseVisualStyleBackColor = true;
			// 
			// rbPerAG
			// 
			this.rbPerAG.AutoSize = true;
			this.rbPerAG.Location = new System.Drawing.Point(327, 41);
			this.rbPerAG.Name = "rbPerAG";
			this.rbPerAG.Size = new System.Drawing.Size(229, 19);
			this.rbPerAG.TabIndex = 12;
			this.rbPerAG.Text = "Reservierung bis Beginn Arbeitsgang";
			this.rbPerAG.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(643, 17);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(162, 20);
			this.label1.TabIndex = 12;
			this.label1.Text = "Bereitstellungsvorlauf";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ecBereitstellungsvorlauf
			// 
			this.ecBereitstellungsvorlauf.ComboboxProtected = false;
			this.ecBereitstellungsvorlauf.EinheitenListe = null;
			this.ecBereitstellungsvorlauf.Location = new System.Drawing.Point(808, 16);
			this.ecBereitstellungsvorlauf.Name = "ecBereitstellungsvorlauf";
			this.ecBereitstellungsvorlauf.Protected = false;
			this.ecBereitstellungsvorlauf.Size = new System.Drawing.Size(181, 24);
			this.ecBereitstellungsvorlauf.TabIndex = 13;
			this.ecBereitstellungsvorlauf.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ecBereitstellungsvorlauf.TextboxProtected = false;
			this.ecBereitstellungsvorlauf.TextboxProtectedSperre = false;
			// 
			// DispoControlFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1000, 525);
			this.ControlBox = false;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbEigenschaften);
			this.Controls.Add(this.gbControl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "DispoControlFormular";
			this.Text = "Disposition auf Arbeitsgangebene";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
			this.gbControl.ResumeLayout(false);
			this.gbWeiter.ResumeLayout(false);
			this.gbMenge.ResumeLayout(false);
			this.gbAutomatisch.ResumeLayout(false);
			this.gbLager.ResumeLayout(false);
			this.gbEntnahmevorschlag.ResumeLayout(false);
			this.gbMaterial.ResumeLayout(false);
			this.gbEigenschaften.ResumeLayout(false);
			this.gbEigenschaften.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
