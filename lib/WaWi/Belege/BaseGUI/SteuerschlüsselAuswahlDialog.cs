using System.Windows.Forms;
using FiBuModul.Steuerschlüssel;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Ein Beleg hat höchstens drei Steuerschlüssel. Bringt eine Position einen vierten
	/// (<see cref="SteuerschlüsselOrg"/>), wählt der Benutzer einen der drei des Belegs; nach OK ist
	/// <see cref="SteuerschlüsselOrg"/> der gewählte.
	/// </summary>
	public class SteuerschlüsselAuswahlDialog : ZephirBaseDialog
	{
		private Label lbText;
		private RadioButton rb1;
		private RadioButton rb2;
		private RadioButton rb3;
		private Button buOK;
		private Button buAbbrechen;
		private Steuerschlüssel steuerschlüsselOrg;
		private Steuerschlüssel steuerschlüssel1;
		private Steuerschlüssel steuerschlüssel2;
		private Steuerschlüssel steuerschlüssel3;

		public SteuerschlüsselAuswahlDialog()
		{
			InitializeComponent();
		}

		/// <summary>Der Steuerschlüssel der Position; nach OK der gewählte des Belegs.</summary>
		public Steuerschlüssel SteuerschlüsselOrg
		{
			get { return steuerschlüsselOrg; }
			set
			{
				steuerschlüsselOrg = value;
				lbText.Text = Sprachtools.Translate("Es dürfen maximal 3 verschiedene Steuerschlüssel vorhanden sein.") + "\r\n"
					+ Sprachtools.Translate("Statt '{0}' verwenden:", value == null ? "" : value.ToString());
			}
		}

		public Steuerschlüssel Steuerschlüssel1
		{
			get { return steuerschlüssel1; }
			set { steuerschlüssel1 = value; Zeigen(rb1, value); }
		}

		public Steuerschlüssel Steuerschlüssel2
		{
			get { return steuerschlüssel2; }
			set { steuerschlüssel2 = value; Zeigen(rb2, value); }
		}

		public Steuerschlüssel Steuerschlüssel3
		{
			get { return steuerschlüssel3; }
			set { steuerschlüssel3 = value; Zeigen(rb3, value); }
		}

		private static void Zeigen(RadioButton rb, Steuerschlüssel schlüssel)
		{
			rb.Text = schlüssel == null ? "" : schlüssel.ToString();
			rb.Enabled = schlüssel != null;
		}

		/// <summary>Das gewählte Feld (keines gewählt: kein OK).</summary>
		protected override bool DialogResultOKAllowed
		{
			get { return rb1.Checked || rb2.Checked || rb3.Checked; }
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			if (!e.Cancel && this.DialogResult == DialogResult.OK)
				steuerschlüsselOrg = rb1.Checked ? steuerschlüssel1 : (rb2.Checked ? steuerschlüssel2 : steuerschlüssel3);
		}

		private void InitializeComponent()
		{
			this.lbText = new Label { Dock = DockStyle.Top, Height = 48, Padding = new Padding(8) };
			this.rb1 = new RadioButton { Dock = DockStyle.Top, Padding = new Padding(8, 0, 0, 0) };
			this.rb2 = new RadioButton { Dock = DockStyle.Top, Padding = new Padding(8, 0, 0, 0) };
			this.rb3 = new RadioButton { Dock = DockStyle.Top, Padding = new Padding(8, 0, 0, 0) };
			this.buOK = new Button { Text = Sprachtools.Translate("OK"), DialogResult = DialogResult.OK };
			this.buAbbrechen = new Button { Text = Sprachtools.Translate("Abbrechen"), DialogResult = DialogResult.Cancel };
			FlowLayoutPanel pnButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			pnButtons.Controls.Add(this.buAbbrechen);
			pnButtons.Controls.Add(this.buOK);
			this.Controls.Add(this.rb3);
			this.Controls.Add(this.rb2);
			this.Controls.Add(this.rb1);
			this.Controls.Add(this.lbText);
			this.Controls.Add(pnButtons);
			this.AcceptButton = this.buOK;
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(380, 200);
			this.Text = Sprachtools.Translate("Steuerschlüssel");
		}
	}
}
