using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Security;

using System.Windows.Forms;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Mandanten;

using CallaTia;
using LicenseException = CallaTia.LicenseException;

using ReWeModul;
using Mehrsprachigkeit;

namespace Fenvito
{
	public partial class MainWindow : System.Windows.Forms.Form, 
              ISerienSuche, IDetailLagerkonsistenz,IInventurStarter
	{
        #region Methods

            #region Event handlers

                private void miLagerkonsistenzprüf_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Each window opens in two steps. BeginAddChild returns false when nothing should
				// be created, and the handler then leaves. Otherwise the new form goes to
				// EndAddChild.
				if(!MdiHelper.BeginAddChild(typeof(LagerModul.Konsistenzcheck.LagerKonsistenzForm)))
					return;
				LagerModul.Konsistenzcheck.LagerKonsistenzForm f = new LagerModul.Konsistenzcheck.LagerKonsistenzForm(user);
				MdiHelper.EndAddChild(f);
			}
			catch(Exception ex)
			{
				// EndAddChild(null) runs on every failure, even when BeginAddChild itself threw.
				// This way each started add is also ended when the form constructor fails. A
				// missing licence (LicenseException) is swallowed, so the entry does nothing. Any
				// other exception is rethrown to the caller.
				MdiHelper.EndAddChild(null);
				if(!(ex is LicenseException))
					throw;
			}
			
		}

		private void miUStEAufbau_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!MdiHelper.BeginAddChild(typeof(FiBuModul.UStAufbauFormular)))
					return;
				// The VAT setup opens with the yearly type (UStVoranmeldungArt.Jährliche).
				FiBuModul.UStAufbauFormular f = new FiBuModul.UStAufbauFormular(user, UStVoranmeldungArt.Jährliche);
				MdiHelper.EndAddChild(f);
			}
			catch(Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if(!(ex is LicenseException))
					throw;
			}
		}

		private void miAuftragslisten_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!MdiHelper.BeginAddChild(typeof(WaWiVerbuchen.AuftragslistenFormular)))
					return;
				// The boolean argument false is passed unchanged to the order list form.
				WaWiVerbuchen.AuftragslistenFormular f = new WaWiVerbuchen.AuftragslistenFormular(user, false);
				MdiHelper.EndAddChild(f);
			}
			catch(Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if(!(ex is LicenseException))
					throw;
			}
		}

		/// <summary>
		/// This form is shown modelessly with Show and bypasses BeginAddChild. Opening it
		/// repeatedly creates another instance each time.
		/// </summary>
		private void miLizenzen_Click(object sender, System.EventArgs e)
		{
            LizenzForm f = new LizenzForm(this.main_liz);
			f.Show(  );
		}

		private void miDatev_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!MdiHelper.BeginAddChild(typeof(Datev.DatevFormular)))
					return;
				// The main window passes itself to this form, while most others get the user.
				Datev.DatevFormular f = new Datev.DatevFormular(this);
				MdiHelper.EndAddChild(f);
			}
			catch(Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if(!(ex is LicenseException))
					throw;
			}
		}

		private void miGDPdU_Click(object sender, System.EventArgs e)
		{
			try
			{
				// GDPdU receipts and GDPdU bookings both open a BerichtsgeneratorForm. They differ
				// in the Modul value and the last string argument ("01" and "20"), which are
				// passed on unchanged.
				if(!MdiHelper.BeginAddChild(typeof(global::WaWi.Berichtsgenerator.BerichtsgeneratorForm)))
					return;
				global::WaWi.Berichtsgenerator.BerichtsgeneratorForm f = new global::WaWi.Berichtsgenerator.BerichtsgeneratorForm(WindowsControlLibrary.Berichtsgenerator.Modul.GDPdUBelege,CallaTia.LizenzTyp.Standard,"01");
				MdiHelper.EndAddChild(f);
			}
			catch(Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if(!(ex is LicenseException))
					throw;
			}
		}

		private void miGDPdUBuchungen_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Same report form type as miGDPdU_Click, opened here with the bookings module and
				// "20".
				if(!MdiHelper.BeginAddChild(typeof(global::WaWi.Berichtsgenerator.BerichtsgeneratorForm)))
					return;
				global::WaWi.Berichtsgenerator.BerichtsgeneratorForm f = new global::WaWi.Berichtsgenerator.BerichtsgeneratorForm(WindowsControlLibrary.Berichtsgenerator.Modul.GDPdUBuchungen,CallaTia.LizenzTyp.Standard,"20");
				MdiHelper.EndAddChild(f);
			}
			catch(Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if(!(ex is LicenseException))
					throw;
			}
		
		}

		private void miAktionen_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!MdiHelper.BeginAddChild(typeof(AktionenModul.AktionenFormular)))
					return;
				AktionenModul.AktionenFormular f = new AktionenModul.AktionenFormular();
				MdiHelper.EndAddChild(f);
			}
			catch(Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if(!(ex is LicenseException))
					throw;
			}
		}

		private void miProdListen_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PPS.Fertigungsaufträge.ProduktionbedarfListen.ProduktionsListenForm)))
                    return;

                PPS.Fertigungsaufträge.ProduktionbedarfListen.ProduktionsListenForm fm = new PPS.Fertigungsaufträge.ProduktionbedarfListen.ProduktionsListenForm();
                MdiHelper.EndAddChild(fm);

            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
            
		}

		private void miArbeitskraftgruppe_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppeFormular)))
                    return;

                PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppeFormular fm = new PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppeFormular();
                MdiHelper.EndAddChild(fm);

            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
		}

		private void miPlantafel_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PPS.Planung.Kapazitätsplanung.Einplanung.Plantafel)))
                    return;

                PPS.Planung.Kapazitätsplanung.Einplanung.Plantafel fm = new PPS.Planung.Kapazitätsplanung.Einplanung.Plantafel();
                MdiHelper.EndAddChild(fm);

            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
		}

#if false // miLEF_Click: the fuller copy stands in the other half of MainWindow
		private void miLEF_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEinzelfertigungFormular)))
                    return;

                PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEinzelfertigungFormular fm = new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEinzelfertigungFormular();
                MdiHelper.EndAddChild(fm);

            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
		}
#endif

		private void miABCArtikel_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!MdiHelper.BeginAddChild(typeof(ArtikelModul.Auswertung.ABCAnalyseFormular)))
					return ;

				ArtikelModul.Auswertung.ABCAnalyseFormular fm = new ArtikelModul.Auswertung.ABCAnalyseFormular();
				MdiHelper.EndAddChild(fm);
			}
			catch(Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if(!(ex is LicenseException))
					throw;
			}
        }

        private void miKassenblatt_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(BuchungModul.KassenblattFormular)))
                    return;

                BuchungModul.KassenblattFormular f = new BuchungModul.KassenblattFormular(user);
                // Here the main window is maximized after the child is constructed but before
                // EndAddChild. If the constructor throws, the window stays unchanged.
                WindowState = FormWindowState.Maximized;
                MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

        private void miTerminalAktivieren_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Terminal.TerminalOptionenForm)))
                    return;

                Terminal.TerminalOptionenForm gm = new Terminal.TerminalOptionenForm(true);
                // Here the child form itself is maximized, not the main window. This is set before
                // EndAddChild receives it.
                gm.WindowState = FormWindowState.Maximized;
                MdiHelper.EndAddChild(gm);

            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

		private void miOrt_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!MdiHelper.BeginAddChild(typeof(Stammdaten.Orte.OrteFormular)))
					return ;

				Stammdaten.Orte.OrteFormular fm = new Stammdaten.Orte.OrteFormular();
				MdiHelper.EndAddChild(fm);
			}
			catch(Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if(!(ex is LicenseException))
					throw;
			}
		}

		private void miDisposition_Click(object sender, System.EventArgs e)
        {
            try
            {

                if (!MdiHelper.BeginAddChild(typeof(Disposition.Verbrauchsgesteuert.VerbrauchDispoFormular))) 
                    return;

                Disposition.Verbrauchsgesteuert.VerbrauchDispoFormular fm = new Disposition.Verbrauchsgesteuert.VerbrauchDispoFormular(user);
                MdiHelper.EndAddChild(fm);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }
        
        /// <summary>
        /// A modal dialog opened outside the child-window pair. Init runs before ShowDialog.
        /// </summary>
#if false // miLicenseLock_Click: the fuller copy stands in the other half of MainWindow
        private void miLicenseLock_Click(object sender, EventArgs e)
        {
            LicenseLocker llFrm = new LicenseLocker();
            llFrm.Init();
            llFrm.ShowDialog();
        }
#endif
        
		private void miBWAAufbau_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(FiBuModul.BWAaufbauFormular)))
                    return;

                FiBuModul.BWAaufbauFormular f = new FiBuModul.BWAaufbauFormular(user);
                MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
		}
        
        private void miZephirEinrichtung_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(WindowsControlLibrary.Mandanten.ZephirEinrichtungFormular)))
                    return;
                WindowsControlLibrary.Mandanten.ZephirEinrichtungFormular zephirEinrichtungFormular = new WindowsControlLibrary.Mandanten.ZephirEinrichtungFormular();
                MdiHelper.EndAddChild(zephirEinrichtungFormular);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }
   
		private void miNadeldrucker_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The condition is inverted compared with most handlers: the form is created only
				// inside the if block. The extra argument true is passed to BeginAddChild here and
				// in a few other setup windows.
				if(MdiHelper.BeginAddChild(typeof(CRXI_PrintLib.SteuercodesSetup),true))
				{
					CRXI_PrintLib.SteuercodesSetup f = new CRXI_PrintLib.SteuercodesSetup(user);
					MdiHelper.EndAddChild(f);
				}
			}
			catch(Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if(!(ex is LicenseException))
					throw;
			}
		}

		private void miAnlagenbuchhaltung_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The main window is maximized only after BeginAddChild agrees, and before the
				// child is constructed.
				if(!MdiHelper.BeginAddChild(typeof(AnlagenBuchhaltung.AnlagenGüter.AnlagenGutForm),true))
					return;
                WindowState = FormWindowState.Maximized;
				AnlagenBuchhaltung.AnlagenGüter.AnlagenGutForm f = new AnlagenBuchhaltung.AnlagenGüter.AnlagenGutForm(user);
				MdiHelper.EndAddChild(f);
			}
			catch(Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if(!(ex is LicenseException))
					throw;
			}	

		}

		private void miAKategorien_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!MdiHelper.BeginAddChild(typeof(AnlagenBuchhaltung.Kategorien.KategorienForm)))
					return ;

				AnlagenBuchhaltung.Kategorien.KategorienForm fm = new AnlagenBuchhaltung.Kategorien.KategorienForm(user);
				MdiHelper.EndAddChild(fm);
			}
			catch(Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if(!(ex is LicenseException))
					throw;
			}
		}

		private void miKundenABCAnalyse_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The customer and supplier analyses share one form type, and GeschäftspartnerTyp
				// selects which partners are analysed. BeginAddChild is called with the type alone
				// for both.
				if(!MdiHelper.BeginAddChild(typeof(GeschäftspartnerModul.AbcAnalyse.GeschäftspartnerAbcAnalyseForm)))
					return;

				GeschäftspartnerModul.AbcAnalyse.GeschäftspartnerAbcAnalyseForm f = new GeschäftspartnerModul.AbcAnalyse.GeschäftspartnerAbcAnalyseForm(
                    GeschäftspartnerTyp.Kunde);

				MdiHelper.EndAddChild(f);
			}
			catch(Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if(!(ex is LicenseException))
					throw;
			}
        }
		
#if false // miLieferantenABCAnalyse_Click: the fuller copy stands in the other half of MainWindow
		private void miLieferantenABCAnalyse_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Same form type as the customer analysis, this time for suppliers.
				if(!MdiHelper.BeginAddChild(typeof(GeschäftspartnerModul.AbcAnalyse.GeschäftspartnerAbcAnalyseForm)))
					return;

				GeschäftspartnerModul.AbcAnalyse.GeschäftspartnerAbcAnalyseForm f = new GeschäftspartnerModul.AbcAnalyse.GeschäftspartnerAbcAnalyseForm(
                    GeschäftspartnerTyp.Lieferant);

				MdiHelper.EndAddChild(f);
			}
			catch(Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if(!(ex is LicenseException))
					throw;
			}
		}
#endif

		private void miFernwartung_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The program path comes from the stored setup. Any failure, such as an empty or
				// wrong path, is caught below and shown as a translated message that includes the
				// exception text. The exception is not rethrown.
				System.Diagnostics.Process.Start(WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().FernsteuerungsExecutable);
			}
			catch(Exception ex)
			{
                // {0} receives ex.Message. Translate gets the template and the message as separate
                // arguments.
                string strMessage = "Das Programm für die Fernsteuerung konnte nicht ausgeführt werden. Der Grund war: \"{0}\"\r\nStellen Sie sicher dass Sie in der Zephireinrichtung einen korrekten Programmpfad für die Fernsteuerungssoftware eingetragen haben.";

                MessageBox.Show(
                    WindowsControlLibrary.Globalization.Sprachtools.Translate(strMessage, ex.Message),
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Starten der Fernwartung"));
            }
        }

        private void miRessourcenKarten_Click(object sender, System.EventArgs e)
        {
            try
            {
                // This modal dialog does not go through BeginAddChild/EndAddChild. Every
                // exception, including licence errors, is passed to ZephirEvents.Notification and
                // not rethrown.
                PPS.Ressourcen.RessLaufkarten.RessLaufkartenDialog dlg = new PPS.Ressourcen.RessLaufkarten.RessLaufkartenDialog();
                dlg.ShowDialog();
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        private void miEinheiten_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(EinheitenEditDialog)))
                    return;

                EinheitenEditDialog fm = new EinheitenEditDialog();
                MdiHelper.EndAddChild(fm);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

#if false // miKontenkategorien_Click: the fuller copy stands in the other half of MainWindow
        private void miKontenkategorien_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(FiBuModul.KategorienFormular)))
                    return;

                FiBuModul.KategorienFormular fm = new FiBuModul.KategorienFormular(user);
                MdiHelper.EndAddChild(fm);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
		}
#endif

		private void miUmsatzAnalyseArtikel_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!MdiHelper.BeginAddChild(typeof(ArtikelModul.AbcAnalyse.ArtikelAbcAnalyseForm)))
					return;

				// Item revenue analysis opens for the sales area (WaWiBereich.Verkauf).
				ArtikelModul.AbcAnalyse.ArtikelAbcAnalyseForm f = new ArtikelModul.AbcAnalyse.ArtikelAbcAnalyseForm(WaWiBereich.Verkauf);
				MdiHelper.EndAddChild(f);
			}
			catch(Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if(!(ex is LicenseException))
					throw;
			}
		}

#if false // miKostenbereiche_Click: the fuller copy stands in the other half of MainWindow
		private void miKostenbereiche_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(FiBuModul.KostenbereichFormular)))
                    return;

                FiBuModul.KostenbereichFormular fm = new FiBuModul.KostenbereichFormular(user);
                MdiHelper.EndAddChild(fm);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }
#endif

        private void miAnlagenbuchhaltungEinrichtung_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(AnlagenBuchhaltung.AbuEinrichtung.AbuEinrichtungDialog), true))
                    return;

                AnlagenBuchhaltung.AbuEinrichtung.AbuEinrichtungDialog f = new AnlagenBuchhaltung.AbuEinrichtung.AbuEinrichtungDialog(user);
                MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

        private void miKassenbuch_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(BuchungModul.KassenbuchFormular)))
                    return;

                BuchungModul.KassenbuchFormular f = new BuchungModul.KassenbuchFormular(user);
                // This follows the same order as miKassenblatt_Click: the form is constructed
                // first, then the main window is maximized, then the child is handed over.
                WindowState = FormWindowState.Maximized;
                MdiHelper.EndAddChild(f);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

        private void miSchnelldruck_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (MdiHelper.BeginAddChild(typeof(FormularModul.SchnelldruckEinrichtung), true))
                {
                    FormularModul.SchnelldruckEinrichtung sde = new FormularModul.SchnelldruckEinrichtung(user);
                    MdiHelper.EndAddChild(sde);
                }
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

		private void miRohstoffpreise_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Stammdaten.Rohstoffpreise.RohstoffpreiseForm)))
                    return;

                Stammdaten.Rohstoffpreise.RohstoffpreiseForm fm = new Stammdaten.Rohstoffpreise.RohstoffpreiseForm();
                MdiHelper.EndAddChild(fm);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
		}

		/// <summary>
		/// The role check and the RolePermissionEx call both run before BeginAddChild. A denied
		/// permission therefore stops the handler before any add is started. That is why the
		/// SecurityException branch shows a message and does not call EndAddChild.
		/// </summary>
		private void miBewerber_Click(object sender, System.EventArgs e)
		{
            // If the personnel role check fails, the handler leaves before any permission check or
            // window handling.
            if (!CheckRolePersonal())
                return ;

            try
            {
                // Read-only access for code "E0" is required. If it is missing, a
                // SecurityException is thrown, caught below and shown to the user.
                Benutzerverwaltung.User.Current.RolePermissionEx("E0", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.ReadOnly);
                if (!MdiHelper.BeginAddChild(typeof(PersonalModul.BewerberFormular)))
                    return ;

                PersonalModul.BewerberFormular f = new PersonalModul.BewerberFormular();
                MdiHelper.EndAddChild(f);
            }
            catch (SecurityException ex)
            {
                // Only the permission message is shown here. This branch never reaches
                // EndAddChild.
                CallaTia.Rechte.SecurityMsgBox(ex.Message);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// The entry only shows a translated licence notice and opens no window.
        /// </summary>
#if false // miXml_Click: the fuller copy stands in the other half of MainWindow
        private void miXml_Click(object sender, EventArgs e)
        {
            ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate(
                "Sie benötigen eine Lizenz um das Modul XML-Export verwenden zu können. " +
                "Bitte fragen Sie Ihren Händler zu Details."));
        }
#endif

		private void miMSprTextAnalyse_Click(object sender, System.EventArgs e)
		{
			// Runs synchronously on the UI thread with no exception handling of its own.
			Fix_Mehrsprachentext();
        }

		private void miEmails_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!MdiHelper.BeginAddChild(typeof(PostbuchModul.EmailDialog)))
					return;

				PostbuchModul.EmailDialog fm = new PostbuchModul.EmailDialog(user);
				MdiHelper.EndAddChild(fm);
			}
			catch(Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if(!(ex is LicenseException))
					throw;
			}
        }

		#endregion Event handlers

		#region Drittansichten

			/// <summary>
			/// Forwards to the customer ABC analysis entry, so both menu points behave identically.
			/// </summary>
#if false // miKundenABCAnalyse2_Click: the fuller copy stands in the other half of MainWindow
			private void miKundenABCAnalyse2_Click(object sender, System.EventArgs e)
			{
				miKundenABCAnalyse.PerformClick();
			}
#endif

		#endregion Drittansichten
		       
		#region Menüpunkte-Click

		private void miVerträgeEK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The purchase and sales contract windows share one form type. The third argument
				// gives each a separate title ("Verträge Einkauf" / "Verträge Verkauf"), and
				// WaWiBereich selects the area.
				if(!MdiHelper.BeginAddChild(typeof(WaWi.Belege.Verträge.VerträgeFormular), false,"Verträge Einkauf"))
					return;

				WaWi.Belege.Verträge.VerträgeFormular f
                    = new WaWi.Belege.Verträge.VerträgeFormular(WaWiBereich.Einkauf);

				MdiHelper.EndAddChild(f);
			}
			catch(Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if(!(ex is LicenseException))
					throw;
			}
		}

		private void miVerträgeVK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Same form type as the purchase contracts, opened here for the sales area
				// (WaWiBereich.Verkauf).
				if(!MdiHelper.BeginAddChild(typeof(WaWi.Belege.Verträge.VerträgeFormular), false,"Verträge Verkauf"))
					return;

				WaWi.Belege.Verträge.VerträgeFormular f
                    = new WaWi.Belege.Verträge.VerträgeFormular(WaWiBereich.Verkauf);

				MdiHelper.EndAddChild(f);
			}
			catch(Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if(!(ex is LicenseException))
					throw;
			}
		}

        #endregion Menüpunkte-Click
        
		#region Menüpunkt-Click 'Stammdaten'

		/// <summary>
		/// This uses the same order as miBewerber_Click: the role check, then the permission check
		/// with code "3A", and only then BeginAddChild.
		/// </summary>
		private void miArbeitsplätze_Click(object sender, System.EventArgs e)
        {
            if (!CheckRolePersonal())
                return ;

            try
            {
                // A SecurityException from this call is raised before BeginAddChild. The handler
                // below therefore only shows the message.
                Benutzerverwaltung.User.Current.RolePermissionEx("3A", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.ReadOnly);

                if (!MdiHelper.BeginAddChild(typeof(PersonalModul.Arbeitsplatz.ArbeitsplatzFormular)))
                    return;

                PersonalModul.Arbeitsplatz.ArbeitsplatzFormular fm
                    = new PersonalModul.Arbeitsplatz.ArbeitsplatzFormular(user);
                MdiHelper.EndAddChild(fm);
            }
            catch (SecurityException ex)
            {
                CallaTia.Rechte.SecurityMsgBox(ex.Message);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

		#endregion Menüpunkt-Click 'Stammdaten'
        
        #region Menüpunkt-Click 'Artikel', 'Anlagenbuchhaltung sonstige Einrichtungen'

        private void miMehrfachkalkulation_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(ArtikelModul.Kalkulation.MehrfachKalkulationsForm)))
                    return ;

                ArtikelModul.Kalkulation.MehrfachKalkulationsForm fm = new ArtikelModul.Kalkulation.MehrfachKalkulationsForm();
                MdiHelper.EndAddChild(fm);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

        #endregion Menüpunkt-Click 'Artikel', 'Anlagenbuchhaltung sonstige Einrichtungen'
        
        #region Menüpunkt-Click 'Datei'

            private void miMandantenwechsel_Click(object sender, System.EventArgs e)
			{
				// The flag is set before Close so that code running during closing can tell a
				// company switch from a normal exit.
				this.mandantenwechsel = 1;
				this.Close();
			}

		#endregion Menüpunkt-Click 'Datei'

        #region Menüpunkte-Click 'Sonstigs'

            private void miTermineDeaktivieren_Click(object sender, System.EventArgs e)
			{
				// The menu text always names the action the next click will perform. After
				// disabling, it offers "Termine aktivieren", and the other way round. The text is
				// translated on each switch.
				if(TimerThreadManager.TimerIsEnabled)
				{
					TimerThreadManager.DisableTimer();
					miTermineDeaktivieren.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Termine aktivieren");
				}
				else
				{
					TimerThreadManager.EnableTimer();
					miTermineDeaktivieren.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Termine deaktivieren");
				}
			}

		#endregion Menüpunkte-Click 'Sonstigs'
       
        #endregion Methods 
    } // end of public partial class MainWindow : System.Windows.Forms.Form
} // end of namespace Zephir
