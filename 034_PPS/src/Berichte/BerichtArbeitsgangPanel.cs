/*
 * Builds a cost report for one or more Arbeitsgänge, or for a Kostenstelle, over a date range, and
 * compares actual (Ist) with planned (Soll) costs for each production order. BerichtErstellen
 * checks the inputs and lets a BerichtArbeitsgang collect the matching orders. It then calls
 * KalkuliereAG for each order; that method builds a tree row for the order with child rows for
 * fixed costs, labour, machines, tools, material, assemblies and external work, and books the sums
 * into AGKostenObjekt totals. The overview list is filled from those totals, and
 * tlvEinzelpositionenFärben recolours both views to preview the chosen print option and to flag
 * where Ist exceeds Soll. The surcharge factor fields are shared state: KalkuliereAG resets them
 * for every order, and ArbeitskraftHinzufügen and MaschineHinzufügen multiply by them, so those
 * helpers must run after that reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using DatabaseLibrary;
using PPS.Einrichtung;
using FiBuModul;
using FiBuModul.Kostenstelle;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Pool;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Base;
using PPS.Ressourcen.Maschinen;
using PPS.Fertigungsaufträge.Kalkulation;
using PPS.Planung.Technologien.Kalkulation.Datenklassen;
using WaWi.Berichtsgenerator.SpezialBerichte;
using WaWi.Belege.Allgemein;
using ZephirEinrichtung = WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Berichte
{
    /// <summary>
    /// Zusammenfassung für BerichtArbeitsgangPanel.
    /// </summary>
    public partial class BerichtArbeitsgangPanel : BerichtPanel
    {
        #region Felder

        /// <summary>
        /// BerichtErstellen stores one of these three values in BerichtTyp and passes it to
        /// KalkuliereAG as modus. Only ARBEITSGANG changes the row layout there; the other two
        /// share the layout with a separate technology row and a fixed-cost row.
        /// </summary>
        public const int ARBEITSGANG = 1;
        public const int ARBEITSGÄNGE = 2;
		public const int KOSTENSTELLE = 3;

		#region UI
        /// <summary>
        /// Taken from the tree's existing ContextMenu in the constructor and refilled with three
        /// entries. It stays null if the constructor returns early because there is no current
        /// user.
        /// </summary>
        private ContextMenu contextMenuEinzelpositionen;

        /// <summary>
        /// The report being shown. BerichtErstellen and Laden set it; Neu, a cancelled or empty run
        /// and a deletion clear it. Its IsNew flag decides whether Neu asks to save and whether
        /// Speichern goes ahead.
        /// </summary>
        private BerichtArbeitsgang bericht = null;
        /// <summary>
        /// Surcharge multipliers derived as (percentage + 100) / 100, so a surcharge of 15 gives
        /// 1.15 and 0 gives 1. The constructor seeds them from the PPS setup, KalkuliereAG
        /// overwrites them for each order, and the Hinzufügen helpers multiply costs by them. If
        /// the constructor returns early they stay at 0 until KalkuliereAG sets them.
        /// </summary>
        decimal materialFaktor;
		decimal lohnFaktor;
		decimal maschineFaktor;
		decimal fremdleistungFaktor;
        /// <summary>
        /// Captured from User.Current. Its Mandant currency supplies the symbol written after every
        /// amount: WKZ when it is non-empty, otherwise Kurzbez.
        /// </summary>
        User user = null;
        #endregion
        #endregion
        /// <summary>
        /// Control fields created in InitializeComponent. The colouring code addresses tree cells
        /// by position 0 to 5 and overview cells by 0 to 4, which matches the column order set
        /// there. Reordering the columns there changes which cell those indexes hit.
        /// </summary>
        private ZephirLabel labelVon;
        private ZephirDateTimePicker zdtVon;
        private ZephirDateTimePicker zdtBis;
        private ZephirLabel labelBis;
        private ZephirRadioButton rbNurÜbersicht;
        private ZephirRadioButton rbMitFA;
        private ZephirRadioButton rbFADetail;
        private System.Windows.Forms.GroupBox gpBeobachtungszeitraum;
        private System.Windows.Forms.GroupBox gpDruckoptionen;
        private System.Windows.Forms.GroupBox gbÜbersicht;
        private ZephirListView lvÜbersicht;
		private PPS.Planung.Arbeitsgänge.ArbeitsgangPicker ucArbeitsgang;
		private ZephirLabel labelAG;
		private ColumnHeader chAttribut;
		private ColumnHeader chAttribut2;
		private System.Windows.Forms.GroupBox gpEinzelpositionen;
		private PPSComponentTreeView tlvEinzelpositionen;
		private ColumnHeader chPosition;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chKst;
		private ColumnHeader chKosten;
		private ColumnHeader chWert;
		private FiBuModul.Kostenstelle.KostenstellePicker ucKostenstelle;
		private ZephirLabel labelKst;
		private ColumnHeader chWertSoll;
		private ColumnHeader chKostenSoll;
		private ColumnHeader chWertAbweichung;
		private ColumnHeader chKostenAbweichung;
		private ZephirCheckBox cbFixeIgnorieren;
		private TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1;
		#region Konstanten

		/// <summary>
		/// Shared bold font for header rows and marked cost cells. tlvEinzelpositionenFärben reads
		/// a bold Kosten cell on a child row as a labour row of the selected Kostenstelle, and
		/// Laden hands the same font to BerichtArbeitsgang.
		/// </summary>
		private static Font fontBold = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel);

		#endregion

		#region Constructor
        /// <summary>
        /// Der Konstruktor dieser Klasse.
        /// </summary>
        public BerichtArbeitsgangPanel()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

            // Benutzer
            if (User.Current == null)
                return;
            // Reached only when there is a current user. If User.Current is null the constructor
            // has already returned, leaving the pickers at their InitializeComponent settings, the
            // context menu without entries and all four factors at 0.
            this.user = User.Current;

			// MultiSelect lets the picker hold several Arbeitsgänge. BerichtErstellen reads them
			// through GetArbeitsgänge to decide whether to build the multi-AG report.
			ucArbeitsgang.MultiSelect = true;
			// Only the end date switches to the VOR_MITTERNACHT algorithm; the start date keeps
			// NORMAL from InitializeComponent.
			zdtBis.Algorithmus = ZephirDateTimePicker.VOR_MITTERNACHT;
			// Limits the picker to the Kostenstelle type, whose number KalkuliereAG compares
			// against each labour row.
			ucKostenstelle.Typ = KstKtrTyp.Kostenstelle;

            // Reuses the menu the tree control already carries and clears it first, so only the
            // three entries below are offered.
            this.contextMenuEinzelpositionen = this.tlvEinzelpositionen.ContextMenu;
            this.contextMenuEinzelpositionen.MenuItems.Clear();
            this.contextMenuEinzelpositionen.MenuItems.Add(Sprachtools.Translate("alle aufklappen"), new EventHandler(this.miAufklappen_Click));
            this.contextMenuEinzelpositionen.MenuItems.Add(Sprachtools.Translate("alle zuklappen"), new EventHandler(this.miZuklappen_Click));
			this.contextMenuEinzelpositionen.MenuItems.Add(Sprachtools.Translate("FA zum Drucken (de)markieren"), new EventHandler(this.miDruckenMarkieren_Click));

			// Worked example: a MaterialZuschlag of 12.5 gives (12.5 + 100) / 100 = 1.125. These
			// start values only apply until the first KalkuliereAG call, which sets all four again
			// for each order.
			materialFaktor = (PPSEinrichtung.GetEinrichtung().MaterialZuschlag + new decimal(100.0))/new decimal(100.0);
			maschineFaktor = (PPSEinrichtung.GetEinrichtung().MaschineZuschlag + new decimal(100.0))/new decimal(100.0);
			lohnFaktor = (PPSEinrichtung.GetEinrichtung().LohnZuschlag + new decimal(100.0))/new decimal(100.0);
			fremdleistungFaktor = (PPSEinrichtung.GetEinrichtung().FremdleistungZuschlag + new decimal(100.0))/new decimal(100.0);
        }
		#endregion

		#region ContextMenu
        /// <summary>
        /// Expanding and collapsing act on every row of the tree at once; the null check only
        /// guards against a missing control.
        /// </summary>
        private void miAufklappen_Click(System.Object sender, System.EventArgs e)
        {
            if(tlvEinzelpositionen != null)
                this.tlvEinzelpositionen.ExpandAll();
        }

        private void miZuklappen_Click(System.Object sender, System.EventArgs e)
        {
            if(tlvEinzelpositionen != null)
                this.tlvEinzelpositionen.CollapseAll();
        }


		/// <summary>
		/// Toggles the print mark of the order that the first selected row belongs to. Climbing
		/// Parent until Level 0 reaches the top-level order row, so selecting any child marks its
		/// whole order. The mark is the string "noprint" in the Tag of the cell at
		/// chAttribut.Index. chAttribut is the first overview column, so that index is 0 and the
		/// mark lands on the tree row's first cell, which is where tlvEinzelpositionenFärben looks
		/// for it.
		/// </summary>
		private void miDruckenMarkieren_Click(System.Object sender, System.EventArgs e)
		{
			// With nothing selected there is no order to toggle.
			if (this.tlvEinzelpositionen.SelectedItems.Count < 1)
				return;

			TreeListViewItem attributeItem = this.tlvEinzelpositionen.SelectedItems[0];

			while (attributeItem.Level > 0)
				attributeItem = attributeItem.Parent;

			// A null Tag means the order prints, so the first click sets the mark and a second
			// click removes it.
			if (attributeItem.SubItems[this.chAttribut.Index].Tag == null)
				attributeItem.SubItems[this.chAttribut.Index].Tag = "noprint";
			else
				attributeItem.SubItems[this.chAttribut.Index].Tag = null;

			// Recolouring shows the changed mark at once.
			this.tlvEinzelpositionenFärben();
		}

		/// <summary>
		/// The radio handlers act only when their button becomes checked. Unchecking the previous
		/// button also raises CheckedChanged, and this test keeps each switch to one recolour.
		/// </summary>
		private void rbNurÜbersicht_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.rbNurÜbersicht.Checked)
				this.tlvEinzelpositionenFärben();
		}
		
		private void rbMitFA_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.rbMitFA.Checked)
				this.tlvEinzelpositionenFärben();
		}
		
		private void rbFADetail_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.rbFADetail.Checked)
				this.tlvEinzelpositionenFärben();
		}

		/// <summary>
		/// Recolours both views to preview the chosen print option and to show cost overruns. The
		/// first pass sets the child rows of each order black or gray according to the radio
		/// buttons. The second checks order rows and children for Ist above Soll, writes difference
		/// texts and grays orders carrying the noprint mark. The third checks the overview rows.
		/// The order of the passes matters because the later passes test the ForeColor set by the
		/// earlier ones.
		/// </summary>
		private void tlvEinzelpositionenFärben()
		{
			this.tlvEinzelpositionen.SuspendLayout();
			// Gray marks what the chosen option would leave out of the printout.
			Color grayWhenNoPrint = Color.FromArgb(160,160,160);
			Color red = Color.FromArgb(255,150,150);

			foreach (TreeListViewItem attributes in this.tlvEinzelpositionen.Items)
			{
				// Each order row is reset to black first, so a gray from an earlier noprint mark
				// only comes back if the mark is still set in the second pass.
				for (int i = 0; i < attributes.SubItems.Count; i++)
					attributes.SubItems[i].ForeColor = Color.Black;

				// With "FA detailliert" every child row prints, so the fallback colour is black;
				// with the other options children outside the first-level rows turn gray.
				Color notPrintingColor = this.rbFADetail.Checked ? Color.Black : grayWhenNoPrint;

				// firstLevelItem is true for the first child and again for each child whose Kosten
				// cell is bold, which KalkuliereAG sets on labour rows of the selected
				// Kostenstelle; it is cleared after every child.
				bool firstLevelItem = true;

		        foreach (TreeListViewItem agPosition in attributes.Items)
				{
					if (agPosition.SubItems[1].ForeColor == Color.Red) // Wenn Bezeichnung == "" -> "Vorkalkulation nicht gefunden"
						continue;
		
					if (agPosition.SubItems[3].Font.Style == FontStyle.Bold)
						firstLevelItem = true;

					// Example with "FA mit auflisten": children [fixed costs, bold labour row,
					// machine] become black, black, gray. With "nur Übersicht" rbMitFA is false,
					// so all three become gray.
					for (int i = 0; i < agPosition.SubItems.Count; i++)
						agPosition.SubItems[i].ForeColor = (this.rbMitFA.Checked & firstLevelItem) ? Color.Black : notPrintingColor;

					// In that mode a black row still shows its Ist and Soll cells in gray unless
					// its Kosten cell is bold, so only the Kostenstelle amounts stand out.
					if (this.rbMitFA.Checked && agPosition.SubItems[3].Font.Style != FontStyle.Bold)
					{
						agPosition.SubItems[3].ForeColor = grayWhenNoPrint;
						agPosition.SubItems[4].ForeColor = grayWhenNoPrint;
					}

					firstLevelItem = false;
				}
			}

			// A row counts as over budget only when both cost cells hold decimals in their Tags
			// and Ist exceeds Soll by more than 0.0005, so rounding noise is ignored. For Soll
			// 100.00, Ist 100.0004 stays black, while Ist 100.01 turns red and shows a difference
			// of 0.01.
			foreach (TreeListViewItem attribute in this.tlvEinzelpositionen.Items)
			{
				if(attribute.SubItems[4] != null	// Soll-Kosten
					&& attribute.SubItems[3] != null	// Ist-Kosten
					&& attribute.SubItems[4].Tag != null	// Soll-Kosten-Wert im Tag
					&& attribute.SubItems[3].Tag != null	// Ist-Kosten-Wert im Tag
					&& attribute.SubItems[4].Tag is decimal
					&& attribute.SubItems[3].Tag is decimal
					&& (decimal)attribute.SubItems[4].Tag + new decimal(0.0005) < (decimal)attribute.SubItems[3].Tag)
				{
					// The overrun is shown in red only when the row's first cell is black, that is
					// when the row prints; otherwise it is shown in gray.
					if(attribute.SubItems[0].ForeColor == Color.Black)
						attribute.SubItems[3].ForeColor = Color.Red;
					else
						attribute.SubItems[3].ForeColor = grayWhenNoPrint;

					decimal differenz = ((decimal)attribute.SubItems[3].Tag)-((decimal)attribute.SubItems[4].Tag);
					// The difference is formatted with "n" plus EinzelpreiseNKS_PPS decimals. With
					// 2 decimals, 1234.5 becomes 1,234.50 in an English culture, followed by the
					// currency symbol.
					attribute.SubItems[5].Text = Sprachtools.Translate("{0} {1}", differenz.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()), (user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
					attribute.SubItems[5].ForeColor = attribute.SubItems[3].ForeColor;
					// The difference cell copies the colour and font of the Ist cell, so an
					// order's bold total and its difference look alike.
					attribute.SubItems[5].Font = attribute.SubItems[3].Font;
				}

				// A marked order is grayed in every cell, overriding any red set just above.
				if (attribute.SubItems[0].Tag != null && (string)attribute.SubItems[0].Tag == "noprint")
				{
					attribute.SubItems[0].ForeColor = grayWhenNoPrint;
					attribute.SubItems[1].ForeColor = grayWhenNoPrint;
					attribute.SubItems[2].ForeColor = grayWhenNoPrint;
					attribute.SubItems[3].ForeColor = grayWhenNoPrint;
					attribute.SubItems[4].ForeColor = grayWhenNoPrint;
					attribute.SubItems[5].ForeColor = grayWhenNoPrint;
					attribute.SubItems[6].ForeColor = grayWhenNoPrint;
				}

				foreach (TreeListViewItem agPosition in attribute.Items)
				{
					// Children of a marked order turn gray too. Their first two cells change only
					// when they are black, so the red text of a missing pre-calculation row stays
					// red.
					if (attribute.SubItems[0].Tag != null && (string)attribute.SubItems[0].Tag == "noprint")
					{
						if(agPosition.SubItems[0].ForeColor == Color.Black)
							agPosition.SubItems[0].ForeColor = grayWhenNoPrint;

						if(agPosition.SubItems[1].ForeColor == Color.Black)
							agPosition.SubItems[1].ForeColor = grayWhenNoPrint;

						agPosition.SubItems[2].ForeColor = grayWhenNoPrint;
						agPosition.SubItems[3].ForeColor = grayWhenNoPrint;
						agPosition.SubItems[3].ForeColor = grayWhenNoPrint;
						agPosition.SubItems[4].ForeColor = grayWhenNoPrint;
						agPosition.SubItems[5].ForeColor = grayWhenNoPrint;
					}
					else
					{
						// Same overrun test as for order rows, with one more condition: the Soll
						// cell must also show text, so a Soll that exists only as a Tag is not
						// flagged.
						if(agPosition.SubItems[4] != null	// Soll-Kosten
							&& agPosition.SubItems[3] != null	// Ist-Kosten
							&& agPosition.SubItems[4].Tag != null	// Soll-Kosten-Wert im Tag
							&& agPosition.SubItems[3].Tag != null	// Ist-Kosten-Wert im Tag
							&& agPosition.SubItems[4].Tag is decimal
							&& agPosition.SubItems[3].Tag is decimal
							&& (decimal)agPosition.SubItems[4].Tag + new decimal(0.0005) < (decimal)agPosition.SubItems[3].Tag
							&& agPosition.SubItems[4].Text.Trim() != "")
						{
							if(agPosition.SubItems[0].ForeColor == Color.Black)
								agPosition.SubItems[3].ForeColor = Color.Red;
							else
								agPosition.SubItems[3].ForeColor = grayWhenNoPrint;
							
							decimal differenz = ((decimal)agPosition.SubItems[3].Tag)-((decimal)agPosition.SubItems[4].Tag);
							agPosition.SubItems[5].Text = Sprachtools.Translate("{0} {1}", differenz.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()), (user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							agPosition.SubItems[5].ForeColor = agPosition.SubItems[3].ForeColor;
						}

						// Rows whose texts equal BerichtArbeitsgang's marker constants get a red
						// Soll cell, even after the overrun test has coloured them.
						if(agPosition.SubItems[0].Text == BerichtArbeitsgang.VORKALKULATION_NICHT_GEFUNDEN ||
							agPosition.SubItems[1].Text == BerichtArbeitsgang.MATERIAL_NICHT_BERÜCKSICHTIGT ||
							agPosition.SubItems[4].Text == BerichtArbeitsgang.VORKALKULATION_NICHT_GEFUNDEN
						)
							agPosition.SubItems[4].ForeColor = Color.Red;
					}

				}
			}
			// Third pass, over the overview list. UseItemStyleForSubItems must be false for
			// WinForms to show the colours set on single cells. Overview rows hold Ist in cell 2,
			// Soll in cell 3 and the difference in cell 4. Rows without both decimal Tags, such as
			// headings and blank lines, are reset to black with an empty difference.
			foreach(ListViewItem posÜbersicht in this.lvÜbersicht.Items)
			{
				posÜbersicht.UseItemStyleForSubItems = false;
				if(posÜbersicht.SubItems[2] != null		// Ist-Kosten
					&& posÜbersicht.SubItems[3] != null	// Soll-Kosten
					&& posÜbersicht.SubItems[2].Tag != null	// Ist-Kosten-Wert im Tag
					&& posÜbersicht.SubItems[3].Tag != null	// Soll-Kosten-Wert im Tag
					&& posÜbersicht.SubItems[2].Tag is decimal
					&& posÜbersicht.SubItems[3].Tag is decimal
					&& (decimal)posÜbersicht.SubItems[3].Tag + new decimal(0.0005) < (decimal)posÜbersicht.SubItems[2].Tag
				) {
					posÜbersicht.SubItems[2].ForeColor = Color.Red;
					decimal differenz = ((decimal)posÜbersicht.SubItems[2].Tag)-((decimal)posÜbersicht.SubItems[3].Tag);
					posÜbersicht.SubItems[4].Text = Sprachtools.Translate("{0} {1}", differenz.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()), (user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
					posÜbersicht.SubItems[4].ForeColor = posÜbersicht.SubItems[2].ForeColor;
					posÜbersicht.SubItems[4].Font = posÜbersicht.SubItems[2].Font;
				} else
				{
					posÜbersicht.SubItems[2].ForeColor = Color.Black;
					posÜbersicht.SubItems[4].Text = "";
				}
			}

			this.tlvEinzelpositionen.ResumeLayout();
		}

		#endregion

		#region BerichtPanel Abstimmung

        /// <summary>
        /// Identifies this panel to the report framework as the Arbeitsgang report.
        /// </summary>
        public override SpezialBerichtTyp SpezialBerichtTyp
        {
            get { return SpezialBerichtTyp.ArbeitsgangBericht; }
        }

        /// <summary>
        /// Die Methode die  vom SpezialBerichtPanel aufgerufen wird, wenn ein neuer Bericht erstellt werden soll
        /// </summary>
        public override void Neu()
        {
            // wird der Bericht schon editiert oder erstell, muss er evtl gespeichert werden...
            if (this.bericht != null && this.bericht.IsNew)
            {
                // Only a report that is still unsaved prompts the question. Cancel keeps
                // everything as it is. Yes saves first and stops if the report is still new
                // afterwards, meaning the save was cancelled or failed. No discards the report.
                DialogResult result;
                result = MessageBox.Show(this, Sprachtools.Translate("Der Bericht wurde noch nicht gespeichert. Soll er jetzt gespeichert werden?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.Cancel)
                    return;
                if (result == DialogResult.Yes)
                {
                    this.Speichern();
                    if (this.bericht != null && this.bericht.IsNew)
                        return; // Speichern erfolglos
                }
            }
            // Firmenwerte neu zuweisen

            this.ucArbeitsgang.Arbeitsgang = null;
            // After the pickers and dates are cleared, BerichtErstellen's input check fails until
            // new values are entered. The checkbox goes back to its default of checked.
            this.ucKostenstelle.Kostenstelle = null;

            this.zdtBis.ZephirValue = null;
            this.zdtVon.ZephirValue = null;
			this.cbFixeIgnorieren.Checked = true;

            this.tlvEinzelpositionen.Items.Clear();
            this.lvÜbersicht.Items.Clear();
            
            this.bericht = null;

            // Delete, print and new stay disabled until a report is built or loaded again.
            this.form.TsLöschen.Enabled = false;
            this.form.TsDrucken.Enabled = false;
            this.form.TsNeu.Enabled = false;
        }

        /// <summary>
        /// Die Methode die  vom SpezialBerichtPanel aufgerufen wird, wenn der Bericht gespeichert werden soll
        /// </summary>
        public override void Speichern()
        {
            // A report needs an Arbeitsgang, a list of Arbeitsgänge or a Kostenstelle. A report
            // whose IsNew is false is refused, so each report is stored only once.
            if (this.bericht == null || (this.bericht.Arbeitsgang == null && this.bericht.Arbeitsgänge == null && bericht.Kostenstelle == null))
            {
                MessageBox.Show(this, Sprachtools.Translate("Es muss erst ein Bericht erstellt werden."), Sprachtools.Translate("Fehler beim Speichern"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if(!this.bericht.IsNew)
            {
                MessageBox.Show(this, Sprachtools.Translate("Der Bericht wurde bereits gespeichert."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

			// The loop opens the dialog again until a non-empty name is entered; Cancel returns
			// without saving. The default name follows the report kind: the Kostenstelle when no
			// Arbeitsgang is set, the single Arbeitsgang when there is no list, otherwise all list
			// numbers joined by commas, for example "AG 10, 20, 30".
			using(var dialog = new BerichtBezeichnungEingabeDialog())
			{
                dialog.FormPrompt = Sprachtools.Translate("Geben Sie eine Bezeichnung für den Bericht an.");
                dialog.FormCaption = Sprachtools.Translate("Bericht speichern");
                dialog.DefaultValue = "";
                while (true)
                {
                    if (this.bericht.Arbeitsgang == null && this.bericht.Arbeitsgänge == null)
                        dialog.DefaultValue = Sprachtools.Translate("K.-St. ") + this.bericht.Kostenstelle.Nummer.ToString() + ": " + this.bericht.Kostenstelle.Bezeichnung;
                    else if (this.bericht.Arbeitsgänge == null)
                        dialog.DefaultValue = Sprachtools.Translate("AG ") + bericht.Arbeitsgang.ArbeitsgangNummer + ": " + this.bericht.Arbeitsgang.Bezeichnung;
                    else if (this.bericht.Arbeitsgänge.Count > 0)
                    {
                        string agListe = this.bericht.Arbeitsgänge[0].Nummer;

                        for (int i = 1; i < this.bericht.Arbeitsgänge.Count; i++)
                            agListe += ", " + this.bericht.Arbeitsgänge[i].Nummer;

                        dialog.DefaultValue = Sprachtools.Translate("AG ") + agListe;
                    }
                    // Defaults longer than 255 characters are cut to 250 plus " ...", which gives
                    // 254 characters. The same cut is applied to the entered name after the dialog
                    // closes.
                    if (dialog.DefaultValue.Length > 255)
                        dialog.DefaultValue = dialog.DefaultValue.Substring(0, 250) + " ...";

                    if (dialog.ShowDialog(form) == DialogResult.Cancel)
                        return;
                    if (dialog.InputResponse != "")
                        break;
                    MessageBox.Show(this, Sprachtools.Translate("Die Bezeichnung darf keine leere Zeichenkette sein."), Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                this.bericht.Bezeichnung = dialog.InputResponse;
			}
            if (this.bericht.Bezeichnung.Length > 255)
                this.bericht.Bezeichnung = this.bericht.Bezeichnung.Substring(0, 250) + " ...";
			// The report is added to the form's list and the buttons change only after Save
			// returns normally. On an exception the stack trace is shown and the buttons keep
			// their state.
			try
			{
				this.bericht.Save();
                this.form.BerichtZuListeHinzufügen(this.bericht);
                this.form.TsSpeichern.Enabled = false;
                this.form.TsLöschen.Enabled = true;
                this.form.TsNeu.Enabled = true;
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, Sprachtools.Translate("Unbehandelter Ausnahmefehler beim Speichern.\n\n") + ex.StackTrace, Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

        /// <summary>
        /// Die Methode die  vom SpezialBerichtPanel aufgerufen wird, wenn ein Bericht geladen werden soll
        /// </summary>
        public override void Laden(int SpezialBerichtID)
        {
			try
			{
                // Rebuilds the report from its stored ID, handing both views and the bold font to
                // the BerichtArbeitsgang constructor. The pickers, dates and checkbox are then set
                // from the report, so a later BerichtErstellen reuses the same criteria.
                this.bericht = new BerichtArbeitsgang(SpezialBerichtID, this.lvÜbersicht, this.tlvEinzelpositionen, fontBold);

                // Firmenwerte nachlade
                this.ucArbeitsgang.Arbeitsgang = this.bericht.Arbeitsgang;
                this.ucKostenstelle.KSTValidieren = false; // sonst wird's gleich nachgeschlagen
                this.ucKostenstelle.Kostenstelle = this.bericht.Kostenstelle;
                this.ucKostenstelle.KSTValidieren = true;
				// The list goes into the picker only when it holds more than one Arbeitsgang; a
				// single one has already been set through the Arbeitsgang property.
				if(this.bericht.Arbeitsgänge != null && this.bericht.Arbeitsgänge.Count > 1)
					this.ucArbeitsgang.SetArbeitsgänge(this.bericht.Arbeitsgänge);

                this.zdtVon.ZephirValue = new ZephirDate(this.bericht.DtVon);
                this.zdtBis.ZephirValue = new ZephirDate(this.bericht.DtBis);
				this.cbFixeIgnorieren.Checked = this.bericht.FixeKostenIgnorieren;

				// Recolouring and expanding after the load make the rows look as they do after
				// BerichtErstellen. Any exception from the steps above is shown only as its
				// message.
				this.tlvEinzelpositionenFärben();

                this.tlvEinzelpositionen.ExpandAll();
				this.form.TsLöschen.Enabled = true;
                this.form.TsDrucken.Enabled = true;
                this.form.TsNeu.Enabled = true;
			}
            catch(Exception ex)
            {
                MessageBox.Show(this, ex.Message, Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Die Methode die  vom SpezialBerichtPanel aufgerufen wird, wenn ein Bericht gelöscht werden soll
        /// </summary>
        public override void Löschen()
        {
            // Without a report, only the views are emptied.
            if(this.bericht == null)
            {
                this.tlvEinzelpositionen.Items.Clear();
                this.lvÜbersicht.Items.Clear();
                return;
            }
            if(MessageBox.Show(this, Sprachtools.Translate("Soll der Bericht Nr. {0} wirklich gelöscht werden?", this.bericht.ID), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            // The form's BerichtLöschen runs inside a transaction on the current user's
            // connection. The transaction is committed only if BerichtLöschen returns normally and
            // is rolled back on any exception.
            User.Current.Datenbankverbindung.BeginTransaction();
		    try
		    {
                this.tlvEinzelpositionen.Items.Clear();
                this.lvÜbersicht.Items.Clear();
                // The old ID is kept so the field is cleared only if it still refers to the
                // deleted report. If the field by then holds a report with another ID, that report
                // stays.
                int bisherigeBerichtID = this.bericht.ID;
                this.form.BerichtLöschen(this.bericht);
                if(this.bericht != null && bisherigeBerichtID == this.bericht.ID)
                    this.bericht = null;
		 
			    User.Current.Datenbankverbindung.Commit();
		    }
		    catch(Exception ex)
		    {
			    User.Current.Datenbankverbindung.Rollback();
			    MessageBox.Show(this, Sprachtools.Translate("Beim Löschen ist ein unbehandelter Ausnahmefehler aufgetreten.\n\n") + ex.StackTrace, Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
		    }

            // Wenn ein Bericht gelöscht, muss der gelöschte aus dem Listcontrol gelöscht werden
            this.form.TsLöschen.Enabled = this.bericht != null;
            // Delete stays enabled only if a report is still held; new is enabled and save
            // disabled in every case.
            this.form.TsNeu.Enabled = true;
            this.form.TsSpeichern.Enabled = false;
        }

        /// <summary>
        /// Die Methode die  vom SpezialBerichtPanel aufgerufen wird, wenn ein Bericht gedruckt werden soll
        /// </summary>
        public override void Drucken()
        {
			// The radio buttons map to modus 0 for "nur Übersicht", 1 for "FA mit auflisten" and 2
			// for "FA detailliert", the same choices that tlvEinzelpositionenFärben previews.
			int modus = 0;

			if(rbMitFA.Checked)
				modus = 1;
			else if(rbFADetail.Checked)
				modus = 2;

			if(this.bericht != null)
				bericht.Drucken(modus);
			else
				MessageBox.Show(this, Sprachtools.Translate("Erstellen Sie zunächst einen Bericht oder wählen Sie einen Aus der Liste \"PPS-Berichte\" aus."), Sprachtools.Translate("Drucken"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

		#region Berichtserstellung
        /// <summary>
        /// Erstellt einen Bericht
        /// </summary>
        public override void BerichtErstellen()
		{
			// Both dates and either an Arbeitsgang or a Kostenstelle are required, and the start
			// may not lie after the end. The inner test decides which of the two messages explains
			// the failure.
			ZephirDate dtVon = this.zdtVon.ZephirValue;
			ZephirDate dtBis = this.zdtBis.ZephirValue;

			// Eingaben sind fehlerhaft ...
			if(dtVon == null || dtBis == null || (this.ucArbeitsgang.Arbeitsgang == null && this.ucKostenstelle.Kostenstelle == null) || dtVon.Date > dtBis.Date)
			{
				if(dtVon == null || dtBis == null || (this.ucArbeitsgang.Arbeitsgang == null && this.ucKostenstelle.Kostenstelle == null))
					MessageBox.Show(this, Sprachtools.Translate("Zur Generierung des Berichts fehlen noch Angaben:\n\nBenötigte Werte: Arbeitsgang oder Kostenstelle, Beginn und Ende des Beobachtungszeitraumes"),
                        Sprachtools.Translate("Bericht erstellen"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				else
					MessageBox.Show(this, Sprachtools.Translate("Der Beginn des Beobachtungszeitraumes darf nicht vor dem Ende des selben liegen."),
                        Sprachtools.Translate("Bericht erstellen"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// Old rows are removed before the run because KalkuliereAG only appends rows.
			this.tlvEinzelpositionen.Items.Clear();
            this.lvÜbersicht.Items.Clear();
			
			int BerichtTyp;
			// Fewer than two picked Arbeitsgänge give a single-AG report, or a Kostenstelle report
			// when none is picked. Two or more give the multi-AG report, where the single
			// Arbeitsgang is passed as null.
			List<Arbeitsgang> agListe = this.ucArbeitsgang.GetArbeitsgänge();

			if (agListe.Count < 2)
			{
				this.bericht = new BerichtArbeitsgang(this.ucArbeitsgang.Arbeitsgang, this.ucKostenstelle.Kostenstelle, null,
					this.zdtVon.ZephirValue.Date, this.zdtBis.ZephirValue.Date);
				if(this.ucArbeitsgang.Arbeitsgang == null)
					BerichtTyp = BerichtArbeitsgangPanel.KOSTENSTELLE;
				else
					BerichtTyp = BerichtArbeitsgangPanel.ARBEITSGANG;
			}
			else
			{
				this.bericht = new BerichtArbeitsgang(null, this.ucKostenstelle.Kostenstelle, agListe,
					this.zdtVon.ZephirValue.Date, this.zdtBis.ZephirValue.Date);
				BerichtTyp = BerichtArbeitsgangPanel.ARBEITSGÄNGE;
			}

			// The checkbox value is stored on the report before its orders are loaded.
			// KalkuliereAG and the helpers also read the checkbox directly while calculating.
			this.bericht.FixeKostenIgnorieren = this.cbFixeIgnorieren.Checked;
            this.bericht.FertigungsauftragInfoNeuLaden();

            // With no matching orders the whole calculation is skipped, and the check further down
            // reports the empty result.
            if(bericht.LightWeightFertigungsaufträge.Length > 0)
			{
                // The progress range equals the number of orders, and each pass of the loop
                // advances it by one.
                TimeProgress barGenerateReport = new TimeProgress(true, true, false);
                barGenerateReport.SetDescription(Sprachtools.Translate("Bitte warten..."));
				barGenerateReport.SetDetailDescription(Sprachtools.Translate("Kalkuliere Bericht"));
				barGenerateReport.SetRange(0, bericht.LightWeightFertigungsaufträge.Length);
                barGenerateReport.Show();

				// fertigungsaufträgeID collects the orders that KalkuliereAG accepts.
				// kostenObjektList holds one AGKostenObjekt per group of consecutive orders with
				// the same AG.
				List<int> fertigungsaufträgeID = new List<int>();
				ArrayList kostenObjektList = new ArrayList();
				AGKostenObjekt kostenObjekt = null;

				foreach(LightWeightFertigungsauftrag lwfa in bericht.LightWeightFertigungsaufträge)
				{
					// A new cost object starts for the first order. After that, a new one starts
					// whenever the order's AG number differs from the current object's, but only
					// while the picker holds an Arbeitsgang; without one, all orders share a
					// single object. Grouping follows the order of the list, so AGs 10, 10, 20, 10
					// give three objects.
					if (kostenObjekt == null || (kostenObjekt.Arbeitsgang.Nummer != lwfa.AG.Nummer && ucArbeitsgang.Arbeitsgang != null))
					{
						kostenObjekt = new AGKostenObjekt();
						kostenObjekt.Arbeitsgang = lwfa.AG;
						kostenObjektList.Add(kostenObjekt);
					}

					// Orders that KalkuliereAG rejects add no tree row and nothing to the cost
					// object, and their IDs are not kept.
					if(KalkuliereAG(lwfa, kostenObjekt, BerichtTyp))
						fertigungsaufträgeID.Add(lwfa.ID);

					// Errors while advancing the bar are ignored, so a display problem cannot stop
					// the calculation.
					try{barGenerateReport.Increment(1);}catch{}

					// Cancelling in the progress dialog discards everything built so far,
					// including the report, and returns at once without a message.
					if(barGenerateReport.IsAborting)
					{
						barGenerateReport.Close();
						this.tlvEinzelpositionen.Items.Clear();
						this.lvÜbersicht.Items.Clear();
						this.bericht = null;
						return;
					}
				}

                barGenerateReport.Close();

				bericht.FertigungsaufrägeBehalten(fertigungsaufträgeID);

				this.tlvEinzelpositionen.ExpandAll();
				kostenObjekt.KostenStellenPositionenAufräumen();

				// The overview layout depends on the picker. With an Arbeitsgang there is one
				// block per cost object, with a header, the period, the run count and the cost
				// breakdown. Otherwise there is a single Kostenstelle block with totals and one
				// line per order.
				if(this.ucArbeitsgang.Arbeitsgang != null)
				{
					for (int i = 0; i < kostenObjektList.Count; i++)
					{
						AGKostenObjekt agKostenObjekt = (AGKostenObjekt)kostenObjektList[i];

						// [1.-0] Arbeitsgang
						ListViewItem attrib = new TreeListViewItem(new string[this.lvÜbersicht.Columns.Count], false);
						attrib.SubItems[this.chAttribut.Index].Font = BerichtArbeitsgangPanel.fontBold;
						attrib.SubItems[this.chAttribut.Index].Text = Sprachtools.Translate("Arbeitsgang");
						attrib.SubItems[this.chAttribut2.Index].Font = BerichtArbeitsgangPanel.fontBold;
						attrib.SubItems[this.chAttribut2.Index].Text = agKostenObjekt.Arbeitsgang.Nummer + " - " + agKostenObjekt.Arbeitsgang.Bezeichnung;
						this.lvÜbersicht.Items.Add(attrib);

						// [1.-0.-0] Zeitraum
						attrib = new TreeListViewItem(new string[this.lvÜbersicht.Columns.Count], false);
						attrib.SubItems[this.chAttribut.Index].Text = Sprachtools.Translate("Zeitraum");
						attrib.SubItems[this.chAttribut2.Index].Text = this.zdtVon.ZephirValue.Date.ToShortDateString() + " - " + this.zdtBis.ZephirValue.Date.ToShortDateString();
						this.lvÜbersicht.Items.Add(attrib);
					
						// [1.-0.-1] Durchführungen
					
						attrib = new TreeListViewItem(new string[this.lvÜbersicht.Columns.Count], false);
						attrib.SubItems[this.chAttribut.Index].Text = Sprachtools.Translate("Durchführungen");
						attrib.SubItems[this.chAttribut2.Index].Text = agKostenObjekt.AnzahlDurchführungen.ToString();
						this.lvÜbersicht.Items.Add(attrib);

						// [1.-1] Kosten
						attrib = new TreeListViewItem(new string[this.lvÜbersicht.Columns.Count], false);
						// An empty row separates the header lines from the cost block.
						this.lvÜbersicht.Items.Add(attrib);

						attrib = new TreeListViewItem(new string[this.lvÜbersicht.Columns.Count], false);
						attrib.SubItems[this.chAttribut.Index].Font = BerichtArbeitsgangPanel.fontBold;
						attrib.SubItems[this.chAttribut.Index].Text = Sprachtools.Translate("Kosten");
						attrib.SubItems[this.chWert.Index].Font = BerichtArbeitsgangPanel.fontBold;
						// Each amount is written twice: as formatted text for display and as the
						// raw decimal in the cell Tag, which tlvEinzelpositionenFärben compares to
						// flag Ist above Soll.
						attrib.SubItems[this.chWert.Index].Text = Sprachtools.Translate("{0} {1}", agKostenObjekt.GesamtAG.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
						attrib.SubItems[this.chWert.Index].Tag = agKostenObjekt.GesamtAG;
						attrib.SubItems[this.chWertSoll.Index].Font = BerichtArbeitsgangPanel.fontBold;
						attrib.SubItems[this.chWertSoll.Index].Text = Sprachtools.Translate("{0} {1}", agKostenObjekt.GesamtAGSoll.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
						attrib.SubItems[this.chWertSoll.Index].Tag = agKostenObjekt.GesamtAGSoll;
						attrib.SubItems[this.chWertAbweichung.Index].Font = BerichtArbeitsgangPanel.fontBold;
						this.lvÜbersicht.Items.Add(attrib);

						// [1.-1.-1] Fixer Overhead
						if(agKostenObjekt.Fixkosten != 0 || agKostenObjekt.FixkostenSoll != 0)
						{
							attrib = new TreeListViewItem(new string[this.lvÜbersicht.Columns.Count], false);
							attrib.SubItems[this.chAttribut.Index].Text = Sprachtools.Translate("Fixkosten");
							attrib.SubItems[this.chWert.Index].Text = Sprachtools.Translate("{0} {1}", agKostenObjekt.Fixkosten.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							attrib.SubItems[this.chWert.Index].Tag = agKostenObjekt.Fixkosten;
							attrib.SubItems[this.chWertSoll.Index].Text = Sprachtools.Translate("{0} {1}", agKostenObjekt.FixkostenSoll.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							attrib.SubItems[this.chWertSoll.Index].Tag = agKostenObjekt.FixkostenSoll;
                            this.lvÜbersicht.Items.Add(attrib);
						}

						// [1.-1.-2] Lohnkosten (Maschinen + Arbeitskraft+ Kostenstellen)
						bool istErsterLohnkostenEintrag = true;

						if(agKostenObjekt.KostenStellenPositionen.Count > 0)
						{

							foreach(KostenStellenPosition kstPos in agKostenObjekt.KostenStellenPositionen)
							{
								attrib = new TreeListViewItem(new string[this.lvÜbersicht.Columns.Count], false);
								if(istErsterLohnkostenEintrag)
								{
									istErsterLohnkostenEintrag = false;
									attrib.SubItems[this.chAttribut.Index].Text = Sprachtools.Translate("Lohnkosten");
								}
								istErsterLohnkostenEintrag = false;
								if(kstPos.KstNummer == 0)
									attrib.SubItems[this.chAttribut2.Index].Text = Sprachtools.Translate("K.-St. nicht zugewiesen");
								else
									attrib.SubItems[this.chAttribut2.Index].Text = Sprachtools.Translate("K.-St ") + kstPos.KstNummer.ToString() + ", " + kstPos.Bezeichnung;
								attrib.SubItems[this.chWert.Index].Text = Sprachtools.Translate("{0} {1}", kstPos.Betrag.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
								attrib.SubItems[this.chWertSoll.Index].Text = Sprachtools.Translate("{0} {1}", kstPos.BetragSoll.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
								attrib.SubItems[this.chWert.Index].Tag = kstPos.Betrag;
								attrib.SubItems[this.chWertSoll.Index].Tag = kstPos.BetragSoll;
								this.lvÜbersicht.Items.Add(attrib);
							}
						}

						// [1.-1.-3] Maschinenkosten
						if(agKostenObjekt.Maschinen != 0 || agKostenObjekt.MaschinenSoll != 0)
						{
							attrib = new TreeListViewItem(new string[this.lvÜbersicht.Columns.Count], false);
							attrib.SubItems[this.chAttribut.Index].Text = Sprachtools.Translate("Maschinen");
							attrib.SubItems[this.chWert.Index].Text = Sprachtools.Translate("{0} {1}", agKostenObjekt.Maschinen.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							attrib.SubItems[this.chWertSoll.Index].Text = Sprachtools.Translate("{0} {1}", agKostenObjekt.MaschinenSoll.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							attrib.SubItems[this.chWert.Index].Tag = agKostenObjekt.Maschinen;
							attrib.SubItems[this.chWertSoll.Index].Tag = agKostenObjekt.MaschinenSoll;
							this.lvÜbersicht.Items.Add(attrib);
						}

						// [1.-1.-4] Materialkosten
						if(agKostenObjekt.Material != 0 || agKostenObjekt.MaterialSoll != 0)
						{
							attrib = new TreeListViewItem(new string[this.lvÜbersicht.Columns.Count], false);
							attrib.SubItems[this.chAttribut.Index].Text = Sprachtools.Translate("Material");
							attrib.SubItems[this.chWert.Index].Text = Sprachtools.Translate("{0} {1}", agKostenObjekt.Material.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							attrib.SubItems[this.chWertSoll.Index].Text = Sprachtools.Translate("{0} {1}", agKostenObjekt.MaterialSoll.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							attrib.SubItems[this.chWert.Index].Tag = agKostenObjekt.Material;
							attrib.SubItems[this.chWertSoll.Index].Tag = agKostenObjekt.MaterialSoll;
							this.lvÜbersicht.Items.Add(attrib);
						}

						// [1.-1.-5] Werkzeugkosten
						if(agKostenObjekt.Werkzeuge != 0 || agKostenObjekt.WerkzeugeSoll != 0)
						{
							attrib = new TreeListViewItem(new string[this.lvÜbersicht.Columns.Count], false);
							attrib.SubItems[this.chAttribut.Index].Text = Sprachtools.Translate("Werkzeuge");
							attrib.SubItems[this.chWert.Index].Text = Sprachtools.Translate("{0} {1}", agKostenObjekt.Werkzeuge.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							attrib.SubItems[this.chWertSoll.Index].Text = Sprachtools.Translate("{0} {1}", agKostenObjekt.WerkzeugeSoll.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							attrib.SubItems[this.chWert.Index].Tag = agKostenObjekt.Werkzeuge;
							attrib.SubItems[this.chWertSoll.Index].Tag = agKostenObjekt.WerkzeugeSoll;
							this.lvÜbersicht.Items.Add(attrib);
						}

						// [1.-1.-6] interne Unteraufträgskosten
						if(agKostenObjekt.Unteraufträge != 0 || agKostenObjekt.UnteraufträgeSoll != 0)
						{
							attrib = new TreeListViewItem(new string[this.lvÜbersicht.Columns.Count], false);
							attrib.SubItems[this.chAttribut.Index].Text = Sprachtools.Translate("Unteraufträge");
							attrib.SubItems[this.chWert.Index].Text = Sprachtools.Translate("{0} {1}", agKostenObjekt.Unteraufträge.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							attrib.SubItems[this.chWertSoll.Index].Text = Sprachtools.Translate("{0} {1}", agKostenObjekt.UnteraufträgeSoll.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							attrib.SubItems[this.chWert.Index].Tag = agKostenObjekt.Unteraufträge;
							attrib.SubItems[this.chWertSoll.Index].Tag = agKostenObjekt.UnteraufträgeSoll;
							this.lvÜbersicht.Items.Add(attrib);
						}

						// [1.-1.-7] externe Unteraufträgskosten - Fremdleistung
						if(agKostenObjekt.Fremdleistung != 0 || agKostenObjekt.FremdleistungSoll != 0)
						{
							attrib = new TreeListViewItem(new string[this.lvÜbersicht.Columns.Count], false);
							attrib.SubItems[this.chAttribut.Index].Text = Sprachtools.Translate("Fremdleistungen");
							attrib.SubItems[this.chWert.Index].Text = Sprachtools.Translate("{0} {1}", agKostenObjekt.Fremdleistung.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							attrib.SubItems[this.chWertSoll.Index].Text = Sprachtools.Translate("{0} {1}", agKostenObjekt.FremdleistungSoll.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							attrib.SubItems[this.chWert.Index].Tag = agKostenObjekt.Fremdleistung;
							attrib.SubItems[this.chWertSoll.Index].Tag = agKostenObjekt.FremdleistungSoll;
							this.lvÜbersicht.Items.Add(attrib);
						}
							
						// Zwischen zwei AGKostenObjekten sollen 2 leere Zeilen eingefügt werden
						if (i + 1 != kostenObjektList.Count)
						{
							this.lvÜbersicht.Items.Add(new TreeListViewItem(new string[this.lvÜbersicht.Columns.Count], false));
							this.lvÜbersicht.Items.Add(new TreeListViewItem(new string[this.lvÜbersicht.Columns.Count], false));
						}
					}
				}
				else
				{
					ListViewItem attrib = new TreeListViewItem(new string[this.lvÜbersicht.Columns.Count], false);

					attrib.SubItems[this.chAttribut.Index].Font = BerichtArbeitsgangPanel.fontBold;
					attrib.SubItems[this.chAttribut.Index].Text = Sprachtools.Translate("Kostenstelle");
					attrib.SubItems[this.chAttribut2.Index].Font = BerichtArbeitsgangPanel.fontBold;
					attrib.SubItems[this.chAttribut2.Index].Text = this.ucKostenstelle.Kostenstelle.Nummer + " " + this.ucKostenstelle.Kostenstelle.Bezeichnung;
					this.lvÜbersicht.Items.Add(attrib);

					// [1.-0.-0] Zeitraum mit den Gesamtkosten
					attrib = new TreeListViewItem(new string[this.lvÜbersicht.Columns.Count], false);
					attrib.SubItems[this.chAttribut.Index].Text = Sprachtools.Translate("Zeitraum");
					attrib.SubItems[this.chAttribut2.Index].Text = this.zdtVon.ZephirValue.Date.ToShortDateString() + " - " + this.zdtBis.ZephirValue.Date.ToShortDateString();

					// Die Summe aller KST-Kosten des Berichts ermitteln
					decimal kostenGesamt = new decimal(0.00);
					decimal kostenSollGesamt = new decimal(0.00);

					foreach(LightWeightFertigungsauftrag lwfa in bericht.LightWeightFertigungsaufträge)
					{
						kostenGesamt += lwfa.KostenstellenKosten;
						kostenSollGesamt += lwfa.KostenstellenKostenSoll;
					}

					attrib.SubItems[this.chWert.Index].Text = Sprachtools.Translate("{0} {1}", kostenGesamt.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
					attrib.SubItems[this.chWert.Index].Tag = kostenGesamt;
					attrib.SubItems[this.chWertSoll.Index].Text = Sprachtools.Translate("{0} {1}", kostenSollGesamt.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
					attrib.SubItems[this.chWertSoll.Index].Tag = kostenSollGesamt;
					this.lvÜbersicht.Items.Add(attrib);

					// [1.-1] Zeile freilassen
					attrib = new TreeListViewItem(new string[this.lvÜbersicht.Columns.Count], false);
					this.lvÜbersicht.Items.Add(attrib);

					// [1.-2] Kosten je FA / AG
					if(bericht.LightWeightFertigungsaufträge.Length > 0)
					{
						attrib = new TreeListViewItem(new string[this.lvÜbersicht.Columns.Count], false);
						attrib.SubItems[this.chAttribut.Index].Font = BerichtArbeitsgangPanel.fontBold;
						attrib.SubItems[this.chAttribut.Index].Text = Sprachtools.Translate("Kosten nach FA/AG");
						this.lvÜbersicht.Items.Add(attrib);

						// One line per order shows its abbreviation and number, the AG name and
						// the order's share of the Kostenstelle costs.
						foreach(LightWeightFertigungsauftrag lwfa in bericht.LightWeightFertigungsaufträge)
						{
							attrib = new TreeListViewItem(new string[this.lvÜbersicht.Columns.Count], false);
							attrib.SubItems[this.chAttribut.Index].Text = lwfa.Kürzel + lwfa.Nummer;
							attrib.SubItems[this.chAttribut2.Index].Text = lwfa.AG.Bezeichnung;
							attrib.SubItems[this.chWert.Index].Text = Sprachtools.Translate("{0} {1}", lwfa.KostenstellenKosten.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							attrib.SubItems[this.chWertSoll.Index].Text = Sprachtools.Translate("{0} {1}", lwfa.KostenstellenKostenSoll.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							attrib.SubItems[this.chWert.Index].Tag = lwfa.KostenstellenKosten;
							attrib.SubItems[this.chWertSoll.Index].Tag = lwfa.KostenstellenKostenSoll;
							this.lvÜbersicht.Items.Add(attrib);
						}

					}
				}

				bericht.LvÜbersicht = this.lvÜbersicht;
				bericht.TlvEinzelpositionen = this.tlvEinzelpositionen;
			}

            // A run that found no orders drops the report and shows a warning. A run with orders
            // recolours the views, enables save and print and then calls Speichern at once, so the
            // naming dialog follows every successful run.
            if (bericht.LightWeightFertigungsaufträge.Length == 0)
            {
                // Wenn nichts gefunden => leeren Bericht
                bericht = null;
                MessageBox.Show(this, Sprachtools.Translate("Für den Beobachtungszeitraum wurden keine Fertigungsaufträge mit dem\nangebenen Arbeitsgang, bzw. mit Bezug zur angebenen Kostenstelle gefunden."),
					Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            if (bericht != null)
            {
                this.tlvEinzelpositionenFärben();
                this.form.TsSpeichern.Enabled = true;
                this.form.TsDrucken.Enabled = true;
                this.Speichern();
            }
		}

        #region private functions

		/// <summary>
		/// Adds the planned cost of one worker to the order row tlviFA, or the actual cost when
		/// istWert is true. Rows are matched by RessourcenHeaderID, so the same person from the
		/// time records and from the planned resources shares one row and the ArbeitskraftWrapper
		/// in its Tag. Setup costs are added at most once per row on each side, processing costs on
		/// every call, and the fixed Soll once. PoolGrößeDecimal divides the fixed costs among pool
		/// members.
		/// </summary>
		private void ArbeitskraftHinzufügen(Arbeitskraft ak, WertEinheit Rüstzeit, WertEinheit Bearbeitungszeit, bool istRüster, bool istBearbeiter, 
            TreeListViewItem tlviFA, decimal PoolGrößeDecimal, TechnologiePosition techPos, bool istWert)
        {
			// A resource that neither sets up nor processes adds no row.
			if(!istRüster && !istBearbeiter)
				return;

			ArbeitskraftWrapper akw;

            TreeListViewItem tlviPosition = null;
            foreach (ListViewItem lvi in tlviFA.Items)
            {
                if ((lvi.Tag as ArbeitskraftWrapper) != null && (lvi.Tag as ArbeitskraftWrapper).Arbeitskraft.RessourcenHeaderID == ak.RessourcenHeaderID)
                {
                    tlviPosition = lvi as TreeListViewItem;
                    break;
                }
            }

			if (tlviPosition == null)
			{
				// A new row shows the worker's Kostenstelle number, which the Kostenstelle filter
				// in KalkuliereAG compares as text. ID, number and name also go into the wrapper
				// for the totals per Kostenstelle; without a Kostenstelle, number and ID are 0.
				tlviPosition = new TreeListViewItem(new string[this.tlvEinzelpositionen.Columns.Count], false);
				tlviPosition.Items.Sortable = false;
                tlviPosition.SubItems[this.chPosition.Index].Text = Sprachtools.Translate("Arbeitskraft ") + ak.Nummer;
                tlviPosition.SubItems[this.chBezeichnung.Index].Text = ak.Bezeichnung;
                		
				Kostenstelle kostenstelle = ak.Kostenstelle;
				if(kostenstelle != null)
					tlviPosition.SubItems[this.chKst.Index].Text = kostenstelle.Nummer.ToString();
                tlviFA.Items.Add(tlviPosition);
				akw = new ArbeitskraftWrapper(ak);
				try
				{
					if(kostenstelle != null)
					{
						akw.KostenStellenBez = kostenstelle.Bezeichnung;
						akw.KostenStellenNummer = kostenstelle.Nummer;
						akw.KostenStellenID = kostenstelle.ID;
					}
					else
					{
						akw.KostenStellenNummer = 0;
						akw.KostenStellenID = 0;
					}
					// Fixed Soll = fixed cost / pool size * lohnFaktor, so a fixed cost of 60 in a
					// pool of 3 at a factor of 1.1 gives 22. If the calculation throws an
					// ApplicationException, the rest of this block is skipped.
					akw.FixKostenSoll = NachKalkulation.GetFixeKostenForRessource(techPos, ak, true) / PoolGrößeDecimal * this.lohnFaktor;

					if(istWert)
						akw.Kosten = akw.KostenSoll;
					if(istWert)
						akw.FixKosten = akw.FixKostenSoll;
                   
					akw.FixkostenSollGesetzt = true;
				}
                catch(ApplicationException){}
				// The wrapper is stored even when the calculation threw, so later calls still find
				// the row.
				tlviPosition.Tag = akw;
			}
			else
				akw = (ArbeitskraftWrapper)tlviPosition.Tag;
			// Rows first created from time records have no fixed Soll yet, so the first Soll call
			// adds it; the flag stops later calls from adding it again.
			if(!istWert && !akw.FixkostenSollGesetzt)
			{
				akw.FixKostenSoll = NachKalkulation.GetFixeKostenForRessource(techPos, ak, true) / PoolGrößeDecimal * this.lohnFaktor;
				akw.FixkostenSollGesetzt = true;
			}
            if (istRüster)
            {
                try
                {
					// The setup flags count setup costs once per row on each side. The else if
					// means a call with istWert true never touches the Soll side.
					if(istWert && !akw.RüstkostenGesetzt)
					{
						akw.Kosten += NachKalkulation.GetRüstKostenForRessource(Rüstzeit, techPos, ak, true) * this.lohnFaktor;
						akw.RüstkostenGesetzt = true;
					}
					else if(!istWert && !akw.RüstkostenSollGesetzt)
					{
						akw.KostenSoll += NachKalkulation.GetRüstKostenForRessource(Rüstzeit, techPos, ak, true) * this.lohnFaktor;
						akw.RüstkostenSollGesetzt = true;
					}
                }
                catch (ApplicationException) { }
            }
            if (istBearbeiter)
            {
                try
                {
					// Processing costs accumulate on every call, so a worker who appears in
					// several planned resources collects each share.
					if(istWert)
						akw.Kosten += NachKalkulation.GetBearbeitungsKostenForRessource(Bearbeitungszeit, techPos, ak, true) * this.lohnFaktor;
					else
						akw.KostenSoll += NachKalkulation.GetBearbeitungsKostenForRessource(Bearbeitungszeit, techPos, ak, true) * this.lohnFaktor;
				}
				catch (ApplicationException) { }
            }
			// Fixed costs are left out of the display when the checkbox is set and a Soll exists.
			// Kosten 100, FixKosten 20, KostenSoll 90 and FixKostenSoll 20 show 100 / 90 with the
			// checkbox set, and 120 / 110 without it or when KostenSoll is 0. The Tags hold the
			// same sums as the texts, for the overrun test.
			if(akw.KostenSoll == 0 || !cbFixeIgnorieren.Checked)
			{
				tlviPosition.SubItems[this.chKosten.Index].Text = Sprachtools.Translate("{0} {1}",(akw.Kosten + akw.FixKosten).ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
				tlviPosition.SubItems[this.chKosten.Index].Tag = akw.Kosten + akw.FixKosten;
				tlviPosition.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("{0} {1}",(akw.KostenSoll + akw.FixKostenSoll).ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
				tlviPosition.SubItems[this.chKostenSoll.Index].Tag = akw.KostenSoll + akw.FixKostenSoll;
			}
			else
			{
				tlviPosition.SubItems[this.chKosten.Index].Text = Sprachtools.Translate("{0} {1}",akw.Kosten.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
				tlviPosition.SubItems[this.chKosten.Index].Tag = akw.Kosten;
				tlviPosition.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("{0} {1}",akw.KostenSoll.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
				tlviPosition.SubItems[this.chKostenSoll.Index].Tag = akw.KostenSoll;
			}
        }

		/// <summary>
		/// Machine version of ArbeitskraftHinzufügen, using maschineFaktor. Machine rows get no
		/// Kostenstelle, and their cells always show Kosten and KostenSoll without fixed costs;
		/// KalkuliereAG adds the fixed costs only in its final totals.
		/// </summary>
		private void MaschineHinzufügen(Maschine masch, WertEinheit Rüstzeit, WertEinheit Bearbeitungszeit, bool istRüster, bool istBearbeiter, 
			TreeListViewItem tlviFA, decimal PoolGrößeDecimal, TechnologiePosition techPos, bool istWert)
		{
			if(!istRüster && !istBearbeiter)
				return;

			MaschinenWrapper mw;

			TreeListViewItem tlviPosition = null;
			foreach (TreeListViewItem lvi in tlviFA.Items)
			{
				if ((lvi.Tag as MaschinenWrapper) != null && (lvi.Tag as MaschinenWrapper).Maschine.RessourcenHeaderID == masch.RessourcenHeaderID)
				{
					tlviPosition = lvi;
					break;
				}
			}

			if (tlviPosition == null)
			{
				tlviPosition = new TreeListViewItem(new string[this.tlvEinzelpositionen.Columns.Count], false);
				tlviPosition.Items.Sortable = false;
				tlviPosition.SubItems[this.chPosition.Index].Text = "Maschine " + masch.Nummer;
				tlviPosition.SubItems[this.chBezeichnung.Index].Text = masch.Bezeichnung;
				tlviFA.Items.Add(tlviPosition);
				mw = new MaschinenWrapper(masch);
				try
				{
                    // Fixed Soll is split by pool size as for workers: a fixed cost of 90 in a
                    // pool of 2 at a factor of 1.2 gives 54.
                    mw.FixKostenSoll = NachKalkulation.GetFixeKostenForRessource(techPos, masch, true) / PoolGrößeDecimal * this.maschineFaktor;
					if(istWert)
						mw.Kosten = mw.KostenSoll;
					if(istWert)
						mw.FixKosten = mw.FixKostenSoll;		
					mw.FixkostenSollGesetzt = true;
				}
                catch(ApplicationException){}
				tlviPosition.Tag = mw;
			}
			else
				mw = (MaschinenWrapper)tlviPosition.Tag;
			if(!istWert && !mw.FixkostenSollGesetzt)
			{
				mw.FixKostenSoll = NachKalkulation.GetFixeKostenForRessource(techPos, masch, true) / PoolGrößeDecimal * this.maschineFaktor;
				mw.FixkostenSollGesetzt = true;
			}
            if (istRüster)
            {
                try
                {
					if(istWert && !mw.RüstkostenGesetzt)
					{
						mw.Kosten += NachKalkulation.GetRüstKostenForRessource(Rüstzeit, techPos, masch, true) * this.maschineFaktor;
						mw.RüstkostenGesetzt = true;
					}
					else if(!istWert && !mw.RüstkostenSollGesetzt)
					{
						mw.KostenSoll += NachKalkulation.GetRüstKostenForRessource(Rüstzeit, techPos, masch, true) * this.maschineFaktor;
						mw.RüstkostenSollGesetzt = true;
					}
                }
                catch (ApplicationException) { }
            }
            if (istBearbeiter)
            {
                try
                {
					if(istWert)
						mw.Kosten += NachKalkulation.GetBearbeitungsKostenForRessource(Bearbeitungszeit, techPos, masch, true) * this.maschineFaktor;
					else
						mw.KostenSoll += NachKalkulation.GetBearbeitungsKostenForRessource(Bearbeitungszeit, techPos, masch, true) * this.maschineFaktor;
				}
				catch (ApplicationException) { }
            }
			// Text and Tag are rewritten on every call, so they always show the amounts
			// accumulated so far.
			tlviPosition.SubItems[this.chKosten.Index].Text = Sprachtools.Translate("{0} {1}",mw.Kosten.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
			tlviPosition.SubItems[this.chKosten.Index].Tag = mw.Kosten;
			tlviPosition.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("{0} {1}",mw.KostenSoll.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
			tlviPosition.SubItems[this.chKostenSoll.Index].Tag = mw.KostenSoll;
		}

        /// <summary>
        /// Calculates one order. It builds the order row with child rows for the first technology
        /// position of the order's AG, books the category sums into kostenObjekt and adds the row
        /// to the tree. It returns false without adding anything when a Kostenstelle is selected
        /// and either the AG allows external work or no labour row belongs to that Kostenstelle;
        /// otherwise it returns true. Layout is suspended for the run, and each return resumes it.
        /// </summary>
        private bool KalkuliereAG(LightWeightFertigungsauftrag lwfa, AGKostenObjekt kostenObjekt, int modus)
        {
            this.tlvEinzelpositionen.SuspendLayout();

            // Bericht finden
            TechnologiepositionCollection posCollection = lwfa.Technologie.Positioncollection;
            // The null test below always succeeds because attributes has just been set to null, so
            // the order row is built fresh for every order.
            TreeListViewItem attributes = null;

			// zu findenden AG auf erste Hierarchieebene (FA) legen
			if (attributes == null)
			{
				attributes = new TreeListViewItem(new string[this.tlvEinzelpositionen.Columns.Count], false);
				attributes.Items.Sortable = false;
                // The order row shows abbreviation, number and period in bold, and keeps the
                // LightWeightFertigungsauftrag in its Tag.
                attributes.SubItems[this.chPosition.Index].Text = lwfa.Kürzel + lwfa.Nummer + " (" + lwfa.Von.ToShortDateString() + " - " + lwfa.Bis.ToShortDateString() + ")";
                attributes.SubItems[this.chPosition.Index].Font = fontBold;
				attributes.SubItems[this.chKostenAbweichung.Index].Font = fontBold;
				attributes.SubItems[this.chBezeichnung.Index].Text = lwfa.Technologie.Bezeichnung;
				attributes.SubItems[this.chBezeichnung.Index].Font = fontBold;
				attributes.Tag = lwfa;
			}

			// AGKostenIstSum and AGKostenSollSum collect the order totals, and the category
			// variables feed kostenObjekt at the end. menge is the actual and tempMenge the
			// planned number of runs.
			decimal AGKostenIst = new decimal(0.00),
				AGKostenSoll = new decimal(0.00),
				AGKostenSollSum = new decimal(0.00),
				AGKostenIstSum = new decimal(0.00),
				matKostenIst = new decimal(0.00),
				matKostenSoll = new decimal(0.00),
				werkzeugKostenIst = new decimal(0.00),
				werkzeugKostenSoll = new decimal(0.00),
				bgKostenIst = new decimal(0.00),
				bgKostenSoll = new decimal(0.00),
				fremdleistungKostenIst = new decimal(0.00),
				fremdleistungKostenSoll = new decimal(0.00),
				menge = new decimal(0.00),
				tempMenge = new decimal(0.00);

            // Arbeitsgang-Schleife
            foreach (TechnologiePosition pos in posCollection)
			{
                // Only positions of the order's own Arbeitsgang are considered. Each path below
                // ends with break, so at most one such position is calculated.
                if (!(pos.Arbeitsgang.ID == lwfa.AG.ID))
                    continue;
					
				#region Abbruchkriterien für schlecht aussehendene Fertigungsaufträge
				// In a Kostenstelle report, an order whose AG allows external work is rejected
				// outright.
				if(pos.Arbeitsgang.CanFremd && this.ucKostenstelle.Kostenstelle != null)
				{
					this.tlvEinzelpositionen.ResumeLayout();
					return false;
				}
				#endregion

				#region Durchführungsmenge Soll
				if(pos.Arbeitsgang.CanEigen)
				{
					// Actual runs for in-house work are MengeVar * ceiling((Ist + Ausschuss +
					// Nacharbeit + Mehrarbeit) / batch size) + MengeFix, and NullSicher turns a
					// batch size of 0 into 1. Example: 95 + 3 + 2 + 0 = 100 pieces, batch 30,
					// MengeVar 1 and MengeFix 1 give ceiling(3.33) = 4, plus 1 = 5 runs. Without
					// in-house capability the planned count is used.
					menge = pos.MengeVar * decimal.Ceiling((lwfa.AGFap.IstMenge.Wert + lwfa.AGFap.Ausschuss.Wert + lwfa.AGFap.Nacharbeit.Wert +
						lwfa.AGFap.Mehrarbeit.Wert) / NullSicher(pos.BearbeitungsMenge.Wert));
					menge += pos.MengeFix;
				}
				else
					menge = lwfa.AGFap.MengeAGSoll;
				
				// Fixed AG costs scale with the number of runs: 5 actual and 4 planned runs at
				// FixeKosten 50 give 250 Ist and 200 Soll.
				AGKostenIst = menge * lwfa.AG.FixeKosten;
				AGKostenIstSum += AGKostenIst;

				tempMenge = lwfa.AGFap.MengeAGSoll;

				AGKostenSoll = tempMenge * lwfa.AG.FixeKosten;
				AGKostenSollSum += AGKostenSoll;
			
				#endregion

				TreeListViewItem attributesPosition;

				// In a single-AG report the fixed costs form one row. Otherwise a position row
				// named after the technology comes first, the order row's description is replaced
				// by the AG, and the fixed costs follow as a row of their own. The position row's
				// Kosten Tag is the int 0, which the decimal checks in the colouring skip.
				if(modus == ARBEITSGANG)
				{
					attributesPosition = new TreeListViewItem(new string[this.tlvEinzelpositionen.Columns.Count], false);
					attributesPosition.Items.Sortable = false;
					attributesPosition.SubItems[this.chPosition.Index].Text = "Arbeitsgang  (Pos.: " + lwfa.AGFap.PositionsNummer + ")";
					attributesPosition.SubItems[this.chBezeichnung.Index].Text = "fixe Kosten (Durchführungen: " + menge.ToString("n0") + ")";
					attributesPosition.SubItems[this.chBezeichnung.Index].Tag = "Durchführungen: " + menge.ToString("n0");
					attributesPosition.SubItems[this.chKosten.Index].Text = Sprachtools.Translate("{0} {1}",AGKostenIst.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
					attributesPosition.SubItems[this.chKosten.Index].Tag = AGKostenIst;
					attributesPosition.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("{0} {1}",AGKostenSoll.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
					attributesPosition.SubItems[this.chKostenSoll.Index].Tag =AGKostenSoll;

					attributes.Items.Add(attributesPosition);
				}
				else
				{
					attributesPosition = new TreeListViewItem(new string[this.tlvEinzelpositionen.Columns.Count], false);
					attributesPosition.Items.Sortable = false;
					attributesPosition.SubItems[this.chPosition.Index].Text = "Pos.: " + lwfa.AGFap.PositionsNummer;
					attributesPosition.SubItems[this.chBezeichnung.Index].Text = "Technologie: " + lwfa.Technologie.Bezeichnung;
					attributesPosition.SubItems[this.chBezeichnung.Index].Tag = "Technologie: " + lwfa.Technologie.Bezeichnung;
					attributesPosition.SubItems[this.chKosten.Index].Tag = 0;
					attributes.Items.Add(attributesPosition);

					// "Technologie: XY" in AG's reinschreiben
					attributes.SubItems[this.chBezeichnung.Index].Text = "Arbeitsgang: " + pos.Arbeitsgang.Nummer + " - " + pos.Arbeitsgang.Bezeichnung;
					// diese Position muß dann auf die zweite Hierarchieebene gelegt werden

					attributesPosition = new TreeListViewItem(new string[this.tlvEinzelpositionen.Columns.Count], false);
					attributesPosition.Items.Sortable = false;
					attributesPosition.SubItems[this.chPosition.Index].Text = "fixe Kosten AG";
					attributesPosition.SubItems[this.chBezeichnung.Index].Text = "Durchführungen: " + menge.ToString("n0");
					attributesPosition.SubItems[this.chKosten.Index].Text = Sprachtools.Translate("{0} {1}",AGKostenIst.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
					attributesPosition.SubItems[this.chKosten.Index].Tag = AGKostenIst;
					attributesPosition.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("{0} {1}",AGKostenSoll.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
					attributesPosition.SubItems[this.chKostenSoll.Index].Tag =AGKostenSoll;
					attributes.Items.Add(attributesPosition);
				}

				// Faktoren der Vorkalkulation nachschauen
				bool istFremdGelaufen = pos.Arbeitsgang.CanEigen;

				if(pos.Arbeitsgang.CanEigen == pos.Arbeitsgang.CanFremd)
				{
					KalkAGGrundlagen temp = FindAGGrundlagen(pos.PosID, lwfa.Vorkalkulation);
					if(temp != null)
						istFremdGelaufen = (temp.KalkFremdleistung == null);
				}

				// For example, a FaktorPersonal of 8 gives a lohnFaktor of 1.08.
				if(lwfa.Vorkalkulation != null)
				{
					// These overwrite the panel-wide surcharge factors; an order without a
					// pre-calculation uses the setup values as in the constructor.
					this.materialFaktor = (lwfa.Vorkalkulation.FaktorMaterial + new decimal(100.0))/new decimal(100.0);
					this.maschineFaktor = (lwfa.Vorkalkulation.FaktorRessourcen + new decimal(100.0))/new decimal(100.0);
					this.lohnFaktor = (lwfa.Vorkalkulation.FaktorPersonal + new decimal(100.0))/new decimal(100.0);
					this.fremdleistungFaktor = (lwfa.Vorkalkulation.FaktorFremdleistung + new decimal(100.0))/new decimal(100.0);
				}
				else
				{
					this.materialFaktor = (PPSEinrichtung.GetEinrichtung().MaterialZuschlag + new decimal(100.0))/new decimal(100.0);
					this.maschineFaktor = (PPSEinrichtung.GetEinrichtung().MaschineZuschlag + new decimal(100.0))/new decimal(100.0);
					this.lohnFaktor = (PPSEinrichtung.GetEinrichtung().LohnZuschlag + new decimal(100.0))/new decimal(100.0);
					this.fremdleistungFaktor = (PPSEinrichtung.GetEinrichtung().FremdleistungZuschlag + new decimal(100.0))/new decimal(100.0);
				}


                if (istFremdGelaufen)
                {
					// istMengeAccumulator sums the reported quantities from the history in the
					// unit of IstMenge. If an addition throws, abbruch is set and the extra-run
					// correction below is skipped.
					WertEinheit istMengeAccumulator = new WertEinheit(lwfa.AGFap.IstMenge.AktEinheit);
					bool abbruch = false;

                    // Einträge für Personal und Maschinen holen
                    foreach (FertigungsauftragHistory hist in lwfa.AGFap.History)
                    {
						// Quantities are counted before the cost filter, so reporting entries add
						// to the total even though they carry no cost.
						if(hist.Status == ArbeitsgangStatus.Zurückgemeldet || 
							hist.Status == ArbeitsgangStatus.Ausschuss ||
							hist.Status == ArbeitsgangStatus.Mehrarbeit ||
							hist.Status == ArbeitsgangStatus.Nacharbeit)
						{
							try
							{
								istMengeAccumulator += hist.Wert;
							}
							catch
							{
								abbruch = true;
							}
						}
                        if((hist.Status != ArbeitsgangStatus.Rüstzeit) && (hist.Status != ArbeitsgangStatus.Zeiterfassung))
                            continue; // nur Rüsten und Rödeln haben Kostenwirkung

						// Entries for other AGs of the same order are left out.
						if(lwfa.GetArbeitsgangID(hist.FapID) != pos.Arbeitsgang.ID)
							continue;

						#region Personal holen
                        // Actual labour comes straight from the time records. Each person gets one
                        // row with fixed Ist = fixed cost / pool size * lohnFaktor, and setup and
                        // processing costs are then added for each entry. These rows get no Soll
                        // here; ArbeitskraftHinzufügen later finds them by RessourcenHeaderID and
                        // adds the planned side.
                        if (hist.IstPersonaleintrag)
                        {
                            Arbeitskraft hP = new Arbeitskraft(hist.ArbeitskraftID);

                            // Suchen ob Person ein schon hingeschrieben wurde
                            TreeListViewItem found = null;
                            foreach (TreeListViewItem item in attributes.Items)
                            {
								if ((item.Tag as ArbeitskraftWrapper) != null && (item.Tag as ArbeitskraftWrapper).Arbeitskraft.RessourcenHeaderID == hP.RessourcenHeaderID)
                                {
                                    found = item;
                                    break;
                                }
                            }

                            if (found == null) // Person noch nicht hingeschrieben
                            {
								found = new TreeListViewItem(new string[this.tlvEinzelpositionen.Columns.Count], false);
                                found.Items.Sortable = false;
                                found.SubItems[this.chPosition.Index].Text = "Arbeitskraft " + hP.Nummer;
                                found.SubItems[this.chBezeichnung.Index].Text = hP.Bezeichnung;
                                Kostenstelle temp = hP.Kostenstelle;
                                if (temp != null)
                                    found.SubItems[this.chKst.Index].Text = temp.Nummer.ToString();
                                attributes.Items.Add(found);
                                ArbeitskraftWrapper akw = new ArbeitskraftWrapper(hP);
                                try
                                {
									if (temp != null)
									{
										akw.KostenStellenBez = temp.Bezeichnung;
										akw.KostenStellenNummer = temp.Nummer;
										akw.KostenStellenID = temp.ID;
									}
									else
									{
										akw.KostenStellenNummer = 0;
										akw.KostenStellenID = 0;
									}
                                    akw.FixKosten = NachKalkulation.GetFixeKostenForRessource(pos, hP, true)/hist.PoolGrößeDecimal * this.lohnFaktor;
                                }
                                catch (ApplicationException){}
                                found.Tag = akw;
                            }

                            // Schreiben der Rüstzeitenkosten
                            if (hist.Status == ArbeitsgangStatus.Rüstzeit)
                            {
                                try
                                {
									(found.Tag as ArbeitskraftWrapper).Kosten += NachKalkulation.GetRüstKostenForRessource(hist.Wert, pos, hP, true) * this.lohnFaktor;
									(found.Tag as ArbeitskraftWrapper).RüstkostenGesetzt = true;
                                }
                                catch (ApplicationException) { }
                            }
                            else if (hist.Status == ArbeitsgangStatus.Zeiterfassung)
                            {
                                try
                                {
									(found.Tag as ArbeitskraftWrapper).Kosten += NachKalkulation.GetBearbeitungsKostenForRessource(
                                        hist.Wert, pos, hP, true) * this.lohnFaktor;
                                }
                                catch (ApplicationException) { }
                            }

							// The Ist cell shows only Kosten. Fixed costs join the display if
							// ArbeitskraftHinzufügen later updates this row, and they are always
							// part of the final totals.
							found.SubItems[this.chKosten.Index].Text = Sprachtools.Translate("{0} {1}",(found.Tag as ArbeitskraftWrapper).Kosten.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							found.SubItems[this.chKosten.Index].Tag = (found.Tag as ArbeitskraftWrapper).Kosten;
						}
						#endregion

						#region Maschine holen
						// Machine entries follow the same scheme, using maschineFaktor and without
						// a Kostenstelle.
						if (hist.IstMaschineneintrag)
						{
							Maschine hM = new Maschine(hist.MaschinenID);
							TreeListViewItem found = null;
							foreach (TreeListViewItem item in attributes.Items)
							{
								if ((item.Tag as MaschinenWrapper) != null && (item.Tag as MaschinenWrapper).Maschine.RessourcenHeaderID == hM.RessourcenHeaderID)
								{
									found = item;
									break;
								}
							}

							if (found == null) // Maschine noch nicht hingeschrieben
							{
								found = new TreeListViewItem(new string[this.tlvEinzelpositionen.Columns.Count], false);
								found.Items.Sortable = false;
								found.SubItems[this.chPosition.Index].Text = "Maschine " + hM.Nummer;
								found.SubItems[this.chBezeichnung.Index].Text = hM.Bezeichnung;
								attributes.Items.Add(found);
								MaschinenWrapper mw = new MaschinenWrapper(hM);

								try
								{
									mw.FixKosten = NachKalkulation.GetFixeKostenForRessource(pos, hM, true) / hist.PoolGrößeDecimal * this.maschineFaktor;
								}
								catch (ApplicationException) { }

								found.Tag = mw;
							}

							// Schreiben der Rüstzeitenkosten
							if (hist.Status == ArbeitsgangStatus.Rüstzeit)
							{
								try
								{
									(found.Tag as MaschinenWrapper).Kosten += NachKalkulation.GetRüstKostenForRessource(hist.Wert, pos, hM, true) * this.maschineFaktor;
									(found.Tag as MaschinenWrapper).RüstkostenGesetzt = true;
								}
								catch (ApplicationException) { }
							}
							else if (hist.Status == ArbeitsgangStatus.Zeiterfassung)
							{
								try
								{
									(found.Tag as MaschinenWrapper).Kosten += NachKalkulation.GetBearbeitungsKostenForRessource(
										hist.Wert, pos, hM, true) * this.maschineFaktor;
								}
								catch (ApplicationException) { }
							}

							found.SubItems[this.chKosten.Index].Text = Sprachtools.Translate("{0} {1}",(found.Tag as MaschinenWrapper).Kosten.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							found.SubItems[this.chKosten.Index].Tag = (found.Tag as MaschinenWrapper).Kosten;
				
						}
						#endregion
                    }

					#region Werkzeuge holen

					// Planned resources of the AG: tools are priced directly here, and every other
					// kind goes through the Hinzufügen helpers.
					foreach(EigenleistungRessourcen akr in pos.Arbeitsgang.Eigenleistung.Ressourcen)
					{
						if(akr.Ressource.StrukturTyp == StrukturTyp.Werkzeuge)
						{
							TreeListViewItem akItem = new TreeListViewItem(new string[this.tlvEinzelpositionen.Columns.Count], false);
							akItem.Items.Sortable = false;

							akItem.SubItems[this.chPosition.Index].Text = "Werkzeug " + akr.Ressource.Nummer;
							akItem.SubItems[this.chBezeichnung.Index].Text = akr.Ressource.Bezeichnung;

							attributes.Items.Add(akItem);

							akItem.Tag = akr.Ressource;

							// Tool cost is the fixed cost, plus setup over TS if the tool sets up;
							// Soll starts at the same value. Processing over TPLohn * runs is then
							// added, using actual runs for Ist and planned runs for Soll. No
							// surcharge factor applies. Example: fixed 10, setup 5, processing 2
							// per run, 5 actual and 4 planned runs give Ist 25 and Soll 23.
							WertEinheit TS = pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS;
							WertEinheit TP_Ist = pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn * menge;
							WertEinheit TP_Soll = pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn * tempMenge;
							decimal AK_Wert = 0, AK_Wert_Soll = 0;

							try
							{
								AK_Wert = NachKalkulation.GetFixeKostenForRessource(pos, akr.Ressource, true);
		                
								if(akr.Einrichter)
									AK_Wert += NachKalkulation.GetRüstKostenForRessource(TS, pos, akr.Ressource, true);
								AK_Wert_Soll = AK_Wert;

								if (akr.Bearbeiter)
									AK_Wert += NachKalkulation.GetBearbeitungsKostenForRessource(TP_Ist, pos, akr.Ressource, true);

								if(akr.Bearbeiter)
									AK_Wert_Soll += NachKalkulation.GetBearbeitungsKostenForRessource(TP_Soll, pos, akr.Ressource, true);

							}
							catch (ApplicationException){}

							AGKostenIstSum += AK_Wert;

							werkzeugKostenIst += AK_Wert;
							akItem.SubItems[this.chKosten.Index].Text = Sprachtools.Translate("{0} {1}",AK_Wert.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							akItem.SubItems[this.chKosten.Index].Tag = AK_Wert;

							AGKostenSollSum += AK_Wert_Soll;
							werkzeugKostenSoll += AK_Wert_Soll;
							akItem.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("{0} {1}",AK_Wert_Soll.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							akItem.SubItems[this.chKostenSoll.Index].Tag = AK_Wert_Soll;
						}
						else
						{
							// When the reported quantities cover fewer runs than the run count
							// implies, the missing runs are priced from the plan as actual costs.
							// Example: menge 5, MengeFix 1, 70 pieces reported, batch 30:
							// ceiling(70 / 30) = 3 is below 4, so zusatzMinderung is 1 and one
							// run's worth of planned time is added with istWert true.
							if(!abbruch && pos.BearbeitungsMenge.Wert > 0 && 
								System.Math.Ceiling(istMengeAccumulator.Wert/pos.BearbeitungsMenge.Wert) < (menge - pos.MengeFix))
							{
								try
								{
									int zusatzMinderung = System.Convert.ToInt32(menge - pos.MengeFix - System.Math.Ceiling(istMengeAccumulator.Wert/pos.BearbeitungsMenge.Wert));
		
									if(akr.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft)
									{
										Arbeitskraft temp = new Arbeitskraft(akr.Ressource.ID);
										ArbeitskraftHinzufügen(temp, NullsafeWerteinheitZeit(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS),
											NullsafeWerteinheitZeit(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn)*zusatzMinderung, akr.Einrichter, akr.Bearbeiter, attributes, 1, pos, true);
									}
									else if(akr.Ressource.StrukturTyp == StrukturTyp.Maschine)
									{
										Maschine temp = new Maschine(akr.Ressource.ID);
										MaschineHinzufügen(temp, NullsafeWerteinheitZeit(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS),
											NullsafeWerteinheitZeit(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch)*zusatzMinderung, akr.Einrichter, akr.Bearbeiter, attributes, 1, pos, true);
									}
									else if(akr.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftpool)
									{
										// Pools divide setup and processing time evenly among
										// their members and pass their size, so fixed costs are
										// split as well; with three members each gets a third. An
										// empty pool is skipped with continue, which also skips
										// its planned side.
										Lohnpool temp = new Lohnpool(akr.Ressource.ID);
										ArrayList alist = temp.MemberList;
										if(alist.Count == 0)
											continue;
										foreach(Arbeitskraft temp1 in alist)
										{
											ArbeitskraftHinzufügen(temp1, NullsafeWerteinheitZeit(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS)/(decimal)alist.Count,
												NullsafeWerteinheitZeit(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn)*zusatzMinderung/(decimal)alist.Count, akr.Einrichter, akr.Bearbeiter, attributes, alist.Count, pos, true);
		                    		
										}
									}
									else if(akr.Ressource.StrukturTyp == StrukturTyp.Maschinenpool)
									{
										Maschinenpool temp = new Maschinenpool(akr.Ressource.ID);
										ArrayList alist = temp.MemberList;
										if(alist.Count == 0)
											continue;
										foreach(Maschine temp1 in alist)
										{
											MaschineHinzufügen(temp1, NullsafeWerteinheitZeit(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS)/(decimal)alist.Count,
												NullsafeWerteinheitZeit(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch)*zusatzMinderung/(decimal)alist.Count, akr.Einrichter, akr.Bearbeiter, attributes, alist.Count, pos, true);
										}
									}
									else if(akr.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftgruppe)
									{
										ArbeitskraftGruppe temp = new ArbeitskraftGruppe(akr.Ressource.ID);
										ArrayList alist = temp.ArbeitskraftListe;
										if(alist.Count == 0)
											continue;
										foreach(Arbeitskraft temp1 in alist)
										{
											ArbeitskraftHinzufügen(temp1, NullsafeWerteinheitZeit(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS)/(decimal)alist.Count,
												NullsafeWerteinheitZeit(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn)*zusatzMinderung/(decimal)alist.Count, akr.Einrichter, akr.Bearbeiter, attributes, alist.Count, pos, true);
		                    		
										}
									}

								}
								catch{}
							}

							// Planned side for every non-tool resource. It always uses the planned
							// run count tempMenge and istWert false, so only Soll values change.
							if(akr.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft)
							{
								Arbeitskraft temp = new Arbeitskraft(akr.Ressource.ID);
								ArbeitskraftHinzufügen(temp, NullsafeWerteinheitZeit(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS),
									NullsafeWerteinheitZeit(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn)*tempMenge,akr.Einrichter, akr.Bearbeiter, attributes, 1, pos, false);
							}
							else if(akr.Ressource.StrukturTyp == StrukturTyp.Maschine)
							{
								Maschine temp = new Maschine(akr.Ressource.ID);
								MaschineHinzufügen(temp, NullsafeWerteinheitZeit(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS),
									NullsafeWerteinheitZeit(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch)*tempMenge, akr.Einrichter, akr.Bearbeiter, attributes, 1, pos, false);
							}
							else if(akr.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftpool)
							{
								Lohnpool temp = new Lohnpool(akr.Ressource.ID);
								ArrayList alist = temp.MemberList;
								if(alist.Count == 0)
									continue;
								foreach(Arbeitskraft temp1 in alist)
								{
									ArbeitskraftHinzufügen(temp1, NullsafeWerteinheitZeit(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS)/(decimal)alist.Count,
										NullsafeWerteinheitZeit(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn)*tempMenge/(decimal)alist.Count, akr.Einrichter, akr.Bearbeiter, attributes, alist.Count, pos, false);
		                    		
								}
							}
							else if(akr.Ressource.StrukturTyp == StrukturTyp.Maschinenpool)
							{
								Maschinenpool temp = new Maschinenpool(akr.Ressource.ID);
								ArrayList alist = temp.MemberList;
								if(alist.Count == 0)
									continue;
								foreach(Maschine temp1 in alist)
								{
									MaschineHinzufügen(temp1, NullsafeWerteinheitZeit(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS)/(decimal)alist.Count,
										NullsafeWerteinheitZeit(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMasch)*tempMenge/(decimal)alist.Count, akr.Einrichter, akr.Bearbeiter, attributes, alist.Count, pos, false);
								}
							}
							else if(akr.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftgruppe)
							{
								// Groups are handled like pools, with ArbeitskraftListe as the
								// member list.
								ArbeitskraftGruppe temp = new ArbeitskraftGruppe(akr.Ressource.ID);

								ArrayList alist = temp.ArbeitskraftListe;
								if(alist.Count == 0)
									continue;
								foreach(Arbeitskraft temp1 in alist)
								{
									ArbeitskraftHinzufügen(temp1, NullsafeWerteinheitZeit(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS)/(decimal)alist.Count,
										NullsafeWerteinheitZeit(pos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPLohn)*tempMenge/(decimal)alist.Count, akr.Einrichter, akr.Bearbeiter, attributes, alist.Count, pos, false);
		                    		
								}
							}
						}
					}
					#endregion

					#region KostenstellenKosten holen
					// Kostenstelle filter: labour rows whose Kostenstelle number text equals the
					// selected one get a bold Kosten cell and add Kosten and KostenSoll, without
					// fixed costs, to the order's Kostenstelle totals. An order with no such row
					// is rejected before its row or any category sum is booked.
					if (this.ucKostenstelle.Kostenstelle != null)
                    {
                        bool istBearbeitet = false;
						foreach (TreeListViewItem item in attributes.Items)
						{
							if ((item.Tag as ArbeitskraftWrapper) != null && item.SubItems[this.chKst.Index].Text == this.ucKostenstelle.Kostenstelle.Nummer.ToString())
							{
								ArbeitskraftWrapper akw = (ArbeitskraftWrapper)item.Tag;
								item.SubItems[this.chKosten.Index].Font = fontBold;
								lwfa.KostenstellenKosten += akw.Kosten;
								lwfa.KostenstellenKostenSoll += akw.KostenSoll;
								istBearbeitet = true;
							}
						}
                        if (!istBearbeitet)
                        {
                            // Wenn weder Material noch Eintrag in KST mit dieser KST-Nummer, so gehe zum nächsten FA
                            this.tlvEinzelpositionen.ResumeLayout();
                            return false;
                        }
                    }
					#endregion

					#region Materialkosten
					// Material and assembly rows need the pre-calculation entry for this position;
					// without it, a red marker row is added instead and both are left out.
					KalkAGGrundlagen kalkAGGrundLagen = FindAGGrundlagen(pos.PosID, lwfa.Vorkalkulation);
					if(kalkAGGrundLagen != null)
					{ // Vorkalkulation gefunden
						foreach(MaterialPosition matPos in pos.MaterialCollection)
						{
							LightWeightFertigungsauftragPosition matBgUAPos = LightWeightFertigungsauftrag.FindMatBgFapByMatPos(matPos, lwfa.GetAllePositionen());
							KalkMatGrundlagen kalkMatGrundlage = FindKalkMatGrundlageByMatPos(matPos, kalkAGGrundLagen.KalkMaterialien);
						
							if(kalkMatGrundlage != null)
							{
								// Actual material = IstMenge in the pre-calculated unit * EK *
								// materialFaktor, divided by the article's two conversion factors.
								// NullSicher counts factors of 0 as 1, and a missing article
								// leaves the value undivided. Example: 10 units at EK 2.50 and
								// factor 1.1 give 27.50, which a factor of 5 turns into 5.50. Soll
								// is the pre-calculated cost times the same factor.
								decimal MengeOhneHierarchi = matBgUAPos.IstMenge.Convert(kalkMatGrundlage.MengeFix.AktEinheit).Wert;
								string temp = matBgUAPos.IstMenge.Convert(kalkMatGrundlage.MengeFix.AktEinheit).AktEinheit.Bezeichnung;
								decimal matKostenIst_Temp = MengeOhneHierarchi * kalkMatGrundlage.EK * this.materialFaktor;
                            
                            
								try
								{
									matKostenIst_Temp = matKostenIst_Temp / NullSicher(matBgUAPos.WaWiArtikel.BasisArtikel.FaktorEkZuLagerZurBerechnung) / 
										NullSicher(matBgUAPos.WaWiArtikel.BasisArtikel.FaktorLagerZuPPS);
								}
								catch(NullReferenceException){}
												
								decimal matKostenSoll_Temp = kalkMatGrundlage.Kosten * this.materialFaktor;
								
								TreeListViewItem item = new TreeListViewItem(new string[this.tlvEinzelpositionen.Columns.Count], false);
								item.Items.Sortable = false;
								item.SubItems[this.chPosition.Index].Text = Sprachtools.Translate("Material ") + matPos.PrintNummer;
								item.SubItems[this.chBezeichnung.Index].Text = matPos.PrintBezeichnung + " (" + MengeOhneHierarchi.ToString("n2") + " " + temp + ")";
								
								item.SubItems[this.chKosten.Index].Text = Sprachtools.Translate("{0} {1}",matKostenIst_Temp.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
								item.SubItems[this.chKosten.Index].Tag = matKostenIst_Temp;

								item.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("{0} {1}",matKostenSoll_Temp.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
								item.SubItems[this.chKostenSoll.Index].Tag = matKostenSoll_Temp;
						
								attributes.Items.Add(item);
								item.Tag = matPos;

								AGKostenIstSum += matKostenIst_Temp;
								matKostenIst += matKostenIst_Temp;

								AGKostenSollSum += matKostenSoll_Temp;
								matKostenSoll += matKostenSoll_Temp;
							}
						}
					}
					#endregion

					#region Baugruppenkosten
					if(kalkAGGrundLagen != null)
					{ // Vorkalkulation gefunden
						foreach(BaugruppenPosition matPos in pos.BaugruppenCollection)
						{
							LightWeightFertigungsauftragPosition matBgUAPos = LightWeightFertigungsauftrag.FindMatBgFapByMatPos(matPos, lwfa.GetAllePositionen());
							KalkBgGrundlagen kalkBgGrundlage = FindKalkBgGrundlageByBgPos(matPos, kalkAGGrundLagen.KalkBaugruppen);
						
							if(kalkBgGrundlage != null)
							{
								// An assembly's pre-calculated cost is scaled by IstMenge /
								// SollMenge, so 8 of 10 units of a 500 assembly give 400; the
								// value stays 0 when SollMenge is 0. Assemblies from own
								// production show the number of the first sub-order whose
								// ParentFAPID matches, and they feed the Unteraufträge sums at the
								// end.
								decimal bgKostenIst_Temp = kalkBgGrundlage.Kosten;
								decimal bgKostenSoll_Temp = 0;

								
								if(matBgUAPos.SollMenge.Wert != 0)
									bgKostenSoll_Temp = matBgUAPos.IstMenge.Wert/matBgUAPos.SollMenge.Wert * kalkBgGrundlage.Kosten;

								string uATemp = "";

								if(kalkBgGrundlage.Baugruppenbezugsart == BaugruppenBezugsArt.Eigenfertigung)
								{
									foreach(LightWeightUnterauftrag uAuftrag in lwfa.UnterAufträge)
									{
										if(uAuftrag.ParentFAPID == matBgUAPos.TechPosMatZuordnungID)
										{
											uATemp = ", UA" + uAuftrag.AuftragNummer;
											break;
										}
									}
								}
								else
								{
									// Assemblies made in house (by a sub-order) keep their price as is;
									// those taken from stock carry the material surcharge and are counted
									// as material below.
									bgKostenIst_Temp *= this.materialFaktor;
									bgKostenSoll_Temp *= this.materialFaktor;
								}

								TreeListViewItem item = new TreeListViewItem(new string[this.tlvEinzelpositionen.Columns.Count], false);
								item.Items.Sortable = false;
								item.SubItems[this.chPosition.Index].Text = Sprachtools.Translate("Baugruppe ") + matPos.Nummer + uATemp;
								item.SubItems[this.chBezeichnung.Index].Text = matPos.Bezeichnung + " (" +  matBgUAPos.IstMenge.Wert.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString()) + " " + matBgUAPos.IstMenge.AktEinheit.Bezeichnung + ")";
								
								item.SubItems[this.chKosten.Index].Text = Sprachtools.Translate("{0} {1}",bgKostenSoll_Temp.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
								item.SubItems[this.chKosten.Index].Tag = bgKostenSoll_Temp;

								item.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("{0} {1}",bgKostenIst_Temp.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
								item.SubItems[this.chKostenSoll.Index].Tag = bgKostenIst_Temp;
						
								attributes.Items.Add(item);
								item.Tag = matPos;

								AGKostenIstSum += bgKostenSoll_Temp;
								AGKostenSollSum += bgKostenIst_Temp;

								if(kalkBgGrundlage.Baugruppenbezugsart == BaugruppenBezugsArt.Eigenfertigung)
								{
									bgKostenIst += bgKostenSoll_Temp;
									bgKostenSoll += bgKostenIst_Temp;
								}
								else
								{
									matKostenIst += bgKostenSoll_Temp;
									matKostenSoll += bgKostenIst_Temp;
								}
							}
						}
						// Both branches end with break, which ends the position loop after this
						// position and skips the external-work region.
						break;
					}
					#endregion

					#region Kalkulationsmodus : Standard-Vorgehensweise
					else
					{
						TreeListViewItem item = new TreeListViewItem(new string[this.tlvEinzelpositionen.Columns.Count], false);
						item.Items.Sortable = false;

						// Marker row for a missing pre-calculation. Its red description makes
						// tlvEinzelpositionenFärben skip the row, and having no Soll value keeps
						// it out of the overrun test.
						item.SubItems[this.chPosition.Index].Text = Sprachtools.Translate("Vorkalkulation nicht gefunden");
						item.SubItems[this.chBezeichnung.Index].Text = Sprachtools.Translate("Material/Baugruppen nicht berücksichtigt");

						item.SubItems[this.chPosition.Index].ForeColor = Color.Red;
						item.SubItems[this.chBezeichnung.Index].ForeColor = Color.Red;
						item.ForeColor = Color.Red;

						item.SubItems[this.chKosten.Index].Tag = decimal.Zero;

						attributes.Items.Add(item);
						
						break;
					}
					#endregion
				}

				#region Fremdleistung
	            // Bestellung
	            try
	            {
	                // External work with an order: actual cost = invoiced amount *
	                // fremdleistungFaktor + undelivered rest * unit price * factor. Example: 100
	                // ordered at 5, 60 delivered for 300, factor 1.1: 330 + 40 * 5 * 1.1 = 220,
	                // total 550.
	                if (lwfa.AGFap.Fremdleistung != null)
	                {
						decimal bestellmenge = new decimal(0.00), 
							bereitsGelieferteMenge = new decimal(0.00),
							bereitsGezahlterPreis = new decimal(0.00);

	                    bestellmenge = lwfa.AGFap.Fremdleistung.BestellArtikelPosition.Menge;
										
						TreeListViewItem item = null;
						item = new TreeListViewItem(new string[this.tlvEinzelpositionen.Columns.Count], false);
						item.Items.Sortable = false;
						item.SubItems[this.chPosition.Index].Text = Sprachtools.Translate("Fremdleistung, BE") + lwfa.AGFap.Fremdleistung.BestellArtikelPosition.Beleg.BelegNummer.ToString();
						item.SubItems[this.chBezeichnung.Index].Text = 
	                        lwfa.AGFap.Fremdleistung.BestellArtikelPosition.Menge.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString()) + " " + 
	                        lwfa.AGFap.SollMenge.AktEinheit.Bezeichnung + " * " + 
	                        lwfa.AGFap.Fremdleistung.BestellArtikelPosition.EinzelPreis.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()) + " " + 
	                        lwfa.AGFap.Fremdleistung.BestellArtikelPosition.Beleg.Währung.WKZ;

	                    // Nun noch die Geldleistungen potentiell anaderer Kosten der Fremdleistung berücksichtigen ...
	                    foreach(WaWi.Belege.Base.FolgeArtikelPosition fAP in WaWi.Belege.Allgemein.BelegSuche.FolgeBelegPositionenFinden(lwfa.AGFap.Fremdleistung.BestellArtikelPosition.ID, WindowsControlLibrary.Belege.BelegTyp.Bestellung))
	                    {
	                        // Follow-up documents of the order position supply the delivered
	                        // quantity and the net amount.
	                        bereitsGelieferteMenge += fAP.Menge;
	                        bereitsGezahlterPreis += fAP.GesamtPreisNetto;
	                    }

	                    // The 0.00001 threshold treats tiny invoice sums as none.
	                    if (bereitsGezahlterPreis > new decimal(0.00001))  
						{
	                        item.SubItems[this.chBezeichnung.Index].Text += " + " + bereitsGezahlterPreis.ToString() + " " + lwfa.AGFap.Fremdleistung.BestellArtikelPosition.Beleg.Währung.WKZ + Sprachtools.Translate(" aus Rechnungen"); 
						}
	                    
	                    bereitsGezahlterPreis *= this.fremdleistungFaktor;
						// The decimal constructor with scale 5 gives 1.00001 and 0.99999, so only
						// factors outside that band add a percentage: 1.05 appends " + 5.00%" and
						// 0.95 appends " - 5.00%".
						if(this.fremdleistungFaktor > new decimal(100001, 0, 0, false, 5))
						{
							decimal prozentualeAngabe = (this.fremdleistungFaktor-1)*100;
							item.SubItems[this.chBezeichnung.Index].Text = "(" + item.SubItems[this.chBezeichnung.Index].Text + ") + " + prozentualeAngabe.ToString("n2") + "%";
						}
						else if(this.fremdleistungFaktor < new decimal(99999, 0, 0, false, 5))
						{
							decimal prozentualeAngabe = (1-this.fremdleistungFaktor)*100;
							item.SubItems[this.chBezeichnung.Index].Text = "(" + item.SubItems[this.chBezeichnung.Index].Text + ") - " + prozentualeAngabe.ToString("n2") + "%";
						}
						decimal kostenfeldEintrag = new decimal(0.0);
	                    item.SubItems[this.chKosten.Index].Tag = kostenfeldEintrag;

	                    // Without an open quantity the Ist cell keeps a Tag of 0 and no text; any
	                    // invoiced amount is then added on top.
	                    if(bereitsGelieferteMenge < bestellmenge)
	                    {
	                        kostenfeldEintrag = (bestellmenge - bereitsGelieferteMenge) * lwfa.AGFap.Fremdleistung.BestellArtikelPosition.EinzelPreis * this.fremdleistungFaktor;
	                        item.SubItems[this.chKosten.Index].Text = Sprachtools.Translate("{0} {1}",kostenfeldEintrag.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
	                        item.SubItems[this.chKosten.Index].Tag = kostenfeldEintrag;
	                    }
	                    
	                    if (bereitsGezahlterPreis > new decimal(0.00001))
	                    {
							// When invoices exist, the Tag becomes the open amount plus the
							// invoiced amount, and the text is rewritten from it.
							decimal uebergabeW = (decimal)item.SubItems[this.chKosten.Index].Tag + bereitsGezahlterPreis;
							item.SubItems[this.chKosten.Index].Tag = uebergabeW;
							item.SubItems[this.chKosten.Index].Text = ((decimal)item.SubItems[this.chKosten.Index].Tag).ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString());
						}

	                    attributes.Items.Add(item);

						AGKostenIstSum += bereitsGezahlterPreis + kostenfeldEintrag;
						fremdleistungKostenIst += bereitsGezahlterPreis + kostenfeldEintrag;

						KalkAGGrundlagen kalkAGGrundLagen = FindAGGrundlagen(pos.PosID, lwfa.Vorkalkulation);
						if(kalkAGGrundLagen != null)
						{ // Vorkalkulation gefunden
							// Soll is the pre-calculated cost times the factor. Without a
							// pre-calculation, Soll is set equal to the Ist total, so no overrun
							// can show, and the cell text names the missing pre-calculation in
							// red.
							decimal FrSoll = kalkAGGrundLagen.KalkFremdleistung.Kosten * this.fremdleistungFaktor;
							item.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("{0} {1}",FrSoll.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							item.SubItems[this.chKostenSoll.Index].Tag = FrSoll;
	                        AGKostenSollSum += FrSoll;
							fremdleistungKostenSoll += FrSoll;
						}
	                    else
						{
	                        decimal FrSoll; 
							FrSoll = bereitsGezahlterPreis + kostenfeldEintrag;
							item.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("Vorkalkulation nicht gefunden");
							item.SubItems[this.chKostenSoll.Index].ForeColor = Color.Red;
							item.SubItems[this.chKostenSoll.Index].Tag = FrSoll;
							AGKostenSollSum += FrSoll;
							fremdleistungKostenSoll += FrSoll;
						}
					}
	                else
	                {
						// Without an order the row shows the planned quantity at a price of 0 and
						// Ist stays 0. Soll still comes from the pre-calculation if there is one,
						// and is 0 otherwise.
						TreeListViewItem item = new TreeListViewItem(new string[this.tlvEinzelpositionen.Columns.Count], false);
						item.Items.Sortable = false;
						item.SubItems[this.chPosition.Index].Text = Sprachtools.Translate("Fremdleistung (Keine Bestellung vorhanden)");
						item.SubItems[this.chBezeichnung.Index].Text = 
							lwfa.AGFap.SollMenge.Wert.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString()) + " " +
							lwfa.AGFap.SollMenge.AktEinheit.Bezeichnung + " * " +
							new decimal(0.0).ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()) + " " +
							((user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
	                    
						decimal kostenfeldEintrag = new decimal(0.0);
	                    item.SubItems[this.chKosten.Index].Text = kostenfeldEintrag.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()) + " " + 
	                        ((user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);

	                    attributes.Items.Add(item);

						KalkAGGrundlagen kalkAGGrundLagen = FindAGGrundlagen(pos.PosID, lwfa.Vorkalkulation);
						if(kalkAGGrundLagen != null)
						{ // Vorkalkulation gefunden
							decimal FrSoll = kalkAGGrundLagen.KalkFremdleistung.Kosten * this.fremdleistungFaktor;
							item.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("{0} {1}",FrSoll.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
							item.SubItems[this.chKostenSoll.Index].Tag = FrSoll;
	                        AGKostenSollSum += FrSoll;
							fremdleistungKostenSoll += FrSoll;
						}
	                    else
						{
							decimal FrSoll = new decimal(0.0); 
							item.SubItems[this.chKostenSoll.Index].Text = Sprachtools.Translate("Vorkalkulation nicht gefunden");
							item.SubItems[this.chKostenSoll.Index].ForeColor = Color.Red;
							item.SubItems[this.chKostenSoll.Index].Tag = FrSoll;
							AGKostenSollSum += FrSoll;
							fremdleistungKostenSoll += FrSoll;
						}
	                }
					// Both the normal path and an exception end the position loop with break.
					break;
	            }
	            catch
	            {
	                break;
	            }
				#endregion
			}

			#region Nun noch alle Kosten in den entsprechenden KST schreiben:
			// Final booking: each labour and machine child row adds its wrapper's costs to the
			// order totals, with fixed costs only when Soll is 0 or the checkbox is cleared.
			// Labour goes into kostenObjekt per Kostenstelle; machines go into Maschinen and
			// MaschinenSoll without fixed costs.
			bool wurdeBearbeitet = true;

			foreach (TreeListViewItem attribute in attributes.Items)
			{
				// wurdeBearbeitet starts true and is cleared in the first pass of the loop. So the
				// category sums, the run count and the order row itself are booked only when the
				// order row has at least one child; an order without a matching position still
				// returns true but adds no row.
				wurdeBearbeitet = false;
				if ((attribute.Tag as ArbeitskraftWrapper) != null)
				{
					ArbeitskraftWrapper akw = (ArbeitskraftWrapper)attribute.Tag;
					AGKostenIstSum += akw.Kosten;
					AGKostenSollSum += akw.KostenSoll;

					if(akw.KostenSoll == 0 || !this.cbFixeIgnorieren.Checked)
					{
						AGKostenIstSum += akw.FixKosten;
						AGKostenSollSum += akw.FixKostenSoll;
						kostenObjekt.AddKostenStellenPosition(akw.KostenStellenID, akw.KostenStellenNummer, akw.KostenStellenBez, akw.Kosten + akw.FixKosten, akw.KostenSoll + akw.FixKostenSoll);			
					}
					else
						kostenObjekt.AddKostenStellenPosition(akw.KostenStellenID, akw.KostenStellenNummer, akw.KostenStellenBez, akw.Kosten, akw.KostenSoll);			
				}
				else if ((attribute.Tag as MaschinenWrapper) != null)
				{
					MaschinenWrapper mw = (MaschinenWrapper)attribute.Tag;
					AGKostenIstSum += mw.Kosten;
					kostenObjekt.Maschinen += mw.Kosten;

					AGKostenSollSum += mw.KostenSoll;

					if(mw.KostenSoll == 0 || !this.cbFixeIgnorieren.Checked)
					{
						AGKostenIstSum += mw.FixKosten;
						AGKostenSollSum += mw.FixKostenSoll;
					}
					kostenObjekt.MaschinenSoll += mw.KostenSoll;
				}
			}

			if(!wurdeBearbeitet)
			{
				kostenObjekt.Fixkosten += AGKostenIst;
				kostenObjekt.FixkostenSoll += AGKostenSoll;
				kostenObjekt.Werkzeuge += werkzeugKostenIst;
				kostenObjekt.WerkzeugeSoll += werkzeugKostenSoll;
				kostenObjekt.Material += matKostenIst;
				kostenObjekt.MaterialSoll += matKostenSoll;
				kostenObjekt.Fremdleistung += fremdleistungKostenIst;
				kostenObjekt.FremdleistungSoll += fremdleistungKostenSoll;
				kostenObjekt.Unteraufträge += bgKostenIst;
				kostenObjekt.UnteraufträgeSoll += bgKostenSoll;
				// Convert.ToInt32 rounds a fractional decimal to the nearest integer, with halves
				// going to the even value.
				kostenObjekt.AnzahlDurchführungen += System.Convert.ToInt32(menge);

				// The order row shows both totals in bold, with the raw decimals in the Tags for
				// the overrun test.
				attributes.SubItems[this.chKosten.Index].Text =	Sprachtools.Translate("{0} {1}",AGKostenIstSum.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
				attributes.SubItems[this.chKosten.Index].Tag = AGKostenIstSum;
				attributes.SubItems[this.chKosten.Index].Font = fontBold;

				attributes.SubItems[this.chKostenSoll.Index].Text =	Sprachtools.Translate("{0} {1}",AGKostenSollSum.ToString("n" + ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString()),(user.Mandant.Währung.WKZ != "")?user.Mandant.Währung.WKZ:user.Mandant.Währung.Kurzbez);
				attributes.SubItems[this.chKostenSoll.Index].Tag = AGKostenSollSum;
				attributes.SubItems[this.chKostenSoll.Index].Font = fontBold;
				
				this.tlvEinzelpositionen.Items.Add(attributes);
			}
			this.tlvEinzelpositionen.ResumeLayout();
			return true;
			#endregion
		}

		/// <summary>
		/// Returns the first calculation basis whose TechnologiePositionID matches the position, or
		/// null when there is no pre-calculation or no match.
		/// </summary>
		private KalkAGGrundlagen FindAGGrundlagen(int TechPosID, PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
        {
            if (kalkulation == null)
                return null;

            foreach (KalkAGGrundlagen kfPos in kalkulation.KalkulationsGrundlagen)
            {
                if (kfPos.TechnologiePositionID == TechPosID)
                    return kfPos;
            }
            return null;
        }

        /// <summary>
        /// Matches on both technology position and variant, so the same material in another variant
        /// is not taken; a null list or no match gives null.
        /// </summary>
        private KalkMatGrundlagen FindKalkMatGrundlageByMatPos(MaterialPosition matPos, List<KalkMatGrundlagen> kalkMatGrundlagen)
        {
            if (kalkMatGrundlagen == null)
                return null;

            foreach (KalkMatGrundlagen kalkMatGrundlage in kalkMatGrundlagen)
            {
				if(matPos.TechPosID == kalkMatGrundlage.TechPosID && matPos.VariantenID == kalkMatGrundlage.VariantenID)
					return kalkMatGrundlage;
            }
            return null;
        }

        /// <summary>
        /// Assemblies are matched by Nummer only, and the first match wins.
        /// </summary>
        private KalkBgGrundlagen FindKalkBgGrundlageByBgPos(BaugruppenPosition bgPos, List<KalkBgGrundlagen> kalkBGGrundlagen)
        {
            if (kalkBGGrundlagen == null)
                return null;

            foreach (KalkBgGrundlagen kalkBgGrundlage in kalkBGGrundlagen)
            {
				if(kalkBgGrundlage.Nummer == bgPos.Nummer)
					return kalkBgGrundlage;
            }
            return null;
        }

        /// <summary>
        /// Guard for divisors: any value of 0 or below becomes 1, so 0 and -2 both divide as 1,
        /// while 0.5 stays 0.5.
        /// </summary>
        private decimal NullSicher(decimal src)
        {
            if(src <= 0)
                return 1;

            return src;
        }

        /// <summary>
        /// A missing time value becomes a new WertEinheit in a fixed unit from EinheitenTabelle, so
        /// the multiplications and divisions in KalkuliereAG work on an object instead of null.
        /// </summary>
        private WertEinheit NullsafeWerteinheitZeit(WertEinheit we)
        {
            if(we != null)
                return we;
			
            return new WertEinheit(EinheitenTabelle.GetEinheitByID(12));
        }
		#endregion
		#endregion
	}
}
