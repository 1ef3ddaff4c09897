using System;
using WindowsControlLibrary.Globalization;

namespace PPS.Konstanten
{
	/// <summary>
	/// Summary
	/// </summary>
	sealed class Konstanten
	{
		/// <summary>
		/// This is a const, so its value is compiled into every assembly that uses it. Changing it
		/// means rebuilding all of those callers, or they keep the old value. The same applies to
		/// every other const in this file.
		/// </summary>
		public const int Zählabstand = 10;
		/// <summary>
		/// This is also a const, so callers embed the "-" text. Code that splits on it or joins
		/// with it only agrees when everything is built from the same source.
		/// </summary>
		public const string PositionSeparator = "-";

		/// <summary>
		/// These three one-letter codes are consts, so any comparison against them uses the literal
		/// text compiled into the caller. A changed value is only seen after every user is rebuilt.
		/// </summary>
		public const string AKKennzeichenPers = "P";
		public const string AKKennzeichenLeih = "L";
		public const string AKKennzeichenEXT = "E";

		/// <summary>
		/// The private constructor stops anyone from creating instances. All members are static,
		/// and they are reached through the type name.
		/// </summary>
		private Konstanten()
		{
		}

		#region Eigenschaften-/Funktions-Deklarationen
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String NUMMER_PROPNAME = Sprachtools.Translate("Nummer");
		/// <summary>
		/// Every static readonly label here calls Sprachtools.Translate once, when the type is
		/// first initialized. The text then stays in the language that was active at that moment. A
		/// later language switch does not update these fields during the same run of the process.
		/// </summary>
		public static readonly String NEU_PROPNAME = Sprachtools.Translate("Neu angelegt.");
		/// <summary>
		/// The same translated text is also declared in
		/// TechnologieKonstanten.PROPERTYNAME_BEZEICHNUNG. The two are initialized separately, but
		/// both come from the same source string.
		/// </summary>
		public static readonly String BEZ_PROPNAME = Sprachtools.Translate("Bezeichnung");
		/// <summary>
		/// MATCHCODE_PROPNAME appears in every search array in this file except the one in
		/// InformationKonstanten.
		/// </summary>
		public static readonly String MATCHCODE_PROPNAME = Sprachtools.Translate("Matchcode");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String STATUS_PROPNAME = Sprachtools.Translate("Status");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String BEMERK_PROPNAME = Sprachtools.Translate("Bemerkungen");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String BEMERKHIST_PROPNAME = Sprachtools.Translate("Historie-Bemerkungen");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String TYP_PROPNAME = Sprachtools.Translate("Typ");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String UTYP_PROPNAME = Sprachtools.Translate("Untertyp");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String SERIENNUMMER_PROPNAME = Sprachtools.Translate("Seriennummer");
		/// <summary>
		/// ALLEFELDER is not part of any of the konstArray lists below. It sits next to those field
		/// labels rather than being one of them.
		/// </summary>
		public static readonly String ALLEFELDER = Sprachtools.Translate("Alle Felder");
		/// <summary>
		/// KÜRZEL and the other names below are used exactly as spelled. Renaming one breaks every
		/// caller that refers to it.
		/// </summary>
		public static readonly String KÜRZEL = Sprachtools.Translate("Kürzel");
		/// <summary>
		/// The translated text of WERCKBEREICH matches the source string used by
		/// MaschinenKonstanten.PROPERTYNAME_WERKBEREICH, WerkzeugKonstanten.WERKBEREICH_PROPNAME
		/// and ArbeitskraftKonstanten.WERKBEREICH_PROPNAME.
		/// </summary>
		public static readonly String WERCKBEREICH = Sprachtools.Translate("Werkbereich");
		/// <summary>
		/// GELOESCHT and NEU_PROPNAME are included in every konstArray below except the one in
		/// InformationKonstanten. Other classes read them, and that read triggers this class's type
		/// initializer before the array is built.
		/// </summary>
		public static readonly String GELOESCHT = Sprachtools.Translate("Gelöscht");
		#endregion
	}

	/// <summary>
	/// Summary
	/// </summary>
	sealed class TechnologieKonstanten
	{
		/// <summary>
		/// This class holds only consts and statics, but the public constructor still allows
		/// instances to be created. The same holds for the other constant classes that follow.
		/// </summary>
		public TechnologieKonstanten()
		{
		}

		/// <summary>
		/// Summary
		/// </summary>
		public const string TABLENAME = "technologie";
		/// <summary>
		/// Summary
		/// </summary>
		public const string TECHNOLOGIEID = "TECHNOLOGIEID";
		/// <summary>
		/// Summary
		/// </summary>
		public const string TECHNOLOGIENUMMER = "ATECHNOLOGIENUMMER";
		/// <summary>
		/// Summary
		/// </summary>
		public const string BEZEICHNUNG = "ABEZEICHNUNG";
		/// <summary>
		/// Summary
		/// </summary>
		public const string GEÄNDERTAM = "DATEVERAENDERTAM";
		/// <summary>
		/// Summary
		/// </summary>
		public const string ANGELEGTAM = "DATEANGELEGTAM";
		/// <summary>
		/// Summary
		/// </summary>
		public const string SUCHBEGRIFF = "ASUCHBEGRIFF";
		/// <summary>
		/// Summary
		/// </summary>
		public const string LOSGRÖßE = "FPLOSGROESSE";
		/// <summary>
		/// Summary
		/// </summary>
		public const string LOSGRÖßEEINHEIT = "FPLOSGROESSEWE";
		/// <summary>
		/// Summary
		/// </summary>
		public const string ISOID = "ISOID";
		/// <summary>
		/// Summary
		/// </summary>
		public const string STATUS = "eSTATUS";
		/// <summary>
		/// Summary
		/// </summary>
		public const string BESCHREIBUNG = "ABESCHREIBUNG";
		/// <summary>
		/// Summary
		/// </summary>
		public const string EXT_HISTORY_TABLENAME = "TechnologieHistory";
		/// <summary>
		/// Summary
		/// </summary>
		public const string EXT_HISTORY_TECHNOLOGIEID = "TECHNOLOGIEID";
		/// <summary>
		/// Summary
		/// </summary>
		public const string LANGTEXTID = "LangtextID";
		/// <summary>
		/// Summary
		/// </summary>
		public static string ANGELEGT_MESSAGE = Sprachtools.Translate("Technologie angelegt");
		/// <summary>
		/// Summary
		/// </summary>
		public static string GEÄNDERT_MESSAGE = Sprachtools.Translate("Technologie geändert");
		/// <summary>
		/// Summary
		/// </summary>
		public static string STATUS_TRUE = Sprachtools.Translate("freigeschaltet");
		/// <summary>
		/// Summary
		/// </summary>
		public static string STATUS_FALSE = Sprachtools.Translate("gesperrt");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_NUMMER = Sprachtools.Translate("Technologienummer");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_BEZEICHNUNG = Sprachtools.Translate("Bezeichnung");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_SUCHBEGRIFF = Sprachtools.Translate("Suchbegriff");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_BESCHREIBUNG = Sprachtools.Translate("Beschreibung");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_ENDPRODUKT = Sprachtools.Translate("Baugruppennummer");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_ISO = Sprachtools.Translate("ISO-Nummer");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_STATUS = Sprachtools.Translate("Technologiestatus");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_LOSGRÖßE = Sprachtools.Translate("Losgröße");
	}

	/// <summary>
	/// Summary
	/// </summary>
	sealed class FertigungsauftragKonstanten
	{
		/// <summary>
		/// The static strings in this class are neither readonly nor const. Any code can reassign
		/// them at run time, and that change is seen by every later reader.
		/// </summary>
		public FertigungsauftragKonstanten()
		{
		}

		/// <summary>
		/// Property
		/// </summary>
		public static String STATUS = Sprachtools.Translate("Status");
		/// <summary>
		/// Summary
		/// </summary>
		public static string ANGELEGT_MESSAGE = Sprachtools.Translate("Fertigungsauftrag angelegt");
		/// <summary>
		/// Summary
		/// </summary>
		public static string GEÄNDERT_MESSAGE = Sprachtools.Translate("Fertigungsauftrag geändert");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_SOLLMENGE = Sprachtools.Translate("Sollmenge");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_ZUSATZMENGE = Sprachtools.Translate("Zusatzmenge");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_ARBEITSGANGGEÄNDERT = Sprachtools.Translate("Arbeitsgang");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_RESSOURCE = Sprachtools.Translate("Ressource");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_MATERIAL = Sprachtools.Translate("Material");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_BAUGRUPPE = Sprachtools.Translate("Baugruppe");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_EIGENLEISTUNG = Sprachtools.Translate("Eigenleistung");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_FERTIGUNGELÖSCHT = Sprachtools.Translate("Fertigungsauftrag gelöscht");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_FERTIGUNGERSTELLT = Sprachtools.Translate("Fertigungsauftrag erstellt");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_FASTART = Sprachtools.Translate("Fertigungsauftrag-Start");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_FAENDE = Sprachtools.Translate("Fertigungsauftrag-Ende");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_EINSTEUERNBIS = Sprachtools.Translate("Fertigungsauftrag Einsteuern Bis");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_MENGEBZLAUSSCHUSS = Sprachtools.Translate("Ausschuss");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_EINGELAGERT = Sprachtools.Translate("Eingelagerte Menge");
		/// <summary>
		/// Summary
		/// </summary>
		public static string PROPERTYNAME_AUSGELAGERT = Sprachtools.Translate("Ausgelagerte Menge");
	}

	/// <summary>
	/// Enthält alle wichtigen Konstanten für die Maschinen-Tabelle
	/// Stand 11.1.2005
	/// </summary>
	sealed class MaschinenKonstanten
	{
		/// <summary>
		/// Static field initializers run in textual order. konstArray is declared after the label
		/// fields so that it captures their translated values. If the array were moved above those
		/// fields, it would hold null entries.
		/// </summary>
		public MaschinenKonstanten()
		{
		}

		#region properties
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String PROPERTYNAME_WERKBEREICH = Sprachtools.Translate("Werkbereich");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String PROPERTYNAME_KURZTEXT = Sprachtools.Translate("Kurztext");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String KOSTEN_FIX_PROPNAME = Sprachtools.Translate("Fixe Kosten");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String KOSTEN_TS_PROPNAME = Sprachtools.Translate("Kosten TP");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String KOSTEN_TA_PROPNAME = Sprachtools.Translate("Kosten TS");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String FBEDARF_PROPNAME = Sprachtools.Translate("Flächenbedarf");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String LAUFZEIT_PROPNAME = Sprachtools.Translate("Laufzeit");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String RUESTZEIT_PROPNAME = Sprachtools.Translate("Rüstzeit");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String BEARBZEIT_PROPNAME = Sprachtools.Translate("Bearbeitungszeit");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String STROMRUESTEN_PROPNAME = Sprachtools.Translate("Stromverbrauch Rüsten");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String STROMBEARB_PROPNAME = Sprachtools.Translate("Stromverbrauch Bearbeiten");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String SONSTKOSTEN_RUESTEN_PROPNAME = Sprachtools.Translate("Sonstige Kosten Rüsten");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String SONSTKOSTEN_BEARB_PROPNAME = Sprachtools.Translate("Sonstige Kosten Bearbeiten");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String SONSTKOSTEN_FIX_PROPNAME = Sprachtools.Translate("Sonstige Kosten Fix");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String INSTANDKOSTEN_PROPNAME = Sprachtools.Translate("Instandhaltungskosten");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String KOSTEN_BEARB_PROPNAME = Sprachtools.Translate("Kosten beim Bearbeiten");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String KOSTEN_RUEST_PROPNAME = Sprachtools.Translate("Kosten beim Rüsten");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String ANLAGENGUT_PROPNAME = Sprachtools.Translate("Zugew. Anlagengut");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String KST_PROPNAME = Sprachtools.Translate("Kostenstelle");
		#endregion
		/// <summary>
		/// Array mit allen Feldern, die in der Datenbank gesucht werden können
		/// </summary>
		public static String[] konstArray = new String[] {  
															Konstanten.NEU_PROPNAME,
															Konstanten.GELOESCHT,
															Konstanten.NUMMER_PROPNAME,  Konstanten.SERIENNUMMER_PROPNAME,
															Konstanten.BEZ_PROPNAME,
															PROPERTYNAME_WERKBEREICH,
															PROPERTYNAME_KURZTEXT,
															Konstanten.STATUS_PROPNAME,
															KOSTEN_FIX_PROPNAME,

															KOSTEN_TS_PROPNAME,
															KOSTEN_TA_PROPNAME,
															FBEDARF_PROPNAME,
															LAUFZEIT_PROPNAME,
															RUESTZEIT_PROPNAME,
															BEARBZEIT_PROPNAME,
															STROMRUESTEN_PROPNAME,
															STROMBEARB_PROPNAME,
															SONSTKOSTEN_RUESTEN_PROPNAME,
															SONSTKOSTEN_BEARB_PROPNAME,
														
															SONSTKOSTEN_FIX_PROPNAME,
															INSTANDKOSTEN_PROPNAME,
                                                            Konstanten.BEMERKHIST_PROPNAME,

															Konstanten.MATCHCODE_PROPNAME,
															KOSTEN_BEARB_PROPNAME,
															KOSTEN_RUEST_PROPNAME,
															Konstanten.UTYP_PROPNAME,
															ANLAGENGUT_PROPNAME,
															KST_PROPNAME
														};
	}

	/// <summary>
	/// Enthält alle wichtigen Konstanten für die Pool-Tabelle
	/// Stand 11.1.2005
	/// </summary>
	sealed class PoolKonstanten
	{
		/// <summary>
		/// As in MaschinenKonstanten, konstArray must stay below PROPERTYNAME_KALKNACH and
		/// PROPERTYNAME_RESSEINPLANEN, or those two entries would be null when the array is built.
		/// konstArray is public and not readonly, so both the array and its elements can be
		/// replaced by callers.
		/// </summary>
		public PoolKonstanten()
		{
		}

		#region properties
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String PROPERTYNAME_KALKNACH = Sprachtools.Translate("Kalkulation nach");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String PROPERTYNAME_RESSEINPLANEN = Sprachtools.Translate("Ress. einplanen");
		#endregion
		/// <summary>
		/// Array mit allen Feldern, die in der Datenbank gesucht werden können
		/// </summary>
		public static String[] konstArray = new String[] {  
															Konstanten.NEU_PROPNAME,
															Konstanten.GELOESCHT,
															Konstanten.MATCHCODE_PROPNAME, 
															Konstanten.BEZ_PROPNAME,
															Konstanten.BEMERK_PROPNAME,
															Konstanten.STATUS_PROPNAME,
															Konstanten.UTYP_PROPNAME,
															PROPERTYNAME_KALKNACH,
															PROPERTYNAME_RESSEINPLANEN,
															Konstanten.NUMMER_PROPNAME
														};
	}
	
	/// <summary>
	/// Werkbereichsklasse
	/// </summary>
	sealed class WerkbereichKonstanten
	{
		/// <summary>
		/// The search list here starts with GELOESCHT and then NEU_PROPNAME, whereas
		/// MaschinenKonstanten uses the opposite order. Code that shows these arrays gets each
		/// class's own order.
		/// </summary>
		public WerkbereichKonstanten()
		{
		}

		#region properties
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String PROPERTYNAME_BESCHREIBUNG = Sprachtools.Translate("Beschreibung");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String PROPERTYNAME_FLAECHENKOSTEN = Sprachtools.Translate("Flächenkosten");
		#endregion
		/// <summary>
		/// Array mit allen Feldern, die in der Datenbank gesucht werden können
		/// </summary>
		public static String[] konstArray = new String[] {  
															Konstanten.GELOESCHT,
															Konstanten.NEU_PROPNAME, 
															Konstanten.BEZ_PROPNAME,
                                                            Konstanten.SERIENNUMMER_PROPNAME,
															Konstanten.MATCHCODE_PROPNAME,
															PROPERTYNAME_FLAECHENKOSTEN,
															PROPERTYNAME_BESCHREIBUNG
														};
	}

	/// <summary>
	/// ArbeitskraftGruppeKlasse
	/// </summary>
	sealed class ArbeitskraftGruppeKonstanten
	{
		/// <summary>
		/// SPEZIFIKATION_PROPNAME is declared before konstArray, and that order is what puts its
		/// translated text, rather than null, into the array.
		/// </summary>
		public ArbeitskraftGruppeKonstanten()
		{
		}

		#region Properties
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String SPEZIFIKATION_PROPNAME = Sprachtools.Translate("Spezifikation");
		#endregion

		/// <summary>
		/// Array mit allen Feldern, die in der Datenbank gesucht werden können
		/// </summary>
		public static String[] konstArray = new String[] {  
															Konstanten.GELOESCHT,
															Konstanten.NEU_PROPNAME, 
															Konstanten.NUMMER_PROPNAME,
															SPEZIFIKATION_PROPNAME,
															Konstanten.MATCHCODE_PROPNAME,
															Konstanten.STATUS_PROPNAME, 
															Konstanten.BEMERK_PROPNAME
														};
	}

	/// <summary>
	/// WerkzeugKlasse
	/// </summary>
	sealed class WerkzeugKonstanten
	{
		/// <summary>
		/// Several labels here carry the same source text as fields in MaschinenKonstanten, for
		/// example KST_PROPNAME and FBEDARF_PROPNAME. They are separate fields, and each is
		/// translated on its own when this type initializes. Not every label declared here is
		/// included in konstArray, and the array lists Konstanten.BEMERK_PROPNAME twice.
		/// </summary>
		public WerkzeugKonstanten()
		{
		}

		#region Properties
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String KST_PROPNAME = Sprachtools.Translate("Kostenstelle");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String KOSTEN_TS_PROPNAME = Sprachtools.Translate("Kosten Bearbeiten");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String KOSTEN_TA_PROPNAME = Sprachtools.Translate("Kosten Rüsten");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String KOSTEN_FIX_PROPNAME = Sprachtools.Translate("Fixe Kosten");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String WERKBEREICH_PROPNAME = Sprachtools.Translate("Werkbereich");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String VORLAUF_BEREITSTELLUNG_PROPNAME = Sprachtools.Translate("Vorlauf Bereitstellung");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String VORLAUF_BESTELLUNG_PROPNAME = Sprachtools.Translate("Vorlauf Bestellung");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String LAGERPLATZ_PROPNAME = Sprachtools.Translate("Lagerplatz");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String LAUFZEIT_PROPNAME = Sprachtools.Translate("Laufzeit");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String RUESTZEIT_PROPNAME = Sprachtools.Translate("Rüstzeit");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String BEARBZEIT_PROPNAME = Sprachtools.Translate("Bearbeitungszeit");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String STROMRUESTEN_PROPNAME = Sprachtools.Translate("Stromverbrauch Rüsten");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String STROMBEARB_PROPNAME = Sprachtools.Translate("Stromverbrauch Bearbeiten");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String SONSTKOSTEN_RUESTEN_PROPNAME = Sprachtools.Translate("Sonstige Kosten Rüsten");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String SONSTKOSTEN_BEARB_PROPNAME = Sprachtools.Translate("Sonstige Kosten Bearbeiten");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String SONSTKOSTEN_FIX_PROPNAME = Sprachtools.Translate("Sonstige Kosten Fix");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String INSTANDKOSTEN_PROPNAME = Sprachtools.Translate("Instandhaltungskosten");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String KOSTEN_BEARB_PROPNAME = Sprachtools.Translate("Kosten beim Bearbeiten");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String KOSTEN_RUEST_PROPNAME = Sprachtools.Translate("Kosten beim Rüsten");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String ANLAGENGUT_PROPNAME = Sprachtools.Translate("Zugew. Anlagengut");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String FBEDARF_PROPNAME = Sprachtools.Translate("Flächenbedarf");

		#endregion
		/// <summary>
		/// Array mit allen Feldern, die in der Datenbank gesucht werden können
		/// </summary>
		public static String[] konstArray = new String[] {  
															Konstanten.GELOESCHT,
															Konstanten.NUMMER_PROPNAME, 
															Konstanten.NEU_PROPNAME, 
															Konstanten.BEZ_PROPNAME,
															Konstanten.MATCHCODE_PROPNAME,
															Konstanten.STATUS_PROPNAME, 
															Konstanten.BEMERK_PROPNAME,
															Konstanten.TYP_PROPNAME, 
															Konstanten.UTYP_PROPNAME, 
															KST_PROPNAME, 
															KOSTEN_TS_PROPNAME, 
															KOSTEN_TA_PROPNAME,
															KOSTEN_FIX_PROPNAME, 
															WERKBEREICH_PROPNAME, 
															VORLAUF_BEREITSTELLUNG_PROPNAME, 
															VORLAUF_BESTELLUNG_PROPNAME,
															Konstanten.BEMERK_PROPNAME, 
															Konstanten.BEMERKHIST_PROPNAME,
															LAGERPLATZ_PROPNAME
														};
	}

	/// <summary>
	/// ArbeitskraftKlasse
	/// </summary>
	sealed class ArbeitskraftKonstanten
	{
		/// <summary>
		/// The four labels in this class must stay above konstArray, because the array reads them
		/// while the type is being initialized.
		/// </summary>
		public ArbeitskraftKonstanten()
		{
		}

		#region Properties
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String TEAM_PROPNAME = Sprachtools.Translate("Gruppe");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String LOHNKOSTEN_PROPNAME = Sprachtools.Translate("Lohnkosten");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String KST_PROPNAME = Sprachtools.Translate("Kostenstelle");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String WERKBEREICH_PROPNAME	= Sprachtools.Translate("Werkbereich");
		#endregion

		/// <summary>
		/// Array mit allen Feldern, die in der Datenbank gesucht werden können
		/// </summary>
		public static String[] konstArray = new String[] {  
															Konstanten.NEU_PROPNAME, 
															Konstanten.GELOESCHT,
															Konstanten.NUMMER_PROPNAME,
															Konstanten.BEZ_PROPNAME,
															Konstanten.MATCHCODE_PROPNAME,
															Konstanten.STATUS_PROPNAME,
															Konstanten.UTYP_PROPNAME,
															Konstanten.BEMERK_PROPNAME,
															Konstanten.BEMERKHIST_PROPNAME,
															TEAM_PROPNAME,
															LOHNKOSTEN_PROPNAME,
															KST_PROPNAME,
															WERKBEREICH_PROPNAME
														};
	}

	/// <summary>
	/// InformationKlasse
	/// </summary>
	sealed class InformationKonstanten
	{
		/// <summary>
		/// This search array contains only the six interval labels declared in this class. None of
		/// the shared Konstanten labels are part of it.
		/// </summary>
		public InformationKonstanten()
		{
		}

		#region Properties
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String INSPEKTMENGE_PROPNAME = Sprachtools.Translate("Inspektion nach Menge");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String INSPEKTWOCHEN_PROPNAME = Sprachtools.Translate("Inspektion nach Wochen");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String WARTUNGMENGE_PROPNAME = Sprachtools.Translate("Wartung nach Menge");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String WARTUNGWOCHEN_PROPNAME = Sprachtools.Translate("Wartung nach Wochen");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String PRUEFLAUFMENGE_PROPNAME = Sprachtools.Translate("Prüflauf nach Menge");
		/// <summary>
		/// Property
		/// </summary>
		public static readonly String PRUEFLAUFWOCHEN_PROPNAME = Sprachtools.Translate("Prüflauf nach Wochen");
		#endregion
		/// <summary>
		/// Array mit allen Feldern, die in der Datenbank gesucht werden können
		/// </summary>
		public static String[] konstArray = new String[] {  	
															INSPEKTMENGE_PROPNAME,
															INSPEKTWOCHEN_PROPNAME,
															WARTUNGMENGE_PROPNAME,
															WARTUNGWOCHEN_PROPNAME,
															PRUEFLAUFMENGE_PROPNAME,
															PRUEFLAUFWOCHEN_PROPNAME
														 };
	}
}
