/*
 * Searches the postbuecher table joined with bereiche and shows the matches in the list view. The
 * public SucheBeginnen reads the search text and the chosen field and passes them to the private
 * overload. That overload builds one FROM/WHERE clause, counts the matches, appends a LIMIT when
 * there are more than DisplayMax, and refills the list. Text and field changes go to
 * OnBenutzereingabe, while a new Bereich choice starts the search directly.
 */
using WindowsControlLibrary;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using PersonalModul.Unternehmensstruktur;
using WindowsControlLibrary.Customizing;
using WindowsControlLibrary.Globalization;

namespace WaWi.Postbuch
{
  public partial class PostEinrichtungSuchPanel : SuchPanel
  {
    /// <summary>
    /// These translated strings serve both as combo box items and as the values SucheBeginnen
    /// compares the combo text against, so the two must stay identical.
    /// </summary>
    string AlleFelder = Sprachtools.Translate("Alle Felder");
    string Nummer = Sprachtools.Translate("Nummer");
    string Bezeichnung = Sprachtools.Translate("Bezeichnung");
    string Bereich = Sprachtools.Translate("Bereich");

    public PostEinrichtungSuchPanel()
    {
      DisplayMax = 500;

      InitializeComponent();
      
      // These replace the German header texts set in InitializeComponent with their translations.
      chBereich.Text = Bereich;
      chNummer.Text = Nummer;
      chBezeichnung.Text = Bezeichnung;

      // Clear drops the single empty item the designer adds.
      cobSuchFelder.Items.Clear();
      cobSuchFelder.Items.Add(AlleFelder);
      cobSuchFelder.Items.Add(Nummer);
      cobSuchFelder.Items.Add(Bezeichnung);
      // The selection is set before the handlers are attached, so it does not raise
      // OnBenutzereingabe.
      cobSuchFelder.SelectedItem = AlleFelder;
      cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
      tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
      ucBereichePicker.AuswahlGeändert += new System.EventHandler(this.ucBereichePicker_AuswahlGeändert);
    }

    /// <summary>
    /// Gibt die maximal anzuzeigenden Ergebnisse an
    /// </summary>
    public int DisplayMax { get; set; }

    public override ZephirListView ActiveListView => lvPostbuch;

    public ZephirListView PostbücherListView => lvPostbuch;

    /// <summary>
    /// Initiiert die Suche. Kann überschrieben werden beispielsweise wenn nicht über Textboxen und benutzereingabe-checks gesucht wird.
    /// </summary>
    public override void SucheBeginnen()
    {
      SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
    }

    /// <summary>
    /// setzt den Cursor in das Suchfeld
    /// </summary>
    public override void SuchfeldFokussieren()
    {
      tbSuchText.Focus();
    }

    private void SucheBeginnen(string suchstring, string spalte)
    {
      // With no connection, the list and the status label stay unchanged.
      if ( dbConn == null )
        return;

      string qsel = "SELECT p.PostbuchID,p.Nummer,p.aBezeichnung,b.aBez ";
      string qfrom = "FROM postbuecher p JOIN bereiche b ON p.BereichID=b.BereicheID WHERE ";
      // An empty search text becomes "*", and an empty field falls back to searching Nummer,
      // aBezeichnung and PostbuchID together.
      if ( suchstring == string.Empty )
        suchstring = "*";
      if ( spalte == string.Empty )
        spalte = AlleFelder;

      // Any combo text other than the translated Nummer or Bezeichnung takes the three-column
      // branch.
      if(spalte == Nummer)
        qfrom += SucheToolkit.GetSuchString(new string[] { "p.Nummer" }, suchstring);
      else if(spalte == Bezeichnung)
        qfrom += SucheToolkit.GetSuchString(new string[] { "p.aBezeichnung" }, suchstring);
      else
        qfrom +=  SucheToolkit.GetSuchString(new string[] { "p.Nummer", "p.aBezeichnung", "p.PostbuchID" }, suchstring);

      if( ucBereichePicker.Bereich != null)
        qfrom += " AND p.bereichID=" + ucBereichePicker.Bereich.ID;

      // The count runs before LIMIT is appended, so it is the full match count. For example, 800
      // matches with DisplayMax 500 give a total of 800, but only 500 rows are listed.
      int total = int.Parse(dbConn.gettext("SELECT COUNT(DISTINCT PostbuchID) " + qfrom));
      if ( total > DisplayMax )
        qfrom += " LIMIT " + DisplayMax.ToString();

      // The label gets the full total, not the number of rows shown.
      DisplayResultStatus(laText, total);

      using (IDataReaderEx reader = dbConn.getResultReaderEx(qsel + qfrom))
      {
          lvPostbuch.Empty();
          ISOcode isocode = WindowsControlLibrary.Benutzerverwaltung.User.Current.ISO639_2B;
          while (reader.Read())
          {
              // One empty string per column lets each subitem be set through its header's Index.
              ListViewItem item = new ListViewItem(new string[lvPostbuch.Columns.Count]);
              item.SubItems[chNummer.Index].Text = reader.GetString("Nummer");
              // The name is read from JSON for the user's language, and only the default book name
              // is then translated.
              string pbBezeichnung = new ZJson(isocode, reader.GetString("aBezeichnung")).GetString();
              if (pbBezeichnung == "Allgemeines Postbuch")
              {
                  pbBezeichnung = Sprachtools.Translate("Allgemeines Postbuch");
              }

              item.SubItems[chBezeichnung.Index].Text = pbBezeichnung;
              item.SubItems[chBereich.Index].Text = new ZJson(isocode, reader.GetString("aBez")).GetString();
              // Tag keeps the PostbuchID, and the item with ID 1 is drawn in blue.
              item.Tag = reader.GetInt32("PostbuchID");
              if ((int)item.Tag == 1)
              {
                  item.ForeColor = Color.Blue;
              }

              lvPostbuch.Items.Add(item);
          }
      }
    }

    #region Eventhandling

    private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      OnBenutzereingabe(sender, e);
    }

    private void tbSuchText_TextChanged(object sender, System.EventArgs e)
    {
      OnBenutzereingabe(sender, e);
    }

    private void ucBereichePicker_AuswahlGeändert(object sender, System.EventArgs e)
    {
      SucheBeginnen();
    }
    #endregion
  }
}
