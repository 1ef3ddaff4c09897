/*
 * A Windows Forms dialog that turns a machine's cost inputs into hourly and per-minute rates for
 * setup time and processing time, each on a calculatory basis and a balance-sheet basis. The
 * constructor labels the unit fields with the client currency, copies the values of the passed
 * data object into the input boxes and runs TextboxZuweisung once to fill every derived box. The
 * validating handlers rerun that same calculation when an input changes. They only do so while
 * TextboxZuweisungAufrufFlag is true, which the constructor sets after the boxes are loaded. The
 * Werte property reads the boxes back into a new result object, taking the minute rates of
 * whichever basis is selected.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Ressourcen.Ressourcenstundensatzrechnung
{
    public partial class RessourcenstundensatzrechnungFormular : WindowsControlLibrary.Base.ZephirDialog
    {
        /// <summary>
        /// Takes the data object whose values are shown and recalculated; the dialog keeps a
        /// reference to it and clears its AnlagengutDatenÜbernehmen flag during recalculation.
        /// </summary>
        public
            RessourcenstundensatzrechnungFormular(RessourcenstundensatzrechnungDaten Daten)
        {
            // The handbook type is assigned before InitializeComponent, so it is already set when
            // the designer-generated controls are built.
            HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.Arbeitsplatz;
            InitializeComponent();

            // Without a current user the constructor stops here. Labels, input values, the
            // validating hooks and the checkbox visibility below are then left as the designer set
            // them, and daten is not assigned.
            if (User.Current == null)
            {
                return;
            }

            user = User.Current;

            // Each currency label uses the client currency code WKZ when it is non-empty and falls
            // back to the short name otherwise, followed by a translated time unit; for example a
            // code "EUR" gives "EUR / " plus the translation of "Stunde".
            LaSummeFixeKostenBilanziellGesamtMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaSummeFixeKostenKalkulatorischGesamtMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaSonstigeKostenBilanziellGesamtMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaSonstigeKostenKalkulatorischGesamtMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            // Yearly amounts and one-off amounts carry only the currency, with no time unit.
            LaSonstigeKostenProJahrMandantenwährung.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez);
            LaRaumkostenBilanziellGesamtMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaRaumkostenKalkulatorischGesamtMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            // The rent rate is priced per square metre rather than per hour, matching the area
            // value it is combined with in GetRaumkosten.
            LaMietpreisMandantenwährungProFlächeneinheit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / m²";
            LaInstandhaltungskostenBilanziellGesamtMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaInstandhaltungskostenKalkulatorischGesamtMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaInstandhaltungskostenProJahrMandantenwährung.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez);
            LaZinskostenBilanziellGesamtMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaZinskostenKalkulatorischGesamtMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaAbschreibungBilanziellGesamtMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaAbschreibungKalkulatorischGesamtMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaSchrottwertMandantenwährung.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez);
            LaAnschaffungskostenMandantenwährung.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez);
            LaWiederbeschaffungskostenMandantenwährung.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez);
            LaSonstigeKostenProStundeBearbeitungszeitVariableKostenMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaEnergiekostenBearbeitungszeitVariableKostenMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            // Electricity prices are per kWh, because they are combined with a consumption value
            // rather than with time.
            LaStromkostenBearbeitungszeitVariableKostenMandantenwährung.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / kWh";
            LaSummeVariableKostenBearbeitenMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaSonstigeKostenProStundeRüstzeitVariableKostenMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaEnergiekostenRüstzeitVariableKostenMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaStromkostenRüstzeitVariableKostenMandantenwährung.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / kWh";
            LaSummeVariableKostenRüstenMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            // The four minute-rate labels use "Minute"; the matching hourly rate labels below use
            // "Stunde".
            LaRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Minute");
            LaRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Minute");
            LaRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaSummeVariableKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaSummeFixeKostenBearbeitenBilanziellRessourcenstundensatzMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaRessourcenminutensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Minute");
            LaRessourcenminutensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Minute");
            LaRessourcenstundensatzRüstenBilanziellRessourcenstundensatzlMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaSummeVariableKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaSummeVariableKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaSummeFixeKostenRüstenBilanziellRessourcenstundensatzMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            LaSummeFixeKostenRüstenKalkulatorischRessourcenstundensatzMandantenwährungProZeit.Text = (user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez) + " / " + Sprachtools.Translate("Stunde");
            // Three different controls get the same caption, translated in the PPS domain.
            Bearbeiten.Text = Sprachtools.TranslateDom(Domain.PPS, "Bearbeiten");
            BearbeitungszeitGroupBox.Text = Sprachtools.TranslateDom(Domain.PPS, "Bearbeiten");
            GroupBoxBearbeitenRessourcenstundensatz.Text = Sprachtools.TranslateDom(Domain.PPS, "Bearbeiten");

            // The reference is kept for TextboxZuweisung, which reads and resets its
            // AnlagengutDatenÜbernehmen flag, and for the checkbox handler.
            daten = Daten;


            // The number of decimals for unit prices comes from the system setup and builds a
            // standard numeric format string; for example 2 gives "n2", which shows 1234.5 as
            // 1,234.50 in an English culture. Only the room cost rate box uses it.
            var nks = ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS;
            tbRaumkostensatzProMonat.Format = "n" + nks.ToString();

            // The setup and processing day counts are both loaded from the single value
            // LaufzeitTageProJahr. The processing box's handler later copies its value into the
            // setup box, so the two stay equal.
            tbRüstzeitStundenProTag.Value = daten.RüststundenProTag.Wert;
            tbLaufzeitRüstenTageProJahr.Value = daten.LaufzeitTageProJahr.Wert;
            tbBearbeitungszeitStundenProTag.Value = daten.BearbeitungsstundenProTag.Wert;
            tbLaufzeitBearbeitenTageProJahr.Value = daten.LaufzeitTageProJahr.Wert;
            // These asset values may be assigned again in TextboxZuweisung when
            // AnlagengutDatenÜbernehmen is already set. That second assignment reads the same
            // daten properties.
            tbWiederbeschaffungskosten.Value = daten.Wiederbeschaffungskosten;
            tbSchrottwert.Value = daten.Schrottwert;
            tbNutzungsdauerKalkulatorisch.Value = daten.NutzungsdauerKalkulatorisch;
            tbZinssatz.Value = daten.Zinssatz;
            tbInstandhaltungskostenProJahr.Value = daten.InstandhaltungskostenProJahr;
            tbFlächenbedarf.Value = daten.Flächenbedarf.Wert;
            tbRaumkostensatzProMonat.Value = daten.Mietpreis;
            tbSonstigeKostenProJahr.Value = daten.SonstigeKostenProJahrFixeKosten;
            tbNutzungsdauerBilanziell.Value = daten.NutzungsdauerBilanziell;
            // The current year is kept in a field. It is used only in the remaining-useful-life
            // calculation, together with the acquisition year.
            AktuellesJahr = daten.AktuellesJahr;
            tbAnschaffungsjahr.Value = daten.Anschaffungsjahr;
            tbAnschaffungskosten.Value = daten.Anschaffungskosten;
            tbStromverbrauchRüstzeitVariableKosten.Value = daten.StromverbrauchRüstzeit;
            // One electricity price feeds both the setup box and the processing box; after loading
            // they can be edited separately.
            tbStromkostenRüstzeitVariableKosten.Value = daten.Stromkosten;
            tbStromverbrauchBearbeitungszeitVariableKosten.Value = daten.StromverbrauchBearbeitungszeit;
            tbStromkostenBearbeitungszeitVariableKosten.Value = daten.Stromkosten;
            tbSonstigeKostenProStundeRüstzeitVariableKosten.Value = daten.SonstigeKostenProStundeRüstzeit;
            tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Value = daten.SonstigeKostenProStundeBearbeitungszeit;

            // The flag is raised only now, after all boxes hold their loaded values. The guarded
            // change handlers do nothing until this point.
            TextboxZuweisungAufrufFlag = true;
            // The first full calculation fills every derived box from the values just loaded.
            TextboxZuweisung();

            // The electricity price boxes are hooked to their Validating events here, so their
            // handlers receive CancelEventArgs and can cancel validation.
            tbStromkostenRüstzeitVariableKosten.Validating += new CancelEventHandler(tbStromkostenRüstzeitVariableKosten_TextChanged);
            tbStromkostenBearbeitungszeitVariableKosten.Validating += new CancelEventHandler(tbStromkostenBearbeitungszeitVariableKosten_TextChanged);

            // The option to take over the asset accounting values is offered only when the data
            // object reports that they differ from the values stored for the resource.
            if (daten.AbweichendeAnlagenbuchhaltungWerteVonRessourcenWerten() == true)
            {
                cbAnlagengutÜbernehmen.Visible = true;
            }
            else
            {
                cbAnlagengutÜbernehmen.Visible = false;
            }
        }

        /// <summary>
        /// soll der Wert gespeichert werden, Dirty-Flag
        /// </summary>
        public bool WerteÜbernehmen
        {
            get
            {
                return werteÜbernehmen;
            }
            set
            {
                werteÜbernehmen = value;
            }
        }

        /// <summary>
        /// A new result object is built on every read. Ta and Ts receive the setup and processing
        /// minute rates of the selected basis. If neither radio button is checked, Ta and Ts keep
        /// the object's defaults.
        /// </summary>
        public RessourcenstundensatzWerte Werte
        {
            get
            {
                RessourcenstundensatzWerte Werte = new RessourcenstundensatzWerte();

                // The calculatory basis is checked first, so it takes precedence if both radio
                // buttons were somehow checked.
                if (raKalkulatorisch.Checked == true)
                {
                    Werte.Ta = tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz.Value;
                    Werte.Ts = tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz.Value;
                }
                else if (raBilanziell.Checked == true)
                {
                    Werte.Ta = tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz.Value;
                    Werte.Ts = tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz.Value;
                }

                // Both useful lives and all asset values are returned whatever basis is selected;
                // only Ta and Ts depend on the radio buttons.
                Werte.NutzungsdauerKalkulatorisch = tbNutzungsdauerKalkulatorisch.Value;
                Werte.NutzungsdauerBilanziell = tbNutzungsdauerBilanziell.Value;

                Werte.Anschaffungsjahr = tbAnschaffungsjahr.Value;

                Werte.Anschaffungskosten = tbAnschaffungskosten.Value;
                Werte.Wiederbeschaffungskosten = tbWiederbeschaffungskosten.Value;
                Werte.Schrottwert = tbSchrottwert.Value;
                Werte.Zinssatz = tbZinssatz.Value;

                // Reading this property also marks the values to be saved, so any read of Werte
                // sets WerteÜbernehmen to true.
                WerteÜbernehmen = true;

                // The yearly runtime is taken from the processing box alone; the setup box holds a
                // copy of it.
                Werte.Laufzeit = tbLaufzeitBearbeitenTageProJahr.Value;
                Werte.Rüstzeit = tbRüstzeitStundenProTag.Value;
                Werte.Bearbeitungszeit = tbBearbeitungszeitStundenProTag.Value;
                Werte.InstandhaltungskostenProJahr = tbInstandhaltungskostenProJahr.Value;
                Werte.Flächenbedarf = tbFlächenbedarf.Value;
                Werte.SonstigeKostenProJahr = tbSonstigeKostenProJahr.Value;
                Werte.StromverbrauchRüsten = tbStromverbrauchRüstzeitVariableKosten.Value;
                Werte.StromverbrauchBearbeiten = tbStromverbrauchBearbeitungszeitVariableKosten.Value;
                Werte.SonstigeKostenProStundeRüsten = tbSonstigeKostenProStundeRüstzeitVariableKosten.Value;
                Werte.SonstigeKostenProStundeBearbeiten = tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Value;

                return Werte;
            }
        }

        /// <summary>
        /// Recomputes every derived box in dependency order, since each step reads boxes written by
        /// earlier steps. It first computes setup and processing hours and the total usage time
        /// from them. Then come the fixed costs on both bases, the variable costs, the per-section
        /// sums, the hourly rates and finally the minute rates. Reordering these lines would
        /// compute with stale box values.
        /// </summary>
        private void TextboxZuweisung()
        {
            // The asset values are applied once. The flag is reset right after, so later
            // recalculations keep whatever the user typed into these boxes.
            if (daten.AnlagengutDatenÜbernehmen == true)
            {
                tbNutzungsdauerKalkulatorisch.Value = daten.NutzungsdauerKalkulatorisch;
                tbNutzungsdauerBilanziell.Value = daten.NutzungsdauerBilanziell;
                tbAnschaffungsjahr.Value = daten.Anschaffungsjahr;
                tbAnschaffungskosten.Value = daten.Anschaffungskosten;
                tbWiederbeschaffungskosten.Value = daten.Wiederbeschaffungskosten;
                tbSchrottwert.Value = daten.Schrottwert;
                tbZinssatz.Value = daten.Zinssatz;
                daten.AnlagengutDatenÜbernehmen = false;
            }

            // Each phase's time is computed from its hours per day and days per year. The combined
            // usage time in tbRessourcennutzungszeit is passed to every fixed-cost formula below.
            tbRüsten.Value = RessourcenstundensatzrechnungFormeln.GetRüstzeit(tbRüstzeitStundenProTag.Value, tbLaufzeitRüstenTageProJahr.Value);
            tbBearbeiten.Value = RessourcenstundensatzrechnungFormeln.GetBearbeitungszeit(tbLaufzeitBearbeitenTageProJahr.Value, tbBearbeitungszeitStundenProTag.Value);
            tbRessourcennutzungszeit.Value = RessourcenstundensatzrechnungFormeln.GetNutzungszeit(tbRüsten.Value, tbBearbeiten.Value);

            // The calculatory basis uses replacement cost, scrap value and the calculatory useful
            // life; interest is also based on replacement cost.
            tbAbschreibungKalkulatorischGesamt.Value = RessourcenstundensatzrechnungFormeln.GetAbschreibungKalkulatorisch(tbWiederbeschaffungskosten.Value, tbSchrottwert.Value, tbNutzungsdauerKalkulatorisch.Value, tbRessourcennutzungszeit.Value);
            tbZinskostenKalkulatorischGesamt.Value = RessourcenstundensatzrechnungFormeln.GetZinskostenKalkulatorisch(tbWiederbeschaffungskosten.Value, tbZinssatz.Value, tbRessourcennutzungszeit.Value);
            // Maintenance, room and other fixed costs use the same formulas and inputs on both
            // bases, so the calculatory and balance-sheet boxes for them receive equal values.
            tbInstandhaltungskostenKalkulatorischGesamt.Value = RessourcenstundensatzrechnungFormeln.GetInstandhaltungskosten(tbInstandhaltungskostenProJahr.Value, tbRessourcennutzungszeit.Value);
            tbRaumkostenKalkulatorischGesamt.Value = RessourcenstundensatzrechnungFormeln.GetRaumkosten(tbFlächenbedarf.Value, tbRaumkostensatzProMonat.Value, tbRessourcennutzungszeit.Value);
            tbSonstigeKostenKalkulatorischGesamt.Value = RessourcenstundensatzrechnungFormeln.GetSonstigeKostenFixeKosten(tbSonstigeKostenProJahr.Value, tbRessourcennutzungszeit.Value);
            tbSummeFixeKostenKalkulatorischGesamt.Value = RessourcenstundensatzrechnungFormeln.GetSummeKalkulatorisch(tbAbschreibungKalkulatorischGesamt.Value, tbZinskostenKalkulatorischGesamt.Value, tbInstandhaltungskostenKalkulatorischGesamt.Value, tbRaumkostenKalkulatorischGesamt.Value, tbSonstigeKostenKalkulatorischGesamt.Value);

            // The remaining useful life is computed from the balance-sheet life, the current year
            // and the acquisition year. No other box in this method reads it.
            tbRestnutzungsdauerBilanziell.Value = RessourcenstundensatzrechnungFormeln.GetRestnutzungsdauer(tbNutzungsdauerBilanziell.Value, AktuellesJahr, tbAnschaffungsjahr.Value);
            // The balance-sheet basis uses acquisition cost and the balance-sheet useful life, and
            // no scrap value is passed; interest is also based on acquisition cost.
            tbAbschreibungBilanziellGesamt.Value = RessourcenstundensatzrechnungFormeln.GetAbschreibungBilanziell(tbAnschaffungskosten.Value, tbNutzungsdauerBilanziell.Value, tbRessourcennutzungszeit.Value);
            tbZinskostenBilanziellGesamt.Value = RessourcenstundensatzrechnungFormeln.GetZinskostenBilanziell(tbAnschaffungskosten.Value, tbZinssatz.Value, tbRessourcennutzungszeit.Value);
            tbInstandhaltungskostenBilanziellGesamt.Value = RessourcenstundensatzrechnungFormeln.GetInstandhaltungskosten(tbInstandhaltungskostenProJahr.Value, tbRessourcennutzungszeit.Value);
            tbRaumkostenBilanziellGesamt.Value = RessourcenstundensatzrechnungFormeln.GetRaumkosten(tbFlächenbedarf.Value, tbRaumkostensatzProMonat.Value, tbRessourcennutzungszeit.Value);
            tbSonstigeKostenBilanziellGesamt.Value = RessourcenstundensatzrechnungFormeln.GetSonstigeKostenFixeKosten(tbSonstigeKostenProJahr.Value, tbRessourcennutzungszeit.Value);
            tbSummeFixeKostenBilanziellGesamt.Value = RessourcenstundensatzrechnungFormeln.GetSummeBilanziell(tbAbschreibungBilanziellGesamt.Value, tbZinskostenBilanziellGesamt.Value, tbRaumkostenBilanziellGesamt.Value, tbInstandhaltungskostenBilanziellGesamt.Value, tbSonstigeKostenBilanziellGesamt.Value);

            // Energy costs per phase are computed from that phase's consumption and its
            // electricity price. They are then combined with the phase's other per-hour costs into
            // the variable cost sum.
            tbEnergiekostenRüstzeitVariableKosten.Value = RessourcenstundensatzrechnungFormeln.GetEnergiekostenRüstzeit(tbStromverbrauchRüstzeitVariableKosten.Value, tbStromkostenRüstzeitVariableKosten.Value);
            tbEnergiekostenBearbeitungszeitVariableKosten.Value = RessourcenstundensatzrechnungFormeln.GetEnergiekostenBearbeitungszeit(tbStromverbrauchBearbeitungszeitVariableKosten.Value, tbStromkostenBearbeitungszeitVariableKosten.Value);
            tbSummeVariableKostenRüsten.Value = RessourcenstundensatzrechnungFormeln.GetVariableKostenRüstzeit(tbEnergiekostenRüstzeitVariableKosten.Value, tbSonstigeKostenProStundeRüstzeitVariableKosten.Value);
            tbSummeVariableKostenBearbeiten.Value = RessourcenstundensatzrechnungFormeln.GetVariableKostenBearbeitungszeit(tbEnergiekostenBearbeitungszeitVariableKosten.Value, tbSonstigeKostenProStundeBearbeitungszeitVariableKosten.Value);

            // The same fixed-cost sum of each basis is copied into both the setup and the
            // processing section; setup and processing differ only in their variable costs.
            tbSummeFixeKostenRüstenKalkulatorischRessourcenstundensatz.Value = tbSummeFixeKostenKalkulatorischGesamt.Value;
            tbSummeFixeKostenRüstenBilanziellRessourcenstundensatz.Value = tbSummeFixeKostenBilanziellGesamt.Value;
            tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz.Value = tbSummeFixeKostenKalkulatorischGesamt.Value;
            tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz.Value = tbSummeFixeKostenBilanziellGesamt.Value;

            // The variable sums do not depend on the basis, so each phase's sum is copied
            // unchanged into its calculatory and balance-sheet boxes.
            tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz.Value = tbSummeVariableKostenRüsten.Value;
            tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz.Value = tbSummeVariableKostenRüsten.Value;
            tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz.Value = tbSummeVariableKostenBearbeiten.Value;
            tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz.Value = tbSummeVariableKostenBearbeiten.Value;

            // Each hourly rate is computed from the fixed and variable sums of its own section and
            // basis.
            tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz.Value = RessourcenstundensatzrechnungFormeln.GetRessourcenstundensatzRüstzeitKalkulatorisch(tbSummeFixeKostenRüstenKalkulatorischRessourcenstundensatz.Value, tbSummeVariableKostenRüstenKalkulatorischRessourcenstundensatz.Value);
            tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz.Value = RessourcenstundensatzrechnungFormeln.GetRessourcenstundensatzRüstzeitBilanziell(tbSummeFixeKostenRüstenBilanziellRessourcenstundensatz.Value, tbSummeVariableKostenRüstenBilanziellRessourcenstundensatz.Value);
            tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz.Value = RessourcenstundensatzrechnungFormeln.GetRessourcenstundensatzBearbeitungszeitKalkulatorisch(tbSummeFixeKostenBearbeitenKalkulatorischRessourcenstundensatz.Value, tbSummeVariableKostenBearbeitenKalkulatorischRessourcenstundensatz.Value);
            tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz.Value = RessourcenstundensatzrechnungFormeln.GetRessourcenstundensatzBearbeitungszeitBilanziell(tbSummeFixeKostenBearbeitenBilanziellRessourcenstundensatz.Value, tbSummeVariableKostenBearbeitenBilanziellRessourcenstundensatz.Value);

            // The minute rates are derived from the hourly rates just computed. These are the
            // values Werte returns as Ta and Ts.
            tbRessourcenminutensatzRüstenKalkulatorischRessoucenstundensatz.Value = RessourcenstundensatzrechnungFormeln.GetRessourcenminutensatzRüstzeitKalkulatorisch(tbRessourcenstundensatzRüstenKalkulatorischRessourcenstundensatz.Value);
            tbRessourcenminutensatzRüstenBilanziellRessourcenstundensatz.Value = RessourcenstundensatzrechnungFormeln.GetRessourcenminutensatzRüstzeitBilanziell(tbRessourcenstundensatzRüstenBilanziellRessourcenstundensatz.Value);
            tbRessourcenminutensatzBearbeitenKalkulatorischRessourcenstundensatz.Value = RessourcenstundensatzrechnungFormeln.GetRessourcenminutensatzBearbeitungszeitKalkulatorisch(tbRessourcenstundensatzBearbeitenKalkulatorischRessourcenstundensatz.Value);
            tbRessourcenminutensatzBearbeitenBilanziellRessourcenstundensatz.Value = RessourcenstundensatzrechnungFormeln.GetRessourcenminutensatzBearbeitungszeitBilanziell(tbRessourcenstundensatzBearbeitenBilanziellRessourcenstundensatz.Value);
        }

        /// <summary>
        /// Ticking the box sets the take-over flag on the data object and hides the box so it
        /// cannot be ticked again. The recalculation then copies the asset values into the input
        /// boxes and resets the flag.
        /// </summary>
        private void cbAnlagengutÜbernehmen_CheckedChanged(object sender, EventArgs e)
        {
            daten.AnlagengutDatenÜbernehmen = true;
            cbAnlagengutÜbernehmen.Visible = false;
            TextboxZuweisung();
        }

        /// <summary>
        /// The guard flag is lowered while this runs, so any guarded handler reached during the
        /// update sees false and does nothing.
        /// </summary>
        private void tbBearbeitungstageProJahr_TextChanged(object sender, CancelEventArgs e)
        {
            if (TextboxZuweisungAufrufFlag == true)
            {
                TextboxZuweisungAufrufFlag = false;
                try
                {
                    // The processing day count is copied to the setup day count first, so both
                    // phases are computed with the same yearly runtime.
                    tbLaufzeitRüstenTageProJahr.Value = tbLaufzeitBearbeitenTageProJahr.Value;
                    TextboxZuweisung();
                }
                catch (Exception ex)
                {
                    // A failing calculation cancels the event and reports the exception; the boxes
                    // already assigned before the failure keep their new values.
                    e.Cancel = true;
                    ZephirEvents.Notification(ex);
                }
                // The flag is restored after both the normal and the failing path, so later edits
                // recalculate again.
                TextboxZuweisungAufrufFlag = true;
            }
        }

        /// <summary>
        /// Shared handler for inputs that only need a full recalculation. Unlike the day-count
        /// handler, it leaves the guard flag as it is.
        /// </summary>
        private void tbGesamt_TextboxÄndern(object sender, CancelEventArgs e)
        {
            if (TextboxZuweisungAufrufFlag == true)
            {
                try
                {
                    TextboxZuweisung();
                }
                catch (Exception ex)
                {
                    // Errors are handled as in the day-count handler: the event is cancelled and
                    // the exception is reported.
                    e.Cancel = true;
                    ZephirEvents.Notification(ex);
                }
            }
        }
    }
}
