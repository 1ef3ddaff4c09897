/*
 * Flattens a Description element into two strings: text under DetailTxt goes to DetailTxt, and
 * text under OutlineText goes to OutlineText. Two flags mark which part is open. Each element
 * inside adds its trimmed text plus a space, each closing p adds a line break, and the shared
 * ref-level counter finds the matching end tag.
 */
using System;
using System.Xml;

namespace WaWi.Belege.GAEB
{
    public class GAEB_Description
    {
        public string DetailTxt = "";
        public string OutlineText = "";

        // ------------------------------------
        // READ
        // ------------------------------------
        public static GAEB_Description Read(XmlTextReader rd, string endElement, ref int level)
        {
            int _startLevel = level;
            GAEB_Description _gaeb = new GAEB_Description();
            bool read = false;
            bool outlineText = false;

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

                        // The DetailTxt and OutlineText tags only set flags; no text is read for
                        // these tags themselves.
                        if (rd.Name == "DetailTxt")
                        {
                            read = true;
                        }
                        else if (rd.Name == "OutlineText")
                        {
                            outlineText = true;
                        }
                        else if (read)
                        {
                            // Example: two p elements, each holding a span with text Beton and
                            // C25, build "Beton \r\nC25 \r\n"; text that is only whitespace adds
                            // nothing.
                            string _txt = rd.ReadString().Trim();
                            if (_txt != "")
                            {
                                _gaeb.DetailTxt += _txt + " ";
                            }
                            hasToRead = !rd.IsEmptyElement;
                        }
                        else if (outlineText)
                        {
                            string _txt = rd.ReadString().Trim();
                            if(_txt != "")
                            {
                                _gaeb.OutlineText += _txt + " ";
                            }
                            hasToRead = !rd.IsEmptyElement;
                        }
                    } while (hasToRead && rd.NodeType == XmlNodeType.Element);
                }
                if (rd.NodeType == XmlNodeType.EndElement)
                {
                    if (rd.Name == "DetailTxt")
                    {
                        read = false;
                    }
                    else if (rd.Name == "OutlineText")
                    {
                        outlineText = false;
                    }

                    // A paragraph end outside both parts adds nothing.
                    if (rd.Name == "p")
                    {
                        if (read)
                        {
                            _gaeb.DetailTxt += "\r\n";
                        }

                        else if (outlineText)
                        {
                            _gaeb.OutlineText += "\r\n";
                        }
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
