/*
 * Shows a read-only breakdown of one calculation line picked in a list view. The second
 * constructor hands the item to init, which looks at the item's Tag and picks one of five layouts:
 * an in-house work step, an outsourced work step, a material, a worker's manufacturing data or a
 * wage pool. Each layout sets the window title and label texts and fills the read-only boxes with
 * quantities and prices, formatted with the configured decimal places. It then hides the controls
 * it does not need, moves the rest upward and shrinks the dialog to match. The settings object
 * that supplies the precision is fetched once and cached in a field, and InitializeComponent must
 * run before init because init reads and moves the designer-created controls.
 */
using WindowsControlLibrary.FenvitoEinrichtung;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using PPS.Planung.Technologien.Kalkulation2.Collections;
using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Technologien.Kalkulation2
{
	/// <summary>
	/// DetailAnzeigeFormular
	/// </summary>
	public class DetailAnzeigeFormular : FenvitoDialog
	{

        #region Properties

        #region AnzahlNachkomma
        /// <summary>
        /// Builds a standard numeric format string for quantities from the configured decimal
        /// places; for example a setting of 3 gives "N3", so 12.5m.ToString("N3") shows 12.500 with
        /// the current culture's separators.
        /// </summary>
        string anzahlNachkomma
        {
            get
            {
                return "N" + aktEinrichtung.MengenAngabenNKS_PPS;
            }
        }
        #endregion AnzahlNachkomma

        #region AnzahlNachkommaGeld
        /// <summary>
        /// Same as anzahlNachkomma but uses the unit-price decimal places, so every money value
        /// formatted through it in this dialog shares one precision.
        /// </summary>
        string anzahlNachkommaGeld
        {
            get
            {
                return "N" + aktEinrichtung.EinzelpreiseNKS_PPS;
            }
        }
        #endregion AnzahlNachkommaGeld

        #region Einrichtung
        /// <summary>
        /// Fetches the settings object on first access and stores it in einrichtung, so later reads
        /// by both format properties reuse that instance; if GetEinrichtung returns null, the next
        /// access calls it again.
        /// </summary>
        FenvitoEinrichtung aktEinrichtung
        {
            get
            {
                if (einrichtung != null)
                    return einrichtung;
                return einrichtung = FenvitoEinrichtung.GetEinrichtung();
            }
        }
        #endregion Einrichtung


        #endregion Properties

        #region Konstruktoren
        #region public DetailAnzeigeFormular()
        /// <summary>
        /// Only builds the designer layout: no item is shown and no layout case runs, so all
        /// controls keep their designer positions and empty texts.
        /// </summary>
        public DetailAnzeigeFormular()
		{

			InitializeComponent();
		}
        #endregion public DetailAnzeigeFormular()

        #region public DetailAnzeigeFormular(ListViewItem lvi)
        /// <summary>
        /// The controls must exist before init can fill and move them, hence this order; a null
        /// item makes init throw, so no dialog is produced.
        /// </summary>
        public DetailAnzeigeFormular(ListViewItem lvi)
        {

            InitializeComponent();

            init(lvi);
        }
        #endregion public DetailAnzeigeFormular(ListViewItem lvi)

        #region private void init(ListViewItem lvi)
        /// <summary>
        /// Chooses the layout by the runtime type of lvi.Tag. If the Tag matches none of the five
        /// cases, a null Tag included, nothing is filled and the designer layout stays. The first
        /// two cases both test for AG_mit_Technologiedaten and differ only in Fremdgefertigt, so
        /// exactly one of them applies to such an item.
        /// </summary>
        private void init(ListViewItem lvi)
        {
            #region Wenn kein Listview Eintrag übergeben wurde
            if (lvi == null)
            {
                // The message goes through Sprachtools.Translate like every visible text in this
                // form; the exception leaves the constructor, so the caller never gets a
                // half-filled dialog.
                throw new ApplicationException(Sprachtools.Translate("Das ListViewItem ist nicht korrekt instanziert"));
            }
            #endregion Wenn kein Listview Eintrag übergeben wurde
            #region Fall 1: Eintrag ist AG mit Technologiedaten, pro Stück
            // In-house work step: only numbers of passes are shown, with no units and no prices,
            // so the unit controls and the money boxes are hidden further down.
            if (lvi.Tag is FachlicheKomponente.AG_mit_Technologiedaten && !((FachlicheKomponente.AG_mit_Technologiedaten)lvi.Tag).Fremdgefertigt)
            {
                this.Text = Sprachtools.Translate("Arbeitsgang  {0}", ((FachlicheKomponente.AG_mit_Technologiedaten)lvi.Tag).StrArbeitsgangBezeichnung);
                laVar.Text = Sprachtools.Translate("Losgrößenfaktor");
                laAnzahlDurchläufe.Text = Sprachtools.Translate("Anzahl der Durchgänge pro benötigter Menge");
                laVarGesamt.Text = Sprachtools.Translate("Anzahl Durchgänge Variabel Gesamt");
                laFixGesamt.Text = Sprachtools.Translate("Anzahl Durchgänge Fix");
                laGesamt.Text = Sprachtools.Translate("Anzahl Durchgänge Gesamt");
                // The lot-size factor and the passes per needed piece are formatted with the
                // quantity precision, for example "N2" giving 4.00 and 0.50.
                tbVar.Text = ((FachlicheKomponente.AG_mit_Technologiedaten)lvi.Tag).MengeAuftragDurchLosgröße.ToString(this.anzahlNachkomma);
                tbDurchläufe.Text = ((FachlicheKomponente.AG_mit_Technologiedaten)lvi.Tag).MengeVarBenötigteStück.ToString(this.anzahlNachkomma);
                // Variable passes are passes per needed piece times the lot-size factor; with 0.5
                // and 4 this gives 2.
                decimal VarGesamt = ((FachlicheKomponente.AG_mit_Technologiedaten)lvi.Tag).MengeVarBenötigteStück * ((FachlicheKomponente.AG_mit_Technologiedaten)lvi.Tag).MengeAuftragDurchLosgröße;
                tbMengeVarGesamt.Text = VarGesamt.ToString(anzahlNachkomma);
                tbMengeFixGesamt.Text = ((FachlicheKomponente.AG_mit_Technologiedaten)lvi.Tag).MengeFixGesamt.ToString(anzahlNachkomma);
                // The fixed passes are added to the variable ones. Math.Ceiling rounds up and the
                // double is printed without a format, so 1.2 + 2 = 3.2 is shown as 4.
                decimal theoSum = ((FachlicheKomponente.AG_mit_Technologiedaten)lvi.Tag).MengeFixGesamt + VarGesamt;
                tbMengeGesamt.Text = Math.Ceiling((double)theoSum).ToString();
                // Rows 1 and 2, every unit control and every money box are hidden; only the plain
                // text boxes carry values in this case.
                la1.Visible = la2.Visible = tb1.Visible = tb2.Visible = ecVar.Visible = ecMengeVarGesamt.Visible = ecMengeFixGesamt.Visible = ecMengeGesamt.Visible = dtbWertVarGesamt.Visible = dtbWertVarGesamt.Visible = dtbWertFixGesamt.Visible = dtbWertGesamt.Visible = false;
                // With rows 1 and 2 gone, the variable and pass rows take their slots (y 72 moves
                // to 8 and y 104 to 40, which is 64 pixels), and every control below moves up by
                // the same 64 so no gap remains.
                int diff = 64;
                laVar.Location = la1.Location;
                laAnzahlDurchläufe.Location = la2.Location;
                tbVar.Location = tb1.Location;
                tbDurchläufe.Location = tb2.Location;
                gbOberstrich.Location = new Point(gbOberstrich.Location.X, gbOberstrich.Location.Y - diff);
                laVarGesamt.Location = new Point(laVarGesamt.Location.X, laVarGesamt.Location.Y - diff);
                tbMengeVarGesamt.Location = new Point(tbMengeVarGesamt.Location.X, tbMengeVarGesamt.Location.Y - diff);
                laFixGesamt.Location = new Point(laFixGesamt.Location.X, laFixGesamt.Location.Y - diff);
                tbMengeFixGesamt.Location = new Point(tbMengeFixGesamt.Location.X, tbMengeFixGesamt.Location.Y - diff);
                // The money column starting at x 528 is hidden, so the lower rule is narrowed from
                // 608 to 448 pixels and the dialog to 480 pixels wide. That still covers the total
                // boxes, which end at x 368 + 96 = 464.
                gbUnterstrich.Width = 448;
                gbUnterstrich.Location = new Point(gbUnterstrich.Location.X, gbUnterstrich.Location.Y - diff);
                laGesamt.Location = new Point(laGesamt.Location.X, laGesamt.Location.Y - diff);
                tbMengeGesamt.Location = new Point(tbMengeGesamt.Location.X, tbMengeGesamt.Location.Y - diff);
                Size = new Size(480, Size.Height - diff);
            }
            #endregion Fall 1: Eintrag ist AG mit Technologiedaten
            #region Fall 2: Eintrag ist AG mit Technologiedaten und fremdgefertigt
            else if (lvi.Tag is FachlicheKomponente.AG_mit_Technologiedaten && ((FachlicheKomponente.AG_mit_Technologiedaten)lvi.Tag).Fremdgefertigt)
            {
                // Outsourced work step: shows the outsourcing price, the output per pass, the
                // number of passes and a single total row with quantity and price; the fixed and
                // grand-total rows are hidden.
                this.Text = Sprachtools.Translate("Arbeitsgang  {0}  [fremdgefertigt]", ((FachlicheKomponente.AG_mit_Technologiedaten)lvi.Tag).StrArbeitsgangBezeichnung);
                la2.Text = Sprachtools.Translate("Fremdfertigungspreis");
                laVar.Text = Sprachtools.Translate("Ausbringmenge pro Arbeitsgangdurchlauf");
                laAnzahlDurchläufe.Text = Sprachtools.Translate("Anzahl der Arbeitsgangurchläufe");
                laVarGesamt.Text = Sprachtools.Translate("Gesamt");
                // The price per unit uses the money precision, while the unit controls below are
                // limited to the quantity precision through MaxNachkommaStellen.
                tb2.Text = ((FachlicheKomponente.AG_mit_Technologiedaten)lvi.Tag).PreisFremdleistung.ToString(this.anzahlNachkommaGeld);
                ecVar.MaxNachkommaStellen = (int)this.aktEinrichtung.MengenAngabenNKS_PPS;
                ecVar.WertEinheit = ((FachlicheKomponente.AG_mit_Technologiedaten)lvi.Tag).AusbringmengeProAG;
                // The number of passes is rounded up to a whole number and shown without decimals;
                // for example 2.3 becomes 3.
                tbDurchläufe.Text = Math.Ceiling((double)((FachlicheKomponente.AG_mit_Technologiedaten)lvi.Tag).AnzahlDurchläufe).ToString();                
                
                ecMengeVarGesamt.MaxNachkommaStellen = (int)this.aktEinrichtung.MengenAngabenNKS_PPS;
                ecMengeVarGesamt.WertEinheit = ((FachlicheKomponente.AG_mit_Technologiedaten)lvi.Tag).MengeFremdfertigungGesamt;
                dtbWertVarGesamt.Format = anzahlNachkommaGeld;
                dtbWertVarGesamt.Value = ((FachlicheKomponente.AG_mit_Technologiedaten)lvi.Tag).PreisFremdleistungGesamt;

                la1.Visible = laFixGesamt.Visible = laGesamt.Visible = tb1.Visible = tbVar.Visible = tbMengeVarGesamt.Visible = tbMengeFixGesamt.Visible = tbMengeGesamt.Visible = ecMengeFixGesamt.Visible = ecMengeGesamt.Visible = dtbWertFixGesamt.Visible = dtbWertGesamt.Visible = false;                
                gbUnterstrich.Visible = false;

                // The three upper rows each move up one 32-pixel slot: passes into the output
                // row's place, output into the price row's place, and price into row 1. The rule
                // and the total row also move 32 pixels, but the dialog shrinks by 104, so the
                // remaining 72 pixels remove the area where the hidden fixed row, lower rule and
                // grand-total row sat.
                int diff = 104;
                laAnzahlDurchläufe.Location = laVar.Location;
                laVar.Location = la2.Location;
                la2.Location = la1.Location;
                tbDurchläufe.Location = tbVar.Location;
                ecVar.Location = tb2.Location;
                tb2.Location = tb1.Location;
                gbOberstrich.Location = new Point(gbOberstrich.Location.X, gbOberstrich.Location.Y - 32);
                // The upper rule takes the lower rule's size (608 by 8 in the designer), so it
                // also spans the money column, which stays visible in this case.
                gbOberstrich.Size = gbUnterstrich.Size;
                laVarGesamt.Location = new Point(laVarGesamt.Location.X, laVarGesamt.Location.Y - 32);
                // The unit control takes the hidden text box's coordinates minus 32; both start at
                // (368, 144), so it ends up at (368, 112).
                ecMengeVarGesamt.Location = new Point(tbMengeVarGesamt.Location.X, tbMengeVarGesamt.Location.Y - 32);
                dtbWertVarGesamt.Location = new Point(dtbWertVarGesamt.Location.X, dtbWertVarGesamt.Location.Y - 32);
                Size = new Size(Size.Width, Size.Height - diff);
            }
            #endregion Fall 2: Eintrag ist AG mit Technologiedaten und fremdgefertigt
            #region Fall 3: Eintrag ist Material
            else if (lvi.Tag is Collections.MaterialDaten)
            {
                
                // Material: row 2 shows the unit price, the variable row the variable quantity
                // with its unit and the pass row the number of work steps. Each total row shows a
                // quantity with unit next to its price.
                this.Text = Sprachtools.Translate("Material  {0}", ((Collections.MaterialDaten)lvi.Tag).StrMatBezeichnung);
                la2.Text = Sprachtools.Translate("Materialeinzelpreis");
                laVar.Text = Sprachtools.Translate("Material Variabel");
                laAnzahlDurchläufe.Text = Sprachtools.Translate("Anzahl der Arbeitsgänge");
                laVarGesamt.Text = Sprachtools.Translate("Material Variabel Gesamt");
                laFixGesamt.Text = Sprachtools.Translate("Material Fix");
                laGesamt.Text = Sprachtools.Translate("Material Gesamt");
                tb2.Text = ((Collections.MaterialDaten)lvi.Tag).Einzelpreis.ToString(anzahlNachkommaGeld);
                ecVar.MaxNachkommaStellen = (int)this.aktEinrichtung.MengenAngabenNKS_PPS;
                ecVar.WertEinheit = ((Collections.MaterialDaten)lvi.Tag).MengeVar;
                tbDurchläufe.Text = ((Collections.MaterialDaten)lvi.Tag).AnzahlArbeitsgänge.ToString(this.anzahlNachkomma);
                // The variable total is the variable quantity times the number of work steps, and
                // its price is the unit price times that total, both computed with the WertEinheit
                // operators.
                WertEinheit VarGesamt = ((Collections.MaterialDaten)lvi.Tag).MengeVar * ((Collections.MaterialDaten)lvi.Tag).AnzahlArbeitsgänge;
                ecMengeVarGesamt.MaxNachkommaStellen = (int)this.aktEinrichtung.MengenAngabenNKS_PPS;
                ecMengeVarGesamt.WertEinheit = VarGesamt;
                WertEinheit VarGesamtPreis = ((Collections.MaterialDaten)lvi.Tag).Einzelpreis * VarGesamt;
                dtbWertVarGesamt.Format = anzahlNachkommaGeld;
                // A null price result is shown as 0; otherwise its numeric part Wert goes into the
                // decimal box.
                if (VarGesamtPreis == null) dtbWertVarGesamt.Value = 0; else dtbWertVarGesamt.Value = VarGesamtPreis.Wert;
                ecMengeFixGesamt.MaxNachkommaStellen = (int)this.aktEinrichtung.MengenAngabenNKS_PPS;
                ecMengeFixGesamt.WertEinheit = ((Collections.MaterialDaten)lvi.Tag).MengeFix;
                WertEinheit MatFix = ((Collections.MaterialDaten)lvi.Tag).MengeFix * ((Collections.MaterialDaten)lvi.Tag).Einzelpreis;
                dtbWertFixGesamt.Format = anzahlNachkommaGeld;
                if (MatFix == null) dtbWertFixGesamt.Value = 0; else dtbWertFixGesamt.Value = MatFix.Wert;
                // The total quantity is the variable total plus the fixed quantity, while the
                // total price is read from DecBetrag on the item rather than summed from the two
                // prices computed above.
                WertEinheit Gesamt = VarGesamt + ((Collections.MaterialDaten)lvi.Tag).MengeFix;
                ecMengeGesamt.MaxNachkommaStellen = (int)this.aktEinrichtung.MengenAngabenNKS_PPS;
                ecMengeGesamt.WertEinheit = Gesamt;
                dtbWertGesamt.Format = anzahlNachkommaGeld;
                dtbWertGesamt.Value = ((Collections.MaterialDaten)lvi.Tag).DecBetrag;
                // Row 1 and the plain quantity text boxes are hidden, because the unit controls
                // show those quantities in their place.
                tb1.Visible = la1.Visible = tbVar.Visible = tbMengeVarGesamt.Visible = tbMengeFixGesamt.Visible = tbMengeGesamt.Visible = false;
                // The upper rows move up one 32-pixel slot as in the outsourced case. Every
                // control below moves 32 pixels up and the dialog shrinks by 32. Unit controls are
                // placed at the hidden text boxes' coordinates minus 32, for example (368, 176)
                // becomes (368, 144) for the fixed quantity.
                int diff = 32;
                laAnzahlDurchläufe.Location = laVar.Location;
                laVar.Location = la2.Location;
                la2.Location = la1.Location;
                tbDurchläufe.Location = tbVar.Location;
                ecVar.Location = tb2.Location;
                tb2.Location = tb1.Location;
                gbOberstrich.Location = new Point(gbOberstrich.Location.X, gbOberstrich.Location.Y - diff);
                laVarGesamt.Location = new Point(laVarGesamt.Location.X, laVarGesamt.Location.Y - diff);
                ecMengeVarGesamt.Location = new Point(tbMengeVarGesamt.Location.X, tbMengeVarGesamt.Location.Y - diff);
                dtbWertVarGesamt.Location = new Point(dtbWertVarGesamt.Location.X, dtbWertVarGesamt.Location.Y - diff);
                laFixGesamt.Location = new Point(laFixGesamt.Location.X, laFixGesamt.Location.Y - diff);
                ecMengeFixGesamt.Location = new Point(tbMengeFixGesamt.Location.X, tbMengeFixGesamt.Location.Y - diff);
                dtbWertFixGesamt.Location = new Point(dtbWertFixGesamt.Location.X, dtbWertFixGesamt.Location.Y - diff);
                gbUnterstrich.Location = new Point(gbUnterstrich.Location.X, gbUnterstrich.Location.Y - diff);
                laGesamt.Location = new Point(laGesamt.Location.X, laGesamt.Location.Y - diff);
                ecMengeGesamt.Location = new Point(tbMengeGesamt.Location.X, tbMengeGesamt.Location.Y - diff);
                dtbWertGesamt.Location = new Point(dtbWertGesamt.Location.X, dtbWertGesamt.Location.Y - diff);
                Size = new Size(Size.Width, Size.Height - diff);
            }
            #endregion Fall 3: Eintrag ist Material
            #region Fall 4: Eintrag ist Fertigungsdaten
            else if (lvi.Tag is Collections.FertigungsDaten)
            {
                // Worker data follows the material layout, with the wage rate per minute in row 2,
                // the processing time per work step as the variable part and the setup time as the
                // fixed part.
                this.Text = Sprachtools.Translate("Arbeitskraft  {0}", ((Collections.FertigungsDaten)lvi.Tag).StrMitarbeiterName);
                la2.Text = Sprachtools.Translate("Lohnminutensatz");
                laVar.Text = Sprachtools.Translate("Bearbeiten pro Arbeitsgang");
                laAnzahlDurchläufe.Text = Sprachtools.Translate("Anzahl der Arbeitsgänge");
                laVarGesamt.Text = Sprachtools.Translate("Bearbeiten Gesamt");
                laFixGesamt.Text = Sprachtools.Translate("Rüsten");
                laGesamt.Text = Sprachtools.Translate("Gesamt");
                tb2.Text = ((Collections.FertigungsDaten)lvi.Tag).LohnMinutenSatz.ToString(anzahlNachkommaGeld);
                ecVar.MaxNachkommaStellen = (int)this.aktEinrichtung.MengenAngabenNKS_PPS;
                ecVar.WertEinheit = ((Collections.FertigungsDaten)lvi.Tag).Bearbeitungszeit;
                tbDurchläufe.Text = ((Collections.FertigungsDaten)lvi.Tag).AnzahlArbeitsgänge.ToString();
                // Processing total is processing time times number of work steps; its cost is the
                // per-minute rate times that total, the setup cost is setup time times the rate,
                // and the grand total cost comes from Lohn.Wert on the item.
                WertEinheit VarGesamt = ((Collections.FertigungsDaten)lvi.Tag).Bearbeitungszeit * ((Collections.FertigungsDaten)lvi.Tag).AnzahlArbeitsgänge;
                ecMengeVarGesamt.MaxNachkommaStellen = (int)this.aktEinrichtung.MengenAngabenNKS_PPS;
                ecMengeVarGesamt.WertEinheit = VarGesamt;
                WertEinheit VarGesamtPreis = ((Collections.FertigungsDaten)lvi.Tag).LohnMinutenSatz * VarGesamt;
                dtbWertVarGesamt.Format = anzahlNachkommaGeld;
                dtbWertVarGesamt.Value = VarGesamtPreis.Wert;
                ecMengeFixGesamt.MaxNachkommaStellen = (int)this.aktEinrichtung.MengenAngabenNKS_PPS;
                ecMengeFixGesamt.WertEinheit = ((Collections.FertigungsDaten)lvi.Tag).Rüstzeit;
                WertEinheit MatFix = ((Collections.FertigungsDaten)lvi.Tag).Rüstzeit * ((Collections.FertigungsDaten)lvi.Tag).LohnMinutenSatz;
                dtbWertFixGesamt.Format = anzahlNachkommaGeld; dtbWertFixGesamt.Value = MatFix.Wert;
                WertEinheit Gesamt = VarGesamt + ((Collections.FertigungsDaten)lvi.Tag).Rüstzeit;
                ecMengeGesamt.MaxNachkommaStellen = (int)this.aktEinrichtung.MengenAngabenNKS_PPS;
                ecMengeGesamt.WertEinheit = Gesamt;
                dtbWertGesamt.Format = anzahlNachkommaGeld; dtbWertGesamt.Value = ((Collections.FertigungsDaten)lvi.Tag).Lohn.Wert;
                tb1.Visible = la1.Visible = tbVar.Visible = tbMengeVarGesamt.Visible = tbMengeFixGesamt.Visible = tbMengeGesamt.Visible = false;
                // Same 32-pixel shift as the material case, so both layouts end up with identical
                // positions.
                int diff = 32;
                laAnzahlDurchläufe.Location = laVar.Location;
                laVar.Location = la2.Location;
                la2.Location = la1.Location;
                tbDurchläufe.Location = tbVar.Location;
                ecVar.Location = tb2.Location;
                tb2.Location = tb1.Location;
                gbOberstrich.Location = new Point(gbOberstrich.Location.X, gbOberstrich.Location.Y - diff);                
                laVarGesamt.Location = new Point(laVarGesamt.Location.X, laVarGesamt.Location.Y - diff);
                ecMengeVarGesamt.Location = new Point(tbMengeVarGesamt.Location.X, tbMengeVarGesamt.Location.Y - diff);
                dtbWertVarGesamt.Location = new Point(dtbWertVarGesamt.Location.X, dtbWertVarGesamt.Location.Y - diff);
                laFixGesamt.Location = new Point(laFixGesamt.Location.X, laFixGesamt.Location.Y - diff);
                ecMengeFixGesamt.Location = new Point(tbMengeFixGesamt.Location.X, tbMengeFixGesamt.Location.Y - diff);
                dtbWertFixGesamt.Location = new Point(dtbWertFixGesamt.Location.X, dtbWertFixGesamt.Location.Y - diff);
                gbUnterstrich.Location = new Point(gbUnterstrich.Location.X, gbUnterstrich.Location.Y - diff);
                laGesamt.Location = new Point(laGesamt.Location.X, laGesamt.Location.Y - diff);
                ecMengeGesamt.Location = new Point(tbMengeGesamt.Location.X, tbMengeGesamt.Location.Y - diff);
                dtbWertGesamt.Location = new Point(dtbWertGesamt.Location.X, dtbWertGesamt.Location.Y - diff);
                Size = new Size(Size.Width, Size.Height - diff);
            }
            #endregion Fall 4: Eintrag ist Fertigungsdaten
            #region Fall 5: Eintrag ist LohnPoolDaten
            else if (lvi.Tag is Collections.LohnPoolDaten)
            {
                // The title joins the pool type's enum name and the pool name as format arguments
                // of Translate.
                this.Text = Sprachtools.Translate("{0}  {1}", ((Collections.LohnPoolDaten)lvi.Tag).PoolTyp.ToString(), ((Collections.LohnPoolDaten)lvi.Tag).StrLohnPoolName);
                // Row 1 labels the number of employees; it only stays visible when the
                // personnel-pool branch below runs.
                la1.Text = Sprachtools.Translate("Anzahl der eingesetzten Mitarbeiter");
                la2.Text = Sprachtools.Translate("Lohnminutensatz");
                laVar.Text = Sprachtools.Translate("Bearbeiten pro Arbeitsgang");
                laAnzahlDurchläufe.Text = Sprachtools.Translate("Anzahl der Arbeitsgänge");
                laVarGesamt.Text = Sprachtools.Translate("Bearbeiten Gesamt");
                laFixGesamt.Text = Sprachtools.Translate("Rüsten");
                laGesamt.Text = Sprachtools.Translate("Gesamt");
                tb2.Text = ((Collections.LohnPoolDaten)lvi.Tag).LohnMinutenSatz.ToString(anzahlNachkommaGeld);
                ecVar.MaxNachkommaStellen = (int)this.aktEinrichtung.MengenAngabenNKS_PPS;
                ecVar.WertEinheit = ((Collections.LohnPoolDaten)lvi.Tag).Bearbeitungszeit;
                tbDurchläufe.Text = ((Collections.LohnPoolDaten)lvi.Tag).AnzahlArbeitsgänge.ToString();
                WertEinheit VarGesamt = ((Collections.LohnPoolDaten)lvi.Tag).Bearbeitungszeit * ((Collections.LohnPoolDaten)lvi.Tag).AnzahlArbeitsgänge;
                ecMengeVarGesamt.MaxNachkommaStellen = (int)this.aktEinrichtung.MengenAngabenNKS_PPS;
                ecMengeVarGesamt.WertEinheit = VarGesamt;
                // For a personnel pool, row 1 shows the number of employees and the plain quantity
                // boxes are hidden, but no shift happens, so every row keeps its designer place.
                // For pool types other than the three tested here, neither branch runs.
                if (((Collections.LohnPoolDaten)lvi.Tag).PoolTyp == poolTyp.Personalpool)
                {
                    tb1.Text = ((Collections.LohnPoolDaten)lvi.Tag).AnzahlEingesetzteMitarbeiter.ToString();
                    tbVar.Visible = tbMengeVarGesamt.Visible = tbMengeFixGesamt.Visible = tbMengeGesamt.Visible = false;
                }
                WertEinheit VarGesamtPreis = ((Collections.LohnPoolDaten)lvi.Tag).LohnMinutenSatz * VarGesamt;
                dtbWertVarGesamt.Format = anzahlNachkommaGeld;
                dtbWertVarGesamt.Value = VarGesamtPreis.Wert;
                ecMengeFixGesamt.MaxNachkommaStellen = (int)this.aktEinrichtung.MengenAngabenNKS_PPS;
                ecMengeFixGesamt.WertEinheit = ((Collections.LohnPoolDaten)lvi.Tag).Rüstzeit;
                WertEinheit MatFix = ((Collections.LohnPoolDaten)lvi.Tag).Rüstzeit * ((Collections.LohnPoolDaten)lvi.Tag).LohnMinutenSatz;
                dtbWertFixGesamt.Format = anzahlNachkommaGeld;
                dtbWertFixGesamt.Value = MatFix.Wert;
                WertEinheit Gesamt = VarGesamt + ((Collections.LohnPoolDaten)lvi.Tag).Rüstzeit;
                ecMengeGesamt.MaxNachkommaStellen = (int)this.aktEinrichtung.MengenAngabenNKS_PPS;
                ecMengeGesamt.WertEinheit = Gesamt;
                dtbWertGesamt.Format = anzahlNachkommaGeld;
                dtbWertGesamt.Value = ((Collections.LohnPoolDaten)lvi.Tag).Lohn.Wert;
                // Gespann and Team pools hide row 1 and the plain quantity boxes and then shift
                // exactly like the material case.
                if (((Collections.LohnPoolDaten)lvi.Tag).PoolTyp == poolTyp.Gespann || ((Collections.LohnPoolDaten)lvi.Tag).PoolTyp == poolTyp.Team)
                {
                    tb1.Visible = la1.Visible = tbVar.Visible = tbMengeVarGesamt.Visible = tbMengeFixGesamt.Visible = tbMengeGesamt.Visible = false;

                    int diff = 32;
                    laAnzahlDurchläufe.Location = laVar.Location;
                    laVar.Location = la2.Location;
                    la2.Location = la1.Location;
                    tbDurchläufe.Location = tbVar.Location;
                    ecVar.Location = tb2.Location;
                    tb2.Location = tb1.Location;
                    gbOberstrich.Location = new Point(gbOberstrich.Location.X, gbOberstrich.Location.Y - diff);
                    laVarGesamt.Location = new Point(laVarGesamt.Location.X, laVarGesamt.Location.Y - diff);
                    ecMengeVarGesamt.Location = new Point(tbMengeVarGesamt.Location.X, tbMengeVarGesamt.Location.Y - diff);
                    dtbWertVarGesamt.Location = new Point(dtbWertVarGesamt.Location.X, dtbWertVarGesamt.Location.Y - diff);
                    laFixGesamt.Location = new Point(laFixGesamt.Location.X, laFixGesamt.Location.Y - diff);
                    ecMengeFixGesamt.Location = new Point(tbMengeFixGesamt.Location.X, tbMengeFixGesamt.Location.Y - diff);
                    dtbWertFixGesamt.Location = new Point(dtbWertFixGesamt.Location.X, dtbWertFixGesamt.Location.Y - diff);
                    gbUnterstrich.Location = new Point(gbUnterstrich.Location.X, gbUnterstrich.Location.Y - diff);
                    laGesamt.Location = new Point(laGesamt.Location.X, laGesamt.Location.Y - diff);
                    ecMengeGesamt.Location = new Point(tbMengeGesamt.Location.X, tbMengeGesamt.Location.Y - diff);
                    dtbWertGesamt.Location = new Point(dtbWertGesamt.Location.X, dtbWertGesamt.Location.Y - diff);
                    Size = new Size(Size.Width, Size.Height - diff);
                }
            }
            #endregion Fall 5: Eintrag ist LohnPoolDaten
        }
        #endregion private void init(ListViewItem lvi)

        #endregion Konstruktoren
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container only on an explicit Dispose call, not during
			// finalization, and then always lets the base dialog release its own resources.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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
            this.laVarGesamt = new WindowsControlLibrary.FenvitoLabel();
            this.laFixGesamt = new WindowsControlLibrary.FenvitoLabel();
            this.laGesamt = new WindowsControlLibrary.FenvitoLabel();
            this.gbUnterstrich = new System.Windows.Forms.GroupBox();
            this.laVar = new WindowsControlLibrary.FenvitoLabel();
            this.laAnzahlDurchläufe = new WindowsControlLibrary.FenvitoLabel();
            this.gbOberstrich = new System.Windows.Forms.GroupBox();
            this.la1 = new WindowsControlLibrary.FenvitoLabel();
            this.la2 = new WindowsControlLibrary.FenvitoLabel();
            this.tb1 = new WindowsControlLibrary.FenvitoTextBox();
            this.tb2 = new WindowsControlLibrary.FenvitoTextBox();
            this.tbVar = new WindowsControlLibrary.FenvitoTextBox();
            this.tbDurchläufe = new WindowsControlLibrary.FenvitoTextBox();
            this.tbMengeVarGesamt = new WindowsControlLibrary.FenvitoTextBox();
            this.tbMengeFixGesamt = new WindowsControlLibrary.FenvitoTextBox();
            this.tbMengeGesamt = new WindowsControlLibrary.FenvitoTextBox();
            this.dtbWertVarGesamt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.dtbWertFixGesamt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.dtbWertGesamt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.ecVar = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ecMengeVarGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ecMengeFixGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.ecMengeGesamt = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.SuspendLayout();
            // 
            // laVarGesamt
            // 
            this.laVarGesamt.Location = new System.Drawing.Point(16, 144);
            this.laVarGesamt.Name = "laVarGesamt";
            this.laVarGesamt.Size = new System.Drawing.Size(256, 23);
            this.laVarGesamt.TabIndex = 1001;
            this.laVarGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laFixGesamt
            // 
            this.laFixGesamt.Location = new System.Drawing.Point(16, 176);
            this.laFixGesamt.Name = "laFixGesamt";
            this.laFixGesamt.Size = new System.Drawing.Size(256, 23);
            this.laFixGesamt.TabIndex = 1002;
            this.laFixGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laGesamt
            // 
            this.laGesamt.Location = new System.Drawing.Point(16, 216);
            this.laGesamt.Name = "laGesamt";
            this.laGesamt.Size = new System.Drawing.Size(256, 23);
            this.laGesamt.TabIndex = 1003;
            this.laGesamt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbUnterstrich
            // 
            this.gbUnterstrich.Location = new System.Drawing.Point(16, 200);
            this.gbUnterstrich.Name = "gbUnterstrich";
            this.gbUnterstrich.Size = new System.Drawing.Size(608, 8);
            this.gbUnterstrich.TabIndex = 1007;
            this.gbUnterstrich.TabStop = false;
            // 
            // laVar
            // 
            this.laVar.Location = new System.Drawing.Point(16, 72);
            this.laVar.Name = "laVar";
            this.laVar.Size = new System.Drawing.Size(256, 23);
            this.laVar.TabIndex = 1008;
            this.laVar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laAnzahlDurchläufe
            // 
            this.laAnzahlDurchläufe.Location = new System.Drawing.Point(16, 104);
            this.laAnzahlDurchläufe.Name = "laAnzahlDurchläufe";
            this.laAnzahlDurchläufe.Size = new System.Drawing.Size(256, 23);
            this.laAnzahlDurchläufe.TabIndex = 1010;
            this.laAnzahlDurchläufe.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbOberstrich
            // 
            this.gbOberstrich.Location = new System.Drawing.Point(16, 128);
            this.gbOberstrich.Name = "gbOberstrich";
            this.gbOberstrich.Size = new System.Drawing.Size(352, 8);
            this.gbOberstrich.TabIndex = 1012;
            this.gbOberstrich.TabStop = false;
            // 
            // la1
            // 
            this.la1.Location = new System.Drawing.Point(16, 8);
            this.la1.Name = "la1";
            this.la1.Size = new System.Drawing.Size(256, 23);
            this.la1.TabIndex = 1016;
            this.la1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // la2
            // 
            this.la2.Location = new System.Drawing.Point(16, 40);
            this.la2.Name = "la2";
            this.la2.Size = new System.Drawing.Size(256, 23);
            this.la2.TabIndex = 1017;
            this.la2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tb1
            // 
            this.tb1.BackColor = System.Drawing.Color.Beige;
            this.tb1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tb1.Location = new System.Drawing.Point(272, 8);
            this.tb1.Name = "tb1";
            this.tb1.Protected = true;
            this.tb1.ReadOnly = true;
            this.tb1.Size = new System.Drawing.Size(96, 21);
            this.tb1.TabIndex = 1018;
            this.tb1.TabStop = false;
            this.tb1.Text = "";
            this.tb1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tb2
            // 
            this.tb2.BackColor = System.Drawing.Color.Beige;
            this.tb2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tb2.Location = new System.Drawing.Point(272, 40);
            this.tb2.Name = "tb2";
            this.tb2.Protected = true;
            this.tb2.ReadOnly = true;
            this.tb2.Size = new System.Drawing.Size(96, 21);
            this.tb2.TabIndex = 1019;
            this.tb2.TabStop = false;
            this.tb2.Text = "";
            this.tb2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbVar
            // 
            this.tbVar.BackColor = System.Drawing.Color.Beige;
            this.tbVar.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVar.Location = new System.Drawing.Point(272, 72);
            this.tbVar.Name = "tbVar";
            this.tbVar.Protected = true;
            this.tbVar.ReadOnly = true;
            this.tbVar.Size = new System.Drawing.Size(96, 21);
            this.tbVar.TabIndex = 1020;
            this.tbVar.TabStop = false;
            this.tbVar.Text = "";
            this.tbVar.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbDurchläufe
            // 
            this.tbDurchläufe.BackColor = System.Drawing.Color.Beige;
            this.tbDurchläufe.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbDurchläufe.Location = new System.Drawing.Point(272, 104);
            this.tbDurchläufe.Name = "tbDurchläufe";
            this.tbDurchläufe.Protected = true;
            this.tbDurchläufe.ReadOnly = true;
            this.tbDurchläufe.Size = new System.Drawing.Size(96, 21);
            this.tbDurchläufe.TabIndex = 1021;
            this.tbDurchläufe.TabStop = false;
            this.tbDurchläufe.Text = "";
            this.tbDurchläufe.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbMengeVarGesamt
            // 
            this.tbMengeVarGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbMengeVarGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMengeVarGesamt.Location = new System.Drawing.Point(368, 144);
            this.tbMengeVarGesamt.Name = "tbMengeVarGesamt";
            this.tbMengeVarGesamt.Protected = true;
            this.tbMengeVarGesamt.ReadOnly = true;
            this.tbMengeVarGesamt.Size = new System.Drawing.Size(96, 21);
            this.tbMengeVarGesamt.TabIndex = 1022;
            this.tbMengeVarGesamt.TabStop = false;
            this.tbMengeVarGesamt.Text = "";
            this.tbMengeVarGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbMengeFixGesamt
            // 
            this.tbMengeFixGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbMengeFixGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMengeFixGesamt.Location = new System.Drawing.Point(368, 176);
            this.tbMengeFixGesamt.Name = "tbMengeFixGesamt";
            this.tbMengeFixGesamt.Protected = true;
            this.tbMengeFixGesamt.ReadOnly = true;
            this.tbMengeFixGesamt.Size = new System.Drawing.Size(96, 21);
            this.tbMengeFixGesamt.TabIndex = 1023;
            this.tbMengeFixGesamt.TabStop = false;
            this.tbMengeFixGesamt.Text = "";
            this.tbMengeFixGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbMengeGesamt
            // 
            this.tbMengeGesamt.BackColor = System.Drawing.Color.Beige;
            this.tbMengeGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMengeGesamt.Location = new System.Drawing.Point(368, 216);
            this.tbMengeGesamt.Name = "tbMengeGesamt";
            this.tbMengeGesamt.Protected = true;
            this.tbMengeGesamt.ReadOnly = true;
            this.tbMengeGesamt.Size = new System.Drawing.Size(96, 21);
            this.tbMengeGesamt.TabIndex = 1024;
            this.tbMengeGesamt.TabStop = false;
            this.tbMengeGesamt.Text = "";
            this.tbMengeGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // dtbWertVarGesamt
            // 
            this.dtbWertVarGesamt.BackColor = System.Drawing.Color.Beige;
            this.dtbWertVarGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbWertVarGesamt.Format = "n2";
            this.dtbWertVarGesamt.Location = new System.Drawing.Point(528, 144);
            this.dtbWertVarGesamt.MaxLength = 19;
            this.dtbWertVarGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbWertVarGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtbWertVarGesamt.Name = "dtbWertVarGesamt";
            this.dtbWertVarGesamt.Protected = true;
            this.dtbWertVarGesamt.ReadOnly = true;
            this.dtbWertVarGesamt.Size = new System.Drawing.Size(96, 21);
            this.dtbWertVarGesamt.TabIndex = 1025;
            this.dtbWertVarGesamt.TabStop = false;
            this.dtbWertVarGesamt.Text = "0,00";
            this.dtbWertVarGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtbWertVarGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // dtbWertFixGesamt
            // 
            this.dtbWertFixGesamt.BackColor = System.Drawing.Color.Beige;
            this.dtbWertFixGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbWertFixGesamt.Format = "n2";
            this.dtbWertFixGesamt.Location = new System.Drawing.Point(528, 176);
            this.dtbWertFixGesamt.MaxLength = 19;
            this.dtbWertFixGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbWertFixGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtbWertFixGesamt.Name = "dtbWertFixGesamt";
            this.dtbWertFixGesamt.Protected = true;
            this.dtbWertFixGesamt.ReadOnly = true;
            this.dtbWertFixGesamt.Size = new System.Drawing.Size(96, 21);
            this.dtbWertFixGesamt.TabIndex = 1026;
            this.dtbWertFixGesamt.TabStop = false;
            this.dtbWertFixGesamt.Text = "0,00";
            this.dtbWertFixGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtbWertFixGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // dtbWertGesamt
            // 
            this.dtbWertGesamt.BackColor = System.Drawing.Color.Beige;
            this.dtbWertGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dtbWertGesamt.Format = "n2";
            this.dtbWertGesamt.Location = new System.Drawing.Point(528, 216);
            this.dtbWertGesamt.MaxLength = 19;
            this.dtbWertGesamt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.dtbWertGesamt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.dtbWertGesamt.Name = "dtbWertGesamt";
            this.dtbWertGesamt.Protected = true;
            this.dtbWertGesamt.ReadOnly = true;
            this.dtbWertGesamt.Size = new System.Drawing.Size(96, 21);
            this.dtbWertGesamt.TabIndex = 1027;
            this.dtbWertGesamt.TabStop = false;
            this.dtbWertGesamt.Text = "0,00";
            this.dtbWertGesamt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtbWertGesamt.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // ecVar
            // 
            this.ecVar.ComboboxProtected = true;
            this.ecVar.EinheitenListe = null;
            this.ecVar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ecVar.Location = new System.Drawing.Point(272, 72);
            this.ecVar.Name = "ecVar";
            this.ecVar.Protected = true;
            this.ecVar.Size = new System.Drawing.Size(152, 22);
            this.ecVar.TabIndex = 1028;
            this.ecVar.TextboxProtected = true;
            // 
            // ecMengeVarGesamt
            // 
            this.ecMengeVarGesamt.ComboboxProtected = true;
            this.ecMengeVarGesamt.EinheitenListe = null;
            this.ecMengeVarGesamt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ecMengeVarGesamt.Location = new System.Drawing.Point(368, 144);
            this.ecMengeVarGesamt.Name = "ecMengeVarGesamt";
            this.ecMengeVarGesamt.Protected = true;
            this.ecMengeVarGesamt.Size = new System.Drawing.Size(152, 22);
            this.ecMengeVarGesamt.TabIndex = 1029;
            this.ecMengeVarGesamt.TextboxProtected = true;
            // 
            // ecMengeFixGesamt
            // 
            this.ecMengeFixGesamt.ComboboxProtected = true;
            this.ecMengeFixGesamt.EinheitenListe = null;
            this.ecMengeFixGesamt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ecMengeFixGesamt.Location = new System.Drawing.Point(368, 176);
            this.ecMengeFixGesamt.Name = "ecMengeFixGesamt";
            this.ecMengeFixGesamt.Protected = true;
            this.ecMengeFixGesamt.Size = new System.Drawing.Size(152, 22);
            this.ecMengeFixGesamt.TabIndex = 1030;
            this.ecMengeFixGesamt.TextboxProtected = true;
            // 
            // ecMengeGesamt
            // 
            this.ecMengeGesamt.ComboboxProtected = true;
            this.ecMengeGesamt.EinheitenListe = null;
            this.ecMengeGesamt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ecMengeGesamt.Location = new System.Drawing.Point(368, 216);
            this.ecMengeGesamt.Name = "ecMengeGesamt";
            this.ecMengeGesamt.Protected = true;
            this.ecMengeGesamt.Size = new System.Drawing.Size(152, 22);
            this.ecMengeGesamt.TabIndex = 1031;
            this.ecMengeGesamt.TextboxProtected = true;
            // 
            // DetailAnzeigeFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(634, 287);
            this.Controls.Add(this.ecMengeGesamt);
            this.Controls.Add(this.ecMengeFixGesamt);
            this.Controls.Add(this.ecMengeVarGesamt);
            this.Controls.Add(this.ecVar);
            this.Controls.Add(this.dtbWertGesamt);
            this.Controls.Add(this.dtbWertFixGesamt);
            this.Controls.Add(this.dtbWertVarGesamt);
            this.Controls.Add(this.tbMengeGesamt);
            this.Controls.Add(this.tbMengeFixGesamt);
            this.Controls.Add(this.tbMengeVarGesamt);
            this.Controls.Add(this.tbDurchläufe);
            this.Controls.Add(this.tbVar);
            this.Controls.Add(this.tb2);
            this.Controls.Add(this.tb1);
            this.Controls.Add(this.la2);
            this.Controls.Add(this.la1);
            this.Controls.Add(this.gbOberstrich);
            this.Controls.Add(this.laAnzahlDurchläufe);
            this.Controls.Add(this.laVar);
            this.Controls.Add(this.gbUnterstrich);
            this.Controls.Add(this.laGesamt);
            this.Controls.Add(this.laFixGesamt);
            this.Controls.Add(this.laVarGesamt);
            this.Name = "DetailAnzeigeFormular";
            this.Controls.SetChildIndex(this.laVarGesamt, 0);
            this.Controls.SetChildIndex(this.laFixGesamt, 0);
            this.Controls.SetChildIndex(this.laGesamt, 0);
            this.Controls.SetChildIndex(this.gbUnterstrich, 0);
            this.Controls.SetChildIndex(this.laVar, 0);
            this.Controls.SetChildIndex(this.laAnzahlDurchläufe, 0);
            this.Controls.SetChildIndex(this.gbOberstrich, 0);
            this.Controls.SetChildIndex(this.la1, 0);
            this.Controls.SetChildIndex(this.la2, 0);
            this.Controls.SetChildIndex(this.tb1, 0);
            this.Controls.SetChildIndex(this.tb2, 0);
            this.Controls.SetChildIndex(this.tbVar, 0);
            this.Controls.SetChildIndex(this.tbDurchläufe, 0);
            this.Controls.SetChildIndex(this.tbMengeVarGesamt, 0);
            this.Controls.SetChildIndex(this.tbMengeFixGesamt, 0);
            this.Controls.SetChildIndex(this.tbMengeGesamt, 0);
            this.Controls.SetChildIndex(this.dtbWertVarGesamt, 0);
            this.Controls.SetChildIndex(this.dtbWertFixGesamt, 0);
            this.Controls.SetChildIndex(this.dtbWertGesamt, 0);
            this.Controls.SetChildIndex(this.ecVar, 0);
            this.Controls.SetChildIndex(this.ecMengeVarGesamt, 0);
            this.Controls.SetChildIndex(this.ecMengeFixGesamt, 0);
            this.Controls.SetChildIndex(this.ecMengeGesamt, 0);
            this.ResumeLayout(false);

		}
        #endregion

        private void decimalTextBox3_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Label column at x 16 for the variable, fixed and grand-total rows; init sets their texts
        /// for each case.
        /// </summary>
        private FenvitoLabel laVarGesamt;
        private FenvitoLabel laFixGesamt;
        private FenvitoLabel laGesamt;
        /// <summary>
        /// Both group boxes are 8 pixels high with TabStop off, so they show only as horizontal
        /// lines above and below the total rows.
        /// </summary>
        private System.Windows.Forms.GroupBox gbUnterstrich;
        private System.Windows.Forms.GroupBox gbOberstrich;
        private FenvitoLabel laVar;
        private FenvitoLabel laAnzahlDurchläufe;
        /// <summary>
        /// la1 and la2 are rows 1 and 2 at y 8 and 40; depending on the case they get new texts,
        /// are hidden, or take over the place of other labels.
        /// </summary>
        private FenvitoLabel la2;
        private FenvitoLabel la1;
        /// <summary>
        /// tb1 and tb2 are the read-only value boxes at x 272 beside la1 and la2; init moves them
        /// together with their labels.
        /// </summary>
        private FenvitoTextBox tb2;
        private FenvitoTextBox tb1;
        private FenvitoTextBox tbVar;
        private FenvitoTextBox tbDurchläufe;
        /// <summary>
        /// Plain text boxes at x 368 for unitless totals; each case hides them except the in-house
        /// work step and, where no hide runs, wage pools.
        /// </summary>
        private FenvitoTextBox tbMengeVarGesamt;
        private FenvitoTextBox tbMengeFixGesamt;
        private FenvitoTextBox tbMengeGesamt;
        /// <summary>
        /// Money boxes at x 528; init replaces their designer format "n2" with the configured money
        /// precision before it sets a value.
        /// </summary>
        private DecimalTextBox dtbWertVarGesamt;
        private DecimalTextBox dtbWertFixGesamt;
        private DecimalTextBox dtbWertGesamt;
        /// <summary>
        /// Unit controls sit on the same spots as the plain text boxes (ecVar at (272, 72) like
        /// tbVar), so each case hides one control of each pair to keep them from overlapping.
        /// </summary>
        private EinheitenControl ecVar;
        private EinheitenControl ecMengeVarGesamt;
        private EinheitenControl ecMengeFixGesamt;
        private EinheitenControl ecMengeGesamt;
        /// <summary>
        /// Designer component container, released in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Backing field for aktEinrichtung; null until the first access loads the settings.
        /// </summary>
        private FenvitoEinrichtung einrichtung;
    }
}
