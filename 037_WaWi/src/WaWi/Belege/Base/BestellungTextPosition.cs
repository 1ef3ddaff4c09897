/*
 * Represents a text-only line of a document, stored as a row of the BestellungTextPositionen
 * table. There are three constructors: one creates an empty line, one loads a line from a data
 * reader, and one copies another text line. The new and copied lines are marked new, flag the
 * document as modified and record the addition in the document history. The first Save inserts the
 * row, takes the generated id and clears the new flag; later calls update the row. Several
 * interface members are fixed: the type is always Text, the line is never a super position, and
 * both constraint checks return 0.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WaWi.Belege.Interfaces;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Diagnostics;
using WindowsControlLibrary.Globalization;
using WaWi.Belege.Allgemein;



namespace WaWi.Belege.Base
{
    public class BestellungTextPosition : ITextPosition
    {
        protected Vertragsstatus                vertragsStatus;

        protected DB_Connection                dbConn;

        protected IBeleg                       beleg;
        protected ArtikelDruckAnsicht          artikelDruckAnsicht;

        protected bool                         isnew;
        protected bool                         wirdGelöscht;

        /// <summary>
        /// Only held and exposed through TempÜberführungsMenge; it is neither loaded nor saved.
        /// </summary>
        protected decimal                      tempÜberführungsMenge;

        protected int                          belegPosition;
        protected int                          id;
        protected int                          index;

        /// <summary>
        /// Id of the document a copied line came from. It is written through NullsafeInt and read
        /// back with GetNullsafeInt.
        /// </summary>
        protected int                          quellBelegID;
        protected int                          textBausteinID;
        protected String                       rtf;
        protected String                       positionsnummer;
        /// <summary>
        /// These defaults apply to lines made by the empty constructor; Laden and the copy
        /// constructor overwrite them.
        /// </summary>
        protected FormatPositionsTyp           formatPositionsTyp     = FormatPositionsTyp.NurText;
        protected FormatLiniePositionsTyp      formatLiniePositionsTyp= FormatLiniePositionsTyp.BreiteMittel;
        protected String                       bezeichnung            = "";

        /// <summary>
        /// The id stays 0 until the first Save inserts the row and assigns one.
        /// </summary>
        public BestellungTextPosition(IBeleg Beleg)
        {
            this.isnew               = true;
            this.beleg               = Beleg;
            this.dbConn              = User.Current.Datenbankverbindung;
            Beleg.SetModified();
            this.artikelDruckAnsicht = Beleg.DefaultArtikelDruckAnsicht;
            BelegHistoryHelper.ItemHinzugefügt( Beleg, this );
        }

        /// <summary>
        /// Leaves isnew false, so Save updates the existing row and Delete removes it.
        /// </summary>
        public BestellungTextPosition(IBeleg Beleg, IDataReaderEx RD )
        {
            this.dbConn = User.Current.Datenbankverbindung;
            id          = RD.GetInt32    ( "BestellungTextPositionenID" );

            this.beleg = Beleg;
            Laden( RD );
        }

        public BestellungTextPosition(IBeleg Beleg,ITextPosition Quellpos)
        {
            this.dbConn = User.Current.Datenbankverbindung;
            this.isnew               = true;
            this.beleg               = Beleg;
            Beleg.SetModified();
 
            this.rtf                 = Quellpos.Rtf;
            this.textBausteinID      = Quellpos.TextBausteinID;

            // The contract status is copied only when the target is a main document type.
            // Otherwise it keeps the enum's default value.
            if( BelegTypen.IsHauptbeleg( Beleg.BelegTyp ) )
                this.vertragsStatus  = Quellpos.VertragsStatus;
            this.bezeichnung         = Quellpos.Bezeichnung;
            this.belegPosition       = Quellpos.BelegPosition;
            this.formatPositionsTyp  = Quellpos.FormatPositionsTyp;
            this.formatLiniePositionsTyp = Quellpos.FormatLiniePositionsTyp;
            this.positionsnummer     = Quellpos.BelegPositionsNummerAlternativ;
            // Remembers the id of the source line's document so that Save can store it.
            this.quellBelegID        = Quellpos.Beleg.ID;
            // The print view is not copied directly; this line and the source's print view are
            // passed to Belege.DruckFlagsAnpassen.
            Belege.DruckFlagsAnpassen( this, Quellpos.ArtikelDruckAnsicht );
            BelegHistoryHelper.ItemHinzugefügt( Beleg, this );
        }

        public String BelegPositionsNummerAlternativ
        {
            get { return this.positionsnummer==null ? "": this.positionsnummer; }
            // Null or whitespace is stored as null, so the getter returns "" and Save writes a
            // null value. For example, "  " becomes null and reads back as "".
            set { this.positionsnummer=StringTool.IsNullOrWhiteSpace(value)? null:value;   }
        }
        public String              BelegPositionsNummerAngezeigt
        {
            get { return this.positionsnummer==null ? "": this.positionsnummer;  }
        }

        public Vertragsstatus                  VertragsStatus
        { 
            get { return this.vertragsStatus;}
            set { this.vertragsStatus = value;}
        }
        public PositionsTyp                    PositionsTyp
        {
            get { return PositionsTyp.Text;  }
            // The type is fixed to Text, so any attempt to set it throws.
            set { throw new InvalidOperationException();}
        }
        public ArtikelDruckAnsicht             ArtikelDruckAnsicht
        {
            get { return artikelDruckAnsicht; }
            set { artikelDruckAnsicht = value;}
        }
        public FormatPositionsTyp              FormatPositionsTyp
        {
            get { return this.formatPositionsTyp; }
            set { this.formatPositionsTyp = value; }
        }
        public FormatLiniePositionsTyp         FormatLiniePositionsTyp
        {
            get { return this.formatLiniePositionsTyp; }
            set { this.formatLiniePositionsTyp = value; }
        }
        public IBeleg                          Beleg
        {
            get { return beleg; }
        }
        public bool                            WirdGelöscht
        {
            get { return wirdGelöscht; }
        }
        public decimal                         TempÜberführungsMenge
        {
            get { return tempÜberführungsMenge; }
            set { tempÜberführungsMenge = value; }
        }
        public int BelegPosition
        {
            get{ return belegPosition;}
            set{ belegPosition = value;}
        }

        /// <summary>Positionscode in der Datenbank</summary>
        public int                             ID { get { return id; } }
        public int                             Index
        {
            get { return index; }
            set { index = value; }
        }
        /// <summary>
        /// A text line never belongs to a super position: the getter returns null and the setter
        /// ignores its value.
        /// </summary>
        public SuperPosition                   GehörtZuSuperPosition
        {
            get { return null; }
            set { }
        }
        public bool                            IstSuperPosition         { get { return false;  } }
        public SuperPosTagEnum                 SuperPosTag
        {
            get { return SuperPosTagEnum.Standard; }
            set {                                  }
        }
        public int                             QuellBelegID
        {
            get { return quellBelegID; }
        }
        public int                             TextBausteinID
        {
            get { return textBausteinID; }
            set { textBausteinID = value; }
        }
        public String                          Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }
        public String                          Rtf
        {
            get { return rtf; }
            set { rtf = value; }
        }
        /// <summary>
        /// Builds a one-line preview from the format name, the line width (only for Linie), the RTF
        /// preview and the position number. For example, a Linie line with number "3" gives "3   "
        /// + format name + " - " + width name + ", " + preview text.
        /// </summary>
        public String                          Text
        {
            get
            {
                String Ret = formatPositionsTyp==null ? "": formatPositionsTyp.Bezeichnung;
                if( formatPositionsTyp!=null)
                {
                    if( formatPositionsTyp    == FormatPositionsTyp.Linie )
                        Ret = Ret + " - " + formatLiniePositionsTyp.Bezeichnung;
                }
                String RetRtf = WindowsControlLibrary.Misc.Converter.VorschauText( this.Rtf );
                // The separator is added only when both parts have text, so an empty preview
                // leaves no trailing comma.
                if( RetRtf!="" && Ret!="" )
                    Ret += ", ";
                if( !String.IsNullOrEmpty( this.positionsnummer ) )
                    Ret = this.positionsnummer + "   " + Ret;

                return Ret + RetRtf;
            }
        }
        /// <summary>
        /// Plain text of the RTF content, without the format or number prefixes that Text adds.
        /// </summary>
        public String                          TextToExcel
        {
            get
            { return WindowsControlLibrary.Misc.Converter.ConvertRtfToText( this.Rtf ); }
        }

        /// <summary>Prüft, ob Position schon in externen Beleg übernommen wurde
        /// return: = 0, falls nicht übernommen, sonst ID der Fremdleistung</summary>
        public int ConstraintFremdleistungID()
        {
            return 0;
        }
        /// <summary>Prüft, ob Position schon in externen Beleg übernommen wurde
        /// return: = 0, falls nicht übernommen, sonst ID der Fremdleistung</summary>
        public int ConstraintPreisanfrageFremdleistungID()
        {
            return 0;
        }
        /// <summary>
        /// A line that has not been saved yet is not touched: it is neither removed from the
        /// document's list nor logged.
        /// </summary>
        public void Delete()
        {
            if(!isnew)
            {
                try
                {
                    // The flag is visible through WirdGelöscht while the delete runs, and the
                    // finally block resets it even on failure.
                    wirdGelöscht = true;
                    // The row is deleted first. If the database rejects the delete, the line stays
                    // in the document's list and no history entry is written.
                    dbConn.DeleteRow("BestellungTextPositionen","BestellungTextPositionenID=" + this.ID );                   
                    beleg.Positionen.Remove( this );
                    BelegHistoryHelper.ItemGelöscht( beleg, this );
                    beleg.SetModified();
                }
                catch( ZephirConstraintException )
                {
                    // A constraint violation is turned into a translated message saying the line
                    // is already used in a follow-up document.
                    throw new ApplicationException("Die Position konnte nicht gelöscht werden da sie bereits in einem Folgebeleg verwendet wird.".Translate() );
                }
                finally { wirdGelöscht = false; }
            }
        }
        public void Dispose()
        {
            // Only writes a trace line and drops the document reference; the line holds no other
            // resources.
            Trace.WriteLine("DISPOSE TextPos", "><<°>");
            this.beleg = null;
        }

        /// <summary>
        /// Fills every stored field from the current reader row; the id is left untouched.
        /// </summary>
        private void Laden(IDataReaderEx rd)
        {
            this.belegPosition       = rd.GetInt32     ( "BelegPosition"                 );
            // The stored integer is cast directly to the print view enum.
            this.artikelDruckAnsicht = (ArtikelDruckAnsicht) rd.GetInt32( "xDruckansicht"   );
            this.formatPositionsTyp  = FormatPositionsTyp.GetByID( rd.GetInt32("eFormatPositionsTyp")  );
            // The line width is read only for Linie lines; any other type falls back to
            // BreiteMittel. This matches Save, which writes null for non-Linie lines.
            this.formatLiniePositionsTyp = this.formatPositionsTyp == FormatPositionsTyp.Linie ? FormatLiniePositionsTyp.GetByID( rd.GetNullsafeInt ("eFormatLiniePositionsTyp")) : FormatLiniePositionsTyp.BreiteMittel;
            this.bezeichnung         = rd.GetString    ( "aBezeichnung"                  );
            this.quellBelegID        = rd.GetNullsafeInt( "quellBelegID"                 );
            this.positionsnummer     = rd.GetString    ( "aPositionsnummer"              );
 
            this.vertragsStatus      = (Vertragsstatus)rd.GetInt32( "eVertragsstatus" );

            this.textBausteinID      = rd.GetNullsafeInt( "TextBausteinID"             );
            this.rtf                 = rd.GetString    ( "aText"                       );

        }
        public void Reject()
        {
            if( isnew )
                this.Delete();
        }
        public void Save()
        {
            this.beleg.SetModified();
            // A null RTF is stored as an empty string.
            String prtf = Rtf==null?"":Rtf;
            // True only for Linie lines, and then the line width is written; every other type
            // stores null for it.
            Boolean istNetto        = formatPositionsTyp  ==FormatPositionsTyp.Linie;
            Parameter[] pa =  { 
                new Parameter("QuellBelegID",     DB_Connection.NullsafeInt( this.quellBelegID ) ),

                new Parameter("BestellungID",    beleg.ID ),
                new Parameter("aText",           prtf),
                new Parameter("aBezeichnung",    this.bezeichnung),
                new Parameter("BelegPosition",   this.belegPosition),
                new Parameter("xDruckansicht",   this.artikelDruckAnsicht ),

                new Parameter("TextBausteinID",  DB_Connection.NullsafeInt( this.textBausteinID        ) ),
                new Parameter("aPositionsnummer",DB_Connection.NullsafeString( this.positionsnummer    ) ),
                new Parameter("eFormatLiniePositionsTyp",istNetto? this.formatLiniePositionsTyp : null     ),
                new Parameter("eFormatPositionsTyp",          this.formatPositionsTyp  ),
                new Parameter("eVertragsstatus",              this.vertragsStatus    )
            };
            // The insert returns the new key. Clearing isnew makes later Saves update that row and
            // allows Delete to act on it.
            if( this.isnew )
            {
                id=this.dbConn.InsertValues_ID("BestellungTextPositionen",pa );
                this.isnew = false;
                ((IDatensatzExt)this.beleg).SetModifiedExt();
            }
            else
            {
                // The extended modification is flagged only when the update changed at least one
                // row.
                if ( this.dbConn.UpdateValues("bestellungtextpositionen", "BestellungTextPositionenID="+this.ID.ToString(), pa)>0 )
                    ((IDatensatzExt)this.beleg).SetModifiedExt();
            }

        }
        public void SetPosition()
        {
            this.SetPosition(true);
        }
        /// <summary>
        /// Writes only the BelegPosition column. The extended modification is flagged only when a
        /// row changed and the caller asked for it; the parameterless overload passes true.
        /// </summary>
        public void SetPosition(bool BelegversionErhöhen )
        {
           if( dbConn.UpdateValues( "bestellungtextpositionen", "BestellungTextPositionenID="+this.ID.ToString(), new Parameter("BelegPosition", this.belegPosition) )>0
               && BelegversionErhöhen )
                ((IDatensatzExt)this.beleg).SetModifiedExt();
        }
        /// <summary>
        /// Reloads all stored fields from a row read by the caller, keeping the same id.
        /// </summary>
        public void Sync_mit_BelegController(IDataReaderEx RD)
        {
            this.Laden(RD);
        }


        /// <summary>
        /// Sets every text line of this document whose status is ungültig back to normal, not only
        /// this line. The statement runs in a transaction, and on any error the transaction is
        /// rolled back and the exception rethrown.
        /// </summary>
        public void Vertragsstatusaktualisieren()
        {
            try
            {
                this.dbConn.BeginTransaction();

                String q = "UPDATE bestellungtextpositionen SET "  
                        + $"eVertragsstatus={(int)Vertragsstatus.normal}"
                        + $" WHERE BestellungID={this.beleg.ID} AND eVertragsstatus={(int)Vertragsstatus.ungültig}";
                // The ids and enum values are placed into the SQL text as integers; no parameters
                // are used.
                this.dbConn.nonquery(q);


                this.dbConn.Commit();
            }
            catch( Exception )
            {
                this.dbConn.Rollback();
                throw;
            }
  

        }

    }
}
