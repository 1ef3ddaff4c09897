/*
 * Holds one dunning level of the mahnstufe table, looked up by its level number. The number-taking
 * constructor either loads that level or, if it is missing, creates every level from the highest
 * existing one up to it. Each new level is copied from the level below, and the object is left
 * holding the last one created. The multilingual dunning text is loaded lazily and saved before
 * the level row so that its ID can be written. Reject removes the row and texts of a level this
 * object created.
 */
using System;
using System.Text;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

namespace FiBuModul
{
	public class MahnStufe
	{
	    public const string defaultSprache = "Deutsch";

		private User user;
		private DB_Connection dbConn;
		private bool modified;
		private bool isnew;

		private int mahnStufeNr;
		private int mahnStufeID;
		private int mahnTextID;
		private int kulanztage;
		private string bezeichnung;
		private decimal gebühr;
		private decimal zinssatz;
		private bool maxMahnStufe;

		private MehrsprachenText mahnText = null;

		/// <summary>
		/// Sets only the user; no connection is taken and no row is read.
		/// </summary>
		public MahnStufe(User user)
		{
			this.user = user;
		}

		public MahnStufe(User user, int mahnStNr)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;

			MahnStufeNr = mahnStNr;

			using(DataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM mahnstufe WHERE Nummer=" + this.MahnStufeNr))
			{
				if(reader.Read())
				{
					this.kulanztage = reader.GetInt32("Kulanztage");
					this.maxMahnStufe = reader.GetBoolean("bMaxMahnStufe");
					this.mahnStufeID = reader.GetInt32("MahnStufeID");
					this.bezeichnung = reader.GetString("aBezeichnung");
					this.mahnTextID = reader.GetNullsafeInt("MahnTextID");
					this.zinssatz = reader.GetDecimal("fpZinssatz");
					this.gebühr = reader.GetDecimal("fpGebuehr");
					reader.Close();

					// Levels below ZinsenMahnStufe from the FiBu parameters always load with
					// interest rate 0, whatever is stored.
					if(mahnStNr<FiBuParameter.GetFibuParameter(user, false).ZinsenMahnStufe)
						this.zinssatz = 0;
					this.isnew = false;
				}
				else
				{
					reader.Close();

					// Example: with highest level 1 and number 3 requested, the loop makes two
					// passes. Pass one builds mnr 2 copied from level 1, and pass two builds mnr 3
					// copied from level 2, which the previous pass inserted. A start value of -1
					// makes the first pass build level 0 as a payment reminder with a fresh empty
					// text.
					int maxMahnSt = this.MaxVorhandeneMahnSt;
					FiBuParameter parameter = FiBuParameter.GetFibuParameter(user);
					
					for( ;maxMahnSt < this.MahnStufeNr; maxMahnSt++)
					{
						int mnr = maxMahnSt+1;
						this.bezeichnung = mnr>0?WindowsControlLibrary.Globalization.Sprachtools.Translate("{0}. Mahnung",mnr):WindowsControlLibrary.Globalization.Sprachtools.Translate("Zahlungserinnerung");
						if(mnr > 0)
						{
							// Reads the level just below recursively. That level exists because it
							// was either stored already or inserted by the previous pass.
							MahnStufe mstBisher = new MahnStufe(user, maxMahnSt);
							this.gebühr = mstBisher.Gebühr;
							this.kulanztage = mstBisher.Kulanztage;
							this.maxMahnStufe = mstBisher.MaxMahnStufe;
							this.mahnText = new MehrsprachenText(mstBisher.MahnText);
							// Interest comes from the parameters, not from the lower level, and
							// applies only from ZinsenMahnStufe upward.
							this.zinssatz = parameter.ZinsenMahnStufe<=mnr?parameter.Zinssatz:0;
						}
						else
						{
							this.mahnText = new MehrsprachenText();
						}

						// The text is saved before the insert so that its ID is known for
						// MahnTextID.
						this.MahnText.Save();
						mahnStufeID = dbConn.NextAvailableID("Mahnstufe","MahnStufeID");

						dbConn.InsertValues("mahnstufe",
						                    new Parameter("MahnStufeID", this.mahnStufeID),
						                    new Parameter("Nummer", mnr),
						                    new Parameter("fpGebuehr", this.Gebühr),
						                    new Parameter("fpZinssatz", this.Zinssatz),
						                    new Parameter("Kulanztage", this.Kulanztage),
						                    new Parameter("bMaxMahnStufe", this.MaxMahnStufe),
						                    new Parameter("aBezeichnung", this.Bezeichnung),
						                    new Parameter("MahnTextID", DB_Connection.NullsafeInt(this.mahnText.ID)));
					}
					// isnew marks only the last inserted level, whose ID this object keeps.
					this.isnew = true;
				}
			}
		}

		#region Properties
		public decimal Zinssatz
		{
			get { return this.zinssatz; }
			set { this.zinssatz = value; }
		}
		public decimal Gebühr
		{
			get { return this.gebühr; }
			set { this.gebühr = value; }
		}

		public int MahnStufeNr
		{
			get { return this.mahnStufeNr; }
			set { this.mahnStufeNr = value; }
		}

		public int MahnStufeID
		{
			get { return this.mahnStufeID; }
			set { this.mahnStufeID = value; }
		}

		public bool MaxMahnStufe
		{
			get { return this.maxMahnStufe; }
			set { this.maxMahnStufe = value; }
		}

		public int Kulanztage
		{
			get { return this.kulanztage; }
			set { this.kulanztage = value; }
		}

		public int MaxVorhandeneMahnSt
		{
			get 
			{
				// A null scalar gives -1, so level creation then starts at level 0.
				object tmp = this.dbConn.getScalar("SELECT MAX(Nummer) FROM mahnstufe");

				if(tmp != null)
					return Convert.ToInt32(tmp);
				else
					return -1;
			}
		}

		public string Bezeichnung
		{
			get { return this.bezeichnung; }
			set { this.bezeichnung = value; }
		}

		public MehrsprachenText MahnText
		{
			get 
			{
				// The text is loaded only when mahnTextID is valid. A level without one returns
				// null here unless the constructor created a text.
				if(mahnText == null && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(this.mahnTextID))
					mahnText = new MehrsprachenText(this.mahnTextID);

				return mahnText;
			}
		}


		public bool Modified
		{
			get { return this.modified; }
		}

		#endregion

		#region Datenbankgeraffel
		public void SetModified()
		{
			this.modified = true;
		}

		public void Save()
		{

			ParameterArray aparams = new ParameterArray(new Parameter("aBezeichnung", this.bezeichnung),
			                                            new Parameter("fpGebuehr", this.gebühr),
			                                            new Parameter("fpZinssatz", this.zinssatz),
			                                            new Parameter("Kulanztage", this.kulanztage),
			                                            new Parameter("bMaxMahnstufe", this.maxMahnStufe));
			// MahnTextID is written only when a text exists, and the text is saved first so that
			// its ID is current.
			if(this.MahnText != null)
			{
				this.MahnText.Save();
				aparams.Add( new Parameter("MahnTextID", DB_Connection.NullsafeInt(this.mahnText.ID)));
			}

			dbConn.UpdateValues("mahnstufe", "MahnStufeID=" + this.mahnStufeID, aparams.ToArray());

			isnew = false;
		}

		public void Delete()
		{

		}
		/// <summary>
		/// Deletes the level row by MahnStufeID and the text rows by the text's ID. Lower levels
		/// created in the same constructor run stay in the table.
		/// </summary>
		private void DeleteNew()
		{
			dbConn.nonquery("DELETE FROM mahnstufe WHERE MahnStufeID=" + this.MahnStufeID);
			dbConn.nonquery("DELETE FROM textzuordnung WHERE TextZuordnungID=" + this.MahnText.ID);
			dbConn.nonquery("DELETE FROM sprachtext WHERE TexteID=" + this.MahnText.ID);
		}

		public void Reject()
		{
			if(this.isnew)
				DeleteNew();
		}


		#endregion
	}
}
