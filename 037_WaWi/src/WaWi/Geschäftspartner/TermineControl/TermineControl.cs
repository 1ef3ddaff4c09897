/*
 * Lists the appointments of one business partner and/or project in a list view, filtered by a
 * chosen time range and optionally by "not done", and runs edit, add, delete, mark-done and send
 * actions from the list's context menu. Every way of changing the filter or the data ends in
 * Suchen, which builds one SQL query from the current IDs, the participant type and both filter
 * controls, then refills the list. Each row's Tag holds its terminID, which every action reads
 * back from the first selected item. Editing, adding, deleting and sending call into the PIM
 * module by assembly and type name instead of referencing it directly. TeilnehmerTyp must be set
 * before TeilnehmerID, because setting TeilnehmerID reloads immediately with whatever type is
 * stored at that moment.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Geschäftspartner.TermineControl;

public partial class TermineControl : FenvitoUserControl, IProtectableControl, ITermineControl, IEmptyableControl
{
    /// <summary>
    /// Context-menu entries added in the constructor; they stay null when the constructor returns
    /// early without a current user.
    /// </summary>
    private MenuItem erledigt;
    private MenuItem miVersenden;
    private int teilnehmerID;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int TeilnehmerID
    {
        // Setting this, like ProjektID, reloads right away; Suchen skips the query while both IDs
        // are zero or negative.
        get => teilnehmerID;
        set
        {
            teilnehmerID = value;
            Suchen(teilnehmerID, projektID);
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int ProjektID
    {
        get => projektID;
        set
        {
            projektID = value;
            Suchen(teilnehmerID, projektID);
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public TeilnehmerTyp TeilnehmerTyp
    {
        // Unlike the IDs, changing the type does not reload, so it only takes effect on the next
        // Suchen.
        get => teilnehmerTyp;
        set => teilnehmerTyp = value;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int AnsprechpartnerID
    {
        // Only passed on when a new appointment is added; the list query does not filter by it.
        get => ansprechpartnerID;
        set => ansprechpartnerID = value;
    }

    /// <summary>
    /// Keeps the combo box and the saved preference in step; BenutzereinstellungenSpeichern
    /// persists this value's ID.
    /// </summary>
    private Zeitraum ZeitraumVoreinstellung
    {
        get => gewählterZeitraum;
        set
        {
            cobZeitraum.SelectedItem = value;
            gewählterZeitraum = value;
        }
    }

    private bool isProtected;

    private TeilnehmerTyp teilnehmerTyp = TeilnehmerTyp.Kein;
    /// <summary>
    /// Not assigned, so it stays 0, the first image in imageList; medium priority uses the second
    /// image.
    /// </summary>
    private readonly int prioritätHochImageIndex;
    private readonly int prioritätMittelImageIndex = 1;
    private int projektID;
    private int ansprechpartnerID;
    /// <summary>
    /// Start of the week as a DayOfWeek number: 1 means Monday, so weeks run Monday to Sunday.
    /// </summary>
    private int offset = 1;


    private Zeitraum gewählterZeitraum;

    public TermineControl()
    {
        InitializeComponent();

        // Without a logged-in user no preference can be read or data loaded, so the control stays
        // bare with no menu items or event handlers.
        if (User.Current == null)
            return;
        lvTermine.NeuItem.Text = Sprachtools.Translate("Neu");

        cobZeitraum.DropDownStyle = ComboBoxStyle.DropDownList;
        cobZeitraum.Items.Clear();
        cobZeitraum.Items.AddRange(Zeitraum.GetValues());
        cobZeitraum.SelectedItem = Zeitraum.DieseWoche;
        // The stored preference falls back to the "all" range when none was saved; this overrides
        // the earlier default of the current week.
        ZeitraumVoreinstellung =
            Zeitraum.GetByID(User.Current.GetIntValue(GetType(), "PIMCobZeitvoreinstellung", Zeitraum.Alle.ID));
        cobZeitraum.SelectedItem = ZeitraumVoreinstellung;
        cbNurNichtErledigt.Checked = true;
        // Handlers are attached only at the end, so setting the combo box and checkbox above does
        // not trigger Suchen before any ID is known.
        lvTermine.SmallImageList = imageList;
        // ColorListView: Spaltenarten festlegen 
        var columnTypes = new ZephirColumnTypes[lvTermine.Columns.Count];
        // Types are indexed by each header's Index, so the array matches the columns whatever
        // order the designer added them in.
        columnTypes[chBetreff.Index] = ZephirColumnTypes.Text;
        columnTypes[chDatum.Index] = ZephirColumnTypes.Datum;
        columnTypes[chDringlichkeit.Index] = ZephirColumnTypes.Ganzzahl;
        columnTypes[chUhrzeit.Index] = ZephirColumnTypes.Text;
        columnTypes[chUser.Index] = ZephirColumnTypes.Text;

        lvTermine.SetColumnTypes(columnTypes);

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
        lvTermine.ItemBearbeiten += lvTermine_ItemBearbeiten;
        lvTermine.ItemHinzufügen += lvTermine_ItemHinzufügen;
        lvTermine.ItemLöschen += lvTermine_ItemLöschen;
        lvTermine.SelectedIndexChanged += lvTermine_SelectedIndexChanged;
        cobZeitraum.SelectedIndexChanged += cobZeitraum_SelectedIndexChanged;
        cbNurNichtErledigt.CheckedChanged += cbNurNichtErledigt_CheckedChanged;
    }

    public void Suchen()
    {
        // Reloads with the current contact and project.
        Suchen(teilnehmerID, projektID);
    }

    public void Suchen(int teilnehmerID, int projektID)
    {
        // With neither ID set the list is left as it is, not emptied.
        if (teilnehmerID <= 0 && projektID <= 0)
            return;
        // The LEFT JOIN keeps appointments whose user is missing; soft-deleted rows (bDeleted=1)
        // are always excluded here.
        var sqlstr =
            "SELECT t.ePrioritaet, t.dateDatum, t.dateUhrzeit, t.dateUhrzeitEnde, t.aBetreff, CONCAT(u.aVName, ' ', u.aName) AS userName, t.dringlichkeit, t.bOhneUhrzeit, t.userID, t.bArt, t.bErledigt, t.terminID FROM termine t LEFT JOIN user u ON u.userID = t.userID  WHERE t.bDeleted=0";
        // The participant filter needs both type and ID, since the same ID number can belong to
        // different participant types.
        if (teilnehmerID > 0) sqlstr += " and eTeilnehmerTyp = " + teilnehmerTyp.ID + " AND TeilnehmerID=" +
                                    teilnehmerID;
        if (projektID > 0) sqlstr += " AND ProjektID=" + projektID;
        sqlstr += " AND t.dateDatum IS NOT NULL";
        if (cbNurNichtErledigt.Checked)
            sqlstr += " AND t.bErledigt=0";
        // Today is taken from the database server, not the local clock, so ranges agree with
        // stored dates.
        var heute = User.Current.Datenbankverbindung.GetDate();
        var startDatum = heute;
        var endDatum = heute;
        if ((cobZeitraum.SelectedItem as Zeitraum) == Zeitraum.Gestern)
        {
            startDatum = heute.AddDays(-1);
            endDatum = heute.AddDays(-1);
        }
        else if ((cobZeitraum.SelectedItem as Zeitraum) == Zeitraum.DieserMonat)
        {
            startDatum = new DateTime(heute.Year, heute.Month, 1);
            endDatum = new DateTime(heute.Year, heute.Month, DateTime.DaysInMonth(heute.Year, heute.Month));
        }
        else if ((cobZeitraum.SelectedItem as Zeitraum) == Zeitraum.LetzterMonat)
        {
            // AddMonths handles the year change, so a current month of January yields December of
            // the previous year.
            startDatum = new DateTime(heute.AddMonths(-1).Year, heute.AddMonths(-1).Month, 1);
            endDatum = new DateTime(heute.AddMonths(-1).Year, heute.AddMonths(-1).Month,
                DateTime.DaysInMonth(heute.AddMonths(-1).Year, heute.AddMonths(-1).Month));
        }
        else if ((cobZeitraum.SelectedItem as Zeitraum) == Zeitraum.DiesesJahr)
        {
            startDatum = new DateTime(heute.Year, 1, 1);
            endDatum = new DateTime(heute.Year, 12, DateTime.DaysInMonth(heute.Year, 12));
        }
        else if ((cobZeitraum.SelectedItem as Zeitraum) == Zeitraum.LetztesJahr)
        {
            startDatum = new DateTime(heute.AddYears(-1).Year, 1, 1);
            endDatum = new DateTime(heute.AddYears(-1).Year, 12,
                DateTime.DaysInMonth(heute.AddYears(-1).Year, 12));
        }
        else if ((cobZeitraum.SelectedItem as Zeitraum) == Zeitraum.DieseWoche ||
                 (cobZeitraum.SelectedItem as Zeitraum) == Zeitraum.LetzteWoche)
        {
            // Moves back to the week's first day. Example with offset 1: on a Wednesday (3)
            // offsetHeute is -(3-1) = -2, the Monday; on a Sunday (0) it is -(7-1) = -6, the
            // previous Monday; on a Monday it stays 0. The end is start plus 6, the Sunday.
            var offsetHeute = 0;
            if ((int)heute.DayOfWeek != offset)
                offsetHeute = heute.DayOfWeek == 0 ? -(7 - offset) : -((int)heute.DayOfWeek - offset);

            startDatum = heute.AddDays(offsetHeute);
            endDatum = heute.AddDays(offsetHeute + 6);
            if ((cobZeitraum.SelectedItem as Zeitraum) == Zeitraum.LetzteWoche)
            {
                startDatum = startDatum.AddDays(-7);
                endDatum = endDatum.AddDays(-7);
            }
        }
        else if ((cobZeitraum.SelectedItem as Zeitraum) == Zeitraum.Alle)
        {
            // The widest possible bounds make the date condition below let every dated appointment
            // through.
            startDatum = DateTime.MinValue;
            endDatum = DateTime.MaxValue;
        }

        // Both bounds are inclusive. Heute and any range not matched above keep start and end
        // equal to today.
        sqlstr += " AND t.dateDatum>='" + DB_Connection.DateToDBString(startDatum) + "' AND t.dateDatum<='" +
                  DB_Connection.DateToDBString(endDatum) + "'";
        // Single-day ranges show one date; all others show "from - to", including the extreme
        // bounds of the "all" range.
        if ((cobZeitraum.SelectedItem as Zeitraum) == Zeitraum.Heute ||
            (cobZeitraum.SelectedItem as Zeitraum) == Zeitraum.Gestern)
            laVonBis.Text = startDatum.ToShortDateString();
        else
            laVonBis.Text = Sprachtools.Translate("{0} - {1}",
                startDatum.ToShortDateString(),
                endDatum.ToShortDateString());
        // Per day, appointments without a time come first, then timed ones by start time, then by
        // priority.
        sqlstr += " ORDER BY dateDatum, bOhneUhrzeit DESC, dateuhrzeit, ePrioritaet";

        // BeginUpdate/EndUpdate suppress repainting while the list is emptied and refilled row by
        // row.
        lvTermine.BeginUpdate();
        lvTermine.Empty();
        using (var reader = User.Current.Datenbankverbindung.getResultReaderEx(sqlstr))
        {
            while (reader.Read())
            {
                // One empty subitem per column, so every column Index below addresses an existing
                // subitem.
                var item = new ListViewItem(new string[lvTermine.Columns.Count]);
                item.SubItems[chDatum.Index].Text =
                    reader.GetZephirDate("dateDatum").Date.ToShortDateString();
                item.SubItems[chUser.Index].Text = reader.GetString("userName");
                item.SubItems[chDringlichkeit.Index].Text = reader.GetInt32("dringlichkeit").ToString();
                // Appointments flagged as having no time show a fixed text instead of the start
                // and end time.
                item.SubItems[chUhrzeit.Index].Text = !reader.GetBoolean("bOhneUhrzeit")
                    ? reader.GetZephirDate("dateUhrzeit").Date.ToShortTimeString() + " - " +
                      reader.GetZephirDate("dateUhrzeitEnde").Date.ToShortTimeString()
                    : TerminEinstellung.OhneUhrzeitString;
                // Another user's private appointment (bArt set) has its subject replaced by a
                // placeholder; the owner sees the real subject.
                if (reader.GetBoolean("bArt") && reader.GetNullsafeInt("userID") != User.Current.UserID)
                    item.SubItems[chBetreff.Index].Text = TerminEinstellung.PrivatString;
                else
                    item.SubItems[chBetreff.Index].Text = reader.GetString("aBetreff");
                if (reader.GetBoolean("bArt"))
                    item.BackColor = TerminEinstellung.PrivatColor;
                else
                    item.BackColor = TerminEinstellung.PublicColor;
                if (reader.GetBoolean("bErledigt"))
                    item.Font = TerminEinstellung.ErledigtFont;
                // Applied after the private/public colour, so the no-time colour wins when both
                // apply.
                if (reader.GetBoolean("bOhneUhrzeit")) item.BackColor = TerminEinstellung.OhneUhrzeitColor;
                // Low or unknown priority sets no image, leaving the row without an icon.
                if (Priorität.GetByID(reader.GetInt32("ePrioritaet")) == Priorität.Hoch)
                    item.ImageIndex = prioritätHochImageIndex;
                else if (Priorität.GetByID(reader.GetInt32("ePrioritaet")) ==
                         Priorität.Mittel) item.ImageIndex = prioritätMittelImageIndex;

                // Every action handler casts this Tag back to int to identify the appointment.
                item.Tag = reader.GetNullsafeInt("terminID");
                lvTermine.Items.Add(item);
            }
        }

        lvTermine.EndUpdate();
    }

    protected override void BenutzereinstellungenSpeichern()
    {
        base.BenutzereinstellungenSpeichern();
        // A null preference is stored as 0.
        User.Current.SetIntValue(GetType(), "PIMCobZeitvoreinstellung",
            ZeitraumVoreinstellung == null ? 0 : ZeitraumVoreinstellung.ID);
    }

    private void lvTermine_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (lvTermine.SelectedItems.Count > 0 && lvTermine.SelectedItems[0].Tag != null)
        {
            // Reads the current done flag from the database rather than from the row, since the
            // list may be filtered or out of date.
            var tmp = User.Current.Datenbankverbindung.gettext(
                "select bErledigt from termine where bDeleted =0 and terminID=" +
                (int)lvTermine.SelectedItems[0].Tag);
            // No result (a deleted or missing appointment) or a flag above 0 disables "mark done";
            // only an open appointment enables it.
            if (tmp == null) erledigt.Enabled = false;
            else if (int.Parse(tmp) > 0)
                erledigt.Enabled = false;
            else
                erledigt.Enabled = true;

            // Sending is allowed for any selected appointment, done or not.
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
            // Opens the PIM module's edit dialog for the selected appointment and then reloads to
            // show any changes.
            ObjectSupport.InvokeStaticMethod(
                Dlls.PimModul,
                "PIMModul.TermineFormular",
                "TerminBearbeiten",
                (int)lvTermine.SelectedItems[0].Tag);
            Suchen(teilnehmerID, projektID);
        }
        catch (Exception ex)
        {
            // Any failure, including one from the module call, is shown as a notification instead
            // of escaping the event.
            ZephirEvents.Notification(ex, Sprachtools.S_Achtung);
        }
    }

    private void lvTermine_ItemHinzufügen(object sender, ListViewEditEventArgs e)
    {
        try
        {
            // The new appointment gets the control's current participant, type, project and
            // contact person as defaults.
            ObjectSupport.InvokeStaticMethod(
                Dlls.PimModul,
                "PIMModul.TermineFormular",
                "TerminHinzufügen",
                teilnehmerID,
                teilnehmerTyp,
                projektID,
                ansprechpartnerID);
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
            // The default button is "No", so pressing Enter does not delete.
            if (MessageBox.Show(
                this,
                Sprachtools.Translate("Möchten Sie diesen Termin wirklich löschen?"),
                Sprachtools.S_Achtung,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // The PIM form is told about the deletion first; the same call is made when an
                // appointment is marked done.
                var frm = ObjectSupport.ObjectLoader(Dlls.PimModul, "PIMModul.TermineFormular",
                    User.Current) as ITerminFormular;
                frm.ITerminLöschen((int)lvTermine.SelectedItems[0].Tag);

                try
                {
                    // Tries a hard delete first; if other rows still reference the appointment,
                    // the constraint exception leads to a soft delete via bDeleted, which Suchen
                    // filters out either way.
                    User.Current.Datenbankverbindung.DeleteRow(
                        "termine",
                        "terminID=" + (int)lvTermine.SelectedItems[0].Tag);
                }
                catch (ZephirConstraintException)
                {
                    User.Current.Datenbankverbindung.UpdateValues(
                        "termine",
                        "terminID=" + (int)lvTermine.SelectedItems[0].Tag, new Parameter("bDeleted", true));
                }

                Suchen(teilnehmerID, projektID);
            }
        }
        catch (Exception ex)
        {
            ZephirEvents.Notification(ex);
        }
    }

    private void lvTermine_ItemVersenden(object sender, EventArgs e)
    {
        if (lvTermine.SelectedItems.Count == 0) return;
        using (var frm = new BenutzerverwaltungsFormular(User.Current, true))
        {
            frm.SucheBeginnen(true);
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                if (frm.SelectedUserIds.Length != 0)
                {
                    var count = 0;
                    // Sends once per chosen user and counts only calls whose result is true.
                    foreach (var id in frm.SelectedUserIds)
                        if ((bool)ObjectSupport.InvokeStaticMethod(
                                Dlls.PimModul,
                                "PIMModul.SendenAn",
                                "TerminSenden",
                                (int)lvTermine.SelectedItems[0].Tag,
                                User.Current.ID,
                                id))
                            count++;

                    // No successes gives an error notice; one or more gives a success message with
                    // the count.
                    if (count == 0)
                    {
                        ZephirEvents.Notification(Sprachtools.Translate("Termin konnte nicht versendet werden."));
                    }
                    else
                    {
                        var s = Sprachtools.Translate("Dieser Termin wurde erfolgreich an {0} Benutzer versendet.",
                            count);
                        MessageBox.Show(this, s, Sprachtools.Translate("Erfolgreich versendet"),
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                    Suchen(teilnehmerID, projektID);
                }
            }
        }
    }

    private void cobZeitraum_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Stores the choice as the preference to save and reloads with the new range.
        ZeitraumVoreinstellung = (Zeitraum)cobZeitraum.SelectedItem;
        Suchen(teilnehmerID, projektID);
    }


    private void cbNurNichtErledigt_CheckedChanged(object sender, EventArgs e)
    {
        // In protected mode the filter cannot be switched off: unchecking is reverted at once.
        if (isProtected && cbNurNichtErledigt.Checked == false) cbNurNichtErledigt.Checked = true;
        Suchen(teilnehmerID, projektID);
    }

    /// <summary>
    /// Setzt den Termin als erledigt
    /// </summary>
    private void Erledigt(object sender, EventArgs e)
    {
        if (lvTermine.SelectedItems.Count == 0) return;
        var frm = ObjectSupport.ObjectLoader(Dlls.PimModul, "PIMModul.TermineFormular",
            User.Current) as ITerminFormular;
        // Notifies the PIM form as in the delete path, then sets bErledigt; with the "not done"
        // filter on, the row disappears on reload, otherwise it shows in the done font.
        frm.ITerminLöschen((int)lvTermine.SelectedItems[0].Tag);
        User.Current.Datenbankverbindung.UpdateValues(
            "termine",
            "terminID=" + (int)lvTermine.SelectedItems[0].Tag, new Parameter("bErledigt", true));
        Suchen(teilnehmerID, projektID);
    }

    public bool Protected
    {
        get => isProtected;
        set
        {
            // Protection is passed to the list, the range selector and the checkbox together.
            isProtected = value;
            lvTermine.Protected = value;
            cobZeitraum.Protected = value;
            cbNurNichtErledigt.Protected = value;
        }
    }

    public void Empty()
    {
        // Only clears the list; the stored IDs and filters remain, so the next Suchen reloads the
        // same data.
        lvTermine.Empty();
    }
}
