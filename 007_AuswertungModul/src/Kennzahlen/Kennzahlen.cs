/*
 * Loads one Kennzahlen row by KZID together with its LEFT-joined kennzahlen_bilder row, holds its
 * descriptions and its German, English, Spanish and French texts, and builds a BilderListe holding
 * four language-specific image objects. The image properties find their image in
 * Bilderliste.Bildersammlung by runtime type rather than by position. Save writes the texts back,
 * marks the row as edited, saves the image list and commits, all in one transaction.
 */
using DatabaseLibrary;
using System;
using System.Data;
using System.Text;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
namespace AuswertungModul.Kennzahlen {
	public class Kennzahlen : DatabaseLibrary.Base.IDatensatz, DatabaseLibrary.IDatabaseRow {
		/// <summary>
		/// Save writes only bearbeitert into eBearbeitungsstatus.
		/// </summary>
		enum Status {
			unverändert,
			bearbeitert,
		}
		public DB_Connection dbConn;
		public User user;
		public static DataSet ds;
		public BilderListe Bilderliste;
		public bool isNew;
		public bool modified;
		public string Bezeichnung;
		public string KZBezeichnung;
		public string TextDeutsch;
		public string TextEnglisch;
		public string TextSpanisch;
		public string TextFranzösisch;
		private int kzID;
		/// <summary>
		/// Throws ApplicationException with a translated message when no row matches KZID, so a
		/// constructed instance always has its texts read and Bilderliste created.
		/// </summary>
		public Kennzahlen(User User, int KZID) {
			user = User;
			dbConn = user.Datenbankverbindung;
			kzID = KZID;
			int iMainBildID;
			// The LEFT JOIN still returns the key figure when it has no image row, with
			// KennzahlenBildID then null. Only the first row is read, so if several image rows
			// join, only the first one's columns are used.
			using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM Kennzahlen k LEFT JOIN kennzahlen_bilder kb ON kb.KZID = k.KZID  WHERE k.KZID = " + kzID.ToString())) {
				if (!reader.Read())
					throw new ApplicationException(Sprachtools.Translate("Der Datensatz \"{0}\" konnte nicht gefunden werden", kzID));

				// Descriptions and the German text are read with GetString, while the other
				// languages and the image ID use the null-tolerant readers.
				KZBezeichnung = reader.GetString("aDetailliert");
				Bezeichnung = reader.GetString("aBezeichnung");
				TextDeutsch = reader.GetString("aText");
				TextEnglisch = reader.GetNullsafeString("aTextENG");
				TextSpanisch = reader.GetNullsafeString("aTextSPA");
				TextFranzösisch = reader.GetNullsafeString("aTextFRE");
				iMainBildID = reader.GetNullsafeInt("KennzahlenBildID");
				Bilderliste = new BilderListe(kzID, iMainBildID, user);
				// Each image object is built from the same reader positioned on the current row,
				// so these constructions must stay inside the using block before the reader is
				// disposed.
				KennzahlenDeutschImage imageDataDeut = new KennzahlenDeutschImage(kzID, reader);
				Bilderliste.Bildersammlung.Add(imageDataDeut);
				KennzahlenEngliImage imageDataEngli = new KennzahlenEngliImage(kzID, reader);
				Bilderliste.Bildersammlung.Add(imageDataEngli);
				KennzahlenFranzImage imageDataFranz = new KennzahlenFranzImage(kzID, reader);
				Bilderliste.Bildersammlung.Add(imageDataFranz);
				KennzahlenSpanImage imageDataSpan = new KennzahlenSpanImage(kzID, reader);
				Bilderliste.Bildersammlung.Add(imageDataSpan);
			}
		}
		public byte[] ImageDataDeutsch {
			get {
				byte[] retByte = null;
				// Returns null when there is no list, the list is empty or it holds no
				// KennzahlenDeutschImage. Otherwise the first match is used.
				if (Bilderliste != null && Bilderliste.Bildersammlung.Count > 0) {
					foreach (ZephirImage image in Bilderliste.Bildersammlung) {
						if (image is KennzahlenDeutschImage) {
							retByte = image.ImageData;
							break;
						}
					}
				}
				return retByte;
			}
			set {
				// Unlike the getter, there is no null or count check. If no matching image exists,
				// the value is silently ignored.
				foreach (ZephirImage image in Bilderliste.Bildersammlung) {
					if (image is KennzahlenDeutschImage) {
						image.Bildsetzen(value);
						break;
					}
				}
			}
		}
		public byte[] ImageDataEngli {
			get {
				byte[] retByte = null;
				if (Bilderliste != null && Bilderliste.Bildersammlung.Count > 0) {
					foreach (ZephirImage image in Bilderliste.Bildersammlung) {
						if (image is KennzahlenEngliImage) {
							retByte = image.ImageData;
							break;
						}
					}
				}
				return retByte;
			}
			set {
				foreach (ZephirImage image in Bilderliste.Bildersammlung) {
					if (image is KennzahlenEngliImage) {
						image.Bildsetzen(value);
						break;
					}
				}
			}
		}
		public byte[] ImageDataFranz {
			get {
				byte[] retByte = null;
				if (Bilderliste != null && Bilderliste.Bildersammlung.Count > 0) {
					foreach (ZephirImage image in Bilderliste.Bildersammlung) {
						if (image is KennzahlenFranzImage) {
							retByte = image.ImageData;
							break;
						}
					}
				}
				return retByte;
			}
			set {
				foreach (ZephirImage image in Bilderliste.Bildersammlung) {
					if (image is KennzahlenFranzImage) {
						image.Bildsetzen(value);
						break;
					}
				}
			}
		}
		public byte[] ImageDataSpan {
			get {
				byte[] retByte = null;
				if (Bilderliste != null && Bilderliste.Bildersammlung.Count > 0) {
					foreach (ZephirImage image in Bilderliste.Bildersammlung) {
						if (image is KennzahlenSpanImage) {
							retByte = image.ImageData;
							break;
						}
					}
				}
				return retByte;
			}
			set {
				foreach (ZephirImage image in Bilderliste.Bildersammlung) {
					if (image is KennzahlenSpanImage) {
						image.Bildsetzen(value);
						break;
					}
				}
			}
		}
		public int ID {
			get {
				return kzID;
			}
		}
		public bool IsNew {
			get {
				return isNew;
			}
		}
		public bool Modified {
			get {
				return modified;
			}
			set {
				modified = value;
			}
		}
		public void Delete() {
		}
		public void Reject() {
		}
		public void Save() {
			try {
				dbConn.BeginTransaction();
				// The German text is stored as is, and the other three pass through
				// DB_Connection.NullsafeString. Every save sets the status to bearbeitert,
				// regardless of whether anything changed.
				dbConn.UpdateValues("Kennzahlen", "KZID=" + kzID.ToString(), new Parameter("eBearbeitungsstatus", Status.bearbeitert), new Parameter("aText", TextDeutsch), new Parameter("aTextENG", DB_Connection.NullsafeString(TextEnglisch)), new Parameter("aTextFRE", DB_Connection.NullsafeString(TextFranzösisch)), new Parameter("aTextSPA", DB_Connection.NullsafeString(TextSpanisch)));
				if (Bilderliste != null)
					Bilderliste.Save();
				modified = false;
				dbConn.Commit();
			} catch (Exception e) {
				// Rolls back through the current user's connection and rethrows to the caller.
				User.Current.Datenbankverbindung.Rollback();
				throw e;
			}
		}
		public void SetModified() {
			this.modified = true;
		}
	}
}
