using System;
using System.Collections;
using System.Drawing;
using System.Security;
using System.Windows.Forms;
using CallaTia;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Benutzerverwaltung
{
	/// <summary>
	/// Datei > Benutzer: die Benutzer des Mandanten in einer Liste; der gewählte wird in den Feldern und seinen
	/// Rechten bearbeitet ("Rechte der Gruppe" übernimmt die Rechte einer Benutzergruppe), "Neu" legt einen an
	/// (mit Kennwort), "Speichern" schreibt ihn (Benutzer.Save). Ändern darf nur, wer Benutzer verwalten darf
	/// (Access.Users); er vergibt auch die Verwaltungsrechte (Benutzer, Mandant), auch einem zweiten Verwalter.
	/// </summary>
	public class BenutzerverwaltungsFormular : Form
	{
		private readonly DB_Connection dbConn;
		private readonly ListView lvBenutzer = new ListView();
		private readonly TextBox tbBenutzername = new TextBox();
		private readonly TextBox tbKennwort = new TextBox { UseSystemPasswordChar = true };
		private readonly TextBox tbVorname = new TextBox();
		private readonly TextBox tbName = new TextBox();
		private readonly TextBox tbEMail = new TextBox();
		private readonly TextBox tbFunktion = new TextBox();
		private readonly CheckBox cbGesperrt = new CheckBox();
		private readonly CheckBox cbBenutzerverwaltung = new CheckBox { Tag = Access.Users, Width = 180 };
		private readonly CheckBox cbMandantenverwaltung = new CheckBox { Tag = Access.Mandantenverwaltung, Width = 180 };
		private readonly bool darfÄndern;
		private readonly ComboBox cobGruppe = new BaseControls.ZephirComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly RollenRechteListe ucRechte = new RollenRechteListe();
		private Benutzer benutzer;

		public BenutzerverwaltungsFormular(User user)
		{
			dbConn = user.Datenbankverbindung;
			darfÄndern = user.Rechte.Permission(Access.Users);
			Text = Sprachtools.Translate("Benutzerverwaltung");
			Size = new Size(900, 560);
			lvBenutzer.View = View.Details;
			lvBenutzer.FullRowSelect = true;
			lvBenutzer.MultiSelect = false;
			lvBenutzer.HideSelection = false;
			lvBenutzer.Dock = DockStyle.Left;
			lvBenutzer.Width = 300;
			foreach (string spalte in new string[] { "Benutzer", "Vorname", "Name" })
				lvBenutzer.Columns.Add(Sprachtools.Translate(spalte), 95);
			lvBenutzer.SelectedIndexChanged += delegate
			{
				if (lvBenutzer.SelectedItems.Count == 1)
					Anzeigen(new Benutzer(dbConn, (int)lvBenutzer.SelectedItems[0].Tag));
			};
			cbGesperrt.Text = Sprachtools.Translate("Gesperrt");
			cbBenutzerverwaltung.Text = Sprachtools.Translate("Benutzerverwaltung");
			cbMandantenverwaltung.Text = Sprachtools.Translate("Mandantenverwaltung");
			cobGruppe.SelectionChangeCommitted += delegate { GruppenrechteÜbernehmen(); };
			Button buNeu = new Button { Text = Sprachtools.Translate("Neu") };
			buNeu.Click += delegate { Neu(); };
			Button buSpeichern = new Button { Text = Sprachtools.Translate("Speichern") };
			buNeu.Enabled = buSpeichern.Enabled = darfÄndern;
			buSpeichern.Click += delegate { Speichern(); };

			Panel pnFelder = new Panel { Dock = DockStyle.Top, Height = 250 };
			int y = 8;
			foreach (object[] zeile in new object[][]
			{
				new object[] { "Benutzername", tbBenutzername }, new object[] { "Kennwort", tbKennwort },
				new object[] { "Vorname", tbVorname }, new object[] { "Name", tbName },
				new object[] { "E-Mail", tbEMail }, new object[] { "Funktion", tbFunktion },
				new object[] { "Rechte der Gruppe", cobGruppe },
			})
			{
				pnFelder.Controls.Add(new Label { Text = Sprachtools.Translate((string)zeile[0]), Location = new Point(8, y + 3), Width = 120 });
				Control feld = (Control)zeile[1];
				feld.Location = new Point(130, y);
				feld.Width = 220;
				pnFelder.Controls.Add(feld);
				y += 28;
			}
			cbGesperrt.Location = new Point(380, 8);
			buNeu.Location = new Point(380, 40);
			buSpeichern.Location = new Point(380, 70);
			cbBenutzerverwaltung.Location = new Point(380, 100);
			cbMandantenverwaltung.Location = new Point(380, 128);
			pnFelder.Controls.AddRange(new Control[] { cbGesperrt, buNeu, buSpeichern, cbBenutzerverwaltung, cbMandantenverwaltung });
			ucRechte.Dock = DockStyle.Fill;
			Panel pnRechts = new Panel { Dock = DockStyle.Fill };
			pnRechts.Controls.Add(ucRechte);
			pnRechts.Controls.Add(pnFelder);
			Controls.Add(pnRechts);
			Controls.Add(lvBenutzer);

			cobGruppe.DisplayMember = "Value";
			foreach (IList g in dbConn.getmore("SELECT GruppenID,aName FROM benutzergruppen ORDER BY aName"))
				cobGruppe.Items.Add(new DictionaryEntry(Convert.ToInt32(g[0]), "" + g[1]));
			Laden();
			Neu();
		}

		/// <summary>
		/// Als Auswahl (Suche): die Liste nimmt mehrere Benutzer, "Übernehmen" schließt mit OK; SelectedUserIds gibt
		/// die IDs der gewählten (z.B. die Empfänger eines Termins).
		/// </summary>
		public BenutzerverwaltungsFormular(User user, bool Suche)
			: this(user)
		{
			if (!Suche) return;
			lvBenutzer.MultiSelect = true;
			Button buÜbernehmen = new Button { Text = Sprachtools.Translate("Übernehmen"), DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Controls.Add(buÜbernehmen);
			AcceptButton = buÜbernehmen;
		}

		/// <summary>
		/// Liest die Benutzerliste neu; Fokussieren setzt den Fokus in die Liste.
		/// </summary>
		public void SucheBeginnen(bool Fokussieren)
		{
			Laden();
			if (Fokussieren)
				ActiveControl = lvBenutzer;
		}

		/// <summary>
		/// Die IDs der in der Liste gewählten Benutzer.
		/// </summary>
		public int[] SelectedUserIds
		{
			get
			{
				int[] ids = new int[lvBenutzer.SelectedItems.Count];
				for (int i = 0; i < ids.Length; i++)
					ids[i] = (int)lvBenutzer.SelectedItems[i].Tag;
				return ids;
			}
		}

		/// <summary>
		/// Der in der Liste gewählte Benutzer (der erste, wenn mehrere gewählt sind); null ohne Auswahl.
		/// </summary>
		public User AusgewählterUser
		{
			get
			{
				int[] ids = SelectedUserIds;
				return ids.Length == 0 ? null : new User(User.Current, ids[0]);
			}
		}

		private void Laden()
		{
			lvBenutzer.Items.Clear();
			foreach (IList zeile in Benutzer.Liste(dbConn))
				lvBenutzer.Items.Add(new ListViewItem(new string[] { "" + zeile[1], "" + zeile[2], "" + zeile[3] }) { Tag = Convert.ToInt32(zeile[0]) });
		}

		private void Anzeigen(Benutzer b)
		{
			benutzer = b;
			tbBenutzername.Text = b.Benutzername;
			// der Benutzername ist der Name des Serverkontos und bleibt nach dem Anlegen
			tbBenutzername.ReadOnly = !b.IsNew;
			tbKennwort.Text = "";
			tbVorname.Text = b.Vorname;
			tbName.Text = b.Name;
			tbEMail.Text = b.EMail;
			tbFunktion.Text = b.Funktion;
			cbGesperrt.Checked = b.Gesperrt;
			foreach (CheckBox cb in new CheckBox[] { cbBenutzerverwaltung, cbMandantenverwaltung })
				cb.Checked = (b.Verwaltungsrechte & (int)cb.Tag) != 0;
			cobGruppe.SelectedIndex = -1;
			ucRechte.Rechte = b.Rechte;
		}

		private void GruppenrechteÜbernehmen()
		{
			if (cobGruppe.SelectedItem is DictionaryEntry)
				ucRechte.Rechte = dbConn.ReadBlob("benutzergruppen", "blobRollenRechte", "GruppenID", (int)((DictionaryEntry)cobGruppe.SelectedItem).Key);
		}

		public void Neu()
		{
			Anzeigen(new Benutzer(dbConn));
			lvBenutzer.SelectedItems.Clear();
		}

		public void Speichern()
		{
			if (!darfÄndern)
				throw new SecurityException(Sprachtools.Translate("Sie haben nicht die nötigen Rechte für diese Funktion."));
			benutzer.Benutzername = tbBenutzername.Text.Trim();
			benutzer.Kennwort = tbKennwort.Text;
			benutzer.Vorname = tbVorname.Text.Trim();
			benutzer.Name = tbName.Text.Trim();
			benutzer.EMail = tbEMail.Text.Trim();
			benutzer.Funktion = tbFunktion.Text.Trim();
			benutzer.Gesperrt = cbGesperrt.Checked;
			foreach (CheckBox cb in new CheckBox[] { cbBenutzerverwaltung, cbMandantenverwaltung })
				benutzer.Verwaltungsrechte = cb.Checked ? benutzer.Verwaltungsrechte | (int)cb.Tag : benutzer.Verwaltungsrechte & ~(int)cb.Tag;
			benutzer.Rechte = ucRechte.Rechte;
			benutzer.Save();
			int id = benutzer.ID;
			Laden();
			foreach (ListViewItem item in lvBenutzer.Items)
				item.Selected = (int)item.Tag == id;
		}
	}
}
