using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;

using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;

using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Interfaces;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Rabatte;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using PPS.Planung.Technologien.Logging;
using PPS.Planung.Technologien.Kalkulation.Datenklassen;


namespace PPS.Planung.Technologien.Kalkulation
{
	/// <summary>
	/// Zusammenfassung für Kalkulation.
	/// </summary>
	public class Kalkulation : IKalkulation, ILockableDatensatz, IDatensatz, IDatabaseRow
	{
		#region Kalkulationsoptions



		/// <summary>
		/// Materialel in die Baugruppe einbeziehen. Option im Kalk.- Dialog.
		/// </summary>
		private const int MATERIALKOSTEN=0x0001;
		/// <summary>
		/// Lohnkosten schlagen sich in der Selbstkostenblatt nieder. Option im Kalk.- Dialog.
		/// </summary>
		private const int LOHNKOSTEN=0x0002;
		/// <summary>
		/// Fremdleistungskosten schlagen sich in den Selbstkosten nieder. Option im Kalk.- Dialog.
		/// </summary>
		private const int FREMDLEISTUNGSKOSTEN=0x0004;
		/// <summary>
		/// Maschinenkosten fliessen in die Selbstkosten ein. Option im Kalk.- Dialog.
		/// </summary>
		private const int MASCHINENKOSTEN=0x0008;
		#endregion

		#region PPSKalkulationsschemas
		/// <summary>
		/// Mask over the supplier pricing scheme bits: bits 5–7 (0x00E0) plus bit 9 (0x0200). Bit 8
		/// (0x0100) lies inside this range but is left out, so AUSSCHUSSNACHPRODMENGE shares the
		/// int without being touched by scheme changes.
		/// </summary>
		private const int KALKSCHEMAMASKE=0x02E0; 
		/// <summary>
		/// Scheme values are not single bits but codes in bits 5–7. LAGER_DURCHSCHNITT (0x0060)
		/// equals BILLIGSTER_ANBIETER|FESTER_ERANBIETER, so a scheme must be tested by comparing
		/// the masked value, never by a single-bit AND.
		/// </summary>
		private const int BILLIGSTER_ANBIETER=0x0020;
		private const int FESTER_ERANBIETER=0x0040;
		private const int LAGER_DURCHSCHNITT=0x0060;
		private const int HAUPT_LIEFERANT=0x0080;
		private const int MINIMALE_LIEFERZEIT=0x00A0;
		private const int EKP_DURCHSCHNITT=0x00C0;
		private const int EKP_MANUELL=0x00E0;
		/// <summary>
		/// EKP_EINGESTELLT uses bit 9 alone and lies outside the 0x00E0 block. It therefore has to
		/// be included in KALKSCHEMAMASKE, or it would survive a scheme change.
		/// </summary>
		private const int EKP_EINGESTELLT=0x0200;
		#endregion
		/// <summary>
		/// Gibt an, ob die Komponenten des Optionsflags die Ausschußnachproduktionsmenge widerspiegeln.
		/// </summary>
		public const int AUSSCHUSSNACHPRODMENGE=0x0100;
		bool deleted=false;
		bool modified=false;
		bool isnew=false;
		WindowsControlLibrary.DataRowLocker rowLocker=null;
		int kalkID=-1;
		string bezeichnung=null;
		int nummer=0;
		Technologie aktTech=null;
		User bearbeiter=null;
		KalkulationCollection kc=null;
		decimal faktorRess=0m;
		decimal faktorPers=0m;
		decimal faktorFremd=0m;
		decimal faktorMat=0m;
		string staffelnummer = "";
		bool bMitTechnologiePreisenKalkuliert;
		ArrayList kalkulationsGrundlagen=null;
		WertEinheit losgröße;
		/// <summary>
		/// Holds two kinds of data in one int: the four cost flags in bits 0–3, and the scheme code
		/// and scrap flag above them. The whole value is written to the column KostenOptionen.
		/// </summary>
		private int kostenoptionen=MATERIALKOSTEN|LOHNKOSTEN|FREMDLEISTUNGSKOSTEN|MASCHINENKOSTEN;
		bool status=false;
		private PPS.Einrichtung.PPSEinrichtung einrichtung=null;
		ZephirDate zuletztKalkuliertAm=null;
		ZephirDate zuletztInWawiÜbernommen=null;
		int druckFlags=0;
		WindowsControlLibrary.SpecialControls.MehrsprachenText langtext;

		/// <summary>
		/// Erzeugt ein leeres Kalkulationsobjekt ohne Datenbankzugriff.
		/// </summary>
		/// <param name="leerobject"></param>
		public Kalkulation(bool leerobject)
		{
		}

		/// <summary>
		/// Legt eine neue Kalkulation mit einer neuen laufenden Nummer in der Datenbank an.
		/// </summary>
		public Kalkulation()
		{
			bearbeiter=User.Current;
			isnew=true;
			modified=true;
			try
			{
				// The running number is taken and the row is inserted in a single transaction. If
				// anything fails, the rollback also discards the number that was just reserved.
				User.Current.Datenbankverbindung.BeginTransaction();
				nummer=Convert.ToInt32(Laufnummer.GetLaufendeNummer("Kalkulation",Fenvito.Dal.Schema.Tables.Kalkulation,Fenvito.Dal.Schema.Tables.Kalkulation.Nummer));
				Laufnummer.SetNummer(nummer.ToString(),"Kalkulation");
				// Status, print flags, scheme and factors are all set before InsertValues_ID, so
				// the new row is written with these values and not with column defaults.
				Status=true;
				druckFlags=(int)PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().KalkDruckOptionen;
				SetPPSKalkulationsSchema(PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().GetPPSKalkulationsSchema());
				InitDefaultValues();
				// kalkID is still -1 here and goes in as NULL, so the database assigns the ID; it is
				// the return value and replaces it.
				kalkID=User.Current.Datenbankverbindung.InsertValues_ID("Kalkulation",
					new Parameter("KalkulationsID",DB_Connection.NullsafeInt(kalkID)),
					new Parameter("Nummer",nummer),
					new Parameter("baktuell",Status),
					new Parameter("fpPersonalFaktor",FaktorPersonal),
					new Parameter("fpMaterialFaktor",FaktorMaterial),
					new Parameter("fpMaschinenFaktor",FaktorRessourcen),
					new Parameter("fpFremdFaktor",FaktorFremdleistung),
					new Parameter("Staffelnummer",Staffelnummer),
					new Parameter("KostenOptionen",kostenoptionen),
					new Parameter("bMitTechnologiePreisenKalkulkuliert",MitTechnologiePreisenKalkuliert));
				// The locker needs the final kalkID, so it can only be created after the insert.
				// QueryEditmode then locks the new row for this user.
				rowLocker=CreateDataRowLocker();
				QueryEditmode();
				User.Current.Datenbankverbindung.Commit();
				// isnew is cleared only after Commit succeeds. On failure the constructor throws,
				// so no object exists to carry the flag.
				isnew=false;
			}
			catch(Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				// Only the message is kept. The original exception type and stack trace are lost.
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Legt eine neue Kalkulation zur übergebenen Technologie an und speichert sie.
		/// </summary>
		/// <param name="tech"></param>
		/// <param name="isnew"></param>
		public Kalkulation(Technologie tech, bool isnew) : this()
		{
			aktTech=tech;
			if (tech!=null)
			{
				AusschussNachProduktionsmenge=tech.AusschussNachProduktionsmenge;
				bezeichnung=tech.BasisArtikel.Zeichnungsnummer;
				losgröße=tech.Losgröße;
				kc=new KalkulationCollection(this);
			}
			else
			{
				AusschussNachProduktionsmenge=this.Einrichtung.AusschussNachProduktionsmenge;
				bezeichnung=string.Empty;
				// Without a technology, the lot size defaults to 1 of unit 32.
				losgröße=new WertEinheit(1m,EinheitenTabelle.GetEinheitByID(32));
				kc=new KalkulationCollection(this);
			}
			this.isnew=false;
			// The scheme is applied again after this() ran. AusschussNachProduktionsmenge only
			// touches bit 8, so this call only refreshes the scheme from the setup.
			SetPPSKalkulationsSchema(PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().GetPPSKalkulationsSchema());
			Save();
		}

		/// <summary>
		/// Lädt die Kalkulation mit der übergebenen ID.
		/// </summary>
		/// <param name="id"></param>
		public Kalkulation(int id)
		{
			bearbeiter=User.Current;
			// The id is an int, so it cannot inject text when concatenated into the SQL.
			using (IDataReaderEx dr=User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM Kalkulation WHERE KalkulationsID = "+id.ToString()))
			{
				if (!dr.Read())
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die Kalkulation wurde nicht gefunden."));
				kalkID=id;
				if (!dr.IsDBNull("BearbeiterID"))
					bearbeiter=new User(User.Current,dr.GetInt32("BearbeiterID"));
				int techID=dr.GetNullsafeInt("TechnologieID");
				if (DatensatzToolkit.IsValidID(techID))
					aktTech=new Technologie(techID);
				bezeichnung=dr.GetString("aBezeichnung");
				nummer=dr.GetInt32("Nummer");
				faktorFremd=dr.GetDecimal("fpFremdFaktor");
				faktorMat=dr.GetDecimal("fpMaterialFaktor");
				faktorPers=dr.GetDecimal("fpPersonalFaktor");
				faktorRess=dr.GetDecimal("fpMaschinenFaktor");
				zuletztKalkuliertAm=dr.GetZephirDate("dateLetzteKalk");
				// This constructor and the two below it assign these values directly without the
				// factor defaults. The loaded row therefore keeps the stored factors.
				Status=dr.GetBoolean("bAktuell");
				zuletztInWawiÜbernommen=dr.GetZephirDate("dateZuletztInWawI");
				int langTextID=dr.GetNullsafeInt("LangTextID");
				if (DatensatzToolkit.IsValidID(langTextID))
					LangText=new WindowsControlLibrary.SpecialControls.MehrsprachenText(langTextID);
				rowLocker=CreateDataRowLocker();
				losgröße=WE.GetWertEinheit(dr,"losgroesse");
				druckFlags=dr.GetInt32("xDruckoption");
				kostenoptionen=dr.GetInt32("KostenOptionen");
				Staffelnummer=dr.GetString("Staffelnummer");
				MitTechnologiePreisenKalkuliert=dr.GetBoolean("bMitTechnologiePreisenKalkulkuliert");
				// The tier collection is built last so that it sees kalkID, the lot size and the
				// options already loaded.
				kc=new KalkulationCollection(this);
			}
		}

		/// <summary>
		/// Lädt die Kalkulation mit der übergebenen Kalkulations-Nummer.
		/// </summary>
		/// <param name="nummer"></param>
		public Kalkulation(string nummer)
		{
			bearbeiter=User.Current;
			int nr;
			// A number string that does not parse is reported as "not found", just like a number
			// that is missing in the table.
			if (!int.TryParse(nummer,out nr))
				throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die Kalkulation wurde nicht gefunden."));
			using (IDataReaderEx dr=User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM Kalkulation WHERE nummer = "+nr.ToString()))
			{
				if (!dr.Read())
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Die Kalkulation wurde nicht gefunden."));
				if (!dr.IsDBNull("BearbeiterID"))
					bearbeiter=new User(User.Current,dr.GetInt32("BearbeiterID"));
				kalkID=dr.GetInt32("kalkulationsID");
				int techID=dr.GetNullsafeInt("TechnologieID");
				if (DatensatzToolkit.IsValidID(techID))
					aktTech=new Technologie(techID);
				bezeichnung=dr.GetString("aBezeichnung");
				this.nummer=dr.GetInt32("Nummer");
				faktorFremd=dr.GetDecimal("fpFremdFaktor");
				faktorMat=dr.GetDecimal("fpMaterialFaktor");
				faktorPers=dr.GetDecimal("fpPersonalFaktor");
				faktorRess=dr.GetDecimal("fpMaschinenFaktor");
				zuletztKalkuliertAm=dr.GetZephirDate("dateLetzteKalk");
				Status=dr.GetBoolean("bAktuell");
				zuletztInWawiÜbernommen=dr.GetZephirDate("dateZuletztInWawI");
				kostenoptionen=dr.GetInt32("KostenOptionen");
				Staffelnummer=dr.GetString("Staffelnummer");
				druckFlags=dr.GetInt32("xDruckoption");
				int langTextID=dr.GetNullsafeInt("LangTextID");
				if (DatensatzToolkit.IsValidID(langTextID))
					LangText=new WindowsControlLibrary.SpecialControls.MehrsprachenText(langTextID);
				rowLocker=CreateDataRowLocker();
				losgröße=WE.GetWertEinheit(dr,"losgroesse");
				MitTechnologiePreisenKalkuliert=dr.GetBoolean("bMitTechnologiePreisenKalkulkuliert");
				kc=new KalkulationCollection(this);
			}
		}

		/// <summary>
		/// Lädt die Kalkulation mit der übergebenen ID und ordnet ihr die Technologie zu.
		/// </summary>
		/// <param name="tech"></param>
		/// <param name="id"></param>
		public Kalkulation(Technologie tech, int id) : this(id)
		{
			// this(id) may already have loaded the technology from TechnologieID. The passed
			// instance replaces it, even when it is null.
			aktTech=tech;
		}

		/// <summary>
		/// Legt eine neue Kalkulation zur Technologie mit dem übergebenen Bearbeiter an und speichert sie.
		/// </summary>
		/// <param name="tech"></param>
		/// <param name="bearbeiter"></param>
		public Kalkulation(Technologie tech, User bearbeiter)
		{
			aktTech=tech;
			if (tech!=null)
			{
				AusschussNachProduktionsmenge=tech.AusschussNachProduktionsmenge;
				if (tech.Losgröße!=null)
					losgröße=tech.Losgröße;
				else
					losgröße=new WertEinheit(1m,EinheitenTabelle.GetEinheitByID(32));
			}
			else
			{
				AusschussNachProduktionsmenge=this.Einrichtung.AusschussNachProduktionsmenge;
			}
			this.bearbeiter=bearbeiter;
			// isnew makes Save insert the row. Save throws if tech is null, because a calculation
			// must not exist without a technology.
			isnew=true;
			Status=true;
			InitDefaultValues();
			// This passes tech, unlike the other constructors, so the collection can be built from
			// the technology's own data.
			kc=new KalkulationCollection(tech,this);
			Save();
		}

		/// <summary>
		/// Lädt die aktuelle Kalkulation der Technologie. Weitere als aktuell markierte Kalkulationen werden zurückgesetzt.
		/// </summary>
		/// <param name="tech"></param>
		public Kalkulation(Technologie tech)
		{
			aktTech=tech;
			if (tech!=null)
				AusschussNachProduktionsmenge=tech.AusschussNachProduktionsmenge;
			else
				AusschussNachProduktionsmenge=this.Einrichtung.AusschussNachProduktionsmenge;

			// tech must not be null here. The null branch above protects only the scrap flag, and
			// tech.ID throws on this line.
			using (IDataReaderEx dr=User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM Kalkulation WHERE TechnologieID="+tech.ID.ToString()+" AND bAktuell=1"))
			{
				if (!dr.Read())
					throw new ApplicationException(Sprachtools.Translate("Keine gültige Kalkulation gefunden."));
				// A BearbeiterID of 0 or NULL leaves bearbeiter null, unlike the other loaders,
				// which check only for NULL.
				if (dr.GetNullsafeInt("BearbeiterID")!=0)
					bearbeiter=new User(User.Current,dr.GetInt32("BearbeiterID"));
				kalkID=dr.GetInt32("KalkulationsID");
				bezeichnung=dr.GetString("aBezeichnung");
				nummer=dr.GetInt32("Nummer");
				faktorFremd=dr.GetDecimal("fpFremdFaktor");
				faktorMat=dr.GetDecimal("fpMaterialFaktor");
				faktorPers=dr.GetDecimal("fpPersonalFaktor");
				faktorRess=dr.GetDecimal("fpMaschinenFaktor");
				Status=dr.GetBoolean("bAktuell");
				zuletztInWawiÜbernommen=dr.GetZephirDate("dateZuletztInWawI");
				zuletztKalkuliertAm=dr.GetZephirDate("dateletzteKalk");
				losgröße=WE.GetWertEinheit(dr,"losgroesse");
				kostenoptionen=dr.GetInt32("KostenOptionen");
				Staffelnummer=dr.GetString("Staffelnummer");
				druckFlags=dr.GetInt32("xDruckoption");
				kc=new KalkulationCollection(this);
				int langTextID=dr.GetNullsafeInt("LangTextID");
				if (DatensatzToolkit.IsValidID(langTextID))
					LangText=new WindowsControlLibrary.SpecialControls.MehrsprachenText(langTextID);
				MitTechnologiePreisenKalkuliert=dr.GetBoolean("bMitTechnologiePreisenKalkulkuliert");
				// The first row read becomes this object. Every further row that is still flagged
				// as current is reset, so at most one stays current. Which row comes first is
				// decided by the database, because the query has no ORDER BY.
				while (dr.Read())
				{
					User.Current.Datenbankverbindung.nonquery("UPDATE Kalkulation SET bAktuell=0 WHERE KalkulationsID="+dr.GetInt32("KalkulationsID").ToString());
				}
			}
			// The collection built from the reader is replaced here by one built from the
			// technology.
			kc=new KalkulationCollection(tech,this);
		}

		/// <summary>
		/// Gibt den Mehrsprachentext, der der Kalkulation zugeordnet ist an, oder legt einen Neuen fest. Diese Eigenschaft ist null. wenn kein MehrsprachenText zugeordnet ist.
		/// </summary>
		public WindowsControlLibrary.SpecialControls.MehrsprachenText LangText
		{
			get
			{
				return langtext;
			}
			set
			{
				langtext = value;
			}
		}

		/// <summary>
		/// Gibt eine Staffelnummer für die Kalkulation an
		/// </summary>
		public string Staffelnummer
		{
			get
			{
				return staffelnummer;
			}

			set
			{
				staffelnummer = value;
			}
		}

		/// <summary>
		/// Gibt die ArrayList der zur Technologieposition gehörigen Kalkulations- Grundlagen zurück
		/// </summary>
		public ArrayList KalkulationsGrundlagen
		{
			get
			{
				// Loaded lazily on first access and cached afterwards. Base data added in the
				// database later is not seen by this instance.
				if(kalkulationsGrundlagen==null)
				{
					kalkulationsGrundlagen=new ArrayList();

					string sql=@"SELECT kalkAGGrundlagenID FROM kalkAGGrundlagen WHERE kalkulationID = " + ID + " ";
					sql+=@"ORDER BY kalkAGGrundlagenID ASC";
					ZephirDataTable zeTb=new ZephirDataTable(User.Current.Datenbankverbindung, sql);
					while(!zeTb.EOF)
					{
						kalkulationsGrundlagen.Add(new KalkAGGrundlagen(this, zeTb.GetInt32("kalkAGGrundlagenID")));
						zeTb.Next();
					}
				}
				return kalkulationsGrundlagen;
			}
		}


		/// <summary>
		/// Gibt die Losgröße an bzw. legt dieselbe fest.
		/// </summary>
		public WertEinheit Losgröße
		{
			get
			{
				return losgröße;
			}
			set
			{
				losgröße=value;
			}
		}

		/// <summary>
		/// Gibt die Druckoptionen für den Ausdruck des Selbstkostenblattes an bzw. legt selbige fest. Die Einzelwerte sind in der Klasse PPSEinrichtung definiert.
		/// </summary>
		public int DruckFlags
		{
			get
			{
				return druckFlags;
			}
			set
			{
				druckFlags=value;
			}
		}

		/// <summary>
		/// Einstellungen. Wird bei Bedarf instanziiert! Also nicht verwenden,
		/// wenn man fornehmlichselbst etwas im Konstruktor upzudaten hat.
		/// </summary>
		public PPS.Einrichtung.PPSEinrichtung Einrichtung
		{
			get
			{
				if (einrichtung==null)
					einrichtung=	PPS.Einrichtung.PPSEinrichtung.GetEinrichtung();
				return einrichtung;
			}
		}

		/// <summary>
		/// Referenz auf die MengenstaffelnKlasse.
		/// </summary>
		public KalkulationCollection KalkulationCollection
		{
			get
			{
				return kc;
			}
			set
			{
				kc=value;
			}
		}
		/// <summary>
		/// Referenz auf die MengenstaffelnKlasse.
		/// </summary>
		public IKalkulationCollection IKalkulationCollection
		{
			get
			{
				return kc;
			}
		}
		/// <summary>
		/// Gibt eine Referenz auf die Technologie zurück, die zurk Zeit geöffnet ist.
		/// </summary>
		public Technologie AktuelleTechnologie
		{
			get
			{
				return aktTech;
			}
		}

		/// <summary>
		/// Gibt den Bearbeiter der Kalkulaition an, oder legt denselben fest.
		/// </summary>
		public User Bearbeiter
		{
			get
			{
				return bearbeiter;
			}
			set
			{
				bearbeiter = value;
			}
		}

		/// <summary>
		/// Gibt den Fremdleistungsaufschlagsfaktor an bzw. legt diesen fest.
		/// </summary>
		public decimal FaktorFremdleistung
		{
			get
			{
				return faktorFremd;
			}
			set
			{
				faktorFremd = value;
			}
		}

		/// <summary>
		/// Gibt den Ressouren- auf Aufschlagsfaktor an bzw. legt diesen fest.
		/// </summary>
		public decimal FaktorRessourcen
		{
			get
			{
				return faktorRess;
			}
			set
			{
				faktorRess = value;
			}
		}

		/// <summary>
		/// Gibt den Personalaufschlagsfaktor an bzw. legt diesen fest.
		/// </summary>
		public decimal FaktorPersonal
		{
			get
			{
				return faktorPers;
			}
			set
			{
				faktorPers = value;
			}
		}

		/// <summary>
		/// Gibt den Materiaaufschlagsfaktor an bzw. legt diesen fest.
		/// </summary>
		public decimal FaktorMaterial
		{
			get
			{
				return faktorMat;
			}
			set
			{
				faktorMat = value;
			}
		}

		/// <summary>
		/// Gibt an oder legt fest, ob im Selbstkostenblatt der Materialaufwand mit dem Gemeinkostenzuschlag hinterlegt werden soll.
		/// </summary>
		public bool MaterialKosten
		{
			get
			{
				// Each cost flag is one bit in kostenoptionen, and setting it leaves the scheme
				// bits unchanged.
				return (kostenoptionen & MATERIALKOSTEN)==MATERIALKOSTEN;
			}
			set
			{
				if (value==true)
					kostenoptionen|=MATERIALKOSTEN;
				else
					kostenoptionen&=~MATERIALKOSTEN;
			}
		}

		/// <summary>
		/// Gibt an oder legt fest, ob im Selbstkostenblatt der Lohnaufwand mit dem Gemeinkostenzuschlag hinterlegt werden soll.
		/// </summary>
		public bool LohnKosten
		{
			get
			{
				return (kostenoptionen & LOHNKOSTEN)==LOHNKOSTEN;
			}
			set
			{
				if (value==true)
					kostenoptionen|=LOHNKOSTEN;
				else
					kostenoptionen&=~LOHNKOSTEN;

			}
		}

		/// <summary>
		/// Gibt an oder legt fest, ob im Selbstkostenblatt der Fremdleistungsaufwand mit dem Gemeinkostenzuschlag hinterlegt werden soll.
		/// </summary>
		public bool FremdleistungsKosten
		{
			get
			{
				return (kostenoptionen & FREMDLEISTUNGSKOSTEN)==FREMDLEISTUNGSKOSTEN;
			}
			set
			{
				if (value==true)
					kostenoptionen|=FREMDLEISTUNGSKOSTEN;
				else
					kostenoptionen&=~FREMDLEISTUNGSKOSTEN;

			}
		}

		/// <summary>
		/// Gibt an oder legt fest, ob im Selbstkostenblatt der Maschinenaufwand mit dem Gemeinkostenzuschlag hinterlegt werden soll.
		/// </summary>
		public bool MaschinenKosten
		{
			get
			{
				return (kostenoptionen & MASCHINENKOSTEN)==MASCHINENKOSTEN;
			}
			set
			{
				if (value==true)
					kostenoptionen|=MASCHINENKOSTEN;
				else
					kostenoptionen&=~MASCHINENKOSTEN;
			}
		}

		/// <summary>
		/// Gibt die Prüfmöglichkeit an, ob die Technologiepreise für dieKalkulation gültig sind.
		/// </summary>
		public bool MitTechnologiePreisenKalkuliert
		{
			get
			{
				return bMitTechnologiePreisenKalkuliert;
			}
			set
			{
				bMitTechnologiePreisenKalkuliert=value;
			}
		}
		/// <summary>
		/// Liefert die Kalkulationsoption nach dem PPSKalkulattionsschema.
		/// </summary>
		/// <returns>PPSEinrichtungKalkSchema_enum</returns>
		public PPS.Einrichtung.PPSEinrichtungKalkSchema GetPPSKalkulationsSchema()
		{
			// Masking first strips the cost flags and the scrap flag. For example, 0x016F & 0x02E0
			// = 0x0060, which maps to Lagerdurchschnitt. A combination of bits that matches no
			// code, such as 0x0220, gives Unbekannt.
			switch (KALKSCHEMAMASKE & this.kostenoptionen)
			{
				case EKP_MANUELL:
					return PPS.Einrichtung.PPSEinrichtungKalkSchema.EKPManuell;
				case EKP_EINGESTELLT:
					return PPS.Einrichtung.PPSEinrichtungKalkSchema.EKP;
				case FESTER_ERANBIETER:
					return PPS.Einrichtung.PPSEinrichtungKalkSchema.FesterAnbieter;
				case BILLIGSTER_ANBIETER:
					return PPS.Einrichtung.PPSEinrichtungKalkSchema.BilligsterAnbieter;
				case LAGER_DURCHSCHNITT:
					return PPS.Einrichtung.PPSEinrichtungKalkSchema.Lagerdurchschnitt;
				case HAUPT_LIEFERANT:
					return PPS.Einrichtung.PPSEinrichtungKalkSchema.Hauptlieferant;
				case MINIMALE_LIEFERZEIT:
					return PPS.Einrichtung.PPSEinrichtungKalkSchema.MinimaleLieferzeit;
				case EKP_DURCHSCHNITT:
					return PPS.Einrichtung.PPSEinrichtungKalkSchema.EKPDurchschnitt;
				default :
					return PPS.Einrichtung.PPSEinrichtungKalkSchema.Unbekannt;
			}
		}

		/// <summary>
		/// Legt das PPSKalkulationsschema fest.
		/// </summary>
		/// <param name="schema"></param>
		public void SetPPSKalkulationsSchema(PPS.Einrichtung.PPSEinrichtungKalkSchema schema)
		{
			// The old scheme bits must be cleared before the new code is ORed in. Because codes
			// overlap (0x0060 | 0x0080 = 0x00E0), combining them without clearing would produce
			// EKP_MANUELL.
			this.kostenoptionen&=~KALKSCHEMAMASKE;
			int globflags=this.kostenoptionen;
			int flag;
			switch (schema)
			{
				case PPS.Einrichtung.PPSEinrichtungKalkSchema.BilligsterAnbieter:
					flag=BILLIGSTER_ANBIETER;
					break;
				case PPS.Einrichtung.PPSEinrichtungKalkSchema.EKPManuell:
					flag=EKP_MANUELL;
					break;
				case PPS.Einrichtung.PPSEinrichtungKalkSchema.EKP:
					flag=EKP_EINGESTELLT;
					break;
				case PPS.Einrichtung.PPSEinrichtungKalkSchema.FesterAnbieter:
					flag=FESTER_ERANBIETER;
					break;
				case PPS.Einrichtung.PPSEinrichtungKalkSchema.Lagerdurchschnitt:
					flag=LAGER_DURCHSCHNITT;
					break;
				case PPS.Einrichtung.PPSEinrichtungKalkSchema.Hauptlieferant:
					flag=HAUPT_LIEFERANT;
					break;
				case PPS.Einrichtung.PPSEinrichtungKalkSchema.MinimaleLieferzeit:
					flag=MINIMALE_LIEFERZEIT;
					break;
				case PPS.Einrichtung.PPSEinrichtungKalkSchema.EKPDurchschnitt:
					flag=EKP_DURCHSCHNITT;
					break;
				default:
					// An unknown schema leaves no scheme bits set, so GetPPSKalkulationsSchema
					// then returns Unbekannt.
					flag=0;
					break;
			}
			this.kostenoptionen=globflags|flag;
		}

		/// <summary>
		/// Gibt an oder legt fest, ob der Ausschuß auf die gesamte Produktionsmenge angelegt werden soll.
		/// </summary>
		public bool AusschussNachProduktionsmenge
		{
			get
			{
				return (kostenoptionen & AUSSCHUSSNACHPRODMENGE)==AUSSCHUSSNACHPRODMENGE;
			}
			set
			{
				if (value==true)
					kostenoptionen|=AUSSCHUSSNACHPRODMENGE;
				else
					kostenoptionen&=~AUSSCHUSSNACHPRODMENGE;
			}
		}

		/// <summary>
		/// Gibt an, ob die aktuelle Kalkulation zur Technologie gehört oder ob es nur eine annialisierte Kalkulation ist.
		/// </summary>
		public bool Status
		{
			get
			{
				return status;
			}
			set
			{
				status=value;
			}
		}
		/// <summary>
		/// Gibt die ID der geladenen Kalkulation an
		/// </summary>
		public int ID
		{
			get
			{
				return kalkID;
			}
		}
		/// <summary>
		/// Gibt die Kalkulations-Nummer an
		/// </summary>
		public int Nummer
		{
			get
			{
				return nummer;
			}
		}

		/// <summary>
		/// Gibt die Bezeichnung der Kalkulation an.
		/// </summary>
		public string Bezeichnung
		{
			get
			{
				return bezeichnung;
			}
			set
			{
				bezeichnung=value;
			}
		}
		/// <summary>
		/// Gibt an, ob die Kalkulation neu ist.
		/// </summary>
		public bool IsNew
		{
			get
			{
				return isnew;
			}
			set
			{
				isnew=value;
			}
		}
		/// <summary>
		/// Gibt an, ob die Kalkulation modifyziert wurde.
		/// </summary>
		public bool Modified
		{
			get
			{
				return modified;
			}
		}
		/// <summary>
		/// Gibt an, ob der Datensatz im Editmodus ist.
		/// </summary>
		public bool Editiermodus
		{
			get
			{
				// Throws if rowLocker was never created, as with the Kalkulation(bool) or
				// Kalkulation(Technologie, User) constructors.
				return rowLocker.Editiermodus;
			}
		}
		/// <summary>
		/// Gibt an, ob der Datensatz gelöscht wurde.
		/// </summary>
		public bool Deleted
		{
			get
			{
				return deleted;
			}
		}
		/// <summary>
		/// Gibt an, wann der der Kalkulation zugeordnete Kostenvoranschlag das letzte mal in Waower übernommen wurde.
		/// </summary>
		public ZephirDate ZuletztInWawiÜbernommen
		{
			get
			{
				return zuletztInWawiÜbernommen;
			}
		}

		/// <summary>
		/// Gibt die letztmalige Kalkulation an bzw. legt selbige fest.
		/// </summary>
		public ZephirDate ZuletztKalkAm
		{
			get
			{
				return zuletztKalkuliertAm;
			}
			set
			{
				zuletztKalkuliertAm=value;
			}
		}


		WindowsControlLibrary.DataRowLocker CreateDataRowLocker()
		{
			return new WindowsControlLibrary.DataRowLocker(User.Current,"Kalkulation","KalkulationsID",kalkID);
		}
		/// <summary>
		/// Setzt einen UserMode in die Tabelle Kalkulation,falls dies noch nicht vorhanden ist.
		/// </summary>
		/// <returns></returns>
		public bool QueryEditmode()
		{
			if (rowLocker==null) rowLocker=CreateDataRowLocker();
			try
			{
				// Returns false when the lock cannot be taken. It throws only when another user
				// already holds the row, naming that user.
				if (rowLocker.QueryEditmode())
					return true;
				else
					return false;
			}
			catch(WindowsControlLibrary.EditmodeFailedException ex)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Kalkulation kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird.",ex.User.VollName));
			}
		}

		/// <summary>
        /// Verläßt den Editiermodus
        /// </summary>
		public void LeaveEditmode()
		{
			// The null check lets Reject and Delete run on objects that have no locker.
			if (rowLocker!=null) rowLocker.LeaveEditmode();
		}

		/// <summary>
		/// Legt Default-Werte für das Anlegen der techpos fest
		/// </summary>
		private void InitDefaultValues()
		{
			this.FaktorRessourcen = 0.00m;
			this.FaktorPersonal = 0.00m;
			this.FaktorMaterial = 0.00m;
			this.FaktorFremdleistung = 0.00m;
		}

		/// <summary>
		/// Gibt den Materialpreis mit VariantenID und ArbeitsgangsID an
		/// Die Kalkulation muss für den Artikel vorhanden sein
		/// </summary>
		/// <param name="TechposID"></param>
		/// <param name="variantenID"></param>
		/// <returns>Gibt den Materialpreis zurück</returns>
		public decimal GetPreisMaterial(int TechposID, int variantenID)
		{
			// Returns the first matching price only. If there is no row, it returns 0, so a
			// missing price cannot be told apart from a price of zero.
			string sql = "SELECT e.fpek FROM kalkaggrundlagen k " +
				"JOIN kalkmatgrundlagen m ON m.kalkaggrundlagenid = k.kalkaggrundlagenid " +
				"JOIN kalkekp e ON e.kalkmatgrundlagenid = m.kalkmatgrundlagenid " +
				"WHERE k.techposid =" + TechposID + " AND m.variantenid = " + variantenID;

			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				if(dr.Read())
					return dr.GetDecimal("fpek");
			}
			return 0;
		}

		/// <summary>
		/// Gibt den einkaufspreis einer Baugruppe zurück.
		/// Die Kalkulation muss für die Baugruppe vorhanden sein
		/// </summary>
		/// <param name="techposmatzuoid"></param>
		/// <returns></returns>
		public decimal GetPreisBaugruppe(int techposmatzuoid)
		{
			// Returns 0 when there is no matching entry.
			string sql = "select e.fpek from kalkbggrundlagen b join kalkekp e on e.kalkbggundlagenid = b.kalkbggrundlagenid " +
				"where b.techposmatzuordnungid = " + techposmatzuoid;

			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				if(dr.Read())
					return dr.GetDecimal("fpek");
			}
			return 0;
		}
		/// <summary>
		/// Gibt an, ob zu einer Kalkulations-Nummer schon ein Datensatz vorhanden ist.
		/// </summary>
		/// <param name="nummer"></param>
		/// <returns></returns>
		public static bool Exists(int nummer)
		{
			using (IDataReaderEx dr=User.Current.Datenbankverbindung.getResultReaderEx("SELECT KalkulationsID FROM Kalkulation WHERE nummer = "+nummer))
			{
				return dr.Read();
			}
		}

		/// <summary>
		/// Schreibt die Kalkulationsbeträge in den Zuordnungsartikel zur Produktionstechnologie.
		/// </summary>
		public bool KalkulationInWaWi(WaWi.Artikel.Artikelstamm.EnumSpeichertyp enumSpeichertyp)
		{
			try
			{
				if(!status)
				{
					// A calculation that is not current can still be transferred, but only after
					// the user confirms it.
					if(DialogResult.Yes!=
						MessageBox.Show(ZephirBaseForm4.MainWindow,Sprachtools.Translate("Dies ist nicht die 'aktuelle Kalkulation' zur ausgewählten Technologie. Sollen trotzdem die Herstellkosten in den Produktionsartikel übernommen werden?"),Sprachtools.Translate("Kalkulation"),MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1))
						return false;
				}

				System.Collections.Generic.List<Fertigungskosten> l=new System.Collections.Generic.List<Fertigungskosten>();
				// Each unit cost is a tier's total divided by its starting quantity. For example,
				// 500.00 divided by MengeAb 100 gives 5.00 per piece. A tier with MengeAb 0 throws
				// DivideByZeroException, which escapes, because the catch block only handles
				// ApplicationException.
				foreach(KalkMengenStaffel ks in this.kc)
				{
					l.Add(new Fertigungskosten(
						ks.MengeAb.Wert,
						ks.Faktor,
						ks.SelbstkostenMitZuschlag/ks.MengeAb.Wert,
						ks.GesamtKostenMaterialMitZuschlag/ks.MengeAb.Wert,
						ks.GesamtKostenLohnMitZuschlag/ks.MengeAb.Wert,
						ks.GesamtKostenMaschineMitZuschlag/ks.MengeAb.Wert,
						ks.GesamtKostenFremdleistungMitZuschlag/ks.MengeAb.Wert,
						aktTech.BasisArtikel.DefaultVariante.ID,
						ID));
				}
				// This needs aktTech and its base article. The transfer date is stored only after
				// the costs were saved.
				Fertigungskosten.Save(l,aktTech.BasisArtikel.DefaultVariante.ID,enumSpeichertyp);
				SaveDateLastWaWiÜbernahme();
				
				return true;
			}
			catch(ApplicationException)
			{
				throw;
			}
		}
		/// <summary>
		/// Gibt die VariantenID des zugeordneten Artikels zurück
		/// </summary>
		public int VariantenID
		{
			get
			{
				return aktTech.BasisArtikel.DefaultVariante.ID;
			}
		}
		/// <summary>
		/// Setzt die Funktion dieser Kalkulation den Wert 'aktuell' in Abhängigkeit des Werts aktuell
		/// </summary>
		/// <param name="aktuell">Soll diese Kalkulation die aktuelle Kalkulation werden</param>
		public void ChangeActually(bool aktuell)
		{
			if(aktuell==true)
			{	// aktuell setzen
				if(	MessageBox.Show(	ZephirBaseForm4.MainWindow,
					Sprachtools.Translate("Soll diese Kalkulation zur 'aktuellen Kalkulation' formatiert werden?"),
					Sprachtools.S_Frage,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question)==DialogResult.Yes )
				{
					// The status field changes only if the database switch worked.
					// SetAktuelleKalkulation returns false after a rollback, but its result is
					// ignored here.
					SetAktuelleKalkulation(ID,aktTech.ID);
					status = aktuell;
				}
			}
			else
			{	// Aktuell aufheben
				if(	MessageBox.Show(	ZephirBaseForm4.MainWindow,
					Sprachtools.Translate("Soll diese Kalkulation auf 'nicht aktuell' formatiert werden?"),
					Sprachtools.S_Frage,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button1 )==DialogResult.Yes )
				{
					// The dialog lets the user pick another calculation as current. The flag here
					// is cleared only when the user confirms with OK.
					using(SetAktuellDlg setAktuellDlg=new SetAktuellDlg(aktTech,ID))
					{
						if(setAktuellDlg.ShowDialog(ZephirBaseForm4.MainWindow)==DialogResult.OK)
						{
							status=false;
						}
					}
				}
			}
		}
		/// <summary>
		/// Setzt alle Kalkulationen, die mit der übergebenen Technologie übereinstimmen auf nicht aktuell
		/// </summary>
		/// <param name="tech"></param>
		public static void SetKalksNotActual(Technologie tech)
		{
			try
			{
				User.Current.Datenbankverbindung.nonquery("UPDATE kalkulation SET bAktuell=0 WHERE TechnologieID="+
					tech.ID);
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}
		/// <summary>
		/// Tauscht die TechnologieID der Kalkulation gegen die ID der anderen Technologie aus
		/// </summary>
		/// <param name="techIDbefore"></param>
		/// <param name="techIDafter"></param>
		public static void ChangeTechID(int techIDbefore,int techIDafter)
		{
			try
			{
				// Moving the calculations to another technology also clears their current flag, so
				// the target technology gets no second current calculation.
				User.Current.Datenbankverbindung.nonquery("UPDATE kalkulation SET bAktuell=0,TechnologieID="+
					techIDafter+" WHERE TechnologieID="+techIDbefore);
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}
		/// <summary>
		/// Reparieren einer Kalkulation
		/// </summary>
		/// <param name="techID">Technologie-ID</param>
		/// <param name="kalkID">Kalkulations-ID</param>
		public static void RepairKalkulation(int techID,int kalkID)
		{
			try
			{
				// Two separate statements run without a transaction. If the second one fails, the
				// technology is left with no current calculation.
				User.Current.Datenbankverbindung.nonquery("UPDATE kalkulation SET bAktuell=0 WHERE TechnologieID="+
					techID);
				User.Current.Datenbankverbindung.nonquery("UPDATE kalkulation SET bAktuell=1 WHERE KalkulationsID="+
					kalkID);
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

		
		/// <summary>
		/// Setzt aktuelle Kalkulation auf aktuell setzt.Die bestehenden aktuellen Kalkulationen werden zurückgenommen. 
		/// </summary>
		/// <param name="kalkID">Kalk-ID</param>
		/// <param name="techID">Technologie-ID</param>
		/// <returns>wahr, wenn aktueller technID und kalkulations ID passen, sonst falsch</returns>
		public static bool SetAktuelleKalkulation(int kalkID,int techID)
		{
			DB_Connection dbconnect = User.Current.Datenbankverbindung;
			
			// IDs of 0 or less are rejected without touching the database.
			if(kalkID>0)
			{
				try
				{
					// Clearing all flags and then setting one runs inside a single transaction, so
					// the technology always keeps exactly one current calculation.
					dbconnect.BeginTransaction();
					dbconnect.nonquery("UPDATE kalkulation SET bAktuell=0 WHERE TechnologieID="+
						techID);
					dbconnect.nonquery("UPDATE kalkulation SET bAktuell=1 WHERE KalkulationsID="+
						kalkID);
					// The reload and the log entry happen before Commit. If they fail, the switch
					// is rolled back and the method returns false.
					Kalkulation k=new Kalkulation(kalkID);
					History.SaveLogInfo(Sprachtools.Translate("Kalkulation: '{0}' auf aktuell gesetzt.",k.nummer),new Technologie(techID),HistoryTables.Technologie);
					dbconnect.Commit();
					return true;
				}
				catch 
				{
					dbconnect.Rollback();
				}
			}
			return false;
		}
		/// <summary>
		/// Prüft nach, ob noch weitere Kalkulationen zur Technologie vorhanden sind.
		/// </summary>
		/// <param name="techID">Technologie-ID</param>
		/// <returns>Anzahl der weiteren, nicht aktuellen Kalkulationen</returns>
		public static int PrüfenObWeitereKalkVorhanden(int techID)
		{
			// The count includes every row with bAktuell=0, including this calculation itself if
			// it is not current.
			return Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM kalkulation WHERE bAktuell=0 AND TechnologieID="+
				techID));
		}

		/// <summary>
		/// Setzt die Kalkulation auf modifiziert.
		/// </summary>
		public void SetModified()
		{
			modified=true;
		}
		/// <summary>
		/// Verwirft die Änderungen der Kalkulation.
		/// </summary>
		public void Reject()
		{
			// A new calculation has no stored state to fall back on, so rejecting it deletes it.
			if (isnew==true) Delete();
			else
			{
				LeaveEditmode();
                modified=false;
			}
		}
		/// <summary>
		/// Speichert alle Änderungen der Kalkulation.
		/// </summary>
		public void Save()
		{
			// Checked before the transaction starts, so nothing is written for a calculation
			// without a technology.
			if(aktTech==null)
				throw new ApplicationException(Sprachtools.Translate("Es wurde keine Technologie zugewiesen.\nEs darf keine Kalkulation ohne Technologie existieren."));
			DB_Connection dbconnect = User.Current.Datenbankverbindung;

			try
			{
				dbconnect.BeginTransaction();
				ParameterArray pm=new ParameterArray();
				pm.Add(new Parameter("TechnologieID",aktTech.ID));
				pm.Add(new Parameter("aBezeichnung",bezeichnung==null?"":bezeichnung));

				pm.Add(new Parameter("fpPersonalFaktor", FaktorPersonal));
				pm.Add(new Parameter("fpMaterialFaktor", FaktorMaterial));
				pm.Add(new Parameter("fpMaschinenFaktor", FaktorRessourcen));
				pm.Add(new Parameter("fpFremdFaktor", FaktorFremdleistung));
				pm.Add(new Parameter("bAktuell",Status));
				pm.Add(new WertParameter("losgroesse",losgröße));
				pm.Add(new EinheitParameter("losgroesseWE",losgröße));
				pm.Add(new Parameter("xDruckoption",druckFlags));
				pm.Add(new Parameter("KostenOptionen",kostenoptionen));
				pm.Add(new Parameter("Staffelnummer",Staffelnummer));
				pm.Add(new Parameter("bMitTechnologiePreisenKalkulkuliert",MitTechnologiePreisenKalkuliert));
				if (bearbeiter!=null)
					pm.Add(new Parameter("BearbeiterID",bearbeiter.ID));
				if (LangText!=null)
				{
					// A long text that is new needs an ID before LangTextID can point to it.
					if (!DatensatzToolkit.IsValidID(LangText.ID))
						LangText.Save();
					foreach(SprachText st in LangText.Texte)
						st.Save();
					pm.Add(new Parameter("LangTextID",LangText.ID));
				}

				if(isnew==true)
				{
					// The returned ID replaces kalkID before the tiers are saved, so the tiers see
					// the real ID.
					kalkID=dbconnect.InsertValues_ID("kalkulation",pm);
				}
				else
				{
					dbconnect.UpdateValues("kalkulation","KalkulationsID ="+kalkID,pm);
				}
				// MengenStaffelnKlasse speichern und deren aktualisierte ID ermitteln
				foreach(KalkMengenStaffel ks in kc)
					ks.Save();

				dbconnect.Commit();

				// Flags are cleared only after Commit. If saving fails, they keep their old values
				// and the next Save tries the same insert again.
				isnew=false;
				modified=false;
			}
			catch(Exception ex)
			{
				dbconnect.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}


		/// <summary>
		/// Speichert die Kalkulation mit ihren Mengenstaffeln als nicht aktuelle Kalkulation.
		/// </summary>
		public void SaveKalkulationSchema()
		{
			DB_Connection dbconnect = User.Current.Datenbankverbindung;
			
			try
			{
				dbconnect.BeginTransaction();
				// Unlike Save, this writes bAktuell=false and the Nummer. It does not write
				// KostenOptionen, xDruckoption, TechnologieID or the long text. bearbeiter must be
				// set.
				dbconnect.UpdateValues("Kalkulation","KalkulationsID = "+kalkID,
					new Parameter("Nummer",nummer),
					new Parameter("aBezeichnung",bezeichnung),
					new Parameter("fpPersonalFaktor", faktorPers),
					new Parameter("fpMaterialFaktor", faktorMat),
					new Parameter("fpMaschinenFaktor", faktorRess),
					new Parameter("fpFremdFaktor", faktorFremd),
					new Parameter("BearbeiterID",bearbeiter.ID),
					new Parameter("bAktuell",false),
					new WertParameter("losgroesse",losgröße),
					new EinheitParameter("losgroesseWE",losgröße),
					new Parameter("Staffelnummer",Staffelnummer),
					new Parameter("bMitTechnologiePreisenKalkulkuliert",MitTechnologiePreisenKalkuliert));

				if(kc!=null)
				{
					foreach(KalkMengenStaffel ks in kc)
						ks.Save();
				}

				// The lock change is part of the same transaction, so a failure rolls it back
				// together with the row.
				rowLocker.Modify();

				dbconnect.Commit();
				isnew=false;
				modified=false;
			}
			catch(ZephirDuplicateEntryException)
			{
				dbconnect.Rollback();
				throw new ApplicationException( Sprachtools.Translate("Die Kalkulation ist bereits vergeben.\nBitte wählen Sie eine andere aus.") );
			}
			catch(ZephirIllegalOperationException exIO)
			{
				dbconnect.Rollback();
				throw new ApplicationException( exIO.Message );
			}
			catch(Exception ex)
			{
				dbconnect.Rollback();
				throw new ApplicationException( ex.Message );
			}
		}
		/// <summary>
		/// Löscht eine MengenStaffel.
		/// </summary>
		/// <param name="ks"></param>
		public void RemoveStaffel(KalkMengenStaffel ks)
		{
			KalkulationCollection.RemoveStaffel(ks);
		}

		/// <summary>
        /// Prüft vor dem löschen, ob die Kalkulation aktuell ist.
        /// </summary>
		public bool CheckBeforeDelete()
		{
			//Wenn die Kalkulation aktuell ist, dann muss neue Kalkulation aktuell gesetzt werden
			if (aktTech!=null && Status==true)
			{
				// The derived table returns a row only when cnt>0, that is, when another
				// calculation of the same technology is also current. In that case this
				// calculation can simply be removed and no new current one has to be chosen.
				using(IDataReaderEx dr=User.Current.Datenbankverbindung.getResultReaderEx("SELECT cnt FROM (SELECT COUNT(*) AS cnt FROM kalkulation WHERE bAktuell=1 AND technologieid="+aktTech.ID.ToString()+" AND KalkulationsID<>"+ID.ToString()+") AS t WHERE cnt>0"))
				{
					if(dr.Read()) 
					{
						status=false;
						return false;
					}
				}

				// A current calculation that is the only one for its technology cannot be deleted.
				if(PrüfenObWeitereKalkVorhanden(aktTech.ID)<1)
					throw new ApplicationException(Sprachtools.Translate("Die Standardkalkulation kann nicht gelöscht werden."));

				// true means the caller must let the user choose a new current calculation before
				// deleting.
				return true;	//weitere Kalkulation ist vorhanden (setzt neue Kalk auf aktuell)
			}
			return false;
		}
		/// <summary>
		/// Löscht die Kalkulation.
		/// </summary>
		public void Delete()
		{
			// The row is locked before anything is deleted. The finally block always releases the
			// lock, even on failure.
			QueryEditmode();
			try
			{
				if(CheckBeforeDelete()==true) 
				{
					using(SetAktuellDlg setAktuellDlg=new SetAktuellDlg(aktTech,ID))
					{
						if(setAktuellDlg.ShowDialog(ZephirBaseForm4.MainWindow)==DialogResult.OK)
						{
							User.Current.Datenbankverbindung.DeleteRow("kalkulation","KalkulationsID="+kalkID);
							// Settings rows are deleted by a KalkMengenStaffelID that is compared
							// with this calculation's ID.
							User.Current.Datenbankverbindung.DeleteRow("technologiekalkeinstellung","KalkMengenStaffelID="+kalkID);
							deleted=true;
							isnew=false;
							modified=false;
						}
					}
				}
				else
				{
					// If the calculation is still current here, nothing is deleted and the method
					// returns without an error.
					if(status==false)
					{
						User.Current.Datenbankverbindung.DeleteRow("kalkulation","KalkulationsID="+kalkID);
						User.Current.Datenbankverbindung.DeleteRow("technologiekalkeinstellung","KalkMengenStaffelID="+kalkID);
						deleted=true;
						isnew=false;
						modified=false;
					}
				}
				return;
			}
			catch(ApplicationException ex)
			{
				throw ex;
			}
			catch(Exception)
			{
				// Any database error is reported as "in use". The usual cause is rows that still
				// refer to this calculation.
				throw new ApplicationException(Sprachtools.Translate("Die Kalkulation wird verwendet und kann nicht gelöscht werden."));
			}
			finally
			{
				this.LeaveEditmode();
			}
		}
		/// <summary>
		/// Erstellt eine Kopie der übergebenen Kalkulation
		/// </summary>
		/// <param name="aktKalkulation">DIe zu dublizierende Kalkulation</param>
		/// <param name="tech">Gibt die Technologie zur kopierten Kalkulation an.</param>
		/// <returns></returns>
		public Kalkulation Copy(Kalkulation aktKalkulation, Technologie tech)
		{
			// The parameterless constructor reserves a number, inserts the row and locks it. The
			// source's Nummer is not copied.
			Kalkulation neueKalk = new Kalkulation();
			
			neueKalk.bezeichnung = aktKalkulation.bezeichnung;
			neueKalk.bearbeiter = aktKalkulation.bearbeiter;
			neueKalk.faktorFremd = aktKalkulation.faktorFremd;
			neueKalk.faktorMat = aktKalkulation.faktorMat;
			neueKalk.faktorPers = aktKalkulation.faktorPers;
			neueKalk.faktorRess = aktKalkulation.faktorRess;
			neueKalk.kostenoptionen = aktKalkulation.kostenoptionen;
			neueKalk.Staffelnummer = aktKalkulation.Staffelnummer;
			neueKalk.MitTechnologiePreisenKalkuliert = aktKalkulation.MitTechnologiePreisenKalkuliert;
			neueKalk.losgröße = aktKalkulation.losgröße;

			if (aktKalkulation.LangText!=null)
			{
				neueKalk.LangText=new WindowsControlLibrary.SpecialControls.MehrsprachenText(aktKalkulation.LangText);
				neueKalk.LangText.Save();
			}

			neueKalk.KalkulationCollection = new KalkulationCollection(neueKalk);

			// The technology must be set before the tiers are copied and before Save, because Save
			// throws without it.
			neueKalk.aktTech = tech;
			aktKalkulation.KalkCollectionCopy(neueKalk);

			neueKalk.Save();
			neueKalk.SetModified();
			// Marked as new after the save, so Reject deletes the copy instead of keeping it.
			neueKalk.isnew=true;
			return neueKalk;
		}

		/// <summary>
		/// Kopiert die Kalkulation mit Bearbeiter,Faktoren,KostenOptionen,Staffelnummer,Mehrsprachen Text und KalkulationsCollection in die übergebene neue Kalkulation
		/// </summary>
		/// <param name="toKalkulation"></param>
		/// <returns></returns>
		public Kalkulation CopyTo(Kalkulation toKalkulation)
		{
			toKalkulation.bearbeiter = bearbeiter;
			toKalkulation.faktorFremd = faktorFremd;
			toKalkulation.faktorMat = faktorMat;
			toKalkulation.faktorPers = faktorPers;
			toKalkulation.faktorRess = faktorRess;
			toKalkulation.kostenoptionen = kostenoptionen;
			toKalkulation.Staffelnummer = Staffelnummer;
			toKalkulation.MitTechnologiePreisenKalkuliert=MitTechnologiePreisenKalkuliert;

			if (LangText!=null)
			{
				toKalkulation.LangText=new WindowsControlLibrary.SpecialControls.MehrsprachenText(LangText);
				toKalkulation.LangText.Save();
			}

			
			// The target is saved first so its row exists before the tiers are copied into it.
			toKalkulation.Save();

			toKalkulation.KalkulationCollection = new KalkulationCollection(toKalkulation);
			KalkCollectionCopy(toKalkulation);

			toKalkulation.SetModified();

			return toKalkulation;
		}

		/// <summary>
		/// Kopiert den Kalkulation die KalkulationsCollection in die übergebene neue Kalkulation
		/// </summary>
		/// <param name="toKalkulation"></param>
		/// <returns></returns>
		public void KalkCollectionCopy(Kalkulation toKalkulation)
		{
			if (this.KalkulationCollection == null) return;
			// The target is kept in a field because the callback on the worker thread receives
			// only the progress dialog.
			toKalkulationTemp = toKalkulation;

			using(TimeProgressDialog tp = new TimeProgressDialog(false,true,true))
			{
				// The copy runs on a pool thread while ShowProgressDialog blocks this thread. The
				// worker closes the dialog in its finally block, which ends the wait.
				copyFehler = null;
				System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(this.CopyKalkCollection),tp);
				tp.ShowProgressDialog();
				// Reloaded after the dialog has closed, so the target lists the tiers the worker
				// saved.
				toKalkulation.KalkulationCollection = new KalkulationCollection(toKalkulation);
				if (copyFehler != null)
					throw new ApplicationException(copyFehler.Message);
			}

		}

		Kalkulation toKalkulationTemp;
		Exception copyFehler;
		private void CopyKalkCollection(object obj)
		{
			TimeProgressDialog tp = obj as TimeProgressDialog;
			if (tp == null) return;

			tp.SetDescription(Sprachtools.Translate("Kalkulationsmengenstaffeln werden kopiert."));
			try
			{
				//Für alle MengenStaffeln
				tp.SetRange(0,this.KalkulationCollection.Count);

				foreach(KalkMengenStaffel ks in this.KalkulationCollection)
				{
					bool vorhanden=false;
					
					// Tiers whose starting quantity already exists in the target are skipped, so
					// copying into a calculation that already has tiers does not create
					// duplicates.
					foreach(KalkMengenStaffel kst in this.toKalkulationTemp.KalkulationCollection)
					{
						if (kst.MengeAb.IsIdentical(ks.MengeAb))
							vorhanden=true;
					}

					if (!vorhanden)
					{
						tp.SetDetailDescription(Sprachtools.Translate("Kopieren der Staffel {0}",ks.MengeAb.ToString()));
						KalkMengenStaffel neueKS = new KalkMengenStaffel(toKalkulationTemp.KalkulationCollection, toKalkulationTemp);
						neueKS.Selbstkosten = ks.Selbstkosten;
						neueKS.SelbstkostenMitZuschlag = ks.SelbstkostenMitZuschlag;
						// The quantity is copied as a plain value but takes the target's lot size
						// unit. The unit of the source tier is dropped.
						neueKS.MengeAb=new WertEinheit(ks.MengeAb.Wert,toKalkulationTemp.losgröße.AktEinheit);
						neueKS.Faktor = ks.Faktor;
						neueKS.Save();
						tp.Increment(1);
					}
				}

			}
			catch (Exception ex)
			{
				// The error is kept and rethrown on the calling thread after the dialog closes.
				copyFehler = ex;
			}
			finally
			{
				tp.CloseProgressDialog();
			}
		}

		/// <summary>
		/// Erzeugt von der Kalkulationsvorgabe eine Kopie mit einer aktuell anstehenden Nummer und übernimmt die Mengenstaffel der Vorgabenkalkulation.
		/// </summary>
		/// <param name="vorgabe">Kalkulationsvorgabe: Ursprungsmaterial</param>
		/// <returns></returns>
		public Kalkulation NewKalkNachVorgabe(Kalkulation vorgabe, Kalkulation aktKalk)
		{
			try
			{
				User.Current.Datenbankverbindung.BeginTransaction();
				// Kalkulation nicht aktuell setzen
				Kalkulation.SetKalksNotActual(aktKalk.AktuelleTechnologie);

				// Copy is called on the template and passed the template, so the copy is made from
				// the template itself and not from aktKalk.
				Kalkulation neueKalk = vorgabe.Copy(vorgabe,aktKalk.AktuelleTechnologie);
				User.Current.Datenbankverbindung.Commit();
				
				return neueKalk;
			}
			catch(ApplicationException ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw ex;
			}
			catch(Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw ex;
			}
		}

		/// <summary>
		/// Prüfen der Technologiepositionen mit Fremdleistungspreislisteneinträgen überprüfen.
		/// </summary>
		public bool CheckPositionZumKalkulieren()
		{
			if(aktTech == null) return false;

			foreach (PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition tp in aktTech.Positioncollection)
			{
				if(!CheckArbeitsgang(tp))
					return false;
			}
			return true;
		}

		private bool CheckArbeitsgang(PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition techPos)
		{
			if(techPos.Arbeitsgang == null)
				throw new ApplicationException(Sprachtools.Translate("Der Arbeitsgang in der Technologieposition {0} ist nicht initialisiert.",techPos.PositionsNummer));
			//leistungsart
			if(techPos.CanFremdleistung == true)
			{
				if (techPos.FLTechPos == null)
				{
					MessageBox.Show(ZephirBaseForm4.MainWindow,Sprachtools.Translate("Der Technologieposition '{0}' (Position: {1}) wurde keine Fremdleistungszuordnung zugewiesen.",techPos.PositionsNummer,techPos.PositionsString));
					return false;
				}
				else
				{
					// Only a positive variant ID refers to an article that is then checked for a
					// lock.
					if(techPos.FLTechPos.VariantenID > 0)
					{
						Artikel art = Artikel.Load(techPos.FLTechPos.VariantenID);
						if(art.BasisArtikel.ArtikelSperre)
							if(MessageBox.Show(ZephirBaseForm4.MainWindow,Sprachtools.Translate("Der Fremdartikel '{0}' des Arbeitsgangs '{1}' ist gesperrt.\n\rMöchten Sie trotzdem die Kalkulation fortsetzen.",art.Nummer +"-"+art.Bezeichnung, techPos.Arbeitsgang.Nummer +"-"+techPos.Arbeitsgang.Bezeichnung),Sprachtools.S_Frage,MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.No)
								return false;
					}
					RabattCollection rc = RabattCollection.TechnologiePositionStaffelpreise(techPos.PosID, false);
					// Having no supplier tiers at all does not block the calculation if the user
					// agrees to go on. A position that is accepted ends the check for this
					// position.
					if(rc.Rabatte.Length==0 )
					{
						return (MessageBox.Show(ZephirBaseForm4.MainWindow,
							Sprachtools.Translate("Der Technologieposition '{0}' des Arbeitsgangs {1} (Position: {2}) wurde keine Anbieterstaffel hinterlegt.", techPos.PositionsNummer,techPos.Arbeitsgang.Bezeichnung, techPos.PositionsString) + "\r\n" +
							Sprachtools.Translate("Möchten Sie trotzdem kalkulieren?")
							,Sprachtools.S_Hinweis,MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1)==DialogResult.Yes);
					}
					else
					{
						foreach(Rabatt r in rc.Rabatte)
						{
							// One valid entry is enough. If no entry is valid, the message below
							// appears and the check fails.
							if(r.IsGültig()) return true;
						}
					}
					MessageBox.Show(ZephirBaseForm4.MainWindow,Sprachtools.Translate("Keiner der Anbietereinträge der Fremdleistungszuordnung des Arbeitsgangs {0} (Position: {1}) besitzt einen gültigen Gültigkeitsbereich.",techPos.Arbeitsgang.Bezeichnung,techPos.PositionsString));
					return false;
				}
			}
			else
			{
				if(techPos.CanEigenleistung == true)
				{
					return true;
				}
				throw new ApplicationException(Sprachtools.Translate("Der Arbeitsgang {0} (Position: {1}) besitzt keine gültige Fertigungsart (Eigenleistung Fremdleistung).",techPos.Arbeitsgang.Bezeichnung,techPos.PositionsString));
			}

		}

		/// <summary>
		/// Speichert das Datum der letzten Kalkulation in die Datenbank
		/// </summary>
		public void SaveDateLastKalk()
		{
			try
			{
				User.Current.Datenbankverbindung.BeginTransaction();
				// The time is taken from the database server, so the stored value does not depend
				// on the client's clock.
				zuletztKalkuliertAm = new ZephirDate(User.Current.Datenbankverbindung.GetDateTime());
				User.Current.Datenbankverbindung.UpdateValues("Kalkulation","KalkulationsID = "+ID,
					new Parameter("dateLetzteKalk",zuletztKalkuliertAm));
				User.Current.Datenbankverbindung.Commit();
			}
			catch(Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Speichert das Datum der letzten Kalkulationsübernahme in Waawi in die Datenbanknk
		/// </summary>
		public void SaveDateLastWaWiÜbernahme()
		{
			try
			{
				User.Current.Datenbankverbindung.BeginTransaction();
				zuletztInWawiÜbernommen = new ZephirDate(User.Current.Datenbankverbindung.GetDateTime());
				User.Current.Datenbankverbindung.UpdateValues("Kalkulation","KalkulationsID = "+ID,
					new Parameter("dateZuletztInWaWi",zuletztInWawiÜbernommen));
				User.Current.Datenbankverbindung.Commit();
			}
			catch(Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}
	}
}
