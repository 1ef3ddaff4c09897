/*
 * Runs the editing form for VAT pre-return positions. The search panel on the left lists the
 * positions for the year picked in its combo box, and selecting a row loads either a main position
 * or a detail position into the mask on the right. A detail position has a Kennzahl, row, column,
 * description, a parent main position and a list of assigned ledger accounts. The fields are
 * written back only by Speichern, while account assignments go to the database at once.
 * aktPosition and aktHauptposition are the state every method reads: PositionAusgewählt sets one
 * of them and clears the other, and Datensatz, Speichern and UpdateButtons check aktPosition
 * first.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

using FiBuModul.FiBuEinrichtung;
using FiBuModul.Base;
using FiBuModul.Sachkonto;

namespace FiBuModul.AuswertungsAufbau.Umsatzsteuer
{
    /// <summary>
    /// Form base class for the VAT pre-return layout: list selection, the mask, the toolbar buttons
    /// and the account list are tied together through the two position fields below.
    /// </summary>
    public class UStVAAufbauFormular : ZephirBaseForm2
    {
        /// <summary>
        /// Detail position currently in the mask; null when nothing is selected or when a main
        /// position is selected, and set to an unsaved instance by Neu.
        /// </summary>
        UStPosition aktPosition;
        /// <summary>
        /// Main position whose object comes straight from the list row's Tag; only its Kennzahl and
        /// description are editable.
        /// </summary>
        UStHauptPosition aktHauptposition;
        /// <summary>
        /// Taken from fibuparameter.UStVoranmeldung in the constructor and handed to the search
        /// panel before its first search.
        /// </summary>
        Abrechnungsintervall typ;
        /// <summary>
        /// Its SKR.ID limits every query in this form to one chart of accounts.
        /// </summary>
        private FiBuParameter fibuparameter;
        // Gibt an, ob gerade ein neuer Eintrag in die Liste eingefügt wird
        bool inserting = false;

        #region Designer-Zeugs

        private System.ComponentModel.IContainer components; // Designer-Variable
        private ZephirTabControl tcFormular;
        private System.Windows.Forms.TabPage tabKonten;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private FocusableGroupBox fgbKonten;
        private EditableListView lvKonten;
        private UStVASuchPanel ucSuchPanel;
        private System.Windows.Forms.GroupBox gbAllgemein;
        private IntegerTextBox tbKZ;
        private IntegerTextBox tbZeile;
        private IntegerTextBox tbSpalte;
        private ZephirLabel label1;
        private ZephirLabel label2;
        private ZephirLabel label3;
        private ZephirLabel label4;
        private ZephirRichTextBox tbBezeichnung;
        private EditableComboBox cobPosition;
        private ZephirLabel label5;

        /// <summary>
        /// Disposes the designer container only when called with disposing true, then lets the base
        /// form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Konstruktor

        /// <summary>
        /// Convenience overload that opens the form without search mode.
        /// </summary>
        public UStVAAufbauFormular(User User, FiBuParameter Fibupara)
            : this(User, false, Fibupara)
        {
        }

        /// <summary>
        /// Initialisiert ein neues Erfassungsmaske
        /// </summary>
        public UStVAAufbauFormular(User User, bool Suche, FiBuParameter Fibupara)
            : base(User, CallaTia.LizenzTyp.OptionalModule9,"27")
        {
            // user and dbConn are set before InitializeComponent and InitZephirBaseClass so the
            // base form and the controls can use the connection.
            user = User;
            dbConn = user.Datenbankverbindung;
            InitializeComponent(); // For Windows Forms Designer support
            ActiveControl = ucSuchPanel;
            InitZephirBaseClass(ucSuchPanel, tcFormular, Suche);
            // In the designer no user is logged in, so setup stops here and fibuparameter and typ
            // stay unset.
            if (User.Current == null) // Designer-Modus
                return;

            fibuparameter = Fibupara;

            typ = fibuparameter.UStVoranmeldung;

            // Für dieses Formular nicht benötigte Buttons ausblenden
            toolStripBase.Items.Remove(tsDrucken);
            buErweitern.Visible = false;

            // The parent combo only offers existing main positions; cobpositionsetcontent needs a
            // year already selected in the search panel, because it calls ToString on
            // SelectedItem.
            cobPosition.BearbeitenErlauben = false;
            cobPosition.HinzufügenErlauben = false;
            cobpositionsetcontent();
            cobPosition.FragenObHinzufügen = false;



            // typ must be on the panel before SucheBeginnen runs the first search; the list
            // handlers are attached after that search.
            ucSuchPanel.Typ = typ;
            ucSuchPanel.SucheBeginnen();
            UpdateButtons();
            ucSuchPanel.lvUSTListView.SelectedIndexChanged += new System.EventHandler(UStListView_SelectedIndexChanged);
            ucSuchPanel.lvUSTListView.ItemActivate += new System.EventHandler(UStListView_ItemActivate);
            ChangedHandlerInstallieren(tcFormular);

            // Um den aktuellen Stamm zu ermitteln
            ucSuchPanel.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(cobSuch_SelectedIndexChanged);
            // The form opens read-only until Bearbeiten or Neu switches the fields to edit mode.
            Editiermodus(false);
            UpdateButtons();


        }



        #endregion


        #region Eigenschaften

        /// <summary>
        /// Returns the detail position when there is one, otherwise the main position, which may
        /// itself be null.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get
            {
                if (aktPosition != null)
                    return aktPosition;

                return aktHauptposition;
            }
        }

        /// <summary>
        /// Gibt die in der Liste selektierte Umsatzsteuerposition zurück.
        /// <c>null</c>, wenn keine Position ausgewählt ist.
        /// </summary>
        public UStPosition AusgewähltePosition => aktPosition;

        #endregion Eigenschaften

        #region Methoden

        #region Hilfsmethoden

        /// <summary>
        /// For a detail position, the mask is reloaded when QueryEditmode returns true, and then
        /// edit mode starts. For a main position, edit mode starts only if its Kennzahl is not -1,
        /// the same condition UpdateButtons uses for the edit button. Row, column, parent combo and
        /// account list are then protected, so only Kennzahl and description can change.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (Datensatz == null)
                return;

            try
            {
                if (aktPosition != null)
                {
                    if (aktPosition.QueryEditmode())
                        MaskenLaden();

                    Editiermodus(true);
                    tbKZ.Focus();
                }
                else if ((aktHauptposition != null) && (aktHauptposition.Kennzahl != -1))
                {
                    Editiermodus(true);
                    tbKZ.Focus();

                    tbSpalte.Protected = true;
                    tbZeile.Protected = true;
                    cobPosition.Protected = true;
                    lvKonten.Protected = true;
                }
            }
            catch (System.ApplicationException Ex)
            {
                ZephirEvents.Notification(Ex);
            }
        }

        /// <summary>
        /// Fills the parent combo with the main positions of the selected year and chart of
        /// accounts. With year 2023 and SKR ID 4 the filter reads " where jahr =2023 and eTyp = 0
        /// AND OPTIONS BETWEEN -1 AND 0 AND eSKR = 4".
        /// </summary>
        private void  cobpositionsetcontent()
        {
            cobPosition.SetContent("UstPositionen", dbConn, "UStPositionen", "UStPosition", "aBezeichnung", " where jahr =" + ucSuchPanel.cobSuchFelder.SelectedItem.ToString() + " and eTyp = 0  AND OPTIONS BETWEEN -1 AND 0 AND eSKR = " + fibuparameter.SKR.ID);


        }

        /// <summary>
        /// Printing only shows a message; the print button is also removed from the toolbar in the
        /// constructor.
        /// </summary>
        protected override void Drucken()
        {
            MessageBox.Show(this, Sprachtools.Translate("Es wurde leider kein passendes Formular gefunden.\nBitte wenden Sie sich an Ihren Fachhändler."), Sprachtools.Translate("Hilfe"), MessageBoxButtons.OK);
        }

        /// <summary>
        /// Clears only the detail position; aktHauptposition keeps its value.
        /// </summary>
        private void KeinePositionAusgewählt()
        {
            aktPosition = null;
        }

        /// <summary>
        /// Replaces the selected assigned account with one picked in SachKontoFormular. The dialog
        /// opens filtered on the current account number. The row Tag holds the SachKontoID as an
        /// int, and rows without a Tag are ignored.
        /// </summary>
        private void KontoBearbeiten()
        {
            if ((lvKonten.SelectedItems.Count == 0) || (lvKonten.SelectedItems[0].Tag == null))
                return;

            try
            {
                int id = (int)lvKonten.SelectedItems[0].Tag;
                SachKonto sk = new SachKonto(id);
                ListViewItem newItem;

                // Formular aktualisieren
                using (SachKontoFormular form = new SachKontoFormular(User.Current, true, sk.KontoNr.ToString()))
                {
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        sk = form.AusgewähltesSachKonto;

                        // The assignment changes only when a different account was picked and the
                        // panel shows pre-return positions; otherwise nothing is written.
                        if (sk != null && sk.ID != id && ucSuchPanel.PositionsTyp == PositionsTyp.Voranmeldung)
                        {
                            // If the new account already belongs to another position of the same
                            // year, type and SKR, the user must agree. On Yes that other
                            // assignment is deleted, the new one is saved and the old one is
                            // removed, in that order. On No nothing changes.
                            if (Zuordnungabfragen(sk, aktPosition, PositionsTyp.Voranmeldung))
                            {
                                if (MessageBox.Show(this, Sprachtools.Translate("Das Konto ist bereits der Position \"{0}\" zugeordnet.\nMöchten Sie diese Zuordnung ändern?", ZugeordnetePosition(sk, aktPosition, PositionsTyp.Voranmeldung)), Sprachtools.Translate("Zuordnung vorhanden"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    UStPosition.Löschen(sk.ID, PositionsTyp.Voranmeldung, aktPosition.Jahr, fibuparameter.SKR.ID);
                                    aktPosition.Save(aktPosition.ID, sk.ID);
                                    aktPosition.delete(aktPosition.ID, id);
                                }
                            }
                            else
                            {
                                aktPosition.Save(aktPosition.ID, sk.ID);
                                aktPosition.delete(aktPosition.ID, id);
                            }

                        }

                        // id follows the picked account so the row can be reselected after the
                        // refresh; on Cancel it stays the old ID.
                        if (sk != null)
                        {
                            id = sk.ID;
                        }
                    }
                }

                // only the account list changed: the fields keep what was typed and not yet saved
                UpdateKontenListView();

                // FindByTag returns null when the account is not in the list, for example after
                // the user answered No to a reassignment, and then nothing is selected.
                newItem = lvKonten.FindByTag(id);
                if (newItem != null)
                    newItem.Selected = true;
            }
            catch (Exception Ex)
            {
                ZephirEvents.Notification(Ex);
            }
        }

        /// <summary>
        /// The question is asked before the try block; the account row must be selected, since its
        /// Tag is read from SelectedItems[0].
        /// </summary>
        private void KontoEntfernen()
        {
            DialogResult diares = MessageBox.Show(this, Sprachtools.Translate("Möchten Sie dieses Konto wirklich aus der Umsatzsteuerposition löschen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo);
            try
            {
                if (diares == System.Windows.Forms.DialogResult.Yes)
                {
                    SachKonto sk = new SachKonto((int)lvKonten.SelectedItems[0].Tag);

                    // Removes the assignment in the database immediately, independent of
                    // Speichern.
                    aktPosition.delete(aktPosition.ID, sk.ID);

                    // Only the matching row is removed; the list is not reloaded from the
                    // database.
                    lvKonten.DeleteItem(sk.ID);
                }
                // Runs on Yes and on No, so the delete button reflects the current selection.
                UpdateButtons();
            }
            catch (Exception Ex)
            {
                ZephirEvents.Notification(Ex);
            }
        }

        /// <summary>
        /// Picks an account in SachKontoFormular, opened without a filter, and assigns it to the
        /// current position right away. Only pre-return positions get the assignment, and a
        /// conflict with another position is resolved the same way as in KontoBearbeiten.
        /// </summary>
        private void KontoHinzufügen()
        {
            try
            {
                // Formular aktualisieren
                using (SachKontoFormular form = new SachKontoFormular(User.Current, true, ""))
                {
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        SachKonto sk = form.AusgewähltesSachKonto;

                        // Returning here disposes the dialog and skips the list refresh.
                        if (sk == null)
                            return;

                        if (ucSuchPanel.PositionsTyp == PositionsTyp.Voranmeldung)
                        {
                            if (Zuordnungabfragen(sk, aktPosition, PositionsTyp.Voranmeldung))
                            {
                                if (MessageBox.Show(this, Sprachtools.Translate("Das Konto ist bereits der Position \"{0}\" zugeordnet.\nMöchten Sie diese Zuordnung ändern?", ZugeordnetePosition(sk, aktPosition, PositionsTyp.Voranmeldung)), Sprachtools.Translate("Zuordnung vorhanden"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    UStPosition.Löschen(sk.ID, PositionsTyp.Voranmeldung, aktPosition.Jahr, fibuparameter.SKR.ID);
                                    aktPosition.Save(aktPosition.ID, sk.ID);
                                }
                            }
                            else
                            {
                                aktPosition.Save(aktPosition.ID, sk.ID);
                            }

                        }
                    }
                }

                // only the account list changed: the fields keep what was typed and not yet saved
                UpdateKontenListView();
            }
            catch (Exception Ex)
            {
                ZephirEvents.Notification(Ex);
            }
        }

        protected override void Kopieren()
        {
        }

        /// <summary>
        /// The first guard returns only when the list also has no selected row. Because the second
        /// guard requires aktPosition, the method goes on exactly when a detail position is loaded
        /// and either the delete button is enabled or a list row is selected.
        /// </summary>
        protected override void Löschen()
        {
            if (tsLöschen.Enabled == false || aktPosition == null)
            {
                if (ucSuchPanel.lvUSTListView.SelectedItems.Count == 0)
                    return;
            }

            if (aktPosition == null)
                return;

            try
            {
                // A selected account row takes priority: only that account is removed and the
                // position itself stays. The finally block still ends edit mode.
                if (lvKonten.SelectedItems.Count > 0)
                {
                    KontoEntfernen();
                    return;
                }
                else if (MessageBox.Show(this, Sprachtools.Translate("Wollen Sie diese Position wirklich löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // The list row is removed only if the position reports itself as deleted.
                    aktPosition.Delete();
                    if (aktPosition.Deleted)
                        ucSuchPanel.lvUSTListView.DeleteItem(aktPosition.ID);
                }

                MaskenLaden();
                UpdateButtons();
            }
            catch (Exception Ex)
            {
                ZephirEvents.Notification(Ex);
            }
            finally
            {
                // Runs on every path, including the early return after KontoEntfernen, so the
                // position never stays in edit mode.
                if (aktPosition != null)
                    aktPosition.LeaveEditmode();
            }
        }

        /// <summary>
        /// Handles three cases. A main position empties the mask, fills only Kennzahl and
        /// description, and returns without touching the combo or the accounts. A detail position
        /// writes each field only when its value differs, then reloads the combo and the account
        /// list. With nothing selected the mask is emptied.
        /// </summary>
        protected override void MaskenLaden()
        {
            try
            {
                if (aktHauptposition != null)
                {
                    LeereMaskeLaden(tcFormular);

                    if (tbKZ.Value != aktHauptposition.Kennzahl)
                        tbKZ.Value = aktHauptposition.Kennzahl;
                    if (tbBezeichnung.Text != aktHauptposition.Bezeichnung)
                        tbBezeichnung.Text = aktHauptposition.Bezeichnung;

                    return;
                }
                else if (aktPosition != null)
                {
                    if (tbBezeichnung.Text != aktPosition.Detailliert)
                        tbBezeichnung.Text = aktPosition.Detailliert;
                    if (tbKZ.Value != aktPosition.Kennzahl)
                        tbKZ.Value = aktPosition.Kennzahl;
                    if (tbZeile.Value != aktPosition.Zeile)
                        tbZeile.Value = aktPosition.Zeile;
                    if (tbSpalte.Value != aktPosition.Spalte)
                        tbSpalte.Value = aktPosition.Spalte;
                    if (cobPosition.Text != aktPosition.Bezeichnung)
                        cobPosition.Text = aktPosition.Bezeichnung;

                }
                else
                {
                    LeereMaskeLaden(tcFormular);
                    return;
                }

                // Reached only for a detail position, because the other two branches return.
                cobpositionsetcontent();

                UpdateKontenListView();
            }
            catch (System.ApplicationException Ex)
            {
                ZephirEvents.Notification(Ex);
            }
        }

        /// <summary>
        /// Stops when the new button is disabled or when Speicherabfrage returns false.
        /// </summary>
        protected override void Neu()
        {
            if (tsNeu.Enabled == false || Speicherabfrage() == false)
                return;

            try
            {
                // In edit mode with an account row selected, Neu adds an account to the position
                // instead of creating a new position.
                if (lvKonten.SelectedItems.Count > 0 && editiermodus == true)
                {
                    KontoHinzufügen();
                    return;
                }
                else
                {
                    // The new position takes the panel's position type, the year selected in the
                    // panel and the SKR. The inserting flag makes UStListView_SelectedIndexChanged
                    // ignore the selection change raised by inserting its list row.
                    aktPosition = new UStPosition(user, ucSuchPanel.PositionsTyp, Convert.ToInt32(ucSuchPanel.cobSuchFelder.SelectedItem), fibuparameter.SKR);
                    inserting = true;
                    ucSuchPanel.ActiveListView.InsertNewItem(aktPosition.ID);
                    inserting = false;

                    LeereMaskeLaden(tcFormular);
                    Editiermodus(true);
                    // Delete stays off until the new position has been saved.
                    tsLöschen.Enabled = false;
                    tbKZ.Focus();
                }
            }
            catch (System.ApplicationException Ex)
            {
                ZephirEvents.Notification(Ex);
            }
        }

        /// <summary>
        /// A list row's Tag is either a UStHauptPosition object or a position ID. An ID that
        /// DatensatzToolkit.IsValidID rejects leaves aktPosition null. A valid ID always loads a
        /// fresh UStPosition from the database.
        /// </summary>
        private void PositionAusgewählt(object Obj)
        {
            if (Obj is UStHauptPosition) // UStHauptPosition
            {
                aktHauptposition = Obj as UStHauptPosition;
                aktPosition = null;
            }
            else // ID
            {
                int usPosId = Convert.ToInt32(Obj);
                if (DatensatzToolkit.IsValidID(usPosId))
                    aktPosition = new UStPosition(user, usPosId);
                else
                    aktPosition = null;

                aktHauptposition = null;
            }

            MaskenLaden();
        }

        /// <Summary>Führt den Schnelldruck durch.</Summary>
        protected override void Schnelldrucken()
        {
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, turning Kfz's
        /// into Kfz''s; null stays null and is concatenated as an empty string.
        /// </summary>
        private static string SqlMaskieren(string wert)
        {
            return wert == null ? null : wert.Replace("'", "''");
        }

        /// <summary>
        /// Speichert den aktElement Fall.
        /// </summary>
        /// <returns>konnte gespeichert werden?</returns>
        protected override bool Speichern()
        {
            // These returns happen before the try block, so the finally block does not end edit
            // mode for them.
            if (tsSpeichern.Enabled == false || ValidateAllControls(this) == false)
                return false;


            try
            {
                string wert;

                if (aktPosition != null)
                {

                    // A detail position needs a parent position.
                    if (string.IsNullOrEmpty(cobPosition.Text))
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Die Oberposition darf nicht leer sein."), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    wert = "";

                    // Matches all six fields. Parent "A", Kennzahl 81, row 20, column 3, SKR 4 and
                    // description "x" give " u.aBezeichnung ='A' AND u.Kennzahl = 81 AND
                    // u.UStZeile =20 AND u.UStSpalte =3 AND u.eSKR= 4 AND u.aDetailliert = 'x'".
                    wert = wert + " u.aBezeichnung ='" + SqlMaskieren(cobPosition.Text) + "'" + " AND u.Kennzahl = " + tbKZ.Value.ToString() + " AND u.UStZeile =" + tbZeile.Value.ToString() + " AND u.UStSpalte =" + tbSpalte.Value.ToString()
                        + " AND u.eSKR= " + fibuparameter.SKR.ID + " AND u.aDetailliert = '" + SqlMaskieren(tbBezeichnung.Text) + "'";

                    // Any matching row of the same type and year blocks the save with an error
                    // message.
                    if (Convert.ToInt32(dbConn.getSingleColumn_Int32("SELECT COUNT(*) FROM UStPositionen u  WHERE  u.OPTIONS BETWEEN -1 AND 0 AND u.eTyp = " + (int)aktPosition.Typ + " AND u.jahr = " + aktPosition.Jahr + " AND (" + wert + ")", new Parameter[0])[0]) > 0)
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Die Umsatzsteuerposition ist schon vorhanden."), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // Taken before Save, because it decides which refresh path runs after the
                    // save.
                    bool isneu = aktPosition.IsNew;

                    aktPosition.Detailliert = tbBezeichnung.Text;
                    aktPosition.Kennzahl = tbKZ.Value;
                    aktPosition.Zeile = tbZeile.Value;
                    aktPosition.Spalte = tbSpalte.Value;
                    aktPosition.Bezeichnung = cobPosition.Text;
                    // The combo's database key of the selected entry becomes the parent reference.
                    aktPosition.UstPosition = cobPosition.GetSelectedValueDBKey();

                    bool update = false;

                    // When the key is -1 but text was typed, the parent gets the next number after
                    // the highest UstPosition with the same filter as the combo, so a highest
                    // value of 12 gives 13. update then reloads the combo after saving so the new
                    // parent appears in it.
                    if (aktPosition.UstPosition == -1 && (string.IsNullOrEmpty(cobPosition.Text) == false))
                    {
                        var maxid = dbConn.getSingleColumn("SELECT MAX(UstPosition) + 1 FROM ustpositionen WHERE jahr = " + ucSuchPanel.cobSuchFelder.SelectedItem.ToString() + " and eTyp = 0  AND OPTIONS BETWEEN -1 AND 0 AND eSKR = " + fibuparameter.SKR.ID);

                        if (maxid != null && maxid.Count > 0)
                        {
                            aktPosition.UstPosition = Convert.ToInt32(maxid[0]);
                            update = true;
                        }
                    }
                    // The year is taken from the panel just before saving, not from the position's
                    // previous value.
                    aktPosition.Jahr = Convert.ToInt32(ucSuchPanel.cobSuchFelder.SelectedItem);

                    aktPosition.Save();


                    if (update == true)
                    {
                        cobpositionsetcontent();
                    }

                    // An existing position re-runs the search and patches its own row through
                    // UpdateListView. A new position is selected by its ID after the search.
                    if (!isneu)
                    {
                        ucSuchPanel.SucheBeginnen();
                        UpdateListView();
                    }
                    else
                    {
                        // Saved: the mask leaves edit mode before the list selects the new row (else its selection asks to save again).
                        Editiermodus(false);
                        ucSuchPanel.SucheBeginnen();
                        ListViewItem ansicht = ucSuchPanel.lvUSTListView.FindByTag(aktPosition.ID);
                        if (ansicht != null)
                            ansicht.Selected = true;
                    }

                }
                else if (aktHauptposition != null)
                {
                    // The typed values go into the *Neu properties, while Kennzahl and Bezeichnung
                    // still hold the stored values for the comparison below.
                    aktHauptposition.BezeichnungNeu = tbBezeichnung.Text;
                    aktHauptposition.KennzahlNeu = tbKZ.Value;

                    bool updateAll = true;

                    wert = "";

                    // If neither or both values changed, the Kennzahl is checked against
                    // UstPosition or the name against aBezeichnung. If only the name changed, only
                    // the name is checked and updateAll becomes false. If only the Kennzahl
                    // changed, for example 5 to 7, the filter is "u.UstPosition = 7".
                    if ((aktHauptposition.Kennzahl == aktHauptposition.KennzahlNeu && aktHauptposition.Bezeichnung == aktHauptposition.BezeichnungNeu) || (aktHauptposition.Kennzahl != aktHauptposition.KennzahlNeu && aktHauptposition.Bezeichnung != aktHauptposition.BezeichnungNeu))
                    {
                        wert = wert + "(u.UstPosition = " + aktHauptposition.KennzahlNeu + " OR u.aBezeichnung ='" + SqlMaskieren(aktHauptposition.BezeichnungNeu) + "')";
                    }
                    else if (aktHauptposition.Bezeichnung != aktHauptposition.BezeichnungNeu)
                    {
                        updateAll = false;
                        wert = wert + " u.aBezeichnung ='" + SqlMaskieren(aktHauptposition.BezeichnungNeu) + "'";
                    }
                    else if (aktHauptposition.Kennzahl != aktHauptposition.KennzahlNeu)
                    {
                        wert = wert + "u.UstPosition = " + aktHauptposition.KennzahlNeu.ToString();
                    }


                    // The SKR condition follows the parenthesised OR inside the outer parentheses
                    // of the count query, so it applies to both alternatives.
                    wert = wert + " AND u.eSKR = " + fibuparameter.SKR.ID;

                    if (Convert.ToInt32(dbConn.getSingleColumn_Int32("SELECT COUNT(*) FROM UStPositionen u  WHERE  u.OPTIONS BETWEEN -1 AND 0 AND u.eTyp = " + (int)aktHauptposition.Typ + " AND u.jahr = " + aktHauptposition.Jahr + " AND (" + wert + ")", new Parameter[0])[0]) > 0)
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Die Kennzahl oder die Bezeichnung sind bereits vergeben."), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    aktHauptposition.Save();

                    // A Kennzahl change reloads the whole list; a name-only change just rewrites
                    // the chBereich cell of the single selected row with Bezeichnung as it stands
                    // after Save.
                    if (updateAll)
                    {
                        ucSuchPanel.SucheBeginnen();
                    }
                    else if (ucSuchPanel.lvUSTListView.SelectedItems.Count == 1)
                    {
                        ucSuchPanel.lvUSTListView.SelectedItems[0].SubItems[ucSuchPanel.chBereich.Index].Text = aktHauptposition.Bezeichnung;
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any exception is reported and the save counts as failed; the finally block still
                // ends edit mode for a detail position.
                ZephirEvents.Notification(Ex);
                return false;
            }
            finally
            {
                if (aktPosition != null)
                    aktPosition.LeaveEditmode();
            }

            return true;
        }


        /// <summary>
        /// New is always enabled. For a detail position, Save and Discard need changes or a new
        /// record, and Edit needs read-only mode. Delete follows a selected account row when its
        /// Tag is set, otherwise it is enabled by a list selection, and it is left unchanged when
        /// neither exists. A main position never enables Delete, and Kennzahl -1 disables Edit.
        /// With no position and no list selection, all other buttons are off; with a list selection
        /// but no position they keep their state.
        /// </summary>
        protected override void UpdateButtons()
        {
            tsNeu.Enabled = true;

            if (aktPosition != null)
            {
                tsVerwerfen.Enabled = aktPosition.Modified || aktPosition.IsNew;
                tsSpeichern.Enabled = aktPosition.Modified || aktPosition.IsNew;
                tsBearbeiten.Enabled = !editiermodus;
                if (lvKonten.SelectedItems.Count > 0)
                {
                    tsLöschen.Enabled = lvKonten.SelectedItems[0].Tag != null;
                }
                else if (ucSuchPanel.lvUSTListView.SelectedItems.Count > 0)
                {
                    tsLöschen.Enabled = true;
                }
            }
            else if (aktHauptposition != null)
            {
                tsVerwerfen.Enabled = aktHauptposition.Modified || aktHauptposition.IsNew;
                tsSpeichern.Enabled = aktHauptposition.Modified || aktHauptposition.IsNew;
                tsBearbeiten.Enabled = (!editiermodus && aktHauptposition.Kennzahl != -1);
                tsLöschen.Enabled = false;
            }
            else if (ucSuchPanel.lvUSTListView.SelectedItems.Count <= 0)
            {
                tsBearbeiten.Enabled = false;
                tsLöschen.Enabled = false;
                tsVerwerfen.Enabled = false;
                tsSpeichern.Enabled = false;
            }

        }

        /// <summary>
        /// Rebuilds the account list from the assignment table for aktPosition, so aktPosition must
        /// be set. Only accounts of the current SKR whose subsachkontoid is null are listed. Each
        /// row's Tag is the int SachKontoID that KontoBearbeiten and KontoEntfernen cast back.
        /// </summary>
        private void UpdateKontenListView()
        {
            try
            {
                lvKonten.Empty();

                var items = new System.Collections.Generic.List<ListViewItem>();

                string strSql = @"SELECT s.sachkontoID, s.nummer, s.aBezeichnung FROM sachkonto s   JOIN ustvakontozuordnung uz on s.SachKontoID = uz.SkID  WHERE s.subsachkontoid IS NULL and s.skrnummer=  " + fibuparameter.SKR.ID + " AND uz.ustid = " + aktPosition.ID;

                using (var dr = dbConn.getResultReaderEx(strSql))
                {
                    while (dr.Read())
                    {
                        // The string array is sized to the column count so that SubItems exist at
                        // every column index before they are filled.
                        var item = new ListViewItem(new string[lvKonten.Columns.Count]);
                        item.Tag = dr.GetInt32("sachkontoID");
                        item.SubItems[chNummer.Index].Text = dr.GetString("nummer");
                        item.SubItems[chBezeichnung.Index].Text = dr.GetString("aBezeichnung");
                        items.Add(item);
                    }
                }

                // All rows are added in a single AddRange after the reader has been closed.
                lvKonten.Items.AddRange(items.ToArray());
            }
            catch (System.ApplicationException Ex)
            {
                ZephirEvents.Notification(Ex);
            }
        }

        /// <summary>
        /// NUR wenn nur die Position geändert wurde, dann wird der Eintrag in der Liste aktualisiert (Kennzahl, Bezeichnung)
        /// </summary>
        public void UpdateListView()
        {
            // Needs aktPosition. The row is padded with empty sub-items to the column count, then
            // the first four columns get Kennzahl, description, row and column in that fixed
            // order, and the row is selected.
            ListViewItem lstItem = ucSuchPanel.lvUSTListView.FindByTag(aktPosition.ID);

            if (lstItem != null)
            {
                while (lstItem.SubItems.Count < ucSuchPanel.lvUSTListView.Columns.Count)
                    lstItem.SubItems.Add("");

                lstItem.SubItems[0].Text = aktPosition.Kennzahl.ToString();
                lstItem.SubItems[1].Text = aktPosition.Detailliert;
                lstItem.SubItems[2].Text = aktPosition.Zeile.ToString();
                lstItem.SubItems[3].Text = aktPosition.Spalte.ToString();

                lstItem.Selected = true;
            }
        }

        /// <summary>
        /// Verwirft die Änderungen des aktuellen Falls und stellt den vorherigen Stand wieder her.
        /// </summary>
        protected override void Verwerfen()
        {
            // Nothing happens when the discard button is disabled.
            if (tsVerwerfen.Enabled == false)
                return;

            try
            {
                // Prüfen, ob die Datensätze gesperrt sind und dadurch das Bearbeiten verhindert wird.
                BearbeitenVerlassen(true);

                if (aktPosition != null)
                {
                    // Reject restores the stored values; a position that is still new also loses
                    // its placeholder row in the list.
                    aktPosition.Reject();
                    if (aktPosition.IsNew)
                        ucSuchPanel.lvUSTListView.DeleteItem(aktPosition.ID);
                }
                else
                {
                    aktHauptposition.Reject();
                }

                // The mask is reloaded from the restored object.
                MaskenLaden();
            }
            catch (System.ApplicationException Ex)
            {
                ZephirEvents.Notification(Ex);
            }
        }

        /// <summary>
        /// Returns true when the account is assigned to any position other than Ustposition in the
        /// same year, type and SKR; LIMIT 1 is enough because only existence matters.
        /// </summary>
        private bool Zuordnungabfragen(SachKonto Sachkonto, UStPosition Ustposition, PositionsTyp Positionstyp)
        {
            var result = false;

            var skids = dbConn.getSingleColumn(@"SELECT s.sachkontoid FROM sachkonto s  JOIN ustvakontozuordnung ukz ON ukz.skid = s.sachkontoid  JOIN ustpositionen up ON up.UStID = ukz.ustid  WHERE s.sachkontoid = " + Sachkonto.ID + " AND SubSachKontoID IS NULL AND up.UStID !=" + Ustposition.ID + " AND up.jahr = " + Ustposition.Jahr + " AND up.eTyp = " + (int)Positionstyp + " AND up.eSKR =" + fibuparameter.SKR.ID + " LIMIT 1");

            if (skids != null && skids.Count > 0)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Same join as Zuordnungabfragen with bound parameters. The first match's aDetailliert is
        /// read as JSON and resolved to the user's ISO 639-2/B language for the confirmation text;
        /// with no match it returns an empty string.
        /// </summary>
        private string ZugeordnetePosition(SachKonto Sachkonto, UStPosition Ustposition, PositionsTyp Positionstyp)
        {
            var namen = dbConn.getSingleColumn(@"SELECT up.aDetailliert FROM sachkonto s  JOIN ustvakontozuordnung ukz ON ukz.skid = s.sachkontoid  JOIN ustpositionen up ON up.UStID = ukz.ustid  WHERE s.sachkontoid = ? AND SubSachKontoID IS NULL AND up.UStID != ? AND up.jahr = ? AND up.eTyp = ? AND up.eSKR = ? LIMIT 1",
                new Parameter("skid", Sachkonto.ID), new Parameter("ustid", Ustposition.ID), new Parameter("jahr", Ustposition.Jahr), new Parameter("typ", (int)Positionstyp), new Parameter("skr", fibuparameter.SKR.ID));

            if (namen != null && namen.Count > 0)
                return new DatabaseLibrary.JSON.ZJson(user.ISO639_2B, Convert.ToString(namen[0])).GetString();

            return "";
        }

        #endregion

        #region Eventhandler

        /// <summary>
        /// A year change reloads the list and asks whether to save; edit mode ends only if
        /// Speicherabfrage returns true. The detail position is then dropped and the mask emptied
        /// whatever the answer was.
        /// </summary>
        private void cobSuch_SelectedIndexChanged(Object sender, EventArgs e)
        {
            if (ucSuchPanel.cobSuchFelder.SelectedItem != null)
            {
                ucSuchPanel.SucheBeginnen_USt();

                if (Speicherabfrage())
                {
                    Editiermodus(false); // Eingabefelder sperren

                }

                KeinePositionAusgewählt();
                UpdateButtons();
                LeereMaskeLaden(tcFormular);
            }

        }


        /// <summary>
        /// The account handlers return only when the form is not in edit mode and the user lacks
        /// edit permission; either one is enough to proceed.
        /// </summary>
        private void lvKonten_ItemBearbeiten(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            KontoBearbeiten();
        }

        private void lvKonten_ItemHinzufügen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            KontoHinzufügen();
        }

        private void lvKonten_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            KontoEntfernen();
        }

        /// <summary>
        /// Delete depends on whether an account row is selected, so the buttons are recalculated.
        /// </summary>
        private void lvKonten_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Activating a list row opens it for editing.
        /// </summary>
        public void UStListView_ItemActivate(Object sender, System.EventArgs e)
        {
            Bearbeiten();
        }

        /// <summary>
        /// Ignored while Neu inserts its placeholder row. Otherwise the row lock of the previous
        /// position is released, and if Speicherabfrage returns false the current state is kept. No
        /// selection clears the detail position; a selection leaves edit mode unless pageflag is
        /// set and then loads the row's Tag.
        /// </summary>
        public void UStListView_SelectedIndexChanged(Object sender, EventArgs e)
        {
            if (inserting)
                return;

            if (aktPosition != null && aktPosition.rowLocker != null)
            {
                aktPosition.rowLocker.LeaveEditmode();
            }

            // Frage, ob vom letzten Datensatz gespeichert werden soll
            if (!Speicherabfrage())
                return;

            // Selektierten Eintrag in der Liste ermitteln und Bezeichnung in den Textboxen setzen
            if (ucSuchPanel.lvUSTListView.SelectedItems.Count == 0)
                KeinePositionAusgewählt();
            else
            {
                if (pageflag == false)
                    Editiermodus(false);
                PositionAusgewählt(ucSuchPanel.lvUSTListView.SelectedItems[0].Tag);
            }
            UpdateButtons();
        }

        #endregion
        #endregion

        #region Vom Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode kann nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UStVAAufbauFormular));

            this.tcFormular = new ZephirTabControl();

            this.tabKonten = new System.Windows.Forms.TabPage();
            this.gbAllgemein = new System.Windows.Forms.GroupBox();
            this.label5 = new ZephirLabel();
            this.cobPosition = new EditableComboBox();
            this.tbBezeichnung = new ZephirRichTextBox();
            this.label4 = new ZephirLabel();
            this.label3 = new ZephirLabel();
            this.label2 = new ZephirLabel();
            this.label1 = new ZephirLabel();
            this.tbSpalte = new IntegerTextBox();
            this.tbZeile = new IntegerTextBox();
            this.tbKZ = new IntegerTextBox();

            this.fgbKonten = new FocusableGroupBox();
            this.lvKonten = new EditableListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();


            this.ucSuchPanel = new UStVASuchPanel();

            this.tcFormular.SuspendLayout();
            this.tabKonten.SuspendLayout();
            this.gbAllgemein.SuspendLayout();
            this.fgbKonten.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(128, 488);
            this.buAbbrechen.Size = new System.Drawing.Size(88, 24);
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
            this.buErweitern.Location = new System.Drawing.Point(232, 488);
            this.buErweitern.Size = new System.Drawing.Size(32, 24);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(72, 488);
            this.buOK.Size = new System.Drawing.Size(40, 24);
            // 
            // tcFormular
            // 
            this.tcFormular.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.tcFormular.ControlGuid = new System.Guid("4f76d14a-a704-4a99-b02f-2ec5e81740f0");

            this.tcFormular.Controls.Add(this.tabKonten);
            this.tcFormular.Location = new System.Drawing.Point(464, 48);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(520, 568);
            this.tcFormular.TabIndex = 1;
            // 
            // tabKonten
            // 
            this.tabKonten.Controls.Add(this.gbAllgemein);
            this.tabKonten.Controls.Add(this.fgbKonten);
            this.tabKonten.Location = new System.Drawing.Point(4, 24);
            this.tabKonten.Name = "tabKonten";
            this.tabKonten.Size = new System.Drawing.Size(512, 540);
            this.tabKonten.TabIndex = 1;
            this.tabKonten.Text = "USt - Position";
            this.tabKonten.Visible = false;

            // 
            // gbAllgemein
            // 
            this.gbAllgemein.Controls.Add(this.label5);
            this.gbAllgemein.Controls.Add(this.cobPosition);
            this.gbAllgemein.Controls.Add(this.tbBezeichnung);
            this.gbAllgemein.Controls.Add(this.label4);
            this.gbAllgemein.Controls.Add(this.label3);
            this.gbAllgemein.Controls.Add(this.label2);
            this.gbAllgemein.Controls.Add(this.label1);
            this.gbAllgemein.Controls.Add(this.tbSpalte);
            this.gbAllgemein.Controls.Add(this.tbZeile);
            this.gbAllgemein.Controls.Add(this.tbKZ);
            this.gbAllgemein.Location = new System.Drawing.Point(0, 0);
            this.gbAllgemein.Name = "gbAllgemein";
            this.gbAllgemein.Size = new System.Drawing.Size(512, 200);
            this.gbAllgemein.TabIndex = 0;
            this.gbAllgemein.TabStop = false;
            this.gbAllgemein.Text = "Allgemein";
            // 
            //label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 64);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(91, 23);
            this.label5.TabIndex = 10;
            this.label5.Text = "Hauptposition";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobPosition
            // 
            this.cobPosition.Location = new System.Drawing.Point(103, 64);
            this.cobPosition.Name = "cobPosition";
            this.cobPosition.SelectedID = 0;
            this.cobPosition.Size = new System.Drawing.Size(401, 23);
            this.cobPosition.Sorted = true;
            this.cobPosition.TabIndex = 3;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.AcceptsTab = true;
            this.tbBezeichnung.BilderNichtMöglich = false;
            this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung.HideSelection = false;
            this.tbBezeichnung.Location = new System.Drawing.Point(103, 96);
            this.tbBezeichnung.Maxspeicherplatz = 0;
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Palette = null;
            this.tbBezeichnung.Protected = false;
            this.tbBezeichnung.Size = new System.Drawing.Size(401, 98);
            this.tbBezeichnung.TabIndex = 4;
            this.tbBezeichnung.TabStop = false;
            this.tbBezeichnung.Text = "";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(360, 31);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(61, 23);
            this.label4.TabIndex = 7;
            this.label4.Text = "Spalte";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(221, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 23);
            this.label3.TabIndex = 6;
            this.label3.Text = "Zeile";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 23);
            this.label2.TabIndex = 5;
            this.label2.Text = "Position";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 23);
            this.label1.TabIndex = 4;
            this.label1.Text = "Kennzahl";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSpalte
            // 
            this.tbSpalte.BackColor = System.Drawing.SystemColors.Window;
            this.tbSpalte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSpalte.Location = new System.Drawing.Point(424, 32);
            this.tbSpalte.MaxLength = 11;
            this.tbSpalte.Name = "tbSpalte";
            this.tbSpalte.Size = new System.Drawing.Size(80, 21);
            this.tbSpalte.TabIndex = 2;
            // 
            // tbZeile
            // 
            this.tbZeile.BackColor = System.Drawing.SystemColors.Window;
            this.tbZeile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZeile.Location = new System.Drawing.Point(272, 32);
            this.tbZeile.MaxLength = 11;
            this.tbZeile.Name = "tbZeile";
            this.tbZeile.Size = new System.Drawing.Size(80, 21);
            this.tbZeile.TabIndex = 1;
            // 
            // tbKZ
            // 
            this.tbKZ.BackColor = System.Drawing.SystemColors.Window;
            this.tbKZ.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbKZ.Location = new System.Drawing.Point(104, 32);
            this.tbKZ.MaxLength = 11;
            this.tbKZ.Name = "tbKZ";
            this.tbKZ.Size = new System.Drawing.Size(80, 21);
            this.tbKZ.TabIndex = 0;

            // 
            // fgbKonten
            // 
            this.fgbKonten.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.fgbKonten.Controls.Add(this.lvKonten);
            this.fgbKonten.ForeColor = System.Drawing.Color.Black;
            this.fgbKonten.Location = new System.Drawing.Point(0, 197);
            this.fgbKonten.Name = "fgbKonten";
            this.fgbKonten.Size = new System.Drawing.Size(512, 339);
            this.fgbKonten.TabIndex = 1;
            this.fgbKonten.TabStop = false;
            this.fgbKonten.Text = "Sachkonten";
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
            
            this.lvKonten.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.NeuEditieren;
            this.lvKonten.Location = new System.Drawing.Point(3, 17);
            this.lvKonten.Name = "lvKonten";
            this.lvKonten.Protected = false;
            this.lvKonten.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvKonten.RecoverConditions = new bool[5];
            this.lvKonten.RecoverIndexes = new int[] {
            -1,
            -1};
            this.lvKonten.RecoverText = "";
            this.lvKonten.Size = new System.Drawing.Size(506, 319);
            this.lvKonten.SpalteAnpassen = true;
            this.lvKonten.SpaltenGeschützt = new int[2];
            this.lvKonten.TabIndex = 0;
            this.lvKonten.UseCompatibleStateImageBehavior = false;
            this.lvKonten.View = System.Windows.Forms.View.Details;
            this.lvKonten.ItemLöschen += new ListViewEditEventHandler(lvKonten_ItemLöschen);
            this.lvKonten.ItemBearbeiten += new ListViewEditEventHandler(lvKonten_ItemBearbeiten);
            this.lvKonten.ItemHinzufügen += new ListViewEditEventHandler(lvKonten_ItemHinzufügen);
            this.lvKonten.SelectedIndexChanged += new System.EventHandler(this.lvKonten_SelectedIndexChanged);
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 61;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 377;
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.DisplayMax = 5000;
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(456, 568);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 46;
            this.ucSuchPanel.Typ = null;
            // 
            // UStVAAufbauFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(992, 653);

            this.Controls.Add(this.ucSuchPanel);
            this.Controls.Add(this.tcFormular);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "UStVAAufbauFormular";
            this.Text = "Umsatzsteuervoranmeldung";
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);

            this.tcFormular.ResumeLayout(false);
            this.tabKonten.ResumeLayout(false);
            this.gbAllgemein.ResumeLayout(false);
            this.gbAllgemein.PerformLayout();
            this.fgbKonten.ResumeLayout(false);

            this.ResumeLayout(false);

        }
        #endregion
    }
}
