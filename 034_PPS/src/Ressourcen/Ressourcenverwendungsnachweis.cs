/*
 * Shows one resource header (type, number and name) and lists the work operations that use it. The
 * constructor takes the current user and that user's database connection. Init must then be called
 * with a header ID. It first fills the labels from RessourcenHeader, then appends one list row per
 * matching Arbeitsgang. Init never clears lvRessVerwendung, so calling it again adds rows to the
 * ones already there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Strukturen;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using Double = System.Double;
using Int32 = System.Int32;
using String = System.String;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace PPS.Ressourcen
{
    public class Ressourcenverwendungsnachweis : System.Windows.Forms.UserControl
	{

		#region Klassenvariablen

		/// <summary>
		/// Set only when a current user exists at construction. Otherwise this and dbconn stay
		/// null, and Init reads both without checking.
		/// </summary>
		private WindowsControlLibrary.Benutzerverwaltung.User user;
		private DB_Connection dbconn;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbRessource;
		private System.Windows.Forms.GroupBox gbRessourcenverwendung;
		private ZephirLabel lbRessTyp;
		private ZephirLabel lbAktResstyp;
		private ZephirLabel label1;
		private ZephirLabel lbAktRessID;
		private ZephirLabel label2;
		private ZephirLabel lbAktRessBezeichung;
		private ZephirListView zephirListView1;
		private ZephirListView lvRessVerwendung;
		private System.Windows.Forms.ColumnHeader chID;
		private System.Windows.Forms.ColumnHeader chBelegungsTyp;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chNummer;

		#endregion
		#region Klasseneigenschaften

		/// <summary>
		/// Header ID from the latest Init call, concatenated as an integer into both queries.
		/// </summary>
		private int aktressheaderID;

		#endregion
		#region Klassenmethoden

		public Ressourcenverwendungsnachweis()
		{
			InitializeComponent();
				
			//Current User holen
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current != null)
			{
				user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
				dbconn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;

			}
		}

		public void Init(int ressheaderID)
		{
            // Language used only to pick the localized text of machine names.
            ISOcode sprachtag =user.ISO639_2B;

			aktressheaderID = ressheaderID;

			//lade Ressourcenheaderinformation

			string sqlstatement3 = "Select Distinct rh.aNummer, rh.TypID, rh.aBezeichnung From RessourcenHeader rh Where rh.RessourcenHeaderID = " + aktressheaderID.ToString();

			using(IDataReaderEx ergebnisreader3 = dbconn.getResultReaderEx(sqlstatement3))
            {
                try
                {
                    // Only the first row is used. If the header does not exist, the labels keep
                    // whatever text they had before.
                    if (ergebnisreader3.Read()==true)
                    {
                        StrukturTyp aktTyp = StrukturTyp.GetByID(ergebnisreader3.GetInt32("TypID"));

                        // For machines, aBezeichnung holds ZJson text rendered in the user's
                        // language. Every other type shows the stored string unchanged.
                        this.lbAktRessBezeichung.Text = (aktTyp == StrukturTyp.Maschine) ? (new ZJson(sprachtag, ergebnisreader3.GetString("aBezeichnung"))).ToString() : ergebnisreader3.GetString("aBezeichnung");
                        this.lbAktRessID.Text = ergebnisreader3.GetString("aNummer");
                        this.lbAktResstyp.Text = aktTyp.ToString();
                        

                    }
                }
                catch (Exception ex)
                {
                    //Ergebnis konnte nicht geholt werden
                    this.lbAktRessBezeichung.Text = String.Empty;
                    this.lbAktRessID.Text = String.Empty;
                    this.lbAktResstyp.Text = String.Empty;
                    MessageBox.Show(Sprachtools.Translate("Ressourcenheader konnte nicht gelesen werden") + ": " + ex.Message, this.gbRessource.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Benutzung Arbeitsgang

            string sqlstatement4 = "Select Distinct ag.ArbeitsgangID, ag.aArbeitsgangnummer, ag.aBezeichnung From RessourcenHeader rh, EigenLeistungRessZuO elzo, " +
                    "Eigenleistung el, Arbeitsgang ag Where rh.RessourcenHeaderID = " + 
                    aktressheaderID.ToString() + " And rh.RessourcenHeaderID = elzo.RessourcenHeaderID And elzo.EigenleistungID = el.EigenleistungID And " +
                    "el.ArbeitsgangID = ag.ArbeitsgangID And ag.KopieNummer = 0";

			// Runs after the header query and whatever it produced. The joins go from header to
			// EigenLeistungRessZuO to Eigenleistung to Arbeitsgang, keeping only KopieNummer 0.
			// Distinct lists an operation once even when several Eigenleistung rows link it to
			// this resource.
			using(IDataReaderEx ergebnisreader4 = dbconn.getResultReaderEx(sqlstatement4))
            {

                // Any read error ends the loop, is reported to the user and keeps the rows added so far.
                try
                {
                    while (ergebnisreader4.Read())
                    {
                        // Starts with one empty text per column, so each SubItem can be addressed
                        // by its column header's Index. The cells then stay right even if the
                        // designer's column order changes.
                        ListViewItem item = new ListViewItem(new string[this.lvRessVerwendung.Columns.Count]);

                        item.SubItems[chBelegungsTyp.Index].Text = Sprachtools.Translate("Arbeitsgang");
                        item.SubItems[chBezeichnung.Index].Text = ergebnisreader4.GetString("aBezeichnung");
                        item.SubItems[chID.Index].Text = ergebnisreader4.GetInt32("ArbeitsgangID").ToString();
                        item.SubItems[chNummer.Index].Text = ergebnisreader4.GetString("aArbeitsgangnummer");

                        lvRessVerwendung.Items.Add(item);


                    }
                }
                catch (Exception ex)
                {
                    // Ergebnis konnte nicht gelesen werden
                    MessageBox.Show(Sprachtools.Translate("Ressourcenverwendung konnte nicht vollständig gelesen werden") + ": " + ex.Message, this.gbRessourcenverwendung.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

		/// <summary>
		/// Disposes the designer's component container before the base control's own cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
        #endregion

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Designer layout: gbRessource is docked to the top at 88 pixels high, and
		/// gbRessourcenverwendung fills the rest. The Fill group is added to Controls first, so the
		/// Top group is docked first and the list gets only the remaining space. Swapping the two
		/// Add calls would let the list lie under the header group.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbRessource = new System.Windows.Forms.GroupBox();
			this.lbAktRessBezeichung = new ZephirLabel();
			this.label2 = new ZephirLabel();
			this.lbAktRessID = new ZephirLabel();
			this.label1 = new ZephirLabel();
			this.lbAktResstyp = new ZephirLabel();
			this.lbRessTyp = new ZephirLabel();
			this.gbRessourcenverwendung = new System.Windows.Forms.GroupBox();
			this.lvRessVerwendung = new ZephirListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chID = new System.Windows.Forms.ColumnHeader();
			this.chBelegungsTyp = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.zephirListView1 = new ZephirListView();
			this.gbRessource.SuspendLayout();
			this.gbRessourcenverwendung.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbRessource
			// 
			this.gbRessource.Controls.Add(this.lbAktRessBezeichung);
			this.gbRessource.Controls.Add(this.label2);
			this.gbRessource.Controls.Add(this.lbAktRessID);
			this.gbRessource.Controls.Add(this.label1);
			this.gbRessource.Controls.Add(this.lbAktResstyp);
			this.gbRessource.Controls.Add(this.lbRessTyp);
			this.gbRessource.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbRessource.Location = new System.Drawing.Point(0, 0);
			this.gbRessource.Name = "gbRessource";
			this.gbRessource.Size = new System.Drawing.Size(432, 88);
			this.gbRessource.TabIndex = 0;
			this.gbRessource.TabStop = false;
			this.gbRessource.Text = "Ressource";
			// 
			// lbAktRessBezeichung
			// 
			this.lbAktRessBezeichung.Location = new System.Drawing.Point(160, 64);
			this.lbAktRessBezeichung.Name = "lbAktRessBezeichung";
			this.lbAktRessBezeichung.Size = new System.Drawing.Size(264, 16);
			this.lbAktRessBezeichung.TabIndex = 5;
			this.lbAktRessBezeichung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(144, 16);
			this.label2.TabIndex = 4;
			this.label2.Text = "Ressourcenbezeichnung:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbAktRessID
			// 
			this.lbAktRessID.Location = new System.Drawing.Point(160, 40);
			this.lbAktRessID.Name = "lbAktRessID";
			this.lbAktRessID.Size = new System.Drawing.Size(128, 16);
			this.lbAktRessID.TabIndex = 3;
			this.lbAktRessID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Ressourcen-Nr:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbAktResstyp
			// 
			this.lbAktResstyp.Location = new System.Drawing.Point(160, 16);
			this.lbAktResstyp.Name = "lbAktResstyp";
			this.lbAktResstyp.Size = new System.Drawing.Size(264, 16);
			this.lbAktResstyp.TabIndex = 1;
			this.lbAktResstyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbRessTyp
			// 
			this.lbRessTyp.Location = new System.Drawing.Point(8, 16);
			this.lbRessTyp.Name = "lbRessTyp";
			this.lbRessTyp.Size = new System.Drawing.Size(96, 16);
			this.lbRessTyp.TabIndex = 0;
			this.lbRessTyp.Text = "Ressourcentyp:";
			this.lbRessTyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbRessourcenverwendung
			// 
			this.gbRessourcenverwendung.Controls.Add(this.lvRessVerwendung);
			this.gbRessourcenverwendung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbRessourcenverwendung.Location = new System.Drawing.Point(0, 88);
			this.gbRessourcenverwendung.Name = "gbRessourcenverwendung";
			this.gbRessourcenverwendung.Size = new System.Drawing.Size(432, 192);
			this.gbRessourcenverwendung.TabIndex = 1;
			this.gbRessourcenverwendung.TabStop = false;
			this.gbRessourcenverwendung.Text = "Ressourcenverwendung";
			// 
			// lvRessVerwendung
			// 
			this.lvRessVerwendung.AllowColumnReorder = true;
			this.lvRessVerwendung.BackColor = System.Drawing.SystemColors.Window;
			this.lvRessVerwendung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chNummer,
			this.chID,
			this.chBelegungsTyp,
			this.chBezeichnung});
			this.lvRessVerwendung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvRessVerwendung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvRessVerwendung.FullRowSelect = true;
			this.lvRessVerwendung.GridLines = true;
			this.lvRessVerwendung.HideSelection = false;
			this.lvRessVerwendung.Location = new System.Drawing.Point(3, 16);
			this.lvRessVerwendung.MultiSelect = true;
			this.lvRessVerwendung.Name = "lvRessVerwendung";
			this.lvRessVerwendung.Protected = false;
			this.lvRessVerwendung.Size = new System.Drawing.Size(426, 173);
			this.lvRessVerwendung.SpalteAnpassen = true;
			this.lvRessVerwendung.SpaltenGeschützt = new int[4];
			this.lvRessVerwendung.TabIndex = 0;
			this.lvRessVerwendung.UseCompatibleStateImageBehavior = false;
			this.lvRessVerwendung.View = System.Windows.Forms.View.Details;
			// 
			// chNummer
			// 
			this.chNummer.Text = "BelegungsNr";
			this.chNummer.Width = 80;
			// 
			// chID
			// 
			this.chID.Text = "BelegungsID";
			this.chID.Width = 80;
			// 
			// chBelegungsTyp
			// 
			this.chBelegungsTyp.Text = "Belegungstyp";
			this.chBelegungsTyp.Width = 100;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichung";
			this.chBezeichnung.Width = 140;
			// 
			// zephirListView1
			// 
			this.zephirListView1.AllowColumnReorder = true;
			this.zephirListView1.BackColor = System.Drawing.SystemColors.Window;
			this.zephirListView1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.zephirListView1.FullRowSelect = true;
			this.zephirListView1.GridLines = true;
			this.zephirListView1.HideSelection = false;
			this.zephirListView1.Location = new System.Drawing.Point(0, 0);
			this.zephirListView1.MultiSelect = true;
			this.zephirListView1.Name = "zephirListView1";
			this.zephirListView1.Protected = false;
			this.zephirListView1.Size = new System.Drawing.Size(121, 97);
			this.zephirListView1.SpalteAnpassen = true;
			this.zephirListView1.SpaltenGeschützt = new int[0];
			this.zephirListView1.TabIndex = 0;
			this.zephirListView1.UseCompatibleStateImageBehavior = false;
			this.zephirListView1.View = System.Windows.Forms.View.Details;
			// 
			// Ressourcenverwendungsnachweis
			// 
			this.Controls.Add(this.gbRessourcenverwendung);
			this.Controls.Add(this.gbRessource);
			this.Name = "Ressourcenverwendungsnachweis";
			this.Size = new System.Drawing.Size(432, 280);
			this.gbRessource.ResumeLayout(false);
			this.gbRessourcenverwendung.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
    }
}
