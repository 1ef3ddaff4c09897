/*
 * Typed list of Artikel objects whose members each forward to the base collection's BaseList, with
 * the indexer casting stored items to Artikel.
 */
using System;
using WindowsControlLibrary.Base;

namespace WaWi.Artikel.Artikelstamm
{
    public class VariantenCollection : ZephirBaseCollection
    {
        /// <summary>
        /// Internal, so only code in the same assembly can create instances.
        /// </summary>
        internal VariantenCollection()
        {
        }

        public Artikel this[int Index]
        {
            set => BaseList[Index] = value;
            get => (Artikel)BaseList[Index];
        }

        public void Add(Artikel Artikel)
        {
            BaseList.Add(Artikel);
        }

        public void Clear()
        {
            BaseList.Clear();
        }

        public bool Contains(Artikel Artikel)
        {
            return BaseList.Contains(Artikel);
        }

        public int IndexOf(Artikel Artikel)
        {
            return BaseList.IndexOf(Artikel);
        }

        public void Remove(Artikel Artikel)
        {
            BaseList.Remove(Artikel);
        }
    }
}
