/*
 * Tree-list rows for technology planning, each holding a position, its position type and an
 * assigned resource. A pair of methods records and restores which rows are expanded.
 * AufgeklapptStatusMerkenSoGutEsEbenGeht walks the expanded rows and builds a tree of record IDs.
 * After the rows are rebuilt, calling ItemAufklappen with that tree expands the rows whose Tag IDs
 * match. Restoring consumes the recorded tree, so one record serves a single restore.
 */
using System.Collections.Generic;
using WindowsControlLibrary.SpecialControls.TreeListView;
using PPS.Planung.Technologien.PositionenUndCollections;
using WindowsControlLibrary.Interfaces;
using PPS.Ressourcen;
using PPS.Einrichtung;
using DatabaseLibrary;
using DatabaseLibrary.Base;

namespace PPS.Planung.Technologien.Controls
{
    public class TechnologieTreeListViewItem:TreeListViewItem
    {
        private TechnologiePosition posObjekt;
        private FAPositionsTyp posTyp;
        private IRessourcenInterface ressource;//hinterlegte Ressource
        public string KomponentNr;
        public int KomponentID;


        public TechnologiePosition AktuelleTechPosition
        {
            get
            {
                return posObjekt;
            }
            set
            {
                posObjekt = value;
            }
        }
        public IRessourcenInterface Ressource
        {
            get
            {
                return ressource;
            }
            set
            {
                ressource = value;
            }                
        }
        public FAPositionsTyp PosTyp
        {
            get
            {
                return posTyp;
            }
            set
            {
                posTyp = value;
            }
        }

        public TechnologieTreeListViewItem()
            : base()
        {
        }
        public TechnologieTreeListViewItem(string[] str)
            : base(str, false)
        {
        }

        /// <summary>
        /// Returns null for a collapsed row, a row without Tag, or a Tag that is neither IDatensatz
        /// nor IDatabaseRow or has an ID of zero or less. Such rows, and everything below them, are
        /// not recorded.
        /// </summary>
        internal TechnologieTreeListViewItemAufgeklapptMerker AufgeklapptStatusMerkenSoGutEsEbenGeht()
        {
            // If Tag implements both interfaces and its IDatensatz ID is positive, this branch
            // records that ID.
            if (this.IsExpanded && this.Tag != null && this.Tag is IDatensatz && ((IDatensatz)this.Tag).ID > 0)
            {
                TechnologieTreeListViewItemAufgeklapptMerker merker = new TechnologieTreeListViewItemAufgeklapptMerker();
                merker.DatensatzID = ((IDatensatz)this.Tag).ID;
                // Every child must be a TechnologieTreeListViewItem, because the foreach casts
                // each one. Children that return null are left out, so the record holds only
                // expanded branches.
                foreach (TechnologieTreeListViewItem t in this.Items)
                {
                    TechnologieTreeListViewItemAufgeklapptMerker tv = t.AufgeklapptStatusMerkenSoGutEsEbenGeht();
                    if (tv != null)
                    {
                        merker.Items.Add(tv);
                    }
                }
                return merker;
            }
            if (this.IsExpanded && this.Tag != null && this.Tag is IDatabaseRow && ((IDatabaseRow)this.Tag).ID > 0)
            {
                TechnologieTreeListViewItemAufgeklapptMerker merker = new TechnologieTreeListViewItemAufgeklapptMerker();
                merker.DatensatzID = ((IDatabaseRow)this.Tag).ID;
                foreach (TechnologieTreeListViewItem t in this.Items)
                {
                    TechnologieTreeListViewItemAufgeklapptMerker tv = t.AufgeklapptStatusMerkenSoGutEsEbenGeht();
                    if (tv != null)
                    {
                        merker.Items.Add(tv);
                    }
                }
                return merker;
            }
            return null;
        }
        /// <summary>
        /// A null record leaves the row as it is. Otherwise the row is expanded, and each child
        /// whose Tag ID matches a recorded child is restored recursively.
        /// </summary>
        internal void ItemAufklappen(TechnologieTreeListViewItemAufgeklapptMerker merker)
        {
            if (merker != null)
            {
                this.Expand();
                for (int i = 0; i < this.Items.Count; i++)
                {
                    // Stops scanning children once every recorded entry has been used.
                    if (merker.Items.Count == 0)
                        break;
                    TechnologieTreeListViewItem tItem = (TechnologieTreeListViewItem)this.Items[i];
                    if (tItem.Tag != null && tItem.Tag is IDatensatz && ((IDatensatz)tItem.Tag).ID > 0)
                    {
                        for (int k = 0; k < merker.Items.Count; k++)
                        {
                            if (merker.Items[k].DatensatzID == ((IDatensatz)tItem.Tag).ID)
                            {
                                tItem.ItemAufklappen(merker.Items[k]);
                                // Removing the matched entry stops a later child with the same ID
                                // from reusing it. For recorded IDs [5, 9] and children 9, 7, 5:
                                // child 9 takes entry 9, child 7 finds nothing, child 5 takes
                                // entry 5, and the loop then ends.
                                merker.Items.RemoveAt(k);
                                break;
                            }
                        }
                    }
                    else if (tItem.Tag != null && tItem.Tag is IDatabaseRow && ((IDatabaseRow)tItem.Tag).ID > 0)
                    {
                        for (int k = 0; k < merker.Items.Count; k++)
                        {
                            if (merker.Items[k].DatensatzID == ((IDatabaseRow)tItem.Tag).ID)
                            {
                                tItem.ItemAufklappen(merker.Items[k]);
                                merker.Items.RemoveAt(k);
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// One recorded expanded row: its record ID plus the records of its expanded children, in the
    /// order they were found.
    /// </summary>
    internal class TechnologieTreeListViewItemAufgeklapptMerker
    {
        public int DatensatzID;
        public List<TechnologieTreeListViewItemAufgeklapptMerker> Items = new List<TechnologieTreeListViewItemAufgeklapptMerker>();
    }
}
