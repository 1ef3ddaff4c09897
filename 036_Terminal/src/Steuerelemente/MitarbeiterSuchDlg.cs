/*
 * Shows a search dialog for workers. The constructor puts the search text in the box, hooks the
 * list's selection event and runs Suche, which builds a joined SQL query and passes it to
 * vlv.Init. vlv_QueryItem fills each result row and stores its ArbeitskraftID in the row Tag. A
 * selection change stores that ID in lastAKid and loads running time records for it.
 * GewählteArbeitskraftID reads the chosen ID back, and CancelOKClick uses it to keep OK from
 * closing the dialog when nothing is chosen.
 */
using WindowsControlLibrary;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Strukturen;

namespace Terminal.Steuerelemente
{
    public class MitarbeiterSuchDlg : TerminalBaseDialog
	{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chMatchcode;
        private System.Windows.Forms.ColumnHeader chUnterTyp;
        private System.Windows.Forms.ColumnHeader chName;

        /// <summary>
        /// The selection handler is attached before the first search runs, and the columns are
        /// auto-sized only after that search has been started.
        /// </summary>
        public MitarbeiterSuchDlg(string suchtext)
		{
			InitializeComponent();

            Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Mitarbeiter Suchen");
            tbSuchbegriff.Text = suchtext;

            vlv.SelectedIndexChanged += new System.EventHandler(this.vlv_SelectedIndexChanged);

            Suche(suchtext);

            vlv.SetColumnAutoSize(); 
		}

        /// <summary>
        /// Takes the first selected row of vlv if there is one; otherwise exactly one selected row
        /// in lvArbeitsgänge, reading the ID from the Tag of its Mitarbeiter cell. Failing both, it
        /// shows a notification on every read and returns 0.
        /// </summary>
        public int GewählteArbeitskraftID
        {
            get
            {
                if (vlv.SelectedItems.Count > 0) return (int)vlv.SelectedItems[0].Tag;
                else if (lvArbeitsgänge.SelectedItems.Count == 1) return (int)lvArbeitsgänge.SelectedItems[0].SubItems[chMitarbeiter.Index].Tag;
            
                FenvitoEvents.Notification("Bitte wählen Sie einen Mitarbeiter aus.", "Kein Mitarbeiter ausgewählt");
                return 0;
            }
        }

        /// <summary>
        /// Returning true when no ID is found blocks the OK action.
        /// </summary>
        protected override bool CancelOKClick()
        {
            return GewählteArbeitskraftID == 0;
        }


		protected override void Suche(string suchbegriff)
		{
            // The name falls back from personnel to temporary worker to aFirm1: CONCAT gives NULL
            // when a part is NULL, so IFNULL moves to the next source. Rows with no personnel
            // record pass the active filter. The query ends in AND and needs the search condition
            // appended.
            string Query = "Select h.anummer, h.aMatchCode, IFNULL(CONCAT(p.aName, ', ',p.aVname), IFNULL(CONCAT(l.aname, ', ',l.aVname),aFirm1)) AS Arbeitskraftname, ts.aBezeichnung as UnterTypBezeichnung,  l.Nummer as LNummer,p.bMitarbeiternochaktiv, k.aFirm1,k.Nummer as KundenNummer, a.TeamID,p.PersID,a.leiharbeiterID,a.LieferantID,a.ArbeitskraftID,a.PersID,a.UnterTypID, ts.lft,ts.rgt,ts.root,ts.StrukturTypID " +
                                    "from Arbeitskraft a " +
                                    " left join StrukturTyp ts on a.UnterTypID = ts.StrukturTypID " +
                                    "left join Personal p on a.PersID = p.PersID " +
                                    "left join Kunden k on a.LieferantID = k.KundenID " +
                                    "left join Leiharbeiter l on a.LeiharbeiterID = l.LeiharbID " +
                                    "LEFT JOIN RessourcenHeader h ON h.RessourcenHeaderID = a.RessourcenHeaderID " +
                                    " where 1=1 and (p.PersID IS NULL OR p.bMitarbeiternochaktiv = 1) and h.TypID = " + ((int)StrukturTyp.Arbeitskraft).ToString() + " AND ";

            // An empty term is turned into "*" before it is passed to GetSuchString.
            if(suchbegriff=="") suchbegriff = "*";
            Query += SucheToolkit.GetSuchString(new string[] {"h.aMatchCode","h.aNummer","p.aName","p.aVName","l.Nummer","l.aVname","l.aname" }, suchbegriff);
                                    

            // "ArbeitskraftID" names the key column of the result rows.
            vlv.Init(User.Current.Datenbankverbindung, Query, "ArbeitskraftID", 100);
		}

        protected override void vlv_QueryItem(ListViewItem lvi, DataRecordEx dr)
		{
            lvi.SubItems[chNummer.Index].Text = dr.GetString("aNummer");
            lvi.SubItems[chMatchcode.Index].Text = dr.GetString("aMatchCode");
            // The Untertyp text is stored as JSON and is read through ZJson together with iso.
            lvi.SubItems[chUnterTyp.Index].Text = new DatabaseLibrary.JSON.ZJson(iso, dr.GetString("UntertypBezeichnung")).ToString();
            lvi.SubItems[chName.Index].Text = dr.GetString("Arbeitskraftname");

            // The Tag is the ID that GewählteArbeitskraftID and the selection handler read back.
            lvi.Tag = dr.GetInt32("ArbeitskraftID");
		}

        private void vlv_SelectedIndexChanged(object sender, EventArgs e)
        {

            
            // Uses 0 when nothing is selected or the row has no Tag, and that value is also passed
            // to the loader.
            int AKnummer = vlv.SelectedItems.Count > 0 && vlv.SelectedItems[0].Tag != null? (int)vlv.SelectedItems[0].Tag : 0;
            lastAKid = AKnummer;
          
            LaufendeZeiterfassungenLaden(0, 0, AKnummer);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The columns are added in the order Nummer, Matchcode, Name, Untertyp. vlv_QueryItem uses
        /// each header's Index, so it follows this order.
        /// </summary>
        private void InitializeComponent()
        {
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chMatchcode = new System.Windows.Forms.ColumnHeader();
            this.chUnterTyp = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbSuchbegriff
            // 
            this.tbSuchbegriff.Size = new System.Drawing.Size(444, 29);
            // 
            // vlv
            // 
            this.vlv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chMatchcode,
            this.chName,
            this.chUnterTyp});
            // 
            // lvArbeitsgänge
            // 
            this.lvArbeitsgänge.Size = new System.Drawing.Size(806, 254);
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 92;
            // 
            // chMatchcode
            // 
            this.chMatchcode.Text = "Matchcode";
            this.chMatchcode.Width = 115;
            // 
            // chUnterTyp
            // 
            this.chUnterTyp.Text = "Untertyp";
            this.chUnterTyp.Width = 178;
            // 
            // chName
            // 
            this.chName.Text = "Nachname";
            this.chName.Width = 432;
            // 
            // MitarbeiterSuchDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(9, 22);
            this.ClientSize = new System.Drawing.Size(958, 767);
            this.Name = "MitarbeiterSuchDlg";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
