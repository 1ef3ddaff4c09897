/*
 * Computes an article's yield figures from its purchase price plus one given value (sale price,
 * margin, gross profit, markup or dollar amount), and defines fixed value sets built on
 * EnumWrapper. Each Von* factory creates an Ertragswerte, whose constructor takes the
 * secondary-currency rate. The factory then treats zero quantities as 1, works out the total sale
 * price VK for vkmenge units and derives the other figures from per-unit prices. The rate is
 * shared through two static fields, so CacheDollarKurs decides whether each new instance reads the
 * rate again or reuses the stored one. GarantieZeitEinheit converts warranty days to and from
 * weeks, months or years.
 */
using System;

namespace ArtikelModul
{
	public class Ertragswerte
	{
		/// <summary>
		/// The rate is read from the currency named by ZweitWaehrungID unless caching is on and a
		/// rate is already stored. An uncached read also writes staticDollarKurs, so switching
		/// caching on afterwards keeps the last rate that was read.
		/// </summary>
		public Ertragswerte()
		{
			if ( !CacheDollarKurs || staticDollarKurs == -1 )
			{
				WährungsModul.Währung dollar = WährungsModul.Währung.GetByID( LagerModul.LagerEinrichtung.GetEinrichtung().ZweitWaehrungID );
				staticDollarKurs = dollar.Kurs;
			}
			DollarKurs = staticDollarKurs;
		}
	
		/// <summary>
		/// Dollarkurs. Standardwert -1, wird aus der DB ermittelt, sofern CacheDollarKurs = false ist
		/// </summary>

		public static bool CacheDollarKurs
		{ 
			get
			{
				return cacheDollarKurs;
			}
			// Turning caching off resets the stored rate to the -1 marker, so the next constructor
			// reads the rate again.
			set
			{
				cacheDollarKurs = value;
				if(!value)
				{
					staticDollarKurs = -1;
				}
			}
			
		}
		
		/// <summary>
		/// Given total sale price vk for vkmenge units. Example: ek 10 for ekmenge 1, vk 30 for
		/// vkmenge 2 gives a unit price of 15, Rohertrag (15 - 10) * 2 = 10 and Aufschlag 100 * 15
		/// / 10 - 100 = 50.
		/// </summary>
		public static Ertragswerte VonPreis( decimal ek, decimal vk, decimal ekmenge, decimal vkmenge )
		{
			Ertragswerte ergebnis = new Ertragswerte();
			// Zero quantities are replaced by 1 so the per-unit divisions below cannot divide by
			// zero.
			if(vkmenge == 0)
			{
				vkmenge = 1;
			}
			if(ekmenge == 0)
			{
				ekmenge = 1;
			}
			ergebnis.Rohertrag = (vk / vkmenge - ek / ekmenge) * vkmenge;
			// The dollar value is the sale price multiplied by the rate copied at construction.
			ergebnis.USD = vk*ergebnis.DollarKurs;
			ergebnis.Marge = WindowsControlLibrary.FMath.Marge(ek / ekmenge, vk / vkmenge);
 			// A zero purchase price would be a divisor in the markup formula, so the markup is
 			// reported as 0 instead.
 			if ( ek == 0 )
			{ 
				ergebnis.Aufschlag = 0;
			}
			else
			{
				ergebnis.Aufschlag = (100 * (vk / vkmenge) / (ek / ekmenge)) - 100;
			}
			return ergebnis;
		}

		public static Ertragswerte VonMarge( decimal ek, decimal marge, decimal ekmenge, decimal vkmenge )
		{
			Ertragswerte ergebnis = new Ertragswerte();
			if(vkmenge == 0)
			{
				vkmenge = 1;
			}
			if(ekmenge == 0)
			{
				ekmenge = 1;
			}
			// Solves marge = (VK - EK) / VK * 100 for VK per unit, then scales to vkmenge and
			// rounds with the EinzelpreiseNKS_VK setting. Example: ek 60, marge 40, both
			// quantities 1 gives -6000 / -60 = 100. A marge of exactly 100 makes the divisor zero,
			// and decimal division then throws DivideByZeroException.
			ergebnis.VK = WindowsControlLibrary.FMath.Round( ( -ek * 100  / ekmenge ) / ( marge - 100  ) * vkmenge, WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK );
			// Uses the rounded VK, so Rohertrag can differ slightly from the exact value implied
			// by the margin.
			ergebnis.Rohertrag = (ergebnis.VK / vkmenge - ek / ekmenge) * vkmenge;
			ergebnis.USD =	ergebnis.VK*ergebnis.DollarKurs;
 			if ( ek == 0 )
 			{ 
 				ergebnis.Aufschlag = 0;
 			}
 			else
 			{
				ergebnis.Aufschlag = (100 * (ergebnis.VK / vkmenge) / (ek / ekmenge)) - 100;
			}
			return ergebnis;
		}

		public static Ertragswerte VonRohertrag( decimal ek, decimal rohertrag, decimal ekmenge, decimal vkmenge )
		{
			Ertragswerte ergebnis = new Ertragswerte(); 
			if(vkmenge == 0)
			{
				vkmenge = 1;
			}
			if(ekmenge == 0)
			{
				ekmenge = 1;
			}
			// The given rohertrag is the total for vkmenge units, so it is spread per unit before
			// being added to the unit purchase price. Example: ek 10, rohertrag 20, vkmenge 2
			// gives (10 + 10) * 2 = 40.
			ergebnis.VK = WindowsControlLibrary.FMath.Round( ( ek / ekmenge + rohertrag / vkmenge  ) * vkmenge, WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK );
			ergebnis.Marge = WindowsControlLibrary.FMath.Marge(ek / ekmenge, ergebnis.VK / vkmenge);
			ergebnis.USD =	ergebnis.VK*ergebnis.DollarKurs;
 			if ( ek == 0 )
 			{ 
 				ergebnis.Aufschlag = 0;
 			}
 			else
 			{
				ergebnis.Aufschlag = (100 * (ergebnis.VK / vkmenge) / (ek / ekmenge)) - 100;
			}
			return ergebnis;
		}

		public static Ertragswerte VonAufschlag( decimal ek, decimal aufschlag, decimal ekmenge, decimal vkmenge )		
		{
			Ertragswerte ergebnis = new Ertragswerte();
			if(vkmenge == 0)
			{
				vkmenge = 1;
			}
			if(ekmenge == 0)
			{
				ekmenge = 1;
			}
			// The unit purchase price is raised by aufschlag percent through
			// FMath.ProzentAufschlagen, scaled to vkmenge and rounded. No zero-EK branch is needed
			// because the markup is the input here.
			ergebnis.VK = WindowsControlLibrary.FMath.Round(WindowsControlLibrary.FMath.ProzentAufschlagen(ek / ekmenge,aufschlag) * vkmenge ,WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK);
			ergebnis.Rohertrag = (ergebnis.VK / vkmenge - ek / ekmenge) * vkmenge;
			ergebnis.Marge = WindowsControlLibrary.FMath.Marge(ek / ekmenge, ergebnis.VK / vkmenge);
			ergebnis.USD =	ergebnis.VK*ergebnis.DollarKurs;
			return ergebnis;
		}

		public static Ertragswerte VonUSD( decimal ek, decimal usd, decimal ekmenge, decimal vkmenge )
		{
			Ertragswerte ergebnis = new Ertragswerte(); 
			if(vkmenge == 0)
			{
				vkmenge = 1;
			}
			if(ekmenge == 0)
			{
				ekmenge = 1;
			}
			// The dollar amount is multiplied by the rate and not by vkmenge, so usd is taken as
			// the total for all vkmenge units.
			ergebnis.VK = WindowsControlLibrary.FMath.Round( usd * ergebnis.DollarKurs, WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK );
			ergebnis.Rohertrag = (ergebnis.VK / vkmenge - ek / ekmenge) * vkmenge;
			ergebnis.Marge = WindowsControlLibrary.FMath.Marge(ek / ekmenge, ergebnis.VK / vkmenge);
 			if ( ek == 0 )
 			{ 
 				ergebnis.Aufschlag = 0;
 			}
 			else
 			{
				ergebnis.Aufschlag = (100 * (ergebnis.VK / vkmenge) / (ek / ekmenge)) - 100;
			}
			return ergebnis;
		}
		
		/// <summary>
		/// Dollarkurs. Standardwert -1, wird aus der DB ermittelt, sofern CacheDollarKurs = false ist
		/// </summary> 
		public decimal DollarKurs;

		/// <summary>
		/// Marge = Rohertrag / VK * 100
		/// </summary>
		public decimal Marge;

		/// <summary>
		/// Rohertrag = VK - EK
		/// </summary> 
		public decimal Rohertrag;

		/// <summary>
		/// Verkaufspreis
		/// </summary> 
		public decimal VK;

		/// <summary>
		/// Verkaufspreis. in US$
		/// </summary> 
		public decimal USD;


		/// <summary>
		/// Aufschlag = (VK / EK ) * 100 - 100
		/// </summary>
		public decimal Aufschlag;

		/// <summary>
		/// Off by default, so every new Ertragswerte reads the rate unless a caller turns caching
		/// on.
		/// </summary>
		private static bool cacheDollarKurs = false;
		/// <summary>
		/// -1 marks that no rate is stored yet.
		/// </summary>
		private static decimal staticDollarKurs = -1;
	}

	public class GarantieZeit
	{
		public GarantieZeit()
		{
						
		}
		/// <summary>
		/// Counted in the unit given by Einheit.
		/// </summary>
		public int Value;
		public GarantieZeitEinheit Einheit;
	}

	public class GarantieZeitEinheit : WindowsControlLibrary.Base.EnumWrapper
	{
		private GarantieZeitEinheit(int id, string bez) : base(id, bez)
		{
			
		}
		/// <summary>
		/// Years are tried first, then 30-day months, otherwise whole weeks with the remainder
		/// dropped by integer division. Examples: 730 gives 2 Jahre, 60 gives 2 Monate, 10 gives 1
		/// Wochen, so three days are lost. 0 gives 0 Jahre.
		/// </summary>
		public static GarantieZeit GetGarantieZeit( int tage )
		{
			GarantieZeit ret = new GarantieZeit();
			if ( tage % 365 == 0 )
			{
				ret.Value = tage / 365;
				ret.Einheit = Jahre;
			}
			else if ( tage % 30 == 0 )
			{
				ret.Value = tage / 30;
				ret.Einheit = Monate;
			}
			else
			{
				ret.Value =  tage / 7;
				ret.Einheit = Wochen;
			}
			return ret;
		}

		/// <summary>
		/// Inverse of GetGarantieZeit with the same 7/30/365 factors, so 12 Monate gives back 360.
		/// Any unit that is not one of the three instances, including null, throws
		/// ArgumentException.
		/// </summary>
		public static int GetGarantieTage( int wert, GarantieZeitEinheit einheit )
		{
			if ( einheit == Wochen )
				return wert * 7;
			if ( einheit == Monate )
				return wert * 30;
			if ( einheit == Jahre )
				return wert * 365;
			throw new ArgumentException();
		}

		/// <summary>
		/// Units are compared by reference, so only these three instances are accepted by
		/// GetGarantieTage.
		/// </summary>
		public static readonly GarantieZeitEinheit Wochen = new GarantieZeitEinheit( 1, "Wochen" );
		public static readonly GarantieZeitEinheit Monate = new GarantieZeitEinheit( 2, "Monate" );
		public static readonly GarantieZeitEinheit Jahre = new GarantieZeitEinheit( 3, "Jahre" );

		public static GarantieZeitEinheit GetByID( int val )
		{
			return (GarantieZeitEinheit)GetByID( typeof( GarantieZeitEinheit ), val );
		}

		public static GarantieZeitEinheit[] GetValues()
		{
			return ( GarantieZeitEinheit[] )GetValues( typeof( GarantieZeitEinheit ) );
		}
	}

	public class SerienNrVerw : WindowsControlLibrary.Base.EnumWrapper
	{
		private SerienNrVerw(int id, string bez) : base(id, bez)
		{
			
		}
		/// <summary>
		/// Ids 0 to 2 select how far serial numbers are tracked: none, on sale, or in stock and on
		/// sale.
		/// </summary>
		public static readonly SerienNrVerw Keine= new SerienNrVerw( 0, "Keine" );
		public static readonly SerienNrVerw Verkauf = new SerienNrVerw( 1, "Verkauf" );
		public static readonly SerienNrVerw LagerPlusVerkauf = new SerienNrVerw( 2, "Lager+Verkauf" );

		public static SerienNrVerw GetByID( int val )
		{
			return (SerienNrVerw)GetByID( typeof( SerienNrVerw ), val );
		}

		public static SerienNrVerw[] GetValues()
		{
			return ( SerienNrVerw[] )GetValues( typeof( SerienNrVerw ) );
		}
	}

	public class ChargenNrVerw : WindowsControlLibrary.Base.EnumWrapper
	{
		private ChargenNrVerw(int id, string bez) : base(id, bez)
		{
			
		}
		/// <summary>
		/// Same three ids and labels as SerienNrVerw, but as a separate type, so values of the two
		/// types cannot be mixed.
		/// </summary>
		public static readonly ChargenNrVerw Keine = new ChargenNrVerw( 0, "Keine" );
		public static readonly ChargenNrVerw Verkauf = new ChargenNrVerw( 1, "Verkauf" );
		public static readonly ChargenNrVerw LagerPlusVerkauf = new ChargenNrVerw( 2, "Lager+Verkauf" );

		public static ChargenNrVerw GetByID( int val )
		{
			return (ChargenNrVerw)GetByID( typeof( ChargenNrVerw ), val );
		}

		public static ChargenNrVerw[] GetValues()
		{
			return ( ChargenNrVerw[] )GetValues( typeof( ChargenNrVerw ) );
		}
	}

	public class ZeichnungsNrVerw : WindowsControlLibrary.Base.EnumWrapper
	{
		private ZeichnungsNrVerw(int id, string bez) : base(id, bez)
		{
			
		}
		public static readonly ZeichnungsNrVerw Keine = new ZeichnungsNrVerw( 0, "Keine" );
		public static readonly ZeichnungsNrVerw Verkauf = new ZeichnungsNrVerw( 1, "Verkauf" );
		public static readonly ZeichnungsNrVerw LagerPlusVerkauf = new ZeichnungsNrVerw( 2, "Lager+Verkauf" );

		public static ZeichnungsNrVerw GetByID( int val )
		{
			return (ZeichnungsNrVerw)GetByID( typeof( ZeichnungsNrVerw ), val );
		}

		public static ZeichnungsNrVerw[] GetValues()
		{
			return ( ZeichnungsNrVerw[] )GetValues( typeof( ZeichnungsNrVerw ) );
		}
	}

	public class ArtikelTyp : WindowsControlLibrary.Base.EnumWrapper
	{
		private ArtikelTyp(int id, string bez) : base(id, bez)
		{
			
		}
		public static readonly ArtikelTyp Warenartikel = new ArtikelTyp(0,"Warenartikel");
		public static readonly ArtikelTyp Dienstleistung = new ArtikelTyp(1,"Dienstleistung");
		public static readonly ArtikelTyp Produktionsartikel = new ArtikelTyp(3,"Produktionsartikel");
		public static readonly ArtikelTyp EinmalArtikel = new ArtikelTyp(4,"Einmalartikel");

		public static ArtikelTyp GetByID( int val )
		{
			// An id of 5 is looked up as Dienstleistung. No instance in this class has id 2.
			if(val==5) //Archivierte Artikel sollen nichts falsches anzeigen
				val = 1;

			return (ArtikelTyp)GetByID( typeof( ArtikelTyp ), val );
		}

		public static ArtikelTyp[] GetValues()
		{
			return ( ArtikelTyp[] )GetValues( typeof( ArtikelTyp ) );
		}
	}

	public class EkpSchema : WindowsControlLibrary.Base.EnumWrapper
	{
		private EkpSchema(int id, string bez) : base(id, bez)
		{
			
		}
		/// <summary>
		/// Ids are not declared in ascending order, and GetByID depends on the id, not on the
		/// position of the declaration.
		/// </summary>
		public static readonly EkpSchema EkpManuell = new EkpSchema(3,"EKP manuell");
		public static readonly EkpSchema ImmerLetzter = new EkpSchema( 0, "EKP letzte Bestellung");
		public static readonly EkpSchema ImmerEkpHauptlieferant = new EkpSchema( 4, "EKP Hauptlieferant");
		public static readonly EkpSchema ImmerDurchschnitt = new EkpSchema( 2, "EKP Ø Lagerwerte");
		public static readonly EkpSchema ImmerDurchschnittAllerEKP = new EkpSchema( 5, "EKP Ø aller EKP ");
		public static readonly EkpSchema EkpNeu = new EkpSchema(1, "EKP Neu nach Abverkauf");
		

		public static EkpSchema GetByID( int val )
		{
			return (EkpSchema)GetByID( typeof( EkpSchema ), val );
		}

		public static EkpSchema[] GetValues()
		{
			return ( EkpSchema[] )GetValues( typeof( EkpSchema ) );
		}
	}

	public class Kupfermerker : WindowsControlLibrary.Base.EnumWrapper
	{
		private Kupfermerker(int id, string bez) : base(id, bez)
		{
			
		}
		/// <summary>
		/// Ids 0 to 2 select whether weight per quantity unit is processed and on which basis, 100
		/// or 1,000.
		/// </summary>
		public static readonly Kupfermerker KeineVerarbeitung = new Kupfermerker(0, "Keine Verarbeitung");
		public static readonly Kupfermerker Gewicht100 = new Kupfermerker(1, "Gewicht pro ME 100");
		public static readonly Kupfermerker Gewicht1000 = new Kupfermerker(2, "Gewicht pro ME 1.000");

		public static Kupfermerker GetByID( int val )
		{
			return (Kupfermerker)GetByID( typeof( Kupfermerker ), val );
		}

		public static Kupfermerker[] GetValues()
		{
			return ( Kupfermerker[] )GetValues( typeof( Kupfermerker ) );
		}
	}
}
