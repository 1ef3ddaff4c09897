using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Mandanten;
using CallaTia;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using FiBuModul.Base;
using System.Collections.Generic;

namespace Fenvito
{
    public partial class MainWindow : System.Windows.Forms.Form, ISerienSuche, IDetailLagerkonsistenz, IInventurStarter
    {
        #region Menü handling
        /// <summary>
        /// Opens the target/actual comparison for production orders.
        /// </summary>
        private void miSollIstVergleich_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A false result means no form is created, and EndAddChild is not called on that
                // path.
                if (!MdiHelper.BeginAddChild(typeof(PPS.Fertigungsaufträge.SollIstVergleichFormular)))
                    return;
                PPS.Fertigungsaufträge.SollIstVergleichFormular form = new PPS.Fertigungsaufträge.SollIstVergleichFormular();
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                // Every failure after BeginAddChild must still call EndAddChild(null) so the begun
                // add is closed. Licence exceptions end here silently, and every other exception
                // is rethrown after the cleanup.
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miLohnPool_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The pool title text is passed along with the form type. Both pool entries use
                // the same form type, and this text tells the two uses apart.
                if (!MdiHelper.BeginAddChild(typeof(PPS.Ressourcen.Pool.ResPoolFormular), true, PPS.Ressourcen.Pool.ResPoolFormular.TextArbeitskraftpools))
                    return;
                // The main window is maximised before the pool form is built. This only happens
                // once BeginAddChild has agreed.
                this.WindowState = FormWindowState.Maximized;
                // The PoolTyp argument is the only difference from the machine pool entry.
                PPS.Ressourcen.Pool.ResPoolFormular form = new PPS.Ressourcen.Pool.ResPoolFormular(PPS.Ressourcen.Pool.PoolTyp.LohnPool);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miMaschPool_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Same form type as the labour pool, but with the machine pool text.
                if (!MdiHelper.BeginAddChild(typeof(PPS.Ressourcen.Pool.ResPoolFormular), true, PPS.Ressourcen.Pool.ResPoolFormular.TextMaschinenpools))
                    return;
                this.WindowState = FormWindowState.Maximized;
                PPS.Ressourcen.Pool.ResPoolFormular form = new PPS.Ressourcen.Pool.ResPoolFormular(PPS.Ressourcen.Pool.PoolTyp.MaschinenPool);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miPPSEinrichtung_Click(object sender, System.EventArgs e)
        {
            try
            {
                // PPS setup passes true without a title text and maximises the window before
                // construction.
                if (!MdiHelper.BeginAddChild(typeof(PPS.Einrichtung.PPSEinrichtungForm), true))
                    return;
                this.WindowState = FormWindowState.Maximized;
                PPS.Einrichtung.PPSEinrichtungForm form = new PPS.Einrichtung.PPSEinrichtungForm();
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// This handler has no licence distinction, because its catch covers every exception type.
        /// </summary>
        private void miVerantwortungsBereicheClick(object sender, EventArgs e)
        {
            try
            {
                // The extra true argument is passed here too, as with the other administration
                // windows.
                if (!MdiHelper.BeginAddChild(typeof(PPS.Planung.Technologien.Verantwortungsbereich.VerantwortungsBereichÜbersicht), true))
                    return;
                PPS.Planung.Technologien.Verantwortungsbereich.VerantwortungsBereichÜbersicht form = new PPS.Planung.Technologien.Verantwortungsbereich.VerantwortungsBereichÜbersicht();
                MdiHelper.EndAddChild(form);
            }
            catch
            {
                // This entry is the only one that catches every exception. It closes the pending
                // add and shows a translated notice instead of rethrowing.
                MdiHelper.EndAddChild(null);
                ZephirEvents.Notification(Sprachtools.Translate("Fehler beim Laden der Verantwortungsbereiche!"));
            }
        }

        /// <summary>
        /// Menu handlers from here on follow one pattern: begin the add, construct the form, end
        /// the add. A failure is cleaned up with EndAddChild(null), and licence errors are dropped.
        /// </summary>
        private void miArtikelstamm_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(WaWi.Artikel.Artikelstamm.ArtikelFormular)))
                    return;
                WaWi.Artikel.Artikelstamm.ArtikelFormular form = new WaWi.Artikel.Artikelstamm.ArtikelFormular(false, "", "", false, false, 0);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

#if false // miKundenstamm_Click: the fuller copy stands in the other half of MainWindow
        private void miKundenstamm_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(KundenModul.KundenFormular)))
                    return;
                KundenModul.KundenFormular form = new KundenModul.KundenFormular();
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }
#endif

        private void miMandanten_Click(object sender, System.EventArgs e)
        {
            // The timer is disabled before anything else and is not re-enabled anywhere in this
            // method. This holds for the early return and for the exception paths as well.
            TimerThreadManager.DisableTimer();
            try
            {
                // The second argument true is passed only for some entries, such as client, user
                // and group administration, pools, PPS setup and the accounting closings.
                if (!MdiHelper.BeginAddChild(typeof(Mandantenverwaltung), true)) return;

                Mandantenverwaltung form = new Mandantenverwaltung(user);
                // The Closed handler is attached before EndAddChild, so it is already wired when
                // the form is added.
                form.Closed += new EventHandler(form_Closed);

                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

#if false // miLagerstammdaten_Click: the fuller copy stands in the other half of MainWindow
        private void miLagerstammdaten_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(LagerModul.LagereinrichtungFormular)))
                    return;
                LagerModul.LagereinrichtungFormular form = new LagerModul.LagereinrichtungFormular(user);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }
#endif

        private void miVerkaufsAufträge_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(WaWi.Belege.Verkauf.VerkaufsBelegeFormular)))
                    return;
                WaWi.Belege.Verkauf.VerkaufsBelegeFormular form = new WaWi.Belege.Verkauf.VerkaufsBelegeFormular();
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miBanken_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(BankenModul.BankenFormular)))
                    return;
                BankenModul.BankenFormular form = new BankenModul.BankenFormular();
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

#if false // miLagerdaten_Click: the fuller copy stands in the other half of MainWindow
        private void miLagerdaten_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(LagerModul.LagerFormular)))
                    return;
                LagerModul.LagerFormular form = new LagerModul.LagerFormular();
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }
#endif

        private void miArtikelOptionen_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(WaWi.Artikel.GlobaleOptionen.OptionenFormular2)))
                    return;
                // This form takes the window's user field. Others in this region take no argument
                // at all.
                WaWi.Artikel.GlobaleOptionen.OptionenFormular2 form = new WaWi.Artikel.GlobaleOptionen.OptionenFormular2(user);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miTextModule_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Textmodul.TextModulFormular)))
                    return;
                Textmodul.TextModulFormular form = new Textmodul.TextModulFormular(user);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miBenutzerverwaltung_Click(object sender, System.EventArgs e)
        {
            try
            {
                // User administration opens with the extra true argument and the window's user.
                if (!MdiHelper.BeginAddChild(typeof(Benutzerverwaltung.BenutzerverwaltungsFormular),true))
                    return;
                Benutzerverwaltung.BenutzerverwaltungsFormular form = new Benutzerverwaltung.BenutzerverwaltungsFormular(user);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miGruppenverwaltung_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Group administration opens the same way as user administration.
                if (!MdiHelper.BeginAddChild(typeof(Benutzerverwaltung.GruppenverwaltungsFormular), true))
                    return;
                Benutzerverwaltung.GruppenverwaltungsFormular form = new Benutzerverwaltung.GruppenverwaltungsFormular(user);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// The staff window checks role "31" before opening.
        /// </summary>
        private void miMitarbeiter_Click(object sender, System.EventArgs e)
        {
            // CheckRolePersonal is checked first and outside the try. Anything it throws is not
            // handled here.
            if (!CheckRolePersonal())
                return;
            try
            {
                // The role check runs before BeginAddChild. A denied permission therefore never
                // opens the begin/end pair, which is why the SecurityException catch does not call
                // EndAddChild(null).
                User.Current.RolePermissionEx("31", RoleAccess.Use);

                if (!MdiHelper.BeginAddChild(typeof(PersonalModul.PersonalFormular)))
                    return;
                PersonalModul.PersonalFormular form = new PersonalModul.PersonalFormular();
                MdiHelper.EndAddChild(form);
            }
            catch (System.Security.SecurityException ex)
            {
                // Denied permission shows a message and ends the click. Other exceptions fall
                // through to the general catch below.
                Rechte.SecurityMsgBox(ex.Message);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miTransportdienst_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Transportdienste.TransportdienstFormular)))
                    return;
                Transportdienste.TransportdienstFormular form = new Transportdienste.TransportdienstFormular(user);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miStücklisten_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(StücklistenModul.StücklistenFormular)))
                    return;
                StücklistenModul.StücklistenFormular form = new StücklistenModul.StücklistenFormular(user);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// The menu variant of stocktaking leaves LbwKorrigieren untouched.
        /// </summary>
        private void miInventur_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(InventurModul.InventurFormular)))
                    return;
                InventurModul.InventurFormular form = new InventurModul.InventurFormular(user);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miProvisionsgruppen_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(ProvisionsgruppenModul.ProvisionsgruppenFormular)))
                    return;
                ProvisionsgruppenModul.ProvisionsgruppenFormular form = new ProvisionsgruppenModul.ProvisionsgruppenFormular(user);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miHersteller_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(WaWi.Geschäftspartner.LieferantenFormular)))
                    return;
                // Suppliers and manufacturers share one form type. The LieferantenTyp argument is
                // all that distinguishes the two entries.
                WaWi.Geschäftspartner.LieferantenFormular form = new WaWi.Geschäftspartner.LieferantenFormular(LieferantenTyp.Hersteller);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

#if false // miLieferanten_Click: the fuller copy stands in the other half of MainWindow
        private void miLieferanten_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(LieferantenModul.LieferantenFormular)))
                    return;
                // Same form type as the manufacturer entry, opened with the supplier type.
                LieferantenModul.LieferantenFormular form = new LieferantenModul.LieferantenFormular(LieferantenTyp.Lieferant);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }
#endif

        private void miProjekte_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(ProjektModul.ProjektFormular)))
                    return;
                ProjektModul.ProjektFormular form = new ProjektModul.ProjektFormular();
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miNummern_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(NummernEinrichtungFormular)))
                    return;
                NummernEinrichtungFormular form = new NummernEinrichtungFormular(user);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

#if false // miLagermonitor_Click: the fuller copy stands in the other half of MainWindow
        private void miLagermonitor_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(LagerModul.LagerMonitorFormular)))
                    return;
                LagerModul.LagerMonitorFormular form = new LagerModul.LagerMonitorFormular();
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }
#endif

        /// <summary>
        /// The menu variant opens the serial search without a start location and without a close
        /// handler.
        /// </summary>
        private void miSerialSuche_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(WaWi.Artikel.Serials.SerialSuchFormular)))
                    return;
                WaWi.Artikel.Serials.SerialSuchFormular form = new WaWi.Artikel.Serials.SerialSuchFormular(user, false, false);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Initiiert die Seriennummernsuche.
        /// </summary>
        /// <param name="leo">Einzelobjekt, das das Startlager bestimmt</param>
        /// <param name="CloseNotificationID">ID, die im HandleEventargs zurückgegeben wird</param>
        /// <param name="CloseNotificationHandler">Handler, der das Suchergebnis behandelt.</param>
#if false // SerialSuche: the copy in 030 MainWindow.Programmablauf.cs stands (the WaWi LagerEinzelobjekt its callers pass; LagerModul.LagerEinzelobjekt is the older copy, left out)
        public void SerialSuche(LagerModul.LagerEinzelobjekt leo, Guid CloseNotificationID, EventHandler<CloseNotificationEventArgs> CloseNotificationHandler)
        {
            // Public entry point for other modules. Unlike the menu handlers, it builds the form
            // with User.Current rather than the window's user field. Licence errors are swallowed,
            // so a caller gets no result and no exception when the module is not licensed.
            try
            {
                // If BeginAddChild refuses, the method returns quietly. The caller's handler is
                // then never attached and never called.
                if (!MdiHelper.BeginAddChild(typeof(LagerModul.SerialSuchFormular)))
                    return;
                // User.Current is read at call time here, not the user field used by the menu
                // entries.
                LagerModul.SerialSuchFormular form = new LagerModul.SerialSuchFormular(User.Current);
                // The ID and the handler are attached before LagerSuche runs and before the form
                // is handed to MdiHelper. This way, a close that follows the search already
                // carries the caller's ID and reaches its handler.
                form.CloseNotificationID = CloseNotificationID;
                form.CloseNotification += CloseNotificationHandler;
                // The search starts from the storage location given by leo, before the form is
                // shown.
                form.LagerSuche(leo);
                MdiHelper.EndAddChild(form);


            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }
#endif

        /// <summary>
        /// Public entry point for the stock consistency details. The list is passed to the form as
        /// given, and this method never looks at its content, count or null state.
        /// </summary>
#if false // DetailLagerkonsistenz: the fuller copy stands in the other half of MainWindow
        public void DetailLagerkonsistenz(List<object> al)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(LagerModul.Konsistenzcheck.DetailsLagerkonsistenzForm)))
                    return;
                // The current user and the caller's list are passed in the constructor.
                LagerModul.Konsistenzcheck.DetailsLagerkonsistenzForm form = new LagerModul.Konsistenzcheck.DetailsLagerkonsistenzForm(al, User.Current);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }
#endif

        /// <summary>
        /// Startet einen Inventurlauf
        /// </summary>
#if false // InventurStarter: the fuller copy stands in the other half of MainWindow
        public void InventurStarter()
        {
            try
            {
                // Same gate as the stocktaking menu entry. A refusal here ends the call without
                // starting a run.
                if (!MdiHelper.BeginAddChild(typeof(InventurModul.InventurFormular)))
                    return;
                InventurModul.InventurFormular form = new InventurModul.InventurFormular(User.Current);
                // This flag is set only on this path, not in miInventur_Click. It must be set
                // before EndAddChild so the form has it when it is added.
                form.LbwKorrigieren = true;
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }
#endif

        /// <summary>
        /// Opens the carry-forward posting form, asking BeginAddChild with the extra true argument.
        /// </summary>
        private void miVortragsbuchung_Click(object sender, System.EventArgs e)
        {
            try
            {
                // If BeginAddChild refuses, neither the maximising nor the focus call runs.
                if (!MdiHelper.BeginAddChild(typeof(BuchungModul.VortragsbuchungFormular), true))
                    return;
                BuchungModul.VortragsbuchungFormular form = new BuchungModul.VortragsbuchungFormular();
                // Here the window is maximised after the form is constructed. In the pool, PPS
                // setup and payment entries it happens before construction.
                this.WindowState = FormWindowState.Maximized;
                MdiHelper.EndAddChild(form);
                // The focus is set only after EndAddChild, once the form has been added to the
                // main window.
                form.FocusSetzen();
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// The year-end closing uses the extra true argument, just like the period closing below.
        /// </summary>
        private void miJahresabschluss_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PeriodenAbschluss.JahresabschlussFormular), true))
                    return;
                PeriodenAbschluss.JahresabschlussFormular form = new PeriodenAbschluss.JahresabschlussFormular(user);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miBuchungsjournal_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(AuswertungModul.BuchungsjournalFormular)))
                    return;
                AuswertungModul.BuchungsjournalFormular form = new AuswertungModul.BuchungsjournalFormular(user);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miSummenSaldenListen_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(AuswertungModul.SummenSaldenFormular)))
                    return;
                AuswertungModul.SummenSaldenFormular form = new AuswertungModul.SummenSaldenFormular(user);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Same call shape as the year-end closing, with a different form type.
        /// </summary>
        private void miPeriodenabschluss_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PeriodenAbschluss.PeriodenabschlussFormular), true))
                    return;
                PeriodenAbschluss.PeriodenabschlussFormular form = new PeriodenAbschluss.PeriodenabschlussFormular(user);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Three guards run in order: CheckRolePersonal, the "B8" role check, and then
        /// BeginAddChild.
        /// </summary>
        private void mIBetriebskalendar_Click(object sender, System.EventArgs e)
        {
            if (!CheckRolePersonal())
                return;
            try
            {
                // Same order as the staff entry: role "B8" is checked first, and only then is the
                // window opened.
                User.Current.RolePermissionEx("B8", RoleAccess.Use);

                if (!MdiHelper.BeginAddChild(typeof(Betriebskalender.Betriebskalendar.BetriebskalendarFormular)))
                    return;
                Betriebskalender.Betriebskalendar.BetriebskalendarFormular form = new Betriebskalender.Betriebskalendar.BetriebskalendarFormular(user);
                MdiHelper.EndAddChild(form);
            }
            catch (System.Security.SecurityException ex)
            {
                Rechte.SecurityMsgBox(ex.Message);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// The shift model runs the same three guards, with role "B9".
        /// </summary>
        private void mISchichtmodell_Click(object sender, System.EventArgs e)
        {
            if (!CheckRolePersonal())
                return;
            try
            {
                // Same pattern with role "B9". Changing the code affects which permission guards
                // the shift model.
                User.Current.RolePermissionEx("B9", RoleAccess.Use);

                if (!MdiHelper.BeginAddChild(typeof(Betriebskalender.SchichtModell.SchichtModellFormular)))
                    return;
                Betriebskalender.SchichtModell.SchichtModellFormular form = new Betriebskalender.SchichtModell.SchichtModellFormular(user);
                MdiHelper.EndAddChild(form);
            }
            catch (System.Security.SecurityException ex)
            {
                Rechte.SecurityMsgBox(ex.Message);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

#if false // miKontenblätter_Click: the fuller copy stands in the other half of MainWindow
        private void miKontenblätter_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(AuswertungModul.KontenblätterFormular)))
                    return;
                AuswertungModul.KontenblätterFormular form = new AuswertungModul.KontenblätterFormular(user);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }
#endif

        private void miOffenePostenListen_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(AuswertungModul.OffenePostenListenFormularA)))
                    return;
                AuswertungModul.OffenePostenListenFormularA form = new AuswertungModul.OffenePostenListenFormularA(user);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

#if false // miKostenstellenträger_Click: the fuller copy stands in the other half of MainWindow
        private void miKostenstellenträger_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(AuswertungModul.KstKontenblätterFormular)))
                    return;
                AuswertungModul.KstKontenblätterFormular form = new AuswertungModul.KstKontenblätterFormular(user);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }
#endif

        private void miBWA_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(AuswertungModul.BWAFormular)))
                    return;
                AuswertungModul.BWAFormular form = new AuswertungModul.BWAFormular(user);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miGuV_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(AuswertungModul.GuVFormular)))
                    return;
                AuswertungModul.GuVFormular form = new AuswertungModul.GuVFormular(user);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// The payment form maximises the main window after BeginAddChild succeeds and before
        /// construction.
        /// </summary>
        private void miZVBearbeitung_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Zahlungsverkehr.ZahlungsverkehrFormular), true))
                    return;
                // The order relative to construction matters only in the same way as for the pool
                // entries.
                this.WindowState = FormWindowState.Maximized;
                Zahlungsverkehr.ZahlungsverkehrFormular form = new Zahlungsverkehr.ZahlungsverkehrFormular(user);
                MdiHelper.EndAddChild(form);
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
