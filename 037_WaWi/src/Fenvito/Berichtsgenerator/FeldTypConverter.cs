/*
 * Maps report field types to what the report generator needs in order to show or choose their
 * values: enum wrapper types, SQL CASE expressions that turn stored enum IDs into labels,
 * ID-to-name dictionaries read from the database, and picker controls. GetEnumByFeldTyp yields a
 * type that CreateEnumCase can take, and CreateEnumCase reads that type's values by reflection.
 * Each lookup is a plain if-chain over FeldTyp, and a field type a method does not handle throws
 * ArgumentException. The class holds no state, so calls can come in any order.
 */
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Text;
using WindowsControlLibrary;
using LieferantenkatalogModul;
using ArtikelModul;
using BelegeModul;
using WindowsControlLibrary.Berichtsgenerator;

namespace Fenvito.Berichtsgenerator
{
public class FeldTypConverter
{
    /// <summary>
    /// Gibt für ein Feld den SQL-Programmabschnitt zurück um die Enum-Werte in Text umzuwandeln
    /// </summary>
    /// <returns>SQL-Enum-Programmabschnitt</returns>
    public static string CreateEnumCase(Fenvito.Berichtsgenerator.BoundBenutzerlistenFeld feld, Type type)
    {
        StringBuilder sb;
        if (typeof(EnumWrapper).IsAssignableFrom(type) == false)
            throw new ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Parameter type muss ein von EnumWrapper abgeleiteter typ sein."));
        // The type needs a public static parameterless GetValues. Invoke gets a null target
        // because the method is static, and its result is cast to EnumWrapper[].
        System.Reflection.MethodInfo mi = type.GetMethod("GetValues");
        EnumWrapper[] values = (EnumWrapper[]) mi.Invoke(null, new Object[0]);
        // For feld.Qualified "t.Typ" and values (1,"Netto") and (2,"Brutto"), the builder ends up
        // as "case t.Typ when 1 then 'Netto' when 2 then 'Brutto'else '' end". Any ID without a
        // matching value maps to an empty string.
        sb = new StringBuilder("case " + feld.Qualified);
        foreach (EnumWrapper item in values)
        {
            sb.Append(" when ");
            sb.Append(item.ID);
            sb.Append(" then ");
            sb.Append("'");
            // The label is placed between single quotes exactly as it is.
            sb.Append(item.Bezeichnung);
            sb.Append("'");
        }
        sb.Append("else '' end");
        return sb.ToString();
    }

    /// <summary>
    /// Only the field types listed here have an enum wrapper. Any other FeldTyp throws
    /// ArgumentException with no message.
    /// </summary>
    public static Type GetEnumByFeldTyp(FeldTyp typ)
    {
        Type t;
        if (typ == FeldTyp.Belegtyp)
            t = typeof(BelegeModul.BelegTypenEnum);
        else if (typ == FeldTyp.BruttoNetto)
            t = typeof(WindowsControlLibrary.Belege.BruttoNetto);
        else if (typ == FeldTyp.GeschäftspartnerStatus)
            t = typeof(FiBuModul.Base.GeschäftspartnerStatus);
        else if (typ == FeldTyp.GeschäftspartnerTyp)
            t = typeof(FiBuModul.Base.GeschäftspartnerTyp);
        else if (typ == FeldTyp.LieferantenTyp)
            t = typeof(FiBuModul.Base.LieferantenTyp);
        else if (typ == FeldTyp.Mehrwertsteuerberechnungsart)
            t = typeof(WindowsControlLibrary.Belege.MwStBerechungsart);
        else if (typ == FeldTyp.Zahlungsart)
            t = typeof(FiBuModul.Base.ZahlungsArt);
        else if (typ == FeldTyp.SerienNrVerw)
            t = typeof(ArtikelModul.SerienNrVerw);
		else if (typ == FeldTyp.ChargenNrVerw)
			t = typeof(ArtikelModul.ChargenNrVerw);
		else if (typ == FeldTyp.ArtikelTyp)
			t = typeof(ArtikelModul.ArtikelTyp);
		else if (typ == FeldTyp.BuchungsperiodenStatus)
            t = typeof(FiBuModul.Base.BPStatus);
        else if (typ == FeldTyp.TeilnehmerTyp)
            t = typeof(WindowsControlLibrary.TeilnehmerTyp);
        else
            throw new ArgumentException();

        // This repeats the check in CreateEnumCase, so any type returned here can be passed to it.
        if (typeof(EnumWrapper).IsAssignableFrom(t) == false)
            throw new ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Parameter type muss ein von EnumWrapper abgeleiteter typ sein."));
        return t;
    }

    public static Dictionary<int, string> GetDictByFeldTyp(FeldTyp typ)
    {
        Dictionary<int, string> retDict = new Dictionary<int, string>();

        // Kontaktart is the only field type backed by a lookup table. The query runs on the
        // current user's connection and sorts rows by name (column 2), and the using block
        // disposes the reader. If an ID occurred twice, Add would throw.
        if (typ == FeldTyp.Kontaktart)
        {
            using (DatabaseLibrary.DataReaderEx re = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx
                ("SELECT KontaktartID,aKontaktArt FROM kontaktart ORDER BY 2"))
                while (re.Read())
                    retDict.Add(re.GetInt32(0), re.GetString(1));
        }
        else
            throw new ArgumentException();

        return retDict;
    }

    /// <summary>
    /// Each call builds a new picker. Kostenstelle and Kostenträger share one picker class and
    /// differ only in its Typ setting. The Steuerschlüssel picker accepts an empty value, and the
    /// Lager picker also offers auxiliary stores.
    /// </summary>
    public static IBasePicker GetPickerByFeldTyp(FeldTyp typ)
    {
        if (typ == FeldTyp.Geschäftspartner)
            return new GeschäftspartnerModul.GeschäftspartnerPicker();
        if (typ == FeldTyp.Artikel)
            return new ArtikelModul.ArtikelPicker();
        if (typ == FeldTyp.Vertreter)
            return new ProvisionsgruppenModul.VertreterPicker();
        if (typ == FeldTyp.Benutzer)
            return new Benutzerverwaltung.UserPicker();
        if (typ == FeldTyp.Kostenstelle)
            return new FiBuModul.Kostenstelle.KostenstellePicker() { Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle };
        if (typ == FeldTyp.Kostenträger)
            return new FiBuModul.Kostenstelle.KostenstellePicker() { Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenträger };
        if (typ == FeldTyp.Steuerschlüssel)
            return new FiBuModul.SteuerschlüsselPicker() { NullZulässig = true };
        if (typ == FeldTyp.Fibukonto)
            return new FiBuModul.Sachkonto.SachKontoPicker();
        if (typ == FeldTyp.Projekt)
            return new ProjektModul.ProjektePicker();
        if (typ == FeldTyp.Personal)
            return new PersonalModul.PersonalPicker();
        if (typ == FeldTyp.Lagerbereich)
            return new LagerModul.LagerPicker() { AllowHilfslager = true };
        if (typ == FeldTyp.Beleg)
            return new BelegeModul.BelegPickerMitAuswahl();
		if (typ == FeldTyp.LieferantenArtikel)
			return new LieferantenartikelPicker();
		if (typ == FeldTyp.Verkaufsgebiet)
			return new KundenModul.VerkaufsgebieteModul.VerkaufsgebietPicker();
		
		throw new ArgumentException();
    }

}
}
