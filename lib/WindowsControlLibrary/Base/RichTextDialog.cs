using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.ZephirEinrichtung;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Bearbeitet einen RTF-Text (Kurz-, Lang-, Notiztext einer Position); nach OK steht der Text in <see cref="Rtf"/>.
	/// Geschützt: nur lesen, OK schließt ohne Änderung.
	/// </summary>
	public class RichTextDialog : ZephirBaseDialog
	{
		public RichTextBox ucRtf;
		private Button buOK;
		private Button buAbbrechen;
		private bool langOderKurzText;

		public RichTextDialog()
		{
			ucRtf = new RichTextBox { Dock = DockStyle.Fill, AcceptsTab = true };
			buOK = new Button { Text = Sprachtools.Translate("OK"), DialogResult = DialogResult.OK };
			buAbbrechen = new Button { Text = Sprachtools.Translate("Abbrechen"), DialogResult = DialogResult.Cancel };
			FlowLayoutPanel pnButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			pnButtons.Controls.Add(buAbbrechen);
			pnButtons.Controls.Add(buOK);
			Controls.Add(ucRtf);
			Controls.Add(pnButtons);
			CancelButton = buAbbrechen;
			ClientSize = new System.Drawing.Size(520, 220);
		}

		/// <summary>True: ein Langtext (höheres Fenster), false: ein Kurztext.</summary>
		public bool LangOderKurzText
		{
			get { return langOderKurzText; }
			set
			{
				langOderKurzText = value;
				ClientSize = new System.Drawing.Size(ClientSize.Width, value ? 420 : 220);
			}
		}

		public bool Geschützt
		{
			get { return ucRtf.ReadOnly; }
			set { ucRtf.ReadOnly = value; }
		}

		/// <summary>Die Schrift, mit der neuer Text geschrieben wird.</summary>
		public void FontVorgabe(SchriftartVoreinstellung schrift)
		{
			if (schrift != null && schrift.Font != null)
			{
				ucRtf.Font = schrift.Font;
				ucRtf.ForeColor = schrift.Farbe;
			}
		}

		/// <summary>Der Text als RTF; ein leerer oder einfacher Text wird als solcher übernommen.</summary>
		public string Rtf
		{
			get { return ucRtf.Rtf; }
			set
			{
				if (string.IsNullOrEmpty(value) || !value.StartsWith("{\\rtf"))
					ucRtf.Text = value ?? "";
				else
					ucRtf.Rtf = value;
			}
		}
	}
}
