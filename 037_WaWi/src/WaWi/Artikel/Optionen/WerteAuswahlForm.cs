/*
 * Dialog for picking one value of an article option: it lists the option's values, filters them by
 * number as the search text changes, and closes with OK when a row is activated. After the dialog
 * closes, the caller reads the choice from ArtikelOptionsWert.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;

namespace WaWi.Artikel.Optionen;

/// <summary>
/// Summary description for WerteAuswahlForm.
/// </summary>
public partial class WerteAuswahlForm : ZephirBaseDialog
{
    private ArtikelOption2? ao = null;
    private DB_Connection? dbConn = null;

    public WerteAuswahlForm(DB_Connection DBConn, ArtikelOption2 AO)
    {
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
        User user = User.Current;
        // Without a current user the constructor stops before storing the option or wiring events,
        // so the list stays empty.
        if (user == null)
        {
            return;
        }
        this.ao = AO;
        this.dbConn = DBConn;
        this.VisibleChanged += new EventHandler(VisibleWasChanged);
        tbSuchbegriffe.TextChanged += new EventHandler(SuchTextChanged);
        lvList.ItemActivate += new EventHandler(ItemActivated);
        Suchen("");
    }

    #region Fields

    public ArtikelOptionsWert2 ArtikelOptionsWert
    {
        get
        {
            // Returns the value of the first selected row, or null when nothing is selected.
            if (lvList.SelectedItems.Count != 0)
            {
                return (ArtikelOptionsWert2)lvList.SelectedItems[0].Tag;
            }
            else
            {
                return null;
            }
        }
    }

    #endregion Fields

    private void Suchen(string Text)
    {
        lvList.Items.Clear();
        string strPattern = tbSuchbegriffe.Text;
        foreach (ArtikelOptionsWert2 AOW in ao.OptionsWerte)
        {
            // The pattern is read from the text box; an empty pattern matches every value because
            // IndexOf returns 0, and the match on Nummer is case-sensitive.
            if (AOW.Nummer.IndexOf(strPattern) != -1)
            {
                ListViewItem lvi = new ListViewItem(new string[] { AOW.Nummer, AOW.Bezeichnung });
                lvi.Tag = AOW;
                lvList.Items.Add(lvi);
            }
        }
    }

    #region EventHandler

    private void ItemActivated(object sender, EventArgs e)
    {
        DialogResult = DialogResult.OK;
        Close();
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // Escape closes the dialog with Cancel; any other key returns false and is reported as not
        // handled here.
        if (keyData == (Keys.Escape))
        {
            DialogResult = DialogResult.Cancel;
            Close();
            return true;
        }
        return false;
    }

    private void SuchTextChanged(object sender, EventArgs e)
    {
        Suchen(tbSuchbegriffe.Text);
    }

    private void VisibleWasChanged(object sender, System.EventArgs e)
    {
    }

    #endregion EventHandler
}
