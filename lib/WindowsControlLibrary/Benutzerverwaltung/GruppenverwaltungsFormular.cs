using System;
using System.Collections;
using System.Drawing;
using System.Security;
using System.Windows.Forms;
using CallaTia;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Benutzerverwaltung
{
	/// <summary>
	/// Datei > Gruppen: die Benutzergruppen (Tabelle benutzergruppen) mit Name, Beschreibung und ihren Rechten je
	/// Rolle, die die Benutzerverwaltung einem Benutzer übergeben kann; "Neu" legt eine an, "Speichern" schreibt sie.
	/// Ändern darf nur, wer Benutzer verwalten darf (Access.Users).
	/// </summary>
	public class GruppenverwaltungsFormular : Form
	{
		private readonly DB_Connection dbConn;
		private readonly ListView lvGruppen = new ListView();
		private readonly TextBox tbName = new TextBox();
		private readonly TextBox tbBeschreibung = new TextBox();
		private readonly RollenRechteListe ucRechte = new RollenRechteListe();
		private int gruppenID;
		private readonly bool darfÄndern;

		public GruppenverwaltungsFormular(User user)
		{
			dbConn = user.Datenbankverbindung;
			darfÄndern = user.Rechte.Permission(Access.Users);
			Text = Sprachtools.Translate("Gruppenverwaltung");
			Size = new Size(820, 520);
			lvGruppen.View = View.Details;
			lvGruppen.FullRowSelect = true;
			lvGruppen.MultiSelect = false;
			lvGruppen.HideSelection = false;
			lvGruppen.Dock = DockStyle.Left;
			lvGruppen.Width = 260;
			lvGruppen.Columns.Add(Sprachtools.Translate("Gruppe"), 120);
			lvGruppen.Columns.Add(Sprachtools.Translate("Beschreibung"), 130);
			lvGruppen.SelectedIndexChanged += delegate
			{
				if (lvGruppen.SelectedItems.Count == 1)
					Anzeigen((int)lvGruppen.SelectedItems[0].Tag);
			};
			Button buNeu = new Button { Text = Sprachtools.Translate("Neu"), Location = new Point(380, 8) };
			buNeu.Click += delegate { lvGruppen.SelectedItems.Clear(); Anzeigen(0); };
			Button buSpeichern = new Button { Text = Sprachtools.Translate("Speichern"), Location = new Point(380, 38) };
			buSpeichern.Click += delegate { Speichern(); };
			buNeu.Enabled = buSpeichern.Enabled = darfÄndern;
			Panel pnFelder = new Panel { Dock = DockStyle.Top, Height = 70 };
			pnFelder.Controls.Add(new Label { Text = Sprachtools.Translate("Gruppe"), Location = new Point(8, 11), Width = 110 });
			pnFelder.Controls.Add(new Label { Text = Sprachtools.Translate("Beschreibung"), Location = new Point(8, 41), Width = 110 });
			tbName.Location = new Point(120, 8);
			tbBeschreibung.Location = new Point(120, 38);
			tbName.Width = tbBeschreibung.Width = 240;
			pnFelder.Controls.AddRange(new Control[] { tbName, tbBeschreibung, buNeu, buSpeichern });
			ucRechte.Dock = DockStyle.Fill;
			Panel pnRechts = new Panel { Dock = DockStyle.Fill };
			pnRechts.Controls.Add(ucRechte);
			pnRechts.Controls.Add(pnFelder);
			Controls.Add(pnRechts);
			Controls.Add(lvGruppen);
			Laden();
			Anzeigen(0);
		}

		private void Laden()
		{
			lvGruppen.Items.Clear();
			foreach (IList zeile in dbConn.getmore("SELECT GruppenID,aName,aBeschreibung FROM benutzergruppen ORDER BY aName"))
				lvGruppen.Items.Add(new ListViewItem(new string[] { "" + zeile[1], "" + zeile[2] }) { Tag = Convert.ToInt32(zeile[0]) });
		}

		/// <summary>Zeigt die Gruppe mit der ID (0: eine neue).</summary>
		private void Anzeigen(int id)
		{
			gruppenID = id;
			tbName.Text = tbBeschreibung.Text = "";
			if (id != 0)
				foreach (IList zeile in dbConn.getmore("SELECT aName,aBeschreibung FROM benutzergruppen WHERE GruppenID=?", new Parameter("GruppenID", id)))
				{
					tbName.Text = "" + zeile[0];
					tbBeschreibung.Text = "" + zeile[1];
				}
			ucRechte.Rechte = id == 0 ? null : dbConn.ReadBlob("benutzergruppen", "blobRollenRechte", "GruppenID", id);
		}

		public void Speichern()
		{
			if (!darfÄndern)
				throw new SecurityException(Sprachtools.Translate("Sie haben nicht die nötigen Rechte für diese Funktion."));
			if (tbName.Text.Trim() == "")
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Bitte geben Sie einen Namen ein."));
			Parameter[] werte = { new Parameter("aName", tbName.Text.Trim()), new Parameter("aBeschreibung", tbBeschreibung.Text.Trim()), new Parameter("blobRollenRechte", ucRechte.Rechte) };
			if (gruppenID == 0)
				gruppenID = dbConn.InsertValues_ID("benutzergruppen", werte);
			else
				dbConn.UpdateValues("benutzergruppen", "GruppenID=" + gruppenID, werte);
			int id = gruppenID;
			Laden();
			foreach (ListViewItem item in lvGruppen.Items)
				item.Selected = (int)item.Tag == id;
		}
	}
}
