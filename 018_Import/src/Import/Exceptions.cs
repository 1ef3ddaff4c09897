/*
 * Checks whether the data an import type depends on is present, and shows a warning box for each
 * missing item while counting found items in the public level field. CheckOfFailure searches a
 * directory for files whose names start with fixed prefixes, and Check reads flags from a registry
 * key under the current user through one private helper per flag. Both reset level to 0 before
 * counting. The path constructor sets only the directory and the parameterless one sets only the
 * registry key, so CheckOfFailure needs the first and the flag helpers behind Check need the
 * second.
 */
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using WindowsControlLibrary.Globalization;

namespace Import
{
	/// <summary>
	/// Summary description for Exceptions.
	/// </summary>
	public class Exceptions
	{
		/// <summary>
		/// Import type passed to the last CheckOfFailure call; only that method sets it.
		/// </summary>
		string name;
		/// <summary>
		/// Directory searched by CheckOfFailure. It is set only by the path constructor, so after
		/// the parameterless one it is null and Directory.GetFiles would throw
		/// ArgumentNullException.
		/// </summary>
		string pfad;
		/// <summary>
		/// Count of prerequisites found by the last CheckOfFailure or Check call. It is the only
		/// result of CheckOfFailure, which returns void.
		/// </summary>
		public int level;
		/// <summary>
		/// Opened read-only by the parameterless constructor. It is null if that subkey does not
		/// exist or if the path constructor was used.
		/// </summary>
		RegistryKey key;

		/// <summary>
		/// Prepares for CheckOfFailure only; key stays null.
		/// </summary>
		public Exceptions(string Pfad)
		{
			this.pfad = Pfad;
		}
		/// <summary>
		/// Prepares for Check only; pfad stays null.
		/// </summary>
		public Exceptions()
		{
			key = Registry.CurrentUser.OpenSubKey("Software\\Valnefen\\Zephir\\Import");
		}

		/// <summary>
		/// Each recognised name runs a fixed set of prefix searches in pfad. Every match adds 1 to
		/// level and every miss shows a warning titled for that import. There is no early exit, so
		/// the user sees all misses at once. A name matching no branch leaves level at 0 and shows
		/// nothing. A missing directory makes Directory.GetFiles throw, and the exception reaches
		/// the caller.
		/// </summary>
		public void CheckOfFailure(string Name)
		{

			name = Name;
			// Reset so that counts from an earlier call do not carry over.
			level = 0;

			// Prüfen ob die Transferdateien bei der "Belege" - Datei gebraucht werden.
			if(name == "Belege_BelegPosition")
			{
				// The pattern is a name prefix, so any file starting with it counts. Several
				// matching files still add only 1.
				string[] ziel = Directory.GetFiles(pfad, "Steuerschlüssel*");
			
				if(ziel.Length >0)
				{
					level = level + 1;
				}
				else
				{
					MessageBox.Show( Sprachtools.Translate("Keine Steuerschlüssel vorhanden"),
						Sprachtools.Translate("Belegimport!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}

				ziel = Directory.GetFiles(pfad, "Zahlungsbedingung*");
			
				if(ziel.Length >0)
				{
					level = level + 1;
				}
				else
				{
					MessageBox.Show( Sprachtools.Translate("Keine Zahlungsbedingung vorhanden"),
						Sprachtools.Translate("Belegimport!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}

				ziel = Directory.GetFiles(pfad, "Personal*");
			
				if(ziel.Length >0)
				{
					level = level + 1;
				}
				else
				{
					MessageBox.Show( Sprachtools.Translate("Kein Personalstamm vorhanden"),
					Sprachtools.Translate("Belegimport!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}

				ziel = Directory.GetFiles(pfad, "Kostenstelle*");
			
				if(ziel.Length >0)
				{
					level = level + 1;
				}
				else
				{
					MessageBox.Show( Sprachtools.Translate("Keine Kostenstelle vorhanden"),
						Sprachtools.Translate("Belegimport!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}

				ziel = Directory.GetFiles(pfad, "Kunden*");
			
				if(ziel.Length >0)
				{
					level = level + 1;
				}
				else
				{
					MessageBox.Show( Sprachtools.Translate("Kein Kundenstamm vorhanden"),
						Sprachtools.Translate("Belegimport!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}

				ziel = Directory.GetFiles(pfad, "Lieferanten*");
			
				if(ziel.Length >0)
				{
					level = level + 1;
				}
				else
				{
					MessageBox.Show( Sprachtools.Translate("Kein Lieferantenstamm vorhanden"),
						Sprachtools.Translate("Belegimport!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}

				ziel = Directory.GetFiles(pfad, "Sachkontenstamm*");
			
				if(ziel.Length >0)
				{
					level +=1;
				}
				else
				{
					MessageBox.Show( Sprachtools.Translate("Kein Sachkontenstamm vorhanden"),
						Sprachtools.Translate("Belegimport!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}

				ziel = Directory.GetFiles(pfad, "Artikel*");
			
				if(ziel.Length >0)
				{
					level +=1;
				}
				else
				{
					MessageBox.Show( Sprachtools.Translate("Kein Artikelstamm vorhanden"),
						Sprachtools.Translate("Belegimport!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}

				// This step is unconditional. With all eight prefixes present level ends at 9;
				// with one missing it ends at 8.
				level++;
			}


			// Prüfen ob die Transferdateien bei der "Artikelstamm" - Datei gebraucht werde.
			if(name == "Artikelstamm")
			{
				string[] ziel = Directory.GetFiles(pfad, "Steuerschlüssel*");
			
				if(ziel.Length >0)
				{
					level = level + 1;
				}
				else
				{
					MessageBox.Show( Sprachtools.Translate("Keine Steuerschlüssel vorhanden"),
						Sprachtools.Translate("Artikelimport!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}

				ziel = Directory.GetFiles(pfad, "Kostenstelle*");
			
				if(ziel.Length >0)
				{
					level = level + 1;
				}
				else
				{
					MessageBox.Show( Sprachtools.Translate("Keine Kostenstelle vorhanden"),
						Sprachtools.Translate("Artikelimport!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}

				ziel = Directory.GetFiles(pfad, "Sachkontenstamm*");
			
				if(ziel.Length >0)
				{
					level +=1;
				}
				else
				{
					MessageBox.Show( Sprachtools.Translate("Kein Sachkontenstamm vorhanden"),
						Sprachtools.Translate("Artikelimport!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				// This is added whatever the checks around it found, so this branch ends between 1
				// and 5, reaching 5 only when all four prefixes are present.
				level++;

				ziel = Directory.GetFiles(pfad, "Lieferanten*");
			
				if(ziel.Length >0)
				{
					level = level + 1;
				}
				else
				{
					MessageBox.Show( Sprachtools.Translate("Kein Lieferantenstamm vorhanden"),
						Sprachtools.Translate("Artikelimport!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}

			// Prüfen ob die Transferdateien bei der "Kundenstamm" - Datei gebraucht werde.
			if(name == "Kundenstamm")
			{
				string[] ziel = Directory.GetFiles(pfad, "Zahlungsbedingung*");
			
				if(ziel.Length >0)
				{
					level = level + 1;
				}
				else
				{
					MessageBox.Show( Sprachtools.Translate("Keine Zahlungsbedingungen vorhanden"),
						Sprachtools.Translate("Kundenimport!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}

				ziel = Directory.GetFiles(pfad, "Personal*");
			
				if(ziel.Length >0)
				{
					level = level + 1;
				}
				else
				{
					MessageBox.Show( Sprachtools.Translate("Kein Personalstamm vorhanden"),
						Sprachtools.Translate("Kundenimport!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				// The extra step means Kundenstamm ends between 1 and 3.
				level++;
			}
			
			// Prüfen ob die Transferdateien bei der "Personalstamm" - Datei gebraucht werde.
			if(name == "Personalstamm")
			{
				// Personalstamm has a single check, so level is 0 or 1.
				string[] ziel = Directory.GetFiles(pfad, "Kostenstelle*");
			
				if(ziel.Length >0)
				{
					level = level + 1;
				}
				else
				{
					MessageBox.Show( Sprachtools.Translate("Keine Kostenstelle vorhanden"),
						Sprachtools.Translate("Personalimport!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}

			// Prüfen ob die Transferdateien bei der "Lieferantenstamm" - Datei gebraucht werde.
			if(name == "Lieferantenstamm")
			{
				string[] ziel = Directory.GetFiles(pfad, "Zahlungsbedingung*");
			
				if(ziel.Length >0)
				{
					level = level + 1;
				}
				else
				{
					MessageBox.Show( Sprachtools.Translate("Keine Zahlungsbedingung vorhanden"),
						Sprachtools.Translate("Lieferantenimport!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				// The extra step means Lieferantenstamm ends at 1 or 2.
				level++;
			}

			// Prüfen ob alle Transferdateien bei der "Stückliste" - Datei gebraucht werden.
			if(name == "Stücklisten_StücklistenPositionen")
			{
				// Two checks and no extra step, so level ends between 0 and 2.
				string[] ziel = Directory.GetFiles(pfad, "Steuerschlüssel*");
			
				if( ziel.Length > 0 )
				{
					// es sind genug Steuerschlüssel vorhanden.
					level = level + 1;
				}
				else
				{
					MessageBox.Show( Sprachtools.Translate("Keine Steuerschlüssel vorhanden"),
						Sprachtools.Translate("Stücklistenimport!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}

				ziel = Directory.GetFiles(pfad, "Artikel*");
			
				if( ziel.Length > 0 )
				{
					// es sind genug Artikel vorhanden.
					level = level + 1;
				}
				else
				{
					MessageBox.Show( Sprachtools.Translate("Kein Artikelstamm vorhanden"),
						Sprachtools.Translate("Stücklistenimport!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}

			// Prüfen ob die Transferdateien bei der "Steuerschlüssel" - Datei gebraucht werden.
			if(name == "Steuerschlüssel")
			{
				// One check, so level is 0 or 1.
				string[] datei = Directory.GetFiles(pfad, "Sachkontenstamm*");
			
				if(datei.Length >0)
				{
					level = level + 1;
					
				}
				else
				{
					MessageBox.Show( Sprachtools.Translate("Kein Sachkontenstamm vorhanden"),
						Sprachtools.Translate("Steuerschlüsselimport!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}

		}
		/// <summary>
		/// Returns true only when every registry flag its branch consults equals "1". Each helper
		/// adds 1 to level for a set flag and warns on an unset one, and the branch compares level
		/// with the number of helpers it called. Every helper runs even after a miss, so all
		/// missing items are reported in one pass.
		/// </summary>
		public bool Check(string name)
		{
			// Reset before counting, so the thresholds below apply to this call alone.
			level = 0;
			
			// ****** Prüfen ob der Importassistent eingerichtet ist ******
			if(name == "Einrichten")
			{
				// The null checks come first, so a missing subkey or value yields the setup
				// message rather than an exception.
				if(key != null && key.GetValue("Einrichten") != null && key.GetValue("Einrichten").ToString() == "1")
					return true;
				else
				{
					MessageBox.Show( Sprachtools.Translate("Sie müssen zuerst den Import einrichten"), 
						Sprachtools.Translate("Achtung!"),MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
			}
			// ******Prüfen ob alle benötigten Transferdateien vorhanden sind Belege******			
			if(name == "Belege")
			{
				// Ten helpers run, each adding at most 1. The threshold of 10 therefore needs all
				// ten flags set; with one unset the count is 9 and the result is false.
				this.Lieferant();
				this.Personal();
				this.Sachkonten();
				this.Kostenstelle();
				this.Zahlungsbedingung();
				this.Artikel();
				this.Stuecklisten();
				this.Kunden();
				this.Steuerschluessel();
				this.PosTexte();
				if(level == 10)
				{
					return true;
				}
				else
					return false; 
			}
			// ******Prüfen ob alle benötigten Transferdateien vorhanden sind Artikel******			
			else if(name == "Artikelstamm")
			{
				this.Steuerschluessel();
				this.Kostenstelle();
				this.Sachkonten();
				this.Lieferant();
				this.PosTexte();
				if(level == 5)
				{
					return true;
				}
				else
					return false;
			}
			// ******Prüfen ob alle benötigten Transferdateien vorhanden sind Kunden******			
			else if(name == "Kundenstamm")
			{
				this.Zahlungsbedingung();
				this.Personal();
				this.PosTexte();
				if(level == 3)
				{
					return true;
				}
				else
					return false;
			}
			// ******Prüfen ob alle benötigten Transferdateien vorhanden sind Personalstamm******			
			else if(name == "Personalstamm")
			{
				this.Kostenstelle();
				if(level == 1)
				{
					return true;
				}
				else
					return false;
			}
			// ******Prüfen ob alle benötigten Transferdateien vorhanden sind Lieferantenstamm******			
			else if(name == "Lieferantenstamm")
			{
				this.Zahlungsbedingung();
				PosTexte();
				if(level == 2)
				{
					return true;
				}
				else
					return false;
			}
			// ******Prüfen ob alle benötigten Transferdateien vorhanden sind Stuecklisten******			
			else if(name == "Stücklisten")
			{
				this.Steuerschluessel();
				this.Artikel();
				if(level == 2)
				{
					return true;
				}
				else
					return false;
			}
			// ******Prüfen ob alle benötigten Transferdateien vorhanden sind Steuerschluessel******			
			else if(name == "Steuerschlüssel")
			{
				// No helper runs here, so level is still 0 from the reset and this branch always
				// returns true.
				if(level == 0)
				{
					return true;
				}
				else
					return false;
			}
			// ******Prüfen ob alle benötigten Transferdateien vorhanden sind Artikelkatalog******			
			else if(name == "Artikelkatalog")
			{
				this.Lieferant();
				if(level == 1)
				{
					return true;
				}
				else
					return false;
			}
			// ******Prüfen ob alle benötigten Transferdateien vorhanden sind Lieferantenpreise******			
			else if(name == "Lieferantenpreise")
			{
				this.Lieferant();
				if(level == 1)
				{
					return true;
				}

				else
					return false;
			}
			// ******Prüfen ob alle benötigten Transferdateien vorhanden sind Kundenpreise******			
			else if(name == "Kundenpreise")
			{
				this.Kunden();
				if(level == 1)
				{
					return true;
				}
				else
					return false;
			}
			// ******Prüfen ob alle benötigten Transferdateien vorhanden sind OffenePosten******			
			else if(name == "OffenePosten")
			{
				this.Kunden();
				this.Lieferant();
				this.Sachkonten();
				if(level == 3)
				{
					return true;
				}
				else
					return false;
			}
			// Every handled name returns earlier, so only an unknown name reaches this point. It
			// closes the key and returns false.
			key.Close();
			return false;
		}

		/// <summary>
		/// Counts the flag when its text is "1" and warns for any other text; the helpers below
		/// follow the same pattern with their own value names. GetValue returns null for an absent
		/// value and ToString on that throws, so each value read must exist and key must be open.
		/// </summary>
		private void Kunden()
		{
			if(key.GetValue("Kunden").ToString() == "1")
			{
				level++;
				
			}
			else
			{
				MessageBox.Show( Sprachtools.Translate("Kein Kundenstamm vorhanden"),
					Sprachtools.Translate("Achtung!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				
			}
		}
		private void Zahlungsbedingung()
		{
			if(key.GetValue("Zahlungsbed").ToString() == "1")
			{
				level++;
			}
			else
			{
				MessageBox.Show( Sprachtools.Translate("Keine Zahlungsbedingung vorhanden"),
					Sprachtools.Translate("Achtung!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		private void Kostenstelle()
		{
			if(key.GetValue("Kostenstelle").ToString() == "1")
			{
				level++;
			}
			else
			{
				MessageBox.Show( Sprachtools.Translate("Keine Kostenstelle vorhanden"),
					Sprachtools.Translate("Achtung!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		private void Steuerschluessel()
		{
			if(key.GetValue("Steuerschluessel").ToString() == "1")
			{
				level++;
			}
			else
			{
				MessageBox.Show( Sprachtools.Translate("Keine Steuerschlüssel vorhanden"),
					Sprachtools.Translate("Achtung!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		private void Personal()
		{
			if(key.GetValue("Personal").ToString() == "1")
			{
				level++;
			}
			else
			{
				MessageBox.Show( Sprachtools.Translate("Kein Personalstamm vorhanden"),
					Sprachtools.Translate("Achtung!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		private void Lieferant()
		{
			if(key.GetValue("Lieferanten").ToString() == "1")
			{
				level++;
			}
			else
			{
				MessageBox.Show( Sprachtools.Translate("Kein Lieferantenstamm vorhanden"),
					Sprachtools.Translate("Achtung!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		private void Sachkonten()
		{
			if(key.GetValue("Sachkonten").ToString() == "1")
			{
				level++;
			}
			else
			{
				MessageBox.Show( Sprachtools.Translate("Kein Sachkontenstamm vorhanden"),
					Sprachtools.Translate("Achtung!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		private void Artikel()
		{
			if(key.GetValue("Artikel").ToString() == "1")
			{
				level++;
			}
			else
			{
				MessageBox.Show( Sprachtools.Translate("Kein Artikelstamm vorhanden"),
					Sprachtools.Translate("Achtung!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		private void Stuecklisten()
		{
			if(key.GetValue("Stueckliste").ToString() == "1")
			{
				level++;
			}
			else
			{
				MessageBox.Show( Sprachtools.Translate("Keine Stücklisten vorhanden"),
					Sprachtools.Translate("Achtung!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		private void PosTexte()
		{
			if(key.GetValue("Zusatztexte").ToString() == "1")
			{
				level++;
			}
			else
			{
				MessageBox.Show( Sprachtools.Translate("Keine Positionstexte vorhanden"),
					Sprachtools.Translate("Achtung!"),MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		/// <summary>
		/// Shows a stop-icon message that the transfer file was not found. It changes no state, so
		/// stopping the import is left to the caller.
		/// </summary>
		public void NoFileFound()
		{
			MessageBox.Show( Sprachtools.Translate("Die Transferdatei konnte nicht gefunden werden. Import wurde abgebrochen!"),
				Sprachtools.Translate("Achtung!"),MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}
	}
}
