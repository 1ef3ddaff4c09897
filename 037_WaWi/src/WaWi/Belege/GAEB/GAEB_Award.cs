/*
 * Reads an Award element. Its AwardInfo and BoQ children go to their own readers, other children
 * are read past, and the shared level counter tells the matching end tag apart from nested ones.
 */
using System.Xml;

namespace WaWi.Belege.GAEB
{
    public class GAEB_Award
    {
        public GAEB_AwardInfo AwardInfo;
        public GAEB_BoQ BoQ;

        /// <summary>
        /// The reader must be on the Award start tag with level already counted for it; the method
        /// returns with the reader on the Award end tag.
        /// </summary>
        public static GAEB_Award Read(XmlTextReader rd, string endElement, ref int level)
        {
            int _startLevel = level;
            GAEB_Award award = new GAEB_Award();

            while (rd.Read())
            {
                if (rd.NodeType == XmlNodeType.Element)
                {
                    if (!rd.IsEmptyElement)
                        level++;

                    if (rd.Name == "AwardInfo")
                    {
                        award.AwardInfo = GAEB_AwardInfo.Read(rd, rd.Name, ref level);
                    }
                    else if (rd.Name == "BoQ")
                    {
                        award.BoQ = GAEB_BoQ.Read(rd, rd.Name, ref level);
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
            return award;
        }
    }
}
