using WindowsControlLibrary.Misc;
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using Fenvito;
using WindowsControlLibrary.Globalization;
using LieferantenkatalogModul;
using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;
using PersonalModul;
using DatabaseLibrary;
using ArtikelModul;
using WindowsControlLibrary.SpecialControls;

namespace LieferantenkatalogModul
{
	/// <summary>
	/// Zusammenfassung für Import.
	/// </summary>
	public partial class Import : System.Windows.Forms.Form
	{
		#region private Methoden

		/// <summary>
		/// Fügt die Daten in die DB ein.
		/// </summary>
		/// <param name="Feld"></param>
		private void InsertDB2(ref int[] Feld)
		{
			string fel2 = "";
			string vid = null;
			ArrayList parameter2 = new ArrayList();
			// The article number decides the path: if a variant with this number already exists,
			// its base article is updated using the cbUpdate* options; otherwise a new base
			// article is created using the cbNeu* options.
			vid = dbConn.gettext("SELECT BasisArtikelID FROM varianten WHERE aArtikelNummer='" + DbTools.Escape(DN.Daten.Artikelnummer) + "'");
			
			// Feld[0] holds the top category and Feld[1] the subcategory. A value of -1 or 0 in
			// Feld[1] means there is no subcategory, so the article is assigned to the top
			// category.
			int KID;
			if (Feld[1] == -1 || Feld[1] == 0)
				KID = Feld[0];
			else
				KID = Feld[1];

            //#2113 StandardSteuerschlüssel ist im Lieferantenkatalog Basis Artikel
			if (vid != null)
			{
                // fel2 is a SET list for basisartikel, so every later piece is appended with a
                // leading comma.
                fel2 = "StSchlVkID=" + StandardSteuerschlüssel;

				// Einheit
				if (cbUpdateEinheit.Checked == true)
					fel2 = fel2 + ",aVKEinheit='" + EinheitErsetzen() + "'";
								
				// Matchcode
				if (cbUpdateMatchcode.Checked == true)
					fel2 = fel2 + ",aMatchCode='" + DbTools.Escape(DN.Daten.Matchcode) + "'";

				//Gültige Felder 
				// Parameterize
				if (cbUpdateBruttopreis.Checked == true)
				{
					// The placeholders are positional. Parameters must be added in the same order
					// as their "?" appear in fel2.
					fel2 += ",fpEKPManuell=?";
					// If price conversion is enabled, the catalogue price is multiplied by the
					// conversion factor. For example, 12.50 with factor 0.8 is stored as 10.00.
					decimal p = DN.Daten.Preis_Brutto;
					if (cbPreisUmrechnen.Checked)
						p *= tbUmrechnungsfaktor.Value;
					parameter2.Add(new Parameter("fpEKPManuell", p));
				}
				if (cbUpdateNettopreis.Checked == true)
				{
					fel2 += ",fpEP=?";
					decimal p = DN.Daten.Preis_Netto;
					if (cbPreisUmrechnen.Checked)
						p *= tbUmrechnungsfaktor.Value;
					parameter2.Add(new Parameter("fpEP", p));
				}
				if (cbUpdateBeschreibung.Checked == true && DN.Daten.Langtext != null && DN.Daten.Langtext.Trim() != "")
				{
					MehrsprachenText langtext = new MehrsprachenText();
					// ConvertTextToRtf
					langtext[user.Mandant.SprachID] = Converter.ConvertTextToRtf(DN.Daten.Langtext);
					// The long text is saved first so that its generated ID can be written into
					// langbeschrID.
					langtext.Save();
					fel2 = fel2 + ",langbeschrID=" + langtext.ID;
				}
			}
			else
			{
				// A new base article gets the catalogue's supplier as its default supplier.
				fel2 = "DefaultLieferantID=" + Lieferant.ID;
				fel2 = fel2 + ",StSchlVkID=" + StandardSteuerschlüssel;

				//Einheit
				if (cbNeuEinheit.Checked == true)
					fel2 = fel2 + ",aVKEinheit='" + EinheitErsetzen() + "'";
				
				// Matchcode
				if (cbNeuMatchcode.Checked == true)
					fel2 = fel2 + ",aMatchCode='" + DbTools.Escape(DN.Daten.Matchcode) + "'";
				// The long text is only stored if it contains more than whitespace.
				if (cbNeuBeschreibung.Checked == true && DN.Daten.Langtext != null && DN.Daten.Langtext.Trim() != "")
				{
					MehrsprachenText langtext = new MehrsprachenText();
					// ConvertTextToRtf
					langtext[user.Mandant.SprachID] = Converter.ConvertTextToRtf(DN.Daten.Langtext);
					langtext.Save();
					fel2 = fel2 + ",langbeschrID=" + langtext.ID;
				}
			}

			try
			{
				// The base article, variant, purchase factor and category assignment are all
				// written in one transaction.
				dbConn.BeginTransaction();

				// Whether the base article is new is captured here, because vid is reused below
				// for other lookups.
				bool neu = (vid == null);

				int BasisArtikelID;
				if (vid == null)
					// BasisArtikel existiert neu
					BasisArtikelID = dbConn.InsertValues_ID("basisartikel",
						new Parameter("PPSEinheitID", 32));
				else
					// BasisArtikel bereits vorhanden
					BasisArtikelID = Convert.ToInt32(vid);

				// The base-article parameters are copied out now, because parameter2 is replaced
				// next for the variant statement. Their order must still match the "?" in fel2.
				Parameter[] Parameter3 = new Parameter[parameter2.Count];
				for (int i = 0; i < parameter2.Count; i++)
					Parameter3[i] = (Parameter)parameter2[i];

				int VID = BasisArtikelID;
				// When the base article was just inserted, no variant exists yet, so this lookup
				// returns null and a variant is created.
				vid = dbConn.gettext("SELECT VariantenID FROM varianten WHERE BasisartikelID=" + VID);

				string f = "";
				parameter2 = new ArrayList();
				// The new-price options add price fields for the variant, and each fragment starts
				// with a comma.
				if (cbNeuBruttopreis.Checked == true)
				{
					f = f + ",fpEKPManuell = ?";
					decimal p = DN.Daten.Preis_Brutto;
					if (cbPreisUmrechnen.Checked)
						p *= tbUmrechnungsfaktor.Value;
					parameter2.Add(new Parameter("fpEKPManuell", p));	
				}
				if (cbNeuNettopreis.Checked == true)
				{
					f = f + ",fpEP = ?";
					decimal p = DN.Daten.Preis_Netto;
					if (cbPreisUmrechnen.Checked)
						p *= tbUmrechnungsfaktor.Value;
					parameter2.Add(new Parameter("fpEP", p));
				}

				int VariantenID;
				if (vid == null)
				{
					// Variante existiert neu
					VariantenID = dbConn.InsertValues_ID("varianten",
						new Parameter("BasisArtikelID", VID));
					// The article numbers are only set on a newly created variant, so an existing
					// variant keeps its numbers.
					f = f + ",aArtikelNummer='" + DbTools.Escape(DN.Daten.Artikelnummer) + "'";
					f = f + ",aArtikelNummer2='" + DbTools.Escape(DN.Daten.AArtikelnummer) + "'";
					if (cbNeuBezeichnung1.Checked == true)
						f = f + ",aBez ='" + DbTools.Escape(DN.Daten.Kurztext1) + "'";
					if (cbNeuBezeichnung2.Checked == true)
						f = f + ",aBeschr ='" + DbTools.Escape(DN.Daten.Kurztext2) + "'";
				}
				else
				{
					// Variante bereits vorhanden
					VariantenID = Convert.ToInt32(vid);
					if (cbUpdateBezeichnung1.Checked == true)
						f = f + ",aBez ='" + DbTools.Escape(DN.Daten.Kurztext1) + "'";
					if (cbUpdateBezeichnung2.Checked == true)
						f = f + ",aBeschr ='" + DbTools.Escape(DN.Daten.Kurztext2) + "'";
				}
				// aBez is always written with Kurztext1, whatever the Bezeichnung options are.
				f = f + ",aBez ='" + DbTools.Escape(DN.Daten.Kurztext1) + "'";
				// Every fragment starts with a comma, so the leading one is stripped to keep the
				// SET list valid.
				if (f[0] == ',')
					f = f.Remove(0,1);

				Parameter[] Parameter2 = new Parameter[parameter2.Count];
				for (int i = 0; i < parameter2.Count; i++)
					Parameter2[i] = (Parameter)parameter2[i];

				// The Parameter2 order must match the "?" order in f, which is the gross price
				// before the net price.
				dbConn.nonquery("update varianten set " + f + " where VariantenID = " + VariantenID, Parameter2);
				dbConn.nonquery("update basisartikel set " + fel2 + " where BasisArtikelID = " + VID, Parameter3);
				
				// #2141 EKFaktor berechnen
				if (neu)
				{
					// For a new article, the purchase quantity is 10 to the power of Preiseinheit
					// when a price is imported, for example Preiseinheit 2 gives 100. Otherwise
					// the quantity is 1.
					dbConn.nonquery("UPDATE basisartikel SET EKFaktorID=" +
						DB_Connection.NullsafeInt(EinkaufFaktor.GetEinkaufFaktorID(
							cbNeuBruttopreis.Checked || cbNeuNettopreis.Checked
								? Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(DN.Daten.Preiseinheit)))
								: 1m,
							tbUmrechnungsfaktor.Value,
							cbNeuEinheit.Checked ? EinheitErsetzen() : null,
							false))
						+ " WHERE basisartikelid = " + VID);
				}
				else
				{
					// For an existing article, the stored purchase quantity and unit are kept
					// unless the matching update option replaces them. Nothing happens if no
					// purchase factor is linked.
					IDataReaderEx savedEKFaktor = dbConn.getResultReaderEx("SELECT ekf.fpEKMenge,ekf.aEKEinheit,ekf.fpfaktorekzuvk, ekf.bFaktorVkZuEk FROM einkauffaktor ekf JOIN basisartikel ba ON ba.EKFaktorID=ekf.EKFaktorID WHERE BasisartikelID=" + VID);
					bool ekFaktorVorhanden;
					decimal ekMenge = 0m;
					string ekEinheit = null;
					try
					{
						ekFaktorVorhanden = savedEKFaktor.Read();
						if (ekFaktorVorhanden)
						{
							ekMenge = cbUpdateBruttopreis.Checked || cbUpdateNettopreis.Checked
								? Convert.ToDecimal(Math.Pow(10, Convert.ToDouble(DN.Daten.Preiseinheit)))
								: savedEKFaktor.GetDecimal("fpEKMenge");
							ekEinheit = cbUpdateEinheit.Checked ? EinheitErsetzen() : DbTools.Escape(savedEKFaktor.GetString("aEKEinheit"));
						}
					}
					finally
					{
						savedEKFaktor.Close();
					}
					if (ekFaktorVorhanden)
					{
						dbConn.nonquery("UPDATE basisartikel SET EKFaktorID=" +
							DB_Connection.NullsafeInt(EinkaufFaktor.GetEinkaufFaktorID(
								ekMenge,
								tbUmrechnungsfaktor.Value,
								ekEinheit,
								false))
							+ " WHERE BasisartikelID=" + VID);
					}
				}

				// Each base article has one category assignment, which is inserted the first time
				// and overwritten afterwards.
				vid = dbConn.gettext("SELECT KategorienID FROM artikelkategorienzuordnung WHERE BasisArtikelID=" + VID);
				if (vid == null)
					dbConn.nonquery("insert into artikelkategorienzuordnung (KategorienID,BasisArtikelID) values(" + KID + "," + VID + ")");
				else
					dbConn.nonquery("update artikelkategorienzuordnung set KategorienID=" + KID + " where BasisArtikelID =" + VID);

				dbConn.Commit();
			}
			catch
			{
				// Any error rolls back this article only. The exception is not rethrown, so the
				// import continues with the next article.
				dbConn.Rollback();
			}
		}

		/// <summary>
		/// Erstellt einen Progressbar mit den übergebenen Einstellungen
		/// </summary>
		/// <param name="Fenstername">Name des Fenster</param>
		/// <param name="Anzahl">Größe der Progressbar</param>
		/// <returns>Zeiger auf die generierte Progressbar</returns>
		private ProgressBar progress(string Fenstername, uint Anzahl)
		{
			// The bar is hosted on its own small form. Callers reach that form through
			// progress.Parent to show, hide and dispose it.
			System.Windows.Forms.Form f = new System.Windows.Forms.Form();
			f.Size = new Size(213,43);
			ProgressBar progress = new ProgressBar();
			progress.Parent = f;
			progress.Width = 207;
			progress.Height = 20;
			// The maximum is the number of steps the caller will increment, which is one per
			// article.
			progress.Maximum = (int)Anzahl;
			progress.Location = new Point(0, 0);
			progress.Visible = true;

			f.Text = Fenstername;
			f.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			f.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			f.ControlBox = false;
			return progress;
		}
		/// <summary>
		/// Diese Funktion zerlegt den über path übergebenen String in ein Array von Strings, die Pfadnamen mit Slashes und Backslashes trennt.
		/// Dieses Array wird ausgewertet und jeder einzelnen Kategorie in diesem Pfad die entsprechende KategorienID zugewiesen.
		/// Besteht eine Kategorie aus einem anderen Namen als der entsprechende Pfadname, wird der Name der Kategorienzuweisung mit dem ensprechenden Pfadnamen gefüllt. 
		/// </summary>
		/// <param name="path">Der übergebene Pfadname</param>
		/// <param name="kategorienTyp">Kategorients Typ der Kategories: 1=Artikelgruppen, 2=Warengruppen.</param>
		/// /// <param name="lieferantID">LieferantID des Lieferanten. Für Artikelgruppen wird LieferantID auf -1 gesetzt.</param>
		/// <param name="feld">Array indem alle Kategorienzuordnungen gespeichert werden.</param>
		/// <returns>Liefert die in den Pfad enthaltene Hauptkategorie.</returns>
		public int ParsePath(string path, int kategorienTyp, int lieferantID, ref int[] feld)
		{
			// Base-article categories are shared by all suppliers, so they are looked up with
			// lieferantID null.
			if (cbBasisartikel.Checked == true)
				lieferantID = -1;

			char [] trennzeichen = {'\\','/'};

			try
			{
				// An empty path creates nothing and returns kategorienTyp itself as the result.
				if (path == "")
					return kategorienTyp;

				// Leading and trailing separators are removed first, so "/A/B/" and "A\B" both
				// give the parts A and B.
				string[] pfad = path.Trim(trennzeichen).Split(trennzeichen);
				string sql = "select KategorienID from kategorien where kategorienID=root and aBez='" + DbTools.Escape(pfad[0]) + "'";

				if (lieferantID == -1)
					sql += " and lieferantID is null";
				else
					sql += " and lieferantID=" + lieferantID;

				Kategorie Stamm;
				int j;
				// A root category is one whose KategorienID equals its root column.
				string id = user.Datenbankverbindung.gettext(sql);

				// If no root with the first name exists, a new one of kategorienTyp is created. In
				// that case the first path part is also searched below it, so j starts at 0.
				if (id == null)
				{
					Stamm = new Kategorie(user, kategorienTyp);
					j = 0;
				}
				else
				{
					Stamm = new Kategorie(user, int.Parse(id));
					j = 1;
				}

				int i = 0;
				// feld must hold at least one slot per remaining path part, or the index goes out
				// of range and the method throws ArgumentException.
				while (j < pfad.Length)
				{
					if (cbBasisartikel.Checked == true)
						id = user.Datenbankverbindung.gettext("select KategorienID from Kategorien"
							+ " where lft>" + Stamm.Left + " and rgt<" + Stamm.Right + " and aBez='" + DbTools.Escape(pfad[j]) + "'"
							+ "and lieferantID is null order by lft asc limit 1");
					else
						id = user.Datenbankverbindung.gettext("select KategorienID from Kategorien"
							+ " where lft>" + Stamm.Left + " and rgt<" + Stamm.Right + " and aBez='" + DbTools.Escape(pfad[j]) + "'"
							+ "and lieferantID =" + lieferantID + " order by lft asc limit 1");

					// Subcategories are searched anywhere inside the root's lft/rgt range, and the
					// first match by lft wins. If none is found, -1 is stored.
					if (id != null)
						feld[i++] = Convert.ToInt32(id);
					else
						feld[i++] = -1;

					j++;
				}

				return Stamm.KategorienID;
			}
			catch(Exception)
			{
				// Every failure, including a parse or database error, surfaces as this single
				// translated ArgumentException.
				throw new System.ArgumentException(Sprachtools.Translate("Die Kategorie konnte nicht gefunden werden"));
			}
		}

		/// <summary>
		/// Diese Funktion zeigt auf dem rechten Frame alle vorkomenden Einheiten an und die evtl. im Einstellungsdialog zugewiesenen Einheit.
		/// </summary>
		private void SucheEinheiten()
		{            
			lvEinheiten.Items.Clear();

			ArrayList Einheiten = new ArrayList();
			
			bool gefunden;
			// Units are listed once each. The duplicate check is case-sensitive, so "kg" and "KG"
			// give two rows.
			for (int i = 0; i < DN.AnzahlArtikel; i++)
			{
				DN.Index(i);
				gefunden = false;

				// prüfen ob die Einheit schon einmal bereits aufgeführt wurde
				for (int k = 0; k < Einheiten.Count; k++)
				{
					if (DN.Daten.Einheit == Einheiten[k].ToString())
					{
						gefunden = true;
						break;
					}
				}
				// bei neuer Einheit in liste aufnehmen
				if (!gefunden)
				{
					Einheiten.Add(DN.Daten.Einheit);

					ListViewItem item = new ListViewItem();
					for (int o = 0; o < cobEinheit.Items.Count; o++)
					{
						// prüfen ob die Einheiten der Einheiteneinstellungstabelle gleich sind
						// --> wenn ja Dropdown-Menü anzeigen.
						if (cobEinheit.Items[o].ToString().ToUpper() == DN.Daten.Einheit.ToUpper())
						{
							item.SubItems.Add(cobEinheit.Items[o].ToString());
							gefunden = true;
							break;
						}
					}
					if (!gefunden)
						item.SubItems.Add("?");

					item.Text = DN.Daten.Einheit;
					
					lvEinheiten.Items.Add(item);
				}
			}
		}

		/// <summary>
		/// Diese Funktion zeigt auf demn "rechten Frame" alle vorkomenden Kategorien an und die evtl. im Einstellungsdialog zugewiesenen Kategorien.
		/// </summary>
		private void SucheKategorien()
		{
			lvKategorien.Items.Clear();
			TreeNode Stamm = new TreeNode();
			TreeNode Blatt = new TreeNode();

			Stamm = tvDaten.Nodes[0];
			bool leer = false;

			// Falls leer wird Leereintrag generiert.
			if (Stamm != null)
			{
				if (Stamm.FirstNode != null)
					lvKategorien.Items.Add(Stamm.Text);
				else
				{
					leer = true;
					lvKategorien.Items.Add("<leer>");
				}
			}

			// The tree is walked two levels deep: top nodes, then their children. Only children
			// with Tag -1, which are category nodes, are listed as "Top/Child".
			Blatt = Stamm.FirstNode;

			while (Stamm != null)
			{
				if (Blatt != null)
				{
					if ((int)Blatt.Tag  == -1)
						lvKategorien.Items.Add(Stamm.Text + "/" + Blatt.Text);
					Blatt = Blatt.NextNode;
				}
				if (Blatt == null)
				{
					Stamm = Stamm.NextNode;
					if (Stamm != null)
					{
						if (Stamm.FirstNode != null)
							lvKategorien.Items.Add(Stamm.Text);
						else
						{
							// Top nodes without children all share a single "<leer>" entry.
							if (!leer)
							{
								leer = true;
								lvKategorien.Items.Add("<leer>");
							}
						}
						Blatt = Stamm.FirstNode;
					}
				}
			}
		}

		/// <summary>
		/// Vergleicht den aktuellen Einheitseintrag mit dem ensprechenden Eintrag im Lieferantenkatalog.
		/// Gibt den gefundenen Eintrag aus lvEinheiten oder einen escapetien Standard zurück.
		/// </summary>
		/// <returns></returns>
		private string EinheitErsetzen()
		{
			// This runs on the import thread, so the list view items are copied through Invoke on
			// the UI thread first.
			this.Invoke(new GetItemsDelegate(this.GetItems), new object[] {this.lvEinheiten});
			for (int i = 0; i < ItemsForThread.Count; i++)
			{
				if (DN.Daten.Einheit == ((ListViewItem)ItemsForThread[i]).Text)
				{
					// falls Einheit nicht bekannt ist, escape aufrufen.
				    if (((ListViewItem)ItemsForThread[i]).SubItems[1].Text == "?")
						break;
					else
				        return ((ListViewItem)ItemsForThread[i]).SubItems[1].Text;
				}
			}

			// A mapped unit is returned as it is. Only the raw catalogue unit is escaped here.
			return DbTools.Escape(DN.Daten.Einheit);
		}

		/// <summary>
		/// Diese Funktion versucht Erweiterungen der Lieferantenkatalogdaten auszuwerten.
		/// </summary>
		private void WarengruppenErsetzen()
		{
 			ArrayList PosNummer = new ArrayList();
			ArrayList HG = new ArrayList();
			DN.get_S_Daten(PosNummer,HG);

			bool match = false;
			for (int i = 0; i < lvKategorien.Items.Count; i++)
			{
				for (int j = 0; j < PosNummer.Count; j++)
				{
					// When several positions match the same row, the last match wins.
					if (PosNummer[j].ToString() == lvKategorien.Items[i].Text)
					{
						if (lvKategorien.Items[i].SubItems.Count == 1)
							lvKategorien.Items[i].SubItems.Add(HG[j].ToString());
						else
							lvKategorien.Items[i].SubItems[1].Text = HG[j].ToString();
						match = true;
					}
				}
			}

			// If supplementary data exists but none of it matched, the user is told and that data
			// is deleted.
			if (DN.S_Daten_vorhanden && !match)
			{
				System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Es konnte keine Übereinstimmung der Warengruppen gefunden werden."),
					Sprachtools.Translate("Info"),MessageBoxButtons.OK,MessageBoxIcon.Information);
				DN.Delete_S_Daten();
			}
		}

		/// <summary>
		/// Prüft ob auch alle selektierten Artikel eine Kategorie zugeordnet haben.
		/// </summary>
		/// <returns>true, falls alles in Ordnung ist, false falls mindestens ein Artikel keiner Kategorie zugeordnet wurde.</returns>
		private bool Prüfe_Artikel()
		{
			TreeNode stamm = new TreeNode();

			stamm = tvDaten.Nodes[0];

			// durchsucht die selektierten, nicht leeren, Artikel
			while (stamm != null)
			{
				// Only top-level nodes with an article (Tag not -1) are checked. Their import
				// depends on the "<leer>" row having a non-blank mapping.
				if (Convert.ToInt32(stamm.Tag) != -1)
				{
					if (stamm.Checked == true)
					{
						for (int i = 0; i < lvKategorien.Items.Count; i++)
						{
							if ("<leer>" == lvKategorien.Items[i].Text)
							{
								if (lvKategorien.Items[i].SubItems.Count == 2)
								{
									string s = lvKategorien.Items[i].SubItems[1].Text.Trim();
									if (s == "")
										return false;
									else
										return true;
								}
								else
									return false;
							}
						}
						// The method returns false if there is no "<leer>" row at all.
						return false;
					}
				}
				stamm = stamm.NextNode;
			}

			return true;
		}

		/// <summary>
		/// Diese Prozedur selektiert (oder zählt die Anzahl der Selektierten) nach eingegebenen DEZ oder selektierten Artikeln im Baum auf 
		/// der linken Seite, die importiert werden sollen.
		/// </summary>
		/// <param name="NurZählen">True bedeutet, statt zu selektieren wird die anzahl der Selektierten zurückgegeben.</param>
		/// <returns>Anzahl der selektierten Artikel.</returns>
		private int ArtikelSelektierenUndZählen(bool NurZählen, bool Progressbar, string Fenstername)
		{
			// wenn überhaupt nix im Baum steht brauchen wir nix tun            
			if (tvDaten.Nodes.Count == 0)
				return 0;

			if (NurZählen == false)
            {               		
				// falls DEZ-Eingabe nicht korrekt vollständig
				if (tbArtikelnummerVon.Text == "" || tbArtikelnummerBis.Text == "")
					return 0;
                // alles zuvor erstmal deselektieren
                // das ist zwar nicht 100%ig ergonomisch (also auf die Software bezogen)
                // sollte aber vom Benutzer trotzdem besser verstanden werden
                // --> weil der DEZ-Bereich den gewünschten Artikelbereich ohne Hintergrundselektion beschreibt
				AllesCheck = true;
				// With AllesCheck set, this call clears all previous checks, so afterwards only
				// the entered number range is selected.
				buAllesSelektieren_Click(null,null);  
			}
			// falls Progressbar angezeigt werden soll
			if (Progressbar == true)
			{
				// The bar is sized to the total article count, because every visited article
				// increments it, whether selected or not.
				progressbar = progress(Fenstername,DN.AnzahlArtikel);
				((System.Windows.Forms.Form)(progressbar.Parent)).Show();
			}

			TreeNode Stamm = new TreeNode();
			TreeNode Blatt = new TreeNode();
			TreeNode leaf = new TreeNode();
			Stamm = tvDaten.Nodes[0];
			int anzProduktartikel = 0;

			Blatt = Stamm.FirstNode;
	    
			//alle verfügbaren Artikel selektieren
			while (Stamm != null)
			{
				if (Blatt != null)
				{
					leaf = Blatt.FirstNode;
					if (leaf != null)
					{
						// KG-Node kann nur verarbeitet werden, falls er Blätter hat.
						while (leaf != null)
						{
							if (NurZählen)
							{
								if (leaf.Checked)
									anzProduktartikel++;
							}
							else
							{
								// Artikelnummerbereich auswerten
								DN.Index((int)leaf.Tag);
								
								// The range is inclusive at both ends and uses string comparison.
								// For example, "100" to "200" also includes "1500".
								if (DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerVon.Text) == 0
									|| DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerVon.Text) == 1)
								{
									if (DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerBis.Text) == 0
										|| DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerBis.Text) == -1)
									{
										leaf.Checked = true;
										anzProduktartikel++;
									}
								}
							}
							
							
							leaf = leaf.NextNode;
							// falls eine Progressbar angezeigt werden soll.
							if (Progressbar)
								this.Invoke(new IncrementProgressbarDelegate(IncrementProgressbar), new object[] {1});

						}
					}
					// KG-Node kann nicht verarbeitet werden, da er Stammnode ist.
					else if (Convert.ToInt32(Blatt.Tag) != -1)
					{
						// nur selektierte, nicht leere Produktartikel
						if (NurZählen)
						{
							if (Blatt.Checked)
								anzProduktartikel++;
						}
						else
						{
							//Artikelnummerbereich auswerten
							DN.Index((int)Blatt.Tag);
							if (DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerVon.Text) == 0
								|| DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerVon.Text) == 1)
							{
								if (DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerBis.Text) == 0
									|| DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerBis.Text) == -1)
								{
									Blatt.Checked = true;
									anzProduktartikel++;
								}
							}
						}
					
						// falls eine Progressbar angezeigt werden soll.
						if (Progressbar)
							this.Invoke(new IncrementProgressbarDelegate(IncrementProgressbar), new object[] {1});
					}

					// Sobald ein leerer Blatt-Node betreten wird, dann muß der nächste Stamm-Node 
					// mit seinen evtl vorhandenen Blatt-Node(s) geparsed werden. Aus diesem Grunde
					// wird hier der NextNode für den Blatt-Node gesetzt.
					Blatt = Blatt.NextNode;
				}

				// After a top node's children are finished, the top node itself is handled if it
				// carries an article. Then the walk moves to the next top node.
				if (Blatt == null)
				{
					if (Convert.ToInt32(Stamm.Tag) != -1)
					{
						if (NurZählen)
						{
							if (Stamm.Checked)
								anzProduktartikel++;
						}
						else
						{
						//Artikelnummerbereich auswerten
							DN.Index((int)Stamm.Tag);
							if (DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerVon.Text) == 0
								|| DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerVon.Text) == 1)
							{
								if (DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerBis.Text) == 0
									|| DN.Daten.Artikelnummer.CompareTo(tbArtikelnummerBis.Text) == -1)
								{
									Stamm.Checked = true;
									anzProduktartikel++;
								}
							}
						}

						// falls eine Progressbar angezeigt werden soll.
						if (Progressbar)
							this.Invoke(new IncrementProgressbarDelegate(IncrementProgressbar), new object[] {1});
					}
					// kein Else-Statement wegen StammNode-Selektions-Toggle
					// falls alle Blatt-Nodes in den Stammordnern selektiert werden

					Stamm = Stamm.NextNode;
					if (Stamm != null)
						Blatt = Stamm.FirstNode;
				}
			}
			if (Progressbar == true)
			{
				progressbar.Parent.Visible = false;
				progressbar.Parent.Dispose();
			}

			// AllesCheck is reset so that later clicks on select-all behave normally again.
			if (NurZählen == false)
				AllesCheck = false;

			return anzProduktartikel;
		}

		/// <summary>
		/// Prüft ob die Kategorie ersetzt werden soll und liefert den zugeordneten Namen.
		/// </summary>
		/// <param name="topstamm">Name der Hauptkategorie</param>
		/// <param name="stamm">Name der Unterkategorie</param>
		/// <returns>Name der ersetzten Hauptkategorie</returns>
		private string ErsetzeKategorien(string topstamm, string stamm)
		{
			string s = topstamm;

			if (stamm != null)
				s = s + "/" + stamm;

			// The list view items are read on the UI thread because this is called from the import
			// thread.
			this.Invoke(new GetItemsDelegate(this.GetItems), new object[] {this.lvKategorien});
			for (int i = 0; i < ItemsForThread.Count; i++)
			{
				if (s == ((ListViewItem)ItemsForThread[i]).Text)
				{
					// Ersetzung wird evtl. nicht gewünscht, falls default SubItems.Count=2
					if (((ListViewItem)ItemsForThread[i]).SubItems.Count != 2)
						break;

					string Ersatz = ((ListViewItem)ItemsForThread[i]).SubItems[1].Text.Trim();
					if (Ersatz != "")
						return Ersatz;
					else
						break;
				}
			}
            
			// Without a non-blank mapping, the original name is used: the subcategory name if one
			// is given, otherwise the top name.
			if (stamm == null)
				return topstamm;
			else
				return stamm;

		}

		/// <summary>
		/// Löscht die Textfenster auf der rechten Seite.
		/// </summary>
		private void DeleteFelder()
		{
			tbKurztext1.Text = "";
			tbKurztext2.Text = "";
			rtLangtext.Text = "";
			tbArtikelnummer.Text = "";
			tbMatchcode.Text = "";
			tbEANnummer.Text = "";
			tbKatalogSeite.Text = "";
			tbKostenart.Text = "";
			tbReferenznummer.Text = "";
			tbKürzelReferenzNr.Text = "";
			tbVerpackungsmenge.Text = "";
			tbPreis.Text = "";
			tbPreisNachRabatt.Text = "";
			tbAlternativeArtikelnummer.Text = "";
			tbPreiskennzeichen.Text = "";
			tbPro.Text = "";
			Einheit.Text = "";
			tbRabattInfo.Text = "";
			tbRabattFaktor.Text = "";
			cbArtikelSelektiert.Checked = false;
			cbArtikelSelektiert.Enabled = false;
		}

		/// <summary>
		/// Importiert die selektierten Artikel in den Lieferantenkatalog.
		/// </summary>
		private void ImportWorker()
		{            
			// Timers are paused for the whole import. They are always re-enabled in finally, even
			// if the import throws.
			TimerThreadManager.DisableTimer();
			try
			{
				// feld[0] is the top category ID and feld[1] the subcategory ID. Both are passed
				// to InsertDB for every article.
				int[] feld = new int[2];

				TreeNode Stamm = new TreeNode();
				TreeNode Artikel = new TreeNode();
				TreeNode Produktartikel = new TreeNode();

				Stamm = tvDaten.Nodes[0];

				string s = null;
				while (Stamm != null)
				{
					// prüfen, ob der Topnode nicht ersetzt wurde
					bool kategorienAngelegt = false;
					// These flags make sure the top and subcategory are created only once per top
					// node and subcategory, and only if at least one article beneath is selected.
					bool artikelkategorienAngelegt = false;
					string topstamm = ErsetzeKategorien(Stamm.Text,null);

					// falls im Topnode auch Produktartikel stehen
					if (Stamm.Tag.ToString() != "-1")
					{
						// falls dieser Artikel selektiert wurde
						if (Stamm.Checked)
						{
							// Topstamm Name evtl. ändern
							topstamm = ErsetzeKategorien("<leer>",null);
							// Articles directly under a top node are imported only if "<leer>" is
							// mapped to a category name.
							if (topstamm != "<leer>")
							{
								// Topstamm anlegen
								feld[0] = TopStammAnlegen(topstamm);
								feld[1] = -1;
								DN.Index(Convert.ToInt32(Stamm.Tag));
								InsertDB(ref feld);
								// Progressbar inkrementieren								
								this.Invoke(new IncrementProgressbarDelegate(IncrementProgressbar), new object[] {1});
							}
						}
						Artikel = null;
					}
					else
					{
						Artikel = Stamm.FirstNode;

						// die Artikelkategorie zu diesem Eintrag
						s = ErsetzeKategorien(Stamm.Text,Artikel.Text);
					}

					// hier wird der Artikel-String durchlaufen
					while (Artikel != null)                    
					{
						// falls Unterkategorienname nicht gleich Artikelname ist
						if (Artikel.Text != s)                        
						{
							s = ErsetzeKategorien(Stamm.Text, Artikel.Text);
							artikelkategorienAngelegt = false;
						}
                        
						Produktartikel = Artikel.FirstNode;
						// falls PA vorhanden (Blätter)
						if (Produktartikel != null)
						{
							// für den selektierten PA
							// DB für die Kategorien anlegen, falls es noch
							// nicht geschehen ist.
							for (;Produktartikel != null;Produktartikel = Produktartikel.NextNode)
							{
								// falls Produktartikel selektiert ist
								if (Produktartikel.Checked)
								{
									if (!kategorienAngelegt)
									{
										// Topstamm anlegen
										feld[0] = TopStammAnlegen(topstamm);
										kategorienAngelegt = true;
									}

									if (!artikelkategorienAngelegt)
									{
										// Stammkategorien anlegen
										feld[1] = StammAnlegen(topstamm,s);
										artikelkategorienAngelegt = true;
									}

									DN.Index((int)Produktartikel.Tag);

									// Anlegen, falls es kein Trennzeichen ist.
									if (DN.Daten.TopBaum != null)
									{
										InsertDB(ref feld);
										// Progressbar inkrementieren
										this.Invoke(new IncrementProgressbarDelegate(IncrementProgressbar), new object[] {1});
									}

								} // if (PA.Checked)
						
							} // for (;PA != null;PA = PA.NextNode)

						} // (if (Artikel != null)                        
						// falls Artikel keine Produktartikel hat, also ein Produktartikel
						else
						{
							// falls der Artikel selektiert ist
							if (Artikel.Checked)
							{
								// A childless article is assigned to the top category. feld[1]
								// keeps whatever value it had from before.
								if (!kategorienAngelegt)
								{
									// Topstamm anlegen
									feld[0] = TopStammAnlegen(topstamm);
								}

								kategorienAngelegt = true;

								DN.Index((int)Artikel.Tag);
								InsertDB(ref feld);
								// ProgressbarInkrementieren
								this.Invoke(new IncrementProgressbarDelegate(IncrementProgressbar), new object[] {1});
							}
						}

						Artikel = Artikel.NextNode;                        
					
					} // while (Artikel != null)

					Stamm = Stamm.NextNode;
                    
				} // while (Stamm != null)                
        
				// The progress form belongs to the UI thread, so it is hidden and disposed through
				// Invoke. This also ends the ShowDialog in Importieren.
				this.Invoke(new SetProgressbarParentVisibleDelegate(this.SetProgressbarParentVisible), new object[] {false});
				this.Invoke(new System.Windows.Forms.MethodInvoker(this.DisposeProgressbarParent));
				System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Importierung abgeschlossen."),Sprachtools.Translate(" Information"),MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			finally
			{
				TimerThreadManager.EnableTimer();
			}
		}

		/// <summary>
		/// Importiert die Import- Artikel in die Datenbank
		/// </summary>
		private void Importieren()
		{                        
			if (tvDaten.Nodes.Count == 0)
				return;

			// die anzahl der zu importierenden Artikel für das Entscheidungsfenster/Messagebox erfragen
			// die AnzSelektierteArtikel-Variable liegt außerhalb weil sie bei der Nachfrage ob PAs
			// überhaupt nicht zu Artikeln zugeordnet sind und somit nicht importiert werden können
			// schon vorher gebraucht wird...
            // AnzSelektierteArtikel wird auch für die Progressbar gebraucht
			AnzSelektierteArtikel = ArtikelSelektierenUndZählen(true,false,null);
			// Answering No stops the import before any thread or progress form is created.
			if (System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Importierung von {0} Artikeln starten?",AnzSelektierteArtikel.ToString()),
				Sprachtools.Translate("Info"),MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.No)
				return;
          
			// Answering Yes returns to the options so a category can be mapped. Answering No
			// imports anyway, and unmapped articles are skipped.
			if (!this.Prüfe_Artikel())
				if (System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Es wurde mindestens 1 Artikel ausgewählt der zu keiner Warengruppe gehört.\n" + 
					"Dieser Artikel kann nicht importiert werden!\n" +
					"Möchten Sie im Bereich Optionen diesem Artikel noch eine Warengruppe zuordnen?\n" +
					"(bei Warengruppen der Eintrag <leer>)"),
					Sprachtools.Translate("Warnung"),MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation) == DialogResult.Yes)
					return;

			// für den Progressbar
			progressbar = progress("Importierung läuft...", (uint)AnzSelektierteArtikel);

			// The import runs on a background thread. ShowDialog below keeps the form modal until
			// the worker disposes the progress form.
			System.Threading.Thread importThread;
			importThread = new System.Threading.Thread(new ThreadStart(this.ImportWorker));
			importThread.Start();

			// Im Parentwindow anzeigen
			((System.Windows.Forms.Form)(progressbar.Parent)).ShowDialog();
		}

		/// <summary>
		/// Alle eingelesenen Daten sollen geschlossen werden
		/// </summary>
		private void GeladeneDatenZurücksetzen()
		{
			Form WarningForm = new Form();
			WarningForm.Visible = false;
			this.Refresh();

			// bei zuvielen Artikeln --> Warningform aufmachen
			if (DN.AnzahlArtikel >= 5000)
			{
				WarningForm.Size = new Size(213,43);
				FenvitoLabel progress = new FenvitoLabel();
				progress.Parent = WarningForm;
				progress.AutoSize = true;
				progress.Text = Sprachtools.Translate("Bitte warten, Speicher wird geleert...");
				progress.Location = new Point(0, 0);
				progress.Visible = true;
				progress.Anchor = System.Windows.Forms.AnchorStyles.Top;

				WarningForm.Text = Sprachtools.Translate("Information");
				WarningForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
				WarningForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				WarningForm.ControlBox = false;
				WarningForm.Show();
				WarningForm.Refresh();
			}

			miRabattDatei.Enabled = true;            
			miArtikelDatei.Enabled = true;
			buImport.Enabled = false;
			AllesCheck = false;
			DeleteFelder();
			tbDatum.Text = "";
			tbAnzahl.Text = "";
			tbWährung.Text = "";
			tbPro.Text = "";
			rtFehler.Text = "";
			rtInfo.Text = "";

			// muss wegen evtl. vorhandenem S_Daten.txt immer ausgeführt werden, wenn 
			// keine Artikel (geladen sind.
			if (DN.AnzahlArtikel == 0)
			{
				DN.Delete_All();
				return;
			}

			lvKategorien.Items.Clear();
			lvEinheiten.Items.Clear();
			tvDaten.BeginUpdate();
			// Selecting a node before Clear moves the selection away from the detail view while
			// the tree is emptied.
			tvDaten.SelectedNode = tvDaten.Nodes[0].FirstNode;

			// Lieferantenkatalog neu laden
			DN.Delete_All();
				tvDaten.Nodes.Clear();

			tvDaten.EndUpdate();
			WarningForm.Visible = false;
			WarningForm.Dispose();
		}
		#endregion 
    }
}
