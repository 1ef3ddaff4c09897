using System;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using Stammdaten;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace FormularModul
{
	/// <summary>
	/// Datei > Administration > Formulartor: die Unterberichte, aus denen Formulare zusammengesetzt werden (Tabelle
	/// formulartor_subrpt: Name, Dateiname, Vorlage) mit ihren Objekten (formulartor_obj: Name, Art). "Vorlage laden"
	/// liest eine Berichtsdatei über den Formular-Kernel im Unterberichtsmodus (Kernel.LoadFormularFromFile;
	/// ohne gültige Programmsignatur verweigert der Kernel das). Gelöscht wird ein Unterbericht mit seinen Objekten.
	/// </summary>
	public class Formulartor : StammdatenListe
	{
		private readonly User user;
		private readonly TextBox tbName;
		private readonly TextBox tbDatei;
		private readonly ListView lvObjekte;
		private ZephirDataTable zdt;

		public Formulartor() : this(User.Current)
		{
		}

		public Formulartor(User user) : base(CallaTia.LizenzTyp.Small, "45", "Formulartor", "Unterbericht", "Datei")
		{
			this.user = user;
			tbName = Feld("Name", new TextBox());
			tbDatei = Feld("Vorlage", new TextBox { ReadOnly = true });
			Button buVorlage = Feld("", new Button { Text = Sprachtools.Translate("Vorlage laden...") });
			buVorlage.Click += delegate
			{
				using (OpenFileDialog dlg = new OpenFileDialog { Filter = Sprachtools.Translate("Berichte") + " (*.rpt)|*.rpt|*.*|*.*" })
					if (dlg.ShowDialog(this) == DialogResult.OK)
						VorlageLaden(dlg.FileName);
			};
			lvObjekte = Feld("Objekte", new ListView { View = View.Details, FullRowSelect = true, Height = 200 });
			lvObjekte.Columns.Add(Sprachtools.Translate("Name"), 160);
			lvObjekte.Columns.Add(Sprachtools.Translate("Art"), 80);
			Laden();
		}

		/// <summary>Die Objekte des angezeigten Unterberichts.</summary>
		public ListView Objekte => lvObjekte;

		protected override IList Zeilen()
		{
			return dbConn.getmore("SELECT SubRptID,aName,aFilename FROM formulartor_subrpt ORDER BY aName");
		}

		protected override void Anzeigen(int ID)
		{
			zdt = new ZephirDataTable(dbConn, "formulartor_subrpt", "SELECT * FROM formulartor_subrpt WHERE SubRptID=" + ID, null, true, "SubRptID");
			if (zdt.RowCount == 0)
			{
				zdt.AddRow();
				zdt["SubRptID"] = 0;
				zdt["aName"] = "";
				zdt["aFilename"] = "";
			}
			zdt.First();
			tbName.Text = zdt.GetString("aName");
			tbDatei.Text = zdt.GetString("aFilename");
			lvObjekte.Items.Clear();
			foreach (IList z in dbConn.getmore("SELECT aName,ROKind FROM formulartor_obj WHERE SubRptID=@id ORDER BY aName", new Parameter("id", ID)))
				lvObjekte.Items.Add(new ListViewItem(new string[] { "" + z[0], "" + z[1] }));
		}

		protected override int Übernehmen(int ID)
		{
			zdt["aName"] = tbName.Text.Trim();
			zdt.Update();
			return zdt.GetInt32("SubRptID");
		}

		protected override void DatensatzLöschen(int ID)
		{
			dbConn.nonquery("DELETE FROM formulartor_obj WHERE SubRptID=@id", new Parameter("id", ID));
			dbConn.nonquery("DELETE FROM formulartor_subrpt WHERE SubRptID=@id", new Parameter("id", ID));
		}

		/// <summary>
		/// Liest die Vorlage aus der Datei in den angezeigten Unterbericht (gespeichert wird mit Speichern).
		/// </summary>
		public void VorlageLaden(string Datei)
		{
			try
			{
				new Kernel(user, true).LoadFormularFromFile(ref zdt, false, Datei, AktuelleID);
				zdt["aFilename"] = System.IO.Path.GetFileName(Datei);
				tbDatei.Text = zdt.GetString("aFilename");
			}
			catch (Exception e)
			{
				MessageBox.Show(this, Sprachtools.Translate("Die Vorlage konnte nicht geladen werden:") + "\r\n" + (e.InnerException ?? e).Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}
}
