/*
 * DistributionItem holds one row of the distributionlist table: sale and report dates, quantity,
 * price, subtotal, product identifiers and names, and links to a title and an album. Load fills
 * the fields from the row with a given ID. The plain Save inserts the row when the item is new,
 * taking the generated ID, and otherwise updates it by ID, inside a transaction on the shared
 * connection. The two-argument Save first finds or creates the linked album and title against
 * central in-memory lists, commits that, and then calls the plain Save. Equality compares content
 * fields only.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace EDIFACT.StreamDB
{
	public class DistributionItem : IDatensatz
	{
		private int						id;
		private ZephirDate				reportDate;
		private ZephirDate				salesDate;
		private int						quantity;
		private decimal					price;
		private decimal					subtotal;
		private string					isrc;
		private string					barcode;
		private string					cdbabysku;
		private string					albumName;
		private string					artistName;
		private string					trackName;
		private string					partnerName;
		private string					transactionType;
		private string					deliveryCountry;
		private ZephirDate				dateImportiert;
        private int                     titleid;
        private int                     albumid;

		/// <summary>
		/// True from construction until Save succeeds. Save reads it to choose between insert and
		/// update.
		/// </summary>
		private	bool					isnew;
		/// <summary>
		/// Set by SetModified and cleared by Save. This class never reads it except through the
		/// Modified property.
		/// </summary>
		private bool					modified;
        /// <summary>
        /// Shared with every title and album object this item creates, so their saves run on the
        /// same connection and its transactions.
        /// </summary>
        private	DB_Connection			streamdbcon;

		public DistributionItem(DB_Connection streamdbcon) 
		{
			isnew = true;
			id = 0;
			reportDate	= null;
			salesDate	= null;
			quantity	= 0;
			price		= 0;
			subtotal	= 0;
			isrc		= "";
			barcode		= "";
			cdbabysku	= "";
			albumName	= "";
			artistName	= "";
			trackName	= "";
			partnerName	= "";
			transactionType	 = "";
			deliveryCountry	 = "";
			dateImportiert	 = null;
            titleid          = 0;
            albumid          = 0;

            this.streamdbcon = streamdbcon;
		}

		#region Methoden

        public void SetModified()
        {
            modified = true;
        }

		public void Reject()
		{

		}

        public void Save()
		{
			if (streamdbcon == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Distribution: Keine gültige Datenbankverbindung übergeben."));
			}

			// The insert or update below runs inside this transaction; any exception rolls it back
			// in the catch.
			streamdbcon.BeginTransaction();
			
			try
			{
				// The import time is stamped only on the first insert, so a later update keeps the
				// original DateImportiert.
				if (IsNew)
				{
					DateImportiert= (ZephirDate) streamdbcon.GetDateTime();
				}
			
				Parameter[] Parameters = new Parameter[]
					{
						new Parameter("ReportDate", ReportDate),
						new Parameter("SalesDate", SalesDate),
						new Parameter("Quantity", Quantity),
						new Parameter("Price", Price),
						new Parameter("Subtotal", Subtotal),
						new Parameter("Isrc", Isrc),
						new Parameter("Barcode", Barcode),
						new Parameter("CDBabySku", Cdbabysku),
						new Parameter("AlbumName", AlbumName),
						new Parameter("ArtistName", ArtistName),
						new Parameter("TrackName", TrackName),
						new Parameter("PartnerName", PartnerName),
						new Parameter("TransactionType", TransactionType),
						new Parameter("DeliveryCountry", DeliveryCountry),
						new Parameter("DateImportiert", DateImportiert),
						new Parameter("TitleID", TitleID),
						new Parameter("AlbumID", AlbumID)
					};
				if (IsNew)
				{
					// The generated key is stored in ID, so the next Save on this object takes the
					// update branch for the same row.
					ID = streamdbcon.InsertValues_ID("distributionlist", Parameters);
				}
				else
				{
					// The update is filtered by the current ID; an ID that matches no row updates
					// nothing.
					streamdbcon.UpdateValues("distributionlist", "ID=" + ID.ToString(), Parameters);
				}
				isnew = false;
				modified = false;
				
				streamdbcon.Commit();
			}
			catch(Exception ex)
			{
				// Only the message of the original exception is carried into the translated
				// ApplicationException; its type and stack are not kept.
				streamdbcon.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Distribution: {0}", new object[]{ex.Message}));
			}
		}

		/// <summary>
		/// A null album list is rejected inside AlbumAnlegen, not here. Any failure is rethrown as
		/// an ApplicationException carrying only the message.
		/// </summary>
		public void Save(DistributionTitleList zentraleTitleList, DistributionAlbumList zentraleAlbumList)
		{
			if (zentraleTitleList == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Keine gültige zentrale Titelliste übergeben."));
			}
			streamdbcon.BeginTransaction();
			try
			{
				// An item with a barcode but no ISRC is linked to an album only, and only AlbumID
				// is set. Any other item gets a title built from its ISRC, track name and artist.
				if (string.IsNullOrEmpty(Isrc) && !string.IsNullOrEmpty(Barcode))
				//Das frei betitelte Buch wird nach Albumname, Albumartist im Album abgelegt.
				//Der Titelname bleibt im Distributionsartikel stehen.
				{
					DistributionAlbum neuesAlbum = AlbumAnlegen(zentraleAlbumList);
					AlbumID = neuesAlbum.ID;
				}
				else
				{
					DistributionTitle neuerTitle = new DistributionTitle(streamdbcon);
					neuerTitle.Isrc   = Isrc;
					neuerTitle.Title  = TrackName;
					neuerTitle.Artist = ArtistName;

					// In this branch the album is made sure to exist, but the returned album is
					// not assigned to AlbumID here.
					AlbumAnlegen(zentraleAlbumList);

					// ContainsValue compares with DistributionTitle's Equals and scans every
					// value, so an equal title already in the central list is not saved twice.
					if (!zentraleTitleList.Titles.ContainsValue(neuerTitle))
					{
						neuerTitle.Save();
						// Adding the saved title to the central list lets later items in the same
						// run find it instead of inserting it again.
						zentraleTitleList.Titles.Add(neuerTitle.ID, neuerTitle);
					}
					else
					{
						// The unsaved object is replaced by the stored title looked up by ISRC, so
						// TitleID receives the stored ID.
						neuerTitle = DistributionTitle.Load(neuerTitle.Isrc);
					}
					TitleID = neuerTitle.ID;
				}
				// The title and album writes are committed before the row itself is written. Save
				// then opens its own transaction for the distributionlist row.
				streamdbcon.Commit();
				Save();

			}
			catch(Exception ex)
			{
				streamdbcon.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}



		/// <summary>
		/// Builds an album from Barcode, AlbumName and ArtistName. If no equal album is in the
		/// central list, it saves the album and adds it under its new ID; otherwise it returns the
		/// stored album loaded by barcode. Dictionary.Add throws if that ID is already a key.
		/// </summary>
		public DistributionAlbum AlbumAnlegen(DistributionAlbumList zentraleAlbumList)
		{
			if (zentraleAlbumList == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Anlegen des Albums: Keine zentrale Albumliste übergeben übergeben."));
			}
			DistributionAlbum neuesAlbum = new DistributionAlbum(streamdbcon);
			neuesAlbum.Barcode		= Barcode;
			neuesAlbum.AlbumName	= AlbumName;
			neuesAlbum.Artist		= ArtistName;

			if (!zentraleAlbumList.Albums.ContainsValue(neuesAlbum))
			{
				neuesAlbum.Save();
				zentraleAlbumList.Albums.Add(neuesAlbum.ID, neuesAlbum);
			}
			else
			{
				neuesAlbum = DistributionAlbum.Load(neuesAlbum.Barcode);
			}
			return neuesAlbum;
		}

		/// <summary>
		/// If no row has this ID, Read returns false and every field keeps its previous value, with
		/// no exception raised.
		/// </summary>
		public void Load(int id)
		{
			if (streamdbcon == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Distribution: Keine gültige Datenbankverbindung übergeben."));
			}

			using(IDataReaderEx dr =  streamdbcon.getResultReaderEx("Select * from distributionlist where ID = " + id.ToString()))
			{
				if (dr.Read())
				{
					ID			 = dr.GetInt32	("ID");
					ReportDate	 = dr.GetZephirDate	("ReportDate");
					SalesDate	 = dr.GetZephirDate	("SalesDate");
					// Quantity is read as a decimal and cast to int, which drops any fraction (2.7
					// becomes 2). The cast throws OverflowException if the value is outside the
					// int range.
					Quantity	 = (int)dr.GetDecimal	("Quantity");
					Price		 = dr.GetDecimal	("Price");
					Subtotal	 = dr.GetDecimal	("Subtotal");
					Isrc		 = dr.GetString	("Isrc");
					Barcode		 = dr.GetString	("Barcode");
					Cdbabysku	 = dr.GetString	("CDBabySku");
					AlbumName	 = dr.GetString	("AlbumName");
					ArtistName	 = dr.GetString	("ArtistName");
					TrackName	 = dr.GetString	("TrackName");
					PartnerName	 = dr.GetString	("PartnerName");
					TransactionType	 = dr.GetString	("TransactionType");
					DeliveryCountry	 = dr.GetString	("DeliveryCountry");
					DateImportiert	 = dr.GetZephirDate	("DateImportiert");
					TitleID		 = dr.GetInt32  ("TitleID");
					AlbumID		 = dr.GetInt32  ("AlbumID");
				}
			}
		}


		/// <summary>
		/// Deletes by the current ID without checking IsNew or the connection, and leaves the isnew
		/// and modified flags unchanged.
		/// </summary>
		public void Delete()
		{
			streamdbcon.DeleteRow("distributionlist", "ID=" + ID.ToString());
		}
		#endregion
		#region Properties
		public int ID
		{
			get
			{
				return id;
			}
			set 
			{
				id = value;
			}
		}
		public ZephirDate ReportDate
		{
			get
			{
				return reportDate;
			}
			set 
			{
				reportDate = value;
			}
		}
		public ZephirDate SalesDate
		{
			get
			{
				return salesDate;
			}
			set 
			{
				salesDate = value;
			}
		}
		public int Quantity
		{
			get
			{
				return quantity;
			}
			set 
			{
				quantity = value;
			}
		}
		public decimal Price
		{
			get
			{
				return price;
			}
			set 
			{
				price = value;
			}
		}
		public decimal Subtotal
		{
			get
			{
				return subtotal;
			}
			set 
			{
				subtotal = value;
			}
		}
		public string Isrc
		{
			get
			{
				return isrc;
			}
			set 
			{
				isrc = value;
			}
		}
		public string Barcode
		{
			get
			{
				return barcode;
			}
			set 
			{
				barcode = value;
			}
		}
		public string Cdbabysku
		{
			get
			{
				return cdbabysku;
			}
			set 
			{
				cdbabysku = value;
			}
		}
		public string AlbumName
		{
			get
			{
				return albumName;
			}
			set 
			{
				albumName = value;
			}
		}
		public string ArtistName
		{
			get
			{
				return artistName;
			}
			set 
			{
				artistName = value;
			}
		}
		public string TrackName
		{
			get
			{
				return trackName;
			}
			set 
			{
				trackName = value;
			}
		}
		public string PartnerName
		{
			get
			{
				return partnerName;
			}
			set 
			{
				partnerName = value;
			}
		}
		public string TransactionType
		{
			get
			{
				return transactionType;
			}
			set 
			{
				transactionType = value;
			}
		}
		public string DeliveryCountry
		{
			get
			{
				return deliveryCountry;
			}
			set 
			{
				deliveryCountry = value;
			}
		}
		public ZephirDate DateImportiert
		{
			get
			{
				return dateImportiert;
			}
			set 
			{
				dateImportiert  = value;
			}
		}

        public int TitleID
        {
            get
            {
                return titleid;
            }
            set
            {
                titleid = value;
            }
        }

        public int AlbumID
        {
            get
            {
                return albumid;
            }
            set
            {
                albumid = value;
            }
        }

		/// <summary>
		/// Read-only; only Save changes it.
		/// </summary>
		public bool IsNew
		{
			get
			{
				return isnew;
			}
		}
		public bool Modified
		{
			get
			{
				return modified;
			}
		}

		#endregion


        /// <summary>
        /// Both operands are cast to object so the null checks compare references and do not call
        /// this operator again. A null right operand with a non-null left one gives false, because
        /// Equals rejects anything that is not a DistributionItem.
        /// </summary>
        public static bool operator == (DistributionItem di1, DistributionItem di2)
        {
            if ((object)di1 == null)
            {
                return (object)di2 == null;
            }

            return di1.Equals(di2);
        }


        public static bool operator != (DistributionItem di1, DistributionItem di2)
        {
            return !(di1 == di2);
        }


        /// <summary>
        /// Compares content only. ID, DateImportiert and the links TitleID/AlbumID are left out, so a re-imported row with the
        /// same values equals a stored one. The list's duplicate check relies on this.
        /// </summary>
        public override bool Equals(object Obj)
        {
            if (!(Obj is DistributionItem))
            {
                return false;
            }

            DistributionItem di = (DistributionItem)Obj;

			// String fields compare by ordinal value, so names that differ only in case, or an
			// empty string against null, make the items unequal.
			return ReportDate				== di.ReportDate && 
				   SalesDate				== di.SalesDate	&& 
				   Quantity					== di.Quantity && 
				   Price					== di.Price	&& 
				   Subtotal					== di.Subtotal	&& 
				   Isrc						== di.Isrc && 
				   Barcode					== di.Barcode	&& 
				   Cdbabysku				== di.Cdbabysku	&& 
				   AlbumName				== di.AlbumName && 
				   ArtistName				== di.ArtistName && 
				   TrackName				== di.TrackName && 
				   PartnerName				== di.PartnerName && 
				   TransactionType			== di.TransactionType && 
				   DeliveryCountry			== di.DeliveryCountry;
        }




	}
}
