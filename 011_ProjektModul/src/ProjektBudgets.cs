using DatabaseLibrary;
using FormularModul;
using System;
using WindowsControlLibrary.Benutzerverwaltung;

namespace ProjektModul
{
    /// <summary>
    /// Contains the logic to determine the project budget.
    /// </summary>
    public class ProjektBudgets
    {
        /// <summary>
        /// Static method to get the planned material costs for a given project and time period.
        /// </summary>
        /// <param name="Projekt">The project for which to get the planned material costs.</param>
        /// <param name="JahrVon">The starting year.</param>
        /// <param name="JahrBis">The ending year.</param>
        /// <returns>Returns the sum of planned material costs over the given time period.</returns>
        static decimal GetGesamtPlanMaterialkosten(Projekt Projekt, int JahrVon, int JahrBis)
        {
            // Sums planning rows for whole years only, both bounds inclusive, so a period of 2023
            // to 2024 covers every planning row of both years. A period with no planning rows
            // makes SUM yield no value, and that case returns 0.
            string SQL = "SELECT SUM(fpMaterialkosten) FROM projektPlanung p, projekte e WHERE p.projektID = e.projektID AND p.projektID = " + Projekt.ID.ToString() + " AND p.Jahr >= " + JahrVon.ToString() + " AND p.Jahr <= " + JahrBis.ToString();
            // The same query runs twice, once to test for null and once to parse, so the result
            // depends on the data not changing between the two calls.
            if (User.Current.Datenbankverbindung.gettext(SQL) == null)
                return 0;
            else
                return decimal.Parse(User.Current.Datenbankverbindung.gettext(SQL));
        }

        /// <summary>
        /// Static method to get the planned personnel costs for a given project and time period.
        /// </summary>
        /// <param name="Projekt">The project for which to get the planned personnel costs.</param>
        /// <param name="JahrVon">The starting year.</param>
        /// <param name="JahrBis">The ending year.</param>
        /// <returns>Returns the sum of planned personnel costs over the given time period.</returns>
        static decimal GetGesamtPlanPersonalkosten(Projekt Projekt, int JahrVon, int JahrBis)
        {
            // Follows the same rules as the material query: whole years, both bounds inclusive,
            // and 0 when no rows match.
            string SQL = "SELECT SUM(fpPersonalkosten) FROM projektPlanung p, projekte e WHERE p.projektID=e.ProjektID AND p.projektID = " + Projekt.ID.ToString() + " AND p.Jahr >= " + JahrVon.ToString() + " AND p.Jahr <= " + JahrBis.ToString();
            if (User.Current.Datenbankverbindung.gettext(SQL) == null)
                return 0;
            else
                return decimal.Parse(User.Current.Datenbankverbindung.gettext(SQL));
        }

        /// <summary>
        /// Static method to get the material costs for a given project and time period.
        /// </summary>
        /// <param name="Projekt">The project for which to get the material costs.</param>
        /// <param name="DatumVon">The starting date.</param>
        /// <param name="DatumBis">The ending date.</param>
        /// <returns>Returns the sum of material costs over the given time period.</returns>
        public static decimal Materialkosten(Projekt Projekt, DateTime DatumVon, DateTime DatumBis)
        {
            // The document type is compared as a number in the SQL text, so its string form must
            // stay an integer literal.
            double BelegtypEKER = 1610612741;
            // Counts only posted documents (bVerbucht = 1) of the one document type, with creation
            // dates inside the inclusive date range. Order line totals are reached through the
            // purchase line that links each order line to a document.
            string SQL = "SELECT sum(bp.fpgesamtpreis)" +
                "FROM  einkaufbeleg e, projekte p , `einkaufartikelpositionen`ep ,bestellungartikelpositionen bp " +
                "WHERE bp.ProjektID = p.projektID AND p.projektID = " + Projekt.ID.ToString() +
                " AND e.BelegTyp = " + BelegtypEKER.ToString() +
                " AND e.dateErstellung >= '" + DB_Connection.DateTimeToDBString(DatumVon) +
                "' AND e.dateErstellung <= '" + DB_Connection.DateTimeToDBString(DatumBis) +
                "' AND e.bVerbucht = 1 AND bp.Bestellungartikelpositionenid = ep.Bestellungartikelpositionenid AND ep.belegid = e.belegid";
            // When no posted document matches, SUM yields no value and the method returns 0
            // instead of parsing.
            if (User.Current.Datenbankverbindung.gettext(SQL) == null)
                return 0;
            else
                return decimal.Parse(User.Current.Datenbankverbindung.gettext(SQL));
        }

        /// <summary>
        /// Static method to get the personnel costs for a given project and time period.
        /// </summary>
        /// <param name="Projekt">The project for which to get the personnel costs.</param>
        /// <param name="DatumVon">The starting date.</param>
        /// <param name="DatumBis">The ending date.</param>
        /// <returns>Returns the sum of personnel costs over the given time period.</returns>
        public static decimal Personalkosten(Projekt Projekt, DateTime DatumVon, DateTime DatumBis)
        {
            decimal kosten;
            kosten = 0;
            // Own staff are costed as hours times their charge rate. ifnull turns an empty result
            // into 0, so the value read below is never null.
            string SQL = @"SELECT ifnull(sum(ps.fpstunden*p.verrechnung),0)as kosten 
					FROM projektstunden ps, 
					projektressourcen pr,
					personal p
					WHERE ps.ProjektRessourcenID=pr.ProjektRessourcenID
					AND pr.persid=p.persid and pr.projektID=" + Projekt.ID.ToString() +
                " AND ps.datedatum >= '" + DB_Connection.DateTimeToDBString(DatumVon) +
                "'AND ps.datedatum <= '" + DB_Connection.DateTimeToDBString(DatumBis) + "'";

            // Aggregate SQL always returns exactly one row, so this Read is expected to succeed.
            // The check guards only the read itself.
            using (IDataReaderEx dre = User.Current.Datenbankverbindung.getResultReaderEx(SQL))
            {
                if (dre.Read())
                {
                    kosten += dre.GetDecimal("kosten");
                }
            }

            // Temporary workers are summed separately at their own cost rate, because each
            // resource row points either to staff or to a temporary worker. The total is own staff
            // plus temporary workers, for example 40 h × 50 + 10 h × 70 = 2700.
            SQL = @"SELECT ifnull(sum(ps.fpstunden*l.fpkostensatz),0)as kosten 
					FROM projektstunden ps, 
					projektressourcen pr,
					leiharbeiter l
					WHERE ps.ProjektRessourcenID=pr.ProjektRessourcenID
					AND pr.leiharbID=l.leiharbID and pr.projektID=" + Projekt.ID.ToString() +
            " AND ps.datedatum >= '" + DB_Connection.DateTimeToDBString(DatumVon) +
            "'AND ps.datedatum <= '" + DB_Connection.DateTimeToDBString(DatumBis) + "'";

            using (IDataReaderEx dre = User.Current.Datenbankverbindung.getResultReaderEx(SQL))
            {
                if (dre.Read())
                {
                    kosten += dre.GetDecimal("kosten");
                }
            }
            return kosten;
        }

        /// <summary>
        /// Static method to get the balance of material costs for a given project and time period.
        /// </summary>
        /// <param name="Projekt">The project for which to get the balance of material costs.</param>
        /// <param name="DatumVon">The starting date.</param>
        /// <param name="DatumBis">The ending date.</param>
        /// <returns>Returns the balance of material costs over the given time period.</returns>
        public static decimal SaldoMaterialkosten(Projekt Projekt, DateTime DatumVon, DateTime DatumBis)
        {
            // Planned costs are taken by whole year, but actual costs only within the exact dates.
            // A period from 1 March to 30 June therefore sets the full year's plan against four
            // months of actual costs.
            return GetGesamtPlanMaterialkosten(Projekt, DatumVon.Year, DatumBis.Year) - Materialkosten(Projekt, DatumVon, DatumBis);
        }

        /// <summary>
        /// Static method to get the balance of personnel costs for a given project and time period.
        /// </summary>
        /// <param name="Projekt">The project for which to get the balance of personnel costs.</param>
        /// <param name="DatumVon">The starting date.</param>
        /// <param name="DatumBis">The ending date.</param>
        /// <returns>Returns the balance of personnel costs over the given time period.</returns>
        public static decimal SaldoPersonalkosten(Projekt Projekt, DateTime DatumVon, DateTime DatumBis)
        {
            // Uses the same year-versus-date split as the material balance. A negative result
            // means more was spent than planned.
            return GetGesamtPlanPersonalkosten(Projekt, DatumVon.Year, DatumBis.Year) - Personalkosten(Projekt, DatumVon, DatumBis);
        }
    }
}
