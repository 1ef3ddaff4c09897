using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// Input field for a bar code scanner (which types the code and ends it with Enter): Scantext is the
	/// code read; when Enter ends the input the scan counts as complete and ScanComplete is raised. The
	/// DescriptionLabel (if any) is shown green after a complete scan. Read-only while Protected.
	/// </summary>
	public class ScannerTextbox : UserControl, IProtectableControl, IContentchangeableControl
	{
		private readonly TextBox textBox;
		private bool isScanComplete = false;
		private bool isProtected = false;
		private Label descriptionLabel = null;
		private Color labelFarbe = Color.Empty;

		public event EventHandler ScanComplete;
		public event EventHandler ContentChanged;

		public ScannerTextbox()
		{
			this.textBox = new TextBox();
			this.textBox.Dock = DockStyle.Fill;
			this.textBox.KeyDown += this.TextBox_KeyDown;
			this.textBox.TextChanged += this.TextBox_TextChanged;
			this.Controls.Add(this.textBox);
			this.Height = this.textBox.PreferredHeight;
		}

		/// <summary>
		/// The code read (or typed). Setting it starts a new, not yet complete scan.
		/// </summary>
		[DefaultValue("")]
		public string Scantext
		{
			get { return this.textBox.Text.Trim(); }
			set
			{
				this.textBox.Text = value ?? "";
				this.SetScanComplete(false);
			}
		}

		[Browsable(false)]
		public bool IsScanComplete
		{
			get { return this.isScanComplete; }
		}

		/// <summary>
		/// The label that names the field; it shows whether the scan is complete.
		/// </summary>
		[DefaultValue(null)]
		public Label DescriptionLabel
		{
			get { return this.descriptionLabel; }
			set
			{
				this.descriptionLabel = value;
				this.labelFarbe = value != null ? value.ForeColor : Color.Empty;
			}
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return this.isProtected; }
			set
			{
				this.isProtected = value;
				this.textBox.ReadOnly = value;
			}
		}

		public override Font Font
		{
			get { return base.Font; }
			set
			{
				base.Font = value;
				this.textBox.Font = value;
				this.Height = this.textBox.PreferredHeight;
			}
		}

		/// <summary>
		/// Raised when the field is emptied (the scan is cleared).
		/// </summary>
		public event EventHandler Clear;

		/// <summary>
		/// Marks the scan as complete (or not) without raising ScanComplete.
		/// </summary>
		public void SetScanComplete(bool Complete)
		{
			this.isScanComplete = Complete;
			if (this.descriptionLabel != null)
				this.descriptionLabel.ForeColor = Complete ? Color.Green : this.labelFarbe;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			this.textBox.Focus();
			this.textBox.SelectAll();
		}

		/// <summary>
		/// Where the check of a field outside the scanner field cancels the move into it (Handheld: an unknown article number
		/// in the picker, Tab), Mono's ContainerControl keeps that field as the scanner field's ActiveControl, and the next
		/// WM_SETFOCUS threw "Cannot activate invisible or disabled control." (closing the Handheld); as BasePicker, the scanner
		/// field then takes its own text box.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == 0x0007 && ActiveControl != null && !Contains(ActiveControl)) // WM_SETFOCUS
				ActiveControl = textBox;
			base.WndProc(ref m);
		}

		private void TextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Enter || this.isProtected)
				return;
			e.Handled = true;
			e.SuppressKeyPress = true;
			if (this.Scantext.Length == 0)
				return;
			this.SetScanComplete(true);
			if (this.ScanComplete != null)
				this.ScanComplete(this, EventArgs.Empty);
		}

		private void TextBox_TextChanged(object sender, EventArgs e)
		{
			if (this.isScanComplete && this.textBox.Focused)
				this.SetScanComplete(false);
			this.OnTextChanged(e);
			if (this.textBox.Text.Length == 0 && this.Clear != null)
				this.Clear(this, EventArgs.Empty);
			if (this.textBox.Focused && this.ContentChanged != null)
				this.ContentChanged(this, EventArgs.Empty);
		}
	}
}
