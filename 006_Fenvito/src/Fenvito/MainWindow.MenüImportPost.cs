using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base.Helper;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using CallaTia;
using WindowsControlLibrary;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Net.NetworkInformation;
using BelegeModul;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;

namespace Fenvito
{
  /// <summary>
  /// Hauptfenster von WaWi
  /// </summary>
  public partial class MainWindow : Form, ISerienSuche, IDetailLagerkonsistenz, IInventurStarter
  {
    #region Methoden


    #region ZV
    private void miZVVerbuchung_Click(object sender, EventArgs e)
    {
      try
      {
        // The order must stay BeginAddChild, then build, then EndAddChild. A false result ends the
        // handler before any form is constructed.
        if (!MdiHelper.BeginAddChild(typeof(Zahlungsverkehr.Verbuchen.ZahlungVerbuchenFormular), true))
          return;

        // The main window is maximized before the payment form is built, so the child opens inside
        // the enlarged frame.
        WindowState = FormWindowState.Maximized;

        Zahlungsverkehr.Verbuchen.ZahlungVerbuchenFormular f = new Zahlungsverkehr.Verbuchen.ZahlungVerbuchenFormular(this.user);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        // EndAddChild(null) runs for every exception, so a BeginAddChild that succeeded is always
        // matched by an EndAddChild, even when no form was built.
        MdiHelper.EndAddChild(null);
        // Licence failures are swallowed here because the licence check reports them itself. Any
        // other exception is rethrown, but only after EndAddChild(null) has closed the pending
        // add.
        if (!(ex is CallaTia.LicenseException))
          throw;
      }

    }
    #endregion

    #region FiBu

    private void miBilanz_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(AuswertungModul.BilanzStartFormular)))
          return;

        AuswertungModul.BilanzStartFormular f = new AuswertungModul.BilanzStartFormular(user, true);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    #endregion

    #region Personal

    private void miEinsatzPlanung_Click(object sender, EventArgs e)
    {
      // The personnel role is checked outside the try. A false result ends the handler without a
      // message from this method.
      if (!CheckRolePersonal())
        return;

      try
      {
        // The role check runs before BeginAddChild, so a denied user never starts adding a child.
        // Its SecurityException goes to the first catch, which shows the message and rethrows
        // nothing.
        User.Current.RolePermissionEx("BA", RoleAccess.Read);

        if (!MdiHelper.BeginAddChild(typeof(Betriebskalender.EinsatzPlanung.EinsatzPlanungFormular)))
          return;

        Betriebskalender.EinsatzPlanung.EinsatzPlanungFormular f = new Betriebskalender.EinsatzPlanung.EinsatzPlanungFormular(user);
        MdiHelper.EndAddChild(f);
      }
      catch (System.Security.SecurityException ex)
      {
        CallaTia.Rechte.SecurityMsgBox(ex.Message);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }

    } 
    #endregion

    #region Auswertung



    private void miKennzahlen_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(AuswertungModul.KennzahlenFormular)))
          return;

        AuswertungModul.KennzahlenFormular f = new AuswertungModul.KennzahlenFormular(user);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
       // This follows the shared pattern. Only licence exceptions stop here, and all others
       // propagate after cleanup.
       if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    #endregion

    #region Artikel

    private void miStaffeldefinitionen_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(WaWi.Artikel.Staffeldefinitionen.StaffeldefinitionenFormular)))
          return;

        // User.Current is passed here instead of the user field the other handlers pass.
        WaWi.Artikel.Staffeldefinitionen.StaffeldefinitionenFormular f = new WaWi.Artikel.Staffeldefinitionen.StaffeldefinitionenFormular(User.Current);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    #endregion

    #region Pim

    //Kontakte
#if false // miKontakte_Click: the fuller copy stands in the other half of MainWindow
    private void miKontakte_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(MarketingModul.KontaktForm)))
          return;

        MarketingModul.KontaktForm f = new MarketingModul.KontaktForm(user);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
       if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }
#endif

    #endregion

    #region Perioden

    private void miUStErklärung_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(PeriodenAbschluss.UStErklärungFormular)))
          return;

        // The window is maximized before the form is constructed, as with the payment posting
        // form.
        WindowState = FormWindowState.Maximized;

        PeriodenAbschluss.UStErklärungFormular f = new PeriodenAbschluss.UStErklärungFormular(user);
        MdiHelper.EndAddChild(f);
       
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
       if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    #endregion

    #region Stammdaten

    private void miArtikelHistorie_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(WaWi.Artikel.Auswertung.Historie.ArtikelHistorieFormular)))
          return;

        // This form is built without a user argument. Access depends only on what BeginAddChild
        // checks.
        WaWi.Artikel.Auswertung.Historie.ArtikelHistorieFormular f = new WaWi.Artikel.Auswertung.Historie.ArtikelHistorieFormular();
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    #endregion

    #region PersonalModul

#if false // miLeiharbeiter_Click: the fuller copy stands in the other half of MainWindow
    private void miLeiharbeiter_Click(object sender, EventArgs e)
    {
      if (!CheckRolePersonal())
        return;

      try
      {
        // The code "32" is passed as it stands. Permission is checked before any child form is
        // begun.
        User.Current.RolePermissionEx("32", RoleAccess.Read);
        if (!MdiHelper.BeginAddChild(typeof(PersonalModul.LeiharbeiterFormular)))
          return;
        
        PersonalModul.LeiharbeiterFormular f = new PersonalModul.LeiharbeiterFormular();
        MdiHelper.EndAddChild(f);
      }
      catch (System.Security.SecurityException ex)
      {
        CallaTia.Rechte.SecurityMsgBox(ex.Message);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
       if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }
#endif

    #endregion

    #region LogistikModul

    private void miIntrastat_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(Logistik.Intrastat.IntrastatFormular)))
          return;

        Logistik.Intrastat.IntrastatFormular f = new Logistik.Intrastat.IntrastatFormular(user);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    #endregion

    #region Marketing

    private void miAdressen_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(WaWi.Geschäftspartner.MarketingModul.AdressenFormular)))
          return;

        WaWi.Geschäftspartner.MarketingModul.AdressenFormular f = new WaWi.Geschäftspartner.MarketingModul.AdressenFormular(user);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    #endregion

    #region VDA

    private void miImportVDA4905_Click(object sender, EventArgs e)
    {
      // This call has no try or catch here, so licence and other exceptions from the import reach
      // the caller unchanged.
      WaWi.Belege.Verkauf.VerkaufsBelegeFormular.VDA4905import(this);
    }

    private void miHistorieVDA4905_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(VDA.ImportHistorieFormular)))
          return;

        VDA.ImportHistorieFormular f = new VDA.ImportHistorieFormular();
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    #endregion

    #region Import

    private void miImport_Click(object sender, EventArgs e)
    {
      // The timer is disabled before the try. When BeginAddChild refuses, the import form already
      // open keeps it off until it closes; when the form fails to build, the catch below enables it
      // again. Otherwise the Closed handler attached below enables it when the form closes.
      TimerThreadManager.DisableTimer();
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(Import.ImportFromular)))
          return;

        Import.ImportFromular f = new Import.ImportFromular(user);
        // The handler is attached before EndAddChild, so it is already in place once the form has
        // been handed over.
        f.Closed += form_Closed;
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        TimerThreadManager.EnableTimer();
        if (!(ex is CallaTia.LicenseException))
          throw;
      }

    }

    #endregion

    #region DOcPath

    private void miDokumente_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(DocPathFormular)))
          return;

        DocPathFormular f = new DocPathFormular(user);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    #endregion

    #region PIMModul

    private void miTermine_Click(object sender, EventArgs e)
    {
      
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(PIMModul.TermineFormular)))
          return;

        PIMModul.TermineFormular f = new PIMModul.TermineFormular(user);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
       if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    private void miArbeitszeit_Click(object sender, EventArgs e)
    {
      try
      {
        // This handler has no CheckRolePersonal step. Only the role code "33" is checked before
        // the form is begun.
        User.Current.RolePermissionEx("33", RoleAccess.Read);
        
        if (!MdiHelper.BeginAddChild(typeof(PersonalModul.Arbeitszeiterfassung.ArbeitszeitFormular)))
          return;

        PersonalModul.Arbeitszeiterfassung.ArbeitszeitFormular f = new PersonalModul.Arbeitszeiterfassung.ArbeitszeitFormular();
        MdiHelper.EndAddChild(f);
      }
      catch (System.Security.SecurityException ex)
      {
        CallaTia.Rechte.SecurityMsgBox(ex.Message);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    /// <summary>
    /// This opens the same form type as miTermine_Click, with the same argument. The two menu items
    /// lead to one kind of child.
    /// </summary>
    private void miKalender_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(PIMModul.TermineFormular)))
          return;

        PIMModul.TermineFormular f = new PIMModul.TermineFormular(user);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    } 

    #endregion

    private void miTaschenrechner_Click(object sender, EventArgs e)
    {
      try
      {
        // "calc" is resolved by the shell. Any start failure is only reported, and the main window
        // carries on.
        Process.Start("calc");
      }
      catch (Exception ex)
      {
        // A failure is shown as a notification instead of being rethrown, so a missing calculator
        // does not end the click handler with an error.
        FenvitoEvents.Notification(ex);
      }
    }

    private void miInfoBenutzer_Click(object sender, EventArgs e)
    {
      using (UserDialog dialog = new UserDialog(User.Current))
      {
        // The dialog is refreshed before it is shown modally, so it opens with current data for
        // User.Current.
        dialog.Aktualisieren();
        dialog.ShowDialog();
      }
    }

    private void miAuswertungEinrichtung_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(AuswertungModul.AuswertungEinrichtungFormular)))
          return;
        AuswertungModul.AuswertungEinrichtungFormular f = new AuswertungModul.AuswertungEinrichtungFormular(user);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }



    }

    private void miUnternehmensstruktur_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(PersonalModul.Unternehmensstruktur.UnternehmensstrukturFormular)))
          return;
        PersonalModul.Unternehmensstruktur.UnternehmensstrukturFormular f = new PersonalModul.Unternehmensstruktur.UnternehmensstrukturFormular();
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    private void miWarennummern_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(Logistik.Intrastat.IntraWarenNrFormular)))
          return;

        Logistik.Intrastat.IntraWarenNrFormular f = new Logistik.Intrastat.IntraWarenNrFormular(user);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    private void miMandantenDokumente_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(DocControlDialog)))
          return;

        DocControlDialog f = new DocControlDialog(user);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    private void miRechnungswesenDokumente_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(ReWeModul.Rechnungswesendokumente)))
          return;

        // The licence type and the code "4E" are passed unchanged to the form.
        ReWeModul.Rechnungswesendokumente f = new ReWeModul.Rechnungswesendokumente(user, LizenzTyp.Rechnungswesen, "4E");
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    private void miBelegkonsistenzprüfung_Click(object sender, EventArgs e)
    {
      // The wait cursor covers only the constructor. It is reset before ShowDialog, so the modal
      // dialog is not shown with a wait cursor.
      Cursor = Cursors.WaitCursor;
      using (var f = new Belegkonsistenzprüfung(this))
      {
        Cursor = Cursors.Default ;
        // The dialog is modal and is not added through MdiHelper, so it blocks the main window until
        // closed.
        f.ShowDialog();
      }
    }

    private void miSLHistory_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(WaWi.Artikel.Auswertung.Historie.StücklistenHistorieFormular)))
          return;

        WaWi.Artikel.Auswertung.Historie.StücklistenHistorieFormular f = new WaWi.Artikel.Auswertung.Historie.StücklistenHistorieFormular();
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }

    }


    private void miEingangsbelegBuchung_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(BelegVerbuchen.EinkaufbelegverbuchenForm)))
          return;

        BelegVerbuchen.EinkaufbelegverbuchenForm f = new BelegVerbuchen.EinkaufbelegverbuchenForm();
        MdiHelper.EndAddChild(f);

        // Focus is set only after EndAddChild, once the form has been handed over. Calling it
        // earlier would act on a form not yet added.
        f.FocusSetzen();
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }




    private void miAusgangsbelegBuchung_Click(object sender, EventArgs e)
    {

      try
      {
        if (!MdiHelper.BeginAddChild(typeof(BelegVerbuchen.VerkaufbelegverbuchenForm)))
          return;

        BelegVerbuchen.VerkaufbelegverbuchenForm f = new BelegVerbuchen.VerkaufbelegverbuchenForm();
        MdiHelper.EndAddChild(f);

        // As with incoming documents, focus is set after the form is handed over.
        f.FocusSetzen();
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }

    }




    private void miMaterial_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(WaWi.Artikel.Artikelstamm.ArtikelFormular)))
          return;

        // The material master is the built article form with the material filter (README: PPS MaterialFormular).
        var f = new WaWi.Artikel.Artikelstamm.ArtikelFormular(WaWi.Artikel.Artikelstamm.Artikelsuche.SuchePPSinWaWi.nurMaterial, false, "");
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    private void miBenutzerimport_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(Benutzerimport.Dialoge.Importdialog)))
          return;

        // The import mode is fixed, so this menu entry always opens the dialog in that one mode.
        Benutzerimport.Dialoge.Importdialog f = new Benutzerimport.Dialoge.Importdialog(user, WindowsControlLibrary.Interfaces.ImportModus.Benutzeranden);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    private void Kalkulationsvorgabe_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(PPS.Planung.Technologien.Kalkulation.KalkSchemaForm)))
          return;      

        PPS.Planung.Technologien.Kalkulation.KalkSchemaForm f = new PPS.Planung.Technologien.Kalkulation.KalkSchemaForm();
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    private void miBilanzaufbau_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(FiBuModul.AuswertungsAufbau.Bilanz.BilanzaufbauFormular)))
          return;

        FiBuModul.AuswertungsAufbau.Bilanz.BilanzaufbauFormular f = new FiBuModul.AuswertungsAufbau.Bilanz.BilanzaufbauFormular(user);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    private void miPostbücher_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(PostbuchModul.PostbuchFormular)))
          return;            
        // The post book form gets the user. Setup and letter forms follow the same pattern.
        PostbuchModul.PostbuchFormular f = new PostbuchModul.PostbuchFormular(user);   
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    private void miBriefdokumente_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(PostbuchModul.BriefeFormular)))
          return;

        PostbuchModul.BriefeFormular f = new PostbuchModul.BriefeFormular(user);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    private void miPostbuchEinrichtung_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(PostbuchModul.PostEinrichtungFormular)))
          return;
        PostbuchModul.PostEinrichtungFormular f= new PostbuchModul.PostEinrichtungFormular(user);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    private void miBriefeEinrichtung_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(PostbuchModul.BriefeEinrichtungFormular)))
          return;
        PostbuchModul.BriefeEinrichtungFormular f = new PostbuchModul.BriefeEinrichtungFormular(user);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

    private void miLizenzverwaltung_Click(object sender, EventArgs e)
    {
      try
      {
        // The second argument true is passed here, as for payment posting and stock movements.
        // Most other handlers use the one-argument call.
        if (!MdiHelper.BeginAddChild(typeof(KundenModul.Lizenzverwaltung), true))
          return;
        KundenModul.Lizenzverwaltung f = new KundenModul.Lizenzverwaltung(user);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }

#if false // miLagerbewegung_Click: the fuller copy stands in the other half of MainWindow
    private void miLagerbewegung_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(LagerModul.LagerBewegungForm), true))
          return;
        // This uses the two-argument BeginAddChild with true, like licence management.
        LagerModul.LagerBewegungForm f = new LagerModul.LagerBewegungForm(user);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }
#endif

    #region HILFE

    private void miHilfeWaWi_Click(object sender, EventArgs e)
    {
      try
      {
        // The wait cursor is set inside the try, and the finally block resets it whether the help
        // form opens or throws.
        Cursor = Cursors.WaitCursor;

        // An empty topic string opens the manual without a specific section.
        HilfeToolkit.HilfeForm(this, HandBuchTyp.Waagen, "");
      }
      catch (Exception ex)
      {
        FenvitoEvents.Notification(ex);
      }
      finally
      {
        // This runs even after a notification, so a failed help call never leaves the wait cursor
        // behind.
        Cursor = Cursors.Default;
      }
    }

    private void miHilfeFibu_Click(object sender, EventArgs e)
    {
      try
      {
        Cursor = Cursors.WaitCursor;

        HilfeToolkit.HilfeForm(this, HandBuchTyp.Fibu, "");
      }
      catch (Exception ex)
      {
        FenvitoEvents.Notification(ex);
      }
      finally
      {
        Cursor = Cursors.Default;
      }            
    }

    private void miHilfePPS_Click(object sender, EventArgs e)
    {
      try
      {
        Cursor = Cursors.WaitCursor;

        HilfeToolkit.HilfeForm(this, HandBuchTyp.PPS, "");
      }
      catch (Exception ex)
      {
        FenvitoEvents.Notification(ex);
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    private void miHilfeAdministration_Click(object sender, EventArgs e)
    {
      try
      {
        Cursor = Cursors.WaitCursor;

        HilfeToolkit.HilfeForm(this, HandBuchTyp.Administration, "");
      }
      catch (Exception ex)
      {
        FenvitoEvents.Notification(ex);
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    private void miHilfeTastenkürzel_Click(object sender, EventArgs e)
    {
      try
      {
        Cursor = Cursors.WaitCursor;

        // The same manual type as the WaWi help is used, with the topic "funktionen" to jump to
        // the shortcut section instead of the start.
        HilfeToolkit.HilfeForm(this, HandBuchTyp.Waagen, "funktionen");
      }
      catch (Exception ex)
      {
        FenvitoEvents.Notification(ex);
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    private void miNewsIndex_Click(object sender, EventArgs e)
    {
      try
      {                
          // The PDF is expected next to the executable. Process.Start hands it to the program
          // associated with .pdf, and a missing file or a missing viewer ends up in the
          // notification.
          string path =  Path.GetDirectoryName(Application.ExecutablePath) + "\\News.pdf";

          Process.Start(path);      
      }
      catch (Exception ex)
      {
        FenvitoEvents.Notification(ex);
      }
      finally
      {
        // The cursor is reset here, although this handler never sets a wait cursor itself.
        Cursor = Cursors.Default;
      }      
    }


  
    #endregion



    private void miRechnungseingangsbuch_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(WaWiVerbuchen.RechnungsbuchFormular), true, WaWi.Rechnungsbücher.VerbuchungsTyp.REEingang.Bezeichnung))
          return;

        // Incoming and outgoing invoice books share one form type and differ only in the booking
        // type, whose name is the window's title; BeginAddChild tells them apart by it.
        WaWiVerbuchen.RechnungsbuchFormular f = new WaWiVerbuchen.RechnungsbuchFormular(user,
                                                                                         WaWi.Rechnungsbücher.VerbuchungsTyp.
                                                                                           REEingang);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
      }

    private void miRechnungsausgangsbuch_Click(object sender, EventArgs e)
    {
      try
      {
        if (!MdiHelper.BeginAddChild(typeof(WaWiVerbuchen.RechnungsbuchFormular), true, WaWi.Rechnungsbücher.VerbuchungsTyp.REAusgang.Bezeichnung))
          return;

        // The same form type as the incoming book is passed, with REAusgang selecting the outgoing
        // book.
        WaWiVerbuchen.RechnungsbuchFormular f = new WaWiVerbuchen.RechnungsbuchFormular(user,
                                                                                         WaWi.Rechnungsbücher.VerbuchungsTyp.
                                                                                           REAusgang);
        MdiHelper.EndAddChild(f);
      }
      catch (Exception ex)
      {
        MdiHelper.EndAddChild(null);
        if (!(ex is CallaTia.LicenseException))
          throw;
      }
    }
    
    #endregion
  }
}
