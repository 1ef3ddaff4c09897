/*
 * Maps a set of database tables onto sealed Table subclasses, one class per table, so queries can
 * name tables and columns through typed fields instead of raw strings. Each constructor passes a
 * fixed table name and the caller's alias to the Table base, then creates one TableColumn per
 * column, handing it the instance itself and the column's literal name. Most constructors then set
 * primaryKey on one column and set autoInc; a few set only primaryKey and some set neither. All
 * fields are readonly, so an instance's set of column objects is fixed once its constructor
 * returns.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// Binds the "sendung" table; here every field name matches its column string exactly, which is
	/// not true of several classes further down.
	/// </summary>
	public sealed class SendungTable : Table
	{
		/// <summary>
		/// Fields are public readonly: callers can read the column objects but never replace them,
		/// and a field declared here but not created in the constructor stays null for good.
		/// </summary>
		public readonly TableColumn SendungID;

		public readonly TableColumn SendeNummer;

		public readonly TableColumn aBemerkung;

		public readonly TableColumn dateErstelltAm;

		public readonly TableColumn dateUebergebenAm;

		public readonly TableColumn TransportdienstID;

		public readonly TableColumn BearbeiterID;

		public readonly TableColumn bVersendet;

		public readonly TableColumn bImportiert;

		public readonly TableColumn VersionHash;

		/// <summary>
		/// The table name is fixed per class while the alias comes from the caller, so two
		/// instances built with different aliases describe the same table with the same column
		/// strings under two names.
		/// </summary>
		public SendungTable(string alias)
			: base("sendung", alias)
		{
			SendungID = new TableColumn(this, "SendungID");
			// primaryKey must be assigned after the column it refers to is created; moving this
			// line above the previous one would store null instead of the column.
			primaryKey = SendungID;
			// autoInc and primaryKey are inherited members of Table set once per instance here;
			// each class decides for itself whether to set them.
			autoInc = true;
			SendeNummer = new TableColumn(this, "SendeNummer");
			aBemerkung = new TableColumn(this, "aBemerkung");
			dateErstelltAm = new TableColumn(this, "dateErstelltAm");
			dateUebergebenAm = new TableColumn(this, "dateUebergebenAm");
			TransportdienstID = new TableColumn(this, "TransportdienstID");
			BearbeiterID = new TableColumn(this, "BearbeiterID");
			bVersendet = new TableColumn(this, "bVersendet");
			bImportiert = new TableColumn(this, "bImportiert");
			VersionHash = new TableColumn(this, "VersionHash");
		}
	}

	/// <summary>
	/// Field names here start with an upper-case letter while the strings are lower case, as with
	/// field Sendung3id and column "sendung3id"; only the string reaches TableColumn, so renaming a
	/// field leaves the column name unchanged.
	/// </summary>
	public sealed class Sendung3Table : Table
	{
		public readonly TableColumn Sendung3id;

		public readonly TableColumn Verladungid;

		public readonly TableColumn Slbnummerpostfix;

		public readonly TableColumn Abeschreibung;

		public readonly TableColumn Afrachtfnr;

		public readonly TableColumn Dtuebergabe;

		public readonly TableColumn Efrankschl;

		public readonly TableColumn Bdfueschl;

		public readonly TableColumn Etranspmschl;

		public readonly TableColumn Dteintreffsoll;

		public readonly TableColumn Dtgeaendert;

		public readonly TableColumn Position;

		public readonly TableColumn Atransportmittel;

		public readonly TableColumn Barchiv;

		public readonly TableColumn Kundeid;

		public readonly TableColumn VersenderadresseID;

		public Sendung3Table(string alias)
			: base("sendung3", alias)
		{
			Sendung3id = new TableColumn(this, "sendung3id");
			// Same order as in SendungTable: create the key column first, then point primaryKey at
			// it, then set autoInc.
			primaryKey = Sendung3id;
			autoInc = true;
			Verladungid = new TableColumn(this, "verladungid");
			Slbnummerpostfix = new TableColumn(this, "slbnummerpostfix");
			Abeschreibung = new TableColumn(this, "abeschreibung");
			Afrachtfnr = new TableColumn(this, "afrachtfnr");
			Dtuebergabe = new TableColumn(this, "dtuebergabe");
			Efrankschl = new TableColumn(this, "efrankschl");
			Bdfueschl = new TableColumn(this, "bdfueschl");
			Etranspmschl = new TableColumn(this, "etranspmschl");
			Dteintreffsoll = new TableColumn(this, "dteintreffsoll");
			Dtgeaendert = new TableColumn(this, "dtgeaendert");
			Position = new TableColumn(this, "position");
			Atransportmittel = new TableColumn(this, "atransportmittel");
			Barchiv = new TableColumn(this, "barchiv");
			Kundeid = new TableColumn(this, "kundeid");
			// VersenderadresseID keeps its mixed-case string, unlike every other column string of
			// this table.
			VersenderadresseID = new TableColumn(this, "VersenderadresseID");
		}
	}

	/// <summary>
	/// Binds "sendung3ls" with its own auto-increment key; the other columns are plain columns with
	/// no key role.
	/// </summary>
	public sealed class Sendung3lsTable : Table
	{
		public readonly TableColumn Sendung3lsid;

		public readonly TableColumn Sendung3id;

		public readonly TableColumn Alsnummer;

		public readonly TableColumn Avdacode;

		public readonly TableColumn Alagerkunde;

		public readonly TableColumn Azeichenkunde;

		public readonly TableColumn aLandname;

		public readonly TableColumn aPostfach;

		public readonly TableColumn aStrasse;

		public readonly TableColumn aPLZ;

		public readonly TableColumn aOrt;

		public readonly TableColumn Versandart;

		public readonly TableColumn Azusatz;

		public readonly TableColumn Egedruckt;

		public Sendung3lsTable(string alias)
			: base("sendung3ls", alias)
		{
			Sendung3lsid = new TableColumn(this, "sendung3lsid");
			primaryKey = Sendung3lsid;
			autoInc = true;
			// "sendung3id" is the same string used for the primary key of Sendung3Table, but in
			// this table it is an ordinary column and is not assigned to primaryKey.
			Sendung3id = new TableColumn(this, "sendung3id");
			Alsnummer = new TableColumn(this, "alsnummer");
			Avdacode = new TableColumn(this, "avdacode");
			Alagerkunde = new TableColumn(this, "alagerkunde");
			Azeichenkunde = new TableColumn(this, "azeichenkunde");
			// The a-prefixed address columns keep mixed-case strings such as "aLandname", while
			// the remaining strings of this table are all lower case.
			aLandname = new TableColumn(this, "aLandname");
			aPostfach = new TableColumn(this, "aPostfach");
			aStrasse = new TableColumn(this, "aStrasse");
			aPLZ = new TableColumn(this, "aPLZ");
			aOrt = new TableColumn(this, "aOrt");
			Versandart = new TableColumn(this, "versandart");
			Azusatz = new TableColumn(this, "azusatz");
			Egedruckt = new TableColumn(this, "egedruckt");
		}
	}

	/// <summary>
	/// Binds "sendung3position", the widest table in this file, with the usual auto-increment key
	/// on its first column.
	/// </summary>
	public sealed class Sendung3positionTable : Table
	{
		public readonly TableColumn Sendung3positionid;

		public readonly TableColumn Sendung3id;

		public readonly TableColumn Parentid;

		public readonly TableColumn Variantenid;

		public readonly TableColumn Sendung3lsid;

		public readonly TableColumn Einkaufartikelpositionenid;

		public readonly TableColumn Fpmenge;

		public readonly TableColumn Fpmengeinsendung;

		public readonly TableColumn Vdaschl;

		public readonly TableColumn Etyp;

		public readonly TableColumn Position;

		public readonly TableColumn Avolleposition;

		public readonly TableColumn Aartikelnummer;

		public readonly TableColumn Aartikelnummer2;

		public readonly TableColumn Abez1;

		public readonly TableColumn Abez2;

		public readonly TableColumn Asachnummerbackup;

		public readonly TableColumn aBestellnummer;

		public readonly TableColumn Aaenderung;

		public readonly TableColumn PsnVon;

		public readonly TableColumn PsnBis;

		public readonly TableColumn Barchiv;

		public readonly TableColumn Lagerplatzid;

		public readonly TableColumn Elabelkennung;

		public readonly TableColumn Fpmasse;

		public readonly TableColumn Datehaltbar;

		public readonly TableColumn Akommentar;

		public Sendung3positionTable(string alias)
			: base("sendung3position", alias)
		{
			Sendung3positionid = new TableColumn(this, "sendung3positionid");
			primaryKey = Sendung3positionid;
			autoInc = true;
			// "sendung3id" and, two lines below, "sendung3lsid" reuse the key column strings of
			// Sendung3Table and Sendung3lsTable; here both are ordinary columns.
			Sendung3id = new TableColumn(this, "sendung3id");
			Parentid = new TableColumn(this, "parentid");
			Variantenid = new TableColumn(this, "variantenid");
			Sendung3lsid = new TableColumn(this, "sendung3lsid");
			Einkaufartikelpositionenid = new TableColumn(this, "einkaufartikelpositionenid");
			Fpmenge = new TableColumn(this, "fpmenge");
			Fpmengeinsendung = new TableColumn(this, "fpmengeinsendung");
			Vdaschl = new TableColumn(this, "vdaschl");
			Etyp = new TableColumn(this, "etyp");
			Position = new TableColumn(this, "position");
			Avolleposition = new TableColumn(this, "avolleposition");
			Aartikelnummer = new TableColumn(this, "aartikelnummer");
			Aartikelnummer2 = new TableColumn(this, "aartikelnummer2");
			Abez1 = new TableColumn(this, "abez1");
			Abez2 = new TableColumn(this, "abez2");
			Asachnummerbackup = new TableColumn(this, "asachnummerbackup");
			aBestellnummer = new TableColumn(this, "aBestellnummer");
			Aaenderung = new TableColumn(this, "aaenderung");
			// The strings "psnVon" and "psnBis" begin lower case while their fields begin upper
			// case; code building SQL gets the string, not the field name.
			PsnVon = new TableColumn(this, "psnVon");
			PsnBis = new TableColumn(this, "psnBis");
			Barchiv = new TableColumn(this, "barchiv");
			Lagerplatzid = new TableColumn(this, "lagerplatzid");
			Elabelkennung = new TableColumn(this, "elabelkennung");
			Fpmasse = new TableColumn(this, "fpmasse");
			Datehaltbar = new TableColumn(this, "datehaltbar");
			Akommentar = new TableColumn(this, "akommentar");
		}
	}

	/// <summary>
	/// Declares no primaryKey and no autoInc, so those inherited members keep whatever values Table
	/// gives them for this table.
	/// </summary>
	public sealed class Sendung3position2nummerTable : Table
	{
		public readonly TableColumn Sendung3positionid;

		public readonly TableColumn Azeichnungsnummer;

		public readonly TableColumn Achargennummer;

		public readonly TableColumn Aseriennummer;

		public readonly TableColumn Aversionsnummer;

		public readonly TableColumn Fpmenge;

		public Sendung3position2nummerTable(string alias)
			: base("sendung3position2nummer", alias)
		{
			// "sendung3positionid" is the primary key string of Sendung3positionTable; in this
			// table it is only a plain column.
			Sendung3positionid = new TableColumn(this, "sendung3positionid");
			Azeichnungsnummer = new TableColumn(this, "azeichnungsnummer");
			Achargennummer = new TableColumn(this, "achargennummer");
			Aseriennummer = new TableColumn(this, "aseriennummer");
			Aversionsnummer = new TableColumn(this, "aversionsnummer");
			Fpmenge = new TableColumn(this, "fpmenge");
		}
	}

	/// <summary>
	/// Holds just two columns and, like Sendung3position2nummerTable, sets neither primaryKey nor
	/// autoInc.
	/// </summary>
	public sealed class SendunghistoryzuordnungTable : Table
	{
		public readonly TableColumn HistoryID;

		public readonly TableColumn SendungID;

		public SendunghistoryzuordnungTable(string alias)
			: base("sendunghistoryzuordnung", alias)
		{
			// The strings "HistoryID" and "SendungID" match those of the same-named fields in
			// other classes of this file, such as SendungTable's key.
			HistoryID = new TableColumn(this, "HistoryID");
			SendungID = new TableColumn(this, "SendungID");
		}
	}

	/// <summary>
	/// Follows the common pattern: the first column becomes primaryKey with autoInc, the rest are
	/// plain columns.
	/// </summary>
	public sealed class SepamandateTable : Table
	{
		public readonly TableColumn MandatID;

		public readonly TableColumn KundenID;

		public readonly TableColumn dateUnterschrift;

		public readonly TableColumn aBemerkungen;

		public SepamandateTable(string alias)
			: base("sepamandate", alias)
		{
			MandatID = new TableColumn(this, "MandatID");
			primaryKey = MandatID;
			autoInc = true;
			KundenID = new TableColumn(this, "KundenID");
			dateUnterschrift = new TableColumn(this, "dateUnterschrift");
			aBemerkungen = new TableColumn(this, "aBemerkungen");
		}
	}

	/// <summary>
	/// Binds "sequencers", whose fields differ from their strings: Id maps to "ID", ValueI32 to
	/// "Value_I32" and ValueI64 to "Value_I64".
	/// </summary>
	public sealed class SequencersTable : Table
	{
		public readonly TableColumn Id;

		public readonly TableColumn Name;

		public readonly TableColumn ValueI32;

		public readonly TableColumn ValueI64;

		public SequencersTable(string alias)
			: base("sequencers", alias)
		{
			// The string "ID" is what must match the database column; the field can be renamed
			// without touching it.
			Id = new TableColumn(this, "ID");
			primaryKey = Id;
			autoInc = true;
			Name = new TableColumn(this, "Name");
			ValueI32 = new TableColumn(this, "Value_I32");
			ValueI64 = new TableColumn(this, "Value_I64");
		}
	}

	/// <summary>
	/// Smallest keyed table here: an auto-increment key plus one text column.
	/// </summary>
	public sealed class SettingskeyTable : Table
	{
		public readonly TableColumn SettingsKeyID;

		public readonly TableColumn aKey;

		public SettingskeyTable(string alias)
			: base("settingskey", alias)
		{
			SettingsKeyID = new TableColumn(this, "SettingsKeyID");
			primaryKey = SettingsKeyID;
			autoInc = true;
			aKey = new TableColumn(this, "aKey");
		}
	}

	/// <summary>
	/// Binds "sitzung"; its constructor is one of the few that set primaryKey without setting
	/// autoInc.
	/// </summary>
	public sealed class SitzungTable : Table
	{
		public readonly TableColumn SitzungID;

		public readonly TableColumn aBezeichnung;

		public readonly TableColumn dateAnfang;

		public readonly TableColumn dateEnde;

		public readonly TableColumn bAktiv;

		public readonly TableColumn AnfangBearbeiterID;

		public readonly TableColumn EndeBearbeiterID;

		public readonly TableColumn Nummer;

		public readonly TableColumn PeriodeID;

		public readonly TableColumn VersionHash;

		public SitzungTable(string alias)
			: base("sitzung", alias)
		{
			SitzungID = new TableColumn(this, "SitzungID");
			// autoInc is never assigned in this constructor, so for this table it keeps the value
			// Table starts it with, unlike SendungTable and most others here.
			primaryKey = SitzungID;
			aBezeichnung = new TableColumn(this, "aBezeichnung");
			dateAnfang = new TableColumn(this, "dateAnfang");
			dateEnde = new TableColumn(this, "dateEnde");
			bAktiv = new TableColumn(this, "bAktiv");
			AnfangBearbeiterID = new TableColumn(this, "AnfangBearbeiterID");
			EndeBearbeiterID = new TableColumn(this, "EndeBearbeiterID");
			Nummer = new TableColumn(this, "Nummer");
			PeriodeID = new TableColumn(this, "PeriodeID");
			VersionHash = new TableColumn(this, "VersionHash");
		}
	}

	/// <summary>
	/// Follows the common pattern, with field Id mapped to the upper-case string "ID".
	/// </summary>
	public sealed class SkraktualisierungTable : Table
	{
		public readonly TableColumn Id;

		public readonly TableColumn Bezeichnung;

		public readonly TableColumn Jahr;

		public readonly TableColumn AktualisierungsDatum;

		public SkraktualisierungTable(string alias)
			: base("skraktualisierung", alias)
		{
			Id = new TableColumn(this, "ID");
			primaryKey = Id;
			autoInc = true;
			Bezeichnung = new TableColumn(this, "Bezeichnung");
			Jahr = new TableColumn(this, "Jahr");
			AktualisierungsDatum = new TableColumn(this, "AktualisierungsDatum");
		}
	}

	public sealed class SkraktualisierungHinweiseTable : Table
	{
		public readonly TableColumn Id;

		public readonly TableColumn Name;

		public readonly TableColumn Erklaerung;

		public readonly TableColumn SkrAktualisierungID;

		/// <summary>
		/// The table name string "skraktualisierung_hinweise" contains an underscore that the class
		/// name leaves out.
		/// </summary>
		public SkraktualisierungHinweiseTable(string alias)
			: base("skraktualisierung_hinweise", alias)
		{
			Id = new TableColumn(this, "ID");
			primaryKey = Id;
			autoInc = true;
			Name = new TableColumn(this, "Name");
			Erklaerung = new TableColumn(this, "Erklaerung");
			// SkrAktualisierungID is a plain column in this table, not its key.
			SkrAktualisierungID = new TableColumn(this, "SkrAktualisierungID");
		}
	}

	/// <summary>
	/// Sets no autoInc; both columns use the same mixed-case strings as same-named columns
	/// elsewhere in this file.
	/// </summary>
	public sealed class SkraktualisierunghistoryzuordnungTable : Table
	{
		public readonly TableColumn HistoryID;

		public readonly TableColumn SkrAktualisierungID;

		public SkraktualisierunghistoryzuordnungTable(string alias)
			: base("skraktualisierunghistoryzuordnung", alias)
		{
			HistoryID = new TableColumn(this, "HistoryID");
			primaryKey = HistoryID;
			SkrAktualisierungID = new TableColumn(this, "SkrAktualisierungID");
			primaryKey = SkrAktualisierungID;
		}
	}

	/// <summary>
	/// Binds "skripte", whose column strings mix upper case, lower case and mixed case; each string
	/// is passed to TableColumn exactly as written.
	/// </summary>
	public sealed class SkripteTable : Table
	{
		public readonly TableColumn SkriptID;

		public readonly TableColumn ProfilID;

		public readonly TableColumn aArt;

		public readonly TableColumn aCodierung;

		public readonly TableColumn aKommentar;

		public readonly TableColumn Trennzeichen;

		public readonly TableColumn Zusatztrennzeichen;

		public readonly TableColumn Startindex;

		public readonly TableColumn aDateityp;

		public readonly TableColumn aTransferpfad;

		public readonly TableColumn aNummer;

		public readonly TableColumn aFunktionen;

		public readonly TableColumn Versionhash;

		public readonly TableColumn Bfolgebelegeanlegen;

		public readonly TableColumn aLangtextpfad;

		public readonly TableColumn bFunktionAktiviert;

		public readonly TableColumn bSkriptImportieren;

		public readonly TableColumn bTrimmen;

		public SkripteTable(string alias)
			: base("skripte", alias)
		{
			// The first thirteen strings, starting with "SKRIPTID" for field SkriptID, are all
			// upper case; the last five, starting with "bfolgebelegeanlegen", are lower or mixed
			// case.
			SkriptID = new TableColumn(this, "SKRIPTID");
			primaryKey = SkriptID;
			autoInc = true;
			ProfilID = new TableColumn(this, "PROFILID");
			aArt = new TableColumn(this, "AART");
			aCodierung = new TableColumn(this, "ACODIERUNG");
			aKommentar = new TableColumn(this, "AKOMMENTAR");
			Trennzeichen = new TableColumn(this, "TRENNZEICHEN");
			Zusatztrennzeichen = new TableColumn(this, "ZUSATZTRENNZEICHEN");
			Startindex = new TableColumn(this, "STARTINDEX");
			aDateityp = new TableColumn(this, "ADATEITYP");
			aTransferpfad = new TableColumn(this, "ATRANSFERPFAD");
			aNummer = new TableColumn(this, "ANUMMER");
			aFunktionen = new TableColumn(this, "AFUNKTIONEN");
			Versionhash = new TableColumn(this, "VERSIONHASH");
			// Field Bfolgebelegeanlegen starts upper case while its string "bfolgebelegeanlegen"
			// starts lower case.
			Bfolgebelegeanlegen = new TableColumn(this, "bfolgebelegeanlegen");
			aLangtextpfad = new TableColumn(this, "aLangtextpfad");
			bFunktionAktiviert = new TableColumn(this, "bFunktionAktiviert");
			bSkriptImportieren = new TableColumn(this, "bSkriptImportieren");
			bTrimmen = new TableColumn(this, "bTrimmen");
		}
	}

	/// <summary>
	/// Follows the common pattern of an auto-increment key first, then plain columns.
	/// </summary>
	public sealed class SondergebaeudeafaTable : Table
	{
		public readonly TableColumn SonderGebaeudeAfaID;

		public readonly TableColumn aAfaArt;

		public readonly TableColumn dateGueltigVon;

		public readonly TableColumn dateGueltigBis;

		public readonly TableColumn fpSatzMax;

		public readonly TableColumn Zeitraum;

		public readonly TableColumn Mindestverbleib;

		public readonly TableColumn aZusatzangaben;

		public readonly TableColumn bSonderAfa;

		public readonly TableColumn VersionHash;

		public SondergebaeudeafaTable(string alias)
			: base("sondergebaeudeafa", alias)
		{
			SonderGebaeudeAfaID = new TableColumn(this, "SonderGebaeudeAfaID");
			primaryKey = SonderGebaeudeAfaID;
			autoInc = true;
			aAfaArt = new TableColumn(this, "aAfaArt");
			dateGueltigVon = new TableColumn(this, "dateGueltigVon");
			dateGueltigBis = new TableColumn(this, "dateGueltigBis");
			fpSatzMax = new TableColumn(this, "fpSatzMax");
			// Zeitraum is the only field of this class whose name differs from its column string,
			// which is "zeitraum".
			Zeitraum = new TableColumn(this, "zeitraum");
			Mindestverbleib = new TableColumn(this, "Mindestverbleib");
			aZusatzangaben = new TableColumn(this, "aZusatzangaben");
			bSonderAfa = new TableColumn(this, "bSonderAfa");
			VersionHash = new TableColumn(this, "VersionHash");
		}
	}

	/// <summary>
	/// Sets neither primaryKey nor autoInc; all four columns are plain columns, including the three
	/// ID columns.
	/// </summary>
	public sealed class SortfieldsTable : Table
	{
		public readonly TableColumn BenutzerReportID;

		public readonly TableColumn TableID;

		public readonly TableColumn FieldID;

		public readonly TableColumn bAscending;

		public SortfieldsTable(string alias)
			: base("sortfields", alias)
		{
			BenutzerReportID = new TableColumn(this, "BenutzerReportID");
			TableID = new TableColumn(this, "TableID");
			FieldID = new TableColumn(this, "FieldID");
			bAscending = new TableColumn(this, "bAscending");
		}
	}

	/// <summary>
	/// Binds "sprache" with an auto-increment key on its first column.
	/// </summary>
	public sealed class SpracheTable : Table
	{
		public readonly TableColumn GlSprachID;

		public readonly TableColumn aSprache;

		public readonly TableColumn bDefault;

		public readonly TableColumn Iso6392b;

		public readonly TableColumn CsvDefaultCultureNames;

		public SpracheTable(string alias)
			: base("sprache", alias)
		{
			// Field GlSprachID maps to "glSprachID" and, further down, Iso6392b maps to
			// "ISO639_2B"; keep these strings when renaming the fields.
			GlSprachID = new TableColumn(this, "glSprachID");
			primaryKey = GlSprachID;
			autoInc = true;
			aSprache = new TableColumn(this, "aSprache");
			bDefault = new TableColumn(this, "bDefault");
			Iso6392b = new TableColumn(this, "ISO639_2B");
			CsvDefaultCultureNames = new TableColumn(this, "csvDefaultCultureNames");
		}
	}

	/// <summary>
	/// Binds "sprachstring" with the usual auto-increment key on SprachStringID.
	/// </summary>
	public sealed class SprachstringTable : Table
	{
		public readonly TableColumn SprachStringID;

		public readonly TableColumn StringKeyID;

		public readonly TableColumn MandantenspracheID;

		public readonly TableColumn aText;

		public readonly TableColumn aTextupdate;

		public readonly TableColumn aComment;

		public readonly TableColumn HCRC32;

		public SprachstringTable(string alias)
			: base("sprachstring", alias)
		{
			SprachStringID = new TableColumn(this, "SprachStringID");
			primaryKey = SprachStringID;
			autoInc = true;
			// StringKeyID and MandantenspracheID are plain columns here; only SprachStringID is
			// assigned to primaryKey.
			StringKeyID = new TableColumn(this, "StringKeyID");
			MandantenspracheID = new TableColumn(this, "MandantenspracheID");
			aText = new TableColumn(this, "aText");
			aTextupdate = new TableColumn(this, "aTextupdate");
			aComment = new TableColumn(this, "aComment");
			// Field HCRC32 maps to the string "hCRC32", which starts lower case.
			HCRC32 = new TableColumn(this, "hCRC32");
		}
	}

	/// <summary>
	/// Binds "sprachstring_update", again with an auto-increment key whose field Id maps to "ID".
	/// </summary>
	public sealed class SprachstringUpdateTable : Table
	{
		public readonly TableColumn Id;

		public readonly TableColumn aBezeichnung;

		public readonly TableColumn Iso6392b;

		public readonly TableColumn aVersion;

		public readonly TableColumn BlobBZIPText;

		public SprachstringUpdateTable(string alias)
			: base("sprachstring_update", alias)
		{
			Id = new TableColumn(this, "ID");
			primaryKey = Id;
			autoInc = true;
			aBezeichnung = new TableColumn(this, "aBezeichnung");
			// Uses the same string "ISO639_2B" as the Iso6392b column of SpracheTable.
			Iso6392b = new TableColumn(this, "ISO639_2B");
			aVersion = new TableColumn(this, "aVersion");
			// The string "blobBZIP_Text" contains an underscore that the field name BlobBZIPText
			// leaves out.
			BlobBZIPText = new TableColumn(this, "blobBZIP_Text");
		}
	}

	/// <summary>
	/// Binds "sprachstringfile" with two columns and no autoInc.
	/// </summary>
	public sealed class SprachstringfileTable : Table
	{
		public readonly TableColumn StringKeyID;

		public readonly TableColumn FileID;

		public SprachstringfileTable(string alias)
			: base("sprachstringfile", alias)
		{
			// "StringKeyID" is the same column string used by StringKeyID in SprachstringTable.
			StringKeyID = new TableColumn(this, "StringKeyID");
			primaryKey = StringKeyID;
			FileID = new TableColumn(this, "FileID");
			primaryKey = FileID;
		}
	}
}
