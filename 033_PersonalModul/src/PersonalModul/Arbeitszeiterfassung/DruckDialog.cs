/*
 * A print dialog that lets the user pick the period for a print preview and hands it back through
 * the public Monat and Jahr fields. The constructor flag chooses one of two layouts. With the flag
 * set, the user takes either the posting month after the last monthly closing or a closed month
 * from a year list. Without it, only a year from cobBerufsJahr is offered. Maskeladen fills the
 * year lists from the last monthly closing, the database server's date and the annual closings,
 * then fills the months for the selected year; OnClosing turns the selection into Monat and Jahr,
 * so callers read those fields only after the dialog returns OK.
 */
#region Using Directives

using WindowsControlLibrary;
using PersonalModul.PersonalEinrichtung.Monatsabschluss;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;

#endregion

namespace PersonalModul.Arbeitszeiterfassung;

/// <summary>
/// Modal dialog whose result lives in Monat and Jahr; the hidden or shown controls, not separate
/// classes, distinguish the two modes.
/// </summary>
public class DruckDialog : FenvitoBaseDialog
{
    #region Constructors

    /// <summary>
    /// Berufsgenossenschaft selects month-and-year mode (true) or year-only mode (false); with no
    /// current user the constructor stops after building the controls, so the flag stays false, no
    /// list is filled and Monat and Jahr stay 0.
    /// </summary>
    public DruckDialog(bool Berufsgenossenschaft)
    {
        InitializeComponent();

        if (User.Current == null)
        {
            return;
        }

        berufsgenossenschaft = Berufsgenossenschaft;
        rbAktuellerMonat.Checked = true;
        cobBerufsJahr.Visible = false;
        // The label shows the following posting month as "month/year" without leading zeros, for
        // example "6/Y" when the last closing was month 5 of year Y.
        laAktuellLable.Text = getAktuellesMonatundJahr();

        // Year-only mode hides the radio buttons and month controls and shows laj with
        // cobBerufsJahr; rbAktuellerMonat stays checked but invisible, and OnClosing ignores it in
        // this mode.
        if (!berufsgenossenschaft)
        {
            rbAktuellerMonat.Visible = false;
            rbMonat.Visible = false;
            cobJahr.Visible = false;
            cobMonat.Visible = false;
            laj.Visible = true;
            cobBerufsJahr.Visible = true;
            laJahr.Visible = false;
            laAktuellLable.Visible = false;
        }

        // Must run after berufsgenossenschaft is assigned, because ComboBoxenLaden branches on it.
        Maskeladen();
    }

    #endregion

    #region Instance methods

    #region CreateControlList

    /// <summary>
    /// Fills the year lists: in month mode cobJahr gets the current posting year, a possible server
    /// year and every annual-closing year; in year-only mode cobBerufsJahr gets the server year or
    /// closing years while cobJahr still gets one year for ComboBoxMonatLaden.
    /// </summary>
    private void ComboBoxenLaden()
    {
        if (berufsgenossenschaft)
        {
            // Values[1] is the year part of the "month/year" string, so the posting year always
            // becomes the first cobJahr entry.
            string[] Values = getAktuellesMonatundJahr().Split('/');

            var Jahr = Values[1];
            cobJahr.Items.Add(Jahr);

            var years = PersonalModul.PersonalEinrichtung.Jahresabschluss.Jahresabschluss.AlleAbschlüsse();

            // Only when there are no annual closings and the last monthly closing lies in a year
            // other than the server's is the server year added; it goes in as an int while the
            // other entries are strings, and both parse in ComboBoxMonatLaden via ToString.
            if (years == null && Monatsabschluss.LetzterMonatsabschluss().Jahr != User.Current.Datenbankverbindung.GetDateTime().Year)
            {
                cobJahr.Items.Add(User.Current.Datenbankverbindung.GetDateTime().Year);
            }

            if (years != null)
            {
                // Runs counts down from Length to 1, so the index years.Length - Runs walks 0 to
                // Length - 1 and the years are added in array order.
                for (int Runs = years.Length; Runs > 0; Runs--)
                {
                    var Item = years[years.Length - Runs].ToString();
                    cobJahr.Items.Add(Item);
                }
            }
        }
        else
        {
            cobBerufsJahr.Items.Clear();

            // The year after the last closing is offered while that closing lags the server year,
            // for example closing year Y-1 with server year Y gives Y; otherwise the closing year
            // itself is added.
            if (Monatsabschluss.LetzterMonatsabschluss().Jahr < User.Current.Datenbankverbindung.GetDateTime().Year)
            {
                cobJahr.Items.Add(Monatsabschluss.LetzterMonatsabschluss().Jahr + 1);
            }
            else
            {
                cobJahr.Items.Add(Monatsabschluss.LetzterMonatsabschluss().Jahr);
            }

            var years = PersonalModul.PersonalEinrichtung.Jahresabschluss.Jahresabschluss.AlleAbschlüsse();

            if (years == null && Monatsabschluss.LetzterMonatsabschluss().Jahr != User.Current.Datenbankverbindung.GetDateTime().Year)
            {
                cobBerufsJahr.Items.Add(User.Current.Datenbankverbindung.GetDateTime().Year);
            }

            if (years != null)
            {
                for (int Runs = years.Length; Runs > 0; Runs--)
                {
                    cobBerufsJahr.Items.Add(years[years.Length - Runs].ToString());
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds cobMonat from the month numbers that AlleAbschlüsseDesJahres returns for the
    /// selected cobJahr year, keeping their order; with no year selected it asks for year 0, and a
    /// null result leaves the list empty.
    /// </summary>
    private void ComboBoxMonatLaden()
    {
        cobMonat.Items.Clear();

        var months = new int[12];

        // int.Parse works on both string and int items, since every entry is turned into text
        // first.
        months = Monatsabschluss.AlleAbschlüsseDesJahres(int.Parse(cobJahr.SelectedItem != null ? cobJahr.SelectedItem.ToString() : "0"));

        if (months != null)
        {
            for (int i = months.Length; i > 0; i--)
            {
                // Numbers outside 1 to 12 match no case and are skipped, because the switch has no
                // default.
                switch (months[months.Length - i])
                {
                    case 1:
                        cobMonat.Items.Add(WindowsControlLibrary.Belege.Monat.Januar);
                        break;
                    case 2:
                        cobMonat.Items.Add(WindowsControlLibrary.Belege.Monat.Februar);
                        break;
                    case 3:
                        cobMonat.Items.Add(WindowsControlLibrary.Belege.Monat.März);
                        break;
                    case 4:
                        cobMonat.Items.Add(WindowsControlLibrary.Belege.Monat.April);
                        break;
                    case 5:
                        cobMonat.Items.Add(WindowsControlLibrary.Belege.Monat.Mai);
                        break;
                    case 6:
                        cobMonat.Items.Add(WindowsControlLibrary.Belege.Monat.Juni);
                        break;
                    case 7:
                        cobMonat.Items.Add(WindowsControlLibrary.Belege.Monat.Juli);
                        break;
                    case 8:
                        cobMonat.Items.Add(WindowsControlLibrary.Belege.Monat.August);
                        break;
                    case 9:
                        cobMonat.Items.Add(WindowsControlLibrary.Belege.Monat.September);
                        break;
                    case 10:
                        cobMonat.Items.Add(WindowsControlLibrary.Belege.Monat.Oktober);
                        break;
                    case 11:
                        cobMonat.Items.Add(WindowsControlLibrary.Belege.Monat.November);
                        break;
                    case 12:
                        cobMonat.Items.Add(WindowsControlLibrary.Belege.Monat.Dezember);
                        break;

                }
            }
        }
    }

    /// <summary>
    /// Computes the posting month that follows the last monthly closing and returns it as
    /// "month/year"; callers split the result on '/' and convert both parts, so the format must
    /// stay two integers around one slash.
    /// </summary>
    public string getAktuellesMonatundJahr()
    {
        var iActualMonth = 0;
        var iActualYear = 0;

        // After a December closing the month wraps to 1 and the year moves on to the next one.
        if (Monatsabschluss.LetzterMonatsabschluss().Monat == 12)
        {
            iActualMonth = 1;

            if (User.Current.Datenbankverbindung.GetDateTime().Year == Monatsabschluss.LetzterMonatsabschluss().Jahr)
            {
                iActualYear = Monatsabschluss.LetzterMonatsabschluss().Jahr + 1;
            }
            else
            {
                iActualYear = Monatsabschluss.LetzterMonatsabschluss().Jahr + 1;
            }
        }
        else
        {
            // For example a last closing of month 5 in year Y yields month 6 of year Y, while
            // month 12 of year Y yields 1/(Y+1).
            iActualMonth = Monatsabschluss.LetzterMonatsabschluss().Monat + 1;

            // Both branches here and in the December case assign the same year, so the server's
            // current year never changes the result.
            if (User.Current.Datenbankverbindung.GetDateTime().Year == Monatsabschluss.LetzterMonatsabschluss().Jahr)
            {
                iActualYear = Monatsabschluss.LetzterMonatsabschluss().Jahr;
            }
            else
            {
                iActualYear = Monatsabschluss.LetzterMonatsabschluss().Jahr;
            }
        }

        return iActualMonth + "/" + iActualYear;
    }

    #endregion

    #region Maske laden

    /// <summary>
    /// Year lists come first because the month list is read from the cobJahr selection.
    /// </summary>
    private void Maskeladen()
    {
        ComboBoxenLaden();
        ComboBoxMonatLaden();
    }

    #endregion

    #region Ereignisprozeduren

    private void buAbbrechen_Click(object sender,
                                   System.EventArgs e)
    {
        // Setting DialogResult closes the modal form, which leads to OnClosing, where only an OK
        // result is evaluated.
        DialogResult = DialogResult.Cancel;
    }

    private void buOk_Click(object sender,
                            System.EventArgs e)
    {
        DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Keeps the month list in step with the chosen year, so only months closed in that year can be
    /// picked.
    /// </summary>
    private void cobJahr_ContentChanged(object sender,
                                        EventArgs e)
    {
        ComboBoxMonatLaden();
    }

    /// <summary>
    /// Computes Monat and Jahr after the base handler, and only for OK; cancelling leaves both
    /// fields as they were, which is 0 on a new dialog.
    /// </summary>
    protected override void OnClosing(CancelEventArgs e)
    {
        base.OnClosing(e);

        if (DialogResult == DialogResult.OK)
        {
            if (berufsgenossenschaft)
            {
                if (rbAktuellerMonat.Checked)
                {
                    // Current-month mode derives the period again from the closing data at close
                    // time instead of reading the label text.
                    var Datum = getAktuellesMonatundJahr();
                    Monat = Convert.ToInt32(Datum.Split('/')[0]);
                    Jahr = Convert.ToInt32(Datum.Split('/')[1]);
                }
                else
                {
                    if (rbMonat.Checked)
                    {
                        // Month and year are taken together only when both combo boxes have text;
                        // with a year but no month the else branch sets only Jahr, and Monat keeps
                        // its previous value.
                        if (cobJahr.Text.Length > 0 &&
                            cobMonat.Text.Length > 0)
                        {
                            // Both are reset first, so a month text that matches no Bezeichnung
                            // below leaves Monat at 0.
                            Monat = 0;
                            Jahr = 0;

                            if (cobJahr.Text.Length > 0)
                            {
                                Jahr = int.Parse(cobJahr.Text);
                            }

                            if (cobMonat.Text.Length > 0)
                            {
                                // The month is recognized only by comparing the combo text with
                                // each month's Bezeichnung, so the text cobMonat shows for an item
                                // must equal that Bezeichnung.
                                if (cobMonat.Text == WindowsControlLibrary.Belege.Monat.Januar.Bezeichnung)
                                {
                                    Monat = 1;
                                }
                                else
                                {
                                    if (cobMonat.Text == WindowsControlLibrary.Belege.Monat.Februar.Bezeichnung)
                                    {
                                        Monat = 2;
                                    }
                                    else
                                    {
                                        if (cobMonat.Text == WindowsControlLibrary.Belege.Monat.März.Bezeichnung)
                                        {
                                            Monat = 3;
                                        }
                                        else
                                        {
                                            if (cobMonat.Text == WindowsControlLibrary.Belege.Monat.April.Bezeichnung)
                                            {
                                                Monat = 4;
                                            }
                                            else
                                            {
                                                if (cobMonat.Text == WindowsControlLibrary.Belege.Monat.Mai.Bezeichnung)
                                                {
                                                    Monat = 5;
                                                }
                                                else
                                                {
                                                    if (cobMonat.Text == WindowsControlLibrary.Belege.Monat.Juni.Bezeichnung)
                                                    {
                                                        Monat = 6;
                                                    }
                                                    else
                                                    {
                                                        if (cobMonat.Text == WindowsControlLibrary.Belege.Monat.Juli.Bezeichnung)
                                                        {
                                                            Monat = 7;
                                                        }
                                                        else
                                                        {
                                                            if (cobMonat.Text == WindowsControlLibrary.Belege.Monat.August.Bezeichnung)
                                                            {
                                                                Monat = 8;
                                                            }
                                                            else
                                                            {
                                                                if (cobMonat.Text == WindowsControlLibrary.Belege.Monat.September.Bezeichnung)
                                                                {
                                                                    Monat = 9;
                                                                }
                                                                else
                                                                {
                                                                    if (cobMonat.Text == WindowsControlLibrary.Belege.Monat.Oktober.Bezeichnung)
                                                                    {
                                                                        Monat = 10;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (cobMonat.Text == WindowsControlLibrary.Belege.Monat.November.Bezeichnung)
                                                                        {
                                                                            Monat = 11;
                                                                        }
                                                                        else
                                                                        {
                                                                            if (cobMonat.Text == WindowsControlLibrary.Belege.Monat.Dezember.Bezeichnung)
                                                                            {
                                                                                Monat = 12;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (cobJahr.Text.Length > 0)
                            {
                                Jahr = int.Parse(cobJahr.Text);
                            }
                        }
                    }
                }
            }
            else
            {
                // Year-only mode sets Jahr only when the text parses as an integer; Monat is never
                // assigned here and stays 0 on a new dialog.
                if (cobBerufsJahr.Text.Length > 0 &&
                    int.TryParse(cobBerufsJahr.Text, out var berufsJahr))
                {
                    Jahr = berufsJahr;
                }
            }
        }
    }

    /// <summary>
    /// Runs whenever the check state changes; it sets Protected on both combo boxes and clears
    /// their selections, since in this mode OnClosing takes the period from
    /// getAktuellesMonatundJahr.
    /// </summary>
    private void rbAktuellerMonat_CheckedChanged(Object sender,
                                                 EventArgs e)
    {
        cobMonat.Protected = true;
        cobJahr.Protected = true;

        cobJahr.SelectedItem = null;
        cobMonat.SelectedItem = null;
    }

    /// <summary>
    /// Clears Protected on both combo boxes so a year and month can be chosen for rbMonat mode.
    /// </summary>
    private void rbMonat_CheckedChanged(Object sender,
                                        EventArgs e)
    {
        cobMonat.Protected = false;
        cobJahr.Protected = false;
    }

    #endregion

    #region Dispose

    /// <summary>
    /// Releases the designer container when disposing, then lets the base dialog release the rest.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #endregion

    #endregion

    #region Fields

    /// <summary>
    /// Monat (1 to 12, or 0 when not set) and Jahr hold the selection the caller reads after OK.
    /// </summary>
    public int Monat;
    public int Jahr;
    /// <summary>
    /// Copied from the constructor argument; ComboBoxenLaden and OnClosing branch on it.
    /// </summary>
    private bool berufsgenossenschaft;

    #region Designervariablen

    private IContainer components;
    private WindowsControlLibrary.FenvitoButton buOk;
    private WindowsControlLibrary.FenvitoButton buAbbrechen;
    private GroupBox groupBox1;
    private WindowsControlLibrary.FenvitoRadioButton rbAktuellerMonat;
    private WindowsControlLibrary.FenvitoRadioButton rbMonat;
    private WindowsControlLibrary.FenvitoComboBox cobMonat;
    private WindowsControlLibrary.FenvitoComboBox cobJahr;
    private WindowsControlLibrary.FenvitoComboBox cobBerufsJahr;
    private WindowsControlLibrary.FenvitoLabel laj;
    private WindowsControlLibrary.FenvitoLabel laJahr;
    private Label laAktuellLable;

    #endregion

    #endregion

    #region Methods

    #region InitializeComponent

    /// <summary>
    /// Builds the controls and wires the button, year-change and radio handlers; both modes share
    /// this layout, with cobJahr and cobBerufsJahr almost on top of each other, so the constructor
    /// only switches Visible to choose a mode.
    /// </summary>
    private void InitializeComponent()
    {
        buOk = new WindowsControlLibrary.FenvitoButton();
        buAbbrechen = new WindowsControlLibrary.FenvitoButton();
        groupBox1 = new GroupBox();
        laAktuellLable = new Label();
        cobBerufsJahr = new WindowsControlLibrary.FenvitoComboBox();
        laJahr = new WindowsControlLibrary.FenvitoLabel();
        laj = new WindowsControlLibrary.FenvitoLabel();
        cobJahr = new WindowsControlLibrary.FenvitoComboBox();
        cobMonat = new WindowsControlLibrary.FenvitoComboBox();
        rbMonat = new WindowsControlLibrary.FenvitoRadioButton();
        rbAktuellerMonat = new WindowsControlLibrary.FenvitoRadioButton();
        groupBox1.SuspendLayout();
        SuspendLayout();
        // 
        // buOk
        // 
        buOk.Location = new Point(136, 88);
        buOk.Name = "buOk";
        buOk.Size = new System.Drawing.Size(96, 23);
        buOk.TabIndex = 0;
        buOk.Text = "Druckvorschau";
        buOk.Click += buOk_Click;
        // 
        // buAbbrechen
        // 
        buAbbrechen.Location = new Point(248, 88);
        buAbbrechen.Name = "buAbbrechen";
        buAbbrechen.Size = new System.Drawing.Size(75, 23);
        buAbbrechen.TabIndex = 1;
        buAbbrechen.Text = "Abbrechen";
        buAbbrechen.Click += buAbbrechen_Click;
        // 
        // groupBox1
        // 
        groupBox1.Controls.Add(laAktuellLable);
        groupBox1.Controls.Add(cobBerufsJahr);
        groupBox1.Controls.Add(laJahr);
        groupBox1.Controls.Add(laj);
        groupBox1.Controls.Add(cobJahr);
        groupBox1.Controls.Add(cobMonat);
        groupBox1.Controls.Add(rbMonat);
        groupBox1.Controls.Add(rbAktuellerMonat);
        groupBox1.Location = new Point(0, 0);
        groupBox1.Name = "groupBox1";
        groupBox1.Size = new System.Drawing.Size(328, 80);
        groupBox1.TabIndex = 2;
        groupBox1.TabStop = false;
        groupBox1.Text = "Drucken";
        // 
        // laAktuellLable
        // 
        laAktuellLable.AutoSize = true;
        laAktuellLable.Location = new Point(232, 24);
        laAktuellLable.Name = "laAktuellLable";
        laAktuellLable.Size = new System.Drawing.Size(0, 15);
        laAktuellLable.TabIndex = 7;
        // 
        // cobBerufsJahr
        // 
        cobBerufsJahr.Location = new Point(78, 48);
        cobBerufsJahr.Name = "cobBerufsJahr";
        cobBerufsJahr.SelectedID = 0;
        cobBerufsJahr.Size = new System.Drawing.Size(64, 23);
        cobBerufsJahr.TabIndex = 6;
        // 
        // laJahr
        // 
        laJahr.Location = new Point(141, 48);
        laJahr.Name = "laJahr";
        laJahr.Size = new System.Drawing.Size(56, 23);
        laJahr.TabIndex = 5;
        laJahr.Text = "Monat";
        laJahr.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // laj
        // 
        laj.Location = new Point(26, 48);
        laj.Name = "laj";
        laj.Size = new System.Drawing.Size(32, 23);
        laj.TabIndex = 4;
        laj.Text = "Jahr";
        laj.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // cobJahr
        // 
        cobJahr.DropDownStyle = ComboBoxStyle.DropDownList;
        cobJahr.Location = new Point(64, 48);
        cobJahr.Name = "cobJahr";
        cobJahr.SelectedID = 0;
        cobJahr.Size = new System.Drawing.Size(64, 23);
        cobJahr.TabIndex = 3;
        cobJahr.ContentChanged += cobJahr_ContentChanged;
        // 
        // cobMonat
        //
        cobMonat.DropDownStyle = ComboBoxStyle.DropDownList;
        cobMonat.Location = new Point(203, 48);
        cobMonat.Name = "cobMonat";
        cobMonat.SelectedID = 0;
        cobMonat.Size = new System.Drawing.Size(120, 23);
        cobMonat.TabIndex = 2;
        // 
        // rbMonat
        // 
        rbMonat.Location = new Point(8, 48);
        rbMonat.Name = "rbMonat";
        rbMonat.Size = new System.Drawing.Size(64, 24);
        rbMonat.TabIndex = 1;
        rbMonat.CheckedChanged += rbMonat_CheckedChanged;
        // 
        // rbAktuellerMonat
        // 
        rbAktuellerMonat.Location = new Point(8, 24);
        rbAktuellerMonat.Name = "rbAktuellerMonat";
        rbAktuellerMonat.Size = new System.Drawing.Size(112, 24);
        rbAktuellerMonat.TabIndex = 0;
        rbAktuellerMonat.Text = "aktueller Buchungsmonat";
        rbAktuellerMonat.CheckedChanged += rbAktuellerMonat_CheckedChanged;
        // 
        // DruckDialog
        // 
        AutoScaleBaseSize = new System.Drawing.Size(6, 14);
        ClientSize = new System.Drawing.Size(330, 119);
        Controls.Add(groupBox1);
        Controls.Add(buAbbrechen);
        Controls.Add(buOk);
        Name = "DruckDialog";
        Text = "Druckdialog";
        groupBox1.ResumeLayout(false);
        groupBox1.PerformLayout();
        ResumeLayout(false);

    }

    #endregion

    #endregion
}
