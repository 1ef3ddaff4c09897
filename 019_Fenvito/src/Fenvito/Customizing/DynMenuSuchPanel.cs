/*
 * A search panel over the DynMenu table. Typing starts a 500 ms timer, while picking a search
 * field searches at once; both paths reach SucheBeginnen. SucheBeginnen builds one WHERE clause
 * from the chosen field or fields, counts the matches for the status label, and then loads at most
 * DisplayMax rows, ordered by DynMenuID, into SynapseListView. Nothing is searched until a
 * connection has been set through DataBase.
 */
using System;
using System.Data;

using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;


namespace Fenvito.Customizing
{
	/// <summary>
	/// Summary description for DynMenuSuchPanel.
	/// </summary>
	public class DynMenuSuchPanel : SuchPanel
	{
		public MainMenu MainWindowMenu;

		/// <summary>
		/// These strings are both the search-field choices shown in the combo box and the case
		/// labels in SucheBeginnen, so changing one changes the other.
		/// </summary>
		const string AlleFelder = "Alle Felder";
		const string MenuPath = "Menüpfad";
		const string Txt = "Beschriftung";
		const string Underneath = "Ausrichtung";
		const string Dll = "Datei";
		const string Class = "Klasse";
		private System.ComponentModel.IContainer components;
		private SuchergebnisLabel tbSearchResult;
		private System.Windows.Forms.ColumnHeader chMenuPath;
		private System.Windows.Forms.ColumnHeader chUnderneath;
		private System.Windows.Forms.ColumnHeader chText;
		private System.Windows.Forms.ColumnHeader chDll;
		private System.Windows.Forms.ColumnHeader chClass;
		public FenvitoListView SynapseListView;
		public GroupBox SynapseGroupBox;
		private System.Windows.Forms.Panel panel1;
		public GroupBox groupBox1;
		public FenvitoTextBox tbSuchText;
		private FenvitoLabel label1;
		private FenvitoComboBox cobSuchFelder;
		private Button buErweitern;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		/// <summary>
		/// This is the row cap for one search. With the default of 5000, a search that matches 6000
		/// rows shows only the first 5000 by DynMenuID.
		/// </summary>
		private int displayMax = 5000;

		public DynMenuSuchPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
		
			// This replaces the single empty item added by the designer code, and it selects "Alle
			// Felder" by default.
			cobSuchFelder.Items.Clear();
			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(Txt);
			cobSuchFelder.Items.Add(MenuPath);
			cobSuchFelder.Items.Add(Underneath);
			cobSuchFelder.Items.Add(Class);
			cobSuchFelder.Items.Add(Dll);
			cobSuchFelder.Text = AlleFelder;

			// The array is indexed by each column's current Index rather than by a fixed position,
			// so the column order set in InitializeComponent can change freely.
			FenvitoColumnTypes[] columnTypes = new FenvitoColumnTypes[SynapseListView.Columns.Count];
			
			columnTypes[chMenuPath.Index] = FenvitoColumnTypes.String;
			columnTypes[chUnderneath.Index] = FenvitoColumnTypes.String;
			columnTypes[chText.Index] = FenvitoColumnTypes.String;
			columnTypes[chDll.Index] = FenvitoColumnTypes.String;
			columnTypes[chClass.Index] = FenvitoColumnTypes.String;

			PersonalListView.SetColumnTypes(columnTypes);
		}



		/// <summary>
		/// The value is not checked. With 0 or less, the read loop adds no rows, and any non-empty
		/// result is reported as too many.
		/// </summary>
		public int DisplayMax
		{
			get
			{
				return displayMax;
			}
			set
			{
				displayMax = value;
			}
		}


		/// <summary>
		/// This is write-only and sets the inherited dbConn that SucheBeginnen checks before it
		/// queries.
		/// </summary>
		public DatabaseLibrary.DB_Connection DataBase
		{
			set
			{
				dbConn = value;
			}
		}



		public FenvitoListView PersonalListView
		{
			get
			{
				return SynapseListView;
			}
		}


        // INHERITED GET PROPERTY
		public override global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get
			{
				return SynapseListView;
			}
		}


		/// <summary>
		/// For example, with DisplayMax 5000, a count of 6000 gives the truncation message, 0 gives
		/// "none found" and 42 gives "Datensätze: 42".
		/// </summary>
		private void DisplayResultStatus(int count)
		{
			if( count > DisplayMax )
			{
				this.tbSearchResult.Text = (Sprachtools.Translate("Zu viele Datensätze gefunden({0}). Es werden nur die ersten {1} angezeigt.", count, DisplayMax));
			}
			else if( count == 0 )
			{
				this.tbSearchResult.Text = (Sprachtools.Translate("Keine Datensätze gefunden."));
			}
			else
			{
				this.tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}", count);
			}
		}




		 // INHERITED METHOD
		public override void SuchfeldFokussieren()
		{
			this.tbSuchText.Focus();
		}


		public override void SucheBeginnen()
		{
			SucheBeginnen(this.tbSuchText.Text, this.cobSuchFelder.Text);
		}



		private void SucheBeginnen(string search, string searchLocation)
		{
			if( this.dbConn == null )	
			{
				return;	// EXIT !!!
			}

			string select =	" SELECT DynMenuID, aMenuPath, bUnderneath, aText, aDll, aClass ";
			string where =  " FROM DynMenu WHERE ";

			switch( searchLocation )
			{
				case AlleFelder:
					where += SucheToolkit.GetSuchString(new string[]{"aText", "aMenuPath", "bUnderneath", "aDll", "aClass"}, search);	
					break;

				case MenuPath:
					where += SucheToolkit.GetSuchString(new string[]{"aMenuPath"}, search);	
					break;

				case Underneath:
					where += SucheToolkit.GetSuchString(new string[]{"bUnderneath"}, search);	
					break;

				case Txt:
					where += SucheToolkit.GetSuchString(new string[]{"aText"}, search);	
					break;

				case Dll:
					where += SucheToolkit.GetSuchString(new string[]{"aDll"}, search);	
					break;

				case Class:
					where += SucheToolkit.GetSuchString(new string[]{"aClass"}, search);	
					break;
			}
			

			// The count reuses the same WHERE clause as the row query, so it reports every match,
			// including rows beyond DisplayMax.
			int count = Int32.Parse(this.dbConn.gettext("SELECT COUNT(DISTINCT DynMenuID) " + where));
			this.DisplayResultStatus(count);

			//
			// Listenstellung ausgeben
			//
			ArrayList items = new ArrayList(100);

			using( IDataReaderEx reader = this.dbConn.getResultReaderEx(select + where + " ORDER BY DynMenuID") )
			{
				// Reading stops once DisplayMax items are collected, even if the reader has more
				// rows.
				while( items.Count < DisplayMax && reader.Read() )
				{
					// ListViewItem erzeugen
					ListViewItem item = new ListViewItem(new string[this.SynapseListView.Columns.Count]);
					item.SubItems[this.chText.Index].Text = reader.GetString("aText");
					item.SubItems[this.chMenuPath.Index].Text = reader.GetString("aMenuPath");
					// A stored "1" is shown as "darunter", and any other value is shown as
					// "darüber".
					item.SubItems[this.chUnderneath.Index].Text = reader.GetString("bUnderneath") == "1" ? "darunter" : "darüber";
					item.SubItems[this.chDll.Index].Text = reader.GetString("aDll");
					item.SubItems[this.chClass.Index].Text = reader.GetString("aClass");
					
					// The Tag keeps the DynMenuID so that callers can identify the selected menu
					// entry.
					item.Tag = reader.GetInt32("DynMenuID");

					// in die ArrayList stellen
					items.Add(item);
				}
			}

			// Liste neu füllen
			this.SynapseListView.Items.Clear();
			// All items are added in one AddRange between BeginUpdate and EndUpdate, so the list
			// view redraws once.
			this.SynapseListView.BeginUpdate();
			this.SynapseListView.Items.AddRange((ListViewItem[])items.ToArray(typeof(ListViewItem)));
			this.SynapseListView.EndUpdate();
		}





		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// wenn Timer bereits läuft, dann 
			// stoppen, so daß die Suche sofort durchgeführt wird
			if( this.suchVerzögerungsTimer.Enabled )
			{
				this.suchVerzögerungsTimer.Stop();
			}

			// Stopping the timer first keeps a pending tick from running a second search with the
			// same input.
			this.SucheBeginnen();
		}



		/// <summary>
		/// Because a running timer is not restarted, further keystrokes do not push the search
		/// back. It runs 500 ms after the first keystroke of a burst and reads whatever text is
		/// there then.
		/// </summary>
		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			// Timer nur starten, wenn er noch nicht läuft
			if( !this.suchVerzögerungsTimer.Enabled )
			{
				this.suchVerzögerungsTimer.Interval = 500;
				this.suchVerzögerungsTimer.Start();
			}
		}

		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			// The timer is stopped before searching so that each start fires exactly once.
			this.suchVerzögerungsTimer.Stop();
			this.SucheBeginnen();
		}

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			Erweitern();
		}


		public override void Erweitern()
		{
			OnErweitern(buErweitern);
		}


		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		/// 

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}



		/// <summary>
		/// The timer interval is not set here but in tbSuchText_TextChanged, just before each
		/// start.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.SynapseGroupBox = new System.Windows.Forms.GroupBox();
			this.SynapseListView = new WindowsControlLibrary.FenvitoListView();
			this.chText = new System.Windows.Forms.ColumnHeader();
			this.chMenuPath = new System.Windows.Forms.ColumnHeader();
			this.chUnderneath = new System.Windows.Forms.ColumnHeader();
			this.chClass = new System.Windows.Forms.ColumnHeader();
			this.chDll = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buErweitern = new System.Windows.Forms.Button();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
			this.panel1.SuspendLayout();
			this.SynapseGroupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.SynapseGroupBox);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(392, 504);
			this.panel1.TabIndex = 18;
			// 
			// SynapseGroupBox
			// 
			this.SynapseGroupBox.Controls.Add(this.SynapseListView);
			this.SynapseGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SynapseGroupBox.ForeColor = System.Drawing.Color.Black;
			this.SynapseGroupBox.Location = new System.Drawing.Point(0, 88);
			this.SynapseGroupBox.Name = "SynapseGroupBox";
			this.SynapseGroupBox.Size = new System.Drawing.Size(392, 416);
			this.SynapseGroupBox.TabIndex = 1;
			this.SynapseGroupBox.TabStop = false;
			this.SynapseGroupBox.Text = "Synapse";
			// 
			// SynapseListView
			// 
			this.SynapseListView.AllowColumnReorder = true;
			this.SynapseListView.BackColor = System.Drawing.SystemColors.Window;
			this.SynapseListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.chText,
																							  this.chMenuPath,
																							  this.chUnderneath,
																							  this.chClass,
																							  this.chDll});
			this.SynapseListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SynapseListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.SynapseListView.FullRowSelect = true;
			this.SynapseListView.GridLines = true;
			this.SynapseListView.HideSelection = false;
			this.SynapseListView.Location = new System.Drawing.Point(3, 17);
			this.SynapseListView.Name = "SynapseListView";
			this.SynapseListView.Protected = false;
			this.SynapseListView.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SynapseListView.Size = new System.Drawing.Size(386, 396);
			this.SynapseListView.TabIndex = 0;
			this.SynapseListView.UseCompatibleStateImageBehavior = false;
			this.SynapseListView.View = System.Windows.Forms.View.Details;
			// 
			// chText
			// 
			this.chText.Text = "Bezeichnung";
			this.chText.Width = 91;
			// 
			// chMenuPath
			// 
			this.chMenuPath.Text = "Menüpfad";
			this.chMenuPath.Width = 80;
			// 
			// chUnderneath
			// 
			this.chUnderneath.Text = "Ausrichtung";
			this.chUnderneath.Width = 80;
			// 
			// chClass
			// 
			this.chClass.Text = "Klasse";
			this.chClass.Width = 80;
			// 
			// chDll
			// 
			this.chDll.Text = "Datei";
			this.chDll.Width = 80;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buErweitern);
			this.groupBox1.Controls.Add(this.tbSearchResult);
			this.groupBox1.Controls.Add(this.tbSuchText);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cobSuchFelder);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(392, 88);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(280, 56);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(104, 24);
			this.buErweitern.TabIndex = 20;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(248, 16);
			this.tbSearchResult.TabIndex = 19;
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(96, 24);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(176, 21);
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
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.Items.AddRange(new object[] {
															   ""});
			this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
			this.cobSuchFelder.TabIndex = 1;
			this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
			// 
			// suchVerzögerungsTimer
			// 
			this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
			// 
			// DynMenuSuchPanel
			// 
			this.Controls.Add(this.panel1);
			this.Name = "DynMenuSuchPanel";
			this.Size = new System.Drawing.Size(392, 504);
			this.panel1.ResumeLayout(false);
			this.SynapseGroupBox.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
