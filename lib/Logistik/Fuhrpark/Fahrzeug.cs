using DatabaseLibrary;
using DatabaseLibrary.Dal;
using Fenvito.Dal.Schema;
using Logistik.Tools;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;

namespace Logistik.Fuhrpark
{
	/// <summary>
	/// Ein Fahrzeug des Fuhrparks (Tabelle fahrzeug) mit Halteranschrift und Bild (Spalte BlobBild derselben Zeile).
	/// Personal und Fremdpersonal: -1 = keins (in der Tabelle NULL).
	/// </summary>
	public class Fahrzeug : ZephirLockableDatenklasse
	{
		/// <summary>Das Bild in der Spalte BlobBild der Fahrzeugzeile.</summary>
		public class FahrzeugImage : FenvitoImage
		{
			public FahrzeugImage(int FahrzeugID) : base("fahrzeug", "FahrzeugID", FahrzeugID)
			{
			}
		}

		private FahrzeugTable table = Tables.Fahrzeug;

		private string fahrzeugnr = "";
		private string marke = "";
		private string typ = "";
		private string kennzeichen = "";
		private string halterName = "";
		private string versicherungsnehmer = "";
		private string kfzBriefnummer = "";
		private string fahrgestellnummer = "";
		private string motornummer = "";
		private string reifengrösse = "";
		private string doctext = "";
		private decimal anfangsKm;
		private decimal listenpreis;
		private decimal anschaffungspreis;
		private decimal ust;
		private decimal ustVorabzug;
		private int stdNutzung;
		private int kategorieID;
		private int personalid = -1;
		private int fremdid = -1;
		private int lieferantenid;
		private int versichererid;
		private int anlagegutid;
		private int hubraumCcm;
		private int leistungPs;
		private int dauerAfA;
		private int kraftstoff;
		private bool isLeasing;
		private bool archiviert;
		private ZephirDate beginnAfA;
		private Anschrift anschriftHalter;
		private FahrzeugImage image;

		public Fahrzeug(User User) : base()
		{
			anschriftHalter = new Anschrift(User);
			image = new FahrzeugImage(0);
			ust = FBToolkit.StdUST;
		}

		public Fahrzeug(User User, int ID) : base(ID)
		{
		}

		public string Fahrzeugnr { get { return fahrzeugnr; } set { fahrzeugnr = value; } }
		public string Marke { get { return marke; } set { marke = value; } }
		public string Typ { get { return typ; } set { typ = value; } }
		public string Kennzeichen { get { return kennzeichen; } set { kennzeichen = value; } }
		public string HalterName { get { return halterName; } set { halterName = value; } }
		public string Versicherungsnehmer { get { return versicherungsnehmer; } set { versicherungsnehmer = value; } }
		public string KfzBriefnummer { get { return kfzBriefnummer; } set { kfzBriefnummer = value; } }
		public string Fahrgestellnummer { get { return fahrgestellnummer; } set { fahrgestellnummer = value; } }
		public string Motornummer { get { return motornummer; } set { motornummer = value; } }
		public string Reifengrösse { get { return reifengrösse; } set { reifengrösse = value; } }
		public string Doctext { get { return doctext; } set { doctext = value; } }
		public decimal AnfangsKm { get { return anfangsKm; } set { anfangsKm = value; } }
		public decimal Listenpreis { get { return listenpreis; } set { listenpreis = value; } }
		public decimal Anschaffungspreis { get { return anschaffungspreis; } set { anschaffungspreis = value; } }
		public decimal UST { get { return ust; } set { ust = value; } }
		public decimal USTVorabzug { get { return ustVorabzug; } set { ustVorabzug = value; } }
		public int StdNutzung { get { return stdNutzung; } set { stdNutzung = value; } }
		public int KategorieID { get { return kategorieID; } set { kategorieID = value; } }
		public int Personalid { get { return personalid; } set { personalid = value; } }
		public int Fremdid { get { return fremdid; } set { fremdid = value; } }
		// keiner (NULL, 0, ein neues Fahrzeug) ist -1, wie der LieferantenPicker "keiner" nimmt
		public int Lieferantenid { get { return lieferantenid > 0 ? lieferantenid : -1; } set { lieferantenid = value; } }
		public int Versichererid { get { return versichererid > 0 ? versichererid : -1; } set { versichererid = value; } }
		public int Anlagegutid { get { return anlagegutid; } set { anlagegutid = value; } }
		public int HubraumCcm { get { return hubraumCcm; } set { hubraumCcm = value; } }
		public int LeistungPs { get { return leistungPs; } set { leistungPs = value; } }
		public int DauerAfA { get { return dauerAfA; } set { dauerAfA = value; } }
		public int Kraftstoff { get { return kraftstoff; } set { kraftstoff = value; } }
		public bool IsLeasing { get { return isLeasing; } set { isLeasing = value; } }
		public bool Archiviert { get { return archiviert; } set { archiviert = value; } }
		public ZephirDate BeginnAfA { get { return beginnAfA; } set { beginnAfA = value; } }
		public Anschrift AnschriftHalter { get { return anschriftHalter; } }
		public FahrzeugImage Image { get { return image; } }

		/// <summary>Ob das Dokumenten-Control beim nächsten Speichern umgestellt werden muss (neues Fahrzeug mit Dokumenten).</summary>
		public bool Doccontrolländern { get; set; }

		/// <summary>Die vorläufige Dokumentennummer eines noch nicht gespeicherten Fahrzeugs.</summary>
		public string TempID { get; set; }

		/// <summary>Der Kilometerstand nach der letzten nicht stornierten Fahrt.</summary>
		public decimal KmStandAkt => FBToolkit.GetAktuellenKmStand(ID);

		public string Währung => FBToolkit.GetWährung();

		protected override void CreateEntityParameter(EntityParams Parms)
		{
			Parms.Tabelle = Tables.Fahrzeug;
			Parms.EntityBezeichnung = "Fahrzeug";
			Parms.EntityGeschlecht = Geschlecht.Neutrum;
		}

		protected override Parameter[] GetSaveFields()
		{
			return new Parameter[] {
				new Parameter(table.FahrzeugNr, fahrzeugnr),
				new Parameter(table.aMarke, marke),
				new Parameter(table.aTyp, typ),
				new Parameter(table.aKennzeichen, kennzeichen),
				new Parameter(table.aHalterName, halterName),
				new Parameter(table.aVersicherungsnehmer, versicherungsnehmer),
				new Parameter(table.aKFZBriefnummer, kfzBriefnummer),
				new Parameter(table.aFahrgestellnummer, fahrgestellnummer),
				new Parameter(table.aMotornummer, motornummer),
				new Parameter(table.aReifengroesse, reifengrösse),
				new Parameter(table.aDocText, doctext),
				new Parameter(table.fpAnfangsKm, anfangsKm),
				new Parameter(table.fpListenpreis, listenpreis),
				new Parameter(table.fpAnschaffungspreis, anschaffungspreis),
				new Parameter(table.fpUST, ust),
				new Parameter(table.fpUSTVorabzug, ustVorabzug),
				new Parameter(table.StdNutzung, stdNutzung),
				new Parameter(table.KategorieID, DB_Connection.NullsafeInt(kategorieID)),
				new Parameter(table.PersID, DB_Connection.NullsafeInt(personalid)),
				new Parameter(table.LeihArbID, DB_Connection.NullsafeInt(fremdid)),
				new Parameter(table.KundenID, DB_Connection.NullsafeInt(lieferantenid)),
				new Parameter(table.VersichererID, DB_Connection.NullsafeInt(versichererid)),
				new Parameter(table.AnlagegutID, DB_Connection.NullsafeInt(anlagegutid)),
				new Parameter(table.HubraumCcm, hubraumCcm),
				new Parameter(table.LeistungPs, leistungPs),
				new Parameter(table.DauerAfA, dauerAfA),
				new Parameter(table.eKraftstoff, kraftstoff),
				new Parameter(table.bIsLeasing, isLeasing),
				new Parameter("bArchiviert", archiviert),
				new Parameter(table.dateBeginnAfA, beginnAfA)
			};
		}

		protected override void LoadFields(IDataReaderEx RD)
		{
			fahrzeugnr = RD.GetString(table.FahrzeugNr.ColumnName);
			marke = RD.GetString(table.aMarke.ColumnName);
			typ = RD.GetString(table.aTyp.ColumnName);
			kennzeichen = RD.GetString(table.aKennzeichen.ColumnName);
			halterName = RD.GetString(table.aHalterName.ColumnName);
			versicherungsnehmer = RD.GetString(table.aVersicherungsnehmer.ColumnName);
			kfzBriefnummer = RD.GetString(table.aKFZBriefnummer.ColumnName);
			fahrgestellnummer = RD.GetString(table.aFahrgestellnummer.ColumnName);
			motornummer = RD.GetString(table.aMotornummer.ColumnName);
			reifengrösse = RD.GetString(table.aReifengroesse.ColumnName);
			doctext = RD.GetString(table.aDocText.ColumnName);
			anfangsKm = RD.GetDecimal(table.fpAnfangsKm.ColumnName);
			listenpreis = RD.GetDecimal(table.fpListenpreis.ColumnName);
			anschaffungspreis = RD.GetDecimal(table.fpAnschaffungspreis.ColumnName);
			ust = RD.GetDecimal(table.fpUST.ColumnName);
			ustVorabzug = RD.GetDecimal(table.fpUSTVorabzug.ColumnName);
			stdNutzung = RD.GetInt32(table.StdNutzung.ColumnName);
			kategorieID = RD.GetNullsafeInt(table.KategorieID.ColumnName, 0);
			personalid = RD.GetNullsafeInt(table.PersID.ColumnName, -1);
			fremdid = RD.GetNullsafeInt(table.LeihArbID.ColumnName, -1);
			lieferantenid = RD.GetNullsafeInt(table.KundenID.ColumnName, 0);
			versichererid = RD.GetNullsafeInt(table.VersichererID.ColumnName, 0);
			anlagegutid = RD.GetNullsafeInt(table.AnlagegutID.ColumnName, 0);
			hubraumCcm = RD.GetInt32(table.HubraumCcm.ColumnName);
			leistungPs = RD.GetInt32(table.LeistungPs.ColumnName);
			dauerAfA = RD.GetInt32(table.DauerAfA.ColumnName);
			kraftstoff = RD.GetInt32(table.eKraftstoff.ColumnName);
			isLeasing = RD.GetBoolean(table.bIsLeasing.ColumnName);
			archiviert = RD.GetBoolean("bArchiviert");
			beginnAfA = RD.GetZephirDate(table.dateBeginnAfA.ColumnName);
			int halterAnschriftID = RD.GetNullsafeInt(table.HalterAnschriftID.ColumnName, 0);
			anschriftHalter = halterAnschriftID > 0 ? new Anschrift(halterAnschriftID) : new Anschrift();
			image = new FahrzeugImage(ID);
		}

		/// <summary>
		/// Schreibt Halteranschrift und Bild nach der Fahrzeugzeile (deren ID sie brauchen).
		/// </summary>
		protected override void SaveAdditionalData()
		{
			anschriftHalter.Save();
			Db.UpdateValues(table.TableName, table.FahrzeugID.ColumnName + "=" + ID,
				new Parameter(table.HalterAnschriftID, anschriftHalter.AnschriftID));
			if (image.Modified)
			{
				FahrzeugImage neu = new FahrzeugImage(ID);
				neu.ImageData = image.ImageDataReadNoDB;
				neu.Save();
				image = neu;
			}
		}
	}
}
