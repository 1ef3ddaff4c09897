using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using Fenvito.Interfaces;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;

namespace WindowsControlLibrary.Customizing
{
	/// <summary>
	/// Führt die Synapsen eines Formulars aus: die Zeilen der Tabelle "synapse" (Customizing-Menü
	/// "Synapsen verwalten"), die für Modul, Formular und Methode eingetragen und eingeschaltet sind. Jede
	/// nennt eine Zusatz-DLL (aPfad) und darin eine Klasse (aKlasse), die ISynapse umsetzt; sie bekommt den
	/// Datensatz des Formulars.
	/// </summary>
	internal static class Synapsen
	{
		/// <summary>
		/// Führt die Synapsen der Methode "methode" des Formulars "form" mit "record" aus. false, sobald eine
		/// nicht geladen werden kann oder mit einem Fehler abbricht (der Aufrufer bricht dann seinen Schritt
		/// ab); ohne eingetragene Synapse true.
		/// </summary>
		public static bool Ausführen(Form form, string methode, object record)
		{
			if (form == null || User.Current == null)
				return true;
			List<string[]> synapsen;
			try
			{
				synapsen = Lesen(form.GetType(), methode);
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
			foreach (string[] s in synapsen)
			{
				string pfad = s[0].Replace(@"\\", @"\");
				string klasse = s[1];
				try
				{
					ISynapse synapse = ObjectSupport.LoadDLLFromPathWithoutAppDomain(pfad, klasse) as ISynapse;
					if (synapse == null)
						throw new InvalidCastException(Globalization.Sprachtools.Translate("Die Klasse \"{0}\" ist keine Synapse.", klasse));
					synapse.Execute(record);
				}
				catch (Exception ex)
				{
					ZephirEvents.Notification(ex);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Pfad und Klasse der eingeschalteten Synapsen. Das Modul steht in der Tabelle wie es das
		/// Customizing einträgt: als Name des Programmmoduls ohne Endung, oder als Namensraum (ganz oder
		/// sein erster Teil) des Formulars.
		/// </summary>
		private static List<string[]> Lesen(Type formTyp, string methode)
		{
			string modul = formTyp.Module.ToString();
			int punkt = modul.LastIndexOf('.');
			if (punkt > 0)
				modul = modul.Substring(0, punkt);
			string ns = formTyp.Namespace ?? "";
			string nsErster = ns.IndexOf('.') > 0 ? ns.Substring(0, ns.IndexOf('.')) : ns;
			List<string[]> liste = new List<string[]>();
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT aPfad, aKlasse FROM synapse WHERE bEnabled=1 AND aFormular=? AND aMethode=? AND aModul IN (?,?,?) ORDER BY SynapseID",
				new Parameter("aFormular", formTyp.Name),
				new Parameter("aMethode", methode ?? ""),
				new Parameter("modul", modul),
				new Parameter("ns", ns),
				new Parameter("nsErster", nsErster)))
			{
				while (rd.Read())
					liste.Add(new string[] { rd.IsDBNull(0) ? "" : rd.GetString(0), rd.IsDBNull(1) ? "" : rd.GetString(1) });
			}
			return liste;
		}
	}
}
