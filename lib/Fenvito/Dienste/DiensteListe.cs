using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace Fenvito.Dienste
{
	/// <summary>
	/// Die Form der kleinen Dienste unter Datei > Dienste (Belegsperren, Korrekturen, Prüfungen, Anzeigen): oben ein
	/// Hinweis, darunter die gefundenen Datensätze in einer Liste (abhakbar, wenn die Maske eine Aktion hat), unten
	/// "Aktualisieren" und die Aktion der Maske für die abgehakten Zeilen. Die Maske sagt, welche Zeilen die Liste
	/// zeigt (Zeilen: je Zeile die ID und die Spaltenwerte) und was die Aktion mit den IDs tut (Ausführen).
	/// </summary>
	public abstract class DiensteListe : Form
	{
		protected readonly User user;
		protected readonly DB_Connection dbConn;
		protected readonly Label lbHinweis = new Label();
		protected readonly ListView lvListe = new ListView();
		protected readonly Panel pnKnöpfe = new Panel { Dock = DockStyle.Bottom, Height = 34 };
		private readonly Button buAktualisieren = new Button();
		private readonly Button buAktion = new Button();

		/// <param name="Aktion">Beschriftung des Aktionsknopfs (null: die Maske zeigt nur an).</param>
		protected DiensteListe(User User, string Titel, string Hinweis, string Aktion, params string[] Spalten)
		{
			user = User;
			dbConn = User.Datenbankverbindung;
			Text = Sprachtools.Translate(Titel);
			Size = new Size(800, 480);

			lbHinweis.Dock = DockStyle.Top;
			lbHinweis.Height = 36;
			lbHinweis.TextAlign = ContentAlignment.MiddleLeft;
			lbHinweis.Text = Sprachtools.Translate(Hinweis);

			lvListe.Dock = DockStyle.Fill;
			lvListe.View = View.Details;
			lvListe.FullRowSelect = true;
			lvListe.HideSelection = false;
			lvListe.CheckBoxes = Aktion != null;
			foreach (string spalte in Spalten)
				lvListe.Columns.Add(Sprachtools.Translate(spalte), 760 / Spalten.Length);

			buAktualisieren.Text = Sprachtools.Translate("Aktualisieren");
			buAktualisieren.Location = new Point(8, 5);
			buAktualisieren.Width = 110;
			buAktualisieren.Click += delegate { Laden(); };
			pnKnöpfe.Controls.Add(buAktualisieren);
			if (Aktion != null)
			{
				buAktion.Text = Sprachtools.Translate(Aktion);
				buAktion.Location = new Point(126, 5);
				buAktion.Width = 160;
				buAktion.Click += delegate
				{
					try
					{
						AktionAusführen();
					}
					catch (Exception ex)
					{
						WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
					}
				};
				pnKnöpfe.Controls.Add(buAktion);
			}

			Controls.Add(lvListe);
			Controls.Add(pnKnöpfe);
			Controls.Add(lbHinweis);
		}

		/// <summary>Die Zeilen der Liste: je Zeile die ID, dann die Werte der Spalten.</summary>
		protected abstract IEnumerable<object[]> Zeilen();

		/// <summary>Führt die Aktion der Maske für die Datensätze mit den IDs aus.</summary>
		protected virtual void Ausführen(IList<int> IDs)
		{
		}

		public ListView Liste => lvListe;

		/// <summary>Füllt die Liste neu.</summary>
		public void Laden()
		{
			lvListe.BeginUpdate();
			lvListe.Items.Clear();
			foreach (object[] zeile in Zeilen())
			{
				ListViewItem item = new ListViewItem("" + zeile[1]) { Tag = Convert.ToInt32(zeile[0]) };
				for (int i = 2; i < zeile.Length; i++)
					item.SubItems.Add("" + zeile[i]);
				lvListe.Items.Add(item);
			}
			lvListe.EndUpdate();
		}

		/// <summary>Führt die Aktion für die abgehakten Zeilen aus und füllt die Liste neu.</summary>
		public void AktionAusführen()
		{
			List<int> ids = new List<int>();
			foreach (ListViewItem item in lvListe.Items)
				if (item.Checked)
					ids.Add((int)item.Tag);
			if (ids.Count == 0)
				return;
			Ausführen(ids);
			Laden();
		}
	}
}
