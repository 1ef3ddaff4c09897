/*
 * Holds one test order with its plan, test object, type, status, inspector and multilingual short
 * text, persisted in table Pruefauftrag. The parameterless constructor builds a new order in
 * memory with a fresh plan and reserves its running number at once; the id constructor reads an
 * existing row through Load. Save writes the plan first, then the test object if it is modified,
 * then the order row, raising the version by one each time, and afterwards calls QueryEditmode
 * again. Delete removes the short text rows, the order row and the plan row. Load assigns the row
 * locker that locks the order row by its id.
 */
using System;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.SpecialControls;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Artikelstamm;
using PersonalModul;
using WindowsControlLibrary.LaufendeNummern;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;


namespace QMModul.OBRAVO
{
	public class Prüfauftrag : PrüfBase
	{
		#region declaration
		/// <summary> Der zu Prüfende Prüfling </summary>
		private IPrüfling prüfling;
		/// <summary> Der zu verwendende Prüfplan </summary>
		private Prüfplan prüfplan;
		/// <summary> Der Typ dieses Prüfaufträge </summary>
		private PrüfauftragTyp typ;
		/// <summary> Der Status dieses Prüfaufträge </summary>
		private PrüfauftragStatus status;
		/// <summary> Der Prüfer </summary>
		private Personal prüfer;
		/// <summary> Die ID des Kurztextes </summary>
		private int kurzTextID;
		/// <summary> Der Kurztext </summary>
		private MehrsprachenText kurztext;
		#endregion

		public Prüfauftrag()
		{
			// A new order starts as new and modified, with version 0, status Neu and both
			// timestamps from the connection's GetDateTime.
			dbConn = User.Current.Datenbankverbindung;
			isNew = true;
			modified = true;
			version = 0;
			status = PrüfauftragStatus.Neu;
			angelegtAm = dbConn.GetDateTime();
			geändertAm = angelegtAm;
			bearbeiter = User.Current;
            prüfplan = new Prüfplan( true);
            kurztext = new MehrsprachenText();
            GetLaufendeNummer();
		}

		/// <summary>
		/// Initialisiert mit einer bereits bestehenden ID vor
		/// </summary>
		/// <param name="id"></param>
		public Prüfauftrag( int id )
		{
			// Load throws ZephirRecordNotFoundException when no row has this id.
			dbConn = User.Current.Datenbankverbindung;
			this.id = id;
			Load();
		}

		private void GetLaufendeNummer()
		{
            // Laufendenummer texte
            LaufnummerAlpha alpha = new LaufnummerAlpha( NummerTyp.Pruefauftrag, "pruefauftrag", "aPruefauftragNummer" );
            alpha.SetAllowAlpha( "Pruefauftrag", true );
            // The number is saved right after it is taken, so it is reserved at construction
            // rather than at the order's first Save.
            nummer = alpha.Nummer;
            alpha.Save( nummer ); //damit die lfd.Num.sofort übernommen wird
        }

		/// <summary>
		/// Lokale Seite der Version mit Prüfplan abgleichen (bei mehr Prüfaufträgen nötig)
		/// </summary>
		private void GleicheVersionMitPlanAb()
		{
			// Both sides get the larger version: order version 3 with plan version 5 leaves both
			// at 5.
			version = prüfplan.Version = Math.Max( version, prüfplan.Version );
		}

		#region Prüfobjektbase Members

		public override void Save()
		{
			// The deleted check comes before the edit mode check, so a deleted order always
			// reports deletion.
			if( IsDeleted )
				throw new System.ApplicationException( Sprachtools.Translate( "Schwerer Fehler: Dieser Prüfauftrag wurde bereits gelöscht. Diese Aktion ist demzufolge nicht möglich." ) );
			if( !Editiermodus )
				throw new InvalidOperationException( Sprachtools.Translate( "Sie können den Prüfauftrag nicht speichern, da Sie sich nicht im Editiermodus befinden." ) );

			try
			{
				// Plan speichern
				try
				{
					// A new plan is saved before it is locked, an existing one is locked first;
					// the finally block releases the plan lock in both cases. An
					// ApplicationException from the plan is only shown, so the order save goes on,
					// while other exceptions reach the outer handlers.
					if( prüfplan.IsNew )
					{
						prüfplan.Save();
						prüfplan.QueryEditmode();
					}
					else
					{
						prüfplan.QueryEditmode();
						prüfplan.Save();
					}
				}
				catch( ApplicationException ap )
				{
					MessageBox.Show( ZephirBaseForm4.MainWindow, ap.Message );
				}
				finally
				{
					prüfplan.LeaveEditmode();
				}
				// ID des Prüflings ermitteln und ggf. speichern
				Parameter prIDParam;
				if( prüfling != null )
				{
					if( prüfling.Modified )
					{
						// Test objects that support locking are locked around their own Save;
						// others are saved directly.
						if( prüfling is ILockablePrüfling )
						{
							((ILockablePrüfling)prüfling).QueryEditmode();
							prüfling.Save();
							((ILockablePrüfling)prüfling).LeaveEditMode();
		
						}
						else
						prüfling.Save();
					}
					prIDParam = new Parameter( "prueflingID", prüfling.ID );
				}
				else
					prIDParam = new Parameter( "prueflingID", 0 );

				// Prüfauftrag-Daten aktualisieren
				if( modified )
				{
					Parameter prPrüfplanIDParam;
					if( prüfplan != null )
						prPrüfplanIDParam = new Parameter( "pruefplanID", prüfplan.ID );
					else
						prPrüfplanIDParam = new Parameter( "pruefplanID", null );
					Parameter prüferIDParam;
					if( prüfer != null )
						prüferIDParam = new Parameter( "prueferID", prüfer.ID );
					else
						prüferIDParam = new Parameter( "prueferID", null );
					Parameter[] param = new Parameter[]{ 
						new Parameter( "aPruefauftragNummer", nummer ) ,
						prPrüfplanIDParam,
						new Parameter( "aBezeichnung", bezeichnung ),
						new Parameter( "dateAngelegtAm", angelegtAm ),
						new Parameter( "dateGeaendertAm", geändertAm ),
						new Parameter( "dateGueltigVon", gültigVon ),
						new Parameter( "dateGueltigBis", gültigBis ),
						new Parameter( "eStatus", (int)status ),
						new Parameter( "eTyp", (int)typ ),
						prIDParam,
						prüferIDParam,
						new Parameter( "vers", ++version ),
						new Parameter( "bearbeiter", bearbeiter.ID ),
						new Parameter( "kurzBeschrID", kurztext )} ;
					// An insert takes the id generated by the database; an update targets the row
					// by the existing id.
					if( isNew )
						id = dbConn.InsertValues_ID( "pruefauftrag", param );
					else
						dbConn.UpdateValues( "Pruefauftrag", "pruefauftragID=" + id.ToString(), param );
					isNew = false;
					modified = false;
					QueryEditmode();
				}
				else
				{
					// With no changes only the version column is written; in this branch the short
					// text is saved separately, while the modified branch passes it only as the
					// kurzBeschrID parameter.
					Parameter[] param = new Parameter[]{ 
						new Parameter( "vers", ++version ) };
					if( isNew )
						id = dbConn.InsertValues_ID( "pruefauftrag", param );
					else
						dbConn.UpdateValues( "Pruefauftrag", "pruefauftragID=" + id.ToString(), param );
					kurztext.Save();
					isNew = false;
					modified = false;
					QueryEditmode();
				}
			}
			catch( ZephirDuplicateEntryException )
			{
				// Both handlers roll back on the current user's connection before rethrowing a
				// translated ApplicationException carrying the order number or the original
				// message.
				User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException( Sprachtools.Translate( "Es existiert bereits ein Prüfplan mit der Nummer '{0}'.", Nummer ) );
			}
			catch( System.Exception ex )
			{
				User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException( Sprachtools.Translate( "Datensatz konnte nicht gespeichert werden ({0})", ex.Message ) );
			}
		}

		public override void Delete()
		{
			try
			{
				int kurztextID;
				// The short text id is read first so its sprachtext rows can be removed; a missing
				// order row ends in an ApplicationException wrapping the full exception text.
				using( DataReaderEx reader = dbConn.getResultReaderEx( "select kurzBeschrID from Pruefauftrag where pruefauftragID=" + id.ToString() ) )
				{
					if( reader.Read() )
						kurztextID = reader.GetNullsafeInt( "kurzBeschrID" );
					else
						throw new ApplicationException( Sprachtools.Translate( "Der Prüfauftrag existiert nicht." ) );
				}
				dbConn.DeleteMultipleRows( "sprachtext", "texteID=" + kurztextID.ToString() );
				dbConn.DeleteRow( "Pruefauftrag", "pruefauftragID=" + id.ToString() );
				dbConn.DeleteRow( "Pruefplan", "pruefplanID=" + prüfplan.ID.ToString() );
			}
			catch( System.Exception ex )
			{
				throw new ApplicationException( ex.ToString() );
			}
		}

		/// <summary>
		/// Daten mit der einer bereits bestehenden ID aus der DB holen
		/// </summary>
		protected override void Load()
		{
			// The locker is created before the row is read, so it exists even when the row is
			// missing and the method throws.
			rowLocker = CreateDataRowLocker();
			using( IDataReaderEx reader = dbConn.getResultReaderEx( "SELECT * from Pruefauftrag WHERE pruefauftragID=" + id.ToString(), new Parameter[]{} ) )
			{
				if( !reader.Read() )
					throw new ZephirRecordNotFoundException( Sprachtools.Translate( "Der Prüfauftrag wurde nicht gefunden!" ) );

				nummer = reader.GetString( "aPruefauftragNummer" );
				bezeichnung = reader.GetString( "aBezeichnung" );
				bearbeiter = User.UserLaden( reader.GetInt32( "bearbeiter" ).ToString() );
				angelegtAm = reader.GetDateTime( "dateAngelegtAm" );
				geändertAm = reader.GetDateTime( "dateGeaendertAm" );

				gültigVon = reader.GetZephirDate( "dateGueltigVon" );
				gültigBis = reader.GetZephirDate( "dateGueltigBis" );

				kurzTextID = reader.GetNullsafeInt( "kurzBeschrID" );

				if( !reader.IsDBNull( "prueferID" ) )
					prüfer = new Personal( reader.GetInt32( "prueferID" ) );
				// Status auf überfällig setzen wenn der Prüfauftrag nicht mehr gültig ist
				if( gültigBis != null && dbConn.GetDateTime().Date > gültigBis )
					Status = PrüfauftragStatus.Überfällig;
				else
					status = (PrüfauftragStatus)reader.GetInt32( "eStatus" );

				typ = (PrüfauftragTyp)reader.GetInt32( "eTyp" );
				// The type decides which class loads the test object: Artikel for Wareneingang and
				// Warenausgang, Prüfmittel for Prüfmittel; any other type, or an ID of 0 or below,
				// leaves it null.
				if( typ == PrüfauftragTyp.Wareneingang || typ == PrüfauftragTyp.Warenausgang )
				{
					if( reader.GetInt32( "prueflingID" ) > 0 )
						prüfling = Artikel.Load( reader.GetInt32( "prueflingID" ) );
				}
				else if( typ == PrüfauftragTyp.Prüfmittel )
				{
					if( reader.GetInt32( "prueflingID" ) > 0 )
						prüfling = new Prüfmittel( reader.GetInt32( "prueflingID" ) );
				}

				if( !reader.IsDBNull( "pruefplanID" ) )
					prüfplan = new Prüfplan( reader.GetInt32( "pruefplanID" ) );

				// The version is aligned with the plan only after the plan itself has been loaded.
				version = reader.GetInt32( "vers" );
				GleicheVersionMitPlanAb();
			}
		}

		public override WindowsControlLibrary.DataRowLocker CreateDataRowLocker()
		{
			// The lock is keyed on table Pruefauftrag, column pruefauftragID and the current id.
			return new DataRowLocker( User.Current, "Pruefauftrag", "pruefauftragID", id );
		}

		/// <summary>
		/// Versucht den Datensatz zu sperren. Ist das nicht möglich, wird eine Meldung ausgegeben.
		/// </summary>
		public override bool QueryEditmode()
		{
			try
			{
				// A lock held by another user surfaces as an ApplicationException naming the order
				// and that user.
				return RowLocker.QueryEditmode();
			}
			catch( EditmodeFailedException ex )
			{
				throw new ApplicationException( Sprachtools.Translate( "Der Prüfauftrag '{0}' kann nicht bearbeitet werden da er bereits von {1} bearbeitet wird.", nummer + " - " + bezeichnung, ex.User.VollName ) );
			}
		}

		public override void Reject()
		{
			throw new Exception( "The method or operation is not implemented." );
		}

		#endregion

		#region Eigenschaften
		public Prüfplan Prüfplan
		{
			get
			{
				return prüfplan;
			}
			set
			{
				prüfplan = value;
			}
		}
		public PrüfauftragTyp Typ
		{
			get
			{
				return typ;
			}
			set
			{
				typ = value;
			}
		}


		/// <summary>
		/// Prüfling setzen: 
		/// Richtige ID wird beim laden gesetzt
		/// </summary>
		public IPrüfling Prüfling
		{
			get
			{
				return prüfling;
			}
			set
			{
				prüfling = value;
			}
		}
		public PrüfauftragStatus Status
		{
			get
			{
				return status;
			}
			set
			{
				status = value;
			}
		}
		public Personal Prüfer
		{
			get
			{
				return prüfer;
			}
			set
			{
				prüfer = value;
			}
		}
		public MehrsprachenText KurzText
		{
			get
			{
				// The text is loaded by kurzTextID only when none exists yet; new orders already
				// get an empty one in the constructor.
				if( kurztext == null )
					kurztext = new MehrsprachenText( kurzTextID );
				return kurztext;
			}
		}
		public int KurzTextID
		{
			get
			{
				return kurzTextID;
			}
			// Setting the id does not replace a short text object that has already been created or
			// loaded.
			set
			{
				kurzTextID = value;
			}
		}
		#endregion
	}
}
