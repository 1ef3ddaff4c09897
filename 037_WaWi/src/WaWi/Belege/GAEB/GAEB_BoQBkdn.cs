/*
 * Reads one BoQBkdn element into Type, LblBoQBkdn, Length and Num using the shared ref-level
 * pattern. Length is converted to an int and Num to a bool.
 */
using System;
using System.Xml;

namespace WaWi.Belege.GAEB
{
    public class GAEB_BoQBkdn
    {
        public string Type = "";
        public string LblBoQBkdn = "";
        public bool Num;
        /// <summary>
        /// Kept when Length is missing or not an integer; for example, text 4 sets 4, while text x
        /// keeps 2.
        /// </summary>
        public int Length = 2;

        public static GAEB_BoQBkdn Read(XmlTextReader rd, string endElement, ref int level)
        {
            int _startLevel = level;
            GAEB_BoQBkdn _gaeb = new GAEB_BoQBkdn();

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

                        if (rd.Name == "Type")
                        {
                            _gaeb.Type = rd.ReadString();
                            hasToRead = !rd.IsEmptyElement;
                        }
                        else if (rd.Name == "LblBoQBkdn")
                        {
                            _gaeb.LblBoQBkdn = rd.ReadString();
                            hasToRead = !rd.IsEmptyElement;
                        }
                        else if (rd.Name == "Length")
                        {
                            int length;
                            // TryParse keeps bad text from throwing. hasToRead is still set below,
                            // so a following start element is still handled.
                            if (Int32.TryParse(rd.ReadString(), out length))
                            {
                                _gaeb.Length = length;
                            }
                            hasToRead = !rd.IsEmptyElement;
                        }
                        else if (rd.Name == "Num")
                        {
                            // Case and surrounding spaces are ignored, so " Yes " gives true; any
                            // other text, such as No, gives false, which is also the value when
                            // Num is absent.
                            _gaeb.Num = rd.ReadString().Trim().ToLower() == "yes";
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
