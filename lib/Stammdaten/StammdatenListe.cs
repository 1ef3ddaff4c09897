using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace Stammdaten
{
	/// <summary>
	/// Die Form der kleinen Stammdatenmasken (Anreden, Orte, Rohstoffpreise, Textbausteine, Kontaktadressen …):
	/// links die Datensätze in einer Liste, rechts die Felder des gewählten; "Neu" leert sie, "Speichern" schreibt
	/// sie über die Datenklasse der Maske, "Löschen" löscht den gewählten. Die Maske sagt, was die Liste zeigt
	/// (Zeilen: je Zeile ID und die Spaltenwerte), wie ein Datensatz in die Felder kommt (Anzeigen) und wie er
	/// gespeichert und gelöscht wird (Übernehmen, DatensatzLöschen). Mit Lizenztyp und Rolle der Maske speichert "Speichern"
	/// einen neuen Datensatz nur mit dem Recht New, einen bestehenden mit Edit, "Löschen" löscht mit Delete; die Knöpfe ohne
	/// das Recht sind grau.
	/// </summary>
	public abstract class StammdatenListe : Form
	{
		protected readonly DB_Connection dbConn = User.Current.Datenbankverbindung;
		protected readonly ListView lvListe = new ListView();
		private readonly Panel pnFelder = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
		private readonly Button buNeu = new Button(), buSpeichern = new Button(), buLöschen = new Button();
		private DatensatzPermSet dsPermSet;
		private int feldY = 8;
		private int aktuelleID;

		/// <summary>Eine Maske ohne Lizenztyp und Rolle: jedes Recht.</summary>
		protected StammdatenListe(string Titel, params string[] Spalten)
			: this(CallaTia.LizenzTyp.Init, "", Titel, Spalten)
		{
		}

		protected StammdatenListe(CallaTia.LizenzTyp LizenzTyp, string Rolle, string Titel, params string[] Spalten)
		{
			dsPermSet = new DatensatzPermSet(Rolle, LizenzTyp, false, this);
			Text = Sprachtools.Translate(Titel);
			Size = new Size(760, 460);
			lvListe.View = View.Details;
			lvListe.FullRowSelect = true;
			lvListe.MultiSelect = false;
			lvListe.HideSelection = false;
			lvListe.Dock = DockStyle.Left;
			lvListe.Width = 340;
			foreach (string spalte in Spalten)
				lvListe.Columns.Add(Sprachtools.Translate(spalte), 320 / Spalten.Length);
			lvListe.SelectedIndexChanged += delegate
			{
				if (lvListe.SelectedItems.Count == 1)
					Wählen((int)lvListe.SelectedItems[0].Tag);
			};
			Panel pnKnöpfe = new Panel { Dock = DockStyle.Bottom, Height = 34 };
			int x = 8;
			buNeu.Text = "Neu";
			buNeu.Enabled = dsPermSet.New;
			buSpeichern.Text = "Speichern";
			foreach (Button b in new Button[] { buNeu, buSpeichern, buLöschen })
			{
				b.Location = new Point(x, 5);
				x += 90;
				pnKnöpfe.Controls.Add(b);
			}
			pnKnöpfe.Controls[0].Click += delegate { Neu(); };
			pnKnöpfe.Controls[1].Click += delegate { Speichern(); };
			buLöschen.Text = "Löschen";
			buLöschen.Click += delegate
			{
				if (MessageBox.Show(this, Sprachtools.Translate("Wollen Sie den Datensatz wirklich löschen?"), Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
					Löschen();
			};
			foreach (Control b in pnKnöpfe.Controls)
				b.Text = Sprachtools.Translate(b.Text);
			Controls.Add(pnFelder);
			Controls.Add(pnKnöpfe);
			Controls.Add(lvListe);
		}

		/// <summary>Ein beschriftetes Feld unter den anderen.</summary>
		protected T Feld<T>(string Beschriftung, T Feld) where T : Control
		{
			pnFelder.Controls.Add(new Label { Text = Sprachtools.Translate(Beschriftung), Location = new Point(8, feldY + 3), Width = 130 });
			Feld.Location = new Point(140, feldY);
			if (Feld.Width < 240)
				Feld.Width = 240;
			pnFelder.Controls.Add(Feld);
			feldY += Math.Max(Feld.Height, 22) + 6;
			return Feld;
		}

		/// <summary>Die Zeilen der Liste: je Zeile die ID, dann die Werte der Spalten.</summary>
		protected abstract IList Zeilen();

		/// <summary>Zeigt den Datensatz mit der ID in den Feldern (0: einen neuen).</summary>
		protected abstract void Anzeigen(int ID);

		/// <summary>Schreibt die Felder in den angezeigten Datensatz, speichert ihn und gibt seine ID zurück.</summary>
		protected abstract int Übernehmen(int ID);

		protected abstract void DatensatzLöschen(int ID);

		/// <summary>Die ID des angezeigten Datensatzes (0: ein neuer).</summary>
		public int AktuelleID => aktuelleID;

		public ListView Liste => lvListe;

		/// <summary>Füllt die Liste neu und zeigt einen neuen Datensatz.</summary>
		protected void Laden()
		{
			lvListe.Items.Clear();
			foreach (IList zeile in Zeilen())
			{
				ListViewItem item = new ListViewItem("" + zeile[1]) { Tag = Convert.ToInt32(zeile[0]) };
				for (int i = 2; i < zeile.Count; i++)
					item.SubItems.Add("" + zeile[i]);
				lvListe.Items.Add(item);
			}
			Neu();
		}

		public void Wählen(int ID)
		{
			aktuelleID = ID;
			buSpeichern.Enabled = ID == 0 ? dsPermSet.New : dsPermSet.Edit;
			buLöschen.Enabled = ID != 0 && dsPermSet.Delete;
			Anzeigen(ID);
		}

		public void Neu()
		{
			lvListe.SelectedItems.Clear();
			Wählen(0);
		}

		public void Speichern()
		{
			if (!(aktuelleID == 0 ? dsPermSet.New : dsPermSet.Edit))
				return;
			int id = Übernehmen(aktuelleID);
			Laden();
			Wählen(id);
		}

		public void Löschen()
		{
			if (aktuelleID == 0 || !dsPermSet.Delete)
				return;
			DatensatzLöschen(aktuelleID);
			Laden();
		}
	}
}
