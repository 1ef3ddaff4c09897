/*
 * Builds a DataSet from a list of articles and writes it, with its schema, to an XML file. The
 * constructor first adds the current user's Mandant and that Mandant's Anschrift. It then drains
 * the passed SortedList from its highest key downward. For each article it adds the base data, the
 * default variant and its prices, and, depending on the flags, Staffel discounts, texts and
 * images. Two lookups span all articles: one keeps each unit ID from being added twice, and one
 * caches the language string per SprachID so each language is queried from the database once.
 * SpeichereXML writes what the constructor collected.
 */
using System.Collections.Generic;

using WaWi.Artikel;
using WaWi.Artikel.Rabatte;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WaWi.Artikel.Artikelstamm.ImportExportXML
{
    public class ArtikelExport
    {
        /// <summary>
        /// Filled entirely by the constructor and only read again by SpeichereXML.
        /// </summary>
        System.Data.DataSet ds;

        /// <summary>
        /// The caller's ArtikelListe is empty when this returns, because every processed entry is
        /// removed from it. Kurztext is used twice: it is passed to AddBasisArtikel and also
        /// decides whether the Sprachtext rows below are added.
        /// </summary>
        public ArtikelExport(System.Collections.Generic.SortedList<int, BasisArtikel> ArtikelListe, bool Fakturahinweis, bool Kurztext, bool Langtext, bool Bilder, bool Ekp, bool Vkp, bool VkpStaffeln, bool Aktionspreis)
        {
            ds = new System.Data.DataSet();

            //Mandanteinfo einfügen
            WindowsControlLibrary.Mandanten.MandantXML.AddMandant(ds, User.Current.Mandant, "", FiBuParameter.GetFibuParameter().SKR.ID);

            //Mandantanschrift einfügen
            AnschriftXML.AddAnschrift(ds, User.Current.Mandant.Anschrift);

            // Cache from SprachID to the language string read from the sprache table, shared by
            // short and long texts of all articles.
            SortedList<int, string> Sprachen = new SortedList<int, string>();
            // Used as a set, with the unit ID as both key and value. The ContainsKey check before
            // each add means a unit appears once, e.g. if two articles both weigh in unit ID 5,
            // only the first adds it.
            System.Collections.Generic.SortedList<int, int> Einheiten = new System.Collections.Generic.SortedList<int, int>();

            // Entries are taken from the end, so keys 3, 7, 9 are processed as 9, 7, 3. An empty
            // list yields only the Mandant and Anschrift data.
            while (ArtikelListe.Count > 0)
            {
                // Reads the entry with the highest remaining key; it is removed at the end of the
                // iteration.
                BasisArtikel Artikel = ArtikelListe[ArtikelListe.Keys[ArtikelListe.Count - 1]];

                //Die Artikelinformationen in das Dataset einfügen
                BasisArtikelXML.AddBasisArtikel(ds, Artikel, Fakturahinweis, Kurztext, Langtext);
                ArtikelXML.AddArtikel(ds, Artikel.DefaultVariante);
                ArtikelPreiseXML.AddArtikelPreise(ds, Artikel.DefaultVariante, Ekp, Vkp, Aktionspreis);

                if (VkpStaffeln)
                {
                    // Each Staffel discount of the default variant is added, and its Lieferzeit
                    // unit joins the shared unit set.
                    foreach (Rabatt S in RabattCollection.VerkaufArtikelStaffelpreise(Artikel.DefaultVariante).Rabatte)
                    {
                        RabattXML.AddRabatt(ds, S);

                        if (S.Lieferzeit != null)
                        {
                            if (S.Lieferzeit.AktEinheit != null && !Einheiten.ContainsKey(S.Lieferzeit.AktEinheit.ID))
                            {
                                Einheiten.Add(S.Lieferzeit.AktEinheit.ID, S.Lieferzeit.AktEinheit.ID);
                                EinheitXML.AddEinheit(ds, S.Lieferzeit.AktEinheit);
                            }
                        }
                    }
                }
                // Every unit reference below follows the same pattern: null-check the quantity,
                // then the unit, then skip IDs already added.
                if (Artikel.PPSEinheit != null && !Einheiten.ContainsKey(Artikel.PPSEinheit.ID))
                {
                    Einheiten.Add(Artikel.PPSEinheit.ID, Artikel.PPSEinheit.ID);
                    EinheitXML.AddEinheit(ds, Artikel.PPSEinheit);
                }
                if (Artikel.DefaultVariante.Gewicht != null)
                {
                    if (Artikel.DefaultVariante.Gewicht.AktEinheit != null && !Einheiten.ContainsKey(Artikel.DefaultVariante.Gewicht.AktEinheit.ID))
                    {
                        Einheiten.Add(Artikel.DefaultVariante.Gewicht.AktEinheit.ID, Artikel.DefaultVariante.Gewicht.AktEinheit.ID);
                        EinheitXML.AddEinheit(ds, Artikel.DefaultVariante.Gewicht.AktEinheit);
                    }
                }
                if (Artikel.DefaultVariante.Länge != null)
                {
                    if (Artikel.DefaultVariante.Länge.AktEinheit != null && !Einheiten.ContainsKey(Artikel.DefaultVariante.Länge.AktEinheit.ID))
                    {
                        Einheiten.Add(Artikel.DefaultVariante.Länge.AktEinheit.ID, Artikel.DefaultVariante.Länge.AktEinheit.ID);
                        EinheitXML.AddEinheit(ds, Artikel.DefaultVariante.Länge.AktEinheit);
                    }
                }
                if (Artikel.DefaultVariante.Breite != null)
                {
                     if (Artikel.DefaultVariante.Breite.AktEinheit != null && !Einheiten.ContainsKey(Artikel.DefaultVariante.Breite.AktEinheit.ID))
                    {
                        Einheiten.Add(Artikel.DefaultVariante.Breite.AktEinheit.ID, Artikel.DefaultVariante.Breite.AktEinheit.ID);
                        EinheitXML.AddEinheit(ds, Artikel.DefaultVariante.Breite.AktEinheit);
                    }
                }
                if (Artikel.DefaultVariante.Höhe != null)
                {
                    if (Artikel.DefaultVariante.Höhe.AktEinheit != null && !Einheiten.ContainsKey(Artikel.DefaultVariante.Höhe.AktEinheit.ID))
                    {
                        Einheiten.Add(Artikel.DefaultVariante.Höhe.AktEinheit.ID, Artikel.DefaultVariante.Höhe.AktEinheit.ID);
                        EinheitXML.AddEinheit(ds, Artikel.DefaultVariante.Höhe.AktEinheit);
                    }
                }
                if (Kurztext && Artikel.KurzBeschreibung != null)
                {
                    foreach (WindowsControlLibrary.SpecialControls.SprachText T in Artikel.KurzBeschreibung.Texte)
                    {
                        string ulang;
                        // The first text in a given language triggers the database lookup; later
                        // texts in that language, including long texts, reuse the cached value.
                        if (!Sprachen.ContainsKey(T.SprachID))
                        {
                            ulang = User.Current.Datenbankverbindung.gettext("SELECT aSprache FROM sprache WHERE glSprachID=" + T.SprachID);
                            Sprachen.Add(T.SprachID, ulang);
                        }
                        else
                            ulang = Sprachen[T.SprachID];

                        WindowsControlLibrary.SpecialControls.SprachTextXML.AddSprachtext(ds, T.Rtf, T.TexteID, ulang);

                    }
                }
                if (Langtext && Artikel.LangBeschreibung != null)
                {
                    foreach (WindowsControlLibrary.SpecialControls.SprachText T in Artikel.LangBeschreibung.Texte)
                    {
                        string ulang;
                        if (!Sprachen.ContainsKey(T.SprachID))
                        {
                            ulang = User.Current.Datenbankverbindung.gettext("SELECT aSprache FROM sprache WHERE glSprachID=" + T.SprachID);
                            Sprachen.Add(T.SprachID, ulang);
                        }
                        else
                            ulang = Sprachen[T.SprachID];

                        WindowsControlLibrary.SpecialControls.SprachTextXML.AddSprachtext(ds, T.Rtf, T.TexteID, ulang);

                    }
                }
                if (Bilder)
			    {
                    WaWi.Artikel.BasisartikelImageXML.AddBasisartikelImage(ds, Artikel);
			    }
                ArtikelListe.RemoveAt(ArtikelListe.Count - 1);
            }
        }

        public void SpeichereXML(string FileName)
        {
            // WriteSchema embeds the DataSet's XSD in the file, so tables and column types can be
            // rebuilt when it is read back.
            this.ds.WriteXml(FileName, System.Data.XmlWriteMode.WriteSchema);
        }
    }
}
