/*
 * Shows the active employees and temporary workers for one closing year as a checkable list and,
 * once confirmed with OK, runs the year-end closing of a Jahresabschluss object for each checked
 * row. The constructor creates that Jahresabschluss, which adds the year's closing row if it is
 * missing, then fills the rows either from passed ID lists or from the Jahresabschluss' own staff
 * lists. All real work happens in OnClosing; the two main buttons only set DialogResult. OnClosing
 * checks the selection, asks for confirmation, processes the rows in list order under a status
 * dialog and stops at the first failure.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;

using PersonalModul.Arbeitszeiterfassung;
using PersonalModul.PersonalEinrichtung;



namespace PersonalModul.PersonalEinrichtung.Jahresabschluss
{
	/// <summary>
	/// Zusammenfassende Beschreibung für JahresabschlussDialog.
	/// </summary>
	public class JahresabschlussDialog : ZephirBaseDialog
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buJahresabschluss;
		private System.Windows.Forms.Button buAbbrechen;
		private System.Windows.Forms.ColumnHeader chCheck;
		private System.Windows.Forms.ColumnHeader chPersNr;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chAbteilung;
		private System.Windows.Forms.ColumnHeader chFunktion;
		private System.Windows.Forms.Button buAlleSelektieren;
		private ZephirLabel laSelekt;
		private ZephirLabel laDeselekt;
		private System.Windows.Forms.Button buAlleDeselektieren;
		private System.ComponentModel.IContainer components;
		private DatabaseLibrary.DB_Connection dbConn;
		private WindowsControlLibrary.Benutzerverwaltung.User user;
		private int aktAbschlussJahr;
		/// <summary>
		/// Each row's Tag holds the Personal or Leiharbeiter.Leiharbeiter object it stands for, and
		/// OnClosing picks the closing method from the Tag's type.
		/// </summary>
		WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvPersonal;
		/// <summary>
		/// Filled in the constructor, either with new objects built from passed ID strings or by
		/// taking over the Jahresabschluss lists themselves.
		/// </summary>
		private IList leiharbeiterliste = new ArrayList();
		private IList personalListe = new ArrayList();

		/// <summary>
		/// ListeP and ListeL hold ID strings that int.Parse must accept. A null list means all
		/// active staff of that kind as loaded by the Jahresabschluss, while an empty list gives no
		/// rows of that kind.
		/// </summary>
		public JahresabschlussDialog(User User, int AktAbschlJahr, IList ListeP, IList ListeL)
		{
			InitializeComponent();
			// Without a current user the dialog stays empty: no Jahresabschluss is created, so jab
			// stays null and no rows are loaded.
			if ( User.Current==null ) return;
			lvPersonal.CheckBoxes = true;
			this.user = User;
			aktAbschlussJahr = AktAbschlJahr;
			// Creating the Jahresabschluss already writes the year's UJahresabschluss row when
			// none exists, before the user has confirmed anything.
			jab = new Jahresabschluss(user, AktAbschlJahr);
			dbConn = user.Datenbankverbindung;
			if(ListeP!= null)
			{
				foreach(string p in ListeP)
				{
					personalListe.Add(new Personal(int.Parse(p)));
				}
			}
			else
				personalListe = jab.personalliste;
			if(ListeL!= null)
			{
				foreach(string l in ListeL)
				{
					leiharbeiterliste.Add(new Leiharbeiter.Leiharbeiter(int.Parse(l)));
				}
			}
			else
				leiharbeiterliste = jab.leiharbeiterliste;
			MaskenLaden();
		}

		#region Objektmethoden
		/// <summary>
		/// Adds employees first and then temporary workers, so OnClosing handles them in that
		/// order. Each item is created with one empty sub-item per column, so the texts can then be
		/// set through each header's Index.
		/// </summary>
		private void MaskenLaden()
		{
			if(personalListe.Count != 0)
			{
				foreach(Personal p in personalListe)
				{
					ListViewItem lvi = new ListViewItem(new string[lvPersonal.Columns.Count]);
					lvi.Tag = p;			
					lvPersonal.Items.Add(lvi);
					// The number shows as P n for employees and FP n for temporary workers, so the
					// two kinds can be told apart in one list.
					lvi.SubItems[chPersNr.Index].Text = Sprachtools.Translate("P {0}",p.Nummer.ToString());
					lvi.SubItems[chName.Index].Text = p.VollName;
					lvi.SubItems[chAbteilung.Index].Text = p.Abteilung;
					lvi.SubItems[chFunktion.Index].Text = p.Funktion;
				}
			}
			if(leiharbeiterliste.Count != 0)
			{
				foreach(Leiharbeiter.Leiharbeiter l in leiharbeiterliste)
				{
					ListViewItem lvi = new ListViewItem(new string[lvPersonal.Columns.Count]);
					lvi.Tag = l;			
					lvPersonal.Items.Add(lvi);
					lvi.SubItems[chPersNr.Index].Text = Sprachtools.Translate("FP {0}",l.Nummer.ToString());
					lvi.SubItems[chName.Index].Text = l.VollName;
					lvi.SubItems[chAbteilung.Index].Text = l.Abteilung;
					lvi.SubItems[chFunktion.Index].Text = l.Funktion;
				}
			}
		}
		#endregion

		#region Ereignismethoden

		#region Buttons

		private void buAbbrechen_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void buAlleDeselektieren_Click(object sender, EventArgs e)
		{
			foreach(ListViewItem lvi in lvPersonal.Items)
			{
				lvi.Checked = false;
			}
			// Only one of the two select-all button and label pairs is visible at a time; both
			// pairs sit at the same spot and swap here.
			buAlleSelektieren.Visible = true;
			laSelekt.Visible = true;
			buAlleDeselektieren.Visible = false;
			laDeselekt.Visible = false;
		}

		private void buAlleSelektieren_Click(object sender, EventArgs e)
		{
			foreach(ListViewItem lvi in lvPersonal.Items)
			{
				lvi.Checked = true;
			}
			buAlleDeselektieren.Visible = true;
			laDeselekt.Visible = true;
			buAlleSelektieren.Visible = false;
			laSelekt.Visible = false;
		}

		private void buJahresabschluss_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;			
		}
		#endregion

		#region ListBox

		/// <summary>
		/// Clicking a row toggles its check box, so a row can be picked without hitting the box
		/// itself; only the clicked (focused) row is toggled.
		/// </summary>
		private void lvPersonal_SelectedIndexChanged(object sender, EventArgs e)
		{
			foreach(ListViewItem lvi in lvPersonal.SelectedItems)
			{
				if(lvi != lvPersonal.FocusedItem) continue;
				lvi.Checked = !lvi.Checked;
			}
		}

		#endregion Listbox

		#region Closing

		public StatusDialog statdialog;
		public Jahresabschluss jab;
		/// <summary>
		/// Schließt den Dialog
		/// </summary>
		/// <param name="e"></param>
		protected  override void OnClosing(CancelEventArgs e)
		{
			// base.OnClosing runs first, so any Closing handlers see the event before the
			// processing below. Only an OK result starts processing; Cancel and the close box just
			// close the dialog.
			base.OnClosing (e);
			if(this.DialogResult==System.Windows.Forms.DialogResult.OK)
			{
				try
				{
					// mit selektierem Eintrag?
					bool selektiert = false;
					bool speichern = true;
					string name = "";
					foreach(ListViewItem lvi in lvPersonal.Items)
					{
						if(lvi.Checked)
						{
							selektiert = true;
							break;
						}
					}
					// Throwing here lands in the catch below, which shows the message and sets
					// e.Cancel, so the dialog stays open for a new selection.
					if(!selektiert) throw new ApplicationException(Sprachtools.Translate("Bitte markieren Sie mindestens einen Mitarbeiter/Fremdmitarbeiter."));
					if(MessageBox.Show(this, Sprachtools.Translate("Möchten Sie den Jahresabschluss für das Jahr {0} wirklich durchführen?",aktAbschlussJahr), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
					{
						// Setting Cancel without e.Cancel lets the dialog close as cancelled, with
						// nothing processed.
						this.DialogResult = DialogResult.Cancel;
						return;
					}

					int schritte = 0;
					// Erstmal auszählen wie viele Datensätze Status-Bar bekommen soll
					foreach(ListViewItem lvi in lvPersonal.Items)
					{
						if(lvi.Checked) schritte++;
					}
					// Status Bar erstellen
					statdialog = new StatusDialog();
					// The status bar maximum is ten units per checked row, and each processed row
					// calls Schritt with the checked-row count.
					statdialog.MaximalWert(schritte*10);
					statdialog.Show();
					// Berechnen des Jahresabschlusses für alle gewählten
					foreach(ListViewItem lvi in lvPersonal.Items)
					{						
						if(lvi.Checked) 
						{
							// The type check is exact, so a Tag whose type is a subclass of
							// Personal or Leiharbeiter falls into the else branch and counts as a
							// failure.
							if(lvi.Tag.GetType()==typeof(Personal)) 
							{
								speichern = jab.JahresabschlussDurchführen((Personal)lvi.Tag);
								statdialog.UpdateTextBox("Personal: "+ ((Personal)lvi.Tag).VollName );
								statdialog.Schritt(schritte);
							}
							else if(lvi.Tag.GetType()==typeof(Leiharbeiter.Leiharbeiter)) 
							{
								speichern = jab.JahresabschlussDurchführen((Leiharbeiter.Leiharbeiter)lvi.Tag);
								statdialog.UpdateTextBox("Fremdpersonal: "+ ((Leiharbeiter.Leiharbeiter)lvi.Tag).VollName );
								statdialog.Schritt(schritte);
							}
							else 
								speichern = false;
						}
						// speichern keeps its last value over unchecked rows, so this check fires
						// only right after a failed checked row. The break leaves all later rows
						// unprocessed, while earlier rows stay saved.
						if(!speichern)
						{
							if(lvi.Tag.GetType()==typeof(Personal)) 
							{
								name = ((Personal)lvi.Tag).VollName;
								break;
							}
							else if(lvi.Tag.GetType()==typeof(Leiharbeiter.Leiharbeiter))
							{
								name = ((Leiharbeiter.Leiharbeiter)lvi.Tag).VollName;
								break;
							}
							else
							{
								name = "-nicht definiert-";
								break;
							}
						}
					}
					statdialog.Close();
					// True only if every checked row succeeded; otherwise name holds the first
					// failing row for the warning.
					if(speichern)
					{
						MessageBox.Show(this, Sprachtools.Translate("Der Jahresabschluss wurde für alle gewählten Mitarbeiter/Fremdmitarbeiter erfolgreich durchgeführt."), Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
						// alle Monatsabschlüsse bis Monat des Jahresabschlusses löschen sofern es diesen gibt
						// (only with automatic deletion switched on in the settings)
						if (PersonalEinrichtung.GetPersonalEinrichtung().automatischlöschen)
							PersonalEinrichtung.Datenbanklöschen(new DateTime(this.aktAbschlussJahr,1,1), this.user);
					}
					else
					{
						MessageBox.Show(this, Sprachtools.Translate("Es trat ein Fehler bei Mitarbeiter \"{0}\" auf.\nBitte überprüfen Sie dessen Eingaben.", name), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						// as after No: the caller drops the year's closing row this dialog made
						this.DialogResult = DialogResult.Cancel;
					}
				}
				catch(Exception ex)
				{
					// statdialog may be null when the error came before the status dialog was
					// created.
					if(statdialog != null) statdialog.Close();
					ZephirEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
					e.Cancel = true;
				}                
			}        
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit Dispose call, not during finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JahresabschlussDialog));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buAlleDeselektieren = new System.Windows.Forms.Button();
			this.laDeselekt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laSelekt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buAlleSelektieren = new System.Windows.Forms.Button();
			this.lvPersonal = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chCheck = new System.Windows.Forms.ColumnHeader();
			this.chPersNr = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chAbteilung = new System.Windows.Forms.ColumnHeader();
			this.chFunktion = new System.Windows.Forms.ColumnHeader();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.buJahresabschluss = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.buAlleDeselektieren);
			this.groupBox1.Controls.Add(this.laDeselekt);
			this.groupBox1.Controls.Add(this.laSelekt);
			this.groupBox1.Controls.Add(this.buAlleSelektieren);
			this.groupBox1.Controls.Add(this.lvPersonal);
			this.groupBox1.Controls.Add(this.buAbbrechen);
			this.groupBox1.Controls.Add(this.buJahresabschluss);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(376, 480);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// buAlleDeselektieren
			// 
			this.buAlleDeselektieren.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buAlleDeselektieren.Image = ((System.Drawing.Image)(resources.GetObject("buAlleDeselektieren.Image")));
			this.buAlleDeselektieren.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buAlleDeselektieren.Location = new System.Drawing.Point(8, 16);
			this.buAlleDeselektieren.Name = "buAlleDeselektieren";
			this.buAlleDeselektieren.Size = new System.Drawing.Size(24, 24);
			this.buAlleDeselektieren.TabIndex = 15;
			this.buAlleDeselektieren.Visible = false;
			this.buAlleDeselektieren.Click += new System.EventHandler(this.buAlleDeselektieren_Click);
			// 
			// laDeselekt
			// 
			this.laDeselekt.Location = new System.Drawing.Point(40, 24);
			this.laDeselekt.Name = "laDeselekt";
			this.laDeselekt.Size = new System.Drawing.Size(128, 16);
			this.laDeselekt.TabIndex = 14;
			this.laDeselekt.Text = "Alle deselektieren";
			this.laDeselekt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.laDeselekt.Visible = false;
			// 
			// laSelekt
			// 
			this.laSelekt.Location = new System.Drawing.Point(40, 24);
			this.laSelekt.Name = "laSelekt";
			this.laSelekt.Size = new System.Drawing.Size(88, 16);
			this.laSelekt.TabIndex = 13;
			this.laSelekt.Text = "Alle selektieren";
			this.laSelekt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buAlleSelektieren
			// 
			this.buAlleSelektieren.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buAlleSelektieren.Image = ((System.Drawing.Image)(resources.GetObject("buAlleSelektieren.Image")));
			this.buAlleSelektieren.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buAlleSelektieren.Location = new System.Drawing.Point(8, 16);
			this.buAlleSelektieren.Name = "buAlleSelektieren";
			this.buAlleSelektieren.Size = new System.Drawing.Size(24, 24);
			this.buAlleSelektieren.TabIndex = 12;
			this.buAlleSelektieren.Click += new System.EventHandler(this.buAlleSelektieren_Click);
			// 
			// lvPersonal
			// 
			this.lvPersonal.AllowColumnReorder = true;
			this.lvPersonal.BackColor = System.Drawing.SystemColors.Window;
			this.lvPersonal.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.chCheck,
																						  this.chPersNr,
																						  this.chName,
																						  this.chAbteilung,
																						  this.chFunktion});
			this.lvPersonal.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPersonal.FullRowSelect = true;
			this.lvPersonal.GridLines = true;
			this.lvPersonal.HideSelection = false;
			this.lvPersonal.Location = new System.Drawing.Point(8, 48);
			this.lvPersonal.Name = "lvPersonal";
			this.lvPersonal.Protected = false;
			this.lvPersonal.Size = new System.Drawing.Size(360, 392);
			this.lvPersonal.TabIndex = 3;
			this.lvPersonal.UseCompatibleStateImageBehavior = false;
			this.lvPersonal.View = System.Windows.Forms.View.Details;
			this.lvPersonal.SelectedIndexChanged += new System.EventHandler(this.lvPersonal_SelectedIndexChanged);
			// 
			// chCheck
			// 
			this.chCheck.Text = "";
			this.chCheck.Width = 20;
			// 
			// chPersNr
			// 
			this.chPersNr.Text = "Nr.";
			this.chPersNr.Width = 55;
			// 
			// chName
			// 
			this.chName.Text = "Nachname";
			this.chName.Width = 120;
			// 
			// chAbteilung
			// 
			this.chAbteilung.Text = "Abteilung";
			this.chAbteilung.Width = 90;
			// 
			// chFunktion
			// 
			this.chFunktion.Text = "Funktion";
			this.chFunktion.Width = 90;
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(272, 448);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(96, 24);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// buJahresabschluss
			// 
			this.buJahresabschluss.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buJahresabschluss.Location = new System.Drawing.Point(88, 448);
			this.buJahresabschluss.Name = "buJahresabschluss";
			this.buJahresabschluss.Size = new System.Drawing.Size(176, 24);
			this.buJahresabschluss.TabIndex = 1;
			this.buJahresabschluss.Text = "Jahresabschluss durchführen";
			this.buJahresabschluss.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buJahresabschluss.Click += new System.EventHandler(this.buJahresabschluss_Click);
			// 
			// JahresabschlussDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(378, 479);
			this.Controls.Add(this.groupBox1);
			this.Name = "JahresabschlussDialog";
			this.Text = "Jahresabschluss";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
		#endregion
	}
}
