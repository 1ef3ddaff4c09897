using WindowsControlLibrary;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;

using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;



namespace PersonalModul.Unternehmensstruktur {
	/// <summary>
	/// Gibt ein SuchPanel für Unternehmensstruktur zurück TreeView.
	/// </summary>
	public class BereicheSuchPanel : SuchPanel {
		/// <summary>
		/// Only switches the tree to a larger font; setting false afterwards does not restore the
		/// original font.
		/// </summary>
		private bool terminal;
		
		private bool ppsmodus;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox2;
		private PersonalModul.Unternehmensstruktur.BereicheTreeView treeView;
		/// <summary>
		/// Niederlassungsmodus für die Bereiche der Unternehmensstruktur
		/// </summary>
		private bool niederlassungsmodus;

		/// <summary>
		/// Initialisiert die Komponente
		/// </summary>
		public BereicheSuchPanel() {
		
			InitializeComponent();
			
			try {
				// AllowDrop is already set in InitializeComponent; an exception here is only
				// logged so that construction still completes.
				treeView.AllowDrop = true;
			} catch (Exception ex) {
				Logger.Log(ex);
			}
		}
		/// <summary>
		/// Setzt Designoptionen für das Terminal
		/// </summary>
		public bool Terminal {
			get{return terminal;}
			set{
				// Enlarges the tree font to 14.25 pt for touch terminals and keeps the tree
				// filling the panel.
				if (value) {
					treeView.Font = new Font("Arial",(float) 14.25, System.Drawing.FontStyle.Regular);
					treeView.Dock = DockStyle.Fill;
				}
				
			 	terminal=value;
			}
		}

		/// <summary>
		/// Setzt den ppsmodus/Werkbereich. Muss vor dem Init passieren.
		/// </summary>
		public bool PPSModus {
			get { return ppsmodus; }
			set { 
				// Setting true changes the panel caption; setting false keeps the previous
				// caption. When both modes are set, whichever is set last decides the title.
				if(value) this.Text = Sprachtools.Translate("Werkbereich");
				ppsmodus = value; 
			}
		}
		/// <summary>
		/// Niederlassungsmodus
		/// </summary>
		public bool Niederlassungsmodus {
			get { return niederlassungsmodus; }
			set {
				if (value) this.Text = Sprachtools.Translate("Niederlassungen");
				niederlassungsmodus = value;
			}
		}

		/// <summary>
		/// Setzt den Benutzer. Im PPSModus enthaelt dieser Daten ueber laufende Auftraege etc.
		/// </summary>
		public override WindowsControlLibrary.Benutzerverwaltung.User User {
			set { 
				this.user = value;
				// A null user is stored but keeps the previous dbConn.
				if (value != null) dbConn = user.Datenbankverbindung;
			}
		}

		/// <summary>
		/// Gibt das Strukturbaumobjekt zurück
		/// </summary>
		public BereicheTreeView treeBereiche { 
			get { return treeView; }
		}

		/// <summary>
		/// Fokusiert das Suchfeld
		/// </summary>
		public override void SuchfeldFokussieren() {
			// Selecting the top node before Select moves keyboard focus onto an item rather than
			// just the control; TopNode is null for an empty tree.
			if (treeBereiche.Nodes != null) {
				treeBereiche.SelectedNode = treeBereiche.TopNode;
				treeBereiche.Select(); //Durch diese zwei Zeilen wird der Fokus sicher in den Treeview gesetzt.
			}
			treeView.Focus();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.treeView = new PersonalModul.Unternehmensstruktur.BereicheTreeView();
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
			this.treeView.Sorted = true;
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

		/// <summary>
		/// Treeview speichert keine Daten. Es gibt also auch keine Suche.
		/// </summary>
		public override void SucheBeginnen() {}
	}
}
