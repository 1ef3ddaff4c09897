using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Strukturen;
using Betriebskalender.EinsatzPlanung;
using PPS.Betriebsmittel;
using PPS.Enumerations;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Technologien.Logging;

namespace PPS.Ressourcen.Pool
{
	/// <summary>
	/// Gemeinsame Basis von Maschinenpool und Lohnpool: ein Pool ist eine Ressource
	/// (ressourcenheader, TypID = Maschinenpool/Arbeitskraftpool) mit einer Zeile in
	/// poolressourcen; seine Mitglieder stehen in poolzuo (PoolID, RessourcenHeaderID).
	/// Beim Einplanen steht der Pool für eines seiner Mitglieder (GetBestFitMember).
	/// </summary>
	public abstract class PoolBase : AbstractDetaildatensatz, IRessourcenInterface, ILockableDatensatz, IExpandable
	{
		protected int poolID;
		protected int headerID;
		private PoolTyp poolTyp;
		private DB_Connection dbConn;
		private DataRowLocker rowLocker;
		private bool isnew;
		private bool modified;
		private bool zuordnMengeGeändert;
		private Planungsmethode planungMethode = Planungsmethode.schnellst;
		private PoolKostenBerechnung kostenBerechnungsmethode = PoolKostenBerechnung.Durchschnitt;
		private Color farbePlantafel = Color.Empty;
		private PPS.Planung.Kostenobjekt kosten;
		private HistoryLogHelper histLogHelper;

		#region Konstruktoren
		/// <summary>
		/// Neuanlage: legt Kopf und Poolzeile in einer Transaktion an (Nummer: die nächste freie
		/// Nummer der Pools dieses Typs) und geht in den Bearbeitungsmodus.
		/// </summary>
		protected PoolBase(User user, PoolTyp typ)
		{
			dbConn = user.Datenbankverbindung;
			poolTyp = typ;
			isnew = true;
			modified = true;
			try
			{
				dbConn.BeginTransaction();
				angelegtAm = dbConn.GetDateTime();
				typID = (int)StrukturTyp;
				object max = dbConn.getScalar("SELECT MAX(CAST(aNummer AS UNSIGNED)) FROM ressourcenheader WHERE TypID = ?",
					new Parameter("TypID", typID));
				nummer = (max == null || max is DBNull ? 1 : Convert.ToInt64(max) + 1).ToString();
				headerID = dbConn.InsertValues_ID("ressourcenheader",
					new Parameter("dateAngelegtAm", angelegtAm),
					new Parameter("aNummer", nummer),
					new Parameter("TypID", typID));
				poolID = dbConn.InsertValues_ID("poolressourcen",
					new Parameter("RessourcenHeaderID", headerID),
					new Parameter("eTyp", (int)poolTyp),
					new Parameter("eBerechnung", kostenBerechnungsmethode.ID),
					new Parameter("ePlanung", planungMethode.ID));
				dbConn.nonquery("UPDATE ressourcenheader SET RessourcenID = ? WHERE RessourcenHeaderID = ?",
					new Parameter("RessourcenID", poolID), new Parameter("RessourcenHeaderID", headerID));
				rowLocker = CreateDataRowLocker();
				QueryEditmode();
				dbConn.Commit();
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw new ApplicationException(e.Message);
			}
		}

		protected PoolBase(int id)
		{
			dbConn = User.Current.Datenbankverbindung;
			Load(id);
		}

		/// <summary>
		/// Lädt den Pool dieses Typs mit der Nummer.
		/// </summary>
		protected PoolBase(string nummer, PoolTyp typ)
		{
			dbConn = User.Current.Datenbankverbindung;
			object id = dbConn.getScalar("SELECT pr.PoolID FROM poolressourcen pr JOIN ressourcenheader rh ON rh.RessourcenHeaderID = pr.RessourcenHeaderID " +
				"WHERE rh.aNummer = ? AND pr.eTyp = ?", new Parameter("aNummer", nummer), new Parameter("eTyp", (int)typ));
			if (id == null || id is DBNull)
				throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Pool wurde nicht gefunden!"));
			Load(Convert.ToInt32(id));
		}
		#endregion

		#region Laden/Speichern/Löschen
		private void Load(int id)
		{
			using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT pr.*, rh.aNummer, rh.aBezeichnung, rh.aMatchCode, rh.dateAngelegtAm, " +
				"rh.dateLetzteAenderung, rh.eStatus AS HStatus FROM poolressourcen pr JOIN ressourcenheader rh ON rh.RessourcenHeaderID = pr.RessourcenHeaderID " +
				"WHERE pr.PoolID = ?", new Parameter("PoolID", id)))
			{
				if (!dr.Read())
					throw new ZephirRecordNotFoundException(Sprachtools.Translate("Der Pool wurde nicht gefunden!"));

				History.Enabled = false;
				poolID = id;
				headerID = dr.GetInt32("RessourcenHeaderID");
				poolTyp = (PoolTyp)dr.GetInt32("eTyp");
				typID = (int)StrukturTyp;
				nummer = dr.GetString("aNummer");
				bezeichnung = dr.GetString("aBezeichnung");
				matchCode = dr.GetString("aMatchCode");
				beschreibungRTF = dr.GetString("aBemerkung");
				angelegtAm = dr.GetDateTime("dateAngelegtAm");
				letzteÄnderung = dr.GetZephirDate("dateLetzteAenderung");
				untertypID = dr.GetInt32("eResUntertyp");
				untertyp = null;
				ressourcenStatus = RessourcenStatus.GetByID(dr.GetInt32("HStatus"));
				kostenBerechnungsmethode = PoolKostenBerechnung.GetByID(dr.GetInt32("eBerechnung")) ?? PoolKostenBerechnung.Durchschnitt;
				planungMethode = Planungsmethode.GetByID(dr.GetInt32("ePlanung")) ?? Planungsmethode.schnellst;
				int farbe = dr.GetInt32("FarbePlantafel");
				farbePlantafel = farbe == 0 ? Color.Empty : Color.FromArgb(farbe);
				History.Enabled = true;
			}
			isnew = false;
			modified = false;
			kosten = null;
			if (rowLocker == null)
				rowLocker = CreateDataRowLocker();
		}

		public virtual void Save()
		{
			try
			{
				dbConn.BeginTransaction();
				dbConn.nonquery("UPDATE poolressourcen SET aBemerkung = ?, eBerechnung = ?, ePlanung = ?, eResUntertyp = ?, FarbePlantafel = ? WHERE PoolID = ?",
					new Parameter("aBemerkung", BeschreibungRTF),
					new Parameter("eBerechnung", kostenBerechnungsmethode.ID),
					new Parameter("ePlanung", planungMethode.ID),
					new Parameter("eResUntertyp", untertypID),
					new Parameter("FarbePlantafel", farbePlantafel.IsEmpty ? 0 : farbePlantafel.ToArgb()),
					new Parameter("PoolID", poolID));
				if (ressourcenStatus == null)
					ressourcenStatus = RessourcenStatus.Frei;
				dbConn.nonquery("UPDATE ressourcenheader SET RessourcenID = ?, aNummer = ?, aBezeichnung = ?, aMatchCode = ?, eStatus = ?, dateLetzteAenderung = ? WHERE RessourcenHeaderID = ?",
					new Parameter("RessourcenID", poolID),
					new Parameter("aNummer", Nummer),
					new Parameter("aBezeichnung", Bezeichnung),
					new Parameter("aMatchCode", MatchCode),
					new Parameter("eStatus", ressourcenStatus.ID),
					new Parameter("dateLetzteAenderung", dbConn.GetDateTime()),
					new Parameter("RessourcenHeaderID", headerID));
				rowLocker.Modify();
				dbConn.Commit();

				History.Save();
				isnew = false;
				modified = false;
				kosten = null;
			}
			catch (ZephirDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Die Poolnummer ist bereits vergeben!\nBitte wählen Sie eine andere aus!"));
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw new ApplicationException(e.Message);
			}
		}

		/// <summary>
		/// Löscht Mitgliederzuordnungen, Poolzeile und Kopf (braucht den Bearbeitungsmodus).
		/// </summary>
		public virtual void Delete()
		{
			QueryEditmode();
			try
			{
				dbConn.BeginTransaction();
				dbConn.nonquery("DELETE FROM poolzuo WHERE PoolID = ?", new Parameter("PoolID", poolID));
				dbConn.nonquery("DELETE FROM poolressourcen WHERE PoolID = ?", new Parameter("PoolID", poolID));
				dbConn.nonquery("DELETE FROM ressourcenheader WHERE RessourcenHeaderID = ?", new Parameter("RessourcenHeaderID", headerID));
				dbConn.Commit();
				History.Delete();
				isnew = false;
				modified = false;
			}
			catch (ZephirConstraintException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Der Pool kann nicht gelöscht werden, da er noch verwendet wird!"));
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw new ApplicationException(e.Message);
			}
		}

		/// <summary>
		/// Verwirft die Änderungen; ein neuer Pool (schon mit Zeilen aus dem Konstruktor) wird gelöscht.
		/// </summary>
		public void Reject()
		{
			if (isnew)
				Delete();
			else
			{
				LeaveEditmode();
				Load(poolID);
			}
			History.Reject();
		}

		/// <summary>
		/// Schreibt die Zuordnung eines Mitglieds (poolzuo).
		/// </summary>
		protected void SavePoolMemberZuordnung(IRessourcenInterface iri)
		{
			dbConn.InsertValues("poolzuo", new Parameter("PoolID", poolID), new Parameter("RessourcenHeaderID", iri.RessourcenHeaderID));
			kosten = null;
		}

		protected void RemovePoolMemberZuordnung(IRessourcenInterface iri)
		{
			dbConn.nonquery("DELETE FROM poolzuo WHERE PoolID = ? AND RessourcenHeaderID = ?",
				new Parameter("PoolID", poolID), new Parameter("RessourcenHeaderID", iri.RessourcenHeaderID));
			kosten = null;
		}

		/// <summary>
		/// Die Werkbereiche der Mitglieder (jeder einmal).
		/// </summary>
		public List<int> LoadWerkbereichIDs()
		{
			List<int> ids = new List<int>();
			using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT DISTINCT rh.WerkbereichID FROM poolzuo pz JOIN ressourcenheader rh " +
				"ON rh.RessourcenHeaderID = pz.RessourcenHeaderID WHERE pz.PoolID = ?", new Parameter("PoolID", poolID)))
			{
				while (dr.Read())
					ids.Add(dr.GetInt32("WerkbereichID"));
			}
			return ids;
		}
		#endregion

		#region Mitglieder
		/// <summary>
		/// Die Mitglieder (Maschinen bzw. Arbeitskräfte), aus poolzuo geladen.
		/// </summary>
		public abstract ArrayList MemberList { get; }

		public abstract void PoolMemberHinzufügen(IRessourcenInterface iri);

		public abstract void PoolMemberEntfernen(IRessourcenInterface iri);

		/// <summary>
		/// Nimmt Mitglieder aus der Liste (nur im Speicher), die schon anders belegt sind.
		/// </summary>
		public virtual void KickKollisionen(ArrayList elrOrResList)
		{
		}

		/// <summary>
		/// Nimmt Mitglieder aus der Liste (nur im Speicher), die am Zeitpunkt nicht mehr dabei sind.
		/// </summary>
		public virtual void KickEntlassene(DateTime zeitpunkt)
		{
		}

		public abstract ArrayList ReferenzierteObjekteLaden();

		public abstract ArrayList ReferenziertePositionen { get; }

		public int AnzahlMember
		{
			get { return MemberList.Count; }
		}

		/// <summary>
		/// Wurde die Menge der Mitglieder geändert (seit dem Anzeigen)?
		/// </summary>
		public bool ZuordnMengeGeändert
		{
			get { return zuordnMengeGeändert; }
			set { zuordnMengeGeändert = value; }
		}

		/// <summary>
		/// Das Mitglied, das der Pool beim Einplanen stellt: nach der Planungsmethode das billigste
		/// (Fixkosten + Satz × Minuten) oder das, mit dem ab dem Datum am frühesten begonnen werden
		/// kann. Gesperrte und Mitglieder in Wartung/Reparatur zählen nicht; null, wenn keines bleibt.
		/// </summary>
		public IRessourcenInterface GetBestFitMember(DateTime datum, int minuten, bool vorwärts)
		{
			IRessourcenInterface beste = null;
			decimal besteKosten = 0;
			DateTime besterStart = DateTime.MaxValue;
			foreach (IRessourcenInterface member in MemberList)
			{
				if (member.StatusRessource == RessourcenStatus.Gesperrt || member.StatusRessource == RessourcenStatus.Wartung
					|| member.StatusRessource == RessourcenStatus.Reparatur)
					continue;
				if (planungMethode == Planungsmethode.billigst)
				{
					PPS.Planung.Kostenobjekt k = member.Kostenobjekt;
					decimal kostenMember = k.KostenFix + (member.IsHumanRessource ? k.KostenTPLohn : k.KostenTPMasch) * minuten;
					if (beste == null || kostenMember < besteKosten)
					{
						beste = member;
						besteKosten = kostenMember;
					}
				}
				else
				{
					DateTime start = new RessourcenChecker(datum, member).StartBestimmen(minuten);
					if (beste == null || start < besterStart)
					{
						beste = member;
						besterStart = start;
					}
				}
			}
			return beste;
		}
		#endregion

		#region Kosten
		/// <summary>
		/// Die Kosten des Pools nach der Berechnungsmethode: der Durchschnitt der Mitglieder oder
		/// die Kosten des teuersten bzw. günstigsten Mitglieds.
		/// </summary>
		public override PPS.Planung.Kostenobjekt Kostenobjekt
		{
			get
			{
				if (kosten == null || modified)
				{
					if (kostenBerechnungsmethode == PoolKostenBerechnung.Höchste)
						kosten = KostenintensivsteRess != null ? KostenintensivsteRess.Kostenobjekt : new PPS.Planung.Kostenobjekt();
					else if (kostenBerechnungsmethode == PoolKostenBerechnung.Niedrigste)
						kosten = GünstigsteRessource != null ? GünstigsteRessource.Kostenobjekt : new PPS.Planung.Kostenobjekt();
					else
						kosten = DurchschnittlicheKosten;
				}
				return kosten;
			}
			set { kosten = value; }
		}

		/// <summary>
		/// Der Durchschnitt der Kosten aller Mitglieder (ohne Mitglieder: alles 0).
		/// </summary>
		public PPS.Planung.Kostenobjekt DurchschnittlicheKosten
		{
			get
			{
				PPS.Planung.Kostenobjekt k = new PPS.Planung.Kostenobjekt();
				ArrayList members = MemberList;
				if (members.Count == 0)
					return k;
				foreach (IRessourcenInterface member in members)
				{
					k.KostenFix += member.Kostenobjekt.KostenFix;
					k.KostenTS += member.Kostenobjekt.KostenTS;
					k.KostenTPLohn += member.Kostenobjekt.KostenTPLohn;
					k.KostenTPMasch += member.Kostenobjekt.KostenTPMasch;
				}
				k.KostenFix /= members.Count;
				k.KostenTS /= members.Count;
				k.KostenTPLohn /= members.Count;
				k.KostenTPMasch /= members.Count;
				return k;
			}
		}

		/// <summary>
		/// Das Mitglied mit dem niedrigsten Stundensatz (Lohn bzw. Maschine); null ohne Mitglieder.
		/// </summary>
		public IRessourcenInterface GünstigsteRessource
		{
			get { return RessourceNachSatz(false); }
		}

		/// <summary>
		/// Das Mitglied mit dem höchsten Stundensatz (Lohn bzw. Maschine); null ohne Mitglieder.
		/// </summary>
		public IRessourcenInterface KostenintensivsteRess
		{
			get { return RessourceNachSatz(true); }
		}

		private IRessourcenInterface RessourceNachSatz(bool höchster)
		{
			IRessourcenInterface gefunden = null;
			decimal gefundenerSatz = 0;
			foreach (IRessourcenInterface member in MemberList)
			{
				decimal satz = member.IsHumanRessource ? member.Kostenobjekt.KostenTPLohn : member.Kostenobjekt.KostenTPMasch;
				if (gefunden == null || (höchster ? satz > gefundenerSatz : satz < gefundenerSatz))
				{
					gefunden = member;
					gefundenerSatz = satz;
				}
			}
			return gefunden;
		}

		/// <summary>
		/// Liest die Kosten der Mitglieder neu aus ihren Stammdaten.
		/// </summary>
		public virtual PPS.Planung.Kostenobjekt GetNeueKostenAusStamm()
		{
			foreach (IRessourcenInterface member in MemberList)
				member.GetNeueKostenAusStamm();
			kosten = null;
			return Kostenobjekt;
		}
		#endregion

		#region Eigenschaften
		public PoolTyp PoolTyp
		{
			get { return poolTyp; }
		}

		public Planungsmethode PlanungMethode
		{
			get { return planungMethode; }
			set
			{
				if (value != planungMethode)
					History.AddEntry(new HistoryCheckEntry(planungMethode.Bezeichnung, value.Bezeichnung, "Planungsmethode"));
				planungMethode = value;
			}
		}

		public PoolKostenBerechnung KostenBerechnungsmethode
		{
			get { return kostenBerechnungsmethode; }
			set
			{
				if (value != kostenBerechnungsmethode)
					History.AddEntry(new HistoryCheckEntry(kostenBerechnungsmethode.Bezeichnung, value.Bezeichnung, "Kostenberechnung"));
				kostenBerechnungsmethode = value;
				kosten = null;
			}
		}

		/// <summary>
		/// Farbe des Pools auf der Plantafel (Color.Empty: keine).
		/// </summary>
		public Color FarbePlantafel
		{
			get { return farbePlantafel; }
			set { farbePlantafel = value; }
		}

		public bool IsHumanRessource
		{
			get { return poolTyp == PoolTyp.LohnPool; }
		}

		public StrukturTyp StrukturTyp
		{
			get { return poolTyp == PoolTyp.LohnPool ? StrukturTyp.Arbeitskraftpool : StrukturTyp.Maschinenpool; }
		}

		public int RessourcenHeaderID
		{
			get { return headerID; }
		}

		public PPS.Organisationseinheiten.Werkbereich Werkbereich
		{
			get { throw new NotImplementedException(Sprachtools.Translate("Pools können keinem Werkbereich zugeordnet werden!")); }
			set { throw new NotImplementedException(Sprachtools.Translate("Pools können keinem Werkbereich zugeordnet werden!")); }
		}

		/// <summary>
		/// Ein Pool hat kein eigenes Schichtmodell und keine eigenen Abwesenheiten: das gilt für
		/// seine Mitglieder.
		/// </summary>
		public int SchichtModellSetID
		{
			get { return 0; }
		}

		List<AbwesenheitObj> IRessourcenInterface.AbwesenheitListe
		{
			get { return new List<AbwesenheitObj>(); }
		}

		public override string Nummer
		{
			get { return base.Nummer; }
			set
			{
				if (value != base.Nummer)
					History.AendereNummer(base.Nummer, value);
				base.Nummer = value;
			}
		}

		public override string Bezeichnung
		{
			get { return base.Bezeichnung; }
			set
			{
				History.AddEntry(new HistoryCheckEntry(base.Bezeichnung, value, Konstanten.Konstanten.BEZ_PROPNAME));
				base.Bezeichnung = value;
			}
		}

		public override string MatchCode
		{
			get { return base.MatchCode; }
			set
			{
				History.AddEntry(new HistoryCheckEntry(base.MatchCode, value, Konstanten.Konstanten.MATCHCODE_PROPNAME));
				base.MatchCode = value;
			}
		}

		public override string BeschreibungRTF
		{
			get { return base.BeschreibungRTF; }
			set
			{
				History.AddEntry(new HistoryCheckEntry(base.BeschreibungRTF, value, Konstanten.Konstanten.BEMERK_PROPNAME));
				base.BeschreibungRTF = value;
			}
		}

		public override RessourcenStatus StatusRessource
		{
			get { return base.StatusRessource; }
			set
			{
				if (base.StatusRessource == null)
					History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, Konstanten.Konstanten.STATUS_PROPNAME), false);
				else
					History.AddEntry(new HistoryCheckEntry(base.StatusRessource.Bezeichnung, value.Bezeichnung, Konstanten.Konstanten.STATUS_PROPNAME));
				base.StatusRessource = value;
			}
		}

		public HistoryLogHelper History
		{
			get
			{
				if (histLogHelper == null)
					histLogHelper = new HistoryLogHelper(this, poolTyp == PoolTyp.LohnPool ? HistoryTables.ArbeitskraftPool : HistoryTables.MaschinenPool);
				return histLogHelper;
			}
		}
		#endregion

		#region IDatensatz
		public int ID
		{
			get { return poolID; }
		}

		public bool IsNew
		{
			get { return isnew; }
		}

		public bool Modified
		{
			get { return modified; }
		}

		public void SetModified()
		{
			modified = true;
		}
		#endregion

		#region Sperren
		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(User.Current, "ressourcenheader", "RessourcenHeaderID", headerID);
		}

		public bool QueryEditmode()
		{
			try
			{
				if (rowLocker.QueryEditmode())
				{
					if (!isnew)
						Load(poolID);
					return true;
				}
				return false;
			}
			catch (EditmodeFailedException e)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Pool kann nicht bearbeitet werden, da er bereits von {0} bearbeitet wird", e.User.VollName));
			}
		}

		public void LeaveEditmode()
		{
			rowLocker.LeaveEditmode();
		}

		public bool Editiermodus
		{
			get { return rowLocker.Editiermodus; }
		}
		#endregion
	}
}
