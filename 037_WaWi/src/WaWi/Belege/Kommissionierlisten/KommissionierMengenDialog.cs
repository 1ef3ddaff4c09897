/*
 * Shows a read-only message with a fixed list of choices appended, bolds the translated option
 * words in it, and lets the user choose between a smaller quantity, a larger quantity or
 * cancelling. Each button handler stores its choice in the field, sets DialogResult and closes the
 * dialog, so the caller reads Kommissionierungsart after the dialog returns.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Drawing;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

#endregion

namespace WaWi.Belege.Kommissionierlisten
{
	/// <summary>
	/// Abfrage der gewünschten Art der automatischen Kommissionierung
	/// </summary>
	public partial class KommissionierMengenDialog : WindowsControlLibrary.Base.ZephirBaseDialog
	{
		#region Membervariablen

		/// <summary>
		/// Set only by the three button handlers and read through Kommissionierungsart.
		/// </summary>
		private MengenKommissionierungsArt art;

		#endregion

		#region Konstruktoren

		/// <summary>
		/// Nimmt die Meldung entgegen
		/// </summary>
		public KommissionierMengenDialog(string Meldung, decimal Mindermenge)
		{
			InitializeComponent();
			// Without a current user the constructor stops here, so the message text, bold markup,
			// tooltips and button enabling are all skipped.
			if (User.Current == null)
				return;

			tbMeldung.Text = Meldung + KommissionierArtAuswahlString();
			Font fett = new Font(tbMeldung.Font, FontStyle.Bold);
			string suchtext = Sprachtools.Translate("Minderlieferung");
			// Find returns only the first occurrence, and the passed message comes first, so if it
			// contains the word, that occurrence is the one made bold.
			int anfang = tbMeldung.Find(suchtext);
			if (anfang >= 0)
			{
				tbMeldung.Select(anfang, suchtext.Length);
				tbMeldung.SelectionFont = fett;
			}
			suchtext = Sprachtools.Translate("Mehrlieferung");
			anfang = tbMeldung.Find(suchtext);
			if (anfang >= 0)
			{
				tbMeldung.Select(anfang, suchtext.Length);
				tbMeldung.SelectionFont = fett;
			}
			suchtext = Sprachtools.Translate("Abbrechen");
			anfang = tbMeldung.Find(suchtext);
			if (anfang >= 0)
			{
				tbMeldung.Select(anfang, suchtext.Length);
				tbMeldung.SelectionFont = fett;
			}
			// Collapsing the selection to the start leaves no text highlighted when the dialog
			// opens.
			tbMeldung.Select(0, 0);
			// The box draws with this font, so it is released when the dialog is destroyed.
			Disposed += delegate { fett.Dispose(); };
			// A Mindermenge of 0 or less, for example 0M, disables the smaller-quantity choice.
			buMinderlieferung.Enabled = Mindermenge > 0M;
			toolTip.SetToolTip(buMinderlieferung, Sprachtools.Translate("Menge automatisch als Minderlieferung anpassen"));
			toolTip.SetToolTip(buMehrlieferung, Sprachtools.Translate("Menge automatisch als Mehrlieferung anpassen"));
			toolTip.SetToolTip(buAbbruch, Sprachtools.Translate("Automatische Mengenanpassung abbrechen"));
			buMinderlieferung.Select();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Die gewählte Kommissionierungsart (Ergebnis des Dialogs
		/// </summary>
		internal MengenKommissionierungsArt Kommissionierungsart { get{ return art; } }

		#endregion

		#region Methoden

		private string KommissionierArtAuswahlString()
		{
			return Sprachtools.Translate("\r\n\r\nBitte wählen Sie die Art der automatischen Kommissionierung:") +
				   Sprachtools.Translate("\r\n\r\nMinderlieferung - Mengenanpassung an die nächstkleinere Mindermenge") +
				   Sprachtools.Translate("\r\nMehrlieferung - Mengenanpassung an die nächstgrößere Mehrmenge") +
				   Sprachtools.Translate("\r\nAbbrechen - Die automatische Kommissionierung abbrechen)");
		}

		private void buAbbruch_Click(object sender, System.EventArgs e)
		{
			// Keine together with Cancel lets the caller tell an abort from the two OK choices.
			art = MengenKommissionierungsArt.Keine;
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void buMehrlieferung_Click(object sender, System.EventArgs e)
		{
			art = MengenKommissionierungsArt.Mehrlieferung;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void buMinderlieferung_Click(object sender, System.EventArgs e)
		{
			art = MengenKommissionierungsArt.Minderlieferung;
			DialogResult = DialogResult.OK;
			Close();
		}

		#endregion
	}
}
