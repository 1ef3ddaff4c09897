/*
 * Parses additional-text elements from GAEB XML with a forward-only XmlTextReader.
 * GAEB_AddText.Read hands its OutlineAddText child to GAEB_MLText.Read and its DetailAddText child
 * to GAEB_FText.Read, and those two flatten element text into strings. All three readers share one
 * nesting counter passed by ref. The caller raises it on a non-empty start element before calling.
 * The callee returns with the reader on its own end element, and the caller's end-element branch
 * then lowers the counter again.
 */
using System.Xml;

namespace WaWi.Belege.GAEB
{
    public class GAEB_AddText
    {
        public GAEB_MLText OutlineAddText;
        public GAEB_FText DetailAddText;

        /// <summary>
        /// Expects the reader on a non-empty AddText start element, with level already counted for
        /// it. For example, level 4 becomes 5 at OutlineAddText and drops back to 4 after the child
        /// returns. The closing AddText tag then meets 4 &lt;= 4 and ends the loop.
        /// </summary>
        public static GAEB_AddText Read(XmlTextReader rd, string endElement, ref int level)
        {
            int _startLevel = level;
            GAEB_AddText gaeb = new GAEB_AddText();

            while (rd.Read())
            {
                if (rd.NodeType == XmlNodeType.Element)
                {
                    if (!rd.IsEmptyElement)
                    {
                        level++;
                    }

                    if (rd.Name == "OutlineAddText")
                    {
                        // An empty element has no end tag, so calling Read on it would run on to
                        // some later matching end tag; a blank instance is stored instead.
                        gaeb.OutlineAddText = rd.IsEmptyElement ? new GAEB_MLText() : GAEB_MLText.Read(rd, rd.Name, ref level);
                    }
                    else if (rd.Name == "DetailAddText")
                    {
                        gaeb.DetailAddText = rd.IsEmptyElement ? new GAEB_FText() : GAEB_FText.Read(rd, rd.Name, ref level);
                    }
                }
                if (rd.NodeType == XmlNodeType.EndElement)
                {
                    // The level test keeps a nested element of the same name from ending the read
                    // early, because its end tag arrives with level above the start value.
                    if (rd.Name == endElement && level <= _startLevel)
                        break;
                    else
                        level--;
                }
            }
            return gaeb;
        }
    }

    public class GAEB_MLText
    {
        public string textWidth = "";
        public string KurzText = "";

        public static GAEB_MLText Read(XmlTextReader rd, string endElement, ref int level)
        {
            int _startLevel = level;
            GAEB_MLText _gaeb = new GAEB_MLText();

            while (rd.Read())
            {
                if (rd.NodeType == XmlNodeType.Element)
                {
                    bool hasToRead = false;
                    // The do-while repeats without calling Read when ReadString stops on a nested
                    // start element. That element is then handled here instead of being skipped by
                    // the outer Read.
                    do
                    {
                        if (!rd.IsEmptyElement)
                        {
                            level++;
                        }

                        if (rd.Name == "textWidth")
                        {
                            _gaeb.textWidth = rd.ReadString();
                            hasToRead = !rd.IsEmptyElement;
                        }
                        else
                        {
                            // Every child element other than textWidth adds one CRLF-terminated
                            // line, including an empty line for an element whose own text is empty
                            // or is only markup.
                            _gaeb.KurzText += rd.ReadString() + "\r\n";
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

    public class GAEB_FText
    {
        public string textWidth = "";
        public string LangText = "";

        public static GAEB_FText Read(XmlTextReader rd, string endElement, ref int level)
        {
            int _startLevel = level;
            GAEB_FText _gaeb = new GAEB_FText();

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

                        if (rd.Name == "textWidth")
                        {
                            _gaeb.textWidth = rd.ReadString();
                            hasToRead = !rd.IsEmptyElement;
                        }
                        else
                        {
                            // Same rule as KurzText: each element other than textWidth appends its
                            // direct text followed by CRLF.
                            _gaeb.LangText += rd.ReadString() + "\r\n";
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
