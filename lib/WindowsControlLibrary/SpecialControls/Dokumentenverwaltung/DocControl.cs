using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.SpecialControls.Dokumentenverwaltung
{
	/// <summary>
	/// Die Dokumente eines Datensatzes: Initialize nennt die Dokumententabelle, Activate den
	/// Datensatz (ID) und sein Ablageverzeichnis. Die Liste zeigt die Dateien; Hinzufügen kopiert
	/// Dateien (auch per Drag and Drop) in die Ablage, Öffnen startet sie, Löschen entfernt sie.
	/// HalfProtected erlaubt nur das Öffnen, Protected auch das nicht. Hinzufügen und Löschen melden
	/// ContentChanged (die Maske im Editiermodus nimmt es als Änderung ihres Datensatzes).
	/// </summary>
	public class DocControl : UserControl, IProtectableControl, IContentchangeableControl
	{
		public event EventHandler ContentChanged;

		/// <summary>
		/// Die dem geladenen Datensatz hinzugefügten Dateien, paarweise: ID der Zeile in der Dokumententabelle, Zielpfad.
		/// </summary>
		public ArrayList arrNeueDateien = new ArrayList();

		private readonly TreeView tvOrdner;
		private readonly ListView lvDateien;
		private readonly ContextMenu menü;
		private readonly MenuItem miHinzufügen;
		private readonly MenuItem miÖffnen;
		private readonly MenuItem miLöschen;
		private string tableName;
		private string rootName;
		private string basisPfad = "";
		private int dokumentenID;
		private string anzeige = "";
		private bool activated;
		private bool geschützt;
		private bool halbGeschützt;
		private bool vollansicht = true;
		private DataRecordEx docDataTable;
		private Dokumente dokumente;

		public DocControl()
		{
			tvOrdner = new TreeView();
			lvDateien = new ListView();
			miHinzufügen = new MenuItem(Texte.T("Hinzufügen..."), delegate { DateienWählen(); });
			miÖffnen = new MenuItem(Texte.T("Öffnen"), delegate { Öffnen(); });
			miLöschen = new MenuItem(Texte.T("Löschen"), delegate { Löschen(); });
			menü = new ContextMenu(new MenuItem[] { miÖffnen, miHinzufügen, miLöschen });
			menü.Popup += delegate
			{
				bool auswahl = lvDateien.SelectedItems.Count > 0;
				miÖffnen.Enabled = auswahl && !geschützt;
				miHinzufügen.Enabled = activated && !geschützt && !halbGeschützt;
				miLöschen.Enabled = auswahl && !geschützt && !halbGeschützt;
			};
			SuspendLayout();
			tvOrdner.Dock = DockStyle.Left;
			tvOrdner.Width = 150;
			tvOrdner.Visible = false;
			tvOrdner.HideSelection = false;
			tvOrdner.AfterSelect += delegate { Laden(); };
			lvDateien.Dock = DockStyle.Fill;
			lvDateien.View = View.Details;
			lvDateien.FullRowSelect = true;
			lvDateien.HideSelection = false;
			lvDateien.AllowDrop = true;
			lvDateien.ContextMenu = menü;
			lvDateien.Columns.Add(Texte.T("Datei"), 200);
			lvDateien.Columns.Add(Texte.T("Beschreibung"), 160);
			lvDateien.Columns.Add(Texte.T("Größe"), 80, HorizontalAlignment.Right);
			lvDateien.Columns.Add(Texte.T("Geändert"), 120);
			lvDateien.ItemActivate += delegate { Öffnen(); };
			lvDateien.SelectedIndexChanged += delegate { AuswahlÜbernehmen(); };
			lvDateien.DragEnter += delegate(object s, DragEventArgs e)
			{
				e.Effect = activated && !geschützt && !halbGeschützt && e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
			};
			lvDateien.DragDrop += delegate(object s, DragEventArgs e)
			{
				string[] dateien = e.Data.GetData(DataFormats.FileDrop) as string[];
				if (dateien != null)
					Hinzufügen(dateien);
			};
			lvDateien.KeyDown += delegate(object s, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Delete && !geschützt && !halbGeschützt)
					Löschen();
				else if (e.KeyCode == Keys.Insert && activated && !geschützt && !halbGeschützt)
					DateienWählen();
			};
			Controls.Add(lvDateien);
			Controls.Add(tvOrdner);
			Size = new Size(400, 200);
			ResumeLayout(false);
		}

		#region Eigenschaften

		/// <summary>
		/// Die Dokumententabelle (z.B. artikeldokumente).
		/// </summary>
		[DefaultValue(null)]
		public string TableName
		{
			get { return tableName; }
			set { tableName = value; }
		}

		/// <summary>
		/// Der Name der Wurzel im Ordnerbaum (sonst die Anzeige des Datensatzes).
		/// </summary>
		[DefaultValue(null)]
		public string RootName
		{
			get { return rootName; }
			set { rootName = value; }
		}

		/// <summary>
		/// Ob ein Datensatz geladen ist.
		/// </summary>
		[DefaultValue(false)]
		public bool Activated
		{
			get { return activated; }
			set { activated = value; }
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return geschützt; }
			set { geschützt = value; }
		}

		/// <summary>
		/// Nur öffnen, nicht hinzufügen oder löschen.
		/// </summary>
		[DefaultValue(false)]
		public bool HalfProtected
		{
			get { return halbGeschützt; }
			set { halbGeschützt = value; }
		}

		[DefaultValue(false)]
		public bool TreeViewVisible
		{
			get { return tvOrdner.Visible; }
			set { tvOrdner.Visible = value; }
		}

		/// <summary>
		/// Die Dokumente des Datensatzes (ZephirDataTable, eine Zeile je Dokument; der Zeiger steht auf
		/// dem ausgewählten), nach dem Ablegen bis zum Neuladen der Satz der abgelegten Datei.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataRecordEx DocDataTable
		{
			get { return docDataTable; }
			set { docDataTable = value; }
		}

		/// <summary>
		/// Die Dokumente des Datensatzes (zum Ablegen von Dateien).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Dokumente Dokumente
		{
			get { return dokumente; }
			set { dokumente = value; }
		}

		#endregion

		#region Laden

		public void Initialize(string tabelle)
		{
			tableName = tabelle;
		}

		/// <summary>
		/// Dokumententabelle, Datensatz und Ablageverzeichnis (wie Activate, ohne zu laden).
		/// </summary>
		public void Initialize(string tabelle, int id, string pfad)
		{
			tableName = tabelle;
			dokumentenID = id;
			basisPfad = pfad ?? "";
			dokumente = new Dokumente(tabelle, id);
		}

		/// <summary>
		/// Lädt die Dokumente erneut.
		/// </summary>
		public void Activate()
		{
			if (!string.IsNullOrEmpty(tableName))
				Activate(dokumentenID, anzeige, basisPfad, 0, vollansicht);
		}

		public void Activate(int id, string anzeige)
		{
			Activate(id, anzeige, basisPfad, 0, true);
		}

		public void Activate(int id, string anzeige, string pfad, int modul)
		{
			Activate(id, anzeige, pfad, modul, true);
		}

		/// <summary>
		/// Zeigt die Dokumente des Datensatzes id; abgelegt wird unter pfad + id.
		/// Vollansicht false zeigt nur die Dateinamen.
		/// </summary>
		public void Activate(int id, string anzeige, string pfad, int modul, bool Vollansicht)
		{
			if (id != dokumentenID)
				arrNeueDateien.Clear();
			dokumentenID = id;
			this.anzeige = anzeige ?? "";
			basisPfad = pfad ?? "";
			vollansicht = Vollansicht;
			dokumente = new Dokumente(tableName, id);
			activated = true;
			OrdnerbaumAufbauen();
			Laden();
		}

		private string Ablage
		{
			get { return basisPfad + dokumentenID.ToString(CultureInfo.InvariantCulture); }
		}

		private void OrdnerbaumAufbauen()
		{
			tvOrdner.BeginUpdate();
			try
			{
				tvOrdner.Nodes.Clear();
				TreeNode wurzel = tvOrdner.Nodes.Add(string.IsNullOrEmpty(rootName) ? anzeige : rootName);
				wurzel.Tag = "";
				if (Directory.Exists(Ablage))
					foreach (string ordner in Directory.GetDirectories(Ablage))
						wurzel.Nodes.Add(new TreeNode(Path.GetFileName(ordner)) { Tag = Path.GetFileName(ordner) });
				wurzel.Expand();
			}
			finally
			{
				tvOrdner.EndUpdate();
			}
		}

		private void Laden()
		{
			lvDateien.BeginUpdate();
			try
			{
				lvDateien.Items.Clear();
				lvDateien.Columns[1].Width = vollansicht ? 160 : 0;
				lvDateien.Columns[2].Width = vollansicht ? 80 : 0;
				lvDateien.Columns[3].Width = vollansicht ? 120 : 0;
				User user = User.Current;
				if (!activated || string.IsNullOrEmpty(tableName) || user == null || user.Datenbankverbindung == null)
					return;
				string unterordner = tvOrdner.Visible && tvOrdner.SelectedNode != null ? tvOrdner.SelectedNode.Tag as string : null;
				ZephirDataTable dr = new ZephirDataTable(user.Datenbankverbindung, "SELECT * FROM " + tableName + " WHERE DOKUMENTENID=" + dokumentenID.ToString(CultureInfo.InvariantCulture) + " ORDER BY ADATEINAME");
				docDataTable = dr;
				for (dr.First(); !dr.EOF; dr.Next())
				{
					string ordner = dr.GetNullsafeString("aZielVerzeichnis");
					if (!string.IsNullOrEmpty(unterordner) && !ordner.EndsWith(unterordner, StringComparison.OrdinalIgnoreCase))
						continue;
					ListViewItem lvi = new ListViewItem(dr.GetNullsafeString("ADATEINAME"));
					lvi.SubItems.Add(dr.GetNullsafeString("ABESCHREIBUNG"));
					lvi.SubItems.Add(dr.IsDBNull("FPGROESSE") ? "" : (dr.GetDecimal("FPGROESSE") / 1024m).ToString("n0", CultureInfo.CurrentCulture) + " KB");
					lvi.SubItems.Add(dr.IsDBNull("DATEGEAENDERT") ? "" : dr.GetDateTime("DATEGEAENDERT").ToString("g", CultureInfo.CurrentCulture));
					lvi.Tag = new object[] { dr.GetInt32("ID"), dr.GetNullsafeString("APFAD") };
					lvDateien.Items.Add(lvi);
				}
			}
			finally
			{
				lvDateien.EndUpdate();
			}
		}

		private void AuswahlÜbernehmen()
		{
			if (lvDateien.SelectedItems.Count == 0 || string.IsNullOrEmpty(tableName))
				return;
			object[] tag = (object[])lvDateien.SelectedItems[0].Tag;
			ZephirDataTable tabelle = docDataTable as ZephirDataTable;
			if (tabelle != null)
				tabelle.Locate("ID", tag[0]);
		}

		/// <summary>
		/// Leert die Liste (kein Datensatz).
		/// </summary>
		public void Empty()
		{
			activated = false;
			docDataTable = null;
			lvDateien.Items.Clear();
			tvOrdner.Nodes.Clear();
		}

		#endregion

		#region Aktionen

		private void DateienWählen()
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Multiselect = true;
				dialog.Title = Texte.T("Dokumente hinzufügen");
				if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
					Hinzufügen(dialog.FileNames);
			}
		}

		private void Hinzufügen(string[] dateien)
		{
			if (!activated || string.IsNullOrEmpty(tableName) || geschützt || halbGeschützt)
				return;
			foreach (string datei in dateien)
			{
				try
				{
					Dokumente dok = new Dokumente(tableName, dokumentenID);
					dok.Pfad = datei;
					dok.ZielVerzeichnis = dokumentenID.ToString(CultureInfo.InvariantCulture);
					dok.SetFileInformations();
					docDataTable = dok.SetDataTable(Ablage);
					int neueID = dok.Add(docDataTable);
					// Paare: ID der neuen Zeile, Pfad der abgelegten Datei (zum Verwerfen).
					arrNeueDateien.Add(neueID);
					arrNeueDateien.Add(docDataTable.GetString("APFAD"));
				}
				catch (Exception ex)
				{
					MessageBox.Show(FindForm(), Texte.T("Die Datei kann nicht abgelegt werden.") + "\n" + datei + "\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			OrdnerbaumAufbauen();
			Laden();
			GeändertMelden();
		}

		private void GeändertMelden()
		{
			if (ContentChanged != null)
				ContentChanged(this, EventArgs.Empty);
		}

		private void Öffnen()
		{
			if (lvDateien.SelectedItems.Count == 0 || geschützt)
				return;
			string datei = (string)((object[])lvDateien.SelectedItems[0].Tag)[1];
			try
			{
				Process.Start(datei);
			}
			catch (Exception ex)
			{
				MessageBox.Show(FindForm(), Texte.T("Die Datei kann nicht geöffnet werden.") + "\n" + datei + "\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void Löschen()
		{
			if (lvDateien.SelectedItems.Count == 0 || geschützt || halbGeschützt)
				return;
			if (MessageBox.Show(FindForm(), Texte.T("Sollen die ausgewählten Dokumente gelöscht werden?"), Texte.T("Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			foreach (ListViewItem lvi in lvDateien.SelectedItems)
			{
				object[] tag = (object[])lvi.Tag;
				User.Current.Datenbankverbindung.nonquery("DELETE FROM " + tableName + " WHERE ID=@id", new Parameter[] { new Parameter("@id", tag[0]) });
				DateiLöschen((string)tag[1]);
			}
			docDataTable = null;
			Laden();
			GeändertMelden();
		}

		private static void DateiLöschen(string datei)
		{
			try
			{
				if (!string.IsNullOrEmpty(datei) && File.Exists(datei))
					File.Delete(datei);
			}
			catch (IOException)
			{
				// die Datei ist geöffnet; der Eintrag ist trotzdem entfernt
			}
			catch (UnauthorizedAccessException)
			{
			}
		}

		/// <summary>
		/// Entfernt alle Dokumente des Datensatzes id (Einträge und Dateien), z.B. wenn der
		/// Datensatz gelöscht wird.
		/// </summary>
		public void KillColumn(int id)
		{
			User user = User.Current;
			if (string.IsNullOrEmpty(tableName) || user == null || user.Datenbankverbindung == null)
				return;
			DB_Connection db = user.Datenbankverbindung;
			ArrayList dateien = new ArrayList();
			using (IDataReaderEx dr = db.getResultReaderEx("SELECT APFAD FROM " + tableName + " WHERE DOKUMENTENID=@id", new Parameter[] { new Parameter("@id", id) }))
			{
				while (dr.Read())
					dateien.Add(dr.GetNullsafeString("APFAD"));
			}
			db.nonquery("DELETE FROM " + tableName + " WHERE DOKUMENTENID=@id", new Parameter[] { new Parameter("@id", id) });
			foreach (string datei in dateien)
				DateiLöschen(datei);
			if (id == dokumentenID)
				Empty();
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				menü.Dispose();
			base.Dispose(disposing);
		}
	}
}
