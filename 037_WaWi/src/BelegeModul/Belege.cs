/*
 * Gathers static helpers for purchase and sales documents: loading or creating a document by type,
 * choosing a contact person, price, discount and weight arithmetic, and resolving article or
 * bill-of-materials positions into stock objects with storage locations. The unit-price methods
 * round the price up and then call the total-price methods again to measure the rounding rest.
 * BasisPositionsArtikelIDListe builds the stock object list that the delivery checks then test
 * against planned stock per storage location. Several checks open dialogs or message boxes and so
 * must run on the UI thread. The class keeps one field, a lazily fetched setup object.
 */
using System;
using WindowsControlLibrary.Belege;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using LagerModul;
using PersonalModul;
namespace BelegeModul
{
	/// <summary>
	/// Only static members are declared, and the private constructor below stops anyone from
	/// creating an instance, so every call goes through the type name.
	/// </summary>
	public class Belege
	{
        #region Const

        public static readonly int Rüstschein = 1;
        public static readonly int Einlagerung = 2;
		public const int StSchlCount = 3;

        #endregion
        /// <summary>
        /// Stays null until the Einrichtung property is first read. After that the same object is
        /// returned for the life of the process, because nothing in this class clears or replaces
        /// it.
        /// </summary>
        private static WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung einr = null;
        private Belege()
        {
        }
        private static WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung Einrichtung
        {
            get
            {
                // Fetches the setup on the first read only. Later reads reuse it, so changes made
                // to the setup afterwards are not seen through this property.
                if (einr == null)
                {
                    einr = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();
                }
                return einr;
            }
        }

        /// <summary>
        /// Ermittelt wieviele NachkommaStellen die Einzelpreise in der Positionstabelle anzeigen dürfen
        /// </summary>
        public static int AnzahlEinzelpreisNKS
        {
            get
            {
                // Comes from the cached setup object, so the value is the one that was current
                // when the setup was first fetched.
                return Einrichtung.EinzelpreiseNKS;
            }
        }

        /// <summary>
        /// gibt den bestmöglichsten Ansprechpartner für einen bestimmten Belegtyp
        /// </summary>
        /// <param name="nurPassendeOderEinziger"> falls kein passender vorhanden ist und nur ein zulässiger
        /// vorhanden ist wird dieser ausgewählt</param>
        public static GeschäftspartnerModul.Ansprechpartner AnspVorauswahl(
            BelegTyp typ, GeschäftspartnerModul.Geschäftspartner firma,
            bool nurPassendeOderEinziger)
        {
            // Returns null when the partner has no contact list or an empty one. The partner
            // itself must not be null, because its list is read without a check.
            if ((firma.Ansprechpartner == null) ||
                (firma.Ansprechpartner.Count == 0))
            {
                return null;
            }
            // First pass: the first non-archived contact, in list order, whose responsibility flag
            // fits the document type wins. For example, Bestellung, Rahmenbestellung,
            // Liefermeldung, Auftrag, Rahmenauftrag and Auftragsbestätigung all test the Auftrag
            // flag, and Lieferschein accepts either VersandInfo or Lieferschein. A type not named
            // in this condition never matches here.
            foreach (GeschäftspartnerModul.Ansprechpartner isp in
                firma.Ansprechpartner)
            {
                if (((typ == BelegTyp.Anfrage) && (isp.Angebot)) ||
                    ((typ == BelegTyp.Bestellung) && (isp.Auftrag)) ||
                    ((typ == BelegTyp.Rahmenbestellung) && (isp.Auftrag)) ||
                    ((typ == BelegTyp.AbschlagsrechnungVonLieferant) && (isp.Rechnung)) ||
                    ((typ == BelegTyp.Eingangsrechnung) && (isp.Rechnung)) ||
                    ((typ == BelegTyp.GutschriftVonLieferant) && (isp.Gutschrift)) ||
                    ((typ == BelegTyp.RetoureAnLieferant) && (isp.Rueckgabe)) ||
                    ((typ == BelegTyp.RetourenanfrageAnLieferant) && (isp.Rueckgabe)) ||
                    ((typ == BelegTyp.Lieferantenlieferschein) && (isp.Lieferschein)) ||
                    ((typ == BelegTyp.Liefermeldung) && (isp.Auftrag)) ||
                    ((typ == BelegTyp.Angebot) && (isp.Angebot)) ||
                    ((typ == BelegTyp.Auftrag) && (isp.Auftrag)) ||
                    ((typ == BelegTyp.Rahmenauftrag) && (isp.Auftrag)) ||
                    ((typ == BelegTyp.Lieferschein) && (isp.VersandInfo)) ||
                    ((typ == BelegTyp.Lieferschein) && (isp.Lieferschein)) ||
                    ((typ == BelegTyp.Rechnung) && (isp.Rechnung)) ||
                    ((typ == BelegTyp.Abschlagsrechnung) && (isp.Rechnung)) ||
                    ((typ == BelegTyp.Retoure) && (isp.Rueckgabe)) ||
                    ((typ == BelegTyp.Retourenanfrage) && (isp.Rueckgabe)) ||
                    ((typ == BelegTyp.Gutschrift) && (isp.Gutschrift)) ||
                    ((typ == BelegTyp.Auftragsbestätigung) && (isp.Auftrag)))
                {
                    // A matching contact that is archived is passed over, and the search goes on
                    // with the next entry instead of returning.
                    if (!isp.Archiviert)
                    {
                        return isp;
                    }
                }
            }
            // With nurPassendeOderEinziger set, the fallback to any contact is only allowed when
            // the partner has exactly one contact. The count includes archived contacts, so one
            // active contact plus one archived contact gives a count of two, and the result is
            // null.
            if (nurPassendeOderEinziger && firma.Ansprechpartner.Count > 1)
            {
                return null;
            }
            // Second pass: the first non-archived contact is taken whatever its flags say. If
            // every contact is archived, the result is null.
            foreach (GeschäftspartnerModul.Ansprechpartner isp in
                firma.Ansprechpartner)
            {
                if (!isp.Archiviert)
                {
                    return isp;
                }
            }
            return null;
        }
        /// <summary>
        /// gibt den bestmöglichsten Ansprechpartner für einen bestimmten Belegtyp
        /// </summary>
        public static GeschäftspartnerModul.Ansprechpartner AnspVorauswahl(
            BelegTyp typ, GeschäftspartnerModul.Geschäftspartner firma)
        {
            // Passes false, so when no contact fits the type the first non-archived contact is
            // taken.
            return AnspVorauswahl(typ, firma, false);
        }
		/// <summary>
		/// Lädt einen beliebigen Beleg und gibt ihn als IBeleg-Interfacereferenz zurück
		/// </summary>
		public static IBeleg BelegLaden(int id)
        {
            try
            {
                // Sales documents are also looked up in the einkaufbeleg table, and the type
                // decides which class is built. The query adds 0 so that the database returns a
                // number, which int.Parse reads and casts to BelegTyp.
                BelegTyp typ = (BelegTyp)int.Parse(
                    Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select belegtyp+0 from einkaufbeleg where belegID=" + id));
                // Purchase types are checked first and then sales types. A type that belongs to
                // neither group ends in the ApplicationException below.
                if (BelegTypen.IsEinkaufbeleg(typ))
                {
                    return new EinkaufsModul.EinkaufsBeleg(id);
                }
                if (BelegTypen.IsVerkaufbeleg(typ))
                {
                    return new VerkaufsModul.VerkaufsBeleg(id);
                }
                // This ApplicationException is not a case of the ArgumentNullException handler
                // below, so the caller gets it unchanged.
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Unbekannter Belegtyp"));
            }
            catch (ArgumentNullException)
            {
                // int.Parse throws ArgumentNullException when the query returns null text, and
                // this is reported as a document that was not found. A FormatException from text
                // that is not a number is not caught here.
                throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der gewünschte Beleg konnte nicht gefunden werden"));
            }
		}

        public static WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit GetGewicht(IBeleg beleg)
        {
            // Reloads the positions before adding up the weights, so the result reflects the
            // stored state and not unsaved edits.
            return GetGewicht(beleg, true);
        }

        /// <summary>
        /// Berechnet das Gesamtgewicht des Belegs anhand der Positionen
        /// </summary>		
        public static WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit GetGewicht(IBeleg beleg, bool ReloadPositions)
        {
            // Null means that no position has contributed a weight yet. If it is still null after
            // the loop, a zero value is returned instead.
            WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit gewicht = null;
            if (ReloadPositions)
            {
                // With ReloadPositions false, the positions already loaded on the document are
                // used, including any changes not yet saved.
                beleg.LoadPositions();
            }
            foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
            {
                // Positions with no article, or whose article has no weight, are skipped and do
                // not count.
                if (pos.Artikel != null && pos.Artikel.Gewicht != null)
                {
                    // Adds the article weight times the position quantity. Units are handled by
                    // WertEinheit arithmetic, and no conversion factor is applied, unlike in
                    // GetBelegGesamtgewicht.
                    gewicht += pos.Artikel.Gewicht * pos.Menge;
                }
            }
            if (gewicht == null)
            {
                // The zero result uses the same unit ID that GetBelegGesamtgewicht converts
                // weights into.
                return new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0, WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(19));
            }
            return gewicht;
        }

		/// <summary>
		/// Erzeugt einen Beleg seines Typs
		/// </summary>
        public static IBeleg BelegErzeugen(BelegTyp typ)
        {
            // The type decides the class in the same order as in BelegLaden: purchase first, then
            // sales. Any other type throws an ApplicationException.
            if (BelegTypen.IsEinkaufbeleg(typ))
            {
                return new EinkaufsModul.EinkaufsBeleg(typ);
            }
            if (BelegTypen.IsVerkaufbeleg(typ))
            {
                return new VerkaufsModul.VerkaufsBeleg(typ);
            }
            throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Unbekannter BelegTyp"));
        }

        /// <summary>
        /// Berechnet den begonnen Preis einer eines Artikels bzw einer Stückliste
        /// </summary>		
        public static decimal PositionsGesamtpreisBerechnen(decimal einzelpreis,
            decimal einzelpreismenge, decimal menge, decimal rabatt, bool verkaufseinheitausgewählt)
        {
            // Works out the total as price times quantity, then subtracts rabatt as a percentage.
            // Example: price 12.50 per 10 units, quantity 4, rabatt 10 gives 12.50 * 4 / 10 =
            // 5.00, less 10 % = 4.50.
            decimal erg = 0;
            if (verkaufseinheitausgewählt)
            {
                // When the sale unit is selected, the price applies to one unit. Example: 12.50 *
                // 4 = 50, and with 10 % off the result is 45.
                erg = einzelpreis * menge;
            }
            else
            {
                // Otherwise the price refers to einzelpreismenge units, so an einzelpreismenge of
                // 0 throws DivideByZeroException.
                erg = einzelpreis * menge / einzelpreismenge;
            }
            // A rabatt of 100 gives 0 and a negative rabatt raises the total. Only the discounted
            // value is rounded, never the intermediate product.
            return WindowsControlLibrary.FMath.Round(erg - (erg * (rabatt / 100)));
        }

        /// <summary>
        /// Berechnet den begonnen Preis einer eines Artikels bzw einer Stückliste
        /// </summary>		
        public static decimal PositionsGesamtpreisBerechnen(decimal einzelpreis,
            decimal einzelpreismenge, decimal menge, decimal rabatt, int nks, bool verkaufseinheitausgewählt)
        {
            // Uses the same arithmetic as the overload without nks. The only difference is that
            // nks is passed to FMath.Round in the last step.
            decimal erg = 0;
            if (verkaufseinheitausgewählt)
            {
                erg = einzelpreis * menge;
            }
            else
            {
                erg = einzelpreis * menge / einzelpreismenge;
            }
            // Because nks is handed to the rounding call, a recomputed total here can differ from
            // the other overload only in its rounding.
            return WindowsControlLibrary.FMath.Round(erg - (erg * (rabatt / 100)), nks);
        }

        /// <summary>
        /// Rundet einen Geldbetrag gemäß der Rechenregel auf einen Rappen auf.
        /// </summary>
        /// <param name="a">der aufzurundende Preis</param>
        /// <returns>aufgerundeter Preis</returns>
        private static decimal Aufrunden(decimal a)
        {
            // Adds 0.99 and truncates, so positive values move up to the next whole number.
            // Example: 1234.5 becomes 1235.49 and then 1235, while 5 becomes 5.99 and stays 5. A
            // fraction below 0.01 is dropped: 123.005 becomes 123. Callers scale by 100 first, so
            // one step here is one hundredth of the price.
            if (a >= 0)
            {
                return decimal.Truncate(a + ((decimal)99 / (decimal)100));
            }
            else
            {
                // Truncating a negative value moves it toward zero. Example: -1.7 becomes -1,
                // which is also rounding up.
                return decimal.Truncate(a);
            }
        }

        /// <summary>
        /// Berechnet den Einzelpreis einer eines Artikels bzw einer Stückliste
        /// </summary>
        /// <param name="rundungsRestRabatt">Rabatt, der durch Rundung des Einzelpreises entsteht</param>
        /// 
        public static decimal PositionsEinzelpreisBerechnen(decimal gesamtpreis,
            decimal einzelpreismenge, decimal menge, decimal rabatt,
            out decimal rundungsRestRabatt, bool verkaufseinheitausgewählt)
        {
            // 0. Gesamtpreis ohne Rabatt
            decimal gesamtpreisOhneRabatt = gesamtpreis / (100 - rabatt) * 100;

            // 1. Einzelpreis = Gesamtpreis / Menge
            decimal einzelpreis = 0;
            // The undiscounted total above divides by 100 - rabatt, so a rabatt of 100 throws
            // DivideByZeroException. A quantity of 0 also throws in both branches.
            if (verkaufseinheitausgewählt)
            {
                // Price per single unit, rounded up to hundredths. Example: total 45 at 10 % is 50
                // undiscounted, and 50 / 3 = 16.666…; times 100 this is 1666.67, which rounds up
                // to 1667, giving 16.67. Recomputing gives 16.67 * 3 = 50.01, less 10 % = 45.009,
                // and RabattBerechnen receives this value together with the requested 45.
                einzelpreis = Aufrunden(gesamtpreisOhneRabatt / menge * 100) / 100;
            }
            else
            {
                // Price per einzelpreismenge units. Example: 50 undiscounted, quantity 3,
                // einzelpreismenge 10 gives 166.666…, which rounds up to 166.67. After that, the
                // total is recomputed with the rounded price and the same discount, and the gap
                // becomes rundungsRestRabatt.
                einzelpreis = Aufrunden(gesamtpreisOhneRabatt / menge * einzelpreismenge
                    * 100) / 100;
            }

            // 2. Gesamtpreis wird mit gerundetem Einzelpreis erneut berechnet
            decimal gesamtpreisM = PositionsGesamtpreisBerechnen(einzelpreis,
                einzelpreismenge, menge, rabatt, verkaufseinheitausgewählt);

            // 3. Ermitteln des durch die Rundung entstehenden Rundungsrests
            rundungsRestRabatt = WindowsControlLibrary.FMath.RabattBerechnen(gesamtpreisM, gesamtpreis);

            // 4. Rückgabewert
            return einzelpreis;
        }

        /// <summary>
        /// Berechnet den Einzelpreis einer eines Artikels bzw einer Stückliste
        /// </summary>
        /// <param name="rundungsRestRabatt">Rabatt, der durch Rundung des Einzelpreises entsteht</param>
        /// 
        public static decimal PositionsEinzelpreisBerechnen(decimal gesamtpreis,
            decimal einzelpreismenge, decimal menge, decimal rabatt,
            out decimal rundungsRestRabatt, int nks, bool verkaufseinheitausgewählt)
        {
            // 0. Gesamtpreis ohne Rabatt
            decimal gesamtpreisOhneRabatt = gesamtpreis / (100 - rabatt) * 100;
            // 1. Einzelpreis = Gesamtpreis / Menge
            decimal einzelpreis = 0;
            // Same steps as the overload without nks. Here the recomputed total is rounded with
            // nks, and that rounding feeds into rundungsRestRabatt.
            if (verkaufseinheitausgewählt)
            {
                // Per single unit with the same round-up to hundredths. The rounding of the unit
                // price ignores nks and always works to two places.
                einzelpreis = Aufrunden(gesamtpreisOhneRabatt / menge * 100) / 100;
            }
            else
            {
                // Per einzelpreismenge units. As in the other overload, a quantity of 0 or a
                // rabatt of 100 makes the divisions throw.
                einzelpreis = Aufrunden(gesamtpreisOhneRabatt / menge * einzelpreismenge
                    * 100) / 100;
            }
            // 2. Gesamtpreis wird mit gerundetem Einzelpreis erneut berechnet
            decimal gesamtpreisM = PositionsGesamtpreisBerechnen(einzelpreis,
                einzelpreismenge, menge, rabatt, nks, verkaufseinheitausgewählt);
            // 3. Ermitteln des durch die Rundung entstehenden Rundungsrests
            rundungsRestRabatt = WindowsControlLibrary.FMath.RabattBerechnen(gesamtpreisM, gesamtpreis);
            // 4. Rückgabewert
            return einzelpreis;
        }

        /// <summary>
        /// Berechnet den gesamten Einkaufspreis einer einer pOS
        /// </summary>		
        public static decimal GesamtEkpBerechnen(decimal ekp, decimal menge,
            decimal vkPreisProMenge)
        {
            // No rounding is applied. Example: ekp 2.40, quantity 5, vkPreisProMenge 1 gives 12. A
            // vkPreisProMenge of 0 throws DivideByZeroException.
            return ekp * menge / vkPreisProMenge;
        }

        /// <summary>
        /// Berechnet den Rabatt einer Position, wenn der Einzelpreis bekannt ist.
        /// </summary>
        public static decimal PositionsRabattBerechnen(decimal gesamtpreis,
            decimal einzelpreis, decimal einzelpreismenge, decimal menge, bool verkaufseinheitausgewählt)
        {
            // Undoes the total-price formula: the list total is computed first, and then the share
            // by which gesamtpreis falls short of it.
            decimal ergebnis = 0;
            if (verkaufseinheitausgewählt)
            {
                // Example: price 12.50 per unit and quantity 4 give a list total of 50.
                ergebnis = einzelpreis * menge;
            }
            else
            {
                // Example: 12.50 per 10 units and quantity 4 give a list total of 5. A gesamtpreis
                // of 4.50 then yields (5 - 4.50) / 5 * 100 = 10.
                ergebnis = einzelpreis * menge / einzelpreismenge;
            }
            if (ergebnis == 0)
            {
                // A list total of 0, for example from a zero price or quantity, returns 0 instead
                // of dividing by zero.
                return 0;
            }
            else
            {
                // A gesamtpreis above the list total gives a negative discount.
                return (ergebnis - gesamtpreis) / ergebnis * 100;
            }
        }

        /// <summary>
        /// Gibt für einen gegebenen Artikel oder eine Stückliste (bzw. Position einer solchen) eine List von
        /// Objekten aller zugewiesenen Artikel
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        public static List<ArtikelObjekt> PositionsArtikelIDListe(IArtikelPosition Pos)
        {
            // Uses the position's own stock-managed record and quantity, and its single objects
            // such as serial numbers are taken into account.
            return BasisPositionsArtikelIDListe(Pos, Pos.LagerführungsDatensatz, Pos.Menge, false);
        }

        /// <summary>
        /// Hilfsfunktion für BasisArtikelAuswahlBereich
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        public static List<ArtikelObjekt> BasisPositionsArtikelIDListe(IArtikelPosition Pos, IDatensatz ArtikelObjekt, decimal Menge)
        {
            // Passes KeineSerials as false, exactly as PositionsArtikelIDListe does.
            return BasisPositionsArtikelIDListe(Pos, ArtikelObjekt, Menge, false);
        }

        /// <summary>
        /// Hilfsfunktion für BasisArtikelAuswahlBereich
        /// </summary>
        public static List<ArtikelObjekt> BasisPositionsArtikelIDListe(IArtikelPosition Pos, IDatensatz ArtikelObjekt, decimal Menge, bool KeineSerials)
        {
            // Rückgabe
            List<LagerModul.ArtikelObjekt> ArtikelIDListe = new List<LagerModul.ArtikelObjekt>();

            // Umrechnungsfaktor VK -> EK
            decimal UmrFaktorVkEk;
            // Sets the factor that converts quantities of the result entries. It applies only to
            // purchase documents, return-to-stock positions and positions with a supplier article,
            // and only when the sale unit is not selected. Example: with factor 12 and quantity 2,
            // the stock object gets quantity 24. In every other case the factor is 1.
            if (BelegTypen.IsEinkaufbeleg(Pos.Beleg.BelegTyp)
                || (Pos.PositionsTyp == PositionsTyp.Rücklagerung)
                || Pos.LieferantenartikelID > 0)
            {
                if (!Pos.bVerkaufseinheitAusgewählt)
                {
                    UmrFaktorVkEk = Pos.EinheitUmrechnungsFaktorZurBerechnung;
                }
                else
                {
                    UmrFaktorVkEk = 1;
                }
            }
            else
            {
                UmrFaktorVkEk = 1;
            }

            // Kopieren oder erzeugen
            if ((Pos.PositionsTyp == PositionsTyp.Artikel)
                || (Pos.PositionsTyp == PositionsTyp.Auftragsposition)
                || (Pos.PositionsTyp == PositionsTyp.Rücklagerung)
                    || (Pos.PositionsTyp == PositionsTyp.Auslagerung))
            {
                // Wenn ein Artikel zugewiesen ist
                if (ArtikelObjekt != null)
                {
                    // Article, order, return-to-stock and removal positions with a record get
                    // here, and the cast throws when that record is not an Artikel. Position types
                    // other than these four and StücklistenKopf produce an empty list.
                    WaWi.Artikel.Artikelstamm.Artikel Artikel = (WaWi.Artikel.Artikelstamm.Artikel)ArtikelObjekt;

                    // Viele Positionen ohne EO zulässig, falls NICHT eins zu eins besetzt wird
                    KeineSerials = false;
                    // OffeneMenge is the part of Menge that no single object covers yet. It
                    // decides below whether a plain entry without an object is still added.
                    decimal OffeneMenge = Menge;

                    // bilden der einzelnen Positionen
                    if (!KeineSerials && Pos.EinzelObjekte.Count > 0)
                    {
                        // Each single object with a non-zero RestMenge becomes one entry, with its
                        // own scaled quantity, article and location. Its full Menge, not its
                        // RestMenge, is subtracted. Example: Menge 10 with objects of 3 and 4
                        // leaves OffeneMenge at 3.
                        foreach (IPositionsEinzelObjekt_Ex pEO in Pos.EinzelObjekte)
                        {
                            // Objects whose RestMenge is 0 are left out and are not subtracted
                            // from OffeneMenge.
                            if (pEO.RestMenge != 0)
                            {
                                OffeneMenge -= pEO.Menge;
                                LagerModul.ArtikelObjekt ao = new LagerModul.ArtikelObjekt();
                                ao.ArtikelID = ArtikelObjekt.ID;
                                ao.Menge = pEO.Menge * UmrFaktorVkEk;
                                ao.Artikel = pEO.Artikel;
                                ao.LagerObjekt = pEO;
                                // Bei Rücklagerung soll das Lagerobjekt dort
                                // eingelagert werden, wo es ausgelagert wurde,
                                // auch bei teilweiser Rücklagerung aus mehreren
                                // ausgelagerten LagerObjekten
                                if (BelegTypen.IsEinkaufbeleg(Pos.BestellungsPosition.Beleg.BelegTyp)
                                    && Pos.PositionsTyp != PositionsTyp.Auslagerung &&
                                        pEO.Position is FolgeArtikelPosition
                                        && Pos.ZielLager != null && !Pos.ZielLager.IsZwischenlager)
                                {
                                    // This applies on purchase orders when the object belongs to a
                                    // follow-up article position and the target storage is not an
                                    // intermediate store. The loop walks back through earlier
                                    // objects until it finds a PositionsEinzelObjekt, and that
                                    // object's location is used. If the chain ends in null, the
                                    // object's own location is used instead.
                                    IPositionsEinzelObjekt vor = pEO.VorgängerObjekt;
                                    while (!(vor is PositionsEinzelObjekt))
                                    {
                                        vor = vor.VorgängerObjekt;
                                        if (vor == null) { break; }
                                    }
                                    if (vor == null)
                                    {
                                        ao.LagerPlatz = pEO.Lagerplatz;
                                    }
                                    else
                                    {
                                        ao.LagerPlatz = vor.Lagerplatz;
                                    }
                                }
                                else
                                {
                                    ao.LagerPlatz = pEO.Lagerplatz;
                                }
                                // Each entry gets the cost price from GetEkpFürLager. Purchase
                                // documents take the unit price, and sales documents take a
                                // cleaned-up EKP.
                                ao.EKP = GetEkpFürLager(Pos);
                                ao.LagerplanungsObjekt = Pos;
                                ArtikelIDListe.Add(ao);
                            }
                        }
                        // The part of the position quantity that no object covers is added as one
                        // more entry. Its size is Pos.Menge minus the object total. Absolute
                        // values are compared so that negative return quantities work too.
                        // Example: Menge 10 and objects totalling 7 give an extra entry of 3.
                        if (Math.Abs(Pos.EinzelObjekte.GesamtMenge) < Math.Abs(Pos.Menge))
                        {
                            // Setting OffeneMenge to 0 keeps the block below from adding the same
                            // remainder a second time.
                            OffeneMenge = 0;
                            LagerModul.ArtikelObjekt ao = new LagerModul.ArtikelObjekt();
                            ao.ArtikelID = ArtikelObjekt.ID;
                            ao.Menge = (Pos.Menge - Pos.EinzelObjekte.GesamtMenge) * UmrFaktorVkEk;
                            ao.Artikel = Artikel;
                            ao.EKP = GetEkpFürLager(Pos);
                            ao.LagerplanungsObjekt = Pos;
                            // A removal that is not being deleted takes goods from the source
                            // storage. Every other case books to the target storage.
                            if (Pos.PositionsTyp == PositionsTyp.Auslagerung
                                    && !Pos.WirdGelöscht)
                            {
                                ao.LagerPlatz = Pos.Ausgangslager;
                            }
                            else
                            {
                                ao.LagerPlatz = Pos.ZielLager;
                            }
                            ArtikelIDListe.Add(ao);
                        }
                    }
                    // Wenn noch keine serials enthalten sind, den Artikel ohne
                    // EO anlegen
                    if (OffeneMenge != 0 || Menge == 0)
                    {
                        // Reached when quantity is left without objects, or when Menge is 0. In
                        // the zero case an entry with quantity 0 is still made, so callers still
                        // get a location and EKP. When there are no objects at all, OffeneMenge
                        // still equals Menge.
                        LagerModul.ArtikelObjekt ao = new LagerModul.ArtikelObjekt();
                        ao.Artikel = Artikel;
                        ao.Menge = OffeneMenge * UmrFaktorVkEk;
                        ao.EKP = GetEkpFürLager(Pos);
                        ao.LagerplanungsObjekt = Pos;
                        // Applies to removals outside storage-in documents. Without a predecessor,
                        // goods come from the source storage, which is also the origin. With a
                        // predecessor, they go to the target storage, and the origin is the source
                        // storage when the predecessor is a BasisArtikelPosition, otherwise the
                        // predecessor's target storage.
                        if (Pos.PositionsTyp == PositionsTyp.Auslagerung &&
                            Pos.Beleg.BelegTyp != BelegTyp.Einlagerung)
                        {
                            // wenn die Position den BestellungsPos zugewiesen ist (Auslagerung
                            // einer Bestellung = Verkaufsvorgang)
                            if (Pos.VorgängerPosition == null)
                            {
                                ao.LagerPlatz = Pos.Ausgangslager;
                                ao.UrsprungsLagerPlatz = Pos.Ausgangslager;
                            }
                            else
                            {
                                ao.LagerPlatz = Pos.ZielLager;
                                ao.UrsprungsLagerPlatz = Pos.VorgängerPosition is BasisArtikelPosition
                                    ? Pos.Ausgangslager : Pos.VorgängerPosition.ZielLager;
                            }
                        }
                        else if (Pos.VorgängerPosition != null)
                        {
                            // For other positions that have a predecessor, the origin is always
                            // the predecessor's target storage.
                            IArtikelPosition vorgänger = Pos.VorgängerPosition;
                            // Applies when the position is being deleted and its predecessor is a
                            // base article position or a return request in either direction. The
                            // location then follows the booking direction: the source storage for
                            // removals, otherwise the target storage.
                            if (Pos.WirdGelöscht && (
                                vorgänger is BasisArtikelPosition
                                || vorgänger.Beleg.BelegTyp == BelegTyp.RetourenanfrageAnLieferant
                                || vorgänger.Beleg.BelegTyp == BelegTyp.Retourenanfrage))
                            {
                                if (Pos.PositionsTyp == PositionsTyp.Auslagerung)
                                {
                                    ao.LagerPlatz = Pos.Ausgangslager;
                                }
                                else
                                {
                                    ao.LagerPlatz = Pos.ZielLager;
                                }
                            }
                            else
                            {
                                ao.LagerPlatz = Pos.ZielLager;
                            }
                            ao.UrsprungsLagerPlatz = vorgänger.ZielLager;
                        }
                        else
                        {
                            // With no predecessor the target storage is used, and the origin is
                            // set only when a source storage exists.
                            ao.LagerPlatz = Pos.ZielLager;
                            if (Pos.Ausgangslager != null)
                            {
                                ao.UrsprungsLagerPlatz = Pos.Ausgangslager;
                            }
                        }
                        // Wenn doch kein LagerPlatz zugewiesen ist
                        if (ao.LagerPlatz == null && ao.Artikel.BasisArtikel.Bestandführung)
                        {
                            // Only stock-managed articles fall back to the article's temporary
                            // default storage.
                            ao.LagerPlatz = ao.Artikel.TempDefaultLager;
                        }
                        // Wenn doch kein LagerPlatz zugewiesen ist, gibt es einen Fehler
                        // (beim buchen sollte er aber immer angegeben werden)
                        if (ao.LagerPlatz == null)
                        {
                            // An entry that still has no location is not added by itself. It
                            // becomes the list when the list is empty, or its quantity is added to
                            // the first entry, which keeps its location. Example: a first entry of
                            // 3 at location A plus 2 without a location gives 5 at A. The method
                            // then returns at once.
                            if (ArtikelIDListe.Count == 0)
                            {
                                ArtikelIDListe.Add(ao);
                            }
                            else
                            {
                                ArtikelIDListe[0].Menge += ao.Menge;
                            }
                            return ArtikelIDListe;
                        }
                        // Normal case: the entry with its location is appended last, after any
                        // object entries.
                        ArtikelIDListe.Add(ao);
                    }
                }
            }
            else if (Pos.PositionsTyp == PositionsTyp.StücklistenKopf)
            {
                // CacheActive stays true while the list still has to be built from the bill of
                // materials. It turns false once cached entries have been used.
                bool CacheActive = true;

                // ggf Datenbankzugriffe sparen
                Pos.PositionsCache = false;

                // The document type decides below whether every component is moved to the
                // position's target storage.
                BelegTyp bt = Pos.Beleg.BelegTyp;
                // Staging and storage-in documents and Liefermeldung always overwrite the
                // location. Supplier delivery notes, returns and order confirmations do so only
                // when EinlagerungErzeugen is set. Otherwise each component keeps the location
                // from the bill of materials.
                bool LagerplatzÜberschreiben = (BelegTypen.IstRüstbeleg(bt) || BelegTypen.IstEinlagerungsbeleg(bt)
                    || bt == BelegTyp.Liefermeldung ||
                    ((bt == BelegTyp.Lieferantenlieferschein || bt == BelegTyp.Retoure
                    || bt == BelegTyp.Auftragsbestätigung)
                    && Pos.EinlagerungErzeugen));
                // The cache holds the components for one unit of the head, so every copy is scaled
                // by Menge here.
                if (Pos.PositionsCache)
                {
                    if (Pos.listPositionsCache.Count > 0)
                    {
                        // aus Zwischenspeicher kopieren
                        foreach (LagerModul.ArtikelObjekt ao in Pos.listPositionsCache)
                        {
                            // einzelne Positionen multiplizieren und an Liste anhängen
                            LagerModul.ArtikelObjekt ao2 = new LagerModul.ArtikelObjekt(ao);
                            // The quantity is set only on the new object. Example: 2 per unit at
                            // Menge 5 gives 10, and the cached entry still holds 2.
                            ao2.Menge = ao.Menge * Menge;
                            if (LagerplatzÜberschreiben)
                            {
                                ao2.LagerPlatz = Pos.ZielLager;
                            }
                            ArtikelIDListe.Add(ao2);
                        }
                        // anschließend keine Neierzeugung
                        CacheActive = false;
                    }
                }
                // Still true when the cache was off or empty, so the bill of materials has to be
                // resolved.
                if (CacheActive)
                {
                    // löse Stücklistenkopf in Einzelpositionen auf
                    StücklistenModul.Stückliste Stklst = ArtikelObjekt as StücklistenModul.Stückliste;
                    // If the record is not a Stückliste, nothing is added and the list comes back
                    // empty.
                    if (Stklst != null)
                    {
                        // The cache is filled with entries for one unit. It is cleared first so
                        // that repeated calls do not pile up duplicates, and then each entry is
                        // copied and scaled as in the branch above.
                        if (Pos.PositionsCache)
                        {
                            // leere Cache, falls nicht leer
                            Pos.listPositionsCache.Clear();
                            // Neuberechnung erzwingen (auf 1,0 wegen Cache)
                            // spiegele nach Cache
                            foreach (LagerModul.ArtikelObjekt ao in
                                Stklst.GetStücklistenArtikelPositionen(Benutzerverwaltung.User.Current, 1.0M, KeineSerials))
                            {
                                Pos.listPositionsCache.Add(ao);
                            }
                            // gebe Cache kopiert zurück
                            foreach (LagerModul.ArtikelObjekt ao in Pos.listPositionsCache)
                            {
                                // einzelnen Positionen multiplizieren und an Liste anhängen
                                LagerModul.ArtikelObjekt ao2 = new LagerModul.ArtikelObjekt(ao);
                                ao2.Menge = ao.Menge * Menge;
                                if (LagerplatzÜberschreiben)
                                {
                                    // A goods-receipt document also sets the origin of each
                                    // component to the default goods-in location.
                                    if (Pos.Beleg.BelegTyp == BelegTyp.Warenempfang)
                                    {
                                        ao2.UrsprungsLagerPlatz =
                                            LagerManager.GetWareneingangsLagerDefaultPlatz();
                                    }
                                    // The target storage replaces the component location only when
                                    // LagerplatzÜberschreiben holds. Otherwise the location from
                                    // the bill of materials stays.
                                    ao2.LagerPlatz = Pos.ZielLager;
                                }
                                ArtikelIDListe.Add(ao2);
                            }
                        }
                        else
                        {
                            // ansonsten erzeuge normal

                            foreach (LagerModul.ArtikelObjekt ao in
                                Stklst.GetStücklistenArtikelPositionen(Benutzerverwaltung.User.Current, Menge * UmrFaktorVkEk, KeineSerials))
                            {
                                // Without the cache, the quantity and the conversion factor are
                                // passed to the bill of materials, and its entries are added
                                // unchanged, with no location overwrite.
                                ArtikelIDListe.Add(ao);
                            }
                        }
                    }
                }
            }
            // The list can be empty when the position type or the record does not allow an entry.
            return ArtikelIDListe;
        }

        private static decimal GetEkpFürLager(IArtikelPosition Pos)
        {
            // On purchase documents the unit price already is the purchase cost, so it is returned
            // as it is.
            if (BelegTypen.IsEinkaufbeleg(Pos.Beleg.BelegTyp))
            {
                return Pos.EinzelPreis;
            }
            // For sales, EKP is scaled from sale units back to purchase units. Then the overhead
            // surcharge and the article's EK surcharge, both percentages, are divided out one
            // after the other. Example: EKP 11 with equal quantities and factor 1, overhead 10 %
            // and surcharge 0 gives 11 / 1.10 = 10. Only the final value is rounded. The position
            // must have an article.
            WaWi.Artikel.Artikelstamm.Artikel Artikel = Pos.Artikel;
            WaWi.Artikel.Artikelstamm.BasisArtikel BasisArtikel = Artikel.BasisArtikel;
            // EKP in EkEinheit um die Preisfaktoren bereinigen
            decimal ekp = Pos.EKP * BasisArtikel.EKMenge / BasisArtikel.VKMenge
                * BasisArtikel.FaktorEkZuVKZurBerechnung;
            // Gemeinkosten rausrechnen
            ekp = ekp / (1 + LagerEinrichtung.GetEinrichtung().GemeinkostenZuschlag / 100);
            // EK-Zuschlag rausrechnen und runden
            ekp = WindowsControlLibrary.FMath.Round(ekp / (1 + Artikel.EkZuschlag / 100));
            return ekp;
        }

        /// <summary>
        /// Tests bezüglich der zugewiesenen Seriennummern
        /// </summary>
        public static void SerialTest(IArtikelPosition Pos)
        {
            // Exakte Zuweisung der Serials für dieses Objekt
            if (Pos.Artikel != null && Pos.Artikel.BasisArtikel != null &&
                Pos.Artikel.BasisArtikel.Objektverwaltung)
            {
                // Articles with single-object management get their objects validated first, before
                // any quantity checks.
                Pos.EinzelObjekte.Validate();
            }
            // A position without a bill of materials is checked as a single article. A bill of
            // materials is checked component by component.
            if (Pos.Stückliste == null)
            {
                // More objects than the converted maximum always throws. When entry is enforced,
                // fewer objects throw PositionIncompleteException, which carries the position.
                // Absolute values make negative quantities count the same way.
                if (PositionsToolkit.HatObjektbehandlung(Pos))
                {
                    if (Math.Abs(Pos.EinzelObjekte.GesamtMenge) >
                        Math.Abs(Pos.GetMaximaleObjektMengeUmrechnung()))
                    {
                        throw new ZephirIllegalOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Menge der Seriennummern darf nicht " +
                            "größer als die Menge der Position sein."));
                    }
                    if (PositionsToolkit.ObjekteingabeErzwingen(Pos))
                    {
                        if (Math.Abs(Pos.EinzelObjekte.GesamtMenge) <
                            Math.Abs(Pos.GetMaximaleObjektMengeUmrechnung()))
                        {
                            throw new PositionIncompleteException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es sind noch nicht alle Seriennummern " +
                                    "eingegeben worden."), Pos);
                        }
                    }
                }
                else
                {
                    if (BelegTypen.IsHauptbeleg(Pos.Beleg.BelegTyp))
                    {
                        return;
                    }
                }
            }
            // wir haben eine Stückliste
            else
            {
                // Bills of materials are checked per leaf component with cumulative quantities,
                // not against the head position's own objects.
                StücklistenSerialTest(Pos);
            }
        }

        private static void StücklistenSerialTest(IArtikelPosition Pos)
        {
            // dann auf jeden Fall alle StücklistenPositionen auflisten
            List<StücklistenModul.StücklistenPosition> Liste =
                new List<StücklistenModul.StücklistenPosition>();
            List<decimal> Mengen = new List<decimal>();
            // Fills two lists side by side: leaf components and their quantities multiplied along
            // the tree. Index i below links each component with its quantity.
            GetStücklistenPositionenMitKumulierterMenge(Pos.Stückliste, Liste, Mengen, Pos.Menge);
            int i = 0;
            SerialBehandlung bt;
            ChargenBehandlung ct;
            foreach (StücklistenModul.StücklistenPosition stp in Liste)
            {
                // The handling depends on the document type, the component's serial setting and
                // the position's EinlagerungErzeugen flag, using the same rules as for single
                // articles.
                bt = GetSerialBehandlung(Pos.Beleg.BelegTyp, stp.SerienNrVerw, Pos.EinlagerungErzeugen);
                ct = GetChargenBehandlung(Pos.Beleg.BelegTyp, stp.ChargenNrVerw, Pos.EinlagerungErzeugen);
                // Components that need neither serial numbers nor batches are skipped, but i still
                // moves on at the end of the loop.
                if (bt != SerialBehandlung.Keine || ct != ChargenBehandlung.Keine)
                {
                    if (stp.Objekte != null)
                    {
                        // More objects than the cumulative quantity throws. This check runs for
                        // serial and batch handling alike.
                        if (Math.Abs(stp.Objekte.GesamtMenge) > Math.Abs(Mengen[i]))
                        {
                            throw new ZephirIllegalOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Menge der Seriennummern darf nicht " +
                                "größer als die Menge der Position sein."));
                        }
                    }
                    // Only enforced serial entry demands completeness and validity. An enforced
                    // batch entry is checked here for excess only.
                    if (bt == SerialBehandlung.EingabeErzwingen)
                    {
                        if (stp.Objekte == null || !stp.Objekte.Teste_SNr_Gültigkeit() ||
                            Math.Abs(stp.Objekte.GesamtMenge) < Math.Abs(Mengen[i]))
                        {
                            throw new PositionIncompleteException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es sind noch nicht alle " +
                                "Seriennummern " +
                                "eingegeben worden."), Pos);
                        }
                    }
                }
                // i moves on for every component, skipped ones included, so Mengen[i] stays paired
                // with the current component.
                i++;
            }
        }

        /// <summary>
        /// Erstellt die einzelnen Positionen einer Stückliste mit ihrer jeweiligen Menge
        /// </summary>
        /// <param name="Stklst">Stückliste aus der gelesen wird</param>
        /// <param name="Liste">Liste für die StücklistenPositionen</param>
        /// <param name="Mengen">Liste mit den kumulierten Mengen
        /// (eins-zu-eins-Beziehung zwischen beiden Listen)</param>
        /// <param name="Menge">Position des Objektes</param>
        public static void GetStücklistenPositionenMitKumulierterMenge(StücklistenModul.Stückliste Stklst, List<StücklistenModul.StücklistenPosition> Liste,
                                                                        List<decimal> Mengen, decimal Menge)
        {
            // Recurses into nested bills of materials, passing on the multiplied quantity.
            // Example: position quantity 2, sub-list quantity 3 and component quantity 4 give 24.
            // Each nested list is loaded from the database on every visit.
            foreach (StücklistenModul.StücklistenPosition stp in Stklst)
            {
                // 0-Mengen nicht offen
                if (stp.Menge != 0)
                {
                    // Positions with quantity 0 are skipped together with their whole subtree.
                    // Position kinds other than Artikel and StücklistenKopf add nothing.
                    decimal m = Menge * stp.Menge;
                    switch (stp.Art)
                    {
                        // Normale Position
                        case PositionsTyp.Artikel:
                            Liste.Add(stp);
                            Mengen.Add(m);
                            break;
                        // Stückliste
                        case PositionsTyp.StücklistenKopf:
                            StücklistenModul.Stückliste st = new StücklistenModul.Stückliste(
                                Benutzerverwaltung.User.Current.Datenbankverbindung, stp.ArtikelID);
                            GetStücklistenPositionenMitKumulierterMenge(st, Liste, Mengen, m);
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Übernimmt die Daten aus Artikel in die Position
        /// </summary>
        public static void ArtikeldatenInPosÜbernehmen(IArtikelPosition Pos, WaWi.Artikel.Artikelstamm.Artikel Artikel)
        {

            // The article must not be null, since its base article is read at once. Fields are
            // copied from the article and its base article without checking for existing values,
            // except storage, cost centre and cost carrier.
            WaWi.Artikel.Artikelstamm.BasisArtikel BasisArtikel = Artikel.BasisArtikel;

            Pos.Artikel = Artikel;
            // Purchase positions get the purchase unit (only when the sale unit is not selected),
            // the cost account and EKMenge. Sales positions always get the sale unit, the revenue
            // account and VKMenge.
            if (BelegTypen.IsEinkaufbeleg(Pos.Beleg.BelegTyp))
            {
                if (!Pos.bVerkaufseinheitAusgewählt)
                {
                    Pos.Einheit = BasisArtikel.EKEinheit;
                }
                Pos.FiBuKonto = BasisArtikel.Kostenkonto;
                Pos.PreisProMenge = BasisArtikel.EKMenge;
            }
            else
            {
                Pos.Einheit = BasisArtikel.VKEinheit;
                Pos.FiBuKonto = BasisArtikel.Erlöskonto;
                Pos.PreisProMenge = BasisArtikel.VKMenge;
            }
            // These fields are written the same way for purchase and sales documents.
            Pos.EinheitUmrechnungsFaktor = BasisArtikel.FaktorEkZuVKZurAnzeige;
            Pos.bFaktorVkZuEk = BasisArtikel.bFaktorVkZuEk;
            Pos.ArtikelNummer = Artikel.QualifizierteNummer;
            Pos.ArtikelNummer2 = Artikel.Artikelnummer2;
            Pos.Bezeichnung1 = Artikel.Bezeichnung;
            Pos.Bezeichnung2 = Artikel.Beschreibung;
            Pos.Zeichnungsnummer = BasisArtikel.Zeichnungsnummer;
            Pos.Version = BasisArtikel.Version;
            // Converts the purchase price from per EKMenge in purchase units to per VKMenge in
            // sale units, and rounds it. Example: 20 per 10 purchase units, VKMenge 1 and factor 2
            // give 20 / 10 * 1 / 2 = 1. An EKMenge or factor of 0 throws.
            Pos.EKP = WindowsControlLibrary.FMath.Round(Artikel.GetEK(Artikel.EKP, Pos.Beleg.BruttoNetto)
                / BasisArtikel.EKMenge * BasisArtikel.VKMenge / BasisArtikel.FaktorEkZuVKZurBerechnung);
            // Long and short texts are taken in the tenant's language, not the business partner's.
            Pos.LangText = BasisArtikel.LangBeschreibung[Benutzerverwaltung.User.Current.Mandant.SprachID];
            Pos.KurzText = BasisArtikel.KurzBeschreibung[Benutzerverwaltung.User.Current.Mandant.SprachID];
            // The target storage is set only when the article has no default of its own but the
            // base article has one. Otherwise the position's storage is left as it is.
            if (Pos.Artikel.DefaultLager == null && BasisArtikel.DefaultLager != null)
            {
                Pos.ZielLager = BasisArtikel.DefaultLager;
            }

            // SteuerschlüsselZuweisen ends by writing the document's default cost centre and cost
            // carrier. So the two checks below take the base article's values only when those
            // defaults were null.
            SteuerschlüsselZuweisen(Pos, Artikel);

            if (Pos.Kostenstelle == null)
            {
                Pos.Kostenstelle = BasisArtikel.Kostenstelle;
            }
            if (Pos.Kostenträger == null)
            {
                Pos.Kostenträger = BasisArtikel.Kostenträger;
            }

        }

        /// <summary>
        /// Füllt anhand des Artikels den Steuerschlüssel aus
        /// </summary>
        /// <returns>Neu zugewiesener Steuerschlüssel für den Beleg</returns>
        public static FiBuModul.Steuerschlüssel SteuerschlüsselZuweisen(IArtikelPosition Pos, WaWi.Artikel.Artikelstamm.Artikel Artikel)
        {
            // Vorbereitung
            FiBuModul.Steuerschlüssel StSchl = null;
            // Chooses a candidate key: the article's EK or VK key when an article and a partner
            // with VAT calculation exist. Otherwise the document's first key slot is used. A
            // missing key or ID 0 falls back to the standard key for purchase or sales.
            bool Einkaufbeleg = false;
            // The flag set here also decides, in the dialog branch below, which article key is
            // offered and which account is used.
            if (BelegTypen.IsEinkaufbeleg(Pos.Beleg.BelegTyp))
            {
                Einkaufbeleg = true;
                if (Artikel != null && Pos.Beleg.Geschäftspartner != null &&
                    Pos.Beleg.Geschäftspartner.MwStBerechungsart != WindowsControlLibrary.Belege.MwStBerechungsart.Ohne)
                {
                    StSchl = Artikel.BasisArtikel.SteuerschlüsselEK;
                }
                else
                {
                    StSchl = Pos.Beleg.Steuerschlüssel[0];
                }
                // Covers both an unset article key and an empty first document slot.
                if (StSchl == null || StSchl.ID == 0)
                {
                    StSchl = FiBuModul.Steuerschlüssel.GetStandardSchlüsselEK(Benutzerverwaltung.User.Current);
                }
            }
            else
            {
                // Sales mirror the purchase rules but use the VK key and the VK standard key.
                if (Artikel != null && Pos.Beleg.Geschäftspartner != null &&
                    Pos.Beleg.Geschäftspartner.MwStBerechungsart != WindowsControlLibrary.Belege.MwStBerechungsart.Ohne)
                {
                    StSchl = Artikel.BasisArtikel.SteuerschlüsselVK;
                }
                else
                {
                    StSchl = Pos.Beleg.Steuerschlüssel[0];
                }
                // The same fallback as for purchase documents, here to the standard sales key.
                if (StSchl == null || StSchl.ID == 0)
                {
                    StSchl = FiBuModul.Steuerschlüssel.GetStandardSchlüsselVK(Benutzerverwaltung.User.Current);
                }
            }

            // Testschritte
            try
            {
                // The document tests the key by ID, and the result is stored. A null result raises
                // an ApplicationException that the second handler turns into a notification.
                Pos.Steuerschlüssel = Pos.Beleg.SteuerschlüsselTest(StSchl.ID);
                if (Pos.Steuerschlüssel == null)
                {
                    throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Steuerschlüssel darf nicht 'null' sein."));
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // When the document rejects the key with ArgumentOutOfRangeException, the user
                // picks from the article key and the three document keys. OK stores the choice and
                // sets the matching cost or revenue account. Cancel only reports the original
                // exception.
                SteuerschlüsselAuswahlDialog dlg
                    = new SteuerschlüsselAuswahlDialog();
                dlg.SteuerschlüsselOrg = Einkaufbeleg ? Artikel.BasisArtikel.SteuerschlüsselEK
                    : Artikel.BasisArtikel.SteuerschlüsselVK;
                dlg.Steuerschlüssel1 = Pos.Beleg.Steuerschlüssel[0];
                dlg.Steuerschlüssel2 = Pos.Beleg.Steuerschlüssel[1];
                dlg.Steuerschlüssel3 = Pos.Beleg.Steuerschlüssel[2];

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Pos.Steuerschlüssel = dlg.SteuerschlüsselOrg;
                    // wenn das Dialog angezeigt wird, wurde einer angegeben
                    Pos.FiBuKonto = (Einkaufbeleg)
                        ? dlg.SteuerschlüsselOrg.Kostenkonto
                        : dlg.SteuerschlüsselOrg.Erlöskonto;
                }
                else
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
                }
            }
            catch (ApplicationException ex)
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
            }
            // Cost centres are chosen from the candidate key, even when the dialog stored a
            // different one on the position. That candidate is also what the method returns.
            SteuerschlüsselGeändert(Pos, StSchl);
            return StSchl;
        }

        /// <summary>
        /// Sets the cost centre and cost carrier from the document defaults that belong to the slot
        /// the key matches. Slot 1 gives the second set, slot 2 the third set, and slot 0 or an
        /// unrelated key the first set. Existing values are overwritten, even with null.
        /// </summary>
        public static void SteuerschlüsselGeändert(IArtikelPosition Pos, FiBuModul.Steuerschlüssel StSchl)
        {
            FiBuModul.Kostenstelle kso = null;
            FiBuModul.Kostenstelle kta = null;
            // Standardkostenstelle/Kostenträger des Belegs eintragen
            if (DatabaseLibrary.Base.DatensatzToolkit.Vergleich(StSchl, Pos.Beleg.Steuerschlüssel[1]))
            {
                kso = Pos.Beleg.DefaultKostenstelle2;
                kta = Pos.Beleg.DefaultKostenträger2;
            }
            else if (DatabaseLibrary.Base.DatensatzToolkit.Vergleich(StSchl, Pos.Beleg.Steuerschlüssel[2]))
            {
                kso = Pos.Beleg.DefaultKostenstelle3;
                kta = Pos.Beleg.DefaultKostenträger3;
            }
            else
            {
                kso = Pos.Beleg.DefaultKostenstelle;
                kta = Pos.Beleg.DefaultKostenträger;
            }
            Pos.Kostenstelle = kso;
            Pos.Kostenträger = kta;
        }

        /// <summary>
        /// Every purchase type maps to supplier, and every other type maps to customer.
        /// </summary>
        public static FiBuModul.Base.GeschäftspartnerTyp GetGeschäftspartnerTyp(BelegTyp BelegTyp)
        {
            if (BelegTypen.IsEinkaufbeleg(BelegTyp))
            {
                return FiBuModul.Base.GeschäftspartnerTyp.Lieferant;
            }
            return FiBuModul.Base.GeschäftspartnerTyp.Kunde;
        }

        /// <summary>
        /// stellt fest, ob der Vorgang komplett oder noch offen ist
        /// </summary>
        public static bool VorgangIsAbgeschlossen(BelegTyp BelegTyp, bool WareKomplett,
            bool RechnungKomplett, bool WareKomplettMitEinl)
        {
            // A document counts as closed when any of these rules holds. Invoice types and both
            // credit note types are always closed. A Lieferschein is closed as soon as
            // RechnungKomplett holds. Picking, order confirmation and Liefermeldung need only
            // WareKomplett. A supplier delivery note with storage-in creation also closes once the
            // goods are complete, both with and without storage-in.
            if (BelegTypen.IsRechnungsbeleg(BelegTyp) ||
                ((BelegTypen.IsHauptbeleg(BelegTyp) && WareKomplettMitEinl && WareKomplett)) ||
                ((BelegTyp == BelegTyp.Lieferschein) && (RechnungKomplett)) ||
                ((BelegTyp == BelegTyp.Lieferantenlieferschein) && WareKomplettMitEinl &&
                RechnungKomplett) ||
                ((BelegTyp == BelegTyp.Lieferantenlieferschein) && (WareKomplett) &&
                WareKomplettMitEinl && WaWiEinrichtung.GetEinrichtung().EinlagerungErzeugen) ||
                ((BelegTyp == BelegTyp.Warenempfang) && (WareKomplett) &&
                RechnungKomplett) ||
                 BelegTyp == BelegTyp.GutschriftVonLieferant || BelegTyp == BelegTyp.Gutschrift ||
                 WareKomplett && (BelegTyp == BelegTyp.Kommissionierung ||
                 BelegTyp == BelegTyp.Auftragsbestätigung ||
                 BelegTyp == BelegTyp.Liefermeldung))
            {
                return true;
            }
            else
            {
                // Any other type needs all three flags. Example: a Bestellung with goods and
                // invoice complete but storage-in open stays open.
                if (WareKomplett && RechnungKomplett && WareKomplettMitEinl)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Ermittelt den Status des Vorgangs
        /// </summary>		
        public static BelegStatus GetBelegStatus(DateTime CurrentDate, BelegTyp BelegTyp,
                    int LiefererinnerungTagVorFrist,
                    ZephirDate DateFällig, ZephirDate DateFällig2,
                    bool VorgangAbgeschlossen, bool Bestätigt, bool WareVollständig,
                    bool Lieferfertig, bool LieferfertigIndirekt)
        {
            // Flags are combined with |=. An Auftrag gets its confirmation flag here and then also
            // runs through the general branch below, because the second chain has no case of its
            // own for it.
            BelegStatus Status = BelegStatus.Nichts;
            if (BelegTyp == BelegTyp.Auftrag)
            {
                // The confirmation reminder starts on the second due date and lasts until the
                // document is confirmed. It also needs the first due date to be set.
                if (DateFällig != null && DateFällig2 != null && CurrentDate >= DateFällig2.Date && !Bestätigt)
                {
                    Status |= BelegStatus.Auftragsbestätigung;
                }
            }
            else if (BelegTyp == BelegTyp.Bestellung)
            {
                // For orders to suppliers, complete goods or a closed process also stop the
                // reminder.
                if (DateFällig != null && DateFällig2 != null && CurrentDate >= DateFällig2.Date && !Bestätigt &&
                    !WareVollständig && !VorgangAbgeschlossen)
                {
                    Status |= BelegStatus.Bestellbestätigung;
                }
            }
            if (BelegTyp == BelegTyp.Angebot)
            {
                // An offer counts as valid up to and including its due date. From the second date
                // on it is due for follow-up, and both flags can hold at the same time.
                if (DateFällig != null && CurrentDate <= DateFällig.Date && !Bestätigt)
                {
                    Status |= BelegStatus.AngebotGültig;
                }
                if (DateFällig != null && DateFällig2 != null && CurrentDate >= DateFällig2.Date && !Bestätigt)
                {
                    Status |= BelegStatus.Angebotswiedervorlage;
                }
            }
            else if (BelegTyp == BelegTyp.Anfrage)
            {
                // Price requests use the same date rules as offers, with their own status flags.
                if (DateFällig != null && CurrentDate <= DateFällig.Date && !Bestätigt)
                {
                    Status |= BelegStatus.PreisanfrageGültig;
                }
                if (DateFällig != null && DateFällig2 != null && CurrentDate >= DateFällig2.Date && !Bestätigt)
                {
                    Status |= BelegStatus.Preisanfragewiedervorlage;
                }
            }
            else if (BelegTyp == BelegTyp.Einlagerung)
            {
                // nichts tun
            }
            else if (BelegTyp == BelegTyp.Rahmenbestellung || BelegTyp == BelegTyp.Rahmenauftrag)
            {
                // For framework documents, both dates are compared strictly: the flag starts on
                // the day after each date, and only while the process is open.
                if (DateFällig != null && CurrentDate > DateFällig.Date && !VorgangAbgeschlossen)
                {
                    Status |= BelegStatus.Fällig;
                }
                if (DateFällig2 != null && CurrentDate > DateFällig2.Date && !VorgangAbgeschlossen)
                {
                    Status |= BelegStatus.AblaufterminÜberschritten;
                }
            }
            else
            {
                // A document is overdue only after its due date and while the process is open.
                // Otherwise an Auftrag gets a delivery reminder when the current date plus
                // LiefererinnerungTagVorFrist work days reaches the due date. Example: with 3, a
                // due date three work days ahead already triggers it.
                if (DateFällig != null && CurrentDate > DateFällig.Date && !VorgangAbgeschlossen)
                {
                    Status |= BelegStatus.Fällig;
                }
                else
                {
                    if (BelegTyp == BelegTyp.Auftrag)
                    {
                        if (DateFällig != null && !VorgangAbgeschlossen &&
                            WindowsControlLibrary.Util.AddDays_WorkWeek(CurrentDate, LiefererinnerungTagVorFrist) >= DateFällig.Date)
                        {
                            Status |= BelegStatus.Liefererinnerung;
                        }
                    }
                }

                // Delivery flags are set only while goods are incomplete. Direct delivery takes
                // precedence, and indirect delivery is flagged only when direct is not possible.
                if (!WareVollständig)
                {
                    if (Lieferfertig)
                    {
                        Status |= BelegStatus.DirektLieferbar;
                    }
                    else
                    {
                        if (LieferfertigIndirekt)
                        {
                            Status |= BelegStatus.IndirektLieferbar;
                        }
                    }
                }
            }
            return Status;
        }

        /// <summary>
        /// Returns the document types a document of this type can be created from, and several
        /// include the type itself. A new array is built on every call. A type without a case
        /// throws a plain Exception.
        /// </summary>
        public static BelegTyp[] VorgängerBelegTypen(BelegTyp BelegTyp)
        {
            switch (BelegTyp)
            {
                case BelegTyp.Angebot:
                    return new BelegTyp[] { BelegTyp.Angebot, BelegTyp.Auftrag, BelegTyp.Bestellung, BelegTyp.Anfrage, BelegTyp.Kundenanfrage };
                case BelegTyp.Auftrag:
                    return new BelegTyp[] { BelegTyp.Angebot, BelegTyp.Rahmenauftrag, BelegTyp.Auftrag, BelegTyp.Bestellung, BelegTyp.Anfrage, BelegTyp.Kundenanfrage };
                case BelegTyp.Retourenanfrage:
                    return new BelegTyp[] { BelegTyp.Lieferschein, BelegTyp.Retourenanfrage };
                case BelegTyp.Kundenanfrage:
                    return new BelegTyp[] { BelegTyp.Angebot, BelegTyp.Auftrag, BelegTyp.Bestellung, BelegTyp.Anfrage, BelegTyp.Kundenanfrage };
                case BelegTyp.Rahmenauftrag:
                    return new BelegTyp[] { BelegTyp.Angebot, BelegTyp.Auftrag, BelegTyp.Bestellung, BelegTyp.Anfrage };
                case BelegTyp.Anfrage:
                    return new BelegTyp[] { BelegTyp.Bestellung, BelegTyp.Anfrage, BelegTyp.Angebot, BelegTyp.Auftrag };
                case BelegTyp.Bestellung:
                    return new BelegTyp[] { BelegTyp.Bestellung, BelegTyp.Anfrage, BelegTyp.Auftrag, BelegTyp.BestellAnforderung, BelegTyp.Rahmenbestellung };
                case BelegTyp.RetourenanfrageAnLieferant:
                    return new BelegTyp[] { BelegTyp.Lieferantenlieferschein, BelegTyp.Warenempfang, BelegTyp.RetourenanfrageAnLieferant };
                case BelegTyp.BestellAnforderung:
                    return new BelegTyp[] { BelegTyp.Bestellung, BelegTyp.Anfrage, BelegTyp.Auftrag, BelegTyp.Angebot, BelegTyp.BestellAnforderung };
                case BelegTyp.Rahmenbestellung:
                    return new BelegTyp[] { BelegTyp.Rahmenauftrag, BelegTyp.Bestellung, BelegTyp.Anfrage, BelegTyp.Angebot, BelegTyp.Auftrag };
                case BelegTyp.Kommissionierung:
                    return new BelegTyp[] { BelegTyp.Auftrag, BelegTyp.Retoure, BelegTyp.Reparatur, BelegTyp.Auftragsbestätigung, BelegTyp.Packliste };
                case BelegTyp.Lieferschein:
                    return new BelegTyp[] { BelegTyp.Auftrag, BelegTyp.Kommissionierung, BelegTyp.Retoure, BelegTyp.Reparatur, BelegTyp.Auftragsbestätigung, BelegTyp.Packliste };
                case BelegTyp.Retoure:
                    return new BelegTyp[] { BelegTyp.Retourenanfrage };
                case BelegTyp.Gutschrift:
                    return new BelegTyp[] { BelegTyp.Retourenanfrage, BelegTyp.Retoure, BelegTyp.Reparatur };
                case BelegTyp.Reparatur:
                    return new BelegTyp[] { BelegTyp.Retoure, BelegTyp.Retourenanfrage };
                case BelegTyp.Auftragsbestätigung:
                    return new BelegTyp[] { BelegTyp.Auftrag };
                case BelegTyp.Packliste:
                    return new BelegTyp[] { BelegTyp.Auftragsbestätigung };
                case BelegTyp.Versandinfo:
                    return new BelegTyp[] { BelegTyp.Auftragsbestätigung, BelegTyp.Packliste };
                case BelegTyp.Proformarechnung:
                    return new BelegTyp[] { BelegTyp.Auftrag, BelegTyp.Retourenanfrage };

                case BelegTyp.AbschlagsrechnungVonLieferant:
                    return new BelegTyp[] { BelegTyp.Bestellung };
                case BelegTyp.Lieferantenlieferschein:
                    return new BelegTyp[] { BelegTyp.Bestellung, BelegTyp.RetoureAnLieferant, BelegTyp.Liefermeldung };
                case BelegTyp.Eingangsrechnung:
                    return new BelegTyp[] { BelegTyp.Lieferantenlieferschein, BelegTyp.Warenempfang, BelegTyp.Bestellung, BelegTyp.Liefermeldung };
                case BelegTyp.Warenempfang:
                    return new BelegTyp[] { BelegTyp.Lieferantenlieferschein };
                case BelegTyp.Rücksendegenehmigung:
                    return new BelegTyp[] { BelegTyp.RetourenanfrageAnLieferant };
                case BelegTyp.Bestellbestätigung:
                    return new BelegTyp[] { BelegTyp.Bestellung };
                case BelegTyp.RetoureAnLieferant:
                    return new BelegTyp[] { BelegTyp.RetourenanfrageAnLieferant, BelegTyp.Rücksendegenehmigung };
                case BelegTyp.GutschriftVonLieferant:
                    return new BelegTyp[] { BelegTyp.RetourenanfrageAnLieferant, BelegTyp.RetoureAnLieferant, BelegTyp.Lieferantenlieferschein, BelegTyp.Warenempfang };
                case BelegTyp.Liefermeldung:
                    return new BelegTyp[] { BelegTyp.Bestellung, BelegTyp.Bestellbestätigung };
                case BelegTyp.Einlagerung:
                    return new BelegTyp[] { BelegTyp.Liefermeldung };
                case BelegTyp.ProformarechnungAnLieferant:
                    return new BelegTyp[] { BelegTyp.Bestellung, BelegTyp.RetourenanfrageAnLieferant };
                case BelegTyp.Abschlagsrechnung:
                    return new BelegTyp[] { BelegTyp.Auftrag, BelegTyp.Rahmenauftrag };
                case BelegTyp.Rechnung:
                    return new BelegTyp[] { BelegTyp.Lieferschein, BelegTyp.Kommissionierung, BelegTyp.Auftrag, BelegTyp.Auftragsbestätigung };

                default:
                    throw new Exception(WindowsControlLibrary.Globalization.Sprachtools.Translate("unbekannter Belegtyp"));
            }
        }

        /// <summary>
        /// Passt die DruckFlags der Positionen einheitlich an
        /// </summary>
        /// <param name="pos">Die Position, deren Flags angepasst werden sollen</param>
        public static void DruckFlagsAnpassen(IPosition pos, ArtikelDruckAnsicht ansichtVorbeleg)
        {
            // Starts from the document's default print view, and any earlier view on the position
            // is dropped. Then only the bits allowed both by the document's default for
            // predecessors and by ansichtVorbeleg are added. Example: default 001, predecessor
            // default 110 and passed 011 give 001 | 010 = 011.
            pos.ArtikelDruckAnsicht = pos.Beleg.DefaultArtikelDruckAnsicht;

            int intAnsichtVorbeleg = (int)pos.Beleg.DefaultArtikelDruckAnsichtVorbeleg;
            pos.ArtikelDruckAnsicht = (ArtikelDruckAnsicht)(((int)pos.ArtikelDruckAnsicht) |
                (intAnsichtVorbeleg & (int)ansichtVorbeleg));
        }

        public static void PositionenNeuNummerieren(IBeleg beleg, PosNummerierungsOptionen option)
        {
            // The step between displayed numbers comes from the document, and k starts at one
            // step. Example: with step 10 the first numbered position shows 10.
            int i = beleg.PositionsnummernSchrittweite;
            WaWiEinrichtung wawieinr = WaWiEinrichtung.GetEinrichtung();
            // j counts every position from 1, while k grows only for positions that show a number.
            // Example with step 10: article, text without a number, article get sequence 1, 2, 3
            // and display 10, nothing, 20.
            int j = 1;
            int k = i;
            foreach (IPosition p in beleg.Positionen)
            {
                IArtikelPosition pa = p as IArtikelPosition;
                bool ndp = PositionsToolkit.PositionsnummerAnzeigen(p);
                // A position is touched only when its sequence number or its displayed number
                // differs. Only then is SetPosition called.
                if (p.BelegPosition != j || (ndp && pa.BelegPositionsNummer != k.ToString()))
                {
                    // nur nummerieren, falls verlangt
                    if (ndp)
                    {
                        // nummeriere gemäß Option
                        if (option == PosNummerierungsOptionen.Alle ||
                                (option == PosNummerierungsOptionen.NurNumerisch &&
                                !System.Text.RegularExpressions.Regex.IsMatch(pa.BelegPositionsNummer,
                                @"[^0-9]")))
                        {
                            pa.BelegPositionsNummer = wawieinr.PositionsnummerFormatieren(k);
                        }
                    }
                    p.BelegPosition = j;
                    p.SetPosition();
                }
                j++;
                if (ndp)
                {
                    k += i;
                }
            }
        }

        /// <summary>
        /// Serial numbers count for sales documents with sales or stock-plus-sales management, and
        /// for purchase documents only with stock-plus-sales management. Entry is enforced on goods
        /// receipt, on Lieferschein, and on supplier delivery notes without storage-in creation.
        /// Other qualifying types only allow entry.
        /// </summary>
        public static SerialBehandlung GetSerialBehandlung(
            BelegTyp typ, ArtikelModul.SerienNrVerw serienNrVerw,
                bool einlagerungErzeugen)
        {
            // das jeweilige Dialog liefert dann die EOs
            SerialBehandlung serienNrEingegeben;
            if ((((BelegTypen.IsVerkaufbeleg(typ)) &&
                    ((serienNrVerw == ArtikelModul.SerienNrVerw.Verkauf) ||
                    (serienNrVerw == ArtikelModul.SerienNrVerw.LagerPlusVerkauf))) ||
                ((BelegTypen.IsEinkaufbeleg(typ)) &&
                    (serienNrVerw == ArtikelModul.SerienNrVerw.LagerPlusVerkauf))))
            {
                if (typ == BelegTyp.Warenempfang ||
                    (!einlagerungErzeugen &&
                     typ == BelegTyp.Lieferantenlieferschein) ||
                    typ == BelegTyp.Lieferschein)
                {
                    serienNrEingegeben = SerialBehandlung.EingabeErzwingen;
                }
                else
                {
                    serienNrEingegeben = SerialBehandlung.Ja;
                }
            }
            else
            {
                serienNrEingegeben = SerialBehandlung.Keine;
            }
            return serienNrEingegeben;
        }

        /// <summary>
        /// Uses the same rules as for serial numbers, except that Kommissionierung also enforces
        /// batch entry.
        /// </summary>
        public static ChargenBehandlung GetChargenBehandlung(
            BelegTyp typ, ArtikelModul.ChargenNrVerw chargenNrVerw,
            bool einlagerungErzeugen)
        {
            ChargenBehandlung chargeEingegeben;

            if ((((BelegTypen.IsVerkaufbeleg(typ)) &&
                ((chargenNrVerw == ArtikelModul.ChargenNrVerw.Verkauf) ||
                (chargenNrVerw == ArtikelModul.ChargenNrVerw.LagerPlusVerkauf))) ||
                ((BelegTypen.IsEinkaufbeleg(typ)) &&
                (chargenNrVerw == ArtikelModul.ChargenNrVerw.LagerPlusVerkauf))))
            {
                if (typ == BelegTyp.Warenempfang ||
                    (!einlagerungErzeugen && typ == BelegTyp.Lieferantenlieferschein) ||
                     (typ == BelegTyp.Lieferschein || typ == BelegTyp.Kommissionierung))
                {
                    chargeEingegeben = ChargenBehandlung.EingabeErzwingen;
                }
                else
                {
                    chargeEingegeben = ChargenBehandlung.Ja;
                }
            }
            else
            {
                chargeEingegeben = ChargenBehandlung.Keine;
            }
            return chargeEingegeben;
        }

        /// <summary>
        /// Drawing numbers follow the batch rules exactly, including enforced entry on
        /// Kommissionierung.
        /// </summary>
        public static ZeichnungsnummerBehandlung GetZeichnungsnummerBehandlung(
            BelegTyp typ, ArtikelModul.ZeichnungsNrVerw ZeichnungsNrVerw,
            bool einlagerungErzeugen)
        {
            ZeichnungsnummerBehandlung zeichnungsnummer;

            if ((((BelegTypen.IsVerkaufbeleg(typ)) &&
                ((ZeichnungsNrVerw == ArtikelModul.ZeichnungsNrVerw.Verkauf) ||
                (ZeichnungsNrVerw == ArtikelModul.ZeichnungsNrVerw.LagerPlusVerkauf))) ||
                ((BelegTypen.IsEinkaufbeleg(typ)) &&
                (ZeichnungsNrVerw == ArtikelModul.ZeichnungsNrVerw.LagerPlusVerkauf))))
            {
                if (typ == BelegTyp.Warenempfang ||
                    (!einlagerungErzeugen && typ == BelegTyp.Lieferantenlieferschein) ||
                     (typ == BelegTyp.Lieferschein || typ == BelegTyp.Kommissionierung))
                {
                    zeichnungsnummer = ZeichnungsnummerBehandlung.EingabeErzwingen;
                }
                else
                {
                    zeichnungsnummer = ZeichnungsnummerBehandlung.Ja;
                }
            }
            else
            {
                zeichnungsnummer = ZeichnungsnummerBehandlung.Keine;
            }
            return zeichnungsnummer;
        }

        /// <summary>
        /// The body is empty, so calling it has no effect.
        /// </summary>
        [Obsolete]
        public static void WerteÜberprüfen(IArtikelPosition pos)
        {
        }

        public static bool LieferfähigkeitPrüfen(IArtikelPosition pos)
        {
            // Return requests and articles without stock management always pass, without any stock
            // query. Any other position must have an article.
            if (pos.Beleg.BelegTyp == BelegTyp.Retourenanfrage)
            {
                return true;
            }
            bool OkFlag = true;
            WaWi.Artikel.Artikelstamm.Artikel Artikel = pos.Artikel;
            WaWi.Artikel.Artikelstamm.BasisArtikel BasisArtikel = Artikel.BasisArtikel;
            if (!BasisArtikel.Bestandführung)
            {
                return true;
            }
            // This header is filled only in the bill-of-materials branch, and it is shown only
            // when a row was added.
            string s1 = "Folgende Stücklistenpositionen sind nicht rechtzeitig lieferbar: \n\nArt.-Nr. \t " +
                "Bezeichnung \t\t Bestand \t Bestellt \t Verfügt        \n";

            // Collects the distinct storage locations of the resolved entries with a positive
            // quantity. For each location the first entry is kept. Each entry needs a location,
            // because Dictionary rejects a null key.
            Dictionary<LagerModul.LagerPlatz, LagerModul.ArtikelObjekt> temp2 = new Dictionary<LagerModul.LagerPlatz, LagerModul.ArtikelObjekt>();
            foreach (LagerModul.ArtikelObjekt ao in BasisPositionsArtikelIDListe(pos, pos.LagerführungsDatensatz, pos.Menge, true))
            {
                if (ao.Menge <= 0)
                {
                    continue;
                }
                if (!temp2.ContainsKey(ao.LagerPlatz))
                {
                    //LagerPlatz ist nicht beachtet worden.
                    temp2.Add(ao.LagerPlatz, ao);
                }
            }
            decimal _TmpMLM = 0;
            LagerInfo li;
            LagerInfo li2 = new LagerInfo();
            // For every location, the stock figures of its storage are added up. The available
            // stock on the due date, which takes the position's own planning into account, is
            // summed as well. The stock figures use the position's article ID, while availability
            // uses each entry's article ID.
            foreach (LagerModul.ArtikelObjekt ao in temp2.Values)
            {
                li = LagerModul.Lagerverwaltung.GetLagerInfo(Artikel.ID, ao.LagerPlatz.Lager);
                li2.Verfügt += li.Verfügt;
                li2.Bestand += li.Bestand;
                li2.Bestellt += li.Bestellt;
                li2.Reserviert += li.Reserviert;
                _TmpMLM = _TmpMLM + LagerModul.Lagerplanung.VerfügbarerLagerbestandAnDatum(ao.ArtikelID,
                    ao.LagerPlatz, pos.FälligkeitsDatum.Date, 0, false,
                    (ao.LagerplanungsObjekt != null
                    ? ao.LagerplanungsObjekt.Lagerplanungen
                    : null), null, false, false, true, false);
            }

            // Wenn der bestellte Artikel länger als die Lieferfrist braucht ist es OK
            double tmpVorLFT2;
            // The lead time is the article's own order lead time, converted to the unit with ID
            // 14, plus the setup buffer. Without a lead time, the setup default plus the buffer is
            // used. The earliest possible date is the database date plus that many work days.
            if (Artikel.VorlaufBestellung != null && Artikel.VorlaufBestellung.Wert != 0)
            {
                tmpVorLFT2 = (double)Artikel.VorlaufBestellung.Convert(
                    WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(14)).Wert +
                    WaWiEinrichtung.GetEinrichtung().Lieferpufferzeit;
            }
            else
            {
                tmpVorLFT2 = WaWiEinrichtung.GetEinrichtung().Liefervorlaufzeit
                    + WaWiEinrichtung.GetEinrichtung().Lieferpufferzeit;
            }
            DateTime tmpBedarfToTest = WindowsControlLibrary.Util.AddDays_WorkWeek(
                Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate(), tmpVorLFT2);

            if (pos.PositionsTyp == PositionsTyp.StücklistenKopf)
            {
                // A shortage counts only when the earliest possible date also falls after the due
                // date. Low stock with enough lead time passes.
                if (_TmpMLM < pos.Menge && tmpBedarfToTest > pos.FälligkeitsDatum.Date)
                {
                    string eString = Artikel.Bezeichnung;
                    // Short names get an extra tab so the report columns line up.
                    if (eString.Length < 15)
                    {
                        eString = eString + "\t";
                    }
                    s1 += Artikel.Artikelnummer + " \t " + eString + " \t " + li2.Bestand + " \t " + li2.Bestellt + " \t " + li2.Verfügt + "\n";
                    OkFlag = false;
                }
            }
            else
            {
                // Only the quantity not yet called off is tested, and an open quantity of 0
                // passes. Example: quantity 10 with 4 called off leaves 6. With 5 available and a
                // late earliest date, the dialog appears, and any answer other than OK returns
                // false.
                decimal offeneMenge = pos.Menge - pos.AbgerufeneMenge;
                if (offeneMenge != 0 && _TmpMLM < offeneMenge && tmpBedarfToTest > pos.FälligkeitsDatum.Date)
                {
                    string p, et = "Der Artikel hat weniger Bestand als die aufgeführte Menge. Weitere Informationen siehe Details.\n" +
                        "Soll der Artikel trotzdem gespeichert werden?";
                    if (Artikel != null)
                    {
                        p = Artikel.Artikelnummer + " " + Artikel.Bezeichnung;
                    }
                    else
                    {
                        p = pos.ArtikelNummer + " " + pos.Bezeichnung1;
                    }
                    string einheit = BasisArtikel.VKEinheit;
                    string details = WindowsControlLibrary.Globalization.Sprachtools.Translate(
                        "Der Artikel \"{0}\" kann bis zu dem angegebenen Datum nicht vollständig " +
                        "geliefert werden!\r\n\r\nBestand\t\t{1} {2}" +
                        "\r\nBestellt\t\t{3} {4}" +
                        "\r\nVerfügt\t\t{5} {6}" +
                        "\r\nVorlaufzeit \t{7} Tage" +
                        "\r\nMaximal bis Lieferfrist lieferbar: \t{8} {9}",
                        new object[] { p, li2.Bestand, einheit, li2.Bestellt, einheit,
                        li2.Verfügt, einheit, tmpVorLFT2, _TmpMLM, einheit });
                    // Caption
                    ÜberführungLogDlg dlg = new ÜberführungLogDlg(
                        et, details);
                    if (dlg.ShowDialog(WindowsControlLibrary.ZephirBaseForm.MainWindow) !=
                        DialogResult.OK)
                    {
                        return false;
                    }
                }
            }

            // Only the bill-of-materials branch sets the flag. The exception is thrown and caught
            // at once, its message goes into a Yes/No box, and No returns false.
            if (!OkFlag)
            {
                try
                {
                    // IO-Exception falls gewünscht
                    throw new ZephirIllegalOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate(s1));
                }
                catch (ZephirIllegalOperationException ex)
                {
                    if (MessageBox.Show(WindowsControlLibrary.ZephirBaseForm.MainWindow,
                        WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}\r\n\r\nMöchten Sie die Position trotzdem speichern?",
                        ex.Message), WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung - nicht lieferbar"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                        == DialogResult.No)
                    {
                        return false;
                    }
                }
            }
            // Reached when there was no shortage or the user chose to save anyway.
            return true;
        }

        public static string LieferfähigkeitTesten(IArtikelPosition pos, DateTime datum)
        {
            // evtl. für Bedarfsberechnung wesentliches Grunddatum ermitteln
            string ergebnis = "Folgende Positionen stehen aktuell nicht zur Verfügung: \n\nArt.-Nr. \t " +
                "Bezeichnung \t\t Bestand \t Bestellt \t Verfügt        \n";
            bool tmp = true;
            decimal _x;
            LagerModul.LagerInfo li;
            // Each resolved entry with a positive quantity and a stock-managed base article is
            // tested separately against its own location on the given date. Entries without a
            // location are not filtered out.
            foreach (LagerModul.ArtikelObjekt _Obj in BasisPositionsArtikelIDListe(pos, pos.LagerführungsDatensatz, pos.Menge, true))
            {
                if (_Obj.Menge <= 0)
                {
                    continue;
                }
                if (!_Obj.Artikel.BasisArtikel.Bestandführung)
                {
                    continue;
                }
                _x = LagerModul.Lagerplanung.VerfügbarerLagerbestandAnDatum(_Obj.ArtikelID,
                    _Obj.LagerPlatz, datum, 0, false, (_Obj.LagerplanungsObjekt != null ?
                    _Obj.LagerplanungsObjekt.Lagerplanungen : null),
                    null, false, false, true, false);
                // Stock figures are read for every tested entry, but they are used only in the
                // report row.
                li = LagerModul.Lagerverwaltung.GetLagerInfo(_Obj.ArtikelID, _Obj.LagerPlatz.Lager);
                if (_x < _Obj.Menge)
                {
                    string eString = _Obj.Artikel.Bezeichnung;
                    // Names under 9 characters get two extra tabs and names under 15 get one, to
                    // keep the report columns aligned.
                    if (eString.Length < 9)
                    {
                        eString = eString + "\t";
                    }
                    if (eString.Length < 15)
                    {
                        eString = eString + "\t";
                    }
                    ergebnis += _Obj.Artikel.Artikelnummer + " \t " + eString + " \t " + li.Bestand + " \t " + li.Bestellt + " \t " + li.Verfügt + "\n";
                    tmp = false;
                    continue;
                }
            }
            // Returns the report only when at least one entry fell short. Otherwise it returns an
            // empty string.
            if (!tmp)
            {
                return ergebnis;
            }
            return "";
        }

        public static void LieferfähigkeitTesten(IArtikelPosition pos, DateTime datum, ListView lv)
        {
            // Runs the same entry test as the string overload, but writes each shortage as a list
            // view row instead of text.
            foreach (LagerModul.ArtikelObjekt _Obj in BasisPositionsArtikelIDListe(pos, pos.LagerführungsDatensatz, pos.Menge, true))
            {
                if (_Obj.Menge <= 0)
                {
                    continue;
                }
                if (!_Obj.Artikel.BasisArtikel.Bestandführung)
                {
                    continue;
                }
                decimal _x = LagerModul.Lagerplanung.VerfügbarerLagerbestandAnDatum(_Obj.ArtikelID,
                    _Obj.LagerPlatz, datum, 0, false, (_Obj.LagerplanungsObjekt != null ?
                    _Obj.LagerplanungsObjekt.Lagerplanungen : null),
                    null, false, false, true, false);
                LagerInfo li = LagerModul.Lagerverwaltung.GetLagerInfo(_Obj.ArtikelID, _Obj.LagerPlatz.Lager);
                if (_x < _Obj.Menge)
                {
                    // A failure while adding a row is shown in a message box, and the loop goes on
                    // with the next entry.
                    try
                    {
                        ListViewItem i = new ListViewItem(pos.BelegPositionsNummer);
                        i.SubItems.Add(_Obj.Artikel.Artikelnummer);
                        i.SubItems.Add(_Obj.Artikel.Bezeichnung);
                        i.SubItems.Add(li.Bestand.ToString());
                        i.SubItems.Add(li.Bestellt.ToString());
                        i.SubItems.Add(li.Verfügt.ToString());
                        lv.Items.Add(i);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }

        public static void KreditlimitTest(IBeleg beleg, GeschäftspartnerModul.Geschäftspartner gp)
        {
            // Adds no extra amount and treats the contract run as not done, so the hint dialog
            // sets the flag on the partner only when the user ticks it.
            KreditlimitTest(beleg, gp, 0, false);
        }

        public static void KreditlimitTest(IBeleg beleg, GeschäftspartnerModul.Geschäftspartner gp, decimal zusatzWert, bool vertragDurchlaufen)
        {
            //Bei Barzahlung Kreditlimitprüfung überspringen
            if (beleg.Barzahlung)
            {
                // Cash sales and invoice documents return before any check. After that, a missing
                // business partner throws.
                return;
            }
            //Bei Rechnungsbelegtypen keine Überprüfung vornehmen
            if (BelegTypen.IsRechnungsbeleg(beleg.BelegTyp))
            {
                return;
            }
            //throw exception if business partner doesn't exist
            if (gp == null)
            {
                throw new ZephirIllegalOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es ist kein Geschäftspartner vorhanden."));
            }
            // zusatzWert is passed into the credit check, so the caller can include an amount that
            // is not yet stored.
            bool kreditOK = gp.KreditAusreichend(zusatzWert);
            string tmpString = null;
            // liegt eine Liefersperre vor
            string sqlCommand = "SELECT bLiefersperre FROM kunden where KundenID = ";
            // The partner ID is a number concatenated into the query. A returned text of 1 means
            // the block is set.
            sqlCommand += gp.ID;
            string wert = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
                sqlCommand);
            // Each later rule that applies overwrites tmpString, so only the last matching message
            // is kept. The order is delivery block, limit block, dunning level, credit inquiry
            // age.
            if (wert == "1")
            {
                tmpString = "Dieser Kunde hat zur Zeit Liefersperre!";
            }
            //oder gibt es eine Liefersperre bei Kreditlimitüberschreitung
            sqlCommand = "SELECT bLiefersperreLimit FROM kunden where KundenID = ";
            sqlCommand += gp.ID;
            wert = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
                sqlCommand);
            // The limit block applies only when credit is insufficient, and main documents are
            // exempt.
            if (wert == "1"
                && !kreditOK && !BelegTypen.IsHauptbeleg(beleg.BelegTyp)) //Hauptbelege dürfen erstellt werden
            {
                tmpString = WindowsControlLibrary.Globalization.Sprachtools.Translate(
                    "Für diesen Kunden dürfen keine Lieferscheine erstellt werden, da das " +
                    "Kreditlimit von {0} erreicht ist!", gp.Bonitaet.Kreditlimit);
            }
            // A threshold of 0 turns the dunning check off. Example: with threshold 3, a partner
            // at dunning level 3 or higher is blocked.
            if (gp.LiefersperreAbMahnstufe != 0)
            {
                if (gp.MahnStufe >= gp.LiefersperreAbMahnstufe)
                {
                    tmpString = "Für diesen Kunden dürfen keine Lieferscheine erstellt werden, da " +
                        "die maximale Mahnstufe erreicht ist!";
                }
            }
            // An outdated credit inquiry matters only for Lieferschein or other non-main
            // documents, and only when a number of years is configured. Singular and plural texts
            // differ.
            if (!gp.AnfragedatumsPruefung(gp.ID))
            {
                if (beleg.BelegTyp == BelegTyp.Lieferschein || !BelegTypen.IsHauptbeleg(beleg.BelegTyp))
                {
                    if (FiBuModul.FiBuParameter.GetFibuParameter().KreditlimitJahre != 0)
                    {
                        if (FiBuModul.FiBuParameter.GetFibuParameter().KreditlimitJahre == 1)
                        {
                            tmpString = WindowsControlLibrary.Globalization.Sprachtools.Translate("Ihre letzte Bonitätsanfrage ist älter als {0} Jahr. Bitte führen Sie eine " +
                                    "erneute Bonitätsprüfung durch.", FiBuModul.FiBuParameter.GetFibuParameter().KreditlimitJahre);
                        }
                        else
                        {
                            tmpString = WindowsControlLibrary.Globalization.Sprachtools.Translate("Ihre letzte Bonitätsanfrage ist älter als {0} Jahre. Bitte führen Sie eine " +
                                    "erneute Bonitätsprüfung durch.", FiBuModul.FiBuParameter.GetFibuParameter().KreditlimitJahre);
                        }
                    }
                }
            }
            // The collected message blocks a Lieferschein and only warns on Kommissionierung. On
            // an Auftrag it warns only when there is no order block, because that case throws
            // below. Other types ignore it.
            if (tmpString != null)
            {
                if (beleg.BelegTyp == BelegTyp.Lieferschein)
                {
                    throw new ZephirIllegalOperationException(tmpString);
                }
                else if (beleg.BelegTyp == BelegTyp.Kommissionierung)
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(tmpString);
                }
                else if (beleg.BelegTyp == BelegTyp.Auftrag && !gp.Auftragssperre)
                // nur bei Auftrag und nicht wg Auftragssperre
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(tmpString);
                }
            }
            // An order block stops new orders with an exception and only warns on offers.
            if (gp.Auftragssperre)
            {
                if (beleg.BelegTyp == BelegTyp.Auftrag)
                {
                    throw new ZephirIllegalOperationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Dieser Kunde hat zur Zeit Auftragssperre!"));
                }
                else if (beleg.BelegTyp == BelegTyp.Angebot)
                {
                    // nur Warnung
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate(
                        "Dieser Kunde hat zur Zeit Auftragssperre!"));
                }
            }
            // The limit hint covers open sales documents whose goods are not yet delivered, and
            // any Lieferschein, when credit is insufficient. A Lieferschein with a collected
            // message has already thrown above.
            if (((BelegTypen.IsVerkaufbeleg(beleg.BelegTyp) && !beleg.Abgeschlossen && // Nichts für fertige Belege ausgeben
                !beleg.WareErhalten                 // Nur wenn Kunde noch nichts bekommen hat
                && kreditOK == false)) ||
                (beleg.BelegTyp == BelegTyp.Lieferschein && !kreditOK))
            {
                    // The dialog gets gp.InfoKreditlimit as its last argument and is shown only
                    // while GetCheckedState returns false. After it closes, ticking the box or
                    // vertragDurchlaufen sets the flag on the partner.
                    WindowsControlLibrary.ZephirNichtMehrAnzeigenDlg dlg = new WindowsControlLibrary.ZephirNichtMehrAnzeigenDlg(
                        false, WindowsControlLibrary.Globalization.Sprachtools.Translate("Kreditlimit wird überschritten! \r" +
                        "\r({0} {1})\r\nKreditlimit: {2}", BelegTypenEnum.GetByID(beleg.BelegTyp).Bezeichnung,
                        beleg.BelegNummer, gp.Bonitaet.Kreditlimit),
                        WindowsControlLibrary.Globalization.Sprachtools.Translate("Hinweis!"), MessageBoxButtons.OK,
                        WindowsControlLibrary.Globalization.Sprachtools.Translate("Dialog für diesen Beleg nicht mehr anzeigen"),
                        gp.InfoKreditlimit);

                    // Fenster wird nur angezeigt, falls noch nicht "nie mehr" geklickt war
                    if (!dlg.GetCheckedState())
                    {
                        dlg.ShowDialog();
                        // falls gesetzt, den Wert am Kunde ändern
                        if (dlg.GetCheckedState() || vertragDurchlaufen)
                        {
                            gp.InfoKreditlimit = true;
                        }
                    }
                }
        }

        public static string SprachTextHolen(WindowsControlLibrary.SpecialControls.MehrsprachenText mst, GeschäftspartnerModul.Geschäftspartner gp, GeschäftspartnerModul.Ansprechpartner ansp)
        {
            string ergebnis = "";
            // Without any texts the result is an empty string, and no language is checked.
            if (mst.Texte.Count == 0)
            {
                return "";
            }
            // The contact's language is used first, but only when its ID is valid and a text
            // exists for it. Otherwise the partner's country language is used, loaded from the
            // database, without checking that a text exists.
            if (ansp != null && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(ansp.SprachID) && mst.SpracheVorhanden(ansp.SprachID))
            {
                ergebnis = mst[ansp.SprachID];
            }
            else if (gp != null)
            {
                Stammdaten.Länder.Land land = new Stammdaten.Länder.Land(gp.Anschrift.LandID);
                ergebnis = mst[land.SpracheID];
            }
            // An empty result falls back to the tenant language when a text exists for it,
            // otherwise to the first text's RTF.
            if (ergebnis == "")
            {
                if (mst.SpracheVorhanden(Benutzerverwaltung.User.Current.Mandant.SprachID))
                {
                    ergebnis = mst[Benutzerverwaltung.User.Current.Mandant.SprachID];
                }
                else
                {
                    ergebnis = ((WindowsControlLibrary.SpecialControls.SprachText)mst.Texte[0]).Rtf;
                }
            }
            return ergebnis;
        }

        /// <summary>
        /// Collects the document's follow-up article positions whose order position's predecessor
        /// is a BasisArtikelPosition with the ID of this position's order position. They come in
        /// document order, in a non-generic list.
        /// </summary>
        public static System.Collections.IList GetFolgeartikelPositionen(IArtikelPosition pos)
        {
            IList liste = new System.Collections.ArrayList();
            foreach (IArtikelPosition p in pos.Beleg.ArtikelPositionen)
            {
                if (p.PositionsTyp == PositionsTyp.Folgeartikel
                    && p.BestellungsPosition.VorgängerPosition is BasisArtikelPosition
                    && p.BestellungsPosition.VorgängerPosition.ID == pos.BestellungsPosition.ID)
                {
                    liste.Add(p);
                }
            }
            return liste;
        }

        public static decimal GetBelegGesamtgewicht(IBeleg beleg)
        {
            // Uses the positions already loaded, without a reload, and adds up plain decimals
            // instead of WertEinheit values.
            decimal weight = 0;
            //Durch alle im Beleg enthaltenen Artikel-Positionen
            foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
            {
                if (pos.Artikel != null && pos.Artikel.Gewicht != null)
                {
                    //Artikelgewicht wird immer in kg angegeben
                    WindowsControlLibrary.SpecialControls.Einheiten.Einheit newUnit = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(19);
                    WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit convertedWert = pos.Artikel.Gewicht.Convert(newUnit);
                    // Unlike GetGewicht, the EK-to-VK factor is also applied. Example: quantity 4,
                    // factor 1 and 2.5 per unit give 10. Only the sum is rounded.
                    weight += (pos.Menge * pos.Artikel.BasisArtikel.FaktorEkZuVKZurBerechnung
                               * convertedWert.Wert);
                    //Menge * FaktorEkZuVKZurBerechnung * WertInKG
                }
            }
            return WindowsControlLibrary.FMath.Round(weight);
        }

        /// <summary>
        /// Prüft ob die die neue Artikelnummer eines Artikels bereits in der DB existiert
        /// </summary>
        /// <param name="neueNummer">Die neue Artikelnummer</param>
        /// <returns>true wenn die neue Artikelnummer existiert</returns>
        public static bool NeueArtikelnummerVergeben(int ArtikelID, string alteNummer, string neueNummer)
        {
            //Wenn sie die gleich sind dann brauch ich keine DB anfragen.
            if (alteNummer != neueNummer)
            {
                // Identical numbers skip the query and return false. Otherwise any position row
                // with the new number that belongs to another article returns true. The text is
                // escaped with SqlText, and the ID is a number.
                using (IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT aArtikelNummer FROM bestellungartikelpositionen WHERE aArtikelNummer = '" + SqlText(neueNummer) + "' AND (NOT ArtikelID = " + ArtikelID + ")"))
                {
                    if (r.Read())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Aktualisiert alle BestellPosis
        /// </summary>
        /// <param name="neueNummer">Die neue Artikelnummer</param>
        public static void ArtikelnummerAktualisieren(string alteNummer, string neueNummer)
        {
            if (alteNummer != neueNummer)
            {
                // Changes every position row that holds the old number, for all articles, because
                // no article filter is applied.
                Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(
                "UPDATE bestellungartikelpositionen SET aArtikelNummer = '" + SqlText(neueNummer) +
                    "' WHERE aArtikelNummer = '" + SqlText(alteNummer) + "'");
            }
        }

        /// <summary>
        /// Maskiert einen Text für die Verwendung innerhalb eines SQL-Stringliterals
        /// </summary>
        private static string SqlText(string wert)
        {
            // Null input stays null, and no escaping is attempted on it.
            if (wert == null)
            {
                return null;
            }
            // Backslashes are doubled first, then single quotes. Example: a\b'c becomes a\\b''c.
            return wert.Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}
