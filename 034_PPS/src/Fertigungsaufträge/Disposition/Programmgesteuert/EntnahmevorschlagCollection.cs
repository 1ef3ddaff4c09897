using System;
using System.Collections;

using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert {
    /// <summary>
    /// Klasse zur Verwaltung einer Liste von Entnahmevorschläge.
    /// </summary>
    public class EntnahmevorschlagCollection {
        // Datenhaltung
        ArrayList liste;

        // Konstruktoren
        public EntnahmevorschlagCollection() {
            // The list is created in every constructor, so the null checks in Add and Remove never
            // fail for instances built here.
            liste = new ArrayList();
        }

        /// <summary>
        /// liest eine ArbeitsgangPos
        /// </summary>
        /// <param name="techPos"></param>
        public EntnahmevorschlagCollection(TechnologiePosition techPos) {
            // Proposals loaded for the operation go through Add, so an entry that is already in
            // the list is added only once.
            liste = new ArrayList();

            // Alle Entnahmeliste aus der Datenbank laden und hinzufügen.
            foreach (Entnahmevorschlag vorschlag in Load(techPos))
                Add(vorschlag);
        }

        // Properties

        public int Count { get { return liste.Count; } }

        private ArrayList VorschlagListe { get { return liste; } }

        // Methoden

        /// <summary>Gibt einen Enumerator zurück, mit dem Sie die Auflistung durchlaufen können.</summary>
        /// <returns>Ein <see cref="T:System.Collections.IEnumerator" />-Objekt, das zum Durchlaufen der <see cref="T:System.Collections.ArrayList" />-Auflistung verwendet werden kann.</returns>
        /// <exception cref="T:System.InvalidOperationException">Die Auflistung wurde geändert, nachdem "Enumerator" instanziiert wurde.</exception>
        public IEnumerator GetEnumerator() {
            return liste.GetEnumerator();
        }

        /// <summary>
        /// Duplicates are ignored silently; ArrayList.Contains uses Equals, so whether two
        /// proposals count as equal depends on Entnahmevorschlag.
        /// </summary>
        public void Add(Entnahmevorschlag ev) {
            if (liste != null && !liste.Contains(ev))
                liste.Add(ev);
        }

        /// <summary>
        /// Removing a proposal that is not in the list throws instead of being ignored, unlike Add.
        /// </summary>
        public void Remove(Entnahmevorschlag ev) {
            if (liste != null && liste.Contains(ev))
                liste.Remove(ev);
            else
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Entnahmevorschlag konnte in der Zuordnungsliste nicht gefunden werden."));
        }

        public Entnahmevorschlag this[int index] {
            get {
                // Valid indexes run from 0 to Count - 1; an empty list rejects every index.
                if (index < 0 || index > Count - 1)
                    throw new IndexOutOfRangeException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));

                return (Entnahmevorschlag)liste[index];
            }
        }

        // Datenbankmethoden

        /// <summary>
        /// Läd die zu einem Arbeitsgang gehörenden Entnahmelisten von der Datenbank.
        /// </summary>
        public static EntnahmevorschlagCollection Load(TechnologiePosition techPos) {
            EntnahmevorschlagCollection returnWert = new EntnahmevorschlagCollection();

            // Without materials and assemblies the IN list would be empty and the filter invalid,
            // so an empty collection is returned without a query.
            if (techPos.MaterialCollection.Count + techPos.BaugruppenCollection.Count == 0)
                return returnWert;

            string where = "";
            // materialien hinzufügen falls vorhanden
            if (techPos.MaterialCollection.Count > 0) {
                where += "MatPosID IN (" + techPos.MaterialCollection[0].MatZuOrdnungID.ToString();
                // The first ID is written before the loop so that commas go only between IDs, e.g.
                // IDs 4, 7 and 9 give "MatPosID IN (4,7,9)".
                for (int i = 1; i < techPos.MaterialCollection.Count; i++)
                    where += "," + techPos.MaterialCollection[i].MatZuOrdnungID;
                where += ")";
            }

            // baugruppen hinzufügen falls vorhanden
            if (techPos.BaugruppenCollection.Count > 0) {
                // The OR is added only when a material clause exists, so an assembly-only position
                // gives "MatPosID IN (...)" with no leading OR.
                if (where != "")
                    where += " OR ";

                where += "MatPosID IN (" + techPos.BaugruppenCollection[0].MatZuOrdnungID.ToString();
                for (int i = 1; i < techPos.BaugruppenCollection.Count; i++)
                    where += "," + techPos.BaugruppenCollection[i].MatZuOrdnungID;
                where += ")";
            }

            // The whole condition is wrapped in brackets so the two OR-joined parts stay grouped
            // if the caller adds further conditions. AddRange skips Add, so duplicate checks do
            // not apply here.
            returnWert.liste.AddRange(Entnahmevorschlag.GetEntnahmevorschläge(" (" + where + ")"));

            return returnWert;
        }

        public static EntnahmevorschlagCollection Load(MatZuordnungBase matBgPos) {
            EntnahmevorschlagCollection returnWert = new EntnahmevorschlagCollection();

            returnWert.liste.AddRange(Entnahmevorschlag.GetEntnahmevorschläge("MatPosID=" + matBgPos.MatZuOrdnungID.ToString()));

            return returnWert;
        }

        /// <summary>
        /// The zero-quantity lookup runs only when the normal lookup finds nothing, so the two
        /// result sets are never mixed.
        /// </summary>
        public static EntnahmevorschlagCollection LoadAuchNullmenge(MatZuordnungBase matBgPos) {
            EntnahmevorschlagCollection returnWert = new EntnahmevorschlagCollection();

            returnWert.liste.AddRange(Entnahmevorschlag.GetEntnahmevorschläge("MatPosID=" + matBgPos.MatZuOrdnungID.ToString()));

            // wenn wir nichts gefunden haben, schauen wir ob ein NullMengeneintrag da war.
            if (returnWert.Count == 0)
                returnWert.liste.AddRange(Entnahmevorschlag.GetEntnahmevorschlägeAuchNull("MatPosID=" + matBgPos.MatZuOrdnungID.ToString()));

            return returnWert;
        }
    }
}
