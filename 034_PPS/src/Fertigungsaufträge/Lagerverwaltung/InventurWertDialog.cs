/*
 * Lets the user choose a stock-take value for a production order position from one of three
 * sources: a manual entry, the unit cost from the order's final costing, or the unit cost from the
 * component's newest current cost estimate. The constructor works out both costed values once,
 * shows them in read-only boxes and preselects the manual option. The OK handler then copies the
 * chosen value into the public Inventurwert field.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge.Kalkulation;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Kalkulation2;
using PPS.PPSUtils;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Fertigungsaufträge.Lagerverwaltung {
	public class InventurWertDialog : ZephirDialog {
		/// <summary>
		/// Result of the dialog; it stays 0 unless the OK handler runs, and that handler is only
		/// attached when a user is logged in.
		/// </summary>
		public decimal Inventurwert;

		/// <summary>
		/// Final-costing unit value, set once in the constructor and 0 when it cannot be computed.
		/// </summary>
		private decimal InventueWertNachKalk;

		/// <summary>
		/// Unit value from the cost estimate, set once in the constructor and 0 when no usable
		/// costing exists.
		/// </summary>
		private decimal InventurWertVorKalk;

		private IContainer components;

		private DecimalTextBox tbInventurwert;

		private DecimalTextBox tbNachkalkulation;

		private DecimalTextBox tbVorkalkulation;

		private ZephirRadioButton rbVorkakalkulation;

		private ZephirRadioButton rbNachkalkulation;

		private ZephirRadioButton rbInventurWert;

		public InventurWertDialog(FertigungsauftragPosition FAP) {
			InitializeComponent();
			// Without a current user the dialog stays empty and OK is not wired, so Inventurwert
			// keeps 0.
			if (User.Current == null) {
				return;
			}
			OkButton.Click += OkButton_Click;
			try {
				// Any failure while building the final costing is swallowed, which leaves the
				// final-costing value at 0 instead of blocking the dialog.
				using (NachKalkulationDialog nachKalkulationDialog = new NachKalkulationDialog(FAP.FEAuftrag, false)) {
					// The using block disposes the costing dialog as soon as its actual unit value
					// has been read.
					InventueWertNachKalk = nachKalkulationDialog.dtbStückIst.Value;
				}
			} catch {
			}
			// Only the newest current costing of the item's component counts, because of ORDER BY
			// dateLetzteKalk DESC LIMIT 1.
			string text = "SELECT COUNT(ks.KalkMengenStaffelID) AS anzahl, k.Kalkulationsid FROM Kalkulation k LEFT JOIN KalkMengenStaffel ks ON k.KalkulationsID = ks.KalkulationsID  WHERE k.TechnologieID =" + Convert.ToInt64(FAP.KomponentenID) + " AND  k.bAktuell = 1 GROUP BY k.KalkulationsID ORDER BY k.dateLetzteKalk DESC LIMIT 1";
			// From the returned row, only the second column, the costing ID, is used below.
			IList singleRow_Raw = User.Current.Datenbankverbindung.getSingleRow_Raw(text, Array.Empty<Parameter>());
			if (singleRow_Raw != null && singleRow_Raw.Count != 0) {
				// Takes the unit cost of the first quantity tier only after the optional
				// calculation succeeds and calculation bases exist; otherwise the cost-estimate
				// value stays 0.
				PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation = new PPS.Planung.Technologien.Kalkulation.Kalkulation(Convert.ToInt32(((object[])(object)singleRow_Raw)[1]));
				if (kalkulation.KalkulationCollection.Count != 0 && Kalkulator.KalkulierenOptional(kalkulation.KalkulationCollection[0], kalkulation, false, null, null, true) && kalkulation.KalkulationsGrundlagen.Count != 0) {
					// A MengeAb of 0 is treated as 1, so the full cost becomes the unit value
					// instead of dividing by zero; e.g. 250 / 10 = 25, but 250 with MengeAb 0
					// stays 250.
					InventurWertVorKalk = kalkulation.KalkulationCollection[0].SelbstkostenMitZuschlag / ((kalkulation.KalkulationCollection[0].MengeAb.Wert == 0m) ? 1m : kalkulation.KalkulationCollection[0].MengeAb.Wert);
				}
			}
			tbNachkalkulation.Value = InventueWertNachKalk;
			tbVorkalkulation.Value = InventurWertVorKalk;
			// Preselecting the manual option means OK without any change returns the manual box's
			// value, which starts at 0.
			rbInventurWert.Checked = true;
		}

		/// <summary>
		/// The chosen source is copied into Inventurwert; the values shown read-only are not read
		/// back from their text boxes.
		/// </summary>
		protected void OkButton_Click(object sender, EventArgs e) {
			// The else branch covers the cost-estimate option and also the case where no option is
			// checked.
			if (rbInventurWert.Checked) {
				Inventurwert = tbInventurwert.Value;
			} else if (rbNachkalkulation.Checked) {
				Inventurwert = InventueWertNachKalk;
			} else {
				Inventurwert = InventurWertVorKalk;
			}
		}

		protected override void Dispose(bool disposing) {
			// The components field is never assigned in this class, so the null check prevents a
			// call on null.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			tbInventurwert = new DecimalTextBox();
			tbNachkalkulation = new DecimalTextBox();
			tbVorkalkulation = new DecimalTextBox();
			rbVorkakalkulation = new ZephirRadioButton();
			rbNachkalkulation = new ZephirRadioButton();
			rbInventurWert = new ZephirRadioButton();
			buttonPanel.SuspendLayout();
			SuspendLayout();
			buAbbrechen.Location = new System.Drawing.Point(243, 8);
			buOK.Location = new System.Drawing.Point(155, 8);
			buttonPanel.Location = new System.Drawing.Point(0, 92);
			buttonPanel.Size = new System.Drawing.Size(329, 40);
			tbInventurwert.Location = new System.Drawing.Point(227, 61);
			tbInventurwert.MaxValue = new decimal(new int[4]
			{
				1316134911,
				2328,
				0,
				0
			});
			tbInventurwert.MinValue = new decimal(new int[4]
			{
				1316134911,
				2328,
				0,
				-2147483648
			});
			tbInventurwert.Name = "tbInventurwert";
			tbInventurwert.Size = new System.Drawing.Size(97, 21);
			tbInventurwert.TabIndex = 1001;
			tbInventurwert.Value = new decimal(new int[4]
			{
				0,
				0,
				0,
				0
			});
			tbNachkalkulation.BackColor = System.Drawing.Color.Beige;
			tbNachkalkulation.ForeColor = System.Drawing.SystemColors.ControlText;
			tbNachkalkulation.Location = new System.Drawing.Point(227, 36);
			tbNachkalkulation.MaxValue = new decimal(new int[4]
			{
				276447222,
				23283,
				0,
				65536
			});
			tbNachkalkulation.MinValue = new decimal(new int[4]
			{
				276447222,
				23283,
				0,
				-2147418112
			});
			tbNachkalkulation.Name = "tbNachkalkulation";
			tbNachkalkulation.Protected = true;
			tbNachkalkulation.ReadOnly = true;
			tbNachkalkulation.Size = new System.Drawing.Size(97, 21);
			tbNachkalkulation.TabIndex = 1005;
			tbNachkalkulation.TabStop = false;
			tbNachkalkulation.Value = new decimal(new int[4]
			{
				0,
				0,
				0,
				0
			});
			tbVorkalkulation.BackColor = System.Drawing.Color.Beige;
			tbVorkalkulation.ForeColor = System.Drawing.SystemColors.ControlText;
			tbVorkalkulation.Location = new System.Drawing.Point(227, 9);
			tbVorkalkulation.MaxValue = new decimal(new int[4]
			{
				276447222,
				23283,
				0,
				65536
			});
			tbVorkalkulation.MinValue = new decimal(new int[4]
			{
				276447222,
				23283,
				0,
				-2147418112
			});
			tbVorkalkulation.Name = "tbVorkalkulation";
			tbVorkalkulation.Protected = true;
			tbVorkalkulation.ReadOnly = true;
			tbVorkalkulation.Size = new System.Drawing.Size(97, 21);
			tbVorkalkulation.TabIndex = 1006;
			tbVorkalkulation.TabStop = false;
			tbVorkalkulation.Value = new decimal(new int[4]
			{
				0,
				0,
				0,
				0
			});
			rbVorkakalkulation.AutoSize = true;
			rbVorkakalkulation.Location = new System.Drawing.Point(12, 10);
			rbVorkakalkulation.Name = "rbVorkakalkulation";
			rbVorkakalkulation.Size = new System.Drawing.Size(159, 19);
			rbVorkakalkulation.TabIndex = 1007;
			rbVorkakalkulation.TabStop = true;
			rbVorkakalkulation.Text = "Wert nach Vorkalkulation";
			rbVorkakalkulation.UseVisualStyleBackColor = true;
			rbNachkalkulation.AutoSize = true;
			rbNachkalkulation.Location = new System.Drawing.Point(12, 37);
			rbNachkalkulation.Name = "rbNachkalkulation";
			rbNachkalkulation.Size = new System.Drawing.Size(171, 19);
			rbNachkalkulation.TabIndex = 1008;
			rbNachkalkulation.TabStop = true;
			rbNachkalkulation.Text = "Wert nach Nachkalkulation";
			rbNachkalkulation.UseVisualStyleBackColor = true;
			rbInventurWert.AutoSize = true;
			rbInventurWert.Location = new System.Drawing.Point(12, 62);
			rbInventurWert.Name = "rbInventurWert";
			rbInventurWert.Size = new System.Drawing.Size(148, 19);
			rbInventurWert.TabIndex = 1009;
			rbInventurWert.TabStop = true;
			rbInventurWert.Text = "Manueller Inventurwert";
			rbInventurWert.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(329, 132);
			base.Controls.Add(rbInventurWert);
			base.Controls.Add(rbNachkalkulation);
			base.Controls.Add(rbVorkakalkulation);
			base.Controls.Add(tbVorkalkulation);
			base.Controls.Add(tbNachkalkulation);
			base.Controls.Add(tbInventurwert);
			base.MinimumSize = new System.Drawing.Size(270, 96);
			base.Name = "InventurWertDialog";
			Text = "Inventurwert setzen";
			base.Controls.SetChildIndex(buttonPanel, 0);
			base.Controls.SetChildIndex(tbInventurwert, 0);
			base.Controls.SetChildIndex(tbNachkalkulation, 0);
			base.Controls.SetChildIndex(tbVorkalkulation, 0);
			base.Controls.SetChildIndex(rbVorkakalkulation, 0);
			base.Controls.SetChildIndex(rbNachkalkulation, 0);
			base.Controls.SetChildIndex(rbInventurWert, 0);
			buttonPanel.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
