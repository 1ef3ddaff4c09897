/*
 * Represents one fixed asset as a row of the Anlagegut table, together with its picture blob, its
 * parts (AnlageTeile) and its write-ups and write-downs (AbZuschreibung). An asset is built empty,
 * copied from another asset or read by ID through Load, and every database access goes through the
 * connection taken from User.Current. The isnew flag decides whether Save inserts or updates, and
 * the two image arrays decide whether the blob is written. Related lists and the supplier are read
 * lazily on first access and then cached. GetAbschreibungsMethode and GetAfaSatz derive the
 * depreciation method and rate for a given year, and Save checks the declining-balance rate before
 * writing all fields in one transaction.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using AnlagenBuchhaltung.AbZuschreibungen;
using AnlagenBuchhaltung.AnlageTeile;
using AnlagenBuchhaltung.Kategorien;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace AnlagenBuchhaltung.AnlagenGüter
{
	/// <summary>
	/// Holds every column of an Anlagegut row in fields, plus cached related objects; the lock and
	/// edit-mode members required by the interfaces return fixed values here.
	/// </summary>
	public class Anlagengut : IDatabaseRow, IDatensatz, ILockableDatensatz
	{
		public const int DegressivAfaFaktorAb2006 = 3;
		public const int DegressivAfaFaktorBis2005 = 2;
		public const decimal DegressivAfaFaktorAb2009 = 2.5M;
		/// <summary>
		/// Start value of the running part of a new inventory number in InventarNr_Bestimmen, and
		/// the day-of-year multiplier in the SortByDate key.
		/// </summary>
		private const int fortlfd = 10000;		
		/// <summary>
		/// Each MaxDegressivAfa constant serves twice: divided by 10 it is the multiple of the
		/// linear rate, and as it stands it is the percentage cap; for example 30 allows three
		/// times linear but at most 30 %.
		/// </summary>
		public const int MaxDegressivAfaAb2006 = 30;
		public const int MaxDegressivAfaAb2009 = 25;
		public const int MaxDegressivAfaBis2005 = 20;
		Kategorie kategorie;
		NutzerTyp nutzerTyp;
		AbschreibungsMethode abschreibungsMethode;
		Lieferant lieferant;
		private User user;
		private DB_Connection dbConn;
		List<AbZuschreibung> abZuschreibung;
		private string aBemerkung = "";
		private string aBezeichnung = "";
		private string aInventarNr = "";
		private string aNutzer = "";
		private string aStandort = "";
		private string belegNr = "";
		IList bestandteile;
		private decimal abschreibungsbetrag;
		/// <summary>
		/// Declining-balance rate in percent; the properties keep it paired with afaSatzF (the same
		/// rate as a factor), but writing this public field directly leaves afaSatzF unchanged.
		/// </summary>
		public decimal afaSatz;
		private decimal afaSatzF;
		/// <summary>
		/// Incidental acquisition costs, added to the purchase price in
		/// AnschaffungskostenBerechnen.
		/// </summary>
		private decimal ank;
		/// <summary>
		/// Last value stored by AnschaffungskostenBerechnen or Load; Save writes this field as it
		/// stands.
		/// </summary>
		private decimal anschaffungskosten;
		private int anlagegutID;
		private int arbeitsplatzID;
		private decimal buchwert;
		ZephirDate dateAbschreibung;
		ZephirDate dateBaubeginn;
		ZephirDate dateBauende;
		ZephirDate dateKaufdatum;
		ZephirDate dateVerkaufsdatum;
		private bool bErinnerungswert;
		private bool deleted;
		DateTime endeAbschreibung;
		private decimal einkaufspreis;
		private bool direkteAbschr;
		private decimal gesamtleistung;
		private bool isnew;
		private int lieferantID;
		private bool kalkulatorisch;
		private decimal leistungImJahr;
		private bool modified;
		private string notizen = "";
		/// <summary>
		/// Reference to the picture as last read or written; SaveAnlagegutBild compares it to
		/// imageData by reference to decide whether to write.
		/// </summary>
		private byte[] oldImageData;
		private byte[] imageData;
		private int nutzerID;
		private int nutzungsdauer;
		private int nutzungsdauerKalkulatorisch;
		private decimal preisnachlass;
		private string raum = "";
		private decimal restwert;
		private string seriennummer = "";
		private decimal schrottwert;
		IList veränderungen;
		IList veränderungenAkListe;
		private int standortID;
		private int versionHash;
		private decimal verkaufspreis;
		private decimal vollabgangWert;
		ZephirDate vollabgangDatum;
		private decimal wiederbeschaffungswert;
		/// <summary>
		/// Year from which depreciation switches from declining-balance to linear; zero or less
		/// means no switch in GetAbschreibungsMethode.
		/// </summary>
		int wechselJahrDegNachLin;

		/// <summary>
		/// Starts a new, unsaved asset: ID 0 so Save inserts, purchase date and depreciation date
		/// set to the database server's current date, and linear depreciation.
		/// </summary>
		public Anlagengut()
		{
			this.dbConn = User.Current.Datenbankverbindung;          

			this.anlagegutID = 0;
            this.isnew = true;

            this.dateKaufdatum = new ZephirDate(User.Current.Datenbankverbindung.GetDate());
            this.dateAbschreibung = this.dateKaufdatum;
            this.AbschreibungsMethode = AbschreibungsMethode.linear;
		}

		/// <summary>
		/// Reads the asset with the given ID; Load throws an ApplicationException when no row has
		/// that ID, and an ID of 0 reads nothing.
		/// </summary>
		public Anlagengut(int ID)
		{
            this.user = User.Current;
            this.dbConn = User.Current.Datenbankverbindung;

			if (ID != 0)
			{
				this.Load(ID);
			}
		}

		/// <summary>
		/// Copies the master data and depreciation settings of another asset into a new, unsaved
		/// asset with a fresh inventory number from the same category, so Original.Kategorie must
		/// not be null.
		/// </summary>
		public Anlagengut(Anlagengut Original)
		{
			this.dbConn = User.Current.Datenbankverbindung;          

			this.anlagegutID = 0;
            this.kategorie = Original.Kategorie;
            this.InventarNr = this.InventarNr_Bestimmen(Original.Kategorie);
            this.aBezeichnung = Original.Bezeichnung;
            this.standortID = Original.StandortID;
            this.arbeitsplatzID = Original.ArbeitsplatzID;
            this.aNutzer = Original.Nutzer;
            this.nutzerID = Original.NutzerID;
            this.nutzerTyp = Original.nutzerTyp;
            this.aBemerkung = Original.Bemerkung;
            this.einkaufspreis = Original.Einkaufspreis;
            this.ank = Original.Anschaffungsnebenkosten;
            this.preisnachlass = Original.Preisnachlass;
            this.verkaufspreis = Original.Verkaufspreis;
            this.dateKaufdatum = Original.dateKaufdatum;
            this.dateVerkaufsdatum = Original.dateVerkaufsdatum;
            this.nutzungsdauer = Original.Nutzungsdauer;
            this.dateBaubeginn = Original.dateBaubeginn;
            this.dateBauende = Original.dateBauende;
            this.bErinnerungswert = Original.bErinnerungswert;
            this.BelegNr = Original.BelegNr;
            this.versionHash = Original.VersionHash;
            this.dateAbschreibung = Original.dateAbschreibung;
            // Goes through the property so that the factor field is derived from the copied
            // percentage as well.
            this.AfaSatzDegressiv = Original.afaSatz;
            this.abschreibungsbetrag = Original.abschreibungsbetrag;
            this.buchwert = Original.buchwert;
            this.abschreibungsMethode = Original.abschreibungsMethode;
            this.restwert = Original.restwert;
            this.gesamtleistung = Original.gesamtleistung;
            this.leistungImJahr = Original.LeistungImJahr;
            this.direkteAbschr = Original.direkteAbschr;
            // Neither image field is copied, so both are still null here and SaveAnlagegutBild
            // writes nothing.
            this.SaveAnlagegutBild();
            this.isnew = true; 
		}

		/// <summary>
		/// The supplier is read from the database on first access when only its ID is known;
		/// setting it stores the object and its ID together.
		/// </summary>
		public Lieferant Lieferant
		{
			get
			{
				if (this.lieferant == null && DatensatzToolkit.IsValidID(this.lieferantID))
					this.lieferant = new Lieferant(this.lieferantID);

				return this.lieferant; 
			}
			set
			{
				this.lieferant = value;
				this.lieferantID = DatensatzToolkit.GetNullSafeID(value);
			}
		}

		public AbschreibungsMethode AbschreibungsMethode
		{
			get
			{
				return this.abschreibungsMethode;
			}

			set
			{
				this.abschreibungsMethode = value;
			}
		}

		public NutzerTyp NutzerTyp
		{
			get
			{
				return this.nutzerTyp;
			}
			set
			{
				this.nutzerTyp = value;
			}
		}

		public Kategorie Kategorie
		{
			get
			{
				return kategorie;
			}
			set
			{
				kategorie = value;
			}
		}

		/// <summary>
		/// Depreciation starts at the end of construction when that is set, otherwise at the
		/// purchase date; if both are null, reading .Date throws a NullReferenceException.
		/// </summary>
		public DateTime BeginnAbschreibung
		{
			get
			{
                DateTime beginnAbschreibung;

                if (this.DateBauende != null)
                    beginnAbschreibung = this.DateBauende.Date;
                else
                    beginnAbschreibung = this.DateKaufdatum.Date;

				return beginnAbschreibung.Date;
			}
		}

		public ZephirDate DateBaubeginn
		{
			get
			{
				return dateBaubeginn;
			}

			set
			{
				dateBaubeginn = value;
			}
		}

		public ZephirDate DateBauende
		{
			get
			{
				return dateBauende;
			}

			set
			{
				dateBauende = value;
			}
		}

		public ZephirDate DateKaufdatum
		{
			get
			{
				return dateKaufdatum;
			}

			set
			{
				dateKaufdatum = value;
			}
		}

		public ZephirDate DateVerkaufsdatum
		{
			get
			{
				return dateVerkaufsdatum;
			}

			set
			{
				dateVerkaufsdatum = value;
			}
		}

		/// <summary>
		/// The getter always recomputes the end from the start and the useful life and overwrites
		/// the field, so a value set earlier is lost on the next read; for example, a start of
		/// 15.03.2010 and 5 years give AddMonths(59), i.e. 15.02.2015.
		/// </summary>
		public DateTime EndeAbschreibung 
		{
			get
			{
				endeAbschreibung =BeginnAbschreibung.AddMonths(nutzungsdauer*12-1); //*12 =Monate in Jahre
				return endeAbschreibung;
			}

			set
			{
				this.endeAbschreibung = value;
			}
		}

		public DateTime KaufDatum
		{
			get
			{
				return this.dateKaufdatum.Date;  //Holt das reine Datum.
			} 

		}

		public ZephirDate VollabgangDatum
		{
			get
			{
				return this.vollabgangDatum;
			}

			set
			{
				vollabgangDatum = value;
			}
		}

        /// <summary>
        /// Reads the IDs ordered by date and loads each entry on first access; later changes in the
        /// database are not seen while the list is cached.
        /// </summary>
        public List<AbZuschreibung> AbZuschreibungen
        {
            get
            {
                if (this.abZuschreibung == null)
                {
                    this.abZuschreibung = new List<AbZuschreibung>();

                    foreach (string idstr in User.Current.Datenbankverbindung.getSingleColumn(string.Format("SELECT abZuschreibungID FROM abZuschreibung WHERE anlagegutID = {0} ORDER BY dateAbZuschreibung", this.anlagegutID)))
                    {
                        AbZuschreibung az = new AbZuschreibung(int.Parse(idstr));
                        this.abZuschreibung.Add(az);
                    }
                }

                return this.abZuschreibung;
            }

        }

		/// <summary>
		/// Holds only parts whose change type is Bestandteil or Zugang, ordered by construction
		/// end, or by purchase date where that is null.
		/// </summary>
		public IList Bestandteile
		{
			get
			{
				if (bestandteile == null)
				{
					bestandteile = new ArrayList();

                    foreach (string idstr in User.Current.Datenbankverbindung.getSingleColumn(string.Format("SELECT AnlageTeileID FROM anlageTeile WHERE AnlagegutID = {0} AND ArtAkVeraenderungID IN ({1},{2}) ORDER BY COALESCE(dateBauende, dateKaufdatum)", this.anlagegutID, AkVeränderung.Bestandteil.ID, AkVeränderung.Zugang.ID)))
					{
						AnlageTeil at = new AnlageTeil(int.Parse(idstr));
						bestandteile.Add(at);
					}
				}

				return bestandteile;
			}
		}
		public bool Deleted
		{
			get
			{
				return this.deleted;
			}
		}

		public bool DirekteAbschreibung
		{
			get
			{
				return direkteAbschr;
			}

			set
			{
				direkteAbschr = value;
			}
		}

		/// <summary>
		/// Always false; this class keeps no edit mode.
		/// </summary>
		public bool Editiermodus
		{
			get
			{
				return false;
			}
		}

		public bool Erinnerungswert
		{
			get
			{
				return bErinnerungswert;
			}

			set
			{
				bErinnerungswert = value;
			}
		}

		public bool IsNew
		{
			get
			{
				return this.isnew;
			}
		}

		public bool Kalkulatorisch
		{
			get
			{
				return kalkulatorisch;
			}

			set
			{
				kalkulatorisch = value;
			}
		}

		public bool Modified
		{
			get
			{
				return this.modified;
			}
		}

		public byte[] ImageData
		{
			get
			{
				return this.imageData;
			}
			set
			{
				this.imageData = value;
			}
		}

		/// <summary>
		/// Percentage view of the declining-balance rate; setting 20 also sets the factor to 0.2.
		/// </summary>
		public decimal AfaSatzDegressiv
		{
			get
			{
				return afaSatz;
			}

			set
			{
				afaSatz = value;
				afaSatzF = value / 100;
			}
		}

		/// <summary>
		/// Factor view of the same rate; setting 0.25 also sets the percentage to 25.
		/// </summary>
		public decimal AfaSatzFaktorDegressiv
		{
			get
			{
				return afaSatzF;
			}

			set
			{
				afaSatzF = value;
				afaSatz = value*100;
			}
		}

		public decimal Anschaffungskosten
		{
			get
			{
				return anschaffungskosten;
			}
		}

		public decimal Anschaffungsnebenkosten
		{
			get
			{
				return ank;
			}


			set
			{
				ank = value;
			}
		}

		public decimal Buchwert
		{
			get
			{
				return buchwert;

			}

			set
			{
				buchwert = value;
			}
		}
		/// <summary>
		/// GetSetter für den Einkaufspreis des Anlagegutes.
		/// </summary>
		public decimal Einkaufspreis
		{
			get
			{
				return this.einkaufspreis;
			}

			set
			{
				this.einkaufspreis = value;
			}
		}

		public decimal Gesamtleistung
		{
			get
			{
				return gesamtleistung;
			}

			set
			{
				gesamtleistung = value;
			}
		}
		public decimal LeistungImJahr
		{
			get
			{
				return leistungImJahr;
			}

			set
			{
				leistungImJahr = value;
			}
		}

		public decimal Preisnachlass
		{
			get
			{
				return preisnachlass;
			}


			set
			{
				preisnachlass = value;
			}
		}

		public decimal Restwert
		{
			get
			{
				return restwert;
			}

			set
			{
				restwert = value;
			}
		}

		public decimal Schrottwert
		{
			get
			{
				return schrottwert;
			}

			set
			{
				schrottwert = value;
			}
		}

        /// <summary>
        /// Unlike Bestandteile, this reads every part of the asset regardless of its change type
        /// and caches it; the setter replaces both list fields with the same list.
        /// </summary>
        public IList Veränderungen
		{
			get
			{
                if (this.veränderungenAkListe == null)
                {
                    this.veränderungenAkListe = new ArrayList();

                    string sql = "SELECT AnlageTeileID FROM anlageTeile WHERE AnlagegutID =" + this.anlagegutID.ToString() + " ORDER BY COALESCE(dateBauende, dateKaufdatum)";

                    using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
                    {
                        while (reader.Read())
                        {
                            AnlageTeil anlageTeil = new AnlageTeil(reader.GetInt32("AnlageTeileID"));
                            this.veränderungenAkListe.Add(anlageTeil);
                        }
                    }
                }

                return this.veränderungenAkListe;
			}

			set
			{
				this.veränderungenAkListe = value;
                this.veränderungen = value;
			}
		}

		public decimal Verkaufspreis
		{
			get
			{
				return verkaufspreis;
			}

			set
			{
				verkaufspreis = value;
			}
		}

		public decimal Vollabgangwert
		{
			get
			{
				return vollabgangWert;
			}

			set
			{
				vollabgangWert = value;
			}
		}

		public decimal Wiederbeschaffungswert
		{
			get
			{
				return wiederbeschaffungswert;
			}

			set
			{
				wiederbeschaffungswert = value;
			}
		}

		/// <summary>
		/// GetGetter & Setter für die ArbeitsplatzID.
		/// </summary>
		public int ArbeitsplatzID
		{
			get
			{
				return this.arbeitsplatzID;
			}
			set
			{
				this.arbeitsplatzID = value;
			}
		}

		public int ID
		{
			get
			{
				return anlagegutID;
			}

			set
			{
				anlagegutID = value;
			}
		}

		/// <summary>
		/// GetSetter für die Nutzer-ID.
		/// </summary>
		public int NutzerID
		{
			get
			{
				return this.nutzerID;
			}

			set
			{
				this.nutzerID = value;
			}
		}

		public int Nutzungsdauer
		{
			get
			{
				return nutzungsdauer;
			}


			set
			{
				nutzungsdauer = value;
			}
		}

		public int NutzungsdauerKalkulatorisch
		{
			get
			{
				return nutzungsdauerKalkulatorisch;
			}

			set
			{
				nutzungsdauerKalkulatorisch = value;
			}
		}

        /// <summary>
        /// Useful life in years converted to months, e.g. 5 years give 60.
        /// </summary>
        public int NutzungsdauerMonate
		{
			get
			{
				return nutzungsdauer*12;
			}
		}

		public int StandortID
		{
			get
			{
				return standortID;
			}
			set
			{
				standortID = value;
			}
		}

		public int VersionHash
		{
			get
			{
				return versionHash;
			}

			set
			{
				versionHash = value;
			}
		}

		public int WechseljahrDegNachLin
		{
			get
			{
				return wechselJahrDegNachLin;
			}

			set
			{
				wechselJahrDegNachLin = value;
			}
		}

		public string BelegNr
		{
			get
			{
				return belegNr;
			}

			set
			{
				belegNr = value;
			}
		}

		public string Bemerkung
		{
			get
			{
				return aBemerkung;
			}


			set
			{
				aBemerkung = value;
			}
		}

		public string Bezeichnung
		{
			get
			{
				return aBezeichnung;
			}


			set
			{
				aBezeichnung = value;
			}
		}

		public string InventarNr
		{
			get
			{
				return aInventarNr;
			}


			set
			{
				aInventarNr = value;
			}
		}

		/// <summary>
		/// GetGetter & Setter für Notizen
		/// </summary>
		public string Notizen
		{
			get
			{
				return this.notizen;
			}

			set
			{
				this.notizen = value;
			}
		}

		/// <summary>
		/// GetGetter & Setter für den Nutzername.
		/// </summary>
		public string Nutzer
		{
			get
			{
				return this.aNutzer;
			}
			set
			{
				this.aNutzer = value;
			}
		}

		public string Raum
		{
			get
			{
				return raum;
			}


			set
			{
				raum = value;
			}
		}

		public string Seriennummer
		{
			get
			{
				return this.seriennummer;
			}

			set
			{
				this.seriennummer = value;
			}
		}

		/// <summary>
		/// GetSetter für den Standort.
		/// </summary>
		public string Standort
		{
			get
			{
				return this.aStandort;
			}
			set
			{
				this.aStandort = value;
			}
		}

		/// <summary>
		/// Stores the unrounded sum in the field and returns it rounded; for example 1000 + 50 - 20
		/// gives 1030.
		/// </summary>
		public decimal AnschaffungskostenBerechnen()
		{
			anschaffungskosten = Einkaufspreis + Anschaffungsnebenkosten - Preisnachlass;
			return FMath.Round(anschaffungskosten);
		}

		/// <summary>
		/// Removes the write-ups and write-downs, the parts, the picture and then the asset row
		/// inside one transaction, dependent rows first.
		/// </summary>
		public void Delete()
		{
            dbConn.BeginTransaction();
            // Its result is not used; QueryEditmode always returns false.
            QueryEditmode();

			try
			{
				foreach (AbZuschreibung abz in this.AbZuschreibungen)
					abz.Delete();

				// Das Objektelement in der Datenbank löschen
				dbConn.DeleteMultipleRows("AnlageTeile", "AnlagegutID = " + this.ID);
				dbConn.DeleteRow("AnlagegutBild", "AnlagegutID = " + this.ID);
				dbConn.DeleteRow("Anlagegut", "AnlagegutID = " + this.ID);
				dbConn.Commit();

				this.deleted = true;
			}
			catch (ApplicationException)
			{
				// Only an ApplicationException is caught; the whole transaction is rolled back and
				// the asset stays marked as not deleted.
				dbConn.Rollback();
				deleted = false;
			}
		}

		/// <summary>
		/// Die im Jahr Jahr zu verwendende Abschreibungsmethode ermitteln
		/// </summary>
		public AbschreibungsMethode GetAbschreibungsMethode(int Jahr)
		{
            // The two low-value asset methods always apply as chosen; otherwise a switch year
            // makes every earlier year declining-balance and that year and all later ones linear,
            // e.g. with 2012: 2011 gives degressiv, 2012 gives linear.
            if (this.AbschreibungsMethode == AbschreibungsMethode.SofortabschreibungGWG)
                return AbschreibungsMethode.SofortabschreibungGWG;
            else if (this.AbschreibungsMethode == AbschreibungsMethode.AbschreibungGWGseit2008)
                return AbschreibungsMethode.AbschreibungGWGseit2008;
            else if (this.WechseljahrDegNachLin > 0)
            {
                if (Jahr < this.WechseljahrDegNachLin)
                    return AbschreibungsMethode.degressiv;
                else
                    return AbschreibungsMethode.linear;
            }
            else
                return this.AbschreibungsMethode;
		}

		/// <summary>
		/// Liefert Afasatz zu Jahr zurück: Berücksichtigt werden 
		///  1) die Nutzungsdauer,
		///  2) die Abschreibungsmethode
		///  3) den Wechseljahr von degressiver zu linearer AfA
		/// Es wird sichergestellt werden, dass Obergrenzen für die Anwendung der degressiven AfA beachtet werden.
		/// </summary>
		public decimal GetAfaSatz(int Jahr)
		{
			// The method for the year decides which branch below gives the rate.
			AbschreibungsMethode tempMethode = this.GetAbschreibungsMethode(Jahr);
			decimal linAfa;  // Der lineare Afasatz (in %): 100 dividiert durch die Nutzungsdauer
			linAfa = default(decimal);
            // A useful life of 0 makes this decimal division throw a DivideByZeroException.
            linAfa = 100 / (decimal)Nutzungsdauer;

            // Declining-balance returns a factor: with 10 years in 2009, linAfa is 10, min(10 * 25
            // / 10, 25) = 25, divided by 100 gives 0.25; years up to 2005 use the 2005 limits,
            // 2006 to 2008 the 2006 limits, all later years the 2009 limits.
            if (tempMethode == AbschreibungsMethode.degressiv)
            {
                if (Jahr <= 2005)
                    return Math.Min(linAfa * MaxDegressivAfaBis2005 / 10, MaxDegressivAfaBis2005) / 100;
                else if (Jahr <= 2008)
                    return Math.Min(linAfa * MaxDegressivAfaAb2006 / 10, MaxDegressivAfaAb2006) / 100;
                else
                    return Math.Min(linAfa * MaxDegressivAfaAb2009 / 10, MaxDegressivAfaAb2009) / 100;
            }
            else if (tempMethode == AbschreibungsMethode.linear || tempMethode == AbschreibungsMethode.AbschreibungGWGseit2008)
                return linAfa;
            else if (tempMethode == AbschreibungsMethode.SofortabschreibungGWG)
                return 100;
            else
                    return 0;
		}

		/// <summary>
		/// Builds KategorieNr + "." + 10000 and raises the part after the point by 0.00001 until no
		/// asset in the same category has that number; a null category throws a
		/// NullReferenceException.
		/// </summary>
		public string InventarNr_Bestimmen(Kategorie kategorie)
		{
			string kategorieNr = kategorie.KategorieNr + ".";
			string inventarNr = kategorieNr + fortlfd;

			//Alle Inventarnummern zur gleichen Kategorie

			IList kategorieNrListe = User.Current.Datenbankverbindung.getSingleColumn("SELECT aInventarNr FROM anlagegut WHERE KategorieID =" + kategorie.ID);

			// Compares the candidate as a string with each number already used in the category.
			for (int i = 0; i < kategorieNrListe.Count; i++)
				//auf gleichheit vergleichen (als String)
				if (kategorieNrListe[i].ToString() == inventarNr)
				{
					// The comma replacements assume that the current culture uses a comma as
					// decimal separator; then for category 3, "3.10000" parses as 3.1 and becomes
					// "3.10001".
					inventarNr = inventarNr.Replace(".", ",");
					inventarNr = (double.Parse(inventarNr) + 0.00001).ToString();
					inventarNr = inventarNr.Replace(",",".");
					// Restarts the scan from the first number, so the new candidate is checked
					// against all numbers again and the loop ends only when none matches.
					i = -1;
				}

			return inventarNr;
		}
		public void LeaveEditmode()
		{
		}

		/// <summary>
		/// Fills every field from the Anlagegut row with that ID and then loads the picture; after
		/// this the asset counts as saved.
		/// </summary>
		private void Load(int ID)
		{
			if (this.dbConn != null)
			{
				string sql = "Select * from Anlagegut where AnlagegutID =" + ID.ToString() ;

				using (IDataReaderEx dataReader = dbConn.getResultReaderEx(sql))
				{
					if (!dataReader.Read())
						throw new ApplicationException(Sprachtools.Translate("Anlagegut wurde nicht gefunden!"));

                    this.anlagegutID = ID;
                    this.kategorie = new Kategorie(User.Current, dataReader.GetNullsafeInt("kategorieID"));
                    this.aInventarNr = dataReader.GetString("aInventarNr");
                    this.aBezeichnung = dataReader.GetString("aBezeichnung");
                    this.arbeitsplatzID = dataReader.GetNullsafeInt("ArbeitsplatzID");
                    this.standortID = dataReader.GetNullsafeInt("StandortID");
                    this.aNutzer = dataReader.GetString("aNutzer");
                    this.nutzerID = dataReader.GetNullsafeInt("NutzerID");
                    this.nutzerTyp = NutzerTyp.GetByID(dataReader.GetInt32("NutzerTypID"));
                    this.aBemerkung = dataReader.GetString("aBemerkung");
                    this.raum = dataReader.GetString("aRaum");
                    this.einkaufspreis = dataReader.GetDecimal("fpEinkaufspreis");
                    this.ank = dataReader.GetDecimal("fpANK");
                    this.preisnachlass = dataReader.GetDecimal("fpPreisnachlass");
                    this.verkaufspreis = dataReader.GetDecimal("fpVerkaufspreis");
                    this.dateKaufdatum = dataReader.GetZephirDate("dateKaufdatum");
                    this.dateVerkaufsdatum = dataReader.GetZephirDate("dateVerkaufsdatum");
                    this.nutzungsdauer = dataReader.GetInt32("Nutzungsdauer");
                    this.dateBaubeginn = dataReader.GetZephirDate("dateBaubeginn");
                    this.dateBauende = dataReader.GetZephirDate("dateBauende");
                    this.bErinnerungswert = dataReader.GetBoolean("bErinnerungswert");
                    this.BelegNr = dataReader.GetString("BelegNr");
                    this.versionHash = dataReader.GetInt32("VersionHash");
                    this.dateAbschreibung = dataReader.GetZephirDate("dateAbschreibung");
                    // Set through the property so that the factor field matches the stored
                    // percentage.
                    this.AfaSatzDegressiv = dataReader.GetDecimal("fpAfaSatz");
                    this.abschreibungsMethode = AbschreibungsMethode.GetByID(dataReader.GetInt32("AbschreibungsMethodeID"));
                    this.restwert = dataReader.GetDecimal("fpRestwert");
                    this.gesamtleistung = dataReader.GetDecimal("fpGesamtleistung");
                    this.leistungImJahr = dataReader.GetDecimal("fpLeistungImJahr");
                    this.direkteAbschr = dataReader.GetBoolean("bDirekteAbschr");
                    this.wechselJahrDegNachLin = dataReader.GetInt32("wechseljahrDegNachLin");
                    this.kalkulatorisch = dataReader.GetBoolean("bKalkulatorisch");
                    this.wiederbeschaffungswert = dataReader.GetDecimal("fpWiederbeschaffungswert");
                    this.schrottwert = dataReader.GetDecimal("fpSchrottwert");
                    this.nutzungsdauerKalkulatorisch = dataReader.GetInt32("NutzungsdauerKalkulatorisch");
                    this.lieferantID = dataReader.GetNullsafeInt("lieferantID");
                    this.seriennummer = dataReader.GetString("aSeriennummer");
                    // The stored end date is overwritten again whenever EndeAbschreibung is read.
                    this.EndeAbschreibung = dataReader.GetDateTime("dateEndeAbschreibung");
                    this.Notizen = dataReader.GetString("aNotizen");
                    // The book value is set to the rounded acquisition costs.
                    this.buchwert = AnschaffungskostenBerechnen();
                    this.LoadAnlagegutBild();
                }
			}

			// The method leaves the unrounded sum in the field, and this assignment replaces it
			// with the rounded result.
			this.anschaffungskosten = AnschaffungskostenBerechnen();
			this.isnew = false;
		}

		/// <summary>
		/// Both image fields get the same array reference, so SaveAnlagegutBild sees no change
		/// until ImageData is given another array; when no blob is stored only imageData is
		/// cleared.
		/// </summary>
		private void LoadAnlagegutBild()
		{
            byte[] dbbytes = this.dbConn.ReadBlob("AnlagegutBild", "blobAnlagegutBild", "AnlagegutID", this.ID);

            if (dbbytes == null)
            {
                this.imageData = null;
                return;
            }

            this.imageData = dbbytes;
            this.oldImageData = dbbytes;
		}

		/// <summary>
		/// Always returns false.
		/// </summary>
		public bool QueryEditmode()
		{
			return false;
		}

        /// <summary>
        /// Only clears the modified flag; field values are not restored.
        /// </summary>
        public void Reject()
        {
            this.modified = false;
        }

        /// <summary>
        /// Checks the declining-balance rate against the limit for the start year and only notifies
        /// when it is exceeded, then throws on invalid data, and finally inserts or updates the row
        /// and the picture in one transaction.
        /// </summary>
        public void Save()
        {
            // Linear rate in percent for the checks, e.g. 10 for 10 years; a useful life of 0
            // throws here.
            decimal linAfa = new decimal(100) / (decimal)this.Nutzungsdauer;
            DateTime temp = this.BeginnAbschreibung;

            // With 10 years and a start in 2010, linAfa * 25 / 10 = 25 and the cap is 25, so a
            // rate of 30 triggers the first message of the last branch; saving still goes on.
            if (temp < new DateTime(2006, 1, 1))
            {
                if (this.AfaSatzDegressiv > linAfa * MaxDegressivAfaBis2005 / 10)
                    ZephirEvents.Notification(Sprachtools.Translate("Bei degressiver Abschreibung für vor dem 01.01.2006 angeschafften Anlagegüter darf die Afa höchstens das doppelte der linearen Afa betragen."));
                else if (this.AfaSatzDegressiv > MaxDegressivAfaBis2005)
                    ZephirEvents.Notification(Sprachtools.Translate("Bei degressiver Abschreibung für vor dem 01.01.2006 angeschafften Anlagegüter darf die Afa 20% nicht übersteigen."));
            }
            else if (temp <= new DateTime(2007, 12, 31))
            {
                if (this.AfaSatzDegressiv > linAfa * MaxDegressivAfaAb2006 / 10)
                    ZephirEvents.Notification(Sprachtools.Translate("Bei degressiver Abschreibung für ab dem 01.01.2006 angeschafften Anlagegüter darf die Afa höchstens das dreifache der linearen Afa betragen."));
                else if (this.AfaSatzDegressiv > MaxDegressivAfaAb2006)
                    ZephirEvents.Notification(Sprachtools.Translate("Bei degressiver Abschreibung für ab dem 01.01.2006 angeschafften Anlagegüter darf die Afa 30% nicht übersteigen."));
            }
            else if (temp <= new DateTime(2008, 12, 31))
            {
                // For a start in 2008 any non-zero declining-balance rate triggers the
                // notification.
                if (this.AfaSatzDegressiv != 0)
                    ZephirEvents.Notification(Sprachtools.Translate("Die degressive Abschreibung für im Jahr 2008 angeschafften Anlagegüter ist nicht zulässig."));
            }
            else
            {
                if (this.AfaSatzDegressiv > linAfa * MaxDegressivAfaAb2009 / 10)
                    ZephirEvents.Notification(Sprachtools.Translate("Bei degressiver Abschreibung für ab dem 01.01.2009 angeschafften Anlagegüter darf die Afa höchstens das zweieinhalbfache der linearen Afa betragen."));
                else if (this.AfaSatzDegressiv > MaxDegressivAfaAb2009)
                    ZephirEvents.Notification(Sprachtools.Translate("Bei degressiver Abschreibung für ab dem 01.01.2009 angeschafften Anlagegüter darf die Afa 25% nicht übersteigen."));
            }

            // From here on, failed checks throw and nothing is written.
            if (this.Kategorie == null)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Bitte wählen Sie eine Kategorie aus."));

            if (this.DateBauende != null && this.DateBaubeginn > this.DateBauende)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Bauende darf nicht vor Baubeginn liegen."));

            if (this.DateVerkaufsdatum != null && this.DateKaufdatum > this.DateVerkaufsdatum)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Verkaufsdatum darf nicht vor Kaufdatum liegen."));

            // A performance-based method needs non-zero total and yearly performance.
            if (this.abschreibungsMethode == AbschreibungsMethode.nachLeistung && this.gesamtleistung == 0)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Gesamtleistungvorrat darf nicht Null sein."));

            if (this.abschreibungsMethode == AbschreibungsMethode.nachLeistung && this.leistungImJahr == 0)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Gesamtleistung im Jahr darf nicht Null sein."));

            DateTime afaDatum = DateTime.MinValue;

            if (this.dateKaufdatum != null)
                afaDatum = this.dateKaufdatum.Date;

            if (this.dateBauende != null && afaDatum > this.dateBauende.Date)
                afaDatum = this.dateKaufdatum.Date;


            // The depreciation date is replaced by the purchase date only when it is already set
            // and differs from it.
            if (this.dateAbschreibung != null && afaDatum != this.dateAbschreibung.Date)
                this.dateAbschreibung = (ZephirDate)afaDatum;

            // The connection is taken again from the current user before writing.
            this.dbConn = User.Current.Datenbankverbindung;

            // The column names must match the Anlagegut table; EndeAbschreibung is recomputed by
            // its getter when this array is built.
            Parameter[] parameters = new Parameter[]
                {
                    new Parameter ("KategorieID", DatensatzToolkit.GetNullSafeID(this.Kategorie)),
                    new Parameter ("aInventarNr", this.aInventarNr) ,
                    new Parameter ("aBezeichnung", this.aBezeichnung),
                    new Parameter ("aSeriennummer", this.Seriennummer),
                    new Parameter ("aRaum", this.Raum),
                    new Parameter ("StandortID", DB_Connection.NullsafeInt(this.standortID)),
                    new Parameter ("ArbeitsplatzID", DB_Connection.NullsafeInt(this.arbeitsplatzID)),
                    new Parameter ("aNutzer", aNutzer),
                    new Parameter ("NutzerID", DB_Connection.NullsafeInt(this.nutzerID)),
                    new Parameter ("NutzerTypID", this.nutzerTyp),
                    new Parameter ("aBemerkung", this.aBemerkung),
                    new Parameter ("fpEinkaufspreis", this.einkaufspreis),
                    new Parameter ("fpANK", this.ank),
                    new Parameter ("fpPreisnachlass", this.preisnachlass),
                    new Parameter ("fpAnschaffungskosten", this.anschaffungskosten),
                    new Parameter ("fpVerkaufspreis", this.verkaufspreis),
                    new Parameter ("lieferantID", DB_Connection.NullsafeInt(this.lieferantID)),
                    new Parameter ("dateKaufdatum", this.dateKaufdatum),
                    new Parameter ("dateVerkaufsdatum", this.dateVerkaufsdatum),
                    new Parameter ("Nutzungsdauer", this.nutzungsdauer),
                    new Parameter ("dateBaubeginn", this.dateBaubeginn),
                    new Parameter ("dateBauende", this.dateBauende),
                    new Parameter ("bErinnerungswert", this.bErinnerungswert),
                    new Parameter ("BelegNr", this.belegNr),
                    new Parameter ("dateAbschreibung", this.dateAbschreibung),
                    new Parameter ("fpAfaSatz", this.afaSatz),
                    new Parameter ("AbschreibungsMethodeID", this.abschreibungsMethode),
                    new Parameter ("fpRestwert", this.restwert),
                    new Parameter ("fpGesamtleistung", this.gesamtleistung),
                    new Parameter ("fpLeistungImJahr", this.leistungImJahr),
                    new Parameter ("bDirekteAbschr", this.direkteAbschr),
                    new Parameter ("wechseljahrDegNachLin", this.wechselJahrDegNachLin),
                    new Parameter ("bKalkulatorisch", this.kalkulatorisch),
                    new Parameter ("fpWiederbeschaffungswert", this.wiederbeschaffungswert),
                    new Parameter ("fpSchrottwert", this.schrottwert),
			        new Parameter ("NutzungsdauerKalkulatorisch", this.nutzungsdauerKalkulatorisch),
                    new Parameter ("dateEndeAbschreibung", this.EndeAbschreibung),
                    new Parameter ("aNotizen", this.Notizen)
                };

            // Stays false unless Commit succeeded, so the finally block rolls back after any
            // failure, even one rethrown by the catch blocks.
            bool commited = false;

            try
            {
                dbConn.BeginTransaction();

                // A new row gets its ID from the insert, and this has to happen before
                // SaveAnlagegutBild because the blob row is keyed by this ID.
                if (this.IsNew)
                    this.anlagegutID = this.dbConn.InsertValues_ID("Anlagegut", parameters);                
                else
                    this.dbConn.UpdateValues("Anlagegut", "AnlagegutID =" + this.ID.ToString(), parameters);

                this.SaveAnlagegutBild();
                this.dbConn.Commit();

                this.isnew = false;
                this.modified = false;
                commited = true;

            }
            catch (ZephirDuplicateEntryException dex)
            {
                // A duplicate key is reported as an existing inventory number, with the original
                // exception attached.
                throw new ZephirDuplicateEntryException(Sprachtools.Translate("Es existiert bereits ein Anlagegut mit dieser Nummer"), dex);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (!commited)
                    this.dbConn.Rollback();
            }
        }

        /// <summary>
        /// Writes the picture only when imageData is a different array from the one last read or
        /// written, and sends null as well; equal content in a new array is still written.
        /// </summary>
        private void SaveAnlagegutBild()
        {
            if (this.oldImageData != this.imageData)
            {
                this.oldImageData = this.imageData;
                this.dbConn.WriteBlob("AnlagegutBild", "blobAnlagegutBild", "AnlagegutID", this.ID, this.imageData);
            }
        }

		public void SetModified()
		{
            this.modified = true;
		}
		/// <summary>
		/// Sortiert die Ab- und Zuschreibungen nach Datum.
		/// </summary>
		public void SortByDate()
		{
			int sort, i = 0;
			DateTime date = new DateTime();

			SortedList sl = new SortedList(this.abZuschreibung.Count);

			foreach (AbZuschreibung az in this.abZuschreibung)
			{
				i++;
				date = az.dateAbZuschr.Date;
			
				// The key combines year, day of year, kind of entry and the running index;
				// SortedList.Add throws an ArgumentException if two entries get the same key.
				sort = date.Year * 10000000 + date.DayOfYear * fortlfd + (int)az.AbZuschrArt * 1000 + i;
				sl.Add(sort, az);
			}

			// Removing each entry and appending it again in key order leaves the list in key
			// order.
			foreach (AbZuschreibung az in sl.Values)
			{
				abZuschreibung.Remove(az);

				this.abZuschreibung.Add(az);
			}
		}
		/// <summary>
		/// Berechnet die Brutto-Wert-Änderung der Veränderungen.
		/// </summary>
		public decimal ZusatzkostenBerechnen()
		{
			decimal wert;
			wert = default(decimal);

			if (this.Veränderungen.Count > 0)
				foreach (AnlageTeil at in this.Veränderungen)
				{
					switch (at.AkVeränderung.ID)
					{
						case AkVeränderung.ZuschreibungID:
						case AkVeränderung.ZugangID:
						case AkVeränderung.BestandteilID:
							wert = wert + at.Einkaufspreis + at.Anschaffungsnebenkosten - at.Preisnachlass;
							break;

						case AkVeränderung.AbwertungID:
						case AkVeränderung.AbgangID:
							wert = wert - at.Einkaufspreis - at.Anschaffungsnebenkosten + at.Preisnachlass;
							break;

						case AkVeränderung.TeilabgangID:
							wert = wert - at.Einkaufspreis + at.Anschaffungsnebenkosten - at.Preisnachlass;
							break;
                    
					}
				}
			return wert;
		}
        /// <summary>
        /// Looks up the ID by inventory number with a parameter; when no row matches, the ID is 0
        /// and the returned asset has nothing loaded from the database.
        /// </summary>
        public static Anlagengut Load(string Nummer)
		{
			string id = User.Current.Datenbankverbindung.gettext("select AnlagegutID from Anlagegut where aInventarNr=?", new Parameter("aInventarNr", Nummer));

			int ID;
			if (id == null)
			{
				ID = 0;
			}
			else
			{
				ID = int.Parse(id);
			}

			return new Anlagengut(ID);
		}


	}
}
