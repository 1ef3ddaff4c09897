/*
 * Builds a DataSet holding an export of base articles and writes it to an XML file. The
 * constructor fills the set in one pass. It first adds the current user's Mandant and its address.
 * Then, for each base article taken from the end of the given sorted list, it adds the article's
 * base data, default variant, prices, optional sale price tiers, the units it uses, its short and
 * long texts per language and its images. Two local lists persist across all articles, so each
 * unit is added only once and each language code is looked up only once. The caller's list is
 * empty when the constructor returns, and SpeichereXML then writes the filled set together with
 * its schema.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using ArtikelModul;
using ArtikelModul.Rabatte;
using WindowsControlLibrary.SpecialControls;

namespace ArtikelModul
{
    public class ArtikelExport
    {
        #region Kapselung

        #region private System.Data.DataSet ds
        /// <summary>
        /// Filled completely by the constructor, so SpeichereXML can be called at any time
        /// afterwards.
        /// </summary>
        private System.Data.DataSet ds;
        #endregion private System.Data.DataSet ds

        #endregion

        #region Konstruktoren

        #region public ArtikelExport(System.Collections.Generic.SortedList<int, BasisArtikel> artikelListe, bool fakturahinweis, bool kurztext, bool langtext, bool bilder, bool ekp, bool vkp, bool vkpStaffeln, bool aktionspreis)
        public ArtikelExport(System.Collections.Generic.SortedList<int, BasisArtikel> artikelListe, bool fakturahinweis, bool kurztext, bool langtext, bool bilder, bool ekp, bool vkp, bool vkpStaffeln, bool aktionspreis)
        {
            // The tenant and its address go in before any article, so every export starts with
            // them even when the list is empty.
            this.ds = new DataSet();

            MandantXML.AddMandant(ds, User.Current.Mandant, "");
            AnschriftXML.AddAnschrift(ds, User.Current.Mandant.Anschrift);

            // Maps a language ID to its code and is shared by short and long texts, so each
            // distinct language causes one database query per export.
            System.Collections.Generic.SortedList<int, string> sprachcodeListe = new System.Collections.Generic.SortedList<int, string>();
            // Holds the IDs of units already added, used as a set: key and value are the same ID.
            System.Collections.Generic.SortedList<int, int> einheitenListe = new System.Collections.Generic.SortedList<int, int>();
            // Consumes the caller's list: each pass reads the entry with the highest key and
            // removes it at the end, so keys 3, 7 and 12 are exported in the order 12, 7, 3.
            while (artikelListe.Count > 0)
            {
                // aktiven Basisartikel vom Ende der Liste holen
                WaWi.Artikel.Artikelstamm.BasisArtikel basisArtikel = artikelListe[artikelListe.Keys[artikelListe.Count-1]];

                // Grunddaten des Artikel hinzufügen
                BasisArtikelXML.AddBasisArtikel(ds, basisArtikel, fakturahinweis, kurztext, langtext);
                // Only the default variant of each base article is exported, for both the variant
                // data and the prices.
                ArtikelXML.AddArtikel(ds, basisArtikel.DefaultVariante);
                // The ekp, vkp and aktionspreis flags are passed through, and the callee decides
                // which price columns to write.
                ArtikelPreiseXML.AddArtikelPreise(ds, basisArtikel.DefaultVariante, ekp, vkp, aktionspreis);
                RabattCollection rabatte;

                if (vkpStaffeln)
                {
                    // The tiered sale prices are read per default variant, and every tier is added
                    // as its own discount entry.
                    rabatte = RabattCollection.VerkaufArtikelStaffelpreise(basisArtikel.DefaultVariante);
                    foreach (Rabatt rabatt in rabatte.Rabatte)
                    {
                        RabattXML.AddRabatt(ds, rabatt);
                        // A tier's delivery-time unit is added only if the tier has a delivery
                        // time with a current unit whose ID has not been seen in this export.
                        if(rabatt.Lieferzeit != null && rabatt.Lieferzeit.AktEinheit != null && !einheitenListe.ContainsKey(rabatt.Lieferzeit.AktEinheit.ID) )
                        {
                            einheitenListe.Add(rabatt.Lieferzeit.AktEinheit.ID, rabatt.Lieferzeit.AktEinheit.ID);
                            EinheitXML.AddEinheit(ds, rabatt.Lieferzeit.AktEinheit);
                        }
                    }
                }

                // The PPS unit, then the units of weight, length, width and height are checked in
                // that order, with the same null and duplicate test, so a unit shared by many
                // articles appears once.
                if (basisArtikel.PPSEinheit != null && !einheitenListe.ContainsKey(basisArtikel.PPSEinheit.ID))
                {
                    einheitenListe.Add(basisArtikel.PPSEinheit.ID, basisArtikel.PPSEinheit.ID);
                    EinheitXML.AddEinheit(ds, basisArtikel.PPSEinheit);
                }

                if (basisArtikel.DefaultVariante.Gewicht != null && basisArtikel.DefaultVariante.Gewicht.AktEinheit != null && !einheitenListe.ContainsKey(basisArtikel.DefaultVariante.Gewicht.AktEinheit.ID))
                {
                    einheitenListe.Add(basisArtikel.DefaultVariante.Gewicht.AktEinheit.ID, basisArtikel.DefaultVariante.Gewicht.AktEinheit.ID);
                    EinheitXML.AddEinheit(ds, basisArtikel.DefaultVariante.Gewicht.AktEinheit);
                }
                if (basisArtikel.DefaultVariante.Länge != null && basisArtikel.DefaultVariante.Länge.AktEinheit != null && !einheitenListe.ContainsKey(basisArtikel.DefaultVariante.Länge.AktEinheit.ID))
                {
                    einheitenListe.Add(basisArtikel.DefaultVariante.Länge.AktEinheit.ID, basisArtikel.DefaultVariante.Länge.AktEinheit.ID);
                    EinheitXML.AddEinheit(ds, basisArtikel.DefaultVariante.Länge.AktEinheit);
                }
                if (basisArtikel.DefaultVariante.Breite != null && basisArtikel.DefaultVariante.Breite.AktEinheit != null && !einheitenListe.ContainsKey(basisArtikel.DefaultVariante.Breite.AktEinheit.ID))
                {
                    einheitenListe.Add(basisArtikel.DefaultVariante.Breite.AktEinheit.ID, basisArtikel.DefaultVariante.Breite.AktEinheit.ID);
                    EinheitXML.AddEinheit(ds, basisArtikel.DefaultVariante.Breite.AktEinheit);
                }
                if (basisArtikel.DefaultVariante.Höhe != null && basisArtikel.DefaultVariante.Höhe.AktEinheit != null && !einheitenListe.ContainsKey(basisArtikel.DefaultVariante.Höhe.AktEinheit.ID))
                {
                    einheitenListe.Add(basisArtikel.DefaultVariante.Höhe.AktEinheit.ID, basisArtikel.DefaultVariante.Höhe.AktEinheit.ID);
                    EinheitXML.AddEinheit(ds, basisArtikel.DefaultVariante.Höhe.AktEinheit);
                }

                // Skipped when short texts were not requested or the article has no short
                // description; every text of the description is written, one per language.
                if (kurztext && basisArtikel.KurzBeschreibung != null)
                {
                    // Alle Kurztexte in der jeweiligen sprache hinzufügen
                    string sprache = "";
                    foreach (SprachText text in basisArtikel.KurzBeschreibung.Texte)
                    {
                        if (!sprachcodeListe.ContainsKey(text.SprachID))
                        {
                            // The language ID is concatenated into the query; the result is cached
                            // in sprachcodeListe before it is used.
                            sprache = User.Current.Datenbankverbindung.gettext("SELECT aSprache FROM sprache WHERE glSprachID=" + text.SprachID);
                            sprachcodeListe.Add(text.SprachID, sprache);
                        }
                        else
                        {
                            sprache = sprachcodeListe[text.SprachID];
                        }
                        // Each text is written with its RTF content, its text ID and the resolved
                        // language code.
                        SprachTextXML.AddSprachtext(ds, text.Rtf, text.TexteID, sprache);
                    }
                }

                // Same lookup and caching as for short texts, using the shared cache.
                if (langtext && basisArtikel.LangBeschreibung != null)
                {
                    // Alle Langtexte in der jeweiligen sprache hinzufügen
                    string sprache = "";
                    foreach (SprachText text in basisArtikel.LangBeschreibung.Texte)
                    {
                        if (!sprachcodeListe.ContainsKey(text.SprachID))
                        {
                            sprache = User.Current.Datenbankverbindung.gettext("SELECT aSprache FROM sprache WHERE glSprachID=" + text.SprachID);
                            sprachcodeListe.Add(text.SprachID, sprache);
                        }
                        else
                        {
                            sprache = sprachcodeListe[text.SprachID];
                        }
                        SprachTextXML.AddSprachtext(ds, text.Rtf, text.TexteID, sprache);
                    }
                }

                // Images are added per base article only when the bilder flag is set.
                if (bilder)
                {
                    BasisartikelImageXML.AddBasisartikelImage(ds, basisArtikel);
                }

                // Anschließend den aktiven Artikel aus der Liste löschen
                artikelListe.RemoveAt(artikelListe.Count - 1);
            }
        }
        #endregion public ArtikelExport(System.Collections.Generic.SortedList<int, BasisArtikel> artikelListe, bool fakturahinweis, bool kurztext, bool langtext, bool bilder, bool ekp, bool vkp, bool vkpStaffeln, bool aktionspreis)

        #endregion Konstruktoren

      
        #region Methoden

        /// <summary>
        /// Writes the collected data to the given file path, including the inline XML schema, so
        /// the file can be read back into a DataSet with the same tables and column types.
        /// </summary>
        public void SpeichereXML(string fileName)
        {
            ds.WriteXml(fileName, System.Data.XmlWriteMode.WriteSchema);
        }
        #endregion

    }
}
