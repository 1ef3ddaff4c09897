/*
 * Builds the Windows Forms screen for sales documents on top of a shared document-form base class,
 * which supplies the detail panel, the position list, the toolbar and the document controller. The
 * search panel lists the documents and forwards each selection to the base through
 * OnBelegAusgewählt. A "Neu" drop-down creates a document of one fixed type per entry, and a
 * "Funktionen" split button collects archiving, availability, electronic invoice export and
 * VDA4905 import, each added only when its license count and, for the XML import, a role
 * permission allow it. Every constructor runs InitializeComponent first and stops right after it
 * when no user is logged in; otherwise it builds the Neu drop-down, calls the base Init and
 * finishes with InitVK. One constructor serves document transfer: it can hand every document over
 * to a supplied controller, switch to that controller and lock documents as the user picks them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul;
using FiBuModul.Steuerschlüssel;
using WaWi.Belege.Base;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Interfaces;
using WaWi.Belege.UBLXML;
using WaWi.Pakete;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BugReporterDialoge;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using Stammdaten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace WaWi.Belege.Verkauf
{
	/// <summary>Form zum Managen der Verkaufsbelege.
	/// </summary>
	public class VerkaufsBelegeFormular : BelegeFormularBase
	{
		/// <summary>
		/// Pixel offsets added to the mouse position when lvPositionen_MouseDown opens the
		/// advanced-search context menu; being static, every instance of the form shares them.
		/// </summary>
		private static int offsetX = 3;
		private static int offsetY = 3;

		/// <summary>
		/// Document last picked in the search panel while transfer locking is active;
		/// HandleUcSuchPanelBelegChangedEvent takes it out of edit mode before it replaces it.
		/// </summary>
		private BelegBase mAusgewaehlterBeleg;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Entries of the Neu drop-down; InitializeComponent creates them and sets designer texts
		/// and shortcuts, and InitNeuDropDown overwrites the texts with translations and adds the
		/// entries to the drop-down.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem miAngebot;
		private System.Windows.Forms.ToolStripMenuItem miAbrufKKL;
		private System.Windows.Forms.ToolStripSeparator separator3;
		private System.Windows.Forms.ToolStripMenuItem miAuftrag;
		private System.Windows.Forms.ToolStripMenuItem miRüstschein;
		private System.Windows.Forms.ToolStripMenuItem miLieferschein;
		private System.Windows.Forms.ToolStripSeparator separator4;
		private System.Windows.Forms.ToolStripMenuItem miProformarechnung;
		private System.Windows.Forms.ToolStripMenuItem miAusgangsrechnung;
		private System.Windows.Forms.ToolStripMenuItem miGEAB_Rechnung;
		private System.Windows.Forms.ToolStripMenuItem miAbschlagsrechnung;
		private System.Windows.Forms.ToolStripMenuItem miTeilschlussrechnung;
		private System.Windows.Forms.ToolStripMenuItem miSchlussrechnung;
		private System.Windows.Forms.ToolStripSeparator separator5;
		private System.Windows.Forms.ToolStripMenuItem miRücknahmeauftrag;
		private System.Windows.Forms.ToolStripMenuItem miWarenrückgabe;
		private System.Windows.Forms.ToolStripMenuItem miEinlagerungWR;
		private System.Windows.Forms.ToolStripMenuItem miGutschrift;
		private System.Windows.Forms.ToolStripMenuItem miAbrufauftrag;
		private System.Windows.Forms.ToolStripMenuItem miBeistelleingang;
		private System.Windows.Forms.ToolStripMenuItem miEinlagerungBS;
		private System.Windows.Forms.ToolStripMenuItem miStornoauftrag;
		private System.Windows.Forms.ToolStripMenuItem miVerbrauchsmeldungKBS;
		/// <summary>
		/// Search panel that supplies the document list; the SuchPanel override hands it to the
		/// base class.
		/// </summary>
		private VerkaufBelegeSuchPanel ucSuchPanel;
		/// <summary>
		/// Split button that InitVK inserts into the toolbar at index 5; its entries beyond the
		/// availability check depend on licenses.
		/// </summary>
		private System.Windows.Forms.ToolStripSplitButton tsFunktionen;
		private System.Windows.Forms.ToolStripMenuItem miVerfügbarkeit;
		/// <summary>
		/// VDA4905 submenu; it gets its entries, text and click handlers only in InitVK and only
		/// when the matching license count is above zero.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem mivda4905;
		private System.Windows.Forms.ToolStripMenuItem miVDA4905Import;
		private System.Windows.Forms.ToolStripMenuItem miVDA4905Historie;
		private System.Windows.Forms.ToolStripMenuItem miVDA4905Kommissionierliste;
		private System.Windows.Forms.ToolStripMenuItem miLVArchivieren;
		private System.Windows.Forms.ToolStripMenuItem miVerschrottung;
		/// <summary>
		/// Export entries, added to Funktionen only with a license; UpdateButtons enables the
		/// single-invoice export only for a suitable document.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem miExportRechnung;
		private System.Windows.Forms.ToolStripMenuItem miExportAlleRechnungen;

		/// <summary>Standardkonstruktor, zeigt die Liste aller existierenden Belege
		/// </summary>
		public VerkaufsBelegeFormular()
			: this(false, "", BelegTyp.None, 1)
		{
		}
        /// <summary>
        /// Created by field initializers, which run before any constructor body, so they already
        /// exist when InitVK places them between groups of Funktionen entries; InitializeComponent
        /// does not touch them.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator separator = new System.Windows.Forms.ToolStripSeparator();
        private System.Windows.Forms.ToolStripSeparator separator1 = new System.Windows.Forms.ToolStripSeparator();
        private System.Windows.Forms.ToolStripSeparator separator2 = new System.Windows.Forms.ToolStripSeparator();
        private System.Windows.Forms.ToolStripSeparator separator6 = new System.Windows.Forms.ToolStripSeparator();
        private System.Windows.Forms.ToolStripSeparator separator7 = new System.Windows.Forms.ToolStripSeparator();

        /// <summary>Konstruktor zur Erzeugung der Form (mit Brückenfunktionalität eines Kauf- <-> Verkaufbelegs.
        /// </summary>
        /// <param name="Suche">Angabe, ob die Belegsuche im OnLoad aufgerufen werden soll.</param>
        /// <param name="Nummer">Angabe, welcher Beleg geöffnet werden soll.</param>
        /// <param name="Typ">Angabe vom Belegtyp.</param>
        /// <param name="BelegControllerDispose">Angabe (1), ob der BelegController freigegeben werden soll.</param>
        public VerkaufsBelegeFormular(bool Suche, string Nummer, WindowsControlLibrary.Belege.BelegTyp Typ, int BelegControllerDispose)
			: base(new CallaTia.LizenzTyp[] { CallaTia.LizenzTyp._3eqsc8fbrrav6zsa7q_p6d6g, CallaTia.LizenzTyp._3eqsc8fbrraueo4r27tcw51_0 }, "11")
        {
			// Must come first: every later step uses controls created here, and the inherited
			// controls it adjusts are already built by the base constructor.
			InitializeComponent();

            // Fits the position list to its group box; with the designer width of 618 the list
            // becomes 610 pixels wide instead of the 1220 set in InitializeComponent.
            lvPositionen.Width = gbPositionen.Width - 8;

			// Without a logged-in user the form keeps only its designer layout: no menus, no
			// search and no event handlers are set up.
			if (User.Current == null)
				return;

			// Replaces the image loaded from the form's own resources with the shared Funktionen
			// image.
			tsFunktionen.Image = WindowsControlLibrary.Properties.Resources.Funktionen;

            // Only the value 1 turns releasing on; the default constructor passes 1, while 0 or
            // any other number leaves it off.
            belegControllerDispose = BelegControllerDispose == 1;
            lvPositionen.IsVerkaufsbelegelistview = true;  //Angabe, damit die Spalte Projekt eingeblendet wird.

			InitNeuDropDown();

			Init(Suche);

			ucSuchPanel.LoadUserSettings();
			ucSuchPanel.SuchTimerStarten(this, System.EventArgs.Empty);
			// Attached after the settings are loaded and the search timer is started; from then on
			// every selection in the panel reaches OnBelegAusgewählt.
			ucSuchPanel.SelectionChanged += ucSuchPanel_SelectionChanged;

			SetGeschäftspartnerBez("Kunde");

			// The default constructor passes an empty number and BelegTyp.None here.
			ucSuchPanel.Vorauswahl(Nummer, Typ);

			MenüAnpassen();

            lvPositionen.ResetUserSettingsLoaded();
            // InitVK appends entries to Funktionen and inserts the button into the toolbar, so it
            // runs once per constructor and after MenüAnpassen.
            InitVK();
            // The customer article number column stays visible only when a stored column record
            // for it exists under this key; otherwise it is hidden.
            if (!lvPositionen.Spaltendatensatzexistiert("WaWi.Belege.Verkauf.VerkaufsBelegeFormular.lvVerkaufsPositionen", "chKundenartikelnummer"))
                    lvPositionen.HideColumn(lvPositionen.chKundenartikelnummer);
		}

        /// <summary>Konstruktor zur Überführung von Belegen.
		/// </summary>
		/// <param name="ZielBeleg">Zielbeleg der Überführung.</param>
		/// <param name="BelegSperren">Aktuelle Belegspalte sperren</param>
		protected internal VerkaufsBelegeFormular(IBeleg ZielBeleg, bool BelegSperren, Action<BelegeFormularBase> ÜberführungsProlog,
            BelegController BC4Übernahme) : this(ZielBeleg, BelegSperren, ÜberführungsProlog, BC4Übernahme, false) {
        }

        /// <summary>Konstruktor zur Überführung von Belegen.
		/// </summary>
		/// <param name="ZielBeleg">Zielbeleg der Überführung.</param>
		/// <param name="BelegSperren">Aktuelle Belegspalte sperren</param>
		protected internal VerkaufsBelegeFormular(IBeleg ZielBeleg, bool BelegSperren, Action<BelegeFormularBase> ÜberführungsProlog,
            BelegController BC4Übernahme, bool enableSuchAdvanced)
            : base(ZielBeleg, new CallaTia.LizenzTyp[] { CallaTia.LizenzTyp._3eqsc8fbrrav6zsa7q_p6d6g, CallaTia.LizenzTyp._3eqsc8fbrraueo4r27tcw51_0 }, "11")
		{
			InitializeComponent();
            // Same width fit as in the search constructor: group box width minus 8.
            lvPositionen.Width = gbPositionen.Width - 8;

            // Same early exit as the other constructors: without a user nothing below runs.
            if (User.Current == null)
                return;

            tsFunktionen.Image = WindowsControlLibrary.Properties.Resources.Funktionen;

            lvPositionen.IsVerkaufsbelegelistview = true;  //Angabe, damit die Spalte Projekt eingeblendet wird.

            InitNeuDropDown();

            // Set before Init(false); BenutzereinstellungenLaden and
            // BenutzereinstellungenSpeichern use this form's own type only while the value is Init
            // and VerkaufsBelegeFormular_ÜM otherwise.
            überführungsTyp = ÜberführungsTyp.Init;
            // false: no search is requested through Init; the documents are loaded explicitly with
            // BelegeLaden further down.
            Init(false);

            // Only when both a prolog and a takeover controller are given does the form's own
            // controller get the takeover controller as its parent, and only then does the
            // handover block below run.
            if (ÜberführungsProlog != null && BC4Übernahme != null)
                belegController.Parent = BC4Übernahme;

			// The target document goes to the search panel before InitÜberführung runs.
			ucSuchPanel.SetZielBeleg(ZielBeleg);

			InitÜberführung();

			ucSuchPanel.LoadUserSettings();
			ucSuchPanel.SelectionChanged += ucSuchPanel_SelectionChanged;

			// Only with BelegSperren does a document change in the panel reach the locking
			// handler, so without it no document is put into edit mode or protected here.
			if (BelegSperren)
				ucSuchPanel.BelegChanged += HandleUcSuchPanelBelegChangedEvent;
            
			SetGeschäftspartnerBez(Sprachtools.Translate("Kunde"));

            // Order matters: the prolog runs with this form, then every document of the current
            // controller is transferred to the takeover controller, and only after that does the
            // field point to the takeover controller in transfer mode, since the old controller is
            // no longer reachable through the field afterwards.
            if (ÜberführungsProlog != null && BC4Übernahme != null) {
                ÜberführungsProlog(this);
                belegController4Übernahme = BC4Übernahme;
                belegController.TransferAlleBelege(BC4Übernahme, false, true, true, null);
                belegController = BC4Übernahme;
                belegController.ÜberführungsModus = true;
            }
            // Runs after the controller swap above, so the documents load with the final
            // controller in place.
            ucSuchPanel.BelegeLaden();

            MenüAnpassen();

            lvPositionen.ResetUserSettingsLoaded();
            InitVK();
            // In transfer mode the Funktionen button is hidden, although InitVK has filled it.
            tsFunktionen.Visible = false;
            if (!lvPositionen.Spaltendatensatzexistiert("WaWi.Belege.Verkauf.VerkaufsBelegeFormular.lvPositionen", "chKundenartikelnummer"))
                lvPositionen.HideColumn(lvPositionen.chKundenartikelnummer);

            // Only the five-parameter constructor can set this; the four-parameter overload always
            // passes false.
            if (enableSuchAdvanced) {
                lvPositionen.AdvSucheErmöglichen = true;
                lvPositionen.Enter += lvPositionen_Enter;
                lvPositionen.Leave += lvPositionen_Leave;
                lvPositionen.MouseDown += lvPositionen_MouseDown;
                lvPositionen.MouseEnter += lvPositionen_MouseEnter;
            }
        }

        /// <summary>
        /// Search is switched on only while the list holds items; an empty list reuses the Leave
        /// handler to switch both flags off.
        /// </summary>
        private void lvPositionen_Enter(object sender, EventArgs e) {
            if (lvPositionen.Items.Count != 0) {
                lvPositionen.SucheErmöglichen = true;
                lvPositionen.AdvSucheErmöglichen = true;
            }
            else
                lvPositionen_Leave(null, null);
        }

        /// <summary>
        /// Leaving the list switches both search flags off, so they are on only while the list has
        /// focus.
        /// </summary>
        private void lvPositionen_Leave(object sender, EventArgs e) {
            lvPositionen.SucheErmöglichen = false;
            lvPositionen.AdvSucheErmöglichen = false;
        }

        /// <summary>
        /// Right click only; the menu appears at the mouse position plus the sender's X location
        /// plus the offsets, e.g. a click at (10, 20) on a sender at X = 0 opens it at (13, 23);
        /// the sender's Y location is not added.
        /// </summary>
        private void lvPositionen_MouseDown(object sender, MouseEventArgs e) {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
                lvPositionen.cmsAllowAdvSuche.Show(lvPositionen, new Point(e.X + ((Control)sender).Location.X + offsetX, e.Y + offsetY));
        }

        private void lvPositionen_MouseEnter(object sender, EventArgs e) {
            if (lvPositionen.AdvSucheErmöglichen) ;
        }

        /// <summary>Konstruktor zur Erzeugung der Form (mit Brückenfunktionalität eines Kauf- <-> Verkaufbelegs.
        /// Mit Hilfe des Parameters ist festlegbar, ob der Formularinhalt nur für die eingeplanten Positionen (aus der Einzelfertigung) bestimmt ist
        /// oder nur für die nicht eingeplanten Positionen
        /// </summary>
        /// <param name="Suche">Angabe, ob die Belegsuche im OnLoad aufgerufen werden soll.</param>
        /// <param name="Nummer">Angabe, welcher Beleg geöffnet werden soll.</param>
        /// <param name="Typ">Angabe vom Belegtyp.</param>
        /// <param name="NurEingeplante">Angabe, ob der Formularinhalt für die eingeplanten ("true")
        /// oder nicht eingeplanten Belege bestimmt ist.</param>
        public VerkaufsBelegeFormular(bool Suche, string Nummer, WindowsControlLibrary.Belege.BelegTyp Typ, bool NurEingeplante)
			: base(new CallaTia.LizenzTyp[] { CallaTia.LizenzTyp._3eqsc8fbrrav6zsa7q_p6d6g, CallaTia.LizenzTyp._3eqsc8fbrraueo4r27tcw51_0 }, "11")
		{
			// Unlike the other constructors, this one does not fit the list width to its group
			// box.
			InitializeComponent();

            if (User.Current == null)
                return;

            tsFunktionen.Image = WindowsControlLibrary.Properties.Resources.Funktionen;

            lvPositionen.IsVerkaufsbelegelistview = true;  //Angabe, damit die Spalte Projekt eingeblendet wird.

            InitNeuDropDown();

            // Renamed before Init runs; the column check at the end of this constructor looks up a
            // key ending in this same name.
            lvPositionen.Name = "lvVerkaufsPositionen";

            Init(Suche);

			// Switches the panel to the scheduling view before its user settings are loaded, so
			// the settings apply to that view.
			ucSuchPanel.SwitchToLeitstandEinzelfertigung(NurEingeplante);
			ucSuchPanel.LoadUserSettings();
			ucSuchPanel.SuchTimerStarten(this, System.EventArgs.Empty);
			ucSuchPanel.SelectionChanged += ucSuchPanel_SelectionChanged;

			SetGeschäftspartnerBez(Sprachtools.Translate("Kunde"));

			ucSuchPanel.Vorauswahl(Nummer, Typ);

			MenüAnpassen();

            InitVK();

            // Set after InitVK; this constructor never releases the controller, whatever the base
            // default is.
            belegControllerDispose = false;
            if (!lvPositionen.Spaltendatensatzexistiert("WaWi.Belege.Verkauf.VerkaufsBelegeFormular.lvVerkaufsPositionen", "chKundenartikelnummer"))
                lvPositionen.HideColumn(lvPositionen.chKundenartikelnummer);
		}

		/// <summary>Belegsuche.
		/// </summary>
		protected override WaWi.Belege.BaseGUI.BelegeSuchPanelBase SuchPanel
		{
			// Returns the concrete panel so the base class can work with the search without
			// knowing its type.
			get
			{
				return ucSuchPanel;
			}
		}


		/// <summary>Archivieren / Archivierung rückgängig machen.
		/// </summary>
		private void Archivieren()
		{
			// nur mit dem Recht der Maske zu ändern (Lizenz und Rolle, wie ihr Bearbeiten)
			if (!PermSet.Edit)
				return;
			// With no selected document only a notice appears and nothing changes.
			if (this.Beleg == null)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie einen Beleg aus."));
				return;
			}

            // Neues Token erstellen wenn nötig
            Token token = Token == null ? new Token() : Token;
			// Beleg archivieren
			if (!this.Beleg.Archiv)
			{
				// A document that is not yet archived must have its process finished, except price
				// requests and offers, which can be archived at any time.
				if (this.Beleg.BelegTyp != BelegTyp.Preisanfrage &&
					this.Beleg.BelegTyp != BelegTyp.Angebot && !beleg.VorgangAbgeschlossen)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Der Beleg kann nicht archiviert werden, da er noch nicht komplett überführt wurde."));
					return;
				}

				// Cancel on the first question ends without any change.
				DialogResult dr = MessageBox.Show(this, Sprachtools.Translate("Soll der Beleg wirklich archiviert werden?"),
					Sprachtools.Translate("Beleg archivieren"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

				if (dr == DialogResult.OK)
				{
					try
					{
						// Yes archives the linked chain as well, No archives only this document,
						// Cancel resets the flag and the checkbox to false without saving.
						DialogResult dr2 = MessageBox.Show(this, Sprachtools.Translate("Sollen die mit diesem Beleg verbundenen Belege auch archiviert werden?"),
							Sprachtools.Translate("Beleg archivieren"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

						if (dr2 == DialogResult.Yes)
						{
							string sqlCommand = "";
							// Only main document types can archive their chain; for any other type
							// the user gets a notice and then only this document is archived.
							if (BelegTypen.IsHauptbeleg(beleg.BelegTyp))
							{
								// The query string is built from the selected document's ID.
								sqlCommand = IDsVonFolgeBelegeFinden(beleg.ID);
							}
							else
							{
								MessageBox.Show(this, Sprachtools.Translate("Momentan kann man nur aus den Hauptbelegen heraus die Belegkette archivieren."),
									Sprachtools.Translate("Rückmeldung"), MessageBoxButtons.OK, MessageBoxIcon.Information);

								// The archiving sequence used in three places: enter edit mode
								// with the token, set the flag and the checkbox, save only the
								// archive flag, leave edit mode.
								this.beleg.QueryEditmode(true, token);

								// Stammdatenbeleg archivieren
								this.Beleg.Archiv = true;
								cbArchiv.Checked = true;
								this.beleg.QuickSave(QuickSaveEnumBeleg.ArchivFlag);
								this.beleg.LeaveEditmode();
								return;
							}
							// When the query returns no IDs, only the notice appears; in that case
							// the selected document itself stays unarchived.
							IList belegIDs = dbConn.getSingleColumn(sqlCommand);
							if (belegIDs.Count == 0)
							{
								MessageBox.Show(this, Sprachtools.Translate("Es wurden keine verbundenen Belege gefunden."),
									Sprachtools.Translate("Rückmeldung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
							else
							{
								// The single-column result holds plain objects, so each ID is
								// converted to int before use.
								List<int> alleIDs = new List<int>(belegIDs.Count);
								foreach (object belegID in belegIDs)
								{
									alleIDs.Add(Convert.ToInt32(belegID));
								}

								// -1 means no incomplete linked document has been found yet.
								int nIdUnfertig = -1;
								foreach (int alleIds in alleIDs)
								{
									// Each linked document is loaded through the controller and
									// KomplettPrüfung runs before its three completion flags are
									// read; the first one that lacks any of them gets an error
									// message and stops the check.
									BelegBase betreffenderBeleg = belegController.Lade_Beleg(alleIds);
									BelegBase.KomplettPrüfung(betreffenderBeleg);
									if (!betreffenderBeleg.VorgangAbgeschlossen || !betreffenderBeleg.WareErhalten || !betreffenderBeleg.RechnungErhalten)
									{
										nIdUnfertig = betreffenderBeleg.ID;
										MessageBox.Show(this, Sprachtools.Translate("{0} {1} kann nicht archiviert werden, da er noch nicht komplett überführt wurde."
											, betreffenderBeleg.BelegTyp.TypName(), betreffenderBeleg.BelegNummer), Sprachtools.S_Fehler, MessageBoxButtons.OK,
											MessageBoxIcon.Error);

										break;
									}
								}

								// A single incomplete document cancels the whole chain: no row is
								// updated and the selected document stays unarchived.
								if (nIdUnfertig != -1)
									return;

								// Updates run in the order the query returned the IDs. They run
								// only when every linked document is complete.
								foreach (int belegID in alleIDs)
								{
									if (belegID == nIdUnfertig)
									{
										break;
									}

									// Sets the archive flag per ID directly in the database; only
									// when a row actually changed is the document reloaded and
									// marked as modified.
									if (dbConn.nonquery("UPDATE einkaufbeleg SET bArchiv=1 WHERE BelegID=" +
										belegID.ToString()) > 0)
									{
										belegController.Lade_Beleg(belegID).SetModifiedExt();
									}
								}

								// The selected document is archived last, after every linked row
								// has been updated.
								this.beleg.QueryEditmode(true, token);

								// Stammdatenbeleg archivieren
								this.Beleg.Archiv = true;
								cbArchiv.Checked = true;
								this.beleg.QuickSave(QuickSaveEnumBeleg.ArchivFlag);
								this.beleg.LeaveEditmode();
							}
						}
						else if (dr2 == DialogResult.No)
						{
							this.beleg.QueryEditmode(true, token);

							// Stammdatenbeleg archivieren
							this.Beleg.Archiv = true;
							cbArchiv.Checked = true;
							this.beleg.QuickSave(QuickSaveEnumBeleg.ArchivFlag);
							this.beleg.LeaveEditmode();
						}
						else
						{
							this.Beleg.Archiv = false;
							cbArchiv.Checked = false;
						}
					}
					catch (ApplicationException aex)
					{
						// Only ApplicationException is caught and shown; any other exception
						// leaves the method.
						ZephirEvents.Notification(aex);
					}
				}
			}
			// Archivierung rückgängig machen
			else
			{
				// Undoing archiving asks once and resets only this document, never its linked
				// documents.
				if (MessageBox.Show(this,
					Sprachtools.Translate("Soll das Archivieren des Belegs wirklich rückgängig gemacht werden?"),
					Sprachtools.Translate("Beleg abschließen"), MessageBoxButtons.OKCancel) == DialogResult.OK)
				{
					try
					{
                        beleg.QueryEditmode(true, token);

						// Archivierung des Stammdatenbelegs aufheben
						this.Beleg.Archiv = false;
						cbArchiv.Checked = false;
						this.beleg.QuickSave(QuickSaveEnumBeleg.ArchivFlag);
						this.beleg.LeaveEditmode();
					}
					catch (ApplicationException aex)
					{
						ZephirEvents.Notification(aex);
					}
				}
			}
		}


		/// <summary>Belegsuche abschließen - entfernt alle ungültigen Belege.
		/// </summary>
		protected override void BelegAbschließen()
		{
			// Delegates to the search panel's list.
			ucSuchPanel.BelegListViewAbschließen();
		}


		/// <summary>Darstellen der Belege entsprechend des Belegtyps.
		/// </summary>
		/// <param name="ZielBeleg">Zielbeleg.</param>
		protected override void BelegFilterAnwenden(IBeleg ZielBeleg)
		{
			// The tab changes are made between BeginNoSuche and EndNoSuche; target types not
			// listed leave the tabs as they are.
			ucSuchPanel.BeginNoSuche();

			// Orders and offers start on the price request tab; proforma invoices lose that tab;
			// the listed delivery, return, credit and invoice types lose it and start on the
			// documents tab; a removed tab stays gone for the life of the form.
			if (ZielBeleg.BelegTyp == BelegTyp.Auftrag || ZielBeleg.BelegTyp == BelegTyp.Angebot)
			{
				ucSuchPanel.tabControl.SelectedTab = ucSuchPanel.tabPagePreisanfragen;
			}
			else if (ZielBeleg.BelegTyp == BelegTyp.Proformarechnung)
			{
				this.ucSuchPanel.tabControl.TabPages.Remove(ucSuchPanel.tabPagePreisanfragen);
			}
			else if (ZielBeleg.BelegTyp == BelegTyp.Rüstschein || ZielBeleg.BelegTyp == BelegTyp.Gutschrift ||
				ZielBeleg.BelegTyp == BelegTyp.Lieferschein || ZielBeleg.BelegTyp == BelegTyp.Warenrücknahme
				|| ZielBeleg.BelegTyp == BelegTyp.Wareneingang || ZielBeleg.BelegTyp == BelegTyp.Ausgangsrechnung
                || ZielBeleg.BelegTyp == BelegTyp.Rücknahmeauftrag)
			{
				this.ucSuchPanel.tabControl.TabPages.Remove(ucSuchPanel.tabPagePreisanfragen);
				this.ucSuchPanel.tabControl.SelectedTab = ucSuchPanel.tabPageBelege;
			}

			ucSuchPanel.EndNoSuche();
		}


		/// <summary>Benutzereinstellungen darstellen.
		/// </summary>
		protected override void BenutzereinstellungenLaden()
		{
			// Picks the type the settings are stored under, e.g. while überführungsTyp is Init it
			// is the runtime type of this form, otherwise VerkaufsBelegeFormular_ÜM.
			BenutzereinstellungenLaden(überführungsTyp == ÜberführungsTyp.Init ? GetType() : typeof(VerkaufsBelegeFormular_ÜM), null);
		}


		/// <summary>Benutzereinstellungen schreiben.
		/// </summary>
		protected override void BenutzereinstellungenSpeichern()
		{
			BenutzereinstellungenSpeichern(überführungsTyp == ÜberführungsTyp.Init ? GetType() : typeof(VerkaufsBelegeFormular_ÜM));
		}


		/// <summary>Übergibt die Einzelpositionsstruktur an die Editierfunktion.
		/// </summary>
		/// <param name="Beleg">Aktuelle Übergabeposition.</param>
		protected override BelegEditFormularBase GetBelegEditFormular(BelegBase Beleg, bool ÜbernehmeBelegToken)
		{
			// The static combo box flag is saved, set to true while the edit form is built and
			// restored in finally even when the constructor throws; being static, it affects every
			// EditableComboBox used in that span.
			bool currentVal = WindowsControlLibrary.SpecialControls.EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey;
			try
			{
				WindowsControlLibrary.SpecialControls.EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey = true;
				// Sales types get the sales edit form; every other type falls through to the
				// purchase edit form.
				if (BelegTypen.IsVerkaufbeleg(Beleg.BelegTyp))
				{
					return new VerkaufsBelegEditFormular(Beleg, this, ÜbernehmeBelegToken);
				} // else
				return new WaWi.Belege.Einkauf.EinkaufsBelegEditFormular(Beleg, this, ÜbernehmeBelegToken);
			}
			finally
			{
				WindowsControlLibrary.SpecialControls.EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey = currentVal;
			}
		}


		/// <summary>Rückgabe von IDs, die zur Bestellung gehören
		/// </summary>
		/// <param name="BestellungID">ID der Bestellung.</param>
		/// <returns>IDs der Eingangsbelege, die zur Bestellung gehören.</returns>
		private string IDsVonFolgeBelegeFinden(int BestellungID)
		{
			// Leading and trailing spaces keep the SQL valid once joined, e.g. "select {0}" +
			// "from" becomes "select  p.BelegID from"; the UNION of four selects returns each
			// document ID once, and the left joins do not change which IDs come back.
			string columns = " p.BelegID ";
			// The four parts cover documents whose positions reference positions of the given
			// order, documents whose positions are predecessors of its positions, and the reverse,
			// plus documents sharing an order position with the given document but not that
			// document itself.
			return string.Format(
				"select {0}" +
				"from EinkaufBeleg p " +
				"left join user pe on pe.UserID=p.BearbeiterID " +
				"left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID " +
				"left join projekte pr on pr.ProjektID=p.DefaultProjektID " +
				"left join ansprechpartner an on an.AnspID=p.AnspID " +
				"join EinkaufArtikelpositionen e on e.BelegID=p.BelegID " +
				"join BestellungArtikelPositionen b on e.BestellungArtikelPositionenID=b.BestellungArtikelPositionenID " +
				"left join vertraege v on v.hauptbelegID=p.BelegID " +
				"where b.bestellungID={1}"
                , columns, BestellungID) +
				" union " +
				string.Format(
				"select {0}" +
				"from EinkaufBeleg p " +
				"left join user pe on pe.UserID=p.BearbeiterID " +
				"left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID " +
				"left join projekte pr on pr.ProjektID=p.DefaultProjektID " +
				"left join ansprechpartner an on an.AnspID=p.AnspID " +
				"join BestellungArtikelPositionen e on e.BestellungID=p.BelegID " +
				"join BestellungArtikelPositionen b on e.VorgaengerArtikelPositionenID=b.BestellungArtikelPositionenID " +
				"left join vertraege v on v.hauptbelegID=p.BelegID " +
				"where b.bestellungID={1}"
				, columns, BestellungID) +
				" union " +
				string.Format(
				"select {0}" +
				"from EinkaufBeleg p " +
				"left join user pe on pe.UserID=p.BearbeiterID " +
				"left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID " +
				"left join projekte pr on pr.ProjektID=p.DefaultProjektID " +
				"left join ansprechpartner an on an.AnspID=p.AnspID " +
				"join EinkaufArtikelpositionen e on e.BelegID=p.BelegID " +
				"join EinkaufArtikelpositionen b on b.BestellungArtikelPositionenID=e.BestellungArtikelPositionenID " +
				"left join vertraege v on v.hauptbelegID=p.BelegID " +
				"where b.BelegID={1} and p.belegID!=b.BelegID" // das Stammdatum durfte nicht angezeigt werden, da es sich selbst als Folgebeleg hatte.
				, columns, BestellungID) +
				" union " +
				string.Format(
				"select {0}" +
				"from EinkaufBeleg p " +
				"left join user pe on pe.UserID=p.BearbeiterID " +
				"left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID " +
				"left join projekte pr on pr.ProjektID=p.DefaultProjektID " +
				"left join ansprechpartner an on an.AnspID=p.AnspID " +
				"join BestellungArtikelPositionen e on e.BestellungID=p.BelegID " +
				"join BestellungArtikelPositionen b on b.VorgaengerArtikelPositionenID=e.BestellungArtikelPositionenID " +
				"left join vertraege v on v.hauptbelegID=p.BelegID " +
				"where b.bestellungID={1}"
				, columns, BestellungID);
		}


		/// <summary>Stellt die Überschriften des Neu-DropDowns ein. (Verkauf)
		/// </summary>
		private void InitNeuDropDown()
		{
			// The translated texts replace the designer texts.
			this.miAngebot.Text = Sprachtools.Translate("Angebot");
			this.miAbrufauftrag.Text = Sprachtools.Translate("Abrufauftrag");
			this.miAuftrag.Text = Sprachtools.Translate("Auftrag");
			this.miProformarechnung.Text = Sprachtools.Translate("Proformarechnung");
			this.miRüstschein.Text = Sprachtools.Translate("Rüstschein");
			this.miLieferschein.Text = Sprachtools.Translate("Lieferschein");
			this.miAbrufKKL.Text = Sprachtools.Translate("Abruf KKL");
			this.miAusgangsrechnung.Text = Sprachtools.Translate("Rechnung");
			this.miGEAB_Rechnung.Text = Sprachtools.Translate("GAEB-Rechnung");
			this.miStornoauftrag.Text = Sprachtools.Translate("Stornierung");
			this.miBeistelleingang.Text = Sprachtools.Translate("Beistelleingang");
			this.miEinlagerungBS.Text = Sprachtools.Translate("Einlagerung KB");
			this.miVerbrauchsmeldungKBS.Text = Sprachtools.Translate("Verbrauchsmeldung");
			this.miRücknahmeauftrag.Text = Sprachtools.Translate("Rücknahmeauftrag");
			this.miWarenrückgabe.Text = Sprachtools.Translate("Warenrücknahme");
			this.miEinlagerungWR.Text = Sprachtools.Translate("Einlagerung WN");
			this.miGutschrift.Text = Sprachtools.Translate("Gutschrift");
			this.miAbschlagsrechnung.Text = Sprachtools.Translate("Abschlagsrechnung");
			this.miTeilschlussrechnung.Text = Sprachtools.Translate("Teilschlussrechnung");
			this.miSchlussrechnung.Text = Sprachtools.Translate("Schlussrechnung");

			// Sets the order of the drop-down; the three partial-invoice entries are not listed
			// because InitializeComponent has put them under the GAEB entry.
			ToolStripItem[] items = new ToolStripItem[]{
				this.miAngebot,
				this.miAbrufauftrag,
				separator3,
				this.miAuftrag,
				this.miProformarechnung,
				this.miRüstschein,
				this.miLieferschein,
				this.miAbrufKKL,
				this.miAusgangsrechnung,
                this.miGEAB_Rechnung,
				this.miStornoauftrag,
                separator4,
				this.miBeistelleingang,
				this.miEinlagerungBS,
				this.miVerbrauchsmeldungKBS,
				separator5,
				this.miRücknahmeauftrag,
				this.miWarenrückgabe,
				this.miEinlagerungWR,
				this.miGutschrift,
			};

			this.tsNeuDropDown.DropDownItems.AddRange(items);
			// The GAEB entry, with its three sub-entries, is usable only when the matching license
			// count is above zero.
			this.miGEAB_Rechnung.Enabled = CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp._3eqsc8fbrrbkwwxy19xttq6a) > 0;

			// Each click on the drop-down refreshes the enabled state of the entries that depend
			// on the settings in we.
			this.tsNeuDropDown.Click += new System.EventHandler(this.tsNeuDropDown_Click);

			CloneMenuItem(items, true);
		}


        /// <summary>
        /// Diese Methode muss am Ende ausgeführt werden um Lizenzen zu kontrollieren.
        /// </summary>
        private void InitVK()
        {
            // Puts Funktionen at position 5 of the inherited toolbar.
            this.toolStripBase.Items.Insert(5, tsFunktionen);

            // The VDA4905 submenu, its texts, sizes and click handlers are set up only with the
            // license; without it the designer items have no handlers and are never shown.
            if (CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp._3eqsc8fbrrbkwwxy19xttq6q) > 0)
            {
                this.mivda4905.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.miVDA4905Import,
                this.miVDA4905Historie});
                this.mivda4905.Name = "mivda4905";
                this.mivda4905.Size = new System.Drawing.Size(100, 22);
                this.mivda4905.Text = Sprachtools.Translate("VDA4905");
                // 
                // miVDA4905Import
                // 
                this.miVDA4905Import.Name = "miVDA4905Import";
                this.miVDA4905Import.Size = new System.Drawing.Size(100, 22);
                this.miVDA4905Import.Text = Sprachtools.Translate("Import Lieferabrufe");
                this.miVDA4905Import.Click += new System.EventHandler(this.miVDA4905Import_Click);
                // 
                // miVDA4905Historie
                // 
                this.miVDA4905Historie.Name = "miVDA4905Historie";
                this.miVDA4905Historie.Size = new System.Drawing.Size(100, 22);
                this.miVDA4905Historie.Text = Sprachtools.Translate("Historie");
                this.miVDA4905Historie.Click += new System.EventHandler(this.miVDA4905Historie_Click);
                // The submenu is framed by a separator above and below.
                tsFunktionen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                    this.separator,
                this.mivda4905,
                    this.separator1});
            }

            // The XML import needs both write access for the role and its license; the menu item
            // is created fresh here with its handler.
            if (User.Current.RolePermission("65", RoleAccess.Write) && CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp._3eqsc8fbrrbkwwxywlq_4) > 0)
            {
                this.miImportXML = new System.Windows.Forms.ToolStripMenuItem(Sprachtools.Translate("Import XML"));
                this.miImportXML.Name = "miImportXML";
                this.miImportXML.Size = new System.Drawing.Size(100, 22);
                this.miImportXML.Click += new System.EventHandler(this.miImportXML_Click);

                tsFunktionen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.miImportXML,
                    this.separator2});
            }

            // Both export entries and their separator are added only with the license; their
            // handlers come from InitializeComponent.
            if (CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp._3eqsc8fbrrbkwwxy8ahoe) > 0)
            {
                tsFunktionen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                miExportRechnung,
                miExportAlleRechnungen,
                    separator7});
            }

            // The archive entry is set up without any license check; UpdateButtons enables it from
            // PermSet.Edit.
            this.miLVArchivieren.Name = "miLVArchivieren";
            this.miLVArchivieren.Size = new System.Drawing.Size(100, 22);
            this.miLVArchivieren.Text = Sprachtools.Translate("Archivieren");
            this.miLVArchivieren.Click += new System.EventHandler(this.miLVArchivieren_Click);

			// Funktionen.
			tsFunktionen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.miLVArchivieren,
                this.separator6,
                this.miAbschließen,
                this.miVorbelege
            });
		}


		/// <summary>Neuen Beleg anlegen.
		/// </summary>
		protected override void Neu()
		{
			// Example: with ImmerletztenBelegTypVK set and no type remembered yet, the configured
			// default type is stored in letzterBelegTyp and used; once a type is remembered, it
			// wins over the default.
			WindowsControlLibrary.Belege.BelegTyp bt;

			Konfiguration konfig = User.Current.Konfig;

			if (konfig.ImmerletztenBelegTypVK)
			{
				if (letzterBelegTyp == WindowsControlLibrary.Belege.BelegTyp.None)
					letzterBelegTyp = konfig.NeuBelegTypVK.BelegTyp;

				bt = letzterBelegTyp;
			}
			else
			{
				bt = konfig.NeuBelegTypVK.BelegTyp;
			}

			NeuerBeleg(bt);
		}


		/// <summary>Belegsuche durchführen.
		/// </summary>
		public void SucheBeginnen()
		{
			// Runs the search through the base reload instead of calling the panel directly.
			this.Neuladen();
		}


		/// <summary>Belegsuche durchführen.
		/// </summary>
		public void SucheBeginnenMitAuswahl()
		{
			// Passed straight to the panel.
			ucSuchPanel.SucheBeginnenMitAuswahl();
		}


		/// <summary>Buttonhandling.
		/// </summary>
		protected override void UpdateButtons()
		{
			// The base sets its buttons first; the assignments below override its values for these
			// entries.
			base.UpdateButtons();
			// Archivieren und Beleg abschließen nur mit dem Recht, das ihre Handler fragen (PermSet.Edit)
			miLVArchivieren.Enabled = miAbschließen.Enabled = PermSet.Edit;

            // Example: a credit note with no positions disables the export, an invoice with at
            // least one position enables it, and any other type or no document disables it.
            if (miExportRechnung != null) {
                if (Beleg != null && (Beleg.BelegTyp == BelegTyp.Ausgangsrechnung || Beleg.BelegTyp == BelegTyp.Gutschrift))
                {
                    if (Beleg.Positionen.Count > 0)
                        miExportRechnung.Enabled = true;
                    else
                        miExportRechnung.Enabled = false;
                }
                else
                    miExportRechnung.Enabled = false;
            }
		}


		/// <summary>Wird aufgerufen wenn sich der Inhalt des BelegPanels ändert.
		/// </summary>
		/// <param name="sender">Auslösendes Steuerelement.</param>
		/// <param name="e">Ereignisargumente.</param>
		private void HandleUcSuchPanelBelegChangedEvent(object sender, EventArgs e)
		{
			// Protection and the quantity button are reset before the new selection is checked, so
			// every branch starts from an editable state.
			lvPositionen.Protected = false;

			buMengeGleichRestmenge.Enabled = true;

			// The previous document leaves edit mode unless it is one of the main documents locked
			// for the transfer, whose lock must stay.
			if (mAusgewaehlterBeleg != null && mAusgewaehlterBeleg.Editiermodus)
			{
				if (this.übfGesperrteHB == null || !(this.übfGesperrteHB.Contains(mAusgewaehlterBeleg.ID)))
				{
					mAusgewaehlterBeleg.LeaveEditmode();
				}
			}

			this.mAusgewaehlterBeleg = ucSuchPanel.CurrentBeleg;

			if (this.mAusgewaehlterBeleg != null)
			{
				// A main document locked for the transfer does not query edit mode; it takes the
				// row lock token of the locked copy in the target document.
				if (übfGesperrteHB.Contains(mAusgewaehlterBeleg.ID))
				{
					this.mAusgewaehlterBeleg.SetRowLockerToken(this.ZielBeleg.GetGesperrtenBeleg(mAusgewaehlterBeleg.ID).RowLockerToken);
				}
				else
				{
					// If any main document of the selection, other than those locked for the
					// transfer, is in edit mode elsewhere, the list is protected, quantity
					// takeover is blocked and the handler returns.
					foreach (int elem in mAusgewaehlterBeleg.HauptbelegeIDs)
					{
						if (!(this.übfGesperrteHB.Contains(elem)) && mAusgewaehlterBeleg.CheckEditmode(elem) != 0)
						{
							this.lvPositionen.Protected = true;
							this.buMengeGleichRestmenge.Enabled = false;
							this.mAusgewaehlterBeleg.SetRowLockerToken(this.ZielBeleg.GetGesperrtenBeleg(mAusgewaehlterBeleg.ID).RowLockerToken);
							return;
						}
					}

					try
					{
						// Nonzero means the document itself is being edited elsewhere: it stays
						// read-only and cannot be taken over; zero puts it into edit mode with the
						// form's token and enables takeover.
						if (this.mAusgewaehlterBeleg.CheckEditmode() != 0)
						{
							this.lvPositionen.Protected = true;
							this.buMengeGleichRestmenge.Enabled=false;
							this.tsÜbernehmen.Enabled = false;
						}
						else
						{
							this.mAusgewaehlterBeleg.QueryEditmode(true, Token, this.übfGesperrteHB);
							this.tsÜbernehmen.Enabled = true;
						}
					}
					catch (Exception ex)
					{
						// An edit-mode failure wrapped as the inner exception makes the document
						// read-only like an existing lock; every other exception is rethrown.
						if (ex.InnerException is WindowsControlLibrary.EditmodeFailedException)
						{
							this.lvPositionen.Protected = true;
							this.buMengeGleichRestmenge.Enabled = false;
							this.tsÜbernehmen.Enabled = false;
						}
						else
						{
							throw ex;
						}
					}
				}
			}
		}


		/// <summary>Wird beim Anlegen eines Abrufauftrags ausgelöst.
		/// </summary>
		/// <param name="sender">Auslösendes Steuerelement.</param>
		/// <param name="e">Ereignisargumente.</param>
		private void miAbrufauftrag_Click(object sender, EventArgs e)
		{
			NeuerBeleg(BelegTyp.Abrufauftrag);
		}

		private void miAbrufKKL_Click(object sender, EventArgs e)
		{
			// Creates a document of type KundenKonsiABLwertung.
			NeuerBeleg(BelegTyp.KundenKonsiABLwertung);
		}


		/// <summary>Wird beim Anlegen einer Abschlagsrechnung ausgelöst.
		/// </summary>
		/// <param name="sender">Auslösendes Steuerelement.</param>
		/// <param name="e">Ereignisargumente.</param>
		private void miAbschlagsrechnung_Click(object sender, EventArgs e)
		{
			// An invoice of type Ausgangsrechnung with the partial-payment key; the final and
			// partial-final entries differ only in that key.
			NeuerBeleg(BelegTyp.Ausgangsrechnung, TypSchlüssel.VK_Abschlagsrechnung);
		}


		/// <summary>Wird beim Anlegen eines Angebots ausgelöst.
		/// </summary>
		/// <param name="sender">Auslösendes Steuerelement.</param>
		/// <param name="e">Ereignisargumente.</param>
		private void miAngebot_Click(object sender, EventArgs e)
		{
			NeuerBeleg(BelegTyp.Angebot);
		}


		/// <summary>Wird beim Anlegen eines Auftrags ausgelöst.
		/// </summary>
		/// <param name="sender">Auslösendes Steuerelement.</param>
		/// <param name="e">Ereignisargumente.</param>
		private void miAuftrag_Click(object sender, EventArgs e)
		{
			NeuerBeleg(BelegTyp.Auftrag);
		}


		/// <summary>Wird beim Anlegen einer Ausgangsrechnung ausgelöst.
		/// </summary>
		/// <param name="sender">Auslösendes Steuerelement.</param>
		/// <param name="e">Ereignisargumente.</param>
		private void miAusgangsrechnung_Click(object sender, EventArgs e)
		{
			NeuerBeleg(BelegTyp.Ausgangsrechnung);
		}


		/// <summary>Wird beim Anlegen eines Beistelleingangs ausgelöst.
		/// Betrifft Belegtyp Eingänge
		/// </summary>
		/// <param name="sender">Auslösendes Steuerelement.</param>
		/// <param name="e">Ereignisargumente.</param>
		private void miBeistelleingang_Click(object sender, EventArgs e)
		{
			NeuerBeleg(BelegTyp.Beistelleingang);
		}

        /// <summary>Wird beim Anlegen einer Einlagerung BS ausgelöst.
        /// Betrifft Belegtyp Eingänge
        /// </summary>
        /// <param name="sender">Auslösendes Steuerelement.</param>
        /// <param name="e">Ereignisargumente.</param>
        private void miEinlagerungBS_Click(object sender, EventArgs e)
		{
			// Creates a document of type Einlagerung_KBS.
			NeuerBeleg(BelegTyp.Einlagerung_KBS);
		}


		/// <summary>Wird beim Anlegen einer Einlagerung WR ausgelöst.
		/// Betrifft Belegtyp Eingänge
		/// </summary>
		/// <param name="sender">Auslösendes Steuerelement.</param>
		/// <param name="e">Ereignisargumente.</param>
		private void miEinlagerungWR_Click(object sender, EventArgs e)
		{
			// Creates a document of type Einlagerung_WN.
			NeuerBeleg(BelegTyp.Einlagerung_WN);
		}

        /// <summary>Wird beim Start des Exports aller Rechnungen ausgelöst.
        /// </summary>
        /// <param name="sender">Auslösendes Steuerelement.</param>
        /// <param name="e">Ereignisargumente.</param>
        private void miExportAlleRechnung_Click(object sender, EventArgs e) {
            try {
                // The export dialog is disposed by using; any exception is reduced to its message
                // text in a notification.
                using (ElektronischeRechnungExportForm eref = new ElektronischeRechnungExportForm(user, we)) {
                    eref.ShowDialog(this);
                }
            } catch (Exception exc) {
                ZephirEvents.Notification(exc.Message);
            }
        }

        /// <summary>Wird beim Start des Exports einer Rechnung ausgelöst.
        /// </summary>
        /// <param name="sender">Auslösendes Steuerelement.</param>
        /// <param name="e">Ereignisargumente.</param>
        private void miExportRechnung_Click(object sender, EventArgs e) {
            try {
                if (Beleg != null) {
                    // Chooses the exporter by comparing the configured electronic invoice type
                    // with UBLXML by ID; for any other type a ZugferdXMLExport is built and passed
                    // to BelegDrucken with the current Schnelldruck setting.
                    if (we.ElektronischeRechnungArt.ID == ElektronischeRechnungArt.UBLXML.ID) {
                        UBLXMLExport uXML = new UBLXMLExport(user, Beleg, we, false);
                    } else {
                        ZugferdXMLExport ZXML = new ZugferdXMLExport(user, Beleg, we, false);
                        BelegDrucken(false, Schnelldruck, true, ZXML);
                    }
                }
            } catch (Exception exc) {
                // Errors from either exporter or from printing are shown as a message only.
                ZephirEvents.Notification(exc.Message);
            }
        }

        /// <summary>Wird beim Anlegen einer Gutschrift ausgelöst.
        /// </summary>
        /// <param name="sender">Auslösendes Steuerelement.</param>
        /// <param name="e">Ereignisargumente.</param>
        private void miGutschrift_Click(object sender, EventArgs e)
		{
			NeuerBeleg(BelegTyp.Gutschrift);
		}


		/// <summary>Wird beim Anlegen eines Lieferscheins ausgelöst.
		/// </summary>
		/// <param name="sender">Auslösendes Steuerelement.</param>
		/// <param name="e">Ereignisargumente.</param>
		private void miLieferschein_Click(object sender, EventArgs e)
		{
			NeuerBeleg(BelegTyp.Lieferschein);
		}


		/// <summary>Starten und beenden der Archivierung
		/// </summary>
		public void miLVArchivieren_Click(object sender, EventArgs e)
		{
			Archivieren();
		}


		/// <summary>Wird beim Anlegen einer Proformarechnung ausgelöst.
		/// </summary>
		/// <param name="sender">Auslösendes Steuerelement.</param>
		/// <param name="e">Ereignisargumente.</param>
		private void miProformarechnung_Click(object sender, EventArgs e)
		{
			NeuerBeleg(BelegTyp.Proformarechnung);
		}


		/// <summary>Wird beim Anlegen eines Rücknahmeauftrag ausgelöst.
		/// </summary>
		/// <param name="sender">Auslösendes Steuerelement.</param>
		/// <param name="e">Ereignisargumente.</param>
		private void miRücknahmeauftrag_Click(object sender, EventArgs e)
		{
			NeuerBeleg(BelegTyp.Rücknahmeauftrag);
		}


		/// <summary>Wird beim Anlegen eines Rüstscheins ausgelöst.
		/// </summary>
		/// <param name="sender">Auslösendes Steuerelement.</param>
		/// <param name="e">Ereignisargumente.</param>
		private void miRüstschein_Click(object sender, EventArgs e)
		{
			NeuerBeleg(BelegTyp.Rüstschein);
		}


		/// <summary>Wird beim Anlegen einer Schlussrechnung ausgelöst.
		/// </summary>
		/// <param name="sender">Auslösendes Steuerelement.</param>
		/// <param name="e">Ereignisargumente.</param>
		private void miSchlussrechnung_Click(object sender, EventArgs e)
		{
			NeuerBeleg(BelegTyp.Ausgangsrechnung, TypSchlüssel.VK_Schlussrechnung);
		}


		/// <summary>Wird beim Anlegen einer Stornierung ausgelöst.
		/// </summary>
		/// <param name="sender">Auslösendes Steuerelement.</param>
		/// <param name="e">Ereignisargumente.</param>
		private void miStornoauftrag_Click(object sender, EventArgs e)
		{
			// The Stornierung entry creates a document of type Stornogutschrift.
			NeuerBeleg(BelegTyp.Stornogutschrift);
		}


		/// <summary>Wird beim Anlegen einer Teilschlussrechnung ausgelöst.
		/// </summary>
		/// <param name="sender">Auslösendes Steuerelement.</param>
		/// <param name="e">Ereignisargumente.</param>
		private void miTeilschlussrechnung_Click(object sender, EventArgs e)
		{
			NeuerBeleg(BelegTyp.Ausgangsrechnung, TypSchlüssel.VK_Teilschlussrechnung);
		}


		/// <summary>Wird beim Anlegen einer Verbrauchmeldung ausgelöst.
		/// </summary>
		/// <param name="sender">Auslösendes Steuerelement.</param>
		/// <param name="e">Ereignisargumente.</param>
		private void miVerbrauchsmeldungKBS_Click(object sender, EventArgs e)
		{
			NeuerBeleg(BelegTyp.Verbrauchsmeldung_KBS);
		}


		/// <summary>Starten Historie.
		/// </summary>
		private void miVDA4905Historie_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Opens the history as an MDI child of this form; on failure an error dialog
				// appears that does not close the application when its button is clicked.
				MdiHelper.AddChild(new VDA.ImportHistorieFormular(), this);
			}
			catch (Exception ex)
			{
				using (ErrorDialog errorDialog = new ErrorDialog(ex, Sprachtools.S_Fehler, Sprachtools.Translate("Beim Anzeigen der Historie ist eine Fehler aufgetreten.")))
				{
					errorDialog.ExitOnButtonClick = false;
					errorDialog.ShowDialog(this);
				}
			}
		}


		/// <summary>Start import
		/// </summary>
		private void miVDA4905Import_Click(object sender, System.EventArgs e)
		{
			// Runs the static import with this form as owner, then starts a new search so imported
			// documents show up in the list.
			VDA4905import(this);
			ucSuchPanel.SucheBeginnen();
		}


		/// <summary>Zeigt die Verfügbarkeit der Artikelpositionen des aktuellen Belegs an.
		/// </summary>
		/// <param name="sender">Auslösendes Steuerelement.</param>
		/// <param name="e">Ereignisargumente.</param>
        private void miVerfügbarkeit_Click(object sender, EventArgs e)
		{
			// Without a selected document the click does nothing.
			if (beleg != null)
			{
				Lieferdetails ld = new Lieferdetails();
				ld.VerfügbarkeitAnzeigen(this, beleg.ArtikelPositionen);
			}
		}

        private void miVerschrottung_Click(object sender, EventArgs e) {

        }

        /// <summary>Wird beim Anlegen einer Warenrücknahme ausgelöst.
		/// </summary>
		/// <param name="sender">Auslösendes Steuerelement.</param>
		/// <param name="e">Ereignisargumente.</param>
		private void miWarenrücknahme_Click(object sender, EventArgs e)
		{
			NeuerBeleg(BelegTyp.Warenrücknahme);
		}


		/// <summary>Weiterreichen von Buttonclicks an die Funktion.
		/// </summary>
		protected override void OnToolstripItemClick( ToolStripItemClickedEventArgs e )
		{
			// A click on Funktionen never reaches the base; the drop-down opens only when the
			// button is enabled, visible and its button part was pressed, and every other item
			// goes to the base handler.
			if (e.ClickedItem == this.tsFunktionen)
			{
				if (!tsFunktionen.Enabled || !tsFunktionen.Visible) 
					return;
				if (tsFunktionen.ButtonPressed)
					tsFunktionen.ShowDropDown();
			}
			else
				base.OnToolstripItemClick(e);
		}


		/// <summary>Verarbeitet Tastatureingaben.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Only as an MDI child are the configured key bindings checked in this fixed order;
			// the first match runs its handler and consumes the key.
			if (IsMdiChild)
			{
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Verk_Angebot_erstellen))
				{
					miAngebot_Click(null, null);
					return true;
				}
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Verk_Auftrag_erstellen))
				{
					miAuftrag_Click(null, null);
					return true;
				}
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Verk_Rechnung_erstellen))
				{
					miAusgangsrechnung_Click(null, null);
					return true;
				}
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Verk_Proformarechnung_erstellen))
				{
					miProformarechnung_Click(null, null);
					return true;
				}
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Verk_Lieferschein_erstellen))
				{
					miLieferschein_Click(null, null);
					return true;
				}
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Verk_Rüstschein_erstellen))
				{
					miRüstschein_Click(null, null);
					return true;
				}
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Verk_Rücknahmeauftrag_erstellen))
				{
					miRücknahmeauftrag_Click(null, null);
					return true;
				}
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Verk_Warenrücknahme_erstellen))
				{
					miWarenrücknahme_Click(null, null);
					return true;
				}
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Verk_Einlagerungsanforderung_WR_erstellen))
				{
					miEinlagerungWR_Click(null, null);
					return true;
				}
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Verk_Gutschrift_erstellen))
				{
					miGutschrift_Click(null, null);
					return true;
				}
                if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Verk_Abrufauftrag_erstellen))
				{
					miAbrufauftrag_Click(null, null);
					return true;
				}
				if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.VK_VDA4905_Importieren))
				{
					miVDA4905Import_Click(null, null);
					return true;
				}
			}
			else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Suche_Starten))
			{
				return true;
			}

			// Any key not matched above goes to the base handling, including the designer shortcut
			// keys of the menu entries.
			return base.ProcessCmdKey(ref msg, keyData);
		}


		/// <summary>Anpassen der Berechtigungen im Neu-Dropdown.
		/// </summary>
		private void tsNeuDropDown_Click(object sender, EventArgs e)
		{
			// Both storage entries depend on the same setting, EinlagerungErzeugen.
			this.miRüstschein.Enabled = we.RüstscheinErzeugen;
			this.miEinlagerungBS.Enabled = we.EinlagerungErzeugen;
			this.miEinlagerungWR.Enabled = we.EinlagerungErzeugen;
		}


		/// <summary>
		/// Reicht die Auswahl eines Belegs im Suchpanel weiter.
		/// </summary>
		/// <param name="sender">Auslösendes Steuerelement.</param>
		/// <param name="e">Ereignisargumente.</param>
		private void ucSuchPanel_SelectionChanged(object sender, EventArgs e)
		{
			// Passes the panel as sender to the base.
			this.OnBelegAusgewählt(sender);
		}


		/// <summary>
		/// Import einer VDA4905 Datei.
		/// </summary>
		public static void VDA4905import(Form Form)
		{
			// Static so other forms can call it; a null owner falls back to the main window for
			// every dialog shown after the file dialog, which always uses the main window.
			try
			{
				using (OpenFileDialog ofd = new OpenFileDialog())
				{
					ofd.Title = Sprachtools.Translate("Importdatei öffnen");
					ofd.Filter = "Alle Dateien (*.*)|*.*";

					// Continues only on OK with a non-empty file name; otherwise nothing happens
					// and the cleanup runs.
					if (ofd.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK && ofd.FileName != "")
					{

						// The reader is created by name from the EDI library and cast to
						// IVDAreader; there is no catch here, so any exception leaves the method
						// after the cleanup in finally.
						IVDAreader vdaRead = (IVDAreader) ObjectSupport.ObjectLoader(WindowsControlLibrary.Interfaces.Dlls.EDI, "VDA.VDA4905");
						string result = vdaRead.LoadFile(ofd.FileName);
						// Any message text from reading is shown in an event log window whose
						// title depends on IsOK; no text and no success gives a generic warning
						// instead.
						if (!System.String.IsNullOrEmpty(result))
						{
							using (EventLogWindow evwin = new EventLogWindow(result, (vdaRead.IsOK ? Sprachtools.Translate("Import Lieferabrufe - Meldungen") : Sprachtools.Translate("Fehler beim Import von Lieferabrufen"))))
							{
								evwin.ShowDialog(Form == null ? ZephirBaseForm4.MainWindow : Form);
							}
						}
						else if (!vdaRead.IsOK)
						{
							MessageBox.Show(Form == null ? ZephirBaseForm4.MainWindow : Form, Sprachtools.Translate("Beim Einlesen der Datei ist ein unbekannter Fehler aufgetreten."), Sprachtools.Translate("Fehler bei VDA4905-Import"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						// The dialog chain continues only after a successful read, even if a
						// message text was shown.
						if (vdaRead.IsOK)
						{
							// The progress bar covers only the initialization of the dialog and is
							// closed before the dialog is shown.
							ProgressDialogAsync.StartProgressbar(Form, Sprachtools.Translate("Lese Datei..."));
							using (IVDA4905dialog vdaDialog = (IVDA4905dialog)ObjectSupport.ObjectLoader(WindowsControlLibrary.Interfaces.Dlls.EDI, "VDA.VDA4905dialog"))
							{
								vdaDialog.Initialize(vdaRead);
								ProgressDialogAsync.DisposeProgressbar();
								if (vdaDialog.ShowDialog(Form == null ? ZephirBaseForm4.MainWindow : Form) == DialogResult.OK)
								{
									// The import runs only when the user confirms the dialog with
									// OK; the final dialog then opens with the tax key cache
									// switched on.
									vdaRead.CreateImport().LieferabrufImport(Form);
									using (IVDA4905dialog vdaDialogFertig = (IVDA4905dialog)ObjectSupport.ObjectLoader(WindowsControlLibrary.Interfaces.Dlls.EDI, "VDA.VDA4905fertigDialog"))
									{
										Steuerschlüssel.CacheDataFromDB = true;
										vdaDialogFertig.Initialize(vdaRead);
										vdaDialogFertig.ShowDialog(Form == null ? ZephirBaseForm4.MainWindow : Form);
									}
								}
							}
						}
					}
				}
			}
			finally
			{
				// Resets the tax key cache flag and closes any progress bar on every path,
				// including exceptions.
				Steuerschlüssel.CacheDataFromDB = false;
				ProgressDialogAsync.DisposeProgressbar();
			}
			// Reached only when nothing threw; it brings the main window back to the front.
			ZephirBaseForm4.MainWindow.Select();
		}


		/// <summary>Verwendete Ressourcen freigeben.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the container only for explicit disposal; the base cleanup runs in both
			// cases.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Designer layout: it overrides sizes and positions of inherited controls, sets the
		/// shortcut keys and wires most click handlers, while the constructors later replace texts,
		/// the list width and the Funktionen image.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerkaufsBelegeFormular));
			this.miAngebot = new System.Windows.Forms.ToolStripMenuItem();
			this.separator3 = new System.Windows.Forms.ToolStripSeparator();
			this.miAuftrag = new System.Windows.Forms.ToolStripMenuItem();
			this.miRüstschein = new System.Windows.Forms.ToolStripMenuItem();
			this.miLieferschein = new System.Windows.Forms.ToolStripMenuItem();
			this.separator4 = new System.Windows.Forms.ToolStripSeparator();
			this.miProformarechnung = new System.Windows.Forms.ToolStripMenuItem();
			this.miAusgangsrechnung = new System.Windows.Forms.ToolStripMenuItem();
			this.miGEAB_Rechnung = new System.Windows.Forms.ToolStripMenuItem();
			this.miAbschlagsrechnung = new System.Windows.Forms.ToolStripMenuItem();
			this.miTeilschlussrechnung = new System.Windows.Forms.ToolStripMenuItem();
			this.miSchlussrechnung = new System.Windows.Forms.ToolStripMenuItem();
			this.separator5 = new System.Windows.Forms.ToolStripSeparator();
			this.miRücknahmeauftrag = new System.Windows.Forms.ToolStripMenuItem();
			this.miWarenrückgabe = new System.Windows.Forms.ToolStripMenuItem();
			this.miEinlagerungWR = new System.Windows.Forms.ToolStripMenuItem();
			this.miGutschrift = new System.Windows.Forms.ToolStripMenuItem();
			this.miAbrufauftrag = new System.Windows.Forms.ToolStripMenuItem();
			this.miBeistelleingang = new System.Windows.Forms.ToolStripMenuItem();
			this.miEinlagerungBS = new System.Windows.Forms.ToolStripMenuItem();
			this.miStornoauftrag = new System.Windows.Forms.ToolStripMenuItem();
			this.miVerbrauchsmeldungKBS = new System.Windows.Forms.ToolStripMenuItem();
			this.miAbrufKKL = new System.Windows.Forms.ToolStripMenuItem();
			this.ucSuchPanel = new VerkaufBelegeSuchPanel();
			this.tsFunktionen = new System.Windows.Forms.ToolStripSplitButton();
			this.miVerfügbarkeit = new System.Windows.Forms.ToolStripMenuItem();
			this.mivda4905 = new System.Windows.Forms.ToolStripMenuItem();
			this.miVDA4905Import = new System.Windows.Forms.ToolStripMenuItem();
			this.miVDA4905Historie = new System.Windows.Forms.ToolStripMenuItem();
			this.miExportRechnung = new System.Windows.Forms.ToolStripMenuItem();
			this.miExportAlleRechnungen = new System.Windows.Forms.ToolStripMenuItem();
			this.miVDA4905Kommissionierliste = new System.Windows.Forms.ToolStripMenuItem();
			this.miLVArchivieren = new System.Windows.Forms.ToolStripMenuItem();
			this.miVerschrottung = new System.Windows.Forms.ToolStripMenuItem();
			this.gbPositionen.SuspendLayout();
			this.tcFormular.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.grpAllgemein.SuspendLayout();
			this.panelDetails.SuspendLayout();
			this.splitterDetails.SuspendLayout();
			this.buttonpanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// cobBruttoNetto
			// 
			this.cobBruttoNetto.Location = new System.Drawing.Point(252, 56);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(342, 56);
			// 
			// gbPositionen
			// 
			this.gbPositionen.Size = new System.Drawing.Size(618, 431);
			// 
			// tcFormular
			// 
			this.tcFormular.Size = new System.Drawing.Size(626, 685);
			// 
			// tabPage1
			// 
			this.tabPage1.Size = new System.Drawing.Size(618, 657);
			// 
			// lvPositionen
			// 
			this.lvPositionen.Location = new System.Drawing.Point(3, 46);
			this.lvPositionen.Size = new System.Drawing.Size(1220, 373);
			// 
			// groupBox3
			// 
			this.groupBox3.Size = new System.Drawing.Size(618, 74);
			// 
			// tbBelegRabatt
			// 
			this.tbBelegRabatt.Location = new System.Drawing.Point(390, 56);
			// 
			// cbRechnungErhalten
			// 
			this.cbRechnungErhalten.Location = new System.Drawing.Point(463, 32);
			// 
			// cbWareErhalten
			// 
			this.cbWareErhalten.Location = new System.Drawing.Point(463, 14);
			// 
			// cbVerbucht
			// 
			this.cbVerbucht.Location = new System.Drawing.Point(463, 32);
			// 
			// cbDATEVausgelagert
			// 
			this.cbDATEVausgelagert.Location = new System.Drawing.Point(463, 50);
			// 
			// cbVersendet
			// 
			this.cbVersendet.Location = new System.Drawing.Point(463, 50);
			// 
			// cbBezahlt
			// 
			this.cbBezahlt.Location = new System.Drawing.Point(463, 14);
			// 
			// imageList2
			// 
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.Images.SetKeyName(0, "");
			this.imageList2.Images.SetKeyName(1, "");
			this.imageList2.Images.SetKeyName(2, "");
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(445, 56);
			// 
			// tbBelegnummer2
			// 
			this.tbBelegnummer2.Size = new System.Drawing.Size(90, 21);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(202, 56);
			// 
			// grpAllgemein
			// 
			this.grpAllgemein.Size = new System.Drawing.Size(618, 152);
			this.cbVersendet.AutoSize = false;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(582, 56);
			// 
			// tbEnergieZuschlag
			// 
			this.tbEnergieZuschlag.Location = new System.Drawing.Point(527, 56);
			this.toolTip.SetToolTip(this.tbEnergieZuschlag, "Materialsteuerungszuschlag/ Energiekostenzuschlag (MTZ/ETZ)");
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.Location = new System.Drawing.Point(467, 56);
			// 
			// panelDetails
			// 
			this.panelDetails.Location = new System.Drawing.Point(396, 45);
			this.panelDetails.Size = new System.Drawing.Size(626, 685);
			// 
			// splitterDetails
			// 
			this.splitterDetails.Location = new System.Drawing.Point(375, 45);
			this.splitterDetails.MinExtra = 373;
			this.splitterDetails.MinSize = 626;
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
			// buttonpanel
			// 
			this.buttonpanel.Location = new System.Drawing.Point(0, 694);
			this.buttonpanel.Size = new System.Drawing.Size(375, 36);
			// 
			// miAngebot
			// 
			this.miAngebot.Name = "miAngebot";
			this.miAngebot.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D0)));
			this.miAngebot.Size = new System.Drawing.Size(100, 22);
			this.miAngebot.Text = "Angebot";
			this.miAngebot.Click += new System.EventHandler(this.miAngebot_Click);
			// 
			// separator3
			// 
			this.separator3.Name = "separator3";
			this.separator3.Size = new System.Drawing.Size(209, 6);
			// 
			// miAuftrag
			// 
			this.miAuftrag.Name = "miAuftrag";
			this.miAuftrag.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D1)));
			this.miAuftrag.Size = new System.Drawing.Size(100, 22);
			this.miAuftrag.Text = "Auftrag";
			this.miAuftrag.Click += new System.EventHandler(this.miAuftrag_Click);
			// 
			// miRüstschein
			// 
			this.miRüstschein.Name = "miRüstschein";
			this.miRüstschein.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D2)));
			this.miRüstschein.Size = new System.Drawing.Size(100, 22);
			this.miRüstschein.Text = "Rüstschein";
			this.miRüstschein.Click += new System.EventHandler(this.miRüstschein_Click);
			// 
			// miLieferschein
			// 
			this.miLieferschein.Name = "miLieferschein";
			this.miLieferschein.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D3)));
			this.miLieferschein.Size = new System.Drawing.Size(100, 22);
			this.miLieferschein.Text = "Lieferschein";
			this.miLieferschein.Click += new System.EventHandler(this.miLieferschein_Click);
			// 
			// separator4
			// 
			this.separator4.Name = "separator4";
			this.separator4.Size = new System.Drawing.Size(209, 6);
			// 
			// miProformarechnung
			// 
			this.miProformarechnung.Name = "miProformarechnung";
			this.miProformarechnung.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D4)));
			this.miProformarechnung.Size = new System.Drawing.Size(100, 22);
			this.miProformarechnung.Text = "Proformarechnung";
			this.miProformarechnung.Click += new System.EventHandler(this.miProformarechnung_Click);
			// 
			// miAusgangsrechnung
			// 
			this.miAusgangsrechnung.Name = "miAusgangsrechnung";
			this.miAusgangsrechnung.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D5)));
			this.miAusgangsrechnung.Size = new System.Drawing.Size(100, 22);
			this.miAusgangsrechnung.Text = "Rechnung";
			this.miAusgangsrechnung.Click += new System.EventHandler(this.miAusgangsrechnung_Click);
			// 
			// miGEAB_Rechnung
			// 
			this.miGEAB_Rechnung.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miAbschlagsrechnung,
			this.miTeilschlussrechnung,
			this.miSchlussrechnung});
			this.miGEAB_Rechnung.Name = "miGEAB_Rechnung";
			this.miGEAB_Rechnung.Size = new System.Drawing.Size(100, 22);
			this.miGEAB_Rechnung.Text = "GAEB-Rechnung";
			// 
			// miAbschlagsrechnung
			// 
			this.miAbschlagsrechnung.Name = "miAbschlagsrechnung";
			this.miAbschlagsrechnung.Size = new System.Drawing.Size(179, 22);
			this.miAbschlagsrechnung.Text = "Abschlagsrechnung";
			this.miAbschlagsrechnung.Click += new System.EventHandler(this.miAbschlagsrechnung_Click);
			// 
			// miTeilschlussrechnung
			// 
			this.miTeilschlussrechnung.Name = "miTeilschlussrechnung";
			this.miTeilschlussrechnung.Size = new System.Drawing.Size(179, 22);
			this.miTeilschlussrechnung.Text = "Teilschlussrechnung";
			this.miTeilschlussrechnung.Click += new System.EventHandler(this.miTeilschlussrechnung_Click);
			// 
			// miSchlussrechnung
			// 
			this.miSchlussrechnung.Name = "miSchlussrechnung";
			this.miSchlussrechnung.Size = new System.Drawing.Size(179, 22);
			this.miSchlussrechnung.Text = "Schlussrechnung";
			this.miSchlussrechnung.Click += new System.EventHandler(this.miSchlussrechnung_Click);
			// 
			// separator5
			// 
			this.separator5.Name = "separator5";
			this.separator5.Size = new System.Drawing.Size(209, 6);
			// 
			// miRücknahmeauftrag
			// 
			this.miRücknahmeauftrag.Name = "miRücknahmeauftrag";
			this.miRücknahmeauftrag.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D6)));
			this.miRücknahmeauftrag.Size = new System.Drawing.Size(100, 22);
			this.miRücknahmeauftrag.Text = "Rücknahmeauftrag";
			this.miRücknahmeauftrag.Click += new System.EventHandler(this.miRücknahmeauftrag_Click);
			// 
			// miWarenrückgabe
			// 
			this.miWarenrückgabe.Name = "miWarenrückgabe";
			this.miWarenrückgabe.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D7)));
			this.miWarenrückgabe.Size = new System.Drawing.Size(100, 22);
			this.miWarenrückgabe.Text = "Warenrücknahme";
			this.miWarenrückgabe.Click += new System.EventHandler(this.miWarenrücknahme_Click);
			// 
			// miEinlagerungWR
			// 
			this.miEinlagerungWR.Name = "miEinlagerungWR";
			this.miEinlagerungWR.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.W)));
			this.miEinlagerungWR.Size = new System.Drawing.Size(100, 22);
			this.miEinlagerungWR.Text = "Einlagerung WN";
			this.miEinlagerungWR.Click += new System.EventHandler(this.miEinlagerungWR_Click);
			// 
			// miGutschrift
			// 
			this.miGutschrift.Name = "miGutschrift";
			this.miGutschrift.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D8)));
			this.miGutschrift.Size = new System.Drawing.Size(100, 22);
			this.miGutschrift.Text = "Gutschrift";
			this.miGutschrift.Click += new System.EventHandler(this.miGutschrift_Click);
			// 
			// miAbrufauftrag
			// 
			this.miAbrufauftrag.Name = "miAbrufauftrag";
			this.miAbrufauftrag.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D9)));
			this.miAbrufauftrag.Size = new System.Drawing.Size(100, 22);
			this.miAbrufauftrag.Text = "Abrufauftrag";
			this.miAbrufauftrag.Click += new System.EventHandler(this.miAbrufauftrag_Click);
			// 
			// miBeistelleingang
			// 
			this.miBeistelleingang.Name = "miBeistelleingang";
			this.miBeistelleingang.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
			this.miBeistelleingang.Size = new System.Drawing.Size(100, 22);
			this.miBeistelleingang.Text = "Beistelleingang";
			this.miBeistelleingang.Click += new System.EventHandler(this.miBeistelleingang_Click);
			// 
			// miEinlagerungBS
			// 
			this.miEinlagerungBS.Name = "miEinlagerungBS";
			this.miEinlagerungBS.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
			this.miEinlagerungBS.Size = new System.Drawing.Size(100, 22);
			this.miEinlagerungBS.Text = "Einlagerung KB";
			this.miEinlagerungBS.Click += new System.EventHandler(this.miEinlagerungBS_Click);
			// 
			// miStornoauftrag
			// 
			this.miStornoauftrag.Name = "miStornoauftrag";
			this.miStornoauftrag.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.E)));
			this.miStornoauftrag.Size = new System.Drawing.Size(100, 22);
			this.miStornoauftrag.Text = "Stornierung";
			this.miStornoauftrag.Click += new System.EventHandler(this.miStornoauftrag_Click);
			// 
			// miVerbrauchsmeldungKBS
			// 
			this.miVerbrauchsmeldungKBS.Name = "miVerbrauchsmeldungKBS";
			this.miVerbrauchsmeldungKBS.Size = new System.Drawing.Size(100, 22);
			this.miVerbrauchsmeldungKBS.Text = "Verbrauchsmeldung";
			this.miVerbrauchsmeldungKBS.Click += new System.EventHandler(this.miVerbrauchsmeldungKBS_Click);
			// 
			// miAbrufKKL
			// 
			this.miAbrufKKL.Name = "miAbrufKKL";
			this.miAbrufKKL.Size = new System.Drawing.Size(32, 19);
			this.miAbrufKKL.Text = "Abruf KKL";
			this.miAbrufKKL.Click += new System.EventHandler(this.miAbrufKKL_Click);
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 45);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(375, 685);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 46;
			// 
			// tsFunktionen
			// 
			this.tsFunktionen.AutoSize = false;
			this.tsFunktionen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.miVerfügbarkeit});
			this.tsFunktionen.Image = ((System.Drawing.Image)(resources.GetObject("tsFunktionen.Image")));
			this.tsFunktionen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsFunktionen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsFunktionen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsFunktionen.Name = "tsFunktionen";
			this.tsFunktionen.Size = new System.Drawing.Size(81, 36);
			this.tsFunktionen.Text = "Funktionen";
			this.tsFunktionen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsFunktionen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			// 
			// miVerfügbarkeit
			// 
			this.miVerfügbarkeit.Name = "miVerfügbarkeit";
			this.miVerfügbarkeit.Size = new System.Drawing.Size(183, 22);
			this.miVerfügbarkeit.Text = "Verfügbarkeit prüfen";
			this.miVerfügbarkeit.Click += new System.EventHandler(this.miVerfügbarkeit_Click);
			// 
			// mivda4905
			// 
			this.mivda4905.Name = "mivda4905";
			this.mivda4905.Size = new System.Drawing.Size(32, 19);
			// 
			// miVDA4905Import
			// 
			this.miVDA4905Import.Name = "miVDA4905Import";
			this.miVDA4905Import.Size = new System.Drawing.Size(32, 19);
			// 
			// miVDA4905Historie
			// 
			this.miVDA4905Historie.Name = "miVDA4905Historie";
			this.miVDA4905Historie.Size = new System.Drawing.Size(32, 19);
			// 
			// miVDA4905Kommissionierliste
			// 
			this.miVDA4905Kommissionierliste.Name = "miVDA4905Kommissionierliste";
			this.miVDA4905Kommissionierliste.Size = new System.Drawing.Size(32, 19);
			// 
			// miExportRechnung
			// 
			this.miExportRechnung.Name = "miExportRechnung";
			this.miExportRechnung.Size = new System.Drawing.Size(100, 22);
			this.miExportRechnung.Text = "Export: Akt. Rechnung";
			this.miExportRechnung.Click += new System.EventHandler(this.miExportRechnung_Click);
			// 
			// miExportAlleRechnungen
			// 
			this.miExportAlleRechnungen.Name = "miExportAlleRechnungen";
			this.miExportAlleRechnungen.Size = new System.Drawing.Size(100, 22);
			this.miExportAlleRechnungen.Text = "Export: alle Rechnungen";
			this.miExportAlleRechnungen.Click += new System.EventHandler(this.miExportAlleRechnung_Click);
			// 
			// miLVArchivieren
			// 
			this.miLVArchivieren.Name = "miLVArchivieren";
			this.miLVArchivieren.Size = new System.Drawing.Size(32, 19);
			// 
			// miVerschrottung
			// 
			this.miVerschrottung.Enabled = false;
			this.miVerschrottung.Name = "miVerschrottung";
			this.miVerschrottung.Size = new System.Drawing.Size(32, 19);
			this.miVerschrottung.Text = "Verschrottung";
			this.miVerschrottung.Click += new System.EventHandler(this.miVerschrottung_Click);
			// 
			// VerkaufsBelegeFormular
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.ClientSize = new System.Drawing.Size(1022, 730);
			this.Controls.Add(this.ucSuchPanel);
			this.MinimumSize = new System.Drawing.Size(1032, 500);
			this.Name = "VerkaufsBelegeFormular";
			this.Text = "Verkaufsbelege";
			this.Controls.SetChildIndex(this.panelDetails, 0);
			this.Controls.SetChildIndex(this.splitterDetails, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.buttonpanel, 0);
			this.gbPositionen.ResumeLayout(false);
			this.tcFormular.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.grpAllgemein.ResumeLayout(false);
			this.grpAllgemein.PerformLayout();
			this.panelDetails.ResumeLayout(false);
			this.splitterDetails.ResumeLayout(false);
			this.buttonpanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
