using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PIMModul.Erinnerung
{
	/// <summary>
	/// Einstellungen der Geburtstagserinnerung (im ersten Stand liest DialogManager.GeburtstagslisteLaden sie unter
	/// diesem Typ, der Dialog steht nirgends): ob erinnert wird, wie weit voraus (Stufe 0 heute .. 6 drei Monate),
	/// ob die vergangenen der Woche mitzählen und welche Personengruppen. Liest beim Öffnen, speichert bei OK.
	/// </summary>
	public class TermineSuchDialog : ZephirDialog
	{
		private CheckBox cbErinnern;
		private ComboBox cobErinnern;
		private CheckBox cbErinnernDanach;
		private CheckBox cbKunden;
		private CheckBox cbKontakte;
		private CheckBox cbLieferanten;
		private CheckBox cbMitarbeiter;
		private CheckBox cbAusgeschMita;

		public TermineSuchDialog()
		{
			InitializeComponent();
			User user = User.Current;
			if (user == null)
				return;
			Type t = typeof(TermineSuchDialog);
			cbErinnern.Checked = user.GetIntValue(t, "GeburtstageCbErinnern", 1) > 0;
			int stufe = user.GetIntValue(t, "GeburtstageCobErinnern", 3);
			cobErinnern.SelectedIndex = stufe >= 0 && stufe < cobErinnern.Items.Count ? stufe : 0;
			cbErinnernDanach.Checked = user.GetIntValue(t, "GeburtstageCbErinnernDanach", 1) > 0;
			cbKunden.Checked = user.GetBoolValue(t, "KundenTermine", true);
			cbKontakte.Checked = user.GetBoolValue(t, "KontakteTermine", true);
			cbLieferanten.Checked = user.GetBoolValue(t, "LieferantenTermine", true);
			cbMitarbeiter.Checked = user.GetBoolValue(t, "MitarbeiterTermine", true);
			cbAusgeschMita.Checked = user.GetBoolValue(t, "AusgeschiedeneMitarbeiterTermine", true);
		}

		private void OkButton_Click(object sender, EventArgs e)
		{
			User user = User.Current;
			if (user == null)
				return;
			Type t = typeof(TermineSuchDialog);
			user.SetIntValue(t, "GeburtstageCbErinnern", cbErinnern.Checked ? 1 : 0);
			user.SetIntValue(t, "GeburtstageCobErinnern", cobErinnern.SelectedIndex);
			user.SetIntValue(t, "GeburtstageCbErinnernDanach", cbErinnernDanach.Checked ? 1 : 0);
			user.SetBoolValue(t, "KundenTermine", cbKunden.Checked);
			user.SetBoolValue(t, "KontakteTermine", cbKontakte.Checked);
			user.SetBoolValue(t, "LieferantenTermine", cbLieferanten.Checked);
			user.SetBoolValue(t, "MitarbeiterTermine", cbMitarbeiter.Checked);
			user.SetBoolValue(t, "AusgeschiedeneMitarbeiterTermine", cbAusgeschMita.Checked);
		}

		private CheckBox NeueBox(string Text, int Y)
		{
			CheckBox cb = new CheckBox();
			cb.AutoSize = true;
			cb.Location = new Point(12, Y);
			cb.Text = Sprachtools.Translate(Text);
			Controls.Add(cb);
			return cb;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.cbErinnern = NeueBox("An Geburtstage erinnern", 12);
			this.cobErinnern = new ComboBox();
			this.cobErinnern.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cobErinnern.Location = new Point(200, 10);
			this.cobErinnern.Size = new Size(120, 21);
			foreach (string s in new string[] { "heute", "1 Tag", "2 Tage", "1 Woche", "2 Wochen", "1 Monat", "3 Monate" })
				this.cobErinnern.Items.Add(Sprachtools.Translate(s));
			this.Controls.Add(this.cobErinnern);
			this.cbErinnernDanach = NeueBox("Vergangene der Woche zeigen", 38);
			this.cbKunden = NeueBox("Kunden", 64);
			this.cbKontakte = NeueBox("Kontakte", 88);
			this.cbLieferanten = NeueBox("Lieferanten", 112);
			this.cbMitarbeiter = NeueBox("Mitarbeiter", 136);
			this.cbAusgeschMita = NeueBox("Ausgeschiedene Mitarbeiter", 160);
			this.OkButton.Click += new EventHandler(this.OkButton_Click);
			this.ClientSize = new Size(332, 230);
			this.Name = "TermineSuchDialog";
			this.Text = Sprachtools.Translate("Geburtstagserinnerung");
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
