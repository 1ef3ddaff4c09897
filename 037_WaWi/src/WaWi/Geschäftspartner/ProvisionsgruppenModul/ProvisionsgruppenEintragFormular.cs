/*
 * Edits one commission-group entry in a fixed dialog: its basis, link, amount range and rate. The
 * constructor fills both combo boxes and copies the entry into the controls through MaskenLaden.
 * OK runs Speichern, which writes the controls back into the entry and checks its amount range
 * against the group's other entries of the same basis. It saves only if that check passes and
 * otherwise keeps the dialog open. Cancel rejects the entry, and the editiermodus flag decides
 * whether control changes mark the entry as modified.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls;
using System.Data.SqlTypes;

using ProvisionsgruppenModul;
namespace WaWi.Geschäftspartner.ProvisionsgruppenModul
{
	public class ProvisionsgruppenEintragFormular : System.Windows.Forms.Form
	{

		#region variable Deklarationen der internen Felder der Klasse


		public readonly int ProvisionsgruppenEintragID;
		public readonly int ProvisionsgruppenID;
		/// <summary>
		/// While false, IrgendetwasWurdeGeändert leaves the entry's Modified flag alone, so loading
		/// values into the controls does not count as a user change.
		/// </summary>
		private bool editiermodus = false;
		public ProvisionsgruppenEintrag provisionsgruppenEintrag;
		private Provisionsgruppen provisionsgruppen;

		private DB_Connection dbConn;
		private User user;

		#endregion

		#region Konstruktoren


		/// <summary>
		/// With a logged-in user this throws, so real callers must use the constructor that takes
		/// the user, group and entry.
		/// </summary>
		public ProvisionsgruppenEintragFormular() // für den Designer
		{
			if (User.Current != null)
			{
				throw new InvalidOperationException(Sprachtools.Translate("Nur Designmodus"));
			}
			InitializeComponent();
		}


		public ProvisionsgruppenEintragFormular(User user, ref Provisionsgruppen provisionsgruppen, ref ProvisionsgruppenEintrag pge)
		{
			InitializeComponent();
			// Without a current user the form stays bare: the fields remain null and no values are
			// loaded.
			if (User.Current == null) 
			{
				return;
			}
			Sprachtools.ControlÜbersetzen(this);

			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.provisionsgruppen = provisionsgruppen;
			this.provisionsgruppenEintrag = pge;
			ProvisionsgruppenID = provisionsgruppen.ID;

			// Items are added before MaskenLaden because setting SelectedItem only selects an
			// object that is already in the list.
			cobBasis.Items.AddRange(ProvisionBasis.GetValues());
			cobVerkn.Items.AddRange(EintragVerknüpfung.GetValues());

			MaskenLaden();
		}
		#endregion
	
		#region Maskemethoden

		/// <summary>
		/// Walks the control tree recursively and routes the change events of text boxes, combo
		/// boxes and content-changeable controls to IrgendetwasWurdeGeändert. A combo box is wired
		/// four times, so one edit can raise the handler repeatedly, which only sets the same flag
		/// again.
		/// </summary>
		private void ChangedHandlerInstallieren(Control container)
		{
			IContentchangeableControl swith = container as IContentchangeableControl;
			if (swith != null)
			{
				swith.ContentChanged += new EventHandler(IrgendetwasWurdeGeändert);
			}
			TextBox tb = container as TextBox;
			if (tb != null)
			{
				tb.TextChanged += new EventHandler(IrgendetwasWurdeGeändert);
			}
			ComboBox cob = container as ComboBox;
			if (cob != null)
			{
				cob.TextChanged += new EventHandler(IrgendetwasWurdeGeändert);
				cob.SelectedIndexChanged += new EventHandler(IrgendetwasWurdeGeändert);
				cob.SelectedValueChanged += new EventHandler(IrgendetwasWurdeGeändert);
				cob.SelectionChangeCommitted += new EventHandler(IrgendetwasWurdeGeändert);
			}
			foreach(Control c in container.Controls)
			{
				ChangedHandlerInstallieren(c);
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) 
		{
			// Enter only moves focus to OK; the key still goes on to base processing.
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Enter))
			{
				buOK.Focus();
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void LeereMaskeLaden(Control container)
		{
			try 
			{
				foreach(Control c in container.Controls)
				{
					if (c is ComboBox || c is TextBox)
					{
						c.Text = "";
					}
					if (c.Controls.Count > 0)
					{
						LeereMaskeLaden(c);
					}
				}
			}
			catch (ApplicationException ex) 
			{
				ZephirEvents.Notification(ex);
			}
		}

		private void MaskenLaden()
		{
			try
			{
				// The previous mode is kept and restored around the assignments so filling the
				// controls cannot set Modified; if an ApplicationException is caught, the mode
				// stays false.
				bool temp = this.editiermodus;
				this.editiermodus = false;

				cobBasis.SelectedItem = provisionsgruppenEintrag.ProvisionBasis;
				cobVerkn.SelectedItem = provisionsgruppenEintrag.Eintragverkn;
				dtbvon.Value = provisionsgruppenEintrag.BetragVon;
				dtbbis.Value = provisionsgruppenEintrag.BetragBis;
				tbProvision.Value = provisionsgruppenEintrag.ProvisionSatz;
				this.editiermodus = temp;
			}
			catch (ApplicationException ex) 
			{
				ZephirEvents.Notification(ex);
			}
		}

		#endregion
		
		#region Methoden, um auf Veränderungen im Editier- bzw. Anzeigemodus zu reagieren

		private void Editiermodus(bool editable)
		{
			this.editiermodus = editable;
		}

		/// <summary>
		/// Sets Protected on every protectable control below c; controls of other kinds are
		/// skipped, but their children are still visited.
		/// </summary>
		private void SetEditable(Control c, bool editable)
		{
			foreach(Control control in c.Controls)
			{
				if (control is IProtectableControl)
				{
					(control as IProtectableControl).Protected = !editable;
				}
				SetEditable(control, editable);
			}
		}
		
		#endregion
		
		#region Methoden, um Manipulationen an der Datasource vorzunehmen

		private void Neu()
		{
			try 
			{
				// The new entry joins the group's list at once, before any save.
				provisionsgruppenEintrag = new ProvisionsgruppenEintrag(provisionsgruppen);
				provisionsgruppen.Provisionsgruppeneinträge.Add(provisionsgruppenEintrag);
		
				MaskenLaden();
				Editiermodus(true);
			}
			catch (ApplicationException ex) 
			{
				ZephirEvents.Notification(ex);
			}
		}

		private bool Speichern()
		{
			try 
			{
				// The combo index is used as the ID, so the item order from GetValues must match
				// the IDs; with no selection the index is -1.
				provisionsgruppenEintrag.ProvisionBasis = ProvisionBasis.GetByID(cobBasis.SelectedIndex);
				provisionsgruppenEintrag.Eintragverkn = EintragVerknüpfung.GetByID(cobVerkn.SelectedIndex);
				provisionsgruppenEintrag.ProvisionSatz= tbProvision.Value;
				provisionsgruppenEintrag.BetragVon = dtbvon.Value;
				provisionsgruppenEintrag.BetragBis = dtbbis.Value;

				// The entry already holds the edited values here; if the check fails it keeps them
				// unsaved and the dialog stays open.
				if (Test_auf_Bereich(provisionsgruppenEintrag, ref provisionsgruppen))
				{
					return false;
				}

				provisionsgruppenEintrag.Save();
				return true;
			}
			catch (ApplicationException ex) 
			{
				ZephirEvents.Notification(ex);
				return false;
			}
		}

		#endregion

		#region Eventbehandlungmethoden


		public void IrgendetwasWurdeGeändert(Object sender, EventArgs e)
		{
			if (provisionsgruppenEintrag != null && editiermodus)
			{
				provisionsgruppenEintrag.Modified = true;
			}
		}

		private void buOK_Click(object sender, System.EventArgs e)
		{
			if (Speichern())
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			// Cancel calls Reject on the entry, also after an OK attempt that failed the check and
			// left edited values in it.
			this.provisionsgruppenEintrag.Reject();
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		#endregion

		#region Testmethode

		/// <summary>
		/// Returns true, after showing a warning, when the range is reversed or overlaps another
		/// entry; false lets saving go on.
		/// </summary>
		private bool Test_auf_Bereich(ProvisionsgruppenEintrag pge, ref Provisionsgruppen pg2)
		{

			if (pge.BetragVon > pge.BetragBis)
			{
				MessageBox.Show(this, Sprachtools.Translate("Der Bereichsendwert muss größer/gleich dem Anfangswert sein!"),
					Sprachtools.Translate("Fehler!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return true;
			}

			var pg = new Provisionsgruppen(user, provisionsgruppen.ID); // wg. lazy load
			IList umsList = new ArrayList();
			IList rohList = new ArrayList();

			// The entry itself is skipped by ID so that re-saving an edited entry is not compared
			// with its own stored range.
			foreach (ProvisionsgruppenEintrag p in pg.Provisionsgruppeneinträge)
			{
				if (p.ProvisionBasis == ProvisionBasis.Rohgewinn && p.ID != pge.ID)
				{
					rohList.Add(p);
				}
				if (p.ProvisionBasis == ProvisionBasis.Umsatz && p.ID != pge.ID)
				{
					umsList.Add(p);
				}
			}

			if (pge.ProvisionBasis == ProvisionBasis.Rohgewinn)
			{
				foreach (ProvisionsgruppenEintrag p in rohList)
				{
					// An existing range conflicts unless the new one lies wholly at or below its
					// start or wholly at or above its end, so end points may touch. Example: with
					// an existing range of 0–1000, a new range of 1000–2000 passes because 1000 >=
					// 1000. A new range of 500–1500 fails both tests and is rejected.
					if (!(pge.BetragVon <= p.BetragVon && pge.BetragBis <= p.BetragVon) 
						&& !(pge.BetragVon >= p.BetragBis && pge.BetragBis >= p.BetragBis))
					{
						MessageBox.Show(this, Sprachtools.Translate("Der Bereich wird bereits durch einen anderen Provisionssatz abgedeckt!"),
							Sprachtools.Translate("Fehler!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return true;
					}
				}

			}


			// Same test for Umsatz entries; entries of one basis never block entries of the other.
			if (pge.ProvisionBasis == ProvisionBasis.Umsatz)
			{
				foreach (ProvisionsgruppenEintrag p in umsList)
				{
					if (!(pge.BetragVon <= p.BetragVon && pge.BetragBis <= p.BetragVon) 
						&& !(pge.BetragVon >= p.BetragBis && pge.BetragBis >= p.BetragBis))
					{
						MessageBox.Show(this, Sprachtools.Translate("Der Bereich wird bereits durch einen anderen Provisionssatz abgedeckt!"),
							Sprachtools.Translate("Fehler!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return true;
					}
				}
			}

			return false;
		}

		#endregion

		#region Clean Up

		/// <summary>
		/// The designer container, which holds the image list, is disposed only on an explicit
		/// Dispose call; the base form then releases its controls.
		/// </summary>
		protected override void Dispose( bool disposing )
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

		#region Vom WindowsForms-Designer generierter Quelltext

		private System.ComponentModel.IContainer components = null;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbProvision;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobBasis;
		private System.Windows.Forms.Button buAbbrechen;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.ImageList imageList1;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbvon;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox dtbbis;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobVerkn;
		private System.Windows.Forms.GroupBox grpProSätze;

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
			this.grpProSätze.Controls.Add(this.label8);
			this.grpProSätze.Controls.Add(this.cobVerkn);
			this.grpProSätze.Controls.Add(this.label7);
			this.grpProSätze.Controls.Add(this.label6);
			this.grpProSätze.Controls.Add(this.dtbbis);
			this.grpProSätze.Controls.Add(this.dtbvon);
			this.grpProSätze.Controls.Add(this.label4);
			this.grpProSätze.Controls.Add(this.tbProvision);
			this.grpProSätze.Controls.Add(this.label3);
			this.grpProSätze.Controls.Add(this.cobBasis);
			this.grpProSätze.Controls.Add(this.buOK);
			this.grpProSätze.Controls.Add(this.buAbbrechen);
			this.grpProSätze.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpProSätze.Location = new System.Drawing.Point(0, 0);
			this.grpProSätze.Name = "grpProSätze";
			this.grpProSätze.Size = new System.Drawing.Size(450, 154);
			this.grpProSätze.TabIndex = 0;
			this.grpProSätze.TabStop = false;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(229, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(88, 21);
			this.label8.TabIndex = 19;
			this.label8.Text = "Verknüpfung";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cobVerkn
			// 
			this.cobVerkn.BackColor = System.Drawing.SystemColors.Window;
			this.cobVerkn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobVerkn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobVerkn.Location = new System.Drawing.Point(320, 16);
			this.cobVerkn.Name = "cobVerkn";
			this.cobVerkn.SelectedID = 0;
			this.cobVerkn.Size = new System.Drawing.Size(120, 23);
			this.cobVerkn.TabIndex = 1;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(229, 80);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(88, 21);
			this.label7.TabIndex = 17;
			this.label7.Text = "bis";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 80);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(93, 21);
			this.label6.TabIndex = 16;
			this.label6.Text = "Betrag von";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtbbis
			// 
			this.dtbbis.BackColor = System.Drawing.SystemColors.Window;
			this.dtbbis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbbis.Location = new System.Drawing.Point(320, 80);
			this.dtbbis.MaxValue = new decimal(new int[] {
																											1316134911,
																											2328,
																											0,
																											0});
			this.dtbbis.MinValue = new decimal(new int[] {
																											 1316134911,
																											 2328,
																											 0,
																											 -2147483648});
			this.dtbbis.Name = "dtbbis";
			this.dtbbis.Size = new System.Drawing.Size(120, 21);
			this.dtbbis.TabIndex = 4;
			this.dtbbis.Value = new decimal(new int[] {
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
			this.dtbvon.MaxValue = new decimal(new int[] {
																											1316134911,
																											2328,
																											0,
																											0});
			this.dtbvon.MinValue = new decimal(new int[] {
																											 1316134911,
																											 2328,
																											 0,
																											 -2147483648});
			this.dtbvon.Name = "dtbvon";
			this.dtbvon.Size = new System.Drawing.Size(120, 21);
			this.dtbvon.TabIndex = 3;
			this.dtbvon.Value = new decimal(new int[] {
																									0,
																									0,
																									0,
																									0});
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(93, 21);
			this.label4.TabIndex = 7;
			this.label4.Text = "Provision in %";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbProvision
			// 
			this.tbProvision.BackColor = System.Drawing.SystemColors.Window;
			this.tbProvision.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbProvision.Location = new System.Drawing.Point(104, 48);
			this.tbProvision.MaxValue = new decimal(new int[] {
																												1316134911,
																												2328,
																												0,
																												0});
			this.tbProvision.MinValue = new decimal(new int[] {
																												 1316134911,
																												 2328,
																												 0,
																												 -2147483648});
			this.tbProvision.Name = "tbProvision";
			this.tbProvision.Size = new System.Drawing.Size(56, 21);
			this.tbProvision.TabIndex = 2;
			this.tbProvision.Value = new decimal(new int[] {
																											 0,
																											 0,
																											 0,
																											 0});
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(93, 21);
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
			this.cobBasis.SelectedID = 0;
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
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte) (0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(526, 219);
			this.MinimizeBox = false;
			this.Name = "ProvisionsgruppenEintragFormular";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Provisionssätze";
			this.grpProSätze.ResumeLayout(false);
			this.grpProSätze.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
