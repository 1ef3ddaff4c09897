using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace EDIFACT.StreamDB
{
	/// <summary>
	/// Search panel over one table of the streamdb database (the shared StreamDBStatic.StreamDbCon):
	/// a search text, a choice of field ("Alle Felder" or one column) and the list of matching rows,
	/// each carrying its row ID in Tag. Built like ArtistRoleSuchPanel.
	/// </summary>
	public abstract class StreamDBSuchPanel : SuchPanel
	{
		private readonly string tabelle;
		private readonly string[] spalten;
		private readonly string[] überschriften;
		private readonly string alleFelder = Sprachtools.Translate("Alle Felder");

		private GroupBox gbSuche;
		private ZephirButton buErweitern;
		private ZephirLabel lblDatensätze;
		private ZephirComboBox cobSuchArt;
		private ZephirTextBox tbSuche;
		private ZephirLabel laSuche;
		private GroupBox gbListe;
		private ZephirListView lvListe;

		protected StreamDBSuchPanel(string tabelle, string listentitel, string[] spalten, string[] überschriften)
		{
			this.tabelle = tabelle;
			this.spalten = spalten;
			this.überschriften = überschriften;
			InitializeComponent(listentitel);
			cobSuchArt.Items.Add(alleFelder);
			foreach (string ü in überschriften)
				cobSuchArt.Items.Add(Sprachtools.Translate(ü));
			cobSuchArt.SelectedItem = alleFelder;
			AutomatischeSuche = true;
			tbSuche.TextChanged += new EventHandler(OnBenutzereingabe);
		}

		public void VorauswahlSetzen(string suchbegriff)
		{
			tbSuche.Text = suchbegriff ?? "";
		}

		public override void SucheBeginnen()
		{
			dbConn = StreamDBStatic.StreamDbCon;
			lvListe.Items.Clear();
			if (User == null || dbConn == null)
				return;
			string[] felder = spalten;
			if (cobSuchArt.SelectedIndex > 0)
				felder = new string[] { spalten[cobSuchArt.SelectedIndex - 1] };
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT * FROM " + tabelle + " WHERE " + SucheToolkit.GetSuchString(felder, tbSuche.Text)))
			{
				while (rd.Read())
				{
					ListViewItem item = new ListViewItem(new string[spalten.Length]);
					for (int i = 0; i < spalten.Length; i++)
						item.SubItems[i].Text = rd.GetString(spalten[i]);
					item.Tag = rd.GetInt32("ID");
					lvListe.Items.Add(item);
				}
			}
			lblDatensätze.Text = Sprachtools.Translate("Datensätze: ") + lvListe.Items.Count.ToString();
		}

		public override void SuchfeldFokussieren()
		{
			tbSuche.Focus();
			tbSuche.Select();
		}

		public override ZephirListView ActiveListView
		{
			get { return lvListe; }
		}

		private void InitializeComponent(string listentitel)
		{
			gbSuche = new GroupBox();
			buErweitern = new ZephirButton();
			lblDatensätze = new ZephirLabel();
			cobSuchArt = new ZephirComboBox();
			tbSuche = new ZephirTextBox();
			laSuche = new ZephirLabel();
			gbListe = new GroupBox();
			lvListe = new ZephirListView();
			gbSuche.SuspendLayout();
			gbListe.SuspendLayout();
			SuspendLayout();
			gbSuche.Controls.Add(buErweitern);
			gbSuche.Controls.Add(lblDatensätze);
			gbSuche.Controls.Add(cobSuchArt);
			gbSuche.Controls.Add(tbSuche);
			gbSuche.Controls.Add(laSuche);
			gbSuche.Dock = DockStyle.Top;
			gbSuche.Size = new System.Drawing.Size(394, 82);
			gbSuche.TabStop = false;
			gbSuche.Text = Sprachtools.Translate("Suche");
			buErweitern.Location = new System.Drawing.Point(279, 48);
			buErweitern.Size = new System.Drawing.Size(98, 23);
			buErweitern.TabIndex = 3;
			buErweitern.Text = Sprachtools.Translate("Erweitern");
			buErweitern.Click += delegate { OnErweitern(buErweitern); };
			lblDatensätze.Location = new System.Drawing.Point(8, 48);
			lblDatensätze.Size = new System.Drawing.Size(150, 21);
			lblDatensätze.Text = Sprachtools.Translate("Datensätze: ") + "0";
			cobSuchArt.DropDownStyle = ComboBoxStyle.DropDownList;
			cobSuchArt.Location = new System.Drawing.Point(280, 20);
			cobSuchArt.Size = new System.Drawing.Size(96, 23);
			cobSuchArt.TabIndex = 1;
			tbSuche.Location = new System.Drawing.Point(88, 20);
			tbSuche.Size = new System.Drawing.Size(184, 21);
			tbSuche.TabIndex = 0;
			laSuche.Location = new System.Drawing.Point(8, 20);
			laSuche.Size = new System.Drawing.Size(80, 21);
			laSuche.Text = Sprachtools.Translate("Suchbegriffe");
			gbListe.Controls.Add(lvListe);
			gbListe.Dock = DockStyle.Fill;
			gbListe.TabStop = false;
			gbListe.Text = Sprachtools.Translate(listentitel);
			foreach (string ü in überschriften)
				lvListe.Columns.Add(Sprachtools.Translate(ü), 120);
			lvListe.Dock = DockStyle.Fill;
			lvListe.FullRowSelect = true;
			lvListe.GridLines = true;
			lvListe.HideSelection = false;
			lvListe.MultiSelect = false;
			lvListe.TabIndex = 1;
			lvListe.View = View.Details;
			Controls.Add(gbListe);
			Controls.Add(gbSuche);
			Size = new System.Drawing.Size(394, 544);
			gbSuche.ResumeLayout(false);
			gbListe.ResumeLayout(false);
			ResumeLayout(false);
		}
	}

	/// <summary>
	/// Search panel of the titles table.
	/// </summary>
	public class TitleSuchPanel : StreamDBSuchPanel
	{
		public TitleSuchPanel()
			: base("titles", "Titel", new string[] { "Isrc", "Title", "Artist" }, new string[] { "ISRC", "Titel", "Artist" })
		{
		}
	}

	/// <summary>
	/// Search panel of the albums table.
	/// </summary>
	public class DistributionAlbumSuchPanel : StreamDBSuchPanel
	{
		public DistributionAlbumSuchPanel()
			: base("albums", "Alben", new string[] { "Barcode", "AlbumName", "Artist" }, new string[] { "Barcode", "Album", "Artist" })
		{
		}
	}
}
