/*
 * Reads a BoQBody into a category list and an item list under the shared ref-level counter. Each
 * BoQCtgy goes to GAEB_BoQCtgy.Read and each Item to GAEB_Item.Read. A category's own body
 * recurses back here through GAEB_BoQCtgy.
 */
using System.Collections.Generic;
using System.Xml;

namespace WaWi.Belege.GAEB
{
    public class GAEB_BoQBody
    {
        public List<GAEB_BoQCtgy> BoQCtgy = new List<GAEB_BoQCtgy>();
        public List<GAEB_Item> Itemlist = new List<GAEB_Item>();

        // ------------------------------------
        // READ
        // ------------------------------------
        public static GAEB_BoQBody Read(XmlTextReader rd, string endElement, ref int level)
        {
            int _startLevel = level;
            // True between the Itemlist start and end tags. Items are taken only while it is set,
            // and categories only while it is clear.
            bool items = false;
            GAEB_BoQBody _gaeb = new GAEB_BoQBody();

            while (rd.Read())
            {
                if (rd.NodeType == XmlNodeType.Element)
                {
                    if (!rd.IsEmptyElement)
                    {
                        level++;
                    }

                    // Both lists keep document order. The three checks test distinct names, so
                    // each element matches at most one of them.
                    if (rd.Name == "BoQCtgy" && !items)
                    {
                        _gaeb.BoQCtgy.Add(GAEB_BoQCtgy.Read(rd, rd.Name, ref level));
                    }

                    if (rd.Name == "Itemlist")
                    {
                        items = true;
                    }

                    if (rd.Name == "Item" && items)
                    {
                        _gaeb.Itemlist.Add(GAEB_Item.Read(rd, rd.Name, ref level));
                    }
                }
                if (rd.NodeType == XmlNodeType.EndElement)
                {
                    if (rd.Name == "Itemlist")
                    {
                        items = false;
                    }

                    if (rd.Name == endElement && level <= _startLevel)
                        break;
                    else
                        level--;
                }
            }
            return _gaeb;
        }
    }
}
