/*
 * Lists appointments for a participant and/or a project in an editable list view, filtered by a
 * time range from a combo box and optionally by open status. Setting TeilnehmerID or ProjektID,
 * changing the range or toggling the checkbox all run Suchen, which builds the SQL, derives
 * from/to dates from the database date, refills the list and sets the range label. Edit, add,
 * delete, mark-done and send actions reach the PIM assembly by reflection and reload through
 * Suchen once their work is done. The chosen range is saved per user and restored in the
 * constructor, and Protected locks the child controls and keeps the open-only filter on.
 */
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace PIMModul
{
    /// <summary>  
    /// Beschreibung für TermineControl.  
    /// </summary>
    public class TermineControl : ZephirUserControl, IProtectableControl, ITermineControl, IEmptyableControl
    {
        #region Felder

        /// <summary>
        /// Context menu entry (F6) that marks the selected appointment done;
        /// lvTermine_SelectedIndexChanged enables it only while the database still has the row as
        /// not done.
        /// </summary>
        private MenuItem erledigt;
        /// <summary>
        /// Context menu entry (F9) that sends the selected appointment to other users; enabled
        /// whenever a tagged row is selected.
        /// </summary>
        private MenuItem miVersenden;

        /// <summary>
        /// Participant type used in the SQL filter and passed to the add dialog; it stays Kein
        /// until a caller sets it.
        /// </summary>
        private TeilnehmerTyp teilnehmerTyp = TeilnehmerTyp.Kein;
        private int teilnehmerID;
        private bool isProtected;
        /// <summary>
        /// Never assigned, so it stays 0 and high priority rows show the first image in imageList,
        /// while medium priority uses index 1.
        /// </summary>
        private readonly int prioritätHochImageIndex;

        private int projektID;
        private int ansprechpartnerID;

        /// <summary>
        /// DayOfWeek number treated as the first day of a week for DieseWoche and LetzteWoche; 1 is
        /// Monday.
        /// </summary>
        private int offset = 1;


        /// <summary>
        /// enthält den aktuell ausgewählten Zeitraum
        /// </summary>
        private Zeitraum gewählterZeitraum;

        /// <summary>  
        /// Erforderliche Designervariable.  
        /// </summary>
        private System.ComponentModel.IContainer components;

        private readonly int prioritätMittelImageIndex = 1;

        private EditableListView lvTermine;
        private ColumnHeader chDatum;
        private ColumnHeader chUhrzeit;
        private ColumnHeader chBetreff;
        private ColumnHeader chUser;
        public ZephirCheckBox cbNurNichtErledigt;
        private ZephirLabel laZeitraum;
        private ZephirLabel laVonBis;
        private ImageList imageList;
        private ColumnHeader chDringlichkeit;
        public ZephirComboBox cobZeitraum;

        #endregion Felder

        #region Konstruktoren

        public TermineControl()
        {
            InitializeComponent();

            // Without a logged-in user, setup stops here, so no range items, menu entries or event
            // handlers are attached.
            if (User.Current == null)
                return;
            lvTermine.NeuItem.Text = Sprachtools.Translate("Neu");

            cobZeitraum.DropDownStyle = ComboBoxStyle.DropDownList;
            cobZeitraum.Items.Clear();
            cobZeitraum.Items.AddRange(Zeitraum.GetValues());
            // Handlers are attached only at the end of the constructor, so neither these range
            // assignments nor the checkbox below start a search while both IDs are still 0; the
            // stored preference, defaulting to Alle, wins over DieseWoche.
            cobZeitraum.SelectedItem = Zeitraum.DieseWoche;
            ZeitraumVoreinstellung = Zeitraum.GetByID(User.Current.GetIntValue(GetType(),
                "PIMCobZeitvoreinstellung", Zeitraum.Alle.ID));
            cobZeitraum.SelectedItem = ZeitraumVoreinstellung;
            cbNurNichtErledigt.Checked = true;
            lvTermine.SmallImageList = imageList;


            #region Menü

            erledigt = new MenuItem();
            erledigt.Shortcut = Shortcut.F6;
            erledigt.Text = Sprachtools.Translate("Erledigen");
            erledigt.Click += Erledigt;

            miVersenden = new MenuItem();
            miVersenden.Shortcut = Shortcut.F9;
            miVersenden.Text = Sprachtools.Translate("Versenden");
            miVersenden.Click += lvTermine_ItemVersenden;

            lvTermine.ContextMenu.MenuItems.Add(erledigt);
            lvTermine.ContextMenu.MenuItems.Add(miVersenden);

            #endregion Menü

            // One type per column, indexed by each header's Index so the array follows the column
            // order set in InitializeComponent.
            ZephirColumnTypes[] columnTypes = new ZephirColumnTypes[lvTermine.Columns.Count];
            columnTypes[chBetreff.Index] = ZephirColumnTypes.Text;
            columnTypes[chDatum.Index] = ZephirColumnTypes.Datum;
            columnTypes[chDringlichkeit.Index] = ZephirColumnTypes.ZahlRechtsbündig;
            columnTypes[chUhrzeit.Index] = ZephirColumnTypes.Text;
            columnTypes[chUser.Index] = ZephirColumnTypes.Text;
            lvTermine.SetColumnTypes(columnTypes);
            lvTermine.ItemBearbeiten += lvTermine_ItemBearbeiten;
            lvTermine.ItemHinzufügen += lvTermine_ItemHinzufügen;
            lvTermine.ItemLöschen += lvTermine_ItemLöschen;
            lvTermine.SelectedIndexChanged += lvTermine_SelectedIndexChanged;
            cobZeitraum.SelectedIndexChanged += cobZeitraum_SelectedIndexChanged;
            cbNurNichtErledigt.CheckedChanged += cbNurNichtErledigt_CheckedChanged;
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// TeilnehmerID (kunde/lieferant)
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TeilnehmerID
        {
            get { return teilnehmerID; }
            // Each ID setter reloads at once, so setting both IDs queries twice, and TeilnehmerTyp
            // must already be set because the query reads it.
            set
            {
                teilnehmerID = value;
                Suchen(teilnehmerID, projektID);
            }
        }

        /// <summary>
        /// ProjektID
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ProjektID
        {
            get { return projektID; }
            set
            {
                projektID = value;
                Suchen(teilnehmerID, projektID);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TeilnehmerTyp TeilnehmerTyp
        {
            get { return teilnehmerTyp; }
            // Does not reload the list; assign it before TeilnehmerID so the next query uses it.
            set { teilnehmerTyp = value; }
        }

        /// <summary>
        /// AnsprechpartnerID
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int AnsprechpartnerID
        {
            get { return ansprechpartnerID; }
            // Only handed to the add dialog; the query does not filter on it.
            set { ansprechpartnerID = value; }
        }

        /// <summary>
        /// aktueller Zeitraum
        /// </summary>
        Zeitraum ZeitraumVoreinstellung
        {
            get { return gewählterZeitraum; }
            set
            {
                // The combo is updated first so the selection Suchen reads matches the stored
                // value.
                cobZeitraum.SelectedItem = value;
                gewählterZeitraum = value;
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// öffentliche Wrapperfunktion für Suchen(int teilnehmerID, int projektID)
        /// </summary>
        public void Suchen()
        {
            Suchen(teilnehmerID, projektID);
        }

        /// <summary>
        /// Termine suchen
        /// </summary>
        public void Suchen(int teilnehmerID, int projektID)
        {
            // If neither ID is positive, nothing is queried and the list keeps its current rows,
            // and the parameterless Suchen() reloads with the current IDs.
            if (teilnehmerID <= 0 && projektID <= 0) return;
            // LEFT JOIN keeps appointments whose user is missing, with userName then coming from
            // CONCAT over absent columns; bDeleted=0 hides rows soft-deleted by the delete
            // fallback.
            string sql = "SELECT t.ePrioritaet, t.dateDatum, t.dateUhrzeit, t.dateUhrzeitEnde, t.aBetreff, " +
                         "CONCAT(u.aVName, ' ', u.aName) AS userName, t.dringlichkeit, t.bOhneUhrzeit, t.userID, t.bArt, " +
                         "t.bErledigt, t.terminID " +
                         "FROM termine t " +
                         "LEFT JOIN user u " +
                         "ON u.userID = t.userID " +
                         " WHERE t.bDeleted=0";

            // The participant condition also requires the current participant type; with both IDs
            // positive the two filters are combined with AND.
            if (teilnehmerID > 0)
            {
                sql += " and eTeilnehmerTyp = " + teilnehmerTyp.ID + " AND TeilnehmerID=" + teilnehmerID;
            }

            if (projektID > 0)
            {
                sql += " AND ProjektID=" + projektID;
            }

            sql += " AND t.dateDatum IS NOT NULL";

            if (cbNurNichtErledigt.Checked)
            {
                sql += " AND t.bErledigt=0";
            }

            // Dates come from the database connection rather than the local clock; von and bis
            // both start at that day, which is the range for Heute and for any range not handled
            // below.
            DateTime heute = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
            DateTime von = heute;
            DateTime bis = heute;

            if (cobZeitraum.SelectedItem == Zeitraum.Gestern)
            {
                von = heute.AddDays(-1);
                bis = heute.AddDays(-1);
            }
            else if (cobZeitraum.SelectedItem == Zeitraum.DieserMonat)
            {
                von = new DateTime(heute.Year, heute.Month, 1);
                // DaysInMonth gives the last day, e.g. 29 for February in a leap year, 30 for
                // April.
                bis = new DateTime(heute.Year, heute.Month, DateTime.DaysInMonth(heute.Year, heute.Month));
            }
            else if (cobZeitraum.SelectedItem == Zeitraum.LetzterMonat)
            {
                // AddMonths(-1) wraps January to December of the previous year, so Year and Month
                // are both taken from the shifted date.
                von = new DateTime(heute.AddMonths(-1).Year, heute.AddMonths(-1).Month, 1);
                bis = new DateTime(heute.AddMonths(-1).Year, heute.AddMonths(-1).Month, DateTime.DaysInMonth(heute.AddMonths(-1).Year, heute.AddMonths(-1).Month));
            }
            else if (cobZeitraum.SelectedItem == Zeitraum.DiesesJahr)
            {
                von = new DateTime(heute.Year, 1, 1);
                bis = new DateTime(heute.Year, 12, DateTime.DaysInMonth(heute.Year, 12));
            }
            else if (cobZeitraum.SelectedItem == Zeitraum.LetztesJahr)
            {
                von = new DateTime(heute.AddYears(-1).Year, 1, 1);
                bis = new DateTime(heute.AddYears(-1).Year, 12, DateTime.DaysInMonth(heute.AddYears(-1).Year, 12));
            }
            else if (cobZeitraum.SelectedItem == Zeitraum.DieseWoche ||
                     cobZeitraum.SelectedItem == Zeitraum.LetzteWoche)
            {
                int offsetInDays = 0;
                // Example with offset 1: on a Wednesday (3) offsetInDays is -(3-1) = -2, on a
                // Sunday (0) it is -(7-1) = -6, so von is always the Monday and bis the following
                // Sunday; on a Monday no shift is applied.
                if ((int)heute.DayOfWeek != offset)
                {
                    offsetInDays = heute.DayOfWeek == 0 ? -(7 - offset) : -((int)heute.DayOfWeek - offset);
                }

                von = heute.AddDays(offsetInDays);
                bis = heute.AddDays(offsetInDays + 6);
                // LetzteWoche reuses the current week's bounds and moves both seven days back.
                if (cobZeitraum.SelectedItem == Zeitraum.LetzteWoche)
                {
                    von = von.AddDays(-7);
                    bis = bis.AddDays(-7);
                }
            }
            else if (cobZeitraum.SelectedItem == Zeitraum.Alle)
            {
                von = DateTime.MinValue;
                bis = DateTime.MaxValue;
            }
            // Both bounds are inclusive and compare on the date column only.
            sql += " AND t.dateDatum>='" + DB_Connection.DateToDBString(von) + "' AND t.dateDatum<='" +
                DB_Connection.DateToDBString(bis) + "'";

            // One-day ranges show a single date; the label starts hidden in InitializeComponent.
            if (cobZeitraum.SelectedItem == Zeitraum.Heute || cobZeitraum.SelectedItem == Zeitraum.Gestern)
            {
                laVonBis.Text = von.ToShortDateString();
            }
            else
            {
                laVonBis.Text = Sprachtools.Translate("{0} - {1}", von.ToShortDateString(),
                    bis.ToShortDateString());
            }


            // Within a day, entries without a time (bOhneUhrzeit DESC puts them first) come before
            // timed ones, which are ordered by time and then priority.
            sql += " ORDER BY dateDatum, bOhneUhrzeit DESC, dateuhrzeit, ePrioritaet";
            lvTermine.BeginUpdate();
            // The list is emptied only when a query runs; with no positive ID the early return
            // leaves it untouched.
            lvTermine.Empty();
            using (var reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (reader.Read())
                {
                    // One empty string per column creates all sub-items, so they can be addressed
                    // by column index below.
                    ListViewItem myListItem = new ListViewItem(new string[lvTermine.Columns.Count]);
                    myListItem.SubItems[chDatum.Index].Text =
                        reader.GetZephirDate("dateDatum").Date.ToShortDateString();
                    myListItem.SubItems[chUser.Index].Text = reader.GetString("userName");
                    myListItem.SubItems[chDringlichkeit.Index].Text =
                        reader.GetInt32("dringlichkeit").ToString();
                    // Appointments without a time show a fixed placeholder instead of the
                    // start-end time span.
                    myListItem.SubItems[chUhrzeit.Index].Text = reader.GetBoolean("bOhneUhrzeit")
                        ? TerminEinstellung.OhneUhrzeitString
                        : reader.GetZephirDate("dateUhrzeit").Date.ToShortTimeString() + " - " +
                          reader.GetZephirDate("dateUhrzeitEnde").Date.ToShortTimeString();
                    // Private appointments (bArt true) of other users hide their subject behind
                    // PrivatString; the user's own private ones show it.
                    myListItem.SubItems[chBetreff.Index].Text =
                        reader.GetBoolean("bArt") && reader.GetNullsafeInt("userID") != User.Current.UserID
                            ? TerminEinstellung.PrivatString
                            : reader.GetString("aBetreff");
                    myListItem.BackColor = reader.GetBoolean("bArt")
                        ? TerminEinstellung.PrivatColor
                        : TerminEinstellung.PublicColor;
                    if (reader.GetBoolean("bErledigt"))
                    {
                        myListItem.Font = TerminEinstellung.ErledigtFont;
                    }

                    // Applied after the private/public colour, so rows without a time always get
                    // OhneUhrzeitColor.
                    if (reader.GetBoolean("bOhneUhrzeit"))
                    {
                        myListItem.BackColor = TerminEinstellung.OhneUhrzeitColor;
                    }

                    // Priorities other than Hoch and Mittel get no image.
                    if (Priorität.GetByID(reader.GetInt32("ePrioritaet")) == Priorität.Hoch)
                    {
                        myListItem.ImageIndex = prioritätHochImageIndex;
                    }
                    else if (Priorität.GetByID(reader.GetInt32("ePrioritaet")) == Priorität.Mittel)
                    {
                        myListItem.ImageIndex = prioritätMittelImageIndex;
                    }

                    // The terminID in Tag is the key every handler casts back to int for its
                    // database call.
                    myListItem.Tag = reader.GetNullsafeInt("terminID");
                    lvTermine.Items.Add(myListItem);
                }
            }

            lvTermine.EndUpdate();
        }

        protected override void BenutzereinstellungenSpeichern()
        {
            base.BenutzereinstellungenSpeichern();
            // Saved under the same key the constructor reads; a null range is stored as 0.
            User.Current.SetIntValue(GetType(), "PIMCobZeitvoreinstellung",
                ZeitraumVoreinstellung == null ? 0 : ZeitraumVoreinstellung.ID);
        }

        #endregion

        #region Eventhandler

        private void lvTermine_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvTermine.SelectedItems.Count > 0 && lvTermine.SelectedItems[0].Tag != null)
            {
                // Reads bErledigt from the database instead of the row's font, so changes made
                // elsewhere count; a null result for a missing or deleted row disables the entry.
                string erledigtCheck = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
                    "select bErledigt from termine where bDeleted =0 and terminID=" +
                    (int) lvTermine.SelectedItems[0].Tag);
                erledigt.Enabled = erledigtCheck != null && !(int.Parse(erledigtCheck) > 0);
                miVersenden.Enabled = true;
            }
            else
            {
                miVersenden.Enabled = false;
                erledigt.Enabled = false;
            }
        }

        private void lvTermine_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            try
            {
                // Opens the edit form through a static method found by name in the PIM assembly
                // and reloads afterwards; any exception, including when no row is selected,
                // becomes a notification.
                ObjectSupport.InvokeStaticMethod(Dlls.PimModul, "PIMModul.TermineFormular", "TerminBearbeiten",
                    (int) lvTermine.SelectedItems[0].Tag);
                Suchen(teilnehmerID, projektID);
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.Translate("Achtung"));
            }
        }

        private void lvTermine_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            try
            {
                // The current participant, type, project and contact are passed so the new
                // appointment is pre-assigned to this context.
                ObjectSupport.InvokeStaticMethod(Dlls.PimModul, "PIMModul.TermineFormular", "TerminHinzufügen",
                    teilnehmerID, teilnehmerTyp, projektID, ansprechpartnerID);
                Suchen(teilnehmerID, projektID);
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        private void lvTermine_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            try
            {
                // The default button is No, so pressing Enter does not delete.
                DialogResult result =
                    MessageBox.Show(Sprachtools.Translate("Möchten Sie diesen Termin wirklich löschen?"),
                        Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    ITerminFormular iTerminFormular =
                        (ITerminFormular) ObjectSupport.ObjectLoader(Dlls.PimModul, "PIMModul.TermineFormular",
                            User.Current);
                    // The form's delete routine runs first; then the row is hard-deleted, and if a
                    // constraint blocks that it is marked bDeleted instead, which Suchen and the
                    // selection query both filter out.
                    iTerminFormular.ITerminLöschen((int) lvTermine.SelectedItems[0].Tag);

                    try
                    {
                        Benutzerverwaltung.User.Current.Datenbankverbindung.DeleteRow("termine",
                            "terminID=" + (int) lvTermine.SelectedItems[0].Tag);
                    }
                    catch (DatabaseLibrary.Base.ZephirConstraintException)
                    {
                        Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("termine",
                            "terminID=" + (int) lvTermine.SelectedItems[0].Tag, new Parameter("bDeleted", true));
                    }

                    Suchen(teilnehmerID, projektID);
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }


        void lvTermine_ItemVersenden(object sender, EventArgs e)
        {
            // The user picker opens in selection mode with its search already started.
            BenutzerverwaltungsFormular bFrom =
                new BenutzerverwaltungsFormular(Benutzerverwaltung.User.Current, true);
            bFrom.SucheBeginnen(true);
            if (bFrom.ShowDialog() == DialogResult.OK)
            {
                int[] users = bFrom.SelectedUserIds;

                if (users.Length > 0)
                {
                    int count = 0;

                    foreach (int itm in users)
                    {
                        // One send call per chosen user; the result is cast to bool and counted
                        // only when true.
                        if ((bool) ObjectSupport.InvokeStaticMethod(Dlls.PimModul, "PIMModul.SendenAn", "TerminSenden", (int) lvTermine.SelectedItems[0].Tag, User.Current.ID, itm))
                        {
                            count++;
                        }
                    }

                    // A failure notice appears only when no user received the appointment; partial
                    // success shows the count.
                    if (count == 0)
                    {
                        ZephirEvents.Notification(Sprachtools.Translate("Termin konnte nicht versendet werden."));
                    }
                    else
                    {
                        MessageBox.Show(
                            Sprachtools.Translate("Dieser Termin wurde erfolgreich an {0} Benutzer versendet.", count),
                            Sprachtools.Translate("Erfolgreich versendet"), MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                    }

                    Suchen(teilnehmerID, projektID);
                }
            }

            // Reached only when nothing above throws.
            bFrom.Dispose();
        }

        private void cobZeitraum_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Storing the selection here makes BenutzereinstellungenSpeichern save the range the
            // user last picked.
            ZeitraumVoreinstellung = (Zeitraum) cobZeitraum.SelectedItem;
            Suchen(teilnehmerID, projektID);
        }

        private void cbNurNichtErledigt_CheckedChanged(object sender, EventArgs e)
        {
            if (isProtected && !cbNurNichtErledigt.Checked)
            {
                // Setting Checked again raises this handler recursively, which searches; the outer
                // call then searches a second time.
                cbNurNichtErledigt.Checked = true;
            }

            Suchen(teilnehmerID, projektID);
        }

        private void Erledigt(object sender, EventArgs e)
        {
            ITerminFormular iTerminFormular =
                (ITerminFormular) ObjectSupport.ObjectLoader(Dlls.PimModul, "PIMModul.TermineFormular", User.Current);
            // Runs the same form routine as deletion before flagging the row done; with the
            // open-only filter on, the row disappears on reload.
            iTerminFormular.ITerminLöschen((int) lvTermine.SelectedItems[0].Tag);
            Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("termine",
                "terminID=" + (int) lvTermine.SelectedItems[0].Tag, new Parameter("bErledigt", true));
            Suchen(teilnehmerID, projektID);
        }
        #endregion

        #region IProtectableControl Member

        public bool Protected
        {
            get { return isProtected; }
            set
            {
                // isProtected also drives cbNurNichtErledigt_CheckedChanged, which forces the
                // open-only filter back on while protected.
                isProtected = value;
                lvTermine.Protected = value;
                cobZeitraum.Protected = value;
                cbNurNichtErledigt.Protected = value;
            }
        }

        #endregion

        #region IEmptyableControl Member

        public void Empty()
        {
            // Clears only the rows; IDs and filters stay, so the next Suchen refills the list.
            lvTermine.Empty();
        }

        #endregion IEmptyableControl Member

        #region componentdesigner

        /// <summary>  
        /// Die verwendeten Ressourcen bereinigen.  
        /// </summary>  
        protected override void Dispose(bool disposing)
        {
            // components holds the ImageList created in InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>  
        /// Erforderliche Methode für die Designerunterstützung.  
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.  
        /// </summary>  
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(TermineControl));
            this.lvTermine = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chUhrzeit = new System.Windows.Forms.ColumnHeader();
            this.chBetreff = new System.Windows.Forms.ColumnHeader();
            this.chUser = new System.Windows.Forms.ColumnHeader();
            this.chDringlichkeit = new System.Windows.Forms.ColumnHeader();
            this.cbNurNichtErledigt = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.laZeitraum = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobZeitraum = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.laVonBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // lvTermine
            // 
            this.lvTermine.AllowColumnReorder = true;
            this.lvTermine.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                      | System.Windows.Forms.AnchorStyles.Left)
                                     | System.Windows.Forms.AnchorStyles.Right);
            this.lvTermine.BackColor = System.Drawing.SystemColors.Window;
            this.lvTermine.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]
            {
                this.chDatum,
                this.chUhrzeit,
                this.chBetreff,
                this.chUser,
                this.chDringlichkeit
            });
            this.lvTermine.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvTermine.FullRowSelect = true;
            this.lvTermine.GridLines = true;
            this.lvTermine.HideSelection = false;
            this.lvTermine.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvTermine.Location = new System.Drawing.Point(0, 32);
            this.lvTermine.Name = "lvTermine";
            this.lvTermine.Protected = false;
            this.lvTermine.Size = new System.Drawing.Size(280, 216);
            this.lvTermine.TabIndex = 3;
            this.lvTermine.UseCompatibleStateImageBehavior = false;
            this.lvTermine.View = System.Windows.Forms.View.Details;
            // 
            // chDatum
            // 
            this.chDatum.Text = "Datum";
            // 
            // chUhrzeit
            // 
            this.chUhrzeit.Text = "Uhrzeit";
            // 
            // chBetreff
            // 
            this.chBetreff.Text = "Betreff";
            // 
            // chUser
            // 
            this.chUser.Text = "Bearbeiter";
            // 
            // chDringlichkeit
            // 
            this.chDringlichkeit.Text = "Dringlichkeit";
            // 
            // cbNurNichtErledigt
            // 
            this.cbNurNichtErledigt.Location = new System.Drawing.Point(0, 0);
            this.cbNurNichtErledigt.Name = "cbNurNichtErledigt";
            this.cbNurNichtErledigt.Size = new System.Drawing.Size(120, 24);
            this.cbNurNichtErledigt.TabIndex = 5;
            this.cbNurNichtErledigt.Text = "nicht erledigt";
            // 
            // laZeitraum
            // 
            this.laZeitraum.Location = new System.Drawing.Point(118, 0);
            this.laZeitraum.Name = "laZeitraum";
            this.laZeitraum.Size = new System.Drawing.Size(58, 23);
            this.laZeitraum.TabIndex = 6;
            this.laZeitraum.Text = "Zeitraum";
            this.laZeitraum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobZeitraum
            // 
            this.cobZeitraum.Location = new System.Drawing.Point(176, 0);
            this.cobZeitraum.Name = "cobZeitraum";
            this.cobZeitraum.Size = new System.Drawing.Size(104, 23);
            this.cobZeitraum.TabIndex = 7;
            // 
            // laVonBis
            // 
            this.laVonBis.Location = new System.Drawing.Point(96, 24);
            this.laVonBis.Name = "laVonBis";
            this.laVonBis.Size = new System.Drawing.Size(184, 16);
            this.laVonBis.TabIndex = 8;
            this.laVonBis.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.laVonBis.Visible = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream =
                ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            // 
            // TermineControl
            // 
            this.Controls.Add(this.lvTermine);
            this.Controls.Add(this.laVonBis);
            this.Controls.Add(this.cobZeitraum);
            this.Controls.Add(this.laZeitraum);
            this.Controls.Add(this.cbNurNichtErledigt);
            this.Name = "TermineControl";
            this.Size = new System.Drawing.Size(280, 248);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
