/*
 * A modal dialog lists the checked-box copies of the current technology and, when closed with OK,
 * overwrites each checked copy with the content of the current one. The constructor that takes a
 * technology fills the list without the master row and enables OK only while at least one row is
 * checked. On closing with OK the user must confirm, and the run stops if the edit check on the
 * current technology's assemblies returns any names. Each checked copy then gets its own
 * transaction. The copy is put in edit mode and skipped if its own assemblies are being edited.
 * Otherwise its positions are cleared, the current content is copied in, everything is saved and
 * logged, and the transaction is committed. Any exception rolls the transaction back. A protocol
 * text built along the way is shown in a log window at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using PPS.Planung.Technologien.Logging;

namespace PPS.Planung.Technologien {
	public class TechnologieKopienSynchroDialog : ZephirDialog {
		/// <summary>
		/// Aktuelle Technologie
		/// </summary>
		Technologie aktTechnologie;

		/// <summary>
		/// Datenbankverbindung
		/// </summary>
		DB_Connection dbConn;
		private System.ComponentModel.IContainer components;

		private TechnologieKopienListview lvTechnologiekopien;

		/// <summary>
		/// Builds only the controls; the list stays empty and no technology is set.
		/// </summary>
		public TechnologieKopienSynchroDialog()
		{
            InitializeComponent();
		}

		/// <summary>
		/// this() runs InitializeComponent first, so CheckBoxes is true and ShowStammTechnologie is
		/// false before Init and FillListview run. That adds the select-all menu entries and leaves
		/// out the master row.
		/// </summary>
		public TechnologieKopienSynchroDialog(Technologie technologie):this()
		{
			aktTechnologie = technologie;
			this.dbConn = User.Current.Datenbankverbindung;
			this.lvTechnologiekopien.Init();
			this.lvTechnologiekopien.FillListview(this.aktTechnologie);

			// No row is checked yet, so OK starts disabled.
			UpdateButtons();
		}
		/// <summary>
		/// Überprüft, ob Kopien synchronisiert werden sollen und startet ggf. die Synchronisation
		/// </summary>
		protected override void OnClosing(CancelEventArgs e) {
			// e.Cancel is never set here, so the dialog closes whatever the synchronization
			// outcome.
			base.OnClosing (e);

			//nur wenn OK gedrückt wurde, Baugruppen synchronisieren
			if (this.DialogResult != DialogResult.OK)
				return;

			//Fragen, ob synchronisiert werden soll
			Synchronisieren();
		}
		private void Synchronisieren() {
			if (MessageBox.Show(this, Sprachtools.Translate("Sollen die ausgewählten Kopien dieser Stammtechnologie als Baugruppen in anderen Technologien abgeglichen werden?" +
							"\r\nÄnderungen an den Kopien gehen dabei verloren."),
							Sprachtools.Translate("Synchronisation von Kopien"),
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question) == DialogResult.No) {
				// Answering No returns without any change; the dialog still closes with OK.
				return;
			}
            //Prüfen, ob Baugruppen der aktuellen Technologie in Bearbeitung sind
            string[] Bearbeiternamen = this.aktTechnologie.BaugruppenInEditMode(false, new int[0]);
            string strProtokoll = String.Empty;
            // Any non-empty result aborts the whole run, even one made only of null or empty
            // names, which are left out of the text.
            if (Bearbeiternamen.Length != 0)
            {
                strProtokoll = Sprachtools.Translate("Baugruppen werden zur Zeit bearbeitet. Synchronisation abgebrochen.\r\n\r\n");
                for (int i = 0; i < Bearbeiternamen.Length; i++) {
                    if (Bearbeiternamen[i] != null && Bearbeiternamen[i] != "")  
                        strProtokoll += Bearbeiternamen[i] + "\r\n";
                }
                using (EventLogWindow form = new EventLogWindow(strProtokoll))
                {
                    form.ShowDialog(this);
                }
                return;
            }
            //Liste der Baugruppen erstellen
            List<BaugruppenTechnologieEntry> Baugruppenliste = this.aktTechnologie.GetVerwandeBaugruppen();

            //alle in der Kopienliste ausgewählten Kopien synchronisieren
            foreach (ListViewItem item in this.lvTechnologiekopien.CheckedItems) {
                int KopienID = (int)item.Tag;
                //nicht mit der aktuellen Technologie selbst synchronisieren
                if (KopienID != this.aktTechnologie.ID) {
                    Technologie tech = null;
                    string NameDerTechKopie = null;
                    // Every path below ends this transaction: the skip path and the success path
                    // commit, and an exception rolls back.
                    this.dbConn.BeginTransaction();
                    try {
                        //Technologie laden
                        tech = new Technologie(KopienID);
                        foreach (BaugruppenTechnologieEntry EntryItem in Baugruppenliste) {
                            // The first matching entry supplies the name used in the protocol
                            // lines.
                            if (EntryItem.TechnologieID == tech.ID) {
                                // Stays null if the copy is not in the assembly list.
                                NameDerTechKopie = Sprachtools.Translate("{0} - {1} als Baugruppe in {2}", new object[] { tech.Nummer, tech.Bezeichnung, EntryItem.Pfad });
                                break;
                            }
                        }

                        // The copy is put in edit mode before its assemblies are checked.
                        tech.QueryEditmode();
                        //Bearbeiter der verwendeten Baugruppen ermitteln in dem die Klasse einfach den Editmode aller verwendeten Technologien querypt
                        Bearbeiternamen = tech.BaugruppenInEditMode(false, new int[0]);
                        if (Bearbeiternamen.Length != 0) {
                            strProtokoll += Sprachtools.Translate("Technologiekopie {0} wird zur Zeit bearbeitet. Synchronisation nicht vorgenommen.\r\n\r\n", new object[] { NameDerTechKopie });
                            for (int i = 0; i < Bearbeiternamen.Length; i++) {
                                if (Bearbeiternamen[i] != null && Bearbeiternamen[i] != "")
                                    strProtokoll += Bearbeiternamen[i] + "\r\n";
                            }
                            // Nothing was changed, so edit mode is left and the transaction begun
                            // above is closed before moving on to the next copy.
                            tech.LeaveEditmode();
                            this.dbConn.Commit();
                            continue;
                        }

                        //Technolgien bis runter auf den ersten Arbeitsgang löschen.
                        for (int i = tech.Positioncollection.Count - 1; i >= 0; i--) {
                            tech.Positioncollection.Remove(tech.Positioncollection[i]);
                        }
                        //Synchronisierung ausführen
                        this.aktTechnologie.TechnologieKopierenNach(tech);

                        tech.SetModified();
                        tech.Save();
                        tech.KurzBeschreibung.Save();
                        tech.LangBeschreibung.Save();
                        //Eintrag ins Changelog
                        History.SaveLogInfo("Synchronisation mit Stammtechnologie", tech, HistoryTables.Technologie);
                        tech.LeaveEditmode();
                        // The commit comes only after the saves and the history entry; an
                        // exception in any of them goes to the catch and rolls back.
                        this.dbConn.Commit();
                        strProtokoll += Sprachtools.Translate("Synchronisation von Technologiekopie {0} erfolgreich vorgenommen.\r\n\r\n", new object[] { NameDerTechKopie });

                    }
                    catch (Exception ex) {
                        // A null tech means the failure happened during loading, so an
                        // ID-based message is shown in place of the exception text.
                        strProtokoll += Sprachtools.Translate("Fehler beim Synchronisieren der Technologiekopie {0}.\r\nUrsache: {1}\r\nSynchronisation nicht vorgenommen.\r\n\r\n", new object[] { NameDerTechKopie, tech != null ? ex.Message : Sprachtools.Translate("Technologie konnte nicht geladen werden. ID: {0}", new object[] { KopienID }) });
                        // The loop goes on with the next checked copy, so one failure does not
                        // stop the others.
                        this.dbConn.Rollback();
                    }
                }
            }

            // Shown once after all copies, with success, skip and error lines in the order of the
            // checked items.
            using (EventLogWindow form = new EventLogWindow(strProtokoll))
            {
                form.ShowDialog(this);
            }
		}

		#region UI-Events
		private void UpdateButtons() {
			// OK is enabled only while at least one copy is checked.
			OkButton.Enabled = (lvTechnologiekopien.CheckedItems.Count > 0);
		}

		/// <summary>
		/// Runs on every check change, including each row changed by select-all or deselect-all.
		/// </summary>
		private void lvTechnologiekopien_ItemChecked(object sender, ItemCheckedEventArgs e) {
			UpdateButtons();
		}
		#endregion


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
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
			this.lvTechnologiekopien = new PPS.Planung.Technologien.TechnologieKopienListview();
			this.SuspendLayout();
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 327);
			this.buttonPanel.Size = new System.Drawing.Size(664, 40);
			// 
			// lvTechnologiekopien
			// 
			this.lvTechnologiekopien.AllowColumnReorder = true;
			this.lvTechnologiekopien.BackColor = System.Drawing.SystemColors.Window;
			this.lvTechnologiekopien.CheckBoxes = true;
			this.lvTechnologiekopien.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvTechnologiekopien.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvTechnologiekopien.FullRowSelect = true;
			this.lvTechnologiekopien.GridLines = true;
			this.lvTechnologiekopien.HideSelection = false;
			this.lvTechnologiekopien.Location = new System.Drawing.Point(0, 0);
			this.lvTechnologiekopien.Name = "lvTechnologiekopien";
			this.lvTechnologiekopien.Protected = false;
			this.lvTechnologiekopien.ShowStammTechnologie = false;
			this.lvTechnologiekopien.Size = new System.Drawing.Size(664, 367);
			this.lvTechnologiekopien.TabIndex = 1002;
			this.lvTechnologiekopien.UseCompatibleStateImageBehavior = false;
			this.lvTechnologiekopien.View = System.Windows.Forms.View.Details;
			this.lvTechnologiekopien.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvTechnologiekopien_ItemChecked);
			// 
			// TechnologieKopienSynchroDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(664, 367);
			this.Controls.Add(this.lvTechnologiekopien);
			this.Name = "TechnologieKopienSynchroDialog";
			this.Text = "Technologiekopien synchronisieren";
			this.Controls.SetChildIndex(this.lvTechnologiekopien, 0);
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
