using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;

namespace PIMModul
{
	/// <summary>
	/// Marketing > Termine / My Avenue > Kalender: die Termine des Benutzers (Tabelle termine, ohne gelöschte), nach
	/// Datum; Neu, Bearbeiten (auch Doppelklick) und Löschen über die Datenklasse Termin und den TerminDialog.
	/// Die Terminlisten der Geschäftspartner und Projekte rufen TerminHinzufügen/TerminBearbeiten auf und melden mit
	/// ITerminLöschen einen Termin, bevor sie ihn löschen oder erledigen.
	/// </summary>
	public class TermineFormular : Form, ITerminFormular
	{
		private readonly User user;
		private readonly ListView lvTermine = new ListView();

		public TermineFormular(User User)
		{
			user = User;
			Text = Sprachtools.Translate("Termine");
			Size = new Size(700, 460);
			lvTermine.View = View.Details;
			lvTermine.FullRowSelect = true;
			lvTermine.MultiSelect = false;
			lvTermine.HideSelection = false;
			lvTermine.Dock = DockStyle.Fill;
			foreach (string spalte in new string[] { "Datum", "Beginn", "Ende", "Betreff", "Erledigt" })
				lvTermine.Columns.Add(Sprachtools.Translate(spalte), spalte == "Betreff" ? 300 : 90);
			lvTermine.DoubleClick += delegate { Bearbeiten(); };
			Panel pnKnöpfe = new Panel { Dock = DockStyle.Bottom, Height = 34 };
			int x = 8;
			foreach (Button b in new Button[] { new Button { Text = "Neu" }, new Button { Text = "Bearbeiten" }, new Button { Text = "Löschen" } })
			{
				b.Location = new Point(x, 5);
				b.Text = Sprachtools.Translate(b.Text);
				x += 90;
				pnKnöpfe.Controls.Add(b);
			}
			pnKnöpfe.Controls[0].Click += delegate
			{
				TerminHinzufügen(0, TeilnehmerTyp.Kein, 0, 0);
				Laden();
			};
			pnKnöpfe.Controls[1].Click += delegate { Bearbeiten(); };
			pnKnöpfe.Controls[2].Click += delegate { Löschen(); };
			Controls.Add(lvTermine);
			Controls.Add(pnKnöpfe);
			if (user != null)
				Laden();
		}

		/// <summary>Füllt die Liste mit den Terminen des Benutzers.</summary>
		private void Laden()
		{
			lvTermine.Items.Clear();
			foreach (IList z in user.Datenbankverbindung.getmore("SELECT TerminID,dateDatum,dateUhrzeit,dateUhrzeitEnde,aBetreff,bErledigt FROM termine WHERE UserID=@user AND bDeleted=0 ORDER BY dateDatum,dateUhrzeit",
				new Parameter("user", user.ID)))
			{
				ListViewItem item = new ListViewItem(z[1] is DateTime ? ((DateTime)z[1]).ToShortDateString() : "") { Tag = Convert.ToInt32(z[0]) };
				item.SubItems.Add(z[2] is DateTime ? ((DateTime)z[2]).ToShortTimeString() : "");
				item.SubItems.Add(z[3] is DateTime ? ((DateTime)z[3]).ToShortTimeString() : "");
				item.SubItems.Add("" + z[4]);
				item.SubItems.Add(Convert.ToBoolean(z[5]) ? Sprachtools.Translate("ja") : "");
				lvTermine.Items.Add(item);
			}
		}

		private void Bearbeiten()
		{
			if (lvTermine.SelectedItems.Count == 0)
				return;
			TerminBearbeiten((int)lvTermine.SelectedItems[0].Tag);
			Laden();
		}

		private void Löschen()
		{
			if (lvTermine.SelectedItems.Count == 0
				|| MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diesen Termin wirklich löschen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			new Termin(user, (int)lvTermine.SelectedItems[0].Tag).Delete();
			Laden();
			if (Erinnerung.DialogManager.Erinnerungen != null)
				Erinnerung.DialogManager.NachrichtenLaden();
		}

		/// <summary>Ein Termin wird gleich gelöscht oder erledigt: er verschwindet aus der Liste.</summary>
		public void ITerminLöschen(int TerminID)
		{
			foreach (ListViewItem item in lvTermine.Items)
				if ((int)item.Tag == TerminID)
				{
					lvTermine.Items.Remove(item);
					return;
				}
		}

		/// <summary>
		/// Öffnet den Termin im TerminDialog; OK speichert ihn, und das Nachrichtenfenster (die Terminerinnerung)
		/// lädt seine Termine neu, damit es nicht die alte Fassung zeigt und zurückschreibt.
		/// </summary>
		public static void TerminBearbeiten(int TerminID)
		{
			using (TerminDialog dialog = new TerminDialog(new Termin(User.Current, TerminID)))
				if (dialog.ShowDialog() == DialogResult.OK && Erinnerung.DialogManager.Erinnerungen != null)
					Erinnerung.DialogManager.NachrichtenLaden();
		}

		/// <summary>
		/// Legt einen Termin des Benutzers mit dem Teilnehmer, Projekt und Ansprechpartner an und öffnet ihn im
		/// TerminDialog; ohne OK oder ungespeichert (Nein auf die Terminüberschneidung) wird er wieder verworfen, mit OK lädt
		/// das Nachrichtenfenster seine Termine neu.
		/// </summary>
		public static void TerminHinzufügen(int TeilnehmerID, TeilnehmerTyp TeilnehmerTyp, int ProjektID, int AnsprechpartnerID)
		{
			Termin termin = new Termin(User.Current);
			termin.TeilnehmerTyp = TeilnehmerTyp;
			termin.TeilnehmerID = TeilnehmerID;
			termin.ProjektID = ProjektID;
			termin.AnsprechpartnerID = AnsprechpartnerID;
			using (TerminDialog dialog = new TerminDialog(termin))
				if (dialog.ShowDialog() != DialogResult.OK || termin.IsNew)
					termin.Reject();
				else if (Erinnerung.DialogManager.Erinnerungen != null)
					Erinnerung.DialogManager.NachrichtenLaden();
		}
	}
}
