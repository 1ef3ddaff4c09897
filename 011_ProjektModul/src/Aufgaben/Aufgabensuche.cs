/*
 * Builds the SQL text for the task search without running it. Each given filter appends a
 * condition to one shared string. That string then serves as the WHERE clause of two or three
 * SELECTs joined by UNION. The result holds matching tasks, tasks whose parent matches, and
 * optionally the parents of matching tasks, with project and Bearbeiter names, in one list ordered
 * by parent.
 */
using WindowsControlLibrary;
using System;
using DatabaseLibrary;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Benutzerverwaltung;
using PersonalModul;
using WindowsControlLibrary.Base;

namespace ProjektModul.Aufgaben;

public class Aufgabensuche
{
	public Aufgabensuche()
	{
	}

	public string Suchen(string Suchbegriffe, AufgabenSuchfelder Suchtyp, ZephirDate Von, ZephirDate Bis, Personal Bearbeiter, Projekt Projekt, AufgabenStatus Status, AufgabenPriorität Priorität, bool HauptaufgabenAnzeigen, bool AbgeschlosseneAnzeigen, Kategorie Kategorie)
	{
	   // Conditions collect here, and each ends in " and" so that the next one can follow
	   // directly.
	   String Str = "";
	   if (Von != null)
		   Str += " unter.dateStart>=" + DbTools.ValueToDBValue(Von) + " and";
	   if (Bis != null)
		   Str += " unter.dateAbschluss<=" + DbTools.ValueToDBValue(Bis) + " and";

	   string kat = " ";
	   // Kategorie must not be null, since it is read here unconditionally. Unless it is the
	   // task-category root, results are limited to its nested-set subtree, meaning lft and rgt
	   // within its bounds under the same root.
	   if (Kategorie.KategorienID != (int)KategorienTyp.AufgabenKategorien)
		   kat = $" join kategorien kat on kat.lft>={Kategorie.Left} and kat.rgt<={Kategorie.Right} and kat.root={Kategorie.Root} and unter.kategorienID=kat.kategorienID ";

	   // Hides closed, cancelled and interrupted tasks, and also tasks whose joined haupt row has
	   // one of these states.
	   if (!AbgeschlosseneAnzeigen)
	   {
		   Str += "\t  unter.eStatus!=" + AufgabenStatus.Abgeschlossen.ID + " and unter.eStatus!=" + AufgabenStatus.Abgebrochen.ID
			   + " and unter.eStatus!=" + AufgabenStatus.Unterbrochen.ID + " and (haupt.aufgabenid is null or (haupt.eStatus!=" + AufgabenStatus.Abgeschlossen.ID
			   + " and haupt.eStatus!=" + AufgabenStatus.Abgebrochen.ID + " and haupt.eStatus!=" + AufgabenStatus.Unterbrochen.ID + ")) and";
	   }

	   if (Status != null)
		   Str += " unter.eStatus = " + Status.ID + " and";

	   if (Priorität != null)
		   Str += " unter.ePrioritaet = " + Priorität.ID + " and";

	   if (Bearbeiter != null)
	   {
		   // Holders of role "91" see the person's tasks in any status, while others don't see
		   // that person's tasks still in status Neu. In both cases tasks the current user
		   // assigned are included, because and binds tighter than or.
		   if (User.Current.IsInRole("91"))
			   Str += "(unter.bearbeiterID=" + Bearbeiter.ID + " or unter.auftraggeberID=" + User.Current.UserID + ") and";
		   else
			   Str += "(unter.bearbeiterID=" + Bearbeiter.ID + " and unter.eStatus!=" + AufgabenStatus.Neu.ID + " or unter.auftraggeberID=" + User.Current.UserID + ") and";
	   }
	   if (Projekt != null)
		   Str += " unter.ProjektID = " + Projekt.ID + " and";

	   // The text condition comes last, and a Suchtyp matching none of the four branches adds
	   // none.
	   if (Suchtyp == AufgabenSuchfelder.AlleFelder)
		   Str += SucheToolkit.GetSuchString(new string[] { "unter.aufgabenNummer", "unter.aBezeichnung", "unter.aBeschreibung" }, Suchbegriffe);
	   else if (Suchtyp == AufgabenSuchfelder.Nummer)
		   Str += SucheToolkit.GetSuchString(new string[] { "unter.aufgabenNummer" }, Suchbegriffe);
	   else if (Suchtyp == AufgabenSuchfelder.Bezeichnung)
		   Str += SucheToolkit.GetSuchString(new string[] { "unter.aBezeichnung" }, Suchbegriffe);
	   else if (Suchtyp == AufgabenSuchfelder.Beschreibung)
		   Str += SucheToolkit.GetSuchString(new string[] { "unter.aBeschreibung" }, Suchbegriffe);

		// The conditions above end in " and" with no trailing space, so these trims act only on
		// what SucheToolkit returned.
		if (Str.EndsWith("where "))
		   Str = Str.Substring(0, Str.Length - 6);

		if (Str.EndsWith("and "))
		   Str = Str.Substring(0, Str.Length - 4);

	   // In the second SELECT, haupt is the returned row and unter is its parent. The shared
	   // conditions on unter therefore pick tasks whose parent matches. The inner join on personal
	   // drops tasks without a matching Bearbeiter.
	   string Query = "SELECT unter.*, p.abezeichnung as projektbez, concat(per.aName,' ',per.aVName) as bearbeitername from aufgaben unter left join aufgaben haupt on unter.hauptaufgabenid = haupt.aufgabenid left join projekte p on unter.projektID=p.projektID join personal per on unter.bearbeiterID=per.persID"
		   + kat + "where " + Str + " union\r\n" +
			"\t\t\t\tSELECT haupt.*, p.abezeichnung as projektbez, concat(per.aName,' ',per.aVName) as bearbeitername from aufgaben haupt\r\n" +
			"\t\t\t\tleft join aufgaben unter on haupt.hauptaufgabenid = unter.aufgabenid\r\n" +
			"\t\t\t\tleft join projekte p on haupt.projektID=p.projektID join personal per on haupt.bearbeiterID=per.persID " +
							 kat + "where " + Str;

		// Adds the parents of matching tasks, and UNION drops rows repeated across the branches.
		if (HauptaufgabenAnzeigen)
			Query += " union \r\n" +
				"\t\t\t\tSELECT haupt.*, p.abezeichnung as projektbez , concat(per.aName,' ',per.aVName) as bearbeitername from aufgaben unter\r\n" +
				"\t\t\t\tleft join aufgaben haupt on unter.hauptaufgabenid=haupt.aufgabenid\r\n" +
				"\t\t\t\tleft join projekte p on haupt.projektID=p.projektID join personal per on haupt.bearbeiterID=per.persID " +
						kat + "where " + Str;

		// Sorting by hauptaufgabenid keeps a parent with its subtasks. The row whose aufgabenid
		// equals hauptaufgabenid sorts first, since false orders before true. Then come higher
		// priorities.
		Query += " order by hauptaufgabenid, aufgabenid!=hauptaufgabenid, ePrioritaet desc, eStatus asc, aufgabenID desc ";

		return Query;
	}
}
