/*
 * Keeps documents (BelegBase) by ID in a dictionary of strong references, so each stays in memory
 * until it is removed, cleared or transferred. Add_or_Replace_Beleg takes in a document, or swaps
 * in a copy with a higher RowLockerVersion, and registers documents in edit mode through
 * AddGesperrtenBeleg. Remove_Beleg undoes that registration and releases the document's link to
 * its controller. TransferBeleg and TransferAlleBelege move documents and their lock entries to
 * another controller. Lade_Beleg looks locally first, then asks Parent, then loads the document,
 * and reloads it when its version has changed. After Dispose, which runs Clear and then Remove,
 * adding returns -2 and the transfer and load methods return early.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DatabaseLibrary;

namespace WaWi.Belege.Base
{
    public class BelegControllerStrong : BelegController
    {
        /// <summary>
        /// Private, so the static CreateBelegController methods are the only way to build an
        /// instance; the base constructor gets false as its third argument, where
        /// BelegControllerWeak passes true.
        /// </summary>
        private BelegControllerStrong( bool AllowEditModeTransfer, string Name ) : base( AllowEditModeTransfer, Name, false ) { }

        /// <summary>
        /// Finalizer: traces how many entries are left, then empties the dictionary and calls
        /// Remove; any exception is swallowed so it does not leave the finalizer.
        /// </summary>
        ~BelegControllerStrong()
        {
			System.Diagnostics.Trace.WriteLine( $"DTOR {TRACE_Kennung()}, Restbelege={dictBelege.Count}", "><<°>" );

            try
            {
                dictBelege.Clear();
                Remove();
            }
            catch { }
        }

        #region IDictionary-Implementierung
        /// <summary>
        /// Holds strong references keyed by Beleg.ID. Entries stay until Remove_Beleg, Clear,
        /// Entferne_Belege or TransferBeleg takes them out, or Lade_Beleg overwrites them after a
        /// reload.
        /// </summary>
        private WindowsControlLibrary.Misc.ZDictionary<int, BelegBase> dictBelege = new WindowsControlLibrary.Misc.ZDictionary<int, BelegBase>();

        #region Count
        public override int Count
        {
            get
            {
                return dictBelege.Count;
            }
        }
        #endregion

        #region this[...]
        /// <summary>
        /// Reads the entry directly with no existence check; ContainsBeleg is the way to test for
        /// an ID first.
        /// </summary>
        public override BelegBase this[int BelegID]
        {
            get
            {
                return dictBelege[BelegID];
            }
        }
        #endregion

        #region IsTemporary
        /// <summary>
        /// Reports false, matching entries that are strong references and do not disappear on their
        /// own.
        /// </summary>
        public override bool IsTemporary
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region Add_or_Replace_Beleg
        /// <summary>
        /// Result codes: -2 after Dispose, -1 for null, 4 for a deleted document, 1 when added, 2
        /// when an older stored copy was replaced, 3 when the copy is newer but IgnoriereAlteBelege
        /// keeps the old one, 0 when the stored copy's RowLockerVersion is equal or higher.
        /// Example: stored version 5 with incoming 7 gives 2 (or 3); incoming 5 gives 0.
        /// </summary>
        public override int Add_or_Replace_Beleg( BelegBase Beleg, bool IgnoriereAlteBelege )
        {
            if( disposed )
                return -2;

            if( Beleg == null )
                return -1;

            if( Beleg.IsDeleted )
                return 4;

            int ID = Beleg.ID;
            if( dictBelege.ContainsKey( ID ) )
            {
                // Only a strictly higher version wins; a replacement keeps the existing lock
                // registration and does not call ChangeBelegController for either copy.
                if( dictBelege[ID].RowLockerVersion < Beleg.RowLockerVersion )
                {
                    if( IgnoriereAlteBelege )
                        return 3;

                    dictBelege[ID] = Beleg;
                    return 2;
                }
                else
                    return 0;
            }
            else
            {
                // A new entry registers the edit lock, then moves the document's controller link
                // from its current controller to this one; TransferBeleg relies on this switch.
                dictBelege.Add( ID, Beleg );
                if( Beleg.Editiermodus )
                    AddGesperrtenBeleg( ID );
                Beleg.ChangeBelegController( Beleg.Belegcontroller, this );
                return 1;
            }
        }
        #endregion

        #region Clear
        /// <summary>
        /// Disposes and removes every document not in edit mode; each document in edit mode is
        /// handed to a newly created weak controller instead of being disposed.
        /// </summary>
        public override void Clear()
        {
            System.Diagnostics.Trace.WriteLine( $"CLEAR BELEGE (STRONG) {TRACE_Kennung()}", "><<°>" );

            try
            {
                if( dictBelege.Count == 0 )
                    return;

                // Documents to dispose are only collected here and removed after the loop over
                // Values has ended, since Remove_Beleg takes entries out of dictBelege.
                System.Collections.Generic.Queue<BelegBase> queueBelege = new System.Collections.Generic.Queue<BelegBase>( dictBelege.Count );
                foreach( BelegBase Beleg in dictBelege.Values )
                {
                    if( !Beleg.Editiermodus )
                        queueBelege.Enqueue( Beleg );
                    else
                    {
                        // A separate weak controller is created for each document in edit mode,
                        // inside the loop.
                        BelegController BelegControllerQueue = CreateBelegControllerWeak();
                        Beleg.ChangeBelegController( this, BelegControllerQueue );
                    }
                }

                while( queueBelege.Count > 0 )
                {
                    BelegBase Beleg = queueBelege.Dequeue();
                    // Remove_Beleg with Notify true releases the controller link and the lock
                    // entry before the document is disposed.
                    Remove_Beleg( Beleg, true );
                    Beleg.Dispose();
                }
            }
            catch { }
        }
        #endregion

        #region ContainsBeleg
        public override bool ContainsBeleg( int BelegID )
        {
            return dictBelege.ContainsKey( BelegID );
        }
        #endregion

        #region Dispose
        /// <summary>
        /// While DisposeSperre is set, only a trace line is written and disposed stays false, so a
        /// later Dispose call can still run the full path: Clear, then Remove, then the flag that
        /// blocks further adds, transfers and loads.
        /// </summary>
        public override void Dispose()
        {
            if( !disposed )
            {
                try
                {
                    if( DisposeSperre )
                        System.Diagnostics.Trace.WriteLine( $"TRY DISPOSE {TRACE_Kennung()}, Restbelege={dictBelege.Count}", "><<°>" );
                    else
                    {
                        System.Diagnostics.Trace.WriteLine( $"DISPOSE {TRACE_Kennung()}, Restbelege={dictBelege.Count}", "><<°>" );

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
        /// Empties the dictionary except for AusnahmeBelegID and returns whether that ID was
        /// present. Entries are dropped directly, without the ClearBelegController and
        /// RemoveGesperrtenBeleg calls that Remove_Beleg makes.
        /// </summary>
        public override bool Entferne_Belege( int AusnahmeBelegID )
        {
            BelegBase belegAusnahme = null;
            dictBelege.TryGetValue( AusnahmeBelegID, out belegAusnahme );

            dictBelege.Clear();
			if( belegAusnahme != null )
			{
				dictBelege.Add( AusnahmeBelegID, belegAusnahme );
				return true;
			}
			else
				return false;
        }
		#endregion

		#region Remove_Beleg
		/// <summary>
		/// Null counts as done and returns true; an unknown ID returns false. Notify is passed on
		/// to ClearBelegController and also decides whether the trace line is written.
		/// </summary>
		public override bool Remove_Beleg( BelegBase Beleg, bool Notify )
		{
			if( Beleg == null )
				return true;

			bool bolRetVal = false;
			int BelegID = Beleg.ID;
			if( dictBelege.ContainsKey( BelegID ) )
			{
				System.Diagnostics.Trace.WriteLineIf( Notify, $"REMOVE BELEG (STRONG) {TRACE_Kennung()} {Beleg.TRACE_Kennung()}", "><<°>" );

				Beleg.ClearBelegController( Notify );
				RemoveGesperrtenBeleg( BelegID );
				bolRetVal = dictBelege.Remove( BelegID );
			}

			return bolRetVal;
		}
		#endregion

		#region TransferAlleBelege
		/// <summary>
		/// Moves each eligible document to ZielBelegController. Deleted documents are skipped,
		/// OhneGesperrteBelege leaves documents in edit mode here, and a non-null ReferenzToken
		/// limits the move to documents whose RowLockerToken equals it. Nothing happens for a null
		/// target, for this same controller, or for an empty dictionary.
		/// </summary>
		public override void TransferAlleBelege( BelegController ZielBelegController, bool OhneGesperrteBelege, bool IgnoriereAlteBelege, bool TransferiereAuchHauptbelege, WindowsControlLibrary.Base.Helper.Token ReferenzToken )
        {
            if(disposed)
                return;

            if( ZielBelegController != null && !Equals( ZielBelegController ) &&  dictBelege.Count > 0 )
            {
                // The keys are copied into a queue so the loop walks a snapshot, not dictBelege
                // itself, while documents are moved.
                Queue<int> queueBelegIDs = new Queue<int>( dictBelege.Keys );
                while( queueBelegIDs.Count > 0 )
                {
                    int BelegID = queueBelegIDs.Dequeue();
                    BelegBase Beleg = dictBelege[BelegID];
                    if( Beleg != null && !Beleg.IsDeleted )
                    {
                        if( !OhneGesperrteBelege || !Beleg.Editiermodus )
                        {
                            if( ReferenzToken == null || ReferenzToken.Equals( Beleg.RowLockerToken ) )
                            {
                                // Gesperrter Beleg
                                if( Beleg.Editiermodus )
                                {
                                    // The lock entry leaves this controller unless
                                    // BelegImÜberführungsModus or ÜberführungsModus is set; in
                                    // that case it is kept here and also added to the target.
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
        #endregion

        #region TransferBeleg
        /// <summary>
        /// Returns the document whenever this controller holds it, even when ZielBelegController is
        /// this controller and nothing moves; returns null for an unknown ID or after Dispose.
        /// </summary>
        public override BelegBase TransferBeleg( BelegController ZielBelegController, int BelegID, bool IgnoriereAlteBelege, bool TransferiereAuchHauptbelege )
        {
            if(disposed)
                return null;

            BelegBase Beleg = null;
            if( dictBelege.TryGetValue( BelegID, out Beleg ) )
            {
                if( !Equals( ZielBelegController ) && dictBelege.Remove( BelegID ) )
                {
                    // By this point the entry is gone from this dictionary, whatever the target
                    // returns; a result of 2 (an older copy replaced there) calls SYNC, which is
                    // empty in this class.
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
                    // Hier muss der BelegController geändert werden, da sonst die ThisAction nicht stimmt :-x
                    Remove_Beleg( Beleg, false );
                }
            }

            return Beleg;
        }
        #endregion

        #region Lade_Beleg
        /// <summary>
        /// Lookup order: this dictionary, then Parent.TransferBeleg into this controller, then
        /// BelegController.BelegLaden with this controller. A document in edit mode is returned
        /// unchanged. One outside edit mode is reloaded when BelegVersionChanged reports a change,
        /// and the new object overwrites the entry.
        /// </summary>
        public override BelegBase Lade_Beleg( int BelegID )
        {
            if(disposed)
                return null;

            BelegBase Beleg = null;
            if( !dictBelege.TryGetValue( BelegID, out Beleg ) && Parent != null )
                Beleg = Parent.TransferBeleg( this, BelegID, false, false );
            if( Beleg == null )
            {
				System.Diagnostics.Trace.WriteLine( "<KEIN TREFFER, NACHLADEN>", "><<°>" );
				Beleg = BelegController.BelegLaden( BelegID, this, true );
            }
            else if( !Beleg.Editiermodus && BelegVersionChanged( BelegID, Beleg.RowLockerVersion ) )
            {
                Beleg = BelegController.BelegLaden( BelegID, this, true );
                dictBelege[BelegID] = Beleg;
            }

            return Beleg;
        }
        #endregion

        #region LeaveEditmode
        /// <summary>
        /// A null Token does nothing; otherwise each document gets LeaveEditmode with false, the
        /// token and itself.
        /// </summary>
        public override void LeaveEditmode( WindowsControlLibrary.Base.Helper.Token Token )
        {
            if( Token != null )
            {
                foreach( BelegBase Beleg in dictBelege.Values )
                    Beleg.LeaveEditmode( false, Token, Beleg );
            }
        }
        #endregion

        #region LeaveTempEditmode
        public override void LeaveTempEditmode()
        {
            foreach( BelegBase Beleg in dictBelege.Values )
                Beleg.ResetTempEditiermodus();
        }
        #endregion

        #region RemoveToken
        /// <summary>
        /// A null Token clears every RowLockerToken; a given token clears only the documents
        /// holding an equal one.
        /// </summary>
        public override void RemoveToken( WindowsControlLibrary.Base.Helper.Token Token )
        {
            if( Token == null )
            {
                // Alle mit Tokens reseten!
                foreach( BelegBase Beleg in dictBelege.Values )
                {
                    if( Beleg.RowLockerToken != null )
                        Beleg.SetRowLockerToken( null );
                }
            }
            else
            {
                // Anhand vom speziellen Token löschen!
                foreach( BelegBase Beleg in dictBelege.Values )
                {
                    if( Token.Equals( Beleg.RowLockerToken ) )
                        Beleg.SetRowLockerToken( null );
                }
            }
        }
        #endregion

        #region SaveModified
        /// <summary>
        /// Saves only documents that are both modified and in edit mode.
        /// </summary>
        public override void SaveModified()
        {
            foreach( BelegBase Beleg in dictBelege.Values )
            {
                // Theoretisch ist Beleg.Modified/Beleg.Editiermodus..., so wird aber auch von Editiermodus in den ./.
                // ...normalen Modus gewechselt, wenn noch Artikelpositionen pendent sind.
                if( Beleg.Modified && Beleg.Editiermodus )
                    Beleg.Save();
            }
        }
        #endregion

        #region SYNC
        /// <summary>
        /// Does nothing here; TransferBeleg calls it when the target replaced an older copy.
        /// </summary>
        public override void SYNC()
        {
        }
        #endregion

        #region SYNC_after_Rollback
        /// <summary>
        /// Re-syncs the positions of every non-deleted document, or only of those in edit mode when
        /// NurBelegeImEditiermodus is true.
        /// </summary>
        public override void SYNC_after_Rollback( bool NurBelegeImEditiermodus )
        {
			foreach( BelegBase Beleg in dictBelege.Values )
			{
				if( !Beleg.IsDeleted )
				{
					if( !NurBelegeImEditiermodus || ( NurBelegeImEditiermodus && Beleg.Editiermodus ) )
						Beleg.Sync_Belegpositionen_Intern();
				}
            }
        }
		#endregion
		#endregion

		#region CreateBelegController
		/// <summary>
		/// Both factories give the instance a generated name unless a non-blank one is passed;
		/// null, empty and whitespace-only names all fall back to GenName.
		/// </summary>
		public static BelegController CreateBelegController( bool AllowEditModeTransfer )
        {
            return new BelegControllerStrong( AllowEditModeTransfer, GenName() );
        }

        public static BelegController CreateBelegController( bool AllowEditModeTransfer, string Name )
        {
            if( Name == null || Name == "" || Name.Trim() == "" )
                Name = GenName();

            return new BelegControllerStrong( AllowEditModeTransfer, Name );
        }
        #endregion

        #region Sucht Hauptbeleg anhand von ArtikelPositionID
		/// <summary>
		/// Returns the first match among Hauptbeleg documents, searched with GetByID(ID, true); a
		/// match that is not a BasisArtikelPosition becomes null through the cast.
		/// </summary>
		[Obsolete]
        private BasisArtikelPosition FindeHauptbelegArtikelPosition( int ID )
        {
            WaWi.Belege.Interfaces.IArtikelPosition apos = null;
            foreach( BelegBase Beleg in dictBelege.Values )
            {
                if( WindowsControlLibrary.Belege.BelegTypen.IsHauptbeleg( Beleg.BelegTyp ) )
                {
                    apos = Beleg.ArtikelPositionen.GetByID( ID, true );
                    if( apos != null )
                        return apos as BasisArtikelPosition;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Same search over all documents that are not Hauptbeleg types, using GetByID(ID, false)
        /// and a cast to FolgeArtikelPosition.
        /// </summary>
        protected override FolgeArtikelPosition FindeFolgebelegArtikelPosition( int ID )
        {
            WaWi.Belege.Interfaces.IArtikelPosition apos = null;
            foreach( BelegBase Beleg in dictBelege.Values )
            {
                if( !WindowsControlLibrary.Belege.BelegTypen.IsHauptbeleg( Beleg.BelegTyp ) )
                {
                    apos = Beleg.ArtikelPositionen.GetByID( ID, false );
                    if( apos != null )
                        return apos as FolgeArtikelPosition;
                }
            }

            return null;
        }
        #endregion
    }
}
