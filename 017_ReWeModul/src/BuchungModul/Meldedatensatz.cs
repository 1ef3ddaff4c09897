/*
 * Holds one OPMeldedatensatz row, reached either by loading it by primary key or by inserting a
 * new row for an OPID. The loading constructor fills every field and throws if the key is missing;
 * the inserting constructor writes only OPID and the transit flag and leaves the other fields at
 * their C# defaults until set. Save writes all columns except bTransithandel back by the key, and
 * Delete removes the row by the same key.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Xml.Serialization;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using FormularModul;
using WindowsControlLibrary.Benutzerverwaltung;

namespace BuchungModul
{
	/// <summary>
	/// Summary description for Meldedatensatz.
	/// </summary>
	public class Meldedatensatz
	{
		/// <summary>
		/// Primary key, set by either constructor and used by Save and Delete.
		/// </summary>
		int datensatzID;
		string bezeichnungE;
		string bezeichnungV;
		FenvitoDate fällig;
		int kapitelNrE;
		int kapitelNrV;
		string land1;
		string länderschlüssel1;
		decimal betrag;
		bool bVerkaufAnFremde;
		bool bVerkaufAnAnsaessige;
		bool bLagerAusland;
		bool bTransithandel;
		string land2;
		string länderschlüssel2;
		decimal verkaufspreis;
		string angaben;
		Belegart belegart;
		int kennzahl;


		/// <summary>
		/// Loads by primary key. A missing row throws a translated ApplicationException.
		/// </summary>
		public Meldedatensatz(int id)
		{
			this.datensatzID=id;
			using (IDataReaderEx r=User.Current.Datenbankverbindung.getResultReaderEx(" select * from OPMeldedatensatz where OPMeldedatensatzID = "+this.datensatzID.ToString())) 
			{
				// A missing key throws, so a constructed object always refers to a row that
				// existed at load time.
				if(!r.Read())
					throw new ApplicationException(Sprachtools.Translate("Der Datensatz konnte nicht gefunden werden")); 

	
				this.bezeichnungE=r.GetString("aWarenbezeichnungE");
				this.bezeichnungV=r.GetString("aWarenbezeichnungV");
				this.fällig=r.GetFenvitoDate("dateFallig");
				this.kapitelNrE=r.GetInt32("KapitelNrE");
				this.kapitelNrV=r.GetInt32("KapitelNrV");
				this.land1=r.GetString("aLand1");
				this.länderschlüssel1=r.GetString("aLaenderschluessel1");
				this.betrag=r.GetDecimal("fpBetrag");
				this.bVerkaufAnFremde=r.GetBoolean("bVerkaufAnFremde");
				this.bTransithandel=r.GetBoolean("bTransithandel");
				this.bVerkaufAnAnsaessige=r.GetBoolean("bVerkaufAnAnsaessige");
				this.bLagerAusland=r.GetBoolean("bLagerAusland");
				this.land2=r.GetString("aLand2");
				this.länderschlüssel2=r.GetString("aLaenderschluessel2");
				this.verkaufspreis=r.GetDecimal("fpVerkaufspreis");
				this.angaben=r.GetString("aAngaben");
				// eBelegart holds the Belegart ID as an int, which GetByID maps back to the
				// matching instance.
				this.belegart=Belegart.GetByID(r.GetInt32("eBelegart"));
				this.kennzahl=r.GetInt32("Kennzahl");
		

			}
		}

		public Meldedatensatz(int opID, bool istTransithandel)
		{
			// A new transit entry also starts with VerkaufAnFremde true; for a non-transit entry
			// both flags start false.
			this.bTransithandel=istTransithandel;
			this.bVerkaufAnFremde=istTransithandel;

			// Only OPID and bTransithandel go into the insert, so VerkaufAnFremde reaches the row
			// only on Save. Unset fields stay null for strings and Belegart and 0 for numbers.
			datensatzID=User.Current.Datenbankverbindung.InsertValues_ID("OPMeldedatensatz",new Parameter[]{
																								  new Parameter("OPID",opID),
																								  new Parameter("bTransithandel",this.bTransithandel)
																							  }
																);

		}

		/// <summary>
		/// Writes all listed columns through the properties. bTransithandel is not among them, so
		/// the transit flag keeps its value from creation.
		/// </summary>
		public void Save()
		{
			// Values are read through the properties, but the non-zero check on KapitelNrE sits
			// only in its setter, so an entry created without setting it is saved with KapitelNrE
			// 0.
			User.Current.Datenbankverbindung.UpdateValues("OPMeldedatensatz","OPMeldedatensatzID = "+this.datensatzID.ToString(),new Parameter[]{	
																								   new Parameter("aWarenbezeichnungE",this.BezeichnungE),
																								   new Parameter("aWarenbezeichnungV",this.BezeichnungV),
																								   new Parameter("dateFallig",this.Fällig),
																								   new Parameter("KapitelNrE",this.KapitelNrE),
																								   new Parameter("KapitelNrV",this.KapitelNrV),
																								   new Parameter("aLand1",this.Land1),
																								   new Parameter("aLaenderschluessel1",this.Länderschlüssel1),
																								   new Parameter("fpBetrag",this.Betrag),
																								   new Parameter("bVerkaufAnFremde",this.bVerkaufAnFremde),
																								   new Parameter("bVerkaufAnAnsaessige",this.bVerkaufAnAnsaessige),
																								   new Parameter("bLagerAusland",this.bLagerAusland),
																								   new Parameter("aLand2",this.Land2),
																								   new Parameter("aLaenderschluessel2",this.Länderschlüssel2),
																								   new Parameter("fpVerkaufspreis",this.Verkaufspreis),
																								   new Parameter("aAngaben",this.Angaben),
																								   new Parameter("eBelegart",this.Belegart),
																								   new Parameter("Kennzahl",this.Kennzahl)
																							  });
		}
		/// <summary>
		/// Only the row is removed; the object keeps its key and field values in memory.
		/// </summary>
		public void Delete()
		{
			User.Current.Datenbankverbindung.DeleteRow("OPMeldedatensatz","OPMeldedatensatzID = "+this.datensatzID.ToString());

		}

		public string BezeichnungE
		{
			get{return this.bezeichnungE;}
			set{this.bezeichnungE=value;}
		}

		public string BezeichnungV
		{
			get{return this.bezeichnungV;}
			set{this.bezeichnungV=value;}
		}

		public FenvitoDate Fällig
		{
			get{return this.fällig;}
			set{this.fällig=value;}
		}

		public int KapitelNrE
		{
			get{return this.kapitelNrE;}
			set
			{
				// Only 0 is rejected, and negative numbers pass. The loading constructor writes
				// the field directly, so a stored 0 loads without this exception.
				if(value==0)
					throw new ArgumentException(Sprachtools.Translate("Kapitel-Nummer des Warenverzeichnisses ist Pflicht."));
				this.kapitelNrE=value;
			}
		}

		public int KapitelNrV
		{
			get{return this.kapitelNrV;}
			set{this.kapitelNrV=value;}
		}

		public string Land1
		{
			get{return this.land1;}
			set{this.land1=value;}
		}

		public string Länderschlüssel1
		{
			get{return this.länderschlüssel1;}
			set{this.länderschlüssel1=value;}
		}

		public decimal Betrag
		{
			get{return this.betrag;}
			set{this.betrag=value;}
		}

		public bool VerkaufAnFremde
		{
			get{return this.bVerkaufAnFremde;}
			set{this.bVerkaufAnFremde=value;}
		}

		public bool VerkaufAnAnsaessige
		{
			get{return this.bVerkaufAnAnsaessige;}
			set{this.bVerkaufAnAnsaessige=value;}
		}

		public bool LagerAusland
		{
			get{return this.bLagerAusland;}
			set{this.bLagerAusland=value;}
		}

		public string Land2
		{
			get{return this.land2;}
			set{this.land2=value;}
		}

		public string Länderschlüssel2
		{
			get{return this.länderschlüssel2;}
			set{this.länderschlüssel2=value;}
		}

		public decimal Verkaufspreis
		{
			get{return this.verkaufspreis;}
			set{this.verkaufspreis=value;}
		}

		public string Angaben
		{
			get{return this.angaben;}
			set{this.angaben=value;}
		}

		public Belegart Belegart
		{
			get{return this.belegart;}
			set{this.belegart=value;}
		}

		public int Kennzahl
		{
			get{return this.kennzahl;}
			set{this.kennzahl=value;}
		}

		/// <summary>
		/// Read-only and never written by Save, so the value stays as it was when the row was
		/// inserted.
		/// </summary>
		public bool Transithandel
		{
			get{return this.bTransithandel;}
		}
		public int ID
		{
			get{return this.datensatzID;}
		}
	}
}
