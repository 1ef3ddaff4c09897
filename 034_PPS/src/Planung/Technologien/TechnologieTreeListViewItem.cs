/*
 * Tree list item carrying a TechnologiePosition, a resource, a position type and a public
 * component number and id. Two internal methods let the expanded state be reapplied to items whose
 * Tag has the same record id. AufgeklapptStatusMerkenSoGutEsEbenGeht walks expanded items whose
 * Tag is an IDatensatz or IDatabaseRow with a positive ID and builds a matching tree of merker
 * objects holding those ids. ItemAufklappen expands this item and, for each child whose Tag id
 * matches a recorded entry, recurses and removes that entry.
 */
using PPS.Planung.Technologien.PositionenUndCollections;
using WindowsControlLibrary;
using PPS.Ressourcen;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Spezielles Item für die TechnologieTreeListView. 
	/// Enthält ein Technologieposition-Objekt.
	/// </summary>
	public class TechnologieTreeListViewItem : WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem
	{
		TechnologiePosition posObjekt = null;
		PositionsTyp posTyp = PositionsTyp.None;
		IRessourcenInterface ressource = null;
		public string KomponentNr = null;
		public int KomponentID = 0;

		#region Properties

		public TechnologiePosition AktuelleTechPosition
		{
			get {return posObjekt;}
			set {posObjekt = value;}
		}

		public IRessourcenInterface Ressource
		{
			get {return ressource;}
			set {ressource = value;}
		}

		public PositionsTyp PosTyp
		{
			get{return posTyp;}
			set{posTyp = value;}
		}

		#endregion

		#region Konstruktoren

		public TechnologieTreeListViewItem() : base()
		{
		}

		public TechnologieTreeListViewItem(string[] str) : base(str)
		{
		}

        #endregion
        #region Private Methoden

	    /// <summary>
	    /// Returns null when the item is collapsed or its Tag has no positive id. Children of such
	    /// an item are then not recorded, even if they are expanded.
	    /// </summary>
	    internal TechnologieTreeListViewItemAufgeklapptMerker AufgeklapptStatusMerkenSoGutEsEbenGeht()
	    {
	        // IDatensatz is checked first, so a Tag implementing both interfaces is recorded with
	        // its IDatensatz id.
	        if (IsExpanded && base.Tag != null && base.Tag is DatabaseLibrary.Base.IDatensatz && ((DatabaseLibrary.Base.IDatensatz) base.Tag).ID > 0)
	        {
	            TechnologieTreeListViewItemAufgeklapptMerker tttail = new TechnologieTreeListViewItemAufgeklapptMerker();
	            tttail.DatensatzID = ((DatabaseLibrary.Base.IDatensatz) base.Tag).ID;
	            // The foreach casts every child to TechnologieTreeListViewItem, so a child of
	            // another type throws InvalidCastException.
	            foreach (TechnologieTreeListViewItem children in base.Items)
	            {
	                TechnologieTreeListViewItemAufgeklapptMerker row =
	                    children.AufgeklapptStatusMerkenSoGutEsEbenGeht();
	                if (row != null)
	                {
	                    tttail.Items.Add(row);
	                }
	            }
	            return tttail;
	        }
	        // Same recording as above for tags that are only IDatabaseRow.
	        if (IsExpanded && base.Tag != null && base.Tag is DatabaseLibrary.IDatabaseRow && ((DatabaseLibrary.IDatabaseRow)base.Tag).ID > 0)
	        {
	            TechnologieTreeListViewItemAufgeklapptMerker tttail = new TechnologieTreeListViewItemAufgeklapptMerker();
	            tttail.DatensatzID = ((DatabaseLibrary.IDatabaseRow) base.Tag).ID;
	            foreach (TechnologieTreeListViewItem children in base.Items)
	            {
	                TechnologieTreeListViewItemAufgeklapptMerker row =
	                    children.AufgeklapptStatusMerkenSoGutEsEbenGeht();
	                if (row != null)
	                {
	                    tttail.Items.Add(row);
	                }
	            }
	            return tttail;
	        }
	        return null;
	    }
	    /// <summary>
	    /// A null merker does nothing. Otherwise this item is expanded even if no children were
	    /// recorded.
	    /// </summary>
	    internal void ItemAufklappen(TechnologieTreeListViewItemAufgeklapptMerker merker)
	    {
	        if (merker != null)
	        {
                this.Expand();
                for (int i = 0; i < this.Items.Count; i++)
                {
                    // Stops once all recorded entries are used up. Ids 7 and 12 with children
                    // tagged 12, 3 and 7 expand 12, skip 3, expand 7 and then return.
                    if (merker.Items.Count == 0)
                    {
                        return;
                    }

                    TechnologieTreeListViewItem children = (TechnologieTreeListViewItem)this.Items[i];
                    if (children.Tag != null && children.Tag is DatabaseLibrary.Base.IDatensatz && ((DatabaseLibrary.Base.IDatensatz)children.Tag).ID > 0)
                    {
                        for (int ii = 0; ii < merker.Items.Count; ii++)
                        {
                            if (merker.Items[ii].DatensatzID == ((DatabaseLibrary.Base.IDatensatz)children.Tag).ID)
                            {
                                children.ItemAufklappen(merker.Items[ii]);
                                // Removing the matched entry consumes the merker, so it cannot be
                                // reused. With duplicate ids, each entry expands one child at
                                // most.
                                merker.Items.RemoveAt(ii);
                                break;
                            }
                        }
                    }
                    else if (children.Tag != null && children.Tag is DatabaseLibrary.IDatabaseRow && ((DatabaseLibrary.IDatabaseRow)children.Tag).ID > 0)
                    {
                        for (int ii = 0; ii < merker.Items.Count; ii++)
                        {
                            if (merker.Items[ii].DatensatzID == ((DatabaseLibrary.IDatabaseRow)children.Tag).ID)
                            {
                                children.ItemAufklappen(merker.Items[ii]);
                                merker.Items.RemoveAt(ii);
                                break;
                            }
                        }
                    }
                }
	        }
	    }
	    #endregion
	}
}
