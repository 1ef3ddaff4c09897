using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The program-wide settings the masks share (main window, quick print), the user, licence types and
	/// role of the mask, and the search mode: a mask opened with Suche (InitZephirBaseClass) is a selection
	/// dialog whose buttons OK and Abbrechen close it with the chosen record or without one, and whose button
	/// Erweitern shows or hides the detail part (the tab control).
	/// </summary>
	public partial class ZephirBaseForm
	{
		private static Form mainWindow;

		/// <summary>
		/// The user the mask works for and his database connection.
		/// </summary>
		protected User user;
		protected DB_Connection dbConn;

		/// <summary>
		/// The licence types (products) and the role (rights code "00"…"FF") of the mask; an empty role
		/// restricts nothing.
		/// </summary>
		protected CallaTia.LizenzTyp[] lizenzTypen;
		protected string rolle;

		/// <summary>
		/// True while the mask fills its controls (MaskenLaden): changes of the controls are then no edit.
		/// </summary>
		protected bool isLoading = false;

		/// <summary>
		/// True: the mask stays in edit mode when another record is chosen (the next record is opened for
		/// editing straight away, the controls are not emptied in between).
		/// </summary>
		protected bool pageflag = false;

		/// <summary>
		/// The buttons of the search mode (below the search panel): OK takes the chosen record, Abbrechen
		/// closes without one, Erweitern shows/hides the details.
		/// </summary>
		protected internal ZephirButton buOK;
		protected ZephirButton buAbbrechen;
		protected ZephirButton buErweitern;

		/// <summary>
		/// True: Drucken prints straight away (without the print dialog).
		/// </summary>
		public static bool Schnelldruck { get; set; }

		/// <summary>
		/// True: the quick print shows no preview.
		/// </summary>
		public static bool SchnelldruckVorschauDisabled { get; set; }

		/// <summary>
		/// The program's main window: the one set, else the open MDI container, else the active form, else
		/// the first open form (null when none is open).
		/// </summary>
		public static Form MainWindow
		{
			get
			{
				if (mainWindow != null && !mainWindow.IsDisposed)
					return mainWindow;
				foreach (Form f in Application.OpenForms)
					if (f.IsMdiContainer && !f.IsDisposed)
						return f;
				if (Form.ActiveForm != null)
					return Form.ActiveForm;
				return Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
			}
			set { mainWindow = value; }
		}

		/// <summary>
		/// True while the mask fills its controls.
		/// </summary>
		[Browsable(false)]
		public bool IsLoading
		{
			get { return this.isLoading; }
			set { this.isLoading = value; }
		}

		/// <summary>
		/// The role (rights code) of the mask, null when none.
		/// </summary>
		[Browsable(false)]
		public Rolle Rolle
		{
			get { return this.rolle; }
		}

		/// <summary>
		/// The (first) licence type of the mask (LizenzTyp.Init when it was given none).
		/// </summary>
		[Browsable(false)]
		public CallaTia.LizenzTyp LizenzTyp
		{
			get { return this.lizenzTypen != null && this.lizenzTypen.Length > 0 ? this.lizenzTypen[0] : CallaTia.LizenzTyp.Init; }
		}

		/// <summary>
		/// Whether the user of the mask has the right(s) at the mask's role (true when the mask has no role
		/// or no user is logged in); as in its PermSet, none without the licence of the mask's licence type.
		/// </summary>
		protected bool HatRecht(RoleAccess Zugriff)
		{
			if (this.LizenzTyp != CallaTia.LizenzTyp.Init && CallaTia.Lizenzen.GetLicenseCount(this.LizenzTyp) <= 0)
				return false;
			User u = this.user ?? User.Current;
			if (u == null || string.IsNullOrEmpty(this.rolle))
				return true;
			return u.RolePermission(this.rolle, Zugriff);
		}

		private void SuchSchaltflächenAnlegen()
		{
			this.buOK = new ZephirButton();
			this.buOK.Name = "buOK";
			this.buOK.Text = "OK";
			this.buOK.Size = new Size(88, 24);
			this.buAbbrechen = new ZephirButton();
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Size = new Size(88, 24);
			this.buErweitern = new ZephirButton();
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Text = ">>";
			this.buErweitern.Size = new Size(32, 24);
			int x = 8;
			foreach (ZephirButton b in new[] { this.buOK, this.buAbbrechen, this.buErweitern })
			{
				b.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
				b.Location = new Point(x, this.ClientSize.Height - b.Height - 8);
				b.Visible = false;
				x += b.Width + 8;
				this.Controls.Add(b);
			}
			this.buOK.Click += this.buOK_Click;
			this.buAbbrechen.Click += this.buAbbrechen_Click;
			this.buErweitern.Click += this.buErweitern_Click;
		}

		/// <summary>
		/// Shows the buttons of the search mode (Suche) or hides them.
		/// </summary>
		private void SuchmodusEinrichten(bool Suche)
		{
			// a mask that brings buttons of these names itself keeps them instead
			this.buOK.Visible = Suche && !this.HatEigeneSchaltfläche(this, "buOK", this.buOK);
			this.buAbbrechen.Visible = Suche && !this.HatEigeneSchaltfläche(this, "buAbbrechen", this.buAbbrechen);
			this.buErweitern.Visible = Suche && this.tcBasis != null && !this.HatEigeneSchaltfläche(this, "buErweitern", this.buErweitern);
			if (Suche)
			{
				// the row stands in the strip at the mask's foot, below search panel and tabs (Mono takes the anchors anew
				// when the mask sets its size in ResumeLayout(false), so anchored to the base's first size it stayed mid-list)
				foreach (ZephirButton b in new[] { this.buOK, this.buAbbrechen, this.buErweitern })
				{
					b.Top = 8;
					this.buttonpanel.Controls.Add(b);
				}
				this.buttonpanel.SendToBack();
				this.buOK.BringToFront();
				this.buAbbrechen.BringToFront();
				this.buErweitern.BringToFront();
				if (this.AcceptButton == null && this.buOK.Visible)
					this.AcceptButton = this.buOK;
				if (this.CancelButton == null && this.buAbbrechen.Visible)
					this.CancelButton = this.buAbbrechen;
			}
		}

		private bool HatEigeneSchaltfläche(Control Container, string Name, Control Basis)
		{
			foreach (Control c in Container.Controls)
			{
				if (c != Basis && c.Name == Name)
					return true;
				if (c.HasChildren && this.HatEigeneSchaltfläche(c, Name, Basis))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Search mode: takes the chosen record (after asking to save the edit) and closes with OK.
		/// </summary>
		protected virtual void buOK_Click(object sender, EventArgs e)
		{
			if (!this.Speicherabfrage())
				return;
			this.DialogResult = DialogResult.OK;
			if (!this.Modal)
				this.Close();
		}

		/// <summary>
		/// Search mode: closes without a record.
		/// </summary>
		protected virtual void buAbbrechen_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			if (!this.Modal)
				this.Close();
		}

		/// <summary>
		/// Search mode: shows or hides the details of the record (the tab control of the mask).
		/// </summary>
		protected virtual void buErweitern_Click(object sender, EventArgs e)
		{
			if (this.tcBasis == null)
				return;
			this.tcBasis.Visible = !this.tcBasis.Visible;
			this.buErweitern.Text = this.tcBasis.Visible ? "<<" : ">>";
		}
	}
}
