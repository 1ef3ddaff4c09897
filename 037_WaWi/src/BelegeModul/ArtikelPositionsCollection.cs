/*
 * Read-only typed view over the base collection's list: the indexer casts each element to
 * IArtikelPosition, and IndexOf searches that same list.
 */
using System;
using System.Collections;
using WindowsControlLibrary.Base;

namespace BelegeModul
{
    public class ArtikelPositionsCollection : ZephirBaseCollection
    {
        internal ArtikelPositionsCollection(IList baseList)
            : base(baseList)
        {
        }

        public IArtikelPosition this[int index]
        {
            get { return (IArtikelPosition)this.BaseList[index]; }
        }
        public virtual int IndexOf(IArtikelPosition pos)
        {
            return this.BaseList.IndexOf(pos);
        }
    }
}
