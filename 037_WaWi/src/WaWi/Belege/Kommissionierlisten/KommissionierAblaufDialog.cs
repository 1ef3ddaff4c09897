/*
 * Shows a read-only message followed by a translated explanation of three ways to continue
 * picking, and records which of the three buttons was pressed. The constructor fills the text box,
 * bolds the three keywords, sets tooltips and gives the Manuell button focus. Each click handler
 * stores its choice in a field, sets DialogResult and closes the form. After the dialog closes,
 * the caller reads the choice through Kommissionierungsablauf.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Belege.Kommissionierlisten
{
	public partial class KommissionierAblaufDialog : ZephirBaseDialog
	{
		private PackplanKommissionierungsAblauf ablauf;

		public KommissionierAblaufDialog(string Meldung)
		{
			InitializeComponent();
			// Without a current user the dialog stays blank: there is no message, bolding,
			// tooltips or default focus.
			if (User.Current == null) return;


			tbMeldung.Text = Meldung + KommissionierAblaufAuswahlString();

			Font font = new(tbMeldung.Font, FontStyle.Bold);
			// The box draws with this font, so it is released when the dialog is destroyed.
			Disposed += delegate { font.Dispose(); };

			string suchtext;
			int position;
			suchtext = Sprachtools.Translate("Fortfahren");
			// Bolds the first occurrence of each translated keyword; a keyword missing from
			// the message (Find returns -1) is skipped.
			position = tbMeldung.Find(suchtext);
			if (position >= 0)
			{
				tbMeldung.Select(position, suchtext.Length);
				tbMeldung.SelectionFont = font;
			}

			suchtext = Sprachtools.Translate("Automatisch");
			position = tbMeldung.Find(suchtext);
			if (position >= 0)
			{
				tbMeldung.Select(position, suchtext.Length);
				tbMeldung.SelectionFont = font;
			}

			suchtext = Sprachtools.Translate("Manuell");
			position = tbMeldung.Find(suchtext);
			if (position >= 0)
			{
				tbMeldung.Select(position, suchtext.Length);
				tbMeldung.SelectionFont = font;
			}

			// Clears the selection left by the last bolding step, so no keyword appears
			// highlighted and the caret starts at the top.
			tbMeldung.Select(0, 0);
			toolTip.SetToolTip(buAutomatisch, Sprachtools.Translate("Mengenanpassung automatisch durchführen"));
			toolTip.SetToolTip(buManuell, Sprachtools.Translate("Mengenanpassung manuell vornehmen"));
			toolTip.SetToolTip(buFortfahren, Sprachtools.Translate("Kommissionierung ohne Mengenanpassung fortfahren"));

			// Gives the Manuell button keyboard focus when the dialog opens.
			buManuell.Select();
		}

		/// <summary>
		/// If the window is closed without pressing a button, this keeps the enum's default value.
		/// </summary>
		internal PackplanKommissionierungsAblauf Kommissionierungsablauf => ablauf;

		private string KommissionierAblaufAuswahlString()
		{
			return Sprachtools.Translate("\r\n\r\nBitte wählen Sie die Art des weiteren Kommissionierungsablaufs:")
				+ Sprachtools.Translate("\r\n\r\nFortfahren - Kommissionierung ohne Berücksichtigung der Packplanmenge fortsetzen")
				+ Sprachtools.Translate("\r\nAutomatisch - Die Kommissionierung wird nach Ihren Vorgaben automatisch durchgeführt")
				+ Sprachtools.Translate("\r\nManuell - Sie können die Kommissioniermengen manuell anpassen (in der Kommissionierliste oder in den entsprechenden Belegen)");
		}

		private void buAutomatisch_Click(object sender, EventArgs e)
		{
			ablauf = PackplanKommissionierungsAblauf.Automatisch;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void buFortfahren_Click(object sender, EventArgs e)
		{
			ablauf = PackplanKommissionierungsAblauf.Keinen;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void buManuell_Click(object sender, EventArgs e)
		{
			ablauf = PackplanKommissionierungsAblauf.Manuell;
			// Unlike the other two choices, this one ends with Cancel, and so does closing the
			// window. Callers must read Kommissionierungsablauf to tell the manual choice apart
			// from a plain close.
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}
}
