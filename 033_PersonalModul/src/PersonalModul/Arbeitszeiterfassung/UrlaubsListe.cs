using System;
using System.Collections.Generic;
using DatabaseLibrary;
using PersonalModul.PersonalEinrichtung.Jahresabschluss;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PersonalModul.Arbeitszeiterfassung
{
    public class Urlaubsliste
    {
        public readonly Personal personal;
        public Urlaub urlaub;
        public readonly List<Urlaub> UListe = new List<Urlaub>();

        /// <summary>
        /// erstellt die Liste für alle gebuchten oder ungebuchten Urlaube
        /// </summary>
        /// <param name="Personal">Der Angestellte</param>
        /// <param name="Gebucht">Sollen die gebuchten oder ungebuchten Urlaube geladen werden?</param>
        public Urlaubsliste(Personal Personal, bool Gebucht)
        {
            personal = Personal;
            // The caller's order is kept, so the newest vacation comes first.
            foreach (int ID in personal.dbConn.getSingleColumn_Int32(
                "SELECT UrlaubID FROM urlaub WHERE PersID=" + personal.PersID + " AND bGebucht=? ORDER BY dateVon DESC", new Parameter("bGebucht", Gebucht)))
            {
                UListe.Add(new Urlaub(personal, ID));
            }
        }

        public Urlaubsliste(Personal Personal, DateTime Datum)
        {
            personal = Personal;
            List<int> liste = personal.dbConn.getSingleColumn_Int32(
                "SELECT UrlaubID FROM urlaub WHERE PersID=" + personal.PersID +
                " AND " + DbTools.ValueToDBValue(Datum) + ">=dateVon AND " +
                DbTools.ValueToDBValue(Datum) + "<=dateBis");

            if (liste.Count > 0)
                foreach (int ID in liste)
                {
                    UListe.Add(new Urlaub(personal, ID));
                }
        }

        /// <summary>
        /// erstellt die Liste für den angegebenen Monat
        /// </summary>
        /// <param name="Monat">Monat, für den die Liste erstellt werden soll (0 = ganzes Jahr)</param>
        /// <param name="Jahr">Jahr, für den die Liste erstellt werden soll.</param>
        /// <param name="Gebucht">Sollen die gebuchten oder ungebuchten Urlaube geladen werden?</param>
        public Urlaubsliste(Personal Personal, int Monat, int Jahr, bool Gebucht)
        {
            personal = Personal;
            DateTime VonDatum;
            if (Monat > 0)
                VonDatum = new DateTime(Jahr, Monat, 1);
            else
                VonDatum = new DateTime(Jahr, 1, 1);

            DateTime BisDatum;
            if (Monat > 0)
                BisDatum = new DateTime(Jahr, Monat, DateTime.DaysInMonth(Jahr, Monat));
            else
                BisDatum = new DateTime(Jahr, 12, 31);

            // The NOT(...) condition keeps every vacation that overlaps the period at all,
            // including ones that only reach into it. Month 0 selects the whole year.
            List<int> liste = personal.dbConn.getSingleColumn_Int32(
                "SELECT UrlaubID FROM urlaub WHERE PersID=" + personal.PersID + " AND NOT(dateBis<" + DbTools.ValueToDBValue(VonDatum) +
                " OR " + "dateVon>" + DbTools.ValueToDBValue(BisDatum) + ") " + (Gebucht ? " AND bGebucht= 1 " : "") + "ORDER BY dateVon");

            if (liste.Count > 0)
                foreach (int ID in liste)
                {
                    UListe.Add(new Urlaub(personal, ID));
                }
        }

        public Urlaubsliste(Personal Personal, DateTime Von, DateTime Bis)
        {
            personal = Personal;

            List<int> liste = personal.dbConn.getSingleColumn_Int32(
                "SELECT UrlaubID FROM urlaub WHERE PersID=" + personal.PersID + " AND NOT(dateBis<" + DbTools.ValueToDBValue(Von) +
                " OR " + "dateVon>" + DbTools.ValueToDBValue(Bis) + ") ORDER BY dateVon");

            if (liste.Count > 0)
                foreach (int ID in liste)
                {
                    UListe.Add(new Urlaub(personal, ID));
                }
        }

        /// <summary>
        /// diese Eigenschaft berechnet verbrauchtten Urlaub des aktuellen Jahres
        /// </summary>
        public decimal[] Genommen
        {
            get
            {
                decimal[] return_value = new decimal[3];
                decimal rechnen1 = 0;
                decimal rechnen = 0;
                decimal aktVJ = personal.RestVJ;
                foreach (Urlaub u in UListe)
                {
                    if (u.Urlaubsjahr == personal.AktAbschlussJahr + 1)
                        rechnen1 += u.Urlaubslänge; // Urlaub im aktuellen Jahr
                    else rechnen += u.Urlaubslänge; // Urlaub im Folgejahr
                }
                // Carried-over days that have expired are removed before this year's days are set
                // against the carry-over.
                if (personal.verfallenerUrl > 0)
                    aktVJ -= personal.verfallenerUrl;
                // Carried-over days are used up first. For example, with aktVJ 5, Gesamt 30 and 32
                // days in this year, the result is [1]=5, [0]=25 and [2]=2.
                if (rechnen1 >= aktVJ)
                { // VJ Urlaub
                    return_value[1] = aktVJ; // alle VJ Tage sind vergeben
                    rechnen1 -= return_value[1];
                    if (rechnen1 >= (Gesamt - return_value[1]))
                    {
                        return_value[0] = Gesamt - return_value[1]; // alle Tage dieses Jahres sind vergeben
                        return_value[2] = rechnen1 - return_value[0]; // der Rest in das Folgejahr
                    }
                    else
                    {
                        return_value[0] = rechnen1; // soviel Tage sind vergeben
                        return_value[2] = 0; // es sind keine Tage in das Folgejahr übertragen worden
                    }
                }
                else
                {
                    return_value[0] = 0; // es wurden noch keine Tage dieses Jahres genommen
                    return_value[1] = rechnen1; // die alten Tage sind soweit sie gereicht haben vergeben
                    return_value[2] = 0; // und in das Folgejar wurden auch noch keine Tage übertragen
                }
                return_value[2] += rechnen; // Urlaub im Folgejahr dazurechnen
                return return_value;
            }
        }
        /// <summary>
        /// Diese Eigenschaft berechnet die noch zur verfügung stehende Anzahl von Urlaubstagen
        /// im aktuellen Jahr
        /// </summary>
        public decimal Resttage
        {
            get
            {
                decimal[] tage = Genommen; // Tage im AktVJ, im NächstenVJ, im FolgeJahr 
                // Gesamt already includes RestVJ, so the carried-over days are subtracted here as
                // well.
                return Gesamt - tage[0] - tage[1];	// Gesamturlaub - AktVJ insgesamt - Vorjahr 
            }
        }

        /// <summary>
        /// Diese Eigenschaft berechnet die noch zur verfügung stehende Anzahl von Urlaubstagen
        /// vom nächsten Jahr
        /// </summary>
        public decimal ResttageFolgejahr
        {
            get
            {
                return personal.AnzUtage - Genommen[2];
                // die Anzahl der Tage die in diesem Jahr zur Verfügung stehen werden abzüglich der Tage im Folgejahr,
                // welche jetzt schon gebucht sind um die im Folgejahr noch verfügbaren Tage zu berechnet.
            }
        }

        public decimal Gesamt
        {
            // The total is the annual days plus remaining carry-over plus extra leave, minus
            // expired days, plus the balance brought forward by Vortragsdaten.
            get { return personal.AnzUtage + personal.RestVJ + personal.Zusatzurlaub - personal.verfallenerUrl + Vortragsdaten.VortragUrlaub(personal); }
        }
        public decimal GesamtFolgeJahr
        {
            get { return personal.AnzUtage; }
        }
        public void Delete()
        {
            // Deletes every vacation row for this employee, whatever its year or booking state.
            personal.dbConn.nonquery("DELETE FROM urlaub WHERE PersID=" + personal.PersID);
        }
        public decimal ResttageOhneAkt(int ID)
        {
            // Adds up this year's vacations, leaving out the one with the given ID so that it can
            // be re-checked against the remaining days.
            decimal resttage = 0;
            foreach (Urlaub u in UListe)
            {
                if (u.urlaubID != ID)
                {
                    if (u.Urlaubsjahr == personal.AktAbschlussJahr + 1)
                        resttage += u.Urlaubslänge;
                }
            }
            return (Gesamt - resttage);
        }
        public decimal ResttageOhneAktFolgejahr(int ID)
        {
            decimal resttage = 0;
            foreach (Urlaub u in UListe)
            {
                if (u.Urlaubsjahr == personal.AktAbschlussJahr + 2 && u.urlaubID != ID)
                {
                    resttage += u.Urlaubslänge;
                }
            }
            // Subtracted from GesamtFolgeJahr, the annual days of the next year.
            return (GesamtFolgeJahr - resttage);
        }
        public void Save()
        {
            foreach (Urlaub u in UListe)
            {
                u.Save();
            }
        }

        public void UrlaubeBuchen(int Jahr)
        {
            foreach (Urlaub u in UListe)
            {
                // Only the in-memory flag is changed; Save must be called afterwards to write it
                // to the database.
                if (u.Urlaubsjahr == Jahr)
                    u.gebucht = true;
            }
        }


        public static DateTime UStatus(Personal Pers, DateTime Date)
        {
            // Returns DateTime.MinValue when no vacation covers the given date.
            DateTime dt = new DateTime();
            // Uses the current user's connection and Pers.ID, not personal.dbConn and PersID.
            using (var reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT dateBis FROM urlaub WHERE PersID=" + Pers.ID +
                                                                                 " AND " + DbTools.ValueToDBValue(Date) + ">=dateVon AND " +
                                                                                 DbTools.ValueToDBValue(Date) + "<= dateBis"))
            {
                if (reader.Read())
                {
                    dt = reader.GetDateTime(0);
                }
            }
            return dt;
        }
    }
}
