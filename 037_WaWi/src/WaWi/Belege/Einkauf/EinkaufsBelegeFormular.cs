/*
 * Hosts the purchasing document browser: a search panel feeds the selected document into the
 * inherited detail area, and toolbar menus create new documents of each purchase type, archive or
 * close the current one and, with the right role and license, export XML. The parameterless and
 * search constructors set up normal use and preselect a document. The transfer constructors attach
 * a target document, run a caller-supplied prolog, move all documents of the form's own controller
 * into the caller's controller and then work on that controller in transfer mode, optionally with
 * per-document lock handling and an advanced search on the positions list. Archiving sets or
 * clears the archive flag through edit mode and a quick save, and for a main document it can
 * spread to follow-up documents found by a four-part SQL union. Before an order is created, the
 * supplier number is checked against the customer rows flagged with an order block, and InitEK
 * runs last because it expects a logged-in user.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WaWi.Belege;
using WaWi.Belege.Base;
using WaWi.Belege.Einkauf;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Verkauf;
using CallaTia;

namespace WaWi.Belege.Einkauf
{
    public class EinkaufsBelegeFormular : WaWi.Belege.BaseGUI.BelegeFormularBase
    {
        #region Felder/Konstanten

        /// <summary>
        /// Both offsets are used only by lvPositionen_MouseDown, which shifts the advanced-search
        /// context menu 3 pixels right and 3 pixels down from the click point.
        /// </summary>
        private const int offsetX = 3; // Versatz des Kontextmenüs der Positionsliste ..
        private const int offsetY = 3; // .. gegenüber der Mausposition.

        /// <summary>
        /// Holds the document chosen in the search panel while transfer locking is active;
        /// HandleUcSuchPanelBelegChangedEvent releases the edit mode of the old value before it
        /// overwrites this field.
        /// </summary>
        private WaWi.Belege.Base.BelegBase mAusgewaehlterBeleg;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Exposed to the base class through the SuchPanel property, while this form reaches its
        /// purchase-specific members (BelegListViewAbschließen, ucGeschäftspartner, ActiveListView)
        /// through the field directly.
        /// </summary>
        private EinkaufsBelegeSuchPanel ucSuchPanel;
        private System.Windows.Forms.ImageList imageList3;
        /// <summary>
        /// Split button that InitEK inserts at index 5 of the inherited toolbar; its drop-down
        /// receives the optional XML export, archiving, closing and previous-documents entries.
        /// </summary>
        private System.Windows.Forms.ToolStripSplitButton tsFunktionen;
        /// <summary>
        /// Created in InitializeComponent with a placeholder size; InitEK later gives it its name,
        /// translated text, final size and click handler.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem miLVArchivieren;
        /// <summary>
        /// The creation items below get translated texts in InitNeuDropDown, which replace the
        /// German texts set by the designer code.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem miPreisanfrage;
        private System.Windows.Forms.ToolStripMenuItem miAbrufbestellung;
        private System.Windows.Forms.ToolStripSeparator separator;
        private System.Windows.Forms.ToolStripMenuItem miBestellung;
        private System.Windows.Forms.ToolStripMenuItem miProformarechnung;
        private System.Windows.Forms.ToolStripMenuItem miWareneingang;
        private System.Windows.Forms.ToolStripMenuItem miEinlagerung;
        private System.Windows.Forms.ToolStripMenuItem miEingangsrechnung;
        private System.Windows.Forms.ToolStripMenuItem miStornobestellung;
        private System.Windows.Forms.ToolStripSeparator separator1;
        private System.Windows.Forms.ToolStripMenuItem miRüstscheinLBS;
        private System.Windows.Forms.ToolStripMenuItem miBeistelllieferschein;
        private System.Windows.Forms.ToolStripMenuItem miVerbrauchsmeldungLBS;
        private System.Windows.Forms.ToolStripSeparator separator2;
        private System.Windows.Forms.ToolStripMenuItem miRückgabeauftrag;
        private System.Windows.Forms.ToolStripMenuItem miRüstscheinWR;
        private System.Windows.Forms.ToolStripMenuItem miWarenrückgabe;
        private System.Windows.Forms.ToolStripMenuItem miGutschrift;
        /// <summary>
        /// Enabled in InitEK from konsigationEnabled, and its click handler checks the same flag
        /// again before creating anything.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem miVerbrauchsmeldungLKL;
        private System.Windows.Forms.ToolStripMenuItem miVerschrottung;
        #endregion

        //---------------------------------------------------------------------

        #region Eigenschaften

        protected override WaWi.Belege.BaseGUI.BelegeSuchPanelBase SuchPanel
        {
            // Returns the purchase-specific panel typed as the base panel, so base-class code
            // drives searching, preselection and loading on it.
            get { return this.ucSuchPanel; }
        }

        #endregion

        //---------------------------------------------------------------------

        /// <summary>
        /// Constructor with no argument (MDI)
        /// </summary>
        public EinkaufsBelegeFormular()
            : this(false, "", BelegTyp.Keiner) { }

        /// <summary>
        /// Owned by the form and placed only in the Funktionen drop-down by InitEK; separator3 is
        /// added only when that drop-down already holds items at that point.
        /// </summary>
        private readonly System.Windows.Forms.ToolStripSeparator separator3 = new System.Windows.Forms.ToolStripSeparator(),
                                                                 separator4 = new System.Windows.Forms.ToolStripSeparator();

        /// <summary>
        /// Normal constructor: Suche is passed to the base Init, and Nummer with Typ go to
        /// Vorauswahl to preselect a document; the parameterless constructor passes false, "" and
        /// BelegTyp.Keiner.
        /// </summary>
        public EinkaufsBelegeFormular(bool Suche, string Nummer, BelegTyp Typ) :
            base(new CallaTia.LizenzTyp[] { LizenzTyp.Einkauf_Bestellungen, LizenzTyp.Einkauf_Bestellungen_SEPA, }, "0B")
        {
            // Must come first because every control used below is created here; the next statement
            // then sets the positions list to the group box width minus 8, e.g. 618 - 8 = 610
            // pixels instead of the designer's 804.
            this.InitializeComponent();

            // zur Problembehebung SplitContainer2 kann die Restmenge beim Belegwechsel nicht neu gesetzt werden
            this.lvPositionen.Width = gbPositionen.Width - 8;

            // Everything after this point, including InitEK's call to User.Current.RolePermission,
            // needs a logged-in user, so leaving here keeps the designer from running it.
            if (User.Current == null)
                return;   // Dieser RETURN muß hierhin! Er erkennt die Design-Situation

            // Replaces the image loaded from the form's resources in InitializeComponent with the
            // shared library icon.
            tsFunktionen.Image = WindowsControlLibrary.Properties.Resources.Funktionen;

            //stellt am Beleg einen Modus für Änderung des angezeigten Feldes "Restmenge" in den Positionsliste ein. false -> heißt Einkauf.
            lvPositionen.IsVerkaufsbelegelistview = false;

            // KundenArtikelnummer soll nur im Verkauf angezeigt werden
            lvPositionen.HideColumn(this.lvPositionen.chKundenartikelnummer);

            // Fills the "Neu" drop-down with the creation items before the base initialisation and
            // the menu adjustment run.
            this.InitNeuDropDown();

            // The user settings of the search panel are loaded only after the base Init has run.
            this.Init(Suche);
            this.ucSuchPanel.LoadUserSettings();

            // The search timer is started through the base-typed property, and the selection
            // handler is attached right after it.
            SuchPanel.SuchTimerStarten(this, EventArgs.Empty);
            // Each selection change in the panel is forwarded unchanged to OnBelegAusgewählt via
            // ucSuchPanel_SelectionChanged.
            this.ucSuchPanel.SelectionChanged += new EventHandler(this.ucSuchPanel_SelectionChanged);

            // The business-partner label shows the translated word for supplier, because this form
            // lists purchase documents.
            this.SetGeschäftspartnerBez(Sprachtools.Translate("Lieferant"));
            // With the default constructor this receives an empty number and BelegTyp.Keiner.
            this.SuchPanel.Vorauswahl(Nummer, Typ);

            
            // MenüAnpassen runs before ResetUserSettingsLoaded and InitEK, so the Funktionen
            // button is inserted only after the menu adjustment.
            MenüAnpassen();

            //Diese Restmengenmethode greift in die lvPositionenControlloogik ein. Wichtig wenn der Beleg beim Start von einen anderem Beleg gestartet wird. Diese Methode darf erst ganz am Ende aufgerufen werden.
            this.lvPositionen.ResetUserSettingsLoaded();

            // Inserts the Funktionen button and its entries; it is reached only when User.Current
            // is set, which its role check needs.
            this.InitEK();
        }



        // für den Konstruktor, der von außerhalb aufgerufen wird kommen noch ein paar zusätzliche Infos!
        protected internal EinkaufsBelegeFormular(IBeleg ZielBeleg, bool BelegSperren, Action<WaWi.Belege.BaseGUI.BelegeFormularBase> ÜberführungsProlog, BelegController BC4Übernahme)
            : this(ZielBeleg, BelegSperren, ÜberführungsProlog, BC4Übernahme, false)
        {
        }

        /// <summary>
        /// Transfer constructor: steps run in a fixed order: controls, design-time exit, menus,
        /// Init(false), parent controller link, target document, transfer init, settings, handlers,
        /// prolog, controller swap, loading, menus, InitEK and finally the optional advanced
        /// search.
        /// </summary>
        protected internal EinkaufsBelegeFormular(IBeleg ZielBeleg, bool BelegSperren, Action<WaWi.Belege.BaseGUI.BelegeFormularBase> ÜberführungsProlog, WaWi.Belege.Base.BelegController BC4Übernahme, bool enableSuchAdvanced) :
            base(ZielBeleg, new CallaTia.LizenzTyp[] { LizenzTyp.Einkauf_Bestellungen, LizenzTyp.Einkauf_Bestellungen_SEPA, }, "0B")
        {
            this.InitializeComponent();
            // zur Problembehebung SplitContainer2 kann die Restmenge beim Belegwechsel nicht neu gesetzt werden
            this.lvPositionen.Width = gbPositionen.Width - 8;

            // Same design-time exit as in the normal constructor; InitEK and the transfer steps
            // below need a logged-in user.
            if (User.Current == null)
                return;   // Dieser RETURN muß hierhin! Er erkennt die Design-Situation

            tsFunktionen.Image = WindowsControlLibrary.Properties.Resources.Funktionen;

            //stellt am Beleg einen Modus für Änderung des angezeigten Feldes "Restmenge" in den Positionsliste ein. false -> heißt Einkauf.
            lvPositionen.IsVerkaufsbelegelistview = false;

            // KundenArtikelnummer soll nur im Verkauf angezeigt werden
            lvPositionen.HideColumn(this.lvPositionen.chKundenartikelnummer);

            this.InitNeuDropDown();

            // Unlike the normal constructor, this one passes false to Init and neither starts the
            // search timer nor preselects a document.
            this.Init(false);

            //Demnach wir den Konstruktor nur von der der Übergang zu dem Überführungsformular so wie z. B. vom Verkauf zum EK Bestellung aufgerufen. Im Überführungsmodus kann man u. a nicht mehr Archivieren. Ferner werden bereits bestehende Belege
            //nicht erneut überführt, wie z. B. beim Doppelklick beim Wiard "Verkauf nach Einkauf" für den Beleg, welcher im Schritt1 bereits markiert wurde.
            if (null != ÜberführungsProlog && null != BC4Übernahme)
                belegController.Parent = BC4Übernahme;  // Im Überführungsmodus holen sich die Belege Standardwerte von unserem TransferControler ab

            // The target document is handed to the search panel before InitÜberführung and before
            // the documents are loaded.
            SuchPanel.SetZielBeleg(ZielBeleg);  
            this.InitÜberführung();   
            this.ucSuchPanel.LoadUserSettings();

            // Same selection forwarding as in the normal constructor.
            this.ucSuchPanel.SelectionChanged += new EventHandler(this.ucSuchPanel_SelectionChanged);

            // Wer es will kann bestimmte Artikelbelege allein als Überführungsbelege markieren
            if (BelegSperren)
            {
                // Only when BelegSperren is set does each change of the selected document lock it
                // or mark the positions list as protected.
                this.ucSuchPanel.BelegChanged += new EventHandler(this.HandleUcSuchPanelBelegChangedEvent);
            }

            // Kunden- oder Lieferantenlabel bei Überführung richtig setzen
            this.SetGeschäftspartnerBez(Sprachtools.Translate("Lieferant"));

            // The prolog and the caller's controller are needed together; if either is null the
            // form keeps its own controller and transfer mode is not set here.
            if (null != ÜberführungsProlog && null != BC4Übernahme)
            {
                // Überführungsgeschäft initialisieren
                ÜberführungsProlog(this);

                // The caller's controller is remembered, receives all documents of the form's own
                // controller, and only then replaces it, so TransferAlleBelege still runs on the
                // old controller.
                belegController4Übernahme = BC4Übernahme;
                belegController.TransferAlleBelege(BC4Übernahme, false, true, true, null);
                belegController = BC4Übernahme;

                // Set on the controller that is now in use, which from here on is the caller's
                // controller.
                belegController.ÜberführungsModus = true;  // Im Überführungsmodus holen sich die Belege Standardwerte von unserem TransferControler ab
            }

            // Documents are loaded after the controller swap, so the list is built while the
            // caller's controller is in use.
            SuchPanel.BelegeLaden();
            MenüAnpassen();
            InitEK();

            // Only the five-argument constructor can set this; the four-argument one always passes
            // false, so the four handlers below are attached only on request.
            if (enableSuchAdvanced)
            {
                /* Enter, Leave, MouseDown, MouseEnter sind die Ereignisse die an das Listview Positionen gekoppelt sind um den Programm Aufruf zu detektieren.
                 */
                this.lvPositionen.AdvSucheErmöglichen =true;
                lvPositionen.Enter += new EventHandler(this.lvPositionen_Enter);
                lvPositionen.Leave += new System.EventHandler(this.lvPositionen_Leave);
                lvPositionen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvPositionen_MouseDown);
                lvPositionen.MouseEnter += new EventHandler(this.lvPositionen_MouseEnter);
            }

        }
        /// <summary>
        /// Focusing an empty positions list behaves like leaving it and turns both search flags
        /// off; with at least one row, both flags are turned on.
        /// </summary>
        private void lvPositionen_Enter(object sender, EventArgs e)
        {
            if (this.lvPositionen.Items.Count == 0){
                   lvPositionen_Leave(null, null);
                   return;
            }
             

            this.lvPositionen.SucheErmöglichen = true;
            this.lvPositionen.AdvSucheErmöglichen = true;

        }

        /// <summary>
        /// Turns off both search flags that the Enter handler turns on.
        /// </summary>
        private void lvPositionen_Leave(object sender, EventArgs e)
        {
            this.lvPositionen.SucheErmöglichen = false;
            this.lvPositionen.AdvSucheErmöglichen = false;
        }

        /// <summary>
        /// Only the right button opens the menu; the X position adds the sender's left edge and the
        /// offset, Y adds only the offset, e.g. a click at (10, 20) on a list at X = 2 opens it at
        /// (15, 23).
        /// </summary>
        private void lvPositionen_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Right)
                this.lvPositionen.cmsAllowAdvSuche.Show(lvPositionen, new Point(e.X + ((Control)sender).Location.X + offsetX, e.Y + offsetY));
        }

        private void lvPositionen_MouseEnter(object sender, System.EventArgs e)
        {
            var test = this.lvPositionen.AdvSucheErmöglichen;
        }
        #region Methoden ... Steuerung & Bereitstellung Toolbuttons, Buttons & Komponenten

        /// <summary>
        /// Switches the archive flag of the current document on or off after asking the user, and
        /// for a main document it can also archive its follow-up documents; it needs PermSet.Edit
        /// and a selected document.
        /// </summary>
        private void Archivieren()
        {
            #region Parameterprüfung

            // nur mit dem Recht der Maske zu ändern (Lizenz und Rolle, wie ihr Bearbeiten)
            if (!PermSet.Edit)
                return;

            if (this.Beleg == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie einen Beleg aus."));
                return;
            }

            #endregion

            // The form's existing token is reused when present, otherwise a new one is created;
            // every QueryEditmode call below uses it.
            Token t = this.Token ?? new Token();

            // ist der Beleg noch nicht archiviert, soll er archiviert werden..
            if (Beleg.Archiv == false)
            {
                //erst die Prüfung, dass der zuarchivierende Beleg vollständig überführt wurde
                //weil man Anfragen nicht mehr überführt hat sie die Weiterführung: VorgangAbgeschlossen ausgeschaltet.
                if (((beleg.BelegTyp != BelegTyp.Preisanfrage) && (beleg.BelegTyp != BelegTyp.Vertragsbestellung)) && (beleg.VorgangAbgeschlossen == false))
                {
                    // Price requests and contract orders skip this check; every other type must
                    // have VorgangAbgeschlossen set before it can be archived.
                    ZephirEvents.Notification(Sprachtools.Translate("Der Beleg kann nicht archiviert werden, da er noch nicht komplett überführt wurde."));
                    return;
                }

                // Cancelling this first dialog leaves the document unchanged.
                if (MessageBox.Show(this,
                                    Sprachtools.Translate("Soll der Beleg wirklich archiviert werden?"),
                                    Sprachtools.Translate("Beleg archivieren"), MessageBoxButtons.OKCancel,
                                    MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
                {
                    // Only ApplicationException is caught and reported; other exceptions from the
                    // dialogs, the database or the controller propagate.
                    try
                    {
                        //..wird gefragt, ob die FolgeBelege auch archiviert werden sollen

                        DialogResult dr = MessageBox.Show(this,
                                                          Sprachtools.Translate(
                                                              "Sollen die mit diesem Beleg verbundenen Belege auch archiviert werden?"),
                                                          Sprachtools.Translate("Beleg archivieren"),
                                                          MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                        // .. und wird ja gewählt, wird jeder Beleg überprüft,
                        if (dr == DialogResult.Yes)
                        {
                            // Stays empty only in the branch for documents that are not main
                            // documents, and that branch returns before the query is run.
                            string sqlStatement = "";

                            // die Belegkette kann nur aus einem Hauptbeleg heraus archiviert werden
                            if (BelegTypen.IsHauptbeleg(beleg.BelegTyp))
                            {
                                // The query is built for the main document's ID, and the main
                                // document itself is archived before any follow-up document is
                                // examined.
                                sqlStatement = this.IDsVonFolgeBelegeFinden(beleg.ID);

                                // Archiving pattern used throughout: enter edit mode with the
                                // token, set the flag and the checkbox, quick-save only the
                                // archive flag, leave edit mode.
                                beleg.QueryEditmode(true, t);
                                Beleg.Archiv = true;
                                this.cbArchiv.Checked = true;
                                beleg.QuickSave(Belege.Base.QuickSaveEnumBeleg.ArchivFlag);
                                beleg.LeaveEditmode();
                            }
                            else
                            {
                                // A document that is not a main document shows this notice, is
                                // archived on its own, and the method returns without looking for
                                // follow-ups.
                                MessageBox.Show(this,
                                                Sprachtools.Translate("Momentan kann man nur aus den Hauptbelegen heraus die Belegkette archivieren."),
                                                Sprachtools.Translate("Rückmeldung"),
                                                MessageBoxButtons.OK, MessageBoxIcon.Information);

                                beleg.QueryEditmode(true, t);
                                Beleg.Archiv = true;
                                this.cbArchiv.Checked = true;
                                beleg.QuickSave(Belege.Base.QuickSaveEnumBeleg.ArchivFlag);
                                beleg.LeaveEditmode();
                                return;
                            }

                            // UNION in the query removes duplicate IDs, so each follow-up document
                            // appears at most once.
                            IList folgeBelege = this.dbConn.getSingleColumn(sqlStatement);

                            // With no follow-ups only the notice is shown; the main document was
                            // already archived above.
                            if (folgeBelege.Count == 0)
                            {
                                MessageBox.Show(this,
                                                Sprachtools.Translate("Es wurden keine verbundenen Belege gefunden."),
                                                Sprachtools.Translate("Rückmeldung"),
                                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                // The column values arrive as objects and are converted to int
                                // with Convert.ToInt32.
                                List<int> IDs = new List<int>(folgeBelege.Count);
                                foreach (object id in folgeBelege)
                                    IDs.Add(Convert.ToInt32(id));

                                // der erste nicht komplett überführte Folgebeleg beendet die Archivierung der Kette
                                int nichtArchivierbarID = -1;
                                // Loads each follow-up through the controller, runs
                                // KomplettPrüfung on it, and stops at the first one lacking a
                                // completed process, received goods or a received invoice,
                                // remembering its ID.
                                foreach (int id in IDs)
                                {
                                    BelegBase folgeBeleg = belegController.Lade_Beleg(id);
                                    BelegBase.KomplettPrüfung(folgeBeleg);
                                    if (!folgeBeleg.VorgangAbgeschlossen || !folgeBeleg.WareErhalten || !folgeBeleg.RechnungErhalten)
                                    {
                                        nichtArchivierbarID = folgeBeleg.ID;
                                        MessageBox.Show(this,
                                                        Sprachtools.Translate("{0} {1} kann nicht archiviert werden, da er noch nicht komplett überführt wurde.",
                                                                              new object[] { folgeBeleg.BelegTyp, folgeBeleg.BelegNummer }),
                                                        Sprachtools.S_Fehler,
                                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        break;
                                    }
                                }

                                // Archives in list order up to but not including the failing ID;
                                // for IDs 12, 15, 20 with 15 failing, only 12 is updated, and when
                                // none fails the ID stays -1 so all are updated.
                                foreach (int id in IDs)
                                {
                                    if (id == nichtArchivierbarID)
                                        break;

                                    // The row is updated directly in the database; only when a row
                                    // was changed is the document loaded through the controller
                                    // and marked as modified.
                                    if (this.dbConn.nonquery("UPDATE einkaufbeleg SET bArchiv=1 WHERE BelegID=" + id.ToString()) > 0)
                                        belegController.Lade_Beleg(id).SetModifiedExt();
                                }

                                // After the follow-up updates, the archive steps for the main
                                // document are run once more.
                                beleg.QueryEditmode(true, t);
                                Beleg.Archiv = true;
                                this.cbArchiv.Checked = true;
                                beleg.QuickSave(Belege.Base.QuickSaveEnumBeleg.ArchivFlag);
                                beleg.LeaveEditmode();
                            }
                        }
                        else if (dr == DialogResult.No)
                        {
                            // .. und wenn Nein, dann wird archiviert, ohne das die Archivierungskennzeichnung der Nachfolgebelege zum archivieren beachtet wird
                            beleg.QueryEditmode(true, t);
                            // The finally block leaves edit mode even if setting the flag or
                            // saving throws; this branch archives only the current document.
                            try
                            {
                                Beleg.Archiv = true;
                                this.cbArchiv.Checked = true;
                                beleg.QuickSave(Belege.Base.QuickSaveEnumBeleg.ArchivFlag);
                            }
                            finally
                            {
                                beleg.LeaveEditmode();
                            }
                        }
                        else
                        {
                            // Cancelling the second dialog resets the flag and the checkbox in
                            // memory without saving anything.
                            Beleg.Archiv = false;
                            this.cbArchiv.Checked = false;
                        }

                    }
                    catch (ApplicationException aex)
                    {
                        // Shows the exception through the notification helper instead of letting
                        // it end the dialog flow.
                        ZephirEvents.Notification(aex);
                    }
                }
            }
            //wenn nicht, wird die Archivierungskennzeichung vom zuarchivierenden Beleg angezeigt, und den kann man wieder aus dem Archiv herausnehmen
            else
            {
                // ist er schon archiviert, ändern wir es auf aktiv, wenn Benutzer will
                if (System.Windows.Forms.MessageBox.Show(this,
                                    Sprachtools.Translate("Soll das Archivieren des Belegs wirklich rückgängig gemacht werden?"),
                                    Sprachtools.Translate("Beleg abschließen"), MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                {
                    // Clears the archive flag with the same edit-mode pattern; follow-up documents
                    // are not touched.
                    try
                    {
                        beleg.QueryEditmode(true, t);
                        beleg.Archiv = false;
                        this.cbArchiv.Checked = false;
                        beleg.QuickSave(Belege.Base.QuickSaveEnumBeleg.ArchivFlag);
                        beleg.LeaveEditmode();

                    }
                    catch (ApplicationException aex)
                    {
                        ZephirEvents.Notification(aex);
                    }

                }
            }

        }

        /// <summary>
        /// Closing is delegated to the search panel's document list.
        /// </summary>
        protected override void BelegAbschließen()
        {
            this.ucSuchPanel.BelegListViewAbschließen();
        }

        /// <summary>
        /// Both entries follow the same PermSet.Edit right that Archivieren checks, so the menu
        /// never offers archiving that the handler would refuse.
        /// </summary>
        protected override void UpdateButtons()
        {
            base.UpdateButtons();
            // Archivieren und Beleg abschließen nur mit dem Recht, das ihre Handler fragen (PermSet.Edit)
            this.miLVArchivieren.Enabled = this.miAbschließen.Enabled = this.PermSet.Edit;
        }

        /// <summary>
        /// Adjusts the search tabs for the target document type between BeginNoSuche and
        /// EndNoSuche; types not listed below leave the tabs unchanged.
        /// </summary>
        protected override void BelegFilterAnwenden(WaWi.Belege.Interfaces.IBeleg ZielBeleg)
        {
            SuchPanel.BeginNoSuche();

            // Price requests and orders open on the price-request tab.
            if (ZielBeleg.BelegTyp == BelegTyp.Preisanfrage || ZielBeleg.BelegTyp == BelegTyp.Bestellung)
            {
                SuchPanel.tabControl.SelectedTab = SuchPanel.tabPagePreisanfragen;
            }
            else
                if (ZielBeleg.BelegTyp == BelegTyp.Proformarechnung || ZielBeleg.BelegTyp == BelegTyp.Verbrauchsmeldung)
            {
                // Pro-forma invoices and consumption reports remove both the order tab and the
                // price-request tab.
                SuchPanel.tabControl.TabPages.Remove(SuchPanel.tabPageBestellungen);
                SuchPanel.tabControl.TabPages.Remove(SuchPanel.tabPagePreisanfragen);
            }
            else
                if (ZielBeleg.BelegTyp == BelegTyp.Einlagerung || ZielBeleg.BelegTyp == BelegTyp.Gutschrift
                              || ZielBeleg.BelegTyp == BelegTyp.BeistellRüstschein 
                              || ZielBeleg.BelegTyp == BelegTyp.Wareneingang
                              || ZielBeleg.BelegTyp == BelegTyp.Warenrückgabe || ZielBeleg.BelegTyp == BelegTyp.Lieferavis
                              || ZielBeleg.BelegTyp == BelegTyp.Eingangsrechnung
                              || ZielBeleg.BelegTyp == BelegTyp.Rücknahmeauftrag
                              || ZielBeleg.BelegTyp == BelegTyp.Beistelllieferschein
                              )
            {
                // Warehouse, return, credit and invoice types remove the price-request tab and
                // open on the general document tab.
                this.SuchPanel.tabControl.TabPages.Remove(SuchPanel.tabPagePreisanfragen);

                this.SuchPanel.tabControl.SelectedTab = SuchPanel.tabPageBelege;
            }

            SuchPanel.EndNoSuche();
        }

        protected override void BenutzereinstellungenLaden()
        {
            // In initial mode the settings are keyed by this form's type, otherwise by
            // EinkaufsBelegeFormular_ÜM, so transfer-mode layouts are stored apart from normal
            // ones.
            base.BenutzereinstellungenLaden(this.überführungsTyp == ÜberführungsTyp.Init ? this.GetType() : typeof(EinkaufsBelegeFormular_ÜM));
        }

        protected override void BenutzereinstellungenSpeichern()
        {
            // Uses the same key choice as loading, so settings are saved under the key they are
            // read from.
            base.BenutzereinstellungenSpeichern(this.überführungsTyp == ÜberführungsTyp.Init ? this.GetType() : typeof(EinkaufsBelegeFormular_ÜM));
        }

        protected override WaWi.Belege.BaseGUI.BelegEditFormularBase GetBelegEditFormular(BelegBase Beleg, bool ÜbernehmeBelegToken)
        {
            // Remembers the static combo-box flag, sets it to true while the edit form is built,
            // and restores it in finally even if construction throws.
            bool b = WindowsControlLibrary.SpecialControls.EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey;
            WindowsControlLibrary.SpecialControls.EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey = true;

            try
            {
                // Purchase types get the purchase edit form and every other type gets the sales
                // edit form, both built with this form as owner.
                if (BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp))
                    return new WaWi.Belege.Einkauf.EinkaufsBelegEditFormular(Beleg, this, ÜbernehmeBelegToken);
                else
                    return new WaWi.Belege.Verkauf.VerkaufsBelegEditFormular(Beleg, this, ÜbernehmeBelegToken);

            }
            finally
            {
                WindowsControlLibrary.SpecialControls.EditableComboBox.CacheDataFromDB_GetSelectedValueDBKey = b;
            }
        }

        /// <summary>
        /// Liefert die Abfrage, welche die IDs der mit einer Bestellung verbundenen Folgebelege ermittelt.
        /// </summary>
        /// <returns></returns>
        private string IDsVonFolgeBelegeFinden(int BestellungID)
        {
            // The only selected column; the joins to user, payment terms, projects, contacts and
            // contracts add no columns to the result.
            string tempstr = " p.BelegID ";

            // Four unions over the given order ID: purchase documents whose positions refer to the
            // order's positions; orders whose positions have an order position as predecessor;
            // other purchase documents sharing order-position references with the document's own
            // positions; and orders holding the positions named as predecessors by the order's
            // positions.
            string sqlStatement = string.Format("select " + tempstr + "from EinkaufBeleg p left join user pe on pe.UserID=p.BearbeiterID left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID left join projekte pr on pr.ProjektID=p.DefaultProjektID left join ansprechpartner an on an.AnspID=p.AnspID join EinkaufArtikelpositionen e on e.BelegID=p.BelegID join BestellungArtikelPositionen b on e.BestellungArtikelPositionenID=b.BestellungArtikelPositionenID left join vertraege v on v.hauptbelegID=p.BelegID where b.bestellungID=" + BestellungID.ToString()) + " union "
                + string.Format("select " + tempstr + "from EinkaufBeleg p left join user pe on pe.UserID=p.BearbeiterID left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID left join projekte pr on pr.ProjektID=p.DefaultProjektID left join ansprechpartner an on an.AnspID=p.AnspID join BestellungArtikelPositionen e on e.BestellungID=p.BelegID join BestellungArtikelPositionen b on e.VorgaengerArtikelPositionenID=b.BestellungArtikelPositionenID left join vertraege v on v.hauptbelegID=p.BelegID where b.bestellungID=" + BestellungID.ToString()) + " union " 
                + string.Format("select " + tempstr + "from EinkaufBeleg p left join user pe on pe.UserID=p.BearbeiterID left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID left join projekte pr on pr.ProjektID=p.DefaultProjektID left join ansprechpartner an on an.AnspID=p.AnspID join EinkaufArtikelpositionen e on e.BelegID=p.BelegID join EinkaufArtikelpositionen b on b.BestellungArtikelPositionenID=e.BestellungArtikelPositionenID left join vertraege v on v.hauptbelegID=p.BelegID where b.BelegID=" + BestellungID.ToString() + " and p.belegID!=b.BelegID") + " union " 
                + string.Format("select " + tempstr + "from EinkaufBeleg p left join user pe on pe.UserID=p.BearbeiterID left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID left join projekte pr on pr.ProjektID=p.DefaultProjektID left join ansprechpartner an on an.AnspID=p.AnspID join BestellungArtikelPositionen e on e.BestellungID=p.BelegID join BestellungArtikelPositionen b on b.VorgaengerArtikelPositionenID=e.BestellungArtikelPositionenID left join vertraege v on v.hauptbelegID=p.BelegID where b.bestellungID=" + BestellungID.ToString());


            // The ID is inserted as its decimal text, so the returned query needs no parameters.
            return sqlStatement;
        }






        /// <summary>
        /// Must run once after the menus are built; it inserts the Funktionen button at position 5
        /// of the inherited toolbar.
        /// </summary>
        private void InitEK()
        {
            this.toolStripBase.Items.Insert(5, this.tsFunktionen);
            
            // The XML export entry exists only with read permission for role "65" and at least one
            // export license, and it starts disabled.
            if (User.Current.RolePermission("65", RoleAccess.Read) &&
                Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.Einkauf_Bericht_XML_Export) > 0)
            {
                miExportXML = new ToolStripMenuItem();
                miExportXML.Name = "miExportXML";
                miExportXML.Size = new Size(100, 22);
                miExportXML.Text = Sprachtools.Translate("Export XML");
                miExportXML.Click += new System.EventHandler(this.miExportXML_Click);
                miExportXML.Enabled = false;
                this.tsFunktionen.DropDownItems.AddRange(new ToolStripItem[] {
                                                          this.miExportXML});
            }


            // A separator goes before the archive entries only if the drop-down already holds
            // something, e.g. the export entry.
            if (tsFunktionen.DropDownItems.Count != 0)
                this.tsFunktionen.DropDownItems.AddRange(new ToolStripItem[] { this.separator3 });

            // Overrides the designer's placeholder size of 32 x 19 with 100 x 22 and adds the
            // translated text and click handler.
            this.miLVArchivieren.Name = "miLVArchivieren";
            this.miLVArchivieren.Size = new Size(100, 22);
            this.miLVArchivieren.Text = Sprachtools.Translate("Archivieren");
            this.miLVArchivieren.Click += new EventHandler(this.miLVArchivieren_Click);
            // miAbschließen and miVorbelege come from the base form and are placed after the
            // archive entry and separator4.
            this.tsFunktionen.DropDownItems.AddRange(new ToolStripItem[] { this.miLVArchivieren, this.separator4, this.miAbschließen, this.miVorbelege });
            // The consignation item is enabled from the same flag that its click handler checks.
            miVerbrauchsmeldungLKL.Enabled = this.konsigationEnabled;
        }

        /// <summary>
        /// statischer Untermenüaufbau, nach Absprache als Lizenzart besser für den Ausbau und nachträgliche Änderung-> kein Security-Item mehr!
        /// </summary>
        private void InitNeuDropDown()
        {
            //------
            #region Initialisierung der DropDownItems vom Button "Neu" ("WaWi.Belege.Einkauf.EinkaufsBelegeFormular" Only)

            this.miPreisanfrage.Text = Sprachtools.Translate("Preisanfrage");
            // These runtime translations replace the German texts assigned in InitializeComponent.
            this.miAbrufbestellung.Text = Sprachtools.Translate("Abrufbestellung");
            this.miBestellung.Text = Sprachtools.Translate("Bestellung");
            this.miProformarechnung.Text = Sprachtools.Translate("Proformarechnung");
            this.miWareneingang.Text = Sprachtools.Translate("Wareneingang");
            this.miEinlagerung.Text = Sprachtools.Translate("Einlagerung");
            this.miEingangsrechnung.Text = Sprachtools.Translate("Rechnung");
            this.miStornobestellung.Text = Sprachtools.Translate("Stornierung");
            this.miRüstscheinLBS.Text = Sprachtools.Translate("Rüstschein LB");
            this.miBeistelllieferschein.Text = Sprachtools.Translate("Beistelllieferschein");
            this.miVerbrauchsmeldungLBS.Text = Sprachtools.Translate("Verbrauchsmeldung");
            this.miVerbrauchsmeldungLKL.Text = Sprachtools.Translate("Konsignationsverbrauch");
            this.miRückgabeauftrag.Text = Sprachtools.Translate("Rückgabeauftrag");
            this.miRüstscheinWR.Text = Sprachtools.Translate("Rüstschein WG");
            this.miWarenrückgabe.Text = Sprachtools.Translate("Warenrückgabe");
            this.miGutschrift.Text = Sprachtools.Translate("Gutschrift");
            this.miVerschrottung.Text = Sprachtools.Translate("Verschrottung");

            // Array order sets the menu order, with the three separators grouping requests,
            // order-to-invoice steps, supply and consignation documents, and returns.
            ToolStripItem[] newItems = {
                                     this.miPreisanfrage,
                                     this.miAbrufbestellung,
                                     this.separator,
                                     this.miBestellung,
                                     this.miProformarechnung,
                                     this.miWareneingang,
                                     this.miEinlagerung,
                                     this.miEingangsrechnung,
                                     this.miStornobestellung,
                                     this.separator1,
                                     this.miRüstscheinLBS,
                                     this.miBeistelllieferschein,
                                     this.miVerbrauchsmeldungLBS,
                                     this.miVerbrauchsmeldungLKL,
                                     this.separator2,
                                     this.miRückgabeauftrag,
                                     this.miRüstscheinWR,
                                     this.miWarenrückgabe,
                                     this.miGutschrift,
                                   };
            // The items are placed in the inherited "Neu" drop-down.
            this.tsNeuDropDown.DropDownItems.AddRange(newItems);
            // Each click on the "Neu" button refreshes the enabled state of three items through
            // tsNeuDropDown_Click.
            this.tsNeuDropDown.Click += new System.EventHandler(this.tsNeuDropDown_Click);
            // The same array is passed on with true as the second argument.
            CloneMenuItem(newItems, true);

            #endregion ("WaWi.Belege.Einkauf.EinkaufsBelegeFormular" Only)
        }

        /// <summary>
        /// Picks the type for a new document: with ImmerletztenBelegTypEK the last type is used,
        /// seeded once from the configured default when it is still Keiner; otherwise the
        /// configured default wins and the last type is the fallback.
        /// </summary>
        protected override void Neu()
        {
            #region Initialisierung des zu erzeugenden Beleges 

            BelegTyp belegTyp;
            Konfiguration konf=User.Current.Konfig;

            if (konf.ImmerletztenBelegTypEK)
            {
                if (letzterBelegTyp == BelegTyp.Keiner && konf.NeuBelegTypEK != null)
                    letzterBelegTyp = konf.NeuBelegTypEK.BelegTyp;
                // E.g. last type Keiner and configured default Bestellung: letzterBelegTyp becomes
                // Bestellung and is used, and it is not replaced by the default again afterwards.
                belegTyp = letzterBelegTyp;
            }
            else
                belegTyp = konf.NeuBelegTypEK != null ? konf.NeuBelegTypEK.BelegTyp : letzterBelegTyp;

            // Only orders are checked: the supplier number from the panel's partner, or else from
            // the first selected row of the order list, is compared against every customer number
            // with bAuftragssperre=1.
            bool BestellsperreFehlt = false; 
            if (BelegTyp.Bestellung == belegTyp)
            {
                if (ucSuchPanel.ucGeschäftspartner.Geschäftspartner != null)
                    using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT Nummer FROM kunden WHERE bAuftragssperre=1"))
                    {
                        int taKundennr = ucSuchPanel.ucGeschäftspartner.Geschäftspartner.Nummer;
                        while ((dr.Read()))
                        {
                            int einkundennr = dr.GetInt32("Nummer");
                            if (taKundennr == einkundennr) { BestellsperreFehlt = true; break; }
                        }
                    }
                if (ucSuchPanel.ucGeschäftspartner.Geschäftspartner == null)
                    if (ucSuchPanel.ActiveListView.Name == "lvBestellungen")
                        if (ucSuchPanel.ActiveListView.SelectedItems.Count > 0)
                        using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT Nummer FROM kunden WHERE bAuftragssperre=1"))
                        {
                            // Reads the sub-item at index 4 of the first selected row; int.Parse
                            // throws a FormatException if that text is not a whole number.
                            int taKundennr = int.Parse(ucSuchPanel.ActiveListView.SelectedItems[0].SubItems[4].Text);
                            while ((dr.Read()))
                            {
                                int einkundennr = dr.GetInt32("Nummer");
                                if (taKundennr == einkundennr) { BestellsperreFehlt = true; break; }
                            }
                        }
            }                
            // A supplier with an order block stops creation with a message, and no document is
            // created.
            if (BestellsperreFehlt && BelegTyp.Bestellung == belegTyp)
            { MessageBox.Show(this, Sprachtools.Translate("Der Lieferant hat eine Bestellsperre!")); return; }

            NeuerBeleg(belegTyp);

            #endregion 
        }

        /// <summary>
        /// Starting a search here simply reloads the form's data.
        /// </summary>
        public void SucheBeginnen()
        {
            this.Neuladen();
        }

        /// <summary>
        /// Delegates to the panel's variant that keeps a selection.
        /// </summary>
        public void SucheBeginnenMitAuswahl()
        {
            this.ucSuchPanel.SucheBeginnenMitAuswahl();
        }

        /// <summary>
        /// Runs on each change of the selected document when BelegSperren was set: it resets the
        /// protection, releases the previous document's edit mode unless its ID is in
        /// übfGesperrteHB, and then locks or protects the new one.
        /// </summary>
        private void HandleUcSuchPanelBelegChangedEvent(object sender, EventArgs e)
        {
            this.lvPositionen.Protected = false;
            buMengeGleichRestmenge.Enabled = true;

            if (mAusgewaehlterBeleg != null)
                if (mAusgewaehlterBeleg.Editiermodus)
                    if (übfGesperrteHB == null || !übfGesperrteHB.Contains(mAusgewaehlterBeleg.ID))
                        mAusgewaehlterBeleg.LeaveEditmode();

            mAusgewaehlterBeleg = this.ucSuchPanel.CurrentBeleg;

            if (mAusgewaehlterBeleg != null)
            {

                // A document already in übfGesperrteHB takes over the row-lock token of the copy
                // held by ZielBeleg and is not checked further.
                if (übfGesperrteHB.Contains(mAusgewaehlterBeleg.ID))
                {
                    mAusgewaehlterBeleg.SetRowLockerToken(ZielBeleg.GetGesperrtenBeleg(mAusgewaehlterBeleg.ID).RowLockerToken);
                    return;
                }

                // If any main document not in übfGesperrteHB cannot enter edit mode, the positions
                // list is protected, the quantity button is disabled and the token from ZielBeleg
                // is used.
                foreach (int i in mAusgewaehlterBeleg.HauptbelegeIDs)
                {
                    if (!übfGesperrteHB.Contains(i))
                        if (mAusgewaehlterBeleg.CheckEditmode(i) != EditmodeState.EditmodeAvailable)
                        {
                            this.lvPositionen.Protected = true;
                            buMengeGleichRestmenge.Enabled = false;
                            mAusgewaehlterBeleg.SetRowLockerToken(ZielBeleg.GetGesperrtenBeleg(mAusgewaehlterBeleg.ID).RowLockerToken);
                            return;
                        }
                }

                try
                {
                    // Then the document itself: if edit mode is unavailable, the list is protected
                    // and transfer is disabled; otherwise it enters edit mode with the form's
                    // token and the locked IDs, and transfer is enabled.
                    if (mAusgewaehlterBeleg.CheckEditmode() != EditmodeState.EditmodeAvailable)
                    {
                        this.lvPositionen.Protected = true;
                        this.buMengeGleichRestmenge.Enabled = false;
                        tsÜbernehmen.Enabled = false;
                    }
                    else
                    {
                        mAusgewaehlterBeleg.QueryEditmode(true, Token, übfGesperrteHB);
                        tsÜbernehmen.Enabled = true;
                    }
                }
                catch (Exception ex)
                {
                    // A failed edit mode, seen as EditmodeFailedException in InnerException,
                    // protects the list like an unavailable edit mode; any other exception is
                    // rethrown.
                    if (ex.InnerException is WindowsControlLibrary.EditmodeFailedException)
                    {
                        this.lvPositionen.Protected = true;
                        this.buMengeGleichRestmenge.Enabled = false;
                        tsÜbernehmen.Enabled = false;
                    }
                    else throw ex;
                }
            }
        }

        /// <summary>
        /// The menu label and the created type differ here: Abrufbestellung creates a
        /// Rahmenbestellung.
        /// </summary>
        private void miAbrufbestellung_Click(object sender, EventArgs e)
        {
            NeuerBeleg(BelegTyp.Rahmenbestellung);
        }
        private void miBeistelllieferschein_Click(object sender, EventArgs e)
        {
            NeuerBeleg(BelegTyp.Beistelllieferschein);
        }
        /// <summary>
        /// Same order-block check as in Neu, but with null checks on the partner control, the
        /// active list and its selection; any exception, including a failed parse of the number
        /// column, becomes a notification.
        /// </summary>
        private void miBestellung_Click(object sender, EventArgs e)
        {
            try
            {
                bool BestellsperreFehlt = false;
                if (ucSuchPanel.ucGeschäftspartner != null)
                    if (ucSuchPanel.ucGeschäftspartner.Geschäftspartner != null)
                        using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT Nummer FROM kunden WHERE bAuftragssperre=1"))
                        {
                            int taKundennr = ucSuchPanel.ucGeschäftspartner.Geschäftspartner.Nummer;
                            while ((dr.Read()))
                            {
                                int einkundennr = dr.GetInt32("Nummer");
                                if (taKundennr == einkundennr) { BestellsperreFehlt = true; break; }
                            }
                        }

                if (ucSuchPanel.ucGeschäftspartner != null)
                    if (ucSuchPanel.ucGeschäftspartner.Geschäftspartner == null)
                        if (ucSuchPanel.ActiveListView != null)
                        if (ucSuchPanel.ActiveListView.Name == "lvBestellungen")
                            if (ucSuchPanel.ActiveListView.SelectedItems != null)
                                if (ucSuchPanel.ActiveListView.SelectedItems.Count > 0)
                                {
                                    using (IDataReaderEx dr = dbConn.getResultReaderEx("Select Nummer from kunden where bAuftragssperre=1"))
                                    {
                                        int taKundennr = int.Parse(ucSuchPanel.ActiveListView.SelectedItems[0].SubItems[4].Text);
                                        while ((dr.Read()))
                                        {
                                            int einkundennr = dr.GetInt32("Nummer");
                                            if (taKundennr == einkundennr) { BestellsperreFehlt = true; break; }
                                        }
                                    }
                                }
                if (BestellsperreFehlt)
                { MessageBox.Show(this, Sprachtools.Translate("Der Lieferant hat eine Bestellsperre!")); return; }

                NeuerBeleg(BelegTyp.Bestellung);
            }
            catch (Exception ex) { ZephirEvents.Notification(ex.Message); }
        }

        private void miEingangsrechnung_Click(object sender, EventArgs e)
        {
            NeuerBeleg(BelegTyp.Eingangsrechnung);
        }
        private void miEinlagerung_Click(object sender, EventArgs e)
        {
            NeuerBeleg(BelegTyp.Einlagerung);
        }
        private void miGutschrift_Click(object sender, EventArgs e)
        {
            NeuerBeleg(BelegTyp.Gutschrift);
        }
        /// <summary>
        /// Public, so callers outside the form can trigger the same archiving as the menu entry.
        /// </summary>
        public void miLVArchivieren_Click(object sender, EventArgs e)
        {
            this.Archivieren();
        }
        private void miPreisanfrage_Click(object sender, EventArgs e)
        {
            NeuerBeleg(BelegTyp.Preisanfrage);
        }
        private void miProformarechnung_Click(object sender, EventArgs e)
        {
            NeuerBeleg(BelegTyp.Proformarechnung);
        }
        /// <summary>
        /// Rückgabeauftrag creates a Rücknahmeauftrag.
        /// </summary>
        private void miRückgabeauftrag_Click(object sender, EventArgs e)
        {
            NeuerBeleg(BelegTyp.Rücknahmeauftrag);
        }
        /// <summary>
        /// Rüstschein LB creates a plain Rüstschein, while Rüstschein WG below creates a
        /// BeistellRüstschein.
        /// </summary>
        private void miRüstscheinLBS_Click(object sender, EventArgs e)
        {
            NeuerBeleg(BelegTyp.Rüstschein);
        }
        private void miRüstscheinWR_Click(object sender, EventArgs e)
        {
            NeuerBeleg(BelegTyp.BeistellRüstschein);
        }
        private void miStornobestellung_Click(object sender, EventArgs e)
        {
            NeuerBeleg(BelegTyp.Stornobestellung);
        }
        private void miVerbrauchsmeldungLBS_Click(object sender, EventArgs e)
        {
            NeuerBeleg(BelegTyp.Verbrauchsmeldung);
        }
        /// <summary>
        /// The flag is checked again here because the handler is also reachable through the cloned
        /// menu items.
        /// </summary>
        private void miVerbrauchsmeldungLKL_Click(object sender, EventArgs e)
        {
            if (this.konsigationEnabled == true) this.NeuerBeleg(BelegTyp.Lager_Konsignationsverbrauch_Lieferant);
        }
        private void miVerschrottung_Click(object sender, EventArgs e)
        {

        }
        private void miWareneingang_Click(object sender, EventArgs e)
        {
            NeuerBeleg(BelegTyp.Wareneingang);
        }
        private void miWarenrückgabe_Click(object sender, EventArgs e)
        {
            NeuerBeleg(BelegTyp.Warenrückgabe);
        }

        /// <summary>
        /// Clicks on the Funktionen button are handled here and never reach the base class; the
        /// drop-down opens only when the button part is pressed while the button is enabled and
        /// visible.
        /// </summary>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            #region Behandlung der Toolstrip-Ereignisse

            if (e.ClickedItem == this.tsFunktionen)
            {
                if (!this.tsFunktionen.Enabled || !this.tsFunktionen.Visible) { return; }

                if (this.tsFunktionen.ButtonPressed) { this.tsFunktionen.ShowDropDown(); }
            }

            else
                base.OnToolstripItemClick(e);

            #endregion
        }

        /// <summary>
        /// As an MDI child, the configured creation keys call the matching menu handlers with null
        /// arguments and return true to consume the key; as a standalone window, the key for
        /// opening a new mask is consumed and does nothing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (this.IsMdiChild)
            {
                if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.PreisanfrageEingabe))
                {
                    this.miPreisanfrage_Click(null, null);
                    return true;
                }
                else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.BestellungEingabe))
                {
                    this.miBestellung_Click(null, null);
                    return true;
                }
                else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.WareneingangEingabe))
                {
                    this.miWareneingang_Click(null, null);
                    return true;
                }
                else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.EinlagerungEingabe))
                {
                    this.miEinlagerung_Click(null, null);
                    return true;
                }
                else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.EingangsrechnungEingabe))
                {
                    this.miEingangsrechnung_Click(null, null);
                    return true;
                }
                else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.ProformarechnungEingabe))
                {
                    this.miProformarechnung_Click(null, null);
                    return true;
                }
                else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.RücknahmeauftragEingabe))
                {
                    this.miRückgabeauftrag_Click(null, null);
                    return true;
                }
                else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.RüstscheinWREingabe))
                {
                    this.miRüstscheinWR_Click(null, null);
                    return true;
                }
                else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.WarenrückgabeEingabe))
                {
                    this.miWarenrückgabe_Click(null, null);
                    return true;
                }
                else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.GutschriftEingabe))
                {
                    this.miGutschrift_Click(null, null);
                    return true;
                }
                else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.AbrufbestellungEingabe))
                {
                    this.miAbrufbestellung_Click(null, null);
                    return true;
                }
            }
            else
            {
                if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.NeueMaskeÖffnen))
                {
                    return true;
                }
            }

            // Any key not handled above goes to the base class.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Refreshes three items at each click; both Rüstschein items take the same
        /// RüstscheinErzeugen value.
        /// </summary>
        private void tsNeuDropDown_Click(object sender, EventArgs e)
        {
            miEinlagerung.Enabled = we.EinlagerungErzeugen;
            miRüstscheinWR.Enabled = we.RüstscheinErzeugen;
            miRüstscheinLBS.Enabled = we.RüstscheinErzeugen;
        }



        #endregion

        //------------------------------------------------------------

        #region Eventhandler Formularkomponenten

        private void ucSuchPanel_SelectionChanged(object sender, EventArgs e)
        {
            // The panel is passed on as the sender of the selection.
            OnBelegAusgewählt(sender);
        }
        #endregion

        //------------------------------------------------------------

        #region InitializeComponent

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container owns the components created with it in InitializeComponent, such as
            // imageList3.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class disposes the controls and its own resources.
            base.Dispose(disposing);
        }

        #region Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EinkaufsBelegeFormular));
            this.ucSuchPanel = new WaWi.Belege.Einkauf.EinkaufsBelegeSuchPanel();
            this.imageList3 = new System.Windows.Forms.ImageList(this.components);
            this.tsFunktionen = new System.Windows.Forms.ToolStripSplitButton();
            this.miLVArchivieren = new System.Windows.Forms.ToolStripMenuItem();
            this.miPreisanfrage = new System.Windows.Forms.ToolStripMenuItem();
            this.miAbrufbestellung = new System.Windows.Forms.ToolStripMenuItem();
            this.separator = new System.Windows.Forms.ToolStripSeparator();
            this.miBestellung = new System.Windows.Forms.ToolStripMenuItem();
            this.miProformarechnung = new System.Windows.Forms.ToolStripMenuItem();
            this.miWareneingang = new System.Windows.Forms.ToolStripMenuItem();
            this.miEinlagerung = new System.Windows.Forms.ToolStripMenuItem();
            this.miEingangsrechnung = new System.Windows.Forms.ToolStripMenuItem();
            this.miStornobestellung = new System.Windows.Forms.ToolStripMenuItem();
            this.separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miRüstscheinLBS = new System.Windows.Forms.ToolStripMenuItem();
            this.miBeistelllieferschein = new System.Windows.Forms.ToolStripMenuItem();
            this.miVerbrauchsmeldungLBS = new System.Windows.Forms.ToolStripMenuItem();
            this.separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.miRückgabeauftrag = new System.Windows.Forms.ToolStripMenuItem();
            this.miRüstscheinWR = new System.Windows.Forms.ToolStripMenuItem();
            this.miWarenrückgabe = new System.Windows.Forms.ToolStripMenuItem();
            this.miGutschrift = new System.Windows.Forms.ToolStripMenuItem();
            this.miVerbrauchsmeldungLKL = new System.Windows.Forms.ToolStripMenuItem();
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
            this.lvPositionen.Location = new System.Drawing.Point(2, 43);
            this.lvPositionen.Size = new System.Drawing.Size(804, 367);
            // 
            // tbLieferant
            // 
            this.tbLieferant.Size = new System.Drawing.Size(409, 21);
            // 
            // groupBox3
            // 
            this.groupBox3.Size = new System.Drawing.Size(618, 74);
            // 
            // tbBelegRabatt
            // 
            this.tbBelegRabatt.Location = new System.Drawing.Point(390, 56);
            // 
            // cbBestätigt
            // 
            this.cbBestätigt.Size = new System.Drawing.Size(78, 19);
            // 
            // cbArchiv
            // 
            this.cbArchiv.Size = new System.Drawing.Size(78, 19);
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
            this.panelDetails.Location = new System.Drawing.Point(389, 45);
            this.panelDetails.Size = new System.Drawing.Size(626, 685);
            // 
            // splitterDetails
            // 
            this.splitterDetails.Location = new System.Drawing.Point(368, 45);
            this.splitterDetails.MinExtra = 377;
            this.splitterDetails.MinSize = 626;
            // 
            // buttonD
            // 
            this.buttonD.Location = new System.Drawing.Point(0, 994);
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
            this.buttonpanel.Size = new System.Drawing.Size(368, 36);
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 45);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(368, 649);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 46;
            // 
            // imageList3
            // 
            this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
            this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList3.Images.SetKeyName(0, "");
            this.imageList3.Images.SetKeyName(1, "");
            this.imageList3.Images.SetKeyName(2, "");
            // 
            // tsFunktionen
            // 
            this.tsFunktionen.AutoSize = false;
            this.tsFunktionen.Image = ((System.Drawing.Image)(resources.GetObject("tsFunktionen.Image")));
            this.tsFunktionen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsFunktionen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsFunktionen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFunktionen.Name = "tsFunktionen";
            this.tsFunktionen.Size = new System.Drawing.Size(81, 36);
            this.tsFunktionen.Text = "Funktionen";
            this.tsFunktionen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsFunktionen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsFunktionen.ToolTipText = "Berichte";
            // 
            // miLVArchivieren
            // 
            this.miLVArchivieren.Name = "miLVArchivieren";
            this.miLVArchivieren.Size = new System.Drawing.Size(32, 19);
            // 
            // miPreisanfrage
            // 
            this.miPreisanfrage.Name = "miPreisanfrage";
            this.miPreisanfrage.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D0)));
            this.miPreisanfrage.Size = new System.Drawing.Size(100, 22);
            this.miPreisanfrage.Text = "Preisanfrage";
            this.miPreisanfrage.Click += new System.EventHandler(this.miPreisanfrage_Click);
            // 
            // miAbrufbestellung
            // 
            this.miAbrufbestellung.Name = "miAbrufbestellung";
            this.miAbrufbestellung.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D9)));
            this.miAbrufbestellung.Size = new System.Drawing.Size(100, 22);
            this.miAbrufbestellung.Text = "Abrufbestellung";
            this.miAbrufbestellung.Click += new System.EventHandler(this.miAbrufbestellung_Click);
            // 
            // separator
            // 
            this.separator.Name = "separator";
            this.separator.Size = new System.Drawing.Size(209, 6);
            // 
            // miBestellung
            // 
            this.miBestellung.Name = "miBestellung";
            this.miBestellung.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D1)));
            this.miBestellung.Size = new System.Drawing.Size(100, 22);
            this.miBestellung.Text = "Bestellung";
            this.miBestellung.Click += new System.EventHandler(this.miBestellung_Click);
            // 
            // miProformarechnung
            // 
            this.miProformarechnung.Name = "miProformarechnung";
            this.miProformarechnung.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D4)));
            this.miProformarechnung.Size = new System.Drawing.Size(100, 22);
            this.miProformarechnung.Text = "Proformarechnung";
            this.miProformarechnung.Click += new System.EventHandler(this.miProformarechnung_Click);
            // 
            // miWareneingang
            // 
            this.miWareneingang.Name = "miWareneingang";
            this.miWareneingang.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D2)));
            this.miWareneingang.Size = new System.Drawing.Size(100, 22);
            this.miWareneingang.Text = "Wareneingang";
            this.miWareneingang.Click += new System.EventHandler(this.miWareneingang_Click);
            // 
            // miEinlagerung
            // 
            this.miEinlagerung.Name = "miEinlagerung";
            this.miEinlagerung.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D3)));
            this.miEinlagerung.Size = new System.Drawing.Size(100, 22);
            this.miEinlagerung.Text = "Einlagerung";
            this.miEinlagerung.Click += new System.EventHandler(this.miEinlagerung_Click);
            // 
            // miEingangsrechnung
            // 
            this.miEingangsrechnung.Name = "miEingangsrechnung";
            this.miEingangsrechnung.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D5)));
            this.miEingangsrechnung.Size = new System.Drawing.Size(100, 22);
            this.miEingangsrechnung.Text = "Rechnung";
            this.miEingangsrechnung.Click += new System.EventHandler(this.miEingangsrechnung_Click);
            // 
            // miStornobestellung
            // 
            this.miStornobestellung.Name = "miStornobestellung";
            this.miStornobestellung.Size = new System.Drawing.Size(100, 22);
            this.miStornobestellung.Text = "Stornierung";
            this.miStornobestellung.Click += new System.EventHandler(this.miStornobestellung_Click);
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            this.separator1.Size = new System.Drawing.Size(209, 6);
            // 
            // miRüstscheinLBS
            // 
            this.miRüstscheinLBS.Name = "miRüstscheinLBS";
            this.miRüstscheinLBS.Size = new System.Drawing.Size(100, 22);
            this.miRüstscheinLBS.Text = "Rüstschein LB";
            this.miRüstscheinLBS.Click += new System.EventHandler(this.miRüstscheinLBS_Click);
            // 
            // miBeistelllieferschein
            // 
            this.miBeistelllieferschein.Name = "miBeistelllieferschein";
            this.miBeistelllieferschein.ShortcutKeys = (System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Control)));
            this.miBeistelllieferschein.Size = new System.Drawing.Size(100, 22);
            this.miBeistelllieferschein.Text = "Beistelllieferschein";
            this.miBeistelllieferschein.Click += new System.EventHandler(this.miBeistelllieferschein_Click);
            // 
            // miVerbrauchsmeldungLBS
            // 
            this.miVerbrauchsmeldungLBS.Name = "miVerbrauchsmeldungLBS";
            this.miVerbrauchsmeldungLBS.ShortcutKeys = (System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Control)));
            this.miVerbrauchsmeldungLBS.Size = new System.Drawing.Size(100, 22);
            this.miVerbrauchsmeldungLBS.Text = "Verbrauchsmeldung";
            this.miVerbrauchsmeldungLBS.Click += new System.EventHandler(this.miVerbrauchsmeldungLBS_Click);
            // 
            // separator2
            // 
            this.separator2.Name = "separator2";
            this.separator2.Size = new System.Drawing.Size(209, 6);
            // 
            // miRückgabeauftrag
            // 
            this.miRückgabeauftrag.Name = "miRückgabeauftrag";
            this.miRückgabeauftrag.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D6)));
            this.miRückgabeauftrag.Size = new System.Drawing.Size(100, 22);
            this.miRückgabeauftrag.Text = "Rückgabeauftrag";
            this.miRückgabeauftrag.Click += new System.EventHandler(this.miRückgabeauftrag_Click);
            // 
            // miRüstscheinWR
            // 
            this.miRüstscheinWR.Name = "miRüstscheinWR";
            this.miRüstscheinWR.Size = new System.Drawing.Size(100, 22);
            this.miRüstscheinWR.Text = "Rüstschein WG";
            this.miRüstscheinWR.Click += new System.EventHandler(this.miRüstscheinWR_Click);
            // 
            // miWarenrückgabe
            // 
            this.miWarenrückgabe.Name = "miWarenrückgabe";
            this.miWarenrückgabe.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D7)));
            this.miWarenrückgabe.Size = new System.Drawing.Size(100, 22);
            this.miWarenrückgabe.Text = "Warenrückgabe";
            this.miWarenrückgabe.Click += new System.EventHandler(this.miWarenrückgabe_Click);
            // 
            // miGutschrift
            // 
            this.miGutschrift.Name = "miGutschrift";
            this.miGutschrift.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D8)));
            this.miGutschrift.Size = new System.Drawing.Size(100, 22);
            this.miGutschrift.Text = "Gutschrift";
            this.miGutschrift.Click += new System.EventHandler(this.miGutschrift_Click);
            // 
            // miVerbrauchsmeldungLKL
            // 
            this.miVerbrauchsmeldungLKL.Name = "miVerbrauchsmeldungLKL";
            this.miVerbrauchsmeldungLKL.Size = new System.Drawing.Size(32, 19);
            this.miVerbrauchsmeldungLKL.Text = "Konsignationsverbrauch";
            this.miVerbrauchsmeldungLKL.Click += new System.EventHandler(this.miVerbrauchsmeldungLKL_Click);
            // 
            // miVerschrottung
            // 
            this.miVerschrottung.Enabled = false;
            this.miVerschrottung.Name = "miVerschrottung";
            this.miVerschrottung.Size = new System.Drawing.Size(32, 19);
            this.miVerschrottung.Text = "Verschrottung";
            this.miVerschrottung.Click += new System.EventHandler(this.miVerschrottung_Click);
            // 
            // EinkaufsBelegeFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.ClientSize = new System.Drawing.Size(1015, 730);
            this.Controls.Add(this.ucSuchPanel);
            this.MinimumSize = new System.Drawing.Size(1028, 500);
            this.Name = "EinkaufsBelegeFormular";
            this.Text = "Einkaufsbelege";
            this.Controls.SetChildIndex(this.panelDetails, 0);
            this.Controls.SetChildIndex(this.splitterDetails, 0);
            this.Controls.SetChildIndex(this.buttonpanel, 0);
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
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
        #endregion
        #endregion

    }
}
