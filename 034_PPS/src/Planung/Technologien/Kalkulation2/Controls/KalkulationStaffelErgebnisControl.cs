/*
 * Shows a calculation's results as one list row per quantity tier: the quantity, costs without and
 * with surcharges, a cost breakdown, lead time, and gross and net time per piece. The constructor
 * builds the designer layout first, then sets the column types and the tooltip, since both need
 * the columns to exist. Init clears the list, adds one row for each entry of the calculation's
 * KalkulationCollection, stores each tier in its row's Tag and sorts the rows by quantity. Clear
 * only removes the rows. Callers reach the list through ActiveListView.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary;
using PPS.Planung.Technologien.Kalkulation;
using WindowsControlLibrary.SpecialControls.Einheiten;


namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
	public class KalkulationStaffelErgebnisControl : ZephirUserControl
	{
		#region Variablendeklaration
		/// <summary>
		/// Unit ID passed to EinheitenTabelle.GetEinheitByID, so each tier's lead time values are
		/// wrapped as a WertEinheit in that unit before they are formatted.
		/// </summary>
		private const int EinheitMinute = 11;

		private System.Windows.Forms.GroupBox			groupBox1		= null;

		/// <summary>Die kalkulierte Staffelung der Kalkulation</summary>
		private PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation;
		private System.ComponentModel.IContainer				components;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvStaffelung;
		private System.Windows.Forms.ColumnHeader chMengeKalkulierte;
		private System.Windows.Forms.ColumnHeader chKostenStückOhne;
		private System.Windows.Forms.ColumnHeader chKostenGesamtOhne;
		private System.Windows.Forms.ColumnHeader chKostenMaterialGesamtOhne;
		private System.Windows.Forms.ColumnHeader chKostenLohnGesamtOhne;
		private System.Windows.Forms.ColumnHeader chKostenMaschineGesamtOhne;
		private System.Windows.Forms.ColumnHeader chKostenFremdleistungGesamtOhne;
		private System.Windows.Forms.ColumnHeader chKostenStückMit;
		private System.Windows.Forms.ColumnHeader chKostenGesamtMit;
		private System.Windows.Forms.ColumnHeader chDurchlaufzeit;
		private System.Windows.Forms.ColumnHeader chStückzeit;
		private System.Windows.Forms.ColumnHeader chStückzeitN;

		#endregion

		#region Properties
		/// <summary>
		/// Exposes the list itself; each row's Tag holds the KalkMengenStaffel it was built from.
		/// </summary>
		public ZephirListView ActiveListView
		{
			get{ return this.lvStaffelung; }
		}
		#endregion
		
		#region Konstruktoren
		public KalkulationStaffelErgebnisControl()
		{
			InitializeComponent();

			// Must run after InitializeComponent, because a column's Index only means something
			// once its header has been added to lvStaffelung.
			this.SetColumnTypes();
			this.SetToolTip();
		}

		/// <summary> 
		/// Die verwendeten Ressourcen, die gelöscht werden müssen, bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Routinen
		#region private Routinen
		private void SetColumnTypes()
		{
			// The length 12 matches the twelve headers added in InitializeComponent, and each slot
			// is set through that header's Index. A new column therefore needs both a larger array
			// and its own entry here.
			ZephirColumnTypes[] types = new ZephirColumnTypes[12];
			types[this.chMengeKalkulierte.Index]				= ZephirColumnTypes.Decimal;
			types[this.chKostenStückOhne.Index]					= ZephirColumnTypes.Money;
			types[this.chKostenStückMit.Index]					= ZephirColumnTypes.Money;
			types[this.chKostenGesamtOhne.Index]				= ZephirColumnTypes.Money;
			types[this.chKostenGesamtMit.Index]					= ZephirColumnTypes.Money;
			types[this.chKostenMaterialGesamtOhne.Index]		= ZephirColumnTypes.Money;
			types[this.chKostenLohnGesamtOhne.Index]			= ZephirColumnTypes.Money;
			types[this.chKostenMaschineGesamtOhne.Index]		= ZephirColumnTypes.Money;
			types[this.chKostenFremdleistungGesamtOhne.Index]	= ZephirColumnTypes.Money;
			types[this.chDurchlaufzeit.Index]					= ZephirColumnTypes.String;
			types[this.chStückzeit.Index]						= ZephirColumnTypes.String;
			types[this.chStückzeitN.Index]						= ZephirColumnTypes.String;
			lvStaffelung.SetColumnTypes(types);
		}

		private void SetToolTip()
		{
			this.toolTip.SetToolTip(this.lvStaffelung, WindowsControlLibrary.Globalization.Sprachtools.Translate("Mehrfachauswahl ist möglich"));
		}
		#endregion
		#region public Routinen
		/// <summary>
		/// Initialisiert die Übersicht
		/// </summary>
		/// <param name="kalkulation">Die anzuzeigende Kalkulationen</param>
		public void Init(PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
		{
			// The list is emptied before the null check, so passing null leaves the overview
			// empty.
			lvStaffelung.Empty();
			if(kalkulation == null)
				return;

			this.kalkulation = kalkulation;

			ListViewItem	lvItem;
			decimal			factor;
			WertEinheit		dlzBrutto;

			foreach(KalkMengenStaffel staffel in this.kalkulation.KalkulationCollection)
			{
				// Sizing the string array creates one sub-item per column, so every
				// SubItems[...Index] access below finds an existing cell.
				lvItem = new ListViewItem(new string[lvStaffelung.Columns.Count]);

				// Divisor for the per-piece costs. A tier starting at quantity 0 uses 1 instead,
				// so the division cannot fail: Selbstkosten 250 at MengeAb 100 gives 2.5 per
				// piece, while at MengeAb 0 it shows 250.
				factor = (staffel.MengeAb.Wert == 0 ? 1 : staffel.MengeAb.Wert);

				// MengeKalkuliert
				lvItem.SubItems[chMengeKalkulierte.Index].Text				= Fenvito.Format.NKSMinAnzeige(staffel.MengeAb.Wert);

				// Kosten Gesamt ohne Zuschläge
				lvItem.SubItems[chKostenGesamtOhne.Index].Text				= WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} €", Fenvito.Format.NKSMinAnzeige(staffel.Selbstkosten));

				// Kosten Gesamt mit Zuschläge
				lvItem.SubItems[chKostenGesamtMit.Index].Text				= WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} €", Fenvito.Format.NKSMinAnzeige(staffel.SelbstkostenMitZuschlag));

				// Kosten Stück ohne Zuschläge
				lvItem.SubItems[chKostenStückOhne.Index].Text				= WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} €", Fenvito.Format.NKSMinAnzeige(staffel.Selbstkosten/factor));

				// Kosten Stück mit Zuschläge
				lvItem.SubItems[chKostenStückMit.Index].Text				= WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} €", Fenvito.Format.NKSMinAnzeige(staffel.SelbstkostenMitZuschlag/factor));

				// Material Gesamtkosten ohne Zuschläge
				lvItem.SubItems[chKostenMaterialGesamtOhne.Index].Text		= WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} €", Fenvito.Format.NKSMinAnzeige(staffel.GesamtKostenMaterial));

				// Lohn Gesamtkosten ohne Zuschläge
				lvItem.SubItems[chKostenLohnGesamtOhne.Index].Text			= WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} €", Fenvito.Format.NKSMinAnzeige(staffel.GesamtKostenLohn));

				// Maschine Gesamtkosten ohne Zuschläge
				lvItem.SubItems[chKostenMaschineGesamtOhne.Index].Text		= WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} €", Fenvito.Format.NKSMinAnzeige(staffel.GesamtKostenMaschine));

				// Fremdleistung Gesamtkosten ohne Zuschläge
				lvItem.SubItems[chKostenFremdleistungGesamtOhne.Index].Text	= WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} €", Fenvito.Format.NKSMinAnzeige(staffel.GesamtKostenFremdleistung));

				// Durchlaufzeit
				dlzBrutto = new WertEinheit((decimal) staffel.GesamtDurchlaufzeit, EinheitenTabelle.GetEinheitByID(EinheitMinute));
				// A total lead time of zero or less is shown as a dash. Otherwise it is formatted
				// up to the setup's MaxZeitEinheit.
				lvItem.SubItems[chDurchlaufzeit.Index].Text					= (staffel.GesamtDurchlaufzeit > 0 ? WertEinheit.Time2String(dlzBrutto, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit) : "-" );

				// Stückzeit brutto
				if(dlzBrutto.Wert > 0 && staffel.MengeAb.Wert > 0)
				{
					// Faktorzeiten auf einmal aufschlagen und nicht für jedes Stück erneut
					dlzBrutto.Wert									-= staffel.DurchlaufzeitAnteilFL;
					// The Fremdleistung share is counted once per tier, not once per piece. With a
					// total of 130, a share of 30 and a quantity of 10, the result is (130 - 30) /
					// 10 + 30 = 40. This changes dlzBrutto in place, which is why the DLZ column
					// is filled first.
					dlzBrutto.Wert									 = dlzBrutto.Wert / staffel.MengeAb.Wert + staffel.DurchlaufzeitAnteilFL;

					lvItem.SubItems[chStückzeit.Index].Text			= WertEinheit.Time2String(dlzBrutto, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
				}
				else
				{
					// A dash is shown when the lead time or the tier quantity is not positive.
					lvItem.SubItems[chStückzeit.Index].Text			= "-";
				}

				// Stückzeit netto
				dlzBrutto = new WertEinheit((decimal) staffel.GesamtDurchlaufzeitNetto, EinheitenTabelle.GetEinheitByID(EinheitMinute));
				// The net time per piece is a plain division with no Fremdleistung adjustment: 120
				// at quantity 10 gives 12.
				if(dlzBrutto.Wert > 0 && staffel.MengeAb.Wert > 0)
				{
					dlzBrutto.Wert		/= staffel.MengeAb.Wert;
					lvItem.SubItems[chStückzeitN.Index].Text			= WertEinheit.Time2String(dlzBrutto, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
				}
				else
				{
					lvItem.SubItems[chStückzeitN.Index].Text			= "-";
				}
        
				// Keeps the tier on its row, so code that works with the selected rows can get
				// back to its data.
				lvItem.Tag = staffel;
				lvStaffelung.Items.Add(lvItem);
			}

			// Runs after all rows are added, so the tiers end up ordered by their starting
			// quantity.
			lvStaffelung.SortBy(this.chMengeKalkulierte.Index, true);
		}

		/// <summary>
		/// Löscht die Übersicht
		/// </summary>
		public void Clear()
		{
			// Removes only the rows; the stored calculation stays set until the next Init.
			this.lvStaffelung.Items.Clear();
		}
		#endregion
		#endregion

		#region Vom Windows.Forms-Designer generierter Code
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lvStaffelung = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chMengeKalkulierte = new System.Windows.Forms.ColumnHeader();
            this.chKostenStückOhne = new System.Windows.Forms.ColumnHeader();
            this.chKostenStückMit = new System.Windows.Forms.ColumnHeader();
            this.chKostenGesamtOhne = new System.Windows.Forms.ColumnHeader();
            this.chKostenGesamtMit = new System.Windows.Forms.ColumnHeader();
            this.chKostenMaterialGesamtOhne = new System.Windows.Forms.ColumnHeader();
            this.chKostenLohnGesamtOhne = new System.Windows.Forms.ColumnHeader();
            this.chKostenMaschineGesamtOhne = new System.Windows.Forms.ColumnHeader();
            this.chKostenFremdleistungGesamtOhne = new System.Windows.Forms.ColumnHeader();
            this.chDurchlaufzeit = new System.Windows.Forms.ColumnHeader();
            this.chStückzeit = new System.Windows.Forms.ColumnHeader();
            this.chStückzeitN = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lvStaffelung);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(816, 512);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "kalkulierte Staffeln";
            // 
            // lvStaffelung
            // 
            this.lvStaffelung.AllowColumnReorder = true;
            this.lvStaffelung.BackColor = System.Drawing.Color.Beige;
            this.lvStaffelung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMengeKalkulierte,
            this.chKostenStückOhne,
            this.chKostenStückMit,
            this.chKostenGesamtOhne,
            this.chKostenGesamtMit,
            this.chKostenMaterialGesamtOhne,
            this.chKostenLohnGesamtOhne,
            this.chKostenMaschineGesamtOhne,
            this.chKostenFremdleistungGesamtOhne,
            this.chDurchlaufzeit,
            this.chStückzeit,
            this.chStückzeitN});
            this.lvStaffelung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvStaffelung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvStaffelung.FullRowSelect = true;
            this.lvStaffelung.GridLines = true;
            this.lvStaffelung.HideSelection = false;
            this.lvStaffelung.Location = new System.Drawing.Point(3, 17);
            this.lvStaffelung.Name = "lvStaffelung";
            this.lvStaffelung.Protected = true;
            this.lvStaffelung.Size = new System.Drawing.Size(810, 492);
            this.lvStaffelung.TabIndex = 2;
            this.lvStaffelung.UseCompatibleStateImageBehavior = false;
            this.lvStaffelung.View = System.Windows.Forms.View.Details;
            // 
            // chMengeKalkulierte
            // 
            this.chMengeKalkulierte.Text = "Menge";
            this.chMengeKalkulierte.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMengeKalkulierte.Width = 111;
            // 
            // chKostenStückOhne
            // 
            this.chKostenStückOhne.Text = "Stückkosten ohne Faktoren";
            this.chKostenStückOhne.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostenStückOhne.Width = 164;
            // 
            // chKostenStückMit
            // 
            this.chKostenStückMit.Text = "Stückkosten mit Faktoren";
            this.chKostenStückMit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostenStückMit.Width = 156;
            // 
            // chKostenGesamtOhne
            // 
            this.chKostenGesamtOhne.Text = "Gesamtkosten ohne Faktoren";
            this.chKostenGesamtOhne.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostenGesamtOhne.Width = 160;
            // 
            // chKostenGesamtMit
            // 
            this.chKostenGesamtMit.Text = "Gesamtkosten mit Faktoren";
            this.chKostenGesamtMit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostenGesamtMit.Width = 110;
            // 
            // chKostenMaterialGesamtOhne
            // 
            this.chKostenMaterialGesamtOhne.Text = "Materialgesamtkosten ohne Faktoren";
            this.chKostenMaterialGesamtOhne.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostenMaterialGesamtOhne.Width = 139;
            // 
            // chKostenLohnGesamtOhne
            // 
            this.chKostenLohnGesamtOhne.Text = "Lohngesamtkosten ohne Faktoren";
            this.chKostenLohnGesamtOhne.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostenLohnGesamtOhne.Width = 136;
            // 
            // chKostenMaschineGesamtOhne
            // 
            this.chKostenMaschineGesamtOhne.Text = "Maschinengesamtkosten ohne Faktoren";
            this.chKostenMaschineGesamtOhne.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostenMaschineGesamtOhne.Width = 134;
            // 
            // chKostenFremdleistungGesamtOhne
            // 
            this.chKostenFremdleistungGesamtOhne.Text = "Fremdleistunggesamtkosten ohne Faktoren";
            this.chKostenFremdleistungGesamtOhne.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostenFremdleistungGesamtOhne.Width = 111;
            // 
            // chDurchlaufzeit
            // 
            this.chDurchlaufzeit.Text = "DLZ brutto";
            this.chDurchlaufzeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chStückzeit
            // 
            this.chStückzeit.Text = "Stückzeit brutto";
            this.chStückzeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chStückzeitN
            // 
            this.chStückzeitN.Text = "Stückzeit netto";
            this.chStückzeitN.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // KalkulationStaffelErgebnisControl
            // 
            this.Controls.Add(this.groupBox1);
            this.Name = "KalkulationStaffelErgebnisControl";
            this.Size = new System.Drawing.Size(816, 512);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
