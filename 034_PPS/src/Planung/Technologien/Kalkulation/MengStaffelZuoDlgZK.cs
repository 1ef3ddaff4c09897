/*
 * Dialog for building a quantity scale from a minimum, a maximum, a step width and a number of
 * steps. Its four TextChanged handlers keep the step width and step count consistent with each
 * other, refill schrittweitenCollection and redraw the list view. Boolean guard flags keep the
 * handlers from triggering one another while a handler writes to another box. When the dialog
 * closes with OK, it ties the maximum to the technology's current lot-size unit and hands the
 * selection data and the steps to Kalkulationssteuerung.KalkulationVorbereiten. The returned
 * collection is then available through KalkMengStaffelCollection.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using PPS.Planung.Technologien.Kalkulation2;
using PPS.Planung.Technologien.Kalkulation2.Anwendungsfallsteuerung;
using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;
using PPS.Planung.Technologien.Kalkulation2.Dialogsteuerung;
using PPS.Planung.Technologien.Kalkulation2.Collections;
using PPS.Enumerations;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;


namespace PPS.Planung.Technologien.Kalkulation
{
	public class MengStaffelZuoDlgZK : ZephirBaseDialog
	{
		private ZephirButton buOK;
		private ZephirButton buAbbrechen;
		private System.Windows.Forms.GroupBox groupBox1;
		private ZephirLabel label1;
		private DecimalTextBox tbMaximalmenge;
		private ZephirLabel label2;
		private ZephirLabel label3;
		private DecimalTextBox tbSchrittweite;
		private DecimalTextBox tbAnzahlSchritte;
		private ZephirListView zephirListView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		/// <summary>
		/// Holds the steps computed from the minimum, step width and maximum; the text-box handlers
		/// refill it and OnClosing passes it to the calculation on OK.
		/// </summary>
		private Schrittweitencollection schrittweitenCollection = new Schrittweitencollection();
		private Kalkulation2.Collections.KalkMengStaffelCollection kalkMengStaffelCollection = new Kalkulation2.Collections.KalkMengStaffelCollection();
		private KalkMengenStaffel staffel;
		private KalkulationK kalk;
		private WertEinheit menge;
		private Technologie technologie;

		private ZephirLabel label4;
		private DecimalTextBox tbMinimalmenge;
		private Kalkulationsverfahren kalkulationsverfahren;
		private KalkBasis kalkBasis;
		/// <summary>
		/// Re-entry guards, one per input box: a handler sets its own flag while it writes to other
		/// boxes, so their TextChanged handlers see a set flag and return instead of recalculating
		/// in turn.
		/// </summary>
		private bool minimalmengeInput = false;
		private bool maximalmengeInput = false;
		private bool schrittweiteInput = false;
		private bool anzahlSchritteInput = false;

		///<summary>
		///Erforderliche Designervariable.
		///</summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The selection parameters are stored before the controls are built, because OnClosing
		/// later needs technologie, kalkulationsverfahren and kalkBasis.
		/// </summary>
		public MengStaffelZuoDlgZK(Kalkulationsverfahren kalkulationsverfahren,
			KalkBasis kalkBasis, Technologie technologie)
		{
			this.kalkulationsverfahren = kalkulationsverfahren;
			this.kalkBasis = kalkBasis;
			this.technologie = technologie;
			InitializeComponent();
			Init();
		}

		public KalkulationK Kalk
		{
			get { return kalk; }
			set { kalk = value; }
		}

		/// <summary>
		/// After an OK close this holds the collection returned by
		/// Kalkulationssteuerung.KalkulationVorbereiten; otherwise it holds the empty collection
		/// created with the field, or whatever a caller assigned.
		/// </summary>
		public Kalkulation2.Collections.KalkMengStaffelCollection KalkMengStaffelCollection
		{
			get { return kalkMengStaffelCollection; }
			set { kalkMengStaffelCollection = value; }
		}

		private void Init()
		{
			if (DesignMode)
				return;
		}

		private void MaskeLaden()
		{
			if (staffel != null)
			{
				tbMaximalmenge.Value = staffel.MengeAb.Wert;
			}
		}

		#region OnClosing
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Only an OK result, which the Kalkulieren button sets, triggers the calculation;
			// Cancel closes without touching the result collection.
			if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				// The maximum quantity is tied to the technology's current lot-size unit and kept
				// in menge.
				Einheit losEinheit = technologie.Losgröße.AktEinheit;
				WertEinheit staffelMenge = new WertEinheit(tbMaximalmenge.Value, losEinheit);
				this.menge = staffelMenge;

				Auswahldaten auswahldaten = new Auswahldaten();
				auswahldaten.Kalkulationsverfahren = kalkulationsverfahren;
				auswahldaten.Kalkulationsbasis = kalkBasis;
				// This runs before base.OnClosing raises the Closing event, so subscribers to that
				// event already see the new collection.
				kalkMengStaffelCollection = Kalkulationssteuerung.KalkulationVorbereiten(auswahldaten, technologie, this.schrittweitenCollection);
			}

			base.OnClosing (e);
		}
		#endregion

		#region Dispose
		// Die verwendeten Ressourcen bereinigen.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		/// <summary>
		/// Rebuilds the list from scratch, one row per Staffelmenge with its step number and
		/// quantity in default ToString form; an empty collection leaves the list empty.
		/// </summary>
		private void listViewFüllen(Schrittweitencollection schrittweitenCollection)
		{
			if (this.zephirListView1.Items.Count > 0)
			{
				this.zephirListView1.Items.Clear();
			}

			foreach (Staffelmenge staffelmenge in schrittweitenCollection)
			{
				System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[]{"",""});
				lvi.SubItems[0].Text = staffelmenge.Schritt.ToString();
				lvi.SubItems[1].Text = staffelmenge.Menge.ToString();
				this.zephirListView1.Items.Add(lvi);
			}
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.buOK = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buAbbrechen = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbMinimalmenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbAnzahlSchritte = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbSchrittweite = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbMaximalmenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirListView1 = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(56, 376);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(80, 25);
			this.buOK.TabIndex = 2;
			this.buOK.Text = "Kalkulieren";
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(144, 376);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(80, 25);
			this.buAbbrechen.TabIndex = 3;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbMinimalmenge);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.tbAnzahlSchritte);
			this.groupBox1.Controls.Add(this.tbSchrittweite);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.tbMaximalmenge);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(8, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(224, 144);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// tbMinimalmenge
			// 
			this.tbMinimalmenge.BackColor = System.Drawing.SystemColors.Window;
			this.tbMinimalmenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMinimalmenge.Format = "n4";
			this.tbMinimalmenge.Location = new System.Drawing.Point(136, 16);
			this.tbMinimalmenge.MaxValue = new decimal(new int[] {
																	 1316134902,
																	 2328,
																	 0,
																	 65536});
			this.tbMinimalmenge.MinValue = new decimal(new int[] {
																	 1316134902,
																	 2328,
																	 0,
																	 -2147418112});
			this.tbMinimalmenge.Name = "tbMinimalmenge";
			this.tbMinimalmenge.Size = new System.Drawing.Size(80, 21);
			this.tbMinimalmenge.TabIndex = 1;
			this.tbMinimalmenge.Value = new decimal(new int[] {
																  0,
																  0,
																  0,
																  0});
			this.tbMinimalmenge.TextChanged += new System.EventHandler(this.tbMinimalmenge_TextChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 17);
			this.label4.TabIndex = 0;
			this.label4.Text = "Minimalmenge:";
			// 
			// tbAnzahlSchritte
			// 
			this.tbAnzahlSchritte.BackColor = System.Drawing.SystemColors.Window;
			this.tbAnzahlSchritte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnzahlSchritte.Format = "n4";
			this.tbAnzahlSchritte.Location = new System.Drawing.Point(136, 112);
			this.tbAnzahlSchritte.MaxValue = new decimal(new int[] {
																	   1316134902,
																	   2328,
																	   0,
																	   65536});
			this.tbAnzahlSchritte.MinValue = new decimal(new int[] {
																	   1316134902,
																	   2328,
																	   0,
																	   -2147418112});
			this.tbAnzahlSchritte.Name = "tbAnzahlSchritte";
			this.tbAnzahlSchritte.Size = new System.Drawing.Size(80, 21);
			this.tbAnzahlSchritte.TabIndex = 7;
			this.tbAnzahlSchritte.Value = new decimal(new int[] {
																	0,
																	0,
																	0,
																	0});
			this.tbAnzahlSchritte.TextChanged += new System.EventHandler(this.tbAnzahlSchritte_TextChanged);
			// 
			// tbSchrittweite
			// 
			this.tbSchrittweite.BackColor = System.Drawing.SystemColors.Window;
			this.tbSchrittweite.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSchrittweite.Format = "n4";
			this.tbSchrittweite.Location = new System.Drawing.Point(136, 80);
			this.tbSchrittweite.MaxValue = new decimal(new int[] {
																	 1316134902,
																	 2328,
																	 0,
																	 65536});
			this.tbSchrittweite.MinValue = new decimal(new int[] {
																	 1316134902,
																	 2328,
																	 0,
																	 -2147418112});
			this.tbSchrittweite.Name = "tbSchrittweite";
			this.tbSchrittweite.Size = new System.Drawing.Size(80, 21);
			this.tbSchrittweite.TabIndex = 5;
			this.tbSchrittweite.Value = new decimal(new int[] {
																  0,
																  0,
																  0,
																  0});
			this.tbSchrittweite.TextChanged += new System.EventHandler(this.tbSchrittweite_TextChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 112);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 23);
			this.label3.TabIndex = 6;
			this.label3.Text = "Anzahl der Schritte:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 23);
			this.label2.TabIndex = 4;
			this.label2.Text = "Schrittweite:";
			// 
			// tbMaximalmenge
			// 
			this.tbMaximalmenge.BackColor = System.Drawing.SystemColors.Window;
			this.tbMaximalmenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMaximalmenge.Format = "n4";
			this.tbMaximalmenge.Location = new System.Drawing.Point(136, 48);
			this.tbMaximalmenge.MaxValue = new decimal(new int[] {
																	 1316134902,
																	 2328,
																	 0,
																	 65536});
			this.tbMaximalmenge.MinValue = new decimal(new int[] {
																	 1316134902,
																	 2328,
																	 0,
																	 -2147418112});
			this.tbMaximalmenge.Name = "tbMaximalmenge";
			this.tbMaximalmenge.Size = new System.Drawing.Size(80, 21);
			this.tbMaximalmenge.TabIndex = 3;
			this.tbMaximalmenge.Value = new decimal(new int[] {
																  0,
																  0,
																  0,
																  0});
			this.tbMaximalmenge.TextChanged += new System.EventHandler(this.tbMaximalmenge_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 17);
			this.label1.TabIndex = 2;
			this.label1.Text = "Maximalmenge:";
			// 
			// zephirListView1
			// 
			this.zephirListView1.AllowColumnReorder = true;
			this.zephirListView1.BackColor = System.Drawing.SystemColors.Window;
			this.zephirListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.columnHeader1,
																							  this.columnHeader2});
			this.zephirListView1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.zephirListView1.FullRowSelect = true;
			this.zephirListView1.GridLines = true;
			this.zephirListView1.HideSelection = false;
			this.zephirListView1.Location = new System.Drawing.Point(8, 152);
			this.zephirListView1.Name = "zephirListView1";
			this.zephirListView1.Protected = false;
			this.zephirListView1.Size = new System.Drawing.Size(224, 216);
			this.zephirListView1.TabIndex = 1;
			this.zephirListView1.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Nummer";
			this.columnHeader1.Width = 90;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Staffelmenge";
			this.columnHeader2.Width = 130;
			// 
			// MengStaffelZuoDlgZK
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(242, 407);
			this.Controls.Add(this.zephirListView1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.buAbbrechen);
			this.Name = "MengStaffelZuoDlgZK";
			this.Text = "Neue Staffel hinzufügen";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void tbMinimalmenge_TextChanged(object sender, System.EventArgs e)
		{
			if (schrittweiteInput || anzahlSchritteInput || maximalmengeInput)
			{
				return;
			}

			minimalmengeInput = true;
			// Example: minimum 0, maximum 100 and step width 25 give 4 steps. Writing
			// tbAnzahlSchritte raises that box's handler, which returns because minimalmengeInput
			// is set.
			if (tbMinimalmenge.Value >= 0
				&& tbMinimalmenge.Value <= tbMaximalmenge.Value
				&& tbSchrittweite.Value > 0)
			{
				tbAnzahlSchritte.Value = (tbMaximalmenge.Value - tbMinimalmenge.Value)/tbSchrittweite.Value;
			}
			else if(tbMinimalmenge.Value == tbMaximalmenge.Value)
			{
				tbSchrittweite.Value = 1;
			}
			// Runs in every case that passes the guard, even when neither branch applied, so the
			// list always reflects the current box values.
			schrittweitenCollection.CollectionFüllen(tbMinimalmenge.Value, tbSchrittweite.Value, tbMaximalmenge.Value);
			
			listViewFüllen(schrittweitenCollection);
			minimalmengeInput = false;
		}

		private void tbMaximalmenge_TextChanged(object sender, System.EventArgs e)
		{
			if (schrittweiteInput || anzahlSchritteInput || minimalmengeInput)
			{
				return;
			}

			maximalmengeInput = true;
			// Same recalculation as for the minimum, except that the minimum is not required to be
			// non-negative here.
			if (tbMinimalmenge.Value <= tbMaximalmenge.Value
				&& tbSchrittweite.Value > 0)
			{
				tbAnzahlSchritte.Value = (tbMaximalmenge.Value - tbMinimalmenge.Value)/tbSchrittweite.Value;
			}
			else if(tbMinimalmenge.Value == tbMaximalmenge.Value)
			{
				tbSchrittweite.Value = 1;
			}
			schrittweitenCollection.CollectionFüllen(tbMinimalmenge.Value, tbSchrittweite.Value, tbMaximalmenge.Value);
			
			listViewFüllen(schrittweitenCollection);
			maximalmengeInput = false;
		}

		private void tbSchrittweite_TextChanged(object sender, System.EventArgs e)
		{
			if (maximalmengeInput || anzahlSchritteInput || minimalmengeInput)
			{
				return;
			}

			schrittweiteInput = true;
			// A step width of zero or less, or a minimum above the maximum, leaves the step count,
			// the collection and the list unchanged.
			if (tbMinimalmenge.Value <= tbMaximalmenge.Value
				&& tbSchrittweite.Value > 0)
			{
				tbAnzahlSchritte.Value = (tbMaximalmenge.Value - tbMinimalmenge.Value)/tbSchrittweite.Value;
				schrittweitenCollection.CollectionFüllen(tbMinimalmenge.Value, tbSchrittweite.Value, tbMaximalmenge.Value);

				listViewFüllen(schrittweitenCollection);
			}
			schrittweiteInput = false;
		}

		private void tbAnzahlSchritte_TextChanged(object sender, System.EventArgs e)
		{
			if (schrittweiteInput || maximalmengeInput || minimalmengeInput)
			{
				return;
			}

			anzahlSchritteInput = true;
			// Derives the step width from the count: minimum 10, maximum 50 and 4 steps give a
			// step width of 10. A count of zero or less changes nothing.
			if (tbMinimalmenge.Value <= tbMaximalmenge.Value
				&& tbAnzahlSchritte.Value > 0)
			{
				tbSchrittweite.Value = (tbMaximalmenge.Value - tbMinimalmenge.Value)/tbAnzahlSchritte.Value;
				schrittweitenCollection.CollectionFüllen(tbMinimalmenge.Value, tbSchrittweite.Value, tbMaximalmenge.Value);
				
				listViewFüllen(schrittweitenCollection);
			}
			anzahlSchritteInput = false;
		}
	}
}
