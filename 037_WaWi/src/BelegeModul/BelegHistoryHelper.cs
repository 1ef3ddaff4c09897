/*
 * Writes entries for added, deleted and changed document items into the document's history. Each
 * static method tests the object's type in the same order: article position, then text position,
 * then delivery address. It logs a type label plus a detail, which is the position number, an
 * empty string or the address's ToString, and returns after the first match. Any other type,
 * including null, throws NotImplementedException. The private constructor stops instances from
 * being created.
 */
using System;

namespace BelegeModul
{
    public class BelegHistoryHelper
    {
        private BelegHistoryHelper()
        {
        }

        public static void ItemHinzugefügt(IBeleg beleg, object obj)
        {
            // An as cast gives null when the type does not match, so an object that is both kinds
            // is logged only as an article position.
            IArtikelPosition ap = obj as IArtikelPosition;
            if (ap != null)
            {
                beleg.History.LogItemHinzugefügt("Artikelposition", ap == null ? "" : ap.BelegPositionsNummer);
                return;
            }
            ITextPosition tp = obj as ITextPosition;
            if (tp != null)
            {
                beleg.History.LogItemHinzugefügt("Textposition", "");
                return;
            }
            // Matched as a class, so subclasses of Lieferanschrift are logged here too.
            Lieferanschrift l = obj as Lieferanschrift;
            if (l != null)
            {
                beleg.History.LogItemHinzugefügt("Lieferanschrift", l.ToString());
                return;
            }
            throw new NotImplementedException();
        }

        public static void ItemGelöscht(IBeleg beleg, object obj)
        {
            IArtikelPosition ap = obj as IArtikelPosition;
            if (ap != null)
            {
                beleg.History.LogItemGelöscht("Artikelposition", ap == null ? "" : ap.BelegPositionsNummer);
                return;
            }
            ITextPosition tp = obj as ITextPosition;
            if (tp != null)
            {
                beleg.History.LogItemGelöscht("Textposition", "");
                return;
            }
            Lieferanschrift l = obj as Lieferanschrift;
            if (l != null)
            {
                beleg.History.LogItemGelöscht("Lieferanschrift", l.ToString());
                return;
            }
            throw new NotImplementedException();
        }

        public static void ItemGeändert(IBeleg beleg, object obj)
        {
            IArtikelPosition ap = obj as IArtikelPosition;
            if (ap != null)
            {
                beleg.History.LogItemGeändert("Artikelposition", ap == null ? "" : ap.BelegPositionsNummer);
                return;
            }
            ITextPosition tp = obj as ITextPosition;
            if (tp != null)
            {
                beleg.History.LogItemGeändert("Textposition", "");
                return;
            }
            Lieferanschrift l = obj as Lieferanschrift;
            if (l != null)
            {
                beleg.History.LogItemGeändert("Lieferanschrift", l.ToString());
                return;
            }
            throw new NotImplementedException();
        }
    }
}
