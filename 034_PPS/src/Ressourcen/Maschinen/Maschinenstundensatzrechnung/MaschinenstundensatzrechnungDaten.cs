/*
 * Wraps one Maschine and exposes the inputs for its machine hour rate calculation as read-only
 * properties. Most values come straight from the machine, the energy tariff from the current
 * user's Mandant, the area price from the machine's Werkbereich and the current year from the
 * database connection. Seven properties switch source on AnlagengutDatenÜbernehmen: when false
 * they read the machine's own fields, and when true they read the assigned AnlagenGut or, for the
 * interest rate, the global ABU parameter. AbweichendeAnlagenbuchhaltungWerteVonMaschinenWerten
 * compares both sources. Prüfen checks the inputs for completeness, reports gaps as notifications
 * issued between BeginCacheEvents and EndCacheEvents, and returns whether the run-time data
 * suffice.
 */
using WindowsControlLibrary.SpecialControls.Einheiten;
using AnlagenBuchhaltung.AbuEinrichtung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Ressourcen.Maschinen.Maschinenstundensatzrechnung
{
	public class MaschinenstundensatzrechnungDaten
	{
		/// <summary>
		/// Set once in the constructor and never replaced, so the machine-based getters read the
		/// machine's state at each call rather than a snapshot.
		/// </summary>
		private Maschine maschine;

        /// <summary>
        /// Defaults to false, so the machine's own values are used until a caller sets it. While it
        /// is true, the getters that read maschine.AnlagenGut throw NullReferenceException if no
        /// asset is assigned.
        /// </summary>
        private bool anlagengutDatenÜbernehmen;

        public bool AnlagengutDatenÜbernehmen
        {
            get { return anlagengutDatenÜbernehmen; }
            set { anlagengutDatenÜbernehmen = value; }
        }

		/// <summary>
		/// The machine is stored as given; every value is read from it only when a getter is
		/// called.
		/// </summary>
		public MaschinenstundensatzrechnungDaten( Maschine  maschine)
		{
			this.maschine = maschine;
		}

		public Maschine Maschine
		{
			get
			{
				return this.maschine;
			}
		}

		public WertEinheit LaufzeitTageProJahr
		{
			get
			{
				return this.maschine.LaufzeitTageProJahr;
			}
		}

		public WertEinheit RüststundenProTag
		{
			get
			{
				return this.maschine.RüstenStundenProTag;
			}
		}

		public WertEinheit BearbeitungsstundenProTag
		{
			get
			{
				return this.maschine.BearbeitenStundenProTag;
			}
		}

		public WertEinheit Flächenbedarf
		{
			get
			{
                return this.maschine.FlächenBedarfQm;
			}
		}
		
		public decimal SonstigeKostenProJahrFixeKosten
		{
			get
			{
                return this.maschine.SonstigeKostenJahr;
			}
		}

		public decimal StromverbrauchRüstzeit
		{
			get
			{
                return this.maschine.StromRüsten;
			}
		}

		public decimal StromverbrauchBearbeitungszeit
		{
			get
			{
				return this.maschine.StromBearbeiten;
			}
		}

        /// <summary>
        /// Not machine-specific: this is the energy tariff of the current user's Mandant, shared by
        /// every machine read under that user.
        /// </summary>
        public decimal Stromkosten
        {
            get
            {
                return User.Current.Mandant.EnergieTarif;
            }
        }

		/// <summary>
		/// Read through maschine.Werkbereich, so it follows whichever Werkbereich is currently
		/// assigned to the machine.
		/// </summary>
		public decimal Mietpreis
		{
			get
			{
				return this.maschine.Werkbereich.FlächenKostenProQm;
			}
		}

		public decimal SonstigeKostenProStundeRüstzeit
		{
			get
			{
                return this.maschine.SonstigeKostenStundeRüsten;
			}
		}

		public decimal SonstigeKostenProStundeBearbeitungszeit
		{
			get
			{
                return this.maschine.SonstigeKostenStundeBearbeiten;
			}
		}

		/// <summary>
		/// In asset mode the AnlagenGut's Wiederbeschaffungswert replaces the machine's value.
		/// Schrottwert, both Nutzungsdauer getters, Anschaffungskosten and Anschaffungsjahr switch
		/// the same way.
		/// </summary>
		public decimal Wiederbeschaffungskosten
		{
			get
			{
                if (!this.anlagengutDatenÜbernehmen)
				{
                    return this.maschine.Wiederbeschaffungskosten;
				}

                return this.maschine.AnlagenGut.Wiederbeschaffungswert;
			}
		}

		public decimal Schrottwert
		{
			get
			{
                if (!this.anlagengutDatenÜbernehmen)
				{
                    return this.maschine.Schrottwert;
				}

                return this.maschine.AnlagenGut.Schrottwert;
			}
		}

		public int NutzungsdauerKalkulatorisch
		{
			get
			{
                if (!this.anlagengutDatenÜbernehmen)
				{
                    return this.maschine.NutzungsdauerKalkulatorisch;
				}

                return this.maschine.AnlagenGut.NutzungsdauerKalkulatorisch;
			}
		}

		/// <summary>
		/// Unlike the other switching getters, the asset branch does not touch AnlagenGut. It reads
		/// the global kalkulatorischer Zinssatz from the ABU parameters, so it also works when no
		/// asset is assigned.
		/// </summary>
		public decimal Zinssatz
		{
			get
			{
                if (!this.anlagengutDatenÜbernehmen)
				{
                    return this.maschine.Zinssatz;
				}

                return AbuParameter.GetAbuParameter().KalkulatorischerZinssatz;
			}
		}

		public decimal InstandhaltungskostenProJahr
		{
			get
			{
                return this.maschine.InstandhaltungKostenJahr;
			}
		}

		public decimal Anschaffungskosten
		{
			get
			{
                if (!this.anlagengutDatenÜbernehmen)
				{
                    return this.maschine.Anschaffungskosten;
				}
                return this.maschine.AnlagenGut.Anschaffungskosten;
			}
		}

		/// <summary>
		/// In asset mode the year is derived from the AnlagenGut's purchase date, not from a stored
		/// year field.
		/// </summary>
		public int Anschaffungsjahr
		{
			get
			{
                if (!this.anlagengutDatenÜbernehmen)
				{
                    return this.maschine.Anschaffungsjahr;
				}

                return this.maschine.AnlagenGut.DateKaufdatum.Date.Year;
			}
		}

		/// <summary>
		/// Year of the DateTime returned by the current user's database connection; it does not
		/// depend on the flag.
		/// </summary>
		public int AktuellesJahr
		{
			get
			{
                return User.Current.Datenbankverbindung.GetDateTime().Year;
			}
		}

		public int NutzungsdauerBilanziell
		{
			get
			{
                if (!this.anlagengutDatenÜbernehmen)
				{
                    return this.maschine.NutzungsdauerBilanziell;
				}

                return this.maschine.AnlagenGut.Nutzungsdauer;
			}
		}

        /// <summary>
        /// Prüft, ob Anlagenbuchhaltung-Werte nicht mit Maschinenwerten übereinstimmen
        /// </summary>
        /// <returns>True, wenn Differenzen vorliegen</returns>
        public bool AbweichendeAnlagenbuchhaltungWerteVonMaschinenWerten()
        {
            // With no asset assigned there is nothing to compare, so no difference is reported.
            if (this.maschine.AnlagenGut == null)
            {
                return false;
            }

            // Compares the machine's own fields with the asset in a fixed order, whatever
            // AnlagengutDatenÜbernehmen is set to. It returns true at the first mismatch, and the
            // remaining comparisons are then skipped.
            if (this.maschine.NutzungsdauerBilanziell != this.maschine.AnlagenGut.Nutzungsdauer)
            {
                return true;
            }
            if (this.maschine.Wiederbeschaffungskosten != this.maschine.AnlagenGut.Wiederbeschaffungswert)
            {
                return true;
            }

            if (this.maschine.Schrottwert != this.maschine.AnlagenGut.Schrottwert)
            {
                return true;
            }

            if (this.maschine.NutzungsdauerKalkulatorisch != this.maschine.AnlagenGut.NutzungsdauerKalkulatorisch)
            {
                return true;
            }

            // The interest rate is compared with the global ABU parameter, the same value the
            // Zinssatz getter returns in asset mode.
            if (this.maschine.Zinssatz != AbuParameter.GetAbuParameter().KalkulatorischerZinssatz)
            {
                return true;
            }

            if (this.maschine.Anschaffungskosten != this.maschine.AnlagenGut.Anschaffungskosten)
            {
                return true;
            }

            // The machine's stored year is compared with the year of the asset's purchase date,
            // matching what the Anschaffungsjahr getter returns in asset mode.
            if (this.maschine.Anschaffungsjahr !=
                                                this.maschine.AnlagenGut.DateKaufdatum.Date.Year)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false only when the run-time or hour checks fail. The asset-related checks that
        /// follow only add notifications and never change the result.
        /// </summary>
        public bool Prüfen(
                           System.Windows.Forms.Form parent
                          )
        {
            bool enoughData = true;

            // Opens the notification cache; EndCacheEvents at the end of the method closes it.
            ZephirEvents.BeginCacheEvents();
            
            try
            {
                
                // An exception while reading the value is swallowed by the empty catch, which
                // leaves enoughData unchanged and lets the next check run.
                if (this.LaufzeitTageProJahr.Wert == 0)
                {
                    enoughData = false;
                    ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie die Laufzeit ein. (Faktura / Laufzeit und Flächenbedarf / Ø Laufzeit)"));
                }
            }
            catch
            {
            }

            try
            {
                // Fails only when both hour values are zero; one is enough. For example, 0 set-up
                // hours and 6 processing hours passes.
                if (this.RüststundenProTag.Wert == 0 && this.BearbeitungsstundenProTag.Wert == 0)
                {
                    enoughData = false;
                    ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie die Rüst- oder Bearbeitungszeit ein. (Faktura / Laufzeit und Flächenbedarf)"));
                }
            }
            catch
            {
            }


            // The asset checks run only after both basic checks have passed and only when at least
            // one AbuAnlage license exists.
            if (enoughData && CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.AbuAnlage) > 0)
            {
                if (this.maschine.AnlagenGut == null)
                {
                    ZephirEvents.Notification("");
                    // Heading for the list that follows: each check below then adds only the bare
                    // name of its value.
                    ZephirEvents.Notification(Sprachtools.Translate("Sie haben kein Anlagengut zugeordnet. Bitte geben Sie die folgende Werte in der Kartei \"Fixe Kosten\" in der Maschinenkostensatzrechnung ein:"));
                    ZephirEvents.Notification("");
                }

                try
                {
                    // With no asset, each check names its field whatever the value is. With an
                    // asset, only a zero value produces a request to fill it in the asset.
                    if (this.Wiederbeschaffungskosten == 0 || this.maschine.AnlagenGut == null)
                    {
                        if (this.maschine.AnlagenGut == null)
                        {
                            ZephirEvents.Notification(Sprachtools.Translate("Wiederbeschaffungskosten"));
                        }
                        else
                        {
                            ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie die Wiederbeschaffungskosten im Anlagengut ein."));
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    if (this.NutzungsdauerKalkulatorisch == 0 || this.maschine.AnlagenGut == null)
                    {
                        if (this.maschine.AnlagenGut == null)
                        {
                            ZephirEvents.Notification(Sprachtools.Translate("Kalkulatorische Nutzungsdauer"));
                        }
                        else
                        {
                            ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie kalkulatorische Nutzungsdauer im Anlagengut ein."));
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    if (this.Anschaffungskosten == 0 || this.maschine.AnlagenGut == null)
                    {
                        if (this.maschine.AnlagenGut == null)
                        {
                            ZephirEvents.Notification(Sprachtools.Translate("Anschaffungskosten"));
                        }
                        else
                        {
                            ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie die Anschaffungskosten im Anlagengut ein."));
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    if (this.Anschaffungsjahr == 0 || this.maschine.AnlagenGut == null)
                    {
                        if (this.maschine.AnlagenGut == null)
                        {
                            ZephirEvents.Notification(Sprachtools.Translate("Anschaffungsjahr"));
                        }
                        else
                        {
                            // The message asks for the purchase date because, in asset mode,
                            // Anschaffungsjahr is the year of DateKaufdatum.
                            ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie das Kaufdatum im Anlagengut ein."));
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    if (this.NutzungsdauerBilanziell == 0 || this.maschine.AnlagenGut == null)
                    {
                        if (this.maschine.AnlagenGut == null)
                        {
                            ZephirEvents.Notification(Sprachtools.Translate("Bilanzielle Nutzungsdauer"));
                        }
                        else
                        {
                            ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie die bilanzielle Nutzungsdauer im Anlagengut ein."));
                        }
                    }
                }
                catch
                {
                }

            }


            // Closes the cache opened at the start and passes the parent form to the event system.
            ZephirEvents.EndCacheEvents(
                                    parent
                                    );

            return enoughData;
        }
	}
}
