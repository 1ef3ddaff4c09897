/*
 * Lists a module's saved user reports in a two-column list of number and description, and reloads
 * that list from the database when the search settings change. Typing in the search box or
 * toggling the checkbox starts a 500 ms timer whose Tick runs the search once, while changing the
 * search-field combo searches at once. SucheBeginnen builds the SQL from the module, the user's
 * language and access rights and the search text. It reads all rows into items, then replaces the
 * list contents in one batch. InsertItem and UpdateListViewItem add or refresh single rows from a
 * BenutzerReport with the same column and Tag layout.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;

namespace WaWi.Berichtsgenerator;

/// <summary>
/// Summary description for SuchVoreinstellungenSuchPanel.
/// </summary>
public class SuchVoreinstellungenSuchPanel : WindowsControlLibrary.SuchPanel
{
    /// <summary>
    /// These are translated once when the type is initialized, and the same strings serve as combo
    /// items and as the values assigned to cobSuchFelder.Text.
    /// </summary>
    private static string AlleFelder = WindowsControlLibrary.Globalization.Sprachtools.Translate("Alle Felder");

    private static string Bezeichnung = WindowsControlLibrary.Globalization.Sprachtools.Translate("Bezeichnung");

    private static string Nummer = WindowsControlLibrary.Globalization.Sprachtools.Translate("Nummer");

    private WindowsControlLibrary.Berichtsgenerator.Modul modul;

    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Panel panel1;

    private System.Windows.Forms.GroupBox groupBox3;

    private global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvBenutzerlistenListView;

    public System.Windows.Forms.GroupBox groupBox1;

    private global::WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;

    public global::WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;

    private global::WindowsControlLibrary.BaseControls.ZephirLabel label1;

    private global::WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;

    private System.Windows.Forms.Timer suchVerzögerungsTimer;

    private System.Windows.Forms.ColumnHeader chNummer;

    private System.Windows.Forms.ColumnHeader chBemerkungen;

    private global::WindowsControlLibrary.BaseControls.ZephirCheckBox cbPublicAusblenden;

    /// <summary>
    /// This is false only while the PublicAusblenden setter assigns the checkbox, so
    /// cbPublicAusblenden_CheckedChanged does not start a search for that change.
    /// </summary>
    private bool sucheAktiviert = true;

    public global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView BenutzerlistenListView => lvBenutzerlistenListView;

    public System.Windows.Forms.TextBox SuchText => tbSuchText;

    public override global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView => lvBenutzerlistenListView;

    public System.Windows.Forms.ComboBox SuchFelder => cobSuchFelder;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public WindowsControlLibrary.Berichtsgenerator.Modul Modul
    {
        get
        {
            return modul;
        }
        set
        {
            modul = value;
        }
    }

    public bool PublicAusblenden
    {
        get
        {
            return cbPublicAusblenden.Checked;
        }
        set
        {
            sucheAktiviert = false;
            cbPublicAusblenden.Checked = value;
            sucheAktiviert = true;
        }
    }

    public SuchVoreinstellungenSuchPanel()
    {
        InitializeComponent();
        // The combo items and column types are set up only when a user is logged in; otherwise the
        // combo stays empty and user is not assigned.
        if (WindowsControlLibrary.Benutzerverwaltung.User.Current != null)
        {
            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            // The order matters: index 0 searches all fields, and index 1 searches the number
            // only, as SucheBeginnen checks.
            cobSuchFelder.Items.Add(AlleFelder);
            cobSuchFelder.Items.Add(Nummer);
            cobSuchFelder.Text = AlleFelder;
            // One type per column in column order: Nummer is numeric and Bezeichnung is text.
            lvBenutzerlistenListView.SetColumnTypes(new ZephirColumnTypes[] { ZephirColumnTypes.Numeric, ZephirColumnTypes.Text });
        }
    }

    /// <summary>
    /// Adds a row for a report supplied by the caller, selects and focuses it, and returns it. The
    /// item starts with one empty subitem per column, so UpdateListViewItem can index by each
    /// header's Index.
    /// </summary>
    public ListViewItem InsertItem(BenutzerReport voreinstellungen)
    {
        ListViewItem item = new ListViewItem(new string[lvBenutzerlistenListView.Columns.Count]);
        UpdateListViewItem(item, voreinstellungen);
        lvBenutzerlistenListView.Items.Add(item);
        item.Selected = true;
        item.Focused = true;
        return item;
    }

    public override void SucheBeginnen()
    {
        SucheBeginnen(tbSuchText.Text, cobSuchFelder.SelectedIndex);
    }

    private void SucheBeginnen(string search, int searchLocationIdx)
    {
        // Without a database connection, nothing is searched and the list keeps its items.
        if (dbConn == null)
        {
            return;
        }
        string select = "SELECT * ";
        string from = "FROM benutzerreport sv LEFT JOIN sprachtext s ON s.TexteID=sv.aBezeichnungSpracheID AND s.SprachID=" + user.Sprache.BasisSprachID.ToString() + " WHERE sv.ModulID=" + ((int)modul).ToString() + " AND ";
        // Rows are always limited to the module. When checked, only the current user's rows whose
        // access flag has low two bits equal to PRIVAT remain. Otherwise, users other than admin
        // and boss see ownerless rows, their own rows and non-private rows, while those two see
        // the whole module. Each part ends with AND because the search condition is appended last.
        if (cbPublicAusblenden.Checked)
        {
            from = from + "sv.UserID=" + WindowsControlLibrary.Benutzerverwaltung.User.Current.ID.ToString() + " AND (sv.eZugriffsflag & 3)=" + BenutzerReport.PRIVAT.ToString() + " AND ";
        }
        else if (WindowsControlLibrary.Benutzerverwaltung.User.Current.Username != "admin" && WindowsControlLibrary.Benutzerverwaltung.User.Current.Username != "boss")
        {
            from = from + "(sv.UserID IS NULL OR sv.UserID=" + WindowsControlLibrary.Benutzerverwaltung.User.Current.ID.ToString() + " OR (sv.eZugriffsflag & 3)<>" + BenutzerReport.PRIVAT.ToString() + ") AND ";
        }
        // Index 1 is the Nummer item, so only the report ID is searched; Alle Felder (0) or no
        // selection (-1) also searches aBezeichnung.
        if (searchLocationIdx == 1)
        {
            from += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[1] { "sv.BenutzerReportID" }, search);
        }
        else
        {
            from += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[2] { "sv.BenutzerReportID", "sv.aBezeichnung" }, search);
        }
        List<ListViewItem> list = new List<ListViewItem>(100);
        using (IDataReaderEx dataReaderEx = dbConn.getResultReaderEx(select + from + " ORDER BY sv.BenutzerReportID ASC", Array.Empty<Parameter>()))
        {
            while (dataReaderEx.Read())
            {
                int reportID = dataReaderEx.GetInt32("BenutzerReportID");
                ListViewItem item = new ListViewItem(new string[lvBenutzerlistenListView.Columns.Count]);
                item.SubItems[chNummer.Index].Text = dataReaderEx.GetString("BenutzerReportID");
                string rtfText = dataReaderEx.GetNullsafeString("aText");
                string bezeichnung = dataReaderEx.GetString("aBezeichnung");
                // When aText holds RTF whose plain text is not empty, that text replaces
                // aBezeichnung in the description column.
                if (!string.IsNullOrEmpty(rtfText))
                {
                    string plainText = WindowsControlLibrary.Misc.Converter.ConvertRtfToText(rtfText);
                    if (!string.IsNullOrEmpty(plainText))
                    {
                        bezeichnung = plainText;
                    }
                }
                item.SubItems[chBemerkungen.Index].Text = bezeichnung;
                // The Tag holds the report ID, the same key UpdateListViewItem stores, so a row
                // can be mapped back to its report.
                item.Tag = reportID;
                list.Add(item);
            }
            DisplayResultStatus(tbSearchResult, list.Count);
        }
        // The old items are removed, and the new ones are added in one batch between BeginUpdate
        // and EndUpdate before SortBy is applied.
        lvBenutzerlistenListView.Items.Clear();
        lvBenutzerlistenListView.BeginUpdate();
        lvBenutzerlistenListView.Items.AddRange(list.ToArray());
        lvBenutzerlistenListView.SortBy();
        lvBenutzerlistenListView.EndUpdate();
    }

    public override void SuchfeldFokussieren()
    {
        SuchText.Focus();
        SuchText.Select();
    }

    /// <summary>
    /// Writes the same subitems and Tag as SucheBeginnen does, but takes the description from the
    /// report's translated name.
    /// </summary>
    public void UpdateListViewItem(ListViewItem lvi, BenutzerReport voreinstellungen)
    {
        lvi.SubItems[chBemerkungen.Index].Text = voreinstellungen.BezeichnungÜbersetzt;
        lvi.SubItems[chNummer.Index].Text = voreinstellungen.ID.ToString();
        lvi.Tag = voreinstellungen.ID;
    }

    public void VorauswahlSetzen(string nummer)
    {
        // A number selects the Nummer field, while null or empty selects "*" with Alle Felder. A
        // changed text starts the delayed search through tbSuchText_TextChanged.
        if (nummer != null && !(nummer == ""))
        {
            tbSuchText.Text = nummer;
            cobSuchFelder.Text = Nummer;
        }
        else
        {
            tbSuchText.Text = "*";
            cobSuchFelder.Text = AlleFelder;
        }
    }

    private void cbPublicAusblenden_CheckedChanged(object sender, EventArgs e)
    {
        // A running timer is not restarted, so several toggles within 500 ms lead to a single
        // search that reads the checkbox state at tick time.
        if (sucheAktiviert && !suchVerzögerungsTimer.Enabled)
        {
            suchVerzögerungsTimer.Interval = 500;
            suchVerzögerungsTimer.Start();
        }
    }

    private void cobSuchFelder_SelectedIndexChanged(object sender, EventArgs e)
    {
        SucheBeginnen(tbSuchText.Text, cobSuchFelder.SelectedIndex);
    }

    private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
    {
        // Stopping first makes each start of the timer fire once; the search then reads the
        // current text and combo selection.
        suchVerzögerungsTimer.Stop();
        SucheBeginnen();
    }

    private void tbSuchText_TextChanged(object sender, EventArgs e)
    {
        // The old result count is cleared at once. Because a running timer is not restarted, the
        // search runs 500 ms after the first keystroke of a burst, using the text as it is by
        // then.
        tbSearchResult.Text = "";
        if (!suchVerzögerungsTimer.Enabled)
        {
            suchVerzögerungsTimer.Interval = 500;
            suchVerzögerungsTimer.Start();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The search group is docked to the top at 96 pixels, and the report list fills the rest. The
    /// handlers for the checkbox, text box, combo and timer are attached here.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.panel1 = new System.Windows.Forms.Panel();
        this.groupBox3 = new System.Windows.Forms.GroupBox();
        this.lvBenutzerlistenListView = new global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
        this.chNummer = new System.Windows.Forms.ColumnHeader();
        this.chBemerkungen = new System.Windows.Forms.ColumnHeader();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.cbPublicAusblenden = new global::WindowsControlLibrary.BaseControls.ZephirCheckBox();
        this.tbSearchResult = new global::WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
        this.tbSuchText = new global::WindowsControlLibrary.BaseControls.ZephirTextBox();
        this.label1 = new global::WindowsControlLibrary.BaseControls.ZephirLabel();
        this.cobSuchFelder = new global::WindowsControlLibrary.BaseControls.ZephirComboBox();
        this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
        this.panel1.SuspendLayout();
        this.groupBox3.SuspendLayout();
        this.groupBox1.SuspendLayout();
        base.SuspendLayout();
        this.panel1.Controls.Add(this.groupBox3);
        this.panel1.Controls.Add(this.groupBox1);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panel1.Location = new System.Drawing.Point(0, 0);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(552, 504);
        this.panel1.TabIndex = 0;
        this.groupBox3.Controls.Add(this.lvBenutzerlistenListView);
        this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
        this.groupBox3.Location = new System.Drawing.Point(0, 96);
        this.groupBox3.Name = "groupBox3";
        this.groupBox3.Size = new System.Drawing.Size(552, 408);
        this.groupBox3.TabIndex = 1;
        this.groupBox3.TabStop = false;
        this.groupBox3.Text = "Benutzerlisten";
        this.lvBenutzerlistenListView.AllowColumnReorder = true;
        ((System.Windows.Forms.Control)(object)this.lvBenutzerlistenListView).BackColor = System.Drawing.SystemColors.Window;
        ((System.Windows.Forms.ListView)(object)this.lvBenutzerlistenListView).Columns.AddRange(new System.Windows.Forms.ColumnHeader[2] { this.chNummer, this.chBemerkungen });
        ((System.Windows.Forms.Control)(object)this.lvBenutzerlistenListView).Dock = System.Windows.Forms.DockStyle.Fill;
        ((System.Windows.Forms.Control)(object)this.lvBenutzerlistenListView).ForeColor = System.Drawing.SystemColors.ControlText;
        ((System.Windows.Forms.ListView)(object)this.lvBenutzerlistenListView).FullRowSelect = true;
        ((System.Windows.Forms.ListView)(object)this.lvBenutzerlistenListView).GridLines = true;
        ((global::WindowsControlLibrary.BaseControls.ListViewControl.ColorListView)(object)this.lvBenutzerlistenListView).HideSelection = false;
        ((System.Windows.Forms.Control)(object)this.lvBenutzerlistenListView).Location = new System.Drawing.Point(3, 17);
        this.lvBenutzerlistenListView.Name = "lvBenutzerlistenListView";
        ((global::WindowsControlLibrary.BaseControls.ListViewControl.ColorListView)(object)this.lvBenutzerlistenListView).Protected = false;
        ((System.Windows.Forms.Control)(object)this.lvBenutzerlistenListView).Size = new System.Drawing.Size(546, 388);
        ((System.Windows.Forms.Control)(object)this.lvBenutzerlistenListView).TabIndex = 0;
        ((System.Windows.Forms.ListView)(object)this.lvBenutzerlistenListView).UseCompatibleStateImageBehavior = false;
        ((System.Windows.Forms.ListView)(object)this.lvBenutzerlistenListView).View = System.Windows.Forms.View.Details;
        this.chNummer.Text = "Nummer";
        this.chNummer.Width = 78;
        this.chBemerkungen.Text = "Bezeichnung";
        this.chBemerkungen.Width = 377;
        this.groupBox1.Controls.Add(this.cbPublicAusblenden);
        this.groupBox1.Controls.Add(this.tbSearchResult);
        this.groupBox1.Controls.Add(this.tbSuchText);
        this.groupBox1.Controls.Add(this.label1);
        this.groupBox1.Controls.Add(this.cobSuchFelder);
        this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
        this.groupBox1.Location = new System.Drawing.Point(0, 0);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(552, 96);
        this.groupBox1.TabIndex = 0;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "Suche";
        ((System.Windows.Forms.Control)(object)this.cbPublicAusblenden).AutoSize = true;
        ((System.Windows.Forms.Control)(object)this.cbPublicAusblenden).Location = new System.Drawing.Point(88, 48);
        ((System.Windows.Forms.Control)(object)this.cbPublicAusblenden).Name = "cbPublicAusblenden";
        ((System.Windows.Forms.Control)(object)this.cbPublicAusblenden).Size = new System.Drawing.Size(199, 19);
        ((System.Windows.Forms.Control)(object)this.cbPublicAusblenden).TabIndex = 18;
        ((System.Windows.Forms.Control)(object)this.cbPublicAusblenden).Text = "öffentliche Berichte ausblenden";
        ((System.Windows.Forms.ButtonBase)(object)this.cbPublicAusblenden).UseVisualStyleBackColor = true;
        ((System.Windows.Forms.CheckBox)(object)this.cbPublicAusblenden).CheckedChanged += new System.EventHandler(cbPublicAusblenden_CheckedChanged);
        ((System.Windows.Forms.Control)(object)this.tbSearchResult).Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom;
        ((System.Windows.Forms.Control)(object)this.tbSearchResult).Location = new System.Drawing.Point(8, 72);
        ((System.Windows.Forms.Control)(object)this.tbSearchResult).Name = "tbSearchResult";
        ((System.Windows.Forms.Control)(object)this.tbSearchResult).Size = new System.Drawing.Size(376, 16);
        ((System.Windows.Forms.Control)(object)this.tbSearchResult).TabIndex = 12;
        ((System.Windows.Forms.Control)(object)this.tbSuchText).BackColor = System.Drawing.SystemColors.Window;
        ((System.Windows.Forms.Control)(object)this.tbSuchText).ForeColor = System.Drawing.SystemColors.ControlText;
        ((System.Windows.Forms.Control)(object)this.tbSuchText).Location = new System.Drawing.Point(88, 24);
        ((System.Windows.Forms.Control)(object)this.tbSuchText).Name = "tbSuchText";
        ((System.Windows.Forms.Control)(object)this.tbSuchText).Size = new System.Drawing.Size(192, 21);
        ((System.Windows.Forms.Control)(object)this.tbSuchText).TabIndex = 0;
        ((System.Windows.Forms.Control)(object)this.tbSuchText).TextChanged += new System.EventHandler(tbSuchText_TextChanged);
        ((System.Windows.Forms.Control)(object)this.label1).Location = new System.Drawing.Point(8, 24);
        ((System.Windows.Forms.Control)(object)this.label1).Name = "label1";
        ((System.Windows.Forms.Control)(object)this.label1).Size = new System.Drawing.Size(80, 24);
        ((System.Windows.Forms.Control)(object)this.label1).TabIndex = 17;
        ((System.Windows.Forms.Control)(object)this.label1).Text = "Suchbegriffe";
        ((System.Windows.Forms.Label)(object)this.label1).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        ((System.Windows.Forms.Control)(object)this.cobSuchFelder).Location = new System.Drawing.Point(280, 24);
        ((System.Windows.Forms.Control)(object)this.cobSuchFelder).Name = "cobSuchFelder";
        ((System.Windows.Forms.Control)(object)this.cobSuchFelder).Size = new System.Drawing.Size(104, 23);
        ((System.Windows.Forms.Control)(object)this.cobSuchFelder).TabIndex = 1;
        ((System.Windows.Forms.ComboBox)(object)this.cobSuchFelder).SelectedIndexChanged += new System.EventHandler(cobSuchFelder_SelectedIndexChanged);
        this.suchVerzögerungsTimer.Tick += new System.EventHandler(suchVerzögerungsTimer_Tick);
        base.Controls.Add(this.panel1);
        base.Name = "SuchVoreinstellungenSuchPanel";
        base.Size = new System.Drawing.Size(552, 504);
        this.panel1.ResumeLayout(false);
        this.groupBox3.ResumeLayout(false);
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        base.ResumeLayout(false);
    }
}
