/*
 * Shows a machine hourly rate calculation as a dialog: the constructor copies a machine's stored
 * data into numeric text boxes, and TextboxZuweisung derives every dependent box from them in a
 * fixed chain through MaschinenstundensatzrechnungFormeln. The chain runs from usage time, through
 * fixed and variable costs on a kalkulatorisch and a bilanziell basis, to hourly and minute rates.
 * Validation handlers rerun that chain when inputs change, and keep paired boxes equal, such as
 * the two day counts and the two electricity prices. TextboxZuweisungAufrufFlag gates every rerun
 * and is only set once all boxes are filled. The Werte property packs the inputs and the minute
 * rates of the selected basis into a MaschinenstundensatzWerte object for the caller.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung
{
    public partial class MaschinenstundensatzrechnungFormular : WindowsControlLibrary.Base.ZephirDialog
	{
		#region Eigenschaften
		/// <summary>
		/// Source data of the machine: read by the constructor and by TextboxZuweisung. Its
		/// AnlagengutDatenÜbernehmen flag is set by the checkbox handler and cleared again once
		/// TextboxZuweisung has imported the asset values.
		/// </summary>
		private MaschinenstundensatzrechnungDaten daten;
		/// <summary>
		/// Backing field of WerteÜbernehmen; reading Werte sets it to true.
		/// </summary>
		private bool werteÜbernehmen;
		/// <summary>
		/// Current year taken from daten; TextboxZuweisung uses it only to compute the remaining
		/// bilanziell useful life.
		/// </summary>
		private int AktuellesJahr;
		/// <summary>
		/// Gate for recomputation. It is false by default, so handlers that run before the
		/// constructor has filled every box do nothing. The sync handlers also clear it while they
		/// copy a value into the partner box, so the partner's handler, if triggered, neither
		/// copies back nor recomputes a second time.
		/// </summary>
		private bool TextboxZuweisungAufrufFlag;
		/// <summary>
		/// Set once the missing asset data notice has been shown, so switching back to the fixed
		/// costs tab does not repeat it.
		/// </summary>
		private bool messageboxflag;

		/// <summary>
		/// alle berechneten Werte
		/// </summary>
		public MaschinenstundensatzWerte Werte
		{
			// Reads the boxes on each call, so the result reflects the latest run of
			// TextboxZuweisung. The constructor has already run it once, so the values are filled
			// even if the user changed nothing.
			get
			{
				MaschinenstundensatzWerte w = new MaschinenstundensatzWerte();

				// Only the minute rates depend on the chosen basis. If neither radio button is
				// checked, Ta and Ts keep their default of 0 while all other values are still
				// filled.
				if(raKalkulatorisch.Checked) 
				{
					w.Ta            = tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz.Value;
					w.Ts            = tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz.Value;
				}
				else if (raBilanziell.Checked==true)
				{
					w.Ta            = tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz.Value;
					w.Ts            = tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz.Value;
				}

				w.NutzungsdauerKalkulatorisch = tbNutzungsdauerKalkulatorisch.Value;
				w.NutzungsdauerBilanziell     = tbNutzungsdauerBilanziell.Value    ;
				w.Anschaffungsjahr            = tbAnschaffungsjahr.Value           ;
				w.Anschaffungskosten          = tbAnschaffungskosten.Value         ;
				w.Wiederbeschaffungskosten    = tbWiederbeschaffungskosten.Value   ;
				w.Schrottwert                 = tbSchrottwert.Value                ;
				w.Zinssatz                    = tbZinssatz.Value                   ;
				
				// Reading Werte has the side effect of setting WerteÜbernehmen to true, whatever
				// value it had before.
				WerteÜbernehmen = true;

				// Laufzeit is read from the Bearbeiten day box only. The Rüsten day box is not
				// returned, because the two sync handlers keep it equal to this one.
				w.Laufzeit                    = tbLaufzeitBearbeitenTageProJahr.Value;
				w.Rüstzeit                    = tbRüstzeitStundenProTag.Value;
				w.Bearbeitungszeit            = tbBearbeitungszeitStundenProTag.Value;
				w.InstandhaltungskostenProJahr=tbInstandhaltungskostenProJahr.Value;
				w.Flächenbedarf               = tbFlächenbedarf.Value;
				w.SonstigeKostenProJahr       = tbSonstigeKostenProJahr.Value;
				w.StromverbrauchRüsten        = tbStromverbrauchRüstzeitVariableKosten.Value;
				w.StromverbrauchBearbeiten    = tbStromverbrauchBearbeitungszeitVariableKosten.Value;
				w.SonstigeKostenProStundeRüsten=tbSonstigeKostenProStundeRüstzeitVariableKosten.Value;
				w.SonstigeKostenProStundeBearbeiten=tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Value;

				return w;
			}
		}

		/// <summary>
		/// gibt an, ob bei Übernahme der Werte die Maschinen-Werte überschrieben werden sollen.
		/// </summary>
		public bool WerteÜbernehmen
		{
			get { return werteÜbernehmen; }
			set { werteÜbernehmen = value; }
		}

		#endregion

		#region Konstruktoren

		/// <summary>
		/// Call order matters: InitializeComponent must create the boxes before they are written.
		/// Then all inputs are filled, the gate is opened, one full computation runs, and the two
		/// electricity price handlers are attached.
		/// </summary>
		public MaschinenstundensatzrechnungFormular(MaschinenstundensatzrechnungDaten daten)
		{
			HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.Ressourcen;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.daten = daten;
			// Both day count boxes, Rüsten and Bearbeiten, start from the same LaufzeitTageProJahr
			// value, matching the equality the sync handlers maintain afterwards.
			tbRüstzeitStundenProTag.Value      = daten.RüststundenProTag.Wert;
			tbLaufzeitRüstenTageProJahr.Value  = daten.LaufzeitTageProJahr.Wert;
			tbBearbeitungszeitStundenProTag.Value=daten.BearbeitungsstundenProTag.Wert;
			tbLaufzeitBearbeitenTageProJahr.Value=daten.LaufzeitTageProJahr.Wert;
			tbWiederbeschaffungskosten.Value  = daten.Wiederbeschaffungskosten;
			tbSchrottwert.Value               = daten.Schrottwert;
			tbNutzungsdauerKalkulatorisch.Value=daten.NutzungsdauerKalkulatorisch;
			tbZinssatz.Value                  = daten.Zinssatz;
			tbInstandhaltungskostenProJahr.Value=daten.InstandhaltungskostenProJahr;
			tbFlächenbedarf.Value             = daten.Flächenbedarf.Wert;
			// The monthly room cost rate is filled from daten.Mietpreis and, unlike most inputs,
			// is not returned by Werte.
			tbRaumkostensatzProMonat.Value    = daten.Mietpreis;
			tbSonstigeKostenProJahr.Value     = daten.SonstigeKostenProJahrFixeKosten;
			tbNutzungsdauerBilanziell.Value   = daten.NutzungsdauerBilanziell;
			AktuellesJahr = daten.AktuellesJahr;
			tbAnschaffungsjahr.Value          = daten.Anschaffungsjahr;
			tbAnschaffungskosten.Value        = daten.Anschaffungskosten;
			tbStromverbrauchRüstzeitVariableKosten.Value=daten.StromverbrauchRüstzeit;
			// A single Stromkosten price fills both the Rüsten and the Bearbeiten electricity
			// price boxes, which the two Stromkosten handlers then keep equal.
			tbStromkostenRüstzeitVariableKosten.Value   =daten.Stromkosten;
			tbStromverbrauchBearbeitungszeitVariableKosten.Value=daten.StromverbrauchBearbeitungszeit;
			tbStromkostenBearbeitungszeitVariableKosten.Value=daten.Stromkosten;
			tbSonstigeKostenProStundeRüstzeitVariableKosten.Value=daten.SonstigeKostenProStundeRüstzeit;
			tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Value=daten.SonstigeKostenProStundeBearbeitungszeit;
						
			

			// Opening the gate only here ensures no recomputation ran on a partly filled form. The
			// direct call then computes all derived boxes once, from the initial values.
			TextboxZuweisungAufrufFlag=true;
			TextboxZuweisung();

			// Despite their TextChanged names, these two handlers are attached to Validating, so
			// they run when the box loses focus. Setting Cancel there keeps the focus in the box.
			tbStromkostenRüstzeitVariableKosten.Validating+=new System.ComponentModel.CancelEventHandler(this.tbStromkostenRüstzeitVariableKosten_TextChanged);
			tbStromkostenBearbeitungszeitVariableKosten.Validating+=new System.ComponentModel.CancelEventHandler(this.tbStromkostenBearbeitungszeitVariableKosten_TextChanged);

			// The import checkbox is offered only when the asset accounting values differ from the
			// machine values; otherwise there is nothing to take over.
			if(daten.AbweichendeAnlagenbuchhaltungWerteVonMaschinenWerten())
				cbAnlagengutÜbernehmen.Visible=true;
			else
				cbAnlagengutÜbernehmen.Visible=false;
		}

		#endregion

		/// <summary>
		/// Zuweisungen der Textboxen bei Änderung und Initialisierung des Formulars
		/// </summary>
		private void TextboxZuweisung()
		{
            // Runs when the user has requested the asset import. It overwrites the seven asset
            // related input boxes with the values from daten before anything is derived from them.
            if (daten.AnlagengutDatenÜbernehmen)
            {
                tbNutzungsdauerKalkulatorisch.Value = daten.NutzungsdauerKalkulatorisch;
                tbNutzungsdauerBilanziell.Value     = daten.NutzungsdauerBilanziell;
                tbAnschaffungsjahr.Value            = daten.Anschaffungsjahr;
                tbAnschaffungskosten.Value          = daten.Anschaffungskosten;
                tbWiederbeschaffungskosten.Value    = daten.Wiederbeschaffungskosten;
                tbSchrottwert.Value                 = daten.Schrottwert;
                tbZinssatz.Value                    = daten.Zinssatz;
                // Resetting the flag makes the import happen once per request; later
                // recomputations keep whatever the user typed afterwards.
                daten.AnlagengutDatenÜbernehmen     = false;
            }

			// Each following line reads boxes written by lines above it, so this order is
			// required: moving a line up would make it compute from stale values of the previous
			// run. Rüsten and Bearbeiten hours come first and feed the total usage time used by
			// every fixed cost line.
			tbRüsten.Value                                         = MaschinenstundensatzrechnungFormeln.GetRüstzeit     (tbRüstzeitStundenProTag.Value, tbLaufzeitRüstenTageProJahr.Value);
			tbBearbeiten.Value                                     = MaschinenstundensatzrechnungFormeln.GetBearbeitungszeit(tbLaufzeitBearbeitenTageProJahr.Value, tbBearbeitungszeitStundenProTag.Value);
			tbMaschinennutzungszeit.Value                          = MaschinenstundensatzrechnungFormeln.GetNutzungszeit  (tbRüsten.Value, tbBearbeiten.Value);

			// kalkulatorisch
			tbAbschreibungKalkulatorischGesamt.Value               = MaschinenstundensatzrechnungFormeln.GetAbschreibungKalkulatorisch(tbWiederbeschaffungskosten.Value, tbSchrottwert.Value, tbNutzungsdauerKalkulatorisch.Value, tbMaschinennutzungszeit.Value);
			// The kalkulatorisch basis derives depreciation and interest from
			// Wiederbeschaffungskosten. Depreciation also uses Schrottwert and the kalkulatorisch
			// useful life.
			tbZinskostenKalkulatorischGesamt.Value                 = MaschinenstundensatzrechnungFormeln.GetZinskostenKalkulatorisch(tbWiederbeschaffungskosten.Value, tbZinssatz.Value, tbMaschinennutzungszeit.Value);
			tbInstandhaltungskostenKalkulatorischGesamt.Value      = MaschinenstundensatzrechnungFormeln.GetInstandhaltungskosten(tbInstandhaltungskostenProJahr.Value, tbMaschinennutzungszeit.Value);
			tbRaumkostenKalkulatorischGesamt.Value                 = MaschinenstundensatzrechnungFormeln.GetRaumkosten   (tbFlächenbedarf.Value, tbRaumkostensatzProMonat.Value, tbMaschinennutzungszeit.Value);
			tbSonstigeKostenKalkulatorischGesamt.Value             = MaschinenstundensatzrechnungFormeln.GetSonstigeKostenFixeKosten(tbSonstigeKostenProJahr.Value, tbMaschinennutzungszeit.Value);
			// Adds the five kalkulatorisch fixed cost items computed above into one fixed cost
			// total.
			tbSummeFixeKostenKalkulatorischGesamt.Value            = MaschinenstundensatzrechnungFormeln.GetSummeKalkulatorisch(tbAbschreibungKalkulatorischGesamt.Value, tbZinskostenKalkulatorischGesamt.Value, tbInstandhaltungskostenKalkulatorischGesamt.Value, tbRaumkostenKalkulatorischGesamt.Value, tbSonstigeKostenKalkulatorischGesamt.Value);

			// bilanziell
			tbRestnutzungsdauerBilanziell.Value                    = MaschinenstundensatzrechnungFormeln.GetRestnutzungsdauer(tbNutzungsdauerBilanziell.Value, AktuellesJahr, tbAnschaffungsjahr.Value);

			// The bilanziell basis uses Anschaffungskosten and the bilanziell useful life instead,
			// and passes no Schrottwert.
			tbAbschreibungBilanziellGesamt.Value                   = MaschinenstundensatzrechnungFormeln.GetAbschreibungBilanziell(tbAnschaffungskosten.Value, tbNutzungsdauerBilanziell.Value, tbMaschinennutzungszeit.Value);
			tbZinskostenBilanziellGesamt.Value                     = MaschinenstundensatzrechnungFormeln.GetZinskostenBilanziell(tbAnschaffungskosten.Value, tbZinssatz.Value, tbMaschinennutzungszeit.Value);
			// Maintenance, room and other fixed costs use the same formulas and inputs as on the
			// kalkulatorisch basis, so these three items are equal on both bases.
			tbInstandhaltungskostenBilanziellGesamt.Value          = MaschinenstundensatzrechnungFormeln.GetInstandhaltungskosten(tbInstandhaltungskostenProJahr.Value, tbMaschinennutzungszeit.Value);
			tbRaumkostenBilanziellGesamt.Value                     = MaschinenstundensatzrechnungFormeln.GetRaumkosten   (tbFlächenbedarf.Value, tbRaumkostensatzProMonat.Value, tbMaschinennutzungszeit.Value);
			tbSonstigeKostenBilanziellGesamt.Value                 = MaschinenstundensatzrechnungFormeln.GetSonstigeKostenFixeKosten(tbSonstigeKostenProJahr.Value, tbMaschinennutzungszeit.Value);
			tbSummeFixeKostenBilanziellGesamt.Value                = MaschinenstundensatzrechnungFormeln.GetSummeBilanziell(tbAbschreibungBilanziellGesamt.Value, tbZinskostenBilanziellGesamt.Value, tbRaumkostenBilanziellGesamt.Value, tbInstandhaltungskostenBilanziellGesamt.Value, tbSonstigeKostenBilanziellGesamt.Value);
			
			// Energy costs per activity come from that activity's consumption and its electricity
			// price box.
			tbEnergiekostenRüstzeitVariableKosten.Value            = MaschinenstundensatzrechnungFormeln.GetEnergiekostenRüstzeit(tbStromverbrauchRüstzeitVariableKosten.Value, tbStromkostenRüstzeitVariableKosten.Value);
			tbEnergiekostenBearbeitungszeitVariableKosten.Value    = MaschinenstundensatzrechnungFormeln.GetEnergiekostenBearbeitungszeit(tbStromverbrauchBearbeitungszeitVariableKosten.Value, tbStromkostenBearbeitungszeitVariableKosten.Value);
			// Each activity's variable cost sum is its energy cost plus its other hourly costs.
			tbSummeVariableKostenRüsten.Value                      = MaschinenstundensatzrechnungFormeln.GetVariableKostenRüstzeit(tbEnergiekostenRüstzeitVariableKosten.Value, tbSonstigeKostenProStundeRüstzeitVariableKosten.Value);
			tbSummeVariableKostenBearbeiten.Value                  = MaschinenstundensatzrechnungFormeln.GetVariableKostenBearbeitungszeit(tbEnergiekostenBearbeitungszeitVariableKosten.Value, tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Value);

			// The fixed cost total of a basis is shown unchanged in both the Rüsten and the
			// Bearbeiten columns, since fixed costs do not depend on the activity.
			tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz.Value        = tbSummeFixeKostenKalkulatorischGesamt.Value;
			tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz.Value            = tbSummeFixeKostenBilanziellGesamt.Value;
			tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz.Value    = tbSummeFixeKostenKalkulatorischGesamt.Value;
			tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz.Value        = tbSummeFixeKostenBilanziellGesamt.Value;
			
			// Variable costs do not depend on the basis, so each activity's variable sum is copied
			// into both the kalkulatorisch and the bilanziell columns.
			tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz.Value    = tbSummeVariableKostenRüsten.Value;
			tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz.Value        = tbSummeVariableKostenRüsten.Value;
			tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz.Value= tbSummeVariableKostenBearbeiten.Value;
			tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz.Value    = tbSummeVariableKostenBearbeiten.Value;
			// Each of the four hourly rates combines the fixed total of its basis with the
			// variable sum of its activity. The four rates therefore differ only in these two
			// parts.
			tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz.Value   = MaschinenstundensatzrechnungFormeln.GetMaschinenstundensatzRüstzeitKalkulatorisch(tbSummeFixeKostenRüstenKalkulatorischMaschinenstundensatz.Value, tbSummeVariableKostenRüstenKalkulatorischMaschinenstundensatz.Value);
			tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz.Value       = MaschinenstundensatzrechnungFormeln.GetMaschinenstundensatzRüstzeitBilanziell(tbSummeFixeKostenRüstenBilanziellMaschinenstundensatz.Value, tbSummeVariableKostenRüstenBilanziellMaschinenstundensatz.Value);
			tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz.Value=MaschinenstundensatzrechnungFormeln.GetMaschinenstundensatzBearbeitungszeitKalkulatorisch(tbSummeFixeKostenBearbeitenKalkulatorischMaschinenstundensatz.Value, tbSummeVariableKostenBearbeitenKalkulatorischMaschinenstundensatz.Value);
			tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz.Value   = MaschinenstundensatzrechnungFormeln.GetMaschinenstundensatzBearbeitungszeitBilanziell(tbSummeFixeKostenBearbeitenBilanziellMaschinenstundensatz.Value, tbSummeVariableKostenBearbeitenBilanziellMaschinenstundensatz.Value);
			// The minute rates are derived from the hourly rates just computed; these four boxes
			// are the ones Werte returns as Ta and Ts.
			tbMaschinenminutensatzRüstenKalkulatorischMaschinenstundensatz.Value   = MaschinenstundensatzrechnungFormeln.GetMaschinenminutensatzRüstzeitKalkulatorisch(tbMaschinenstundensatzRüstenKalkulatorischMaschinenstundensatz.Value);
			tbMaschinenminutensatzRüstenBilanziellMaschinenstundensatz.Value       = MaschinenstundensatzrechnungFormeln.GetMaschinenminutensatzRüstzeitBilanziell(tbMaschinenstundensatzRüstenBilanziellMaschinenstundensatz.Value);
			tbMaschinenminutensatzBearbeitenKalkulatorischMaschinenstundensatz.Value=MaschinenstundensatzrechnungFormeln.GetMaschinenminutensatzBearbeitungszeitKalkulatorisch(tbMaschinenstundensatzBearbeitenKalkulatorischMaschinenstundensatz.Value);
			tbMaschinenminutensatzBearbeitenBilanziellMaschinenstundensatz.Value   = MaschinenstundensatzrechnungFormeln.GetMaschinenminutensatzBearbeitungszeitBilanziell(tbMaschinenstundensatzBearbeitenBilanziellMaschinenstundensatz.Value);
		}



		/// <summary>
		/// General recompute handler. Unlike the sync handlers it copies no value into a partner
		/// box, so it leaves the gate open.
		/// </summary>
		private void tbGesamt_TextboxÄndern(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (TextboxZuweisungAufrufFlag)
			{
				try
				{
					TextboxZuweisung();
				}
				catch(Exception ex)
				{ 
					// If any formula throws, setting Cancel rejects the validation of the box that
					// triggered it, and the exception is shown through ZephirEvents.
					e.Cancel = true;
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
				}
			}
		}

		/// <summary>
		/// Keeps both day counts equal: entering 220 Rüsten days per year sets the Bearbeiten days
		/// to 220 as well, and then recomputes.
		/// </summary>
		private void tbRüsttageProJahr_TextChanged(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (TextboxZuweisungAufrufFlag)
			{
				// Closing the gate before writing the partner box means any handler that write
				// triggers does nothing; only the explicit call below recomputes.
				TextboxZuweisungAufrufFlag = false;
				try
				{
					tbLaufzeitBearbeitenTageProJahr.Value = tbLaufzeitRüstenTageProJahr.Value;
					TextboxZuweisung();
				}
				catch(Exception ex)
				{
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
					e.Cancel = true;
				}
				// The catch block does not rethrow, so the gate is always reopened, even when the
				// computation failed.
				TextboxZuweisungAufrufFlag = true;
			}
		}

		/// <summary>
		/// Mirror of the Rüsten day handler: it copies the Bearbeiten days into the Rüsten box,
		/// then recomputes.
		/// </summary>
		private void tbBearbeitungstageProJahr_TextChanged(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (TextboxZuweisungAufrufFlag)
			{
				TextboxZuweisungAufrufFlag = false;
				try
				{
					tbLaufzeitRüstenTageProJahr.Value = tbLaufzeitBearbeitenTageProJahr.Value;
					TextboxZuweisung();
				}
				catch(Exception ex)
				{
					e.Cancel = true;
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
				}
				TextboxZuweisungAufrufFlag = true;
			}
		}

		/// <summary>
		/// Copies the Rüsten electricity price into the Bearbeiten price box and recomputes, so
		/// both activities always use one price.
		/// </summary>
		private void tbStromkostenRüstzeitVariableKosten_TextChanged(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (TextboxZuweisungAufrufFlag)
			{
				TextboxZuweisungAufrufFlag = false;
				try
				{
					tbStromkostenBearbeitungszeitVariableKosten.Value = tbStromkostenRüstzeitVariableKosten.Value;
					TextboxZuweisung();
				}
				catch(Exception ex)
				{
					e.Cancel = true;
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
				}
				TextboxZuweisungAufrufFlag = true;
			}
		}

		/// <summary>
		/// Mirror of the handler above: it copies the Bearbeiten price into the Rüsten price box.
		/// </summary>
		private void tbStromkostenBearbeitungszeitVariableKosten_TextChanged(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (TextboxZuweisungAufrufFlag)
			{
				TextboxZuweisungAufrufFlag = false;
				try
				{
					tbStromkostenRüstzeitVariableKosten.Value = tbStromkostenBearbeitungszeitVariableKosten.Value;
					TextboxZuweisung();
				}
				catch(Exception ex)
				{
					e.Cancel = true;
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
				}
				TextboxZuweisungAufrufFlag = true;
			}
		}

		private void tcMaschinenstundensatzrechnung_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The notice appears only if three things are true: the machine has no asset record,
			// the fixed costs tab was selected, and the notice has not been shown yet in this
			// dialog.
			if((daten.Maschine.AnlagenGut==null) && (tcMaschinenstundensatzrechnung.SelectedTab == this.tabFixeKosten) && (messageboxflag==false))
			{
                // Tells the user that no asset accounting data could be taken over and lists the
                // seven inputs to check; these are the same seven that the import in
                // TextboxZuweisung would fill.
                WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Es konnten keine Daten aus der Anlagenbuchhaltung übernommen werden. \n\nBitte prüfen Sie folgende Werte: \n\n- Kalkulatorische Nutzungsdauer \n- Bilanzielle Nutzungsdauer \n- Anschaffungsjahr \n- Anschaffungskosten \n- Wiederbeschaffungskosten \n- Schrottwert \n- Zinssatz"));
				messageboxflag=true;
			}
		}

	private void cbAnlagengutÜbernehmen_CheckedChanged(object sender, System.EventArgs e)
		{
			// Requests the asset import and hides the checkbox, so it cannot be toggled again.
			// TextboxZuweisung then imports once, clears the request and recomputes every derived
			// box from the imported values.
			daten.AnlagengutDatenÜbernehmen = true;
			cbAnlagengutÜbernehmen.Visible=false;
			TextboxZuweisung();
		}
	}

	/// <summary>
	/// Container-Klasse zum Zurückliefern der Maschinenstundensatzwerte
	/// </summary>
	public class MaschinenstundensatzWerte
	{
		#region Member

		/// <summary>
		/// Maschinenminutensatz der Bearbeitung
		/// </summary>
		private decimal ts;

		/// <summary>
		/// Maschinenminutensatz der Rüstung
		/// </summary>
		private decimal ta;

		/// <summary>
		/// kalkulatorische Nutzungsdauer in Jahren
		/// </summary>
		private int nutzungsdauerKalkulatorisch;
		
		/// <summary>
		/// bilanzielle Nutzungsdauer in Jahren
		/// </summary>
		private int nutzungsdauerBilanziell;
		
		/// <summary>
		/// Anschaffungsjahr
		/// </summary>
		private int anschaffungsjahr;
		
		/// <summary>
		/// Anschaffungskosten
		/// </summary>
		private decimal anschaffungskosten;
		
		/// <summary>
		/// Wiederbeschaffungskosten
		/// </summary>
		private decimal wiederbeschaffungskosten;
		
		/// <summary>
		/// Schrottwert
		/// </summary>
		private decimal schrottwert;
		
		/// <summary>
		/// Zinssatz in %
		/// </summary>
		private decimal zinssatz;
		
		/// <summary>
		/// Laufzeit in Tagen pro Jahr
		/// </summary>
		private decimal laufzeit;
		
		/// <summary>
		/// Rüstzeit pro Tag in Stunden
		/// </summary>
		private decimal rüstzeit;
		
		/// <summary>
		/// Bearbeitungszeit pro Tag in Stunden
		/// </summary>
		private decimal bearbeitungszeit;
		
		/// <summary>
		/// InstandhaltungskostenProJahr am Formular
		/// </summary>
		private decimal instandhaltungskostenProJahr;
		
		/// <summary>
		/// Flächenbedarf der Maschine am Formular
		/// </summary>
		private decimal flächenbedarf;
		
		/// <summary>
		/// sonstige Kosten am Formular fixe Kosten
		/// </summary>
		private decimal sonstigeKostenProJahr;
		
		/// <summary>
		/// Stromverbrauch für die Rüstzeit am Formular
		/// </summary>
		private decimal stromverbrauchRüsten;
		
		/// <summary>
		/// Stromverbrauch für die Bearbeitungszeit am Formular
		/// </summary>
		private decimal stromverbrauchBearbeiten;
		
		/// <summary>
		/// sonstige Kosten in EUR/Stunde am Formular Rüstzeit
		/// </summary>
		private decimal sonstigeKostenProStundeRüsten;
		
		/// <summary>
		/// sonstige Kosten in EUR/Stunde am Formular Bearbeitungszeit
		/// </summary>
		private decimal sonstigeKostenProStundeBearbeiten;
		
		#endregion

		#region Eigenschaften

		/// <summary>
		/// Maschinenminutensatz der Bearbeitung
		/// </summary>
		public decimal Ts
		{
			// Werte fills this from the Bearbeiten minute rate of the selected basis; if neither
			// basis radio button is checked it stays 0.
			get { return ts; }
			set { ts = value; }
		}
		
		/// <summary>
		/// Maschinenminutensatz der Rüstung
		/// </summary>
		public decimal Ta
		{
			// Werte fills this from the Rüsten minute rate of the selected basis; if neither basis
			// radio button is checked it stays 0.
			get { return ta; }
			set { ta = value; }
		}
		
		/// <summary>
		/// kalkulatorische Nutzungsdauer am Formular
		/// </summary>
		public int NutzungsdauerKalkulatorisch
		{
			get { return nutzungsdauerKalkulatorisch; }
			set { nutzungsdauerKalkulatorisch = value; }
		}
		
		/// <summary>
		/// bilanzielle Nutzungsdauer Formular
		/// </summary>
		public int NutzungsdauerBilanziell
		{
			get { return nutzungsdauerBilanziell; }
			set { nutzungsdauerBilanziell = value; }
		}
		
		/// <summary>
		/// Anschaffungsjahr am Formular
		/// </summary>
		public int Anschaffungsjahr
		{
			get { return anschaffungsjahr; }
			set { anschaffungsjahr = value; }
		}
		
		/// <summary>
		/// Anschaffungskosten am Formular
		/// </summary>
		public decimal Anschaffungskosten
		{
			get { return anschaffungskosten; }
			set { anschaffungskosten = value; }
		}
		
		/// <summary>
		/// Wiederbeschaffungskosten am Formular
		/// </summary>
		public decimal Wiederbeschaffungskosten
		{
			get { return wiederbeschaffungskosten; }
			set { wiederbeschaffungskosten = value; }
		}
		
		/// <summary>
		/// Schrottwert am Formular
		/// </summary>
		public decimal Schrottwert
		{
			get { return schrottwert; }
			set { schrottwert = value; }
		}
		
		/// <summary>
		/// Zinssatz am Formular in %
		/// </summary>
		public decimal Zinssatz
		{
			get { return zinssatz; }
			set { zinssatz = value; }
		}
		
		/// <summary>
		/// Laufzeit pro Jahr in Tagen
		/// </summary>
		public decimal Laufzeit
		{
			// Holds the Bearbeiten day count, which the dialog keeps equal to the Rüsten day
			// count.
			get { return laufzeit; }
			set { laufzeit = value; }
		}
		
		/// <summary>
		/// Rüstzeit am Formular pro Tag in Stunden
		/// </summary>
		public decimal Rüstzeit
		{
			get { return rüstzeit; }
			set { rüstzeit = value; }
		}
		
		/// <summary>
		/// Bearbeitungszeit am Formular pro Tag in Stunden
		/// </summary>
		public decimal Bearbeitungszeit
		{
			get { return bearbeitungszeit; }
			set { bearbeitungszeit = value; }
		}
		
		/// <summary>
		/// InstandhaltungskostenProJahr am Formular
		/// </summary>
		public decimal InstandhaltungskostenProJahr
		{
			get { return instandhaltungskostenProJahr ; }
			set { instandhaltungskostenProJahr = value; }
		}
		
		/// <summary>
		/// Flächenbedarf der Maschine am Formular in m²
		/// </summary>
		public decimal Flächenbedarf
		{
			get { return flächenbedarf; }
			set { flächenbedarf = value; }
		}
		
		/// <summary>
		/// sonstige Kosten am Formular fixe Kosten
		/// </summary>
		public decimal SonstigeKostenProJahr
		{
			get { return sonstigeKostenProJahr; }
			set { sonstigeKostenProJahr = value; }
		}
		
		/// <summary>
		/// Stromverbrauch für die Rüstzeit am Formular
		/// </summary>
		public decimal StromverbrauchRüsten
		{
			get { return stromverbrauchRüsten; }
			set { stromverbrauchRüsten = value; }
		}
		
		/// <summary>
		/// Stromverbrauch für die Bearbeitungszeit am Formular
		/// </summary>
		public decimal StromverbrauchBearbeiten
		{
			get { return stromverbrauchBearbeiten; }
			set { stromverbrauchBearbeiten = value; }
		}
		
		/// <summary>
		/// sonstige Kosten am Formular Rüstzeit EUR/Stunde
		/// </summary>
		public decimal SonstigeKostenProStundeRüsten
		{
			get { return sonstigeKostenProStundeRüsten; }
			set { sonstigeKostenProStundeRüsten = value; }
		}
		
		/// <summary>
		/// sonstige Kosten am Formular Bearbeitungszeit EUR/Stunde
		/// </summary>
		public decimal SonstigeKostenProStundeBearbeiten
		{
			get { return sonstigeKostenProStundeBearbeiten; }
			set { sonstigeKostenProStundeBearbeiten = value; }
		}

		#endregion

		#region Konstruktoren

		/// <summary>
		/// Leaves every value at its default of zero; the Werte property then fills them one by one
		/// through the setters.
		/// </summary>
		public MaschinenstundensatzWerte()
		{
		}

		public MaschinenstundensatzWerte(Maschine m)
		{
			MaschinenstundensatzrechnungDaten daten = new MaschinenstundensatzrechnungDaten(m);
		}

		#endregion
	}
}
