/*
 * Typed wrapper around the base collection's BaseList that holds Projektstunde entries. Each
 * member forwards straight to BaseList, and the new members hide the base members of the same
 * name.
 */
using WindowsControlLibrary.Base;

namespace PersonalModul.Projektstunden
{
    public class ProjektstundenCollection : ZephirBaseCollection
    {
        public ProjektstundenCollection()
            : base()
        {
        }

        public Projektstunde this[int Index]
        {
            get
            {
                // The getter casts, so an element of another type would throw InvalidCastException
                // here.
                return (Projektstunde) this.BaseList[Index];
            }
            set
            {
                this.BaseList[Index] = value;
            }
        }

        public void Add(Projektstunde An)
        {
            this.BaseList.Add(An);
        }

        public new void Remove(Projektstunde An)
        {
            this.BaseList.Remove(An);
        }

        public new void Clear()
        {
            this.BaseList.Clear();
        }

        public new bool Contains(Projektstunde An)
        {
            return this.BaseList.Contains(An);
        }

        public new int IndexOf(Projektstunde An)
        {
            return this.BaseList.IndexOf(An);
        }
    }
}
