/*
 * Keeps the VerantwortungsBereich objects of one technology in an ArrayList. They are loaded by
 * TechnologieID, and UpdateDB writes pending deletions, insertions and changes back.
 * StatusVerantwortungsBereich is a fixed two-value enumeration built on EnumWrapper.
 */
using WindowsControlLibrary.Base;
using System;
using System.Collections;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using PPS.Planung.Technologien.Verantwortungsbereich;

namespace PPS.Planung.Technologien
{
	public class VerantwortungsBereichCollection
	{
		private ArrayList arr;

		public int Count
		{
			get { return arr.Count; }
		}

		public VerantwortungsBereichCollection()
		{
			arr = new ArrayList();
		}

		public void Add(VerantwortungsBereich vb)
		{
			arr.Add(vb);
		}

		public void Remove(VerantwortungsBereich vb)
		{
			// Membership is tested with ArrayList.Contains, which uses Equals. A missing item
			// raises an ApplicationException instead of being ignored.
			if(arr != null && arr.Contains(vb))
			{
				arr.Remove(vb);
			}
			else
			{
				throw new ApplicationException(Sprachtools.Translate("Dieser Verantwortungsbereich ist nicht in der Liste enthalten.")); 
			}
		}

		public IEnumerator GetEnumerator()
		{
			return arr.GetEnumerator();
		}

		public VerantwortungsBereich this[int index]
		{
			get
			{
				// Valid indexes run from 0 to Count - 1; with Count 3, both index 3 and index -1
				// throw.
				if(index < 0 || index > this.Count - 1)
					throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));

				return (VerantwortungsBereich) arr[index];
			}
		}

		/// <summary>
		/// Deletes first, then saves. Items marked NotedDelete are deleted and dropped from the
		/// list, and every remaining new or modified item receives technologieID before Save.
		/// </summary>
		public void UpdateDB(int technologieID)
		{
			ArrayList rem = new ArrayList();

			foreach(VerantwortungsBereich verantw in this)
			{
				if(verantw.NotedDelete)
				{
					verantw.Delete();
					// Removal happens in a second loop because removing from the ArrayList while
					// enumerating it would throw InvalidOperationException.
					rem.Add(verantw);
				}
			}

			foreach(VerantwortungsBereich verantw in rem)
			{
				this.Remove(verantw);
			}

			foreach(VerantwortungsBereich verantw in this)
			{
				if(verantw.IsNew || verantw.Modified)
				{
					verantw.TechnologieID = technologieID;
					verantw.Save();
				}
			}
		}

		public static VerantwortungsBereichCollection getVerantwortungsbereiche(int technologieID)
		{
			try
			{
				VerantwortungsBereichCollection verantwortBC = new VerantwortungsBereichCollection(); 

				// Creates one VerantwortungsBereich per row from its VerantwortBereichID. The
				// using block disposes the reader even when an error occurs.
				using(IDataReaderEx result = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM verantwortungsbereich v where v.TechnologieID=" + technologieID))
				{
					while(result.Read())
					{
						VerantwortungsBereich verantwortB = new VerantwortungsBereich(result.GetInt32("VerantwortBereichID"));

						verantwortBC.Add(verantwortB);
					}
				}

				return verantwortBC;
			}
			catch
			{
				// Any failure while reading surfaces as an ApplicationException with a translated
				// message.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim laden der Verantwortungsbereiche."));
			}
		}
	}

	public class StatusVerantwortungsBereich : EnumWrapper
	{
		public static StatusVerantwortungsBereich []GetValues()
		{
			return(StatusVerantwortungsBereich [])EnumWrapper.GetValues(typeof(StatusVerantwortungsBereich));
		}

		public static StatusVerantwortungsBereich GetByID(int val)
		{
			return (StatusVerantwortungsBereich) EnumWrapper.GetByID(typeof(StatusVerantwortungsBereich), val);
		}

		/// <summary>
		/// The private constructor limits instances to the two static fields below, with IDs 0 and
		/// 1.
		/// </summary>
		private StatusVerantwortungsBereich(int val, string bez) : base(val, bez) {}

		public static StatusVerantwortungsBereich Unfertig = new StatusVerantwortungsBereich(0, "nicht abgeschlossen");
		public static StatusVerantwortungsBereich Abgeschlossen = new StatusVerantwortungsBereich(1, "abgeschlossen");
	}
}
