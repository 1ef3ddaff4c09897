using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace AnlagenBuchhaltung.AbuEinrichtung
{
	/// <summary>
	/// Die Einrichtung der Anlagenbuchhaltung (AbuParameter): Höchstsatz der degressiven AfA, Grenze der
	/// geringwertigen Wirtschaftsgüter, kalkulatorischer Zinssatz und ob ein Erinnerungswert stehen bleibt.
	/// Ist die Anlagenbuchhaltung noch nicht eingerichtet, legt das erste Speichern ihre Einrichtung an. Bearbeiten und
	/// Speichern nur mit dem Recht Edit der Maske; ohne es sind sie grau.
	/// </summary>
	public class AbuEinrichtungDialog : ZephirBaseForm
	{
		private AbuParameter parameter;
		private ZephirNumericUpDown nudAfaDegressiv;
		private ZephirNumericUpDown nudBetragGwG;
		private ZephirNumericUpDown nudZinssatz;
		private CheckBox cbErinnerungswert;
		private Button buBearbeiten;
		private Button buSpeichern;

		public AbuEinrichtungDialog(User User)
			: base(User, CallaTia.LizenzTyp.AnlagenBuchhaltung, "27")
		{
			this.Text = Sprachtools.Translate("Einrichtung Anlagenbuchhaltung");
			TableLayoutPanel tabelle = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
			nudAfaDegressiv = Zahl(tabelle, "nudAfaDegressiv", Sprachtools.Translate("Degressive AfA höchstens (%)"), 100);
			nudBetragGwG = Zahl(tabelle, "nudBetragGwG", Sprachtools.Translate("Betrag GWG"), 1000000);
			nudZinssatz = Zahl(tabelle, "nudZinssatz", Sprachtools.Translate("Kalkulatorischer Zinssatz (%)"), 100);
			cbErinnerungswert = new CheckBox { Name = "cbErinnerungswert", Text = Sprachtools.Translate("Erinnerungswert"), AutoSize = true };
			tabelle.Controls.Add(cbErinnerungswert, 1, 3);
			buBearbeiten = new Button { Text = Sprachtools.Translate("Bearbeiten"), AutoSize = true };
			buSpeichern = new Button { Text = Sprachtools.Translate("Speichern"), AutoSize = true };
			buBearbeiten.Click += delegate { Bearbeiten(); };
			buSpeichern.Click += delegate
			{
				try { Speichern(); }
				catch (ApplicationException ex) { ZephirEvents.Notification(ex.Message); }
			};
			FlowLayoutPanel knöpfe = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
			knöpfe.Controls.AddRange(new Control[] { buSpeichern, buBearbeiten });
			this.Controls.Add(tabelle);
			this.Controls.Add(knöpfe);
			this.ClientSize = new System.Drawing.Size(420, 180);

			try
			{
				parameter = AbuParameter.GetAbuParameter(User);
			}
			catch (ApplicationException)
			{
				// Noch nicht eingerichtet: das erste Speichern legt die Einrichtung an.
				parameter = null;
			}
			MaskeLaden();
			Editierbar(parameter == null);
		}

		private static ZephirNumericUpDown Zahl(TableLayoutPanel Tabelle, string Name, string Text, decimal Maximum)
		{
			ZephirNumericUpDown zahl = new ZephirNumericUpDown { Name = Name, Maximum = Maximum, DecimalPlaces = 2, Width = 120 };
			Tabelle.Controls.Add(new Label { Text = Text, AutoSize = true, Anchor = AnchorStyles.Left }, 0, Tabelle.Controls.Count / 2);
			Tabelle.Controls.Add(zahl, 1, Tabelle.Controls.Count / 2);
			return zahl;
		}

		/// <summary>Der Dialog sperrt seine Felder selbst (Editierbar), die Basis, die ihren Editiermodus beim Laden auf sie anwendet, nicht.</summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Schützen(this, false);
		}

		/// <summary>Das Fenster schließt: die Einrichtung, die der Dialog selbst gesperrt hat (Bearbeiten), wird wieder frei.</summary>
		protected override void OnAutoLeaveEditmode()
		{
			if (parameter != null)
				parameter.LeaveEditmode();
		}

		private void MaskeLaden()
		{
			if (parameter == null)
				return;
			nudAfaDegressiv.Value = parameter.AfaDegressiv;
			nudBetragGwG.Value = parameter.BetragGwG;
			nudZinssatz.Value = parameter.KalkulatorischerZinssatz;
			cbErinnerungswert.Checked = parameter.Erinnerungswert;
		}

		private void Editierbar(bool Ja)
		{
			Ja &= PermSet.Edit;
			nudAfaDegressiv.Enabled = nudBetragGwG.Enabled = nudZinssatz.Enabled = cbErinnerungswert.Enabled = Ja;
			buSpeichern.Enabled = Ja;
			buBearbeiten.Enabled = !Ja && PermSet.Edit;
		}

		/// <summary>Sperrt die Einrichtung für diesen Benutzer und lädt sie neu.</summary>
		public void Bearbeiten()
		{
			if (parameter != null && PermSet.Edit)
			{
				parameter.QueryEditmode();
				MaskeLaden();
				Editierbar(true);
			}
		}

		/// <summary>Schreibt die Eingaben in die Einrichtung (beim ersten Mal legt es sie an) und gibt sie frei.</summary>
		public void Speichern()
		{
			if (!PermSet.Edit)
				return;
			bool neu = parameter == null;
			if (neu)
				parameter = AbuParameter.GetAbuParameter(user, true);
			parameter.AfaDegressiv = nudAfaDegressiv.Value;
			parameter.BetragGwG = nudBetragGwG.Value;
			parameter.KalkulatorischerZinssatz = nudZinssatz.Value;
			parameter.Erinnerungswert = cbErinnerungswert.Checked;
			parameter.Save();
			if (!neu)
				parameter.LeaveEditmode();
			Editierbar(false);
		}
	}
}
