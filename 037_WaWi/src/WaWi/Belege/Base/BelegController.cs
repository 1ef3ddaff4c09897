using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using DatabaseLibrary;
using FiBuModul.Sachkonto;
using WaWi.Belege.Einkauf;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Verkauf;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.Base
{
	/// <summary>
	/// Base for the controllers that hold loaded documents; every instance gets a unique number and
	/// is registered in a static weak-reference table for CleanUp.
	/// </summary>
	public abstract class BelegController : IDisposable
	{
		/// <summary>
		/// Rückgabewert von Add_or_Replace_Beleg, wenn der Beleg neu hinzugefügt wurde
		/// </summary>
		private const int BelegHinzugefügt = 2;

		private Dictionary<int, SachKonto> sachkonten = new Dictionary<int, SachKonto>();
		protected WeakReference parentWR = new WeakReference(null);

		//---------------------------------------------------------------------------

		private readonly ZSortedList<int> gesperrteBelegIDs = new ZSortedList<int>();
		
		private readonly ZSortedList<int> versionLockList = new ZSortedList<int>();
		/// <summary>
		/// Per document ID, the highest token number set so far.
		/// </summary>
		private readonly ZDictionary<int, int> tok_tok = new ZDictionary<int, int>();

		/// <summary>
		/// wenn diese property auf true gesetzt wird, kann dieser BelegController im Einkauf / Verkauf-Modus umgeschaltet werden
		/// </summary>
		public bool AllowEditModeTransfer;

		public bool BelegImÜberführungsModus;
		public bool ÜberführungsModus;
		protected bool disposed;
		public bool DisposeSperre = false;

		/// <summary>
		/// enthält den Namen des Verwendungszweckes d. Instanz
		/// </summary>
		public readonly string Name = string.Empty;

		protected DB_Connection dbConn;
		public readonly int Nummer;

		bool versionLock = false;

		protected BelegController(bool AllowEditModeTransfer, string Name, bool Temporary)
		{
			lock (locker)
			{
				// The counter is static and shared by all threads, so the increment is taken under
				// the lock.
				Nummer = ++counter;
			}

			this.Name = string.IsNullOrEmpty(Name)
				? GenName()
				: Name;

			dbConn = User.Current.Datenbankverbindung;

			this.AllowEditModeTransfer = AllowEditModeTransfer;

			lock (locker)
			{
				if (Temporary)
				{
					this.Name = this.Name + " [TMP #" + Nummer + "]";
					// Temporary controllers go into a separate table so Remove can take them out of
					// the matching one.
					dictTempBelegController.Add(this.Nummer, new WeakReference(this, false));
				}
				else
				{
					dictBelegController.Add(this.Nummer, new WeakReference(this, false));
				}
			}

			Trace.WriteLine("ctor " + TRACE_Kennung(), "><<°>");
		}//-----end of constructor BelegController

		public abstract BelegBase this[int Index] { get; }

		public abstract bool IsTemporary { get; }

		public abstract int Count { get; }

		public abstract int Add_or_Replace_Beleg(BelegBase Beleg, bool IgnoriereAlteBelege);

		public abstract void Clear();

		public abstract bool ContainsBeleg(int BelegID);

		public abstract void Dispose();

		public abstract bool Entferne_Belege(int AusnahmeBelegID);

		protected abstract FolgeArtikelPosition FindeFolgebelegArtikelPosition(int ID);

		public abstract BelegBase Lade_Beleg(int BelegID);

		public abstract void LeaveEditmode(Token Token);

		public abstract void LeaveTempEditmode();

		public abstract bool Remove_Beleg(BelegBase beleg, bool Notify);

		public abstract void RemoveToken(Token Token);

		public abstract void SaveModified();

		public abstract void SYNC();

		public abstract void SYNC_after_Rollback(bool NurBelegeImEditiermodus);

		public abstract BelegBase TransferBeleg(BelegController ZielBelegController, int BelegID, bool IgnoriereAlteBelege, bool TransferiereAuchHauptbelege);

		public abstract void TransferAlleBelege(BelegController ZielBelegController, bool OhneGesperrteBelege, bool IgnoriereAlteBelege, bool InklHauptbelege, Token ReferenzToken);

		/// <summary>
		/// gibt die IDs gesperrter Belege zurück
		/// </summary>
		public ReadOnlyCollection<int> GesperrteHauptBelegeIDs_List
		{
			get
			{
				return gesperrteBelegIDs.AsReadOnly();
			}
		}

		public BelegController Parent
		{
			get
			{
				if (!parentWR.IsAlive)
				{
					return null;
				}
				return parentWR.Target as BelegController;
			}
			set
			{
				// Setting itself as its own parent, or the same parent again, is ignored.
				if ((!Equals(value)) && !object.Equals(Parent, value))
				{
					// this can never be null here, so trace_me always holds the identifier.
					var trace_me = this == null ? "[NULL]" : this.TRACE_Kennung();
					var trace_value = value == null ? "[NULL]" : value.TRACE_Kennung();
					Trace.WriteLine("SET PARENT " + trace_me + " für " + trace_value, "><<°>");
					// Only a weak reference is kept, so the parent can be collected and Parent
					// then returns null.
					parentWR.Target = value;
				}
			}
		}

		/// <summary>
		/// flag, die anzeigt, ob Dispose bereits aufgerufen wurde
		/// </summary>
		public bool IsDisposed
		{
			get
			{
				return this.disposed;
			}
		}

		/// <summary>
		/// VersionLock ist ein Flag, man setzt es "auf der anderen Seite" (bspw. in der Warenbestandsliste)
		/// auf true.
		/// das hat die Folge, dass mehrfach angeforderte Belege aus dem BelegController in der gleichen Version
		/// zurückgegeben werden
		/// (auf der anderen Seite setzt es es normalerweise auch wieder auf false)
		/// </summary>
		public bool VersionLock
		{
			get
			{
				return this.versionLock;
			}
			set
			{
				// wird es auf false gesetzt, alle versionlock-Belege resetten
				if (!value)
				{
					versionLockList.Clear();
				}

				versionLock = value;
			}
		}


		/// <param name="BelegID"></param>
		/// <returns></returns>
		public bool AddGesperrtenBeleg(int BelegID)
		{
			return gesperrteBelegIDs.Add(BelegID);
		}

		public void AlleGesperrtenBelegFreigeben()
		{
			AlleGesperrtenBelegFreigeben(0);
		}

		/// <param name="AusnahmeBelegID"></param>
		public void AlleGesperrtenBelegFreigeben(int AusnahmeBelegID)
		{
			// Iterates over a copy, because the sorted list is changed inside the loop.
			Queue<int> idQueue = new Queue<int>(gesperrteBelegIDs);
			while (idQueue.Count > 0)
			{
				int belegID = idQueue.Dequeue();
				// An ID of 0 as the exception releases everything.
				if (belegID != AusnahmeBelegID)
				{
					if (ContainsBeleg(belegID))
					{
						BelegBase beleg = Lade_Beleg(belegID);
						// Temporary edit mode is only reset; a real edit mode is left without
						// saving.
						if (beleg.TempEditiermodus)
						{
							beleg.ResetTempEditiermodus();
						}
						else if (beleg.Editiermodus)
						{
							beleg.LeaveEditmode(false, false, beleg.RowLockerToken, beleg);
						}
					}
					// The ID is removed even if the document is not in this controller.
					gesperrteBelegIDs.Remove(belegID);
				}
			}
		}//-----end of method AlleGesperrtenBelegFreigeben


		/// <summary>
		/// With VersionLock set, only the first call for a document compares versions; later calls
		/// report unchanged until VersionLock is set back to false.
		/// </summary>
		protected bool BelegVersionChanged(int BelegID, int Version)
		{	
			// volle Rückgabe, wenn versionLock==false ist (das ist in aller Regel so)
			if (versionLock && versionLockList.ContainsKey(BelegID))
			{
				return false;
			}

			if (versionLock)
			{
				versionLockList.Add(BelegID); //  beim nächsten mal Fertig melden!
			}

			object filter = dbConn.getScalar(string.Format("SELECT (VersionHash{0} FROM einkaufbeleg WHERE BelegID={1}", DataRowLocker.Term1, BelegID), false);
			// Any difference from the stored hash counts as a change.
			return !(Version == Convert.ToInt32(filter));
		}//-----end of method BelegVersionChanged


		/// <summary>
		/// Erzeugung von Belegen; das ist - 2020-12-19 - der zentrale Ort für Belegerzeugungen!
		/// </summary>
		/// <param name="Belegtyp"></param>
		/// <param name="Token"></param>
		/// <param name="Typschlüssel"></param>
		/// <returns></returns>
		public BelegBase Erzeuge_Beleg(BelegTyp Belegtyp, Token Token, TypSchlüssel Typschlüssel = default(TypSchlüssel))
		{
			BelegBase beleg = null;

			if (BelegTypen.IsEinkaufbeleg(Belegtyp))
			{
				beleg = new EinkaufsBeleg(Belegtyp, this);
			}
			else if (BelegTypen.IsVerkaufbeleg(Belegtyp))
			{
				beleg = new VerkaufsBeleg(Belegtyp, this, Token, Typschlüssel);
			}

			// Thrown for types that are neither purchase nor sales documents.
			if (beleg == null)
			{
				throw new ApplicationException(Sprachtools.Translate("Unbekannter Belegtyp"));
			}

			return beleg;
		}//-----end of method Erzeuge_Beleg

		/// <summary>
		/// Feststellen, ob ein Beleg gesperrt ist
		/// </summary>
		/// <param name="BelegID"></param>
		/// <returns></returns>
		public bool HatGesperrtenBeleg(int BelegID)
		{
			return HatGesperrtenBeleg(BelegID, true);
		}

		/// <summary>
		/// Looks at most one level up: the parent is queried with AuchParentNutzen false.
		/// </summary>
		public  bool HatGesperrtenBeleg(int BelegID, bool AuchParentNutzen)
		{
			if (gesperrteBelegIDs.ContainsKey(BelegID))
			{
				return true;
			}
			else if (this.Parent != null && AuchParentNutzen)
			{
				return this.Parent.HatGesperrtenBeleg(BelegID, false);
			}
			return false;
		}

		/// <summary>
		/// Lädt eine Folgebeleg-ArtikelPosition anhand ihrer ID; ist sie nicht bereits geladen,
		/// wird der zugehörige Beleg nachgeladen.
		/// </summary>
		public FolgeArtikelPosition Lade_FolgebelegArtikelPosition(int BelegPositionID)
		{
			// Normalfall erste Überprüfung
			var folgeposition = FindeFolgebelegArtikelPosition(BelegPositionID);
			if (folgeposition != null)
			{
				return folgeposition;
			}

			object obj = dbConn.getScalar("SELECT BelegID FROM einkaufartikelpositionen " +
				"WHERE EinkaufArtikelPositionenID=" + BelegPositionID);

			if (obj != null)
			{
				// Lade_Beleg receives the document ID read from the line item, which keeps the
				// item and its document consistent.
				return Lade_FolgebelegArtikelPosition(Lade_Beleg(Convert.ToInt32(obj)), BelegPositionID);
			}

			return null;
		}

		/// <summary>
		/// ein Folgebeleg enthält ausschließlich FolgeArtikelPositionen; diese Methode liefert die
		/// FolgeArtikelPosition mit der angegebenen ID aus dem Beleg mit der angegebenen BelegID
		/// </summary>
		/// <param name="BelegID">die ID des Beleges</param>
		/// <param name="BelegPositionID">die ID der ArtikelPosition</param>
		/// <returns>die FolgeArtikelPosition oder null</returns>
		public FolgeArtikelPosition Lade_FolgebelegArtikelPosition(int BelegID, int BelegPositionID)
		{
			var beleg = Lade_Beleg(BelegID);
			if (beleg != null)
			{
				return Lade_FolgebelegArtikelPosition(beleg, BelegPositionID);
			}
			return null;
		}

		/// <summary>
		/// wird Parameter "Beleg" = null übergeben oder Beleg ist ein Hauptbeleg, wird FolgeArtikelPosition nicht gefunden und es wird null zurück gegeben
		/// </summary>
		public FolgeArtikelPosition Lade_FolgebelegArtikelPosition(IBeleg Beleg, int BelegPositionID)
		{
			// Main documents hold no follow-up line items, so searching them is skipped.
			if (Beleg == null || BelegTypen.IsHauptbeleg(Beleg.BelegTyp))
			{
				return null;
			}

			// The second argument false selects the follow-up lookup; the main-document variant
			// passes true.
			object obj = Beleg.ArtikelPositionen.GetByID(BelegPositionID, false);
			return obj == null ? null : obj as FolgeArtikelPosition;
		}


		/// <summary>
		/// Lädt eine Hauptbeleg-ArtikelPosition anhand ihrer ID; der zugehörige Beleg wird
		/// über den BelegController geladen
		/// </summary>
		public BasisArtikelPosition Lade_HauptbelegArtikelPosition(int BelegPositionID)
		{
			object obj = dbConn.getScalar("SELECT BestellungID FROM bestellungartikelpositionen " +
				"WHERE BestellungArtikelPositionenID=" + BelegPositionID);

			if (obj != null)
			{
				var beleg = Lade_Beleg(Convert.ToInt32(obj));
				return Lade_HauptbelegArtikelPosition(beleg, BelegPositionID);
			}

			return null;
		}

		/// <summary>
		/// Liefert eine Instanz der ArtikelPosition bei zweiteiligen Belegen (Hauptbeleg/Folgebeleg).
		/// </summary>
		/// <param name="BelegID"></param>
		/// <param name="BelegPositionID"></param>
		/// <returns></returns>
		public BasisArtikelPosition Lade_HauptbelegArtikelPosition(int BelegID, int BelegPositionID)
		{
			BelegBase beleg = Lade_Beleg(BelegID);
			if (!Object.ReferenceEquals(beleg, null))
			{
				return Lade_HauptbelegArtikelPosition(beleg, BelegPositionID);
			}

			return null;
		}

		/// <summary>
		/// Liefert eine Instanz der ArtikelPosition bei zweiteiligen Belegen (Hauptbeleg/Folgebeleg).
		/// </summary>
		/// <param name="Beleg">eine Instanz des Beleges</param>
		/// <param name="BelegPositionID">die ID der ArtikelPosition</param>
		/// <returns></returns>
		public BasisArtikelPosition Lade_HauptbelegArtikelPosition(IBeleg Beleg, int BelegPositionID)
		{
			if (Beleg == null)
			{
				return null;
			}


			object obj = Beleg.ArtikelPositionen.GetByID(BelegPositionID, true);
			return obj == null ? null : obj as BasisArtikelPosition;
		}

		/// <summary>
		/// Unregisters this instance from the static table it was added to in the constructor;
		/// DisposeSperre is reset first.
		/// </summary>
		protected void Remove()
		{
			lock (locker)
			{
				DisposeSperre = false;
				if (IsTemporary)
				{
					if (dictTempBelegController.Remove(Nummer))
					{
						Trace.WriteLine("REMOVE BC (WEAK) " + TRACE_Kennung(), "><<°>");
					}
				}
				else
				{
					if (dictBelegController.Remove(Nummer))
					{
						Trace.WriteLine("REMOVE BC (STRONG) " + TRACE_Kennung(), "><<°>");
					}
				}
			}
		}//------------------------------------------end of method Remove

		/// <param name="BelegID"></param>
		/// <returns></returns>
		public bool RemoveGesperrtenBeleg(int BelegID)
		{
			return gesperrteBelegIDs.Remove(BelegID);
		}

		/// <summary>
		/// Lädt eine Instanz des Sachkontos
		/// </summary>
		/// <param name="ID"></param>
		/// <returns></returns>
		public SachKonto SachkontoLaden(int ID)
		{
			SachKonto sk;
			if (!sachkonten.TryGetValue(ID, out sk))
			{
				sk = new SachKonto(ID);
				sachkonten.Add(ID, sk);
			}
			return sk;
		}

		/// <summary>
		/// A null token removes the entry; otherwise the stored number only ever rises, e.g. 5 then
		/// 3 keeps 5.
		/// </summary>
		public void SetRowLockerToken(int BelegID, Token Token)
		{
			if (Token == null)
			{
				tok_tok.Remove(BelegID);
			}
			else
			{
				if (tok_tok.ContainsKey(BelegID))
				{
					if (tok_tok[BelegID] < Token.Nr)
					{
						tok_tok[BelegID] = Token.Nr;
					}
				}
				else
				{
					tok_tok.Add(BelegID, Token.Nr);
				}
			}
		}//-----end of method SetRowLockerToken

		public override string ToString()
		{
			return Name + " #" + Nummer + " (" + (IsTemporary ? "WEAK" : "STRONG") + ")";
		}

		public string TRACE_Kennung()
		{
			return String.Format("BelegController Nr. {0} ({1} / {2})", Nummer, Name, (IsTemporary ? "WEAK" : "STRONG"));
		}

		/// <summary>
		/// Transfer is always driven by the target, which adds the document before the source
		/// removes it.
		/// </summary>
		public void TransferBeleg_Q2Z(BelegController ZielBelegController, BelegBase Beleg, bool IgnoriereAlteBelege, bool TransferiereAuchHauptbelege)
		{
			ZielBelegController.TransferBeleg_Z2Q(this, Beleg, IgnoriereAlteBelege, TransferiereAuchHauptbelege);
		}

		private void TransferBeleg_Z2Q(BelegController QuellBelegController, BelegBase Beleg, bool IgnoriereAlteBelege, bool TransferiereAuchHauptbelege)
		{
			// Deleted documents and transfers to the same controller are ignored.
			if (Beleg != null && QuellBelegController != null && !Beleg.IsDeleted && !this.Equals(QuellBelegController))
			{
				try
				{
					// SYNC runs only when the document was newly added, not when it was replaced.
					if (Add_or_Replace_Beleg(Beleg, IgnoriereAlteBelege) == BelegHinzugefügt)
					{
						this.SYNC();
					}

					QuellBelegController.Remove_Beleg(Beleg, false);
				}
				catch { }

				// Hauptbelege auch transferieren?
				if (TransferiereAuchHauptbelege)
				{
					// Main documents are only moved if the source holds them and the target does
					// not; recursion with true carries their own main documents along.
					foreach (int id in Beleg.HauptbelegeIDs_Komplett)
					{
						if (!this.ContainsBeleg(id))
						{
							if (QuellBelegController.ContainsBeleg(id))
							{
								QuellBelegController.TransferBeleg(this, id, IgnoriereAlteBelege, true);
							}
						}
					}
				}

			}
		}//-----end of method TransferBeleg_Z2Q

		/// <param name="BelegID"></param>
		/// <param name="Notify"></param>
		/// <returns></returns>
		public bool Remove_Beleg(int BelegID, bool Notify)
		{
			BelegBase beleg = this[BelegID];
			return (beleg != null && Remove_Beleg(beleg, Notify));
		}

		/// <summary>
		/// erzeugt einen Beleg aus einem BelegController-Weak-Referenz
		/// </summary>
		/// <param name="Belegtyp">der Belegtyp des zu erzeugenden Beleges</param>
		/// <param name="Token">das Belegtoken</param>
		/// <returns></returns>
		public static BelegBase BelegErzeugen(BelegTyp Belegtyp, Token Token)
		{
			BelegController bc = BelegController.CreateBelegControllerWeak();
			return bc.Erzeuge_Beleg(Belegtyp, Token);
		}

		/// <summary>
		/// Methode lädt oder erzeugt einen Belegcontroller-Weakreference, erstellt eine Instanz des
		/// adäquaten Beleges und lädt dessen Kopf
		/// </summary>
		/// <param name="BelegID"></param>
		/// <param name="Belegcontroller"></param>
		/// <returns></returns>
		public static BelegBase BelegKopfLaden(int BelegID, BelegController Belegcontroller)
		{
			// 0 stands for no document and yields null without any database access.
			if (BelegID == 0)
				return null;

			try
			{
				if (Belegcontroller == null)
				{
					Belegcontroller = BelegController.CreateBelegControllerWeak();
				}

				// The type read from the database decides which document class is built; unknown
				// types end up in the ApplicationException below.
				BelegTyp belegtyp = (BelegTyp)Convert.ToInt32(User.Current.Datenbankverbindung.getScalar(string.Format("SELECT Belegtyp FROM einkaufbeleg WHERE BelegID={0}", BelegID)));
				BelegBase blg = null;

				if (BelegTypen.IsEinkaufbeleg(belegtyp))
				{
					blg = new EinkaufsBeleg(BelegID, Belegcontroller);
				}
				else if (BelegTypen.IsVerkaufbeleg(belegtyp))
				{
					blg = new VerkaufsBeleg(BelegID, Belegcontroller);
				}

				if (blg == null)
				{
					throw new ApplicationException(Sprachtools.Translate("Unbekannter Belegtyp"));
				}

				Trace.WriteLine("BELEG LADEN " + Belegcontroller.TRACE_Kennung() + " " + blg.TRACE_Kennung(), "><<°>");
				return blg;
			}
			catch (Exception e)
			{
				// Every failure, including an unknown type, is rethrown with the document ID in
				// the message.
				throw new ApplicationException(Sprachtools.Translate("Der gewünschte Beleg (ID={0}) konnte nicht gefunden werden.", BelegID) + "\r\n\r\n" + e.Message);
			}
		}
		public static BelegBase BelegLaden(int BelegID)
		{
			return BelegLaden(BelegID, null, true);
		}

		/// <summary>
		/// Diese Methode läd (von) einen Beleg(kopf) aus der Datenbank
		/// Parameter "Belegcontroller" dient der Beleg-Verwaltung.
		/// </summary>
		/// <param name="BelegID"></param>
		/// <param name="Belegcontroller"></param>
		/// <param name="PositionenLaden"></param>
		/// <returns></returns>
		public static BelegBase BelegLaden(int BelegID, BelegController Belegcontroller, bool PositionenLaden)
		{
			var beleg = BelegKopfLaden(BelegID, Belegcontroller);

			if (beleg != null && PositionenLaden)
			{
				beleg.LadePositionen();
			}

			//	bei Rechnungsbelegen die Lieferanschriften der Folgebelegpositionen laden
			if (beleg != null && beleg.ArtikelPositionen != null && WindowsControlLibrary.Belege.BelegTypen.IsRechnungsbeleg(beleg.BelegTyp))
			{
				foreach (IArtikelPosition apos in beleg.ArtikelPositionen)
				{
					if (apos is FolgeArtikelPosition)
						((FolgeArtikelPosition) apos).Lieferanschriftladen();
				}
			}

			return beleg;
		}//-----end of method BelegLaden

		//------------------------------------------

		#region CleanUp
		static readonly Dictionary<int, WeakReference> dictBelegController = new Dictionary<int, WeakReference>();
		static readonly Dictionary<int, WeakReference> dictTempBelegController = new Dictionary<int, WeakReference>();
		static int counter = 0;
		static readonly object locker = new object();

		/// <summary>
		/// Aufräumen ehemaliger BC-Temp-Weakrefs
		/// </summary>
		public static void CleanUp()
		{
			DoCleanUp(dictBelegController);
			DoCleanUp(dictTempBelegController);
		}

		/// <summary>
		/// Erzeugt einen BelegController, der über eine starke Verwaltung gehalten wird
		/// </summary>
		/// <returns></returns>
		public static BelegController CreateBelegControllerStrong()
		{
			return BelegControllerStrong.CreateBelegController(false);
		}

		public static BelegController CreateBelegControllerStrong(bool AllowEditModeTransfer)
		{
			return BelegControllerStrong.CreateBelegController(AllowEditModeTransfer);
		}

		public static BelegController CreateBelegControllerStrong(string Name)
		{
			return BelegControllerStrong.CreateBelegController(false, Name);
		}

		public static BelegController CreateBelegControllerStrong(bool AllowEditModeTransfer, string Name)
		{
			return BelegControllerStrong.CreateBelegController(AllowEditModeTransfer, Name);
		}

		public static BelegController CreateBelegControllerWeak()
		{
			return BelegControllerWeak.CreateBelegController(false);
		}

		public static BelegController CreateBelegControllerWeak(bool AllowEditModeTransfer)
		{
			return BelegControllerWeak.CreateBelegController(AllowEditModeTransfer);
		}

		/// <summary>
		/// Frees locks and disposes every controller still alive; exceptions are ignored so that
		/// one failing controller does not stop the rest.
		/// </summary>
		private static void DoCleanUp(Dictionary<int, WeakReference> dict)
		{
			if (dict != null && dict.Count != 0)
			{
				WeakReference[] weakrefs_values = new WeakReference[dict.Count];
				// Works on a copy of the values, since Dispose may call Remove and change the
				// dictionary.
				dict.Values.CopyTo(weakrefs_values, 0);

				for (int i = weakrefs_values.Length - 1; i >= 0; i--)
				{
					WeakReference wr = weakrefs_values[i];
					try
					{
						BelegController bc = wr.Target as BelegController;
						if (bc != null)
						{
							try
							{
								bc.AlleGesperrtenBelegFreigeben();
							}
							catch
							{
							}

							// DisposeSperre is cleared so that Dispose is not blocked.
							bc.DisposeSperre = false;
							bc.Dispose();
						}
					}
					catch
					{
					}
				}
				// Entries are cleared at the end, including those of controllers that were already
				// collected.
				dict.Clear();
			}
		}

		/// <summary>
		/// Uses the name of the first method on the stack that is not a constructor, GenName or a
		/// CreateBelegController method; if there is none, the last frame's name is used.
		/// </summary>
		public static string GenName()
		{
			StackTrace stackTrace = new StackTrace();
			int n = 0;
			string ret;
			do 
			{
				ret = stackTrace.GetFrame(n++).GetMethod().Name;
				if ((!ret.StartsWith(".ctor")) && (!ret.StartsWith("GenName")) && (!ret.StartsWith("CreateBelegController")))
				{
					break;
				}
			}
			while (n < stackTrace.FrameCount);
			return ret;
		}
		#endregion CleanUp
	}
}
