/*
 * Shows a searchable list of actions from the aktionen table, filtered by a search text and, in
 * extended mode, by action type. Typing into the search box starts a one-shot 500 ms timer, and
 * its tick runs the query. Changing the type list searches at once. Both paths end in the private
 * SucheBeginnen, which builds the SQL, counts the matches, caps the result at displayMax rows and
 * refills the list view. Each row carries the action's aktionsID in its Tag, and the list is
 * handed to the base panel through ActiveListView.
 */
using WindowsControlLibrary;
using System;
using System.Drawing;
using System.Windows.Forms;
using CallaTia;

using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;


using static WindowsControlLibrary.Globalization.Sprachtools;
using WindowsControlLibrary.Benutzerverwaltung;



namespace WaWi.Aktionen
{
	public class AktionenSuchPanel : SuchPanel
	{
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbAktionen;
		private FenvitoComboBox cobSuchFelder;
		protected internal FenvitoTextBox tbSuchText;
		private FenvitoLabel laSuche;
		private System.Windows.Forms.GroupBox gbSuche;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chTyp;
		private FenvitoListView lvAktionen;
		private FenvitoLabel laText;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		/// <summary>
		/// Row cap for one search. When the count query reports more matches, the select gets a
		/// LIMIT of this value and the status label says only this many are shown.
		/// </summary>
		private int displayMax = 500;
		private FenvitoButton buErweitern;
		/// <summary>
		/// These translated captions double as keys: SucheBeginnen compares the field combo's text
		/// against them, so the combo items and the column headers must be filled from these same
		/// fields.
		/// </summary>
		private string AlleFelder = Translate("Alle Felder");
		private string Bezeichnung = Translate("Bezeichnung");
		private string Typ = Translate("Aktionsart");
		private FenvitoComboBox cobAktionstyp;
		private FenvitoLabel laAktionstyp;

		public AktionenSuchPanel ()
		{
			InitializeComponent ();
			// Without a current user the constructor stops here. The combos stay empty, the
			// headers keep their designer texts, and the timer and text handlers are never
			// attached, so typing never starts a search.
			if(User.Current==null)
				return;

			chBezeichnung.Text=Bezeichnung;
			chTyp.Text=Typ;

			cobSuchFelder.Items.Clear();
			cobSuchFelder.Items.Add (AlleFelder);
			cobSuchFelder.Items.Add (Bezeichnung);
			cobSuchFelder.Text=AlleFelder;

			cobAktionstyp.Items.Clear ();
			// The empty first entry means no type filter, and SucheBeginnen skips the eTyp
			// condition while it is selected.
			cobAktionstyp.Items.Add (string.Empty);
			cobAktionstyp.Items.AddRange (AktionsTyp.GetValues ());
			cobAktionstyp.DropDownStyle=ComboBoxStyle.DropDownList;

			// Handlers are attached only after the lists are filled, so none of the setup above
			// runs a query.
			suchVerzögerungsTimer.Tick +=new EventHandler (suchVerzögerungsTimer_Tick);
			cobAktionstyp.SelectedIndexChanged +=new EventHandler (cobAktionstyp_SelectedIndexChanged);
			tbSuchText.TextChanged +=new EventHandler (tbSuchText_TextChanged);
		}

		public override global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get {return lvAktionen;}
		}
		public FenvitoListView AktionenListView
		{
			get {return lvAktionen;}
		}

		public override void SucheBeginnen ()
		{
			SucheBeginnen (tbSuchText.Text,cobSuchFelder.Text);
		}

		public override void SuchfeldFokussieren ()
		{
			tbSuchText.Focus ();
		}
  
		/// <summary>
		/// Builds the WHERE clause from the search text and the chosen field, counts the matches,
		/// then fills the list. Without dbConn nothing happens and the list keeps its old rows.
		/// </summary>
		private void SucheBeginnen (string suchstring, string spalte)
		{
			if(dbConn == null)
				return;

			var strSQL = "SELECT a.aBezeichnung, a.aktionsID, a.eTyp FROM aktionen a WHERE ";

			// An empty search becomes "*" and an empty field choice becomes all fields, so
			// clearing the box still yields a complete WHERE clause.
			if (suchstring==string.Empty)
				suchstring="*";
			if(spalte==string.Empty)
				spalte=AlleFelder;

			// Both the description field and all fields search only a.aBezeichnung. Any other
			// field text matches every row through 1=1.
			if(spalte==Bezeichnung)
			
				strSQL+= SucheToolkit.GetSuchString(new [] { "a.aBezeichnung" }, suchstring);
            
			else if (spalte==AlleFelder)

                strSQL += SucheToolkit.GetSuchString(new[] { "a.aBezeichnung" }, suchstring);

            else  // no search possible
				strSQL+=" 1=1 ";

			// The type filter applies only in extended mode. SelectedItem must then be an
			// AktionsTyp, which holds for every non-empty entry added in the constructor.
			if(Extended)
			{				
				if (cobAktionstyp.SelectedItem != null && cobAktionstyp.SelectedItem.ToString()!=string.Empty)
					strSQL += " AND eTyp=" + ((AktionsTyp)cobAktionstyp.SelectedItem).ID.ToString();
			}

			// The search is wrapped as a subquery to count distinct action IDs before fetching.
			// Example: 742 matches exceed 500, so LIMIT 500 is appended and the label reports 742
			// found with the first 500 shown.
			int count=int.Parse (dbConn.gettext("SELECT COUNT(DISTINCT c.aktionsID) FROM (" + strSQL +") AS c"));
			if(count>displayMax)
				strSQL+=" LIMIT "+ displayMax.ToString ();
			DisplayResultStatus (count);

			// The list is cleared only after the count has been parsed, so an exception from the
			// count query leaves the previous results visible.
			lvAktionen.Items.Clear();

			using (var dr = dbConn.getResultReaderEx(strSQL))
			{
                while (dr.Read())
                {
                    // The item is created with one empty string per column, so every SubItems
                    // index used below already exists.
                    var lvi = new ListViewItem(new string[lvAktionen.Columns.Count]);

                    // Cells are addressed by each header's Index rather than by fixed positions,
                    // so the designer's column order can change without touching this loop.
                    lvi.SubItems[chBezeichnung.Index].Text = dr.GetString("aBezeichnung");
                    // The stored type number is turned into its display name through
                    // AktionsTyp.GetByID.
                    lvi.SubItems[chTyp.Index].Text = AktionsTyp.GetByID(dr.GetInt32("eTyp")).Bezeichnung;
                    // The action's primary key is kept in Tag for callers that read the selected
                    // rows.
                    lvi.Tag = dr.GetInt32("aktionsID");

                    lvAktionen.Items.Add(lvi);
                }
            }

			// Sorting runs once, after all rows are added.
			this.lvAktionen.SortBy();
        }


		/// <summary>
		/// Above displayMax the panel writes its own truncation message. Otherwise the base class
		/// formats the normal count into laText.
		/// </summary>
		private void DisplayResultStatus (int count)
		{
			if(count > displayMax)
				laText.Text = Translate ("Zu viele Datensätze gefunden({0}). Es werden nur die ersten {1} angezeigt.",count ,displayMax);
			else
				base.DisplayResultStatus (laText,count);
		}
		private void buErweitern_Click (object sender, System.EventArgs e)
		{
			base.OnErweitern (buErweitern);
		}

		/// <summary>
		/// A type change searches at once, bypassing the timer. Outside extended mode the query
		/// ignores the new type.
		/// </summary>
		private void cobAktionstyp_SelectedIndexChanged (object sender, EventArgs e)
		{
			SucheBeginnen ();
		}

		/// <summary>
		/// Stopping first makes the timer fire once per burst of typing. The search reads the text
		/// as it is at the tick.
		/// </summary>
		private void suchVerzögerungsTimer_Tick (object sender, EventArgs e)
		{
			suchVerzögerungsTimer.Stop ();
			SucheBeginnen ();
		}

		private void tbSuchText_TextChanged (object sender, EventArgs e)
		{
			laText.Text="";
			// A running timer is not restarted, so the search runs 500 ms after the first
			// keystroke of a burst rather than after the last one.
			if(suchVerzögerungsTimer.Enabled==false)
			{
				suchVerzögerungsTimer.Interval=500;
				suchVerzögerungsTimer.Start ();
			}
		}
		protected override void Dispose (bool disposing)
		{
			// The timer was created with components as its container, so disposing components also
			// disposes the timer.
			if (disposing && components != null) 
			{
				components.Dispose ();
			}
			base.Dispose (disposing);
		}
		#region Vom Komponenten-Designer generierter Code
		private void InitializeComponent ()
		{
            this.components = new System.ComponentModel.Container();
            this.gbAktionen = new System.Windows.Forms.GroupBox();
            this.lvAktionen = new WindowsControlLibrary.FenvitoListView();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
            this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
            this.laSuche = new WindowsControlLibrary.FenvitoLabel();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.laAktionstyp = new WindowsControlLibrary.FenvitoLabel();
            this.cobAktionstyp = new WindowsControlLibrary.FenvitoComboBox();
            this.buErweitern = new WindowsControlLibrary.FenvitoButton();
            this.laText = new WindowsControlLibrary.FenvitoLabel();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            // Layout is suspended while the controls are positioned and resumed at the end, so the
            // panel is laid out once.
            this.gbAktionen.SuspendLayout();
            this.gbSuche.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbAktionen
            // 
            this.gbAktionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAktionen.Controls.Add(this.lvAktionen);
            this.gbAktionen.Location = new System.Drawing.Point(0, 88);
            this.gbAktionen.Name = "gbAktionen";
            this.gbAktionen.Size = new System.Drawing.Size(552, 272);
            this.gbAktionen.TabIndex = 3;
            this.gbAktionen.TabStop = false;
            this.gbAktionen.Text = "Aktionen";
            // 
            // lvAktionen
            // 
            this.lvAktionen.AllowColumnReorder = true;
            this.lvAktionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvAktionen.BackColor = System.Drawing.SystemColors.Window;
            // The column headers get designer captions here. The constructor replaces them with
            // the translated strings when a user is present.
            this.lvAktionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBezeichnung,
            this.chTyp});
            this.lvAktionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAktionen.FullRowSelect = true;
            this.lvAktionen.GridLines = true;
            this.lvAktionen.HideSelection = false;
            this.lvAktionen.Location = new System.Drawing.Point(8, 25);
            this.lvAktionen.Name = "lvAktionen";
            this.lvAktionen.Protected = false;
            this.lvAktionen.Size = new System.Drawing.Size(536, 239);
            this.lvAktionen.SpalteAnpassen = true;
            this.lvAktionen.SpaltenGeschützt = new int[] {
        0,
        0};
            this.lvAktionen.TabIndex = 0;
            this.lvAktionen.UseCompatibleStateImageBehavior = false;
            this.lvAktionen.View = System.Windows.Forms.View.Details;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            // 
            // chTyp
            // 
            this.chTyp.Text = "Aktionsart";
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.ItemHeight = 15;
            this.cobSuchFelder.Location = new System.Drawing.Point(248, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.SelectedID = 0;
            this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
            this.cobSuchFelder.TabIndex = 4;
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(84, 24);
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(158, 21);
            this.tbSuchText.TabIndex = 2;
            // 
            // laSuche
            // 
            this.laSuche.Location = new System.Drawing.Point(6, 23);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(76, 23);
            this.laSuche.TabIndex = 1;
            this.laSuche.Text = "Suchbegriffe";
            this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbSuche
            // 
            this.gbSuche.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Controls.Add(this.laAktionstyp);
            this.gbSuche.Controls.Add(this.cobAktionstyp);
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.laText);
            this.gbSuche.Controls.Add(this.cobSuchFelder);
            this.gbSuche.Controls.Add(this.tbSuchText);
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(552, 88);
            this.gbSuche.TabIndex = 2;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // laAktionstyp
            // 
            this.laAktionstyp.Location = new System.Drawing.Point(358, 23);
            this.laAktionstyp.Name = "laAktionstyp";
            this.laAktionstyp.Size = new System.Drawing.Size(79, 23);
            this.laAktionstyp.TabIndex = 12;
            this.laAktionstyp.Text = "Aktionsart";
            this.laAktionstyp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cobAktionstyp
            // 
            this.cobAktionstyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobAktionstyp.ItemHeight = 15;
            this.cobAktionstyp.Location = new System.Drawing.Point(440, 24);
            this.cobAktionstyp.Name = "cobAktionstyp";
            this.cobAktionstyp.SelectedID = 0;
            this.cobAktionstyp.Size = new System.Drawing.Size(104, 23);
            this.cobAktionstyp.TabIndex = 11;
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(248, 56);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(104, 23);
            this.buErweitern.TabIndex = 10;
            this.buErweitern.Text = "Erweitern";
            // The extend button is wired in the designer code, so it works even when the
            // constructor returns early.
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // laText
            // 
            this.laText.Location = new System.Drawing.Point(56, 56);
            this.laText.Name = "laText";
            this.laText.Size = new System.Drawing.Size(184, 16);
            this.laText.TabIndex = 9;
            this.laText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AktionenSuchPanel
            // 
            this.Controls.Add(this.gbAktionen);
            this.Controls.Add(this.gbSuche);
            this.Name = "AktionenSuchPanel";
            this.Size = new System.Drawing.Size(560, 368);
            this.gbAktionen.ResumeLayout(false);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.ResumeLayout(false);
        }
		#endregion
	}
}
