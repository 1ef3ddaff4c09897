/*
 * Reads a Communication element into its Question and Response texts using the shared ref-level
 * pattern; other children are read past.
 */
using System.Xml;

namespace WaWi.Belege.GAEB
{
    public class GAEB_Communication
    {
        public string Question = "";
        public string Response = "";

        public static GAEB_Communication Read(XmlTextReader rd, string endElement, ref int level)
        {
            int _startLevel = level;
            GAEB_Communication _gaeb = new GAEB_Communication();

            while (rd.Read())
            {
                if (rd.NodeType == XmlNodeType.Element)
                {
                    bool hasToRead = false;
                    // The loop repeats without a Read when ReadString stops on another start
                    // element, so that element is not skipped.
                    do
                    {
                        if (!rd.IsEmptyElement)
                        {
                            level++;
                        }

                        // A repeated Question or Response replaces the earlier text rather than
                        // adding to it.
                        if (rd.Name == "Question")
                        {
                            _gaeb.Question = rd.ReadString();
                            hasToRead = !rd.IsEmptyElement;
                        }
                        else if (rd.Name == "Response")
                        {
                            _gaeb.Response = rd.ReadString();
                            hasToRead = !rd.IsEmptyElement;
                        }
                    } while (hasToRead && rd.NodeType == XmlNodeType.Element);
                }
                if (rd.NodeType == XmlNodeType.EndElement)
                {
                    // Breaks only on the Communication end tag at the starting level, and leaves
                    // the reader there for the caller to count down.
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
