/*
 * Shows the history log rows of one record in a virtual list view with date, reason and user
 * columns. Init and Filtern get the base query from History.GetQueryByID; Filtern can narrow it by
 * a text in aBemerkung. Both then hand the query to VirtualListViewFüllen, which clears the list
 * and loads it with LogID as the key column.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Planung.Technologien.Logging;

public class LogControl : UserControl
{
    private IContainer components;

    private ZephirVirtualListView vlvLogView;

    private ColumnHeader chDate;

    private ColumnHeader chGrund;

    private ColumnHeader chUser;

    public LogControl()
    {
        InitializeComponent();
    }

    public void Init(int datensatzID, HistoryTables tb, string volleNummer)
    {
        string queryByID = History.GetQueryByID(tb, datensatzID, volleNummer);
        VirtualListViewFüllen(queryByID);
    }

    public void Listendruck()
    {
        vlvLogView.ListenDruck();
    }

    public void Filtern(int datensatzID, HistoryTables tb, string Filter, string volleNummer)
    {
        vlvLogView.Items.Clear();
        // A blank or whitespace filter shows every row. Otherwise only rows whose aBemerkung
        // contains the filter text are shown, with single quotes doubled for the SQL literal.
        string text = (string.IsNullOrWhiteSpace(Filter) ? History.GetQueryByID(tb, datensatzID, volleNummer) : (History.GetQueryByID(tb, datensatzID, volleNummer) + "And aBemerkung LIKE '%" + Filter.Replace("'", "''") + "%'"));
        VirtualListViewFüllen(text);
    }

    public void VirtualListViewFüllen(string query)
    {
        vlvLogView.Items.Clear();
        vlvLogView.Init(User.Current.Datenbankverbindung, query, "LogID", 100);
    }

    /// <summary>
    /// Disposes the designer components only on an explicit dispose, not on finalization.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        vlvLogView = new ZephirVirtualListView();
        chDate = new ColumnHeader();
        chGrund = new ColumnHeader();
        chUser = new ColumnHeader();
        SuspendLayout();
        vlvLogView.BackColor = SystemColors.Window;
        vlvLogView.Columns.AddRange(new ColumnHeader[3] { chDate, chGrund, chUser });
        vlvLogView.Dock = DockStyle.Fill;
        vlvLogView.ForeColor = SystemColors.ControlText;
        vlvLogView.FullRowSelect = true;
        vlvLogView.GridLines = true;
        vlvLogView.HideSelection = false;
        vlvLogView.Location = new Point(0, 0);
        vlvLogView.Name = "vlvLogView";
        vlvLogView.Protected = false;
        vlvLogView.RecoverBackgroundColor = Color.Empty;
        vlvLogView.RecoverConditions = new bool[5];
        vlvLogView.RecoverIndexes = new int[2]
        {
            -1,
            -1
        };
        vlvLogView.RecoverText = "";
        vlvLogView.SekundärSortierung = null;
        vlvLogView.Size = new Size(440, 312);
        vlvLogView.Sorting = SortOrder.Ascending;
        vlvLogView.SpalteAnpassen = true;
        vlvLogView.SpaltenGeschützt = new int[3];
        vlvLogView.TabIndex = 1;
        vlvLogView.UseCompatibleStateImageBehavior = false;
        vlvLogView.View = View.Details;
        vlvLogView.ZweiteSortierungZulassen = true;
        chDate.Text = "Datum";
        chGrund.Text = "Änderungsgrund";
        chUser.Text = "?";
        Controls.Add(vlvLogView);
        Name = "LogControl";
        Size = new Size(440, 312);
        ResumeLayout(false);
    }
}
