using System;
using System.Drawing;
using WindowsControlLibrary.Belege;

namespace WindowsControlLibrary.Benutzerverwaltung
{
	/// <summary>
	/// Voreinstellungen eines Benutzers (Belegerfassung, Suche, Drucker). Sie werden beim ersten
	/// Zugriff aus den Einstellungen des Benutzers (usereinstellungen) gelesen und mit Save dort
	/// gespeichert.
	/// </summary>
	public class Konfiguration
	{
		private readonly User user;

		internal Konfiguration(User User)
		{
			user = User;
			ImmerletztenBelegTypVK = user.GetBoolValue(typeof(Konfiguration), "ImmerletztenBelegTypVK", false);
			ImmerletztenBelegTypEK = user.GetBoolValue(typeof(Konfiguration), "ImmerletztenBelegTypEK", false);
			ImmerletztenPositionsTyp = user.GetBoolValue(typeof(Konfiguration), "ImmerletztenPositionsTyp", false);
			NeuBelegTypVK = BelegTypLaden("NeuBelegTypVK");
			NeuBelegTypEK = BelegTypLaden("NeuBelegTypEK");
			NeuPositionsTyp = PositionsTypLaden();
			SuchIntervall = user.GetIntValue(typeof(Konfiguration), "SuchIntervall", 500);
			Faxdrucker = user.GetStringValue(typeof(Konfiguration), "Faxdrucker", "");
			ProtectedColor = user.GetIntValue(typeof(Konfiguration), "ProtectedColor", Color.LightGray.ToArgb());
		}

		/// <summary>Neue Verkaufsbelege bekommen immer den zuletzt benutzten Belegtyp.</summary>
		public bool ImmerletztenBelegTypVK { get; set; }

		/// <summary>Belegtyp neuer Verkaufsbelege (null: keiner vorgegeben).</summary>
		public BelegTypenEnum NeuBelegTypVK { get; set; }

		/// <summary>Neue Einkaufsbelege bekommen immer den zuletzt benutzten Belegtyp.</summary>
		public bool ImmerletztenBelegTypEK { get; set; }

		/// <summary>Belegtyp neuer Einkaufsbelege (null: keiner vorgegeben).</summary>
		public BelegTypenEnum NeuBelegTypEK { get; set; }

		/// <summary>Neue Positionen bekommen immer den zuletzt benutzten Positionstyp.</summary>
		public bool ImmerletztenPositionsTyp { get; set; }

		/// <summary>Positionstyp neuer Belegpositionen.</summary>
		public NeuPositionsTyp NeuPositionsTyp { get; set; }

		/// <summary>Wartezeit in Millisekunden zwischen letzter Eingabe und Suche.</summary>
		public int SuchIntervall { get; set; }

		/// <summary>Name des Druckers, über den Faxe gehen.</summary>
		public string Faxdrucker { get; set; }

		/// <summary>Hintergrundfarbe (ARGB) geschützter Einträge.</summary>
		public int ProtectedColor { get; set; }

		/// <summary>PDF-Dateien des angemeldeten Benutzers über einen PDF-Drucker erzeugen (Einstellung UsePdfDrucker).</summary>
		public static bool UsePdfDrucker
		{
			get { return User.Current != null && User.Current.GetBoolValue(typeof(Konfiguration), "UsePdfDrucker", false); }
		}

		/// <summary>Name dieses PDF-Druckers (Einstellung PdfDrucker).</summary>
		public static string PdfDrucker
		{
			get { return User.Current == null ? "" : User.Current.GetStringValue(typeof(Konfiguration), "PdfDrucker", ""); }
		}

		/// <summary>
		/// Speichert die Voreinstellungen in den Einstellungen des Benutzers.
		/// </summary>
		public void Save()
		{
			user.SetBoolValue(typeof(Konfiguration), "ImmerletztenBelegTypVK", ImmerletztenBelegTypVK);
			user.SetBoolValue(typeof(Konfiguration), "ImmerletztenBelegTypEK", ImmerletztenBelegTypEK);
			user.SetBoolValue(typeof(Konfiguration), "ImmerletztenPositionsTyp", ImmerletztenPositionsTyp);
			user.SetIntValue(typeof(Konfiguration), "NeuBelegTypVK", NeuBelegTypVK == null ? 0 : NeuBelegTypVK.ID);
			user.SetIntValue(typeof(Konfiguration), "NeuBelegTypEK", NeuBelegTypEK == null ? 0 : NeuBelegTypEK.ID);
			user.SetIntValue(typeof(Konfiguration), "NeuPositionsTyp", NeuPositionsTyp == null ? 0 : NeuPositionsTyp.ID);
			user.SetIntValue(typeof(Konfiguration), "SuchIntervall", SuchIntervall);
			user.SetStringValue(typeof(Konfiguration), "Faxdrucker", Faxdrucker ?? "");
			user.SetIntValue(typeof(Konfiguration), "ProtectedColor", ProtectedColor);
		}

		private BelegTypenEnum BelegTypLaden(string Schlüssel)
		{
			int typ = user.GetIntValue(typeof(Konfiguration), Schlüssel, 0);
			return typ == 0 ? null : BelegTypenEnum.GetByID(typ);
		}

		private NeuPositionsTyp PositionsTypLaden()
		{
			return NeuPositionsTyp.GetByID(user.GetIntValue(typeof(Konfiguration), "NeuPositionsTyp", NeuPositionsTyp.Standard.ID)) ?? NeuPositionsTyp.Standard;
		}
	}
}
