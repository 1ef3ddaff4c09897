using System;
using System.Drawing;
using System.Windows.Forms;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.BDE;
using Terminal.Steuerelemente;
using WindowsControlLibrary.BaseControls;

namespace Terminal
{
	/// <summary>
	/// Die Betriebsdatenerfassung des Terminals: die Übersicht (ucÜbersicht: Auftrag, Arbeitsgang, Mitarbeiter,
	/// Maschine, Zeiten) in einem eigenen Fenster; "Erfassen" öffnet zur gewählten Position die BDE (BDEDialog).
	/// </summary>
	public partial class TerminalOptionenForm
	{
		private ZephirButton buBDE;

		partial void BetriebsdatenerfassungErgänzen()
		{
			buBDE = new ZephirButton();
			buBDE.Location = new Point(436, 236);
			buBDE.Size = new Size(200, 60);
			buBDE.Text = "Betriebsdatenerfassung";
			buBDE.Click += buBDE_Click;
			buBDE.Enabled = dsPermSet.Edit;
			Controls.Add(buBDE);
		}

		private void buBDE_Click(object sender, EventArgs e)
		{
			if (!dsPermSet.Edit)
				return;
			using (Form fenster = new Form())
			{
				ucÜbersicht übersicht = new ucÜbersicht();
				übersicht.Dock = DockStyle.Fill;
				fenster.Text = "Betriebsdatenerfassung";
				fenster.ClientSize = übersicht.Size;
				fenster.Controls.Add(übersicht);
				übersicht.VerwerfenClick += delegate { fenster.Close(); };
				übersicht.ErfassenClick += delegate
				{
					FertigungsauftragPosition fap = übersicht.Erfassen();
					if (fap == null)
						return;
					using (BDEDialog dlg = new BDEDialog(fap, übersicht.ZeitObjekt, fap.FEAuftrag))
						dlg.ShowDialog(fenster);
					übersicht.Bereinigung();
				};
				fenster.ShowDialog(this);
			}
		}
	}
}
