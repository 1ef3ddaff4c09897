/*
 * Edits the balance sheet layout: a search panel with four trees (Aktiva, Passiva, Patrimonio,
 * Gruppe49) selects a Bilanzposition, and the details tab lists the Sachkonten assigned to it on
 * the current side and shows its number split into three level fields. Selecting a tree node runs
 * suchpanelTreeView_AfterSelect, which loads aktPosition and then calls MaskenLaden to fill the
 * account list and level fields. Each SachKonto stores its assignment in one of Bilanz1ID to
 * Bilanz4ID, chosen by ucSuchPanel.Seite, so adding, changing or removing an account saves the
 * account and not the position. Speichern rebuilds the position number from the level fields,
 * rejects a number already used in the same SKR, and rewrites the number inside the label. When
 * Extended is false, Bearbeiten closes the form with DialogResult.OK so the caller can read
 * AusgewähltePosition.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;
using CallaTia;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace FiBuModul.AuswertungsAufbau.Bilanz {
	/// <summary>
	/// Stellt das Bearbeitungsformular des Bilanzaufbau dar.
	/// </summary>
	public class BilanzaufbauFormular : ZephirBaseForm3 {
		/// <summary>
		/// Die aktuell ausgewählte Bilanzposition.
		/// </summary>
		private Bilanzposition aktPosition = null;
		/// <summary>
		/// Node that was selected just before the current selection, captured by
		/// TreeViewAktiva_BeforeSelect; AfterSelect uses it to refresh that node's text after a
		/// save changed the label.
		/// </summary>
		private TreeNode oldNode = null;
		/// <summary>
		/// Label of aktPosition before Speichern replaced the number in it; a node whose text still
		/// equals this value is given the new label on the next selection.
		/// </summary>
		private string oldBezeichnung = null;

		private System.ComponentModel.IContainer components;
		private BilanzaufbauSuchPanel ucSuchPanel;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
        private System.Windows.Forms.TabPage tabKonten;
        private FocusableGroupBox fgbKonten;
		private WindowsControlLibrary.SpecialControls.EditableListView lvKonten;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// The three level fields: itb1 is protected and read-only from the designer, so only itb2
		/// and itb3 can be edited, and MaskenLaden decides per number which of them is locked.
		/// </summary>
		private IntegerTextBox itb1;
		private IntegerTextBox itb2;
		private IntegerTextBox itb3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="User">Der aktuelle Benutzer.</param>
		public BilanzaufbauFormular(User User) : this(User, false, BilanzSeite.Aktiva) { }
		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="User">Der aktuelle Benutzer.</param>
		/// <param name="Suche">Gibt an, ob ein Dialog für die Suche angezeigt werden soll.</param>
		public BilanzaufbauFormular(User User, bool Suche, BilanzSeite Seite) : base(User, LizenzTyp.Buchhaltung, "20") {
			this.user = User;
			this.dbConn = user.Datenbankverbindung;

			// The controls must exist before InitZephirBaseClass receives ucSuchPanel and
			// tcFormular.
			InitializeComponent();

			InitZephirBaseClass(ucSuchPanel, tcFormular, Suche);

			// Without a current user the constructor stops here, so the side is not set, no
			// buttons are hidden or removed and no tree events are attached.
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) return;

			ucSuchPanel.Seite = Seite;

			// Löschen und Gruppenbearbeitung ggf. entfernen
			if (Suche) {
				this.tcFormular.Visible = false;
				this.tsBearbeiten.Visible = false;
				this.tsLöschen.Visible = false;
			}

			// These buttons are only taken off the toolbar; Speichern and Verwerfen still check
			// their Enabled values, which UpdateButtons keeps setting.
			this.toolStripBase.Items.Remove(this.tsSpeichern);
			this.toolStripBase.Items.Remove(this.tsVerwerfen);
			this.toolStripBase.Items.Remove(this.tsKopieren);
			this.toolStripBase.Items.Remove(this.tsDrucken);
			this.buErweitern.Visible = false;

			// Runs before the tree handlers below are attached, so any selection made while the
			// trees are filled does not reach this form's handlers.
			ucSuchPanel.SucheBeginnen();

			// BeforeSelect is hooked on every tree, so oldNode is captured for selections made
			// in any of them.
			this.ucSuchPanel.TreeViewAktiva.BeforeSelect += new TreeViewCancelEventHandler(this.TreeViewAktiva_BeforeSelect);
			this.ucSuchPanel.TreeViewPassiva.BeforeSelect += new TreeViewCancelEventHandler(this.TreeViewAktiva_BeforeSelect);
			this.ucSuchPanel.TreeViewPatrimonio.BeforeSelect += new TreeViewCancelEventHandler(this.TreeViewAktiva_BeforeSelect);
			this.ucSuchPanel.TreeViewGruppe49.BeforeSelect += new TreeViewCancelEventHandler(this.TreeViewAktiva_BeforeSelect);
			this.ucSuchPanel.TreeViewAktiva.AfterSelect += new TreeViewEventHandler(this.suchpanelTreeView_AfterSelect);
			this.ucSuchPanel.TreeViewAktiva.DoubleClick += new System.EventHandler(this.suchpanelTreeView_DoubleClick);
			this.ucSuchPanel.TreeViewPassiva.AfterSelect += new TreeViewEventHandler(this.suchpanelTreeView_AfterSelect);
			this.ucSuchPanel.TreeViewPassiva.DoubleClick += new System.EventHandler(this.suchpanelTreeView_DoubleClick);
			this.ucSuchPanel.TreeViewPatrimonio.AfterSelect += new TreeViewEventHandler(this.suchpanelTreeView_AfterSelect);
			this.ucSuchPanel.TreeViewPatrimonio.DoubleClick += new System.EventHandler(this.suchpanelTreeView_DoubleClick);
			this.ucSuchPanel.TreeViewGruppe49.AfterSelect += new TreeViewEventHandler(this.suchpanelTreeView_AfterSelect);
			this.ucSuchPanel.TreeViewGruppe49.DoubleClick += new System.EventHandler(this.suchpanelTreeView_DoubleClick);
			löschenPassthrough = true;

			// Installs the change handlers on the details tab before the form leaves edit mode, so
			// later edits in these controls are reported to the base form.
			base.ChangedHandlerInstallieren(this.tcFormular);
			this.Editiermodus(false);
		}

		#region Überschriebene Properties
		/// <summary>
		/// Der der Maske zugeordnete Datensatz.
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz {
			get { return aktPosition; }
		}
		/// <summary>
		/// Diese Eigenschaft gibt immer Null zurück, da das Suchpanel nicht enthalten ist.
		/// </summary>
		public override ZephirListView ActiveListView {
			get { return null; }
		}
		#endregion

		#region Eigenschaften
		/// <summary>
		/// Die ausgewählte Bilanzposition.
		/// </summary>
		public Bilanzposition AusgewähltePosition {
			get { return aktPosition; }
		}
		#endregion

		#region Aktionen
		/// <summary>
		/// Schaltet den Bearbeiten-Modus ein.
		/// </summary>
		protected override void Bearbeiten() {
			// With no position selected (for example the root node), editing does nothing.
			if (Datensatz == null) return;

			// When Extended is false the form acts as a picker: the selected position is returned
			// by closing with OK.
			if (!this.Extended) {
				DialogResult = DialogResult.OK;
				Close();
			}
			else {
			try {
				// The masks are reloaded only when QueryEditmode returns true; edit mode and the
				// label edit of the selected node then start in that order.
				if (aktPosition.QueryEditmode()) this.MaskenLaden();
				this.Editiermodus(true);
				this.ucSuchPanel.ActiveTreeView.SelectedNode.BeginEdit();
			}
			catch (System.ApplicationException e) {
				ZephirEvents.Notification(e);
			}
		}
		}
		/// <summary>
		/// Meldet, dass kein passendes Druckformular vorhanden ist.
		/// </summary>
		protected override void Drucken() {
			MessageBox.Show(this, Sprachtools.Translate("Es wurde leider kein passendes Formular gefunden.\nBitte wenden Sie sich an Ihren Fachhändler."), Sprachtools.Translate("Hilfe"), MessageBoxButtons.OK);
			return;
		}
		/// <summary>
		/// Bearbeiten der selektierten Bilanzkonto-Zuordnung.
		/// </summary>
		private void KontoBearbeiten() {
			// A row without a Tag carries no SachkontoID, so it cannot be edited.
			if (lvKonten.SelectedItems.Count == 0 || lvKonten.SelectedItems[0].Tag == null) return;

			try {
				// The Tag holds the SachkontoID written by UpdateKontenListView.
				int kontoID = (int) lvKonten.SelectedItems[0].Tag;

				SachKonto ausgewählt = new SachKonto(kontoID);

				ListViewItem zeile;

				// The account dialog opens preselected on the current row's account number, and
				// its result replaces ausgewählt only when the user confirms with OK.
				using (SachKontoFormular dialog = new SachKontoFormular(User.Current, true, ausgewählt.KontoNr.ToString())) {
					if (DialogResult.OK == dialog.ShowDialog(this)) {
						ausgewählt = dialog.AusgewähltesSachKonto;

						// Picking the same account again changes nothing; only a different account
						// is assigned to aktPosition, and the account of the edited row itself is
						// not touched here.
						if (ausgewählt != null && ausgewählt.ID != kontoID) {
							// Sachkontozuordnung in diese Bilanzposition prüfen
							switch (ucSuchPanel.Seite) {
								case BilanzSeite.Aktiva :
									// A value above zero means the account already belongs to a
									// position; if that is another position the user must confirm
									// the move, showing that position's full path.
									if (ausgewählt.Bilanz1ID > 0 && ausgewählt.Bilanz1ID != aktPosition.ID) {
										if (MessageBox.Show(this, Sprachtools.Translate("Das Konto ist bereits der Bilanzposition \"{0}\" zugeordnet.\nMöchten Sie diese Zuordnung ändern?",
											Bilanzposition.FullPath(User.Current, ausgewählt.Bilanz1ID)), Sprachtools.Translate("Zuordnung vorhanden"), MessageBoxButtons.YesNo) == DialogResult.Yes) {
											// The finally leaves edit mode on the account even
											// when Save throws; the exception then reaches the
											// outer catch and is shown as a notification.
											try {
												ausgewählt.TryQueryEditmode();
												ausgewählt.Bilanz1ID = aktPosition.ID;
												ausgewählt.Save();
											} finally {
												ausgewählt.LeaveEditmode();
											}
										}
									}
									else if (ausgewählt.Bilanz1ID != aktPosition.ID) {
										try {
											ausgewählt.TryQueryEditmode();
											ausgewählt.Bilanz1ID = aktPosition.ID;
											ausgewählt.Save();
										} finally {
											ausgewählt.LeaveEditmode();
										}
									}
									break;
								case BilanzSeite.Passiva:
									if (ausgewählt.Bilanz2ID > 0 && ausgewählt.Bilanz2ID != aktPosition.ID) {
										if (MessageBox.Show(this, Sprachtools.Translate("Das Konto ist bereits der Bilanzposition \"{0}\" zugeordnet.\nMöchten Sie diese Zuordnung ändern?", 
											Bilanzposition.FullPath(User.Current, ausgewählt.Bilanz2ID)), Sprachtools.Translate("Zuordnung vorhanden"), MessageBoxButtons.YesNo) == DialogResult.Yes) {
											try {
												ausgewählt.TryQueryEditmode();
												ausgewählt.Bilanz2ID = aktPosition.ID;
												ausgewählt.Save();
											} finally {
												ausgewählt.LeaveEditmode();
											}
										}
									}
									else if (ausgewählt.Bilanz2ID != aktPosition.ID) {
										try {
											ausgewählt.TryQueryEditmode();
											ausgewählt.Bilanz2ID = aktPosition.ID;
											ausgewählt.Save();
										} finally {
											ausgewählt.LeaveEditmode();
										}
									}
									break;
								case BilanzSeite.Patrimonio:
									if (ausgewählt.Bilanz3ID > 0 && ausgewählt.Bilanz3ID != aktPosition.ID) {
										if (MessageBox.Show(this, Sprachtools.Translate("Das Konto ist bereits der Bilanzposition \"{0}\" zugeordnet.\nMöchten Sie diese Zuordnung ändern?",
											Bilanzposition.FullPath(User.Current, ausgewählt.Bilanz3ID)), Sprachtools.Translate("Zuordnung vorhanden"), MessageBoxButtons.YesNo) == DialogResult.Yes) {
											try {
												ausgewählt.TryQueryEditmode();
												ausgewählt.Bilanz3ID = aktPosition.ID;
												ausgewählt.Save();
											} finally {
												ausgewählt.LeaveEditmode();
											}
										}
									}
									else if (ausgewählt.Bilanz3ID != aktPosition.ID) {
										try {
											ausgewählt.TryQueryEditmode();
											ausgewählt.Bilanz3ID = aktPosition.ID;
											ausgewählt.Save();
										} finally {
											ausgewählt.LeaveEditmode();
										}
									}
									break;
								default:
									if (ausgewählt.Bilanz4ID > 0 && ausgewählt.Bilanz4ID != aktPosition.ID) {
										if (MessageBox.Show(this, Sprachtools.Translate("Das Konto ist bereits der Bilanzposition \"{0}\" zugeordnet.\nMöchten Sie diese Zuordnung ändern?",
											Bilanzposition.FullPath(User.Current, ausgewählt.Bilanz4ID)), Sprachtools.Translate("Zuordnung vorhanden"), MessageBoxButtons.YesNo) == DialogResult.Yes) {
											try {
												ausgewählt.TryQueryEditmode();
												ausgewählt.Bilanz4ID = aktPosition.ID;
												ausgewählt.Save();
											} finally {
												ausgewählt.LeaveEditmode();
											}
										}
									}
									else if (ausgewählt.Bilanz4ID != aktPosition.ID) {
										try {
											ausgewählt.TryQueryEditmode();
											ausgewählt.Bilanz4ID = aktPosition.ID;
											ausgewählt.Save();
										} finally {
											ausgewählt.LeaveEditmode();
										}
									}
									break;
							}
						}

						// Neue gewählte ID verwenden, wenn was geändert wurde
						if (ausgewählt != null)
							kontoID = ausgewählt.ID;
					}
				}

				// Reloading rebuilds the account list from the database, which is why the row has
				// to be found again by its Tag before it can be selected.
				this.MaskenLaden();

				zeile = lvKonten.FindByTag(kontoID);
				if (zeile != null)
					zeile.Selected = true;
			} catch (Exception ex) {
				ZephirEvents.Notification(ex);
			}
		}
		/// <summary>
		/// Entfernt ein Konto aus der selektierten Bilanzposition.
		/// </summary>
		private void KontoEntfernen() {
			// The confirmation comes before the try, so a declined question only refreshes the
			// buttons.
			DialogResult result = MessageBox.Show(this, Sprachtools.Translate("Möchten Sie dieses Konto wirklich aus der Bilanzposition löschen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo);
			try {
				if (result == DialogResult.Yes) {
					// Uses the first selected row; its Tag is the SachkontoID of the account to
					// detach.
					SachKonto ausgewählt = new SachKonto((int) lvKonten.SelectedItems[0].Tag);

					// Setting the side's field to 0 marks the account as unassigned on this side;
					// the other sides keep their assignments.
					switch (ucSuchPanel.Seite) {
						case BilanzSeite.Aktiva :
							ausgewählt.Bilanz1ID = 0;
							break;
						case BilanzSeite.Passiva :
							ausgewählt.Bilanz2ID = 0;
							break;
						case BilanzSeite.Patrimonio :
							ausgewählt.Bilanz3ID = 0;
							break;
						default :
							ausgewählt.Bilanz4ID = 0;
							break;
					}
					try {
						ausgewählt.TryQueryEditmode();
						// The row is taken out of the list by the account ID before the account is
						// saved, so the list is updated without reloading.
						lvKonten.DeleteItem(ausgewählt.ID);
						ausgewählt.Save();
					} finally {
						ausgewählt.LeaveEditmode();
					}
				}
				// Runs whether or not the user confirmed, so the delete button reflects the
				// current list selection.
				this.UpdateButtons();
			} catch (System.Exception ex) {
				ZephirEvents.Notification(ex);
			}
		}
		/// <summary>
		/// Hinzufügen eines Kontos zur selektierten Bilanzposition über ein Dialogfenster.
		/// </summary>
		private void KontoHinzufügen() {
			try {
				using (SachKontoFormular dialog = new SachKontoFormular(User.Current, true)) {
					if (dialog.ShowDialog(this) == DialogResult.OK) {
						// Unlike KontoBearbeiten, adding does not compare against a previously
						// selected account; every confirmed choice is assigned to aktPosition.
						SachKonto ausgewählt = dialog.AusgewähltesSachKonto;

						// Sachkontozuordnung in diese Bilanzposition prüfen
						switch (ucSuchPanel.Seite) {
							case BilanzSeite.Aktiva :
								// Same rule as in KontoBearbeiten: an account assigned to a
								// different position needs confirmation, shown with that
								// position's full path.
								if (ausgewählt.Bilanz1ID > 0 && ausgewählt.Bilanz1ID != aktPosition.ID) {
									if (MessageBox.Show(this, Sprachtools.Translate("Das Konto ist bereits der Bilanzposition \"{0}\" zugeordnet.\nMöchten Sie diese Zuordnung ändern?", 
										Bilanzposition.FullPath(User.Current, ausgewählt.Bilanz1ID)), Sprachtools.Translate("Zuordnung vorhanden"), MessageBoxButtons.YesNo) == DialogResult.Yes) {
										try {
											ausgewählt.TryQueryEditmode();
											ausgewählt.Bilanz1ID = aktPosition.ID;
											ausgewählt.Save();
										} finally {
											ausgewählt.LeaveEditmode();
										}
									}
								}
								else {
									try {
										ausgewählt.TryQueryEditmode();
										ausgewählt.Bilanz1ID = aktPosition.ID;
										ausgewählt.Save();
									} finally {
										ausgewählt.LeaveEditmode();
									}
								}
								break;
							case BilanzSeite.Passiva :
								if (ausgewählt.Bilanz2ID > 0 && ausgewählt.Bilanz2ID != aktPosition.ID) {
									if (MessageBox.Show(this, Sprachtools.Translate("Das Konto ist bereits der Bilanzposition \"{0}\" zugeordnet.\nMöchten Sie diese Zuordnung ändern?", 
										Bilanzposition.FullPath(User.Current, ausgewählt.Bilanz2ID)), Sprachtools.Translate("Zuordnung vorhanden"), MessageBoxButtons.YesNo) == DialogResult.Yes) {
										try {
											ausgewählt.TryQueryEditmode();
											ausgewählt.Bilanz2ID = aktPosition.ID;
											ausgewählt.Save();
										} finally {
											ausgewählt.LeaveEditmode();
										}
									}
								}
								else {
									try {
										ausgewählt.TryQueryEditmode();
										ausgewählt.Bilanz2ID = aktPosition.ID;
										ausgewählt.Save();
									} finally {
										ausgewählt.LeaveEditmode();
									}
								}
								break;
							case BilanzSeite.Patrimonio :
								if (ausgewählt.Bilanz3ID > 0 && ausgewählt.Bilanz3ID != aktPosition.ID) {
									if (MessageBox.Show(this, Sprachtools.Translate("Das Konto ist bereits der Bilanzposition \"{0}\" zugeordnet.\nMöchten Sie diese Zuordnung ändern?", 
										Bilanzposition.FullPath(User.Current, ausgewählt.Bilanz3ID)), Sprachtools.Translate("Zuordnung vorhanden"), MessageBoxButtons.YesNo) == DialogResult.Yes) {
										try {
											ausgewählt.TryQueryEditmode();
											ausgewählt.Bilanz3ID = aktPosition.ID;
											ausgewählt.Save();
										} finally {
											ausgewählt.LeaveEditmode();
										}
									}
								}
								else {
									try {
										ausgewählt.TryQueryEditmode();
										ausgewählt.Bilanz3ID = aktPosition.ID;
										ausgewählt.Save();
									} finally {
										ausgewählt.LeaveEditmode();
									}
								}
								break;
							default :
								if (ausgewählt.Bilanz4ID > 0 && ausgewählt.Bilanz4ID != aktPosition.ID) {
									if (MessageBox.Show(this, Sprachtools.Translate("Das Konto ist bereits der Bilanzposition \"{0}\" zugeordnet.\nMöchten Sie diese Zuordnung ändern?", 
										Bilanzposition.FullPath(User.Current, ausgewählt.Bilanz4ID)), Sprachtools.Translate("Zuordnung vorhanden"), MessageBoxButtons.YesNo) == DialogResult.Yes) {
										try {
											ausgewählt.TryQueryEditmode();
											ausgewählt.Bilanz4ID = aktPosition.ID;
											ausgewählt.Save();
										} finally {
											ausgewählt.LeaveEditmode();
										}
									}
								}
								else {
									try {
										ausgewählt.TryQueryEditmode();
										ausgewählt.Bilanz4ID = aktPosition.ID;
										ausgewählt.Save();
									} finally {
										ausgewählt.LeaveEditmode();
									}
								}
								break;

						}
					}
				}

				// Runs after the dialog closes, whether or not OK was pressed, so the list always
				// shows the database state.
				this.MaskenLaden();
			} catch (Exception ex) {
				ZephirEvents.Notification(ex);
			}
		}
		protected override void Kopieren() {
		}
		/// <summary>
		/// Löschen der aktuellen Bilanzposition.
		/// </summary>
		protected override void Löschen() {
			// The button state is checked as well, so keyboard shortcuts cannot delete the root
			// node, for which UpdateButtons disables the button.
			if (!tsLöschen.Enabled || aktPosition == null) return;

			try {
				// Removes the selected node from the active tree; the masks and buttons are then
				// refreshed.
				ucSuchPanel.ActiveTreeView.DeleteSelected();
				this.MaskenLaden();
				this.UpdateButtons();
				return;
			}
			catch (System.Exception e) {
				ZephirEvents.Notification(e);
				return;
			}
			finally {
				// The finally runs after both returns, so the position leaves edit mode whether
				// deleting succeeded or failed.
				if (aktPosition != null) {
					aktPosition.LeaveEditmode();
				}
			}
		}
		/// <summary>
		/// Die Masken laden.
		/// </summary>
		protected override void MaskenLaden() {
			// For the root or no selection the details are cleared and the list and buttons are
			// not refreshed here.
			if (aktPosition == null) {
				this.LeereMaskeLaden(this.tcFormular);
                return;
            }

			UpdateButtons();
			UpdateKontenListView();

			int pos = aktPosition.Nummer;
			string strNum = pos.ToString();

			// With the Kolumbien chart the level fields are cut from the decimal digits of Nummer:
			// 1203 gives itb1=1, itb2=2 (locked) and itb3=3 (editable); 12 gives itb1=1, itb2=2
			// (editable) and itb3 empty and locked; 5 gives only itb1=5.
			if (FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().SKRKolumbienEingestellt) {
				if (strNum.Length >= 1)
					itb1.Value = Convert.ToInt32(strNum.Substring(0, 1));
				else
					itb1.Text = "";

				if (strNum.Length >= 2) {
					itb2.Value = Convert.ToInt32(strNum.Substring(1,1));
					// Only a four-digit number locks itb2, so on such a number only the last two
					// digits can change; a two- or three-digit number leaves itb2 editable.
					itb2.ProtectedSperre = (strNum.Length == 4);
				}
				else {
					itb2.Text = "";
					itb2.ProtectedSperre = true;
				}

				if (strNum.Length >= 4) {
					// Substring(2, 2) reads the third and fourth digits as one value, so "03"
					// becomes 3 and is shown without the leading zero.
					itb3.Value = Convert.ToInt32(strNum.Substring(2, 2));
					itb3.ProtectedSperre = false;
				}
				else {
					itb3.Text = "";
					itb3.ProtectedSperre = true;
				}
			}
			else {
				// For other charts the stored group IDs are shown directly, without looking at
				// Nummer.
				itb1.Value = aktPosition.GruppeID1;
				itb2.Value = aktPosition.GruppeID2;
				itb3.Value = aktPosition.GruppeID3;
			}
		}
		/// <summary>
		/// Neue Bilanzzeile hinzufügen.
		/// </summary>
		protected override void Neu() {
			// Speicherabfrage is asked first, so pending changes are handled before a new node is
			// added.
			if (!this.tsNeu.Enabled || !this.Speicherabfrage()) return;

			try {
				// In edit mode with an account row selected, "new" adds an account to the position
				// instead of creating a new position.
				if (lvKonten.SelectedItems.Count > 0 && editiermodus) {
					KontoHinzufügen();
					return;
				}
				// Edit mode is left before the child node is inserted, so the new node starts
				// outside the edit mode of the previous position.
				this.Editiermodus(false);
				this.BearbeitenVerlassen(true);
				ucSuchPanel.ActiveTreeView.InsertChildNode();
				DatensatzWurdeVerändert(null, null); // VORSICHT hier muß die Datensatzverwaltung aktiviert werden, sonst passiert nichts
			}
			catch (System.ApplicationException e) {
				ZephirEvents.Notification(e);
				return;
			}
		}
		protected override void Schnelldrucken() { return; }
		/// <summary>
		/// Speichert die Bilanzposition in der Datenbank.
		/// </summary>
		/// <returns>Gibt an, ob das Speichern erfolgreich war.</returns>
		protected override bool Speichern() {
			// This guard is outside the try, so an early return here does not call LeaveEditmode.
			if (!tsSpeichern.Enabled || !ValidateAllControls(this)) return false;

			try {
				// The number is only recomputed when itb2 or itb3 is not protected; otherwise only
				// the position itself is saved.
				if (!itb2.Protected || !itb3.Protected) {
					// Nummer aus den 3 Gruppen errechnen
					int pos;
					string nummerstring, position;

					// A four-digit number is rebuilt as thousands, hundreds and a two-digit tail:
					// itb1=1, itb2=2, itb3=7 gives 1207, and "(03)" in the label becomes "(07)"
					// because of the D2 format.
					if (aktPosition.Nummer.ToString().Length == 4) {
						pos = itb1.Value * 1000 + itb2.Value * 100 + itb3.Value;
						nummerstring = "(" + aktPosition.Nummer.ToString().Substring(2,2) + ")";
						position = "(" + itb3.Value.ToString("D2") + ")";
					}
					else {
						// Shorter numbers are rebuilt from two digits: itb1=1, itb2=5 gives 15,
						// and "(12)" in the label becomes "(15)".
						pos = itb1.Value * 10 + itb2.Value;
						nummerstring = "(" + aktPosition.Nummer.ToString() + ")";
						position = "(" + pos.ToString() + ")";
					}

					// A duplicate is only looked up when the number changes and only within the
					// position's SKRNummer; a non-null scalar means another row already uses it.
					if (pos != aktPosition.Nummer && dbConn.getScalar("SELECT Nummer FROM bilanzaufbau WHERE Nummer=" + pos.ToString() + " AND SKRNummer=" + aktPosition.SKRNummer.ToString()) != null) {
						MessageBox.Show(this, Sprachtools.Translate("Diese Nummer ist bereits vergeben.\rWählen Sie bitte eine Andere aus."), Sprachtools.S_Achtung, MessageBoxButtons.OK);
						// This return is inside the try, so the finally still releases edit mode.
						return false;
					}
					// Saved before the label is changed so that AfterSelect can later recognise
					// the tree node still showing the old text.
					oldBezeichnung = aktPosition.Bezeichnung;
					// Replace only changes the label where the old number appears in parentheses;
					// a label without it keeps its text while Nummer still changes.
					aktPosition.Bezeichnung = aktPosition.Bezeichnung.Replace(nummerstring, position);
					aktPosition.Nummer = pos;
					// The level fields hold what MaskenLaden put there: the Kolumbien chart's digits
					// of GruppeID0 to GruppeID2, otherwise GruppeID1 to GruppeID3.
					if (FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().SKRKolumbienEingestellt) {
						aktPosition.GruppeID1 = itb2.Value;
						aktPosition.GruppeID2 = itb3.Value;
					}
					else {
						aktPosition.GruppeID1 = itb1.Value;
						aktPosition.GruppeID2 = itb2.Value;
						aktPosition.GruppeID3 = itb3.Value;
					}
				}

				aktPosition.Save();
				this.BearbeitenVerlassen(true);
			} catch (System.Exception ex) {
				ZephirEvents.Notification(ex);
				return false;
			} finally {
				// Runs after a successful save, a failed one and the duplicate-number return
				// alike.
				aktPosition.LeaveEditmode();
			}

			return true;
		}
		/// <summary>
		/// Schaltet das Aktivieren/Deaktivieren der ToolbarButtons wenn nötig.
		/// </summary>
		protected override void UpdateButtons() {
			// A new position can always be added; delete is blocked for the root, and edit needs a
			// selected position.
			this.tsNeu.Enabled = true;
			this.tsBearbeiten.Enabled = aktPosition != null;
			this.tsLöschen.Enabled = aktPosition != null && !ucSuchPanel.WurzelSelektiert;
			this.tsKopieren.Enabled = false;
			if (aktPosition != null) {
				this.tsKopieren.Enabled = true;
				// Save and discard are only available for a position that is new or has changes.
				this.tsVerwerfen.Enabled = aktPosition.Modified || aktPosition.IsNew;
				this.tsSpeichern.Enabled = aktPosition.Modified || aktPosition.IsNew;
				this.tsBearbeiten.Enabled = !editiermodus;

				// In edit mode with an account row selected the buttons apply to the account:
				// delete needs a row with an ID, and edit and copy are turned off.
				if (editiermodus && lvKonten.SelectedItems.Count > 0) {
					this.tsKopieren.Enabled = false;
					this.tsLöschen.Enabled = lvKonten.SelectedItems[0].Tag != null;
					this.tsBearbeiten.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Aktualisiert die Liste der zugeordneten Konten.
		/// </summary>
		private void UpdateKontenListView() {
			try {
				// The list is cleared first, so a failed query leaves it empty.
				lvKonten.Empty();

				// Liste mit zugeordneten Konten laden
				ZephirDataTable dt = new ZephirDataTable(user.Datenbankverbindung, string.Format("SELECT SachkontoID,Nummer,aBezeichnung FROM sachkonto WHERE SKRNummer={0} AND Bilanz{1}={2} AND SubSachKontoID IS NULL ORDER BY Nummer",
					FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().SKR.ID, (int) ucSuchPanel.Seite + 1, this.aktPosition.ID));
                dt.First();
				while (!dt.EOF) {
					// The item is created with one empty string per column so the SubItems indices
					// for Nummer and Bezeichnung exist before their text is set.
					ListViewItem item = new ListViewItem(new string[lvKonten.Columns.Count]);
					// The SachkontoID in the Tag is what KontoBearbeiten, KontoEntfernen and
					// FindByTag later rely on.
					item.Tag = dt.GetInt32("SachkontoID");
					lvKonten.Items.Add(item);
					item.SubItems[chNummer.Index].Text = dt.GetString("Nummer");
					item.SubItems[chBezeichnung.Index].Text = dt.GetString("aBezeichnung");
					dt.Next();
				}
			} catch (System.ApplicationException ex) {
				ZephirEvents.Notification(ex);
			}
		}
		/// <summary>
		/// Die Änderungen verwerfen und den Bearbeitungsmodus beenden.
		/// </summary>
		protected override void Verwerfen() {
			if (!tsVerwerfen.Enabled) return;
			
			try {
					// Reject restores the position; leaving edit mode comes before the reload so
					// the masks show the restored values.
					aktPosition.Reject();

				this.Editiermodus(false);

				this.MaskenLaden();
			} catch (System.ApplicationException e) {
				ZephirEvents.Notification(e);
			}
		}

		private void lvKonten_ItemBearbeiten(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e) {
			// The action is refused only when the form is not in edit mode and the user has no
			// edit permission; either one alone is enough.
			if (!editiermodus && !PermSet.Edit) return;
			KontoBearbeiten();
		}
		private void lvKonten_ItemHinzufügen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e) {
			if (!editiermodus && !PermSet.Edit) return;
			KontoHinzufügen();
		}
		private void lvKonten_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e) {
			if (!editiermodus && !PermSet.Edit) return;
			KontoEntfernen();
		}
		private void lvKonten_SelectedIndexChanged(object sender, System.EventArgs e) {
			this.UpdateButtons();
		}

		private void suchpanelTreeView_AfterSelect(object sender, TreeViewEventArgs e) {
			// If the save question is declined, aktPosition stays as it was, but the masks are
			// still reloaded at the end.
			if (Speicherabfrage()) {
				// The previous position leaves edit mode before aktPosition is replaced.
				if (aktPosition != null)
					aktPosition.LeaveEditmode();

				// Selektiertes Node neu laden falls sich der Knotentext geändert hat - dann wird es leer in der Maske angezeigt
				if (oldNode != null && oldNode.Text == oldBezeichnung)
					oldNode.Text = aktPosition.Bezeichnung;

				// A node with Tag 0 is the root; it and an empty selection both clear aktPosition.
				if (ucSuchPanel.ActiveTreeView.SelectedNode == null || (int) ucSuchPanel.ActiveTreeView.SelectedNode.Tag == 0) {
					// Root-Node ausgewählt
					aktPosition = null;
				}
				else {
					// A fresh Bilanzposition is loaded from the ID in the node's Tag, so the masks
					// show the stored state.
					aktPosition = new Bilanzposition(user, (int) ucSuchPanel.ActiveTreeView.SelectedNode.Tag);
					this.Editiermodus(false);
				}
			}
			this.MaskenLaden();
		}
		private void suchpanelTreeView_DoubleClick(object sender, System.EventArgs e) {
			this.Bearbeiten();
		}
		private void TreeViewAktiva_BeforeSelect(object sender, TreeViewCancelEventArgs e) {
			// Captures the node selected in the sending tree before the selection moves; shared by
			// all four trees.
			oldNode = (sender as TreeView).SelectedNode;
		}

		private void ucSuchPanel_SelectedNodeChanged(object sender, EventArgs e) {
			this.UpdateButtons();
		}

		#endregion

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// The designer components are only disposed on an explicit Dispose, not from the
			// finalizer.
			if(disposing) if (components != null) components.Dispose();
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BilanzaufbauFormular));
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabKonten = new System.Windows.Forms.TabPage();
			this.fgbKonten = new WindowsControlLibrary.FocusableGroupBox();
			this.lvKonten = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.itb3 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.itb2 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.itb1 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.ucSuchPanel = new FiBuModul.AuswertungsAufbau.Bilanz.BilanzaufbauSuchPanel();
			this.panelDetails.SuspendLayout();
			this.splitterDetails.SuspendLayout();
			this.buttonpanel.SuspendLayout();
			this.tcFormular.SuspendLayout();
			this.tabKonten.SuspendLayout();
			this.fgbKonten.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelDetails
			// 
			this.panelDetails.Controls.Add(this.tcFormular);
			this.panelDetails.Location = new System.Drawing.Point(327, 45);
			this.panelDetails.Size = new System.Drawing.Size(591, 447);
			// 
			// splitterDetails
			// 
			this.splitterDetails.Location = new System.Drawing.Point(306, 45);
			this.splitterDetails.MinExtra = 306;
			this.splitterDetails.MinSize = 591;
			this.splitterDetails.Size = new System.Drawing.Size(21, 447);
			// 
			// buttonD
			// 
			this.buttonD.Location = new System.Drawing.Point(0, 415);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(226, 6);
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
			this.buErweitern.Location = new System.Drawing.Point(307, 6);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(136, 6);
			// 
			// buttonpanel
			// 
			this.buttonpanel.Location = new System.Drawing.Point(0, 455);
			this.buttonpanel.Size = new System.Drawing.Size(306, 37);
			// 
			// tcFormular
			// 
			this.tcFormular.ControlGuid = new System.Guid("caa32672-2b9c-46ad-b340-f5d0e685c44f");
			this.tcFormular.Controls.Add(this.tabKonten);
			this.tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcFormular.Location = new System.Drawing.Point(0, 0);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(591, 447);
			this.tcFormular.TabIndex = 79;
			// 
			// tabKonten
			// 
			this.tabKonten.Controls.Add(this.fgbKonten);
			this.tabKonten.Controls.Add(this.panel1);
			this.tabKonten.Location = new System.Drawing.Point(4, 24);
			this.tabKonten.Name = "tabKonten";
			this.tabKonten.Size = new System.Drawing.Size(583, 419);
			this.tabKonten.TabIndex = 1;
			this.tabKonten.Text = "Konten";
			// 
			// fgbKonten
			// 
			this.fgbKonten.Controls.Add(this.lvKonten);
			this.fgbKonten.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fgbKonten.ForeColor = System.Drawing.Color.Black;
			this.fgbKonten.Location = new System.Drawing.Point(0, 0);
			this.fgbKonten.Name = "fgbKonten";
			this.fgbKonten.Padding = new System.Windows.Forms.Padding(8);
			this.fgbKonten.Size = new System.Drawing.Size(583, 355);
			this.fgbKonten.TabIndex = 0;
			this.fgbKonten.TabStop = false;
			// 
			// lvKonten
			// 
			this.lvKonten.AllowColumnReorder = true;
			this.lvKonten.BackColor = System.Drawing.SystemColors.Window;
			this.lvKonten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung});
			this.lvKonten.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvKonten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvKonten.FullRowSelect = true;
			this.lvKonten.GridLines = true;
			this.lvKonten.HideSelection = false;
			this.lvKonten.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.bearbeiten;
			this.lvKonten.Location = new System.Drawing.Point(8, 22);
			this.lvKonten.Name = "lvKonten";
			this.lvKonten.Protected = false;
			this.lvKonten.RecoverBackgroundColor = System.Drawing.Color.Empty;
			this.lvKonten.RecoverConditions = new bool[5];
			this.lvKonten.RecoverIndexes = new int[] {
        -1,
        -1};
			this.lvKonten.RecoverText = "";
			this.lvKonten.Size = new System.Drawing.Size(567, 325);
			this.lvKonten.SpalteAnpassen = true;
			this.lvKonten.SpaltenGeschützt = new int[2];
			this.lvKonten.TabIndex = 0;
			this.lvKonten.UseCompatibleStateImageBehavior = false;
			this.lvKonten.View = System.Windows.Forms.View.Details;
			this.lvKonten.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKonten_ItemLöschen);
			this.lvKonten.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKonten_ItemBearbeiten);
			this.lvKonten.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKonten_ItemHinzufügen);
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nummer";
			this.chNummer.Width = 61;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 220;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 355);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(583, 64);
			this.panel1.TabIndex = 1;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.itb3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.itb2);
			this.groupBox1.Controls.Add(this.itb1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(583, 64);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Positionsparameter";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(368, 34);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(103, 15);
			this.label3.TabIndex = 5;
			this.label3.Text = "Ebene 3";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// itb3
			// 
			this.itb3.BackColor = System.Drawing.SystemColors.Window;
			this.itb3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.itb3.Location = new System.Drawing.Point(474, 31);
			this.itb3.MaxLength = 32767;
			this.itb3.Name = "itb3";
			this.itb3.Size = new System.Drawing.Size(100, 21);
			this.itb3.TabIndex = 4;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(180, 34);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(79, 15);
			this.label2.TabIndex = 3;
			this.label2.Text = "Ebene 2";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 34);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 15);
			this.label1.TabIndex = 2;
			this.label1.Text = "Ebene 1";
			// 
			// itb2
			// 
			this.itb2.Location = new System.Drawing.Point(262, 31);
			this.itb2.MaxLength = 32767;
			this.itb2.Name = "itb2";
			this.itb2.Size = new System.Drawing.Size(100, 21);
			this.itb2.TabIndex = 1;
			// 
			// itb1
			// 
			this.itb1.BackColor = System.Drawing.Color.Beige;
			this.itb1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.itb1.Location = new System.Drawing.Point(74, 31);
			this.itb1.MaxLength = 32767;
			this.itb1.Name = "itb1";
			this.itb1.Protected = true;
			this.itb1.ProtectedSperre = true;
			this.itb1.ReadOnly = true;
			this.itb1.Size = new System.Drawing.Size(100, 21);
			this.itb1.TabIndex = 0;
			this.itb1.TabStop = false;
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 45);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Seite = FiBuModul.Base.BilanzSeite.Aktiva;
			this.ucSuchPanel.Size = new System.Drawing.Size(306, 410);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 78;
			this.ucSuchPanel.SelectedNodeChanged += new System.EventHandler(this.ucSuchPanel_SelectedNodeChanged);
			// 
			// BilanzaufbauFormular
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.ClientSize = new System.Drawing.Size(918, 492);
			this.Controls.Add(this.ucSuchPanel);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte) (0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(934, 530);
			this.Name = "BilanzaufbauFormular";
			this.Text = "Bilanzaufbau";
			this.Controls.SetChildIndex(this.panelDetails, 0);
			this.Controls.SetChildIndex(this.splitterDetails, 0);
			this.Controls.SetChildIndex(this.buttonpanel, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.panelDetails.ResumeLayout(false);
			this.splitterDetails.ResumeLayout(false);
			this.buttonpanel.ResumeLayout(false);
			this.tcFormular.ResumeLayout(false);
			this.tabKonten.ResumeLayout(false);
			this.fgbKonten.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
