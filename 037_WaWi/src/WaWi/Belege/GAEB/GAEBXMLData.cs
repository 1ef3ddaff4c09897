/*
 * Imports prices from a GAEB XML file and writes them into the article positions of a beleg.
 * ImportPreiseVonDatei loads the whole file into an XmlDocument and locates the award body.
 * BacktrackReadPreise then walks the category tree recursively and fills the shared _preise
 * dictionary with each item's price under its dotted number. MatchPreiseInBeleg takes the returned
 * dictionary and copies matching prices into the positions, so the import has to run first.
 * Kategorie and Item only hold data; the price walk uses Kategorie just for its RNoPart.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using FiBuModul.FiBuEinrichtung;

namespace WaWi.Belege.GAEB
{
    partial class GAEBXMLData : IGAEBImport
    {
        public GAEBXMLData(IBeleg beleg)
        {
            Beleg = beleg;
        }

        private Dictionary<string, decimal> _preise;

        public IBeleg Beleg { get; set; }

        public Dictionary<string, decimal> ImportPreiseVonDatei(string Pfad)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external references in the file, such as a DTD, are not fetched
            // while loading.
            doc.XmlResolver = null;
            doc.Load(Pfad);

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            string ns = (doc.DocumentElement).NamespaceURI;
            // XPath needs a prefix bound to the root element's namespace; without it, the
            // gb-qualified paths would match nothing in a namespaced file.
            nsmgr.AddNamespace("gb", ns);

            // Only the first award BoQ is walked; if none exists, root is null and no prices are
            // read.
            XmlNode root = doc.DocumentElement.SelectSingleNode("//gb:Award/gb:BoQ/gb:BoQBody", nsmgr);
            _preise = new Dictionary<string, decimal>();

            if (root != null)
                BacktrackReadPreise(root, "", nsmgr);

            return _preise;
        }

        /// <summary>
        /// Works on the beleg passed in, not on the Beleg property. Only article positions whose
        /// alternative position number equals a key get the price, and each matching position is
        /// saved at once.
        /// </summary>
        public void MatchPreiseInBeleg(IBeleg beleg, Dictionary<string, decimal> preise)
        {
            foreach (IPosition position in beleg.Positionen)
            {
                if (position is IArtikelPosition)
                {
                    IArtikelPosition aP = (IArtikelPosition)position;
                    if (preise.ContainsKey(aP.BelegPositionsNummerAlternativ))
                    {
                        aP.EinzelPreis = preise[aP.BelegPositionsNummerAlternativ];
                        aP.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Keys are RNoPart values joined by dots, for example category 01, subcategory 02 and item
        /// 0010 give 01.02.0010. A body with any BoQCtgy child is treated as categories only, and
        /// its Itemlist is not read. Each category needs an RNoPart attribute and a BoQBody child.
        /// </summary>
        private void BacktrackReadPreise(XmlNode boqBody, string rnoPart, XmlNamespaceManager manager)
        {
            if (boqBody.SelectSingleNode("./gb:BoQCtgy", manager) != null)
            {
                foreach (XmlNode boqCtgy in boqBody.SelectNodes("./gb:BoQCtgy", manager))
                {
                    Kategorie kategorie = new Kategorie();
                    kategorie.RNoPart = boqCtgy.Attributes["RNoPart"].InnerText;
                    XmlNode subBoQBody = boqCtgy.SelectSingleNode("./gb:BoQBody", manager);
                    BacktrackReadPreise(subBoQBody, rnoPart + kategorie.RNoPart + ".", manager);
                }
            }
            else
            {
                foreach (XmlNode item in boqBody.SelectNodes("./gb:Itemlist/gb:Item", manager))
                {
                    // When a key repeats, the first price found is kept.
                    if (!_preise.ContainsKey(rnoPart + item.Attributes["RNoPart"].InnerText))
                    {
                        // The value is parsed with dot as the decimal separator whatever the
                        // current culture, e.g. "12.50" reads as 12,50. An item without UP throws here.
                        decimal preis = Convert.ToDecimal(item.SelectSingleNode("./gb:UP", manager).InnerText, CultureInfo.InvariantCulture);
                        _preise.Add(rnoPart + item.Attributes["RNoPart"].InnerText, preis);
                    }
                }
            }
        }
    }

    class Kategorie
    {
        public string RNoPart;
        public string Name;

        public List<Kategorie> SubKategorien = new List<Kategorie>();
        public List<Item> Items = new List<Item>();

        public bool HasItems
        {
            get
            {
                return Items.Count > 0;
            }
        }

        public bool HasSubKategorien
        {
            get
            {
                return SubKategorien.Count > 0;
            }
        }
    }

    class Item
    {
        public string Bezeichnung;
        public string ID;
        public decimal Menge;
        public string Einheit;
        public decimal Einzelpreis;
        public string RNoPart;
        public Description Description;
        public string Langtext
        {
            get
            {
                // Null or empty lines are dropped before trimming, so a line of spaces survives as
                // an empty line. For example, " a ", "" and "b" join to "a\r\nb".
                List<string> list = Description.DetailText.Where(s => !string.IsNullOrEmpty(s)).ToList();
                list = list.Select(s => s.Trim()).ToList();
                return string.Join("\r\n", list);
            }
        }
    }
}
