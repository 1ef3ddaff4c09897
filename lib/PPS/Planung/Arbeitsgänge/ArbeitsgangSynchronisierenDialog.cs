using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Abfrage vor dem Synchronisieren der Arbeitsgänge mit den Ressourcen: welche Arbeitsgänge (1 der
	/// geöffnete, 2 die der letzten Suche, 3 alle), ob auch Arbeitsgänge ohne "Werte aus Stamm" die Werte
	/// der Ressourcen übernehmen und ob inaktive Ressourcen entfernt werden.
	/// </summary>
	public class ArbeitsgangSynchronisierenDialog : ZephirDialog
	{
		private RadioButton rbAktueller;
		private RadioButton rbSuche;
		private RadioButton rbAlle;
		private ZephirCheckBox cbImmerWerteAusStamm;
		private ZephirCheckBox cbInaktiveLöschen;

		/// <param name="ImmerWerteAusStammAnbieten">Die Wahl "auch ohne Werte aus Stamm" wird angeboten.</param>
		/// <param name="AktuellerArbeitsgang">Ein Arbeitsgang ist geöffnet (Auswahl 1 möglich).</param>
		public ArbeitsgangSynchronisierenDialog(bool ImmerWerteAusStammAnbieten, bool AktuellerArbeitsgang)
		{
			InitializeComponent();
			cbImmerWerteAusStamm.Enabled = ImmerWerteAusStammAnbieten;
			rbAktueller.Enabled = AktuellerArbeitsgang;
			if (AktuellerArbeitsgang)
				rbAktueller.Checked = true;
			else
				rbSuche.Checked = true;
		}

		/// <summary>
		/// 1: der geöffnete Arbeitsgang, 2: die Arbeitsgänge der letzten Suche, 3: alle Arbeitsgänge.
		/// </summary>
		public int Auswahlmodus
		{
			get { return rbAktueller.Checked ? 1 : rbSuche.Checked ? 2 : 3; }
		}

		public bool ImmerWerteAusStamm
		{
			get { return cbImmerWerteAusStamm.Enabled && cbImmerWerteAusStamm.Checked; }
		}

		public bool InaktiveRessourcenLöschen
		{
			get { return cbInaktiveLöschen.Checked; }
		}

		private void InitializeComponent()
		{
			rbAktueller = new RadioButton();
			rbSuche = new RadioButton();
			rbAlle = new RadioButton();
			cbImmerWerteAusStamm = new ZephirCheckBox();
			cbInaktiveLöschen = new ZephirCheckBox();
			SuspendLayout();
			int y = 10;
			foreach (Control feld in new Control[] { rbAktueller, rbSuche, rbAlle, cbImmerWerteAusStamm, cbInaktiveLöschen })
			{
				feld.Location = new Point(12, y);
				feld.Size = new Size(380, 22);
				Controls.Add(feld);
				y += 26;
			}
			rbAktueller.Text = Sprachtools.Translate("den geöffneten Arbeitsgang synchronisieren");
			rbSuche.Text = Sprachtools.Translate("die Arbeitsgänge der Suche synchronisieren");
			rbAlle.Text = Sprachtools.Translate("alle Arbeitsgänge synchronisieren");
			cbImmerWerteAusStamm.Text = Sprachtools.Translate("auch Arbeitsgänge ohne 'Werte aus Stamm'");
			cbInaktiveLöschen.Text = Sprachtools.Translate("inaktive Ressourcen löschen");
			ClientSize = new Size(404, y + 48);
			Name = "ArbeitsgangSynchronisierenDialog";
			Text = Sprachtools.Translate("Arbeitsgänge synchronisieren");
			ResumeLayout(false);
		}
	}
}
