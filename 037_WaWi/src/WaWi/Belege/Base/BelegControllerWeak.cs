/*
 * Keeps documents by ID only through WeakReference entries, so the garbage collector may reclaim
 * any document that nothing else references. Entries whose target is gone are purged lazily by
 * UnderTaker, by ContainsBeleg and by the indexer. The members keep the same contracts as
 * BelegControllerStrong: the same result codes from Add_or_Replace_Beleg, transfers that move
 * documents and lock entries to another controller, and Lade_Beleg with its Parent and reload
 * fallbacks. Each read of a target checks IsAlive first, since a document can vanish between
 * calls. Clear disposes documents not in edit mode and leaves documents in edit mode in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DatabaseLibrary;
using WaWi.Belege.Interfaces;

namespace WaWi.Belege.Base
{
    public class BelegControllerWeak : BelegController
    {
        /// <summary>
        /// Walks the current call stack with file information requested and records each frame's
        /// method signature in a local list. It stops at the first frame whose source file name
        /// contains BelegEditFormularBase or BelegeFormularBase; frames without file information
        /// never stop the walk.
        /// </summary>
        protected BelegControllerWeak( bool AllowEditModeTransfer, string Name ) : base( AllowEditModeTransfer, Name, true )
        {
            System.Diagnostics.StackTrace stack = new System.Diagnostics.StackTrace( true );
            List<string> names = new List<string>();
            foreach( System.Diagnostics.StackFrame sf in stack.GetFrames() )
            {
                var filename = sf.GetFileName();
                if( filename != null && (
                    filename.Contains( "BelegEditFormularBase" ) || filename.Contains( "BelegeFormularBase" )
                    )
                )
                    break;

                names.Add( sf.GetMethod().ToString() );
            }
        }

		/// <summary>
		/// As in the strong controller: trace the remaining count, clear, call Remove, and swallow
		/// any exception.
		/// </summary>
		~BelegControllerWeak()
		{
			System.Diagnostics.Trace.WriteLine( $"DTOR {TRACE_Kennung()}, Restbelege={dictWeakRefs.Count}", "><<°>" );

			try
			{
				dictWeakRefs.Clear();
				Remove();
			}
			catch { }
		}

		#region IDictionary-Implementierung
		/// <summary>
		/// Values are WeakReference objects, so an entry can outlive its target; Count and Keys
		/// include such dead entries until they are purged.
		/// </summary>
		private WindowsControlLibrary.Misc.ZDictionary<int, WeakReference> dictWeakRefs = new WindowsControlLibrary.Misc.ZDictionary<int, WeakReference>();

        /// <summary>
        /// Removes every entry whose target has been collected. Keys are gathered first and removed
        /// after the loop over Keys ends; lock entries of the purged IDs are not touched, and
        /// exceptions are swallowed.
        /// </summary>
        private void UnderTaker()
        {
            try
            {
                if( dictWeakRefs.Count > 0 )
                {
                    List<int> listKeys2Delete = new List<int>();
                    foreach( int key in dictWeakRefs.Keys )
                    {
                        if( !dictWeakRefs[key].IsAlive )
                            listKeys2Delete.Add( key );
                    }

                    if( listKeys2Delete.Count > 0 )
                    {
						System.Diagnostics.Trace.WriteLine( $"UNDERTAKER Keys={listKeys2Delete.Count}", "><<°>" );
						foreach( int key in listKeys2Delete )
                            dictWeakRefs.Remove( key );
                    }
                }
            }
            catch { }
        }

        #region Count
        /// <summary>
        /// Also counts dead entries that no purge has reached yet. Example: three entries, one with
        /// a collected target, still give 3 until UnderTaker or a lookup removes it.
        /// </summary>
        public override int Count
        {
            get
            {
                return dictWeakRefs.Count;
            }
        }
        #endregion

        #region this[...]
        /// <summary>
        /// Returns the live target or null; an entry whose target is gone is removed as a side
        /// effect, which lets Add_or_Replace_Beleg add that ID again.
        /// </summary>
        public override BelegBase this[int BelegID]
        {
            get
            {
                WeakReference WeakRef = dictWeakRefs[BelegID];
                if( WeakRef != null && WeakRef.IsAlive )
                    return WeakRef.Target as BelegBase;
				else
				{
					if( WeakRef != null )
						dictWeakRefs.Remove( BelegID );

					return null;
				}
            }
        }
        #endregion

        #region IsTemporary
        /// <summary>
        /// Reports true, matching entries that can disappear once their target is collected.
        /// </summary>
        public override bool IsTemporary
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Add_or_Replace_Beleg
        /// <summary>
        /// Returns the same codes as the strong controller: -2 after Dispose, -1 for null, 4 when
        /// deleted, 1 added, 2 replaced, 3 newer but ignored, 0 when the stored copy is not older.
        /// </summary>
        public override int Add_or_Replace_Beleg( BelegBase Beleg, bool IgnoriereAlteBelege )
        {
			if( disposed )
				return -2;

			if( Beleg == null )
                return -1;

            if(Beleg.IsDeleted)
                return 4;

            int ID = Beleg.ID;
            // Going through the indexer treats a dead entry as absent and has already removed it,
            // so the Add below does not meet an existing key.
            BelegBase BelegOld = this[ID];
            if( BelegOld == null )
            {
                dictWeakRefs.Add( ID, new WeakReference( Beleg ) );
                if( Beleg.Editiermodus )
                    AddGesperrtenBeleg( ID );
                Beleg.ChangeBelegController( Beleg.Belegcontroller, this );
                return 1;
            }
            else
            {
                if( BelegOld.RowLockerVersion < Beleg.RowLockerVersion )
                {
                    if( IgnoriereAlteBelege )
                        return 3;

                    // A replacement retargets the existing WeakReference; the lock registration
                    // and the controller links of both copies stay as they were.
                    dictWeakRefs[ID].Target = Beleg;
                    return 2;
                }
                else
                    return 0;
            }
        }
        #endregion

        #region Clear
        /// <summary>
        /// Unlike the strong controller, documents in edit mode stay here and are not handed to
        /// another controller; dead entries are skipped and stay in the dictionary.
        /// </summary>
        public override void Clear()
        {
            System.Diagnostics.Trace.WriteLine( $"CLEAR BELEGE (WEAK) {TRACE_Kennung()}", "><<°>" );

            try
            {
                if( dictWeakRefs.Count == 0 )
                    return;

                // Collected first, so that Remove_Beleg, which removes from dictWeakRefs, runs
                // only after the loop over Values has ended.
                Queue<BelegBase> queueBelege = new Queue<BelegBase>();
                BelegBase Beleg;
                foreach( WeakReference WeakRef in dictWeakRefs.Values )
                {
                    if( WeakRef.IsAlive )
                    {
                        // The target can be collected between IsAlive and Target, leaving Beleg
                        // null. Such an entry is skipped.
                        Beleg = WeakRef.Target as BelegBase;
                        if( Beleg != null && !Beleg.Editiermodus )
                            queueBelege.Enqueue( Beleg );
                    }
                }

                while( queueBelege.Count > 0 )
                {
                    Beleg = queueBelege.Dequeue();
                    Remove_Beleg( Beleg, true );
                    Beleg.Dispose();
                }
            }
            catch { }
        }
        #endregion

        #region ContainsBeleg
        /// <summary>
        /// A dead entry counts as absent and is removed on the way, so this call can lower Count.
        /// </summary>
        public override bool ContainsBeleg( int BelegID )
        {
            WeakReference WeakRef;
            if( dictWeakRefs.TryGetValue( BelegID, out WeakRef ) )
            {
                if( WeakRef.IsAlive )
                    return true;
                else
                    dictWeakRefs.Remove( BelegID );
            }

            return false;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Same flow as the strong controller: while DisposeSperre is set, only a trace is written
        /// and a later call can retry; otherwise Clear, Remove, and then the disposed flag.
        /// </summary>
        public override void Dispose()
        {
            if( !disposed )
            {
                try
                {
					if( DisposeSperre )
						System.Diagnostics.Trace.WriteLine( $"TRY DISPOSE {TRACE_Kennung()}, Restbelege={dictWeakRefs.Count}", "><<°>" );
					else
					{
						System.Diagnostics.Trace.WriteLine( $"DISPOSE {TRACE_Kennung()}, Restbelege={dictWeakRefs.Count}", "><<°>" );

						Clear();
						Remove();
						disposed = true;
					}
				}
                catch { }
            }
        }
        #endregion

        #region Entferne_Belege
        /// <summary>
        /// Keeps only the WeakReference for AusnahmeBelegID, even if its target is already
        /// collected, and returns true whenever that key was present.
        /// </summary>
        public override bool Entferne_Belege( int AusnahmeBelegID )
        {
			WeakReference wrAusnahme = null;
			dictWeakRefs.TryGetValue( AusnahmeBelegID, out wrAusnahme );

			dictWeakRefs.Clear();
			if( wrAusnahme != null )
			{
				dictWeakRefs.Add( AusnahmeBelegID, wrAusnahme );
				return true;
			}
			else
				return false;
        }
		#endregion

		#region Remove_Beleg
		/// <summary>
		/// Uses ContainsBeleg, so for a dead entry the entry is purged there and the method returns
		/// false without calling ClearBelegController or RemoveGesperrtenBeleg.
		/// </summary>
		public override bool Remove_Beleg( BelegBase Beleg, bool Notify )
		{
			if( Beleg == null )
				return true;

			bool bolRetVal = false;
			int BelegID = Beleg.ID;

			if( ContainsBeleg( BelegID ) )
			{
				System.Diagnostics.Trace.WriteLineIf( Notify, $"REMOVE BELEG (WEAK) {TRACE_Kennung()} {Beleg.TRACE_Kennung()}", "><<°>" );

				Beleg.ClearBelegController( Notify );
				RemoveGesperrtenBeleg( BelegID );
				bolRetVal = dictWeakRefs.Remove( BelegID );
			}

			return bolRetVal;
		}
		#endregion

		#region TransferAlleBelege
		/// <summary>
		/// Applies the same filters and lock handling as the strong controller, but only to live
		/// targets; dead entries are purged before the key snapshot is taken.
		/// </summary>
		public override void TransferAlleBelege( BelegController ZielBelegController, bool OhneGesperrteBelege, bool IgnoriereAlteBelege, bool TransferiereAuchHauptbelege, WindowsControlLibrary.Base.Helper.Token ReferenzToken )
        {
            if(disposed)
                return;

            if( ZielBelegController != null && !Equals( ZielBelegController ) &&  dictWeakRefs.Count > 0 )
            {
                UnderTaker();

                // A snapshot of the keys, so the loop does not walk dictWeakRefs while
                // TransferBeleg_Q2Z runs.
                Queue<int> queueBelegIDs = new Queue<int>( dictWeakRefs.Keys );
                while( queueBelegIDs.Count > 0 )
                {
                    int BelegID = queueBelegIDs.Dequeue();
                    WeakReference WeakRef = dictWeakRefs[BelegID];
                    if( WeakRef != null && WeakRef.IsAlive )
                    {
                        BelegBase Beleg = WeakRef.Target as BelegBase;
                        if( Beleg != null && !Beleg.IsDeleted )
                        {
                            if( !OhneGesperrteBelege || !Beleg.Editiermodus )
                            {
                                if( ReferenzToken == null || ReferenzToken.Equals( Beleg.RowLockerToken ) )
                                {
                                    // Gesperrter Beleg
                                    if( Beleg.Editiermodus )
                                    {
                                        if( !BelegImÜberführungsModus && !ÜberführungsModus )
                                            RemoveGesperrtenBeleg( BelegID );

                                        ZielBelegController.AddGesperrtenBeleg( BelegID );
                                    }

                                    // Belege transferieren...
                                    TransferBeleg_Q2Z( ZielBelegController, Beleg, IgnoriereAlteBelege, TransferiereAuchHauptbelege );
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region TransferBeleg
        /// <summary>
        /// Returns null for a dead or unknown entry, or after Dispose; a live document is returned
        /// even when ZielBelegController is this controller and nothing moves.
        /// </summary>
        public override BelegBase TransferBeleg( BelegController ZielBelegController, int BelegID, bool IgnoriereAlteBelege, bool TransferiereAuchHauptbelege )
        {
            if(disposed)
                return null;

            BelegBase Beleg = null;

            UnderTaker();

            WeakReference WeakRef;
            if( dictWeakRefs.TryGetValue( BelegID, out WeakRef ) && WeakRef.IsAlive )
            {
                Beleg = WeakRef.Target as BelegBase;
                if( Beleg != null && !Equals( ZielBelegController ) && dictWeakRefs.Remove( BelegID ) )
                {
                    // The entry has already left dictWeakRefs here; a result of 2 calls SYNC,
                    // which in this class only writes a trace line.
                    if( ZielBelegController.Add_or_Replace_Beleg( Beleg, IgnoriereAlteBelege )  == 2 )
                        SYNC();

                    if( Beleg.Editiermodus )
                    {
                        if( !BelegImÜberführungsModus && !ÜberführungsModus )
                            RemoveGesperrtenBeleg( BelegID );

                        ZielBelegController.AddGesperrtenBeleg( BelegID );
                    }

                    // The entry is already removed, so Remove_Beleg returns false. The controller switch
                    // is done by the target's Add_or_Replace_Beleg when it adds the document; otherwise
                    // the link to this controller is released here as Remove_Beleg would (after Dispose).
                    if( ReferenceEquals( Beleg.Belegcontroller, this ) )
                        Beleg.ClearBelegController( false );
                    Remove_Beleg( Beleg, false );	// Hier muss der BelegController geändert werden, da sonst die ThisAction nicht stimmt :-x
                }
            }
            else
                Beleg = null;

            return Beleg;
        }
        #endregion

        #region Lade_Beleg
        /// <summary>
        /// Lookup order: a live entry here, then Parent.TransferBeleg into this controller, then
        /// BelegController.BelegLaden. A document outside edit mode is reloaded when
        /// BelegVersionChanged reports a change.
        /// </summary>
        public override BelegBase Lade_Beleg( int BelegID )
        {
            if(disposed)
                return null;

            BelegBase Beleg = null;
            WeakReference WeakRef = null;

            UnderTaker();

            if( dictWeakRefs.TryGetValue( BelegID, out WeakRef ) && WeakRef.IsAlive )
            {
                Beleg = WeakRef.Target as BelegBase;
            }
            else if( Beleg == null && Parent != null )
                Beleg = Parent.TransferBeleg( this, BelegID, false, false );

            if( Beleg == null )
            {
				System.Diagnostics.Trace.WriteLine( "<KEIN TREFFER, NACHLADEN>", "><<°>" );
				Beleg = BelegController.BelegLaden( BelegID, this, true );
            }
            else if( !Beleg.Editiermodus && BelegVersionChanged( BelegID, Beleg.RowLockerVersion ) )
            {
                Beleg = BelegController.BelegLaden( BelegID, this, true );
                // The reloaded object is stored only by retargeting an existing entry; without an
                // entry it is returned without being added here.
                if( dictWeakRefs.ContainsKey( BelegID ) )
                    dictWeakRefs[BelegID].Target = Beleg;
            }

            return Beleg;
        }
        #endregion

        #region LeaveEditmode
        /// <summary>
        /// Does nothing for a null Token; otherwise purges dead entries and calls
        /// LeaveEditmode(false, Token, Beleg) on each live target through IBeleg.
        /// </summary>
        public override void LeaveEditmode( WindowsControlLibrary.Base.Helper.Token Token )
        {
            if( Token != null )
            {
                UnderTaker();
                foreach( WeakReference WeakRef in dictWeakRefs.Values )
                {
                    if( WeakRef.IsAlive )
                    {
                        IBeleg Beleg = WeakRef.Target as IBeleg;
                        if( Beleg != null )
                            Beleg.LeaveEditmode( false, Token, Beleg );
                    }
                }
            }
        }
        #endregion

        #region LeaveTempEditmode
        /// <summary>
        /// Purges dead entries, then resets the temporary edit mode of each live target; the
        /// null-conditional call skips a target collected after the IsAlive check.
        /// </summary>
        public override void LeaveTempEditmode()
        {
            UnderTaker();
            foreach( WeakReference WeakRef in dictWeakRefs.Values )
            {
                if( WeakRef.IsAlive )
                    ( WeakRef.Target as BelegBase )?.ResetTempEditiermodus();
            }
        }
        #endregion

        #region RemoveToken
        /// <summary>
        /// A null Token clears the RowLockerToken of every live document; otherwise only documents
        /// whose token equals the given one are cleared.
        /// </summary>
        public override void RemoveToken( WindowsControlLibrary.Base.Helper.Token Token )
        {
            UnderTaker();

            if( Token == null )
            {
                // Alle mit Tokens reseten!
                foreach( WeakReference WeakRef in dictWeakRefs.Values )
                {
                    if( WeakRef.IsAlive )
                    {
                        BelegBase Beleg = WeakRef.Target as BelegBase;
                        if( Beleg != null && Beleg.RowLockerToken != null )
                            Beleg.SetRowLockerToken( null );
                    }
                }
            }
            else
            {
                // Anhand vom speziellen Token löschen!
                foreach( WeakReference WeakRef in dictWeakRefs.Values )
                {
                    if( WeakRef.IsAlive )
                    {
                        BelegBase Beleg = WeakRef.Target as BelegBase;
                        if( Beleg != null && Token.Equals( Beleg.RowLockerToken ) )
                            Beleg.SetRowLockerToken( null );
                    }
                }
            }
        }
        #endregion

        #region SaveModified
        /// <summary>
        /// Purges dead entries, then saves live documents that are both modified and in edit mode.
        /// </summary>
        public override void SaveModified()
        {
            UnderTaker();

            // Modifizierte Belege im Editiermodus speichern...
            foreach( WeakReference WeakRef in dictWeakRefs.Values )
            {
                if( WeakRef.IsAlive )
                {
                    BelegBase Beleg = WeakRef.Target as BelegBase;

                    // Theoretisch ist Beleg.Modified/Beleg.Editiermodus..., so wird aber auch von Editiermodus in den ./.
                    // ...normalen Modus gewechselt, wenn noch Artikelpositionen pendent sind.
                    if( Beleg != null && Beleg.Modified && Beleg.Editiermodus )
                        Beleg.Save();
                }
            }
        }
        #endregion

        #region SYNC
        /// <summary>
        /// Writes only a trace line; TransferBeleg calls it when the target replaced an older copy.
        /// </summary>
        public override void SYNC()
        {
			// Das wird im Augenblick ausschliesslich per TransferBeleg erledigt...
			System.Diagnostics.Trace.WriteLine( "Debugger.Break", "><<°>" );
        }
        #endregion

        #region SYNC_after_Rollback
        /// <summary>
        /// Purges dead entries, then re-syncs the positions of each live, non-deleted document;
        /// with NurBelegeImEditiermodus true, documents outside edit mode are skipped.
        /// </summary>
        public override void SYNC_after_Rollback( bool NurBelegeImEditiermodus )
        {
            UnderTaker();

            // Alle Beleg-Referenzen IDentisch zum Datenpool machen...
            foreach( WeakReference WeakRef in dictWeakRefs.Values )
            {
                if( WeakRef.IsAlive )
                {
                    BelegBase Beleg = WeakRef.Target as BelegBase;
                    if( !Beleg.IsDeleted )
                    {
                        // The condition reduces to !NurBelegeImEditiermodus || Beleg.Editiermodus.
                        if( !NurBelegeImEditiermodus || ( NurBelegeImEditiermodus && Beleg.Editiermodus ) )
						{
                            Beleg.Sync_Belegpositionen_Intern();
						}
                    }
                }
            }
        }
		#endregion
		#endregion

		#region CreateBelegController
		/// <summary>
		/// Blank, empty or null names fall back to GenName, as in the strong controller's
		/// factories.
		/// </summary>
		public static BelegController CreateBelegController( bool AllowEditModeTransfer )
        {
            return new BelegControllerWeak( AllowEditModeTransfer, GenName() );
        }

        public static BelegController CreateBelegController( bool AllowEditModeTransfer, string Name )
        {
            if( Name == null || Name == "" || Name.Trim() == "" )
                Name = GenName();

            return new BelegControllerWeak( AllowEditModeTransfer, Name );
        }
        #endregion

        #region Sucht Hauptbeleg anhand von ArtikelPositionID
		/// <summary>
		/// Purges dead entries, searches live Hauptbeleg targets with GetByID(ID, true) and returns
		/// the first match; a match that is not a BasisArtikelPosition becomes null through the
		/// cast.
		/// </summary>
		[Obsolete]
        private BasisArtikelPosition FindeHauptbelegArtikelPosition( int ID )
        {
            UnderTaker();

            WaWi.Belege.Interfaces.IArtikelPosition apos = null;
            foreach( WeakReference WeakRef in dictWeakRefs.Values )
            {
                if( WeakRef.IsAlive )
                {
                    BelegBase Beleg = WeakRef.Target as BelegBase;
                    if( WindowsControlLibrary.Belege.BelegTypen.IsHauptbeleg( Beleg.BelegTyp ) )
                    {
                        apos = Beleg.ArtikelPositionen.GetByID( ID, true );
                        if( apos != null )
                            return apos as BasisArtikelPosition;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Searches live targets of the other document types with GetByID(ID, false) and returns
        /// the first match cast to FolgeArtikelPosition.
        /// </summary>
        protected override FolgeArtikelPosition FindeFolgebelegArtikelPosition( int ID )
        {
            UnderTaker();

            WaWi.Belege.Interfaces.IArtikelPosition apos = null;
            foreach( WeakReference WeakRef in dictWeakRefs.Values )
            {
                if( WeakRef.IsAlive )
                {
                    BelegBase Beleg = WeakRef.Target as BelegBase;
                    if( !WindowsControlLibrary.Belege.BelegTypen.IsHauptbeleg( Beleg.BelegTyp ) )
                    {
                        apos = Beleg.ArtikelPositionen.GetByID( ID, false );
                        if( apos != null )
                            return apos as FolgeArtikelPosition;
                    }
                }
            }

            return null;
        }
        #endregion
    }
}
