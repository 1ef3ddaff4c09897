/*
 * Holds one purchase price record for a calculation quantity tier and persists it through the
 * ZephirDatenklasse base class. CreateEntityParameter names the table, GetSaveFields turns the
 * fields into save parameters, and LoadFields reads the same columns back from a reader. Saving
 * also normalizes the currency fields, so a currency equal to the mandant's own currency is stored
 * as no foreign currency. The static LoadKalkEKPfürFremdleistung reads the price row behind a
 * technology position's external-service bases and returns a KalkEKPfremdleistung. That result
 * carries the price, currency, discount and supplier, with the supplier found from the catalog
 * article, the discount or the supplier name.
 */
using PPS.Planung.Technologien.PositionenUndCollections;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using PPS.Planung.Technologien.Kalkulation;
using WindowsControlLibrary;
using Fenvito.Dal;
using ArtikelModul.Rabatte;
using WährungsModul;
using LieferantenkatalogModul;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkEinkaufspreisGrundlagen
{
	public class KalkEKP : ZephirDatenklasse
	{
		#region Felder deklarieren
		int kalkMengenStaffelID;
		int kalkBGGundlagenID;
		int kalkMatGrundlagenID;
		int kalkFLGrundlagenID;
		int katalogartikelID;
		decimal ek;
		decimal ekInFremdwährung;
		decimal mMindestBestellwert;
		int fremdwährungID;
		/// <summary>
		/// Starts at 1 so a new record without a foreign currency has a neutral exchange rate.
		/// </summary>
		decimal kurs = 1;
		string lieferantenBezeichnung="";
		/// <summary>
		/// The default delivery time is 0.1 in the unit that EinheitenTabelle returns for ID 13.
		/// </summary>
		WertEinheit lieferzeit = new WertEinheit(0.1M,EinheitenTabelle.GetEinheitByID(13));
		#endregion
		#region Properties
		
		public string Lieferantenbezeichnung
		{
			get { return lieferantenBezeichnung; }
			set { lieferantenBezeichnung = value; }
		}
		public decimal EK {
			get {return ek;}
			set {ek=value;}
		}
		public decimal EKinFremdwährung{
			get {return ekInFremdwährung;}
			set {ekInFremdwährung=value;}
		}
		public decimal Fremdwährungskurs{
			// A negative stored rate reads as 1, while zero passes through: -2 gives 1, 0 gives 0.
			// GetSaveFields saves the raw field, not this getter.
			get{return kurs>=0?kurs:1;}
			set{kurs=value;}
		}
		public int FremdwährungID{
			get{return fremdwährungID;}
			set{fremdwährungID=value;}
		}
		public int KatalogartikelID{
			get{return katalogartikelID;}
			set{katalogartikelID=value;}
		}
		
		public int KalkFLGrundlagenID{
			get {return kalkFLGrundlagenID;}
			set	{kalkFLGrundlagenID=value;}
		}
		public int KalkBGGundlagenID{
			get {return kalkBGGundlagenID;}
			set	{kalkBGGundlagenID=value;}
		}
		public int KalkMatGrundlagenID{
			get {return kalkMatGrundlagenID;}
			set	{kalkMatGrundlagenID=value;}
		}
		public int KalkMengenStaffelID{
			get {return kalkMengenStaffelID;}
			set	{kalkMengenStaffelID=value;}
		}

		public WertEinheit Lieferzeit{
			get{return lieferzeit;}
			set {lieferzeit=value;}
		}

		public decimal MindestBestellwert{
			get {return mMindestBestellwert;}
			set{mMindestBestellwert=value;}
		}

		#endregion
		#region Konstruktoren
		/// <summary>
		/// Erstellt eine neue Instanz.
		/// </summary>
		public KalkEKP(KalkMengenStaffel parent) : base(parent) 
		{
	
		}
		/// <summary>
		/// Erstellt eine existierende Instanz anhand übergebener ID.
		/// </summary>
		public KalkEKP(KalkMengenStaffel parent, int ID):base(parent,ID)
		{
		
		}

		/// <summary>
		/// Builds the instance from a reader that is already positioned on its row; the base
		/// constructor takes the reader before the ID.
		/// </summary>
		public KalkEKP(KalkMengenStaffel parent, int ID, IDataReaderEx rd)
			: base(parent, rd, ID)
		{
			
		}
		#endregion
		/// <summary>
		/// Gives the base class the target table and the display name and grammatical gender used
		/// for this entity.
		/// </summary>
		protected override void CreateEntityParameter (WindowsControlLibrary.Base.Helper.EntityParams parms)
		{
			parms.Tabelle=Schema.Tables.Kalkekp;
			parms.EntityBezeichnung="Kalkulationseinkaufpreis";
			parms.EntityGeschlecht=WindowsControlLibrary.Base.Helper.Geschlecht.sächlich;
			
		}
		/// <summary>
		/// Liefert die zu speichernden Felder der Instanz.
		/// </summary>
		protected override  Parameter[] GetSaveFields()
		{
			System.Collections.Generic.List<Parameter> param=new System.Collections.Generic.List<Parameter>();
			param.Add(new Parameter(Schema.Tables.Kalkekp.KalkMengenStaffelID.ColumnName,this.kalkMengenStaffelID));
			// The optional references go through DB_Connection.NullsafeInt, which pairs with
			// GetNullsafeInt in LoadFields; KalkMengenStaffelID is saved and read as a plain int.
			param.Add(new Parameter(Schema.Tables.Kalkekp.KalkBGGundlagenID.ColumnName,DB_Connection.NullsafeInt(this.kalkBGGundlagenID)));
			param.Add(new Parameter(Schema.Tables.Kalkekp.KalkMatGrundlagenID.ColumnName,DB_Connection.NullsafeInt(this.kalkMatGrundlagenID)));
			param.Add(new Parameter(Schema.Tables.Kalkekp.KalkFLGrundlagenID.ColumnName,DB_Connection.NullsafeInt(this.kalkFLGrundlagenID)));
			param.Add(new Parameter(Schema.Tables.Kalkekp.KatalogartikelID.ColumnName,DB_Connection.NullsafeInt(this.katalogartikelID)));
			param.Add(new Parameter(Schema.Tables.Kalkekp.fpEK.ColumnName,this.ek));
			param.Add(new Parameter(Schema.Tables.Kalkekp.aLieferant.ColumnName,this.lieferantenBezeichnung));
			// The delivery time is saved under a value column "Lieferzeit" and a unit column
			// "LieferzeitWE"; LoadFields rebuilds it with WE.GetWertEinheit(rd,"Lieferzeit").
			param.Add((Parameter)new WertParameter("Lieferzeit",lieferzeit));
			param.Add((Parameter)new EinheitParameter("LieferzeitWE",lieferzeit));
			
			// Saving changes the instance's state. If the mandant currency is 5 and fremdwährungID
			// is 5, it becomes 0, ekInFremdwährung takes the value of ek and kurs is set to 1.
			// This must run before the three currency parameters below are added.
			this.fremdwährungID=fremdwährungID==Benutzerverwaltung.User.Current.Mandant.WährungID?0:fremdwährungID; 
			if (this.fremdwährungID==0)
			{
				this.ekInFremdwährung=this.ek;
				kurs=1;
			}
			param.Add(new Parameter("fpEKwaehr",this.ekInFremdwährung));
			param.Add(new Parameter("waehrungid",DB_Connection.NullsafeInt(this.fremdwährungID)));
			// Writes the raw field, so a negative rate set through the property is stored as it
			// is.
			param.Add(new Parameter("fpkurs",this.kurs));

			param.Add(new Parameter(Schema.Tables.Kalkekp.fpMinBestellwert.ColumnName,mMindestBestellwert));
			return param.ToArray();
		}
		/// <summary>
		/// Lädt Instanz aus übergebenem Datareader.
		/// </summary>
		protected override void LoadFields (IDataReaderEx rd)
		{
			// The column names must match those written in GetSaveFields.
			this.kalkMengenStaffelID=rd.GetInt32(Schema.Tables.Kalkekp.KalkMengenStaffelID.ColumnName);
			this.kalkBGGundlagenID=rd.GetNullsafeInt(Schema.Tables.Kalkekp.KalkBGGundlagenID.ColumnName);
			this.kalkMatGrundlagenID=rd.GetNullsafeInt(Schema.Tables.Kalkekp.KalkMatGrundlagenID.ColumnName);
			this.kalkFLGrundlagenID=rd.GetNullsafeInt(Schema.Tables.Kalkekp.KalkFLGrundlagenID.ColumnName);
			this.katalogartikelID=rd.GetNullsafeInt(Schema.Tables.Kalkekp.KatalogartikelID.ColumnName);
			this.ek=rd.GetDecimal(Schema.Tables.Kalkekp.fpEK.ColumnName);
			this.lieferantenBezeichnung=rd.GetString(Schema.Tables.Kalkekp.aLieferant.ColumnName);
			this.lieferzeit=WE.GetWertEinheit(rd,"Lieferzeit");
			this.ekInFremdwährung=rd.GetDecimal("fpEKwaehr");
			this.fremdwährungID=rd.GetNullsafeInt("waehrungid");
			// The rate is loaded unchanged; only the Fremdwährungskurs getter masks negative
			// values.
			this.kurs=rd.GetDecimal("fpkurs");
			this.mMindestBestellwert=rd.GetDecimal(Schema.Tables.Kalkekp.fpMinBestellwert.ColumnName);

		}

		/// <summary>
		/// Adds no checks of its own beyond the base validation.
		/// </summary>
		protected override void ValidateBeforeSave ()
		{
			base.ValidateBeforeSave ();
			
		}

		#region Statische Methoden
		public static KalkEKPfremdleistung LoadKalkEKPfürFremdleistung(TechnologiePosition techPos)
		{
			// Fresh hashtables are passed on each call, so nothing is shared between lookups.
			int aggrundnID=KalkAGGrundlagen.GetKalkAGGrundlagenID(techPos,true,new System.Collections.Hashtable(),new System.Collections.Hashtable());	
			KalkEKPfremdleistung erg = new KalkEKPfremdleistung();

			// Only the first row is read, so if several price rows share these bases, the
			// database's row order decides the result.
			string sql="SELECT e.*,r.rabattID FROM kalkekp e JOIN kalkFLGrundlagen f ON e.kalkFLGrundlagenID=f.kalkFLGrundlagenID AND f.kalkaggrundlagenid="+aggrundnID+" LEFT JOIN rabatte r ON f.rabattid=r.rabattid";
			using(IDataReaderEx rd=Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				if (rd.Read()) 
				{
					erg.Lieferzeit=WE.GetWertEinheit(rd,"lieferzeit");
					erg.EKPinRabattWährung=rd.GetDecimal("fpekwaehr");
					erg.EKPinMandantWährung=rd.GetDecimal("fpek");
					erg.Währung=Währung.GetByIDnullSafe(rd.GetNullsafeInt("waehrungid"));
					int katalogartikelID=rd.GetNullsafeInt("katalogartikelid");

					// A supplier from the catalog article takes precedence over the discount and
					// the name lookup below.
					if (katalogartikelID>0)
					{ 		
						erg.Katalogartikel=new Lieferantenkatalog(katalogartikelID);
						erg.Lieferant=erg.Katalogartikel.Lieferant;
					}
					int rabattID=rd.GetNullsafeInt("rabattID");					
					if (rabattID>0)
					{
						// Only the first discount is used. Its supplier is taken only when the
						// catalog gave none and its LieferantID is greater than 1.
						RabattCollection rabatte=RabattCollection.EinkaufArtikelAnhandVonRabattID(rabattID,techPos.ID);
						if (rabatte.Rabatte.Length>0)
						{
							erg.Rabatt=rabatte.Rabatte[0];
							if (erg.Lieferant==null && erg.Rabatt.LieferantID>1)
								erg.Lieferant=new Lieferant(erg.Rabatt.LieferantID);
						}							
					
					}
					// As a last fallback, the stored supplier text is matched against
					// kunden.afirm1, and the first matching row gives the supplier.
					if (erg.Lieferant==null)
					{
						using(IDataReaderEx rd2=Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT kundenid FROM kunden WHERE afirm1='"+DbTools.Escape(rd.GetNullsafeString("alieferant"))+"'"))
						{
							if (rd2.Read())
								erg.Lieferant=new Lieferant(rd2.GetInt32("kundenid"));
						}
					};
					
				}
			}
			// If no row is found, the result comes back with all fields at their defaults: null or
			// 0.
			return erg;
		}
		#endregion
	}

	/// <summary>
	/// Plain result holder with public fields, filled by KalkEKP.LoadKalkEKPfürFremdleistung.
	/// </summary>
	public class KalkEKPfremdleistung
	{
		public WaWi.Artikel.Rabatte.Rabatt Rabatt;
		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit Lieferzeit;
		/// <summary>
		/// Filled from column fpekwaehr, the price in the record's foreign currency.
		/// </summary>
		public decimal EKPinRabattWährung;
		/// <summary>
		/// Filled from column fpek, the price in the mandant's currency.
		/// </summary>
		public decimal EKPinMandantWährung;
		public WährungsModul.Währung Währung;
		public WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog Katalogartikel;
		public WaWi.Geschäftspartner.Lieferant Lieferant;		
	}
	
}
