/*
 * Holds a DatensatzID and a list of child entries of the same type, so instances nest into a tree.
 */
using System.Collections.Generic;

namespace PPS.Planung.Technologien
{
    class TechnologieTreeListViewItemAufgeklapptMerker
    {
        public int DatensatzID;
        public List<TechnologieTreeListViewItemAufgeklapptMerker> Items = new List<TechnologieTreeListViewItemAufgeklapptMerker>();
    }
}
