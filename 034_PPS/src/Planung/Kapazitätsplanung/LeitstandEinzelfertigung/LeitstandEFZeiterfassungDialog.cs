/*
 * Shows and edits the recorded setup and processing times of one order position on one machine,
 * next to the planned sums and a per-month list of net times. The constructor fills lv with one
 * row per entry through ZE2LVI and then calls AktualisiereGUI, which sums the actual times,
 * re-sorts lv and rebuilds lvNettoZeit through UpdateNettoZeitListView. The entry objects sit in
 * the row tags and are edited in place: selecting a row first writes the detail fields back into
 * the previous entry (aktuell) with DatenAusGUI, and each editor's Leave or change handler calls
 * AktualisiereGUI and then lv_SelectedIndexChanged. Two enable flags keep the selection handlers
 * quiet while code itself changes the lists. Nothing is written to the database until OnClosing
 * runs with the OK result, where saves, deletions, shop-floor status updates and net values share
 * one transaction.
 */
using PPS.Ressourcen.Maschinen;
#region Explicit Dependencies
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge.BDE;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Ressourcen.Mitarbeiter;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;
#endregion

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
  /// <summary>Bearbeitungs- und Rüstzeit für eine Artikelposition auf einer Arbeitsstation.</summary>
	public class LeitstandEFZeiterfassungDialog : WindowsControlLibrary.Base.ZephirDialog
	{
    /// <summary>
    /// Set once in the constructor from the unit table; every duration WertEinheit in the dialog is
    /// built on it, and manual net values are converted to it before they are stored as whole
    /// seconds.
    /// </summary>
    WindowsControlLibrary.SpecialControls.Einheiten.Einheit sekunde;
    /// <summary>
    /// The entry whose values the detail fields show and into which DatenAusGUI writes them; null
    /// when no row is selected. It is the same object as the row's Tag, so changes to it change the
    /// listed entry directly.
    /// </summary>
    LEFmaschZeiterfassung aktuell;
    /// <summary>
    /// Entries removed from lv by miLöschen; they are deleted from the database only in OnClosing
    /// with the OK result, so cancelling the dialog discards the removals.
    /// </summary>
    List<LEFmaschZeiterfassung> gelöscht = new List<LEFmaschZeiterfassung>();
    /// <summary>
    /// Cache of loaded workers keyed by worker ID, filled by GetArbeitskraft so that refreshing all
    /// rows does not load the same worker again.
    /// </summary>
    SortedList<int, PPS.Ressourcen.Mitarbeiter.Arbeitskraft> akList = new SortedList<int, Arbeitskraft>();
    /// <summary>
    /// The order position ID, the machine ID and the leitstand machine ID; they are copied into new
    /// entries and new net values and are used to find the shop-floor time records on saving.
    /// </summary>
    int fapID, maschID, lefMaschID;
    /// <summary>
    /// The caller's list object is kept, so net values added by rbNettoEingeben_CheckedChanged and
    /// changed flags or seconds appear in that same list; OnClosing saves or deletes from it.
    /// </summary>
    IList<LEFnettoIstZeit> listeNettoIst;
    IList<LEFzuordnung> listeLefz;
    /// <summary>
    /// Starts false so that selection events raised while the constructor fills lv do nothing;
    /// AktualisiereGUI sets it to true at its end. The Leave and change handlers of the detail
    /// editors also check it, so they do not act while code is changing the selection.
    /// </summary>
    bool lv_SelectedIndexChanged_Enabled = false;
    /// <summary>
    /// Blocks lvNettoZeit_SelectedIndexChanged while UpdateNettoZeitListView clears and refills the
    /// net list.
    /// </summary>
    bool lvNettoZeit_SelectedIndexChanged_Enabled = true;

    ///<summary>Dialog zur Zeiterfassung einer Maschine</summary>
    ///<param name="Caption">Dialogtitel</param>
    ///<param name="Maschine">Belegte Arbeitsstation</param>
    ///<param name="ListeMze">Zeitenerfassung aus tblLeitstandEFMaschZeiterfassung</param>
    ///<param name="ListeNettoIst">IstNettozeiten aus tblLeitstandEFNettoIstZeit</param>
    ///<param name="ListeLefz">Zuordnungen mit den Sollzeiten</param>
    ///<param name="FapID">ID der Fertigungsauftragsposition</param>
    ///<param name="MaschID">PPSMaschID für die Zeiterfassung</param>
    ///<param name="LefMaschID">ID der Leitstand-Maschine</param>
    ///<param name="SollBeginnLocal">Sollbeginn in lokaler Zeit</param>
    ///<param name="SollEndeLocal">Sollende in lokaler Zeit</param>
    public LeitstandEFZeiterfassungDialog(string Caption, string Maschine, IList<LEFmaschZeiterfassung> ListeMze, IList<LEFnettoIstZeit> ListeNettoIst, IList<LEFzuordnung> ListeLefz, int FapID, int MaschID, int LefMaschID, DateTime SollBeginnLocal, DateTime SollEndeLocal)
		{
      // The IDs are stored before the early return below, so they are set even when no user is
      // logged in.
      this.fapID = FapID;
      this.maschID = MaschID;
      this.lefMaschID = LefMaschID;
			InitializeComponent();

      // Without a current user no database access is possible, so the dialog stays in its designer
      // state.
      if (User.Current == null)
        return;

      // Column types are set before any rows exist, so the first SortBy in AktualisiereGUI already
      // compares dates and intervals by value.
      InitListViewSort();

      ucNettoZeit.EinheitKategorie = EinheitKategorie.Zeit;
      this.listeNettoIst = ListeNettoIst;
      this.listeLefz = ListeLefz;
      ucMitarbeiter.Typ = StrukturTyp.Arbeitskraft;

      // The caption and machine are appended to the designer title, which reads "Zeiterfassung
      // für".
      Text += " " + Caption + " - " + Sprachtools.Translate("Maschine") + " " + Maschine;

      // The article shown is taken from the first planned assignment; a database lookup is only
      // needed when there are no assignments but recorded entries exist.
      if (listeLefz.Count > 0)
      {
        tbArtNum.Text = listeLefz[0].ArtikelNummer;
        tbArt.Text = listeLefz[0].ArtikelBezeichnung;
      }
      else if (ListeMze.Count > 0)
      {
        // Without planned assignments the article is looked up through the order position of the
        // first recorded entry.
        string sql = "SELECT v.aartikelnummer, v.abez "
                               + "FROM varianten AS v "
                               + "JOIN fertigungsauftrag AS f ON f.originaltechnologieid=v.technologieid "
                               + "JOIN fertigungsauftragsposition AS fap ON fap.auftragid=f.auftragid "
                               + "AND fap.positionid=" + ListeMze[0].FapAgID.ToString();
        // The reader is disposed by the using block; only the first returned row is read, so with
        // several matching variants the first one in result order is shown.
        using (var reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
        {
          if (reader.Read())
          {
            tbArtNum.Text = reader.GetNullsafeString("aartikelnummer");
            tbArt.Text = reader.GetNullsafeString("abez");
          }
        }
      }

      if (User.Current == null)
        return;

      // With no stored net values the estimate mode is preselected, otherwise manual entry.
      if (listeNettoIst.Count == 0)
        rbNettoBerechnen.Checked = true;
      else
        rbNettoEingeben.Checked = true;

      // Planned times only count own work; they are summed in minutes and converted to seconds for
      // display, for example 90 minutes gives 5400 seconds.
      long rüstZeitBrtSoll = 0, rüstZeitNetSoll = 0, bearbZeitBrtSoll = 0, bearbZeitNetSoll = 0;
      // Only own-work assignments count. Any type other than setup is added to processing, so for
      // example two own-work processing assignments of 30 and 15 gross minutes give
      // bearbZeitBrtSoll = 45, which is shown as 2700 seconds.
      foreach (LEFzuordnung lefzAkt in listeLefz)
      {
        if (lefzAkt.IsEigenleistung)
        {
          if (lefzAkt.BearbTyp == Bearbeitungstyp.Rüst)
          {
            rüstZeitBrtSoll += lefzAkt.BruttoMinuten;
            rüstZeitNetSoll += lefzAkt.NettoMinuten;
          }
          else
          {
            bearbZeitBrtSoll += lefzAkt.BruttoMinuten;
            bearbZeitNetSoll += lefzAkt.NettoMinuten;
          }
        }
      }
      // Planned start, end and sums are only shown when assignments exist; otherwise these
      // read-only fields keep their designer state.
      if (listeLefz.Count > 0)
      {
        dtSummeStartSoll.ZephirValue = SollBeginnLocal;
        dtSummeEndeSoll.ZephirValue = SollEndeLocal;
        // The minute sums are multiplied by 60m, giving decimal seconds for Time2String; the 14 is
        // passed through unchanged as in every other Time2String call of this dialog.
        tbRüstSummeSoll.Text = WertEinheit.Time2String(rüstZeitBrtSoll * 60m, 14);
        tbRüstSummeNettoSoll.Text = WertEinheit.Time2String(rüstZeitNetSoll * 60m, 14);
        tbBearbeitenSummeSoll.Text = WertEinheit.Time2String(bearbZeitBrtSoll * 60m, 14);
        tbBearbeitenSummeNettoSoll.Text = WertEinheit.Time2String(bearbZeitNetSoll * 60m, 14);
      }

      ZephirColumnTypes[] sorts = new ZephirColumnTypes[lv.Columns.Count];
      sorts[chBeginn.Index] = ZephirColumnTypes.DateTime;
      sorts[chEnde.Index] = ZephirColumnTypes.DateTime;
      sorts[chDauer.Index] = ZephirColumnTypes.Interval;
      sorts[chArbeiter.Index] = ZephirColumnTypes.Normal;
      sorts[chTyp.Index] = ZephirColumnTypes.Normal;
      lv.SetColumnTypes(sorts);

      // The list's context menu is replaced by exactly three entries: new setup time, new
      // processing time and delete, handled by miNeuRüsten, miNeuBearbeiten and miLöschen.
      lv.ContextMenu.MenuItems.Clear();
      lv.ContextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Neu - Rüstzeit"), new EventHandler(miNeuRüsten)));
      lv.ContextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Neu - Bearbeitungszeit"), new EventHandler(miNeuBearbeiten)));
      lv.ContextMenu.MenuItems.Add(new MenuItem(Sprachtools.Translate("Löschen"), new EventHandler(miLöschen)));

      // The unit with ID 11 is the base unit for all durations held as seconds in this dialog.
      sekunde = EinheitenTabelle.GetEinheitByID(11);
      // Lokale-UTC-Zeit des Client. Wird für alle Dauern gebraucht.
      // Mehrere Aufrufe der Datenbank mit DateTime.Now sind anzahlmäßig
      // sehr aufwendig und verzögern das Aktualisieren der GUI merkbar.
      DateTime datumJetzt = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();

      // Zeiterfassung-Tabelle aufbauen
      foreach (LEFmaschZeiterfassung ze in ListeMze)
      {
        // Each row is created with one empty subitem per column, so the later
        // SubItems[column.Index] accesses in ZE2LVI all find a subitem.
        ListViewItem lvi = new ListViewItem(new string[lv.Columns.Count]);
        // An entry whose row cannot be filled is left out of lv, and since AktualisiereGUI and
        // OnClosing only read the rows in lv, such an entry is neither summed nor saved.
        if (ZE2LVI(ze, lvi, datumJetzt))
          lv.Items.AddOptimiert(lvi);
      }
      // Pairs with the AddOptimiert calls above, as in UpdateNettoZeitListView.
      lv.Items.ShowAddedListViewItems();

      // false because every row was just filled with the current time; AktualisiereGUI still sorts
      // lv, sets the actual sums, builds the net list and turns the lv selection handler on.
      AktualisiereGUI(false);

      #region Handbucheintrag für den Dialog setzen
      // Sets the manual entry for this dialog to the machine time recording topic.
      if (HandBuchTyp != WindowsControlLibrary.Base.Helper.HandBuchTyp.Maschinenzeiterfassung)
        HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.Maschinenzeiterfassung;
      #endregion
		}

    /// <summary>Initialisiert den SortType für die statischen ListView GUI.</summary>
    void InitListViewSort()
    {
      // Array entries for columns not named here keep the enum's default value; this holds for
      // chIstTyp in lvNettoZeit.
      ZephirColumnTypes[] sorts = new ZephirColumnTypes[lv.Columns.Count];
      sorts[chBeginn.Index] = ZephirColumnTypes.DateTime;
      sorts[chEnde.Index] = ZephirColumnTypes.DateTime;
      sorts[chDauer.Index] = ZephirColumnTypes.Interval;
      sorts[chArbeiter.Index] = ZephirColumnTypes.Normal;
      sorts[chTyp.Index] = ZephirColumnTypes.Normal;
      lv.SetColumnTypes(sorts);

      sorts = new ZephirColumnTypes[lvNettoZeit.Columns.Count];
      sorts[chMonat.Index] = ZephirColumnTypes.Interval;
      sorts[chBrutto.Index] = ZephirColumnTypes.Interval;
      sorts[chNetto.Index] = ZephirColumnTypes.Interval;
      sorts[chManuell.Index] = ZephirColumnTypes.Normal;
      lvNettoZeit.SetColumnTypes(sorts);
    }

    /// <summary>Ruft die Summenzeit-Aktualisierung auf und aktualisiert das ListView mit den Daten der LEFmaschZeiterfassung</summary>
    ///<param name="aktualisiereListViewItems">true=neue Zeitberechnung pro LVI</param>
    void AktualisiereGUI(bool aktualisiereListViewItems)
    {
      // The database clock is read once and converted to UTC, so running entries are measured
      // against the same clock as the stored UTC start times.
      var nowUTC = User.Current.Datenbankverbindung.GetDateTime();
      DateTime datumJetzt = nowUTC.ToUniversalTime();
      // Both accumulators start at zero seconds, so with an empty list they stay at zero.
      WertEinheit wertRüstung = new WertEinheit(0, sekunde);
      WertEinheit wertBearbeitung = new WertEinheit(0, sekunde);
      // The start begins at the largest and the end at the smallest allowed date, so the first
      // entry replaces both; with no entries they are not shown, because the empty branch below
      // clears the fields.
      DateTime minStart = LeitstandEF.MAXDATE;
      DateTime maxEnde = LeitstandEF.MINDATE;
      bool läuft = false;

      foreach (ListViewItem lvi in lv.Items)
      {
        LEFmaschZeiterfassung ze = (LEFmaschZeiterfassung)lvi.Tag;
        // With true each row's texts and duration are rebuilt, which is needed after edits and to
        // move the duration of running entries forward.
        if (aktualisiereListViewItems)
          ZE2LVI(ze, lvi, datumJetzt);
        // Every entry is measured with SekundenVor against the current time here, while ZE2LVI
        // passes the end time for entries that are not running.
        if (ze.Bearbeitungstyp == Bearbeitungstyp.Rüst)
          wertRüstung += new WertEinheit(ze.SekundenVor(datumJetzt, true), sekunde);
        else
          wertBearbeitung += new WertEinheit(ze.SekundenVor(datumJetzt, true), sekunde);
        // The earliest start and latest end over all entries give the overall actual interval
        // shown in the sum fields.
        if (minStart > ze.StartZeitUTC)
          minStart = ze.StartZeitUTC;
        if (maxEnde < ze.EndeZeitUTC)
          maxEnde = ze.EndeZeitUTC;

        // True as soon as any one entry is running.
        läuft |= ze.Läuft;
      }

      // Sorting re-selects items, which would otherwise fire lv_SelectedIndexChanged and write the
      // detail fields into the wrong entry.
      lv_SelectedIndexChanged_Enabled = false;
      lv.SortBy();
      // The selection is found again by object reference, because sorting can move the entry to
      // another index.
      if (aktuell != null)
      {
        foreach (ListViewItem lvi in lv.Items)
        {
          if (lvi.Tag == aktuell)
          {
            lvi.Selected = true;
            lvi.EnsureVisible();
            break;
          }
        }
      }
      lv_SelectedIndexChanged_Enabled = true;

      // Even with no rows left the net list is rebuilt, since it also draws on the stored net
      // values and the planned assignments.
      if (lv.Items.Count == 0)
      {
        dtSummeStart.ZephirValue = null;
        dtSummeEnde.ZephirValue = null;
        tbBearbeitenSumme.Text = "";
        tbBearbeitenSummeNetto.Text = "";
        tbRüstSumme.Text = "";
        tbRüstSummeNetto.Text = "";
        UpdateNettoZeitListView();
        UpdateNettoZeitTextBox();
      }
      else
      {
        // The stored UTC start is converted to local time for display.
        dtSummeStart.ZephirValue = minStart.ToLocalTime();
        // While any entry is running the actual end is the current database time, not the latest
        // stored end.
        if (läuft)
          dtSummeEnde.ZephirValue = User.Current.Datenbankverbindung.GetDateTime();
        else
          dtSummeEnde.ZephirValue = maxEnde.ToLocalTime();

        // Gross sums come from the loop above; the net sums are set afterwards by
        // UpdateNettoZeitTextBox from the rebuilt net list.
        tbBearbeitenSumme.Text = WertEinheit.Time2String(wertBearbeitung, false, 14);
        tbRüstSumme.Text = WertEinheit.Time2String(wertRüstung, false, 14);

        // The net list is rebuilt from the current entries.
        UpdateNettoZeitListView();
        UpdateNettoZeitTextBox();
      }
    }

    /// <summary>Summiert die Nettozeiten aus lvNettoZeit in die Summenfelder.</summary>
    private void UpdateNettoZeitTextBox()
    {
      // Sums the second values kept in the item tags. The rows alternate between processing and
      // setup per month, and every row that is not processing counts as setup.
      uint durchlaufNetto = 0;
      // The unboxing casts below need the netto tags to hold uint values, as
      // UpdateNettoZeitListView and ucNettoZeit_Leave write them. For example, January processing
      // 3600 s and setup 600 s plus February processing 1800 s give 5400 s processing and 600 s
      // setup.
      uint rüstNetto = 0;
      foreach (ListViewItem lvi in lvNettoZeit.Items)
      {
        // The type is read from the tag of the type column, not from its translated text.
        if ((Bearbeitungstyp)lvi.SubItems[chIstTyp.Index].Tag == Bearbeitungstyp.Durchlauf)
          durchlaufNetto += (uint)lvi.SubItems[chNetto.Index].Tag;
        else
          rüstNetto += (uint)lvi.SubItems[chNetto.Index].Tag;
      }
      tbRüstSummeNetto.Text = WertEinheit.Time2String(rüstNetto, 14);
      tbBearbeitenSummeNetto.Text = WertEinheit.Time2String(durchlaufNetto, 14);
    }

    /// <summary>lvNettoZeit neu aufbauen und den zuvor ausgewählten Eintrag wieder markieren, wenn möglich.</summary>
    private void UpdateNettoZeitListView()
    {
      // The monthly sums are computed from the entries currently in the list, so deleted and newly
      // added entries are already included.
      List<LEFmaschZeiterfassung> lefmzeVorhanden = new List<LEFmaschZeiterfassung>();
      // The row tags hold the same entry objects that are edited in place, so unsaved edits are
      // included in the monthly sums.
      foreach (ListViewItem lvi in lv.Items)
        lefmzeVorhanden.Add((LEFmaschZeiterfassung)lvi.Tag);

      // Summen monatsweise
      LEFzeitenObjektSortedList lefos = new LEFzeitenObjektSortedList(lefmzeVorhanden, listeNettoIst, listeLefz);

      // Anzeige vorbereiten.
      DateTime selectedKey = lvNettoZeit.SelectedItems.Count == 0 ? DateTime.MinValue : (DateTime)lvNettoZeit.SelectedItems[0].SubItems[chMonat.Index].Tag;
      // Month and type of the selected row are kept so the same row can be selected again after
      // the rebuild; with no selection the month is MinValue and the restore step below is
      // skipped.
      Bearbeitungstyp selectedTyp = lvNettoZeit.SelectedItems.Count == 0 ? Bearbeitungstyp.Durchlauf : (Bearbeitungstyp)lvNettoZeit.SelectedItems[0].SubItems[chIstTyp.Index].Tag;
      // Clearing and refilling would fire the selection handler for every change; it is blocked
      // until the rebuild is complete and then called once.
      lvNettoZeit_SelectedIndexChanged_Enabled = false;
      // Clearing drops the selection; the blocked handler is called once at the end instead.
      lvNettoZeit.Items.Clear();

      // Elemente einfügen.
      foreach (KeyValuePair<DateTime, LEFzeitenObjekt> lefo in lefos)
      {

        // Each month gives two rows, processing first and setup second; both carry the month as
        // the item Tag, which the radio button handlers compare with the month of the net value.
        ListViewItem lvi = new ListViewItem(new string[lvNettoZeit.Columns.Count]);
        lvi.Tag = lefo.Key;
        lvi.SubItems[chMonat.Index].Text = Monat2String(lefo.Key);
        lvi.SubItems[chMonat.Index].Tag = lefo.Key;
        lvi.SubItems[chBrutto.Index].Text = WertEinheit.Time2String(lefo.Value.IstBruttoSekBearb, 14);
        lvi.SubItems[chBrutto.Index].Tag = lefo.Value.IstBruttoSekBearb;
        lvi.SubItems[chNetto.Index].Text = WertEinheit.Time2String(lefo.Value.IstNettoSekBearb, 14);
        lvi.SubItems[chNetto.Index].Tag = lefo.Value.IstNettoSekBearb;
        // The Art column shows whether the month's value is a fixed manual value or an estimate;
        // its tag holds the same fact as a bool for lvNettoZeit_SelectedIndexChanged.
        lvi.SubItems[chManuell.Index].Text = lefo.Value.FesteIstNettoZeitBearb ? Sprachtools.Translate("manuell") : Sprachtools.Translate("geschätzt");
        lvi.SubItems[chManuell.Index].Tag = lefo.Value.FesteIstNettoZeitBearb;
        lvi.SubItems[chIstTyp.Index].Text = Sprachtools.TranslateDom(Domain.PPS, "Bearbeiten");
        lvi.SubItems[chIstTyp.Index].Tag = Bearbeitungstyp.Durchlauf;
        lvNettoZeit.Items.AddOptimiert(lvi);

        lvi = new ListViewItem(new string[lvNettoZeit.Columns.Count]);
        lvi.Tag = lefo.Key;
        lvi.SubItems[chMonat.Index].Text = Monat2String(lefo.Key);
        lvi.SubItems[chMonat.Index].Tag = lefo.Key;
        lvi.SubItems[chBrutto.Index].Text = WertEinheit.Time2String(lefo.Value.IstBruttoSekRüst, 14);
        lvi.SubItems[chBrutto.Index].Tag = lefo.Value.IstBruttoSekRüst;
        lvi.SubItems[chNetto.Index].Text = WertEinheit.Time2String(lefo.Value.IstNettoSekRüst, 14);
        lvi.SubItems[chNetto.Index].Tag = lefo.Value.IstNettoSekRüst;
        lvi.SubItems[chManuell.Index].Text = lefo.Value.FesteIstNettoZeitRüst ? Sprachtools.Translate("manuell") : Sprachtools.Translate("geschätzt");
        lvi.SubItems[chManuell.Index].Tag = lefo.Value.FesteIstNettoZeitRüst;
        lvi.SubItems[chIstTyp.Index].Text = Sprachtools.Translate("Rüst.");
        lvi.SubItems[chIstTyp.Index].Tag = Bearbeitungstyp.Rüst;
        lvNettoZeit.Items.AddOptimiert(lvi);
      }

      // Anzeige aktualisieren.
      lvNettoZeit.Items.ShowAddedListViewItems();
      // Sorting after adding applies the column types set in InitListViewSort.
      lvNettoZeit.SortBy();

      // Wiederherstellung des letzten ausgewählten Objekts, falls möglich.
      if (selectedKey > DateTime.MinValue)
      {
        foreach (ListViewItem lvi in lvNettoZeit.Items)
        {
          // A row matches only when both the month and the type agree, since every month appears
          // twice.
          if ((DateTime)lvi.SubItems[chMonat.Index].Tag == selectedKey && (Bearbeitungstyp)lvi.SubItems[chIstTyp.Index].Tag == selectedTyp)
          {
            lvi.Selected = true;
            lvi.EnsureVisible();
            break;
          }
        }
      }

      lvNettoZeit_SelectedIndexChanged_Enabled = true;
      // Called directly with null arguments so the editor, radio buttons and overflow label follow
      // the final selection, including the case where none was restored.
      lvNettoZeit_SelectedIndexChanged(null, null); // UpdateGUI weil Liste geleert wurde.
    }

    /// <summary>Übernimmt die GUI-Werte in die aktuell ausgewählte Zeiterfassung</summary>
    void DatenAusGUI()
    {
      // Without a selected entry there is nowhere to store the detail fields.
      if (aktuell == null)
        return;

      // An empty picker stores worker ID 0, which lv_SelectedIndexChanged marks red and which
      // disables OK.
      if (ucMitarbeiter.Ressource == null)
        aktuell.ArbeitskraftID = 0;
      else
        aktuell.ArbeitskraftID = ucMitarbeiter.Ressource.ID;

      // Only one entry per type and worker may be running: setting it here clears the flag on all
      // other entries with the same type and worker.
      if (cbLäuft.Checked)
      {
        aktuell.Läuft = true;
        // Läuft muss bei allen Zeiten mit gleichen Parametern false sein.
        foreach (ListViewItem lvi in lv.Items)
        {
          LEFmaschZeiterfassung lvze = (LEFmaschZeiterfassung)lvi.Tag;

          // For example, with two setup entries of worker 5, marking one as running clears the
          // flag on the other, while a processing entry of worker 5 keeps its flag.
          if (lvze != aktuell && lvze.Bearbeitungstyp == aktuell.Bearbeitungstyp && lvze.ArbeitskraftID == aktuell.ArbeitskraftID)
            lvze.Läuft = false;
        }
      }
      else
      {
        aktuell.Läuft = false;
        // A running entry keeps its old end time; the end field is only taken over once the entry
        // is finished.
        if (dtEnde.ZephirValue != null)
          aktuell.EndeZeitUTC = dtEnde.ZephirValue.Date.ToUniversalTime();
      }

      // The start is taken over for running and finished entries alike.
      if (dtStart.ZephirValue != null)
        aktuell.StartZeitUTC = dtStart.ZephirValue.Date.ToUniversalTime();
    }

    /// <summary>Liest die Arbeitskraft und gibt sie zurück.</summary>
    /// <param name="id">Id der Arbeitskraft</param>
    /// <returns>Die Arbeitskraft</returns>
    Arbeitskraft GetArbeitskraft(int id)
    {
      // IDs below 1 stand for no worker and are never loaded. Loaded workers are cached by ID; a
      // failed load returns null and is not cached, so it is tried again next time.
      if (id < 1)
        return null;

      // A lookup by ID avoids loading the same worker for every row.
      Arbeitskraft result;
      if (!akList.TryGetValue(id, out result))
        try
        {
          // A failing load leaves the cache unchanged, so the next call for this ID tries again.
          result = new Arbeitskraft(id);
          akList.Add(id, result);
        }
        catch { result = null; }
      return result;
    }

    /// <summary>Füllt/aktualisiert den listviewitem mit daten aus ze</summary>
    /// <param name="ze">LEFmaschZeiterfassung, enthält Daten für LVI</param>
    /// <param name="lvi">ListViewitem das aufgefüllt werden soll/aktualisiert</param>
    /// <param name="nowUTC">aktuelle Zeit in UTC</param>
    bool ZE2LVI(LEFmaschZeiterfassung ze, ListViewItem lvi, DateTime nowUTC)
    {
      // Returns false when filling fails, and callers then leave the item out of the list.
      try
      {
        // The Tag is set first and links the row to its entry; every other method reads entries
        // only through the row tags.
        lvi.Tag = ze;
        WertEinheit intervall = new WertEinheit(0, sekunde);
        PPS.Ressourcen.Mitarbeiter.Arbeitskraft ak = GetArbeitskraft(ze.ArbeitskraftID);
        // The worker column shows number and name joined by " - ", or stays empty when there is no
        // worker.
        lvi.SubItems[chArbeiter.Index].Text = ak == null ? "" : ak.Nummer + " - " + ak.Bezeichnung;
        lvi.SubItems[chArbeiter.Index].Tag = ak;
        // For a running entry the duration is measured up to the given current time.
        if (ze.Läuft)
        {
          intervall.Wert = ze.SekundenVor(nowUTC, true);
          lvi.SubItems[chEnde.Index].Text = Sprachtools.Translate("läuft");
          lvi.SubItems[chDauer.Index].Text = WertEinheit.Time2String(intervall, false, 14);
        }
        else
        {
          // A finished entry is measured up to its own end time, so its duration does not change
          // as time passes.
          intervall.Wert = ze.SekundenVor(ze.EndeZeitUTC, true);
          lvi.SubItems[chEnde.Index].Text = ze.EndeZeitUTC.ToLocalTime().ToString();
          lvi.SubItems[chDauer.Index].Text = WertEinheit.Time2String(intervall, false, 14);
        }
        // The duration subitem keeps the WertEinheit as its tag alongside the formatted text.
        lvi.SubItems[chDauer.Index].Tag = intervall;
        // Start and end are shown in local time in the current culture's format.
        lvi.SubItems[chBeginn.Index].Text = ze.StartZeitUTC.ToLocalTime().ToString();

        // Any type other than setup is shown as processing.
        lvi.SubItems[chTyp.Index].Text = ze.Bearbeitungstyp == Bearbeitungstyp.Rüst ? Sprachtools.Translate("Rüsten") : Sprachtools.TranslateDom(Domain.PPS, "Bearbeiten");
      }
      catch { return false; }
      return true;
    }

    /// <summary>Konvertiert DateTime zu Monat/Jahr im Format MM/YYYY</summary>
    /// <param name="monat">Jeder beliebige Tag, idealerweise ist der 1. eines Monats.</param>
    /// <returns>MM/YYYY</returns>
    string Monat2String(DateTime monat)
    {
      // The replace turns a culture-specific date separator into a slash, so 3 March 2024 shows as
      // 03/2024.
      return monat.ToString("MM/yyyy").Replace('.', '/');
    }

    /// <summary>
    /// Acts only when the estimate option becomes checked, not when it is unchecked.
    /// </summary>
    private void rbNettoBerechnen_CheckedChanged(object sender, EventArgs e)
    {
      if (rbNettoBerechnen.Checked)
      {
        // The editor is locked because an estimated value is not entered by hand.
        ucNettoZeit.Protected = true;
        // Switching back to the estimate marks the stored manual value of the selected month and
        // type as deleted and rebuilds the list; the return skips hiding the warning because the
        // rebuild reselects the row and sets the warning again.
        if (lvNettoZeit.SelectedItems.Count > 0) // Löschen des akt. Eintrag in GUI und Liste.
        {
          // Liste (zum Speichern) aktualisieren.
          foreach (LEFnettoIstZeit lefnit in listeNettoIst)
          {
            // The stored value is matched by the month in the item Tag and the type in the type
            // column's tag.
            if (lefnit.Monat == (DateTime)lvNettoZeit.SelectedItems[0].Tag && lefnit.Bearbeitungstyp == (Bearbeitungstyp)lvNettoZeit.SelectedItems[0].SubItems[chIstTyp.Index].Tag)
            {
              // Only the flag is set; the row is deleted from the database in OnClosing, and the
              // rebuild recomputes the rows from listeNettoIst with the changed flag.
              lefnit.Gelöscht = true;
              UpdateNettoZeitListView();
              return;
            }
          }
        }
        labelÜberschreitet.Visible = false;
      }
    }

    /// <summary>
    /// Runs when manual entry is switched on or off; only switching on does anything.
    /// </summary>
    private void rbNettoEingeben_CheckedChanged(object sender, EventArgs e)
    {
      if (!rbNettoEingeben.Checked)
        return;

      // Without a selected month there is nothing to attach a value to, so the editor stays
      // locked.
      if (lvNettoZeit.SelectedItems.Count == 0)
      {
        ucNettoZeit.Protected = true;
        return;
      }

      // Vorhandenes für den ausgewählten Monat suchen.
      LEFnettoIstZeit lefnitAkt = null;
      foreach (LEFnettoIstZeit lefnit in listeNettoIst)
      {
        if (lefnit.Monat == (DateTime)lvNettoZeit.SelectedItems[0].Tag && lefnit.Bearbeitungstyp == (Bearbeitungstyp)lvNettoZeit.SelectedItems[0].SubItems[chIstTyp.Index].Tag)
        {
          lefnitAkt = lefnit;
          // A value marked as deleted by switching to the estimate is kept again when manual entry
          // is chosen once more.
          lefnit.Gelöscht = false;
          break;
        }
      }

      // Eingabewert vorbereiten: nicht negativ und höchstens 730 Tage.
      WertEinheit weNetZeit = ucNettoZeit.WertEinheit;
      // Negative or missing input becomes an empty value in unit 13; anything above 730 units of
      // unit 14 is cut to 730 units.
      if (weNetZeit == null || weNetZeit.Wert < 0)
        weNetZeit = new WertEinheit(EinheitenTabelle.GetEinheitByID(13));
      else if (weNetZeit > new WertEinheit(730, EinheitenTabelle.GetEinheitByID(14)))
        weNetZeit = new WertEinheit(730, EinheitenTabelle.GetEinheitByID(14));

      // Neuer Eintrag, falls noch nicht vorhanden?
      uint neuerWert = (uint)weNetZeit.Convert(sekunde).Wert;
      // A month and type pair gets at most one stored net value: an existing one is reused and its
      // deletion flag is cleared, otherwise a new one is added for this order step and machine.
      if (lefnitAkt == null)
        listeNettoIst.Add(new LEFnettoIstZeit((DateTime)lvNettoZeit.SelectedItems[0].Tag, neuerWert, fapID, maschID, lefMaschID, (Bearbeitungstyp)lvNettoZeit.SelectedItems[0].SubItems[chIstTyp.Index].Tag));

      // Wert aktualisieren
      ucNettoZeit.Protected = false;
      // The row is marked manual here, while its netto tag keeps the previous seconds until
      // ucNettoZeit_Leave stores the edited value.
      lvNettoZeit.SelectedItems[0].SubItems[chManuell.Index].Text = Sprachtools.Translate("manuell");
      lvNettoZeit.SelectedItems[0].SubItems[chManuell.Index].Tag = true;

      // Hinweis anzeigen, wenn Nettozeit > Bruttozeit.
      labelÜberschreitet.Visible = (uint)lvNettoZeit.SelectedItems[0].SubItems[chNetto.Index].Tag > (uint)lvNettoZeit.SelectedItems[0].SubItems[chBrutto.Index].Tag;
    }

    private void lvNettoZeit_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Skipped while UpdateNettoZeitListView rebuilds the list; it calls this handler itself
      // afterwards.
      if (!lvNettoZeit_SelectedIndexChanged_Enabled)
        return;

      if (lvNettoZeit.SelectedItems.Count == 0)
      {
        // With no row selected both radio buttons and the editor are locked and the editor is
        // emptied.
        ucNettoZeit.Protected = true;
        rbNettoBerechnen.Protected = true;
        rbNettoEingeben.Protected = true;
        ucNettoZeit.WertEinheit = new WertEinheit(EinheitenTabelle.GetEinheitByID(13));
        tbNettoZeit.Text = "";
      }
      else
      {
        // Setting Checked raises the radio button handlers, which keep or mark the stored value;
        // if the option is already checked no event is raised, which is why the editor lock is set
        // explicitly below.
        if ((bool)lvNettoZeit.SelectedItems[0].SubItems[chManuell.Index].Tag)
          rbNettoEingeben.Checked = true;
        else
          rbNettoBerechnen.Checked = true;
        ucNettoZeit.Protected = rbNettoBerechnen.Checked;
        rbNettoBerechnen.Protected = false;
        rbNettoEingeben.Protected = false;

        // The netto tag holds whole seconds as uint and is wrapped in the seconds unit for
        // conversion.
        WertEinheit nettoZh = new WertEinheit((uint)lvNettoZeit.SelectedItems[0].SubItems[chNetto.Index].Tag, sekunde);
        tbNettoZeit.Text = lvNettoZeit.SelectedItems[0].SubItems[chNetto.Index].Text;

        // Chooses a display unit by size, with the value in seconds: 1,728,000 s (480 × 60 × 60)
        // and above uses unit 14, from 2880 s unit 13, from 120 s unit 12, otherwise seconds. A
        // value of 0 is caught by the first test and goes to unit 14.
        if (nettoZh.Wert == 0 || nettoZh.Wert >= 480 * 60 * 60)
          nettoZh.ConvertTo(EinheitenTabelle.GetEinheitByID(14));

        else if (nettoZh.Wert == 0 || nettoZh.Wert >= 2880)
          nettoZh.ConvertTo(EinheitenTabelle.GetEinheitByID(13));

        else if (nettoZh.Wert == 0 || nettoZh.Wert >= 120)
          nettoZh.ConvertTo(EinheitenTabelle.GetEinheitByID(12));

        // The editor receives the value in the chosen display unit, while tbNettoZeit shows the
        // row's text.
        ucNettoZeit.WertEinheit = nettoZh;

        // Hinweis anzeigen, wenn Nettozeit > Bruttozeit.
        labelÜberschreitet.Visible = (uint)lvNettoZeit.SelectedItems[0].SubItems[chNetto.Index].Tag > (uint)lvNettoZeit.SelectedItems[0].SubItems[chBrutto.Index].Tag;
      }
    }

    private void ucNettoZeit_Leave(object sender, EventArgs e)
    {
      // Only acts when the editor is unlocked, which is the manual mode, and a month row is
      // selected.
      if (!ucNettoZeit.Protected && lvNettoZeit.SelectedItems.Count > 0)
      {
        WertEinheit neuerBrutto = ucNettoZeit.WertEinheit;
        // Missing or negative input is replaced in the editor itself, so the user sees what is
        // stored.
        if (neuerBrutto == null || neuerBrutto.Wert < 0)
          ucNettoZeit.WertEinheit = neuerBrutto = new WertEinheit(EinheitenTabelle.GetEinheitByID(13));
        else
        {
          // Large input is capped at the same 730 units of unit 14 as in
          // rbNettoEingeben_CheckedChanged.
          if (neuerBrutto > new WertEinheit(730, EinheitenTabelle.GetEinheitByID(14)))
            neuerBrutto = new WertEinheit(730, EinheitenTabelle.GetEinheitByID(14));

          // This shows the row's previous text for now; it is replaced by the new value below.
          tbNettoZeit.Text = lvNettoZeit.SelectedItems[0].SubItems[chNetto.Index].Text;

          // Same unit choice as in lvNettoZeit_SelectedIndexChanged; the value is compared in
          // whatever unit the control currently holds.
          if (neuerBrutto.Wert == 0 || neuerBrutto.Wert >= 480 * 60 * 60)
            neuerBrutto.ConvertTo(EinheitenTabelle.GetEinheitByID(14));

          else if (neuerBrutto.Wert == 0 || neuerBrutto.Wert >= 2880)
            neuerBrutto.ConvertTo(EinheitenTabelle.GetEinheitByID(13));

          else if (neuerBrutto.Wert == 0 || neuerBrutto.Wert >= 120)
            neuerBrutto.ConvertTo(EinheitenTabelle.GetEinheitByID(12));

          ucNettoZeit.WertEinheit = neuerBrutto;
        }
        // The value is converted to seconds and cast to uint, dropping any fractional part.
        uint neu = (uint)neuerBrutto.Convert(sekunde).Wert;

        // Wert aktualisieren
        foreach (LEFnettoIstZeit lefnit in listeNettoIst)
        {
          // An entry is found when it was loaded or added by rbNettoEingeben_CheckedChanged;
          // otherwise only the row changes.
          if (lefnit.Monat == (DateTime)lvNettoZeit.SelectedItems[0].Tag && lefnit.Bearbeitungstyp == (Bearbeitungstyp)lvNettoZeit.SelectedItems[0].SubItems[chIstTyp.Index].Tag)
          {
            lefnit.IstNettoZeitSekunden = neu;
            break;
          }
        }
        tbNettoZeit.Text = WertEinheit.Time2String(neu, 14);
        lvNettoZeit.SelectedItems[0].SubItems[chNetto.Index].Text = tbNettoZeit.Text;
        // The tag must stay a uint because UpdateNettoZeitTextBox and the overflow test unbox it
        // as one.
        lvNettoZeit.SelectedItems[0].SubItems[chNetto.Index].Tag = neu;

        // Hinweis anzeigen, wenn Nettozeit > Bruttozeit.
        labelÜberschreitet.Visible = neu > (uint)lvNettoZeit.SelectedItems[0].SubItems[chBrutto.Index].Tag;

        // The net sum fields follow the edited month without rebuilding the whole list.
        UpdateNettoZeitTextBox(); // Summenzeit ändert sich auch.
      }
    }

    /// <summary>
    /// Handles every change of the lv selection, and is also called directly with null arguments
    /// after code has changed the list.
    /// </summary>
    private void lv_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (!lv_SelectedIndexChanged_Enabled)
        return;
      // The flag is cleared so that selection changes caused by the code below do not re-enter
      // this handler; the finally block always restores it.
      lv_SelectedIndexChanged_Enabled = false;

      // Lokale-UTC-Zeit des Client. Wird für alle Dauern gebraucht.
      // Mehrere Aufrufe der Datenbank mit DateTime.Now sind anzahlmäßig
      // sehr aufwendig und verzögern das Aktualisieren der GUI merkbar.
      DateTime datumJetzt = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();

      // The try block ensures the enable flag is restored even when loading or colouring throws.
      try
      {
        // The edits in the detail fields belong to the previously selected entry and must be
        // written back before aktuell is replaced.
        DatenAusGUI();
        // No selection: the detail fields are cleared and locked, and all row colours reset before
        // the worker check below.
        if (lv.SelectedItems.Count == 0)
        {
          aktuell = null;
          gbAuswahl.Text = Sprachtools.Translate("ausgewählter Eintrag");
          dtStart.Protected = true;
          dtStart.ZephirValue = null;
          dtEnde.Protected = true;
          dtEnde.ZephirValue = null;
          tbDauer.Text = "";
          cbLäuft.Protected = true;
          cbLäuft.Checked = false;
          ucMitarbeiter.Protected = true;
          ucMitarbeiter.Ressource = null;
          foreach (ListViewItem lvi in lv.Items)
            lvi.BackColor = SystemColors.Window;
        }
        else
        {
          // The newly selected entry replaces aktuell only after its predecessor's values were
          // written back.
          aktuell = (LEFmaschZeiterfassung)lv.SelectedItems[0].Tag;
          // The group box title names the type of the selected entry.
          gbAuswahl.Text = aktuell.Bearbeitungstyp == Bearbeitungstyp.Rüst ? Sprachtools.Translate("ausgewählte Rüstzeit (TS)") : Sprachtools.Translate("ausgewählte Bearbeitungszeit (TMP Masch)");
          dtStart.Protected = false;
          dtStart.ZephirValue = aktuell.StartZeitUTC.ToLocalTime();
          // A running entry's end cannot be edited; the end field shows the current database time
          // instead of the stored end.
          dtEnde.Protected = aktuell.Läuft;
          dtEnde.ZephirValue = aktuell.Läuft ? User.Current.Datenbankverbindung.GetDateTime() : aktuell.EndeZeitUTC.ToLocalTime();
          // The duration is measured to now for a running entry and to its end otherwise.
          tbDauer.Text = WertEinheit.Time2String(aktuell.SekundenVor(aktuell.Läuft ? datumJetzt : aktuell.EndeZeitUTC, true), 14);
          cbLäuft.Protected = false;
          cbLäuft.Checked = aktuell.Läuft;
          ucMitarbeiter.Protected = false;
          // The picker is filled through the worker cache; for worker ID 0 it stays empty.
          ucMitarbeiter.Ressource = GetArbeitskraft(aktuell.ArbeitskraftID);

          foreach (ListViewItem lvi in lv.Items)
          {
            LEFmaschZeiterfassung ze = (LEFmaschZeiterfassung)lvi.Tag;
            // Overlap is tested against every other entry regardless of worker or type. For
            // example, a selected entry from 08:00 to 10:00 and another from 09:00 to 11:00
            // conflict, because 09:00 lies at or after 08:00 and before 10:00; an entry from 10:00
            // to 11:00 does not, since touching ends are not counted.
            if (aktuell != lvi.Tag)
            {
              // An entry conflicts with the selection when both are running, when one is running
              // and the other ends after it starts, or when a start lies inside the other
              // interval.
              if (// 2 × Läuft => konflikt
                ze.Läuft && aktuell.Läuft
                // aktuell hängt in ze mittendrin.
                || (ze.Läuft && aktuell.EndeZeitUTC > ze.StartZeitUTC)
                // ze hängt in aktuell mittendrin
                || (aktuell.Läuft && ze.EndeZeitUTC > aktuell.StartZeitUTC)
                // Die Zeiten überschneiden sich ohne Läuft-Flag
                || (ze.StartZeitUTC >= aktuell.StartZeitUTC && ze.StartZeitUTC < aktuell.EndeZeitUTC)
                || (aktuell.StartZeitUTC > ze.StartZeitUTC && aktuell.StartZeitUTC < ze.EndeZeitUTC)
                )
              {
                lvi.BackColor = Color.Yellow;
              }
              else
              {
                // Rows without a conflict get the normal background back, clearing a colour from
                // an earlier selection.
                lvi.BackColor = SystemColors.Window;
              }
            }
          }
        }

        // markiere alle Einträge, in denen kein Mitarbeiter eingetragen ist
        bool keineMitarbeiter = false;
        // This loop runs after the overlap colouring, so red for a missing worker always overrides
        // yellow. OK stays disabled while any entry has worker ID 0.
        foreach (ListViewItem lvi in lv.Items)
        {
          LEFmaschZeiterfassung ze = (LEFmaschZeiterfassung)lvi.Tag;
          // Worker ID 0 is the value DatenAusGUI and Neu store when no worker is chosen.
          if (ze.ArbeitskraftID == 0)
          {
            lvi.BackColor = Color.Red;
            keineMitarbeiter = true;
          }
        }
        // OK is disabled while any entry lacks a worker, so such entries cannot be saved through
        // the dialog.
        base.OkButton.Enabled = !keineMitarbeiter;
        // The two labels share one position, so only one of the messages is visible at a time.
        labelArbeitskraft.Visible = keineMitarbeiter;
        labelDefault.Visible = !keineMitarbeiter;

        // Neuzeichnen damit sofort sichtbar
        lv.Refresh();

      }
      finally
      {
        // Restored here in every case, including after an exception.
        lv_SelectedIndexChanged_Enabled = true;
      }
    }

    /// <summary>Neue Bearbeitungszeit</summary>
    private void miNeuBearbeiten(object sender, System.EventArgs e)
    {
      Neu(Bearbeitungstyp.Durchlauf);
    }

    /// <summary>Neue Rüstzeit</summary>
    private void miNeuRüsten(object sender, EventArgs e)
    {
      Neu(Bearbeitungstyp.Rüst);
    }

    /// <summary>
    /// Adds one entry of the given type for this order position and machine, fills its row, selects
    /// it and refreshes sums and details.
    /// </summary>
    private void Neu(Bearbeitungstyp typ)
    {
      LEFmaschZeiterfassung ze = new LEFmaschZeiterfassung();
      // Lokale-UTC-Zeit des Client. Wird für alle Dauern gebraucht.
      // Mehrere Aufrufe der Datenbank mit DateTime.Now sind anzahlmäßig
      // sehr aufwendig und verzögern das Aktualisieren der GUI merkbar.
      DateTime datumJetzt = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();

      ListViewItem lvi = new ListViewItem(new string[lv.Columns.Count]);
      // The new entry gets the machine and order position IDs passed to the dialog.
      ze.MaschID = maschID;
      ze.FapAgID = fapID;
      if (ucMitarbeiter.Ressource == null)
        ze.ArbeitskraftID = 0;
      else
        ze.ArbeitskraftID = ucMitarbeiter.Ressource.ID;
      // A new entry starts and ends at the current time, so its duration is 0 until it is edited,
      // and it takes the worker currently shown in the picker.
      ze.StartZeitUTC = datumJetzt;
      // Start and end are both the current database time in UTC, so the duration is zero until
      // edited.
      ze.EndeZeitUTC = datumJetzt;
      ze.Läuft = false;
      ze.Bearbeitungstyp = typ;
      // If the row cannot be filled the entry is dropped and nothing changes.
      if (ZE2LVI(ze, lvi, datumJetzt))
      {
        // Adding and selecting must not run the handler early; it is called explicitly after the
        // sums have been recalculated.
        lv_SelectedIndexChanged_Enabled = false;
        lv.Items.Add(lvi);
        lvi.Selected = true;
        lv_SelectedIndexChanged_Enabled = true;
        // Sums and net list include the new entry before the detail fields are loaded by the
        // explicit call below.
        AktualisiereGUI(true);
        lv_SelectedIndexChanged(null, null);
      }
    }

    private void miLöschen(object sender, EventArgs e)
    {
      // Only the first selected row is removed per call.
      if (lv.SelectedIndices.Count > 0)
      {
        // The removed entry is kept so it can be deleted from the database on OK; nothing is
        // deleted before that.
        gelöscht.Add((LEFmaschZeiterfassung)lv.SelectedItems[0].Tag);
        // The next selection is the same index, or the last item after removal; with one item left
        // this gives -1 and nothing is selected.
        int neuerSelektierter = Math.Min(lv.SelectedIndices[0], lv.Items.Count - 2);
        lv_SelectedIndexChanged_Enabled = false;
        // The handler stays disabled during removal and reselection, so DatenAusGUI is not run by
        // the events these raise.
        lv.Items.RemoveAt(lv.SelectedIndices[0]);
        // Example: with three rows, deleting index 2 gives Min(2, 1) = 1, the new last row;
        // deleting index 0 gives 0, the row that moved up.
        if (neuerSelektierter >= 0)
          lv.Items[neuerSelektierter].Selected = true;
        lv_SelectedIndexChanged_Enabled = true;
        // Rows are refreshed and the sums and net list recalculated without the removed entry.
        AktualisiereGUI(true);
        lv_SelectedIndexChanged(null, null);
      }
    }

    /// <summary>Hier können die neuen Hotkeys hinterlegt werden.</summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      //Entfernen, wenn Liste den Fokus hat
      if (keyData == Keys.Delete && lv.Focused)
      {
        // Delete only removes an entry when the list itself has the focus, so the key still works
        // normally in text fields.
        miLöschen(null, null);
        // Returning true marks the key as handled, so it is not processed further.
        return true;
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Writes the edited start into the selected entry after correcting it, then refreshes rows,
    /// sums and the detail fields.
    /// </summary>
    private void dtStart_Leave(object sender, EventArgs e)
    {
      // Skipped when no entry is selected or while the selection handler is disabled.
      if (aktuell == null || !lv_SelectedIndexChanged_Enabled)
        return;

      // A start that is missing, not after LeitstandEF.MINDATE or in the future is replaced by the
      // current database time. If the end then lies before the start, the end is moved to one
      // second after it.
      if (dtStart.ZephirValue == null || dtStart.ZephirValue.Date <= LeitstandEF.MINDATE || dtStart.ZephirValue.Date > User.Current.Datenbankverbindung.GetDateTime())
        dtStart.ZephirValue = User.Current.Datenbankverbindung.GetDateTime();
      // For example, a start of 10:00 with an end of 09:30 moves the end to 10:00:01.
      if (dtStart.ZephirValue == null || (dtEnde.ZephirValue != null && dtEnde.ZephirValue < dtStart.ZephirValue))
        dtEnde.ZephirValue = dtStart.ZephirValue.Date.AddSeconds(1);
      // Both times are stored, also for running entries, where the end field shows the database
      // time set at selection.
      aktuell.StartZeitUTC = dtStart.ZephirValue.Date.ToUniversalTime();
      aktuell.EndeZeitUTC = dtEnde.ZephirValue.Date.ToUniversalTime();
      // The refresh and the explicit handler call show the corrected times and recolour overlaps.
      AktualisiereGUI(true);
      lv_SelectedIndexChanged(null, null);
    }

    private void dtEnde_Leave(object sender, EventArgs e)
    {
      // Also skipped when the start field is empty, since the end is compared with it.
      if (aktuell == null || !lv_SelectedIndexChanged_Enabled || dtStart.ZephirValue == null)
        return;

      // The same rules for the end: a missing or future end becomes the current time, and a start
      // after the end is moved to one second before it.
      if (dtEnde.ZephirValue == null || dtEnde.ZephirValue.Date <= LeitstandEF.MINDATE || dtEnde.ZephirValue.Date > User.Current.Datenbankverbindung.GetDateTime())
        dtEnde.ZephirValue = User.Current.Datenbankverbindung.GetDateTime();
      // For example, an end of 08:00 with a start of 09:00 moves the start to 07:59:59.
      if (dtEnde.ZephirValue < dtStart.ZephirValue)
        dtStart.ZephirValue = dtEnde.ZephirValue.Date.AddSeconds(-1);
      aktuell.StartZeitUTC = dtStart.ZephirValue.Date.ToUniversalTime();
      aktuell.EndeZeitUTC = dtEnde.ZephirValue.Date.ToUniversalTime();
      AktualisiereGUI(true);
      lv_SelectedIndexChanged(null, null);
    }

    private void cbLäuft_CheckedChanged(object sender, System.EventArgs e)
    {
      if (aktuell == null || !lv_SelectedIndexChanged_Enabled)
        return;
      // The flag is set directly; the explicit handler call below then runs DatenAusGUI, which
      // clears the flag on other entries of the same type and worker.
      aktuell.Läuft = cbLäuft.Checked;
      AktualisiereGUI(true);
      // Reloads the detail fields, so the end field is locked and shows the current time when the
      // entry now runs.
      lv_SelectedIndexChanged(null, null);
    }

    private void ucMitarbeiter_AuswahlGeändert(object sender, EventArgs e)
    {
      if (aktuell == null || !lv_SelectedIndexChanged_Enabled)
        return;
      // The new worker ID reaches aktuell through DatenAusGUI in the explicit handler call below.
      AktualisiereGUI(true);
      lv_SelectedIndexChanged(null, null);
    }

    /// <summary>Datenbankoperationen</summary>
    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      // The base handler runs first, so a handler attached there can still cancel closing before
      // anything is written; saving happens only for the OK result, and every write below shares
      // one transaction.
      base.OnClosing(e);
      // Nur bei OK wird gespeichert.
      if (DialogResult == DialogResult.OK)
      {
        // Maps each worker ID to two flags: whether any saved setup entry or any saved processing
        // entry of that worker is still running. A worker ID of 0 gets its own key like any other.
        SortedList<int, DoppelBool> akRüst = new SortedList<int, DoppelBool>();
        // Everything from here to Commit runs in one database transaction.
        User.Current.Datenbankverbindung.BeginTransaction();
        try
        {
          // Only rows still in lv are saved; removed entries are handled by the gelöscht list
          // below.
          foreach (ListViewItem lvi in lv.Items)
          {
            LEFmaschZeiterfassung ze = (LEFmaschZeiterfassung)lvi.Tag;
            // Only entries whose Save returns true feed the running flags, so a worker with no
            // saved entry is not looked up below and keeps its shop-floor status.
            if (ze.Save())
            {
              DoppelBool aks;
              // One pair of flags per worker, created on first sight of that worker ID.
              if (!akRüst.TryGetValue(ze.ArbeitskraftID, out aks))
              {
                aks = new DoppelBool();
                akRüst.Add(ze.ArbeitskraftID, aks);
              }
              // For example, worker 5 with a running setup entry and a finished processing entry
              // ends with Rüst true and Bearb false.
              if (ze.Bearbeitungstyp == Bearbeitungstyp.Rüst)
                aks.Rüst |= ze.Läuft;
              else
                aks.Bearb |= ze.Läuft;
            }
          }
          // Deletions run after the saves inside the same transaction, so a failure in either
          // rolls back both.
          foreach (LEFmaschZeiterfassung ze in gelöscht)
            ze.Delete();

          // BDE-Mitarbeiterstati aktualisieren.
          if (akRüst.Count > 0) // Nur wenn Änderungen an Liste(n) war/en.
            foreach (PPS.Fertigungsaufträge.BDE.Zeiterfassung ze in PPS.Fertigungsaufträge.BDE.Zeiterfassung.GetZeiterfassungen(fapID, 0, maschID))
            {
              DoppelBool aks;
              // Workers that appear in the shop-floor time records but not among the saved entries
              // are left unchanged.
              if (akRüst.TryGetValue(ze.MitarbeiterID, out aks))
              {
                // The worker's setup status is started when any saved setup entry runs and stopped
                // otherwise; the next line does the same for processing.
                if (aks.Rüst) ze.StarteTA(); else ze.StoppeTA();
                if (aks.Bearb) ze.StarteTSMaschine(); else ze.StoppeTSMaschine();
              }
            }

          // Monthly net values flagged as deleted are removed, all others are saved, including
          // ones that were never changed.
          foreach (LEFnettoIstZeit lefnit in listeNettoIst)
          {
            // Values switched back to the estimate carry the deletion flag set in
            // rbNettoBerechnen_CheckedChanged.
            if (lefnit.Gelöscht)
              lefnit.Delete();
            else
              lefnit.Save();
          }
          // Commit only after every step succeeded; any exception leads to a rollback of
          // everything and a warning, while the dialog still closes.
          User.Current.Datenbankverbindung.Commit();
        }
        catch // zu viele verschiedene Möglichkeiten zu prüfen
        {
          // Undoes all writes of this save; the entries in the dialog keep their edited values.
          User.Current.Datenbankverbindung.Rollback();
          MessageBox.Show(this, Sprachtools.Translate("Beim Speichern ist ein Fehler aufgetreten. Änderungen wurden rückgängig gemacht."),
                              Sprachtools.Translate("Zeiterfassung Maschine"),
                              MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
    }
    /// <summary>Hilfsklasse für die Rüst-Bearbeit-Aktivauswertung</summary>
    private class DoppelBool
    {
      /// <summary>
      /// The setup and processing flags are collected separately because the shop-floor status is
      /// started or stopped for each activity on its own.
      /// </summary>
      public bool Rüst, Bearb;
    }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
    protected override void Dispose(bool disposing)
		{
      // Releases the designer component container before the base dialog is disposed.
      if (disposing && components != null)
        components.Dispose();
			base.Dispose(disposing);
		}

		#region Vom Windows Form Designer generierter Code
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.GroupBox groupBox;
    /// <summary>
    /// Entry list: one row per recorded time, with the entry object in each row's Tag.
    /// </summary>
    private ZephirListView lv;
    private ZephirDateTimePicker dtStart;
    private ZephirLabel label1;
    private ZephirLabel label2;
    private ZephirDateTimePicker dtEnde;
    private ZephirLabel zephirLabel1;
    private ZephirLabel labelDefault;
    private ZephirTextBox tbDauer;
    private ZephirTextBox tbBearbeitenSumme;
    private ZephirLabel zephirLabel6;
    private ZephirDateTimePicker dtSummeStart;
    private ZephirTextBox tbRüstSumme;
    private ZephirLabel zephirLabel3;
    private ZephirLabel zephirLabel4;
    private ZephirDateTimePicker dtSummeEnde;
    private ZephirLabel zephirLabel5;
    private System.Windows.Forms.GroupBox gbAuswahl;
    private ZephirCheckBox cbLäuft;
    private ZephirLabel zephirLabel7;
    /// <summary>
    /// Worker picker of the detail area; its selection is stored into aktuell by DatenAusGUI.
    /// </summary>
    private PPS.Ressourcen.RessourcenPicker ucMitarbeiter;
    private ColumnHeader chArbeiter;
    private ColumnHeader chBeginn;
    private ColumnHeader chEnde;
    private ColumnHeader chDauer;
    private ColumnHeader chTyp;
    /// <summary>
    /// Red warning shown instead of labelDefault while any entry has no worker.
    /// </summary>
    private ZephirLabel labelArbeitskraft;
    private ZephirTextBox tbArt;
    private ZephirTextBox tbNettoZeit;
    /// <summary>
    /// Editor for a manual monthly net value; locked in estimate mode.
    /// </summary>
    private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl ucNettoZeit;
    private ZephirRadioButton rbNettoEingeben;
    private ZephirRadioButton rbNettoBerechnen;
    /// <summary>
    /// Net list: two rows per month, processing and setup, with the seconds held as uint tags.
    /// </summary>
    private ZephirListView lvNettoZeit;
    private ColumnHeader chMonat;
    private ColumnHeader chBrutto;
    private ColumnHeader chNetto;
    private System.Windows.Forms.GroupBox groupBox2;
    /// <summary>
    /// Shown when the selected month's net seconds exceed its gross seconds.
    /// </summary>
    private ZephirLabel labelÜberschreitet;
    private ColumnHeader chManuell;
    private ZephirTextBox tbBearbeitenSummeNetto;
    private ZephirLabel zephirLabel9;
    private System.Windows.Forms.GroupBox groupBox3;
    private ZephirDateTimePicker dtSummeStartSoll;
    private ZephirTextBox tbRüstSummeSoll;
    private ZephirLabel zephirLabel10;
    private ZephirLabel zephirLabel11;
    private ZephirTextBox tbBearbeitenSummeNettoSoll;
    private ZephirLabel zephirLabel12;
    private ZephirLabel zephirLabel13;
    private ZephirLabel zephirLabel14;
    private ZephirDateTimePicker dtSummeEndeSoll;
    private ZephirTextBox tbBearbeitenSummeSoll;
    private System.Windows.Forms.GroupBox groupBox1;
    private ZephirLabel zephirLabel2;
    private ZephirTextBox tbArtNum;
    /// <summary>
    /// Type column of the net list; its tag decides which sum a row counts toward.
    /// </summary>
    private ColumnHeader chIstTyp;
    private ZephirTextBox tbRüstSummeNettoSoll;
    private ZephirLabel zephirLabel15;
    private ZephirTextBox tbRüstSummeNetto;
    private ZephirLabel zephirLabel8;

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// </summary>
    private void InitializeComponent()
    {
      this.groupBox = new System.Windows.Forms.GroupBox();
      this.tbArtNum = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.tbRüstSummeNettoSoll = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.zephirLabel15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.dtSummeStartSoll = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
      this.tbRüstSummeSoll = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.zephirLabel10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.zephirLabel11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbBearbeitenSummeNettoSoll = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.zephirLabel12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.zephirLabel13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.zephirLabel14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.dtSummeEndeSoll = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
      this.tbBearbeitenSummeSoll = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.tbRüstSummeNetto = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.zephirLabel8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.dtSummeStart = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
      this.tbRüstSumme = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbBearbeitenSummeNetto = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.zephirLabel9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.dtSummeEnde = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
      this.tbBearbeitenSumme = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.labelÜberschreitet = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.lvNettoZeit = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
      this.chMonat = new System.Windows.Forms.ColumnHeader();
      this.chBrutto = new System.Windows.Forms.ColumnHeader();
      this.chNetto = new System.Windows.Forms.ColumnHeader();
      this.chManuell = new System.Windows.Forms.ColumnHeader();
      this.chIstTyp = new System.Windows.Forms.ColumnHeader();
      this.rbNettoEingeben = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
      this.rbNettoBerechnen = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
      this.tbNettoZeit = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.ucNettoZeit = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
      this.tbArt = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.lv = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
      this.chBeginn = new System.Windows.Forms.ColumnHeader();
      this.chEnde = new System.Windows.Forms.ColumnHeader();
      this.chDauer = new System.Windows.Forms.ColumnHeader();
      this.chArbeiter = new System.Windows.Forms.ColumnHeader();
      this.chTyp = new System.Windows.Forms.ColumnHeader();
      this.gbAuswahl = new System.Windows.Forms.GroupBox();
      this.zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.ucMitarbeiter = new PPS.Ressourcen.RessourcenPicker();
      this.cbLäuft = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
      this.dtStart = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
      this.tbDauer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.dtEnde = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
      this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.labelDefault = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.labelArbeitskraft = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.buttonPanel.SuspendLayout();
      this.groupBox.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.gbAuswahl.SuspendLayout();
      this.SuspendLayout();
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.Location = new System.Drawing.Point(677, 8);
      // 
      // buOK
      // 
      this.buOK.Location = new System.Drawing.Point(589, 8);
      // 
      // buttonPanel
      // 
      this.buttonPanel.Location = new System.Drawing.Point(0, 443);
      this.buttonPanel.Size = new System.Drawing.Size(763, 40);
      // 
      // groupBox
      // 
      this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox.Controls.Add(this.tbArtNum);
      this.groupBox.Controls.Add(this.zephirLabel2);
      this.groupBox.Controls.Add(this.groupBox3);
      this.groupBox.Controls.Add(this.groupBox1);
      this.groupBox.Controls.Add(this.groupBox2);
      this.groupBox.Controls.Add(this.tbArt);
      this.groupBox.Controls.Add(this.lv);
      this.groupBox.Controls.Add(this.gbAuswahl);
      this.groupBox.Location = new System.Drawing.Point(2, 0);
      this.groupBox.Name = "groupBox";
      this.groupBox.Size = new System.Drawing.Size(759, 439);
      this.groupBox.TabIndex = 1001;
      this.groupBox.TabStop = false;
      // 
      // tbArtNum
      // 
      this.tbArtNum.BackColor = System.Drawing.Color.Beige;
      this.tbArtNum.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbArtNum.Location = new System.Drawing.Point(580, 16);
      this.tbArtNum.Name = "tbArtNum";
      this.tbArtNum.Protected = true;
      this.tbArtNum.ReadOnly = true;
      this.tbArtNum.Size = new System.Drawing.Size(44, 21);
      this.tbArtNum.TabIndex = 1261;
      this.tbArtNum.TabStop = false;
      this.toolTip.SetToolTip(this.tbArtNum, "Fertigungsauftrag oder -angebot");
      // 
      // zephirLabel2
      // 
      this.zephirLabel2.AutoSize = true;
      this.zephirLabel2.Location = new System.Drawing.Point(532, 17);
      this.zephirLabel2.Name = "zephirLabel2";
      this.zephirLabel2.Size = new System.Drawing.Size(40, 15);
      this.zephirLabel2.TabIndex = 1260;
      this.zephirLabel2.Text = "Artikel";
      this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // groupBox3
      // 
      this.groupBox3.Controls.Add(this.tbRüstSummeNettoSoll);
      this.groupBox3.Controls.Add(this.zephirLabel15);
      this.groupBox3.Controls.Add(this.dtSummeStartSoll);
      this.groupBox3.Controls.Add(this.tbRüstSummeSoll);
      this.groupBox3.Controls.Add(this.zephirLabel10);
      this.groupBox3.Controls.Add(this.zephirLabel11);
      this.groupBox3.Controls.Add(this.tbBearbeitenSummeNettoSoll);
      this.groupBox3.Controls.Add(this.zephirLabel12);
      this.groupBox3.Controls.Add(this.zephirLabel13);
      this.groupBox3.Controls.Add(this.zephirLabel14);
      this.groupBox3.Controls.Add(this.dtSummeEndeSoll);
      this.groupBox3.Controls.Add(this.tbBearbeitenSummeSoll);
      this.groupBox3.Location = new System.Drawing.Point(528, 44);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size(224, 191);
      this.groupBox3.TabIndex = 1259;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "Sollzeit";
      // 
      // tbRüstSummeNettoSoll
      // 
      this.tbRüstSummeNettoSoll.BackColor = System.Drawing.Color.Beige;
      this.tbRüstSummeNettoSoll.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbRüstSummeNettoSoll.Location = new System.Drawing.Point(96, 103);
      this.tbRüstSummeNettoSoll.Name = "tbRüstSummeNettoSoll";
      this.tbRüstSummeNettoSoll.Protected = true;
      this.tbRüstSummeNettoSoll.ReadOnly = true;
      this.tbRüstSummeNettoSoll.Size = new System.Drawing.Size(120, 21);
      this.tbRüstSummeNettoSoll.TabIndex = 1251;
      this.tbRüstSummeNettoSoll.TabStop = false;
      this.toolTip.SetToolTip(this.tbRüstSummeNettoSoll, "Fertigungsauftrag oder -angebot");
      // 
      // zephirLabel15
      // 
      this.zephirLabel15.AutoSize = true;
      this.zephirLabel15.Location = new System.Drawing.Point(12, 104);
      this.zephirLabel15.Name = "zephirLabel15";
      this.zephirLabel15.Size = new System.Drawing.Size(49, 15);
      this.zephirLabel15.TabIndex = 1258;
      this.zephirLabel15.Text = "TS netto";
      this.zephirLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // dtSummeStartSoll
      // 
      this.dtSummeStartSoll.Algorithmus = 0;
      this.dtSummeStartSoll.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.dtSummeStartSoll.LeftAllign = false;
      this.dtSummeStartSoll.Location = new System.Drawing.Point(96, 19);
      this.dtSummeStartSoll.MaxDate = new System.DateTime(2999, 12, 31, 23, 59, 0, 0);
      this.dtSummeStartSoll.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.dtSummeStartSoll.Name = "dtSummeStartSoll";
      this.dtSummeStartSoll.Protected = true;
      this.dtSummeStartSoll.Size = new System.Drawing.Size(120, 24);
      this.dtSummeStartSoll.TabIndex = 1245;
      this.dtSummeStartSoll.TabStop = false;
      this.dtSummeStartSoll.TopAllign = false;
      // 
      // tbRüstSummeSoll
      // 
      this.tbRüstSummeSoll.BackColor = System.Drawing.Color.Beige;
      this.tbRüstSummeSoll.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbRüstSummeSoll.Location = new System.Drawing.Point(96, 75);
      this.tbRüstSummeSoll.Name = "tbRüstSummeSoll";
      this.tbRüstSummeSoll.Protected = true;
      this.tbRüstSummeSoll.ReadOnly = true;
      this.tbRüstSummeSoll.Size = new System.Drawing.Size(120, 21);
      this.tbRüstSummeSoll.TabIndex = 1250;
      this.tbRüstSummeSoll.TabStop = false;
      this.toolTip.SetToolTip(this.tbRüstSummeSoll, "Fertigungsauftrag oder -angebot");
      // 
      // zephirLabel10
      // 
      this.zephirLabel10.AutoSize = true;
      this.zephirLabel10.Location = new System.Drawing.Point(12, 20);
      this.zephirLabel10.Name = "zephirLabel10";
      this.zephirLabel10.Size = new System.Drawing.Size(46, 15);
      this.zephirLabel10.TabIndex = 1246;
      this.zephirLabel10.Text = "Beginn";
      this.zephirLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // zephirLabel11
      // 
      this.zephirLabel11.AutoSize = true;
      this.zephirLabel11.Location = new System.Drawing.Point(12, 76);
      this.zephirLabel11.Name = "zephirLabel11";
      this.zephirLabel11.Size = new System.Drawing.Size(53, 15);
      this.zephirLabel11.TabIndex = 1249;
      this.zephirLabel11.Text = "TS brutto";
      this.zephirLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbBearbeitenSummeNettoSoll
      // 
      this.tbBearbeitenSummeNettoSoll.BackColor = System.Drawing.Color.Beige;
      this.tbBearbeitenSummeNettoSoll.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbBearbeitenSummeNettoSoll.Location = new System.Drawing.Point(96, 159);
      this.tbBearbeitenSummeNettoSoll.Name = "tbBearbeitenSummeNettoSoll";
      this.tbBearbeitenSummeNettoSoll.Protected = true;
      this.tbBearbeitenSummeNettoSoll.ReadOnly = true;
      this.tbBearbeitenSummeNettoSoll.Size = new System.Drawing.Size(120, 21);
      this.tbBearbeitenSummeNettoSoll.TabIndex = 1257;
      this.tbBearbeitenSummeNettoSoll.TabStop = false;
      this.toolTip.SetToolTip(this.tbBearbeitenSummeNettoSoll, "Fertigungsauftrag oder -angebot");
      // 
      // zephirLabel12
      // 
      this.zephirLabel12.AutoSize = true;
      this.zephirLabel12.Location = new System.Drawing.Point(12, 132);
      this.zephirLabel12.Name = "zephirLabel12";
      this.zephirLabel12.Size = new System.Drawing.Size(56, 15);
      this.zephirLabel12.TabIndex = 1251;
      this.zephirLabel12.Text = "TP brutto";
      this.zephirLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // zephirLabel13
      // 
      this.zephirLabel13.AutoSize = true;
      this.zephirLabel13.Location = new System.Drawing.Point(12, 48);
      this.zephirLabel13.Name = "zephirLabel13";
      this.zephirLabel13.Size = new System.Drawing.Size(36, 15);
      this.zephirLabel13.TabIndex = 1248;
      this.zephirLabel13.Text = "Ende";
      this.zephirLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // zephirLabel14
      // 
      this.zephirLabel14.AutoSize = true;
      this.zephirLabel14.Location = new System.Drawing.Point(12, 160);
      this.zephirLabel14.Name = "zephirLabel14";
      this.zephirLabel14.Size = new System.Drawing.Size(52, 15);
      this.zephirLabel14.TabIndex = 1256;
      this.zephirLabel14.Text = "TP netto";
      this.zephirLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // dtSummeEndeSoll
      // 
      this.dtSummeEndeSoll.Algorithmus = 0;
      this.dtSummeEndeSoll.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.dtSummeEndeSoll.LeftAllign = false;
      this.dtSummeEndeSoll.Location = new System.Drawing.Point(96, 47);
      this.dtSummeEndeSoll.MaxDate = new System.DateTime(2999, 12, 31, 23, 59, 0, 0);
      this.dtSummeEndeSoll.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.dtSummeEndeSoll.Name = "dtSummeEndeSoll";
      this.dtSummeEndeSoll.Protected = true;
      this.dtSummeEndeSoll.Size = new System.Drawing.Size(120, 24);
      this.dtSummeEndeSoll.TabIndex = 1247;
      this.dtSummeEndeSoll.TabStop = false;
      this.dtSummeEndeSoll.TopAllign = false;
      // 
      // tbBearbeitenSummeSoll
      // 
      this.tbBearbeitenSummeSoll.BackColor = System.Drawing.Color.Beige;
      this.tbBearbeitenSummeSoll.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbBearbeitenSummeSoll.Location = new System.Drawing.Point(96, 131);
      this.tbBearbeitenSummeSoll.Name = "tbBearbeitenSummeSoll";
      this.tbBearbeitenSummeSoll.Protected = true;
      this.tbBearbeitenSummeSoll.ReadOnly = true;
      this.tbBearbeitenSummeSoll.Size = new System.Drawing.Size(120, 21);
      this.tbBearbeitenSummeSoll.TabIndex = 1252;
      this.tbBearbeitenSummeSoll.TabStop = false;
      this.toolTip.SetToolTip(this.tbBearbeitenSummeSoll, "Fertigungsauftrag oder -angebot");
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.tbRüstSummeNetto);
      this.groupBox1.Controls.Add(this.zephirLabel8);
      this.groupBox1.Controls.Add(this.dtSummeStart);
      this.groupBox1.Controls.Add(this.tbRüstSumme);
      this.groupBox1.Controls.Add(this.zephirLabel3);
      this.groupBox1.Controls.Add(this.zephirLabel4);
      this.groupBox1.Controls.Add(this.tbBearbeitenSummeNetto);
      this.groupBox1.Controls.Add(this.zephirLabel6);
      this.groupBox1.Controls.Add(this.zephirLabel5);
      this.groupBox1.Controls.Add(this.zephirLabel9);
      this.groupBox1.Controls.Add(this.dtSummeEnde);
      this.groupBox1.Controls.Add(this.tbBearbeitenSumme);
      this.groupBox1.Location = new System.Drawing.Point(528, 240);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(224, 191);
      this.groupBox1.TabIndex = 1258;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Istzeit";
      // 
      // tbRüstSummeNetto
      // 
      this.tbRüstSummeNetto.BackColor = System.Drawing.Color.Beige;
      this.tbRüstSummeNetto.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbRüstSummeNetto.Location = new System.Drawing.Point(96, 103);
      this.tbRüstSummeNetto.Name = "tbRüstSummeNetto";
      this.tbRüstSummeNetto.Protected = true;
      this.tbRüstSummeNetto.ReadOnly = true;
      this.tbRüstSummeNetto.Size = new System.Drawing.Size(120, 21);
      this.tbRüstSummeNetto.TabIndex = 1251;
      this.tbRüstSummeNetto.TabStop = false;
      this.toolTip.SetToolTip(this.tbRüstSummeNetto, "Fertigungsauftrag oder -angebot");
      // 
      // zephirLabel8
      // 
      this.zephirLabel8.AutoSize = true;
      this.zephirLabel8.Location = new System.Drawing.Point(12, 104);
      this.zephirLabel8.Name = "zephirLabel8";
      this.zephirLabel8.Size = new System.Drawing.Size(49, 15);
      this.zephirLabel8.TabIndex = 1258;
      this.zephirLabel8.Text = "TS netto";
      this.zephirLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // dtSummeStart
      // 
      this.dtSummeStart.Algorithmus = 0;
      this.dtSummeStart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.dtSummeStart.LeftAllign = false;
      this.dtSummeStart.Location = new System.Drawing.Point(96, 19);
      this.dtSummeStart.MaxDate = new System.DateTime(2999, 12, 31, 23, 59, 0, 0);
      this.dtSummeStart.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.dtSummeStart.Name = "dtSummeStart";
      this.dtSummeStart.Protected = true;
      this.dtSummeStart.Size = new System.Drawing.Size(120, 24);
      this.dtSummeStart.TabIndex = 1245;
      this.dtSummeStart.TabStop = false;
      this.dtSummeStart.TopAllign = false;
      // 
      // tbRüstSumme
      // 
      this.tbRüstSumme.BackColor = System.Drawing.Color.Beige;
      this.tbRüstSumme.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbRüstSumme.Location = new System.Drawing.Point(96, 75);
      this.tbRüstSumme.Name = "tbRüstSumme";
      this.tbRüstSumme.Protected = true;
      this.tbRüstSumme.ReadOnly = true;
      this.tbRüstSumme.Size = new System.Drawing.Size(120, 21);
      this.tbRüstSumme.TabIndex = 1250;
      this.tbRüstSumme.TabStop = false;
      this.toolTip.SetToolTip(this.tbRüstSumme, "Fertigungsauftrag oder -angebot");
      // 
      // zephirLabel3
      // 
      this.zephirLabel3.AutoSize = true;
      this.zephirLabel3.Location = new System.Drawing.Point(12, 20);
      this.zephirLabel3.Name = "zephirLabel3";
      this.zephirLabel3.Size = new System.Drawing.Size(46, 15);
      this.zephirLabel3.TabIndex = 1246;
      this.zephirLabel3.Text = "Beginn";
      this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // zephirLabel4
      // 
      this.zephirLabel4.AutoSize = true;
      this.zephirLabel4.Location = new System.Drawing.Point(12, 76);
      this.zephirLabel4.Name = "zephirLabel4";
      this.zephirLabel4.Size = new System.Drawing.Size(53, 15);
      this.zephirLabel4.TabIndex = 1249;
      this.zephirLabel4.Text = "TS brutto";
      this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbBearbeitenSummeNetto
      // 
      this.tbBearbeitenSummeNetto.BackColor = System.Drawing.Color.Beige;
      this.tbBearbeitenSummeNetto.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbBearbeitenSummeNetto.Location = new System.Drawing.Point(96, 159);
      this.tbBearbeitenSummeNetto.Name = "tbBearbeitenSummeNetto";
      this.tbBearbeitenSummeNetto.Protected = true;
      this.tbBearbeitenSummeNetto.ReadOnly = true;
      this.tbBearbeitenSummeNetto.Size = new System.Drawing.Size(120, 21);
      this.tbBearbeitenSummeNetto.TabIndex = 1257;
      this.tbBearbeitenSummeNetto.TabStop = false;
      this.toolTip.SetToolTip(this.tbBearbeitenSummeNetto, "Fertigungsauftrag oder -angebot");
      // 
      // zephirLabel6
      // 
      this.zephirLabel6.AutoSize = true;
      this.zephirLabel6.Location = new System.Drawing.Point(12, 132);
      this.zephirLabel6.Name = "zephirLabel6";
      this.zephirLabel6.Size = new System.Drawing.Size(59, 15);
      this.zephirLabel6.TabIndex = 1251;
      this.zephirLabel6.Text = "TP brutto";
      this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // zephirLabel5
      // 
      this.zephirLabel5.AutoSize = true;
      this.zephirLabel5.Location = new System.Drawing.Point(12, 48);
      this.zephirLabel5.Name = "zephirLabel5";
      this.zephirLabel5.Size = new System.Drawing.Size(36, 15);
      this.zephirLabel5.TabIndex = 1248;
      this.zephirLabel5.Text = "Ende";
      this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // zephirLabel9
      // 
      this.zephirLabel9.AutoSize = true;
      this.zephirLabel9.Location = new System.Drawing.Point(12, 160);
      this.zephirLabel9.Name = "zephirLabel9";
      this.zephirLabel9.Size = new System.Drawing.Size(52, 15);
      this.zephirLabel9.TabIndex = 1256;
      this.zephirLabel9.Text = "TP netto";
      this.zephirLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // dtSummeEnde
      // 
      this.dtSummeEnde.Algorithmus = 0;
      this.dtSummeEnde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.dtSummeEnde.LeftAllign = false;
      this.dtSummeEnde.Location = new System.Drawing.Point(96, 47);
      this.dtSummeEnde.MaxDate = new System.DateTime(2999, 12, 31, 23, 59, 0, 0);
      this.dtSummeEnde.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.dtSummeEnde.Name = "dtSummeEnde";
      this.dtSummeEnde.Protected = true;
      this.dtSummeEnde.Size = new System.Drawing.Size(120, 24);
      this.dtSummeEnde.TabIndex = 1247;
      this.dtSummeEnde.TabStop = false;
      this.dtSummeEnde.TopAllign = false;
      // 
      // tbBearbeitenSumme
      // 
      this.tbBearbeitenSumme.BackColor = System.Drawing.Color.Beige;
      this.tbBearbeitenSumme.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbBearbeitenSumme.Location = new System.Drawing.Point(96, 131);
      this.tbBearbeitenSumme.Name = "tbBearbeitenSumme";
      this.tbBearbeitenSumme.Protected = true;
      this.tbBearbeitenSumme.ReadOnly = true;
      this.tbBearbeitenSumme.Size = new System.Drawing.Size(120, 21);
      this.tbBearbeitenSumme.TabIndex = 1252;
      this.tbBearbeitenSumme.TabStop = false;
      this.toolTip.SetToolTip(this.tbBearbeitenSumme, "Fertigungsauftrag oder -angebot");
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.labelÜberschreitet);
      this.groupBox2.Controls.Add(this.lvNettoZeit);
      this.groupBox2.Controls.Add(this.rbNettoEingeben);
      this.groupBox2.Controls.Add(this.rbNettoBerechnen);
      this.groupBox2.Controls.Add(this.tbNettoZeit);
      this.groupBox2.Controls.Add(this.ucNettoZeit);
      this.groupBox2.Location = new System.Drawing.Point(8, 255);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(516, 176);
      this.groupBox2.TabIndex = 9;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Nettozeit nach Monaten";
      // 
      // labelÜberschreitet
      // 
      this.labelÜberschreitet.AutoSize = true;
      this.labelÜberschreitet.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelÜberschreitet.ForeColor = System.Drawing.Color.Red;
      this.labelÜberschreitet.Location = new System.Drawing.Point(220, 43);
      this.labelÜberschreitet.Name = "labelÜberschreitet";
      this.labelÜberschreitet.Size = new System.Drawing.Size(198, 15);
      this.labelÜberschreitet.TabIndex = 1267;
      this.labelÜberschreitet.Text = "Nettozeit überschreitet Bruttozeit.";
      this.labelÜberschreitet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.labelÜberschreitet.Visible = false;
      // 
      // lvNettoZeit
      // 
      this.lvNettoZeit.AllowColumnReorder = true;
      this.lvNettoZeit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)));
      this.lvNettoZeit.BackColor = System.Drawing.SystemColors.Window;
      this.lvNettoZeit.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMonat,
            this.chBrutto,
            this.chNetto,
            this.chManuell,
            this.chIstTyp});
      this.lvNettoZeit.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvNettoZeit.FullRowSelect = true;
      this.lvNettoZeit.GridLines = true;
      this.lvNettoZeit.HideSelection = false;
      this.lvNettoZeit.Location = new System.Drawing.Point(8, 64);
      this.lvNettoZeit.Name = "lvNettoZeit";
      this.lvNettoZeit.Protected = false;
      this.lvNettoZeit.Size = new System.Drawing.Size(500, 104);
      this.lvNettoZeit.SpalteAnpassen = true;
      this.lvNettoZeit.SpaltenGeschützt = new int[5];
      this.lvNettoZeit.TabIndex = 13;
      this.lvNettoZeit.UseCompatibleStateImageBehavior = false;
      this.lvNettoZeit.View = System.Windows.Forms.View.Details;
      this.lvNettoZeit.SelectedIndexChanged += new System.EventHandler(this.lvNettoZeit_SelectedIndexChanged);
      // 
      // chMonat
      // 
      this.chMonat.Text = "Monat";
      this.chMonat.Width = 90;
      // 
      // chBrutto
      // 
      this.chBrutto.Text = "Bruttozeit";
      this.chBrutto.Width = 109;
      // 
      // chNetto
      // 
      this.chNetto.Text = "Nettozeit";
      this.chNetto.Width = 122;
      // 
      // chManuell
      // 
      this.chManuell.Text = "Art";
      this.chManuell.Width = 90;
      // 
      // chIstTyp
      // 
      this.chIstTyp.Text = "Typ";
      // 
      // rbNettoEingeben
      // 
      this.rbNettoEingeben.AutoSize = true;
      this.rbNettoEingeben.Location = new System.Drawing.Point(8, 40);
      this.rbNettoEingeben.Name = "rbNettoEingeben";
      this.rbNettoEingeben.Protected = true;
      this.rbNettoEingeben.Size = new System.Drawing.Size(175, 19);
      this.rbNettoEingeben.TabIndex = 11;
      this.rbNettoEingeben.Text = "Nettozeit manuell eingeben";
      this.rbNettoEingeben.UseVisualStyleBackColor = true;
      this.rbNettoEingeben.CheckedChanged += new System.EventHandler(this.rbNettoEingeben_CheckedChanged);
      // 
      // rbNettoBerechnen
      // 
      this.rbNettoBerechnen.AutoSize = true;
      this.rbNettoBerechnen.Checked = true;
      this.rbNettoBerechnen.Location = new System.Drawing.Point(8, 20);
      this.rbNettoBerechnen.Name = "rbNettoBerechnen";
      this.rbNettoBerechnen.Protected = true;
      this.rbNettoBerechnen.Size = new System.Drawing.Size(138, 19);
      this.rbNettoBerechnen.TabIndex = 10;
      this.rbNettoBerechnen.TabStop = true;
      this.rbNettoBerechnen.Text = "Nettozeit abschätzen";
      this.rbNettoBerechnen.UseVisualStyleBackColor = true;
      this.rbNettoBerechnen.CheckedChanged += new System.EventHandler(this.rbNettoBerechnen_CheckedChanged);
      // 
      // tbNettoZeit
      // 
      this.tbNettoZeit.BackColor = System.Drawing.Color.Beige;
      this.tbNettoZeit.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbNettoZeit.Location = new System.Drawing.Point(356, 16);
      this.tbNettoZeit.Name = "tbNettoZeit";
      this.tbNettoZeit.Protected = true;
      this.tbNettoZeit.ReadOnly = true;
      this.tbNettoZeit.Size = new System.Drawing.Size(152, 21);
      this.tbNettoZeit.TabIndex = 1259;
      this.tbNettoZeit.TabStop = false;
      this.toolTip.SetToolTip(this.tbNettoZeit, "Fertigungsauftrag oder -angebot");
      // 
      // ucNettoZeit
      // 
      this.ucNettoZeit.ComboboxProtected = true;
      this.ucNettoZeit.EinheitenListe = null;
      this.ucNettoZeit.Location = new System.Drawing.Point(220, 15);
      this.ucNettoZeit.Name = "ucNettoZeit";
      this.ucNettoZeit.Protected = true;
      this.ucNettoZeit.Size = new System.Drawing.Size(136, 24);
      this.ucNettoZeit.TabIndex = 12;
      this.ucNettoZeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
      this.ucNettoZeit.TextboxProtected = true;
      this.ucNettoZeit.TextboxProtectedSperre = false;
      this.ucNettoZeit.Leave += new System.EventHandler(this.ucNettoZeit_Leave);
      // 
      // tbArt
      // 
      this.tbArt.BackColor = System.Drawing.Color.Beige;
      this.tbArt.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbArt.Location = new System.Drawing.Point(624, 16);
      this.tbArt.Name = "tbArt";
      this.tbArt.Protected = true;
      this.tbArt.ReadOnly = true;
      this.tbArt.Size = new System.Drawing.Size(128, 21);
      this.tbArt.TabIndex = 1255;
      this.tbArt.TabStop = false;
      this.toolTip.SetToolTip(this.tbArt, "Fertigungsauftrag oder -angebot");
      // 
      // lv
      // 
      this.lv.AllowColumnReorder = true;
      this.lv.BackColor = System.Drawing.SystemColors.Window;
      this.lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBeginn,
            this.chEnde,
            this.chDauer,
            this.chArbeiter,
            this.chTyp});
      this.lv.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lv.FullRowSelect = true;
      this.lv.GridLines = true;
      this.lv.HideSelection = false;
      this.lv.Location = new System.Drawing.Point(8, 16);
      this.lv.Name = "lv";
      this.lv.Protected = false;
      this.lv.Size = new System.Drawing.Size(516, 143);
      this.lv.SpalteAnpassen = true;
      this.lv.SpaltenGeschützt = new int[5];
      this.lv.TabIndex = 1;
      this.lv.UseCompatibleStateImageBehavior = false;
      this.lv.View = System.Windows.Forms.View.Details;
      this.lv.SelectedIndexChanged += new System.EventHandler(this.lv_SelectedIndexChanged);
      // 
      // chBeginn
      // 
      this.chBeginn.Text = "Beginn";
      this.chBeginn.Width = 115;
      // 
      // chEnde
      // 
      this.chEnde.Text = "Ende";
      this.chEnde.Width = 116;
      // 
      // chDauer
      // 
      this.chDauer.Text = "Dauer";
      this.chDauer.Width = 113;
      // 
      // chArbeiter
      // 
      this.chArbeiter.Text = "Arbeitskraft";
      this.chArbeiter.Width = 129;
      // 
      // chTyp
      // 
      this.chTyp.Text = "Typ";
      this.chTyp.Width = 100;
      // 
      // gbAuswahl
      // 
      this.gbAuswahl.Controls.Add(this.zephirLabel7);
      this.gbAuswahl.Controls.Add(this.ucMitarbeiter);
      this.gbAuswahl.Controls.Add(this.cbLäuft);
      this.gbAuswahl.Controls.Add(this.dtStart);
      this.gbAuswahl.Controls.Add(this.tbDauer);
      this.gbAuswahl.Controls.Add(this.label1);
      this.gbAuswahl.Controls.Add(this.zephirLabel1);
      this.gbAuswahl.Controls.Add(this.dtEnde);
      this.gbAuswahl.Controls.Add(this.label2);
      this.gbAuswahl.Location = new System.Drawing.Point(8, 159);
      this.gbAuswahl.Name = "gbAuswahl";
      this.gbAuswahl.Size = new System.Drawing.Size(516, 96);
      this.gbAuswahl.TabIndex = 2;
      this.gbAuswahl.TabStop = false;
      this.gbAuswahl.Text = "ausgewählter Eintrag";
      // 
      // zephirLabel7
      // 
      this.zephirLabel7.AutoSize = true;
      this.zephirLabel7.Location = new System.Drawing.Point(8, 69);
      this.zephirLabel7.Name = "zephirLabel7";
      this.zephirLabel7.Size = new System.Drawing.Size(68, 15);
      this.zephirLabel7.TabIndex = 1253;
      this.zephirLabel7.Text = "Arbeitskraft";
      this.zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ucMitarbeiter
      // 
      this.ucMitarbeiter.Location = new System.Drawing.Point(92, 68);
      this.ucMitarbeiter.Name = "ucMitarbeiter";
      this.ucMitarbeiter.Protected = true;
      this.ucMitarbeiter.Ressource = null;
      this.ucMitarbeiter.RessourcenNummer = "";
      this.ucMitarbeiter.Size = new System.Drawing.Size(416, 22);
      this.ucMitarbeiter.TabIndex = 5;
      this.ucMitarbeiter.TabStop = false;
      this.ucMitarbeiter.AuswahlGeändert += new System.EventHandler(this.ucMitarbeiter_AuswahlGeändert);
      // 
      // cbLäuft
      // 
      this.cbLäuft.AutoSize = true;
      this.cbLäuft.Location = new System.Drawing.Point(360, 46);
      this.cbLäuft.Name = "cbLäuft";
      this.cbLäuft.Protected = true;
      this.cbLäuft.Size = new System.Drawing.Size(128, 19);
      this.cbLäuft.TabIndex = 7;
      this.cbLäuft.TabStop = false;
      this.cbLäuft.Text = "Zeiterfassung läuft";
      this.cbLäuft.UseVisualStyleBackColor = true;
      this.cbLäuft.CheckedChanged += new System.EventHandler(this.cbLäuft_CheckedChanged);
      // 
      // dtStart
      // 
      this.dtStart.Algorithmus = 0;
      this.dtStart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.dtStart.LeftAllign = false;
      this.dtStart.Location = new System.Drawing.Point(92, 20);
      this.dtStart.MaxDate = new System.DateTime(2999, 12, 31, 23, 59, 0, 0);
      this.dtStart.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.dtStart.Name = "dtStart";
      this.dtStart.Protected = true;
      this.dtStart.Size = new System.Drawing.Size(120, 24);
      this.dtStart.TabIndex = 3;
      this.dtStart.TabStop = false;
      this.dtStart.TopAllign = false;
      this.dtStart.Leave += new System.EventHandler(this.dtStart_Leave);
      // 
      // tbDauer
      // 
      this.tbDauer.BackColor = System.Drawing.Color.Beige;
      this.tbDauer.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbDauer.Location = new System.Drawing.Point(360, 20);
      this.tbDauer.Name = "tbDauer";
      this.tbDauer.Protected = true;
      this.tbDauer.ReadOnly = true;
      this.tbDauer.Size = new System.Drawing.Size(148, 21);
      this.tbDauer.TabIndex = 6;
      this.tbDauer.TabStop = false;
      this.toolTip.SetToolTip(this.tbDauer, "Fertigungsauftrag oder -angebot");
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(8, 21);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(46, 15);
      this.label1.TabIndex = 1246;
      this.label1.Text = "Beginn";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // zephirLabel1
      // 
      this.zephirLabel1.AutoSize = true;
      this.zephirLabel1.Location = new System.Drawing.Point(300, 21);
      this.zephirLabel1.Name = "zephirLabel1";
      this.zephirLabel1.Size = new System.Drawing.Size(41, 15);
      this.zephirLabel1.TabIndex = 1249;
      this.zephirLabel1.Text = "Dauer";
      this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // dtEnde
      // 
      this.dtEnde.Algorithmus = 0;
      this.dtEnde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.dtEnde.LeftAllign = false;
      this.dtEnde.Location = new System.Drawing.Point(92, 44);
      this.dtEnde.MaxDate = new System.DateTime(2999, 12, 31, 23, 59, 0, 0);
      this.dtEnde.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.dtEnde.Name = "dtEnde";
      this.dtEnde.Protected = true;
      this.dtEnde.Size = new System.Drawing.Size(120, 24);
      this.dtEnde.TabIndex = 4;
      this.dtEnde.TabStop = false;
      this.dtEnde.TopAllign = false;
      this.dtEnde.Leave += new System.EventHandler(this.dtEnde_Leave);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(8, 45);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(36, 15);
      this.label2.TabIndex = 1248;
      this.label2.Text = "Ende";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // labelDefault
      // 
      this.labelDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.labelDefault.AutoSize = true;
      this.labelDefault.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelDefault.Location = new System.Drawing.Point(8, 453);
      this.labelDefault.Name = "labelDefault";
      this.labelDefault.Size = new System.Drawing.Size(407, 15);
      this.labelDefault.TabIndex = 1251;
      this.labelDefault.Text = "Korrekturen wirken sich nicht auf schon getätigte BDE-Meldungen aus.";
      this.labelDefault.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // labelArbeitskraft
      // 
      this.labelArbeitskraft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.labelArbeitskraft.AutoSize = true;
      this.labelArbeitskraft.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelArbeitskraft.ForeColor = System.Drawing.Color.Red;
      this.labelArbeitskraft.Location = new System.Drawing.Point(8, 453);
      this.labelArbeitskraft.Name = "labelArbeitskraft";
      this.labelArbeitskraft.Size = new System.Drawing.Size(343, 15);
      this.labelArbeitskraft.TabIndex = 1254;
      this.labelArbeitskraft.Text = "Noch nicht allen Einträgen ist eine Arbeitskraft zugewiesen.";
      this.labelArbeitskraft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.labelArbeitskraft.Visible = false;
      // 
      // LeitstandEFZeiterfassungDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(763, 483);
      this.Controls.Add(this.labelDefault);
      this.Controls.Add(this.labelArbeitskraft);
      this.Controls.Add(this.groupBox);
      this.Name = "LeitstandEFZeiterfassungDialog";
      this.Text = "Zeiterfassung für";
      this.Controls.SetChildIndex(this.buttonPanel, 0);
      this.Controls.SetChildIndex(this.groupBox, 0);
      this.Controls.SetChildIndex(this.labelArbeitskraft, 0);
      this.Controls.SetChildIndex(this.labelDefault, 0);
      this.buttonPanel.ResumeLayout(false);
      this.groupBox.ResumeLayout(false);
      this.groupBox.PerformLayout();
      this.groupBox3.ResumeLayout(false);
      this.groupBox3.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.gbAuswahl.ResumeLayout(false);
      this.gbAuswahl.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    
		#endregion
  }
}
