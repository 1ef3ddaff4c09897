/*
 * Maps a catalogue string together with any number of STLBBauID entries.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class STLBBau
    {
        [XmlElement("STLBBauCtlg")]
        public string STLBBauKatalog { get; set; }
        [XmlElement("STLBBauID")]
        public STLBBauID[] STLBBauID { get; set; }
    }
}
