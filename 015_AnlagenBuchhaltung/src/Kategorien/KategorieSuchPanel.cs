using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Misc;

namespace AnlagenBuchhaltung.Kategorien
{
    /// <summary>
    /// Zusammenfassung für KategorieSuchPanel.
    /// </summary>
    public class KategorieSuchPanel : SuchPanel
    {
        #region Konstruktor

        public KategorieSuchPanel()
        {

            InitializeComponent();


            if (User.Current == null) return;
            try
            {

                treeKategorien.AllowDrop = true;


            }
            catch (Exception e)
            {
                Logger.Log(e);
            }
        }
        #endregion

        /// <summary>
        /// Zugeordnete Nodes
        /// </summary>
        private IList nodeList;

        private string suchText;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbKategoriestruktur;
        private System.Windows.Forms.Panel panel2;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchbegriff;
        private KategorieTreeView kategorieTreeView1;
        private WindowsControlLibrary.BaseControls.ZephirButton buNext;
        private System.Windows.Forms.Timer timerSearch;

        #region Properties
        /// <summary>
        /// Übergibt die DB-Verbindung
        /// muss auf den KategorieTree umgeleite tw.
        /// </summary>
        public override User User
        {
            set
            {

                user = value;
                kategorieTreeView1.User = user;

                if (value != null)
                    dbConn = user.Datenbankverbindung;
            }
        }


        public KategorieTreeView treeKategorien
        {
            get { return kategorieTreeView1; }
            set { kategorieTreeView1 = value; }
        }

        /// <summary>
        /// Veranlasst das Control Die Nächste Passende Position
        /// im Baum zu fokussieren
        /// </summary>
        public override void SucheBeginnen()
        {
            nodeList = new ArrayList();
            NodeListeErstellen(treeKategorien.Nodes);
            Suchen(this.nodeList.IndexOf(this.treeKategorien.SelectedNode));
        }

        public override ZephirListView ActiveListView { get { return null; } }
        #endregion

        #region Methoden
        /// <summary>
        /// SelectedNode des Trees
        /// </summary>
        public TreeNode SelectedNode
        {
            get { return treeKategorien.SelectedNode; }
            set { treeKategorien.SelectedNode = value; }
        }

        /// <summary>
        /// Wird benötigt um die liste der zur verfügung stehenden
        /// Nodes zu initialisieren
        /// </summary>
        public void Init()
        {

            treeKategorien.Init();
            treeKategorien.HideSelection = false;
            nodeList = new ArrayList();
            NodeListeErstellen(treeKategorien.Nodes);
            suchText = tbSuchbegriff.Text;

        }

        /// <summary>
        /// Wählt den obersten Knoten aus und fokussiert den Baum
        /// </summary>
        public override void SuchfeldFokussieren()
        {
            if (treeKategorien.Nodes != null)
            {
              

                    treeKategorien.SelectedNode = treeKategorien.TopNode;
                this.treeKategorien.Select(); 

            }
            kategorieTreeView1.Focus();
        }

        /// <summary>
        /// Gibt das Ergebnis des Aufrufs aus
        /// </summary>
        /// <param name="Startindex">Startposition</param>
        /// <returns>bool ob eine Passende Catoegory Bezeichnung gefunden wurde</returns>
        private bool Suchen(int Startindex)
        {
            int i = 0;
            foreach (TreeNode node in nodeList)
            {
                if (i++ <= Startindex) continue;
                //CaseSensitiv in Casse bereinigen und Suchen
                if (node.Text.ToLower().IndexOf(suchText) != -1)
                {
                    //Alle Darüber liegende Nodes aufklappen
                    TreeNode tn = node;
                    while ((tn = tn.Parent) != null)
                        tn.Expand();
                    this.treeKategorien.SelectedNode = node;

                    return true;
                }
            }
            return (Startindex != -1) ? Suchen(-1) : false;
        }

        #region Event Handler and Worker Functions
        /// <summary>
        /// Event Handler des Timers
        /// Für die Verögertung Beim suchen eines Begriffes im SUCHe Textfeld
        /// der User hat 500 ms Zeit das Wort zu korregieren evtl zu ändern 
        /// mehrmals ohne das er wärend dessen eine Fehlerhafte suche aufruft.
        /// </summary>
        private void timerSearch_Tick(object sender, System.EventArgs e)
        {
            timerSearch.Stop();

            //Nehcste soll nur angezeigt werden wenn wir auch einen Suchbegriff haben.
            buNext.Visible = tbSuchbegriff.Text != "";

            suchText = tbSuchbegriff.Text.Trim().ToLower();
            treeKategorien.CollapseAll();
            nodeList = new ArrayList();
            NodeListeErstellen(treeKategorien.Nodes);
            Suchen(-1);

        }

        private void buNext_Click(object sender, System.EventArgs e)
        {
            nodeList = new ArrayList();
            NodeListeErstellen(treeKategorien.Nodes);
            Suchen(nodeList.IndexOf(treeKategorien.SelectedNode));
        }


        #region Worker Functions
        /// <summary>
        /// Recursive NodeListenErstellen
        /// Wd wärend dem Init AUfgerufen und erstellt eine 
        /// Private liste in der Iven Allen Binnen Nodes Des TopNOdes
        /// Enthalten sind. Sehr nützlich fürs Suchen
        /// </summary>
        private void NodeListeErstellen(TreeNodeCollection TNC)
        {
            foreach (TreeNode node in TNC)
            {
                nodeList.Add(node);
                NodeListeErstellen(node.Nodes);
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Verögert das Suchen sodass der User stets Wechseln kann
        /// und der Content in der Suchleiste öfters geändert werden kann
        /// </summary>
        private void tbSuchbegriff_TextChanged(object sender, System.EventArgs e)
        {
            timerSearch.Stop();
            timerSearch.Start();
        }

        /// <summary>
        /// Freie Resourcen von Not managed Code freigeben sorry einfach zu faul das richtig ins deutschte zu übersetzen.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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

        #region Vom Designer erzeugter Code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KategorieSuchPanel));
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbKategoriestruktur = new System.Windows.Forms.GroupBox();
            this.kategorieTreeView1 = new AnlagenBuchhaltung.Kategorien.KategorieTreeView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buNext = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.tbSuchbegriff = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.timerSearch = new System.Windows.Forms.Timer(this.components);
            this.gbKategoriestruktur.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(282, 40);
            this.panel1.TabIndex = 9;
            this.gbKategoriestruktur.Controls.Add(this.kategorieTreeView1);
            this.gbKategoriestruktur.Controls.Add(this.panel2);
            this.gbKategoriestruktur.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbKategoriestruktur.Location = new System.Drawing.Point(0, 0);
            this.gbKategoriestruktur.Name = "gbKategoriestruktur";
            this.gbKategoriestruktur.Size = new System.Drawing.Size(376, 368);
            this.gbKategoriestruktur.TabIndex = 0;
            this.gbKategoriestruktur.TabStop = false;
            this.gbKategoriestruktur.Text = "Kategoriestruktur";
            // 
            // kategorieTreeView1
            // 
            this.kategorieTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kategorieTreeView1.ImageIndex = 0;
            this.kategorieTreeView1.LabelEdit = true;
            this.kategorieTreeView1.Location = new System.Drawing.Point(3, 57);
            this.kategorieTreeView1.Name = "kategorieTreeView1";
            this.kategorieTreeView1.SelectedImageIndex = 0;
            this.kategorieTreeView1.Size = new System.Drawing.Size(370, 308);
            this.kategorieTreeView1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buNext);
            this.panel2.Controls.Add(this.tbSuchbegriff);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 17);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(370, 40);
            this.panel2.TabIndex = 0;
            // 
            // buNext
            // 
            this.buNext.Image = ((System.Drawing.Image)(resources.GetObject("buNext.Image")));
            this.buNext.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buNext.Location = new System.Drawing.Point(286, 7);
            this.buNext.Name = "buNext";
            this.buNext.Size = new System.Drawing.Size(81, 24);
            this.buNext.TabIndex = 2;
            this.buNext.Text = "Nächste";
            this.buNext.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buNext.Click += new System.EventHandler(this.buNext_Click);
            // 
            // tbSuchbegriff
            // 
            this.tbSuchbegriff.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchbegriff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchbegriff.Location = new System.Drawing.Point(16, 8);
            this.tbSuchbegriff.MaxLength = 32767;
            this.tbSuchbegriff.Name = "tbSuchbegriff";
            this.tbSuchbegriff.Size = new System.Drawing.Size(264, 21);
            this.tbSuchbegriff.TabIndex = 1;
            this.tbSuchbegriff.TextChanged += new System.EventHandler(this.tbSuchbegriff_TextChanged);
            // 
            // timerSearch
            // 
            this.timerSearch.Interval = 500;
            this.timerSearch.Tick += new System.EventHandler(this.timerSearch_Tick);
            // 
            // KategorieSuchPanel
            // 
            this.Controls.Add(this.gbKategoriestruktur);
            this.Name = "KategorieSuchPanel";
            this.Size = new System.Drawing.Size(376, 368);
            this.gbKategoriestruktur.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
		#endregion 
        #endregion

    }
}
