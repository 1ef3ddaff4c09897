/*
 * Event handlers for the setup form keep two pairs of options mutually exclusive: automatic
 * completion with the GUTMENGE, GESAMT_GUTMENGE or SOLLMENGE strategy versus restrictive BDE, and
 * rough scheduling versus calendar-week scheduling. The completion strategy and BDE flag are
 * written into aktEinrichtung, and each accepted change calls DatensatzWurdeVerändert. Only the
 * completion, stock-strategy and BDE handlers skip their work while base.IsLoading is set.
 */
using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace PPS.Einrichtung
{
	public partial class PPSEinrichtungForm : ZephirBaseForm2
	{
		private void cobFertigstellen_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (base.IsLoading)
			{
				return;
			}
			if (cbRestriktiveBDE.Checked && (((PPSEinrichtungFerigstellenStrategieWrapper)cobFertigstellen.SelectedItem).Strategie == AutoFertistellenStrategie.GUTMENGE || ((PPSEinrichtungFerigstellenStrategieWrapper)cobFertigstellen.SelectedItem).Strategie == AutoFertistellenStrategie.GESAMT_GUTMENGE || ((PPSEinrichtungFerigstellenStrategieWrapper)cobFertigstellen.SelectedItem).Strategie == AutoFertistellenStrategie.SOLLMENGE))
			{
				// Answering Yes keeps the chosen completion strategy and clears restrictive
				// shop-floor capture; No reverts the strategy to index 0 and stores that strategy.
				if (MessageBox.Show(this, Sprachtools.Translate("Das automatische Fertigmelden und Abschließen von Fertigungsaufträgen und die restriktive BDE schließen sich aus.\nMöchten Sie die restriktive BDE zurücksetzen."), Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{
					aktEinrichtung.RestriktiveBDE = false;
					cbRestriktiveBDE.Checked = false;
				}
				else
				{
					// The handler is detached while the index is reset, so the reset neither
					// re-enters this method nor asks the question again.
					cobFertigstellen.SelectedIndexChanged -= new EventHandler(cobFertigstellen_SelectedIndexChanged);
					cobFertigstellen.SelectedIndex = 0;
					cobFertigstellen.SelectedIndexChanged += new EventHandler(cobFertigstellen_SelectedIndexChanged);
					if (cobFertigstellen.SelectedItem != null)
					{
						aktEinrichtung.PPSEinrichtungFertigstellenStrategie = ((PPSEinrichtungFerigstellenStrategieWrapper)cobFertigstellen.SelectedItem).Strategie;
						DatensatzWurdeVerändert();
					}
					return;
				}
			}
			// Reached when the conflict does not apply or the user answered Yes; the record is
			// marked changed before the strategy is copied.
			DatensatzWurdeVerändert();
			if (cobFertigstellen.SelectedItem != null)
			{
				aktEinrichtung.PPSEinrichtungFertigstellenStrategie = ((PPSEinrichtungFerigstellenStrategieWrapper)cobFertigstellen.SelectedItem).Strategie;
			}
		}

		private void cobLagerhaltungsstrategie_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (base.IsLoading)
			{
				return;
			}
			DatensatzWurdeVerändert();
		}

		private void cbRestriktiveBDE_CheckedChanged(object sender, EventArgs e)
		{
			if (base.IsLoading)
			{
				return;
			}
			// The conflict is checked against the strategy stored in aktEinrichtung, not the combo
			// box selection.
			if (cbRestriktiveBDE.Checked && (aktEinrichtung.PPSEinrichtungFertigstellenStrategie == AutoFertistellenStrategie.GUTMENGE || aktEinrichtung.PPSEinrichtungFertigstellenStrategie == AutoFertistellenStrategie.GESAMT_GUTMENGE || aktEinrichtung.PPSEinrichtungFertigstellenStrategie == AutoFertistellenStrategie.SOLLMENGE))
			{
				if (MessageBox.Show(this, Sprachtools.Translate("Die restriktive BDE und das automatische Fertigmelden von Fertigungsaufträgen schließen sich aus.\nMöchten Sie das automatische Fertigmelden von Fertigungsaufträgen auf manuell setzen."), Sprachtools.S_Fehler, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{
					// Changing the index raises cobFertigstellen_SelectedIndexChanged if the index
					// actually changes, and that handler stores the strategy and marks the record
					// changed.
					cobFertigstellen.SelectedIndex = 0;
				}
				else
				{
					aktEinrichtung.RestriktiveBDE = false;
					// Setting Checked to false raises this handler again, but the unchecked state
					// skips the conflict test.
					cbRestriktiveBDE.Checked = false;
				}
			}
		}

		private void cbGrobterminierung_CheckedChanged(object sender, EventArgs e)
		{
			if (cbGrobterminierung.Checked)
			{
				cbKwTerminieung.Enabled = false;
				// Unchecking here keeps the two scheduling modes from both being checked.
				cbKwTerminieung.Checked = false;
			}
			else
			{
				cbKwTerminieung.Enabled = true;
			}
			DatensatzWurdeVerändert();
		}

		private void cbKwTerminieung_CheckedChanged(object sender, EventArgs e)
		{
			if (cbKwTerminieung.Checked)
			{
				cbGrobterminierung.Enabled = false;
				cbGrobterminierung.Checked = false;
				// ucVorlauf is enabled only while calendar-week scheduling is checked.
				ucVorlauf.Enabled = true;
			}
			else
			{
				cbGrobterminierung.Enabled = true;
				ucVorlauf.Enabled = false;
			}
			DatensatzWurdeVerändert();
		}

		protected override void Dispose(bool disposing)
		{
			// components is null when no designer-created components exist.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
