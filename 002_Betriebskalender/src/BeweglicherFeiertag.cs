/*
 * Computes the movable German holidays for a date range, optionally filtered by holiday ID and
 * federal state. GetBeweglicheFeiertage and GetBeweglichenFeiertag build a January to December
 * range and call BeweglicheFeierTageBerechnen. For each year in the range, that method gets Easter
 * Sunday from OsterFeiertage, derives the other dates as day offsets from it, and adds an instance
 * for each date inside the range. OsterFeiertage turns the March-based day number from
 * Ostersonntag into a date by walking the static Monatstage table. Tag_des_Jahres and
 * OsterFeiertage both rewrite the February entry of that table for the year being handled.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;

namespace Betriebskalender
{
	/// <summary>
	/// Beweglicher Feiertag mit Berechnung der Termine.
	/// </summary>
	public class BeweglicherFeiertag
    {

    /// <summary>
    /// Holiday IDs stored in each instance; passing 0 as ID to BeweglicheFeierTageBerechnen
    /// disables the ID filter.
    /// </summary>
    public const int ROSENMONTAG = 1 ;           
    public const int FASCHINGSDIENSTAG = 2;      
    public const int OSTERSONNTAG = 3;           
    public const int OSTERMONTAG = 4;            
    public const int KARFREITAG = 5 ;           
    public const int CHRISTI_HIMMELFAHRT = 6;    
    public const int PFINGSTSONNTAG = 7;         
    public const int PFINGSTMONTAG = 8 ;         
    public const int FRONLEICHNAM = 9 ;          
    public const int BUßBETTTAG = 10;            
  

  
			


		public string Feiertagsname;
		public object val;
    public System.DateTime Feiertagsdatum;
    private int beweglicherFeiertagID;



    /// <summary>
    /// Covers the whole calendar year of Datum with ID 0, so every holiday valid for Bundesland is
    /// returned.
    /// </summary>
    public static ArrayList GetBeweglicheFeiertage(int Bundesland, System.DateTime Datum)
    {
      System.DateTime von=new DateTime(Datum.Year,1,1);
      System.DateTime bis=new DateTime(Datum.Year,12,31);

      return BeweglicheFeierTageBerechnen(von,bis,Bundesland,0);
    }


    public ArrayList beweglicheFeiertage =new ArrayList();

		/// <summary>
		/// Instances are created only inside BeweglicheFeierTageBerechnen, which always passes null
		/// for Val.
		/// </summary>
		private BeweglicherFeiertag(string Name, DateTime Tag, object Val, int ID)
		{
			Feiertagsname = Name;
			Feiertagsdatum = Tag;
			val = Val;
      beweglicherFeiertagID=ID;

		}

    /// <summary>
    /// Passes 0 as LandID, so state-specific holidays appear only if 0 equals one of the compared
    /// Bundesland IDs. Throws if nothing matches and returns the first match otherwise.
    /// </summary>
    public static BeweglicherFeiertag GetBeweglichenFeiertag(int ID, int year)
    {
      ArrayList al=BeweglicheFeierTageBerechnen(new DateTime(year,1,1),
        new DateTime(year,12,31),
        0,
        ID);

      if(al.Count==0)
        throw new ApplicationException("Feiertag exisitert nicht");

      return (BeweglicherFeiertag)al[0];
    }

    public int ID
    {
      get
      {
        return beweglicherFeiertagID;
      }
    }
    public override string ToString()
    {

      return this.Feiertagsname;
    }

    /// <summary>
    /// Shared by all calls; index 1 (February) is overwritten with 28 or 29 for whichever year was
    /// handled last.
    /// </summary>
    private static int[] Monatstage=new int[]{31,28,31,30,31,30,31,31,30,31,30,31};
    
    private static DateTime OsterFeiertage(int jahr)
    {
      //Monatstage 28 oder 29 Tage
      int i=0;
      int tag=0;
      int monat=0;
      int Tagesjahr=0;
      // Day number counted from 1 March, where values above 31 fall in April.
      int gregorianischer=Ostersonntag(jahr);

      // For years up to 1582, no date is computed and this database time is returned as is.
      DateTime Datum=Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();

      if(DateTime.IsLeapYear(jahr))
        Monatstage[1]=29;

      if(jahr>1582)
      {
        // Example 2024: Tag_des_Jahres gives 61 for 1 March, and 61-1+31 = 91. Subtracting 31, 29
        // and 31 leaves 0 with i = 3, so the date is 31 March 2024.
        Tagesjahr=BeweglicherFeiertag.Tag_des_Jahres(1,3,jahr)-1+gregorianischer;
        while(Tagesjahr>0)
        {
          Tagesjahr-=Monatstage[i];
          i++;
        }
        monat=i;
        tag=Monatstage[i-1]+Tagesjahr;
        if(Tagesjahr>0)
          tag++;
        Datum=new DateTime(jahr,monat,tag);
      }
      
      return Datum;
    }

    /// <summary>
    /// Berechnung des Julianischen und Gregorianischen Ostersonntags
    /// Mittels der 19 Jährigen Osterregel, der Sonntagsregel und der Jahrhundertregel
    /// </summary>
    private static int Ostersonntag(int jahr)
    {
      // Example 2024: jahrhundert 20, JJ 24, süd -13, JZ 10, EpaktA 4, EpaktU 0, sorn 25, woeho 3
      // and sowo 6 give 31, which is 31 March.
      int JJ;
      int süd;
      int juli;
      int gregorianischer;
      int jahrhundert=jahr/100;
      if(jahr>1582)
      {//Gregorianisch ab dem Datum >15.10.1582 g.K. 
        // Century corrections, applied only for the Gregorian calendar; the Julian branch uses the
        // fixed values 15 and 0.
        JJ=15+((3*jahrhundert+3)/4) - ((8*jahrhundert+13)/25);
        süd=2-((3*jahrhundert+3)/4);
      }
      else
      {//Julianisch
        JJ=15;
        süd=0;
      }
      int JZ=jahr%19; 
      int EpaktA=(19*JZ+JJ)%30;
        
      int EpaktU=( (EpaktA+ (JZ/11)) /29);
      int sorn=( 21+EpaktA - EpaktU);
      int woeho=( 7- (jahr+(jahr/4)+süd)%7);
      // sowo lies between 1 and 7, so the result is the Sunday after the day number sorn.
      int sowo=( 7- (sorn-woeho)%7);
      juli=sorn+sowo;
      gregorianischer=juli;

      return gregorianischer;
    }

    /// <summary>
    /// Buß- und Bettag in Sachsen
    /// </summary>
    private static DateTime BussBettagBerechnung(int jahr)
    {

      // Returns the third Wednesday on or after 2 November. Example 2024: 2 November is a
      // Saturday, so the Wednesdays 6, 13 and 20 November give 20 November.
      System.DateTime datum=new DateTime(jahr,11,2);
      int match=0;
      while(match!=3)
      {
        if(datum.Date.DayOfWeek==System.DayOfWeek.Wednesday)
          match++;
         
        if(match!=3)
					datum=datum.AddDays(1);
			}
      return datum;
    }
           
    /// <summary>
    /// Returns 0 if tag exceeds the length of the month; otherwise it sums the lengths of the
    /// preceding months and adds tag.
    /// </summary>
    private static int Tag_des_Jahres(int tag,int monat,int jahr)
    {
      int i=0;
      int tagdjahres=0;//Zieltag der im Jahr berechnet wird
          
      Monatstage[1]=28 + BeweglicherFeiertag.ist_Schaltjahr(jahr);
      if(tag<=Monatstage[monat-1])
      {
        for(i=0;i<monat-1;i++)
        {
          tagdjahres+=Monatstage[i];
        }
        tagdjahres+=tag;
      }
      return tagdjahres;
    }

    /// <summary>
    /// Before 1582, every year divisible by 4 counts as a leap year; from 1582 on, the Gregorian
    /// rule applies, so 1900 gives 0 and 2000 gives 1.
    /// </summary>
    private static int ist_Schaltjahr(int jahr)
    {
      
      if(jahr%4==0)
        {
        if(jahr<1582)
          return 1;
        else if(jahr%100 != 0)
          return 1;
        else if(jahr%400==0)
          return 1;
      }

      return 0;
    }

    /// <summary>
    /// Years are handled from von.Year to bis.Year inclusive, and each date is kept only if its
    /// date part lies within [von, bis]. Within a year, entries follow the order of the checks
    /// below, not the calendar.
    /// </summary>
    public static ArrayList BeweglicheFeierTageBerechnen(System.DateTime von, System.DateTime bis, int LandID, int ID)
    {
      DateTime Ostern, Rosenmontag, Fastnacht, aschermittwoch, NachtCH, Pfingsten, Pfingstmontag, Fronleichnam, Buß_Tag;
      ArrayList beweglicheFeiertage=new ArrayList();
      int year_from = von.Year;
					int year_to = bis.Year;
					while ( year_to >= year_from)
					{
						Ostern = OsterFeiertage(year_from) ;
						// Offsets for Easter 2024 (31 March): -48 is 12 February, -47 is 13
						// February, -2 is 29 March, +1 is 1 April, +39 is 9 May, +49 is 19 May,
						// +50 is 20 May and +60 is 30 May.
						Rosenmontag = Ostern.AddDays(-48);
						Fastnacht = Ostern.AddDays(-47);
						aschermittwoch = Ostern.AddDays(-2);
						NachtCH = Ostern.AddDays(1);
						Pfingsten = Ostern.AddDays(39);
						Pfingstmontag =  Ostern.AddDays(49);
						Fronleichnam= Ostern.AddDays(50);
						Buß_Tag = Ostern.AddDays(60);
				
						       
						if ( Ostern.Date.CompareTo( von.Date ) >= 0 && Ostern.Date.CompareTo( bis.Date ) <= 0)
            {
              if(ID==0 || ID==BeweglicherFeiertag.OSTERSONNTAG)
                beweglicheFeiertage.Add(new BeweglicherFeiertag("Ostersonntag",Ostern,null,3));

            }

				
						if ( NachtCH.Date.CompareTo( von.Date ) >= 0 && NachtCH.Date.CompareTo( bis.Date ) <= 0)
            {
              if(ID==0 || ID==BeweglicherFeiertag.OSTERMONTAG)
                beweglicheFeiertage.Add(new BeweglicherFeiertag("Ostermontag",NachtCH,null,4));

            }
				
 						// aschermittwoch holds Easter minus 2 days and is listed as Karfreitag.
 						if ( aschermittwoch.Date.CompareTo( von.Date ) >= 0 && aschermittwoch.Date.CompareTo( bis.Date ) <= 0)
            {
              if(ID==0 || ID==KARFREITAG)
                beweglicheFeiertage.Add(new BeweglicherFeiertag("Karfreitag",aschermittwoch,null,5));
            }
				
 						if ( Pfingsten.Date.CompareTo( von.Date ) >= 0 && Pfingsten.Date.CompareTo( bis.Date ) <= 0)
            {
              if(ID==0 || ID==CHRISTI_HIMMELFAHRT)
                beweglicheFeiertage.Add(new BeweglicherFeiertag("Christi Himmelfahrt",Pfingsten,null,6));
            }
				

						// The variable Pfingstmontag (+49) is listed as Pfingstsonntag, and the
						// variable Fronleichnam (+50) below is listed as Pfingstmontag.
						if ( Pfingstmontag.Date.CompareTo( von.Date ) >= 0 && Pfingstmontag.Date.CompareTo( bis.Date ) <= 0)
            {
            
              if(ID==0 || ID==BeweglicherFeiertag.PFINGSTSONNTAG)
                beweglicheFeiertage.Add(new BeweglicherFeiertag("Pfingstsonntag",Pfingstmontag,null,7));

            }
				
						if ( Fronleichnam.Date.CompareTo( von.Date ) >= 0 && Fronleichnam.Date.CompareTo( bis.Date ) <= 0)
            {

						  if(ID==0 || ID==BeweglicherFeiertag.PFINGSTMONTAG)
                beweglicheFeiertage.Add(new BeweglicherFeiertag("Pfingstmontag",Fronleichnam,null,8));
            }
								
            // Faschingsdienstag and Rosenmontag are added only for Kein or RheinlandPfalz.
            if(LandID==Stammdaten.Länder.BundeslandEnum.Kein.ID || LandID==Stammdaten.Länder.BundeslandEnum.RheinlandPfalz.ID)
						{
 						  if ( Fastnacht.Date.CompareTo( von.Date ) >= 0 && Fastnacht.Date.CompareTo( bis.Date ) <= 0)
              {
                if(ID==0 || ID==BeweglicherFeiertag.FASCHINGSDIENSTAG)
                  beweglicheFeiertage.Add(new BeweglicherFeiertag("Faschingsdienstag",Fastnacht,null,2));
              }

						}

						if(LandID==Stammdaten.Länder.BundeslandEnum.Kein.ID || LandID==Stammdaten.Länder.BundeslandEnum.RheinlandPfalz.ID)
						{
						  if ( Rosenmontag.Date.CompareTo( von.Date ) >= 0 && Rosenmontag.Date.CompareTo( bis.Date ) <= 0)
              {
                if(ID==0 || ID==BeweglicherFeiertag.ROSENMONTAG)
                  beweglicheFeiertage.Add(new BeweglicherFeiertag("Rosenmontag",Rosenmontag,null,1));
              }
						}
	 
						// Buß_Tag (+60) is listed as Fronleichnam; the ID check comes before the
						// check for the eight accepted states.
						if(ID==0 || ID==BeweglicherFeiertag.FRONLEICHNAM)
            if((LandID==Stammdaten.Länder.BundeslandEnum.Kein.ID) || (LandID==Stammdaten.Länder.BundeslandEnum.BadenWürttemberg.ID) || (LandID==Stammdaten.Länder.BundeslandEnum.Bayern.ID) || (LandID==Stammdaten.Länder.BundeslandEnum.Hessen.ID) || (LandID==Stammdaten.Länder.BundeslandEnum.NordrheinWestfalen.ID) || (LandID==Stammdaten.Länder.BundeslandEnum.RheinlandPfalz.ID) || (LandID==Stammdaten.Länder.BundeslandEnum.Saarland.ID) || (LandID==Stammdaten.Länder.BundeslandEnum.Sachsen.ID))
						{
						  if ( Buß_Tag.Date.CompareTo( von.Date ) >= 0)
							 if ( Buß_Tag.Date.CompareTo( bis.Date ) <= 0)
							 {
									beweglicheFeiertage.Add(new BeweglicherFeiertag("Fronleichnam",Buß_Tag,null,9));
							 }
						}
           
            if(ID==0 || ID==BeweglicherFeiertag.BUßBETTTAG)
  					  if((LandID==Stammdaten.Länder.BundeslandEnum.Sachsen.ID) || (LandID==Stammdaten.Länder.BundeslandEnum.Kein.ID))
						  {
						
                  // Calculated from November of the year rather than from Easter, and only for
                  // Sachsen or Kein.
                  DateTime dt=BussBettagBerechnung(year_from);
							    if ( dt.CompareTo( von.Date ) >= 0 && dt.CompareTo( bis.Date ) <= 0)
							    {
								    beweglicheFeiertage.Add(new BeweglicherFeiertag("Buß- und Bettag",BussBettagBerechnung(year_from),null,BeweglicherFeiertag.BUßBETTTAG));
							    }
						  }
          
						// If von.Year is greater than bis.Year, the loop does not run and the
						// returned list is empty.
						year_from+=1;
					}

          return beweglicheFeiertage;
    }
  

	}
}
