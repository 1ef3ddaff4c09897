/*
 * Provides a search panel whose only content is a group box, filled by a BereicheTreeView that
 * also fills the box. Callers set User, which stores the user and, if it is not null, takes its
 * database connection. They reach the tree through treeBereiche. Moving focus selects the tree's
 * top node and focuses the tree, while starting a search does nothing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using Fenvito;
using WindowsControlLibrary.Globalization;

namespace Unternehmensstruktur
{
	/// <summary>
	/// Zusammenfassung für BereicheSuchPanel.
	/// </summary>
	public class BereicheSuchPanel : WindowsControlLibrary.SuchPanel
	{
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.GroupBox groupBox2;
        private BereicheTreeView treeView;

        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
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

		#region Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.treeView = new Unternehmensstruktur.BereicheTreeView();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.treeView);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(280, 264);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Unternehmensstruktur";
			// 
			// treeView
			// 
			this.treeView.AllowDrop = true;
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.HideSelection = false;
			this.treeView.ImageIndex = 0;
			this.treeView.Location = new System.Drawing.Point(3, 17);
			this.treeView.Name = "treeView";
			this.treeView.SelectedImageIndex = 0;
			this.treeView.Size = new System.Drawing.Size(274, 244);
			this.treeView.TabIndex = 0;
			// 
			// BereicheSuchPanel
			// 
			this.Controls.Add(this.groupBox2);
			this.Name = "BereicheSuchPanel";
			this.Size = new System.Drawing.Size(280, 264);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Der Konstruktor
        /// </summary>
		public BereicheSuchPanel()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
            try
            {
                // Any exception while setting drop support is logged, so building the panel still
                // finishes.
                this.treeView.AllowDrop = true;                
            }
            catch(Exception ex)
            {
                WindowsControlLibrary.Misc.Logger.Log(ex);
            }
		}

        public override User User
        {
            set 
            {
                // A null user is stored, but dbConn keeps the connection of the previous user.
                user = value;
                if(value != null )
                    dbConn = user.Datenbankverbindung;
            }
        }

        public BereicheTreeView treeBereiche
        {
            get { return this.treeView; }
        }

        #region SearchPanel implementation
        public override void SuchfeldFokussieren()
        {
            if(treeBereiche.Nodes != null)
            {
                // TopNode is the first visible node; in an empty tree it is null and nothing stays
                // selected.
                this.treeBereiche.SelectedNode = this.treeBereiche.TopNode;
                this.treeBereiche.Select();
            }
            // Runs even when the block above is skipped, so the tree always gets focus.
            this.treeView.Focus();
        }
        /// <summary>
        /// Has no body, so a search request has no effect on this panel.
        /// </summary>
        public override void SucheBeginnen()
        {
        }

        #endregion

    }
}
