/*
 * Pairs a list of XML attributes with a list of XML line nodes; both lists start empty.
 */
using System.Collections.Generic;
using System.Xml;

namespace WaWi.Belege.GAEB
{
    class Table
    {
        public List<XmlAttribute> Attributes = new List<XmlAttribute>();
        public List<XmlNode> TableLines = new List<XmlNode>();
    }
}
