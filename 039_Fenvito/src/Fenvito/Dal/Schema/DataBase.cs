/*
 * Maps twenty-one database tables to typed column handles for the DatabaseLibrary.Dal query layer.
 * Each sealed class passes a fixed table name and the caller's alias to the Table base
 * constructor. It then builds one readonly TableColumn per column, handing each the table instance
 * and a column name string. Where a table has a key, the constructor stores that column in the
 * inherited primaryKey field; sixteen tables also set the inherited autoInc flag to true, three
 * set primaryKey only, and two set neither. The classes share no state, and every instance creates
 * its own column objects, so two instances built with different aliases never share a TableColumn.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Fenvito.Dal.Schema;
// ReSharper disable InconsistentNaming
// ReSharper disable RedundantExtendsListEntry

#pragma warning disable RCS1139 // Add summary element to documentation comment.
#pragma warning disable RCS1036 // Remove redundant empty line.
#pragma warning disable RCS1098 // Constant values should be placed on right side of comparisons.
#pragma warning disable RCS1187 // Use constant instead of field.
#pragma warning disable RCS1118 // Make local variable static.
#pragma warning disable RCS1213 // Remove unused member declaration.

namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// Describes the flsressourcenbelegung table with ten columns, keyed on FlsRessbelegungID with
	/// autoInc set. Every field name here matches its column name string exactly, so the field can
	/// be read as the column name.
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class FlsressourcenbelegungTable : DatabaseLibrary.Dal.Table
	{
		/// <summary>
		/// Declared first and created first, because the constructor assigns primaryKey from this
		/// field on the statement right after it is built.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn FlsRessbelegungID;
		/// <summary>
		/// Every column field in this document is readonly and assigned exactly once in its
		/// constructor, so callers cannot swap a column out after construction.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn FaID;
		public readonly DatabaseLibrary.Dal.TableColumn TechPosID;
		public readonly DatabaseLibrary.Dal.TableColumn NettoMinuten;
		public readonly DatabaseLibrary.Dal.TableColumn aKommentar;
		public readonly DatabaseLibrary.Dal.TableColumn RessourcenbelegungID;
		public readonly DatabaseLibrary.Dal.TableColumn eBearbeitungstyp;
		public readonly DatabaseLibrary.Dal.TableColumn aBezeichnung;
		public readonly DatabaseLibrary.Dal.TableColumn eZuordnungtyp;
		public readonly DatabaseLibrary.Dal.TableColumn VariantenID;

		/// <summary>
		/// The alias goes to the base unchanged, together with the fixed name
		/// "flsressourcenbelegung". Two instances with different aliases describe the same table
		/// but hold separate column objects.
		/// </summary>
		public FlsressourcenbelegungTable(string alias) : base("flsressourcenbelegung", alias)
		{
			this.FlsRessbelegungID = new DatabaseLibrary.Dal.TableColumn(this, "FlsRessbelegungID");
			// Must come after the statement that creates FlsRessbelegungID. Until then the
			// readonly field still holds null, so an earlier assignment would store null as the
			// key instead of the column.
			this.primaryKey = this.FlsRessbelegungID; 
			// In this document autoInc is only ever set in constructors that have already assigned
			// primaryKey. No class sets it on a table without a key.
			this.autoInc = true;
			this.FaID = new DatabaseLibrary.Dal.TableColumn(this, "FaID");
			this.TechPosID = new DatabaseLibrary.Dal.TableColumn(this, "TechPosID");
			this.NettoMinuten = new DatabaseLibrary.Dal.TableColumn(this, "NettoMinuten");
			this.aKommentar = new DatabaseLibrary.Dal.TableColumn(this, "aKommentar");
			this.RessourcenbelegungID = new DatabaseLibrary.Dal.TableColumn(this, "RessourcenbelegungID");
			this.eBearbeitungstyp = new DatabaseLibrary.Dal.TableColumn(this, "eBearbeitungstyp");
			this.aBezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung");
			this.eZuordnungtyp = new DatabaseLibrary.Dal.TableColumn(this, "eZuordnungtyp");
			this.VariantenID = new DatabaseLibrary.Dal.TableColumn(this, "VariantenID");
		}
	}

	/// <summary>
	/// Describes the folgeartikel table with thirteen columns, keyed on the column named
	/// FolgeArtikel with autoInc set. That key is a different column from FolgeArtikelID and
	/// ArtikelID. Picking the wrong one of these three fields in a filter or join still compiles
	/// but targets another column.
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class FolgeartikelTable : DatabaseLibrary.Dal.Table
	{
		public readonly DatabaseLibrary.Dal.TableColumn FolgeArtikel;
		public readonly DatabaseLibrary.Dal.TableColumn ArtikelID;
		public readonly DatabaseLibrary.Dal.TableColumn FolgeArtikelID;
		public readonly DatabaseLibrary.Dal.TableColumn fpMenge;
		public readonly DatabaseLibrary.Dal.TableColumn fpEinzelpreis;
		public readonly DatabaseLibrary.Dal.TableColumn eTyp;
		public readonly DatabaseLibrary.Dal.TableColumn eVorschlagen;
		public readonly DatabaseLibrary.Dal.TableColumn eWaWiBereich;
		public readonly DatabaseLibrary.Dal.TableColumn bSkontierbar;
		public readonly DatabaseLibrary.Dal.TableColumn bMengeFixiert;
		public readonly DatabaseLibrary.Dal.TableColumn bListenpreis;
		public readonly DatabaseLibrary.Dal.TableColumn fpSchwelle;
		public readonly DatabaseLibrary.Dal.TableColumn fpSchwelleBis;

		/// <summary>
		/// Follows the same sequence as the other keyed constructors: key column first, then
		/// primaryKey and autoInc, then the remaining columns in declaration order.
		/// </summary>
		public FolgeartikelTable(string alias) : base("folgeartikel", alias)
		{
			this.FolgeArtikel = new DatabaseLibrary.Dal.TableColumn(this, "FolgeArtikel");
			// The key is FolgeArtikel, not ArtikelID or FolgeArtikelID, even though all three
			// columns are declared on this table.
			this.primaryKey = this.FolgeArtikel; 
			this.autoInc = true;
			this.ArtikelID = new DatabaseLibrary.Dal.TableColumn(this, "ArtikelID");
			this.FolgeArtikelID = new DatabaseLibrary.Dal.TableColumn(this, "FolgeArtikelID");
			this.fpMenge = new DatabaseLibrary.Dal.TableColumn(this, "fpMenge");
			this.fpEinzelpreis = new DatabaseLibrary.Dal.TableColumn(this, "fpEinzelpreis");
			this.eTyp = new DatabaseLibrary.Dal.TableColumn(this, "eTyp");
			this.eVorschlagen = new DatabaseLibrary.Dal.TableColumn(this, "eVorschlagen");
			this.eWaWiBereich = new DatabaseLibrary.Dal.TableColumn(this, "eWaWiBereich");
			this.bSkontierbar = new DatabaseLibrary.Dal.TableColumn(this, "bSkontierbar");
			this.bMengeFixiert = new DatabaseLibrary.Dal.TableColumn(this, "bMengeFixiert");
			this.bListenpreis = new DatabaseLibrary.Dal.TableColumn(this, "bListenpreis");
			this.fpSchwelle = new DatabaseLibrary.Dal.TableColumn(this, "fpSchwelle");
			this.fpSchwelleBis = new DatabaseLibrary.Dal.TableColumn(this, "fpSchwelleBis");
		}
	}

	/// <summary>
	/// Describes the folgeartikelbelegzuordnung table with four columns and no key. The constructor
	/// assigns neither primaryKey nor autoInc, so both keep whatever the Table base leaves in them.
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class FolgeartikelbelegzuordnungTable : DatabaseLibrary.Dal.Table
	{
		public readonly DatabaseLibrary.Dal.TableColumn Bestellposid;
		public readonly DatabaseLibrary.Dal.TableColumn Folgeartikelposid;
		public readonly DatabaseLibrary.Dal.TableColumn Eparam;
		public readonly DatabaseLibrary.Dal.TableColumn Folgeartikelid;

		/// <summary>
		/// No step here depends on order, since no key is stored; the four columns are simply
		/// created in declaration order.
		/// </summary>
		public FolgeartikelbelegzuordnungTable(string alias) : base("folgeartikelbelegzuordnung", alias)
		{
			// The C# field is capitalised, but the string passed to TableColumn is all lower case,
			// and that string names the column. Renaming the field leaves the column unchanged;
			// editing the string changes it. The other three fields in this class follow the same
			// pattern.
			this.Bestellposid = new DatabaseLibrary.Dal.TableColumn(this, "bestellposid");
			this.Folgeartikelposid = new DatabaseLibrary.Dal.TableColumn(this, "folgeartikelposid");
			this.Eparam = new DatabaseLibrary.Dal.TableColumn(this, "eparam");
			this.Folgeartikelid = new DatabaseLibrary.Dal.TableColumn(this, "folgeartikelid");
		}
	}

	/// <summary>
	/// Describes the formular_pref table with five columns, keyed on FormPrefID with autoInc set.
	/// The class name drops the underscore, while the table name string passed to the base keeps
	/// it.
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class FormularPrefTable : DatabaseLibrary.Dal.Table
	{
		public readonly DatabaseLibrary.Dal.TableColumn FormPrefID;
		public readonly DatabaseLibrary.Dal.TableColumn FormularID;
		public readonly DatabaseLibrary.Dal.TableColumn UserID;
		public readonly DatabaseLibrary.Dal.TableColumn aParamName;
		public readonly DatabaseLibrary.Dal.TableColumn SpracheID;

		public FormularPrefTable(string alias) : base("formular_pref", alias)
		{
			this.FormPrefID = new DatabaseLibrary.Dal.TableColumn(this, "FormPrefID");
			this.primaryKey = this.FormPrefID; 
			this.autoInc = true;
			this.FormularID = new DatabaseLibrary.Dal.TableColumn(this, "FormularID");
			this.UserID = new DatabaseLibrary.Dal.TableColumn(this, "UserID");
			this.aParamName = new DatabaseLibrary.Dal.TableColumn(this, "aParamName");
			this.SpracheID = new DatabaseLibrary.Dal.TableColumn(this, "SpracheID");
		}
	}

	/// <summary>
	/// Describes the formulare table with thirteen columns, keyed on FormularID. It is one of three
	/// classes here that set primaryKey but leave autoInc untouched.
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class FormulareTable : DatabaseLibrary.Dal.Table
	{
		public readonly DatabaseLibrary.Dal.TableColumn FormularID;
		public readonly DatabaseLibrary.Dal.TableColumn FormularGrpID;
		public readonly DatabaseLibrary.Dal.TableColumn aName;
		public readonly DatabaseLibrary.Dal.TableColumn aFilename;
		public readonly DatabaseLibrary.Dal.TableColumn aMatchcode;
		public readonly DatabaseLibrary.Dal.TableColumn aFormcodes;
		public readonly DatabaseLibrary.Dal.TableColumn aFilialdateiXML;
		public readonly DatabaseLibrary.Dal.TableColumn bGesperrt;
		public readonly DatabaseLibrary.Dal.TableColumn BlobDaten;
		public readonly DatabaseLibrary.Dal.TableColumn Timestamp;
		public readonly DatabaseLibrary.Dal.TableColumn Version;
		public readonly DatabaseLibrary.Dal.TableColumn SpracheID;
		public readonly DatabaseLibrary.Dal.TableColumn BereicheID;

		public FormulareTable(string alias) : base("formulare", alias)
		{
			this.FormularID = new DatabaseLibrary.Dal.TableColumn(this, "FormularID");
			// Unlike most keyed tables in this document, no autoInc assignment follows the key.
			this.primaryKey = this.FormularID; 
			this.FormularGrpID = new DatabaseLibrary.Dal.TableColumn(this, "FormularGrpID");
			this.aName = new DatabaseLibrary.Dal.TableColumn(this, "aName");
			this.aFilename = new DatabaseLibrary.Dal.TableColumn(this, "aFilename");
			this.aMatchcode = new DatabaseLibrary.Dal.TableColumn(this, "aMatchcode");
			this.aFormcodes = new DatabaseLibrary.Dal.TableColumn(this, "aFormcodes");
			this.aFilialdateiXML = new DatabaseLibrary.Dal.TableColumn(this, "aFilialdateiXML");
			this.bGesperrt = new DatabaseLibrary.Dal.TableColumn(this, "bGesperrt");
			// The field and the string differ only in the case of the first letter ("blobDaten").
			// FormulartorObjTable and FormulartorSubrptTable pair the same field name with the
			// same string.
			this.BlobDaten = new DatabaseLibrary.Dal.TableColumn(this, "blobDaten");
			this.Timestamp = new DatabaseLibrary.Dal.TableColumn(this, "Timestamp");
			this.Version = new DatabaseLibrary.Dal.TableColumn(this, "Version");
			this.SpracheID = new DatabaseLibrary.Dal.TableColumn(this, "SpracheID");
			this.BereicheID = new DatabaseLibrary.Dal.TableColumn(this, "BereicheID");
		}
	}

	/// <summary>
	/// Describes the formularparam table with three columns, keyed on FormParamID with autoInc set.
	/// aParamName is also a column name in FormularPrefTable, but each class creates its own column
	/// object for it.
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class FormularparamTable : DatabaseLibrary.Dal.Table
	{
		public readonly DatabaseLibrary.Dal.TableColumn FormParamID;
		public readonly DatabaseLibrary.Dal.TableColumn FormMainID;
		public readonly DatabaseLibrary.Dal.TableColumn aParamName;

		public FormularparamTable(string alias) : base("formularparam", alias)
		{
			this.FormParamID = new DatabaseLibrary.Dal.TableColumn(this, "FormParamID");
			this.primaryKey = this.FormParamID; 
			this.autoInc = true;
			this.FormMainID = new DatabaseLibrary.Dal.TableColumn(this, "FormMainID");
			this.aParamName = new DatabaseLibrary.Dal.TableColumn(this, "aParamName");
		}
	}

	/// <summary>
	/// Describes the formulartor_obj table with six columns, keyed on ObjectID with autoInc set.
	/// Its SubRptID column has the same name as the key of FormulartorSubrptTable. Nothing in
	/// either class links the two, so a caller who needs both must combine the two column objects.
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class FormulartorObjTable : DatabaseLibrary.Dal.Table
	{
		public readonly DatabaseLibrary.Dal.TableColumn ObjectID;
		public readonly DatabaseLibrary.Dal.TableColumn SubRptID;
		public readonly DatabaseLibrary.Dal.TableColumn aName;
		public readonly DatabaseLibrary.Dal.TableColumn ROKind;
		public readonly DatabaseLibrary.Dal.TableColumn BlobFormat;
		public readonly DatabaseLibrary.Dal.TableColumn BlobDaten;

		public FormulartorObjTable(string alias) : base("formulartor_obj", alias)
		{
			this.ObjectID = new DatabaseLibrary.Dal.TableColumn(this, "ObjectID");
			this.primaryKey = this.ObjectID; 
			this.autoInc = true;
			this.SubRptID = new DatabaseLibrary.Dal.TableColumn(this, "SubRptID");
			this.aName = new DatabaseLibrary.Dal.TableColumn(this, "aName");
			this.ROKind = new DatabaseLibrary.Dal.TableColumn(this, "ROKind");
			// Both blob columns use strings that start lower case ("blobFormat", "blobDaten"),
			// while their fields start upper case.
			this.BlobFormat = new DatabaseLibrary.Dal.TableColumn(this, "blobFormat");
			this.BlobDaten = new DatabaseLibrary.Dal.TableColumn(this, "blobDaten");
		}
	}

	/// <summary>
	/// Describes the formulartor_subrpt table with four columns, keyed on SubRptID with autoInc
	/// set.
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class FormulartorSubrptTable : DatabaseLibrary.Dal.Table
	{
		public readonly DatabaseLibrary.Dal.TableColumn SubRptID;
		public readonly DatabaseLibrary.Dal.TableColumn aName;
		public readonly DatabaseLibrary.Dal.TableColumn aFilename;
		public readonly DatabaseLibrary.Dal.TableColumn BlobDaten;

		public FormulartorSubrptTable(string alias) : base("formulartor_subrpt", alias)
		{
			this.SubRptID = new DatabaseLibrary.Dal.TableColumn(this, "SubRptID");
			this.primaryKey = this.SubRptID; 
			this.autoInc = true;
			this.aName = new DatabaseLibrary.Dal.TableColumn(this, "aName");
			this.aFilename = new DatabaseLibrary.Dal.TableColumn(this, "aFilename");
			this.BlobDaten = new DatabaseLibrary.Dal.TableColumn(this, "blobDaten");
		}
	}

	/// <summary>
	/// Describes the fremdleistercache table with three columns and no key. Like
	/// FolgeartikelbelegzuordnungTable, neither primaryKey nor autoInc is assigned.
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class FremdleistercacheTable : DatabaseLibrary.Dal.Table
	{
		public readonly DatabaseLibrary.Dal.TableColumn UserID;
		public readonly DatabaseLibrary.Dal.TableColumn LieferantID;
		public readonly DatabaseLibrary.Dal.TableColumn aFremdleistungID;

		public FremdleistercacheTable(string alias) : base("fremdleistercache", alias)
		{
			this.UserID = new DatabaseLibrary.Dal.TableColumn(this, "UserID");
			this.LieferantID = new DatabaseLibrary.Dal.TableColumn(this, "LieferantID");
			this.aFremdleistungID = new DatabaseLibrary.Dal.TableColumn(this, "aFremdleistungID");
		}
	}

	/// <summary>
	/// Describes the fremdleistung table with five columns, keyed on FlID with autoInc set. Three
	/// fields differ from their strings in case: FlID maps to "FLID", FapID to "FAPID" and BapID to
	/// "BAPID".
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class FremdleistungTable : DatabaseLibrary.Dal.Table
	{
		public readonly DatabaseLibrary.Dal.TableColumn FlID;
		public readonly DatabaseLibrary.Dal.TableColumn FapID;
		public readonly DatabaseLibrary.Dal.TableColumn BestellBelegID;
		public readonly DatabaseLibrary.Dal.TableColumn BapID;
		public readonly DatabaseLibrary.Dal.TableColumn EinkaufvorschlagID;

		public FremdleistungTable(string alias) : base("fremdleistung", alias)
		{
			// The string, not the field name, names the key column, and here it is all upper case.
			this.FlID = new DatabaseLibrary.Dal.TableColumn(this, "FLID");
			this.primaryKey = this.FlID; 
			this.autoInc = true;
			this.FapID = new DatabaseLibrary.Dal.TableColumn(this, "FAPID");
			this.BestellBelegID = new DatabaseLibrary.Dal.TableColumn(this, "BestellBelegID");
			this.BapID = new DatabaseLibrary.Dal.TableColumn(this, "BAPID");
			this.EinkaufvorschlagID = new DatabaseLibrary.Dal.TableColumn(this, "EinkaufvorschlagID");
		}
	}

	/// <summary>
	/// Describes the fremdleistungpreisanfrage table with three columns, keyed on
	/// FremdleistungPreisanfrageID with autoInc set. BapID maps to "BAPID" here, as it does in
	/// FremdleistungTable.
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class FremdleistungpreisanfrageTable : DatabaseLibrary.Dal.Table
	{
		public readonly DatabaseLibrary.Dal.TableColumn FremdleistungPreisanfrageID;
		public readonly DatabaseLibrary.Dal.TableColumn BapID;
		public readonly DatabaseLibrary.Dal.TableColumn TechposID;

		public FremdleistungpreisanfrageTable(string alias) : base("fremdleistungpreisanfrage", alias)
		{
			this.FremdleistungPreisanfrageID = new DatabaseLibrary.Dal.TableColumn(this, "FremdleistungPreisanfrageID");
			this.primaryKey = this.FremdleistungPreisanfrageID; 
			this.autoInc = true;
			this.BapID = new DatabaseLibrary.Dal.TableColumn(this, "BAPID");
			this.TechposID = new DatabaseLibrary.Dal.TableColumn(this, "TechposID");
		}
	}

	/// <summary>
	/// Describes the fremdleistungrabattearchiv table with fourteen columns, keyed on
	/// RabatteArchivID with autoInc set. Names that come in pairs, such as Lieferzeit and
	/// LieferzeitWE or dateVon and dateBis, are separate TableColumn objects; the class keeps no
	/// relation between them. FapID maps to "FAPID".
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class FremdleistungrabattearchivTable : DatabaseLibrary.Dal.Table
	{
		public readonly DatabaseLibrary.Dal.TableColumn RabatteArchivID;
		public readonly DatabaseLibrary.Dal.TableColumn VariantenID;
		public readonly DatabaseLibrary.Dal.TableColumn LieferantID;
		public readonly DatabaseLibrary.Dal.TableColumn LieferantenArtikelID;
		public readonly DatabaseLibrary.Dal.TableColumn Lieferzeit;
		public readonly DatabaseLibrary.Dal.TableColumn LieferzeitWE;
		public readonly DatabaseLibrary.Dal.TableColumn fpPreis;
		public readonly DatabaseLibrary.Dal.TableColumn Rabatttyp;
		public readonly DatabaseLibrary.Dal.TableColumn dateVon;
		public readonly DatabaseLibrary.Dal.TableColumn dateBis;
		public readonly DatabaseLibrary.Dal.TableColumn FapID;
		public readonly DatabaseLibrary.Dal.TableColumn aBezeichnung;
		public readonly DatabaseLibrary.Dal.TableColumn aBeschreibung;
		public readonly DatabaseLibrary.Dal.TableColumn aKurztext;

		public FremdleistungrabattearchivTable(string alias) : base("fremdleistungrabattearchiv", alias)
		{
			this.RabatteArchivID = new DatabaseLibrary.Dal.TableColumn(this, "RabatteArchivID");
			this.primaryKey = this.RabatteArchivID; 
			this.autoInc = true;
			this.VariantenID = new DatabaseLibrary.Dal.TableColumn(this, "VariantenID");
			this.LieferantID = new DatabaseLibrary.Dal.TableColumn(this, "LieferantID");
			this.LieferantenArtikelID = new DatabaseLibrary.Dal.TableColumn(this, "LieferantenArtikelID");
			this.Lieferzeit = new DatabaseLibrary.Dal.TableColumn(this, "Lieferzeit");
			this.LieferzeitWE = new DatabaseLibrary.Dal.TableColumn(this, "LieferzeitWE");
			this.fpPreis = new DatabaseLibrary.Dal.TableColumn(this, "fpPreis");
			this.Rabatttyp = new DatabaseLibrary.Dal.TableColumn(this, "Rabatttyp");
			this.dateVon = new DatabaseLibrary.Dal.TableColumn(this, "dateVon");
			this.dateBis = new DatabaseLibrary.Dal.TableColumn(this, "dateBis");
			this.FapID = new DatabaseLibrary.Dal.TableColumn(this, "FAPID");
			this.aBezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung");
			this.aBeschreibung = new DatabaseLibrary.Dal.TableColumn(this, "aBeschreibung");
			this.aKurztext = new DatabaseLibrary.Dal.TableColumn(this, "aKurztext");
		}
	}

	/// <summary>
	/// Describes the fremdleistungsbeistellungen table with fourteen columns, keyed on PositionID
	/// with autoInc set. Most strings start lower case, but "Bewertungsgrundlage" keeps its
	/// capital. The casing follows no single rule, so a new column's string cannot be inferred from
	/// its field name.
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class FremdleistungsbeistellungenTable : DatabaseLibrary.Dal.Table
	{
		public readonly DatabaseLibrary.Dal.TableColumn PositionID;
		public readonly DatabaseLibrary.Dal.TableColumn ArbeitsgangID;
		public readonly DatabaseLibrary.Dal.TableColumn VariantenID;
		public readonly DatabaseLibrary.Dal.TableColumn Artikelnummer2;
		public readonly DatabaseLibrary.Dal.TableColumn Bezeichnung;
		public readonly DatabaseLibrary.Dal.TableColumn ZiellagerplatzID;
		public readonly DatabaseLibrary.Dal.TableColumn AusgangslagerplatzID;
		public readonly DatabaseLibrary.Dal.TableColumn Menge;
		public readonly DatabaseLibrary.Dal.TableColumn Einheit;
		public readonly DatabaseLibrary.Dal.TableColumn Bewertungsgrundlage;
		public readonly DatabaseLibrary.Dal.TableColumn Zuschlag;
		public readonly DatabaseLibrary.Dal.TableColumn Zuschlageinheit;
		public readonly DatabaseLibrary.Dal.TableColumn Etyp;
		public readonly DatabaseLibrary.Dal.TableColumn Emengefix;

		public FremdleistungsbeistellungenTable(string alias) : base("fremdleistungsbeistellungen", alias)
		{
			// The key string is "positionID", with a lower-case first letter, while the field
			// starts upper case.
			this.PositionID = new DatabaseLibrary.Dal.TableColumn(this, "positionID");
			this.primaryKey = this.PositionID; 
			this.autoInc = true;
			this.ArbeitsgangID = new DatabaseLibrary.Dal.TableColumn(this, "arbeitsgangID");
			this.VariantenID = new DatabaseLibrary.Dal.TableColumn(this, "variantenID");
			this.Artikelnummer2 = new DatabaseLibrary.Dal.TableColumn(this, "artikelnummer2");
			this.Bezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "bezeichnung");
			this.ZiellagerplatzID = new DatabaseLibrary.Dal.TableColumn(this, "ziellagerplatzID");
			this.AusgangslagerplatzID = new DatabaseLibrary.Dal.TableColumn(this, "ausgangslagerplatzID");
			this.Menge = new DatabaseLibrary.Dal.TableColumn(this, "menge");
			this.Einheit = new DatabaseLibrary.Dal.TableColumn(this, "einheit");
			this.Bewertungsgrundlage = new DatabaseLibrary.Dal.TableColumn(this, "Bewertungsgrundlage");
			this.Zuschlag = new DatabaseLibrary.Dal.TableColumn(this, "zuschlag");
			this.Zuschlageinheit = new DatabaseLibrary.Dal.TableColumn(this, "zuschlageinheit");
			this.Etyp = new DatabaseLibrary.Dal.TableColumn(this, "etyp");
			this.Emengefix = new DatabaseLibrary.Dal.TableColumn(this, "emengefix");
		}
	}

	/// <summary>
	/// Describes the fremdleistungtechposzuo table with eight columns, keyed on ZuordnungID (string
	/// "zuordnungID") with autoInc set. TechPosID maps to "techPosID" and Beistellwert to
	/// "beistellwert". The a- and b-prefixed fields keep identical field and string spellings.
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class FremdleistungtechposzuoTable : DatabaseLibrary.Dal.Table
	{
		public readonly DatabaseLibrary.Dal.TableColumn ZuordnungID;
		public readonly DatabaseLibrary.Dal.TableColumn aArtikelNummer;
		public readonly DatabaseLibrary.Dal.TableColumn aArtikelBezeichnung;
		public readonly DatabaseLibrary.Dal.TableColumn aArtikelBemerkung;
		public readonly DatabaseLibrary.Dal.TableColumn TechPosID;
		public readonly DatabaseLibrary.Dal.TableColumn aArtikelBezeichnung2;
		public readonly DatabaseLibrary.Dal.TableColumn Beistellwert;
		public readonly DatabaseLibrary.Dal.TableColumn bTechnologieRabatte;

		public FremdleistungtechposzuoTable(string alias) : base("fremdleistungtechposzuo", alias)
		{
			this.ZuordnungID = new DatabaseLibrary.Dal.TableColumn(this, "zuordnungID");
			this.primaryKey = this.ZuordnungID; 
			this.autoInc = true;
			this.aArtikelNummer = new DatabaseLibrary.Dal.TableColumn(this, "aArtikelNummer");
			this.aArtikelBezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aArtikelBezeichnung");
			this.aArtikelBemerkung = new DatabaseLibrary.Dal.TableColumn(this, "aArtikelBemerkung");
			this.TechPosID = new DatabaseLibrary.Dal.TableColumn(this, "techPosID");
			this.aArtikelBezeichnung2 = new DatabaseLibrary.Dal.TableColumn(this, "aArtikelBezeichnung2");
			this.Beistellwert = new DatabaseLibrary.Dal.TableColumn(this, "beistellwert");
			this.bTechnologieRabatte = new DatabaseLibrary.Dal.TableColumn(this, "bTechnologieRabatte");
		}
	}

	/// <summary>
	/// Describes the frequenz table with two columns, keyed on FrequenzID (string "frequenzID")
	/// with autoInc set.
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class FrequenzTable : DatabaseLibrary.Dal.Table
	{
		public readonly DatabaseLibrary.Dal.TableColumn FrequenzID;
		public readonly DatabaseLibrary.Dal.TableColumn aBez;

		public FrequenzTable(string alias) : base("frequenz", alias)
		{
			this.FrequenzID = new DatabaseLibrary.Dal.TableColumn(this, "frequenzID");
			this.primaryKey = this.FrequenzID; 
			this.autoInc = true;
			this.aBez = new DatabaseLibrary.Dal.TableColumn(this, "aBez");
		}
	}

	/// <summary>
	/// Describes the funktion table with two columns, keyed on FunkID. It is one of the three
	/// classes that set a key without setting autoInc.
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class FunktionTable : DatabaseLibrary.Dal.Table
	{
		public readonly DatabaseLibrary.Dal.TableColumn FunkID;
		public readonly DatabaseLibrary.Dal.TableColumn aFunktion;

		public FunktionTable(string alias) : base("funktion", alias)
		{
			this.FunkID = new DatabaseLibrary.Dal.TableColumn(this, "FunkID");
			this.primaryKey = this.FunkID; 
			// Comes after the primaryKey assignment, and nothing in this constructor sets autoInc.
			this.aFunktion = new DatabaseLibrary.Dal.TableColumn(this, "aFunktion");
		}
	}

	/// <summary>
	/// Describes the gebaeudeafastufe table with six columns, keyed on GebaeudeAfaStufeID with
	/// autoInc set. VersionHash maps to the string "versionHash".
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class GebaeudeafastufeTable : DatabaseLibrary.Dal.Table
	{
		public readonly DatabaseLibrary.Dal.TableColumn GebaeudeAfaStufeID;
		public readonly DatabaseLibrary.Dal.TableColumn SonderGebaeudeAfaID;
		public readonly DatabaseLibrary.Dal.TableColumn GebaeudeAfaStufeNr;
		public readonly DatabaseLibrary.Dal.TableColumn fpAfaProzent;
		public readonly DatabaseLibrary.Dal.TableColumn Dauer;
		public readonly DatabaseLibrary.Dal.TableColumn VersionHash;

		public GebaeudeafastufeTable(string alias) : base("gebaeudeafastufe", alias)
		{
			this.GebaeudeAfaStufeID = new DatabaseLibrary.Dal.TableColumn(this, "GebaeudeAfaStufeID");
			this.primaryKey = this.GebaeudeAfaStufeID; 
			this.autoInc = true;
			this.SonderGebaeudeAfaID = new DatabaseLibrary.Dal.TableColumn(this, "SonderGebaeudeAfaID");
			this.GebaeudeAfaStufeNr = new DatabaseLibrary.Dal.TableColumn(this, "GebaeudeAfaStufeNr");
			this.fpAfaProzent = new DatabaseLibrary.Dal.TableColumn(this, "fpAfaProzent");
			this.Dauer = new DatabaseLibrary.Dal.TableColumn(this, "Dauer");
			this.VersionHash = new DatabaseLibrary.Dal.TableColumn(this, "versionHash");
		}
	}

	/// <summary>
	/// Describes the gebinde table, the widest class here with seventeen columns, keyed on
	/// GebindeID with autoInc set. Pairs such as fpLaenge and fpLaengeWE are independent column
	/// objects. GebindedefinitionID has the same name as the key of GebindedefinitionTable.
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class GebindeTable : DatabaseLibrary.Dal.Table
	{
		public readonly DatabaseLibrary.Dal.TableColumn GebindeID;
		public readonly DatabaseLibrary.Dal.TableColumn VariantenID;
		public readonly DatabaseLibrary.Dal.TableColumn LagerPlatzID;
		public readonly DatabaseLibrary.Dal.TableColumn FapID;
		public readonly DatabaseLibrary.Dal.TableColumn aGebindenummer;
		public readonly DatabaseLibrary.Dal.TableColumn aBeschreibung;
		public readonly DatabaseLibrary.Dal.TableColumn aBezeichnung;
		public readonly DatabaseLibrary.Dal.TableColumn bArchiv;
		public readonly DatabaseLibrary.Dal.TableColumn fpLaenge;
		public readonly DatabaseLibrary.Dal.TableColumn fpLaengeWE;
		public readonly DatabaseLibrary.Dal.TableColumn fpBreite;
		public readonly DatabaseLibrary.Dal.TableColumn fpBreiteWE;
		public readonly DatabaseLibrary.Dal.TableColumn fpHoehe;
		public readonly DatabaseLibrary.Dal.TableColumn fpHoeheWE;
		public readonly DatabaseLibrary.Dal.TableColumn fpMenge;
		public readonly DatabaseLibrary.Dal.TableColumn fpMengeWE;
		public readonly DatabaseLibrary.Dal.TableColumn GebindedefinitionID;

		public GebindeTable(string alias) : base("gebinde", alias)
		{
			this.GebindeID = new DatabaseLibrary.Dal.TableColumn(this, "GebindeID");
			// primaryKey is set from GebindeID, not from GebindedefinitionID, which is an ordinary
			// column in this table.
			this.primaryKey = this.GebindeID; 
			this.autoInc = true;
			this.VariantenID = new DatabaseLibrary.Dal.TableColumn(this, "VariantenID");
			this.LagerPlatzID = new DatabaseLibrary.Dal.TableColumn(this, "LagerPlatzID");
			this.FapID = new DatabaseLibrary.Dal.TableColumn(this, "FapID");
			this.aGebindenummer = new DatabaseLibrary.Dal.TableColumn(this, "aGebindenummer");
			this.aBeschreibung = new DatabaseLibrary.Dal.TableColumn(this, "aBeschreibung");
			this.aBezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung");
			this.bArchiv = new DatabaseLibrary.Dal.TableColumn(this, "bArchiv");
			this.fpLaenge = new DatabaseLibrary.Dal.TableColumn(this, "fpLaenge");
			this.fpLaengeWE = new DatabaseLibrary.Dal.TableColumn(this, "fpLaengeWE");
			this.fpBreite = new DatabaseLibrary.Dal.TableColumn(this, "fpBreite");
			this.fpBreiteWE = new DatabaseLibrary.Dal.TableColumn(this, "fpBreiteWE");
			this.fpHoehe = new DatabaseLibrary.Dal.TableColumn(this, "fpHoehe");
			this.fpHoeheWE = new DatabaseLibrary.Dal.TableColumn(this, "fpHoeheWE");
			this.fpMenge = new DatabaseLibrary.Dal.TableColumn(this, "fpMenge");
			this.fpMengeWE = new DatabaseLibrary.Dal.TableColumn(this, "fpMengeWE");
			this.GebindedefinitionID = new DatabaseLibrary.Dal.TableColumn(this, "GebindedefinitionID");
		}
	}

	/// <summary>
	/// Describes the gebinde_bilder table with three columns, keyed on GebindebildID with autoInc
	/// set. GebindeID has the same name as the key column of GebindeTable. BlobBild maps to the
	/// string "blobBild".
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class GebindeBilderTable : DatabaseLibrary.Dal.Table
	{
		public readonly DatabaseLibrary.Dal.TableColumn GebindebildID;
		public readonly DatabaseLibrary.Dal.TableColumn GebindeID;
		public readonly DatabaseLibrary.Dal.TableColumn BlobBild;

		public GebindeBilderTable(string alias) : base("gebinde_bilder", alias)
		{
			this.GebindebildID = new DatabaseLibrary.Dal.TableColumn(this, "GebindebildID");
			this.primaryKey = this.GebindebildID; 
			this.autoInc = true;
			this.GebindeID = new DatabaseLibrary.Dal.TableColumn(this, "GebindeID");
			this.BlobBild = new DatabaseLibrary.Dal.TableColumn(this, "blobBild");
		}
	}

	/// <summary>
	/// Describes the gebindebestellungartikelobjektzuordnung table with four columns, keyed on
	/// GebindeBestellungArtikelObjektZuordnungID without autoInc.
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class GebindebestellungartikelobjektzuordnungTable : DatabaseLibrary.Dal.Table
	{
		public readonly DatabaseLibrary.Dal.TableColumn GebindeBestellungArtikelObjektZuordnungID;
		public readonly DatabaseLibrary.Dal.TableColumn BestellungGebindeObjektID;
		public readonly DatabaseLibrary.Dal.TableColumn BestellungArtikelObjektID;
		public readonly DatabaseLibrary.Dal.TableColumn fpMenge;

		public GebindebestellungartikelobjektzuordnungTable(string alias) : base("gebindebestellungartikelobjektzuordnung", alias)
		{
			this.GebindeBestellungArtikelObjektZuordnungID = new DatabaseLibrary.Dal.TableColumn(this, "GebindeBestellungArtikelObjektZuordnungID");
			// The key is assigned right after its column is created, but, unlike most keyed tables
			// here, autoInc is never set.
			this.primaryKey = this.GebindeBestellungArtikelObjektZuordnungID; 
			this.BestellungGebindeObjektID = new DatabaseLibrary.Dal.TableColumn(this, "BestellungGebindeObjektID");
			this.BestellungArtikelObjektID = new DatabaseLibrary.Dal.TableColumn(this, "BestellungArtikelObjektID");
			this.fpMenge = new DatabaseLibrary.Dal.TableColumn(this, "fpMenge");
		}
	}

	/// <summary>
	/// Describes the gebindedefinition table with nine columns, keyed on GebindedefinitionID with
	/// autoInc set. It has a FolgeArtikel column, the same name as the key of FolgeartikelTable; no
	/// link between the two classes is expressed in this code.
	/// </summary>
	[SuppressMessage("ReSharper", "PartialTypeWithSinglePart")]
	public sealed class GebindedefinitionTable : DatabaseLibrary.Dal.Table
	{
		public readonly DatabaseLibrary.Dal.TableColumn GebindedefinitionID;
		public readonly DatabaseLibrary.Dal.TableColumn FolgeArtikel;
		public readonly DatabaseLibrary.Dal.TableColumn VariantenID;
		public readonly DatabaseLibrary.Dal.TableColumn aBezeichnung;
		public readonly DatabaseLibrary.Dal.TableColumn fpMengeEK;
		public readonly DatabaseLibrary.Dal.TableColumn aEinheitGebinde;
		public readonly DatabaseLibrary.Dal.TableColumn fpMengeVK;
		public readonly DatabaseLibrary.Dal.TableColumn fpKapazitaet;
		public readonly DatabaseLibrary.Dal.TableColumn bUebermenge;

		public GebindedefinitionTable(string alias) : base("gebindedefinition", alias)
		{
			this.GebindedefinitionID = new DatabaseLibrary.Dal.TableColumn(this, "GebindedefinitionID");
			// Only GebindedefinitionID becomes the key; FolgeArtikel and VariantenID, created
			// next, stay ordinary columns.
			this.primaryKey = this.GebindedefinitionID; 
			this.autoInc = true;
			this.FolgeArtikel = new DatabaseLibrary.Dal.TableColumn(this, "FolgeArtikel");
			this.VariantenID = new DatabaseLibrary.Dal.TableColumn(this, "VariantenID");
			this.aBezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung");
			this.fpMengeEK = new DatabaseLibrary.Dal.TableColumn(this, "fpMengeEK");
			this.aEinheitGebinde = new DatabaseLibrary.Dal.TableColumn(this, "aEinheitGebinde");
			this.fpMengeVK = new DatabaseLibrary.Dal.TableColumn(this, "fpMengeVK");
			this.fpKapazitaet = new DatabaseLibrary.Dal.TableColumn(this, "fpKapazitaet");
			this.bUebermenge = new DatabaseLibrary.Dal.TableColumn(this, "bUebermenge");
		}
	}

}
