using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Zeigt eine längere Meldung (Protokoll, Liste von Hinweisen) in einem Textfeld an, aus
	/// dem sie kopiert werden kann; geschlossen wird mit OK.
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
		{
			InitializeComponent();
			Text = titel ?? "";
			textbox.Text = (text ?? "").Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
			textbox.Select(0, 0);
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
