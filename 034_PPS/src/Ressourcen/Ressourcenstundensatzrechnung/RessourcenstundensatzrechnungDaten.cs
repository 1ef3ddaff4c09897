/*
 * Wraps one IKostenRessource and exposes the inputs of an hourly-rate calculation, reading each
 * value from the resource anew on every access instead of copying it. The
 * AnlagengutDatenÜbernehmen switch decides, for the investment and depreciation figures, whether
 * they come from the resource's own fields or from its linked asset (AnlagenGut). When the switch
 * is on, the interest rate comes from the global asset-accounting parameters.
 * AbweichendeAnlagenbuchhaltungWerteVonRessourcenWerten compares the two sources. Prüfen gathers
 * notifications for missing inputs inside a cached-event block and reports whether the basic time
 * inputs are present.
 */
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Ressourcen.Ressourcenstundensatzrechnung
{
	public class RessourcenstundensatzrechnungDaten
	{
		/// <summary>
		/// Set only in the constructor; every property reads through it, so results follow later
		/// changes to the resource.
		/// </summary>
		private IKostenRessource ressource;
		/// <summary>
		/// Defaults to false, so a new instance serves the resource's own values. While it is true,
		/// the switched getters read ressource.AnlagenGut without a null check, so it should only
		/// be set when an asset is linked.
		/// </summary>
		private bool anlagengutDatenÜbernehmen;

		public bool AnlagengutDatenÜbernehmen
		{
			get { return anlagengutDatenÜbernehmen; }
			set { anlagengutDatenÜbernehmen = value; }
		}


		public RessourcenstundensatzrechnungDaten(IKostenRessource ressource)
		{
			this.ressource = ressource;
		}

		public IKostenRessource Ressource => ressource;

		/// <summary>
		/// The three time values are WertEinheit objects; Prüfen tests their Wert for zero.
		/// </summary>
		public WertEinheit LaufzeitTageProJahr => ressource.LaufzeitTageProJahr;

		public WertEinheit RüststundenProTag => ressource.RüstenStundenProTag;

		public WertEinheit BearbeitungsstundenProTag => ressource.BearbeitenStundenProTag;

		public WertEinheit Flächenbedarf => ressource.FlächenBedarfQm;

		public decimal SonstigeKostenProJahrFixeKosten => ressource.SonstigeKostenJahr;

		public decimal StromverbrauchRüstzeit => ressource.StromRüsten;

		public decimal StromverbrauchBearbeitungszeit => ressource.StromBearbeiten;

		/// <summary>
		/// Taken from the current user's client (Mandant) energy tariff rather than from the
		/// resource, so every resource read under that user gets the same value.
		/// </summary>
		public decimal Stromkosten => WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.EnergieTarif;

		/// <summary>
		/// Price per square metre of the resource's work area (Werkbereich), not of the resource
		/// itself.
		/// </summary>
		public decimal Mietpreis => ressource.Werkbereich.FlächenKostenProQm;

		public decimal SonstigeKostenProStundeRüstzeit => ressource.SonstigeKostenStundeRüsten;

		public decimal SonstigeKostenProStundeBearbeitungszeit => ressource.SonstigeKostenStundeBearbeiten;

		/// <summary>
		/// With the switch on this returns AnlagenGut.Wiederbeschaffungswert; with it off, the
		/// resource's Wiederbeschaffungskosten. Schrottwert, both useful lives, Anschaffungskosten
		/// and Anschaffungsjahr follow the same pattern.
		/// </summary>
		public decimal Wiederbeschaffungskosten => anlagengutDatenÜbernehmen ? ressource.AnlagenGut.Wiederbeschaffungswert : ressource.Wiederbeschaffungskosten;

		public decimal Schrottwert => anlagengutDatenÜbernehmen ? ressource.AnlagenGut.Schrottwert : ressource.Schrottwert;

		public int NutzungsdauerKalkulatorisch => anlagengutDatenÜbernehmen ? ressource.AnlagenGut.NutzungsdauerKalkulatorisch : ressource.NutzungsdauerKalkulatorisch;

		/// <summary>
		/// With the switch on, the rate comes from the global AbuParameter and not from the asset,
		/// so all resources taking asset data share one rate.
		/// </summary>
		public decimal Zinssatz => anlagengutDatenÜbernehmen ? AnlagenBuchhaltung.AbuEinrichtung.AbuParameter.GetAbuParameter().KalkulatorischerZinssatz : ressource.Zinssatz;

		/// <summary>
		/// Not switched: maintenance costs always come from the resource.
		/// </summary>
		public decimal InstandhaltungskostenProJahr => ressource.InstandhaltungKostenJahr;

		public decimal Anschaffungskosten => anlagengutDatenÜbernehmen ? ressource.AnlagenGut.Anschaffungskosten : ressource.Anschaffungskosten;

		public int Anschaffungsjahr
		{
			get
			{
				if (anlagengutDatenÜbernehmen)
				{
					// Only the year part of the asset's purchase date is used.
					return ressource.AnlagenGut.DateKaufdatum.Date.Year;
				}
				return ressource.Anschaffungsjahr;
			}
		}

		/// <summary>
		/// The current year comes from the database connection's time, not from the local machine
		/// clock.
		/// </summary>
		public int AktuellesJahr => WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().Year;

		/// <summary>
		/// The asset's field here is plain Nutzungsdauer, matched against the resource's
		/// NutzungsdauerBilanziell.
		/// </summary>
		public int NutzungsdauerBilanziell => anlagengutDatenÜbernehmen ? ressource.AnlagenGut.Nutzungsdauer : ressource.NutzungsdauerBilanziell;

		/// <summary>
		/// Returns false when no asset is linked. Otherwise it returns true at the first of seven
		/// mismatches, and false only when all seven match. It compares the raw resource fields
		/// with the asset and the global interest rate directly, so the result does not depend on
		/// AnlagengutDatenÜbernehmen.
		/// </summary>
		public bool AbweichendeAnlagenbuchhaltungWerteVonRessourcenWerten()
		{
			if (ressource.AnlagenGut == null)
			{
				return false;
			}
			bool result = false;
			if (ressource.NutzungsdauerBilanziell != ressource.AnlagenGut.Nutzungsdauer)
			{
				return true;
			}
			if (ressource.Wiederbeschaffungskosten != ressource.AnlagenGut.Wiederbeschaffungswert)
			{
				return true;
			}
			if (ressource.Schrottwert != ressource.AnlagenGut.Schrottwert)
			{
				return true;
			}
			if (ressource.NutzungsdauerKalkulatorisch != ressource.AnlagenGut.NutzungsdauerKalkulatorisch)
			{
				return true;
			}
			if (ressource.Zinssatz != AnlagenBuchhaltung.AbuEinrichtung.AbuParameter.GetAbuParameter().KalkulatorischerZinssatz)
			{
				return true;
			}
			if (ressource.Anschaffungskosten != ressource.AnlagenGut.Anschaffungskosten)
			{
				return true;
			}
			if (ressource.Anschaffungsjahr != ressource.AnlagenGut.DateKaufdatum.Date.Year)
			{
				return true;
			}
			return result;
		}

		/// <summary>
		/// Only the run-days check and the setup/processing-hours check can set the result to
		/// false; the fixed-cost checks only add notifications. Each check has its own try with an
		/// empty catch, so a throwing getter skips that check only, and EndCacheEvents still runs.
		/// </summary>
		public bool Prüfen(System.Windows.Forms.Form parent)
		{
			bool result = true;
			WindowsControlLibrary.Misc.ZephirEvents.BeginCacheEvents();
			try
			{
				// Zero run days per year fails the check, since the yearly hours derived from it
				// would be zero.
				if (LaufzeitTageProJahr.Wert == 0m)
				{
					result = false;
					WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte geben Sie die Laufzeit ein. (Faktura / Laufzeit und Flächenbedarf / Ø Laufzeit)"));
				}
			}
			catch
			{}
			try
			{
				// Fails only when both are zero; one non-zero figure is enough for a usable usage
				// time.
				if (RüststundenProTag.Wert == 0m && BearbeitungsstundenProTag.Wert == 0m)
				{
					result = false;
					WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte geben Sie die Rüst- oder Bearbeitungszeit ein. (Faktura / Laufzeit und Flächenbedarf)"));
				}
			}
			catch
			{}
			// The fixed-cost checks run only when the earlier checks passed and the PRITEVIK
			// licence is present.
			if (result == true && CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.PRITEVIK) > 0)
			{
				// Without an asset, a heading framed by empty notifications is emitted, and each
				// of the five checks below then adds just its field name as a list entry.
				if (ressource.AnlagenGut == null)
				{
					WindowsControlLibrary.Misc.ZephirEvents.Notification("");
					WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Sie haben kein Anlagengut zugeordnet. Bitte geben Sie die folgende Werte in der Kartei \"Fixe Kosten\" in der Ressourcenkostensatzrechnung ein:"));
					WindowsControlLibrary.Misc.ZephirEvents.Notification("");
				}
				try
				{
					// With no asset the condition holds whatever the value, so the field name is
					// always listed. With an asset, only a zero value of the switched property is
					// reported, with a hint to enter it in the asset.
					if (Wiederbeschaffungskosten == 0m || ressource.AnlagenGut == null)
					{
						if (ressource.AnlagenGut == null)
						{
							WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Wiederbeschaffungskosten"));
						}
						else
						{
							WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte geben Sie die Wiederbeschaffungskosten im Anlagengut ein."));
						}
					}
				}
				catch
				{}
				try
				{
					if (NutzungsdauerKalkulatorisch == 0 || ressource.AnlagenGut == null)
					{
						if (ressource.AnlagenGut == null)
						{
							WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Kalkulatorische Nutzungsdauer"));
						}
						else
						{
							WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte geben Sie kalkulatorische Nutzungsdauer im Anlagengut ein."));
						}
					}
				}
				catch
				{}
				try
				{
					if (Anschaffungskosten == 0m || ressource.AnlagenGut == null)
					{
						if (ressource.AnlagenGut == null)
						{
							WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Anschaffungskosten"));
						}
						else
						{
							WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte geben Sie die Anschaffungskosten im Anlagengut ein."));
						}
					}
				}
				catch
				{}
				try
				{
					// Zero means no purchase year; with an asset and the switch on, this reflects
					// the year of DateKaufdatum.
					if (Anschaffungsjahr == 0 || ressource.AnlagenGut == null)
					{
						if (ressource.AnlagenGut == null)
						{
							WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Anschaffungsjahr"));
						}
						else
						{
							WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte geben Sie das Kaufdatum im Anlagengut ein."));
						}
					}
				}
				catch
				{}
				try
				{
					if (NutzungsdauerBilanziell == 0 || ressource.AnlagenGut == null)
					{
						if (ressource.AnlagenGut == null)
						{
							WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bilanzielle Nutzungsdauer"));
						}
						else
						{
							WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte geben Sie die bilanzielle Nutzungsdauer im Anlagengut ein."));
						}
					}
				}
				catch
				{}
			}
			// Hands the notifications collected since BeginCacheEvents over with the parent form.
			WindowsControlLibrary.Misc.ZephirEvents.EndCacheEvents(parent);
			return result;
		}
	}
}
