/*
 * Provides a dialog for editing one commission-rate entry of a commission group, with a basis, a
 * link type, an amount range from/to and a percentage rate. The constructor fills both combo boxes
 * and copies the entry's values into the controls. OK writes the control values back into the
 * entry, and Speichern saves it only if Test_auf_Bereich finds no problem. Test_auf_Bereich
 * reloads the group from the database and rejects a range that overlaps another entry with the
 * same basis. Cancel rejects the entry's pending changes.
 */
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Collections;

using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;

using WindowsControlLibrary.Globalization;

namespace ProvisionsgruppenModul
{
	public class ProvisionsgruppenEintragFormular : System.Windows.Forms.Form
	{
		public readonly int ProvisionsgruppenEintragID;
		public readonly int ProvisionsgruppenID;
		/// <summary>
		/// Change events mark the entry as modified only while this flag is true; MaskenLaden
		/// clears it temporarily so that filling the controls does not count as a user edit.
		/// </summary>
		private bool editiermodus;
		public ProvisionsgruppenEintrag provisionsgruppenEintrag;
		/// <summary>
		/// The group the entry belongs to; its ID is used to reload the group's current entries
		/// when checking ranges.
		/// </summary>
		private Provisionsgruppen provisionsgruppen;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbProvision;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobBasis;
		private System.Windows.Forms.Button buAbbrechen;
		private System.Windows.Forms.Button buOK;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbvon;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbbis;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobVerkn;
		private System.Windows.Forms.GroupBox grpProSätze;
		private System.Windows.Forms.ImageList imageList1;

		private DB_Connection dbConn;
		private Benutzerverwaltung.User user;

		private System.ComponentModel.IContainer components;

		public ProvisionsgruppenEintragFormular()
		{
			// This constructor exists only for the Windows Forms designer and refuses to run once
			// a user is logged in.
			if (User.Current != null) {
				throw new InvalidOperationException("Nur Designmodus".Translate());
			}
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
		}
		public ProvisionsgruppenEintragFormular (
			User user,
			ref Provisionsgruppen provisionsgruppen,
			ref ProvisionsgruppenEintrag pge
			)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			this.user = user;
			this.dbConn = user.Datenbankverbindung;

			this.provisionsgruppen = provisionsgruppen;
			this.provisionsgruppenEintrag = pge;
			this.ProvisionsgruppenID = provisionsgruppen.ID;

			// The combo boxes must be filled before MaskenLaden runs, because setting SelectedItem
			// can only select a value that is already in the list.
			this.cobBasis.Items.AddRange(ProvisionBasis.GetValues());
			this.cobVerkn.Items.AddRange(EintragVerknüpfung.GetValues());
			this.MaskenLaden();
		}

		private void ChangedHandlerInstallieren(Control container)
		{
			//soll irgendwas passieren, wenn irgendwas innerhalb dieses rekursiven
			//Containers passiert?
			//eventuell diesen Container selbst behandeln:
			if (container is IContentchangeableControl) {
				IContentchangeableControl icc = (IContentchangeableControl)container;
				icc.ContentChanged += new EventHandler(IrgendetwasWurdeGeändert);
			}
			if (container is TextBox) {
				TextBox tb = (TextBox)container;
				tb.TextChanged += new EventHandler(IrgendetwasWurdeGeändert);
			}
			if (container is ComboBox) {
				ComboBox tb = (ComboBox)container;
				tb.TextChanged += new EventHandler(IrgendetwasWurdeGeändert);
				tb.SelectedIndexChanged += new EventHandler(IrgendetwasWurdeGeändert);
				tb.SelectedValueChanged += new EventHandler(IrgendetwasWurdeGeändert);
				tb.SelectionChangeCommitted += new EventHandler(IrgendetwasWurdeGeändert);
			}

			//Für Rekursion alle Kinder aufrufen:
			foreach (Control c in container.Controls) {
				ChangedHandlerInstallieren(c);
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			//Focus auf buOk setzen, dann wird Validating aufgerufen und ErrorProvider bei Fehler ereigt
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Aktuelles_Element_speichern)) {
				buOK.Focus();
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		private void LeereMaskeLaden(Control container)
		{
			//alle Textfelder, Comboboxen, etc. eines Controls und dessen rekursiven Kindern
			//löschen; sichtbare Felder setzen, etc.

			try {
				foreach (Control c in container.Controls) {
					if ((c is ComboBox) || (c is TextBox)) {
						c.Text = "".Translate();
					}
					if (c.Controls.Count > 0) {
						LeereMaskeLaden(c);
					}
				}
			}
			catch (System.ApplicationException wex) {
				ZephirEvents.Notification (wex);
			}
		} //leereMaskeLaden

		private void MaskenLaden()
		{
			try {
				//diverse Listeneinträge usw.
				bool tmpEM = editiermodus;
				editiermodus = false;
				// Filling the controls fires their change events, so editiermodus stays false
				// during these assignments and is restored afterwards.
				cobBasis.SelectedItem = provisionsgruppenEintrag.ProvisionBasis;
				cobVerkn.SelectedItem = provisionsgruppenEintrag.Eintragverkn;
				dtbvon.Value = provisionsgruppenEintrag.BetragVon;
				dtbbis.Value = provisionsgruppenEintrag.BetragBis;
				tbProvision.Value = provisionsgruppenEintrag.ProvisionSatz;
				editiermodus = tmpEM;
			}
			catch (System.ApplicationException wex) {
				ZephirEvents.Notification (wex);
			}
		} //MaskenLaden

		private void Editiermodus(bool editable)
		{
			editiermodus = editable;
		}

		private void SetEditable(Control c, bool editable)
		{
			foreach (Control c2 in c.Controls) {
				if (c2 is IProtectableControl) {
					((IProtectableControl)c2).Protected = !editable;
				}
				SetEditable(c2, editable);
			}
		}

		private void Neu()
		{
			//neuen Eintrag
			try {
				this.provisionsgruppenEintrag = new ProvisionsgruppenEintrag(this.provisionsgruppen);
				this.provisionsgruppen.Provisionsgruppeneinträge.Add (this.provisionsgruppenEintrag);
				this.MaskenLaden();
				Editiermodus(true);
			}
			catch (System.ApplicationException wex) {
				ZephirEvents.Notification (wex);
			}
		} //Neu

		private bool Speichern()
		{
			try {
				// The combo box's selected index is used as the ID for the lookup, so the item
				// order must match the IDs that GetByID expects.
				provisionsgruppenEintrag.ProvisionBasis = ProvisionBasis.GetByID(cobBasis.SelectedIndex);
				provisionsgruppenEintrag.Eintragverkn = EintragVerknüpfung.GetByID(cobVerkn.SelectedIndex);
				provisionsgruppenEintrag.ProvisionSatz = tbProvision.Value;
				provisionsgruppenEintrag.BetragVon = dtbvon.Value;
				provisionsgruppenEintrag.BetragBis = dtbbis.Value;

				// Überschneidung gleicher Basen verhindern
				if ( Test_auf_Bereich(provisionsgruppenEintrag, ref provisionsgruppen)) {
					return false;
				}

				provisionsgruppenEintrag.Save();

				return true;

			}
			catch (System.ApplicationException wex) {
				ZephirEvents.Notification(wex);
				return false;
			}
		} //Speichern

		/// <summary>
		/// Marks the entry as modified only when an entry exists and edit mode is on; otherwise the
		/// event is ignored.
		/// </summary>
		public void IrgendetwasWurdeGeändert(object sender, System.EventArgs e)
		{
			if ((provisionsgruppenEintrag != null) && editiermodus)
				provisionsgruppenEintrag.Modified = true;
		}

		//#################################################################
		private void buOK_Click(object sender, System.EventArgs e)
		{
			//Änderungen speichern:
			if (Speichern()) {
				// OK has no DialogResult set in the designer, so the dialog closes only here,
				// after a successful save.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			//Eingaben verwerfen:
			//das Verwerfen übernimmt der DB_Adapter.Update
			this.provisionsgruppenEintrag.Reject();

			//Dialog beenden:
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Returns true when the range is invalid or collides with another entry, after showing a
		/// warning; false means the entry may be saved.
		/// </summary>
		private bool Test_auf_Bereich(ProvisionsgruppenEintrag pge, ref Provisionsgruppen pg2)
		{
			// Test auf Anfang größer/gleich Ende
			if (pge.BetragVon > pge.BetragBis) {
				MessageBox.Show("Der Bereichsendwert muss größer/gleich dem Anfangswert sein!".Translate(), "Fehler!".Translate(),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return true;
			}

			// Neu einlesen für den letzten Stand. Die alten Provisionssätze bis auf den soeben bearbeiteten Satz
			// in jeweils entsprechend der Basis unterschiedliche Gruppen laden
			Provisionsgruppen pgNew = new Provisionsgruppen(this.user, this.provisionsgruppen.ID);
			IList arrUmsatzProvgrp = new ArrayList();
			IList arrRohgewinnProvgrp = new ArrayList();

			// Only entries with basis Rohgewinn or Umsatz are collected, so ranges are compared
			// only within those two bases.
			foreach (ProvisionsgruppenEintrag pgE in pgNew.Provisionsgruppeneinträge) {
				if ((pgE.ProvisionBasis == ProvisionBasis.Rohgewinn) && (pgE.ID != pge.ID)) {
					arrRohgewinnProvgrp.Add(pgE);
				}
				if ((pgE.ProvisionBasis == ProvisionBasis.Umsatz) && (pgE.ID != pge.ID)) {
					arrUmsatzProvgrp.Add(pgE);
				}
			}

			// prüfen, ob der Bereich noch nicht abgedeckt ist
			if (pge.ProvisionBasis == ProvisionBasis.Rohgewinn) {
				foreach (ProvisionsgruppenEintrag vpgE in arrRohgewinnProvgrp) {
					// Two ranges collide unless the new one lies completely at or below the
					// other's start, or completely at or above its end. For example, against
					// 100–500, the range 500–800 is accepted because boundaries may touch, while
					// 400–600 is rejected.
					if (!(pge.BetragVon <= vpgE.BetragVon && pge.BetragBis <= vpgE.BetragVon) &&
						!(pge.BetragVon >= vpgE.BetragBis && pge.BetragBis >= vpgE.BetragBis)){
						MessageBox.Show("Der Bereich wird bereits durch einen anderen Provisionssatz abgedeckt!".Translate(), "Fehler!".Translate(),
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return true;
					}
				}
			}
			if (pge.ProvisionBasis == ProvisionBasis.Umsatz) {
				foreach (ProvisionsgruppenEintrag vpgE in arrUmsatzProvgrp) {
					// Same overlap rule as for Rohgewinn, applied to the Umsatz entries.
					if (!(pge.BetragVon <= vpgE.BetragVon && pge.BetragBis <= vpgE.BetragVon) &&
						!(pge.BetragVon >= vpgE.BetragBis && pge.BetragBis >= vpgE.BetragBis)){
						MessageBox.Show("Der Bereich wird bereits durch einen anderen Provisionssatz abgedeckt!".Translate(), "Fehler!".Translate(),
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return true;
					}
				}
			}

			// kein Problem
			return false;
		}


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

		/// <summary>
		/// Designer-generated layout. All controls sit in one group box that fills the form, and
		/// the cancel button also carries DialogResult.Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProvisionsgruppenEintragFormular));
			this.grpProSätze = new System.Windows.Forms.GroupBox();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobVerkn = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtbbis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbvon = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbProvision = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobBasis = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.grpProSätze.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpProSätze
			// 
			this.grpProSätze.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.label8,
																					  this.cobVerkn,
																					  this.label7,
																					  this.label6,
																					  this.dtbbis,
																					  this.dtbvon,
																					  this.label4,
																					  this.tbProvision,
																					  this.label3,
																					  this.cobBasis,
																					  this.buOK,
																					  this.buAbbrechen});
			this.grpProSätze.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpProSätze.Location = new System.Drawing.Point(0, 0);
			this.grpProSätze.Name = "grpProSätze";
			this.grpProSätze.Size = new System.Drawing.Size(450, 154);
			this.grpProSätze.TabIndex = 0;
			this.grpProSätze.TabStop = false;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(232, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(80, 24);
			this.label8.TabIndex = 19;
			this.label8.Text = "Verknüpfung";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobVerkn
			// 
			this.cobVerkn.BackColor = System.Drawing.SystemColors.Window;
			this.cobVerkn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobVerkn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobVerkn.Location = new System.Drawing.Point(320, 16);
			this.cobVerkn.Name = "cobVerkn";
			this.cobVerkn.Size = new System.Drawing.Size(120, 23);
			this.cobVerkn.TabIndex = 1;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(264, 80);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(32, 24);
			this.label7.TabIndex = 17;
			this.label7.Text = "bis";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 80);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(88, 24);
			this.label6.TabIndex = 16;
			this.label6.Text = "Betrag    von";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtbbis
			// 
			this.dtbbis.BackColor = System.Drawing.SystemColors.Window;
			this.dtbbis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbbis.Location = new System.Drawing.Point(320, 80);
			this.dtbbis.MaxValue = new System.Decimal(new int[] {
																	1316134902,
																	2328,
																	0,
																	65536});
			this.dtbbis.MinValue = new System.Decimal(new int[] {
																	1316134902,
																	2328,
																	0,
																	-2147418112});
			this.dtbbis.Name = "dtbbis";
			this.dtbbis.Size = new System.Drawing.Size(120, 21);
			this.dtbbis.TabIndex = 4;
			this.dtbbis.Value = new System.Decimal(new int[] {
																 0,
																 0,
																 0,
																 0});
			// 
			// dtbvon
			// 
			this.dtbvon.BackColor = System.Drawing.SystemColors.Window;
			this.dtbvon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbvon.Location = new System.Drawing.Point(104, 80);
			this.dtbvon.MaxValue = new System.Decimal(new int[] {
																	1316134902,
																	2328,
																	0,
																	65536});
			this.dtbvon.MinValue = new System.Decimal(new int[] {
																	1316134902,
																	2328,
																	0,
																	-2147418112});
			this.dtbvon.Name = "dtbvon";
			this.dtbvon.Size = new System.Drawing.Size(120, 21);
			this.dtbvon.TabIndex = 3;
			this.dtbvon.Value = new System.Decimal(new int[] {
																 0,
																 0,
																 0,
																 0});
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 24);
			this.label4.TabIndex = 7;
			this.label4.Text = "Provision in %";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbProvision
			// 
			this.tbProvision.BackColor = System.Drawing.SystemColors.Window;
			this.tbProvision.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbProvision.Location = new System.Drawing.Point(104, 48);
			this.tbProvision.MaxValue = new System.Decimal(new int[] {
																		 100,
																		 0,
																		 0,
																		 0});
			this.tbProvision.MinValue = new System.Decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 0});
			this.tbProvision.Name = "tbProvision";
			this.tbProvision.Size = new System.Drawing.Size(56, 21);
			this.tbProvision.TabIndex = 2;
			this.tbProvision.Value = new System.Decimal(new int[] {
																	  0,
																	  0,
																	  0,
																	  0});
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(40, 24);
			this.label3.TabIndex = 5;
			this.label3.Text = "Basis";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobBasis
			// 
			this.cobBasis.BackColor = System.Drawing.SystemColors.Window;
			this.cobBasis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobBasis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobBasis.Location = new System.Drawing.Point(104, 16);
			this.cobBasis.Name = "cobBasis";
			this.cobBasis.Size = new System.Drawing.Size(120, 23);
			this.cobBasis.TabIndex = 0;
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(272, 120);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(80, 23);
			this.buOK.TabIndex = 5;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(360, 120);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(80, 23);
			this.buAbbrechen.TabIndex = 6;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			// 
			// ProvisionsgruppenEintragFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(450, 154);
			this.Controls.Add(this.grpProSätze);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximumSize = new System.Drawing.Size(526, 219);
			this.Name = "ProvisionsgruppenEintragFormular";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Provisionssätze";
			this.grpProSätze.ResumeLayout(false);
			this.grpProSätze.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
