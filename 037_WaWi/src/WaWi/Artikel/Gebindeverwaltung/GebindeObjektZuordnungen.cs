/*
 * Process-wide store of pending pairings between stock single objects. One map links position
 * stock objects to the container's stock object; the other links purchase stock objects to the
 * stock object of the article placed in the container. GebindeLagerObjekteAnlegen turns each
 * pairing found in both maps into a created or updated Gebinde. Clear runs that step and then
 * empties both maps, but only while no caller holds a block taken through CanClear = false. All
 * state is static, and the maps are created on first access.
 */
using System.Collections.Generic;
using WaWi.Artikel.Lagerverwaltung;
using DatabaseLibrary.Base;
using DatabaseLibrary;

namespace WaWi.Artikel.Gebindeverwaltung
{
	/// <summary>
	/// Hilfklasse zum Welten dieser Klasse sollte, nciht vergessen nach dem Neuladen des Belegs / der Belegposition den Inhalt zu löschen
	/// 
	/// </summary>
	public static class GebindeObjektZuordnungen
	{
        private static SortedList<int, int> gebindePositionsObjekteZuLagerObjekte;

        /// <summary>
        /// key --> LagerPosEinzelObjektID
        /// Value --> ID des LagerEinzelObjektes des Gebindes
        /// </summary>
        public static SortedList<int, int> GebindePositionsObjekteZuLagerObjekte
        {
            get
            {
                if (gebindePositionsObjekteZuLagerObjekte == null)
                {
                    gebindePositionsObjekteZuLagerObjekte = new SortedList<int, int>();
                }
                return GebindeObjektZuordnungen.gebindePositionsObjekteZuLagerObjekte;
            }
        }

        private static SortedList<int, int> artikelPositionsObjekteZuLagerObjekte;

        /// <summary>
        /// key --> ID des LagerEinzelObjektes des EKs
        /// Value --> ID des LagerEinzelObjektes des Artikels in den das Gebinde hinterlegt wird
        /// </summary>
        public static SortedList<int, int> ArtikelPositionsObjekteZuLagerObjekte
        {
            get
            {
                if (artikelPositionsObjekteZuLagerObjekte == null)
                {
                    artikelPositionsObjekteZuLagerObjekte = new SortedList<int, int>();
                }
                return GebindeObjektZuordnungen.artikelPositionsObjekteZuLagerObjekte;
            }
        }

        public static void Clear()
        {
            int pos = GebindeObjektZuordnungen.GebindePositionsObjekteZuLagerObjekte.Keys.Count;
            int art = GebindeObjektZuordnungen.ArtikelPositionsObjekteZuLagerObjekte.Keys.Count;

            // Clear compares the counter with exactly zero instead of reading CanClear. Any
            // CanClear = false not yet matched by CanClear = true therefore leaves both maps
            // untouched and pending.
            if (canClearLevel != 0)
            {
                return;
            }

            //Haben wir auch wirklich wieder kein anderes Gebinde am Start? D.h. wurde mein letztes die ganze Zeit blokiert verwende?

            GebindeLagerObjekteAnlegen();

            // Emptying happens after processing, so purchase pairings that
            // GebindeLagerObjekteAnlegen could not complete are discarded here.
            GebindeObjektZuordnungen.GebindePositionsObjekteZuLagerObjekte.Clear();
            GebindeObjektZuordnungen.ArtikelPositionsObjekteZuLagerObjekte.Clear();
        }

        /// <summary>
        /// For each position stock object ID, GetZugeordneteArtikelZuordnungen supplies the
        /// purchase article objects assigned to it. A pair is processed only when that purchase
        /// object is in ArtikelPositionsObjekteZuLagerObjekte and at least one Gebindedefinition
        /// exists for the article variant inside the container variant; only the first definition
        /// is used.
        /// </summary>
        public static void GebindeLagerObjekteAnlegen()
        {
            List<int> deletableListPos = new List<int>();
            List<int> deletableListArt = new List<int>();

            foreach (int posleosid in GebindePositionsObjekteZuLagerObjekte.Keys)
            {
                List<GebindeEinkaufArtikelObjektZuordnung> listgeazo = GebindeEinkaufArtikelObjektZuordnung.GetZugeordneteArtikelZuordnungen(posleosid);
                foreach (GebindeEinkaufArtikelObjektZuordnung geazoc in listgeazo)
                {
                    if (artikelPositionsObjekteZuLagerObjekte.ContainsKey(geazoc.EinkaufArtikelObjektID))
                    {
                        int leocid;
                        int leoarticid;
                        if ((GebindePositionsObjekteZuLagerObjekte.TryGetValue(posleosid, out leocid) == true) && (ArtikelPositionsObjekteZuLagerObjekte.TryGetValue(geazoc.EinkaufArtikelObjektID, out leoarticid) == true))
                        {
                            LagerEinzelobjekt leoc = new LagerEinzelobjekt(leocid);
                            LagerEinzelobjekt leoartic = new LagerEinzelobjekt(leoarticid);

                            WaWi.Artikel.Artikelstamm.Artikel leocart = WaWi.Artikel.Artikelstamm.Artikel.Load(leoc.VariantenID);
                            WaWi.Artikel.Artikelstamm.Artikel leoarticart = WaWi.Artikel.Artikelstamm.Artikel.Load(leoartic.VariantenID);

                            List<Gebindedefinition> listgebdef = Gebindedefinition.GetGebindeDefinitionenArtikelGebindeArtikel(leoartic.VariantenID, leoc.VariantenID);
                            if (listgebdef.Count > 0)
                            {
                                Gebindedefinition gebdef = listgebdef[0];
                                // An existing Gebinde for the container's stock object is reused,
                                // so repeated runs add to its quantity. Otherwise a new one is
                                // built, copying dimensions, texts and the default storage place
                                // from the container's article.
                                Gebinde geb = Gebinde.LadenMitLagerEinzelObjektID(leocid);
                                
                                if (geb == null)
                                {
                                    geb = new Gebinde(leocart);
                                    geb.LagerEinzelObjekt = leoc;
                                    geb.Beschreibung = leocart.Beschreibung;
                                    geb.Bezeichnung = leocart.Bezeichnung;
                                    geb.Breite = leocart.Breite;
                                    geb.Gebindedefinition = gebdef;
                                    geb.GebindedefinitionID = gebdef.ID;
                                    geb.Höhe = leocart.Höhe;
                                    geb.Länge = leocart.Länge;
                                    geb.LagerPlatz = leocart.DefaultLager;
                                }



                                // The added amount is the article stock object's Menge multiplied
                                // by FaktorEkZuLagerZurBerechnung and labelled with EkEinheit. For
                                // example, Menge 3 with factor 10 adds 30 in that unit.
                                geb.Menge = geb.Menge + new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(leoartic.Menge * leoartic.Einkaufsfaktor.FaktorEkZuLagerZurBerechnung, leoartic.Einkaufsfaktor.EkEinheit);
                                geb.Save();

                                // geb.ID is read only after Save, so a newly created container is
                                // linked with the ID it was saved under.
                                leoartic.GebindeID = geb.ID;
                                leoartic.Save();

                                // Only purchase objects that were actually linked are queued for
                                // removal; unmatched ones stay in the map.
                                deletableListArt.Add(geazoc.EinkaufArtikelObjektID);
                            }
                        }
                    }
                }
                // Each position stock object is queued for removal after its pass, whether or not
                // any of its assignments produced a container.
                deletableListPos.Add(posleosid);
            }

            // Removal waits until after the loop because changing a SortedList while enumerating
            // its Keys makes the enumeration throw.
            foreach (int posleosid in deletableListPos)
            {
                GebindePositionsObjekteZuLagerObjekte.Remove(posleosid);
            }

            foreach (int artleosid in deletableListArt)
            {
                ArtikelPositionsObjekteZuLagerObjekte.Remove(artleosid);   
            }
        }


        /// <summary>
        /// Darf das Gebinde gelöscht werden?
        /// </summary>
        static int canClearLevel;
        /// <summary>
        /// Darf die Gebindezuordnung verarbeitet werden? Wer was zuordnet müss auch wieder frei geben
        /// </summary>
        static bool canClear;
        /// <summary>
        /// Works as a nesting counter: setting false increments canClearLevel, setting true
        /// decrements it, and the getter reports true while the level is zero or below. Each false
        /// needs a matching true; for example, two blocks followed by one release leave the level
        /// at 1, and Clear still returns early.
        /// </summary>
        public static bool CanClear
        {
            get { return GebindeObjektZuordnungen.canClear; }
            set
            {
                if (value == true)
                {
                    GebindeObjektZuordnungen.canClearLevel--;
                }
                else
                {
                    GebindeObjektZuordnungen.canClearLevel++;
                }

                if (GebindeObjektZuordnungen.canClearLevel > 0)
                {
                    GebindeObjektZuordnungen.canClear = false;
                }
                else
                {
                    GebindeObjektZuordnungen.canClear = true;
                }
            }
        }
	}
}
