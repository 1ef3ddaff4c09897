/*
 * Drives a cost-centre and cost-unit evaluation form: a search panel on the left lists cost
 * centres and cost units, and the tab on the right shows the account sheet entries for the
 * selected one. Selecting a list entry or changing the from/to period pushes the current entry
 * (kst), business year (jahr) and periods into the sheet panel and restarts its search. Printing
 * reads the same kst and jahr fields, so they must have been set by those handlers first. Both
 * print paths check the period range and year, build a parameter list and open a preview window as
 * an MDI child.
 */
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.Windows.Forms;

using WindowsControlLibrary.Benutzerverwaltung;
using BuchungModul;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul;
using FormularModul;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using Fenvito.Mailing;
using CallaTia;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Kostenstelle;
using FiBuModul.Sachkonto;
using FiBuModul.Buchungsperiode;
using ReWeModul.Sitzung;

namespace AuswertungModul
{
  public partial class KstKontenblätterFormular : ZephirBaseForm
  {
    /// <summary>
    /// Entry currently selected in either list; null means nothing is selected, which makes Drucken
    /// print the whole range instead of a single entry.
    /// </summary>
    private Kostenstelle kst;
    /// <summary>
    /// Business year of the from period; only Zeitraum_AuswahlGeändert assigns it, so until that
    /// handler has run it stays null and both print paths reject the request.
    /// </summary>
    private GeschaeftsJahr jahr;


    protected override IDatensatz Datensatz
    {
      get { return default(IDatensatz); } // Obsolet, wird nicht genutzt 
    }

    /// <summary>
    /// One mail object shared by all previews of this form; each print call overwrites its subject
    /// and attachment name.
    /// </summary>
    private MailMessage emh;

    /// ----------------------------------------------------------------------------------------------------
    /// <summary>
    /// Konstruktor für eine Kontensuche/Anzeige
    /// </summary>
    /// <param name="user">Der Benutzer, der die Eingabe ausführt</param>
    public KstKontenblätterFormular(User user)
      : this(user, false)
    {
    }

    /// <summary>
    /// Konstruktor für eine Kontensuche/Anzeige
    /// </summary>
    /// <param name="user">Der Benutzer, der die Eingabe ausführt</param>
    /// <param name="suche">Suche-Flag, welches mit true\/false den Suchmodus des Formulars anzeigt</param>
    public KstKontenblätterFormular(User user, bool suche)
      : base(user, LizenzTyp.Kostenrechnung, "26")
    {
      // Must run first, because InitZephirBaseClass and everything below use the controls it
      // creates.
      InitializeComponent();

      //Aufruf der Initialisierung
      InitZephirBaseClass(ucSuchPanel, tcFormular, suche);

      WindowState = FormWindowState.Maximized;

      // Zuweisung User zu den Controlls 
      ucKontenblätterSuchPanel.User = user;
      // Both panels get the same user, so the sheet panel and the search panel work with the same
      // account.
      ucSuchPanel.User = user;

      foreach (TabPage seite in tcFormular.TabPages)
      {
        // Each tab page gets the base form's change tracking.
        ChangedHandlerInstallieren(seite);
      }

      // Created here, before any print call can use it.
      emh = new MailMessage();

      LeereMaskeLaden(tcFormular);

      // Both lists feed the same kst field; whichever list changed last decides what is shown and
      // printed.
      ucSuchPanel.KostenstelleListView.SelectedIndexChanged += KostenstelleListView_SelectedIndexChanged;
      ucSuchPanel.KostenträgerListView.SelectedIndexChanged += KostenträgerListView_SelectedIndexChanged;

      ucSuchPanel.PeriodeVon.AuswahlGeändert += Zeitraum_AuswahlGeändert;
      ucSuchPanel.PeriodeBis.AuswahlGeändert += Zeitraum_AuswahlGeändert;
      // If no current booking period can be found, the message is shown and the form still opens
      // with empty periods, and printing then fails the period null check.
      try
      {
        // The same period goes into both fields, so the initial range is a single period within
        // one year.
        BuchungPeriode aktPeriode = BuchungPeriode.GetAktBuchungsPeriode();
        ucSuchPanel.PeriodeVon.BuchPeriode = aktPeriode;
        ucSuchPanel.PeriodeBis.BuchPeriode = aktPeriode;
      }
      catch (ApplicationException ex)
      {
        MessageBox.Show(ex.Message, Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      // Replaces the base toolbar buttons before the form is put into read-only mode.
      LoadDefaultButtons();
      Editiermodus(false);

      //Standardtab setzen
      tcFormular.SelectedTab = tabEinzel;
      // Clears the sheet and kst so the form starts with no selection, before the search panel
      // runs its first search.
      KeineKSTAusgewählt();
      ucSuchPanel.SuchfeldFokussieren();
      ucSuchPanel.SucheBeginnen();
    }

    public void MaskeLaden(SachKonto aktSachKonto)
    {
      isLoading = true;

      isLoading = false;
    }

    public void MaskeLaden(Sitzung aktSitzung)
    {
      isLoading = true;

      isLoading = false;
    }

    protected override void UpdateButtons()
    {
      return;
    }

    #region Aufgerufene Auswertung

    /// <summary>
    /// Resets the form to the no-selection state, used at start-up and when a list loses its
    /// selection.
    /// </summary>
    private void KeineKSTAusgewählt()
    {
      // Edit mode is turned off only when pageflag is false.
      if (pageflag == false)
        Editiermodus(false);

      LeereMaskeLaden(tcFormular);

      ucKontenblätterSuchPanel.KontenblätterListView.Items.Clear();
      // With kst cleared, Drucken and the print menu route to the list printout.
      kst = null;
    }

    #endregion

    #region Buttons

    protected override void Neu()
    {
    }

    protected override void Bearbeiten()
    {
    }

    protected override bool Speichern()
    {
      return true;
    }

    protected override void Verwerfen()
    {
    }

    protected override void Löschen()
    {
    }

    protected override void Drucken()
    {
      // Die gewählte Kostenstelle oder alle Kostenstellen bzw. Kostenträger werden gedruckt.
      if (kst != null)
        DruckenEinzel();
      else
        DruckenListe();
    }

    #endregion

    #region Drucken

    /// <summary>
    /// Drucken Sie eine einzelne Kostenstelle \/ Kostenträger.
    /// </summary>
    private void DruckenEinzel()
    {
      // The checks run in this order because the JahrID comparisons would dereference a null
      // period if the null check did not come first.
      try
      {
        if ((ucSuchPanel.PeriodeVon.BuchPeriode == null) || (ucSuchPanel.PeriodeBis.BuchPeriode == null))
          throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen gültigen Zeitraum aus!"));
        // Example: from period in one year and to period in the next fails here even when both
        // periods are set.
        if (ucSuchPanel.PeriodeVon.BuchPeriode.JahrID != ucSuchPanel.PeriodeBis.BuchPeriode.JahrID)
          throw new ApplicationException(Sprachtools.Translate("Die Auswertung ist nur innerhalb eines Geschäftsjahres möglich."));
        // Also fails when jahr belongs to a different year than the from period, for instance when
        // the last period change was rejected and jahr still holds the older year.
        if ((jahr == null) || (jahr.ID != ucSuchPanel.PeriodeVon.BuchPeriode.JahrID) || (jahr.JahrTyp == JahrTyp.Kein))
          throw new ApplicationException(Sprachtools.Translate("Die Auswertung ist nur für das aktuelle Vor- und Vorvorjahr möglich"));

        // Drucken only calls this when kst is set, but the Einzelnachweis menu item calls it
        // directly, so with no selection it returns without any output.
        if (kst != null)
        {
          var ae = AuswertungEinrichtung.GetEinrichtung(user);
          var al = new ArrayList();
          al.Add(new FormParam("PeriodeID1", ucSuchPanel.PeriodeVon.PeriodeID));
          al.Add(new FormParam("PeriodeID2", ucSuchPanel.PeriodeBis.PeriodeID));
          // Start and end of the account range are the same number, so the report covers only this
          // one entry.
          al.Add(new FormParam("KontoID1", kst.Nummer));
          al.Add(new FormParam("KontoID2", kst.Nummer));
          al.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
          al.Add(new FormParam("Währung", "EURO"));
          al.Add(new FormParam("GeschäftsjahrID", jahr.ID));
          al.Add(new FormParam("KundenKZ", KontoArt.Kunde.Bezeichnung));
          al.Add(new FormParam("LieferantenKZ", KontoArt.Lieferant.Bezeichnung));
          al.Add(new FormParam("Druckdatum", ae.Druckdatum));
          al.Add(new FormParam("Druckzeit", ae.Druckzeit));
          al.Add(new FormParam("SKR", FiBuParameter.GetFibuParameter().SKR.ID));
          al.Add(new FormParam("SeiteJeKonto", ae.SeiteJeKonto));

          PreviewForm frm;
          // The two branches differ only in the fourth PreviewForm argument and in the mail
          // subject and attachment name, chosen by the entry's type.
          if (kst.Typ == KstKtrTyp.Kostenstelle)
          {
            //für e-mail
            emh.Betreff = "KST";
            emh.Anhang = "KST";
            frm = new PreviewForm(user, 10, 1, 17, 0, al, null, emh, null);
          }
          else
          {
            //für e-mail
            emh.Betreff = "KTR";
            emh.Anhang = "KTR";
            frm = new PreviewForm(user, 10, 1, 18, 0, al, null, emh, null);
          }

          frm.Caption = "Kostenstelle/-träger : " + kst.Nummer;
          MdiHelper.AddChild(frm, this);
        }
      }
      catch (ApplicationException ex)
      {
        // Every failed check ends here, so the user gets a notification and no preview opens.
        ZephirEvents.Notification(ex);
      }
    }

    /// <summary>
    /// Druckt die Liste der Kosten'stellen\/träger' im Suchtab.
    /// </summary>
    private void DruckenListe()
    {
      try
      {
        if ((ucSuchPanel.PeriodeVon.BuchPeriode == null) || (ucSuchPanel.PeriodeBis.BuchPeriode == null))
          throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen gültigen Zeitraum aus!"));
        if (ucSuchPanel.PeriodeVon.BuchPeriode.JahrID != ucSuchPanel.PeriodeBis.BuchPeriode.JahrID)
          throw new ApplicationException(Sprachtools.Translate("Die Auswertung ist nur innerhalb eines Geschäftsjahres möglich."));
        if ((jahr == null) || (jahr.ID != ucSuchPanel.PeriodeVon.BuchPeriode.JahrID) || (jahr.JahrTyp == JahrTyp.Kein))
          throw new ApplicationException(Sprachtools.Translate("Die Auswertung ist nur für das aktuelle Vor- und Vorvorjahr möglich"));

        var ae = AuswertungEinrichtung.GetEinrichtung(user);
        var al = new ArrayList();
        al.Add(new FormParam("PeriodeID1", ucSuchPanel.PeriodeVon.PeriodeID));
        al.Add(new FormParam("PeriodeID2", ucSuchPanel.PeriodeBis.PeriodeID));
        // Unlike the single printout, the range runs from the first to the last number of the type
        // currently chosen in the search panel.
        al.Add(new FormParam("KontoID1", Kostenstelle.ErsteNummer(ucSuchPanel.Typ)));
        al.Add(new FormParam("KontoID2", Kostenstelle.LetzteNummer(ucSuchPanel.Typ)));
        al.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
        al.Add(new FormParam("Währung", "EURO"));
        al.Add(new FormParam("GeschäftsjahrID", jahr.ID));
        al.Add(new FormParam("KundenKZ", KontoArt.Kunde.Bezeichnung));
        al.Add(new FormParam("LieferantenKZ", KontoArt.Lieferant.Bezeichnung));
        al.Add(new FormParam("Druckdatum", ae.Druckdatum));
        al.Add(new FormParam("Druckzeit", ae.Druckzeit));
        al.Add(new FormParam("SKR", FiBuParameter.GetFibuParameter().SKR.ID));
        al.Add(new FormParam("SeiteJeKonto", ae.SeiteJeKonto));

        PreviewForm frm;
        // The type comes from the search panel, not from kst, because no single entry is needed
        // here.
        if (ucSuchPanel.Typ == KstKtrTyp.Kostenstelle)
        {
          //für e-mail
          emh.Betreff = "KST";
          emh.Anhang = "KST";
          frm = new PreviewForm(user, 10, 1, 17, 0, al, null, emh, null);
        }
        else
        {
          //für e-mail
          emh.Betreff = "KTR";
          emh.Anhang = "KTR";
          frm = new PreviewForm(user, 10, 1, 18, 0, al, null, emh, null);
        }

        // The caption shows the same first and last numbers that were passed as KontoID1 and
        // KontoID2.
        frm.Caption = "Kostenstellen/-träger : " + Kostenstelle.ErsteNummer(ucSuchPanel.Typ) + " - " + Kostenstelle.LetzteNummer(ucSuchPanel.Typ);
        MdiHelper.AddChild(frm, this);
      }
      catch (ApplicationException ex)
      {
        ZephirEvents.Notification(ex);
      }
    }

    #endregion

    private void LoadDefaultButtons()
    {
      // Clearing first means only these three buttons remain; buDrucken keeps the dropdown with
      // the two print variants set up in the designer.
      toolBar.Buttons.Clear();

      toolBar.Buttons.AddRange(new[]
                                 {
                                   buDrucken,
                                   buHilfe,
                                   buBeenden
                                 });
    }

    #region controll

    /// <summary>
    /// Das aktive Element der Kostenträger ListView wird ausgewechselt.<br/>
    /// Lädt die entsprechende Maske.
    /// Das heißt lädt den entsprechenden Kostenträger.<br/>
    /// </summary>
    /// <param name="sender">Die ListView</param>
    /// <param name="e">nicht verwendet</param>
    public void KostenträgerListView_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        // Felder und Maske allgemein
        if (ucSuchPanel.KostenträgerListView.SelectedItems.Count > 0)
        {
          // Each list item's Tag must hold a boxed int ID, which is used to load the entry for the
          // form's user.
          kst = new Kostenstelle(user, (int)ucSuchPanel.KostenträgerListView.SelectedItems[0].Tag);
          tcFormular.SelectedTab = tabEinzel;

          // die ListView wird entsprechend neu gefüllt
          ucKontenblätterSuchPanel.KstKtr = kst;
          // jahr is passed as it stands and may still be null if no period change has been handled
          // yet.
          ucKontenblätterSuchPanel.Jahr = jahr;
          ucKontenblätterSuchPanel.SucheBeginnen();
        }
        else
        {
          // An empty selection, such as while a list is being refilled, clears the sheet and kst.
          KeineKSTAusgewählt();
        }
      }
      catch (ApplicationException ex)
      {
        ZephirEvents.Notification(ex);
      }
    }



    public void KostenstelleListView_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        // Felder und Maske allgemein
        if (ucSuchPanel.KostenstelleListView.SelectedItems.Count > 0)
        {
          // Same steps as the cost-unit handler, so both lists set kst and refresh the sheet panel
          // in the same way.
          kst = new Kostenstelle(user, (int)ucSuchPanel.KostenstelleListView.SelectedItems[0].Tag);
          tcFormular.SelectedTab = tabEinzel;

          // die ListView wird entsprechend neu gefüllt
          ucKontenblätterSuchPanel.KstKtr = kst;
          ucKontenblätterSuchPanel.Jahr = jahr;
          ucKontenblätterSuchPanel.SucheBeginnen();
        }
        else
        {
          KeineKSTAusgewählt();
        }
      }
      catch (ApplicationException ex)
      {
        ZephirEvents.Notification(ex);
      }
    }

    /// <summary>
    /// Runs the single printout directly, without the kst check that Drucken makes.
    /// </summary>
    private void miEinzel_Click(object sender, EventArgs e)
    {
      DruckenEinzel();
    }

    private void miKontenliste_Click(object sender, EventArgs e)
    {
      DruckenListe();
    }

    /// <summary>
    /// Die Auswahl der gewählten 'Vonperiode\/Bisperiode' wurde geändert
    /// und die KST\/KTR-Listview wird angepasst.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Zeitraum_AuswahlGeändert(object sender, EventArgs e)
    {
      // A half-filled range is ignored silently, so the panel keeps its previous periods and year.
      if ((ucSuchPanel.PeriodeVon.BuchPeriode == null) || (ucSuchPanel.PeriodeBis.BuchPeriode == null))
        return;

      // A cross-year range is rejected before anything is copied, so the sheet panel and jahr keep
      // their old values.
      if (ucSuchPanel.PeriodeVon.BuchPeriode.JahrID != ucSuchPanel.PeriodeBis.BuchPeriode.JahrID)
      {
        MessageBox.Show(Sprachtools.Translate("Die Auswertung ist nur innerhalb eines Geschäftsjahres möglich."));
        ucSuchPanel.PeriodeVon.Focus();
        return;
      }

      ucKontenblätterSuchPanel.PeriodeVon = ucSuchPanel.PeriodeVon.BuchPeriode;
      ucKontenblätterSuchPanel.PeriodeBis = ucSuchPanel.PeriodeBis.BuchPeriode;

      // jahr is rebuilt from the from period's year with User.Current, not with the form's user
      // field.
      jahr = new GeschaeftsJahr(User.Current, ucSuchPanel.PeriodeVon.BuchPeriode.JahrID);
      // Even when the year type is Kein, jahr has already been replaced, so later print attempts
      // fail the year check until a valid year is chosen.
      if (jahr.JahrTyp != JahrTyp.Kein)
      {
        ucKontenblätterSuchPanel.KstKtr = kst;
        ucKontenblätterSuchPanel.Jahr = jahr;
        ucKontenblätterSuchPanel.SucheBeginnen();
      }
      else
      {
        MessageBox.Show(Sprachtools.Translate("Die Auswertung ist nur für das aktuelle Vor- und Vorvorjahr möglich"));
        ucSuchPanel.PeriodeVon.Focus();
      }
    }

    #endregion

  }
}
