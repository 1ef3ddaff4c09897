/*
 * Keeps a business partner's contact persons in a list whose entries may be plain integer IDs or
 * loaded Ansprechpartner objects. The indexer turns an ID into an object on first read, building
 * it from the stored partner, and writes it back into the same slot so it is built only once.
 * Enumeration and CopyTo first run LoadAll over every slot, so callers get objects rather than raw
 * IDs.
 */
using System;
using System.Collections;

namespace WaWi.Geschäftspartner.Ansprechpartner
{
   public class AnsprechpartnerCollection : WindowsControlLibrary.Base.ZephirBaseCollection
   {
      private Geschäftspartner gp;

      public Ansprechpartner this[int index]
      {
         get
         {
            object t;
            // An index at or beyond Count returns null instead of throwing, which is also what
            // LoadAll relies on to stop cleanly.
            if (BaseList != null && BaseList.Count > index)
            {
               t = BaseList[index];
               if (t is int)
                  BaseList[index] = t = new Ansprechpartner(gp, (int)t);
               return (Ansprechpartner)t;
            }
            else
               return null;
         }
         set { BaseList[index] = value; }
      }

      public AnsprechpartnerCollection(Geschäftspartner gp, IList ids)
         : base(ids)
      {
         this.gp = gp;
      }

      public override void CopyTo(Array array, int index)
      {
         LoadAll();
         base.CopyTo(array, index);
      }

      public override IEnumerator GetEnumerator()
      {
         LoadAll();
         return BaseList.GetEnumerator();
      }

      private void LoadAll()
      {
         // The loop body does nothing itself; reading this[i] is what converts each remaining ID
         // into an object.
         for (int i = 0; i < BaseList.Count; i++)
            if (this[i] != null) continue;
      }

      #region Public Methoden

      /// <summary>
      /// Add and Remove work on objects only, so IDs still in the list are not matched by Remove.
      /// </summary>
      public int Add(Ansprechpartner value)
      {
          return BaseList.Add(value);
      }

      public void Remove(Ansprechpartner value)
      {
          BaseList.Remove(value);
      }

      #endregion
   }
}
