/*
 * Dialog for editing one building depreciation record (AfA type, validity dates and notes) and its
 * list of stages. The constructor loads the record into the controls, then requests the edit lock
 * and reloads the fields if the lock is granted. Stages are added, edited or deleted through the
 * list's events. Adding or editing opens a GebäudeAfaStufeForm, while deleting acts directly, and
 * the list is rebuilt from the database afterwards. The record's own fields are written back only
 * when the dialog closes with OK, in OnClosing, which also releases the edit lock of a record that
 * is not new.
 */
namespace AnlagenBuchhaltung.AbuEinrichtung
{
using WindowsControlLibrary;
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DatabaseLibrary;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.Misc;
	using WindowsControlLibrary.BaseControls;
	using WindowsControlLibrary.BaseControls.ListViewControl;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.SpecialControls;
	
	public class GebäudeabschreibungForm : ZephirBaseDialog
	{
		/// <summary>
		/// Record shown and saved by this dialog; its ID selects which stages the list shows.
		/// </summary>
		private SonderGebäudeAfa aktSonderGebäudeAfa = null;
		/// <summary>
		/// Stage currently open in the add or edit dialog; replaced by the dialog's
		/// AktGebäudeAfaStufe when that dialog returns OK.
		/// </summary>
		private GebäudeAfaStufe aktGebäudeAfaStufe = null;
		private DB_Connection dbConn = null;
		private User user;
		private System.ComponentModel.IContainer components;

		private FocusableGroupBox gbStufen;
		private EditableListView lvStufenGebaeudeAfa;
		private ZephirButton buOk;
		private ZephirButton buAbbrechen;
		private ColumnHeader chStufe;
		private ColumnHeader chAfaProzent;
		private ColumnHeader chDauer;
		private GroupBox gbGebäudeabschreibung;
		private ZephirLabel laAfaArt;
		private ZephirDatePicker dateGueltigBis;
		private ZephirDatePicker dateGueltigVon;
		private ZephirLabel laGueltigBis1;
		private ZephirLabel laGueltigVon1;
		private ZephirLabel laZusatzangaben1;
		private ZephirRichTextBox riZusatzangaben1;
		private ZephirTextBox tbAfaArt;

		public GebäudeabschreibungForm(SonderGebäudeAfa sonderGebäudeAfa)
		{
			InitializeComponent();

			this.aktSonderGebäudeAfa = sonderGebäudeAfa;
			this.dbConn = User.Current.Datenbankverbindung;
			this.user = User.Current;

			// Fields are filled before the edit lock is requested; Bearbeiten fills them again if
			// the lock is granted.
			this.MaskenLaden();
			this.Bearbeiten();
		}

		/// <summary>
		/// die einzelnen Felder mit Information aus der DB belegen
		/// </summary>
		public void MaskenLaden()
		{
			if (this.aktSonderGebäudeAfa != null)
			{
				this.tbAfaArt.Text = this.aktSonderGebäudeAfa.AfaArt;
				this.riZusatzangaben1.Text = this.aktSonderGebäudeAfa.Zusatzangaben;
				// A date whose day is 1/1/0001 is shown as an empty picker instead of that date.
				dateGueltigVon.ZephirValue = (this.aktSonderGebäudeAfa.DateGültigVon != null && this.aktSonderGebäudeAfa.DateGültigVon.Date == new DateTime(1, 1, 1) ? null : this.aktSonderGebäudeAfa.DateGültigVon);
				dateGueltigBis.ZephirValue = (this.aktSonderGebäudeAfa.DateGültigBis != null && this.aktSonderGebäudeAfa.DateGültigBis.Date == new DateTime(1, 1, 1) ? null : this.aktSonderGebäudeAfa.DateGültigBis);

				this.UpdateLvStufenGebaeudeAfA();
					
				this.tbAfaArt.Focus();
			}
		}

		public void Bearbeiten()
		{
			this.tbAfaArt.Focus();
			this.Editiermodus(true);				
				
			// When QueryEditmode returns false the fields keep the values loaded by the
			// constructor.
			if (this.aktSonderGebäudeAfa.QueryEditmode())
				this.MaskenLaden();
		}
		
		protected bool Speichern()
		{
			// Validation covers only the controls in the header group box, not the stage list;
			// returning false makes OnClosing keep the dialog open.
			if (this.aktSonderGebäudeAfa == null || !ZephirDialogHelper.ValidateAllControls(this.gbGebäudeabschreibung))
				return false;

			try
			{
				this.aktSonderGebäudeAfa.AfaArt = this.tbAfaArt.Text;
				this.aktSonderGebäudeAfa.DateGültigVon = this.dateGueltigVon.ZephirValue;
				this.aktSonderGebäudeAfa.DateGültigBis = this.dateGueltigBis.ZephirValue;
				this.aktSonderGebäudeAfa.Zusatzangaben = this.riZusatzangaben1.Text;
				// Records saved through this dialog are always stored as non-special depreciation.
				this.aktSonderGebäudeAfa.SonderAfa = false;
				this.aktSonderGebäudeAfa.Save();				
			}
			catch (ApplicationException ex)
			{
				// Only ApplicationException is reported and turned into false; other exceptions
				// leave this method.
				ZephirEvents.Notification(ex);
				return false;
			}

			return true;
		}

		private void UpdateLvStufenGebaeudeAfA()
		{
			this.lvStufenGebaeudeAfa.Empty();
			foreach (GebäudeAfaStufe afaStufe in GebäudeAfaStufe.GetGebäudeAfaStufeListe(this.user, this.aktSonderGebäudeAfa.ID))
			{
				// The item starts with one empty subitem per column, so SubItems can be indexed by
				// each column's Index below.
				ListViewItem lvItem = new ListViewItem(new string[this.lvStufenGebaeudeAfa.Columns.Count]);
				// The stage ID kept in Tag is what the delete and edit handlers read back.
				lvItem.Tag = afaStufe.ID;
				lvItem.SubItems[chStufe.Index].Text = afaStufe.Nr.ToString();
				lvItem.SubItems[chAfaProzent.Index].Text = afaStufe.AfaProzent.ToString();
				lvItem.SubItems[chDauer.Index].Text = afaStufe.Dauer.ToString();
				this.lvStufenGebaeudeAfa.Items.Add(lvItem);
			}
		}

		private void lvStufenGebaeudeAfa_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			this.aktGebäudeAfaStufe = new GebäudeAfaStufe(this.aktSonderGebäudeAfa);
			// A placeholder row for the new stage is inserted before the dialog opens; on OK the
			// whole list is rebuilt from the database, otherwise the placeholder is removed again.
			this.lvStufenGebaeudeAfa.InsertNewItem(this.aktGebäudeAfaStufe.ID);
			using (GebäudeAfaStufeForm form = new GebäudeAfaStufeForm(this.aktGebäudeAfaStufe))
			{
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					this.aktGebäudeAfaStufe = form.AktGebäudeAfaStufe;
					this.UpdateLvStufenGebaeudeAfA();
				}
				else
				{
					this.lvStufenGebaeudeAfa.DeleteItem(this.aktGebäudeAfaStufe.ID);
				}
			}
		}
			
		private void lvStufenGebaeudeAfa_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Stufe wirklich löschen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				if (this.lvStufenGebaeudeAfa.SelectedItems.Count == 0)
					return;

				// Only the first selected row is deleted, rebuilt as a stage from the ID in its
				// Tag.
				GebäudeAfaStufe stufe = new GebäudeAfaStufe((int) this.lvStufenGebaeudeAfa.SelectedItems[0].Tag);

				try
				{
					// The row leaves the list before the stage is deleted in the database; an
					// ApplicationException from either step is only reported.
					this.lvStufenGebaeudeAfa.DeleteItem(stufe.ID);
					stufe.Delete();
				}
				catch(ApplicationException ex)
				{
					ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Löschen"));
				}
			}
		}

		private void lvStufenGebaeudeAfa_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			if (this.lvStufenGebaeudeAfa.SelectedItems.Count > 0 && this.lvStufenGebaeudeAfa.SelectedItems[0].Tag != null)
			{
				int stufeID = (int) this.lvStufenGebaeudeAfa.SelectedItems[0].Tag;
				aktGebäudeAfaStufe = new GebäudeAfaStufe(stufeID);
				using (GebäudeAfaStufeForm form = new GebäudeAfaStufeForm(this.aktGebäudeAfaStufe))
				{
					if (form.ShowDialog(this) == DialogResult.OK)
					{
						this.aktGebäudeAfaStufe = form.AktGebäudeAfaStufe;
						this.UpdateLvStufenGebaeudeAfA();
					}
				}
			}
		}

		private void buOk_Click(object sender, EventArgs e)
		{
			// Setting DialogResult on a modal form closes it, which runs OnClosing where the
			// record is saved.
			this.DialogResult = DialogResult.OK;
		}

		private void buAbbrechen_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			
			// A failed save resets the result and cancels the close, so the dialog stays open with
			// the entered values.
			if (this.DialogResult == DialogResult.OK &&
				!this.Speichern())
			{
				this.DialogResult = DialogResult.Cancel;
				e.Cancel = true;
				return;
			}

			// The edit lock is released only after a successful save or a cancel, and only for
			// records that are not new.
			if (this.aktSonderGebäudeAfa != null && !this.aktSonderGebäudeAfa.IsNew)
				this.aktSonderGebäudeAfa.LeaveEditmode();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbStufen = new WindowsControlLibrary.FocusableGroupBox();
			this.lvStufenGebaeudeAfa = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chStufe = new System.Windows.Forms.ColumnHeader();
			this.chAfaProzent = new System.Windows.Forms.ColumnHeader();
			this.chDauer = new System.Windows.Forms.ColumnHeader();
			this.buOk = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buAbbrechen = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.gbGebäudeabschreibung = new System.Windows.Forms.GroupBox();
			this.riZusatzangaben1 = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.laZusatzangaben1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laGueltigVon1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laGueltigBis1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbAfaArt = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laAfaArt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateGueltigBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.dateGueltigVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.gbStufen.SuspendLayout();
			this.gbGebäudeabschreibung.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbStufen
			// 
			this.gbStufen.Controls.Add(this.lvStufenGebaeudeAfa);
			this.gbStufen.ForeColor = System.Drawing.Color.Black;
			this.gbStufen.Location = new System.Drawing.Point(0, 168);
			this.gbStufen.Name = "gbStufen";
			this.gbStufen.Size = new System.Drawing.Size(556, 176);
			this.gbStufen.TabIndex = 1;
			this.gbStufen.TabStop = false;
			this.gbStufen.Text = "Stufen";
			// 
			// lvStufenGebaeudeAfa
			// 
			this.lvStufenGebaeudeAfa.AllowColumnReorder = true;
			this.lvStufenGebaeudeAfa.BackColor = System.Drawing.SystemColors.Window;
			this.lvStufenGebaeudeAfa.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								   this.chStufe,
																								   this.chAfaProzent,
																								   this.chDauer});
			this.lvStufenGebaeudeAfa.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvStufenGebaeudeAfa.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvStufenGebaeudeAfa.FullRowSelect = true;
			this.lvStufenGebaeudeAfa.GridLines = true;
			this.lvStufenGebaeudeAfa.HideSelection = false;
			this.lvStufenGebaeudeAfa.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
			this.lvStufenGebaeudeAfa.Location = new System.Drawing.Point(3, 17);
			this.lvStufenGebaeudeAfa.Name = "lvStufenGebaeudeAfa";
			this.lvStufenGebaeudeAfa.Protected = false;
			this.lvStufenGebaeudeAfa.Size = new System.Drawing.Size(550, 156);
			this.lvStufenGebaeudeAfa.SpalteAnpassen = true;
			this.lvStufenGebaeudeAfa.SpaltenGeschützt = new int[] {
																	 0,
																	 0,
																	 0};
			this.lvStufenGebaeudeAfa.TabIndex = 0;
			this.lvStufenGebaeudeAfa.UseCompatibleStateImageBehavior = false;
			this.lvStufenGebaeudeAfa.View = System.Windows.Forms.View.Details;
			this.lvStufenGebaeudeAfa.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvStufenGebaeudeAfa_ItemLöschen);
			this.lvStufenGebaeudeAfa.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvStufenGebaeudeAfa_ItemBearbeiten);
			this.lvStufenGebaeudeAfa.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvStufenGebaeudeAfa_ItemHinzufügen);
			// 
			// chStufe
			// 
			this.chStufe.Text = "Stufe";
			// 
			// chAfaProzent
			// 
			this.chAfaProzent.Text = "AfA in %";
			this.chAfaProzent.Width = 86;
			// 
			// chDauer
			// 
			this.chDauer.Text = "Dauer(Jahre)";
			this.chDauer.Width = 108;
			// 
			// buOk
			// 
			this.buOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOk.Location = new System.Drawing.Point(307, 353);
			this.buOk.Name = "buOk";
			this.buOk.Size = new System.Drawing.Size(108, 27);
			this.buOk.TabIndex = 8;
			this.buOk.Text = "OK";
			this.buOk.Click += new System.EventHandler(this.buOk_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(442, 353);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(108, 27);
			this.buAbbrechen.TabIndex = 7;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// gbGebäudeabschreibung
			// 
			this.gbGebäudeabschreibung.Controls.Add(this.riZusatzangaben1);
			this.gbGebäudeabschreibung.Controls.Add(this.laZusatzangaben1);
			this.gbGebäudeabschreibung.Controls.Add(this.laGueltigVon1);
			this.gbGebäudeabschreibung.Controls.Add(this.laGueltigBis1);
			this.gbGebäudeabschreibung.Controls.Add(this.tbAfaArt);
			this.gbGebäudeabschreibung.Controls.Add(this.laAfaArt);
			this.gbGebäudeabschreibung.Controls.Add(this.dateGueltigBis);
			this.gbGebäudeabschreibung.Controls.Add(this.dateGueltigVon);
			this.gbGebäudeabschreibung.Location = new System.Drawing.Point(0, 0);
			this.gbGebäudeabschreibung.Name = "gbGebäudeabschreibung";
			this.gbGebäudeabschreibung.Size = new System.Drawing.Size(556, 168);
			this.gbGebäudeabschreibung.TabIndex = 9;
			this.gbGebäudeabschreibung.TabStop = false;
			this.gbGebäudeabschreibung.Text = "Gebäudeabschreibung";
			// 
			// riZusatzangaben1
			// 
			this.riZusatzangaben1.AcceptsTab = true;
			this.riZusatzangaben1.HideSelection = false;
			this.riZusatzangaben1.IsBeschreibung = true;
			this.riZusatzangaben1.Location = new System.Drawing.Point(136, 80);
			this.riZusatzangaben1.Name = "riZusatzangaben1";
			this.riZusatzangaben1.Palette = null;
			this.riZusatzangaben1.Protected = false;
			this.riZusatzangaben1.Size = new System.Drawing.Size(416, 80);
			this.riZusatzangaben1.TabIndex = 27;
			this.riZusatzangaben1.TabStop = false;
			this.riZusatzangaben1.Text = "";
			// 
			// laZusatzangaben1
			// 
			this.laZusatzangaben1.Location = new System.Drawing.Point(8, 80);
			this.laZusatzangaben1.Name = "laZusatzangaben1";
			this.laZusatzangaben1.Size = new System.Drawing.Size(100, 16);
			this.laZusatzangaben1.TabIndex = 26;
			this.laZusatzangaben1.Text = "Zusatzangaben";
			this.laZusatzangaben1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laGueltigVon1
			// 
			this.laGueltigVon1.Location = new System.Drawing.Point(8, 52);
			this.laGueltigVon1.Name = "laGueltigVon1";
			this.laGueltigVon1.Size = new System.Drawing.Size(122, 21);
			this.laGueltigVon1.TabIndex = 25;
			this.laGueltigVon1.Text = "Gültig von";
			this.laGueltigVon1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laGueltigBis1
			// 
			this.laGueltigBis1.Location = new System.Drawing.Point(281, 52);
			this.laGueltigBis1.Name = "laGueltigBis1";
			this.laGueltigBis1.Size = new System.Drawing.Size(177, 21);
			this.laGueltigBis1.TabIndex = 24;
			this.laGueltigBis1.Text = "Gültig bis";
			this.laGueltigBis1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbAfaArt
			// 
			this.tbAfaArt.BackColor = System.Drawing.SystemColors.Window;
			this.tbAfaArt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAfaArt.Location = new System.Drawing.Point(136, 24);
			this.tbAfaArt.Name = "tbAfaArt";
			this.tbAfaArt.Size = new System.Drawing.Size(416, 21);
			this.tbAfaArt.TabIndex = 23;
			// 
			// laAfaArt
			// 
			this.laAfaArt.Location = new System.Drawing.Point(8, 24);
			this.laAfaArt.Name = "laAfaArt";
			this.laAfaArt.Size = new System.Drawing.Size(67, 17);
			this.laAfaArt.TabIndex = 16;
			this.laAfaArt.Text = "AfA-Art";
			this.laAfaArt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateGueltigBis
			// 
			this.dateGueltigBis.Location = new System.Drawing.Point(464, 52);
			this.dateGueltigBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateGueltigBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateGueltigBis.Name = "dateGueltigBis";
			this.dateGueltigBis.Size = new System.Drawing.Size(88, 21);
			this.dateGueltigBis.TabIndex = 15;
			// 
			// dateGueltigVon
			// 
			this.dateGueltigVon.Location = new System.Drawing.Point(136, 52);
			this.dateGueltigVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateGueltigVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateGueltigVon.Name = "dateGueltigVon";
			this.dateGueltigVon.Size = new System.Drawing.Size(88, 21);
			this.dateGueltigVon.TabIndex = 14;
			// 
			// GebäudeabschreibungForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(556, 383);
			this.Controls.Add(this.gbStufen);
			this.Controls.Add(this.gbGebäudeabschreibung);
			this.Controls.Add(this.buOk);
			this.Controls.Add(this.buAbbrechen);
			this.Name = "GebäudeabschreibungForm";
			this.Text = "Gebäudeabschreibung";
			this.gbStufen.ResumeLayout(false);
			this.gbGebäudeabschreibung.ResumeLayout(false);
			this.gbGebäudeabschreibung.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
