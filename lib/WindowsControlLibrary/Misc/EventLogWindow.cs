using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Zeigt eine längere Meldung (Protokoll, Liste von Hinweisen) in einem Textfeld an, aus
	/// dem sie kopiert werden kann; geschlossen wird mit OK (oder mit den Knöpfen einer Frage).
	/// </summary>
	public class EventLogWindow : ZephirBaseDialog
	{
		private TextBox textbox;
		private Button buOK;
		private Button buKopieren;

		public EventLogWindow(string text)
			: this(text, Sprachtools.Translate("Meldungen"))
		{
		}

		public EventLogWindow(string text, string titel)
			: this(text, titel, MessageBoxButtons.OK)
		{
		}

		/// <summary>
		/// Die Meldung mit einer Frage: statt OK zeigt das Fenster die Knöpfe "knöpfe" (wie
		/// MessageBox); ShowDialog liefert das Ergebnis des gedrückten Knopfes.
		/// </summary>
		public EventLogWindow(string text, string titel, MessageBoxButtons knöpfe)
		{
			InitializeComponent();
			Text = titel ?? "";
			textbox.Text = (text ?? "").Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
			textbox.Select(0, 0);
			if (knöpfe != MessageBoxButtons.OK)
				KnöpfeSetzen(knöpfe);
		}

		/// <summary>
		/// Ersetzt den OK-Knopf durch die Knöpfe "knöpfe", rechts unten nebeneinander.
		/// </summary>
		private void KnöpfeSetzen(MessageBoxButtons knöpfe)
		{
			DialogResult[] ergebnisse;
			switch (knöpfe)
			{
				case MessageBoxButtons.OKCancel:
					ergebnisse = new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
					break;
				case MessageBoxButtons.AbortRetryIgnore:
					ergebnisse = new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
					break;
				case MessageBoxButtons.YesNoCancel:
					ergebnisse = new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
					break;
				case MessageBoxButtons.YesNo:
					ergebnisse = new DialogResult[] { DialogResult.Yes, DialogResult.No };
					break;
				case MessageBoxButtons.RetryCancel:
					ergebnisse = new DialogResult[] { DialogResult.Retry, DialogResult.Cancel };
					break;
				default:
					ergebnisse = new DialogResult[] { DialogResult.OK };
					break;
			}

			SuspendLayout();
			Controls.Remove(buOK);
			buOK.Dispose();
			AcceptButton = null;
			CancelButton = null;

			int x = ClientSize.Width - 8;
			for (int i = ergebnisse.Length - 1; i >= 0; i--)
			{
				Button knopf = new Button();
				knopf.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				knopf.DialogResult = ergebnisse[i];
				knopf.Size = new Size(100, 24);
				x -= knopf.Width;
				knopf.Location = new Point(x, 316);
				x -= 8;
				knopf.Name = "bu" + ergebnisse[i];
				knopf.TabIndex = 2 + i;
				knopf.Text = KnopfText(ergebnisse[i]);
				knopf.UseVisualStyleBackColor = true;
				Controls.Add(knopf);
				if (i == 0)
					AcceptButton = knopf;
				if (ergebnisse[i] == DialogResult.Cancel || (ergebnisse.Length == 2 && ergebnisse[i] == DialogResult.No))
					CancelButton = knopf;
			}
			ResumeLayout(false);
			PerformLayout();
		}

		private static string KnopfText(DialogResult ergebnis)
		{
			switch (ergebnis)
			{
				case DialogResult.Yes: return Sprachtools.Translate("Ja");
				case DialogResult.No: return Sprachtools.Translate("Nein");
				case DialogResult.Cancel: return Sprachtools.Translate("Abbrechen");
				case DialogResult.Abort: return Sprachtools.Translate("Abbrechen");
				case DialogResult.Retry: return Sprachtools.Translate("Wiederholen");
				case DialogResult.Ignore: return Sprachtools.Translate("Ignorieren");
				default: return Sprachtools.Translate("OK");
			}
		}

		private void InitializeComponent()
		{
			textbox = new TextBox();
			buOK = new Button();
			buKopieren = new Button();
			SuspendLayout();

			textbox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			textbox.Location = new Point(8, 8);
			textbox.Multiline = true;
			textbox.Name = "textbox";
			textbox.ReadOnly = true;
			textbox.ScrollBars = ScrollBars.Both;
			textbox.WordWrap = false;
			textbox.Size = new Size(476, 300);
			textbox.TabIndex = 0;

			buKopieren.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			buKopieren.Location = new Point(8, 316);
			buKopieren.Name = "buKopieren";
			buKopieren.Size = new Size(100, 24);
			buKopieren.TabIndex = 1;
			buKopieren.Text = Sprachtools.Translate("Kopieren");
			buKopieren.UseVisualStyleBackColor = true;
			buKopieren.Click += new EventHandler(buKopieren_Click);

			buOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buOK.DialogResult = DialogResult.OK;
			buOK.Location = new Point(384, 316);
			buOK.Name = "buOK";
			buOK.Size = new Size(100, 24);
			buOK.TabIndex = 2;
			buOK.Text = Sprachtools.Translate("OK");
			buOK.UseVisualStyleBackColor = true;

			AcceptButton = buOK;
			CancelButton = buOK;
			ClientSize = new Size(492, 348);
			Controls.Add(textbox);
			Controls.Add(buKopieren);
			Controls.Add(buOK);
			MinimizeBox = false;
			MaximizeBox = true;
			Name = "EventLogWindow";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
			PerformLayout();
		}

		private void buKopieren_Click(object sender, EventArgs e)
		{
			// true: der Text bleibt in der Zwischenablage, auch wenn das Programm endet.
			Clipboard.SetDataObject(textbox.Text, true);
		}
	}
}
