using System;
using System.Collections.Generic;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Sperrt einen Datensatz gegen gleichzeitiges Bearbeiten. Die Sperre steht in der Spalte
	/// "VersionHash" (BIGINT UNSIGNED) des Datensatzes selbst: die unteren 32 Bit sind die Version
	/// (bei jedem Speichern um eins erhöht), die oberen 32 Bit die ID des Benutzers, der den
	/// Datensatz gerade bearbeitet (0 = frei).
	/// </summary>
	public class DataRowLocker
	{
		/// <summary>
		/// Maske der Versionsbits in VersionHash.
		/// </summary>
		public const ulong VersionMask = 0xFFFFFFFFUL;

		/// <summary>
		/// Schließt "(VersionHash" zu "(VersionHash &amp; VersionMask)" ab, also zur Version.
		/// </summary>
		public const string Term1 = " & 4294967295)";

		private const int UserShift = 32;

		/// <summary>
		/// Die Sperren, die dieses Programm hält (Datenbank.Tabelle.ID); eine Sperre des Benutzers, die nicht darunter ist,
		/// blieb von einer früheren Sitzung stehen: sie macht den geladenen Datensatz nicht zu einem bearbeiteten.
		/// </summary>
		private static readonly HashSet<string> gehalteneSperren = new HashSet<string>();

		protected readonly User user;
		protected readonly string tabelle;
		protected readonly string idSpalte;
		protected readonly int id;

		private ulong versionHash;
		private bool hatVersion;
		// die Version kam mit den geladenen Daten (Konstruktor mit versionHash): Version 0 heißt dann nicht "neu laden"
		private bool versionGeladen;
		private bool realEditiermodus;
		private bool bearbeitet;
		private bool neuLadenOffen;
		private bool tempEditiermodus;
		private int tempVersion = -1;
		private Token token;

		/// <summary>
		/// Der Besitzer fragt die Sperre mit seinem TryQueryEditmode an (wiederholt, bis sie frei ist).
		/// </summary>
		public bool use_with_TryQueryEditmode;

		/// <summary>
		/// Ein Locker ohne Datensatz (z.B. für einen neuen, noch nicht gespeicherten Datensatz):
		/// das Bearbeiten wird immer gewährt.
		/// </summary>
		public DataRowLocker()
		{
		}

		/// <summary>
		/// Ein Locker ohne Datensatz, der nur die geladene Version kennt.
		/// </summary>
		public DataRowLocker(ulong versionHash)
		{
			SetVersionHash(versionHash);
		}

		/// <summary>
		/// Liest VersionHash des Datensatzes; hält dieser Benutzer darin schon die Sperre, die dieses Programm
		/// genommen hat (der Datensatz wurde nach QueryEditmode neu geladen), ist der Locker im Bearbeitungsmodus.
		/// </summary>
		public DataRowLocker(User user, string tabelle, string idSpalte, int id)
		{
			this.user = user;
			this.tabelle = tabelle;
			this.idSpalte = idSpalte;
			this.id = id;
			ulong? gelesen = HatDatensatz ? LeseVersionHash(id) : null;
			if (gelesen != null)
				SetVersionHash(gelesen.Value);
			realEditiermodus = bearbeitet = gelesen != null && (int)(gelesen.Value >> UserShift) == user.ID && SperreGehalten();
		}

		/// <summary>
		/// Wie oben; "versionHash" ist der Wert, mit dem der Datensatz geladen wurde. Hält dieser Benutzer
		/// darin schon die Sperre (der Datensatz wurde nach QueryEditmode neu geladen), ist der Locker im
		/// Bearbeitungsmodus.
		/// </summary>
		public DataRowLocker(User user, string tabelle, string idSpalte, int id, ulong versionHash)
			: this(user, tabelle, idSpalte, id)
		{
			SetVersionHash(versionHash);
			versionGeladen = true;
			realEditiermodus = bearbeitet = user != null && HatDatensatz && (int)(versionHash >> UserShift) == user.ID && SperreGehalten();
		}

		#region Eigenschaften

		/// <summary>
		/// true, wenn der Datensatz bearbeitet werden darf (eigene Sperre oder temporärer Modus).
		/// </summary>
		public bool Editiermodus
		{
			get { return realEditiermodus || tempEditiermodus; }
		}

		/// <summary>
		/// true, wenn dieser Locker die Sperre in der Datenbank hält.
		/// </summary>
		public bool RealEditiermodus
		{
			get { return realEditiermodus; }
		}

		/// <summary>
		/// true, wenn der Datensatz ohne eigene Sperre gespeichert werden darf, weil er mit einem
		/// gesperrten Hauptdatensatz zusammen gespeichert wird.
		/// </summary>
		public bool TempEditiermodus
		{
			get { return tempEditiermodus; }
		}

		/// <summary>
		/// Die zuletzt gelesene Version des Datensatzes.
		/// </summary>
		public int Version
		{
			get { return (int)(versionHash & VersionMask); }
		}

		/// <summary>
		/// Der zuletzt gelesene Wert der Spalte VersionHash.
		/// </summary>
		public ulong VersionHash
		{
			get { return versionHash; }
		}

		/// <summary>
		/// true, wenn der Datensatz in der Datenbank eine andere Version hat als die geladene.
		/// </summary>
		public bool VersionChanged
		{
			get
			{
				if (!HatDatensatz || !hatVersion)
					return false;
				ulong? aktuell = LeseVersionHash(id);
				if (aktuell == null)
					return true;
				return (aktuell.Value & VersionMask) != (versionHash & VersionMask);
			}
		}

		/// <summary>
		/// Der Token des Bearbeitungsvorgangs, zu dem die Sperre gehört.
		/// </summary>
		public Token Token
		{
			get { return token; }
		}

		protected bool HatDatensatz
		{
			get { return user != null && !string.IsNullOrEmpty(tabelle) && id > 0; }
		}

		protected DB_Connection Datenbank
		{
			get { return user.Datenbankverbindung; }
		}

		#endregion

		public bool SetToken(Token token)
		{
			this.token = token;
			return true;
		}

		/// <summary>
		/// Sperrt den Datensatz für diesen Benutzer. Gibt true zurück, wenn der Datensatz neu geladen
		/// werden muss: er hat sich seit dem Laden (der Version des Lockers) geändert (auch eine Zeile ohne
		/// Version, die gerade eingefügt und noch nie gespeichert wurde, wenn der Locker ihre Version nicht
		/// mit den geladenen Daten bekam), oder er war seit dem letzten Speichern (Modify) schon im
		/// Bearbeitungsmodus und kann verworfene Änderungen halten; false, wenn
		/// er zum ersten Mal gesperrt wird und unverändert ist. Hält der Locker die Sperre schon (die Maske
		/// bearbeitet den Datensatz noch), ist er nur neu zu laden, wenn er sich seither geändert hat, und
		/// einmal, wenn das Sperren es verlangte und seither nicht gespeichert wurde (ein Konstruktor, der
		/// sperrt, ohne zu laden, überlässt das Laden der Maske). Hält ein anderer Benutzer die Sperre, wird eine
		/// <see cref="EditmodeFailedException"/> mit diesem Benutzer geworfen.
		/// </summary>
		public virtual bool QueryEditmode()
		{
			if (realEditiermodus)
			{
				bool neuLaden = neuLadenOffen || VersionChanged;
				neuLadenOffen = false;
				return neuLaden;
			}
			if (!HatDatensatz)
			{
				realEditiermodus = true;
				return false;
			}

			ulong eigen = ((ulong)(uint)user.ID) << UserShift;
			int n = Datenbank.nonquery("UPDATE " + tabelle + " SET VersionHash = ((VersionHash & " + VersionMask + ") | ?) WHERE " + idSpalte + " = ? AND ((VersionHash >> " + UserShift + ") = 0 OR (VersionHash >> " + UserShift + ") = ?)",
				new Parameter("sperre", eigen), new Parameter("id", id), new Parameter("user", user.ID));

			ulong? aktuell = LeseVersionHash(id);
			if (aktuell == null)
				throw new ZephirRecordNotFoundException("Der Datensatz " + tabelle + "." + id + " wurde nicht gefunden.");

			int besitzer = (int)(aktuell.Value >> UserShift);
			if (n <= 0 && besitzer != user.ID)
				throw new EditmodeFailedException(new User(user, besitzer));

			bool geändert = bearbeitet || (!versionGeladen && (versionHash & VersionMask) == 0) || (aktuell.Value & VersionMask) != (versionHash & VersionMask);
			SetVersionHash(aktuell.Value);
			SperreVermerken(true);
			realEditiermodus = bearbeitet = true;
			neuLadenOffen = geändert;
			return geändert;
		}

		public virtual bool QueryEditmode(Token token)
		{
			bool geändert = QueryEditmode();
			this.token = token;
			return geändert;
		}

		/// <summary>
		/// Gibt die eigene Sperre frei.
		/// </summary>
		public virtual bool LeaveEditmode()
		{
			tempEditiermodus = false;
			tempVersion = -1;
			if (!realEditiermodus)
				return false;
			realEditiermodus = false;
			token = null;
			if (HatDatensatz)
			{
				SperreVermerken(false);
				Datenbank.nonquery("UPDATE " + tabelle + " SET VersionHash = (VersionHash & " + VersionMask + ") WHERE " + idSpalte + " = ? AND (VersionHash >> " + UserShift + ") = ?",
					new Parameter("id", id), new Parameter("user", user.ID));
			}
			return true;
		}

		/// <summary>
		/// Gibt die Sperre nur frei, wenn sie zum Bearbeitungsvorgang "token" gehört.
		/// </summary>
		public virtual bool LeaveEditmode(Token token)
		{
			if (this.token != null && token != null && !this.token.Equals(token))
				return false;
			return LeaveEditmode();
		}

		/// <summary>
		/// Entfernt die Sperre des Datensatzes, gleich wer sie hält.
		/// </summary>
		public void ForceLeaveEditmode_DIRTY_()
		{
			realEditiermodus = false;
			tempEditiermodus = false;
			tempVersion = -1;
			token = null;
			if (HatDatensatz)
			{
				SperreVermerken(false);
				Datenbank.nonquery("UPDATE " + tabelle + " SET VersionHash = (VersionHash & " + VersionMask + ") WHERE " + idSpalte + " = ?",
					new Parameter("id", id));
			}
		}

		/// <summary>
		/// Erlaubt das Speichern ohne eigene Sperre (value=true) oder nimmt das zurück; "version" ist
		/// die Version, die der Datensatz beim nächsten Modify bekommt (-1: um eins erhöhen).
		/// </summary>
		public void SetTempEditiermodus(bool value, int version)
		{
			tempEditiermodus = value;
			tempVersion = value ? version : -1;
		}

		public void SetTempEditiermodus(bool value)
		{
			SetTempEditiermodus(value, -1);
		}

		public void SetTempEditiermodus()
		{
			SetTempEditiermodus(true, -1);
		}

		/// <summary>
		/// Vermerkt eine Änderung des Datensatzes: die Version in der Datenbank wird erhöht, die
		/// Sperre bleibt, wie sie ist (der Datensatz gilt als gespeichert, das nächste QueryEditmode nach
		/// LeaveEditmode lädt ihn nicht deshalb neu). Ohne Bearbeitungsmodus wird eine Ausnahme geworfen.
		/// </summary>
		public virtual void Modify()
		{
			Modify(true);
		}

		/// <summary>
		/// Wie Modify(); mit "versionErhöhen" = false wird nur geprüft, ob bearbeitet werden darf.
		/// </summary>
		public virtual void Modify(bool versionErhöhen)
		{
			if (!Editiermodus)
				throw new ApplicationException("Der Datensatz kann nicht gespeichert werden, da er nicht im Bearbeitungsmodus ist.");
			if (!versionErhöhen || !HatDatensatz)
				return;

			if (tempVersion >= 0)
			{
				Datenbank.nonquery("UPDATE " + tabelle + " SET VersionHash = ((VersionHash & ~" + VersionMask + ") | ?) WHERE " + idSpalte + " = ?",
					new Parameter("version", (ulong)(uint)tempVersion), new Parameter("id", id));
			}
			else
			{
				Datenbank.nonquery("UPDATE " + tabelle + " SET VersionHash = ((VersionHash & ~" + VersionMask + ") | (((VersionHash & " + VersionMask + ") + 1) & " + VersionMask + ")) WHERE " + idSpalte + " = ?",
					new Parameter("id", id));
			}
			ulong? aktuell = LeseVersionHash(id);
			if (aktuell != null)
				SetVersionHash(aktuell.Value);
			bearbeitet = neuLadenOffen = false;
		}

		/// <summary>
		/// Nach dem Speichern: erhöht die Version (Modify) und gibt die eigene Sperre frei.
		/// </summary>
		public virtual void Modify_and_LeaveEditmode()
		{
			Modify();
			LeaveEditmode();
		}

		/// <summary>
		/// 0: der Datensatz ist frei, 1: dieser Benutzer hat ihn gesperrt, -1: ein anderer Benutzer.
		/// </summary>
		public sbyte CheckEditmode()
		{
			if (!HatDatensatz)
				return (sbyte)(realEditiermodus ? 1 : 0);
			return CheckEditmode(id);
		}

		/// <summary>
		/// Wie CheckEditmode() für den Datensatz "id" derselben Tabelle.
		/// </summary>
		public sbyte CheckEditmode(int id)
		{
			if (user == null || string.IsNullOrEmpty(tabelle))
				return 0;
			ulong? aktuell = LeseVersionHash(id);
			if (aktuell == null)
				return 0;
			int besitzer = (int)(aktuell.Value >> UserShift);
			if (besitzer == 0)
				return 0;
			return (sbyte)(besitzer == user.ID ? 1 : -1);
		}

		protected ulong? LeseVersionHash(int id)
		{
			object wert = Datenbank.getScalar("SELECT VersionHash FROM " + tabelle + " WHERE " + idSpalte + " = ?", new Parameter("id", id));
			if (wert == null || wert is DBNull)
				return null;
			return Convert.ToUInt64(wert);
		}

		private string Sperrschlüssel
		{
			get { return user.Database + "." + tabelle.ToLowerInvariant() + "." + id; }
		}

		private bool SperreGehalten()
		{
			lock (gehalteneSperren)
				return gehalteneSperren.Contains(Sperrschlüssel);
		}

		private void SperreVermerken(bool gehalten)
		{
			lock (gehalteneSperren)
			{
				if (gehalten)
					gehalteneSperren.Add(Sperrschlüssel);
				else
					gehalteneSperren.Remove(Sperrschlüssel);
			}
		}

		private void SetVersionHash(ulong wert)
		{
			versionHash = wert;
			hatVersion = true;
		}
	}
}
