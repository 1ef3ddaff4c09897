/*
 * Lets the user search records in the Pruefauftrag table, joined with Personal for the tester's
 * name, and shows the matches in a list. The constructor translates the search-kind labels, fills
 * the combo box with them and connects text input to OnBenutzereingabe. SucheBeginnen clears the
 * list and, when a user is set, calls AbfrageBeginnen. AbfrageBeginnen builds the WHERE condition
 * for the chosen search kind with SucheToolkit.GetSuchString, reads each row into a list item with
 * a status icon based on the Gültig-bis date, stores the record id in the item's Tag and updates
 * the record count label.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using DatabaseLibrary;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace QMModul.OBRAVO

{
	public class PrüfauftragSuchPanel : SuchPanel
	{
		/// <summary>
		/// Positions in imageList; AbfrageBeginnen picks one of these for each row's icon.
		/// </summary>
		private const int ImageIndexGW = 0;
		private const int ImageIndexYW = 1;
		private const int ImageIndexGR = 2;
		private const int ImageIndexYR = 3;
		private const int ImageIndexWR = 4;
		private const int ImageIndexGG = 5;
		private const int ImageIndexWG = 6;
		private const int ImageIndexYG = 7;

		/// <summary>
		/// Translated labels. They fill cobSuchArt, and AbfrageBeginnen compares the selected text
		/// against these same strings, so both sides always use the same translation.
		/// </summary>
		private string AlleFelder;
		private string Nummer;
		private string Bezeichnung;
		private string GültigVon;
		private string GültigBis;
		private string Version;
		private string Prüfer;
		private string Status;
		private string Prüfling;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvPrüfaufträge;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chGültigVon;
		private System.Windows.Forms.ColumnHeader chGültigBis;
		private System.Windows.Forms.ColumnHeader chVersion;
		private System.Windows.Forms.ColumnHeader chPrüfer;
		private System.Windows.Forms.GroupBox gbSuche;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchArt;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
		private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
		private WindowsControlLibrary.BaseControls.ZephirButton buErweitern;
		private System.Windows.Forms.ImageList imageList;
		private WindowsControlLibrary.BaseControls.ZephirLabel lblDatensätze;


        public PrüfauftragSuchPanel()
		{
			this.AlleFelder = Sprachtools.Translate("Alle Felder");
			this.Nummer = Sprachtools.Translate("Nummer");
			this.Bezeichnung = Sprachtools.Translate("Bezeichnung");
			this.GültigVon = Sprachtools.Translate("Gültig von");
			this.GültigBis = Sprachtools.Translate("Gültig bis");
			this.Version = Sprachtools.Translate("Version");
			this.Prüfer = Sprachtools.Translate("Prüfer");
			this.Status = Sprachtools.Translate("Status");
			this.Prüfling = Sprachtools.Translate("Prüfling");

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The order here is the order shown in the drop-down; AlleFelder is preselected on the
			// next line.
			this.cobSuchArt.Items.AddRange(new string[] {AlleFelder, Nummer, Bezeichnung, GültigVon, GültigBis, Version, Prüfer, Status});
			this.cobSuchArt.SelectedItem = AlleFelder;
			this.automatischeSuche = true;
			this.tbSuche.TextChanged += new System.EventHandler(this.OnBenutzereingabe);
		} // konstruktor

		#region Picker-Funktionen ------------------------------------------------

		/// <summary>
		/// A null number clears the search box instead of leaving the old text.
		/// </summary>
		public void VorauswahlSetzen(string nummer)
		{
			if (nummer != null)
				tbSuche.Text = nummer;
			else
				tbSuche.Text = "";
		} // VorauswahlSetzen
		#endregion



		public override void SucheBeginnen()
		{
			// The list is cleared first, so it stays empty when no user is set and no query runs.
			this.lvPrüfaufträge.Items.Clear();
			if (user != null)
				AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);
		}

		private void AbfrageBeginnen(string search, string art)
		{
			string sqlWhereFragment = "";
			// The statement ends in WHERE, so each branch below must append a condition. The LEFT
			// JOIN keeps records that have no matching Personal row.
			string sqlTotalSetFragment = "SELECT pa.*, CONCAT(aVName,' ',aName) AS personalname FROM Pruefauftrag pa LEFT JOIN Personal pers ON pers.persID=pa.prueferID WHERE ";

			// An empty search box is passed to GetSuchString as "*".
			if (search == "")
				search = "*";
			if (art != null)
			{
				if (art == this.AlleFelder)
				{
					// Searches number, version, description, both validity dates and the tester's
					// full name at once.
					sqlWhereFragment += SucheToolkit.GetSuchString(new string[] {"aPruefauftragNummer", "vers", "aBezeichnung", "dateGueltigVon", "dateGueltigBis", "CONCAT(aVName,' ',aName)" }, search);
				}
				else if (art == this.Nummer)
				{
					sqlWhereFragment += SucheToolkit.GetSuchString(new string[] {"aPruefauftragNummer"}, search);
				}
				else if (art == this.Bezeichnung)
				{
					sqlWhereFragment += SucheToolkit.GetSuchString(new string[] {"aBezeichnung"}, search);
				}
				else if (art == this.Prüfer)
				{
					sqlWhereFragment += SucheToolkit.GetSuchString(new string[] {"CONCAT(aVName,' ',aName)" }, search);
				}
				else if (art == this.GültigVon)
				{
					try
					{
						// Typed dates are turned into the database's date format. If
						// DateTime.Parse throws, the text is used unchanged.
						search = DatabaseLibrary.DB_Connection.DateTimeToDBString(DateTime.Parse(search));
					}
					catch (Exception)
					{
					}
					sqlWhereFragment += SucheToolkit.GetSuchString(new string[] {"dateGueltigVon"}, search);
				}
				else if (art == this.GültigBis)
				{
					try
					{
						search = DatabaseLibrary.DB_Connection.DateTimeToDBString(DateTime.Parse(search));
					}
					catch (Exception)
					{
					}
					sqlWhereFragment += SucheToolkit.GetSuchString(new string[] {"dateGueltigBis"}, search);
				}
				else if (art == this.Version)
				{
					sqlWhereFragment += SucheToolkit.GetSuchString(new string[] {"vers"}, search);
				}

				else if (art == this.Status)
				{
					try
					{
						// Turns a status name into its enum number as text. A numeric entry also
						// parses, and any other text is kept as typed.
						search = ((int)Enum.Parse(typeof(PrüfauftragStatus),search)).ToString();
					}
					catch
					{
					}

					sqlWhereFragment += SucheToolkit.GetSuchString(new string[] {"eStatus"}, search);
				}

				else
				{
					// Any other selection matches all rows.
					sqlWhereFragment += " 1=1";
				}
			}

			using (IDataReaderEx dataReader = this.dbConn.getResultReaderEx(sqlTotalSetFragment + sqlWhereFragment))
			{
				while (dataReader.Read())
				{
					// Creating the item from an array sized to the column count gives one sub-item
					// per column, so the assignments below can index by each header's Index.
					ListViewItem item = new ListViewItem(new string[this.lvPrüfaufträge.Columns.Count]);

					item.SubItems[this.chNummer.Index].Text = dataReader.GetString("aPruefauftragNummer");
					item.SubItems[this.chBezeichnung.Index].Text = dataReader.GetString("aBezeichnung");

					ZephirDate von = dataReader.GetZephirDate("dateGueltigVon");
					ZephirDate bis = dataReader.GetZephirDate("dateGueltigBis");

					// A null date leaves that cell empty.
					if (von != null)
						item.SubItems[this.chGültigVon.Index].Text = von.Date.ToShortDateString(); 

					if (bis != null)
					{
						item.SubItems[this.chGültigBis.Index].Text = bis.Date.ToShortDateString();

						// Compares the due date with the date from dbConn.GetDateTime(). For
						// example, with bis on the 10th, the 9th gives ImageIndexGW, the 10th
						// gives ImageIndexYW and the 11th gives ImageIndexWR. Exactly one of the
						// three cases holds.
						if (dbConn.GetDateTime().Date < bis.Date)
						{
							item.ImageIndex = ImageIndexGW;
							item.ToolTipText = Sprachtools.Translate("Der Prüfauftrag ist gültig.");
						}
						else if (dbConn.GetDateTime().Date == bis.Date)
						{
							item.ImageIndex = ImageIndexYW;
							item.ToolTipText = Sprachtools.Translate("Der Prüfauftrag soll heute geprüft werden!");
						}
						else if (dbConn.GetDateTime().Date > bis.Date)
						{
							item.ImageIndex = ImageIndexWR;
							item.ToolTipText = Sprachtools.Translate("Der Prüfauftrag hätte bereits geprüft werden sollen!");
						}
					}
					else
						item.ImageIndex = ImageIndexGW;

					item.SubItems[this.chVersion.Index].Text = dataReader.GetString("vers");
					// Shows the stored status number as its PrüfauftragStatus name.
					item.SubItems[this.chStatus.Index].Text = Enum.GetName(typeof(PrüfauftragStatus),dataReader.GetInt32("eStatus"));
					item.SubItems[this.chPrüfer.Index].Text = dataReader.GetString("personalname");
					// The record id travels in Tag, since the visible columns hold only display
					// text.
					item.Tag = dataReader.GetInt32("pruefauftragID");
					this.lvPrüfaufträge.Items.Add(item);
				}

				// Set after the loop, so the label shows the number of rows from this query.
				this.lblDatensätze.Text = Sprachtools.Translate("Datensätze: ") + this.lvPrüfaufträge.Items.Count.ToString();
			}

		} // AbfrageBeginnen


        public override void SuchfeldFokussieren()
		{
			// Focus and then Select, so the search box gets focus and becomes the active control.
			this.tbSuche.Focus();
			this.tbSuche.Select();
		}

        public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get
			{
				// Gives the base class the list that holds the search results.
				return this.lvPrüfaufträge;
			}
		}

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			// Passes the button itself to the inherited OnErweitern handler.
			this.OnErweitern(this.buErweitern);
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Disposing the container also disposes imageList, which was created with it.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

 		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrüfauftragSuchPanel));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvPrüfaufträge = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chPrüfer = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chGültigVon = new System.Windows.Forms.ColumnHeader();
			this.chGültigBis = new System.Windows.Forms.ColumnHeader();
			this.chVersion = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.buErweitern = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.lblDatensätze = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1.SuspendLayout();
			this.gbSuche.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lvPrüfaufträge);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 82);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(768, 534);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Prüfaufträge";
			// 
			// lvPrüfaufträge
			// 
			this.lvPrüfaufträge.AllowColumnReorder = true;
			this.lvPrüfaufträge.BackColor = System.Drawing.SystemColors.Window;
			this.lvPrüfaufträge.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.chNummer,
																							 this.chBezeichnung,
																							 this.chPrüfer,
																							 this.chStatus,
																							 this.chGültigVon,
																							 this.chGültigBis,
																							 this.chVersion});
			this.lvPrüfaufträge.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPrüfaufträge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPrüfaufträge.FullRowSelect = true;
			this.lvPrüfaufträge.GridLines = true;
			this.lvPrüfaufträge.HideSelection = false;
			this.lvPrüfaufträge.Location = new System.Drawing.Point(3, 17);
			this.lvPrüfaufträge.Name = "lvPrüfaufträge";
			this.lvPrüfaufträge.Protected = false;
			this.lvPrüfaufträge.Size = new System.Drawing.Size(762, 514);
			this.lvPrüfaufträge.SmallImageList = this.imageList;
			this.lvPrüfaufträge.TabIndex = 1;
			this.lvPrüfaufträge.UseCompatibleStateImageBehavior = false;
			this.lvPrüfaufträge.View = System.Windows.Forms.View.Details;
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nr.";
			this.chNummer.Width = 61;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 180;
			// 
			// chPrüfer
			// 
			this.chPrüfer.Text = "Prüfer";
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			this.chStatus.Width = 88;
			// 
			// chGültigVon
			// 
			this.chGültigVon.Text = "Gültig von";
			this.chGültigVon.Width = 77;
			// 
			// chGültigBis
			// 
			this.chGültigBis.Text = "Gültig bis";
			this.chGültigBis.Width = 73;
			// 
			// chVersion
			// 
			this.chVersion.Text = "Version";
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.lblDatensätze);
			this.gbSuche.Controls.Add(this.cobSuchArt);
			this.gbSuche.Controls.Add(this.tbSuche);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(768, 82);
			this.gbSuche.TabIndex = 10;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(280, 48);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(96, 23);
			this.buErweitern.TabIndex = 3;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.UseVisualStyleBackColor = true;
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// lblDatensätze
			// 
			this.lblDatensätze.Location = new System.Drawing.Point(8, 48);
			this.lblDatensätze.Name = "lblDatensätze";
			this.lblDatensätze.Size = new System.Drawing.Size(82, 21);
			this.lblDatensätze.TabIndex = 2;
			this.lblDatensätze.Text = "Datensätze: 0";
			this.lblDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchArt
			// 
			this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchArt.Location = new System.Drawing.Point(280, 20);
			this.cobSuchArt.Name = "cobSuchArt";
			this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
			this.cobSuchArt.TabIndex = 1;
			// 
			// tbSuche
			// 
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(88, 20);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(184, 21);
			this.tbSuche.TabIndex = 0;
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point(8, 20);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(80, 21);
			this.laSuche.TabIndex = 0;
			this.laSuche.Text = "Suchbegriffe";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PrüfauftragSuchPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbSuche);
			this.Name = "PrüfauftragSuchPanel";
			this.Size = new System.Drawing.Size(768, 616);
			this.groupBox1.ResumeLayout(false);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
