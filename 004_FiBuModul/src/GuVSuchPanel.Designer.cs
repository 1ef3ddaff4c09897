using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using WindowsControlLibrary;

namespace FiBuModul
{
    using System.Windows.Forms;

    public partial class GuVSuchPanel
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private IContainer components;
        private Panel panel1;
        private Timer suchVerzögerungsTimer;
        private GroupBox BWA;
        private ColumnHeader chaBezeichnung;
        private ZephirListView lvGuVListView;
        private ColumnHeader chGuVID;
        private ColumnHeader chGuVPos;

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            panel1 = new Panel();
            BWA = new GroupBox();
            lvGuVListView = new ZephirListView();
            chGuVPos = new ColumnHeader();
            chaBezeichnung = new ColumnHeader();
            chGuVID = new ColumnHeader();
            suchVerzögerungsTimer = new Timer(components);
            panel1.SuspendLayout();
            BWA.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(BWA);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(688, 504);
            panel1.TabIndex = 18;
            // 
            // BWA
            // 
            BWA.Controls.Add(lvGuVListView);
            BWA.Dock = DockStyle.Fill;
            BWA.Location = new Point(0, 0);
            BWA.Name = "BWA";
            BWA.Padding = new Padding(4, 0, 4, 4);
            BWA.Size = new Size(688, 504);
            BWA.TabIndex = 1;
            BWA.TabStop = false;
            BWA.Text = "Übersicht";
            // 
            // lvGuVListView
            // 
            lvGuVListView.AllowColumnReorder = true;
            lvGuVListView.BackColor = SystemColors.Window;
            lvGuVListView.Columns.AddRange(new ColumnHeader[] { chGuVPos, chaBezeichnung, chGuVID });
            lvGuVListView.Dock = DockStyle.Fill;
            lvGuVListView.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            lvGuVListView.ForeColor = SystemColors.ControlText;
            lvGuVListView.FullRowSelect = true;
            lvGuVListView.GridLines = true;
            lvGuVListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            lvGuVListView.HideSelection = false;
            lvGuVListView.Location = new Point(4, 14);
            lvGuVListView.Name = "lvGuVListView";
            lvGuVListView.Protected = false;
            lvGuVListView.Size = new Size(680, 486);
            lvGuVListView.TabIndex = 16;
            lvGuVListView.UseCompatibleStateImageBehavior = false;
            lvGuVListView.View = View.Details;
            // 
            // chGuVPos
            // 
            chGuVPos.Text = "Pos.-Nr.";
            chGuVPos.Width = 59;
            // 
            // chaBezeichnung
            // 
            chaBezeichnung.Text = "Bezeichnung";
            chaBezeichnung.Width = 537;
            // 
            // chGuVID
            // 
            chGuVID.Text = "GuV-Position";
            chGuVID.Width = 86;
            // 
            // suchVerzögerungsTimer
            // 
            suchVerzögerungsTimer.Tick += new EventHandler(suchVerzögerungsTimer_Tick);
            // 
            // GuVSuchPanel
            // 
            Controls.Add(panel1);
            Name = "GuVSuchPanel";
            Size = new Size(688, 504);
            panel1.ResumeLayout(false);
            BWA.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
