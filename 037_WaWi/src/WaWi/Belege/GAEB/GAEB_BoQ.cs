/*
 * Reads a BoQ element: first its ID attribute, then the BoQInfo and BoQBody children through their
 * own readers, under the shared ref-level counter.
 */
using System.Xml;

namespace WaWi.Belege.GAEB
{
    public class GAEB_BoQ
    {
        public string ID = "";
        public GAEB_BoQInfo BoQInfo;
        public GAEB_BoQBody BoQBody;

        /// <summary>
        /// Must be called on the BoQ start tag, so that the ID attribute can be read before the
        /// first Read moves past the element.
        /// </summary>
        public static GAEB_BoQ Read(XmlTextReader rd, string endElement, ref int level)
        {
            int _startLevel = level;
            GAEB_BoQ boQ = new GAEB_BoQ();
            if (rd.HasAttributes)
            {
                while (rd.MoveToNextAttribute())
                {
                    if (rd.Name == "ID")
                    {
                        boQ.ID = rd.Value;
                        // Scanning stops at the first attribute named ID. The following Read works
                        // from the attribute position and goes on to the element's first child.
                        break;
                    }
                }
            }

            while (rd.Read())
            {
                if (rd.NodeType == XmlNodeType.Element)
                {
                    if (!rd.IsEmptyElement)
                    {
                        level++;
                    }

                    if (rd.Name == "BoQInfo")
                    {
                        boQ.BoQInfo = GAEB_BoQInfo.Read(rd, rd.Name, ref level);
                    }
                    else if (rd.Name == "BoQBody")
                    {
                        boQ.BoQBody = GAEB_BoQBody.Read(rd, rd.Name, ref level);
                    }
                }
                if (rd.NodeType == XmlNodeType.EndElement)
                {
                    if (rd.Name == endElement && level <= _startLevel)
                        break;
                    else
                        level--;
                }
            }
            return boQ;
        }
    }
}
