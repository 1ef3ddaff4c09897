/*
 * Reads BoQInfo: plain texts, a parsed Date, the list of BoQBkdn entries and a catalog table.
 * Those child elements are handed to GAEB_BoQBkdn.Read and GAEB_Ctlg.Read under the shared
 * ref-level counter, and the method returns on the BoQInfo end tag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace WaWi.Belege.GAEB
{
    public class GAEB_BoQInfo
    {
        public string Name = "";
        public string LblBoQ = "";
        public DateTime Date = DateTime.MinValue;
        public string OutlCompl = "";
        /// <summary>
        /// One entry per BoQBkdn element, in document order.
        /// </summary>
        public List<GAEB_BoQBkdn> BoQBkdn = new List<GAEB_BoQBkdn>();
        /// <summary>
        /// Keyed by CtlgID, so entries are ordered by ID rather than by their position in the file.
        /// </summary>
        public SortedList<string, GAEB_Ctlg> Ctlg = new SortedList<string, GAEB_Ctlg>();
        public string LblTime = "";

        public static GAEB_BoQInfo Read(XmlTextReader rd, string endElement, ref int level)
        {
            int _startLevel = level;
            GAEB_BoQInfo _gaeb = new GAEB_BoQInfo();

            while (rd.Read())
            {
                if (rd.NodeType == XmlNodeType.Element)
                {
                    bool hasToRead = false;
                    do
                    {
                        if (!rd.IsEmptyElement)
                        {
                            level++;
                        }

                        // A repeated simple child overwrites the earlier value.
                        if (rd.Name == "Name")
                        {
                            _gaeb.Name = rd.ReadString();
                            hasToRead = !rd.IsEmptyElement;
                        }
                        else if (rd.Name == "LblBoQ")
                        {
                            _gaeb.LblBoQ = rd.ReadString();
                            hasToRead = !rd.IsEmptyElement;
                        }
                        else if (rd.Name == "Date")
                        {
                            // Unlike the other date readers, any exception from parsing is
                            // swallowed here. Date then stays DateTime.MinValue or its earlier
                            // value, and hasToRead stays false.
                            try
                            {
                                _gaeb.Date = DateTime.Parse(rd.ReadString(), CultureInfo.InvariantCulture);
                                hasToRead = !rd.IsEmptyElement;
                            }
                            catch { }
                        }
                        else if (rd.Name == "OutlCompl")
                        {
                            _gaeb.OutlCompl = rd.ReadString();
                            hasToRead = !rd.IsEmptyElement;
                        }
                        else if (rd.Name == "BoQBkdn")
                        {
                            // Child readers return on their own end tag with hasToRead false. The
                            // do-while then ends, and the end-element branch below counts that tag
                            // down.
                            _gaeb.BoQBkdn.Add(GAEB_BoQBkdn.Read(rd, rd.Name, ref level));
                        }
                        else if (rd.Name == "Ctlg")
                        {
                            GAEB_Ctlg addCtlg = GAEB_Ctlg.Read(rd, rd.Name, ref level);
                            // The first catalog with a given CtlgID wins; later catalogs with the
                            // same ID are dropped, including further ones with an empty ID.
                            if (!_gaeb.Ctlg.ContainsKey(addCtlg.CtlgID))
                            {
                                _gaeb.Ctlg.Add(addCtlg.CtlgID, addCtlg);
                            }
                        }
                        else if (rd.Name == "LblTime")
                        {
                            _gaeb.LblTime = rd.ReadString();
                            hasToRead = !rd.IsEmptyElement;
                        }

                    } while (hasToRead && rd.NodeType == XmlNodeType.Element);
                }
                if (rd.NodeType == XmlNodeType.EndElement)
                {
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
