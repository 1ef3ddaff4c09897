/*
 * Shows the contracts of one WaWi area in a list view and searches them again whenever the search
 * text, the search field or the "only active" checkbox changes. Each search builds one SQL query
 * over the contracts, left-joined to their template purchase document, and filters it by the area
 * ID and by a condition from SucheToolkit. Each result row becomes a list item whose icon marks
 * pending activation or a due date. No search runs until WaWiBereich is set, and hovering over the
 * icon column shows a matching tooltip.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using FiBuModul.Base;
using System.Text;
using Betriebskalender;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using System.Drawing.Printing;

namespace BelegeModul.Verträge
{
	public class VerträgeSuchPanel : WindowsControlLibrary.SuchPanel
	{
		/// <summary>
		/// Image indices into imageList1; the same values are set when items are built and read
		/// back in the tooltip handler, and -1 means no icon.
		/// </summary>
		const int AktivierungAusstehend = 1;
		const int Fällig = 0;
		
		/// <summary>
		/// These texts fill the combo box and also serve as the switch cases in SucheBeginnen, so
		/// the combo text and the case labels must stay identical.
		/// </summary>
		const string AlleFelder = "Alle Felder";
		const string Nummer = "Nummer";
		const string Bezeichnung = "Bezeichnung";
		const string Geschäftspartner = "Geschäftspartner";

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.GroupBox groupBox1;
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvVerträge;
		private System.Windows.Forms.ColumnHeader chGeschäftspartner;
		private System.Windows.Forms.ColumnHeader chNächsterTermin;
		private System.Windows.Forms.ColumnHeader chNummer;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchort;
		private System.Windows.Forms.ImageList imageList1;
		private WindowsControlLibrary.FocusableGroupBox gbVerträge;
		private System.Windows.Forms.Button buErweitern;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbNurAktiv;
		private WindowsControlLibrary.BaseControls.ZephirLabel laDatensätze;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		/// <summary>
		/// Set while the constructor fills the combo box, because setting cobSuchort.Text raises
		/// ContentChanged, which would otherwise start a search.
		/// </summary>
		private bool noSuche;
		/// <summary>
		/// Last tooltip text shown; it is handed to each new RequestToolTipEventArgs and reset to
		/// empty whenever no icon tooltip applies.
		/// </summary>
		private string Oldtext = "";

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerträgeSuchPanel));
			this.panel1 = new System.Windows.Forms.Panel();
			this.gbVerträge = new WindowsControlLibrary.FocusableGroupBox();
			this.lvVerträge = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chGeschäftspartner = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chNächsterTermin = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.laDatensätze = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbNurAktiv = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.buErweitern = new System.Windows.Forms.Button();
			this.cobSuchort = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panel1.SuspendLayout();
			this.gbVerträge.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gbVerträge);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(858, 464);
			this.panel1.TabIndex = 18;
			// 
			// gbVerträge
			// 
			this.gbVerträge.Controls.Add(this.lvVerträge);
			this.gbVerträge.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbVerträge.Location = new System.Drawing.Point(0, 104);
			this.gbVerträge.Name = "gbVerträge";
			this.gbVerträge.Size = new System.Drawing.Size(858, 360);
			this.gbVerträge.TabIndex = 1;
			this.gbVerträge.TabStop = false;
			this.gbVerträge.Text = "Verträge";
			// 
			// lvVerträge
			// 
			this.lvVerträge.AllowColumnReorder = true;
			this.lvVerträge.BackColor = System.Drawing.SystemColors.Window;
			this.lvVerträge.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.chNummer,
																						 this.chGeschäftspartner,
																						 this.chBezeichnung,
																						 this.chNächsterTermin});
			this.lvVerträge.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvVerträge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvVerträge.FullRowSelect = true;
			this.lvVerträge.GridLines = true;
			this.lvVerträge.HideSelection = false;
			this.lvVerträge.Location = new System.Drawing.Point(3, 17);
			this.lvVerträge.Name = "lvVerträge";
			this.lvVerträge.Protected = false;
			this.lvVerträge.Size = new System.Drawing.Size(852, 340);
			this.lvVerträge.TabIndex = 14;
			this.lvVerträge.UseCompatibleStateImageBehavior = false;
			this.lvVerträge.View = System.Windows.Forms.View.Details;
			this.lvVerträge.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvVerträge_RequestToolTip);
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nummer";
			this.chNummer.Width = 64;
			// 
			// chGeschäftspartner
			// 
			this.chGeschäftspartner.Text = "Geschäftspartner";
			this.chGeschäftspartner.Width = 110;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 167;
			// 
			// chNächsterTermin
			// 
			this.chNächsterTermin.Text = "Termin";
			this.chNächsterTermin.Width = 79;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.laDatensätze);
			this.groupBox1.Controls.Add(this.cbNurAktiv);
			this.groupBox1.Controls.Add(this.buErweitern);
			this.groupBox1.Controls.Add(this.cobSuchort);
			this.groupBox1.Controls.Add(this.tbSuchText);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(858, 104);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// laDatensätze
			// 
			this.laDatensätze.AutoSize = true;
			this.laDatensätze.Location = new System.Drawing.Point(12, 72);
			this.laDatensätze.Name = "laDatensätze";
			this.laDatensätze.Size = new System.Drawing.Size(72, 15);
			this.laDatensätze.TabIndex = 21;
			this.laDatensätze.Text = "Datensätze:";
			this.laDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbNurAktiv
			// 
			this.cbNurAktiv.AutoSize = true;
			this.cbNurAktiv.Location = new System.Drawing.Point(436, 24);
			this.cbNurAktiv.Name = "cbNurAktiv";
			this.cbNurAktiv.Size = new System.Drawing.Size(128, 19);
			this.cbNurAktiv.TabIndex = 20;
			this.cbNurAktiv.Text = "Nur aktive Verträge";
			this.cbNurAktiv.UseVisualStyleBackColor = true;
			this.cbNurAktiv.CheckedChanged += new System.EventHandler(this.cbNurAktiv_CheckedChanged);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(285, 68);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(112, 23);
			this.buErweitern.TabIndex = 19;
			this.buErweitern.Text = "<>";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// cobSuchort
			// 
			this.cobSuchort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchort.Location = new System.Drawing.Point(285, 24);
			this.cobSuchort.Name = "cobSuchort";
			this.cobSuchort.Size = new System.Drawing.Size(112, 23);
			this.cobSuchort.TabIndex = 18;
			this.cobSuchort.ContentChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(96, 24);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(183, 21);
			this.tbSuchText.TabIndex = 0;
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 21);
			this.label1.TabIndex = 17;
			this.label1.Text = "Suchbegriffe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			// 
			// VerträgeSuchPanel
			// 
			this.Controls.Add(this.panel1);
			this.Name = "VerträgeSuchPanel";
			this.Size = new System.Drawing.Size(858, 464);
			this.panel1.ResumeLayout(false);
			this.gbVerträge.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		public VerträgeSuchPanel()
		{
			InitializeComponent();
			// One type per column in the order Nummer, Geschäftspartner, Bezeichnung, Termin; the
			// Termin column is typed as a date.
			lvVerträge.SetColumnTypes( new ZephirColumnTypes[] {default(ZephirColumnTypes), ZephirColumnTypes.String, ZephirColumnTypes.String, ZephirColumnTypes.Datum });
			noSuche = true;
			cobSuchort.Items.AddRange(new string[] { AlleFelder, Nummer, Bezeichnung, Geschäftspartner });
			cobSuchort.Text = AlleFelder;
			noSuche = false;

			lvVerträge.SmallImageList = imageList1;
		}
		
		/// <summary>
		/// Refreshes an existing row, using the same subitem order as the columns (0 Nummer, 1
		/// Geschäftspartner, 2 Bezeichnung, 3 Termin); a null item is ignored, and the partner cell
		/// keeps its old text when no template document exists.
		/// </summary>
		public void UpdateListViewItem (ListViewItem lvi, Vertrag vertrag)
		{
			if (lvi != null)
			{
				lvi.Tag = vertrag.ID;
				lvi.SubItems[0].Text = vertrag.Vertragsnummer;
				lvi.SubItems[2].Text = vertrag.Bezeichnung;
				if (vertrag.VorlageBelegErzeugt)
				{
					lvi.SubItems[1].Text = vertrag.VorlageBeleg.Geschäftspartner == null ? "" : vertrag.VorlageBeleg.Geschäftspartner.FirmBez1.ToString();
				}
				lvi.SubItems[3].Text = (vertrag.NächsterTermin == null ? "" : vertrag.NächsterTermin.Date.ToShortDateString());
			}
		}

		public ZephirListView VerträgeListView
		{
			get { return this.lvVerträge; }
		}

		public bool NurAktiv
		{
			get { return this.cbNurAktiv.Checked; }
			set { this.cbNurAktiv.Checked = value; }
		}

		public override void SuchfeldFokussieren()
		{
			this.tbSuchText.Focus();
		}

		public override void SucheBeginnen()
		{
			// The public entry point searches the field selected in the combo box, or all fields
			// when none is selected.
			SucheBeginnen(this.tbSuchText.Text, this.cobSuchort.SelectedIndex < 0 ? AlleFelder : this.cobSuchort.Text);
		}

		FiBuModul.Base.WaWiBereich bereich;
		public FiBuModul.Base.WaWiBereich WaWiBereich
		{
			get { return bereich; }
			set { bereich = value; }
		}

		/// <summary>
		/// Returns without touching the list while noSuche is set or no area is assigned; otherwise
		/// the chosen field selects which columns SucheToolkit searches, and "Alle Felder" passes
		/// all three.
		/// </summary>
		private void SucheBeginnen(string search, string searchLocation)
		{
			if (noSuche)
				return;

			if (bereich == null)
				return;

			// The left join keeps contracts that have no template document, so their partner
			// column can come back empty.
			string sqlString = "select v.aNummer, v.aBezeichnung, v.dateNaechsterTermin, b.aLieferantenBez, v.vertragID, v.bAktivierungAusstehend, v.bAktiv from Vertraege v left join einkaufbeleg b on b.belegID=v.VorlageBelegID where eWaWiBereich=" + bereich.ID + " and ";
			switch (searchLocation)
			{
				case Nummer:
					sqlString += SucheToolkit.GetSuchString(new string[] {"v.aNummer"}, search);
					break;
				case Bezeichnung:
					sqlString += SucheToolkit.GetSuchString(new string[] {"v.aBezeichnung"}, search);
					break;
				case Geschäftspartner:
					sqlString += SucheToolkit.GetSuchString(new string[] {"b.aLieferantenBez"}, search);
					break;
				case AlleFelder:
					sqlString += SucheToolkit.GetSuchString(new string[] {"v.aNummer", "v.aBezeichnung", "b.aLieferantenBez"} , search);
					break;
			}

			if (this.cbNurAktiv.Checked)
			{
				sqlString += " and bAktiv=1";
			}
			
			// Rows are collected first, and the list is only cleared after the reader has been
			// read to the end.
			ArrayList newEntries = new ArrayList();
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sqlString))
			while (dr.Read())
			{
				ListViewItem lvi = new ListViewItem(new string[this.lvVerträge.Columns.Count]);

				lvi.SubItems[0].Text = dr.GetString("aNummer");
				lvi.SubItems[2].Text = dr.GetString("aBezeichnung");
				lvi.SubItems[1].Text = dr.GetString("aLieferantenBez");
				ZephirDate ND = dr.GetZephirDate("dateNaechsterTermin");
				lvi.SubItems[3].Text = (ND == null ? "" : ND.Date.ToShortDateString());
				
				// A pending and active contract gets the pending icon first; otherwise the due
				// icon is set when the database's current date is on or after the next due date.
				// Example: an active contract that is not pending and was due yesterday gets index
				// 0.
				if ((dr.GetBoolean("bAktivierungAusstehend")) && (dr.GetBoolean("bAktiv")))
				{
					lvi.ImageIndex = AktivierungAusstehend;
				}
				else if (new ZephirDate(User.Current.Datenbankverbindung.GetDateTime()) >= dr.GetZephirDate("dateNaechsterTermin"))
				{
					lvi.ImageIndex = Fällig;
				}
				else
				{
					lvi.ImageIndex = -1;
				}
				
				// The Tag holds the contract ID, matching vertrag.ID in UpdateListViewItem.
				lvi.Tag = dr.GetInt32("vertragID");
				newEntries.Add(lvi);
			}

			lvVerträge.Items.Clear();
			lvVerträge.Items.AddRange((ListViewItem[])newEntries.ToArray(typeof(ListViewItem)));

			if (lvVerträge.Items.Count > 0)
			{
				this.laDatensätze.Text = String.Format("Datensätze: {0}", lvVerträge.Items.Count);
			}
			else
				this.laDatensätze.Text = "Keine Datensätze gefunden.";
		}

		/// <summary>
		/// All three change handlers call the public SucheBeginnen, so every keystroke runs a new
		/// query.
		/// </summary>
		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		private void cbNurAktiv_CheckedChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		public override ZephirListView ActiveListView
		{
			get
			{
				return lvVerträge;
			}
		}

		/// <summary>
		/// Passes the expand button to the base class's expand handling.
		/// </summary>
		public override void Erweitern()
		{
			base.OnErweitern(this.buErweitern);
		}

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			Erweitern();
		}

		private void lvVerträge_RequestToolTip(object sender, System.Windows.Forms.MouseEventArgs e)
		{

			if (lvVerträge.Items.Count == 0)
			{
				Oldtext = "";
				return;
			}

			// The hovered row is estimated from the vertical scroll position, a 20-pixel header
			// and 17 pixels per row. Example: scroll position 5 and e.Y = 57 give 5 + 37/17 = 7.
			int topIndex = WindowsControlLibrary.Interop.Win32.GetScrollPos(lvVerträge.Handle, WindowsControlLibrary.Interop.Win32.SB_VERT);



			int index = topIndex + (e.Y - 20) / 17;

			if (index<0 || index>=lvVerträge.Items.Count)
			{
				Oldtext = "";
				return;
			}

			ListViewItem lvi = lvVerträge.Items[index];

			// Only the leftmost 34 pixels, where the icon sits, produce a tooltip text.
			if (lvi!= null && e.X < 34)
			{
				RequestToolTipEventArgs rtte = new RequestToolTipEventArgs(lvi);
				rtte.Oldtext = Oldtext;

				if (lvi.ImageIndex == Fällig)
				{
					Oldtext = "Der Vertrag ist Fällig.";
					rtte.SetToolTip(Oldtext);
					return;
				}

				if (lvi.ImageIndex == AktivierungAusstehend)
				{
					Oldtext = "Der Vertrag muss noch freigegeben werden.";
					rtte.SetToolTip(Oldtext);
					return;
				}

				Oldtext = "";
				rtte.SetToolTip(null);	
				
			}

			else
			{
				// Outside the icon column the tooltip is cleared and the stored text reset.
				RequestToolTipEventArgs rtte = new RequestToolTipEventArgs(lvi);
				Oldtext = "";
				rtte.SetToolTip(null);
			}
		}
	}
}
