/*
 * Partial form for a standard booking dialog. It sends toolbar buttons and function keys to
 * booking actions, and places the focus according to the current session (aktSitzung) and booking
 * (aktBuchung). It also re-runs the open-item selection handler after Kurs or the document date
 * changes. The isLoading and inserting flags are the state shared across these handlers.
 */
using System;
using WindowsControlLibrary.Misc;
using System.Windows.Forms;

using WindowsControlLibrary;
using FiBuModul;
using Stammdaten;
using WindowsControlLibrary.Globalization;
using System.ComponentModel.Design.Serialization;
using DatabaseLibrary;


namespace BuchungModul
{
  public partial class StandardbuchungDialog1 : ZephirBaseForm
  {
    #region Event-Handler

    private void tbKursOP_Validated(object sender, EventArgs e)
    {
      // An empty field leaves aktBuchung.Kurs unchanged; otherwise the selection handler is re-run
      // so values that depend on Kurs are refreshed.
      if (!String.IsNullOrEmpty(tbKursOP.Text))
      {
        aktBuchung.Kurs=tbKursOP.Value;
        OPListView_SelectedIndexChanged(sender, e);
      }
    }
    #endregion
    #region Funktionen
    protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
    {
      // buBeenden is handled before the base call, so the base handler never sees it.
      if (e.Button==buBeenden)
      {
        Close();
        return;
      }
      base.OnToolbarButtonClick (e);
      if (e.Button==buAufteilen)
        this.Aufteilen();
      else if (e.Button==buValuta)
        this.ValutaBuchen();
      else if (e.Button==buOhneOP)
        this.ZahlungOhneOP();
      else if (e.Button==buSkonto)
        this.SkontoEinAus();
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      switch(keyData)
      {
        // F5 and F8 fall back to search-panel actions when their button is disabled; returning
        // true keeps the base class from handling the key again.
        case Keys.F5:
          if (buValuta.Enabled)
            ValutaBuchen();
          else
            ucSuchPanel.SucheBeginnen();
          return true;
        case Keys.F8:
          if (buAufteilen.Enabled)
            Aufteilen();
          else
            ucSuchPanel.Listenwechsel();
          return true;
        case Keys.F9:
          ZahlungOhneOP();
          return true;
        case Keys.F10:
          // For Herkunft.Störbuchungen, F10 is swallowed and the tab does not switch.
          if (herkunftBuchung==Herkunft.Störbuchungen)
            return true;
          if (tcFormular.SelectedTab==tabStandard)
            tcFormular.SelectedTab=tabOP;
          else
            tcFormular.SelectedTab=tabStandard;
          return true;
        case Keys.F12:
          SkontoEinAus();
          return true;
      }
      
      return base.ProcessCmdKey (ref msg, keyData);
    }

    public void FocusSetzen()
    {
      
    if (tcFormular.SelectedTab == tabStandard)
    {
     // Because of short-circuiting, SitzungSuchen is only called when no session is set yet; if
     // that lookup fails, the focus goes to ucSitzung1.
     if (aktSitzung == null && ucSitzung1.SitzungSuchen() || aktSitzung != null)
     {
      if (aktSitzung != null && aktBuchung != null)
      {
        ucSuchPanel.SitzungID = aktSitzung.ID;
        ucSuchPanel.SucheBeginnen();
        // inserting is true only for the duration of InsertNewItem, so handlers triggered by the
        // insertion can check it.
        inserting = true;
        ListViewItem lvItem = new ListViewItem();
        lvItem.Tag = aktBuchung.ID;
        ucSuchPanel.BuchungListView.InsertNewItem(aktBuchung.ID);
        inserting = false;
        tbBelegdatum.Focus();
      }
      else if (aktSitzung == null && aktBuchung != null)
      {
      ucSitzung1.Focus();
      } 

      else
      {
       Editiermodus(false);
       ucSuchPanel.SuchfeldFokussieren();
      }
     }
     else
     {
      ucSitzung1.Focus();
     }
    }
    else
    {
      if (aktSitzung == null && ucSitzung2.SitzungSuchen() || aktSitzung != null)
      {
       if (aktSitzung != null && aktBuchung != null)
       {
         ucSuchPanel.SitzungID = aktSitzung.ID;
         ucSuchPanel.SucheBeginnen();
         inserting = true;
         ListViewItem lvItem = new ListViewItem();
         lvItem.Tag = aktBuchung.ID;
         ucSuchPanel.BuchungListView.InsertNewItem(aktBuchung.ID);
         inserting = false;
         ucPersKonto.Focus();
       }
       else 
       {
        ucSitzung2.Focus();
       }
      }
      else if (aktSitzung == null && aktBuchung != null)
      {
        ucSitzung2.Focus();
      }      
      else
      {
      Editiermodus(false);
      ucSuchPanel.SuchfeldFokussieren();
      }
    }
    }
    #endregion
    #region Methoden

    private void StandardbuchungDialog1_Load(object sender, System.EventArgs e)
    {
      // The height is saved before buErweiternOP_Click is invoked with null arguments on load.
      originalHeight=opSuchPanel.Height;
      buErweiternOP_Click(null, null);
    }

    private void dateBeleg_Validated(object sender, System.EventArgs e)
    {
      // The discount is recalculated only for new bookings and never while a booking is being
      // loaded; the open-item handler is re-run only if an open item is selected.
      if (aktBuchung != null && aktBuchung.IsNew && !isLoading) 
      {
        OffenePosten.Skontoabzug(dateBeleg.ZephirValue, ucPersKonto.Konto);
        if (aktOP!=null)
          OPListView_SelectedIndexChanged(null, null);
      }
    }

    private void cobDatevSchlüssel_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (aktBuchung==null || isLoading)
        return;

      Konto kto=ucKontoHaben.Konto;
      // Both the debit and credit accounts must be set before a key change is accepted; otherwise
      // the user gets a notification.
      if (kto==null || ucKontoSoll.Konto==null)
      {
        ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie Konten ein!") );
        return;
      }
    }
    #endregion

    public static Standardbuchung AktuelleBuchung
    {
      // Read-only static access to statBuchung, shared across all instances.
      get{return statBuchung;}
    }
  }
}
