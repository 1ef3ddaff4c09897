using WindowsControlLibrary.Base;

namespace ProjektModul.Aufgaben
{
    /// <remarks>Anhänge sind Objekte wie Ausgangsrechnungen, Belege, Dateien, etc.</remarks>
    public class AufgabenAnhangCollection:ZephirBaseCollection
    {
        /// <summary>
        /// Goes through Add, so duplicate instances in the array are left out.
        /// </summary>
        public AufgabenAnhangCollection( AufgabenAnhang[] Array )
		{
			foreach ( AufgabenAnhang A in Array )
			{
				Add( A );
			}
		}

        public AufgabenAnhang this[int Index]
		{
			get
			{
                return (AufgabenAnhang)BaseList[Index];
			}
			set
			{
				BaseList[Index] = value;
			}
		}

		public void Add( AufgabenAnhang AN )
		{
			// Duplicates are found by IndexOf, meaning by Equals on AufgabenAnhang; a second add
			// of the same entry is skipped without error.
			if ( this.BaseList.IndexOf( AN ) == -1 ) // wenn AufgabenAnhang noch nicht in der AufgabenAnhangCollection vorhanden ist
			{
				this.BaseList.Add( AN ); // AufgabenAnhang in die AufgabenAnhangCollection einfügen
			}
		}

		/// <summary>
		/// Hides the base Clear; it runs only when called through this collection type, not through
		/// a ZephirBaseCollection reference.
		/// </summary>
		public new void Clear()
		{
			this.BaseList.Clear();
		}

		public bool Contains( AufgabenAnhang AN )
		{
			return this.BaseList.Contains( AN );
		}

		public int IndexOf( AufgabenAnhang AN )
		{
			return this.BaseList.IndexOf( AN );
		}

		public void Remove( AufgabenAnhang AN )
		{
			this.BaseList.Remove( AN );
		}
}
}
