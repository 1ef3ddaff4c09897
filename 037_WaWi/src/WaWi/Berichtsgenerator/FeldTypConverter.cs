/*
 * Translates report field types into the helpers the report generator needs for them. It can build
 * a SQL CASE expression that turns stored enum IDs into their labels, fill a lookup dictionary
 * read from the database, name the enum wrapper type behind a field type, or create a fresh picker
 * control. GetEnumByFeldTyp yields a type that CreateEnumCase can take directly, since both
 * require an EnumWrapper subclass. Each of the three lookup methods rejects an unsupported field
 * type with an ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Text;

using WindowsControlLibrary.Berichtsgenerator;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Belege.BaseGUI;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.ProvisionsgruppenModul;
using WaWi.Geschäftspartner.VerkaufsgebieteModul;



namespace WaWi.Berichtsgenerator
{
	public class FeldTypConverter
	{
		/// <summary>
		/// Builds the expression from the wrapper's values in the order GetValues returns them, and
		/// any ID without a matching value falls through to an empty string. Example: field t.eTyp
		/// with values 1 'Offen' and 2 'Erledigt' gives case t.eTyp when 1 then 'Offen' when 2 then
		/// 'Erledigt'else '' end.
		/// </summary>
		public static string CreateEnumCase(BoundBenutzerlistenFeld Feld, Type Type)
		{
			if (!typeof(EnumWrapper).IsAssignableFrom(Type))
				throw new ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Parameter type muss ein von EnumWrapper abgeleiteter typ sein."));

			// Requires the type to declare a public static parameterless GetValues whose result
			// can be cast to EnumWrapper[]; otherwise GetMethod yields null or the cast fails, and
			// an exception is thrown here.
			EnumWrapper[] Elements = (EnumWrapper[])Type.GetMethod("GetValues").Invoke(null, new object[] { });

			StringBuilder sb = new StringBuilder("case " + Feld.Qualified);
			foreach (EnumWrapper Element in Elements)
			{
				// Each single quote gets a backslash in front of it so that the label does not end
				// the quoted literal appended below.
				string bez = Element.Bezeichnung.Replace("'", "\\'");
				if (Type.Equals(typeof(WindowsControlLibrary.Belege.BelegTypenEnum)))
				{
					// For document types every occurrence of A. and E. is removed from the label,
					// not only a leading one.
					bez = bez.Replace("A.", "");
					bez = bez.Replace("E.", "");
				}

				sb.Append(" when ");
				sb.Append(Element.ID);
				sb.Append(" then ");
				sb.Append("'");
				sb.Append(bez);
				sb.Append("'");
			}
			sb.Append("else '' end");
			return sb.ToString();
		}

		/// <summary>
		/// Only contact types are supported. Rows are read in label order, but the dictionary is
		/// keyed by ID, and a duplicate ID would make Add throw.
		/// </summary>
		public static Dictionary<int, string> GetDictByFeldTyp(FeldTyp Typ)
		{
			Dictionary<int, string> d = new Dictionary<int, string>();
			if (Typ == FeldTyp.Kontaktart)
			{
				using (DatabaseLibrary.IDataReaderEx RD = User.Current.Datenbankverbindung.getResultReaderEx("SELECT KontaktartID,aKontaktArt FROM kontaktart ORDER BY 2"))
				{
					while (RD.Read())
						d.Add(RD.GetInt32(0), RD.GetString(1));
				}
			}
			else
				throw new ArgumentException();
			return d;
		}

		/// <summary>
		/// Maps each enum-backed field type to its wrapper type. The check below guards the mapping
		/// so that callers such as CreateEnumCase receive only EnumWrapper subclasses.
		/// </summary>
		public static Type GetEnumByFeldTyp(FeldTyp Typ)
		{
			Type EnumType;
			if (Typ == FeldTyp.Belegtyp)
				EnumType = typeof(WindowsControlLibrary.Belege.BelegTypenEnum);
			else if (Typ == FeldTyp.BruttoNetto)
				EnumType = typeof(WindowsControlLibrary.Belege.BruttoNetto);
			else if (Typ == FeldTyp.GeschäftspartnerStatus)
				EnumType = typeof(FiBuModul.Base.GeschäftspartnerStatus);
			else if (Typ == FeldTyp.GeschäftspartnerTyp)
				EnumType = typeof(FiBuModul.Base.GeschäftspartnerTyp);
			else if (Typ == FeldTyp.LieferantenTyp)
				EnumType = typeof(FiBuModul.Base.LieferantenTyp);
			else if (Typ == FeldTyp.Mehrwertsteuerberechnungsart)
				EnumType = typeof(WindowsControlLibrary.Belege.MwStBerechungsart);
			else if (Typ == FeldTyp.Zahlungsart)
				EnumType = typeof(FiBuModul.Base.ZahlungsArt);
			else if (Typ == FeldTyp.SerienNrVerw)
				EnumType = typeof(SerienNrVerw);
			else if (Typ == FeldTyp.ChargenNrVerw)
				EnumType = typeof(ChargenNrVerw);
			else if (Typ == FeldTyp.ArtikelTyp)
				EnumType = typeof(WaWi.Artikel.Artikelstamm.ArtikelTyp);
			else if (Typ == FeldTyp.BuchungsperiodenStatus)
				EnumType = typeof(FiBuModul.Base.BPStatus);
			else if (Typ == FeldTyp.TeilnehmerTyp)
				EnumType = typeof(WindowsControlLibrary.TeilnehmerTyp);
			else if (Typ == FeldTyp.NiederlassungTyp)
				EnumType = typeof(WindowsControlLibrary.Belege.NiederlassungsTyp);
			else if (Typ == FeldTyp.EKPSchema)
				EnumType = typeof(EkpSchema);
			else if (Typ == FeldTyp.FertigungsauftragStatus)
				EnumType = typeof(WindowsControlLibrary.Interfaces.FertigungsauftragStatus);
			else if (Typ == FeldTyp.FertigungsauftragPositionstyp)
				EnumType = typeof(WindowsControlLibrary.Interfaces.FAPositionsTyp);
			else
				throw new ArgumentException();

			if (!typeof(EnumWrapper).IsAssignableFrom(EnumType))
				throw new ArgumentException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Parameter type muss ein von EnumWrapper abgeleiteter typ sein."));

			return EnumType;
		}

		/// <summary>
		/// Returns a new picker on every call, preset where needed. Cost centres and cost units
		/// share KostenstellePicker with a different Typ, articles open with Suchmodus off, and tax
		/// keys allow an empty choice.
		/// </summary>
		public static WindowsControlLibrary.Interfaces.IBasePicker GetPickerByFeldTyp(FeldTyp Typ)
		{
			if (Typ == FeldTyp.Geschäftspartner)
				return new GeschäftspartnerPicker();
			
			else if (Typ == FeldTyp.Artikel)
				return new ArtikelPicker() { Suchmodus = false };
			
			else if (Typ == FeldTyp.Vertreter)
				return new global::ProvisionsgruppenModul.VertreterPicker();
			
			else if (Typ == FeldTyp.Benutzer)
				return new UserPicker();
			
			else if (Typ == FeldTyp.Kostenstelle)
				return new FiBuModul.Kostenstelle.KostenstellePicker() { Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle };
			
			else if (Typ == FeldTyp.Kostenträger)
				return new FiBuModul.Kostenstelle.KostenstellePicker() { Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenträger };
			
			else if (Typ == FeldTyp.Steuerschlüssel)
				return new FiBuModul.SteuerschlüsselPicker() { NullZulässig = true };
			
			else if (Typ == FeldTyp.Fibukonto)
				return new FiBuModul.Sachkonto.SachKontoPicker();
			
			else if (Typ == FeldTyp.Projekt)
				return new ProjektModul.ProjektePicker();
			
			else if (Typ == FeldTyp.Personal)
				return new PersonalModul.PersonalPicker();
			
			else if (Typ == FeldTyp.Lagerbereich)
				return new LagerPicker();
			
			else if (Typ == FeldTyp.Beleg)
				return new BelegPickerMitAuswahl();

			else if (Typ == FeldTyp.LieferantenArtikel)
				return new LieferantenartikelPicker();
			
			else if (Typ == FeldTyp.Verkaufsgebiet)
				return new VerkaufsgebietPicker();

			// Reached for every field type not listed above, including the enum-backed ones.
			throw new ArgumentException();
		}
	}
}
