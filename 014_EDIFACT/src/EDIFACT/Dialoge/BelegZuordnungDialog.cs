/*
 * Provides a dialog for assigning Belege (documents) from a search panel on the left to EDIFACT
 * message rows in lvNachrichten on the right. The constructor fills the message list from the
 * caller's items, starts a search and copies the list into lvTemp, so Verwerfen can restore it
 * later. Selecting a message filters the search by its BelegTyp, the ">" button writes the
 * selected Belege into the selected rows, and the "<" button clears an assignment or removes a
 * row. After each change, the message and group counters are recomputed, and LvNachrichten hands
 * back copies of the final rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CallaTia;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Benutzerverwaltung;
using EDIFACT.Controls;
using WindowsControlLibrary.Belege;
using DatabaseLibrary.Base;
using WaWi;
using XMLExport;
using WindowsControlLibrary;


namespace EDIFACT.Dialoge {
	public class BelegZuordnungDialog : ZephirBaseForm2 {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader colGruppe;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private EDIFACT.Controls.BelegeSuchPanel belegeSuchPanel1;
		private System.Windows.Forms.ColumnHeader colProfil;
		private System.Windows.Forms.ColumnHeader colVersion;
		private System.Windows.Forms.ColumnHeader colNachrichtentyp;
		private System.Windows.Forms.ColumnHeader colNr;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirTextBox zephirTextBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private System.Windows.Forms.GroupBox groupRahmenProfil;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControlNachrichten;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvNachrichten;
		private System.Windows.Forms.ColumnHeader colZuordnung;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbNachrichtenZahl;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbProfilNr;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbProfilName;
		private WindowsControlLibrary.BaseControls.ZephirButton buÜbertragen;
		private WindowsControlLibrary.BaseControls.ZephirButton buRückÜbertragen;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbGruppenAnzahl;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private System.Windows.Forms.ColumnHeader colPosition;
		/// <summary>
		/// Holds clones of the rows as they were when the dialog opened; it is never displayed and
		/// only serves as the source for Verwerfen.
		/// </summary>
		ZephirListView lvTemp = new ZephirListView();

		public BelegZuordnungDialog() {
			//  Für die Unterstützung des Windows Form-Designers ist dieser Aufruf erforderlich.
			InitializeComponent();
			InitZephirBaseClass(belegeSuchPanel1,tabControlNachrichten,true);
			User user = User.Current;
		}

		 public BelegZuordnungDialog(User user,ListViewItem[] lvItems,string profilID,string profilName,string nachrichtenZahl) : base(user,LizenzTyp.EDI,"43") {
			//  Für die Unterstützung des Windows Form-Designers ist dieser Aufruf erforderlich.
			InitializeComponent();
			InitZephirBaseClass(belegeSuchPanel1,tabControlNachrichten,true);
			// Without a current user, the dialog stays empty: no rows are loaded and no search is
			// started.
			if (User.Current == null) return;

			// Multi-select lets Übertragen assign several Belege in one click, one per target row.
			belegeSuchPanel1.ActiveListView.MultiSelect = true;
			belegeSuchPanel1.User = user;

			lvNachrichten.Items.Clear();
			lvNachrichten.Items.AddRange(lvItems);
			
			tbProfilName.Text = profilName;
			tbProfilNr.Text = profilID;
			tbNachrichtenZahl.Text = nachrichtenZahl;
			belegeSuchPanel1.SucheBeginnen();
			// The copy is taken after the rows are loaded, so discarding returns to the rows
			// passed in, not to an empty list.
			TemporäresLvFüllen();
			UpdateButtons();
		 }

		/// <summary>
		/// Each row is cloned because a ListViewItem already owned by lvNachrichten cannot be added
		/// to another ListView, and the caller's copies stay unaffected by later edits in the
		/// dialog.
		/// </summary>
		public ListViewItem[] LvNachrichten {
			get {
				ListViewItem[] array = new ListViewItem[lvNachrichten.Items.Count];
				int j=0;
				foreach(ListViewItem lvItem in lvNachrichten.Items) {
					array[j] = (ListViewItem)lvItem.Clone();
					j++;
				}

				return array;
			}
		}

		/// <summary>
		/// Both buttons depend only on a focused message row; the Beleg selection is checked later,
		/// in buÜbertragen_Click.
		/// </summary>
		protected override void UpdateButtons() {
			buRückÜbertragen.Enabled = false;
			buÜbertragen.Enabled = false;
			
			if (lvNachrichten.FocusedItem != null) {
				buÜbertragen.Enabled = true;
				buRückÜbertragen.Enabled = true;
			}

			return;
		}

		protected override IDatensatz Datensatz {
			get {
				return null;
			}
		}

		/// <summary>
		/// Replaces every current row with fresh clones from lvTemp, so the clones in lvTemp are
		/// never handed out themselves and discarding can be repeated.
		/// </summary>
		protected override void Verwerfen() {
			lvNachrichten.Items.Clear();
			foreach(ListViewItem lvi in lvTemp.Items) {
				lvNachrichten.Items.Add((ListViewItem)lvi.Clone());
			}
		}

		private void buÜbertragen_Click(object sender, EventArgs e) {
			// A transfer needs both a focused Beleg and at least one selected message row;
			// otherwise the click does nothing.
			if (belegeSuchPanel1.BelegeListView.FocusedItem != null) {
				if (lvNachrichten.SelectedItems.Count > 0) {
					Übertragen();
					UpdateNachrichtenAnzahl();
				}
			}
		}

		private void lvNachrichten_SelectedIndexChanged(object sender, EventArgs e) {
			if (lvNachrichten.FocusedItem != null) {
                                                // The row's Tag serves as the key for the message
                                                // info; element 4 holds a BelegTyp name. Enum.Parse
                                                // ignores case but throws if the name is not a
                                                // BelegTyp member.
                                                string[] Info = EdifactParser.GetNachrichtenInfo(dbConn,lvNachrichten.FocusedItem.Tag.ToString());
                                                if (Info[4].Length > 0) {
                                                                BelegTyp bt = (BelegTyp)Enum.Parse(typeof(BelegTyp),Info[4],true);
                                                                belegeSuchPanel1.SetBelegTyp(bt);

                                                }
				// The search is restarted even when no type was found, so the result list is
				// refreshed on every focus change.
				belegeSuchPanel1.SucheBeginnen();
			}
			UpdateButtons();
		}
	
		private void buRückÜbertragen_Click(object sender, EventArgs e) {
			ZuordnungAufheben();
			UpdateButtons();
			UpdateNachrichtenAnzahl();
		}

		private void TemporäresLvFüllen() {
			lvTemp.Items.Clear();
			foreach(ListViewItem lvi in lvNachrichten.Items) {
				lvTemp.Items.Add((ListViewItem)lvi.Clone());
			}
		}

		/// <summary>
		/// The first selected Beleg fills the start row, and each further one fills the following
		/// row when it has the same profile. A cloned row is inserted when the profile differs, and
		/// one is appended once the end is reached. For example, with 4 rows, start row 2 and three
		/// Belege (A, B, C): A goes to row 2, B overwrites row 3 if the profiles match, and C is
		/// appended as a clone of row 2.
		/// </summary>
		private void Übertragen() {
			string Profil = lvNachrichten.FocusedItem.SubItems[this.colProfil.Index].Text;

			// Ausgewaehlter Start-Index der Profilnachrichten aus der Liste
			int ProfilIndexStart = lvNachrichten.SelectedIndices[0];

			lvNachrichten.Focus();
			for (int i=0;i<belegeSuchPanel1.BelegeListView.FocusedItem.ListView.SelectedIndices.Count;i++) {
				// Übertragen eines ListViewItems (Beleg) in ein ausgewähltes ListViewItem (BelegZuordnungDialog)
				int belegIndex = belegeSuchPanel1.BelegeListView.FocusedItem.ListView.SelectedIndices[i];
				lvNachrichten.Items[ProfilIndexStart].Selected = true;
				// The selected index from the focused item's ListView is used to look up the Beleg
				// in Items2.
				ListViewItem item = belegeSuchPanel1.BelegeListView.Items2[belegIndex];
				if (i == 0) {
					// Falls das Beleg-Item selektiert ist, wird dieses übetragen
					lvNachrichten.Items[ProfilIndexStart].SubItems[this.colZuordnung.Index].Text = "beleg" + item.SubItems[0].Text + item.Tag.ToString();
				}
				else if ((ProfilIndexStart+(i-1))!=(lvNachrichten.Items.Count-1)) {
					// benutze den Index, und schaue ob die Profile gleich sind
					// bei gleichen Profilen aendern wir bestehenden Eintrag, bei ungleichen neuen dazu
					int Index = ProfilIndexStart+i;
					lvNachrichten.Items[Index].Selected = true;
					// "target"==Index "source"==i-1
					if (! lvNachrichten.Items[Index].SubItems[this.colProfil.Index].Text.Equals(Profil)) {
						// unterschiedliche Profile
						ListViewItem newitem = (ListViewItem)lvNachrichten.Items[i-1].Clone();
						newitem.SubItems[this.colZuordnung.Index].Text = "beleg" + item.SubItems[0].Text + item.Tag.ToString();
						lvNachrichten.Items.Insert(Index, newitem);
					}
					else {
						// gleiche Profile
						lvNachrichten.Items[Index].SubItems[this.colZuordnung.Index].Text = "beleg" + item.SubItems[0].Text + item.Tag.ToString();
					}
				}
				else {
					// Falls das Beleg-Item nicht selektiert ist, aber andere selektierte Items existieren, wird dieses hinzugefügt
					ListViewItem newitem = (ListViewItem)lvNachrichten.Items[ProfilIndexStart].Clone();
					newitem.SubItems[this.colZuordnung.Index].Text = "beleg" + item.SubItems[0].Text + item.Tag.ToString();
					lvNachrichten.Items.Add(newitem);
				}
			}

			// Nummerierung neu erstellen, zur Sicherheit...
			for (int i=0;i<lvNachrichten.Items.Count;i++)
				lvNachrichten.Items[i].SubItems[this.colNr.Index].Text = i.ToString();
		}

		/// <summary>
		/// The group count is the number of adjacent rows whose message types differ. Types A, A,
		/// B, A give 2, and a list with one type or a single row gives 0.
		/// </summary>
		private void UpdateNachrichtenAnzahl() {
			tbNachrichtenZahl.Text = lvNachrichten.Items.Count.ToString();
			int Temp = 0;
			if (lvNachrichten.Items.Count>0) {
				for (int i=1;i<lvNachrichten.Items.Count;i++) {
					if (lvNachrichten.Items[i].SubItems[this.colNachrichtentyp.Index].Text != lvNachrichten.Items[i-1].SubItems[this.colNachrichtentyp.Index].Text) {
						Temp++;
					}
				}
			}
			tbGruppenAnzahl.Text = Temp.ToString();
		}
		
		private bool BelegGewählt() {
			if (belegeSuchPanel1.BelegeListView.FocusedItem != null)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Requires a focused message row; the assignment cell counts as present when its text is
		/// not empty.
		/// </summary>
		private bool ZuordnungVorhanden() {
			if (lvNachrichten.FocusedItem.SubItems[this.colZuordnung.Index].Text.Equals(""))
				return false;
			else
				return true;
		}

		/// <summary>
		/// Pressing "&lt;" twice on an assigned row first clears the assignment and then removes
		/// the row itself.
		/// </summary>
		private void ZuordnungAufheben() {
			if (ZuordnungVorhanden()) {
				lvNachrichten.FocusedItem.SubItems[this.colZuordnung.Index].Text = "";
			}
			else {
				lvNachrichten.FocusedItem.Remove();
			}
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Only designer components are disposed here; everything else is left to the base
			// form.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designer-Unterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EDIFACT.Dialoge.BelegZuordnungDialog));
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.colGruppe = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.belegeSuchPanel1 = new EDIFACT.Controls.BelegeSuchPanel();
			this.colProfil = new System.Windows.Forms.ColumnHeader();
			this.colVersion = new System.Windows.Forms.ColumnHeader();
			this.colNachrichtentyp = new System.Windows.Forms.ColumnHeader();
			this.colNr = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.zephirTextBox1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupRahmenProfil = new System.Windows.Forms.GroupBox();
			this.tabControlNachrichten = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lvNachrichten = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.colPosition = new System.Windows.Forms.ColumnHeader();
			this.colZuordnung = new System.Windows.Forms.ColumnHeader();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.tbGruppenAnzahl = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbNachrichtenZahl = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbProfilNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbProfilName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buÜbertragen = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.buRückÜbertragen = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.tabControlNachrichten.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.buAbbrechen.Location = new System.Drawing.Point(248, 472);
			this.buAbbrechen.Size = new System.Drawing.Size(96, 23);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			this.imageList.Images.SetKeyName(8, "");
			this.imageList.Images.SetKeyName(9, "");
			this.imageList.Images.SetKeyName(10, "");
			this.imageList.Images.SetKeyName(11, "");
			this.imageList.Images.SetKeyName(12, "");
			this.imageList.Images.SetKeyName(13, "");
			this.imageList.Images.SetKeyName(14, "");
			this.imageList.Images.SetKeyName(15, "");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "");
			this.imageList.Images.SetKeyName(19, "");
			this.imageList.Images.SetKeyName(20, "");
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(328, 472);
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.buOK.Location = new System.Drawing.Point(208, 472);
			this.buOK.Size = new System.Drawing.Size(56, 23);
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Nr";
			this.columnHeader2.Width = 30;
			// 
			// colGruppe
			// 
			this.colGruppe.Text = "Gruppe";
			this.colGruppe.Width = 166;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Typ";
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Version";
			this.columnHeader4.Width = 55;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Profil";
			this.columnHeader5.Width = 115;
			// 
			// belegeSuchPanel1
			// 
			this.belegeSuchPanel1.AutomatischeSuche = true;
			this.belegeSuchPanel1.Location = new System.Drawing.Point(0, 0);
			this.belegeSuchPanel1.Name = "belegeSuchPanel1";
			this.belegeSuchPanel1.ProtectedSperre = true;
			this.belegeSuchPanel1.Size = new System.Drawing.Size(368, 464);
			this.belegeSuchPanel1.SucheBeimStart = true;
			this.belegeSuchPanel1.TabIndex = 1;
			// 
			// colProfil
			// 
			this.colProfil.Text = "Profil";
			this.colProfil.Width = 115;
			// 
			// colVersion
			// 
			this.colVersion.Text = "Version";
			this.colVersion.Width = 55;
			// 
			// colNachrichtentyp
			// 
			this.colNachrichtentyp.Text = "Typ";
			// 
			// colNr
			// 
			this.colNr.Text = "Nr";
			this.colNr.Width = 30;
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(48, 128);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(280, 304);
			this.groupBox1.TabIndex = 56;
			this.groupBox1.TabStop = false;
			// 
			// zephirTextBox1
			// 
			this.zephirTextBox1.BackColor = System.Drawing.Color.Beige;
			this.zephirTextBox1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.zephirTextBox1.Location = new System.Drawing.Point(104, 88);
			this.zephirTextBox1.Name = "zephirTextBox1";
			this.zephirTextBox1.Protected = true;
			this.zephirTextBox1.ReadOnly = true;
			this.zephirTextBox1.Size = new System.Drawing.Size(48, 20);
			this.zephirTextBox1.TabIndex = 12;
			this.zephirTextBox1.TabStop = false;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 32);
			this.label3.TabIndex = 13;
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 23);
			this.label2.TabIndex = 11;
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 23);
			this.label1.TabIndex = 9;
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupRahmenProfil
			// 
			this.groupRahmenProfil.Location = new System.Drawing.Point(0, 0);
			this.groupRahmenProfil.Name = "groupRahmenProfil";
			this.groupRahmenProfil.Size = new System.Drawing.Size(328, 128);
			this.groupRahmenProfil.TabIndex = 55;
			this.groupRahmenProfil.TabStop = false;
			// 
			// tabControlNachrichten
			// 
			this.tabControlNachrichten.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.tabControlNachrichten.ControlGuid = new System.Guid("dee147cd-b237-4e42-b5e8-f0e681d503fb");
			this.tabControlNachrichten.Controls.Add(this.tabPage1);
			this.tabControlNachrichten.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.tabControlNachrichten.ItemSize = new System.Drawing.Size(67, 20);
			this.tabControlNachrichten.Location = new System.Drawing.Point(368, 0);
			this.tabControlNachrichten.Name = "tabControlNachrichten";
			this.tabControlNachrichten.SelectedIndex = 0;
			this.tabControlNachrichten.Size = new System.Drawing.Size(456, 504);
			this.tabControlNachrichten.TabIndex = 56;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.groupBox2);
			this.tabPage1.Controls.Add(this.groupBox3);
			this.tabPage1.Controls.Add(this.buÜbertragen);
			this.tabPage1.Controls.Add(this.buRückÜbertragen);
			this.tabPage1.Location = new System.Drawing.Point(4, 24);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(448, 476);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Allgemein";
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.groupBox2.Controls.Add(this.lvNachrichten);
			this.groupBox2.Location = new System.Drawing.Point(48, 128);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(400, 344);
			this.groupBox2.TabIndex = 56;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Nachrichten";
			// 
			// lvNachrichten
			// 
			this.lvNachrichten.AllowColumnReorder = true;
			this.lvNachrichten.BackColor = System.Drawing.SystemColors.Window;
			this.lvNachrichten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.colPosition,
																							 this.colNr,
																							 this.colNachrichtentyp,
																							 this.colVersion,
																							 this.colProfil,
																							 this.colZuordnung});
			this.lvNachrichten.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvNachrichten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvNachrichten.FullRowSelect = true;
			this.lvNachrichten.GridLines = true;
			this.lvNachrichten.HideSelection = false;
			this.lvNachrichten.Location = new System.Drawing.Point(3, 17);
			this.lvNachrichten.Name = "lvNachrichten";
			this.lvNachrichten.Protected = false;
			this.lvNachrichten.Size = new System.Drawing.Size(394, 324);
			this.lvNachrichten.SpalteAnpassen = true;
			this.lvNachrichten.TabIndex = 51;
			this.lvNachrichten.UseCompatibleStateImageBehavior = false;
			this.lvNachrichten.View = System.Windows.Forms.View.Details;
			this.lvNachrichten.SelectedIndexChanged += new System.EventHandler(this.lvNachrichten_SelectedIndexChanged);
			// 
			// colPosition
			// 
			this.colPosition.Text = "Pos";
			this.colPosition.Width = 35;
			// 
			// colZuordnung
			// 
			this.colZuordnung.Text = "Zuordnung";
			this.colZuordnung.Width = 95;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.tbGruppenAnzahl);
			this.groupBox3.Controls.Add(this.label7);
			this.groupBox3.Controls.Add(this.tbNachrichtenZahl);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Controls.Add(this.tbProfilNr);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.tbProfilName);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Location = new System.Drawing.Point(0, 0);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(448, 128);
			this.groupBox3.TabIndex = 55;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Rahmen-Profil";
			// 
			// tbGruppenAnzahl
			// 
			this.tbGruppenAnzahl.BackColor = System.Drawing.Color.Beige;
			this.tbGruppenAnzahl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGruppenAnzahl.Location = new System.Drawing.Point(272, 88);
			this.tbGruppenAnzahl.Name = "tbGruppenAnzahl";
			this.tbGruppenAnzahl.Protected = true;
			this.tbGruppenAnzahl.ReadOnly = true;
			this.tbGruppenAnzahl.Size = new System.Drawing.Size(48, 21);
			this.tbGruppenAnzahl.TabIndex = 14;
			this.tbGruppenAnzahl.TabStop = false;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(169, 91);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(97, 18);
			this.label7.TabIndex = 15;
			this.label7.Text = "Gruppen-Anzahl";
			// 
			// tbNachrichtenZahl
			// 
			this.tbNachrichtenZahl.BackColor = System.Drawing.Color.Beige;
			this.tbNachrichtenZahl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNachrichtenZahl.Location = new System.Drawing.Point(104, 88);
			this.tbNachrichtenZahl.Name = "tbNachrichtenZahl";
			this.tbNachrichtenZahl.Protected = true;
			this.tbNachrichtenZahl.ReadOnly = true;
			this.tbNachrichtenZahl.Size = new System.Drawing.Size(48, 21);
			this.tbNachrichtenZahl.TabIndex = 12;
			this.tbNachrichtenZahl.TabStop = false;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 82);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 32);
			this.label4.TabIndex = 13;
			this.label4.Text = "Nachrichten-Anzahl";
			// 
			// tbProfilNr
			// 
			this.tbProfilNr.BackColor = System.Drawing.Color.Beige;
			this.tbProfilNr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbProfilNr.Location = new System.Drawing.Point(104, 24);
			this.tbProfilNr.Name = "tbProfilNr";
			this.tbProfilNr.Protected = true;
			this.tbProfilNr.ReadOnly = true;
			this.tbProfilNr.Size = new System.Drawing.Size(48, 21);
			this.tbProfilNr.TabIndex = 8;
			this.tbProfilNr.TabStop = false;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 59);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(58, 18);
			this.label5.TabIndex = 11;
			this.label5.Text = "Name";
			// 
			// tbProfilName
			// 
			this.tbProfilName.BackColor = System.Drawing.Color.Beige;
			this.tbProfilName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbProfilName.Location = new System.Drawing.Point(104, 56);
			this.tbProfilName.Name = "tbProfilName";
			this.tbProfilName.Protected = true;
			this.tbProfilName.ReadOnly = true;
			this.tbProfilName.Size = new System.Drawing.Size(216, 21);
			this.tbProfilName.TabIndex = 10;
			this.tbProfilName.TabStop = false;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 27);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(43, 18);
			this.label6.TabIndex = 9;
			this.label6.Text = "Nr";
			// 
			// buÜbertragen
			// 
			this.buÜbertragen.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buÜbertragen.Location = new System.Drawing.Point(8, 192);
			this.buÜbertragen.Name = "buÜbertragen";
			this.buÜbertragen.Size = new System.Drawing.Size(32, 24);
			this.buÜbertragen.TabIndex = 51;
			this.buÜbertragen.Text = ">";
			this.toolTip.SetToolTip(this.buÜbertragen, "Leertaste drücken, um den Button zu aktivieren");
			this.buÜbertragen.Click += new System.EventHandler(this.buÜbertragen_Click);
			// 
			// buRückÜbertragen
			// 
			this.buRückÜbertragen.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buRückÜbertragen.Location = new System.Drawing.Point(8, 224);
			this.buRückÜbertragen.Name = "buRückÜbertragen";
			this.buRückÜbertragen.Size = new System.Drawing.Size(32, 24);
			this.buRückÜbertragen.TabIndex = 52;
			this.buRückÜbertragen.Text = "<";
			this.toolTip.SetToolTip(this.buRückÜbertragen, "Leertaste drücken, um den Button zu aktivieren");
			this.buRückÜbertragen.Click += new System.EventHandler(this.buRückÜbertragen_Click);
			// 
			// BelegZuordnungDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(824, 501);
			this.Controls.Add(this.belegeSuchPanel1);
			this.Controls.Add(this.tabControlNachrichten);
			this.Name = "BelegZuordnungDialog";
			this.Text = "Beleg-Zuordnung";
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.tabControlNachrichten, 0);
			this.Controls.SetChildIndex(this.belegeSuchPanel1, 0);
			this.tabControlNachrichten.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
