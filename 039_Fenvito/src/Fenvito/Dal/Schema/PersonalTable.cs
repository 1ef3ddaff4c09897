/*
 * Maps the personal table, the widest schema in this set. The constructor passes the name and
 * alias to the base Table, then creates every column in declaration order, registering PersID as
 * primary key with autoInc set right after it. Each TableColumn receives this instance, so columns
 * belong to the table object that built them, and the readonly fields can only be assigned here.
 * Column strings mostly equal the field names, but several differ in case or use underscores, so
 * the strings, not the field names, must match the database.
 */
using System.Data.Common;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema {
	public sealed class PersonalTable : DatabaseLibrary.Dal.Table {
		
		/// <summary>
		/// This is the key column; every other TableColumn is created after it, and primaryKey is
		/// assigned from it as soon as it exists.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn PersID;
		
		/// <summary>
		/// Nummer is a plain column, separate from the PersID key; nothing in this class makes it
		/// unique.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn Nummer;
		
		/// <summary>
		/// The fields ending in ID, up to PersBildID, carry names that also occur elsewhere, such
		/// as PersGrupID as the key of PersonengruppeTable and PersBildID as the key of
		/// PersBildTable. This class declares no link itself, so any join must be written by the
		/// caller.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn TitelID;
		
		public readonly DatabaseLibrary.Dal.TableColumn AnredeID;
		
		public readonly DatabaseLibrary.Dal.TableColumn PersGrupID;
		
		public readonly DatabaseLibrary.Dal.TableColumn AnschriftID;
		
		public readonly DatabaseLibrary.Dal.TableColumn AusGrundID;
		
		public readonly DatabaseLibrary.Dal.TableColumn FamID;
		
		public readonly DatabaseLibrary.Dal.TableColumn FunkID;
		
		public readonly DatabaseLibrary.Dal.TableColumn AbtID;
		
		public readonly DatabaseLibrary.Dal.TableColumn LohngruppeID;
		
		public readonly DatabaseLibrary.Dal.TableColumn SteuerklasseID;
		
		public readonly DatabaseLibrary.Dal.TableColumn GehaltsgruppeID;
		
		public readonly DatabaseLibrary.Dal.TableColumn KrankenkasseID;
		
		public readonly DatabaseLibrary.Dal.TableColumn SprachID;
		
		public readonly DatabaseLibrary.Dal.TableColumn KostenstelleID;
		
		public readonly DatabaseLibrary.Dal.TableColumn KostentraegerID;
		
		public readonly DatabaseLibrary.Dal.TableColumn BankVerbindungenID;
		
		public readonly DatabaseLibrary.Dal.TableColumn SchichtModellID;
		
		public readonly DatabaseLibrary.Dal.TableColumn SchichtModellSetID;
		
		public readonly DatabaseLibrary.Dal.TableColumn BetriebskalenderID;
		
		public readonly DatabaseLibrary.Dal.TableColumn UJahresabschlussID;
		
		public readonly DatabaseLibrary.Dal.TableColumn PMonatsabschlussID;
		
		public readonly DatabaseLibrary.Dal.TableColumn PersBildID;
		
		/// <summary>
		/// The Tel, Fax, Pager and Handy columns each have a companion ending in Vorw declared just
		/// before them (for aTel it is simply aVorw), and the Priv columns repeat the same layout;
		/// aPrivEMail has none.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn aVName;
		
		public readonly DatabaseLibrary.Dal.TableColumn aName;
		
		public readonly DatabaseLibrary.Dal.TableColumn Matchcode;
		
		public readonly DatabaseLibrary.Dal.TableColumn aVorw;
		
		public readonly DatabaseLibrary.Dal.TableColumn aTel;
		
		public readonly DatabaseLibrary.Dal.TableColumn aFaxVorw;
		
		public readonly DatabaseLibrary.Dal.TableColumn aFax;
		
		public readonly DatabaseLibrary.Dal.TableColumn aPagerVorw;
		
		public readonly DatabaseLibrary.Dal.TableColumn aPager;
		
		public readonly DatabaseLibrary.Dal.TableColumn aHandyVorw;
		
		public readonly DatabaseLibrary.Dal.TableColumn aHandy;
		
		public readonly DatabaseLibrary.Dal.TableColumn aEMail;
		
		public readonly DatabaseLibrary.Dal.TableColumn aWeb;
		
		public readonly DatabaseLibrary.Dal.TableColumn aPrivTelVorw;
		
		public readonly DatabaseLibrary.Dal.TableColumn aPrivTel;
		
		public readonly DatabaseLibrary.Dal.TableColumn aPrivFaxVorw;
		
		public readonly DatabaseLibrary.Dal.TableColumn aPrivFax;
		
		public readonly DatabaseLibrary.Dal.TableColumn aPrivHandyVorw;
		
		public readonly DatabaseLibrary.Dal.TableColumn aPrivHandy;
		
		public readonly DatabaseLibrary.Dal.TableColumn aPrivPagerVorw;
		
		public readonly DatabaseLibrary.Dal.TableColumn aPrivPager;
		
		public readonly DatabaseLibrary.Dal.TableColumn aPrivEMail;
		
		/// <summary>
		/// dateAustritt, dateEintritt and dateGeburtstag keep the date prefix in both field and
		/// column string, like dateZeitstempel in PerflogTable; TableColumn is built from a name
		/// only, so no type is declared in this class.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn dateAustritt;
		
		public readonly DatabaseLibrary.Dal.TableColumn dateEintritt;
		
		public readonly DatabaseLibrary.Dal.TableColumn dateGeburtstag;
		
		public readonly DatabaseLibrary.Dal.TableColumn RentenNr;
		
		public readonly DatabaseLibrary.Dal.TableColumn RentenversNr;
		
		public readonly DatabaseLibrary.Dal.TableColumn SozialversNr;
		
		/// <summary>
		/// Stundenlohn through Verrechnung are mapped by name only; no numeric type, scale or unit
		/// is declared in this class.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn Stundenlohn;
		
		public readonly DatabaseLibrary.Dal.TableColumn LohnkostenMin;
		
		public readonly DatabaseLibrary.Dal.TableColumn FaktorVkKalk;
		
		public readonly DatabaseLibrary.Dal.TableColumn VwlMonat;
		
		public readonly DatabaseLibrary.Dal.TableColumn Verrechnung;
		
		public readonly DatabaseLibrary.Dal.TableColumn aText;
		
		public readonly DatabaseLibrary.Dal.TableColumn fpUeberstunden;
		
		public readonly DatabaseLibrary.Dal.TableColumn fpAnzUtage;
		
		public readonly DatabaseLibrary.Dal.TableColumn fpRestVJ;
		
		public readonly DatabaseLibrary.Dal.TableColumn fpZusatzurl;
		
		public readonly DatabaseLibrary.Dal.TableColumn fpVerfallenerUrl;
		
		public readonly DatabaseLibrary.Dal.TableColumn KrankVJ;
		
		public readonly DatabaseLibrary.Dal.TableColumn KrankAkt;
		
		public readonly DatabaseLibrary.Dal.TableColumn KrankVortrag;
		
		/// <summary>
		/// bMitarbeiternochaktiv and bPPS are mapped like the rest; the b prefix is only part of
		/// the name.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn bMitarbeiternochaktiv;
		
		public readonly DatabaseLibrary.Dal.TableColumn bPPS;
		
		/// <summary>
		/// VersionHash also appears in PaketeTable and PersonaleinrichtungTable under the same
		/// spelling; each table object still creates its own column instance for it.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn VersionHash;
		
		public readonly DatabaseLibrary.Dal.TableColumn aGefahrtarifstelle;
		
		public readonly DatabaseLibrary.Dal.TableColumn BereichID;
		
		public readonly DatabaseLibrary.Dal.TableColumn VwlMonat2;
		
		public readonly DatabaseLibrary.Dal.TableColumn bKinderVorhanden;
		
		/// <summary>
		/// bKinderVorhanden and fpKinderfreibetrag are consecutive columns, each created
		/// independently; nothing here ties one value to the other.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn fpKinderfreibetrag;
		
		public readonly DatabaseLibrary.Dal.TableColumn bBewerber;
		
		public readonly DatabaseLibrary.Dal.TableColumn aGeburtsort;
		
		public readonly DatabaseLibrary.Dal.TableColumn eDokArt;
		
		public readonly DatabaseLibrary.Dal.TableColumn DokNr;
		
		public PersonalTable(string alias) : 
				base("personal", alias) {
			// The key column is created first, so primaryKey on the next line can refer to it.
			this.PersID = new DatabaseLibrary.Dal.TableColumn(this, "PersID");
			this.primaryKey = PersID;
			// autoInc is set together with the key, matching PaketeTable, PerflogTable and
			// PersBildTable.
			this.autoInc = true;
			// The remaining columns are created in the same order as the fields are declared; each
			// call binds the new column to this table object.
			this.Nummer = new DatabaseLibrary.Dal.TableColumn(this, "Nummer");
			this.TitelID = new DatabaseLibrary.Dal.TableColumn(this, "TitelID");
			this.AnredeID = new DatabaseLibrary.Dal.TableColumn(this, "AnredeID");
			this.PersGrupID = new DatabaseLibrary.Dal.TableColumn(this, "PersGrupID");
			this.AnschriftID = new DatabaseLibrary.Dal.TableColumn(this, "AnschriftID");
			this.AusGrundID = new DatabaseLibrary.Dal.TableColumn(this, "AusGrundID");
			this.FamID = new DatabaseLibrary.Dal.TableColumn(this, "FamID");
			this.FunkID = new DatabaseLibrary.Dal.TableColumn(this, "FunkID");
			this.AbtID = new DatabaseLibrary.Dal.TableColumn(this, "AbtID");
			this.LohngruppeID = new DatabaseLibrary.Dal.TableColumn(this, "LohngruppeID");
			this.SteuerklasseID = new DatabaseLibrary.Dal.TableColumn(this, "SteuerklasseID");
			this.GehaltsgruppeID = new DatabaseLibrary.Dal.TableColumn(this, "GehaltsgruppeID");
			this.KrankenkasseID = new DatabaseLibrary.Dal.TableColumn(this, "KrankenkasseID");
			this.SprachID = new DatabaseLibrary.Dal.TableColumn(this, "SprachID");
			this.KostenstelleID = new DatabaseLibrary.Dal.TableColumn(this, "KostenstelleID");
			this.KostentraegerID = new DatabaseLibrary.Dal.TableColumn(this, "KostentraegerID");
			this.BankVerbindungenID = new DatabaseLibrary.Dal.TableColumn(this, "BankVerbindungenID");
			this.SchichtModellID = new DatabaseLibrary.Dal.TableColumn(this, "SchichtModellID");
			this.SchichtModellSetID = new DatabaseLibrary.Dal.TableColumn(this, "SchichtModellSetID");
			this.BetriebskalenderID = new DatabaseLibrary.Dal.TableColumn(this, "BetriebskalenderID");
			this.UJahresabschlussID = new DatabaseLibrary.Dal.TableColumn(this, "UJahresabschlussID");
			this.PMonatsabschlussID = new DatabaseLibrary.Dal.TableColumn(this, "PMonatsabschlussID");
			this.PersBildID = new DatabaseLibrary.Dal.TableColumn(this, "PersBildID");
			// aVName and aName both exist; aName also appears in PaketeTable, where it is a
			// separate column object of a different table.
			this.aVName = new DatabaseLibrary.Dal.TableColumn(this, "aVName");
			this.aName = new DatabaseLibrary.Dal.TableColumn(this, "aName");
			this.Matchcode = new DatabaseLibrary.Dal.TableColumn(this, "Matchcode");
			// aVorw is the companion of aTel, while the other pairs spell out their base, as in
			// aFaxVorw and aFax.
			this.aVorw = new DatabaseLibrary.Dal.TableColumn(this, "aVorw");
			this.aTel = new DatabaseLibrary.Dal.TableColumn(this, "aTel");
			this.aFaxVorw = new DatabaseLibrary.Dal.TableColumn(this, "aFaxVorw");
			this.aFax = new DatabaseLibrary.Dal.TableColumn(this, "aFax");
			this.aPagerVorw = new DatabaseLibrary.Dal.TableColumn(this, "aPagerVorw");
			this.aPager = new DatabaseLibrary.Dal.TableColumn(this, "aPager");
			this.aHandyVorw = new DatabaseLibrary.Dal.TableColumn(this, "aHandyVorw");
			this.aHandy = new DatabaseLibrary.Dal.TableColumn(this, "aHandy");
			this.aEMail = new DatabaseLibrary.Dal.TableColumn(this, "aEMail");
			this.aWeb = new DatabaseLibrary.Dal.TableColumn(this, "aWeb");
			this.aPrivTelVorw = new DatabaseLibrary.Dal.TableColumn(this, "aPrivTelVorw");
			this.aPrivTel = new DatabaseLibrary.Dal.TableColumn(this, "aPrivTel");
			this.aPrivFaxVorw = new DatabaseLibrary.Dal.TableColumn(this, "aPrivFaxVorw");
			this.aPrivFax = new DatabaseLibrary.Dal.TableColumn(this, "aPrivFax");
			this.aPrivHandyVorw = new DatabaseLibrary.Dal.TableColumn(this, "aPrivHandyVorw");
			this.aPrivHandy = new DatabaseLibrary.Dal.TableColumn(this, "aPrivHandy");
			this.aPrivPagerVorw = new DatabaseLibrary.Dal.TableColumn(this, "aPrivPagerVorw");
			this.aPrivPager = new DatabaseLibrary.Dal.TableColumn(this, "aPrivPager");
			this.aPrivEMail = new DatabaseLibrary.Dal.TableColumn(this, "aPrivEMail");
			this.dateAustritt = new DatabaseLibrary.Dal.TableColumn(this, "dateAustritt");
			this.dateEintritt = new DatabaseLibrary.Dal.TableColumn(this, "dateEintritt");
			this.dateGeburtstag = new DatabaseLibrary.Dal.TableColumn(this, "dateGeburtstag");
			this.RentenNr = new DatabaseLibrary.Dal.TableColumn(this, "RentenNr");
			// From here to vwl_monat the strings use lower-case snake_case while the fields are
			// PascalCase; for example, LohnkostenMin maps to lohnkosten_min. The string is what
			// identifies the column.
			this.RentenversNr = new DatabaseLibrary.Dal.TableColumn(this, "rentenvers_nr");
			this.SozialversNr = new DatabaseLibrary.Dal.TableColumn(this, "sozialvers_nr");
			this.Stundenlohn = new DatabaseLibrary.Dal.TableColumn(this, "stundenlohn");
			this.LohnkostenMin = new DatabaseLibrary.Dal.TableColumn(this, "lohnkosten_min");
			this.FaktorVkKalk = new DatabaseLibrary.Dal.TableColumn(this, "faktor_vk_kalk");
			this.VwlMonat = new DatabaseLibrary.Dal.TableColumn(this, "vwl_monat");
			this.Verrechnung = new DatabaseLibrary.Dal.TableColumn(this, "verrechnung");
			this.aText = new DatabaseLibrary.Dal.TableColumn(this, "aText");
			this.fpUeberstunden = new DatabaseLibrary.Dal.TableColumn(this, "fpUeberstunden");
			this.fpAnzUtage = new DatabaseLibrary.Dal.TableColumn(this, "fpAnzUtage");
			this.fpRestVJ = new DatabaseLibrary.Dal.TableColumn(this, "fpRestVJ");
			this.fpZusatzurl = new DatabaseLibrary.Dal.TableColumn(this, "fpZusatzurl");
			this.fpVerfallenerUrl = new DatabaseLibrary.Dal.TableColumn(this, "fpVerfallenerUrl");
			// KrankVJ, KrankAkt and KrankVortrag start with a lower-case k in their strings.
			this.KrankVJ = new DatabaseLibrary.Dal.TableColumn(this, "krankVJ");
			this.KrankAkt = new DatabaseLibrary.Dal.TableColumn(this, "krankAkt");
			this.KrankVortrag = new DatabaseLibrary.Dal.TableColumn(this, "krankVortrag");
			this.bMitarbeiternochaktiv = new DatabaseLibrary.Dal.TableColumn(this, "bMitarbeiternochaktiv");
			this.bPPS = new DatabaseLibrary.Dal.TableColumn(this, "bPPS");
			this.VersionHash = new DatabaseLibrary.Dal.TableColumn(this, "VersionHash");
			this.aGefahrtarifstelle = new DatabaseLibrary.Dal.TableColumn(this, "aGefahrtarifstelle");
			this.BereichID = new DatabaseLibrary.Dal.TableColumn(this, "BereichID");
			// VwlMonat2 maps to vwl_monat2, following the snake_case of vwl_monat even though it
			// is declared far below it.
			this.VwlMonat2 = new DatabaseLibrary.Dal.TableColumn(this, "vwl_monat2");
			this.bKinderVorhanden = new DatabaseLibrary.Dal.TableColumn(this, "bKinderVorhanden");
			this.fpKinderfreibetrag = new DatabaseLibrary.Dal.TableColumn(this, "fpKinderfreibetrag");
			this.bBewerber = new DatabaseLibrary.Dal.TableColumn(this, "bBewerber");
			this.aGeburtsort = new DatabaseLibrary.Dal.TableColumn(this, "aGeburtsort");
			this.eDokArt = new DatabaseLibrary.Dal.TableColumn(this, "eDokArt");
			// DokNr is the last column created; the constructor ends without further setup of the
			// base Table.
			this.DokNr = new DatabaseLibrary.Dal.TableColumn(this, "DokNr");
		}
	}
}
#pragma warning restore 1591
