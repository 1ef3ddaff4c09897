/*
 * Collects detail text strings and tables in the order they are added, alongside a single outline
 * text string that stays null until assigned.
 */
using System.Collections.Generic;

namespace WaWi.Belege.GAEB
{
    class Description
    {
        public List<string> DetailText = new List<string>();
        public List<Table> Tables = new List<Table>();
        public string OutlineText;

        public void AddDetails(string detailText)
        {
            DetailText.Add(detailText);
        }

        public void AddTable(Table t)
        {
            this.Tables.Add(t);
        }
    }
}
