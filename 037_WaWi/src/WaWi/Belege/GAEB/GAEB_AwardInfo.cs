/*
 * Reads the children of AwardInfo into strings and dates using the ref-level pattern, and parses
 * dates and times with the invariant culture. OpenDate and OpenTime are merged into the single
 * OpenDateTime. Date text that cannot be parsed leaves the field at DateTime.MinValue or at its
 * earlier value.
 */
using System;
using System.Globalization;
using System.Xml;

namespace WaWi.Belege.GAEB
{
    public class GAEB_AwardInfo
    {
        public string Cat = "";
        public string Cur = "";
        public string CurLbl = "";
        /// <summary>
        /// Stays DateTime.MinValue until OpenDate or OpenTime parses; if only OpenTime is present,
        /// the time lands on the day of MinValue.
        /// </summary>
        public DateTime OpenDateTime = DateTime.MinValue;
        public DateTime EvalEnd = DateTime.MinValue;

        public static GAEB_AwardInfo Read(XmlTextReader rd, string endElement, ref int level)
        {
            int _startLevel = level;
            GAEB_AwardInfo _gaeb = new GAEB_AwardInfo();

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

                        if (rd.Name == "Cat")
                        {
                            _gaeb.Cat = rd.ReadString();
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
                        else if (rd.Name == "OpenDate")
                        {
                            // ReadString runs before Parse can throw, so on a FormatException the
                            // reader has already moved on. In that case hasToRead stays false and
                            // the field keeps its value.
                            try
                            {
                                DateTime dat = DateTime.Parse(rd.ReadString(), CultureInfo.InvariantCulture);
                                hasToRead = !rd.IsEmptyElement;
                                // Only the date part is replaced, and the stored hour, minute and
                                // second are kept, so OpenDate and OpenTime can come in either
                                // order.
                                _gaeb.OpenDateTime = new DateTime(dat.Year, dat.Month, dat.Day, _gaeb.OpenDateTime.Hour, _gaeb.OpenDateTime.Minute, _gaeb.OpenDateTime.Second);
                            }
                            catch (FormatException) { }
                        }
                        else if (rd.Name == "OpenTime")
                        {
                            try
                            {
                                DateTime time = DateTime.Parse(rd.ReadString(), CultureInfo.InvariantCulture);
                                hasToRead = !rd.IsEmptyElement;
                                // Mirrors OpenDate: the stored date is kept and only the time of
                                // day is taken from the parsed value, with fractions of a second
                                // dropped.
                                _gaeb.OpenDateTime = new DateTime(_gaeb.OpenDateTime.Year, _gaeb.OpenDateTime.Month, _gaeb.OpenDateTime.Day, time.Hour, time.Minute, time.Second);
                            }
                            catch (FormatException) { }
                        }
                        else if (rd.Name == "EvalEnd")
                        {
                            try
                            {
                                // EvalEnd keeps the full date and time as parsed.
                                _gaeb.EvalEnd = DateTime.Parse(rd.ReadString(), CultureInfo.InvariantCulture);
                                hasToRead = !rd.IsEmptyElement;
                            }
                            catch (FormatException) { }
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
