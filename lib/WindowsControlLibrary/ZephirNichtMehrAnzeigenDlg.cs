using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Ein Hinweis mit den Schaltflächen einer MessageBox und dem Kästchen "nicht mehr anzeigen". Der
	/// Aufrufer gibt an, ob das Kästchen schon gesetzt ist (dann zeigt er den Dialog nicht), und liest
	/// nach dem Schließen mit <see cref="GetCheckedState"/>, ob es gesetzt wurde.
	/// </summary>
	public class ZephirNichtMehrAnzeigenDlg : ZephirBaseDialog
	{
		private Label lbText;
		private CheckBox cbNichtMehrAnzeigen;
		private FlowLayoutPanel pnButtons;

		/// <param name="showCheckbox">Das Kästchen auch ohne eigenen Text zeigen.</param>
		/// <param name="checkboxText">Text des Kästchens (gesetzt: das Kästchen wird gezeigt).</param>
		/// <param name="checkedState">Ob das Kästchen schon gesetzt ist.</param>
		public ZephirNichtMehrAnzeigenDlg(bool showCheckbox, string text, string caption, MessageBoxButtons buttons, string checkboxText = null, bool checkedState = false)
		{
			InitializeComponent();
			this.Text = caption;
			this.lbText.Text = text;
			this.cbNichtMehrAnzeigen.Text = checkboxText ?? Sprachtools.Translate("Nicht mehr anzeigen");
			this.cbNichtMehrAnzeigen.Checked = checkedState;
			this.cbNichtMehrAnzeigen.Visible = showCheckbox || checkboxText != null;
			switch (buttons)
			{
				case MessageBoxButtons.OKCancel:
					AddButton("OK", DialogResult.OK); AddButton("Abbrechen", DialogResult.Cancel); break;
				case MessageBoxButtons.YesNo:
					AddButton("Ja", DialogResult.Yes); AddButton("Nein", DialogResult.No); break;
				case MessageBoxButtons.YesNoCancel:
					AddButton("Ja", DialogResult.Yes); AddButton("Nein", DialogResult.No); AddButton("Abbrechen", DialogResult.Cancel); break;
				case MessageBoxButtons.RetryCancel:
					AddButton("Wiederholen", DialogResult.Retry); AddButton("Abbrechen", DialogResult.Cancel); break;
				case MessageBoxButtons.AbortRetryIgnore:
					AddButton("Abbrechen", DialogResult.Abort); AddButton("Wiederholen", DialogResult.Retry); AddButton("Ignorieren", DialogResult.Ignore); break;
				default:
					AddButton("OK", DialogResult.OK); break;
			}
		}

		/// <summary>Ob das Kästchen "nicht mehr anzeigen" gesetzt ist.</summary>
		public bool GetCheckedState()
		{
			return cbNichtMehrAnzeigen.Checked;
		}

		/// <summary>Ob das Kästchen "nicht mehr anzeigen" gezeigt wird.</summary>
		public bool CheckBoxVisible
		{
			get { return cbNichtMehrAnzeigen.Visible; }
			set { cbNichtMehrAnzeigen.Visible = value; }
		}

		/// <summary>Beschriftet die Schaltfläche mit diesem Ergebnis neu.</summary>
		public void SetButtonCaption(DialogResult ergebnis, string text)
		{
			foreach (Button bu in pnButtons.Controls)
				if (bu.DialogResult == ergebnis)
					bu.Text = text;
		}

		/// <summary>Legt die Schaltflächen an diese Stelle (statt unten über die ganze Breite).</summary>
		public void SetButtonLocation(System.Drawing.Point location)
		{
			pnButtons.Dock = DockStyle.None;
			pnButtons.Location = location;
			pnButtons.Width = ClientSize.Width - location.X;
		}

		private void AddButton(string text, DialogResult ergebnis)
		{
			Button bu = new Button { Text = Sprachtools.Translate(text), DialogResult = ergebnis };
			pnButtons.Controls.Add(bu);
			if (pnButtons.Controls.Count == 1)
				this.AcceptButton = bu;
			if (ergebnis == DialogResult.Cancel || ergebnis == DialogResult.No)
				this.CancelButton = bu;
		}

		private void InitializeComponent()
		{
			this.lbText = new Label { Dock = DockStyle.Fill, Padding = new Padding(8) };
			this.cbNichtMehrAnzeigen = new CheckBox { Dock = DockStyle.Bottom, Padding = new Padding(8, 0, 0, 0) };
			this.pnButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			this.Controls.Add(this.lbText);
			this.Controls.Add(this.cbNichtMehrAnzeigen);
			this.Controls.Add(this.pnButtons);
			this.ClientSize = new System.Drawing.Size(420, 180);
		}
	}
}
