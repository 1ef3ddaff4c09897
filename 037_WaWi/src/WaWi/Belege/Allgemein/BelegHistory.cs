/*
 * Records changes to a document's items in its change history. BelegHistory ties a document to the
 * base History through an association table, using the document ID and history ID columns and a
 * fixed set of entity parameters. BelegHistoryHelper turns an added, changed or deleted item into
 * a translated item label plus a detail text, and writes it through the document's History. Its
 * three methods use the same type tests in the same order and differ only in which Log method they
 * call.
 */
namespace WaWi.Belege.Allgemein
{
    using DatabaseLibrary.Base;
    using DatabaseLibrary.Dal;
    using System;
    using System.Windows.Forms;
    using WaWi.Belege.Interfaces;
    using WindowsControlLibrary.Änderungsverfolgung;
    using WindowsControlLibrary.Base.Helper;

    /// <summary>
    /// History for a single document; it keeps no state of its own beyond what the base constructor
    /// receives.
    /// </summary>
    public class BelegHistory : History
    {
        /// <summary>
        /// The two column arguments are the BelegID and HistoryID columns of the association table,
        /// which link the document's history entries to the document.
        /// </summary>
        public BelegHistory(IBeleg Beleg) : base(Beleg, EntityParams, Fenvito.Dal.Schema.Tables.Beleghistoryzuordnung.BelegID, Fenvito.Dal.Schema.Tables.Beleghistoryzuordnung.HistoryID)
        {
        }

        /// <summary>
        /// Builds a new EntityParams on every access, naming the entity "Beleg" with neuter gender
        /// and pointing it at the Einkaufbeleg table.
        /// </summary>
        private static EntityParams EntityParams
        {
            get
            {
                return new EntityParams { EntityBezeichnung = "Beleg", Tabelle = Fenvito.Dal.Schema.Tables.Einkaufbeleg, EntityGeschlecht = Geschlecht.Neuter };
            }
        }
    }

    /// <summary>
    /// Only static members; the private constructor stops instances from being created.
    /// </summary>
    public class BelegHistoryHelper
    {
        private BelegHistoryHelper()
        {
        }

        /// <summary>
        /// Type tests run in a fixed order. IArtikelPosition is tested before ITextPosition, so an
        /// object that implements both is logged as an article position. A null Obj fails every
        /// test and ends in NotSupportedException.
        /// </summary>
        public static void ItemGeändert(IBeleg Beleg, object Obj)
        {
            IArtikelPosition position = Obj as IArtikelPosition;
            if (position != null)
            {
                // The history position number is used only when the object is a
                // BasisArtikelPosition with belegpositonsnummerhistorieverwenden set; otherwise
                // BelegPositionsNummer is used. The article number is appended after ": " only
                // when Artikel is not null, so number 3 with article "A-100" gives "3: A-100", and
                // without an article just "3".
                if ((position is WaWi.Belege.Base.BasisArtikelPosition) && ((WaWi.Belege.Base.BasisArtikelPosition)position).belegpositonsnummerhistorieverwenden)
                {
                    Beleg.History.LogItemGeändert(WindowsControlLibrary.Globalization.Sprachtools.Translate("Artikelposition"), (position == null) ? "" : (((WaWi.Belege.Base.BasisArtikelPosition)position).BelegPositionsNummerHistorie + ((position.Artikel != null) ? (": " + position.Artikel.Artikelnummer) : "")));
                }
                else
                {
                    Beleg.History.LogItemGeändert(WindowsControlLibrary.Globalization.Sprachtools.Translate("Artikelposition"), (position == null) ? "" : (position.BelegPositionsNummer + ((position.Artikel != null) ? (": " + position.Artikel.Artikelnummer) : "")));
                }
            }
            else if (Obj is ITextPosition)
            {
                // Text positions are logged with an empty detail text, so the entry shows only the
                // translated label.
                Beleg.History.LogItemGeändert(WindowsControlLibrary.Globalization.Sprachtools.Translate("Textposition"), "");
            }
            else
            {
                Lieferanschrift La = Obj as Lieferanschrift;
                if (La != null)
                {
                    // The delivery address detail is whatever Lieferanschrift.ToString returns.
                    Beleg.History.LogItemGeändert(WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferanschrift"), La.ToString());
                }
                else
                {
                    // Any other item type is rejected instead of being logged without a label.
                    throw new NotSupportedException();
                }
            }
        }

        /// <summary>
        /// Uses the same labels and details as ItemGeändert, but writes them through
        /// LogItemGelöscht.
        /// </summary>
        public static void ItemGelöscht(IBeleg Beleg, object Obj)
        {
            IArtikelPosition position = Obj as IArtikelPosition;
            if (position != null)
            {
                if ((position is WaWi.Belege.Base.BasisArtikelPosition) && ((WaWi.Belege.Base.BasisArtikelPosition)position).belegpositonsnummerhistorieverwenden)
                {
                    Beleg.History.LogItemGelöscht(WindowsControlLibrary.Globalization.Sprachtools.Translate("Artikelposition"), (position == null) ? "" : (((WaWi.Belege.Base.BasisArtikelPosition)position).BelegPositionsNummerHistorie + ((position.Artikel != null) ? (": " + position.Artikel.Artikelnummer) : "")));
                }
                else
                {
                    Beleg.History.LogItemGelöscht(WindowsControlLibrary.Globalization.Sprachtools.Translate("Artikelposition"), (position == null) ? "" : (position.BelegPositionsNummer + ((position.Artikel != null) ? (": " + position.Artikel.Artikelnummer) : "")));
                }
            }
            else if (Obj is ITextPosition)
            {
                Beleg.History.LogItemGelöscht(WindowsControlLibrary.Globalization.Sprachtools.Translate("Textposition"), "");
            }
            else
            {
                Lieferanschrift La = Obj as Lieferanschrift;
                if (La != null)
                {
                    Beleg.History.LogItemGelöscht(WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferanschrift"), La.ToString());
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }

        /// <summary>
        /// Uses the same labels and details as ItemGeändert, but writes them through
        /// LogItemHinzugefügt.
        /// </summary>
        public static void ItemHinzugefügt(IBeleg Beleg, object Obj)
        {
            IArtikelPosition position = Obj as IArtikelPosition;
            if (position != null)
            {
                if ((position is WaWi.Belege.Base.BasisArtikelPosition) && ((WaWi.Belege.Base.BasisArtikelPosition)position).belegpositonsnummerhistorieverwenden)
                {
                    Beleg.History.LogItemHinzugefügt(WindowsControlLibrary.Globalization.Sprachtools.Translate("Artikelposition"), (position == null) ? "" : (((WaWi.Belege.Base.BasisArtikelPosition)position).BelegPositionsNummerHistorie + ((position.Artikel != null) ? (": " + position.Artikel.Artikelnummer) : "")));
                }
                else
                {
                    Beleg.History.LogItemHinzugefügt(WindowsControlLibrary.Globalization.Sprachtools.Translate("Artikelposition"), (position == null) ? "" : (position.BelegPositionsNummer + ((position.Artikel != null) ? (": " + position.Artikel.Artikelnummer) : "")));
                }
            }
            else if (Obj is ITextPosition)
            {
                Beleg.History.LogItemHinzugefügt(WindowsControlLibrary.Globalization.Sprachtools.Translate("Textposition"), "");
            }
            else
            {
                Lieferanschrift La = Obj as Lieferanschrift;
                if (La != null)
                {
                    Beleg.History.LogItemHinzugefügt(WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferanschrift"), La.ToString());
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }
    }
}
