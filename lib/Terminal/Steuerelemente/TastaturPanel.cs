using System;
using System.Drawing;
using System.Windows.Forms;

namespace Terminal.Steuerelemente
{
	/// <summary>
	/// Bildschirmtastatur der Terminalmasken: jede Taste schreibt ihr Zeichen an die Schreibmarke
	/// der zugewiesenen TextBox (ersetzt eine Markierung); "←" löscht das Zeichen davor, "C" leert
	/// das Feld. Ohne TextBox tun die Tasten nichts.
	/// </summary>
	public class TastaturPanel : UserControl
	{
		private static readonly string[] Reihen =
		{
			"1234567890-",
			"QWERTZUIOPÜ",
			"ASDFGHJKLÖÄ",
			"YXCVBNM,./←",
		};

		private TextBox textBox;
		private readonly TableLayoutPanel tabelle;

		public TastaturPanel()
		{
			tabelle = new TableLayoutPanel();
			tabelle.Dock = DockStyle.Fill;
			tabelle.ColumnCount = Reihen[0].Length;
			tabelle.RowCount = Reihen.Length + 1;
			for (int c = 0; c < tabelle.ColumnCount; c++)
				tabelle.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / tabelle.ColumnCount));
			for (int r = 0; r < tabelle.RowCount; r++)
				tabelle.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / tabelle.RowCount));

			for (int r = 0; r < Reihen.Length; r++)
				for (int c = 0; c < Reihen[r].Length; c++)
					tabelle.Controls.Add(NeueTaste(Reihen[r][c].ToString()), c, r);

			Button leer = NeueTaste(" ");
			tabelle.Controls.Add(leer, 0, Reihen.Length);
			tabelle.SetColumnSpan(leer, tabelle.ColumnCount - 1);
			tabelle.Controls.Add(NeueTaste("C"), tabelle.ColumnCount - 1, Reihen.Length);

			Controls.Add(tabelle);
			Name = "TastaturPanel";
			Size = new Size(994, 259);
		}

		/// <summary>
		/// Das Feld, in das die Tasten schreiben.
		/// </summary>
		public TextBox TextBox
		{
			get { return textBox; }
			set { textBox = value; }
		}

		private Button NeueTaste(string zeichen)
		{
			Button b = new Button();
			b.Text = zeichen;
			b.Dock = DockStyle.Fill;
			b.Font = new Font("Arial", 16F, FontStyle.Bold);
			b.TabStop = false;
			b.Click += Taste_Click;
			return b;
		}

		private void Taste_Click(object sender, EventArgs e)
		{
			if (textBox == null || textBox.ReadOnly || !textBox.Enabled)
				return;
			string zeichen = ((Button)sender).Text;
			if (zeichen == "C")
				textBox.Clear();
			else if (zeichen == "←")
			{
				if (textBox.SelectionLength > 0)
					textBox.SelectedText = "";
				else if (textBox.SelectionStart > 0)
				{
					int pos = textBox.SelectionStart - 1;
					textBox.Text = textBox.Text.Remove(pos, 1);
					textBox.SelectionStart = pos;
				}
			}
			else
				textBox.SelectedText = zeichen;
			textBox.Focus();
		}
	}
}
