using PPS.Ressourcen.Maschinen;
using System;
using PPS.Planung.Kapazitätsplanung;
using LeitstandEinzelfertigung = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using Globalization = WindowsControlLibrary.Globalization;


namespace PPS.Planung
{
  /// <summary>
  /// Gibt an, wie die Ausschusswerte zwischen Kompoenten und Konstruktionen
  /// verrechnet werden sollen
  /// </summary>
  public class AusschussStrategie : WindowsControlLibrary.Base.EnumWrapper
  {
    /// <summary>
    /// The constructor is private, so the four static instances below are the only values.
    /// GetValues and GetByID rely on them.
    /// </summary>
    private AusschussStrategie(int val, string bez) : base(val, bez) {}

    public static AusschussStrategie[] GetValues()
    {
      return (AusschussStrategie[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(AusschussStrategie));
    }

    public static AusschussStrategie GetByID(int val)
    {
      return (AusschussStrategie)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(AusschussStrategie), val);
    }

    /// <summary>
    /// Einfaches Top Down (Einkauf): der Verkaufspreis des Endproduktes wird auf die Komponenten verteilt.
    /// Der Ausschuss Fix wird zum Kostenfix zugeschlagen, Ausschuss Quote wird durch den Massenausnutzungsfaktor der Komponente geteilt
    /// </summary>
    public static AusschussStrategie SimpleTopDown = new AusschussStrategie(0, Globalization.Sprachtools.Translate("SimpleTopDown"));

    /// <summary>
    /// Einfaches Bottom Up (Verkauf): der Einkaufspreis der Hauptkomponente wird mit dem Typfaktor des Endproduktes vervielfacht.
    /// Der Ausschuss Fix wird zum Kostenfix zugeschlagen, Ausschuss Quote wird durch den Massenausnutzungsfaktor der Komponente geteilt
    /// </summary>
    public static AusschussStrategie SimpleBottomUp = new AusschussStrategie(1, Globalization.Sprachtools.Translate("SimpleBottomUp"));

    /// <summary>
    /// Absolutes TopDown (Einkauf): der Verkaufspreis des Endproduktes wird auf die Komponenten verteilt.
    /// Der Ausschuss Fix wird zum Kostenfix zugeschlagen, Ausschuss Quote erhöht die Mengen der Komponenten entsprechend, also die Mengenangabe der Komponenten ist unabhängig vom Ausschuss zu verstehen.
    /// </summary>
    public static AusschussStrategie AbsoluteTopDown = new AusschussStrategie(2, Globalization.Sprachtools.Translate("AbsoluteTopDown"));

    /// <summary>
    /// Absolut Bottom Up (Verkauf): der Einkaufspreis der Hauptkomponente wird mit dem Typfaktor des Endproduktes vervielfacht.
    /// Der Ausschuss Fix wird zum Kostenfix zugeschlagen, Ausschuss Quote erhöht die Mengen der Komponenten entsprechend, also die Mengenangabe der Komponenten ist unabhängig vom Ausschuss zu verstehen.
    /// </summary>
    public static AusschussStrategie AbsoluteBottomUp = new AusschussStrategie(3, Globalization.Sprachtools.Translate("AbsoluteBottomUp"));
  }

  /// <summary>
  /// Objekt zur Speicherung der Ausschusswerte für Fertigungsaufträge und -Positionen
  /// </summary>
  public class AusschussObjekt
  {
    private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit ausschussFix;
    private decimal ausschussQuote;

    /// <summary>
    /// The two objects are identical when both fix values are null or IsIdentical holds, and the
    /// quotas are equal. A null argument gives false.
    /// </summary>
    public bool IsIdentical(AusschussObjekt ao)
    {
      if (ao == null)
        return false;

      // Both fix values being null counts as identical. Only one of them being null does not.
      if (this.ausschussFix == null)
      {
        if (ao.ausschussFix != null) return false;
      }
      else
      {
        if (!this.ausschussFix.IsIdentical(ao.ausschussFix)) return false;
      }

      return this.ausschussQuote == ao.ausschussQuote;
    }

    public AusschussObjekt()
    {
    }

    /// <summary>
    /// A deep copy: the fix value gets a new WertEinheit, so later changes to the copy do not touch
    /// the source.
    /// </summary>
    public AusschussObjekt(AusschussObjekt ao)
    {
      if (ao.ausschussFix != null)
        this.ausschussFix = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(ao.ausschussFix);
      this.ausschussQuote = ao.ausschussQuote;
    }

    public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit AusschussFix
    {
      get{ return this.ausschussFix; }
      set{ this.ausschussFix = value; }
    }

    public decimal AusschussQuote
    {
      get{ return this.ausschussQuote; }
      set{ this.ausschussQuote = value; }
    }
  }

  /// <summary>
	/// Klasse zur Verwaltung der Kosten einer FertigungsauftragsPosition im einzelstückigen
	/// Leitstand.
	/// </summary>
	public sealed class Kostenobjekt
	{
		private decimal kostenTPLohn = 0;
		private decimal kostenTPMasch = 0;
		private decimal kostenTS = 0;
		private decimal kostenFix = 0;
		private decimal faktorVK = 0;
		private decimal ekp = 0;
		private decimal selbstkosten = 0;
		private decimal verkaufspreis = 0;
		private decimal typFaktor = 0;
		private decimal kalkFaktor = 0;
		
		/// <summary>
		/// Nothing in this class sets or reads this flag.
		/// </summary>
		public bool Modified;
		
		public Kostenobjekt()
		{
		}

		#region Properties
		/// <summary>
		/// Die Fixkosten.
		/// </summary>
		public decimal KostenFix
		{
			get{ return this.kostenFix; }
			set{ this.kostenFix = value; }
		}

		/// <summary>
		/// Die Kosten der Rüstzeit [EUR/h].
		/// </summary>
		public decimal KostenTS
		{
			get{ return this.kostenTS; }
			set{ this.kostenTS = value; }
		}

		/// <summary>
		/// Lohnkosten pro Stück [EUR/h]
		/// </summary>
		public decimal KostenTPLohn
		{
			get{ return this.kostenTPLohn; }
			set{ this.kostenTPLohn = value; }
		}

		/// <summary>
		/// Maschinenkosten pro Stück [EUR/h]
		/// </summary>
		public decimal KostenTPMasch
		{
			get{ return this.kostenTPMasch; }
			set{ this.kostenTPMasch = value; }
		}

        /// <summary>
        /// Der VKFaktor. Der bestimmt, ob 
        /// Ob sich ein Artikel selbst trägt:
        /// VKFaktor = 1 -> ja
        /// VKFaktor > 1 -> es wird Gewinn gemacht
        /// VKFaktor < 1 -> Verlust
        /// </summary>
        [Obsolete]
		public decimal VKFaktor
		{
			get{ return this.faktorVK; }
			set{ this.faktorVK = value; }
		}

		public decimal TypFaktor
		{
			get{ return this.typFaktor; }
			set{ this.typFaktor = value; }
		}

		public decimal KalkFaktor
		{
			get{ return this.kalkFaktor; }
			set{ this.kalkFaktor = value; }
		}

		/// <summary>
		/// Selbstkosten
		/// </summary>
		public decimal Selbstkosten
		{
			get{ return this.selbstkosten; }
			set{ this.selbstkosten = value; }
		}

		/// <summary>
		/// Berechneter Verkaufspreis
		/// </summary>
		public decimal Verkaufspreis
		{
			get{ return this.verkaufspreis; }
			set{ this.verkaufspreis = value; }
		}
		#endregion Properties

		/// <summary>
		/// Einkaufspreis
		/// </summary>
		public decimal EKP
		{
			get{ return this.ekp; }
			set{ this.ekp = value; }
		}

		/// <summary>
		/// Adittions-Operator zum Addieren von Kosten
		/// </summary>
		/// <param name="k1"></param>
		/// <param name="k2"></param>
		/// <returns></returns>
		public static Kostenobjekt operator + (Kostenobjekt k1, Kostenobjekt k2)
		{
			Kostenobjekt summe = new Kostenobjekt();

			if (k1 == null) k1 = new Kostenobjekt();
			if (k2 == null) k2 = new Kostenobjekt();

			if ((k1 != null) && (k2 != null))
			{
				summe.KostenFix = k1.KostenFix + k2.KostenFix;
				summe.KostenTS = k1.KostenTS + k2.KostenTS;
				summe.KostenTPLohn = k1.KostenTPLohn + k2.KostenTPLohn;
				summe.KostenTPMasch = k1.KostenTPMasch + k2.KostenTPMasch;
				summe.EKP = k1.EKP + k2.EKP;
			}

			return summe;
		}

		/// <summary>
		/// Operator, um zwei Kostenobjekte auf Größe zu prüfen
		/// </summary>
		/// <param name="k1"></param>
		/// <param name="k2"></param>
		/// <returns></returns>
		public static bool operator > (Kostenobjekt k1, Kostenobjekt k2)
		{
			bool istGrößer = false;
			decimal kostenK2 = new decimal(0);

			if ((k1 != null) && (k2 != null))
			{
				decimal kostenK1 = k1.KostenFix + k1.KostenTPLohn + k1.KostenTPMasch;
				kostenK2 = k2.KostenFix + k2.KostenTPLohn + k2.KostenTPMasch;

				if (kostenK1 > kostenK2)
				{
					istGrößer = true;
				}
			}

			return istGrößer;
		}

		/// <summary>
		/// Operator, um zwei Kostenobjekte auf Größe zu prüfen
		/// </summary>
		/// <param name="k1"></param>
		/// <param name="k2"></param>
		/// <returns></returns>
		public static bool operator < (Kostenobjekt k1, Kostenobjekt k2)
		{
			bool istKleiner = false;
			decimal kostenK2 = new decimal(0);

			if ((k1 != null) && (k2 != null))
			{
				decimal kostenK1 = k1.KostenFix + k1.KostenTPLohn + k1.KostenTPMasch;
				kostenK2 = k2.KostenFix + k2.KostenTPLohn + k2.KostenTPMasch;

				if (kostenK1 < kostenK2)
				{
					istKleiner = true;
				}
			}

			return istKleiner;
		}

		/// <summary>
		/// Returns a new object copied from oldValue; the instance it is called on is not used.
		/// VKFaktor and Modified are not copied and stay at their defaults.
		/// </summary>
		public Kostenobjekt Copy(Kostenobjekt oldValue)
		{
			Kostenobjekt kopie = new Kostenobjekt();
			kopie.KalkFaktor = oldValue.KalkFaktor;
			kopie.EKP = oldValue.EKP;
			kopie.KostenFix = oldValue.KostenFix;
			kopie.KostenTS = oldValue.KostenTS;
			kopie.KostenTPLohn = oldValue.KostenTPLohn;
			kopie.KostenTPMasch = oldValue.KostenTPMasch;
			kopie.Selbstkosten = oldValue.Selbstkosten;
			kopie.TypFaktor = oldValue.TypFaktor;
			kopie.Verkaufspreis = oldValue.Verkaufspreis;
			return kopie;
		}
	}

	/// <summary>
	/// Klasse zur Verwaltung der Zeiten einer FertigungsauftragsPosition im einzelstückigen
	/// Leitstand.
	/// </summary>
	public sealed class Zeitobjekt
	{
        private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit rüstzeit;		// Rüstzeit
        private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit tpLohn;		// Durchlaufzeit
        private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit tpMasch;		// Durchlaufzeit Maschine
        private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit tpMaschNetto;// Durchlaufzeit aller aktiven Maschinen -> Berücksichtigt ungleiche Ausnutzung an versch. Einsatztagen
        private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit wartezeit;
        private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit transportzeit;

        private bool tsMaschNettoEnabled = false;
        /// <summary>
        /// These are the day-type ratios for the net machine time. They are only used when
        /// tsMaschNettoEnabled is true.
        /// </summary>
        private decimal tsMaschNettoRatioWerktag = new decimal(0.6667);
        private decimal tsMaschNettoRatioSamstag = new decimal(0.3333);
        private decimal tsMaschNettoRatioSonntag = new decimal(0);
        private decimal tsMaschNettoRatioFeiertag = new decimal(0);
        private int faktorLohnTS;

		public Zeitobjekt()
		{
		}

        public int FaktorLohnTS
        {
            get { return faktorLohnTS; }
            // The accepted range is 0 to 999, while the message text says 0 to 100.
            set
            {
                if ((value < 0) || (value > 999))
                    throw new ApplicationException(Globalization.Sprachtools.Translate("Der Wert für die Zuweisung der Arbeitskräfte zur Nettodurchlaufzeit muss im Bereich von '0' bis '100' liegen!"));
                else
                    faktorLohnTS = value;
            }
        }

        #region Datenzugriff

        /// <summary>
        /// Ratios are only compared when the net mode is on in both objects, so differing ratios
        /// with the mode off still count as identical. tpMaschNetto and FaktorLohnTS are not
        /// compared.
        /// </summary>
        public bool IsIdentical(Zeitobjekt zo)
        {
            if (zo == null) return false;

            if (tsMaschNettoEnabled != zo.tsMaschNettoEnabled) return false;
            if (tsMaschNettoEnabled)
            {
                if (tsMaschNettoRatioFeiertag != zo.tsMaschNettoRatioFeiertag) return false;
                if (tsMaschNettoRatioSamstag != zo.tsMaschNettoRatioSamstag) return false;
                if (tsMaschNettoRatioSonntag != zo.tsMaschNettoRatioSonntag) return false;
                if (tsMaschNettoRatioWerktag != zo.tsMaschNettoRatioWerktag) return false;
            }

            if (this.rüstzeit == null)
            {
                if (zo.rüstzeit != null) return false;
            }
            else
            {
                if (!this.rüstzeit.IsIdentical(zo.rüstzeit)) return false;
            }

            if (this.tpLohn == null)
            {
                if (zo.tpLohn != null) return false;
            }
            else
            {
                if (!this.tpLohn.IsIdentical(zo.tpLohn)) return false;
            }

            if (this.tpMasch == null)
            {
                if (zo.tpMasch != null) return false;
            }
            else
            {
                if (!this.tpMasch.IsIdentical(zo.tpMasch)) return false;
            }

            if (this.wartezeit == null)
            {
                if (zo.wartezeit != null) return false;
            }
            else
            {
                if (!this.wartezeit.IsIdentical(zo.wartezeit)) return false;
            }

            if (this.transportzeit == null)
            {
                if (zo.transportzeit != null) return false;
            }
            else
            {
                if (!this.transportzeit.IsIdentical(zo.transportzeit)) return false;
            }

            // Bis hierher wurde nichts gefunden _> das Objekt hat sich offensichtlich nicht geändert
            return true;
        }

        /// <summary>
        /// A deep copy of all six times, the enabled flag, the four ratios and FaktorLohnTS.
        /// </summary>
        public Zeitobjekt(Zeitobjekt zo)
        {
            if (zo.rüstzeit != null)
                this.rüstzeit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(zo.rüstzeit);

            if (zo.tpLohn != null)
                this.tpLohn = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(zo.tpLohn);

            if (zo.tpMasch != null)
                this.tpMasch = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(zo.tpMasch);

            if (zo.tpMaschNetto != null)
                this.tpMaschNetto = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(zo.tpMaschNetto);

            if (zo.wartezeit != null)
                this.wartezeit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(zo.wartezeit);

            if (zo.transportzeit != null)
                this.transportzeit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(zo.transportzeit);

            this.tsMaschNettoEnabled = zo.tsMaschNettoEnabled;
            this.tsMaschNettoRatioWerktag = zo.tsMaschNettoRatioWerktag;
            this.tsMaschNettoRatioSamstag = zo.tsMaschNettoRatioSamstag;
            this.tsMaschNettoRatioSonntag = zo.tsMaschNettoRatioSonntag;
            this.tsMaschNettoRatioFeiertag = zo.tsMaschNettoRatioFeiertag;
            this.faktorLohnTS = zo.faktorLohnTS;
        }

        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit TS
		{
			// Returns a copy, so changing the result does not change the stored setup time.
			get
			{ 
				if (this.rüstzeit == null)
					return null;
				else
					return new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(this.rüstzeit.Wert, this.rüstzeit.AktEinheit);
			}
			// Null, or a value without a unit, is stored as given with no check. Otherwise the
			// unit must be a time unit and the value must not be negative.
			set
			{ 
                if (value == null   ||
                    value.AktEinheit == null)
                    this.rüstzeit = value;
                else
                {
                    if (value.AktEinheit.Kategorie != WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie.Zeit)
                        throw new ApplicationException(Globalization.Sprachtools.Translate("Die Einheit ist ungültig. Die Rüstzeit muss eine Einheit der Kategorie Zeit besitzen."));

                    if (this.rüstzeit == null)
                    {
                        if (value.Wert < 0)
                            throw new ApplicationException(Globalization.Sprachtools.Translate("Es sind keine negativen Zeiten erlaubt."));

                        // Every assignment stores a copy, so the caller's object and this field
                        // are never shared.
                        this.rüstzeit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(value.Wert, value.AktEinheit);
                    }
                    else
                    {
                        if (value.Wert < 0)
                            throw new ApplicationException(Globalization.Sprachtools.Translate("Es sind keine negativen Zeiten erlaubt."));

                        rüstzeit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(value.Wert, value.AktEinheit);
                    }
                }
			}
		}

        /// <summary>
        /// Gibt immer einen Wert größer 0 zurück
        /// </summary>
        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit NullsafeTS { get { WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit wert = this.TS; if (wert == null) wert = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(12)); return wert; } }

        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit TPLohn
		{
			get
			{ 
				if (this.tpLohn == null)
					return null;
				else
					return new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(this.tpLohn.Wert, this.tpLohn.AktEinheit);
			}
			set
			{ 
                if (value == null   ||
                    value.AktEinheit == null)
                    this.tpLohn = value;
                else
                {
                    if (value.AktEinheit.Kategorie != WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie.Zeit)
                        throw new ApplicationException(Globalization.Sprachtools.Translate("Die Einheit ist ungültig. Die Durchlaufzeit muss eine Einheit der Kategorie Zeit besitzen."));

                    if (this.tpLohn == null)
                    {
                        if (value.Wert < 0)
                            throw new ApplicationException(Globalization.Sprachtools.Translate("Es sind keine negativen Zeiten erlaubt."));

                        this.tpLohn = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(value.Wert, value.AktEinheit);
                    }
                    else
                    {
                        if (value.Wert < 0)
                            throw new ApplicationException(Globalization.Sprachtools.Translate("Es sind keine negativen Zeiten erlaubt."));

                        tpLohn = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(value.Wert, value.AktEinheit);
                    }
                }
			}
		}

        /// <summary>
        /// Gibt immer einen Wert größer 0 zurück
        /// </summary>
        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit NullsafeTSLohn { get { WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit wert = this.TPLohn; if (wert == null) wert = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(12)); return wert; } }

        /// <summary>
        /// Liefert die größere Zeit (Maschine oder Lohn) -> abhängig von der gewählten Einstellung, ob TSMaschNetto verwendet wird
        /// </summary>
        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit TPMax
        {
            // If only one time is set, that one is returned; if both are null, the result is null.
            // When they are equal, the machine time wins. tpMaschNetto and the enabled flag are
            // not consulted.
            get
            {
                if (this.tpMasch == null) return this.TPLohn;
                if (this.tpLohn == null) return this.TPMasch;

                if (this.tpLohn > this.tpMasch) return this.TPLohn;
                return this.TPMasch;
            }

        }

        /// <summary>
        /// Gibt immer einen Wert größer 0 zurück -> abhängig von der gewählten Einstellung, ob TSMaschNetto verwendet wird
        /// </summary>
        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit NullsafeTSMax { get { WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit wert = this.TPMax; if (wert == null) wert = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(12)); return wert; } }

        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit TPMasch
        {
            get
            {
                if (this.tpMasch == null)
                    return null;
                else
                    return new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(this.tpMasch.Wert, this.tpMasch.AktEinheit);
            }
            set
            {
                if (value == null ||
                    value.AktEinheit == null)
                    this.tpMasch = value;
                else
                {
                    if (value.AktEinheit.Kategorie != WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie.Zeit)
                        throw new ApplicationException(Globalization.Sprachtools.Translate("Die Einheit ist ungültig. Die Durchlaufzeit muss eine Einheit der Kategorie Zeit besitzen."));

                    if (this.tpMasch == null)
                    {
                        if (value.Wert < 0)
                            throw new ApplicationException(Globalization.Sprachtools.Translate("Es sind keine negativen Zeiten erlaubt."));

                        this.tpMasch = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(value.Wert, value.AktEinheit);
                    }
                    else
                    {
                        if (value.Wert < 0)
                            throw new ApplicationException(Globalization.Sprachtools.Translate("Es sind keine negativen Zeiten erlaubt."));

                        tpMasch = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(value.Wert, value.AktEinheit);
                    }

                    // Wenn die Zeit für alle aktiven Maschinen größer als die Zeit für eine einzelne ist -> Maschinenzeit runtersetzen
                    if (this.tpMaschNetto != null && this.tpMasch != null && this.tpMasch < this.tpMaschNetto) 
                        this.tpMaschNetto = this.tpMasch;
                }
            }
        }

        /// <summary>
        /// Gibt immer einen Wert größer 0 zurück
        /// </summary>
        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit NullsafeTPMasch { get { WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit wert = this.TPMasch; if (wert == null) wert = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(12)); return wert; } }

        public decimal TPmaschNettoRatioWerktag
        {
            get { return this.tsMaschNettoRatioWerktag; }
            // Clamped to 0..1. Example: 1.5 becomes 1 and -0.2 becomes 0.
            set { this.tsMaschNettoRatioWerktag = Math.Max(0, Math.Min(1, value)); }
        }

        public decimal TPmaschNettoRatioSamstag
        {
            get { return this.tsMaschNettoRatioSamstag; }
            set { this.tsMaschNettoRatioSamstag = Math.Max(0, Math.Min(1, value)); }
        }

        public decimal TPmaschNettoRatioSonntag
        {
            get { return this.tsMaschNettoRatioSonntag; }
            set { this.tsMaschNettoRatioSonntag = Math.Max(0, Math.Min(1, value)); }
        }

        public decimal TPmaschNettoRatioFeiertag
        {
            get { return this.tsMaschNettoRatioFeiertag; }
            set { this.tsMaschNettoRatioFeiertag = Math.Max(0, Math.Min(1, value)); }
        }

        /// <summary>
        /// Gibt das verwendete TS-Netto-Verhältnis für den jeweiligen Tagestyp zurück.
        /// Dies kann auch einfach 1 sein, wenn das Zeitmodell ignoriert wird.
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public decimal GetTPmaschNettoRating(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LEFzeitmodellTyp tag)
        {
            // With the net mode off, every day type counts fully.
            if (!this.tsMaschNettoEnabled) return 1;

            // A type value of 0 is treated like a weekday. Any other value that is not listed
            // gives 0.
            if (tag == LeitstandEinzelfertigung.LEFzeitmodellTyp.WOCHENTAG || tag == 0) return this.tsMaschNettoRatioWerktag;
            else if (tag == LeitstandEinzelfertigung.LEFzeitmodellTyp.SAMSTAG) return this.tsMaschNettoRatioSamstag;
            else if (tag == LeitstandEinzelfertigung.LEFzeitmodellTyp.SONNTAG) return this.tsMaschNettoRatioSonntag;
            else if (tag == LeitstandEinzelfertigung.LEFzeitmodellTyp.FEIERTAG) return this.tsMaschNettoRatioFeiertag;

            return 0;
        }

		
		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Wartezeit
		{
			get
			{ 
				if (this.wartezeit == null)
					return null;
				else
					return new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(this.wartezeit.Wert, this.wartezeit.AktEinheit);
			}
			// Same rules as TS: no check for null or a missing unit, a time unit required, no
			// negative values, and a copy stored on every assignment.
			set
			{ 
				if (value == null 	||
					value.AktEinheit == null)
					this.wartezeit = value;
				else
				{
					if (value.AktEinheit.Kategorie != WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie.Zeit)
						throw new ApplicationException(Globalization.Sprachtools.Translate("Die Einheit ist ungültig. Die Wartezeit muss eine Einheit der Kategorie Zeit besitzen."));

					if (this.wartezeit == null)
					{
                        if (value.Wert < 0)
                            throw new ApplicationException(Globalization.Sprachtools.Translate("Es sind keine negativen Zeiten erlaubt."));

						this.wartezeit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(value.Wert, value.AktEinheit);
					}
					else
					{
						if (value.Wert < 0)
							throw new ApplicationException(Globalization.Sprachtools.Translate("Es sind keine negativen Zeiten erlaubt."));

						wartezeit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(value.Wert, value.AktEinheit);
					}
				}
			}
		}

		/// <summary>
		/// Gibt immer einen Wert größer 0 zurück
		/// </summary>
        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit NullsafeWartezeit { get { WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit wert = this.Wartezeit; if (wert == null) wert = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(12)); return wert; } }


		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Transportzeit
		{
			get
			{ 
				if (this.transportzeit == null)
					return null;
				else
					return new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(this.transportzeit.Wert, this.transportzeit.AktEinheit);
			}
			// Same rules as TS: no check for null or a missing unit, a time unit required, no
			// negative values, and a copy stored on every assignment.
			set
			{ 
				if (value == null 	||
					value.AktEinheit == null)
					this.transportzeit = value;
				else
				{
					if (value.AktEinheit.Kategorie != WindowsControlLibrary.SpecialControls.Einheiten.EinheitKategorie.Zeit)
						throw new ApplicationException(Globalization.Sprachtools.Translate("Die Einheit ist ungültig. Die Transportzeit muss eine Einheit der Kategorie Zeit besitzen."));

					if (this.transportzeit == null)
					{
                        if (value.Wert < 0)
                            throw new ApplicationException(Globalization.Sprachtools.Translate("Es sind keine negativen Zeiten erlaubt."));

						this.transportzeit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(value.Wert, value.AktEinheit);
					}
					else
					{
						if (value.Wert < 0)
							throw new ApplicationException(Globalization.Sprachtools.Translate("Es sind keine negativen Zeiten erlaubt."));

						transportzeit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(value.Wert, value.AktEinheit);
					}
				}
			}
		}

		/// <summary>
		/// Gibt immer einen Wert größer 0 zurück
		/// </summary>
        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit NullsafeTransportzeit { get { WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit wert = this.Transportzeit; if (wert == null) wert = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(12)); return wert; } }
        
        /// <summary>
        /// Controls both GetTPmaschNettoRating and whether IsIdentical compares the ratios.
        /// </summary>
        public bool TSMaschNettoEnabled
        {
            get { return this.tsMaschNettoEnabled; }
            set { this.tsMaschNettoEnabled = value; }
        }
        #endregion
    }
}
