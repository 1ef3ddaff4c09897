/*
 * Reads PrjInfo. Simple project texts are copied into string fields, Communication and AddText
 * children are handed to their readers and collected in lists, and UPFracDig is parsed as an int.
 * It follows the same ref-level pattern as the other GAEB readers and returns with the reader on
 * the PrjInfo end tag.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace WaWi.Belege.GAEB
{
    public class GAEB_PrjInfo
    {
        public string NamePrj = "";
        public string LblPrj = "";
        public string Descrip = "";
        public string Cur = "";
        public string CurLbl = "";
        public string BidCommPerm = "";
        public string AlterBidPerm = "";
        public List<GAEB_Communication> Communication = new List<GAEB_Communication>();
        public List<GAEB_AddText> AddText = new List<GAEB_AddText>();
        /// <summary>
        /// Kept when UPFracDig is missing or not an integer; for example, 3 sets 3, while x keeps
        /// 2.
        /// </summary>
        public int UPFracDig = 2;

        public static GAEB_PrjInfo Read(XmlTextReader rd, string endElement, ref int level)
        {
            // The counter value for this element itself. The caller raised level before the call,
            // so the loop stops when the end tag arrives back at this value.
            int startLevel = level;
            GAEB_PrjInfo _gaeb = new GAEB_PrjInfo();

            while (rd.Read())
            {
                if (rd.NodeType == XmlNodeType.Element)
                {
                    bool hasToRead = false;
                    // ReadString can leave the reader on the next start element; the do-while
                    // handles it at once instead of letting the outer Read skip it.
                    do
                    {
                        if (!rd.IsEmptyElement)
                        {
                            level++;
                        }

                        if (rd.Name == "NamePrj")
                        {
                            _gaeb.NamePrj = rd.ReadString();
                            hasToRead = !rd.IsEmptyElement;
                        }
                        else if (rd.Name == "LblPrj")
                        {
                            _gaeb.LblPrj = rd.ReadString();
                            hasToRead = !rd.IsEmptyElement;
                        }
                        else if (rd.Name == "Descrip")
                        {
                            _gaeb.Descrip = rd.ReadString();
                            hasToRead = !rd.IsEmptyElement;
                        }
                        else if (rd.Name == "Cur")
                        {
                            _gaeb.Cur = rd.ReadString();
                            hasToRead = !rd.IsEmptyElement;
                        }
                        else if (rd.Name == "CurLbl")
                        {
                            _gaeb.CurLbl = rd.ReadString();
                            hasToRead = !rd.IsEmptyElement;
                        }
                        else if (rd.Name == "BidCommPerm")
                        {
                            _gaeb.BidCommPerm = rd.ReadString();
                            hasToRead = !rd.IsEmptyElement;
                        }
                        else if (rd.Name == "AlterBidPerm")
                        {
                            _gaeb.AlterBidPerm = rd.ReadString();
                            hasToRead = !rd.IsEmptyElement;
                        }
                        else if (rd.Name == "Communication")
                        {
                            // Each Communication and AddText element adds one entry, in document
                            // order. Their readers return on their own end tag, which the
                            // end-element branch then counts down.
                            _gaeb.Communication.Add(GAEB_Communication.Read(rd, rd.Name, ref level));
                        }
                        else if (rd.Name == "AddText")
                        {
                            _gaeb.AddText.Add(GAEB_AddText.Read(rd, rd.Name, ref level));
                        }
                        else if (rd.Name == "UPFracDig")
                        {
                            int digit;
                            if (Int32.TryParse(rd.ReadString(), out digit))
                            {
                                _gaeb.UPFracDig = digit;
                            }
                            // Set even when parsing fails, so a following start element is still
                            // handled.
                            hasToRead = !rd.IsEmptyElement;
                        }
                    } while (hasToRead && rd.NodeType == XmlNodeType.Element);
                }
                if (rd.NodeType == XmlNodeType.EndElement)
                {
                    // A nested element of the same name closes with level above startLevel, so it
                    // only counts down.
                    if (rd.Name == endElement && level <= startLevel)
                        break;
                    else
                        level--;
                }
            }
            return _gaeb;
        }
    }
}
