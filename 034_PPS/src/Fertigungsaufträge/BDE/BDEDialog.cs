/*
 * Records one production data report for a single order position: produced quantity, scrap with a
 * scrap reason, rework, setup time, labour time and machine time, each booked against a chosen
 * worker and/or machine. The constructor fills the resource lists from the position's
 * sub-positions, expanding pools and groups into their members. It presets every input to 0.1, a
 * value that Eingegeben and the commit code read as "not entered", and it can take over stopped
 * timer values from a Zeiterfassung. Picker and combo handlers keep each other in step through
 * re-entrancy flags and call UpdateControls, which decides which inputs and the OK button are
 * usable. buCommit_Click validates the input, books quantities, times and report records inside
 * one database transaction, commits, and can then offer to close the whole order. Scrap reasons
 * come from the ausschussgrund table and are listed after a leading "*" entry, which stands for
 * reason ID 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Misc;
using PPS.Einrichtung;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Ressourcen;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Pool;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Fertigungsaufträge.BDE
{
	/// <summary>
	/// Dientz zum Erfassen von Betriebsdaten für einige Arbeitskräfte/Maschinen pro Position
	/// </summary>
	public class BDEDialog : ZephirDialog
	{
		private GroupBox gbStatus;
		private EinheitenControl ucSummeGesamt;
		private EinheitenControl ucZurückgemeldet;
		private EinheitenControl ucAusschussGesamt;
		private EinheitenControl ucAusschuss;
		private EinheitenControl ucNacharbeitGesamt;
		private EinheitenControl ucNacharbeit;
		private EinheitenControl ucSollmenge;
		private ZephirLabel laSollmenge;
		/// <summary>
		/// Position being reported. It is assigned only partway through the constructor, after the
		/// first scrap-reason lookup, so helpers that run earlier find it null and skip writing to
		/// it.
		/// </summary>
		private IFertigungsauftragPosition fap;
		private EinheitenControl ucZeitGesamt;
		private EinheitenControl ucZeit;
		private ZephirComboBox cbAusschussgrund;
		private ZephirLabel laAusschussgrund;
		private ZephirLabel laMitarbeiter;
		private ZephirLabel laMaschine;
		private RessourcenPicker ucMaschine;
		private EinheitenControl ucZeitMaschineGesamt;
		private EinheitenControl ucZeitMaschine;
		private EinheitenControl ucFremdvergabe;
		private ZephirLabel laFremdvergabe;
		private EinheitenControl ucRüstzeitGesamt;
		private EinheitenControl ucRüstzeit;
		private ZephirLabel lbMeldenfürMaschnine;
		private ZephirLabel laMeldenfuerMaschinen;
		private ZephirComboBox cbMeldenfürMaschine;
		private ZephirComboBox cbMeldenfürMitarbeiter;
		private GroupBox gbRessMitarbeiter;
		private RessourcenPicker ucMitarbeiter;
		private GroupBox groupBox1;
		/// <summary>
		/// Optional timer source. Its running timers are stopped and their values copied into the
		/// inputs in the constructor, and it is deleted inside the commit transaction.
		/// </summary>
		private Zeiterfassung zeiterfassung;
		private EinheitenControl ucMehrarbeitGesamt;
		private GroupBox gbMaterialentnahme;
		private ZephirLabel laMaterial;
		private ZephirComboBox cobMaterial;
		private Button buMaterialentnahme;
		private ZephirLabel laMehrarbeitGesamt;
		private ZephirLabel laAusschussGesamt;
		private ZephirLabel laNacharbeitGesamt;
		private EinheitenControl ucGutmenge;
		private ZephirLabel laSummeGutmenge;
		/// <summary>
		/// Order the position belongs to. It is null when the dialog is built through the
		/// one-argument constructor, and it is read for the last-position check, the stock-order
		/// check and the refresh of the order form.
		/// </summary>
		private Fertigungsauftrag Auftrag;
		private ZephirLabel laZeitLohnGesamt;
		private ZephirLabel laZeitMaschineGesamt;
		private ZephirLabel laRuestzeitGesamt;
		private ZephirLabel laZurueckgemeldet;
		private ZephirLabel laZeitLohn;
		private ZephirLabel laZeitMaschine;
		private ZephirLabel laRuestzeit;
		private ZephirLabel laGutmenge;
		private ZephirLabel laAusschuss;
		private ZephirLabel laNacharbeit;
		private ComboBox cbMitarbeiter;
		private ComboBox cbMaschine;
		private ZephirLabel laPositionenGesamt;
		private EinheitenControl ucPositionenGesamt;
		private ZephirLabel laMeldung;
		private ZephirLabel laIst;
		private GroupBox groupBox2;
		private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung einrichtung;

		/// <summary>
		/// Returns the stored settings object when one is set; otherwise it fetches the general
		/// settings through GetEinrichtung on every access without keeping the result.
		/// </summary>
		private WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung aktEinrichtung
		{
			get
			{
				if (einrichtung == null)
				{
					return WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();
				}
				return einrichtung;
			}
		}

		private PPS.Einrichtung.PPSEinrichtung aktPPSEinrichtung;
		/// <summary>
		/// Same pattern as aktEinrichtung: the stored PPS settings are used if present, otherwise
		/// they are fetched anew on each read and not cached.
		/// </summary>
		private PPS.Einrichtung.PPSEinrichtung AktPPSEinrichtung
		{
			get
			{
				if (aktPPSEinrichtung == null)
				{
					return PPS.Einrichtung.PPSEinrichtung.GetEinrichtung();
				}
				return aktPPSEinrichtung;
			}
		}

		private ZephirLabel laKorrektur;
		/// <summary>
		/// Currently selected scrap reason. 0 stands for the "*" entry, meaning no reason; other
		/// values are read from ausschussgrund by aCode. The value is mirrored into
		/// fap.AusschussgrundID and passed to MengenMelden on commit.
		/// </summary>
		private int ausschussgrundID;

		/// <summary>
		/// Wird ausgelöst, wenn sich einer der Einrichtungswerte verändert hat, die
		/// Seite nicht korrekt darstellt und daher den Neuladen-Dialog aufrufen soll.
		/// </summary>
		public event EventHandler EinrichtungChangedEvent;

		/// <summary>
		/// Backing field of EinrichtungChanged; writing the field directly raises no event.
		/// </summary>
		public bool einrichtungChanged;

		/// <summary>
		/// Rufen Sie dieses Event auf, wenn sich einer der Einrichtungswerte verändert
		/// hat, die Seite nicht korrekt darstellt und daher den Neuladen-Dialog aufrufen
		/// soll.
		/// </summary>
		public bool EinrichtungChanged
		{
			get { return einrichtungChanged; }
			set 
			{ 
				// The event fires on every assignment, even when the value is unchanged.
				einrichtungChanged = value;
				OnEinrichtungChanged();
			}
		}
	
		/// <summary>
		/// Löst das EinrichtungChanged-Event aus.
		/// </summary>
		protected virtual void OnEinrichtungChanged()
		{
			// The null check keeps the raise from failing when nothing is subscribed.
			if (EinrichtungChangedEvent != null) EinrichtungChangedEvent(this, EventArgs.Empty);
		}
	
		/// <summary>
		/// Tut nichts. Wird nur benötigt, damit man über das EinrichtungChangedEvent
		/// drauf abonnieren und im eigenen Formular melden kann, wenn sich die Seite
		/// geändert hat.
		/// </summary>
		public void on_EinrichtungChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Turns true the first time UpdateControls finds the scrap-reason combo editable. No shown
		/// code sets it back, so the "*" preselection it triggers happens once per dialog.
		/// </summary>
		private bool selectIndex_cbAG;

		/// <summary>
		/// Wird ausgelöst, wenn SelectIndex_cbAG gesetzt wird.
		/// </summary>
		public event EventHandler SelectIndexCBAGChangedEvent;

		private bool SelectIndex_cbAG
		{
			get { return selectIndex_cbAG; }
			set
			{
				// Assigning through the property raises SelectIndexCBAGChangedEvent. The
				// constructor subscribes OnSelectIndex_cbAG to it, so the assignment ends with the
				// combo moved to index 0.
				selectIndex_cbAG = value;
				OnSelectIndexCBAG();
			}
		}

		/// <summary>
		/// Löst das SelectIndexCBAGChangedEvent aus.
		/// </summary>
		protected virtual void OnSelectIndexCBAG()
		{
			if (SelectIndexCBAGChangedEvent != null) SelectIndexCBAGChangedEvent(this, EventArgs.Empty);
		}

		/// <summary>
		/// Wählt den ersten Eintrag der Ausschussgründe aus.
		/// </summary>
		public void OnSelectIndex_cbAG(object sender, EventArgs e)
		{
			// Index 0 is the "*" entry that prepareASCGcb puts first. Changing the selection fires
			// cbAusschussgrund_SelectedIndexChanged, which resets the reason ID to 0 and sets the
			// "no reason" tooltip.
			cbAusschussgrund.SelectedIndex = 0;
		}

		/// <summary>
		/// Only the commit handler sets this, to true, when scrap is entered without a reason;
		/// other code reads it through EnableReloadMsg.
		/// </summary>
		private bool enableReloadMsg;	//bei Verwendung ddes BDEDialogs muss dies true sein

		public bool EnableReloadMsg
		{
			get { return enableReloadMsg; }
			set { enableReloadMsg = value; }
		}

		public int AusschussgrundID
		{
			get { return ausschussgrundID; }
			set { ausschussgrundID = value; }
		}

		/// <summary>
		/// Connection and user are overwritten by every query helper from the user it is handed, so
		/// they always belong to the most recent lookup.
		/// </summary>
		[ZephirNonSerialisable]
		private DB_Connection dbConn;

		[ZephirNonSerialisable]
		private User user;

		/// <summary>
		/// Builds the dialog with no timer and no order, so Auftrag stays null.
		/// </summary>
		public BDEDialog(IFertigungsauftragPosition fap)
			: this(fap, null, null)
		{
		}

		private int defaultSprachID = 1; // für Ausschussgrund in ComboBox // 1 == de // 2 == en

		/// <summary>
		/// Builds the dialog in a fixed order: controls, input hooks, scrap-reason list, number
		/// formats, target values, resource lists, input presets, first UpdateControls, and last
		/// the values taken over from the timer.
		/// </summary>
		public BDEDialog(IFertigungsauftragPosition fap, Zeiterfassung zeiterfassung, Fertigungsauftrag auftrag)
		{
			InitializeComponent();

			// Without a logged-in user the constructor stops here, so the controls exist but hold
			// no position data.
			if (User.Current == null) return;

			Auftrag = auftrag;

			// A real order position gets the material-withdrawal controls. Any other
			// IFertigungsauftragPosition is treated as a correction, which shows the note that
			// neither storage nor withdrawal takes place and hides the material controls.
			if (fap is FertigungsauftragPosition)
			{
				laKorrektur.Visible = false;
			}
			else
			{
				laMaterial.Visible = false;
				buMaterialentnahme.Visible = false;
				cobMaterial.Visible = false;
				gbMaterialentnahme.Text = "";
			}

			// Leaving either the control or its text box recalculates the good quantity and
			// applies the restrictive limit in OnEingabeLeave.
			ucZurückgemeldet.Leave += OnEingabeLeave;
			ucAusschuss.Leave += OnEingabeLeave;
			ucNacharbeit.Leave += OnEingabeLeave;

			ucZurückgemeldet.tbWertleave += OnEingabeLeaveWert;
			ucAusschuss.tbWertleave += OnEingabeLeaveWert;
			ucNacharbeit.tbWertleave += OnEingabeLeaveWert;

			laAusschussgrund.Text = Sprachtools.Translate("Ausschussgrund");
			cbAusschussgrund.SelectedIndexChanged += cbAusschussgrund_SelectedIndexChanged;

			//Maustasten-Ereignisse, um das Stopfen der komisch wirkenden ersten Farbänderung des Textbereiches 
			//bei einer kurzen Mausklickdauer zu verhindern
			cbAusschussgrund.Tag = new Stopwatch();
			cbAusschussgrund.MouseDown += cbAusschussgrund_MouseDown;
			cbAusschussgrund.MouseUp += cbAusschussgrund_MouseUp;
			prepareASCGcb();
			// Relies on prepareASCGcb having put "*" at index 0, which makes the ID 0. Since fap
			// is still null at this point, only the field and the tooltip change.
			getAGIDfromDataBase(User.Current, this.cbAusschussgrund.Items[0].ToString());  // am Dialogstart ist doch der erste Wert des Arrays ausgewählt! (immer der Bsp *-Wert, schon per DB-Design so entschieden)
			// The combo stays locked until UpdateControls unlocks it once a worker or machine is
			// chosen.
			cbAusschussgrund.Protected = true;

			SelectIndexCBAGChangedEvent += new System.EventHandler(OnSelectIndex_cbAG);

			Einrichten();

			Text = Sprachtools.Translate("Betriebsdatenerfassung für {0}", fap.Bezeichnung);

			this.fap = fap;

			// The target shown excludes planned scrap when that value exists. Otherwise the full
			// target is shown and the label is changed to "Vorgabe".
			if (fap.SollMengeOhneGeplantenAusschuss != null)
			{
				ucSollmenge.WertEinheit = fap.SollMengeOhneGeplantenAusschuss;
			}
			else
			{
				ucSollmenge.WertEinheit = fap.SollMenge;
				laSollmenge.Text = Sprachtools.Translate("Vorgabe");
			}

			ucFremdvergabe.WertEinheit = fap.MengeFF;

			ucMaschine.Typ = StrukturTyp.Maschine;
			ucMitarbeiter.Typ = StrukturTyp.Arbeitskraft;

			// Meldung wen für indem die Pools zerlegt werden
			// Und gleich die Arbeitskräfte und Maschinen in die ComboBox reinmachen
			try
			{
				// Data caching is switched on only while the many resource objects below are
				// loaded. The finally block switches it off again even if loading throws.
				PPS.Organisationseinheiten.Werkbereich.CacheDataFromDB = true;

				// Every sub-position adds entries according to its type. Single workers and
				// machines go in directly, while wage pools, machine pools and worker groups add
				// all their members. Material and technology positions add their name to the
				// withdrawal list. A worker reached through two pools is listed twice.
				foreach (FertigungsauftragPosition pos in fap.UnterPositionen)
				{
					//Achtung, hier passiert viel, die Pools werden angelegt und in den Combo Boxen angehängt!
					if (pos.Typ == FAPositionsTyp.Mitarbeiter)
					{
						Arbeitskraft ak = new Arbeitskraft(pos.KomponentenID);
						cbMeldenfürMitarbeiter.Items.Add(ak);
					}
					else if (pos.Typ == FAPositionsTyp.Maschine)
					{
						Maschine m = new Maschine(pos.KomponentenID);
						cbMeldenfürMaschine.Items.Add(m);
					}
					else if (pos.Typ == FAPositionsTyp.LohnPool)
					{
						Lohnpool lp = new Lohnpool(pos.KomponentenID);
						foreach (Arbeitskraft ak in lp.MemberList)
						{
							cbMeldenfürMitarbeiter.Items.Add(ak);
						}
					}
					else if (pos.Typ == FAPositionsTyp.MaschPool)
					{
						Maschinenpool mp = new Maschinenpool(pos.KomponentenID);
						foreach (Maschine m in mp.MemberList)
						{
							cbMeldenfürMaschine.Items.Add(m);
						}
					}
					else if (pos.Typ == FAPositionsTyp.Arbeitskraftgruppe)
					{
						ArbeitskraftGruppe akg = new ArbeitskraftGruppe(pos.KomponentenID);
						foreach (Arbeitskraft ak in akg.ArbeitskraftListe)
						{
							cbMeldenfürMitarbeiter.Items.Add(ak);
						}
					}
					else if (pos.Typ == FAPositionsTyp.Material ||
						pos.Typ == FAPositionsTyp.Technologie)
					{
						cobMaterial.Items.Add(pos.Bezeichnung);
					}
				}
				// The picker-linked combos start as copies of the "report for" lists. They can
				// grow later when a picker selects a resource that is not listed.
				foreach (Arbeitskraft ak in cbMeldenfürMitarbeiter.Items)
				{
					cbMitarbeiter.Items.Add(ak);
				}
				foreach (Maschine m in cbMeldenfürMaschine.Items)
				{
					cbMaschine.Items.Add(m);
				}
			}
			finally
			{
				PPS.Organisationseinheiten.Werkbereich.CacheDataFromDB = false;
			}

			// With no material entries, withdrawal stays off. Otherwise the first entry is
			// preselected so that GetFapFürMe always has a selection to match.
			if (cobMaterial.Items.Count == 0)
			{
				cobMaterial.Protected = true;
				buMaterialentnahme.Enabled = false;
			}
			else
			{
				cobMaterial.Protected = false;
				cobMaterial.SelectedIndex = 0;
				buMaterialentnahme.Enabled = true;
			}

			// Dialog_Closing blocks closing after a failed commit. buCommit_Click runs on OK and
			// sets DialogResult itself.
			Closing += Dialog_Closing;
			OkButton.Click += buCommit_Click;

			// Each input starts at 0.1 in the unit of the matching total. The reported quantity
			// may not go above what is still open, for example target 100 and actual 40 give a
			// maximum of 60.
			ucZurückgemeldet.WertEinheit = new WertEinheit(0.1M, fap.IstMenge.AktEinheit);
			ucZurückgemeldet.MinValue = 0.1M;
			ucZurückgemeldet.MaxWertEinheit = new WertEinheit(fap.SollMenge - fap.IstMenge);

			// The 0.1 presets for scrap, rework and the times work as "not entered": Eingegeben
			// turns them into 0, and the commit code books a time only when its field differs from
			// 0.1.
			ucAusschuss.WertEinheit = new WertEinheit(0.1M, fap.Ausschuss.AktEinheit);
			ucAusschuss.MinValue = 0.1M;

			ucNacharbeit.WertEinheit = new WertEinheit(0.1M, fap.Nacharbeit.AktEinheit);
			ucNacharbeit.MinValue = 0.1M;

			ucZeit.WertEinheit = new WertEinheit(0.1M, fap.IstZeit.AktEinheit);
			ucZeit.MinValue = 0.1M;

			ucZeitMaschine.WertEinheit = new WertEinheit(0.1M, fap.IstZeitMaschine.AktEinheit);
			ucZeitMaschine.MinValue = 0.1M;

			ucRüstzeit.WertEinheit = new WertEinheit(0.1M, fap.RüstzeitIst.AktEinheit);
			ucRüstzeit.MinValue = 0.1M;

			ucGutmenge.WertEinheit = new WertEinheit(0.1M, fap.IstMenge.AktEinheit);
			ucGutmenge.WertEinheit = new WertEinheit(0.1M, fap.IstMenge.AktEinheit);

			// No resource is chosen yet, so this first call locks the inputs and disables OK.
			UpdateControls();

			this.ucMitarbeiter.Select();
			this.ucMitarbeiter.Focus();

			this.zeiterfassung = zeiterfassung;

			if (zeiterfassung != null)
			{
				// The running timers are stopped first so that the values copied next no longer
				// change. Setting the worker picker triggers its selection handler and so
				// UpdateControls. Any exception in this block is caught and ignored: values set
				// before the failure stay, and the rest keep their presets.
				try
				{
					if (zeiterfassung.TARunning) zeiterfassung.StoppeTA();
					if (zeiterfassung.TSLohnRunning) zeiterfassung.StoppeTSLohn();
					if (zeiterfassung.TSMaschineRunning) zeiterfassung.StoppeTSMaschine();

					ucRüstzeit.WertEinheit = new WertEinheit(
						zeiterfassung.TAAktuellint,
						EinheitenTabelle.GetEinheitByID(11));				//Sekunden
					ucZeit.WertEinheit = new WertEinheit(
						zeiterfassung.TSLohnAktuellint,
						EinheitenTabelle.GetEinheitByID(11));				//Sekunden
					ucMitarbeiter.Ressource = new Arbeitskraft(
						zeiterfassung.MitarbeiterID);

					// A machine and its time are taken over only for a positive machine ID;
					// otherwise the machine picker stays empty.
					if (zeiterfassung.MaschinenID > 0)
					{
						ucMaschine.Ressource = new Maschine(
							zeiterfassung.MaschinenID);
						ucZeitMaschine.WertEinheit = new WertEinheit(
							zeiterfassung.TSMaschineAktuellint,
							EinheitenTabelle.GetEinheitByID(11));				//Sekunden
					}
					// Prefills the whole open quantity, for example target 100 minus actual 40
					// gives 60.
					ucZurückgemeldet.WertEinheit = fap.SollMenge - fap.IstMenge;
					// Planned scrap not yet reported: target 105, target without planned scrap 100
					// and scrap so far 2 leave 3, which is prefilled. A result of 0 or less keeps
					// the 0.1 preset.
					WertEinheit rest = fap.SollMenge - fap.SollMengeOhneGeplantenAusschuss - fap.Ausschuss;
					if( rest.Wert > 0)
					{
						ucAusschuss.WertEinheit = rest;
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// The chained assignment gives every quantity and time control the number of decimal
		/// places set for production quantities in the general settings.
		/// </summary>
		private void Einrichten()
		{
			ucZurückgemeldet.MaxNachkommaStellen =
			ucAusschuss.MaxNachkommaStellen =
			ucSollmenge.MaxNachkommaStellen =
			ucNacharbeit.MaxNachkommaStellen =
			ucRüstzeit.MaxNachkommaStellen =
			ucZeit.MaxNachkommaStellen =
			ucZeitMaschine.MaxNachkommaStellen =
			ucSollmenge.MaxNachkommaStellen =
			ucFremdvergabe.MaxNachkommaStellen =
			ucSummeGesamt.MaxNachkommaStellen =
			ucPositionenGesamt.MaxNachkommaStellen =
			ucAusschussGesamt.MaxNachkommaStellen =
			ucNacharbeitGesamt.MaxNachkommaStellen =

			ucMehrarbeitGesamt.MaxNachkommaStellen =
			ucRüstzeitGesamt.MaxNachkommaStellen =
			ucZeitGesamt.MaxNachkommaStellen =
			ucZeitMaschineGesamt.MaxNachkommaStellen =

			ucGutmenge.MaxNachkommaStellen =

			aktEinrichtung.MengenAngabenNKS_PPS;
		}

		/// <summary>
		/// Finds the sub-position whose name equals the selected material entry. If names repeat,
		/// the first match wins, and null is returned when nothing matches. A selection must exist,
		/// or ToString on SelectedItem fails.
		/// </summary>
		private FertigungsauftragPosition GetFapFürMe()
		{
			foreach (FertigungsauftragPosition pos in fap.UnterPositionen)
			{
				if (pos.Bezeichnung == cobMaterial.SelectedItem.ToString())
				{
					return pos;
				}
			}
			return null;
		}

		/// <summary>
		/// Only for material positions: returns the allocation in the technology position's
		/// material list whose ID equals the position's own allocation ID, otherwise null.
		/// </summary>
		private MaterialPosition GetMapFürMe(FertigungsauftragPosition fap)
		{
			if (fap.Typ == FAPositionsTyp.Material && fap.TechPosition.MaterialCollection.Count > 0)
			{
				foreach (MaterialPosition pos in fap.TechPosition.MaterialCollection)
				{
					if (pos.MatZuOrdnungID == fap.TechPosMatZuordnungID)
					{
						return pos;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Only for technology positions: returns the assembly entry whose variant ID equals the
		/// variant of the position's article, otherwise null.
		/// </summary>
		private BaugruppenPosition GetBgpFürMe(FertigungsauftragPosition fap)
		{
			if (fap.Typ == FAPositionsTyp.Technologie && fap.TechPosition.BaugruppenCollection.Count > 0)
			{
				foreach (BaugruppenPosition pos in fap.TechPosition.BaugruppenCollection)
				{
					if (pos.VariantenID == fap.WaWiArtikel.VariantenID)
					{
						return pos;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Maskiert einen Text für die Verwendung in einem SQL-Zeichenkettenliteral.
		/// </summary>
		private static string SqlText(string value)
		{
			if (value == null) return value;
			return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
		}

		/// <summary>
		/// Ausschussgründe laden und als ArrayList bereitstellen
		/// </summary>
		/// <returns></returns>
		private IList AusschussgrundLaden()
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;

			if (dbConn == null) return null;

			string strQuery;
            string whereStr = " FROM ausschussgrund l LEFT JOIN sprachtext t ON l.AusschussgrundID=t.TexteID AND t.SprachID=" + defaultSprachID + " WHERE ";

            whereStr += SucheToolkit.GetSuchString(new string[] { "l.aCode", "l.aBez" }, "");

			strQuery = "SELECT l.AusschussgrundID,l.aCode,l.aBez " + whereStr + " GROUP BY l.AusschussgrundID";

			IList records = dbConn.getmore(strQuery);

			return records;
		}

		/// <summary>
		/// Ausschussgründe-Combocbox zusammenstellen und Erster Ausschussgrund anzeigen
		/// </summary>
		private void prepareASCGcb()
		{
			// Both branches list "*" first and then the aCode of each row (column 1). The
			// scrap-reason setting only decides when the ID is reset to 0: always when the setting
			// is off, and only when no reasons exist when it is on. Nothing changes if no PPS
			// settings are available.
			IList records = this.AusschussgrundLaden();

			if (AktPPSEinrichtung != null)
			{

				cbAusschussgrund.Items.Clear();

				if (AktPPSEinrichtung.Ausschussgruende)
				{
					cbAusschussgrund.Items.Add("*");
					// eingefühte records bei den Ausgeschussgründen
					if ((records.Count == 0) || (records == null))
					{
						foreach (IList row in records)
						{
							cbAusschussgrund.Items.Add(row[1].ToString());
						}
						//Kein Ausschussgrund vorausgewählt, wir kriegen keine Fehlereize.
						ausschussgrundID = 0;
					}
					else foreach (IList row in records) cbAusschussgrund.Items.Add(row[1].ToString());
				}
				else
				{
					cbAusschussgrund.Items.Add("*");
					foreach (IList row in records) cbAusschussgrund.Items.Add(row[1].ToString());
					ausschussgrundID = 0;
				}
			}
		}

		/// <summary>
		/// Standardaufgabe bei tatenAusschussgrund
		/// 
		/// * Die AusschussgrundID ermitteln
		/// * Tooltip des Textfeldes auf die Bezeichnung des Ausschussgrundes setzen
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cbAusschussgrund_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The selected text is the aCode. The ID is looked up first and the tooltip second,
			// each with its own query.
			string aCode = this.cbAusschussgrund.SelectedItem.ToString();       //aCode bestimmen
			getAGIDfromDataBase(User.Current,aCode);                        //AusschussgrundID setzen   (fap.AusschussgrundID = old[0];)
			setAusschussgrundToolTip(User.Current, aCode);                  //Tootip setzen
		}

		/// <summary>
		/// "*" gives ID 0 and the "no scrap reason" tooltip without any query. Any other code is
		/// looked up by aCode, and the first column of the row becomes the ID, which is also
		/// written to the position once it exists.
		/// </summary>
		private void getAGIDfromDataBase(User u, string aCode)      //könnte auch in den Section der CacheDataFromDatabases - Klasse dazu
		{
			if (string.Equals(aCode, "*"))                  //Keine Daten gefunden, wir gehen für immer davon aus!
			{
				ausschussgrundID = 0;
				if (fap != null) fap.AusschussgrundID = ausschussgrundID;
				//Code um den ToolTip auf "Kein Ausschussgrund" zu setzen
				toolTip.SetToolTip(cbAusschussgrund, Sprachtools.Translate("Kein Ausschussgrund"));
				return;
			}

			user = u;
			dbConn = user.Datenbankverbindung;

            IList old = dbConn.getSingleRow("SELECT AusschussgrundID FROM ausschussgrund WHERE aCode=\"" + SqlText(aCode) + "\"");
			ausschussgrundID = Convert.ToInt32(old[0]);
			if (fap != null) fap.AusschussgrundID = ausschussgrundID;

		}

		/// <summary>
		/// Looks up the text ID for the code, then the text in the user's base language. That text
		/// is stored as RTF, so it is converted to plain text before it becomes the tooltip. If the
		/// conversion fails, the exception is ignored and the old tooltip stays. Without a
		/// position, the tooltip is not changed.
		/// </summary>
		private void setAusschussgrundToolTip(User u, string aCode)
		{
			if(string.Equals(aCode,"*"))                  //Keine Daten gefunden, wir gehen für immer davon aus!
			{
				//Code um den ToolTip auf "Kein Ausschussgrund" zu setzen
				toolTip.SetToolTip(cbAusschussgrund, Sprachtools.Translate("Kein Ausschussgrund"));
				return;
			}

			user = u;
			dbConn = user.Datenbankverbindung;

			IList old = dbConn.getSingleRow("SELECT AusschussgrundID, TexteID FROM ausschussgrund WHERE aCode=\"" + SqlText(aCode) + "\"");

			if (fap != null)
			{
				old = dbConn.getSingleRow(
					"SELECT aText FROM sprachtext WHERE TexteID=" + Convert.ToInt32(old[1]) +
					" AND SprachID=" + user.Sprache.BasisSprachID);
				if (old != null)
				{
					try
					{
						string translatedText = Converter.ConvertRtfToText(old[0].ToString());
						toolTip.SetToolTip(
							cbAusschussgrund, Sprachtools.TranslateVar(translatedText));
					}
					catch { }
				}
				else
				{
					toolTip.SetToolTip(
						cbAusschussgrund,
						Sprachtools.Translate("Keine Sprachvarianten Bezeichnung"));
				}
			}

		}


		//Maustasten-Ereignisse, um das Stopfen der komisch wirkenden ersten Farbänderung des Textbereiches 
		//bei einer kurzen Mausklickdauer zu verhindern
		private void cbAusschussgrund_MouseDown(object sender, MouseEventArgs e)
		{
			try { ((sender as ZephirComboBox).Tag as Stopwatch).Start(); }
			catch (ApplicationException ex) { ZephirEvents.Notification(ex); }
		}

		//Maustasten-Ereignisse, um das Stopfen der komisch wirkenden ersten Farbänderung des Textbereiches 
		//bei einer kurzen Mausklickdauer zu verhindern, Ausschussgrundähnliche Klicks erkennen um Anzeigeverhalten zu 
		//steuern
		private void cbAusschussgrund_MouseUp(object sender, MouseEventArgs e)
		{
			// Only a press held longer than 1300 ms opens the help for the selected reason; for
			// example 1.5 s opens it and a 200 ms click does not. The stopwatch is reset so that
			// each press is measured from zero.
			Stopwatch sw = (sender as ZephirComboBox).Tag as Stopwatch;
			sw.Stop();
			if (sw.ElapsedMilliseconds > 1300)
			{
				this.showAusschussgrundMsg(User.Current, cbAusschussgrund.SelectedItem.ToString());
			}
			sw.Reset();

		}

		/// <summary>
		/// Popup-Dialog anzeigen, der auf die Bezeichnung bzw ggf. auf einen Hilfetext (nur für Ausschüsse) hinweist.
		/// </summary>
		/// <param name="u"></param>
		/// <param name="aCode"></param>
		private void showAusschussgrundMsg(User u, string aCode)
		{
			if (string.Equals(aCode, "*")) return;		//nichts zu tun...

			user = u;
			dbConn = user.Datenbankverbindung;

			int[] dbValArray = new int[3]; string[] msgArray = new string[2];
			string strQuery;

			strQuery = "SELECT AusschussgrundID, TexteID, spAGTexteID FROM ausschussgrund WHERE aCode=\"" + SqlText(aCode) + "\"";
			using (DataReaderEx dr = dbConn.getResultReaderEx(strQuery))
			{
				if (dr.Read())
				{	//0 == AusschussgrundID | 1 == TexteID | 2 == spAGTexteID
					dbValArray[0] = dr.GetNullsafeInt("AusschussgrundID");
					dbValArray[1] = dr.GetNullsafeInt("TexteID");
					dbValArray[2] = dr.GetNullsafeInt("spAGTexteID");
					dr.Close();
				}
			}

			if (fap != null)
			{
				// The label text sits under TexteID and goes to msgArray[0].
				strQuery = "SELECT aText FROM sprachtext WHERE TexteID=" + dbValArray[1] + " AND SprachID=" + user.Sprache.BasisSprachID;
				using (DataReaderEx dr = dbConn.getResultReaderEx(strQuery))
				{
					if (dr.Read())
					{	//0 == Bez (Kundensprache) | 1 == Text (spAGText, Zeternerfasserkameradensprache)
						msgArray[0] = dr.GetNullsafeString("aText");
						dr.Close();
					}
				}

                // The help text sits under spAGTexteID and goes to msgArray[1].
                strQuery = "SELECT aText FROM sprachtext WHERE TexteID=" + dbValArray[2] + " AND SprachID=" + user.Sprache.BasisSprachID;
                using (DataReaderEx dr = dbConn.getResultReaderEx(strQuery))
                {
                    if (dr.Read())
                    {	//0 == Bez (Kundensprache) | 1 == Text (spAGText, Zeternerfasserkameradensprache)
                        msgArray[1] = dr.GetNullsafeString("aText");
                        dr.Close();
                    }
                }

				if (msgArray != null)
				{
					try
					{
						BDEHilfeDlg dlg = new BDEHilfeDlg(aCode, msgArray);
						using (dlg)
						{
							dlg.ShowDialog(this);
						}
					}
					catch (Exception)
					{
					}
				}
				else
				{
					MessageBox.Show("Keine Sprachvarianten Bezeichnung", Sprachtools.Translate("Ausschussgrund Hinweis"), MessageBoxButtons.OK);
				}
			}
		}

		/// <summary>
		/// 1. Wenn nichts vorausgewählt ist, wird der erste Wert der Combo gesetzt.
		/// 2. Der Rückgabewert gibt an ob von der combobox ein nicht ersteller Wert angeklickt wurde
		///    -deshalb kann obiges nicht ausgelöst werdebn obwohl nichts angeklickt wurde
		///    deshalb wird überall wo dieser Test eingesetzt wird im automatik-verbund mit 
		///    ucAG.isSelectIndexChanged_active(); gearbeitet.
		/// </summary>
		/// <returns></returns>
		public bool cbAGisGefuellt()
        {
			//Achtung! Dies wird nur gemacht, weil in der BDE-Maske Aufrufer sehr häufig von der Vorbesetzung des
			//Indexes ausgegangen wird. Dies wird unbedingt so beibehalten, selbst wenn das gesamte 
			//AG-Konstrukt in der Urspräunglichen FormerlogicBDEDialog.cs-Klasse unbrauchbar ist und nonsense.
			if (cbAusschussgrund.SelectedIndex == -1) {
				//erstmal Index rücksetzen
				prepareASCGcb();
				cbAusschussgrund.SelectedIndex = 0;  // * der Standardwert; * bedeutet Index 0
			}

			if (cbAusschussgrund.SelectedItem.ToString() == "*" && cbAusschussgrund.Items.Count > 1)
				return true;
			else
				return false;
        }

		/// <summary>
		/// Fits each "report for" combo to its picker. When the picked resource is in the list, it
		/// is selected and the combo is locked. When it is not in a non-empty list, the selection
		/// is cleared and the combo is unlocked, so the user must choose. Without a picked
		/// resource, the combo is cleared and locked. The loops do not stop at the first hit, so
		/// with duplicates the last match is selected.
		/// </summary>
		private void ErfassenFür()
		{
			if (ucMaschine.Ressource != null)
			{
				cbMeldenfürMaschine.Protected = true;
				bool found = false;
				for (int i = 0; i < cbMeldenfürMaschine.Items.Count; i++)
				{
					if (((Maschine)ucMaschine.Ressource).ID == ((Maschine)cbMeldenfürMaschine.Items[i]).ID)
					{
						cbMeldenfürMaschine.SelectedItem = cbMeldenfürMaschine.Items[i];
						found = true;
					}
				}
				if (!found && cbMeldenfürMaschine.Items.Count != 0)
				{
					cbMeldenfürMaschine.SelectedIndex = -1;
					cbMeldenfürMaschine.Protected = false;
				}
			}
			else
			{
				cbMeldenfürMaschine.Protected = true;
				cbMeldenfürMaschine.SelectedIndex = -1;
			}

			if (ucMitarbeiter.Ressource != null)
			{
				cbMeldenfürMitarbeiter.Protected = true;
				bool found = false;
				for (int i = 0; i < cbMeldenfürMitarbeiter.Items.Count; i++)
				{
					if (((Arbeitskraft)ucMitarbeiter.Ressource).ID == ((Arbeitskraft)cbMeldenfürMitarbeiter.Items[i]).ID)
					{
						cbMeldenfürMitarbeiter.SelectedItem = cbMeldenfürMitarbeiter.Items[i];
						found = true;
					}
				}
				if (!found && cbMeldenfürMitarbeiter.Items.Count != 0)
				{
					cbMeldenfürMitarbeiter.SelectedIndex = -1;
					cbMeldenfürMitarbeiter.Protected = false;
				}
			}
			else
			{
				cbMeldenfürMitarbeiter.Protected = true;
				cbMeldenfürMitarbeiter.SelectedIndex = -1;
			}


		}

		/// <summary>
		/// Removes old error markers from the five inputs before a new validation run.
		/// </summary>
		private void FAPositionenLeeren()
		{
			ucZurückgemeldet.SetErrorprovider("");
			ucAusschuss.SetErrorprovider("");
			ucNacharbeit.SetErrorprovider("");
			ucZeit.SetErrorprovider("");
			ucZeitMaschine.SetErrorprovider("");
		}

		/// <summary>
		/// Aktualisiert alle Steuerelemente
		/// </summary>
		private void UpdateControls()
		{
			int selectedIdxMA = cbMeldenfürMitarbeiter.SelectedIndex;
			int selectedIdxMaschine = cbMeldenfürMaschine.SelectedIndex;

			ucSummeGesamt.WertEinheit = fap.IstMenge;
			ucAusschussGesamt.WertEinheit = fap.Ausschuss;
			ucNacharbeitGesamt.WertEinheit = fap.Nacharbeit;
			ucMehrarbeitGesamt.WertEinheit = fap.Mehrarbeit;
			ucZeitGesamt.WertEinheit = fap.IstZeit;
			ucZeitMaschineGesamt.WertEinheit = fap.IstZeitMaschine;
			ucRüstzeitGesamt.WertEinheit = fap.RüstzeitIst;
			// Total reported so far, for example actual 40 plus extra 5 plus scrap 3 gives 48.
			ucPositionenGesamt.WertEinheit = fap.IstMenge + fap.Mehrarbeit + fap.Ausschuss;
			// Quantity, scrap, reason, rework and setup inputs need at least one resource. Labour
			// time needs a worker and machine time needs a machine.
			ucZurückgemeldet.Protected =
				ucMitarbeiter.Ressource == null &&
				ucMaschine.Ressource == null;
			ucAusschuss.Protected =
				ucMitarbeiter.Ressource == null &&
				ucMaschine.Ressource == null;
			cbAusschussgrund.Protected =
				ucMitarbeiter.Ressource == null &&
				ucMaschine.Ressource == null;
			ucNacharbeit.Protected =
				ucMitarbeiter.Ressource == null &&
				ucMaschine.Ressource == null;
			ucRüstzeit.Protected =
				ucMitarbeiter.Ressource == null &&
				ucMaschine.Ressource == null;
			ucZeit.Protected =
				ucMitarbeiter.Ressource == null;
			ucZeitMaschine.Protected =
				ucMaschine.Ressource == null;

			// OK is enabled as soon as either resource is chosen; Dialog_Closing blocks closing
			// while it is disabled.
			OkButton.Enabled = ucMitarbeiter.Ressource != null || ucMaschine.Ressource != null;

			// On the first call that finds the reason combo editable, the property setter makes
			// the combo select "*".
			if (!cbAusschussgrund.Protected && selectIndex_cbAG == false){  /*< dieser Ablauf hat absichtlich das gleiche Verhalten wie vorher (hätte 2x SelectIndex_cbAG gestanden*/
                SelectIndex_cbAG = true;
			}

			ErfassenFür();

			// Where ErfassenFür left a combo unlocked because of a missing match, the user's
			// earlier choice is restored.
			if (!cbMeldenfürMitarbeiter.Protected) cbMeldenfürMitarbeiter.SelectedIndex = selectedIdxMA;
			if (!cbMeldenfürMaschine.Protected) cbMeldenfürMaschine.SelectedIndex = selectedIdxMaschine;
		}

		/// <summary>
		/// Rework and scrap left at their preset 0.1 count as not entered, as the times do: 0 in the field's unit.
		/// </summary>
		private static WertEinheit Eingegeben(EinheitenControl feld)
		{
			return feld.Wert == 0.1M ? new WertEinheit(0, feld.WertEinheit.AktEinheit) : feld.WertEinheit;
		}

		private void buCommit_Click(object sender, EventArgs e)
		{

            //Statusprozent einer fertiggestellten Oberposition
            int finishEvent = 100;

            FAPositionenLeeren();
			bool ausschussgründe = PPSEinrichtung.GetEinrichtung().Ausschussgruende;

			try
			{
				// The transaction is opened before validation. Before each question to the user it
				// is rolled back, and it is reopened only if the user continues, so "No" leaves no
				// transaction open. Each thrown ApplicationException ends in the catch, which
				// rolls back.
				User.Current.Datenbankverbindung.BeginTransaction();

				// For real positions a worker is required. A "report for" entry is also required
				// when its list is not empty, and a machine is required when the position lists
				// machines.
				if (fap is FertigungsauftragPosition)
				{
					if (ucMitarbeiter.Ressource == null)
					{
						throw new ApplicationException(
							Sprachtools.Translate(
							"Bitte einen Mitarbeiter für die BDE - Meldung auswählen."));
					}

					if (ucMitarbeiter.Ressource != null &&
						cbMeldenfürMitarbeiter.Items.Count > 0 &&
						cbMeldenfürMitarbeiter.SelectedIndex == -1)
					{
						throw new ApplicationException(Sprachtools.Translate("Bitte einen Mitarbeiter wählen für den zurückgemeldet werden soll."));
					}

					if (ucMaschine.Ressource == null && cbMeldenfürMaschine.Items.Count > 0)
					{
						throw new ApplicationException(
							Sprachtools.Translate(
							"Bitte eine Maschine für die BDE - Meldung auswählen."));
					}

					if (ucMaschine.Ressource != null && cbMeldenfürMaschine.Items.Count > 0 && cbMeldenfürMaschine.SelectedIndex == -1)
					{
						throw new ApplicationException(Sprachtools.Translate("Bitte eine Maschine wählen für die zurückgemeldet werden soll."));
					}

					// The time and scrap-reason checks apply only when something was reported and
					// the position has not yet reached its target.
					if (ucZurückgemeldet.WertEinheit.Wert > 0 ||
						Eingegeben(ucNacharbeit).Wert > 0 ||
						Eingegeben(ucAusschuss).Wert > 0)
					{
						if (!(fap.SollMenge <= fap.IstMenge))
						{
							if (!PPSEinrichtung.GetEinrichtung().AutoZeitMelden)
							{
								// The check compares with 0, not with the 0.1 preset, so the
								// question appears only when the field holds exactly 0 and the
								// worker has a target time.
								if (ucZeit.Wert == 0 &&
									ucMitarbeiter.Ressource != null &&
									fap.SollZeit.Wert != 0)
								{
									User.Current.Datenbankverbindung.Rollback();
									if (MessageBox.Show(
										this,
										Sprachtools.Translate(
										"Es wurde keine Bearbeitungszeit für die gemeldete Arbeitskraft angebeben.\r\nSoll trotzdem eine BDE durchgeführt werden?"),
										Sprachtools.Translate("Betriebsdatenerfassung"),
										MessageBoxButtons.YesNo,
										MessageBoxIcon.Question) == DialogResult.No)
									{
										DialogResult = DialogResult.None;
										return;
									}
									User.Current.Datenbankverbindung.BeginTransaction();
								}
								if (ucZeitMaschine.Wert == 0 &&
									ucMaschine.Ressource != null &&
									fap.SollZeitMaschine.Wert != 0)
								{
									User.Current.Datenbankverbindung.Rollback();
									if (MessageBox.Show(
										this,
										Sprachtools.Translate("Es wurde keine Bearbeitungszeit für die gemeldete Maschine angebeben.\r\nSoll trotzdem eine BDE durchgeführt werden?"),
										Sprachtools.Translate("Betriebsdatenerfassung"),
										MessageBoxButtons.YesNo,
										MessageBoxIcon.Question) == DialogResult.No)
									{
										DialogResult = DialogResult.None;
										return;
									}
									User.Current.Datenbankverbindung.BeginTransaction();
								}
							}

							//Ausuführung des Auscuss-Ausschlussgund-Checks
							//nur wenn Ausschussgründe-Liste aktiv /0 geliefert wird
							if (ausschussgründe)
							{
								// With scrap reasons switched on, entering scrap while "*" is
								// selected stops the commit in both branches below and keeps the
								// dialog open. The branches differ only in whether the hint to the
								// settings path is added.
								if (Eingegeben(ucAusschuss).Wert > 0 && cbAusschussgrund.SelectedIndex == 0 && cbAusschussgrund.Text == "*")
								{
									User.Current.Datenbankverbindung.Rollback();
									string dialogMsgText = Sprachtools.Translate("Bitte geben Sie die Ausschussgründe an. ");
									enableReloadMsg = true;

									if (!(cbAGisGefuellt()))
									{
										dialogMsgText = dialogMsgText + "\n( " + Sprachtools.Translate("Einrichtung in Produktion") + "/\n" + Sprachtools.Translate("Fertigung") + "/" + Sprachtools.Translate("Ausschussgründe") + " )";

										using (BDEHilfeDlg bdeHilfeDlg = new BDEHilfeDlg(dialogMsgText))
                                        {
											bdeHilfeDlg.ShowDialog(this);
										}

										DialogResult = DialogResult.None;
										return;
									}

									using (BDEHilfeDlg fehlerDialog = new BDEHilfeDlg(dialogMsgText))
                            		{
										fehlerDialog.ShowDialog(this);
									}

									DialogResult = DialogResult.None;
									return;
								}
							}

						}
					}
					else
					{
						// The question appears only when nothing is reported and the setup time is
						// exactly 0 rather than the 0.1 preset.
						if (ucZurückgemeldet.WertEinheit.Wert == 0 &&
							Eingegeben(ucNacharbeit).Wert == 0 &&
							Eingegeben(ucAusschuss).Wert == 0 &&
							ucRüstzeit.Wert == 0)
						{
							User.Current.Datenbankverbindung.Rollback();
							if (MessageBox.Show(
								this,
								Sprachtools.Translate(
								"Es wurden keine Positionen zum Zurückmelden angegeben.") +
								"\r\n" +
								Sprachtools.Translate("Soll trotzdem eine BDE durchgeführt werden?"),
								Sprachtools.Translate("Betriebsdatenerfassung"),
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question) == DialogResult.No)
							{
								DialogResult = DialogResult.None;
								return;
							}
							User.Current.Datenbankverbindung.BeginTransaction();
						}
					}
				}
				else
				{
					// Correction positions need at least one worker or machine; quantity and time
					// checks are skipped for them.
					if (ucMitarbeiter.Ressource == null &&
						ucMaschine.Ressource == null)
					{
						throw new ApplicationException(
							Sprachtools.Translate(
							"Bitte einen Mitarbeiter und/oder eine Maschine für die Zurückmeldungen wählen."));
					}
				}

				// Good quantity can be negative in a correction. Actual 10 plus extra 0 plus good
				// -12 gives -2, which is rejected.
				if ((fap.IstMenge + ucGutmenge.WertEinheit + fap.Mehrarbeit).Wert < 0)
				{
					throw new ApplicationException(
						Sprachtools.Translate(
						"Die Gutmenge darf 0 nicht unterschreiten."));
				}

				// Going past the target is allowed, but it is asked about when the setting
				// requests it. For example target 100, actual 90 and good 15 give 105, so the
				// extra quantity becomes 5.
				if ((fap.IstMenge + ucGutmenge.WertEinheit + fap.Mehrarbeit) > fap.SollMenge)
				{
					// es können Mehrmengen vorliegen
					if (PPSEinrichtung.GetEinrichtung().BeiMehrArbeitWarnen)
					{
						// dem Benutzer diese Mehrmenge muß extra gemeldet werden
						WertEinheit mehrmenge = (fap.IstMenge + ucGutmenge.WertEinheit + fap.Mehrarbeit) - fap.SollMenge;
						User.Current.Datenbankverbindung.Rollback();
						if (MessageBox.Show(this,
							Sprachtools.Translate("Durch diese Rückmeldung erreicht die Gutmenge den Wert {0}.\r\nDie Mehrmenge steigt somit auf {1}.\r\nMöchten Sie diese Daten melden?",
							   (fap.IstMenge + ucGutmenge.WertEinheit + fap.Mehrarbeit).ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS),
							   mehrmenge.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)
							   ),
							Sprachtools.Translate("Mehrmengen melden"),
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question) == DialogResult.No)
						{
							DialogResult = DialogResult.None;
							return;
						}
						User.Current.Datenbankverbindung.BeginTransaction();
					}
				}

				// Report records are created only for real positions, one per chosen resource, and
				// they are saved after all bookings.
				BDE_Meldung meldungMitarbeiter = null;
				BDE_Meldung meldungMaschine = null;

				User.Current.Datenbankverbindung.GetDateTime(); //serverZeit

				if (fap is FertigungsauftragPosition)
				{
					if (ucMitarbeiter.Ressource != null)
					{
						meldungMitarbeiter =
							new BDE_Meldung((FertigungsauftragPosition)fap);
						meldungMitarbeiter.RessourcenHeaderID =
							ucMitarbeiter.Ressource.RessourcenHeaderID;
						// 0 is stored when no "report for" entry is selected, which happens when
						// that list is empty.
						meldungMitarbeiter.RessourcenHeaderIDSoll =
							cbMeldenfürMitarbeiter.SelectedItem != null
							? ((Arbeitskraft)cbMeldenfürMitarbeiter.SelectedItem).RessourcenHeaderID : 0;
						meldungMitarbeiter.Menge = ucZurückgemeldet.WertEinheit;
						meldungMitarbeiter.Nacharbeit = Eingegeben(ucNacharbeit);
						meldungMitarbeiter.Ausschuss = Eingegeben(ucAusschuss);
						meldungMitarbeiter.IstZeit = ucZeit.WertEinheit;
						meldungMitarbeiter.Rueckmeldezeit = DateTime.Now;
					}
					if (ucMaschine.Ressource != null)
					{
						meldungMaschine =
							new BDE_Meldung((FertigungsauftragPosition)fap);
						// The machine report shares the quantities of the worker report.
						meldungMaschine.RessourcenHeaderID =
							ucMaschine.Ressource.RessourcenHeaderID;
						meldungMaschine.RessourcenHeaderIDSoll =
							cbMeldenfürMaschine.SelectedItem != null
							? ((Maschine)cbMeldenfürMaschine.SelectedItem).RessourcenHeaderID : 0;
						meldungMaschine.Menge = ucZurückgemeldet.WertEinheit;
						meldungMaschine.Nacharbeit = Eingegeben(ucNacharbeit);
						meldungMaschine.Ausschuss = Eingegeben(ucAusschuss);
						meldungMaschine.IstZeitMaschine = ucZeitMaschine.WertEinheit;
						meldungMaschine.Rueckmeldezeit = DateTime.Now;
					}
				}

				// The quantities are booked by the position itself, with the current scrap-reason
				// ID. The third quantity is always 0 in the scrap unit.
				ProgressDialogAsync.StartProgressbar(this,
					Sprachtools.Translate("erfasse Betriebsdaten..."));
				fap.MengenMelden(
					ucZurückgemeldet.WertEinheit,
					Eingegeben(ucAusschuss),
					new WertEinheit(0, ucAusschuss.WertEinheit.AktEinheit),
					Eingegeben(ucNacharbeit),
					(Arbeitskraft)ucMitarbeiter.Ressource,
					(Maschine)ucMaschine.Ressource,
					ausschussgrundID,
					false
					);
				ProgressDialogAsync.ResumeProgressbar(null);

				bool automatischeZeiterfassung = PPSEinrichtung.GetEinrichtung().AutoZeitMelden;

				// A value that differs from the preset is booked as typed. Otherwise, with
				// automatic time reporting, a proportional share of the target time is booked: 20
				// reported of a target of 100 with a target time of 50 minutes gives 10 minutes.
				if (ucZeit.Wert != 0.1M)
				{
					fap.ZeitErfassen(ucZeit.WertEinheit, (Arbeitskraft)ucMitarbeiter.Ressource, null, false);
				}
				else if (automatischeZeiterfassung)
				{
					fap.ZeitErfassen((WertEinheit.Dividieren(ucZurückgemeldet.WertEinheit, fap.SollMenge, false, false)) * fap.SollZeit
						, (Arbeitskraft)ucMitarbeiter.Ressource, null, false);
				}

				// Machine time follows the same rule, using the machine's target time.
				if (ucZeitMaschine.Wert != 0.1M)
				{
					fap.ZeitErfassen(
						ucZeitMaschine.WertEinheit, null, (Maschine)ucMaschine.Ressource, false);
				}
				else if (automatischeZeiterfassung)
				{
					fap.ZeitErfassen(
						(WertEinheit.Dividieren(ucZurückgemeldet.WertEinheit, fap.SollMenge, false, false)) * fap.SollZeitMaschine, null, (Maschine)ucMaschine.Ressource, false);
				}

				// A setup time that differs from the preset is booked for both resources with the
				// setup flag. Otherwise, with automatic reporting, the full target setup time is
				// booked only when the position's actual setup time is exactly 0.1.
				if (ucRüstzeit.Wert != 0.1M)
				{
					fap.ZeitErfassen(ucRüstzeit.WertEinheit,
						(Arbeitskraft)ucMitarbeiter.Ressource,
						(Maschine)ucMaschine.Ressource, true);
				}
				else
				{
					if (automatischeZeiterfassung && fap.RüstzeitIst.Wert == 0.1M)
					{
						fap.ZeitErfassen(fap.RüstzeitSoll, (Arbeitskraft)ucMitarbeiter.Ressource, (Maschine)ucMaschine.Ressource, true);
					}
				}

				if (meldungMitarbeiter != null) meldungMitarbeiter.Save();
				if (meldungMaschine != null) meldungMaschine.Save();

				// For each material sub-position whose parent is at 100 percent, all stock
				// planning entries for that order, article and allocation are deleted. A missing
				// parent gives null through ?., which never equals 100.
				foreach (FertigungsauftragPosition pos in fap.UnterPositionen)
				{
					if (pos.Typ == FAPositionsTyp.Material)
					{
                        if (pos.OberPosition?.StatusProzent == finishEvent)
						{
                            foreach (Lagerplanung lp in
								Lagerplanung.GetLagerPlanung(
								pos.FEAuftrag.ID, pos.WaWiArtikel, pos.TechPosMatZuordnungID))
							{
								lp.Delete(lp.LagerplanungsTyp);
							}
						}
					}
				}

				// Saves the position's quantities inside the same transaction.
				if (fap is FertigungsauftragPosition)
				{
					((FertigungsauftragPosition)fap).SaveMengen();
				}

				// OK is set before the commit, so the modal dialog closes after the handler
				// returns. UpdateControls shows the new totals in the meantime.
				DialogResult = DialogResult.OK;
				UpdateControls();

				// The timer record is deleted inside the transaction, so a rollback keeps it.
				if (zeiterfassung != null) zeiterfassung.Delete();

				// An exception after this commit still reaches the catch, which sets Abort and
				// keeps the dialog open, although the data is already stored.
				User.Current.Datenbankverbindung.Commit();

				ProgressDialogAsync.DisposeProgressbar();

				//--- reactivating / conditional  AutoFertig-Finishing
				if (fap == Auftrag.LetztePosition && PPSEinrichtung.GetEinrichtung().PPSEinrichtungFertigstellenStrategie != PPS.Einrichtung.AutoFertistellenStrategie.MANUELL)
				{

					if (PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().PPSEinrichtungFertigstellenStrategie == PPS.Einrichtung.AutoFertistellenStrategie.GUTMENGE &&
							fap.IstMenge >= fap.SollMengeOhneGeplantenAusschuss &&
							MessageBox.Show(this,
							Sprachtools.Translate("Durch diese Rückmeldung wird die Gutmenge des Fertigungsauftrags erreicht." + "\n" +
							"Möchten Sie den Fertigungsauftrag abschließen?"),
							Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes
							||
							PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().PPSEinrichtungFertigstellenStrategie == PPS.Einrichtung.AutoFertistellenStrategie.GESAMT_GUTMENGE &&
							fap.IstMenge >= fap.SollMengeOhneGeplantenAusschuss && (fap.IstMenge + fap.Ausschuss) >= fap.SollMenge &&
							MessageBox.Show(this,
							Sprachtools.Translate("Durch diese Rückmeldung wird der Fertigungsauftrag automatisch fertiggestellt." + "\n" +
							"Möchten Sie den Fertigungsauftrag wirklich abschließen?"),
							Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes
							||
							(
							PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().PPSEinrichtungFertigstellenStrategie == PPS.Einrichtung.AutoFertistellenStrategie.SOLLMENGE &&
							fap.IstMenge >= Auftrag.Sollmenge &&
							MessageBox.Show(this, Sprachtools.Translate(
							"Durch diese Rückmeldung wird die Sollmenge des Fertigungsauftrags erreicht.\nMöchten Sie den Fertigungsauftrag abschließen {0}?"
							, Auftrag.Zusatzmenge.Wert > 0 ? Sprachtools.Translate("oder bis zur Zusatzmenge weiterführen") : "")
							, Sprachtools.S_Frage
							, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes
							)
							)
					{
						FertigungsauftragAktionen.AutoAbschliessen(Auftrag, false, true, false);
					}
				}
				//--- END  AutoFertig-Finishing

			}
			catch (Exception ex)
			{
				// Rolls back, removes the progress bar and shows the message. Abort then makes
				// Dialog_Closing cancel the close, so the user can correct the input.
				User.Current.Datenbankverbindung.Rollback();
				ProgressDialogAsync.DisposeProgressbar();
				MessageBox.Show(this, ex.Message,
					Sprachtools.S_Hinweis,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				DialogResult = DialogResult.Abort;
				return;
			}
		}

		/// <summary>
		/// Finds the open order edit form by its type and its title "Fertigungsauftrag" followed by
		/// the full order number, then refreshes its position tree and reloads it.
		/// </summary>
		private void aktualisiereFAForm()
		{
			Form form = MdiHelper.CheckFormularInstance_ReturnForm(typeof(FertigungsauftragEditForm), Sprachtools.Translate("Fertigungsauftrag ") + Auftrag.VolleNummer, false);
			if (form != null)
			{
				FertigungsauftragEditForm faForm = (FertigungsauftragEditForm)form;
				faForm.lvPositionen.aktualisiereTreeLV(null, true);
				faForm.MaskeNeuladen();
			}
		}

        /// <summary>
        /// Adapter without parameters for the controls' tbWertleave event.
        /// </summary>
        public void OnEingabeLeaveWert()
		{
			OnEingabeLeave(null, null);
		}

		/// <summary>
		/// With restrictive reporting, the total reported for this step, scaled by the ratio of
		/// required quantities, may not exceed what the previous step produced. For example,
		/// required 20 here and 10 there give a factor of 2. Reported 30 plus actual 10 gives 40,
		/// and 40 / 2 = 20, which is more than the previous step's 15, so a warning appears and the
		/// input is set to 0. Any exception, such as a division by a zero required quantity, ends
		/// the method silently.
		/// </summary>
		private void OnEingabeLeave(object sender, EventArgs e)
		{
			try
			{
				bool restriktiveBDE = PPSEinrichtung.GetEinrichtung().RestriktiveBDE;
				decimal faktor = 1.0M;
				if (fap.VorgängerArbeitsgangFAP != null)
				{
					faktor = fap.TechPosition.BenötigteMenge.Wert / fap.VorgängerArbeitsgangFAP.TechPosition.BenötigteMenge.Wert;
				}
				if (restriktiveBDE &&
					fap.VorgängerArbeitsgangFAP != null && (((ucZurückgemeldet.WertEinheit.Wert) + (fap.IstMenge.Wert) + (fap.Mehrarbeit.Wert) + (fap.Ausschuss.Wert)) / faktor) >
					(fap.VorgängerArbeitsgangFAP.IstMenge.Wert + fap.VorgängerArbeitsgangFAP.Mehrarbeit.Wert))
				{
					MessageBox.Show(this,
						Sprachtools.Translate("Aufgrund der restriktiven BDE kann man für diesen Arbeitsgang nicht mehr als {0} {1} zurückmelden.",
						((faktor * fap.VorgängerArbeitsgangFAP.Gutmenge.Wert) - (fap.IstMenge - fap.Mehrarbeit - fap.Ausschuss).Wert).ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS),
						fap.SollMenge.AktEinheit.Bezeichnung),
						Sprachtools.S_Warnung,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					ucZurückgemeldet.Wert = 0;
				}

				// Good quantity equals reported minus entered scrap, for example 60 minus a scrap
				// field still at 0.1 (treated as 0) gives 60.
				ucGutmenge.WertEinheit = ucZurückgemeldet.WertEinheit - Eingegeben(ucAusschuss);
			}
			catch
			{
			}

		}

		/// <summary>
		/// Opens material withdrawal for the selected material or technology sub-position.
		/// Customer-supplied items are refused in stock orders. The allocation is taken from the
		/// material list first and from the assembly list second, and an exception is thrown when
		/// neither has one. The quantity offered in the dialog is worked out from the reported
		/// quantity.
		/// </summary>
		private void buMaterialentnahme_Click(object sender, EventArgs e)
		{
			if (!(fap is FertigungsauftragPosition))
			{
				return;
			}
			FertigungsauftragPosition mePos = GetFapFürMe();
            if (mePos.IsKundenbeistellung && Auftrag.Art == FertigungsauftragArt.Lagerauftrag)
            {
                MessageBox.Show(this, Sprachtools.Translate("Kundenbeistellungen können nur innerhalb von Kundenaufträgen verwendet werden."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
			MatZuordnungBase mZuord = GetMapFürMe(mePos);
			if (mZuord == null)
			{
				mZuord = GetBgpFürMe(mePos);
			}
			if (mZuord == null)
			{
				throw new Exception(Sprachtools.Translate("Kein Material gefunden."));
			}

			WertEinheit benötigt = null;
			if (ucZurückgemeldet.WertEinheit != null)
			{
				benötigt = mePos.SollIstAbgleichMaterialMenge(mZuord, ucZurückgemeldet.WertEinheit, false, false, false);
			}

			using (MaterialEntnahmeDialog med = new MaterialEntnahmeDialog(
				((FertigungsauftragPosition)fap).FEAuftrag, mePos, mZuord, null, benötigt))
			{
				med.ShowDialog(this);
			}
		}

		/// <summary>
		/// Cancel always closes. Abort, set after a failed commit, keeps the dialog open. Any other
		/// result is allowed only while OK is enabled.
		/// </summary>
		private void Dialog_Closing(object sender, CancelEventArgs e)
		{
			if (DialogResult == DialogResult.Cancel)
			{
				return;
			}

			if (DialogResult == DialogResult.Abort)
			{
				e.Cancel = true;
				return;
			}

			if (!OkButton.Enabled)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// The four flags below stop the picker handlers and the combo handlers from calling each
		/// other in a loop. Each handler clears its own flag while it works and returns early when
		/// the opposite side's flag is already cleared.
		/// </summary>
		private bool ucMitarbeiter_AuswahlGeändert_Active = true;

		/// <summary>
		/// A picker change selects the same worker in cbMitarbeiter by ID, or adds the worker when
		/// missing. While that selection changes, the combo handler sees this flag cleared and
		/// returns. UpdateControls runs even when the change came from the combo.
		/// </summary>
		private void ucMitarbeiter_AuswahlGeändert(object sender, EventArgs e)
		{
			if (!ucMitarbeiter_AuswahlGeändert_Active)
			{
				return;
			}
			ucMitarbeiter_AuswahlGeändert_Active = false;
			if (cbMitarbeiter_SelectedIndexChanged_Active)
			{
				if (ucMitarbeiter.Ressource == null)
				{
					cbMitarbeiter.SelectedIndex = -1;
				}
				else
				{
					bool found = false;
					for (int i = 0; i < cbMitarbeiter.Items.Count; i++)
					{
						if (((Arbeitskraft)cbMitarbeiter.Items[i]).ID == ((Arbeitskraft)ucMitarbeiter.Ressource).ID)
						{
							cbMitarbeiter.SelectedIndex = i;
							found = true;
							break;
						}
					}
					if (!found)
					{
						// The worker is appended and selected, so the combo can hold workers from
						// outside the position.
						int idx = cbMitarbeiter.Items.Add(ucMitarbeiter.Ressource);
						cbMitarbeiter.SelectedIndex = idx;
					}
				}
			}
			UpdateControls();
			ucMitarbeiter_AuswahlGeändert_Active = true;
		}

		private bool ucMaschine_AuswahlGeändert_Active = true;

		/// <summary>
		/// Mirror of the worker handler for machines and cbMaschine.
		/// </summary>
		private void ucMaschine_AuswahlGeändert(object sender, EventArgs e)
		{
			if (!ucMaschine_AuswahlGeändert_Active)
			{
				return;
			}
			ucMaschine_AuswahlGeändert_Active = false;
			if (cbMaschine_SelectedIndexChanged_Active)
			{
				if (ucMaschine.Ressource == null)
				{
					cbMaschine.SelectedIndex = -1;
				}
				else
				{
					bool found = false;
					for (int i = 0; i < cbMaschine.Items.Count; i++)
					{
						if (((Maschine)cbMaschine.Items[i]).ID == ((Maschine)ucMaschine.Ressource).ID)
						{
							cbMaschine.SelectedIndex = i;
							found = true;
							break;
						}
					}
					if (!found)
					{
						int idx = cbMaschine.Items.Add(ucMaschine.Ressource);
						cbMaschine.SelectedIndex = idx;
					}
				}
			}
			UpdateControls();
			ucMaschine_AuswahlGeändert_Active = true;
		}

		private bool cbMitarbeiter_SelectedIndexChanged_Active = true;

		/// <summary>
		/// Copies the combo selection into the picker, where -1 clears it. The cleared flag lets
		/// the picker handler skip syncing back to the combo while still calling UpdateControls.
		/// </summary>
		private void cbMitarbeiter_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!cbMitarbeiter_SelectedIndexChanged_Active || !ucMitarbeiter_AuswahlGeändert_Active)
			{
				return;
			}
			cbMitarbeiter_SelectedIndexChanged_Active = false;
			if (cbMitarbeiter.SelectedIndex == -1)
			{
				ucMitarbeiter.Ressource = null;
			}
			else
			{
				ucMitarbeiter.Ressource = (Arbeitskraft)cbMitarbeiter.SelectedItem;
			}
			cbMitarbeiter_SelectedIndexChanged_Active = true;
		}

		private bool cbMaschine_SelectedIndexChanged_Active = true;

		/// <summary>
		/// Mirror of the worker combo handler for machines.
		/// </summary>
		private void cbMaschine_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!cbMaschine_SelectedIndexChanged_Active || !ucMaschine_AuswahlGeändert_Active)
			{
				return;
			}
			cbMaschine_SelectedIndexChanged_Active = false;
			if (cbMaschine.SelectedIndex == -1)
			{
				ucMaschine.Ressource = null;
			}
			else
			{
				ucMaschine.Ressource = (Maschine)cbMaschine.SelectedItem;
			}
			cbMaschine_SelectedIndexChanged_Active = true;
		}

		#region Vom Designer generierter Code
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			// Designer components are disposed only on explicit disposal; the base dialog then
			// releases its own resources.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbStatus = new System.Windows.Forms.GroupBox();
			this.gbMaterialentnahme = new System.Windows.Forms.GroupBox();
			this.buMaterialentnahme = new System.Windows.Forms.Button();
			this.cobMaterial = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.laMaterial = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laKorrektur = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.laIst = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laMeldung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laPositionenGesamt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucPositionenGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laSummeGutmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucFremdvergabe = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laFremdvergabe = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laSollmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laZurueckgemeldet = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucZurückgemeldet = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucSollmenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laZeitLohnGesamt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laZeitLohn = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laZeitMaschineGesamt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laRuestzeitGesamt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laZeitMaschine = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laMehrarbeitGesamt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laRuestzeit = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laAusschussGesamt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laNacharbeitGesamt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laGutmenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucMehrarbeitGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucSummeGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laAusschuss = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucRüstzeitGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.laNacharbeit = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucNacharbeitGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucGutmenge = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucZeitMaschineGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucZeitGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.cbAusschussgrund = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.laAusschussgrund = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucAusschussGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucNacharbeit = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucZeitMaschine = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucRüstzeit = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucZeit = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.ucAusschuss = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
			this.gbRessMitarbeiter = new System.Windows.Forms.GroupBox();
			this.cbMaschine = new System.Windows.Forms.ComboBox();
			this.cbMitarbeiter = new System.Windows.Forms.ComboBox();
			this.laMaschine = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucMaschine = new PPS.Ressourcen.RessourcenPicker();
			this.ucMitarbeiter = new PPS.Ressourcen.RessourcenPicker();
			this.laMeldenfuerMaschinen = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laMitarbeiter = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbMeldenfürMaschine = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.lbMeldenfürMaschnine = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbMeldenfürMitarbeiter = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.buttonPanel.SuspendLayout();
			this.gbStatus.SuspendLayout();
			this.gbMaterialentnahme.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.gbRessMitarbeiter.SuspendLayout();
			this.SuspendLayout();
			//
			// buAbbrechen
			//
			this.buAbbrechen.Location = new System.Drawing.Point(529, 8);
			//
			// buOK
			//
			this.buOK.Location = new System.Drawing.Point(441, 8);
			//
			// buttonPanel
			//
			this.buttonPanel.Location = new System.Drawing.Point(0, 488);
			this.buttonPanel.Size = new System.Drawing.Size(615, 40);
			//
			// gbStatus
			//
			this.gbStatus.Controls.Add(this.gbMaterialentnahme);
			this.gbStatus.Controls.Add(this.groupBox1);
			this.gbStatus.Controls.Add(this.gbRessMitarbeiter);
			this.gbStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbStatus.Location = new System.Drawing.Point(0, 0);
			this.gbStatus.Name = "gbStatus";
			this.gbStatus.Size = new System.Drawing.Size(618, 488);
			this.gbStatus.TabIndex = 0;
			this.gbStatus.TabStop = false;
			//
			// gbMaterialentnahme
			//
			this.gbMaterialentnahme.Controls.Add(this.buMaterialentnahme);
			this.gbMaterialentnahme.Controls.Add(this.cobMaterial);
			this.gbMaterialentnahme.Controls.Add(this.laMaterial);
			this.gbMaterialentnahme.Controls.Add(this.laKorrektur);
			this.gbMaterialentnahme.Location = new System.Drawing.Point(8, 424);
			this.gbMaterialentnahme.Name = "gbMaterialentnahme";
			this.gbMaterialentnahme.Size = new System.Drawing.Size(603, 56);
			this.gbMaterialentnahme.TabIndex = 61;
			this.gbMaterialentnahme.TabStop = false;
			this.gbMaterialentnahme.Text = "Materialentnahme";
			//
			// buMaterialentnahme
			//
			this.buMaterialentnahme.Location = new System.Drawing.Point(480, 23);
			this.buMaterialentnahme.Name = "buMaterialentnahme";
			this.buMaterialentnahme.Size = new System.Drawing.Size(104, 23);
			this.buMaterialentnahme.TabIndex = 63;
			this.buMaterialentnahme.Text = "Entnehmen";
			this.buMaterialentnahme.UseVisualStyleBackColor = true;
			this.buMaterialentnahme.Click += new System.EventHandler(this.buMaterialentnahme_Click);
			//
			// cobMaterial
			//
			this.cobMaterial.BackColor = System.Drawing.SystemColors.Window;
			this.cobMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobMaterial.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobMaterial.Location = new System.Drawing.Point(120, 23);
			this.cobMaterial.Name = "cobMaterial";
			this.cobMaterial.SelectedID = 0;
			this.cobMaterial.Size = new System.Drawing.Size(352, 23);
			this.cobMaterial.TabIndex = 62;
			//
			// laMaterial
			//
			this.laMaterial.Location = new System.Drawing.Point(8, 17);
			this.laMaterial.Name = "laMaterial";
			this.laMaterial.Size = new System.Drawing.Size(96, 33);
			this.laMaterial.TabIndex = 0;
			this.laMaterial.Text = "Material/\r\nTechnologie";
			this.laMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laKorrektur
			//
			this.laKorrektur.Location = new System.Drawing.Point(8, 16);
			this.laKorrektur.Name = "laKorrektur";
			this.laKorrektur.Size = new System.Drawing.Size(488, 32);
			this.laKorrektur.TabIndex = 77;
			this.laKorrektur.Text = "Im Rahmen der BDE-Korrektur erfolgt weder Einlagerung noch Materialentnahme.";
			this.laKorrektur.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// groupBox1
			//
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.laIst);
			this.groupBox1.Controls.Add(this.laMeldung);
			this.groupBox1.Controls.Add(this.laPositionenGesamt);
			this.groupBox1.Controls.Add(this.ucPositionenGesamt);
			this.groupBox1.Controls.Add(this.laSummeGutmenge);
			this.groupBox1.Controls.Add(this.ucFremdvergabe);
			this.groupBox1.Controls.Add(this.laFremdvergabe);
			this.groupBox1.Controls.Add(this.laSollmenge);
			this.groupBox1.Controls.Add(this.laZurueckgemeldet);
			this.groupBox1.Controls.Add(this.ucZurückgemeldet);
			this.groupBox1.Controls.Add(this.ucSollmenge);
			this.groupBox1.Controls.Add(this.laZeitLohnGesamt);
			this.groupBox1.Controls.Add(this.laZeitLohn);
			this.groupBox1.Controls.Add(this.laZeitMaschineGesamt);
			this.groupBox1.Controls.Add(this.laRuestzeitGesamt);
			this.groupBox1.Controls.Add(this.laZeitMaschine);
			this.groupBox1.Controls.Add(this.laMehrarbeitGesamt);
			this.groupBox1.Controls.Add(this.laRuestzeit);
			this.groupBox1.Controls.Add(this.laAusschussGesamt);
			this.groupBox1.Controls.Add(this.laNacharbeitGesamt);
			this.groupBox1.Controls.Add(this.laGutmenge);
			this.groupBox1.Controls.Add(this.ucMehrarbeitGesamt);
			this.groupBox1.Controls.Add(this.ucSummeGesamt);
			this.groupBox1.Controls.Add(this.laAusschuss);
			this.groupBox1.Controls.Add(this.ucRüstzeitGesamt);
			this.groupBox1.Controls.Add(this.laNacharbeit);
			this.groupBox1.Controls.Add(this.ucNacharbeitGesamt);
			this.groupBox1.Controls.Add(this.ucGutmenge);
			this.groupBox1.Controls.Add(this.ucZeitMaschineGesamt);
			this.groupBox1.Controls.Add(this.ucZeitGesamt);
			this.groupBox1.Controls.Add(this.cbAusschussgrund);
			this.groupBox1.Controls.Add(this.laAusschussgrund);
			this.groupBox1.Controls.Add(this.ucAusschussGesamt);
			this.groupBox1.Controls.Add(this.ucNacharbeit);
			this.groupBox1.Controls.Add(this.ucZeitMaschine);
			this.groupBox1.Controls.Add(this.ucRüstzeit);
			this.groupBox1.Controls.Add(this.ucZeit);
			this.groupBox1.Controls.Add(this.ucAusschuss);
			this.groupBox1.Location = new System.Drawing.Point(8, 136);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(602, 288);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Rückmeldung";
			//
			// groupBox2
			//
			this.groupBox2.Location = new System.Drawing.Point(9, 240);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(588, 10);
			this.groupBox2.TabIndex = 79;
			this.groupBox2.TabStop = false;
			//
			// laIst
			//
			this.laIst.Location = new System.Drawing.Point(425, 10);
			this.laIst.Name = "laIst";
			this.laIst.Size = new System.Drawing.Size(96, 20);
			this.laIst.TabIndex = 78;
			this.laIst.Text = "Ist";
			this.laIst.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laMeldung
			//
			this.laMeldung.Location = new System.Drawing.Point(120, 10);
			this.laMeldung.Name = "laMeldung";
			this.laMeldung.Size = new System.Drawing.Size(160, 20);
			this.laMeldung.TabIndex = 77;
			this.laMeldung.Text = "zu erfassende Daten";
			this.laMeldung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laPositionenGesamt
			//
			this.laPositionenGesamt.Location = new System.Drawing.Point(312, 104);
			this.laPositionenGesamt.Name = "laPositionenGesamt";
			this.laPositionenGesamt.Size = new System.Drawing.Size(107, 24);
			this.laPositionenGesamt.TabIndex = 76;
			this.laPositionenGesamt.Text = "gesamt";
			this.laPositionenGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucPositionenGesamt
			//
			this.ucPositionenGesamt.ComboboxProtected = true;
			this.ucPositionenGesamt.EinheitenListe = null;
			this.ucPositionenGesamt.Location = new System.Drawing.Point(425, 104);
			this.ucPositionenGesamt.Name = "ucPositionenGesamt";
			this.ucPositionenGesamt.Protected = true;
			this.ucPositionenGesamt.Size = new System.Drawing.Size(168, 24);
			this.ucPositionenGesamt.TabIndex = 75;
			this.ucPositionenGesamt.TabStop = false;
			this.ucPositionenGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucPositionenGesamt.TextboxProtected = true;
			this.ucPositionenGesamt.TextboxProtectedSperre = false;
			//
			// laSummeGutmenge
			//
			this.laSummeGutmenge.Location = new System.Drawing.Point(312, 32);
			this.laSummeGutmenge.Name = "laSummeGutmenge";
			this.laSummeGutmenge.Size = new System.Drawing.Size(107, 23);
			this.laSummeGutmenge.TabIndex = 65;
			this.laSummeGutmenge.Text = "Gutmenge";
			this.laSummeGutmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucFremdvergabe
			//
			this.ucFremdvergabe.ComboboxProtected = true;
			this.ucFremdvergabe.EinheitenListe = null;
			this.ucFremdvergabe.Location = new System.Drawing.Point(425, 256);
			this.ucFremdvergabe.Name = "ucFremdvergabe";
			this.ucFremdvergabe.Protected = true;
			this.ucFremdvergabe.Size = new System.Drawing.Size(168, 24);
			this.ucFremdvergabe.TabIndex = 8;
			this.ucFremdvergabe.TabStop = false;
			this.ucFremdvergabe.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucFremdvergabe.TextboxProtected = true;
			this.ucFremdvergabe.TextboxProtectedSperre = false;
			//
			// laFremdvergabe
			//
			this.laFremdvergabe.Location = new System.Drawing.Point(312, 256);
			this.laFremdvergabe.Name = "laFremdvergabe";
			this.laFremdvergabe.Size = new System.Drawing.Size(112, 23);
			this.laFremdvergabe.TabIndex = 35;
			this.laFremdvergabe.Text = "Fremdvergabe";
			this.laFremdvergabe.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laSollmenge
			//
			this.laSollmenge.Location = new System.Drawing.Point(8, 256);
			this.laSollmenge.Name = "laSollmenge";
			this.laSollmenge.Size = new System.Drawing.Size(112, 23);
			this.laSollmenge.TabIndex = 19;
			this.laSollmenge.Text = "Sollmenge";
			this.laSollmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laZurueckgemeldet
			//
			this.laZurueckgemeldet.Location = new System.Drawing.Point(8, 32);
			this.laZurueckgemeldet.Name = "laZurueckgemeldet";
			this.laZurueckgemeldet.Size = new System.Drawing.Size(96, 23);
			this.laZurueckgemeldet.TabIndex = 74;
			this.laZurueckgemeldet.Text = "zurückgemeldet";
			this.laZurueckgemeldet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucZurückgemeldet
			//
			this.ucZurückgemeldet.ComboboxProtected = false;
			this.ucZurückgemeldet.EinheitenListe = null;
			this.ucZurückgemeldet.Location = new System.Drawing.Point(120, 32);
			this.ucZurückgemeldet.Name = "ucZurückgemeldet";
			this.ucZurückgemeldet.Protected = false;
			this.ucZurückgemeldet.Size = new System.Drawing.Size(168, 24);
			this.ucZurückgemeldet.TabIndex = 8;
			this.ucZurückgemeldet.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucZurückgemeldet.TextboxProtected = false;
			this.ucZurückgemeldet.TextboxProtectedSperre = false;
			//
			// ucSollmenge
			//
			this.ucSollmenge.ComboboxProtected = true;
			this.ucSollmenge.EinheitenListe = null;
			this.ucSollmenge.Location = new System.Drawing.Point(120, 256);
			this.ucSollmenge.Name = "ucSollmenge";
			this.ucSollmenge.Protected = true;
			this.ucSollmenge.Size = new System.Drawing.Size(168, 24);
			this.ucSollmenge.TabIndex = 7;
			this.ucSollmenge.TabStop = false;
			this.ucSollmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucSollmenge.TextboxProtected = true;
			this.ucSollmenge.TextboxProtectedSperre = false;
			//
			// laZeitLohnGesamt
			//
			this.laZeitLohnGesamt.Location = new System.Drawing.Point(312, 192);
			this.laZeitLohnGesamt.Name = "laZeitLohnGesamt";
			this.laZeitLohnGesamt.Size = new System.Drawing.Size(107, 23);
			this.laZeitLohnGesamt.TabIndex = 62;
			this.laZeitLohnGesamt.Text = "Zeit (Lohn)";
			this.laZeitLohnGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laZeitLohn
			//
			this.laZeitLohn.Location = new System.Drawing.Point(8, 192);
			this.laZeitLohn.Name = "laZeitLohn";
			this.laZeitLohn.Size = new System.Drawing.Size(107, 23);
			this.laZeitLohn.TabIndex = 71;
			this.laZeitLohn.Text = "Zeit (Lohn)";
			this.laZeitLohn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laZeitMaschineGesamt
			//
			this.laZeitMaschineGesamt.Location = new System.Drawing.Point(312, 216);
			this.laZeitMaschineGesamt.Name = "laZeitMaschineGesamt";
			this.laZeitMaschineGesamt.Size = new System.Drawing.Size(107, 23);
			this.laZeitMaschineGesamt.TabIndex = 63;
			this.laZeitMaschineGesamt.Text = "Zeit (Maschine)";
			this.laZeitMaschineGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laRuestzeitGesamt
			//
			this.laRuestzeitGesamt.Location = new System.Drawing.Point(312, 168);
			this.laRuestzeitGesamt.Name = "laRuestzeitGesamt";
			this.laRuestzeitGesamt.Size = new System.Drawing.Size(107, 23);
			this.laRuestzeitGesamt.TabIndex = 64;
			this.laRuestzeitGesamt.Text = "Rüstzeit";
			this.laRuestzeitGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laZeitMaschine
			//
			this.laZeitMaschine.Location = new System.Drawing.Point(8, 216);
			this.laZeitMaschine.Name = "laZeitMaschine";
			this.laZeitMaschine.Size = new System.Drawing.Size(107, 23);
			this.laZeitMaschine.TabIndex = 72;
			this.laZeitMaschine.Text = "Zeit (Maschine)";
			this.laZeitMaschine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laMehrarbeitGesamt
			//
			this.laMehrarbeitGesamt.Location = new System.Drawing.Point(312, 56);
			this.laMehrarbeitGesamt.Name = "laMehrarbeitGesamt";
			this.laMehrarbeitGesamt.Size = new System.Drawing.Size(107, 23);
			this.laMehrarbeitGesamt.TabIndex = 58;
			this.laMehrarbeitGesamt.Text = "Mehrmenge";
			this.laMehrarbeitGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laRuestzeit
			//
			this.laRuestzeit.Location = new System.Drawing.Point(8, 168);
			this.laRuestzeit.Name = "laRuestzeit";
			this.laRuestzeit.Size = new System.Drawing.Size(107, 23);
			this.laRuestzeit.TabIndex = 73;
			this.laRuestzeit.Text = "Rüstzeit";
			this.laRuestzeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laAusschussGesamt
			//
			this.laAusschussGesamt.Location = new System.Drawing.Point(312, 80);
			this.laAusschussGesamt.Name = "laAusschussGesamt";
			this.laAusschussGesamt.Size = new System.Drawing.Size(107, 23);
			this.laAusschussGesamt.TabIndex = 56;
			this.laAusschussGesamt.Text = "Auschuss";
			this.laAusschussGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laNacharbeitGesamt
			//
			this.laNacharbeitGesamt.Location = new System.Drawing.Point(312, 136);
			this.laNacharbeitGesamt.Name = "laNacharbeitGesamt";
			this.laNacharbeitGesamt.Size = new System.Drawing.Size(107, 23);
			this.laNacharbeitGesamt.TabIndex = 57;
			this.laNacharbeitGesamt.Text = "Nacharbeit";
			this.laNacharbeitGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laGutmenge
			//
			this.laGutmenge.Location = new System.Drawing.Point(8, 56);
			this.laGutmenge.Name = "laGutmenge";
			this.laGutmenge.Size = new System.Drawing.Size(112, 23);
			this.laGutmenge.TabIndex = 68;
			this.laGutmenge.Text = "davon Gutmenge";
			this.laGutmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucMehrarbeitGesamt
			//
			this.ucMehrarbeitGesamt.ComboboxProtected = true;
			this.ucMehrarbeitGesamt.EinheitenListe = null;
			this.ucMehrarbeitGesamt.Location = new System.Drawing.Point(425, 56);
			this.ucMehrarbeitGesamt.Name = "ucMehrarbeitGesamt";
			this.ucMehrarbeitGesamt.Protected = true;
			this.ucMehrarbeitGesamt.Size = new System.Drawing.Size(168, 24);
			this.ucMehrarbeitGesamt.TabIndex = 3;
			this.ucMehrarbeitGesamt.TabStop = false;
			this.ucMehrarbeitGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMehrarbeitGesamt.TextboxProtected = true;
			this.ucMehrarbeitGesamt.TextboxProtectedSperre = false;
			//
			// ucSummeGesamt
			//
			this.ucSummeGesamt.ComboboxProtected = true;
			this.ucSummeGesamt.EinheitenListe = null;
			this.ucSummeGesamt.Location = new System.Drawing.Point(425, 32);
			this.ucSummeGesamt.Name = "ucSummeGesamt";
			this.ucSummeGesamt.Protected = true;
			this.ucSummeGesamt.Size = new System.Drawing.Size(168, 24);
			this.ucSummeGesamt.TabIndex = 0;
			this.ucSummeGesamt.TabStop = false;
			this.ucSummeGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucSummeGesamt.TextboxProtected = true;
			this.ucSummeGesamt.TextboxProtectedSperre = false;
			//
			// laAusschuss
			//
			this.laAusschuss.Location = new System.Drawing.Point(8, 80);
			this.laAusschuss.Name = "laAusschuss";
			this.laAusschuss.Size = new System.Drawing.Size(112, 23);
			this.laAusschuss.TabIndex = 66;
			this.laAusschuss.Text = "davon Ausschuss";
			this.laAusschuss.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucRüstzeitGesamt
			//
			this.ucRüstzeitGesamt.ComboboxProtected = true;
			this.ucRüstzeitGesamt.EinheitenListe = null;
			this.ucRüstzeitGesamt.Location = new System.Drawing.Point(425, 168);
			this.ucRüstzeitGesamt.Name = "ucRüstzeitGesamt";
			this.ucRüstzeitGesamt.Protected = true;
			this.ucRüstzeitGesamt.Size = new System.Drawing.Size(168, 24);
			this.ucRüstzeitGesamt.TabIndex = 4;
			this.ucRüstzeitGesamt.TabStop = false;
			this.ucRüstzeitGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucRüstzeitGesamt.TextboxProtected = true;
			this.ucRüstzeitGesamt.TextboxProtectedSperre = false;
			//
			// laNacharbeit
			//
			this.laNacharbeit.Location = new System.Drawing.Point(8, 136);
			this.laNacharbeit.Name = "laNacharbeit";
			this.laNacharbeit.Size = new System.Drawing.Size(96, 23);
			this.laNacharbeit.TabIndex = 67;
			this.laNacharbeit.Text = "Nacharbeit";
			this.laNacharbeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucNacharbeitGesamt
			//
			this.ucNacharbeitGesamt.ComboboxProtected = true;
			this.ucNacharbeitGesamt.EinheitenListe = null;
			this.ucNacharbeitGesamt.Location = new System.Drawing.Point(425, 136);
			this.ucNacharbeitGesamt.Name = "ucNacharbeitGesamt";
			this.ucNacharbeitGesamt.Protected = true;
			this.ucNacharbeitGesamt.Size = new System.Drawing.Size(168, 24);
			this.ucNacharbeitGesamt.TabIndex = 2;
			this.ucNacharbeitGesamt.TabStop = false;
			this.ucNacharbeitGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucNacharbeitGesamt.TextboxProtected = true;
			this.ucNacharbeitGesamt.TextboxProtectedSperre = false;
			//
			// ucGutmenge
			//
			this.ucGutmenge.ComboboxProtected = true;
			this.ucGutmenge.EinheitenListe = null;
			this.ucGutmenge.Location = new System.Drawing.Point(120, 56);
			this.ucGutmenge.Name = "ucGutmenge";
			this.ucGutmenge.Protected = true;
			this.ucGutmenge.Size = new System.Drawing.Size(168, 24);
			this.ucGutmenge.TabIndex = 0;
			this.ucGutmenge.TabStop = false;
			this.ucGutmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucGutmenge.TextboxProtected = true;
			this.ucGutmenge.TextboxProtectedSperre = false;
			//
			// ucZeitMaschineGesamt
			//
			this.ucZeitMaschineGesamt.ComboboxProtected = true;
			this.ucZeitMaschineGesamt.EinheitenListe = null;
			this.ucZeitMaschineGesamt.Location = new System.Drawing.Point(425, 216);
			this.ucZeitMaschineGesamt.Name = "ucZeitMaschineGesamt";
			this.ucZeitMaschineGesamt.Protected = true;
			this.ucZeitMaschineGesamt.Size = new System.Drawing.Size(168, 24);
			this.ucZeitMaschineGesamt.TabIndex = 6;
			this.ucZeitMaschineGesamt.TabStop = false;
			this.ucZeitMaschineGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucZeitMaschineGesamt.TextboxProtected = true;
			this.ucZeitMaschineGesamt.TextboxProtectedSperre = false;
			//
			// ucZeitGesamt
			//
			this.ucZeitGesamt.ComboboxProtected = true;
			this.ucZeitGesamt.EinheitenListe = null;
			this.ucZeitGesamt.Location = new System.Drawing.Point(425, 192);
			this.ucZeitGesamt.Name = "ucZeitGesamt";
			this.ucZeitGesamt.Protected = true;
			this.ucZeitGesamt.Size = new System.Drawing.Size(168, 24);
			this.ucZeitGesamt.TabIndex = 5;
			this.ucZeitGesamt.TabStop = false;
			this.ucZeitGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucZeitGesamt.TextboxProtected = true;
			this.ucZeitGesamt.TextboxProtectedSperre = false;
			//
			// cbAusschussgrund
			//
			this.cbAusschussgrund.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAusschussgrund.FormattingEnabled = true;
			this.cbAusschussgrund.Location = new System.Drawing.Point(120, 108);
			this.cbAusschussgrund.Name = "cbAusschussgrund";
			this.cbAusschussgrund.SelectedID = 0;
			this.cbAusschussgrund.Size = new System.Drawing.Size(168, 23);
			this.cbAusschussgrund.TabIndex = 1003;
			//
			// laAusschussgrund
			//
			this.laAusschussgrund.AutoSize = true;
			this.laAusschussgrund.Location = new System.Drawing.Point(8, 111);
			this.laAusschussgrund.Name = "laAusschussgrund";
			this.laAusschussgrund.Size = new System.Drawing.Size(101, 15);
			this.laAusschussgrund.TabIndex = 1002;
			this.laAusschussgrund.Text = "Ausschussgrund";
			this.laAusschussgrund.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucAusschussGesamt
			//
			this.ucAusschussGesamt.ComboboxProtected = true;
			this.ucAusschussGesamt.EinheitenListe = null;
			this.ucAusschussGesamt.Location = new System.Drawing.Point(425, 80);
			this.ucAusschussGesamt.Name = "ucAusschussGesamt";
			this.ucAusschussGesamt.Protected = true;
			this.ucAusschussGesamt.Size = new System.Drawing.Size(168, 24);
			this.ucAusschussGesamt.TabIndex = 1;
			this.ucAusschussGesamt.TabStop = false;
			this.ucAusschussGesamt.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucAusschussGesamt.TextboxProtected = true;
			this.ucAusschussGesamt.TextboxProtectedSperre = false;
			//
			// ucNacharbeit
			//
			this.ucNacharbeit.ComboboxProtected = false;
			this.ucNacharbeit.EinheitenListe = null;
			this.ucNacharbeit.Location = new System.Drawing.Point(120, 136);
			this.ucNacharbeit.Name = "ucNacharbeit";
			this.ucNacharbeit.Protected = false;
			this.ucNacharbeit.Size = new System.Drawing.Size(168, 24);
			this.ucNacharbeit.TabIndex = 11;
			this.ucNacharbeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucNacharbeit.TextboxProtected = false;
			this.ucNacharbeit.TextboxProtectedSperre = false;
			//
			// ucZeitMaschine
			//
			this.ucZeitMaschine.ComboboxProtected = false;
			this.ucZeitMaschine.EinheitenListe = null;
			this.ucZeitMaschine.Location = new System.Drawing.Point(120, 216);
			this.ucZeitMaschine.Name = "ucZeitMaschine";
			this.ucZeitMaschine.Protected = false;
			this.ucZeitMaschine.Size = new System.Drawing.Size(168, 24);
			this.ucZeitMaschine.TabIndex = 14;
			this.ucZeitMaschine.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucZeitMaschine.TextboxProtected = false;
			this.ucZeitMaschine.TextboxProtectedSperre = false;
			//
			// ucRüstzeit
			//
			this.ucRüstzeit.ComboboxProtected = false;
			this.ucRüstzeit.EinheitenListe = null;
			this.ucRüstzeit.Location = new System.Drawing.Point(120, 168);
			this.ucRüstzeit.Name = "ucRüstzeit";
			this.ucRüstzeit.Protected = false;
			this.ucRüstzeit.Size = new System.Drawing.Size(168, 24);
			this.ucRüstzeit.TabIndex = 12;
			this.ucRüstzeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucRüstzeit.TextboxProtected = false;
			this.ucRüstzeit.TextboxProtectedSperre = false;
			//
			// ucZeit
			//
			this.ucZeit.ComboboxProtected = false;
			this.ucZeit.EinheitenListe = null;
			this.ucZeit.Location = new System.Drawing.Point(120, 192);
			this.ucZeit.Name = "ucZeit";
			this.ucZeit.Protected = false;
			this.ucZeit.Size = new System.Drawing.Size(168, 24);
			this.ucZeit.TabIndex = 13;
			this.ucZeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucZeit.TextboxProtected = false;
			this.ucZeit.TextboxProtectedSperre = false;
			//
			// ucAusschuss
			//
			this.ucAusschuss.ComboboxProtected = false;
			this.ucAusschuss.EinheitenListe = null;
			this.ucAusschuss.Location = new System.Drawing.Point(120, 80);
			this.ucAusschuss.Name = "ucAusschuss";
			this.ucAusschuss.Protected = false;
			this.ucAusschuss.Size = new System.Drawing.Size(168, 24);
			this.ucAusschuss.TabIndex = 10;
			this.ucAusschuss.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucAusschuss.TextboxProtected = false;
			this.ucAusschuss.TextboxProtectedSperre = false;
			//
			// gbRessMitarbeiter
			//
			this.gbRessMitarbeiter.Controls.Add(this.cbMaschine);
			this.gbRessMitarbeiter.Controls.Add(this.cbMitarbeiter);
			this.gbRessMitarbeiter.Controls.Add(this.laMaschine);
			this.gbRessMitarbeiter.Controls.Add(this.ucMaschine);
			this.gbRessMitarbeiter.Controls.Add(this.ucMitarbeiter);
			this.gbRessMitarbeiter.Controls.Add(this.laMeldenfuerMaschinen);
			this.gbRessMitarbeiter.Controls.Add(this.laMitarbeiter);
			this.gbRessMitarbeiter.Controls.Add(this.cbMeldenfürMaschine);
			this.gbRessMitarbeiter.Controls.Add(this.lbMeldenfürMaschnine);
			this.gbRessMitarbeiter.Controls.Add(this.cbMeldenfürMitarbeiter);
			this.gbRessMitarbeiter.Location = new System.Drawing.Point(8, 8);
			this.gbRessMitarbeiter.Name = "gbRessMitarbeiter";
			this.gbRessMitarbeiter.Size = new System.Drawing.Size(602, 128);
			this.gbRessMitarbeiter.TabIndex = 0;
			this.gbRessMitarbeiter.TabStop = false;
			this.gbRessMitarbeiter.Text = "Ressourcen";
			//
			// cbMaschine
			//
			this.cbMaschine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMaschine.Location = new System.Drawing.Point(188, 72);
			this.cbMaschine.Name = "cbMaschine";
			this.cbMaschine.Size = new System.Drawing.Size(396, 23);
			this.cbMaschine.TabIndex = 5;
			this.cbMaschine.SelectedIndexChanged += new System.EventHandler(this.cbMaschine_SelectedIndexChanged);
			//
			// cbMitarbeiter
			//
			this.cbMitarbeiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMitarbeiter.Location = new System.Drawing.Point(188, 16);
			this.cbMitarbeiter.Name = "cbMitarbeiter";
			this.cbMitarbeiter.Size = new System.Drawing.Size(396, 23);
			this.cbMitarbeiter.TabIndex = 2;
			this.cbMitarbeiter.SelectedIndexChanged += new System.EventHandler(this.cbMitarbeiter_SelectedIndexChanged);
			//
			// laMaschine
			//
			this.laMaschine.Location = new System.Drawing.Point(8, 73);
			this.laMaschine.Name = "laMaschine";
			this.laMaschine.Size = new System.Drawing.Size(64, 23);
			this.laMaschine.TabIndex = 29;
			this.laMaschine.Text = "Maschine";
			this.laMaschine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucMaschine
			//
			this.ucMaschine.Location = new System.Drawing.Point(120, 72);
			this.ucMaschine.Name = "ucMaschine";
			this.ucMaschine.Ressource = null;
			this.ucMaschine.RessourcenNummer = "";
			this.ucMaschine.Size = new System.Drawing.Size(67, 22);
			this.ucMaschine.TabIndex = 4;
			this.ucMaschine.Typ = null;
			this.ucMaschine.AuswahlGeändert += new System.EventHandler(this.ucMaschine_AuswahlGeändert);
			//
			// ucMitarbeiter
			//
			this.ucMitarbeiter.Location = new System.Drawing.Point(120, 16);
			this.ucMitarbeiter.Name = "ucMitarbeiter";
			this.ucMitarbeiter.Ressource = null;
			this.ucMitarbeiter.RessourcenNummer = "";
			this.ucMitarbeiter.Size = new System.Drawing.Size(67, 22);
			this.ucMitarbeiter.TabIndex = 1;
			this.ucMitarbeiter.Typ = null;
			this.ucMitarbeiter.AuswahlGeändert += new System.EventHandler(this.ucMitarbeiter_AuswahlGeändert);
			//
			// laMeldenfuerMaschinen
			//
			this.laMeldenfuerMaschinen.Location = new System.Drawing.Point(8, 96);
			this.laMeldenfuerMaschinen.Name = "laMeldenfuerMaschinen";
			this.laMeldenfuerMaschinen.Size = new System.Drawing.Size(96, 24);
			this.laMeldenfuerMaschinen.TabIndex = 40;
			this.laMeldenfuerMaschinen.Text = "Melden für";
			this.laMeldenfuerMaschinen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// laMitarbeiter
			//
			this.laMitarbeiter.Location = new System.Drawing.Point(8, 16);
			this.laMitarbeiter.Name = "laMitarbeiter";
			this.laMitarbeiter.Size = new System.Drawing.Size(80, 23);
			this.laMitarbeiter.TabIndex = 21;
			this.laMitarbeiter.Text = "Arbeitskraft";
			this.laMitarbeiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cbMeldenfürMaschine
			//
			this.cbMeldenfürMaschine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMeldenfürMaschine.Location = new System.Drawing.Point(120, 96);
			this.cbMeldenfürMaschine.Name = "cbMeldenfürMaschine";
			this.cbMeldenfürMaschine.SelectedID = 0;
			this.cbMeldenfürMaschine.Size = new System.Drawing.Size(464, 23);
			this.cbMeldenfürMaschine.TabIndex = 6;
			//
			// lbMeldenfürMaschnine
			//
			this.lbMeldenfürMaschnine.Location = new System.Drawing.Point(8, 39);
			this.lbMeldenfürMaschnine.Name = "lbMeldenfürMaschnine";
			this.lbMeldenfürMaschnine.Size = new System.Drawing.Size(80, 24);
			this.lbMeldenfürMaschnine.TabIndex = 39;
			this.lbMeldenfürMaschnine.Text = "Melden für";
			this.lbMeldenfürMaschnine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cbMeldenfürMitarbeiter
			//
			this.cbMeldenfürMitarbeiter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMeldenfürMitarbeiter.Location = new System.Drawing.Point(120, 40);
			this.cbMeldenfürMitarbeiter.Name = "cbMeldenfürMitarbeiter";
			this.cbMeldenfürMitarbeiter.SelectedID = 0;
			this.cbMeldenfürMitarbeiter.Size = new System.Drawing.Size(464, 23);
			this.cbMeldenfürMitarbeiter.TabIndex = 3;
			//
			// BDEDialog
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(615, 528);
			this.Controls.Add(this.gbStatus);
			this.Name = "BDEDialog";
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.gbStatus, 0);
			this.buttonPanel.ResumeLayout(false);
			this.gbStatus.ResumeLayout(false);
			this.gbMaterialentnahme.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.gbRessMitarbeiter.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
