/*
 * Reads catalog definitions, catalog assignments and bill-of-quantities categories from GAEB XML,
 * using the shared ref-level reading pattern. GAEB_Ctlg and GAEB_CtlgAssign copy simple child
 * texts into string fields. GAEB_BoQCtgy takes its ID and RNoPart attributes, recurses into
 * GAEB_BoQBody for the category contents and flattens the LblTx label into one formatted string.
 * Each reader returns with the reader on its own end tag, and the caller counts that tag down.
 */
using System;
using System.Xml;

namespace WaWi.Belege.GAEB
{
    public class GAEB_Ctlg
    {
        public string CtlgID = "";
        public string CtlgType = "";
        public string CtlgName = "";

        public static GAEB_Ctlg Read(XmlTextReader rd, string endElement, ref int level)
        {
            int _startLevel = level;
            GAEB_Ctlg gaeb = new GAEB_Ctlg();

            while (rd.Read())
            {
                if (rd.NodeType == XmlNodeType.Element)
                {
                    bool hasToRead = false;
                    // ReadString may leave the reader on a following start element; the loop then
                    // handles it at once, because the outer Read would skip it.
                    do
                    {
                        if (!rd.IsEmptyElement)
                        {
                            level++;
                        }

                        // Child names not listed here leave hasToRead false, so only the outer
                        // loop reads past their contents and adjusts level for them.
                        if (rd.Name == "CtlgID")
                        {
                            gaeb.CtlgID = rd.ReadString();
                            hasToRead = !rd.IsEmptyElement;
                        }
                        else if (rd.Name == "CtlgType")
                        {
                            gaeb.CtlgType = rd.ReadString();
                            hasToRead = !rd.IsEmptyElement;
                        }
                        else if (rd.Name == "CtlgName")
                        {
                            gaeb.CtlgName = rd.ReadString();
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
            return gaeb;
        }
    }

    public class GAEB_CtlgAssign
    {
        /// <summary>
        /// Same pattern as GAEB_Ctlg for a CtlgID and CtlgCode pair; a repeated child overwrites
        /// the earlier value.
        /// </summary>
        public string CtlgID = "";
        public string CtlgCode = "";

        public static GAEB_CtlgAssign Read(XmlTextReader rd, string endElement, ref int level)
        {
            int _startLevel = level;
            GAEB_CtlgAssign gaeb = new GAEB_CtlgAssign();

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

                        if (rd.Name == "CtlgID")
                        {
                            gaeb.CtlgID = rd.ReadString();
                            hasToRead = !rd.IsEmptyElement;
                        }
                        else if (rd.Name == "CtlgCode")
                        {
                            gaeb.CtlgCode = rd.ReadString();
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
            return gaeb;
        }
    }

    public class GAEB_BoQCtgy
    {
        public string ID = "";
        public string RNoPart = "";
        public GAEB_BoQBody BoQBody;
        public string LblTxFormatiert = "";

        /// <summary>
        /// Must be called with the reader still on the BoQCtgy start element. The attributes are
        /// read from that element before the first Read moves on.
        /// </summary>
        public static GAEB_BoQCtgy Read(XmlTextReader rd, string endElement, ref int level)
        {
            int _startLevel = level;
            // True between the LblTx start and end tags. While it is set, the trimmed text of
            // every child element is appended, and a BoQBody is not parsed.
            bool read = false;
            GAEB_BoQCtgy _gaeb = new GAEB_BoQCtgy();

            if (rd.HasAttributes)
            {
                while (rd.MoveToNextAttribute()) // Read the attributes.
                {
                    if (rd.Name == "ID")
                    {
                        _gaeb.ID = rd.Value;
                    }
                    else if (rd.Name == "RNoPart")
                    {
                        _gaeb.RNoPart = rd.Value;
                    }
                }
            }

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

                        if (rd.Name == "BoQBody" && !read)
                        {
                            // The nested body holds subcategories or items. It returns on its own
                            // end tag, and the end-element branch below then counts that tag down.
                            _gaeb.BoQBody = GAEB_BoQBody.Read(rd, rd.Name, ref level);
                        }
                        else if (rd.Name == "LblTx")
                        {
                            read = true;
                        }
                        else if (read)
                        {
                            // Example: for LblTx holding a p with a span Erdarbeiten, the p yields
                            // empty trimmed text and adds nothing. The span then adds "Erdarbeiten
                            // ", and the closing p adds CRLF, giving "Erdarbeiten \r\n".
                            string _txt = rd.ReadString().Trim();
                            if (_txt != "")
                            {
                                _gaeb.LblTxFormatiert += _txt + " ";
                            }
                            hasToRead = !rd.IsEmptyElement;
                        }
                    } while (hasToRead && rd.NodeType == XmlNodeType.Element);
                }
                if (rd.NodeType == XmlNodeType.EndElement)
                {
                    if (rd.Name == "LblTx")
                    {
                        read = false;
                    }

                    // Each closing p inside the label ends a line, so a label with several
                    // paragraphs keeps its line breaks.
                    if (rd.Name == "p" && read)
                    {
                        _gaeb.LblTxFormatiert += "\r\n";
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
