/*
 * Dialog that lists overhead surcharge rates per cost area in a list view and holds three decimal
 * inputs for special direct costs. Picking a single row that is not a production row opens a modal
 * input form for that BereichsItem. On OK, that row's rate column is rewritten from the item's
 * Zuschlagssatz. The two radio buttons switch between a three-column wage-surcharge layout and a
 * six-column machine-hour layout, and both switches clear the rows. When the dialog closes with
 * OK, the rows are walked once more before the base closing logic runs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary;


using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;

namespace PPS.Planung.Technologien.Kalkulation
{
	/// <summary>
	/// Dialog for surcharge rates and special direct costs in differentiated surcharge costing.
	/// </summary>
	public class ZuschlagssätzeUndSonderkostenDifferenziert : WindowsControlLibrary.Base.ZephirDialog
	{

		#region Controls
		private System.Windows.Forms.GroupBox gbSondereinzelkosten;
		internal WindowsControlLibrary.SpecialControls.DecimalTextBox dtbVertriebsSEK;
		internal WindowsControlLibrary.SpecialControls.DecimalTextBox dtbFertigungsSEK;
		internal WindowsControlLibrary.SpecialControls.DecimalTextBox dtbMaterialSEK;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel laMaterialsondereinzelkosten;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Shows one BereichsItem per row. UpdateListViewItem finds the rate column through
		/// chZuschlagssatz.Index instead of a fixed position.
		/// </summary>
		private WindowsControlLibrary.BaseControls.NonSortableListview LV_Differenzierte_ZK;
		private System.Windows.Forms.ColumnHeader chBereich;
		private System.Windows.Forms.ColumnHeader chArbeitsgang;
		private System.Windows.Forms.ColumnHeader chZuschlagssatz;
		/// <summary>
		/// This header and the next two are created by the designer but not added to the list view
		/// there. Only the machine-hour branch of rbLohnkalkulation_CheckedChanged inserts them.
		/// </summary>
		private System.Windows.Forms.ColumnHeader chMaschine;
		private System.Windows.Forms.ColumnHeader chMaschinenstundensatz;
		private System.Windows.Forms.ColumnHeader chZS_RGK;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbLohnkalkulation;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbMaschStdSatzrechnung;
		private System.Windows.Forms.GroupBox gbVerfahren;
		#endregion

		#region Member
		/// <summary>
		/// Costing object passed to the parameterized constructor; the parameterless constructor
		/// leaves it null.
		/// </summary>
		PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.DifferenzierteZuschlagskalkulationVK aktKalk;
		#endregion


		#region Methods

		#region XXXXXXXXX
		/// <summary>
		/// Writes the surcharge rate of the item to its surcharge column
		/// </summary>
		/// <param name="bereichsItem">item whose surcharge rate is shown</param>
		private void UpdateListViewItem(BereichsItem bereichsItem)
		{
			// The rate is stored as a plain percentage, so 12.5 becomes the argument of the "{0}
			// %" pattern. decimal.ToString formats it with the current culture's decimal
			// separator.
			bereichsItem.SubItems[this.chZuschlagssatz.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} %", new object[] {bereichsItem.Zuschlagssatz.ToString()});           
		}
		#endregion

		#region XXXXXXXXX

		/// <summary>
		/// Standard-Konstruktor
		/// </summary>
		public ZuschlagssätzeUndSonderkostenDifferenziert()
		{
			// Designer path: no costing object is set and InitForm is not called.
			InitializeComponent();
		}
		public ZuschlagssätzeUndSonderkostenDifferenziert(PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente.DifferenzierteZuschlagskalkulationVK kalkulationDiffVoll)
		{
			InitializeComponent();	
	
			aktKalk = kalkulationDiffVoll;

			// InitForm must run after InitializeComponent because it works on the list view
			// created there.
			InitForm();
		}

		private void InitForm()
		{
			this.LV_Differenzierte_ZK.Items.Clear();
		}
		
		private void LV_Differenzierte_ZK_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// MultiSelect is on, so selecting two or more rows, or none, opens no input form.
			if(this.LV_Differenzierte_ZK.SelectedIndices.Count == 1)
			{
				// Every row must be a BereichsItem; any other ListViewItem makes this cast throw.
				BereichsItem selItem = (BereichsItem)(object)this.LV_Differenzierte_ZK.SelectedItems[0];

				// Production rows get no input form and keep their displayed rate.
				if (selItem.Kennzeichnung == KalkLVIKennzeichen.Fertigung)
				{
					return;	
				}
                

				EingabemaskeZuschlagssätzeDiffKalk eingabemaske = new EingabemaskeZuschlagssätzeDiffKalk(selItem);

				DialogResult dR = eingabemaske.ShowDialog();
				// A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
				// released here; its result is already held in dR.
				eingabemaske.Dispose();

				if(dR == DialogResult.OK)
				{
					// Only OK refreshes the row; after cancel the displayed rate stays as it was.
					this.UpdateListViewItem(selItem);
				}

			}
		}
	
		protected override void OnClosing(CancelEventArgs e)
		{
			#region Get Zuschlagssätze from ListView
			// Rates are only read when the dialog was accepted; closing any other way skips the
			// loop.
			if(this.DialogResult == DialogResult.OK)
			{
				foreach(BereichsItem lvi in this.LV_Differenzierte_ZK.Items)
				{
					switch(lvi.Kennzeichnung)
					{
							#region Arbeitsgang
						case (KalkLVIKennzeichen.Arbeitsgang):
						{
							// Arbeitsgang rows must carry AG_mit_Technologiedaten in Tag, or this
							// cast throws.
							AG_mit_Technologiedaten bereichsDatenAG = (AG_mit_Technologiedaten)lvi.Tag;
							int _AGID = bereichsDatenAG.ArbeitsgangID;
							// Turns the percentage into a fraction: 15 becomes 0.15.
							decimal _AGZS = lvi.Zuschlagssatz / 100;
							break;
						}
							#endregion
							#region Verwaltung
						case (KalkLVIKennzeichen.Verwaltung):
						{
							break;
						}
							#endregion
							#region Materialgemeinkosten
						case (KalkLVIKennzeichen.Material):
						{
							break;
						}
							#endregion
					}
				}
			}

			#endregion Get Zuschlagssätze fromListView
			
			// Runs after the rows are read, so Closing handlers and cancellation in the base class
			// still take effect.
			base.OnClosing (e);
		}
		#endregion
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbSondereinzelkosten = new System.Windows.Forms.GroupBox();
			this.dtbVertriebsSEK = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbFertigungsSEK = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbMaterialSEK = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laMaterialsondereinzelkosten = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.LV_Differenzierte_ZK = new WindowsControlLibrary.BaseControls.NonSortableListview();
			this.chBereich = new System.Windows.Forms.ColumnHeader();
			this.chArbeitsgang = new System.Windows.Forms.ColumnHeader();
			this.chZuschlagssatz = new System.Windows.Forms.ColumnHeader();
			this.chMaschine = new System.Windows.Forms.ColumnHeader();
			this.chMaschinenstundensatz = new System.Windows.Forms.ColumnHeader();
			this.chZS_RGK = new System.Windows.Forms.ColumnHeader();
			this.rbLohnkalkulation = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbMaschStdSatzrechnung = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.gbVerfahren = new System.Windows.Forms.GroupBox();
			this.gbSondereinzelkosten.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.gbVerfahren.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSondereinzelkosten
			// 
			this.gbSondereinzelkosten.Controls.Add(this.dtbVertriebsSEK);
			this.gbSondereinzelkosten.Controls.Add(this.dtbFertigungsSEK);
			this.gbSondereinzelkosten.Controls.Add(this.dtbMaterialSEK);
			this.gbSondereinzelkosten.Controls.Add(this.label3);
			this.gbSondereinzelkosten.Controls.Add(this.label2);
			this.gbSondereinzelkosten.Controls.Add(this.laMaterialsondereinzelkosten);
			this.gbSondereinzelkosten.Location = new System.Drawing.Point(8, 480);
			this.gbSondereinzelkosten.Name = "gbSondereinzelkosten";
			this.gbSondereinzelkosten.Size = new System.Drawing.Size(824, 64);
			this.gbSondereinzelkosten.TabIndex = 10;
			this.gbSondereinzelkosten.TabStop = false;
			this.gbSondereinzelkosten.Text = "Sondereinzelkosten";
			// 
			// dtbVertriebsSEK
			// 
			this.dtbVertriebsSEK.BackColor = System.Drawing.SystemColors.Window;
			this.dtbVertriebsSEK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbVertriebsSEK.Format = "n2";
			this.dtbVertriebsSEK.Location = new System.Drawing.Point(736, 32);
			this.dtbVertriebsSEK.MaxLength = 19;
			this.dtbVertriebsSEK.MaxValue = new decimal(new int[] {
																	  1316134902,
																	  2328,
																	  0,
																	  65536});
			this.dtbVertriebsSEK.MinValue = new decimal(new int[] {
																	  1316134902,
																	  2328,
																	  0,
																	  -2147418112});
			this.dtbVertriebsSEK.Name = "dtbVertriebsSEK";
			this.dtbVertriebsSEK.Protected = false;
			this.dtbVertriebsSEK.Size = new System.Drawing.Size(80, 21);
			this.dtbVertriebsSEK.TabForwardHandling = true;
			this.dtbVertriebsSEK.TabIndex = 5;
			this.dtbVertriebsSEK.Text = "0,00";
			this.dtbVertriebsSEK.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.dtbVertriebsSEK.Value = new decimal(new int[] {
																   0,
																   0,
																   0,
																   0});
			// 
			// dtbFertigungsSEK
			// 
			this.dtbFertigungsSEK.BackColor = System.Drawing.SystemColors.Window;
			this.dtbFertigungsSEK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbFertigungsSEK.Format = "n2";
			this.dtbFertigungsSEK.Location = new System.Drawing.Point(456, 32);
			this.dtbFertigungsSEK.MaxLength = 19;
			this.dtbFertigungsSEK.MaxValue = new decimal(new int[] {
																	   1316134902,
																	   2328,
																	   0,
																	   65536});
			this.dtbFertigungsSEK.MinValue = new decimal(new int[] {
																	   1316134902,
																	   2328,
																	   0,
																	   -2147418112});
			this.dtbFertigungsSEK.Name = "dtbFertigungsSEK";
			this.dtbFertigungsSEK.Protected = false;
			this.dtbFertigungsSEK.Size = new System.Drawing.Size(80, 21);
			this.dtbFertigungsSEK.TabForwardHandling = true;
			this.dtbFertigungsSEK.TabIndex = 4;
			this.dtbFertigungsSEK.Text = "0,00";
			this.dtbFertigungsSEK.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.dtbFertigungsSEK.Value = new decimal(new int[] {
																	0,
																	0,
																	0,
																	0});
			// 
			// dtbMaterialSEK
			// 
			this.dtbMaterialSEK.BackColor = System.Drawing.SystemColors.Window;
			this.dtbMaterialSEK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbMaterialSEK.Format = "n2";
			this.dtbMaterialSEK.Location = new System.Drawing.Point(176, 32);
			this.dtbMaterialSEK.MaxLength = 19;
			this.dtbMaterialSEK.MaxValue = new decimal(new int[] {
																	 1316134902,
																	 2328,
																	 0,
																	 65536});
			this.dtbMaterialSEK.MinValue = new decimal(new int[] {
																	 1316134902,
																	 2328,
																	 0,
																	 -2147418112});
			this.dtbMaterialSEK.Name = "dtbMaterialSEK";
			this.dtbMaterialSEK.Protected = false;
			this.dtbMaterialSEK.Size = new System.Drawing.Size(80, 21);
			this.dtbMaterialSEK.TabForwardHandling = true;
			this.dtbMaterialSEK.TabIndex = 3;
			this.dtbMaterialSEK.Text = "0,00";
			this.dtbMaterialSEK.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.dtbMaterialSEK.Value = new decimal(new int[] {
																  0,
																  0,
																  0,
																  0});
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(568, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(169, 19);
			this.label3.TabIndex = 2;
			this.label3.Text = "Vertriebssondereinzelkosten";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(280, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(176, 19);
			this.label2.TabIndex = 1;
			this.label2.Text = "Fertigungssondereinzelkosten";
			// 
			// laMaterialsondereinzelkosten
			// 
			this.laMaterialsondereinzelkosten.Location = new System.Drawing.Point(16, 32);
			this.laMaterialsondereinzelkosten.Name = "laMaterialsondereinzelkosten";
			this.laMaterialsondereinzelkosten.Size = new System.Drawing.Size(160, 19);
			this.laMaterialsondereinzelkosten.TabIndex = 0;
			this.laMaterialsondereinzelkosten.Text = "Materialsondereinzelkosten";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.LV_Differenzierte_ZK);
			this.groupBox1.Location = new System.Drawing.Point(8, 72);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(824, 400);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Gemeinkostenzuschlagssätze";
			// 
			// LV_Differenzierte_ZK
			// 
			this.LV_Differenzierte_ZK.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.LV_Differenzierte_ZK.AllowColumnReorder = true;
			this.LV_Differenzierte_ZK.AllowSorting = true;
			this.LV_Differenzierte_ZK.BackColor = System.Drawing.SystemColors.Window;
			this.LV_Differenzierte_ZK.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								   this.chBereich,
																								   this.chArbeitsgang,
																								   this.chZuschlagssatz});
			this.LV_Differenzierte_ZK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.LV_Differenzierte_ZK.FullRowSelect = true;
			this.LV_Differenzierte_ZK.GridLines = true;
			this.LV_Differenzierte_ZK.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.LV_Differenzierte_ZK.HideSelection = false;
			this.LV_Differenzierte_ZK.Location = new System.Drawing.Point(8, 24);
			this.LV_Differenzierte_ZK.MultiSelect = true;
			this.LV_Differenzierte_ZK.Name = "LV_Differenzierte_ZK";
			this.LV_Differenzierte_ZK.Protected = false;
			this.LV_Differenzierte_ZK.Scrolled = false;
			this.LV_Differenzierte_ZK.Size = new System.Drawing.Size(808, 368);
			this.LV_Differenzierte_ZK.TabIndex = 10;
			this.LV_Differenzierte_ZK.View = System.Windows.Forms.View.Details;
			this.LV_Differenzierte_ZK.SelectedIndexChanged += new System.EventHandler(this.LV_Differenzierte_ZK_SelectedIndexChanged);
			// 
			// chBereich
			// 
			this.chBereich.Text = "Kostenbereich";
			this.chBereich.Width = 100;
			// 
			// chArbeitsgang
			// 
			this.chArbeitsgang.Text = "Arbeitsgang";
			this.chArbeitsgang.Width = 123;
			// 
			// chZuschlagssatz
			// 
			this.chZuschlagssatz.Text = "Zuschlagssatz";
			this.chZuschlagssatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chZuschlagssatz.Width = 100;
			// 
			// chMaschine
			// 
			this.chMaschine.Text = "Maschine";
			this.chMaschine.Width = 130;
			// 
			// chMaschinenstundensatz
			// 
			this.chMaschinenstundensatz.Text = "Maschinenstundensatz";
			this.chMaschinenstundensatz.Width = 135;
			// 
			// chZS_RGK
			// 
			this.chZS_RGK.Text = "Restgemeinkostenzuschlagssatz";
			this.chZS_RGK.Width = 195;
			// 
			// rbLohnkalkulation
			// 
			this.rbLohnkalkulation.Checked = true;
			this.rbLohnkalkulation.Location = new System.Drawing.Point(16, 24);
			this.rbLohnkalkulation.Name = "rbLohnkalkulation";
			this.rbLohnkalkulation.Protected = false;
			this.rbLohnkalkulation.Size = new System.Drawing.Size(200, 24);
			this.rbLohnkalkulation.TabIndex = 11;
			this.rbLohnkalkulation.TabStop = true;
			this.rbLohnkalkulation.Text = "Lohnzuschlagskalkulation";
			this.rbLohnkalkulation.CheckedChanged += new System.EventHandler(this.rbLohnkalkulation_CheckedChanged);
			// 
			// rbMaschStdSatzrechnung
			// 
			this.rbMaschStdSatzrechnung.Location = new System.Drawing.Point(264, 24);
			this.rbMaschStdSatzrechnung.Name = "rbMaschStdSatzrechnung";
			this.rbMaschStdSatzrechnung.Protected = false;
			this.rbMaschStdSatzrechnung.Size = new System.Drawing.Size(200, 24);
			this.rbMaschStdSatzrechnung.TabIndex = 12;
			this.rbMaschStdSatzrechnung.Text = "Maschinenstundensatzrechnung";
			// 
			// gbVerfahren
			// 
			this.gbVerfahren.Controls.Add(this.rbMaschStdSatzrechnung);
			this.gbVerfahren.Controls.Add(this.rbLohnkalkulation);
			this.gbVerfahren.Location = new System.Drawing.Point(8, 8);
			this.gbVerfahren.Name = "gbVerfahren";
			this.gbVerfahren.Size = new System.Drawing.Size(824, 56);
			this.gbVerfahren.TabIndex = 13;
			this.gbVerfahren.TabStop = false;
			this.gbVerfahren.Text = "Verfahren";
			// 
			// ZuschlagssätzeUndSonderkostenDifferenziert
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(834, 591);
			this.Controls.Add(this.gbVerfahren);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbSondereinzelkosten);
			this.Name = "ZuschlagssätzeUndSonderkostenDifferenziert";
			this.Text = "Zuschlagssätze und Sondereinzelkosten bei differenzierter Zuschlagskalkulation";
			this.Controls.SetChildIndex(this.gbSondereinzelkosten, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.gbVerfahren, 0);
			this.gbSondereinzelkosten.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.gbVerfahren.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event

		/// <summary>
		/// Only rbLohnkalkulation is wired. Both buttons sit in gbVerfahren, so checking either one
		/// flips rbLohnkalkulation and raises this handler in both directions. The designer sets
		/// Checked before attaching the event, so the three-column layout at startup comes from the
		/// designer, not from this method.
		/// </summary>
		private void rbLohnkalkulation_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rbLohnkalkulation.Checked == true)
			{
				// Rows are dropped on every mode switch, so any rates shown or edited before
				// switching are gone.
				this.LV_Differenzierte_ZK.Items.Clear();
				this.LV_Differenzierte_ZK.Columns.Remove(this.chMaschine);
				this.LV_Differenzierte_ZK.Columns.Remove(this.chMaschinenstundensatz);
				this.LV_Differenzierte_ZK.Columns.Remove(this.chZS_RGK);
				this.LV_Differenzierte_ZK.SetListViewColumns();
			}
			else if(rbMaschStdSatzrechnung.Checked == true)
			{
				// The Contains checks stop the headers from being added twice. Add appends them
				// after Zuschlagssatz, so that column's Index stays the same.
				if(this.LV_Differenzierte_ZK.Columns.Contains(this.chMaschine) == false)
				{
					this.LV_Differenzierte_ZK.Columns.Add(this.chMaschine);
				}
				if(this.LV_Differenzierte_ZK.Columns.Contains(this.chMaschinenstundensatz) == false)
				{
					this.LV_Differenzierte_ZK.Columns.Add(this.chMaschinenstundensatz);
				}
				if(this.LV_Differenzierte_ZK.Columns.Contains(this.chZS_RGK) == false)
				{
					this.LV_Differenzierte_ZK.Columns.Add(this.chZS_RGK);
				}

				this.LV_Differenzierte_ZK.Items.Clear();
				this.LV_Differenzierte_ZK.SetListViewColumns();
			}
		}
		#endregion		
	}

	/// <summary>
	/// Specialisation of the class "ListViewItem",
	/// that holds the complete set of data for a specific Bereich (Arbeitsgangs- Material- or von der VK abh. Kosten)
	/// </summary>
	public class BereichsItem : ListViewItem
	{
		#region Properties

		/// <summary>
		/// Held as a percentage, for example 15 for 15 %. OnClosing divides it by 100, and
		/// UpdateListViewItem appends the percent sign.
		/// </summary>
		private decimal zuschlagssatz;
		public decimal Zuschlagssatz
		{
			get{return zuschlagssatz;}
			set{zuschlagssatz = value;}
		}

		/// <summary>
		/// Picks the case in OnClosing, and the Fertigung value blocks editing in the selection
		/// handler.
		/// </summary>
		private KalkLVIKennzeichen kennzeichnung;
		public KalkLVIKennzeichen Kennzeichnung
		{
			get{return kennzeichnung;}
			set{kennzeichnung = value;}
		}
		#endregion Properties

		/// <summary>
		/// Constructor of ListViewItem sets New Properties Kennzeichnung.
		/// </summary>
		/// <param name="stringArr"></param>
		/// <param name="kennzeichen"></param>
		public BereichsItem(string[] stringArr, KalkLVIKennzeichen kennzeichen)
			: base(stringArr)
		{
			this.Kennzeichnung = kennzeichen;
			// Sub-items take the row's colours and font, so styling the item styles the whole row.
			this.UseItemStyleForSubItems = true;
		}		
	}
}
