/*
 * Shows the positions of a Kommissionierliste as rows, edits each row's delivery quantity, checks
 * whether the chosen positions may be turned into delivery documents, and creates those documents.
 * KommissionierlisteFüllen must run first: it sets aktKommissionierliste and stores each
 * KommissionierlistenPosition in its row's Tag, which nearly every other method reads back.
 * Activating a row opens either an object dialog or a single DecimalTextBox laid over the
 * Liefermenge cell, and DtbLiefermengeValidieren writes the typed value back to the position. The
 * check methods and the two transfer methods reset and then add to überführungsMeldungen, color
 * failing rows, and raise MeldungAnzeigen so a host can show the collected text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using CallaTia;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege.Base;
using WaWi.Belege.Verkauf;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Verträge;
using WaWi.Belege.Serials;
using WaWi.Geschäftspartner;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WaWi.Belege.Kommissionierlisten
{
  using Artikel = WaWi.Artikel.Artikelstamm.Artikel;

  /// <summary>
  /// A ZephirListView in details view whose rows each carry a KommissionierlistenPosition in Tag.
  /// The row color shows state: light green for checked positions, salmon for positions that failed
  /// a check, and the window color otherwise.
  /// </summary>
  public class KommissionierListView: ZephirListView
  {
    #region Konstruktor

    /// <summary>
    /// Init only runs when a user is logged in. Without one, the columns, edit box, context menu
    /// entries, einrichtung and dbConn are never set up, so the members that use them need a
    /// current user when the control is constructed.
    /// </summary>
    public KommissionierListView()
    {
      if (User.Current == null)
        return;
      Init();
    }

    #endregion
    
    #region  Membervariablen

    /// <summary>
    /// The column headers are built in SpaltenFestlegen. Their Index values, which follow the order
    /// of the AddRange call, address the matching SubItems in every row.
    /// </summary>
    ColumnHeader chArtikelNr;
    ColumnHeader chAuftragsNr;
    ColumnHeader chBedarf;
    ColumnHeader chBelegNr2;
    ColumnHeader chBereitsGeliefert;
    ColumnHeader chBezeichnung;
    ColumnHeader chEinheit;
    ColumnHeader chKundenNr;
    ColumnHeader chLiefermenge;
    ColumnHeader chRestbedarf;
    ColumnHeader chSachNrBesteller;
    ColumnHeader chTermin;
    ColumnHeader chWerk;
    /// <summary>
    /// Settings object loaded in Init; MengenangabenNKS gives the number of decimals used to format
    /// every quantity shown here.
    /// </summary>
    internal ZephirEinrichtung einrichtung;
    /// <summary>
    /// Set only by KommissionierlisteFüllen. KommissionierlisteÜberprüfen and the two transfer
    /// methods return early while it is null; the lookup and coloring helpers assume it is set.
    /// </summary>
    Kommissionierliste aktKommissionierliste;
    BelegController belegController;
    /// <summary>
    /// One edit box shared by all rows: shown over the Liefermenge cell of the activated row,
    /// hidden again after validation.
    /// </summary>
    DecimalTextBox dtbLiefermenge;
    private MenuItem miArtikel;
    private MenuItem miBeleg;
    private MenuItem miSeparator;
    /// <summary>
    /// Fully opaque light green (ARGB 255,128,255,128) for checked rows; ItemErrorColor marks rows
    /// that failed a check.
    /// </summary>
    Color ItemCheckColor = Color.FromArgb(255, 128, 255, 128);
    Color ItemErrorColor = Color.LightSalmon;
    bool enableTextBox = true;

    /// <summary>
    /// Index of the row whose Liefermenge is being edited, set in OnItemActivate; -1 means no edit
    /// has started yet.
    /// </summary>
    int lastSelectedIndex = -1;

    /// <summary>
    /// Becomes true only after every document in a transfer loop has been created, and is reset to
    /// false at the start of each transfer.
    /// </summary>
    bool überführungErfolgreich;
    /// <summary>
    /// Message text from the latest check or transfer. Each entry ends with a line break, and each
    /// run clears it first, so it only holds the messages of that run.
    /// </summary>
    string überführungsMeldungen;

    #endregion

    #region  Propertys

    /// <summary>
    /// Liste der geprüften Einträge
    /// </summary>
    public List<ListViewItem> CheckedItems
    {
      // Builds a new list on every call from the position objects' IsChecked flags rather than the
      // ListView check boxes; rows whose Tag is not a position are skipped.
      get
      {
        List<ListViewItem> lstRet = new List<ListViewItem>();
        foreach (ListViewItem it in Items)
        {
          if (!(ItemIstKommissionierlistenPosition(it)))
            continue;
          if (((KommissionierlistenPosition)it.Tag).IsChecked)
            lstRet.Add(it);
        }
        return lstRet;
      }
    }

    public bool EnableTextBox
    {
      get
      {
        return enableTextBox;
      }
      set
      {
        enableTextBox = value;
      }
    }

    /// <summary>
    /// Read by callers after PositionenInNeuenLSÜberführen or PositionenInNeuenRSÜberführen to
    /// learn whether every document was created.
    /// </summary>
    public bool ÜberführungErfolgreich => überführungErfolgreich;

    /// <summary>
    /// Text collected by the last check, edit or transfer, with entries separated by CRLF; hosts
    /// typically read it when MeldungAnzeigen fires.
    /// </summary>
    public string ÜberführungsMeldungen => überführungsMeldungen;
    #endregion

    #region  Events

    /// <summary>
    /// Wird ausgelöst, wenn ein Eintrag geprüft wurde.
    /// </summary>
    public event ItemCheckedEventHandler ItemChecked;

    /// <summary>
    /// Wird ausgelöst, wenn Überführungsmeldungen angezeigt werden sollen.
    /// </summary>
    public event EventHandler MeldungAnzeigen;

    #endregion

    /// <summary>
    /// Fehlermeldung der letzten Überführung
    /// </summary>
    public string Fehler = "";

    #region  Dialogfenstermethoden

    /// <summary>
    /// Returns false for a null article, or for an article with ID above 1 whose BasisArtikel has
    /// ArtikelSperreVK set. IDs of 0 or 1 skip the lock test, so an article with ID 1 always
    /// passes.
    /// </summary>
    bool ArtikelsperreÜberprüfen(Artikel Artikel)
    {
      if (Artikel is null)
      {
        return false;
      }

      if (Artikel.ID > 1)
      {
        if (Artikel.BasisArtikel.ArtikelSperreVK)
        {
          return(false);
        }
      }

      return(true);
    }

    /// <summary>
    /// Finds the row holding Pos, paints it green when the position is checked or resets it to the
    /// window color otherwise, then raises ItemChecked for that row. Nothing happens when Pos is
    /// null or has no row.
    /// </summary>
    void CheckItem(KommissionierlistenPosition Pos)
    {
      if (Pos == null)
        return;
      ListViewItem Lvi = FindByTag(Pos);
      if (Lvi == null)
        return;
      if (Pos.IsChecked)
        Lvi.BackColor = ItemCheckColor;
      else
        Lvi.BackColor = SystemColors.Window;
      if (ItemChecked != null)
      {
        ItemCheckedEventArgs e = new ItemCheckedEventArgs(Lvi);
        ItemChecked(this, e);
      }
    }

    /// <summary>
    /// Takes the value typed into dtbLiefermenge for the row at lastSelectedIndex. On acceptance it
    /// stores the value on the position and closes the box; on rejection it keeps the box focused
    /// and marks the row. Every path returns false or throws, so the Validating handler never
    /// cancels the focus change, and rejection is signalled by refocusing instead.
    /// </summary>
    private bool DtbLiefermengeValidieren()
    {
      bool liefermengeKleiner;
      bool liefermengeGroesser;

      // Leaves without doing anything when no edit was started, when the stored index is past the
      // end of a refilled list, or when no row is selected.
      if (lastSelectedIndex == -1 || lastSelectedIndex >= Items.Count || !ItemAusgewählt())
        return false;

      überführungsMeldungen = "";

      ListViewItem Lvi = Items[lastSelectedIndex];
      if (!(ItemIstKommissionierlistenPosition(Lvi)))
        return false;

      KommissionierlistenPosition Pos = (KommissionierlistenPosition)Lvi.Tag;
      // Both bounds are computed before any message is shown. For example, with MinValue 0 and
      // Restbedarf 5, an entry of -1 sets liefermengeKleiner and an entry of 7 sets
      // liefermengeGroesser.
      liefermengeKleiner = dtbLiefermenge.Value < dtbLiefermenge.MinValue;
      liefermengeGroesser = dtbLiefermenge.Value > Pos.Restbedarf;
      try
      {
        bool liefermengeÜbernehmbar = true;
        string message = "";

        // The customer test applies only when the list holds exactly one customer ID and this
        // position belongs to a different customer. Because of the else-if chain, only the first
        // failing rule gives a message and a reset value.
        if (Pos != null
          && Pos.Kommissionierliste.KundenIdList.Count == 1
          && Pos.KundenID != Pos.Kommissionierliste.KundenIdList[0])
        {
          message = Sprachtools.Translate("Es kann kein Lieferschein für mehrere Kunden erstellt werden. Bitte erstellen Sie für jeden Kunden einen eigenen Lieferschein."); // übersetzt
          MessageBox.Show(this, message, Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          dtbLiefermenge.Value = dtbLiefermenge.MinValue;
          liefermengeÜbernehmbar = false;
        }
        else if (liefermengeKleiner)
        {
          message = Sprachtools.Translate("Die Liefermenge darf nicht kleiner sein als {0}.", dtbLiefermenge.MinValue); // übersetzt
          MessageBox.Show(this, message, Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          dtbLiefermenge.Value = dtbLiefermenge.MinValue;
          liefermengeÜbernehmbar = false;
        }
        else if (liefermengeGroesser)
        {
          message = Sprachtools.Translate("Die Liefermenge darf für diese Position nicht größer sein als ihr Restbedarf."); // übersetzt
          MessageBox.Show(this, message, Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          // An entry above the remaining need is reset to Restbedarf, while the two earlier rules
          // reset it to MinValue.
          dtbLiefermenge.Value = Pos.Restbedarf;
          liefermengeÜbernehmbar = false;
        }

        // The value is written to the position before the form-level check runs, because
        // KommissionierlisteFormular.KommissionierlistePrüfen checks the list including this new
        // quantity. If that check fails, the entry is rejected with no message of its own.
        if (liefermengeÜbernehmbar)
        {
          //  Menge der entsprechenden Kommissionierlistenposition setzen
          ((KommissionierlistenPosition)Lvi.Tag).Liefermenge = dtbLiefermenge.Value;

          if (Parent is not null)
          {
            // The form check only runs when the control's grandparent is a
            // KommissionierlisteFormular; in any other host the entry is accepted once the three
            // local rules pass.
            if (Parent.Parent is not null)
            {
              if (Parent.Parent is KommissionierlisteFormular)
                liefermengeÜbernehmbar = ((KommissionierlisteFormular)Parent.Parent).KommissionierlistePrüfen(false);
            }
          }
        }
        // Acceptance replaces the position's message builder with an empty one, so older messages
        // for this position are dropped.
        if (liefermengeÜbernehmbar)
        {
          // Eine neue StringBuilder.
          Pos.ÜberführungsMeldungen = new();

          // Formats with the "n" specifier and the configured decimals; with MengenangabenNKS 2, a
          // value of 3.5 shows as 3.50 using the current culture's separators.
          Lvi.SubItems[chLiefermenge.Index].Text = dtbLiefermenge.Value.ToString("n" + einrichtung.MengenangabenNKS.ToString());
          dtbLiefermenge.Hide();
          Refresh();
          // Selects the edited row again and repaints its color through CheckItem before focus
          // goes back to the list.
          Items[lastSelectedIndex].Selected = true;
          CheckItem(Pos);
          Focus();
          return false;
        }
        else
        {
          // Rejection sets the position's Liefermenge to 0 and selects the text in the box, so the
          // user can overwrite it straight away.
          Pos.Liefermenge = 0;
          dtbLiefermenge.SelectAll();
          dtbLiefermenge.Focus();
          Items[lastSelectedIndex].Selected = true;
          ItemsEinfärbenPosition(ItemErrorColor, Pos);

          // Only a rule from this method sets message. A rejection by the form check leaves the
          // position's earlier messages in place, but MeldungAnzeigen is still raised.
          if (!string.IsNullOrEmpty(message))
          {
            überführungsMeldungen = message;

            Pos.ÜberführungsMeldungen.Clear();
            Pos.ÜberführungsMeldungen.AppendLine(message);
          }

          MeldungAnzeigen?.Invoke(this, null);

          return false;
        }
      }
      catch (ZephirIllegalOperationException ex)
      {
        // Puts the box back to the quantity shown in the cell, or 0 if that text does not parse.
        // It then rethrows with the exception's full ToString text appended to the translated
        // prefix.
        dtbLiefermenge.Value = decimal.TryParse(Items[lastSelectedIndex].SubItems[chLiefermenge.Index].Text, out decimal value) ? value : 0;
        dtbLiefermenge.SelectAll();
        dtbLiefermenge.Focus();

        throw new ZephirIllegalOperationException(Sprachtools.Translate("Unerlaubter Vorgang :\n\n") + ex);
      }
      catch (ApplicationException ex)
      {
        // Other application errors are shown at once and added to überführungsMeldungen; the
        // method then returns without rethrowing.
        string sMessage = "";

        BelegBase beleg = (BelegBase)Pos.Artikelposition.Beleg;
        sMessage = ex.Message;

        MessageBox.Show(this, sMessage, Sprachtools.Translate("Fehler beim Bearbeiten des Belegs."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        sMessage += "\r\n";
        überführungsMeldungen += sMessage;

        if(MeldungAnzeigen != null)
        {
          MeldungAnzeigen.Invoke(this, null);
        }

        return false;
      }
    }

    /// <summary>
    /// Copies the position's values into the row's SubItems by column index, so the row must
    /// already have one SubItem per column, as KommissionierlisteFüllen provides. It also stores
    /// Pos in Tag, the link that every lookup in this class relies on.
    /// </summary>
    void FülleListviewItem(ListViewItem Lvi, KommissionierlistenPosition Pos)
    {
      if (Lvi == null || Pos == null)
        return;

      int anzNKS = einrichtung.MengenangabenNKS;
      Lvi.SubItems[chArtikelNr.Index].Text = Pos.ArtikelNr;
      Lvi.SubItems[chSachNrBesteller.Index].Text = Pos.SachNrBesteller;
      Lvi.SubItems[chBezeichnung.Index].Text = Pos.ArtikelBezeichnung;
      // A customer number of 0 is shown as an empty cell.
      Lvi.SubItems[chKundenNr.Index].Text = Pos.KundenNr != 0 ? Pos.KundenNr.ToString() : "";
      Lvi.SubItems[chWerk.Index].Text = Pos.Werk;
      Lvi.SubItems[chTermin.Index].Text = Pos.Termin == null ? "" : Pos.Termin.Date.ToShortDateString();
      // The three quantity columns and Liefermenge use the same "n" format with MengenangabenNKS
      // decimals as the edit box, so the cell text and the box value round the same way.
      Lvi.SubItems[chBedarf.Index].Text = Pos.Bedarf.ToString("n" + anzNKS.ToString());
      Lvi.SubItems[chBereitsGeliefert.Index].Text = Pos.Bereitsgeliefert.ToString("n" + anzNKS.ToString());
      Lvi.SubItems[chRestbedarf.Index].Text = Pos.Restbedarf.ToString("n" + anzNKS.ToString());
      Lvi.SubItems[chLiefermenge.Index].Text = Pos.Liefermenge.ToString("n" + anzNKS.ToString());
      // The unit text comes from a ZJson built from the user's ISO 639-2B language code and the
      // position's Einheit value.
      Lvi.SubItems[chEinheit.Index].Text = new ZJson(User.Current.ISO639_2B, Pos.Einheit).GetString();
      Lvi.SubItems[chAuftragsNr.Index].Text = Pos.AuftragsNr;
      Lvi.SubItems[chBelegNr2.Index].Text = Pos.BelegNr2;
      Lvi.Tag = Pos;
      // Only checked positions are painted; an unchecked row keeps its default back color.
      if (Pos.IsChecked)
        Lvi.BackColor = ItemCheckColor;
    }

    /// <summary>
    /// Liefermenge des selektierten Eintrags erfragen
    /// </summary>
    /// <returns></returns>
    decimal GetAusgewählteLiefermengeDecimal()
    {
      // Returns 0 when nothing is selected; otherwise it reads the first selected row only.
      if (!ItemAusgewählt())
        return 0;
      return GetItemLiefermenge(SelectedItems[0]);
    }

    /// <summary>
    /// Gibt einen ListViewItem mit der Hilfe von den KommissionierlistenPosition Daten.
    /// </summary>
    /// <param name="Pos"></param>
    /// <returns></returns>
    ListViewItem GetItemAusPosition(KommissionierlistenPosition Pos)
    {
      // Linear search that returns the first position row whose Tag equals Pos, or null if there
      // is none. Items[Items.IndexOf(It)] refers to the same item as It.
      foreach (ListViewItem It in Items)
      {
        if (!(ItemIstKommissionierlistenPosition(Items[Items.IndexOf(It)])))
          continue;

        KommissionierlistenPosition ListenPosition = (KommissionierlistenPosition)Items[Items.IndexOf(It)].Tag;
        if(Pos.Equals(ListenPosition))
          return Items[Items.IndexOf(It)];
      }
      return null;
    }

    /// <summary>
    /// Gibt die aktuelle Liefermenge auf den Item bezogen
    /// </summary>
    /// <returns></returns>
    decimal GetItemLiefermenge(ListViewItem Item)
    {
      // Rows that do not carry a position count as a quantity of 0.
      if (!(ItemIstKommissionierlistenPosition(Item)))
        return 0;
      return ((KommissionierlistenPosition)Item.Tag).Liefermenge;
    }

    /// <summary>
    /// Gibt alle geprüften Items im Grid zurück, welche die übergebene ArtikelID enthalten.
    /// </summary>
    /// <param name="ArtikelID"></param>
    /// <returns></returns>
    List<ListViewItem> GetItemsByArtikelID(int ArtikelID)
    {
      // Asks the Kommissionierliste for its checked positions with this article ID and maps each
      // to its row; positions without a row are dropped, so unchecked rows are never returned.
      List<ListViewItem> lviRet = new List<ListViewItem>();
      foreach (KommissionierlistenPosition pos in aktKommissionierliste.GetCheckedPositionsByArtikelID(ArtikelID))
      {
        ListViewItem lvi = GetItemAusPosition(pos);

        if(lvi is not null)
        {
          lviRet.Add(lvi);
        }
      }

      return (lviRet);
    }

    /// <summary>
    /// Gibt alle geprüften Items im Grid zurück, welche die übergebene BelegID enthalten.
    /// </summary>
    /// <param name="Belegid"></param>
    /// <returns></returns>
    List<ListViewItem> GetItemsByBelegID(int Belegid)
    {
      // Same mapping as GetItemsByArtikelID, but it selects the checked positions that belong to
      // the given document ID.
      List<ListViewItem> lviRet = new List<ListViewItem>();
      foreach (KommissionierlistenPosition pos in aktKommissionierliste.GetCheckedPositionsByBelegID(Belegid))
      {
        ListViewItem lvi = GetItemAusPosition(pos);

        if (lvi is not null)
        {
          lviRet.Add(lvi);
        }
      }

      return (lviRet);
    }

    /// <summary>
    /// Gibt ein KommissionierlistenPosition anhand des ListViewItems.
    /// </summary>
    /// <param name="Item"></param>
    /// <returns></returns>
    KommissionierlistenPosition GetPositionAusItem(ListViewItem Item)
    {
      // Returns null for a null row or for a row whose Tag is not a position.
      if (!(ItemIstKommissionierlistenPosition(Item)))
      {
        return (null);
      }

      return ((KommissionierlistenPosition)Item.Tag);
    }

    /// <summary>
    /// Sets up the user-dependent state: the base class's user and dbConn, the settings, the hidden
    /// edit box, the columns and the context menu. The box is added as a child control so it draws
    /// above the rows, and the Validating, Validated, KeyDown and IsScrolled handlers keep it in
    /// step with the list.
    /// </summary>
    void Init()
    {
      user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
      dbConn = user.Datenbankverbindung;
      einrichtung = ZephirEinrichtung.GetEinrichtung();
      dtbLiefermenge = new DecimalTextBox();
      dtbLiefermenge.Hide();
      dtbLiefermenge.TextAlign = HorizontalAlignment.Right;
      // The box uses the same "n" format with MengenangabenNKS decimals as the cells.
      dtbLiefermenge.Format = "n" + einrichtung.MengenangabenNKS.ToString();
      Controls.Add(dtbLiefermenge);
      FontHeight = 10;
      dtbLiefermenge.Validating += new CancelEventHandler(dtbLiefermenge_Validating);
      dtbLiefermenge.Validated += new EventHandler(dtbLiefermenge_Validated);
      dtbLiefermenge.KeyDown += dtbLiefermenge_KeyDown;
      this.IsScrolled += KommissionierListView_IsScrolled;
      this.AllowColumnReorder = true;
      this.BackColor = SystemColors.Window;
      this.ForeColor = SystemColors.ControlText;
      this.FullRowSelect = true;
      this.GridLines = true;
      this.HideSelection = false;
      this.Location = new Point(3, 17);
      this.Name = "KommissionierListView";
      // OnItemActivate returns at once while Protected is true, so false here enables editing.
      Protected = false;
      this.Size = new Size(953, 492);
      TabIndex = 0;
      this.UseCompatibleStateImageBehavior = false;
      this.View = View.Details;
      // The columns must exist before any row is filled, because FülleListviewItem addresses
      // SubItems by column index.
      SpaltenFestlegen();

      miArtikel = new MenuItem(Sprachtools.Translate("Artikel öffnen"), new EventHandler(miArtikel_Click));
      miBeleg = new MenuItem(Sprachtools.Translate("Beleg öffnen"), new EventHandler(miBeleg_Click));
      miSeparator = new MenuItem("-");

      // Inserted at positions 0 to 2, so the two open commands and a separator come before any
      // entries the base menu already has.
      contextMenu.MenuItems.Add(0, miArtikel);
      contextMenu.MenuItems.Add(1, miBeleg);
      contextMenu.MenuItems.Add(2, miSeparator);
      // Controller used to load documents in KompletteListeÜberprüfen and miBeleg_Click.
      belegController = BelegController.CreateBelegControllerStrong();
    }


    /// <summary>
    /// Ist ein ListViewItem ausgewählt.
    /// </summary>
    /// <returns></returns>
    bool ItemAusgewählt()
    {
      // True when either the selected-items or the selected-indices collection is non-empty.
      return (SelectedItems.Count > 0 || SelectedIndices.Count > 0);
    }

    /// <summary>
    /// Alle eingecheckten Items in gewählte Farbe einfärben.
    /// </summary>
    /// <param name="Color"></param>
    void ItemsEinfärben(Color Color)
    {
      // Paints the row of every checked position in the list's CheckedPositions with the same
      // color.
      foreach (KommissionierlistenPosition pos in aktKommissionierliste.CheckedPositions.Values)
      {
        ItemsEinfärbenPosition(Color, pos);
      }
    }

    void ItemsEinfärbenPosition(Color Color, KommissionierlistenPosition Pos)
    {
      // Colors the row that holds Pos; the position must be shown in this list, because
      // GetItemAusPosition returns null otherwise.
      GetItemAusPosition(Pos).BackColor = Color;
    }

    /// <summary>
    /// Item ist vom typ KommissionierlistenPosition
    /// </summary>
    /// <param name="Item"></param>
    /// <returns></returns>
    bool ItemIstKommissionierlistenPosition(ListViewItem Item)
    {
      // Guards every cast of Tag in this class: only a non-null row whose Tag is a
      // KommissionierlistenPosition passes.
      if (Item == null)
      {
        return false;
      }
      return (Item.Tag is KommissionierlistenPosition);
    }

    /// <summary>
    /// Füllt das Grid mit allen Positionen der Liste.
    /// </summary>
    public void KommissionierlisteFüllen(Kommissionierliste Liste)
    {
      // Builds every row first, then clears and adds them in one AddRange between BeginUpdate and
      // EndUpdate, so the list repaints once instead of once per row. lastSelectedIndex keeps its
      // old value, and DtbLiefermengeValidieren checks it against the new row count.
      List<ListViewItem> lstItems = new List<ListViewItem>();
      aktKommissionierliste = Liste;

      foreach (KommissionierlistenPosition pos in Liste.Positionen.Values)
      {
        // Each row starts with one empty string per column, so FülleListviewItem can set SubItems
        // by column index.
        ListViewItem Lvi = new ListViewItem(new String[Columns.Count]);
        FülleListviewItem(Lvi, pos);
        lstItems.Add(Lvi);
      }

      Items.Clear();
      BeginUpdate();
      Items.AddRange(lstItems.ToArray());
      EndUpdate();
      // Sorting runs after the new rows are in place, so row indices can differ from the order of
      // Liefer.Positionen.
      SortBy();
    }

    /// <summary>
    /// Prüft, ob die markierten Einträge überführbar sind
    /// </summary>
    /// <returns></returns>
    public bool KommissionierlisteÜberprüfen(bool MeldungNichtAnzeigen)
    {
      // Returns false when no list is loaded. Otherwise it runs the per-row KomplettÜberprüfung
      // and, if that fails, puts a translated heading in front of the messages that check
      // collected.
      if (aktKommissionierliste == null)
        return false;

      if (!KomplettÜberprüfung(MeldungNichtAnzeigen))
      {
        überführungsMeldungen = Sprachtools.Translate("Eine oder mehere Positionen sind fehlerhaft:") + "\r\n\n" + überführungsMeldungen;

        return (false);
      }
      return (true);
    }

    /// <summary>
    /// Führt Tests auf der ganzen Liste durch
    /// </summary>
    bool KompletteListeÜberprüfen(bool MeldungNichtAnzeigen)
    {
      // Checks the whole list one document and one article at a time, and returns false at the
      // first failure with one message. The order is: customer count; then per document, closed
      // state, delivery block, unpaid invoices, contract due date and a yes/no question for
      // complete delivery; then per article, negative stock and the sales lock.
      string errTxt = "";

      // Die Meldung muss gelöscht werden.
      überführungsMeldungen = "";

      Belegüberführung belegueberführung = new Belegüberführung();
      if (!aktKommissionierliste.ÜberprüfeKundenZahl())
      {
        errTxt = Sprachtools.Translate("Es kann kein Lieferschein für mehrere Kunden erstellt werden. Bitte erstellen Sie für jeden Kunden einen eigenen Lieferschein."); // übersetzt
        errTxt += "\r\n";
        überführungsMeldungen += errTxt;

        return false;
      }

      using (var aktBelegdb = BelegController.CreateBelegControllerStrong())
      {
        foreach (int belegNr in aktKommissionierliste.BelegIdList)
        {
          IBeleg aktBeleg = belegController.Lade_Beleg(belegNr);

          if (!aktKommissionierliste.ÜberprüfeNurAbgeschlosseneÜberführbar(aktBeleg))
          {
            UnstimmigkeitAnzeigenBelegItems(aktBeleg.ID);

            errTxt = Sprachtools.Translate("Überführung von nicht abgeschlossenen Belegen ist nicht zulässig."); // übersetzt
            errTxt += "\r\n";
            überführungsMeldungen += errTxt;

            return false;
          }
          if (!aktKommissionierliste.ÜberprüfeLiefersperre(aktBeleg))
          {
            UnstimmigkeitAnzeigenBelegItems(aktBeleg.ID);

            errTxt = Sprachtools.Translate("Der zugeordnete Kunde {0} besitzt eine Liefersperre. Es kann kein Lieferschein erstellt werden.", aktBeleg.Geschäftspartner.FirmBez1); // übersetzt
            errTxt += "\r\n";
            überführungsMeldungen += errTxt;

            return false;
          }

          // An unpaid-invoice result is "message#caption"; split on '#', part 0 is the text and
          // part 1 the caption, so the result needs at least one '#'.
          errTxt = aktKommissionierliste.ÜberprüfeUnbezahlteRechnungen(aktBeleg);
          if (!(string.IsNullOrEmpty(errTxt)))
          {
            UnstimmigkeitAnzeigenBelegItems(aktBeleg.ID);

            string[] errTxts = errTxt.Split('#');

            MessageBox.Show(this, errTxts[0], errTxts[1], MessageBoxButtons.OK, MessageBoxIcon.Warning);

            errTxts[0] += "\r\n";
            überführungsMeldungen += errTxts[0];

            return false;
          }
          // A contract document that is not yet due stops the check without adding a message.
          if (!(belegueberführung.VertragsBelegFälligTest(aktBeleg)))
          {
            return (false);
          }

          if (!aktKommissionierliste.ÜberprüfeKomplettlieferung(aktBeleg))
          {
            UnstimmigkeitAnzeigenBelegItems(aktBeleg.ID);

            errTxt = Sprachtools.Translate("Dieser Beleg ({0}) ist mit \"Komplettüberführung\" markiert. Möchten Sie trotzdem eine mögliche Teillieferung erstellen?", aktBeleg.BelegNummer); // übersetzt
            // The user can accept a partial delivery of a document marked for complete delivery;
            // answering No records the question and ends the check.
            if (MessageBox.Show(this, errTxt + VorgangDennochFortsetzenString(), Sprachtools.Translate("Beleg als Komplettlieferung markiert."), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
              errTxt += "\r\n";
              überführungsMeldungen += errTxt;

              return false;
            }
            ItemsEinfärben(ItemCheckColor);
          }
        }
      }

      foreach (int artikelId in aktKommissionierliste.ArtikelIdList)
      {
        Artikel aktArtikel = Artikel.Load(artikelId);

        // A false result is a hard stop whose errTxt is shown once. A true result with text
        // carries warnings to confirm.
        if (aktKommissionierliste.PrüfeArtikelAufNegativenLagerbestand(aktArtikel, ref errTxt) == false)
        {
          if (!(string.IsNullOrEmpty(errTxt)))
          {
            UnstimmigkeitAnzeigenArtikelItems(artikelId);
            string[] errTxts = errTxt.Split('#');

            MessageBox.Show(this, errTxts[0], errTxts[1], MessageBoxButtons.OK, MessageBoxIcon.Warning);

            errTxts[0] += "\r\n";
            überführungsMeldungen += errTxts[0];

            return false;
          }
        }
        else
        {
          if (!(string.IsNullOrEmpty(errTxt)))
          {
            UnstimmigkeitAnzeigenArtikelItems(artikelId);
            string[] errTxts = errTxt.Split('#');

            // The warning text alternates message and caption. For example, "A#T1#B#T2" gives two
            // prompts, A under caption T1 and B under T2, and any No ends the check; an odd number
            // of parts would leave a message without a caption.
            for (int i = 0; i < errTxts.Length; i += 2)
            {
              if (MessageBox.Show(this, errTxts[i] + VorgangDennochFortsetzenString(), errTxts[i + 1], MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
              {
                errTxts[i] += "\r\n";
                überführungsMeldungen += errTxts[i];

                return false;
              }
            }
            ItemsEinfärben(ItemCheckColor);
          }
        }

        if(!(ArtikelsperreÜberprüfen(aktArtikel)))
        {
          return (false);
        }
      }

      return (true);
    }

    /// <summary>
    /// Prüft, ob die markierten Einträge überführbar sind
    /// </summary>
    /// <returns></returns>
    bool KomplettÜberprüfung(bool Nurüberprüfen)
    {
      // Checks every checked row and collects all failures instead of stopping at the first. Each
      // position gets a fresh message builder and each failing rule adds to both that builder and
      // überführungsMeldungen. The Nurüberprüfen flag is not read in the body.
      string errTxt = "";

      // Die Meldung muss gelöscht werden.
      überführungsMeldungen = "";

      bool returnBool = true;
      // The customer-count rule is the only one that stops the check immediately, before any row
      // is looked at.
      if (!aktKommissionierliste.ÜberprüfeKundenZahl())
      {
        errTxt = Sprachtools.Translate("Es kann kein Lieferschein für mehrere Kunden erstellt werden. Bitte erstellen Sie für jeden Kunden einen eigenen Lieferschein."); // übersetzt
        errTxt += "\r\n";
        überführungsMeldungen += errTxt;

        return false;
      }

      foreach (ListViewItem Item in CheckedItems)
      {
        KommissionierlistenPosition Pos = GetPositionAusItem(Item);
        if (Pos is null)
        {
          continue;
        }

        // Each row loads its own document through a new controller that is disposed at the end of
        // the block, so several rows of one document load it several times.
        using (var aktBelegdb = BelegController.CreateBelegControllerStrong())
        {
          IBeleg IB_Kontrolle = aktBelegdb.Lade_Beleg(Pos.BelegID);
          Pos.ÜberführungsMeldungen = new();

          if (!aktKommissionierliste.ÜberprüfeNurAbgeschlosseneÜberführbar(IB_Kontrolle))
          {
            UnstimmigkeitAnzeigenBelegItems(IB_Kontrolle.ID);

            errTxt = Sprachtools.Translate("Der Beleg {0} ist nicht abgeschlossen: ", IB_Kontrolle.BelegNummer)
              + Sprachtools.Translate("Überführung von nicht abgeschlossenen Belegen ist nicht zulässig.");

            errTxt += "\r\n\n";
            Pos.ÜberführungsMeldungen.AppendLine(errTxt);
            returnBool = false;
            überführungsMeldungen += errTxt;
          }

          if (!aktKommissionierliste.ÜberprüfeLiefersperre(IB_Kontrolle))
          {
            UnstimmigkeitAnzeigenBelegItems(IB_Kontrolle.ID);

            errTxt = Sprachtools.Translate("Der zugeordnete Kunde {0} besitzt eine Liefersperre. Es kann kein Lieferschein erstellt werden.", "'" + IB_Kontrolle.Geschäftspartner.FirmBez1 + "'");

            errTxt += "\r\n\n";
            Pos.ÜberführungsMeldungen.AppendLine(errTxt);
            returnBool = false;
            überführungsMeldungen += errTxt;
          }

          errTxt = aktKommissionierliste.ÜberprüfeUnbezahlteRechnungen(IB_Kontrolle);
          if (!(string.IsNullOrEmpty(errTxt)))
          {
            UnstimmigkeitAnzeigenBelegItems(IB_Kontrolle.ID);
            string[] errTxts = errTxt.Split('#');

            errTxts[0] += "\r\n\n";
            Pos.ÜberführungsMeldungen.AppendLine(errTxts[0]);
            returnBool = false;
            überführungsMeldungen += errTxt;
          }

          // The complete-delivery question is asked for every checked row of such a document.
          // After it is asked, ItemsEinfärben repaints every checked row green, including rows
          // painted as errors earlier in this run.
          if (!aktKommissionierliste.ÜberprüfeKomplettlieferung(IB_Kontrolle))
          {
            UnstimmigkeitAnzeigenBelegItems(IB_Kontrolle.ID);

            errTxt = Sprachtools.Translate("Dieser Beleg ({0}) ist mit \"Komplettüberführung\" markiert. Möchten Sie trotzdem eine mögliche Teillieferung erstellen?", IB_Kontrolle.BelegNummer); // übersetzt
            if (MessageBox.Show(this, errTxt + VorgangDennochFortsetzenString(), Sprachtools.Translate("Beleg als Komplettlieferung markiert."), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
              errTxt += "\r\n";
              überführungsMeldungen += errTxt;
              returnBool = false;
              überführungsMeldungen += errTxt;
            }
            ItemsEinfärben(ItemCheckColor);
          }

          Artikel aktArtikel = Artikel.Load(Pos.ArtikelID);
          // Same stock rules as in KompletteListeÜberprüfen, but failures are recorded per
          // position instead of ending the check; each warning the user declines is logged
          // separately.
          if (!aktKommissionierliste.PrüfeArtikelAufNegativenLagerbestand(aktArtikel, ref errTxt))
          {
            if (!(string.IsNullOrEmpty(errTxt)))
            {
              UnstimmigkeitAnzeigenArtikelItems(Pos.ArtikelID);
              string[] errTxts = errTxt.Split('#');
              errTxts[0] += "\r\n";
              Pos.ÜberführungsMeldungen.AppendLine(errTxts[0]);
              returnBool = false;
              überführungsMeldungen += errTxts[0];
            }
          }
          else
          {
            if (!(string.IsNullOrEmpty(errTxt)))
            {
              UnstimmigkeitAnzeigenArtikelItems(Pos.ArtikelID);
              string[] errTxts = errTxt.Split('#');

              for (int i = 0; i < errTxts.Length; i += 2)
              {
                if (MessageBox.Show(this, errTxts[i] + VorgangDennochFortsetzenString(), errTxts[i + 1], MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                  errTxts[i] += "\r\n";
                  Pos.ÜberführungsMeldungen.AppendLine(errTxts[i]);
                  returnBool = false;
                  überführungsMeldungen += errTxts[i];
                }
              }
              ItemsEinfärben(ItemCheckColor);
            }
          }

          // Uses this class's own lock test. An article ID of 0 or 1 passes, and a null article
          // from Artikel.Load fails.
          if (!(ArtikelsperreÜberprüfen(aktArtikel)))
          {
            UnstimmigkeitAnzeigenArtikelItems(Pos.ArtikelID);
            errTxt = Sprachtools.Translate("Artikel '{0} - {1}' kann nicht überführt werden, weil er gesperrt ist.", Pos.Artikelposition.ArtikelNummer, Pos.Artikelposition.Bezeichnung1);

            errTxt += "\r\n";
            Pos.ÜberführungsMeldungen.AppendLine(errTxt);
            returnBool = false;
            überführungsMeldungen += errTxt;
          }
        }

        // The direct-delivery and contract-due tests run outside the controller block because they
        // need only the position's Artikelposition.
        if (!(Pos.ÜberprüfeDirektlieferung(Pos.Artikelposition)))
        {
          UnstimmigkeitAnzeigenItem(Item);
          errTxt = Sprachtools.Translate("Auftragspositionen, die als Direktlieferung markiert sind, dürfen nicht manuell in einen Lieferschein gezogen werden."); // übersetzt
          errTxt += "\r\n";
          Pos.ÜberführungsMeldungen.AppendLine(errTxt);
          returnBool = false;
          überführungsMeldungen += errTxt;
        }

        if (!(VertragsBelegFälligTest(Pos.Artikelposition)))
        {
          UnstimmigkeitAnzeigenItem(Item);
          errTxt = Sprachtools.Translate("Der zugehörige Beleg ({0}) ist ein Vertragsbeleg und diese Position ist noch nicht fällig"); // übersetzt
          errTxt += "\r\n";
          Pos.ÜberführungsMeldungen.AppendLine(errTxt);
          returnBool = false;
          überführungsMeldungen += errTxt;
        }

        // The tooltip gets the whole accumulated text of this run so far, not only this row's
        // messages.
        Item.ToolTipText = überführungsMeldungen;
      }

      return (returnBool);
    }

    /// <summary>
    /// Prüft, ob die Position überführbar ist
    /// </summary>
    /// <returns></returns>
    bool PositionÜberprüfen(KommissionierlistenPosition Klpos, ListViewItem Item, bool MeldungNichtAnzeigen)
    {
      // Checks one position for direct delivery and article lock. It stops at the first failure,
      // shows the message and records it in the freshly cleared überführungsMeldungen.
      BasisArtikelPosition Pos = Klpos.Artikelposition;
      BelegBase Beleg = (BelegBase)Pos.Beleg;

      string message = "";

      // Die Meldung muss gelöscht werden.
      überführungsMeldungen = "";

      if(!(Klpos.ÜberprüfeDirektlieferung(Pos)))
      {
        UnstimmigkeitAnzeigenItem(Item);
        message = Sprachtools.Translate("Auftragspositionen, die als Direktlieferung markiert sind, dürfen nicht manuell in einen Lieferschein gezogen werden."); // übersetzt
        MessageBox.Show(this, message, Sprachtools.Translate("Auftragsposition als Direktlieferung markiert"), MessageBoxButtons.OK, MessageBoxIcon.Warning); // übersetzt
        message += "\r\n";
        überführungsMeldungen += message;
        return false;
      }

      if (!(Klpos.ÜberprüfeArtikelsperre(Pos)))
      {
        UnstimmigkeitAnzeigenArtikelItems(Pos.ArtikelID);
        message = Sprachtools.Translate("Artikel '{0} - {1}' kann nicht überführt werden, weil er gesperrt ist.", Pos.ArtikelNummer, Pos.Bezeichnung1);
        MessageBox.Show(this, message, Sprachtools.Translate("Artikel gesperrt"), MessageBoxButtons.OK, MessageBoxIcon.Warning); // übersetzt
        message += "\r\n";
        überführungsMeldungen += message;
        return false;
      }

      return true;
    }

    /// <summary>
    /// Creates the thirteen columns, sets their captions, widths and right alignment for the
    /// quantity columns, and adds them. The AddRange order fixes the Index values: ArtikelNr 0
    /// through Restbedarf 8, Liefermenge 9, Einheit 10, AuftragsNr 11, BelegNr2 12.
    /// </summary>
    void SpaltenFestlegen()
    {
      chArtikelNr = new ColumnHeader();
      chSachNrBesteller = new ColumnHeader();
      chBezeichnung = new ColumnHeader();
      chKundenNr = new ColumnHeader();
      chWerk = new ColumnHeader();
      chTermin = new ColumnHeader();
      chBedarf = new ColumnHeader();
      chBereitsGeliefert = new ColumnHeader();
      chRestbedarf = new ColumnHeader();
      chAuftragsNr = new ColumnHeader();
      chBelegNr2 = new ColumnHeader();
      chLiefermenge = new ColumnHeader();
      chEinheit = new ColumnHeader();
      chArtikelNr.Text = Sprachtools.Translate("Artikel-Nr");
      chArtikelNr.Width = 112;
      chSachNrBesteller.Text = Sprachtools.Translate("Sach-Nr Besteller");
      chSachNrBesteller.Width = 117;
      chBezeichnung.Text = Sprachtools.Translate("Bezeichnung");
      chBezeichnung.Width = 184;
      chKundenNr.Text = Sprachtools.Translate("Kunden-Nr");
      chKundenNr.Width = 98;
      chWerk.Text = Sprachtools.Translate("Werk");
      chWerk.Width = 83;
      chTermin.Text = Sprachtools.Translate("Termin");
      chTermin.Width = 89;
      chBedarf.Text = Sprachtools.Translate("Bedarf");
      chBedarf.Width = 76;
      chBedarf.TextAlign = HorizontalAlignment.Right;
      chBereitsGeliefert.Text = Sprachtools.Translate("Bereits geliefert");
      chBereitsGeliefert.Width = 73;
      chBereitsGeliefert.TextAlign = HorizontalAlignment.Right;
      chRestbedarf.Text = Sprachtools.Translate("Restbedarf");
      chRestbedarf.Width = 74;
      chRestbedarf.TextAlign = HorizontalAlignment.Right;
      chLiefermenge.Text = Sprachtools.Translate("Liefermenge");
      chLiefermenge.Width = 88;
      chLiefermenge.TextAlign = HorizontalAlignment.Right;
      chEinheit.Text = Sprachtools.Translate("Einheit");
      chEinheit.Width = 50;
      chAuftragsNr.Text = Sprachtools.Translate("Auftrags-Nr");
      chAuftragsNr.Width = 90;
      chBelegNr2.Text = Sprachtools.Translate("Kundenauftrags-Nr");
      chBelegNr2.Width = 90;

      Columns.AddRange(new ColumnHeader[] { chArtikelNr,
                                                      chSachNrBesteller,
                                                      chBezeichnung,
                                                      chKundenNr,
                                                      chWerk,
                                                      chTermin,
                                                      chBedarf,
                                                      chBereitsGeliefert,
                                                      chRestbedarf,
                                                      chLiefermenge,
                                                      chEinheit,
                                                      chAuftragsNr,
                                                      chBelegNr2});

      // Gives the base list one ZephirColumnTypes value per column, indexed by the same Index
      // values that address SubItems.
      ZephirColumnTypes[] lvct = new ZephirColumnTypes[Columns.Count];
      lvct[chArtikelNr.Index] = ZephirColumnTypes.String;
      lvct[chSachNrBesteller.Index] = ZephirColumnTypes.String;
      lvct[chBezeichnung.Index] = ZephirColumnTypes.Str;
      lvct[chKundenNr.Index] = ZephirColumnTypes.String;
      lvct[chWerk.Index] = ZephirColumnTypes.String;
      lvct[chTermin.Index] = ZephirColumnTypes.Date;
      lvct[chBedarf.Index] = ZephirColumnTypes.Number;
      lvct[chBereitsGeliefert.Index] = ZephirColumnTypes.Number;
      lvct[chRestbedarf.Index] = ZephirColumnTypes.Number;
      lvct[chLiefermenge.Index] = ZephirColumnTypes.Number;
      lvct[chEinheit.Index] = ZephirColumnTypes.Str;
      lvct[chAuftragsNr.Index] = ZephirColumnTypes.String;
      lvct[chBelegNr2.Index] = ZephirColumnTypes.String;

      this.SetColumnTypes(lvct);
    }

    /// <summary>
    /// Hebt ein Item als fehlerhaft hervor.
    /// </summary>
    void UnstimmigkeitAnzeigenItem(ListViewItem Item)
    {
      // Paints the row as an error, scrolls it into view and calls Application.DoEvents so the
      // change shows at once even while a long check keeps running on the UI thread.
      if (Item == null)
        return;

      // Farbe ändern
      Item.BackColor = ItemErrorColor;

      EnsureVisible(Item.Index);
      Application.DoEvents();
    }

    /// <summary>
    /// Hebt alle Items hervor, die bei einer möglichen Überprüfung Unstimmigkeiten
    /// aufgezeigt hätten.
    /// </summary>
    void UnstimmigkeitAnzeigenArtikelItems(int ArtikelID)
    {
      // Marks only the rows of checked positions with this article ID, because GetItemsByArtikelID
      // returns only those.
      List<ListViewItem> lstPositionItems = GetItemsByArtikelID(ArtikelID);
      foreach (ListViewItem lvi in lstPositionItems)
      {
        UnstimmigkeitAnzeigenItem(lvi);
        EnsureVisible(lvi.Index);
      }
      Application.DoEvents();
    }

    /// <summary>
    /// Hebt alle Items hervor, die bei einer möglichen Überprüfung Unstimmigkeiten
    /// aufgezeigt hätten.
    /// </summary>
    void UnstimmigkeitAnzeigenBelegItems(int BelegID)
    {
      // Marks only the rows of checked positions that belong to this document ID.
      List<ListViewItem> lstPositionItems = GetItemsByBelegID(BelegID);
      foreach (ListViewItem lvi in lstPositionItems)
      {
        UnstimmigkeitAnzeigenItem(lvi);
        EnsureVisible(lvi.Index);
      }
      Application.DoEvents();
    }

    public void UpdateControls()
    {
      // Lets a host move the edit box after it changes the layout.
      UpdateTextboxLocation();
    }

    void UpdateTextboxLocation()
    {
      // Works out the Liefermenge cell of the first selected row in client coordinates and places
      // the box there; it does nothing when no row is selected.
      if (SelectedItems.Count == 0)
        return;
      int x = 0;
      int y = 0;

      int[] colOrder = GetColumnOrder();

      // Adds up the widths of the columns shown left of Liefermenge, following the display order
      // from GetColumnOrder, so reordered columns are handled. For example, if ArtikelNr (112) and
      // Bezeichnung (184) come first, x is 296 before the scroll offset.
      for (int i = 0; i < Columns.Count; i++)
      {
        if (Columns[colOrder[i]] == chLiefermenge)
          break;
        x += Columns[colOrder[i]].Width;
      }

      // Subtracts the horizontal scroll position; with a 50-pixel scroll the box in that example
      // goes to x = 246.
      x = x - ScrollBarOffsetX();
      y = SelectedItems[0].Bounds.Y;

      dtbLiefermenge.Location = new Point(x, y);
      dtbLiefermenge.Width = chLiefermenge.Width;
      dtbLiefermenge.Height = ItemHeight;
    }

    /// <summary>
    /// A position with a TempÜberführungsMenge of 0 always passes. Otherwise it fails only when the
    /// document type is a main document, the document has a contract number, and the due date is
    /// set and later than the database's current date, for example a due date of tomorrow.
    /// </summary>
    bool VertragsBelegFälligTest(IArtikelPosition Pos)
    {
      if (Pos.TempÜberführungsMenge == 0)
        return true;

      string abrMode = Vertrag.GetVertragNummerFromHauptBeleg(Pos.BelegID);

      if (BelegTypen.IsHauptbeleg(Pos.Beleg.BelegTyp) && !string.IsNullOrEmpty(abrMode) && Pos.FälligkeitsDatum != null && Pos.FälligkeitsDatum.Date > User.Current.Datenbankverbindung.GetDate())
      {
        return false;
      }

      return (true);
    }

    /// <summary>
    /// Both questions start with blank lines because they are appended to a message text.
    /// </summary>
    string VorgangDennochFortsetzenString() => Sprachtools.Translate("\r\n\nSoll der Vorgang dennoch fortgesetzt werden?");
    string VorgangFortsetzenString() => Sprachtools.Translate("\r\n\nSoll der Vorgang fortgesetzt werden?");

    #endregion

    #region  Eventmethoden

    private void dtbLiefermenge_KeyDown(object sender, KeyEventArgs args)
    {
      // Only the key set for the ValidateChange action validates the entry; the return value is
      // not used.
      if (args.KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.ValidateChange))
        DtbLiefermengeValidieren();
    }

    private void KommissionierListView_IsScrolled(object sender, ZephirListView.ScrollEventArgs e)
    {
      // Keeps the box over its cell while the list scrolls.
      UpdateTextboxLocation();
    }

    private void miArtikel_Click(object sender, EventArgs e)
    {
      // Opens the article form modally for the selected position's article number. Only IDs above
      // 1 are opened, the same threshold ArtikelsperreÜberprüfen uses.
      try
      {
        KommissionierlistenPosition Pos = ((KommissionierlistenPosition)SelectedItems[0].Tag);
        if (Pos != null && Pos.ArtikelID > 1)
        {
          using ArtikelFormular Frm = new ArtikelFormular(WaWi.Artikel.Artikelstamm.Artikelsuche.SuchePPSinWaWi.Alle, true, Pos.ArtikelNr);
          Frm.ShowDialog(this);
        }
      }
      catch (Exception ex)
      {
        // A licence exception is swallowed, so a missing module silently opens nothing; every
        // other exception is rethrown.
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    private void miBeleg_Click(object sender, EventArgs e)
    {
      // Loads the position's document through this view's controller and opens it in a sales
      // document edit form. The form's controller gets this view's controller as its Parent.
      KommissionierlistenPosition Pos = ((KommissionierlistenPosition)SelectedItems[0].Tag);
      try
      {
        Toolkit.BeginWait();
        VerkaufsBelegEditFormular bef = new VerkaufsBelegEditFormular(belegController.Lade_Beleg(Pos.BelegID));
        bef.Belegcontroller.Parent = belegController;
        MdiHelper.EndAddChild(bef);
      }
      catch (Exception ex)
      {
        // On failure, EndAddChild is called with null before the exception is rethrown, or
        // swallowed when it is a licence exception.
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    protected override void OnColumnOrderChanged()
    {
      // Reordering columns moves the Liefermenge cell, so the box is placed again.
      base.OnColumnOrderChanged();
      UpdateTextboxLocation();
    }

    protected override void OnHeaderTracking()
    {
      base.OnHeaderTracking();
      // While a column is being resized the box follows the cell, and ValidateAndAcceptChanges is
      // called on it.
      UpdateTextboxLocation();
      dtbLiefermenge.ValidateAndAcceptChanges();
    }

    /// <summary>
    /// Starts editing the delivery quantity of the activated position row. It first asks
    /// BelegBase.MaxÜberführungsMenge for the largest order-to-delivery-note quantity. If that is
    /// 0, the row is marked and no editor opens; positions with object handling use a dialog; all
    /// others use the inline box.
    /// </summary>
    protected override void OnItemActivate(EventArgs e)
    {
      base.OnItemActivate(e);
      if (Protected)
        return;

      if (!(ItemAusgewählt()) || !ItemIstKommissionierlistenPosition(SelectedItems[0]))
      {
        return;
      }

      KommissionierlistenPosition Pos = (KommissionierlistenPosition)Items[SelectedIndices[0]].Tag;
      IArtikelPosition Ip = Pos.Artikelposition;
      ListViewItem Lvi = Items[SelectedIndices[0]];

      decimal maxÜberfMenge = BelegBase.MaxÜberführungsMenge(
        BelegTyp.Auftrag,
        BelegTyp.Lieferschein,
        TypSchlüssel.Standard,
        Ip,
        false
        );

      if (maxÜberfMenge != 0)
      {
        try
        {
          // Wenn die Überführung von einer ObjektVerwaltung beinhatet Oder ObjektPfand
          if (PositionsToolkit.HatObjektbehandlung(Ip))
          {
            Pos.QueryEditMode();
            using (ObjektÜberführungsDialog frm = new ObjektÜberführungsDialog(Pos))
            {
              if (frm.ShowDialog(FindForm()) == DialogResult.OK)
              {
                Pos.QueryEditMode();
                // Uses the serial count directly when purchase and sales units match or the sales
                // unit is selected. Otherwise it divides by FaktorEkZuLagerZurBerechnung and
                // rounds to MengenAngabenMaxNKS, so 12 serial numbers with factor 4 give 3.
                Ip.TempÜberführungsMenge = (!Ip.bEkVkEinheitenUnterschiedlich || Ip.bVerkaufseinheitAusgewählt)
                  ? Ip.TempÜberführungsMenge = Ip.ZuÜberführendeSeriennummern
                  : FMath.Round(Ip.ZuÜberführendeSeriennummern / Ip.FaktorEkZuLagerZurBerechnung, einrichtung.MengenAngabenMaxNKS);
                Ip.Save();
                Pos.Liefermenge = Ip.TempÜberführungsMenge;
                Items[SelectedIndices[0]].SubItems[chLiefermenge.Index].Text = Ip.TempÜberführungsMenge.ToString("n" + einrichtung.MengenangabenNKS.ToString());

                CheckItem(Pos);

                Refresh();
              }
              else
              {
                Pos.LeaveEditMode();
              }
            }
          }
          else
          {
            Controls.Add(dtbLiefermenge);
            UpdateTextboxLocation();
            // Records the row index so the later validation writes back to this row, even if the
            // selection moves.
            lastSelectedIndex = SelectedIndices[0];
            dtbLiefermenge.Show();
            decimal liefermenge = GetAusgewählteLiefermengeDecimal();
            // A position with no stored quantity starts at the maximum; for example, Liefermenge 0
            // with a maximum of 8 shows 8.
            dtbLiefermenge.Value = (liefermenge == 0 ? maxÜberfMenge : liefermenge);
            dtbLiefermenge.SelectAll();
            dtbLiefermenge.Focus();
          }
        }
        catch (Exception ex)
        {
          // Any error while opening the editor is shown, added to the messages and reported
          // through MeldungAnzeigen.
          string message = string.Empty;
          message = ex.Message;

          MessageBox.Show(this, message, Sprachtools.Translate("Fehler beim Bearbeiten des Belegs"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
          message += "\r\n";
          überführungsMeldungen += message;

          MeldungAnzeigen?.Invoke(this, null);
        }

      }
      else
      {
        // No quantity can be moved: the row is marked, and the message replaces both the view's
        // text and the position's earlier messages.
        ItemsEinfärbenPosition(ItemErrorColor, Pos);

        string message = Sprachtools.Translate("Achtung: Die maximale Liefermenge des Artikels {0} reicht nicht aus.", Ip.ArtikelNummer);
        MessageBox.Show(this, message, Sprachtools.Translate("Fehler beim Bearbeiten des Belegs"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        message += "\r\n";
        überführungsMeldungen = message;

        Pos.ÜberführungsMeldungen.Clear();
        Pos.ÜberführungsMeldungen.AppendLine(message);

        MeldungAnzeigen?.Invoke(this, null);
      }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      // Places the box before the base paint so it stays on its cell after any layout change.
      UpdateTextboxLocation();
      base.OnPaint(e);
    }

    void dtbLiefermenge_Validated(object sender, EventArgs e)
    {
      // Hiding runs only after validation, and validation never cancels, so the box closes
      // whenever focus leaves it.
      dtbLiefermenge.Visible = false;
    }

    void dtbLiefermenge_Validating(object sender, CancelEventArgs e)
    {
      // DtbLiefermengeValidieren always returns false, so setting e.Cancel here never keeps focus;
      // rejection refocuses the box from inside that method.
      e.Cancel = DtbLiefermengeValidieren();
    }
    #endregion

    /// <summary>
    /// Creates delivery notes from the checked positions. Although it takes a background worker,
    /// the whole body is run on the control's thread through InvokeIfRequired, with
    /// Application.DoEvents keeping the window responsive. Errors do not leave the method: they are
    /// written to Fehler, and ÜberführungErfolgreich reports success.
    /// </summary>
    public void PositionenInNeuenLSÜberführen(WindowsControlLibrary.Misc.ZephirBackgroundWorker worker, DoWorkEventArgs e)
    {
      if (aktKommissionierliste == null)
        return;

      string sMessage = "";

      // Die Meldung muss gelöscht werden.
      überführungsMeldungen = "";

      JALRONO.Multithreading.InvokeIfRequired(this, new MethodInvoker(() =>
      {
        // The timer manager is paused for the whole run and resumed in the finally block,
        // including on early returns.
        TimerThreadManager.DisableTimer();
        worker.SetText(Sprachtools.Translate("Lieferscheine werden generiert..."));

        überführungErfolgreich = false;
        worker.WorkerSupportsCancellation = false;

        Application.DoEvents();

        try
        {
          // When the settings ask for picking slips, the picking-slip method does the whole job
          // and this method returns.
          if (aktKommissionierliste.Einrichtung.RüstscheinErzeugen)
          {
            PositionenInNeuenRSÜberführen(worker, e);
            return;
          }

          // Called with true, so messages stay in überführungsMeldungen and the method returns
          // quietly if any checked row fails.
          if (!(KommissionierlisteÜberprüfen(true)))
          {
            return;
          }

          Kunden? vergleichsKunde = aktKommissionierliste.GetKundeFürÜberführung();
          if (vergleichsKunde is null)
          {
            sMessage = Sprachtools.Translate("Kein passender Kunde in der Datenbank gefunden. Lieferschein konnte nicht erstellt werden.");
            MessageBox.Show(this, sMessage, Sprachtools.Translate("Kein Kunde für Zuordnung gefunden"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

            sMessage += "\r\n";
            überführungsMeldungen += sMessage;

            return;
          }

          try
          {
            string messageBoxText = "";

            // One delivery note is produced per ID in LiefAnIdListzumVergleich; an empty list ends
            // the method before anything is asked or created.
            int anzahlBelege = aktKommissionierliste.LiefAnIdListzumVergleich.Count;
            if (anzahlBelege > 0)
            {
              if (aktKommissionierliste.LiefAnIdListzumVergleich.Count == 1)
              {
                messageBoxText = Sprachtools.Translate("Es wird ein Lieferschein für den Kunden {0} erstellt.", vergleichsKunde.FirmBez1) + VorgangFortsetzenString(); // übersetzt
              }
              else
              {
                messageBoxText = Sprachtools.Translate("Es werden {0} Lieferscheine für den Kunden {1} erstellt.", aktKommissionierliste.LiefAnIdListzumVergleich.Count, vergleichsKunde.FirmBez1) + VorgangFortsetzenString(); // übersetzt
              }
            }
            else
            {
              return;
            }

            if (MessageBox.Show(this, messageBoxText, Sprachtools.Translate("Lieferscheine generieren"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
              return;
            }

            int belegNr = 1;

            worker.SetValue(belegNr);
            worker.SetMaximum(anzahlBelege);

            foreach (int VergleichsbelegNr in aktKommissionierliste.LiefAnIdListzumVergleich)
            {
              worker.SetText(Sprachtools.Translate("Lieferscheine werden generiert...\r\n\r\n\rLieferschein {0} von {1}", belegNr, anzahlBelege)); // übersetzt

              // When a note cannot be created, the row of the list's AktPosition is marked and
              // AbortMessage is shown as "message#caption". The loop stops there, leaving
              // überführungErfolgreich false.
              if (!aktKommissionierliste.LieferscheinErzeugen(VergleichsbelegNr, vergleichsKunde))
              {
                ListViewItem Lvi = FindByTag(aktKommissionierliste.AktPosition);
                UnstimmigkeitAnzeigenItem(Lvi);

                string[] messageParts = aktKommissionierliste.AbortMessage.Split('#');
                MessageBox.Show(this, messageParts[0], messageParts[1], MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
              }
              worker.Increment(1);
              belegNr++;
              Application.DoEvents();
            }

            überführungErfolgreich = true;

            if (überführungErfolgreich)
            {
              if (anzahlBelege == 1)
              {
                MessageBox.Show(this, Sprachtools.Translate("Alle ausgewählten Positionen wurden erfolgreich in einen Lieferschein überführt."), Sprachtools.Translate("Auftragspositionen erfolgreich überführt"), MessageBoxButtons.OK, MessageBoxIcon.Information); // übersetzt
              }
              else if (anzahlBelege > 1)
              {
                MessageBox.Show(this, Sprachtools.Translate("Alle ausgewählten Positionen wurden erfolgreich in entsprechende Lieferscheine überführt."), Sprachtools.Translate("Auftragspositionen erfolgreich überführt"), MessageBoxButtons.OK, MessageBoxIcon.Information); // übersetzt
              }
            }
          }
          catch (Exception ex)
          {
            // Rolls back the connection's open transaction and rethrows only the message text. The
            // outer catch turns that text into Fehler.
            dbConn.Rollback();
            throw new Exception(ex.Message);
          }
        }
        catch (Exception ex)
        {
          Fehler = Sprachtools.Translate("Fehler beim Überführen der Auftragspositionen in einen neuen Lieferschein:\n\n\r") + ex.Message;
        }
        finally
        {
          TimerThreadManager.EnableTimer();
        }
      }));

    }

    /// <summary>
    /// Same flow as PositionenInNeuenLSÜberführen, but for each ID in LiefAnIdList it first creates
    /// a picking slip and then turns that slip into a delivery note. Failures end up in Fehler, and
    /// the confirmation and success texts mention both document kinds.
    /// </summary>
    public void PositionenInNeuenRSÜberführen(WindowsControlLibrary.Misc.ZephirBackgroundWorker worker, DoWorkEventArgs e)
    {
      if (aktKommissionierliste == null)
        return;

      string message = "";

      // Die Meldung muss gelöscht werden.
      überführungsMeldungen = "";

      JALRONO.Multithreading.InvokeIfRequired(this, new MethodInvoker(() =>
      {
        TimerThreadManager.DisableTimer();
        worker.SetText(Sprachtools.Translate("Rüstscheine werden generiert..."));

        überführungErfolgreich = false;
        worker.WorkerSupportsCancellation = false;

        Application.DoEvents();

        int belegCounter = 1;
        // The count is taken before the checks run and drives the question text, the progress
        // maximum and the success message.
        int anzahlBelege = aktKommissionierliste.LiefAnIdList.Count;

        try
        {
          if (!(KommissionierlisteÜberprüfen(true)))
          {
            return;
          }

          VerkaufsBeleg newRS = null;
          Kunden? vergleichsKunde = aktKommissionierliste.GetKundeFürÜberführung();

          if (vergleichsKunde == null)
          {
            message = Sprachtools.Translate("Kein passender Kunde in der Datenbank gefunden. Lieferschein konnte nicht erstellt werden.");
            MessageBox.Show(this, message, Sprachtools.Translate("Kein Kunde für Zuordnung gefunden"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

            message += "\r\n";
            überführungsMeldungen += message;

            return;
          }

          try
          {
            string messageBoxText = "";

            if (anzahlBelege > 0)
            {
              if (anzahlBelege == 1)
              {
                messageBoxText = Sprachtools.Translate("Es wird ein Lieferschein sowie ein zugehöriger Rüstschein für den Kunden {0} erstellt.", vergleichsKunde.FirmBez1) + VorgangFortsetzenString(); // übersetzt
              }
              else
              {
                messageBoxText = Sprachtools.Translate("Es werden {0} Lieferscheine sowie zugehörige Rüstscheine für den Kunden {1} erstellt.", aktKommissionierliste.LiefAnIdList.Count, vergleichsKunde.FirmBez1) + VorgangFortsetzenString(); // übersetzt
              }
            }
            else
            {
              return;
            }

            if (MessageBox.Show(this, messageBoxText, Sprachtools.Translate("Lieferscheine generieren"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
              return;
            }

            worker.SetValue(belegCounter);
            worker.SetMaximum(anzahlBelege);

            foreach (int VergleichsbelegNr in aktKommissionierliste.LiefAnIdList)
            {
              newRS = null;

              Toolkit.BeginWait();
              worker.SetText(Sprachtools.Translate("Rüstscheine und Lieferscheine werden generiert...\n\n\rBeleg {0} von {1}", belegCounter, anzahlBelege)); // übersetzt

              // RüstscheinErzeugen returns the new slip through newRS, which is reset to null
              // before each ID. On a false result the row of AktPosition is marked and
              // AbortMessage is shown split on '#'.
              if (!(aktKommissionierliste.RüstscheinErzeugen(VergleichsbelegNr, vergleichsKunde, ref newRS)))
              {
                ListViewItem Lvi = FindByTag(aktKommissionierliste.AktPosition);
                UnstimmigkeitAnzeigenItem(Lvi);

                string[] messageParts = aktKommissionierliste.AbortMessage.Split('#');
                MessageBox.Show(this, messageParts[0], messageParts[1], MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
              }

              // The delivery note is only produced when a slip was returned. A failure here is
              // rethrown with the slip number, which the outer catch rolls back.
              if (newRS != null)
              {
                try
                {
                  Toolkit.BeginWait();
                  aktKommissionierliste.RüstscheinInLieferscheinÜberführen(newRS);
                }
                catch (Exception ex)
                {
                  throw new Exception(Sprachtools.Translate("Fehler beim Überführen des neu erstellten Rüstscheins (Nr. {0}) in einen Lieferschein\n\n\r", newRS.BelegNummer) + ex.Message);
                }
                finally
                {
                  Toolkit.EndWait();
                }

                Application.DoEvents();
              }

              worker.Increment(1);
              belegCounter++;
              Application.DoEvents();
            }

            überführungErfolgreich = true;
          }
          catch (Exception ex)
          {
            // Rolls back and rethrows with a picking-slip prefix; the outermost catch adds its own
            // prefix and stores the result in Fehler.
            dbConn.Rollback();
            throw new Exception(Sprachtools.Translate("Fehler beim Überführen der Auftragspositionen in einen neuen Rüstschein:\n\n\r") + ex.Message);
          }

          // Progress is set back to 1 before the success message is shown.
          belegCounter = 1;
          worker.SetValue(belegCounter);

          if (überführungErfolgreich)
          {
            if (anzahlBelege == 1)
            {
              MessageBox.Show(this, "Alle ausgewählten Positionen wurden erfolgreich in einen Lieferschein sowie einen zugehörigen Rüstschein überführt.", "Auftragspositionen erfolgreich überführt", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (anzahlBelege > 1)
            {
              MessageBox.Show(this, "Alle ausgewählten Positionen wurden erfolgreich in entsprechende Lieferscheine sowie zugehörige Rüstscheine überführt.", "Auftragspositionen erfolgreich überführt", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
          }
        }
        catch (Exception ex)
        {
          Fehler = Sprachtools.Translate("Fehler beim Überführen der Auftragspositionen in einen neuen Lieferschein:\n\n\r") + ex.Message;
        }
        finally
        {
          TimerThreadManager.EnableTimer();
        }
      }));

    }
  }
}
