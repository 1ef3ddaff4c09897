namespace Fenvito
{
	using WindowsControlLibrary.Interfaces;
	using WindowsControlLibrary.Base;
	using System;
	using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
	using System.Security;
	using System.Drawing.Printing;
	using System.Windows.Forms;
	using WindowsControlLibrary;

	using WindowsControlLibrary.Benutzerverwaltung;
	using FormularModul;
	using MahnwesenModul;
	using ArtikelModul;
	using LieferantenkatalogModul;
	using KundenkatalogModul;
	using Disposition;
	using BelegeModul;
	using AnredeModul;
	using KundenModul;
	using BuchungModul;
	using ProvisionsgruppenModul;
	using AnlagenBuchhaltung;
	using Datev;
	using AusstattungsModul;

	using WaWi;

	using FiBuModul;
	using PPS.Fertigungsaufträge.BDE;

	using PersonalModul;
	using Textmodul;
	using QMModul.OBRAVO;

	using PPS.Planung.Technologien;
	using PPS.Planung.Arbeitsgänge;
	using PPS.Planung.Kapazitätsplanung;

	using PPS;
	using PPS.Stammdaten;
	using PPS.Ressourcen;
	using PPS.Fertigungsaufträge;
	using PPS.Fertigungsaufträge.Lagerverwaltung;
	using Datev;
	

	using ProjektModul;
	using AuswertungModul;
	
	using PeriodenAbschluss;
	using AsciiImport;
	using Mehrsprachigkeit;
	
	using EDIFACT;
	using Import;
	using FiBuModul.Steuerschlüssel;
	using FiBuModul.Datevschlüssel;
	using FiBuModul.Zahlungsbedingungen;
	using Logistik.Lieferbedingungen;
	using WaWi.Belege.Einkauf;
	using PersonalModul.Ausstattung;
	using PersonalModul.PersonalEinrichtung;
	using FiBuModul.Base;
	using FiBuModul.Sachkonto;
	using WaWi.Artikel.Artikelstamm;

	/// <summary>
	/// MainWindow ist die Hauptklasse der Applikation.
	/// </summary>
	public partial class MainWindow : Form, ISerienSuche, IDetailLagerkonsistenz, IInventurStarter
	{
		/// <summary>
		/// Every menu handler here follows one pattern. BeginAddChild returns false when the child
		/// must not be opened, and the handler then returns without calling EndAddChild. Once
		/// BeginAddChild has returned true, exactly one EndAddChild call must follow: either with
		/// the new window, or with null from the catch block. A LicenseException ends the click
		/// quietly, and any other exception is rethrown after the pending add has been closed.
		/// </summary>
		private void miSachkonten_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(SachKontoFormular)))
					return;
				SachKontoFormular Form = new SachKontoFormular(user);
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				// This runs first, before the exception type is checked, so that MdiHelper is not
				// left with a pending add. That holds even when the exception came from the
				// child's constructor.
				MdiHelper.EndAddChild(null);
				// A licence failure is not rethrown, so the menu click simply opens nothing.
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		private void miSteuerschlüssel_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(SteuerschlüsselDialog)))
					return;
				SteuerschlüsselDialog Form = new SteuerschlüsselDialog(user);
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		private void miDatevschlüssel_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(DatevschlüsselDialog)))
					return;
				DatevschlüsselDialog Form = new DatevschlüsselDialog(user);
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		private void miZahlungsbedingungen_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(ZahlungsbedingungFormular)))
					return;
				ZahlungsbedingungFormular Form = new ZahlungsbedingungFormular(user);
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

#if false // miKostenstellen_Click: the fuller copy stands in the other half of MainWindow
		private void miKostenstellen_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The role check runs before BeginAddChild. A SecurityException thrown here
				// therefore leaves no pending add, and its catch block does not call EndAddChild.
				Benutzerverwaltung.User.Current.RolePermissionEx("29", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.ReadWrite);
				if (!MdiHelper.BeginAddChild(typeof(KostenstelleForm)))
					return;
				// The main window is maximised before the child is created and handed to
				// EndAddChild.
				this.WindowState = FormWindowState.Maximized;
				KostenstelleForm Form = new KostenstelleForm();
				MdiHelper.EndAddChild(Form);
			}
			catch (System.Security.SecurityException exp)
			{
				CallaTia.Rechte.SecurityMsgBox(exp.Message);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}
#endif

#if false // miKostenträger_Click: the fuller copy stands in the other half of MainWindow
		private void miKostenträger_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(KostenträgerForm)))
					return;
				this.WindowState = FormWindowState.Maximized;
				KostenträgerForm Form = new KostenträgerForm();
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}
#endif

		private void miAnreden_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(AnredeFormular)))
					return;
				AnredeFormular Form = new AnredeFormular(user);
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		private void miLieferbedingungen_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(LieferbedingungsFormular)))
					return;
				LieferbedingungsFormular Form = new LieferbedingungsFormular(user, false, null);
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		private void miEingangsBelege_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(EinkaufsBelegeFormular)))
					return;
				EinkaufsBelegeFormular Form = new EinkaufsBelegeFormular();
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		#region PIM Zusatzmodul

		private void miAusstattung_Click(object sender, EventArgs e)
		{
			// If CheckRolePersonal returns false, the handler leaves before the try block, so
			// neither the role check below nor MdiHelper is reached.
			if (!CheckRolePersonal()) return;

			try
			{
				// This is a second permission check that follows CheckRolePersonal. Both must pass
				// before the window is opened.
				Benutzerverwaltung.User.Current.RolePermissionEx("34", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.ReadWrite);
				if (!MdiHelper.BeginAddChild(typeof(AusstattungsFormular)))
					return;
				AusstattungsFormular Form = new AusstattungsFormular(user);
				MdiHelper.EndAddChild(Form);
			}
			catch (System.Security.SecurityException exp)
			{
				CallaTia.Rechte.SecurityMsgBox(exp.Message);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		#endregion PIM Zusatzmodul
		#region Bedarf

		private void miBedarfsliste_Click(object sender, EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(WaWi.Belege.Bedarfsliste.BedarfsFormular)))
					return;
				WaWi.Belege.Bedarfsliste.BedarfsFormular Form = new WaWi.Belege.Bedarfsliste.BedarfsFormular(user);
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		#endregion Bedarf

		#region Buchhaltungseinrichtung;

		private void miBuchhaltungseinrichtung_Click(object sender, System.EventArgs e)
		{
			try
			{
				// With the extra argument true, BeginAddChild is called in its two-parameter form.
				// The catch handling stays the same.
				if (!MdiHelper.BeginAddChild(typeof(FiBuEinrichtungDialog), true))
					return;
				FiBuEinrichtungDialog Form = new FiBuEinrichtungDialog(user);
				MdiHelper.EndAddChild(Form);
			}	
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		#endregion Buchhaltungseinrichtung;


		private void miFormulare_Click(object sender, System.EventArgs e)
		{
			try
			{
				// This uses the positive form of the test instead of an early return. The effect
				// is the same: the form is created only when BeginAddChild returns true.
				if (MdiHelper.BeginAddChild(typeof(FormularVerwaltung)))
				{
					FormularVerwaltung Form = new FormularVerwaltung(user);
					MdiHelper.EndAddChild(Form);
				}
			}	
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}
		private void miFormulartor_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (MdiHelper.BeginAddChild(typeof(Formulartor),true))
				{
					Formulartor Form = new Formulartor();
					MdiHelper.EndAddChild(Form);
				}
			}	
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		private void miOPBuchung_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(StandardbuchungFormular),true))
					return;
				// The standard booking form is opened with origin Herkunft.Sonstiges and a null
				// third argument.
				StandardbuchungFormular Form = new StandardbuchungFormular(user, Herkunft.Sonstiges, null);
				MdiHelper.EndAddChild(Form);
				// Focus is set only after EndAddChild has taken the form, so the call applies to
				// the form once it has been added.
				Form.FocusSetzen();
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		private void miMahnKunden_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(KundenMahnwesenFormular),true))
					return;

				KundenMahnwesenFormular Form = new KundenMahnwesenFormular();
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				// Besides licence failures, a FormFailedException is also absorbed here. After
				// EndAddChild(null), the click ends silently instead of propagating.
				if (exp is CallaTia.LicenseException || exp is FormFailedException)
					return;
				else
					throw;
			}
		}
		private void miMahnLieferanten_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(LieferantenMahnwesenFormular), true))
					return;
				LieferantenMahnwesenFormular Form = new LieferantenMahnwesenFormular();
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				// As with customer dunning, a FormFailedException ends the click without an error
				// reaching the caller.
				if (exp is CallaTia.LicenseException || exp is FormFailedException)
					return;
				else
					throw;
			}
		}


		/// <summary>
		/// Shows the About dialog. Reading the licence's key server and owner may throw, so each
		/// read has its own empty catch.
		/// </summary>
		private void miAbout_Click(object sender, System.EventArgs e)
		{
			// The empty string is kept when reading KeyServer fails, so the dialog still opens.
			String key = "";
			try
			{
				key = main_liz.KeyServer;
			}
			catch
			{
			}

			String owner = "";
			try
			{
				// This read is guarded separately from KeyServer. A failure here does not discard
				// a key that was already read.
				owner = main_liz.Owner;
			}
			catch
			{
			}

			AboutDialog dialog = new AboutDialog(owner, CallaTia.Lizenzen.LizenzNr, key);
			dialog.ShowDialog();
		}

		private void miPersonalEinrichtung_Click(object sender, EventArgs e)
		{
			// Personnel setup needs both CheckRolePersonal and role permission "35" with ReadWrite
			// access.
			if (!CheckRolePersonal()) return;
			try
			{
				Benutzerverwaltung.User.Current.RolePermissionEx("35", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.ReadWrite);
				if (!MdiHelper.BeginAddChild(typeof(PersonalEinrichtungDialog)))
					return;
				PersonalEinrichtungDialog Form = new PersonalEinrichtungDialog(user);
				MdiHelper.EndAddChild(Form);
			}
			catch (System.Security.SecurityException exp)
			{
				CallaTia.Rechte.SecurityMsgBox(exp.Message);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		private void miVertreter_Click(object sender, EventArgs e)
		{
			try
			{
				// The fully qualified name selects the VertreterFormular from
				// ProvisionsgruppenModul.
				if (!MdiHelper.BeginAddChild(typeof(WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterFormular)))
					return;
				WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterFormular dia = new WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterFormular(user, false, null);
				MdiHelper.EndAddChild(dia);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		#region Buchhaltung
		private void miSitzungen_Click(object sender, EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(ReWeModul.Sitzung.SitzungFormular)))
					return;
				ReWeModul.Sitzung.SitzungFormular Form = new ReWeModul.Sitzung.SitzungFormular(user);
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}
		#endregion Buchhaltung

		#region Lieferanten

#if false // miLieferantenkatalog_Click: the fuller copy stands in the other half of MainWindow
		private void miLieferantenkatalog_Click(object sender, EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(LieferantenkatalogFormular)))
					return;
				LieferantenkatalogFormular Form = new LieferantenkatalogFormular(user);
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}
#endif
		#endregion Lieferanten

		#region Kunden
#if false // miKundenkatalog_Click: the fuller copy stands in the other half of MainWindow
		private void miKundenkatalog_Click(object sender, EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(KundenkatalogFormular)))
					return;
				// The catalogue opens with false, an empty string and two nulls as its constructor
				// arguments.
				KundenkatalogFormular Form = new KundenkatalogFormular(false, "", null, null);
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}
#endif

		private void miVerkaufsgebiete_Click(object sender, EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(KundenModul.VerkaufsgebieteModul.VerkaufsgebieteFormular)))
					return;
				KundenModul.VerkaufsgebieteModul.VerkaufsgebieteFormular Form;
				Form = new KundenModul.VerkaufsgebieteModul.VerkaufsgebieteFormular(user, false);
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		#endregion Kunden

		#region Periodenabschluss
		private void miUStVA_Click(object sender, EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(UStVAFormular)))
					return;
				// The main window is maximised before the tax return form is created, as in the
				// cost centre handlers.
				this.WindowState = FormWindowState.Maximized;
				UStVAFormular Form = new UStVAFormular(user);
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}
		#endregion Periodenabschluss

		#region Belege
		private void miEinkaufEinrichtung_Click(object sender, EventArgs e)
		{
			try
			{
				// Purchase and sales setup pass the same type to BeginAddChild and differ only in
				// the EinkaufVerkauf argument.
				if (!MdiHelper.BeginAddChild(typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular)))
					return;
				WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular Form = new WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular(user, WaWi.Belege.Base.EinkaufVerkauf.Einkauf);
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		private void miVerkaufEinrichtung_Click(object sender, EventArgs e)
		{
			try
			{
				// This uses the same form type as purchase setup, constructed with
				// EinkaufVerkauf.Verkauf.
				if (!MdiHelper.BeginAddChild(typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular)))
					return;
				WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular Form = new WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular(user, WaWi.Belege.Base.EinkaufVerkauf.Verkauf);
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		#endregion Belege

		private void mIMaschinen_Click(object sender, EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(MaschinenFormular)))
					return;
				MaschinenFormular Form = new MaschinenFormular();
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}


#region PPS
	
		
			private void miPPSStücklisten_Click(object sender, System.EventArgs e)
		{
		}
		
	
		private void miArbeitsgänge_Click(object sender, EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(ArbeitsgangFormular)))
					return;
				ArbeitsgangFormular Form = new ArbeitsgangFormular();
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		private void miTechnologien_Click(object sender, EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(TechnologieFormular)))
					return;
				TechnologieFormular Form = new TechnologieFormular();
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		private void miWerkzeuge_Click(object sender, EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(PPS.Ressourcen.Werkzeug.WerkzeugeFormular)))
					return;
				PPS.Ressourcen.Werkzeug.WerkzeugeFormular Form = new PPS.Ressourcen.Werkzeug.WerkzeugeFormular();
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		private void miWerksbereich_Click(object sender, EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(PPS.Organisationseinheiten.WerkbereichFormular)))
					return;
				PPS.Organisationseinheiten.WerkbereichFormular Form = new PPS.Organisationseinheiten.WerkbereichFormular();
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		private void miProdArtikel_Click(object sender, EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(ArtikelFormular)))
					return;

				// The article form is opened with SuchePPSinWaWi.Alle (the default), false and an empty string.
				ArtikelFormular Form = new ArtikelFormular( WaWi.Artikel.Artikelstamm.Artikelsuche.SuchePPSinWaWi.Alle , false, "");
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		private void miPPSPersonal_Click(object sender, EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(PPS.Ressourcen.Mitarbeiter.ArbeitskraftFormular)))
					return;
				PPS.Ressourcen.Mitarbeiter.ArbeitskraftFormular Form = new PPS.Ressourcen.Mitarbeiter.ArbeitskraftFormular();
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		private void miGrobplanung_Click(object sender, EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(Grobplanung),true))
					return;
				Grobplanung Form = new Grobplanung();
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		#region BDE
		private void miSchnellerfassung_Click(object sender, EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(Schnellerfassung), true))
					return;
				Schnellerfassung Form = new Schnellerfassung();
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}


		/// <summary>
		/// Here the dialog is created before BeginAddChild, so its DialogResult can be checked
		/// first. A result of Abort means nothing is added and BeginAddChild is never called.
		/// </summary>
		private void miBDEKorrektur_Click(object sender, EventArgs e)
		{
			try
			{
				// The inner try catches only the SecurityException from the WriteOnly check on
				// role "56". Any other exception reaches the outer catch, which calls
				// EndAddChild(null).
				try
				{
					// This needs WriteOnly access, unlike the ReadWrite checks used elsewhere.
					Benutzerverwaltung.User.Current.RolePermissionEx("56", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.WriteOnly);
					BDEKorrekturDialog BDEKorrekturDialog = new BDEKorrekturDialog();
					if (BDEKorrekturDialog.DialogResult != System.Windows.Forms.DialogResult.Abort)
					{
						if (!MdiHelper.BeginAddChild(typeof(BDEKorrekturDialog), true))
							return;
						// The dialog is shown before EndAddChild is called. Its window state is
						// set to Normal only after it has been added.
						BDEKorrekturDialog.Show();
						MdiHelper.EndAddChild(BDEKorrekturDialog);
						// This line comes after EndAddChild, so the state set here is the one the
						// dialog keeps.
						BDEKorrekturDialog.WindowState = System.Windows.Forms.FormWindowState.Normal;
					}
					else
						BDEKorrekturDialog.Dispose();
				}
				catch (System.Security.SecurityException exp)
				{
					CallaTia.Rechte.SecurityMsgBox(exp.Message);
				}
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}
		#endregion BDE

		#region Lagerverwaltung
		private void miEinlagerungsverwaltung_Click(object sender, EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(EinlagerungsverwaltungFormular), true))
					return;
				EinlagerungsverwaltungFormular Form = new EinlagerungsverwaltungFormular();
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}


		private void miMaterialentnahme_Click(object sender, EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(MaterialentnahmeFormular), true))
					return;
				MaterialentnahmeFormular Form = new MaterialentnahmeFormular();
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}
		#endregion Lagerverwaltung


		private void miFEAuftrag_Click(object sender, EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(FertigungsauftragFormular)))
					return;
				FertigungsauftragFormular Form = new FertigungsauftragFormular();
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}
		#endregion PPS

		#region Prüfplanung
		private void miPrüfpläne_Click(object sender, EventArgs e)
		{
			// Test plans require extended licence feature 99998. Without it the handler returns
			// before anything is added.
			if (!CallaTia.Lizenzen.CheckExtendedFeature(99998)) return;

			try
			{
				if (!MdiHelper.BeginAddChild(typeof(PrüfplanFormular)))
					return;
				PrüfplanFormular Form = new PrüfplanFormular(PlanFensterModus.Normal);
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}

		private void miPrüfaufträge_Click(object sender, EventArgs e)
		{
			// This is the same feature check as for test plans. Both menu items depend on feature
			// 99998.
			if (!CallaTia.Lizenzen.CheckExtendedFeature(99998)) return;
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(PrüfauftragFormular)))
					return;
				// The form opens in PlanFensterModus.Normal, like the test plan form.
				PrüfauftragFormular Form = new PrüfauftragFormular(PlanFensterModus.Normal);
				MdiHelper.EndAddChild(Form);
			}
			catch (Exception exp)
			{
				MdiHelper.EndAddChild(null);
				if (exp is CallaTia.LicenseException)
					return;
				else
					throw;
			}
		}
		#endregion Prüfplanung

	}
}
