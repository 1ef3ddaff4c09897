using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using WindowsControlLibrary.BaseControls;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Base of the program's dialogs: centred on its owner, not in the task bar, Escape closes it with
	/// Cancel; shown modeless (e.g. as MDI child), Abbrechen closes it. A dialog that the user may resize keeps its size and place per user (GetWindowValues when
	/// it opens, SaveWindowValues when it closes). The panel at the bottom (buttonPanel) holds OkButton and
	/// AbbrechenButton; it is shown unless the dialog brings OK/Cancel buttons of its own.
	/// </summary>
	public partial class ZephirDialog : Form
	{
		private bool fensterwerteGeladen = false;

		protected ToolTip toolTip;
		protected Panel buttonPanel;
		protected ZephirButton OkButton;
		protected ZephirButton AbbrechenButton;

		public ZephirDialog()
		{
			this.StartPosition = FormStartPosition.CenterParent;
			this.ShowInTaskbar = false;
			this.KeyPreview = true;
			this.toolTip = new ToolTip();
			this.buttonPanel = new Panel();
			this.buttonPanel.Dock = DockStyle.Bottom;
			this.buttonPanel.Height = 40;
			this.OkButton = new ZephirButton();
			this.OkButton.Text = "OK";
			this.OkButton.DialogResult = DialogResult.OK;
			this.OkButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.AbbrechenButton = new ZephirButton();
			this.AbbrechenButton.Text = "Abbrechen";
			this.AbbrechenButton.DialogResult = DialogResult.Cancel;
			this.AbbrechenButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.AbbrechenButton.Click += (s, e) => { if (!this.Modal) this.Close(); };
			this.buttonPanel.Controls.Add(this.OkButton);
			this.buttonPanel.Controls.Add(this.AbbrechenButton);
			this.buttonPanel.Layout += this.ButtonPanel_Layout;
			this.Controls.Add(this.buttonPanel);
		}

		/// <summary>
		/// A dialog whose help opens the given chapter of the manual.
		/// </summary>
		public ZephirDialog(Helper.HandBuchTyp HandBuchTyp)
			: this()
		{
			this.HandBuchTyp = HandBuchTyp;
		}

		/// <summary>
		/// The OK and Abbrechen buttons of buttonPanel under the names the designers use.
		/// </summary>
		protected ZephirButton buOK
		{
			get { return this.OkButton; }
		}

		protected ZephirButton buAbbrechen
		{
			get { return this.AbbrechenButton; }
		}

		/// <summary>
		/// True while the dialog fills its controls: change handlers then ignore the changes.
		/// </summary>
		protected bool isLoading = false;

		/// <summary>
		/// Checks every validatable control below the given one; false when one refused its input (it then
		/// has the focus).
		/// </summary>
		protected bool ValidateAllControls(Control Container)
		{
			return Misc.ZephirDialogHelper.ValidateAllControls(Container);
		}

		private void ButtonPanel_Layout(object sender, LayoutEventArgs e)
		{
			int x = this.buttonPanel.ClientSize.Width - 8;
			foreach (ZephirButton b in new[] { this.AbbrechenButton, this.OkButton })
			{
				if (!b.Visible && this.buttonPanel.Visible)
					continue;
				x -= b.Width;
				b.Location = new Point(x, (this.buttonPanel.ClientSize.Height - b.Height) / 2);
				x -= 8;
			}
		}

		/// <summary>
		/// True when the dialog has an OK or Cancel button outside buttonPanel.
		/// </summary>
		private bool HatEigeneSchaltflächen(Control Container)
		{
			foreach (Control c in Container.Controls)
			{
				if (c == this.buttonPanel)
					continue;
				IButtonControl b = c as IButtonControl;
				if (b != null && (b.DialogResult == DialogResult.OK || b.DialogResult == DialogResult.Cancel
					|| c.Name == "buOK" || c.Name == "buAbbrechen" || c.Name == "buOk"))
					return true;
				if (this.HatEigeneSchaltflächen(c))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Whether the dialog keeps its size and place per user.
		/// </summary>
		[DefaultValue(true)]
		public bool FensterwerteMerken { get; set; } = true;

		protected override void OnLoad(EventArgs e)
		{
			if (!this.DesignMode)
			{
				bool eigene = this.HatEigeneSchaltflächen(this) || (this.AcceptButton != null && this.AcceptButton != (IButtonControl)this.OkButton);
				this.buttonPanel.Visible = !eigene;
				if (!eigene)
				{
					if (this.AcceptButton == null && this.OkButton.Visible)
						this.AcceptButton = this.OkButton;
					if (this.CancelButton == null && this.AbbrechenButton.Visible)
						this.CancelButton = this.AbbrechenButton;
				}
			}
			base.OnLoad(e);
			if (!this.DesignMode && this.FensterwerteMerken && !this.fensterwerteGeladen)
			{
				this.fensterwerteGeladen = true;
				this.GetWindowValues();
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			if (!this.DesignMode && this.FensterwerteMerken)
				this.SaveWindowValues();
			base.OnClosed(e);
		}

		private bool schließenAbgelehnt = false;

		/// <summary>
		/// Mono raises the closing events of a modal dialog already when its DialogResult is set, and sets it
		/// back to None when they refuse; a Close() that follows (DialogResult = OK; Close();) then closed the
		/// dialog as Cancel. As on .NET, a Close in the same step as a refused result keeps the dialog open.
		/// </summary>
		public new DialogResult DialogResult
		{
			get { return base.DialogResult; }
			set
			{
				base.DialogResult = value;
				this.schließenAbgelehnt = value != DialogResult.None && this.Modal && base.DialogResult == DialogResult.None;
				if (this.schließenAbgelehnt)
					this.BeginInvoke(new Action(() => this.schließenAbgelehnt = false));
			}
		}

		protected override void WndProc(ref Message m)
		{
			// WM_CLOSE
			if (m.Msg == 0x0010 && this.schließenAbgelehnt)
			{
				this.schließenAbgelehnt = false;
				return;
			}
			base.WndProc(ref m);
		}

		private Control fokusVorDialog;

		/// <summary>
		/// After a dialog or message box over this dialog closed, the control that had the focus has it again.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			this.fokusVorDialog = Misc.ZephirDialogHelper.FokusZurückgeben(this, this.fokusVorDialog);
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Escape && this.CancelButton == null && this.Modal)
			{
				this.DialogResult = DialogResult.Cancel;
				return true;
			}
			// F2 is OK, as the dialogs' OK buttons name it ("F2 oder StrgEnter")
			Button ok = this.AcceptButton as Button;
			if (keyData == Keys.F2 && ok != null && ok.Visible && ok.Enabled)
			{
				ok.Focus();
				ok.PerformClick();
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		#region Fensterwerte

		private static string FensterwerteDatei
		{
			get
			{
				return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Zephir"), "Fenster.xml");
			}
		}

		/// <summary>
		/// Key of the window in the user's settings.
		/// </summary>
		protected virtual string FensterSchlüssel
		{
			get { return this.GetType().FullName; }
		}

		private bool Größenveränderlich
		{
			get { return this.FormBorderStyle == FormBorderStyle.Sizable || this.FormBorderStyle == FormBorderStyle.SizableToolWindow; }
		}

		/// <summary>
		/// Takes the size and place the user left the window in last time (resizable windows only; a place
		/// off every screen is not taken).
		/// </summary>
		protected virtual void GetWindowValues()
		{
			if (!this.Größenveränderlich)
				return;
			try
			{
				if (!File.Exists(FensterwerteDatei))
					return;
				XDocument doc = XDocument.Load(FensterwerteDatei);
				foreach (XElement f in doc.Root.Elements("Fenster"))
				{
					if ((string)f.Attribute("Name") != this.FensterSchlüssel)
						continue;
					Rectangle r = new Rectangle((int)f.Attribute("X"), (int)f.Attribute("Y"), (int)f.Attribute("Width"), (int)f.Attribute("Height"));
					if (r.Width < this.MinimumSize.Width || r.Height < this.MinimumSize.Height || r.Width <= 0 || r.Height <= 0)
						return;
					bool sichtbar = false;
					foreach (Screen s in Screen.AllScreens)
						if (s.WorkingArea.IntersectsWith(r))
							sichtbar = true;
					if (!sichtbar)
						r.Location = this.Location;
					else
						this.StartPosition = FormStartPosition.Manual;
					this.Bounds = r;
					if ((bool?)f.Attribute("Maximized") == true)
						this.WindowState = FormWindowState.Maximized;
					return;
				}
			}
			catch (Exception)
			{
				// unreadable settings: the window opens as designed
			}
		}

		/// <summary>
		/// Saves the size and place of the window for the user (resizable windows only).
		/// </summary>
		protected virtual void SaveWindowValues()
		{
			if (!this.Größenveränderlich || this.WindowState == FormWindowState.Minimized)
				return;
			try
			{
				XDocument doc = File.Exists(FensterwerteDatei) ? XDocument.Load(FensterwerteDatei) : new XDocument(new XElement("Fensterwerte"));
				foreach (XElement alt in doc.Root.Elements("Fenster"))
					if ((string)alt.Attribute("Name") == this.FensterSchlüssel)
					{
						alt.Remove();
						break;
					}
				Rectangle r = this.WindowState == FormWindowState.Normal ? this.Bounds : this.RestoreBounds;
				doc.Root.Add(new XElement("Fenster", new XAttribute("Name", this.FensterSchlüssel),
					new XAttribute("X", r.X), new XAttribute("Y", r.Y), new XAttribute("Width", r.Width), new XAttribute("Height", r.Height),
					new XAttribute("Maximized", this.WindowState == FormWindowState.Maximized)));
				Directory.CreateDirectory(Path.GetDirectoryName(FensterwerteDatei));
				doc.Save(FensterwerteDatei);
			}
			catch (Exception)
			{
				// settings that cannot be written are skipped
			}
		}

		#endregion
	}
}
