/*
 * Lists artist roles from the stream database in a search panel and lets the user filter them. The
 * constructor fills the mode combo box with two translated texts, selects "all fields", turns on
 * automatic search and passes every text change in the search box to the base class handler
 * OnBenutzereingabe. SucheBeginnen takes the shared stream connection, clears the list and, when a
 * user is set, calls AbfrageBeginnen. That method builds the query from the chosen mode, adds one
 * row per record and updates the record count. ActiveListView hands the list to the base class,
 * and the "Erweitern" button forwards to OnErweitern.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FormularModul;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;

namespace EDIFACT.StreamDB
{
    #region Klasse ArtistRoleSuchPanel
    public class ArtistRoleSuchPanel : SuchPanel
	{
		/// <summary>
		/// Translated display texts of the two search modes; AbfrageBeginnen compares
		/// cobSuchArt.Text against them, so they are set before the combo box items are added.
		/// </summary>
		private string SearchAlleFelder;
		private string SearchName;

		private System.ComponentModel.IContainer components;

        private GroupBox gbSuche;
        private WindowsControlLibrary.BaseControls.ZephirButton buErweitern;
        private WindowsControlLibrary.BaseControls.ZephirLabel lblDatensätze;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchArt;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
        private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
        private GroupBox gbArtistRoleliste;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvArtistRoles;
        private ColumnHeader chRoleName;

		public ArtistRoleSuchPanel()
		{
			SearchAlleFelder  = Sprachtools.Translate("Alle Felder");
			SearchName = Sprachtools.Translate("Rollenname");
			// Creates the child controls, so it must run before the combo box and text box are
			// used below.
			InitializeComponent();
			cobSuchArt.Items.AddRange(new string[] { SearchAlleFelder, SearchName });
			cobSuchArt.SelectedItem = SearchAlleFelder;
			AutomatischeSuche = true;
			tbSuche.TextChanged += new EventHandler(OnBenutzereingabe);
		}

		/// <summary>
		/// Null becomes an empty string; setting Text raises TextChanged, so a preset goes through
		/// OnBenutzereingabe just like typing.
		/// </summary>
		public void VorauswahlSetzen(string suchbegriff)
		{
			if (suchbegriff != null)
				tbSuche.Text = suchbegriff;
			else
				tbSuche.Text = "";
		}

		public override void SucheBeginnen()
		{
			// The list is cleared before the user check, so with no user (none logged in) the panel shows no rows.
			dbConn = StreamDBStatic.StreamDbCon;
			lvArtistRoles.Items.Clear();
			if (User != null)
			{
				AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text);
			}
		}

		private void AbfrageBeginnen(string search, string art)
		{
            string strSearch = "";
			string sql = "SELECT * FROM artistroles WHERE ";
			if (art is { })
			{
				if (art == SearchAlleFelder)
				{
					// Both known modes build the condition on the RoleName column only, so they
					// give the same result.
					strSearch += SucheToolkit.GetSuchString(new string[] { "RoleName" }, search);
				}
				else if (art == SearchName)
				{
                    strSearch += SucheToolkit.GetSuchString(new string[] { "RoleName" }, search);
				}
				else
				{
					// A mode text that matches neither translated text adds no filter, and every
					// row is returned.
					strSearch += " 1=1";
				}
			}

            using (IDataReaderEx rd = dbConn.getResultReaderEx(sql + strSearch))
            {
                while (rd.Read())
                {
                    // The array holds one empty cell per column, so the role name can be placed by
                    // the column's index.
                    var item = new ListViewItem(new string[lvArtistRoles.Columns.Count]);
                    item.SubItems[chRoleName.Index].Text = rd.GetString("RoleName");
                    // The record ID is kept in Tag so callers can tell which role a selected row
                    // stands for.
                    item.Tag = rd.GetInt32("ID");
                    lvArtistRoles.Items.Add(item);
                }
            }
			lblDatensätze.Text = Sprachtools.Translate("Datensätze: ") + lvArtistRoles.Items.Count.ToString();
		}

		public override void SuchfeldFokussieren()
		{
			tbSuche.Focus();
			tbSuche.Select();
		}

		#region Designercode
		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get
			{
				return lvArtistRoles;
			}
		}

		#endregion

        private void buErweitern_Click(object sender, EventArgs e)
        {
            OnErweitern(buErweitern);
        }

        #region Vom Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            gbSuche = new GroupBox();
            buErweitern = new WindowsControlLibrary.BaseControls.ZephirButton();
            lblDatensätze = new WindowsControlLibrary.BaseControls.ZephirLabel();
            cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
            gbArtistRoleliste = new GroupBox();
            lvArtistRoles = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            chRoleName = new ColumnHeader();
            gbSuche.SuspendLayout();
            gbArtistRoleliste.SuspendLayout();
            SuspendLayout();
            // 
            // gbSuche
            // 
            gbSuche.Controls.Add(buErweitern);
            gbSuche.Controls.Add(lblDatensätze);
            gbSuche.Controls.Add(cobSuchArt);
            gbSuche.Controls.Add(tbSuche);
            gbSuche.Controls.Add(laSuche);
            gbSuche.Dock = DockStyle.Top;
            gbSuche.Location = new System.Drawing.Point(0, 0);
            gbSuche.Name = "gbSuche";
            gbSuche.Size = new System.Drawing.Size(768, 82);
            gbSuche.TabIndex = 2;
            gbSuche.TabStop = false;
            gbSuche.Text = "Suche";
            // 
            // buErweitern
            // 
            buErweitern.Location = new System.Drawing.Point(279, 48);
            buErweitern.Name = "buErweitern";
            buErweitern.Size = new System.Drawing.Size(98, 23);
            buErweitern.TabIndex = 3;
            buErweitern.Text = "Erweitern";
            buErweitern.UseVisualStyleBackColor = true;
            buErweitern.Click += buErweitern_Click;
            // 
            // lblDatensätze
            // 
            lblDatensätze.Location = new System.Drawing.Point(8, 48);
            lblDatensätze.Name = "lblDatensätze";
            lblDatensätze.Size = new System.Drawing.Size(82, 21);
            lblDatensätze.TabIndex = 2;
            lblDatensätze.Text = "Datensätze: 0";
            lblDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuchArt
            // 
            cobSuchArt.DropDownStyle = ComboBoxStyle.DropDownList;
            cobSuchArt.Location = new System.Drawing.Point(280, 20);
            cobSuchArt.Name = "cobSuchArt";
            cobSuchArt.SelectedID = 0;
            cobSuchArt.Size = new System.Drawing.Size(96, 23);
            cobSuchArt.TabIndex = 1;
            // 
            // tbSuche
            // 
            tbSuche.BackColor = System.Drawing.SystemColors.Window;
            tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            tbSuche.Location = new System.Drawing.Point(88, 20);
            tbSuche.MaxLength = 32767;
            tbSuche.Name = "tbSuche";
            tbSuche.Size = new System.Drawing.Size(184, 21);
            tbSuche.TabIndex = 0;
            // 
            // laSuche
            // 
            laSuche.Location = new System.Drawing.Point(8, 20);
            laSuche.Name = "laSuche";
            laSuche.Size = new System.Drawing.Size(80, 21);
            laSuche.TabIndex = 0;
            laSuche.Text = "Suchbegriffe";
            laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbArtistRoleliste
            // 
            gbArtistRoleliste.Controls.Add(lvArtistRoles);
            gbArtistRoleliste.Dock = DockStyle.Fill;
            gbArtistRoleliste.Location = new System.Drawing.Point(0, 82);
            gbArtistRoleliste.Name = "gbArtistRoleliste";
            gbArtistRoleliste.Size = new System.Drawing.Size(768, 534);
            gbArtistRoleliste.TabIndex = 10;
            gbArtistRoleliste.TabStop = false;
            gbArtistRoleliste.Text = "Rollen";
            // 
            // lvArtistRoles
            // 
            lvArtistRoles.AllowColumnReorder = true;
            lvArtistRoles.BackColor = System.Drawing.SystemColors.Window;
            lvArtistRoles.Columns.AddRange(new ColumnHeader[] { chRoleName });
            lvArtistRoles.Dock = DockStyle.Fill;
            lvArtistRoles.ForeColor = System.Drawing.SystemColors.ControlText;
            lvArtistRoles.FullRowSelect = true;
            lvArtistRoles.GridLines = true;
            lvArtistRoles.HideSelection = false;
            lvArtistRoles.Location = new System.Drawing.Point(3, 17);
            lvArtistRoles.Name = "lvArtistRoles";
            lvArtistRoles.Protected = false;
            lvArtistRoles.RecoverBackgroundColor = System.Drawing.Color.Empty;
            lvArtistRoles.RecoverConditions = new bool[] { false, false, false, false, false };
            lvArtistRoles.RecoverIndexes = new int[] { -1, -1 };
            lvArtistRoles.RecoverText = "";
            lvArtistRoles.Size = new System.Drawing.Size(762, 514);
            lvArtistRoles.SpalteAnpassen = true;
            lvArtistRoles.SpaltenGeschützt = new int[] { 0 };
            lvArtistRoles.TabIndex = 1;
            lvArtistRoles.UseCompatibleStateImageBehavior = false;
            lvArtistRoles.View = View.Details;
            // 
            // chRoleName
            // 
            chRoleName.Text = "Rollenname";
            chRoleName.Width = 180;
            // 
            // ArtistRoleSuchPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(gbArtistRoleliste);
            Controls.Add(gbSuche);
            Name = "ArtistRoleSuchPanel";
            Size = new System.Drawing.Size(768, 616);
            gbSuche.ResumeLayout(false);
            gbSuche.PerformLayout();
            gbArtistRoleliste.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
        #endregion
	}
}
