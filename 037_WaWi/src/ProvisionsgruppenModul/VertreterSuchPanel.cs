/*
 * Provides a search panel that lists Vertreter matching a search text in a chosen field,
 * optionally limited to active ones. Each search builds one SQL query and reads every row through
 * dbConn, which is set through DataBase. Rows become list items, of which at most DisplayMax are
 * kept while all are counted, and the list is then replaced. Searches start from SucheBeginnen,
 * from a change of search field when text is present, from toggling cbAktiv, and from
 * VorauswahlSetzen when no number is given.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using DatabaseLibrary;
using WindowsControlLibrary;
using Fenvito;
using WindowsControlLibrary.Globalization;

namespace ProvisionsgruppenModul
{
	public class VertreterSuchPanel : WindowsControlLibrary.SuchPanel
	{
		/// <summary>
		/// These strings are both the combo box entries and the switch labels in SucheBeginnen.
		/// Nummer is also used as the column name when reading rows, so changing it changes both.
		/// </summary>
		private const string AlleFelder="AlleFelder";
		private const string Namen="Name";
		private const string Nummer="Nummer";
		private System.ComponentModel.IContainer components = null;
		
		private System.Windows.Forms.GroupBox SuchgroupBox;
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		public WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
		public WindowsControlLibrary.FocusableGroupBox VertretergroupBox;
		private ZephirListView lvVertreter;
		public System.Windows.Forms.ColumnHeader chNummer;
		public System.Windows.Forms.ColumnHeader chName;
		public System.Windows.Forms.ColumnHeader chAdressart;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbSearchResult;
		public WindowsControlLibrary.BaseControls.ZephirCheckBox cbAktiv;
		public ColumnHeader chStammnummer;
		private bool showaktiv;
		private System.IO.Ports.SerialPort serialPort1;
		
		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}

		public override void Listenwechsel()
		{
			lvVertreter.Focus();
		}

		public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get
			{
				return lvVertreter;
			}
		}

		//max. Anzahl anzuzeigender Datensätze
		private int displayMax=5000;

		public VertreterSuchPanel()
		{
			InitializeComponent();
			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(Nummer);
			cobSuchFelder.Items.Add(Namen);
			cobSuchFelder.Text=AlleFelder;
			// Checking the box fires cbAktiv_CheckedChanged, which sets showaktiv and starts a
			// search. That search returns immediately if dbConn is still null at this point.
			cbAktiv.Checked=true;
		}

		public int DisplayMax
		{
			get{return displayMax;}
			set{displayMax=value;}
		}
		
		public DB_Connection DataBase
		{
			set
			{
				dbConn=value;
			}
		}
		public ZephirListView VertreterListView
		{
			get
			{
				// guiaccess only synchronises threads: off the UI thread the caller waits until
				// the control's thread has run it. The same list reference is returned in both
				// cases.
				guiaccess();  // nimmt im Hintergrund den Zugang auf die Liste unter Kontrolle
				return lvVertreter;
			}
		}

		public void VorauswahlSetzen(string  nummer)
		{
			if(nummer!=null && nummer!="")
			{
				// A given number is only written into the search box, which raises TextChanged.
				// Without a number, every Vertreter is listed by number search with the wildcard.
				tbSuchText.Text=nummer;
			}
			else
			{
				SucheBeginnen("*",Nummer);
			}
			
		}
		public override void SucheBeginnen()
		{
			SucheBeginnen(tbSuchText.Text,cobSuchFelder.Text);
		}

		private void SucheBeginnen(string search,string searchLocation)
		{
			if(dbConn==null)return;

			string dbstring="SELECT v.VertreterID,v.Nummer,v.aName,v.eVertreterTyp,v.aFremdnummer,p.dateBuchung ";
			// The join only matches provision rows whose ProvisionberechnungPeriodeID is null. A
			// Vertreter without such a row gets a null dateBuchung, which controls the icon below.
			string whereString=" FROM vertreter v LEFT JOIN vertreterprovision p ON p.VertreterID=v.VertreterID "+
							   "AND p.ProvisionberechnungPeriodeID IS NULL WHERE v.VertreterID>0 AND ";
		
			if(search=="")
			{
				// An empty search text is treated as the wildcard, so clearing the box lists every
				// Vertreter.
				search="*";
			}

			switch (searchLocation)
			{
				case AlleFelder:
					whereString += SucheToolkit.GetSuchString(new string[] {"v.Nummer","v.aName"},search);
					break;
				case Namen:
					whereString += SucheToolkit.GetSuchString(new string[] {"v.aName"}, search);
					break;
				case Nummer:
					whereString += SucheToolkit.GetSuchString(new string[] {"v.Nummer"}, search);
					break;
				default:
					break;
			}

			if(showaktiv)
			{
				whereString+= " AND v.bAktiv=1";
			}

			// The left join can return several open provision rows per Vertreter; grouping by
			// VertreterID keeps one row each.
			whereString += " GROUP BY v.VertreterID";

			int count=0;
			ArrayList lvItems=new ArrayList(100);

			using (IDataReaderEx rdr = dbConn.getResultReaderEx(dbstring + whereString, new Parameter[0]))
			{
				while (rdr.Read())
				{
					// One empty string per column lets each cell be addressed by its column's
					// Index.
					ListViewItem lvItem = new ListViewItem(new string[lvVertreter.Columns.Count]);
					lvItem.SubItems[chNummer.Index].Text = rdr.GetString(Nummer);
					lvItem.SubItems[chName.Index].Text = rdr.GetString("aName");
					lvItem.SubItems[chAdressart.Index].Text = VertreterTyp.GetByID(rdr.GetInt32("eVertreterTyp")).Bezeichnung;
					lvItem.SubItems[chStammnummer.Index].Text = rdr.GetString("aFremdnummer");
					if (rdr.IsDBNull("dateBuchung"))
					{
						lvItem.ImageIndex = 0;
						lvItem.ToolTipText = "Es sind noch keine Buchungen vorhanden.";
					}
					else
					{
						lvItem.ImageIndex = -1;
						lvItem.ToolTipText = "";
					}
					lvItem.Tag = rdr.GetInt32("VertreterID");
					// Counting continues past the limit, so with 6000 rows and DisplayMax 5000,
					// 5000 items are shown and the status reports 6000.
					if (count < DisplayMax)
						lvItems.Add(lvItem);
					count++;
				}
			}

			DisplayResultStatus(count);
			lvVertreter.Items.Clear();
			lvVertreter.BeginUpdate();
			lvVertreter.Items.AddRange((ListViewItem[])lvItems.ToArray(typeof(ListViewItem)));
			lvVertreter.EndUpdate();
		}
		public void DisplayResultStatus(int count)
		{
			// Exactly DisplayMax rows is not treated as too many; 5000 rows shows "Datensätze:
			// 5000".
			if(count>DisplayMax)
			{
				lbSearchResult.Text = Sprachtools.Translate("Zu viele Datensätze gefunden(" + count + "). Es werden nur die ersten {0} angezeigt.",DisplayMax);
			}
			else
			{
				switch(count)
				{
					case 0:
                        lbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden.");
						break;
					default:
						lbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}",count);
						break;
				}
			}
		}
		
		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// With an empty search box, changing the field does not query again.
			if( tbSuchText.Text.Length != 0 )
			{
				SucheBeginnen(tbSuchText.Text,cobSuchFelder.Text);
			}
		}

		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			OnBenutzereingabe(sender,e);
		}

		private void cbAktiv_CheckedChanged(object sender, System.EventArgs e)
		{
			// The flag is updated before the search so the new filter applies to it.
			showaktiv=cbAktiv.Checked;
			SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);

		}
		public void guiaccess()
		{
			if (lvVertreter.InvokeRequired)
				lvVertreter.Invoke(new MethodInvoker ( this.guiaccess));
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components holds serialPort1, so it is disposed here as well.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.SuchgroupBox = new System.Windows.Forms.GroupBox();
			this.cbAktiv = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.lbSearchResult = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.VertretergroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.lvVertreter = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chAdressart = new System.Windows.Forms.ColumnHeader();
			this.chStammnummer = new System.Windows.Forms.ColumnHeader();
			this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
			this.SuchgroupBox.SuspendLayout();
			this.VertretergroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// SuchgroupBox
			// 
			this.SuchgroupBox.Controls.Add(this.cbAktiv);
			this.SuchgroupBox.Controls.Add(this.lbSearchResult);
			this.SuchgroupBox.Controls.Add(this.tbSuchText);
			this.SuchgroupBox.Controls.Add(this.label1);
			this.SuchgroupBox.Controls.Add(this.cobSuchFelder);
			this.SuchgroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.SuchgroupBox.ForeColor = System.Drawing.Color.Black;
			this.SuchgroupBox.Location = new System.Drawing.Point(0, 0);
			this.SuchgroupBox.Name = "SuchgroupBox";
			this.SuchgroupBox.Size = new System.Drawing.Size(400, 80);
			this.SuchgroupBox.TabIndex = 1;
			this.SuchgroupBox.TabStop = false;
			this.SuchgroupBox.Text = "Suche";
			// 
			// cbAktiv
			// 
			this.cbAktiv.Location = new System.Drawing.Point(280, 56);
			this.cbAktiv.Name = "cbAktiv";
			this.cbAktiv.Size = new System.Drawing.Size(112, 16);
			this.cbAktiv.TabIndex = 19;
			this.cbAktiv.Text = "aktive Vertreter";
			this.cbAktiv.CheckedChanged += new System.EventHandler(this.cbAktiv_CheckedChanged);
			// 
			// lbSearchResult
			// 
			this.lbSearchResult.Location = new System.Drawing.Point(8, 56);
			this.lbSearchResult.Name = "lbSearchResult";
			this.lbSearchResult.Size = new System.Drawing.Size(264, 16);
			this.lbSearchResult.TabIndex = 18;
			this.lbSearchResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(88, 24);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(184, 21);
			this.tbSuchText.TabIndex = 0;
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 24);
			this.label1.TabIndex = 17;
			this.label1.Text = "Suchbegriffe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchFelder
			// 
			this.cobSuchFelder.BackColor = System.Drawing.SystemColors.Window;
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobSuchFelder.ItemHeight = 15;
			this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
			this.cobSuchFelder.TabIndex = 1;
			this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
			// 
			// VertretergroupBox
			// 
			this.VertretergroupBox.Controls.Add(this.lvVertreter);
			this.VertretergroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.VertretergroupBox.ForeColor = System.Drawing.Color.Black;
			this.VertretergroupBox.Location = new System.Drawing.Point(0, 80);
			this.VertretergroupBox.Name = "VertretergroupBox";
			this.VertretergroupBox.Size = new System.Drawing.Size(400, 368);
			this.VertretergroupBox.TabIndex = 2;
			this.VertretergroupBox.TabStop = false;
			this.VertretergroupBox.Text = "Vertreter";
			// 
			// lvVertreter
			// 
			this.lvVertreter.AllowColumnReorder = true;
			this.lvVertreter.BackColor = System.Drawing.SystemColors.Window;
			this.lvVertreter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chName,
            this.chAdressart,
            this.chStammnummer});
			this.lvVertreter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvVertreter.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvVertreter.FullRowSelect = true;
			this.lvVertreter.GridLines = true;
			this.lvVertreter.HideSelection = false;
			this.lvVertreter.Location = new System.Drawing.Point(3, 17);
			this.lvVertreter.Name = "lvVertreter";
			this.lvVertreter.Protected = false;
			this.lvVertreter.ShowItemToolTips = true;
			this.lvVertreter.Size = new System.Drawing.Size(394, 348);
			this.lvVertreter.TabIndex = 17;
			this.lvVertreter.UseCompatibleStateImageBehavior = false;
			this.lvVertreter.View = System.Windows.Forms.View.Details;
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nr.";
			this.chNummer.Width = 50;
			// 
			// chName
			// 
			this.chName.Text = "Name";
			this.chName.Width = 200;
			// 
			// chAdressart
			// 
			this.chAdressart.Text = "Vertretertyp";
			this.chAdressart.Width = 80;
			// 
			// chStammnummer
			// 
			this.chStammnummer.Text = "Stammnr.";
			// 
			// VertreterSuchPanel
			// 
			this.Controls.Add(this.VertretergroupBox);
			this.Controls.Add(this.SuchgroupBox);
			this.Name = "VertreterSuchPanel";
			this.Size = new System.Drawing.Size(400, 448);
			this.SuchgroupBox.ResumeLayout(false);
			this.SuchgroupBox.PerformLayout();
			this.VertretergroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
