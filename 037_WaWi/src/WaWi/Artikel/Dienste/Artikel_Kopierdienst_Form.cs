/*
 * Provides three article maintenance services in one window: a bulk copy that duplicates
 * qualifying non-archived base articles as production articles and archives the originals, a
 * duplicate search over article numbers and names, and import or generation of a license record.
 * The duplicate search builds a SQL key expression from the checked fields or the separator list,
 * writes it into temporary tables t1 and t2, self-joins them on that key and fills the list view.
 * Double-clicking a row then searches the article window using the same checked fields. The bulk
 * copy runs inside one database transaction and logs a dbwartung entry, so a later start asks for
 * confirmation. The license menu is added to the toolbar only for users with the needed role
 * permission.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using CallaTia;
using System.IO;
using System.Xml;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls;
using WaWi.Artikel.Artikelstamm;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Collections;
using WindowsControlLibrary.Benutzerverwaltung;
using IPPSControl = WaWi.Artikel.Artikelstamm.IPPSControl;

namespace WaWi.Artikel.Dienste
{
	/// <summary>
	/// Zusammenfassung für Artikel_Kopierdienst_Form.
	/// </summary>
	public partial class Artikel_Kopierdienst_Form : FenvitoBaseForm2
	{
		/// <summary>
		/// Static, so every instance of this form shares one wait window; DuplikateFinden disposes
		/// any previous one before creating its own, and both long operations hide it when they
		/// finish.
		/// </summary>
		static private WarteWin wawi;
		private ToolStripDropDownButton tsLizenzDropDown;
		/// <summary>
		/// Loaded on the first successful copy and reused for the rest of the run; if loading
		/// yields null, copies get no production record and are not counted.
		/// </summary>
		private IPPSControl ppsControl;

		/// <summary>
		/// License object for this service; its Key1 and Key2 prefill the import file name, its
		/// FeatureKey starts a generated key, and its ValidTo and LizenzStatus are read after an
		/// import.
		/// </summary>
		SoftLizenz soliZ = new SoftLizenz("WindowsControlLibrary.Dienste", 1, Sprachtools.Translate("Duplikatsuche"));


		/// <summary>
		/// Parameterless constructor used by the designer; it gets no connection, so the service
		/// methods have no dbConn to work with.
		/// </summary>
		public Artikel_Kopierdienst_Form()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			// Überprüfung ob angemeldeter Benutzer Berechtigung hat nicht nöte
			if (User.Current == null)
				return;
		}


		/// <summary>
		/// The constructor used at run time; it stores the connection first so every later query
		/// uses it.
		/// </summary>
		public Artikel_Kopierdienst_Form( DB_Connection DbConn )
			: base(LizenzTyp.Serie, "00")
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			dbConn = DbConn;
			InitializeComponent();
			this.InitFenvitoBaseClass(null, null, false);

			// Without a logged-in user the constructor stops here: the combo boxes stay empty with
			// SelectedIndex -1, which DuplikateFinden treats as no archive filter, and the toolbar
			// buttons stay visible.
			if (User.Current == null)
				return;

			// The item order is the contract with DuplikateFinden: index 1 filters on bArchiv=1,
			// index 2 on bArchiv=0, and index 0 or the empty index 3 apply no filter.
			cbxArchiv.Items.AddRange(new string[] { Sprachtools.Translate("alle"), Sprachtools.Translate("archivierte"), Sprachtools.Translate("nicht archivierte"), "" });
			comboBox1.Items.AddRange(new string[] { "", Sprachtools.Translate("ODER"), Sprachtools.Translate("UND") });
			comboBox1.SelectedIndex = 0;
			cbxArchiv.SelectedIndex = 0;
			// bindingElemente verstecken
			tsÄnderungen.Visible = false;
			tsBearbeiten.Visible = false;
			tsDrucken.Visible = false;
			tsKopieren.Visible = false;
			tsLöschen.Visible = false;
			tsNeu.Visible = false;
			tsRefresh.Visible = false;
			tsSpeichern.Visible = false;
			tsVerwerfen.Visible = false;

			this.tsLizenzDropDown = new ToolStripDropDownButton(Sprachtools.Translate("Lizenzen"));
			// The license menu is built and inserted only with full rights on role "4F"; the
			// generate entry further requires extended feature 99999 and the user name boss or
			// admin.
			if (user.RolePermission("4F", RoleAccess.All))
			{
				this.tsLizenzDropDown.DropDownItems.Add(Sprachtools.Translate("Lizenz importieren"), null, new EventHandler(this.tsLizenzDropDown_LizenzImport_Click));
				if (Lizenzen.CheckExtendedFeature(99999))
				{
					if (user.Username == "boss" || user.Username == "admin")
						this.tsLizenzDropDown.DropDownItems.Add(Sprachtools.Translate("Lizenz generieren"), null, new EventHandler(this.tsLizenzDropDown_LizenzGenerieren_Click));
				}
				this.tsLizenzDropDown.DropDownItems.Add(Sprachtools.Translate("Lizenz löschen"), null, new EventHandler(this.tsLizenzDropDown_RemoveLizenz_Click));
				this.tsLizenzDropDown.AutoSize = false;
				this.tsLizenzDropDown.Image = WaWi.Properties.Resources.import;
				this.tsLizenzDropDown.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
				this.tsLizenzDropDown.ImageScaling = ToolStripItemImageScaling.None;
				this.tsLizenzDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
				this.tsLizenzDropDown.Size = new System.Drawing.Size(80, 36);
				this.tsLizenzDropDown.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
				this.tsLizenzDropDown.TextImageRelation = TextImageRelation.Overlay;
				this.tsLizenzDropDown.ToolTipText = Sprachtools.Translate("Spezialberichtslizenz verwalten");
				// Inserted at position 6 so it sits among the base form's toolbar buttons; it is
				// added only when the permission check above passes.
				this.toolStripBase.Items.Insert(6, this.tsLizenzDropDown);
			}
		}


		/// <summary>
		/// Returns false when no mode is selected or mode 1 has no field checked, and true after
		/// the list view has been refilled.
		/// </summary>
		private bool DuplikateFinden()
		{
			int aModus;

			StringBuilder sb = new StringBuilder();


			if (rbSpaces.Checked)
				aModus = 1;
			else if (radioButton1.Checked)
				aModus = 2;
			else
				aModus = 0;

			string t_sSchluessel = "";

			switch (aModus)
			{
				case 1:		// Leerzeichen entfernen

					// Mode 1 builds its key only from the checked fields, so with none checked
					// there would be no key and every row would drop out.
					if (!checkBox1.Checked && !checkBox2.Checked && !checkBox3.Checked && !checkBox4.Checked)
					{
						MessageBox.Show(this, Sprachtools.Translate("Wählen sie bitte mindestens ein Suchkriterium (Datenfelder) aus."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return false;
					}

					t_sSchluessel = this.Helper();

					break;
				case 2:
					// bestimmte Trennzeichen bearbeiten
					t_sSchluessel = this.TrennzeichenHelper() + " AS Schluessel";
					break;
				default:	// keine Radiobutton gewählt --> Abbruch
					return false;
			}

			// Example: with cbxArchiv on "nicht archivierte" (index 2) the clause becomes " WHERE
			// basisartikel.bArchiv=0"; "alle" leaves it empty.
			string cutSQL1 = " WHERE basisartikel.bArchiv=";
			if (cbxArchiv.SelectedIndex == 2)
				cutSQL1 += "0";
			else if (cbxArchiv.SelectedIndex == 1)
				cutSQL1 += "1";
			else
				cutSQL1 = "";

			// Dropping both temporary tables first allows a repeated search on the same
			// connection, since CREATE TEMPORARY TABLE would fail if t1 or t2 were still there.
			dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS t1");
			dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS t2");
			// PIdx is numbered from this variable; the first row gets 2, and every row gets a
			// distinct value, which the self-join below needs to tell a row apart from itself.
			dbConn.nonquery("SET @a:=1");

			if (aModus == 2)
			{
				// In this mode t1 also carries aBeschr and Schluessel, since the later DELETE on
				// Schluessel and the duplicate query reading t1.aBeschr depend on those columns
				// existing here.
				dbConn.nonquery("CREATE TEMPORARY TABLE t1\n" +
					" SELECT (@a:=@a+1) AS PIdx,aArtikelNummer,'' AS aArtikelNummer2,aBez,aBeschr," + t_sSchluessel + "\n" +
					" FROM varianten\n" +
					" JOIN basisartikel ON varianten.BasisArtikelID=basisartikel.BasisArtikelID" + cutSQL1);

				// Reopens t1 as an editable table keyed on PIdx so each row's aArtikelNummer2 can
				// be written back by Update.
				FenvitoDataTable t1 = new FenvitoDataTable(dbConn, "t1", "SELECT * FROM t1", null, new string[] { "PIdx" });
				for (t1.First(); !t1.EOF; t1.Next())
				{
					string s = t1.GetString("aArtikelNummer");
					string s2 = "";

					char cPrev = '\0';
					// Collapses runs of spaces to a single space; for example "AB  12   X" becomes
					// "AB 12 X".
					foreach (char c in s.ToCharArray())
					{
						if (c != ' ' || cPrev != ' ')
							s2 += c;
						cPrev = c;
					}

					((DataRecord)t1)["aArtikelNummer2"] = s2;
				}
				t1.Update();
			}
			else
			{
				// erste Auswahltabelle erzeugen
				dbConn.nonquery("CREATE TEMPORARY TABLE t1\n" +
					" SELECT (@a:=@a+1) AS PIdx,aArtikelNummer,aArtikelNummer2,aBez,aBeschr," + t_sSchluessel + "\n" +
					" FROM varianten\n" +
					" JOIN basisartikel ON varianten.BasisArtikelID=basisartikel.BasisArtikelID" + cutSQL1);
			}

			// Rows whose key came out empty would all match one another, so they are removed
			// before grouping.
			dbConn.nonquery("DELETE FROM t1 WHERE Schluessel=''");

			// zweite Auswahltabelle erzeugen
			dbConn.nonquery("CREATE TEMPORARY TABLE t2 SELECT * FROM t1");

			// eigentliche Auswahltabelle zusammensetzen
			string sSchluessel = "";
			string sAnzahl = "";
			string sKey = "";

			if (checkBox1.Checked)
			{
				// Artikelnummer1 ist gleich
				sSchluessel += "t1.aArtikelNummer=t2.aArtikelNummer";
				sAnzahl += "t1.aArtikelNummer";
			}

			if (wawi != null)
				wawi.Dispose();
			wawi = new WarteWin(Sprachtools.Translate("Bitte warten ..."), true);
			FenvitoDataTable t3;
			try
			{
				// The self-join pairs every row with each other row of the same key, giving
				// n·(n-1) pairs for n rows; CEIL(SQRT()) turns that back into n. For example 3
				// rows give 6 pairs, SQRT is about 2.45 and CEIL gives 3; keys held by a single
				// row produce no pair and are not listed.
				t3 = new FenvitoDataTable(dbConn,
					"SELECT t1.Schluessel,CEIL(SQRT(COUNT(*))) AS Anzahl,t1.aArtikelNummer,t1.aArtikelNummer2,t1.aBez,t1.aBeschr\n" +
					" FROM t1\n" +
					" JOIN t2 ON t1.Schluessel=t2.Schluessel AND t1.PIdx<>t2.PIdx\n" +
					" GROUP BY t1.Schluessel");
			}
			finally
			{
				wawi.Hide();
			}
			t3.First();

			this.lvArtikel.Items.Clear();

			while (!t3.EOF)
			{
				// Subitem order matches the designer columns: numbers 1 and 2, names 1 and 2,
				// count, and key.
				ListViewItem item = new ListViewItem(new string[6]);
				item.SubItems[0].Text = t3.GetString("aArtikelNummer");
				item.SubItems[1].Text = t3.GetString("aArtikelNummer2");
				item.SubItems[2].Text = t3.GetString("aBez");
				item.SubItems[3].Text = t3.GetString("aBeschr");
				item.SubItems[4].Text = t3.GetString("Anzahl");
				item.SubItems[5].Text = t3.GetString("Schluessel");
				this.lvArtikel.Items.AddOptimiert(item);

				t3.Next();
			}
			lvArtikel.Items.ShowAddedListViewItems();
			dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS t1");
			dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS t2");
			return true;
		}


		/// <summary>
		/// Joins the checked fields with all spaces removed; for example, with Artikel-Nr.1 and
		/// Bezeichnung1 checked it returns "CONCAT(REPLACE(aArtikelNummer,' ',''),REPLACE(aBez,'
		/// ','')) AS Schluessel". In MySQL a NULL field makes the whole key NULL, and such rows
		/// never match in the join.
		/// </summary>
		private string Helper()
		{
			List<string> fields = new List<string>();
			StringBuilder concat = new StringBuilder("CONCAT(");

			if (checkBox1.Checked)
				fields.Add("aArtikelNummer");
			if (checkBox2.Checked)
				fields.Add("aArtikelNummer2");
			if (checkBox3.Checked)
				fields.Add("aBez");
			if (checkBox4.Checked)
				fields.Add("aBeschr");

			// Set after the first field is written so that every later field is preceded by a
			// comma.
			bool bFirst = false;

			foreach (String s in fields)
			{
				if (bFirst)
					concat.Append(',');
				else
					bFirst = true;
				concat.AppendFormat("REPLACE({0},' ','')", s);
			}
			concat.Append(") AS Schluessel");

			return concat.ToString();
		}


		/// <summary>
		/// Returns Cancel when the dialog is dismissed, and otherwise Yes or No depending on
		/// whether Lizenzen accepts the key.
		/// </summary>
		private DialogResult LizenzGenerieren()
		{
			using (LizenzForm dlg = new LizenzForm())
			{
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return DialogResult.Cancel;

				ZephirDate zd = dlg.datePicker1.FenvitoValue;
				// An empty date picker means no expiry, so DateTime.MaxValue is used.
				DateTime dt = zd == null ? DateTime.MaxValue : zd.Date;

				// The key text is FeatureKey|date|customer|key id|directory, with fields separated
				// by '|'; the trimmed key id must have at least five characters because its first
				// five are dropped.
				string plainKeyContent = soliZ.FeatureKey + "|" + dt.ToShortDateString() + "|" + dlg.tbKunde.Text.Trim()
					+ "|" + dlg.tbKeyID.Text.Trim().Substring(5)
					+ "|" + dlg.tbVerzeichnis.Text.Trim();
				// Only the Base64 SHA-512 hash of the password, taken over its bytes in the system
				// default encoding, is passed on.
				string passwordHash = Convert.ToBase64String(new SHA512Managed().ComputeHash(Encoding.Default.GetBytes(dlg.tbPassword.Text)));

				if (Lizenzen.CheckExtendedFeature(-2, plainKeyContent, passwordHash))
					return DialogResult.Yes;
				return DialogResult.No;
			}
		}


		private bool LizenzImportieren()
		{
			SoftLizenz licSoli;
			try
			{
				licSoli = soliZ;
			}
			catch
			{
				return false;
			}

			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = "Lizenzdateien (*.xml)|*.xml";
				dlg.DefaultExt = "xml";
				// Suggests a file name built from the license keys with a trailing wildcard, so
				// matching files are offered in the dialog.
				dlg.FileName = Sprachtools.Translate("FENVITO-Avenue Lizenz ") + licSoli.Key1 + "-" + licSoli.Key2 + "*";
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return false;

				string sXml = "";
				WarteWin w = null;
				try
				{
					w = new WarteWin(Sprachtools.Translate("Die Lizenz wird eingelesen..."), false);
					w.Show(this);

					using (FileStream fs = new FileStream(dlg.FileName, FileMode.Open, FileAccess.Read))
					using (StreamReader sr = new StreamReader(fs, Encoding.Default))
					{
						sXml = sr.ReadToEnd();
						w.PerformStep();
					}

					using (XmlReader xr = XmlReader.Create(new StringReader(sXml)))
					{
						// ReadElementString reads the elements in sequence, so the file must hold
						// key1, key2, valid_to, report, customer and key-id in this order directly
						// under the root.
						xr.ReadStartElement("fenvito_avenue_license");
						string key1 = xr.ReadElementString("key1");
						int key2 = Convert.ToInt32(xr.ReadElementString("key2"));
						DateTime dt = Convert.ToDateTime(xr.ReadElementString("valid_to"));
						string report = xr.ReadElementString("report");
						string customer = xr.ReadElementString("customer");
						string keyID = xr.ReadElementString("key-id");

						xr.ReadToFollowing("data");
						const int BUFSIZE = 1024;
						byte[] buffer = new byte[BUFSIZE];
						// One read into a 1024-byte buffer, so at most 1024 decoded bytes are kept
						// as data.
						int len = xr.ReadElementContentAsBase64(buffer, 0, BUFSIZE);
						byte[] data = new byte[len];
						Array.Copy(buffer, data, len);

						// The two end-element reads close the data element and then the
						// fenvito_avenue_license root, so the file must keep that element order.
						xr.ReadEndElement();
						xr.ReadEndElement();
						w.PerformStep();

						// Lizenz einfügen oder updaten
						FenvitoDate old_zd = licSoli.GetValidTo(this.dbConn, key1, key2);
						if (old_zd != null)
						{
							// An existing license valid as long as or longer than the new one is
							// overwritten only after the user confirms; a shorter one is updated
							// without asking.
							if (old_zd.Date >= dt)
							{
								w.Hide();
								if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie die vorhandene Lizenz überschreiben?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
									return false;
								w.Show(this);
							}
							licSoli.UpdateSoftLicense(this.dbConn, key1, key2, report, dt, data);
						}
						else
						{
							licSoli.InsertSoftLicense(this.dbConn, key1, key2, report, dt, data);
						}
						w.PerformStep();
					}
					// Reloads the license so that LizenzStatus and ValidTo below reflect the
					// record just written.
					licSoli.RefreshLicense();

					// On success the window is closed here and w is set to null, so the finally
					// block does not close it again.
					if (w != null)
					{
						w.bDenyClosing = false;
						w.Close();
						w = null;

						string s;
						MessageBoxIcon mbi;
						if (licSoli.LizenzStatus == SoftLizenzStatus.Gültig)
						{
							s = Sprachtools.Translate(" und der Spezialbericht aktiviert.");
							mbi = MessageBoxIcon.Asterisk;
						}
						else
						{
							s = Sprachtools.Translate(",\nder gewählte Spezialbericht konnte aber NICHT aktiviert werden.");
							// The expiry reason is added only when today's date is past ValidTo.
							if (DateTime.Now.Date > soliZ.ValidTo.Date)
								s += Sprachtools.Translate("\r(Grund: Die Gültigkeit ist abgelaufen.)");
							mbi = MessageBoxIcon.Exclamation;
						}
						FenvitoEvents.Notification(Sprachtools.Translate("Die Lizenz wurde erfolgreich eingelesen") + s, Sprachtools.S_Hinweis, mbi);
						btnDuplikate.Enabled = true;
					}
				}
				catch (Exception e)
				{
					if (w != null)
					{
						w.bDenyClosing = false;
						w.Close();
						w = null;
					}
					StringBuilder sb = new StringBuilder();
					sb.Append(e.Message);
					// When a DatabaseLibrary error contains the translated "access denied" text
					// without its trailing period, a hint about missing database rights is
					// appended.
					if ((e.Source == "DatabaseLibrary") && (e.Message.IndexOf(Sprachtools.Translate("Zugriff verweigert.").Replace(".", "")) != -1))
						sb.Append(Sprachtools.Translate(", unzureichende Datenbank-Berechtigung."));

					FenvitoEvents.Notification(
						Sprachtools.Translate("Die Lizenz konnte nicht aktiviert werden:")
							+ "\r\n  " + sb.ToString(), Sprachtools.S_Fehler, MessageBoxIcon.Error);
					Trace.WriteLine(e.Message);
					return false;
				}
				finally
				{
					if (w != null)
					{
						w.bDenyClosing = false;
						w.Close();
					}
				}
				return false;
			}
		}


		private bool LizenzLöschen()
		{
			MessageBox.Show(this, Sprachtools.Translate("Möchten sie die Lizenz wirklich löschen?"), Sprachtools.Translate("Spezial-Lizenz löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			return false;
		}


		/// <summary>
		/// Builds nested REPLACE calls that collapse double spaces in aArtikelNummer twice and then
		/// remove one space on either side of each separator. Example: with "+-/" there are 3
		/// distinct characters, so 6 REPLACE( prefixes are written, each matched by one closing
		/// pair appended below. Spaces and repeated characters are skipped so that the opening and
		/// closing counts stay equal.
		/// </summary>
		private string TrennzeichenHelper()
		{
			List<char> listTrennzeichen = new List<char>();
			foreach (char c in textBox1.Text.ToCharArray())
			{
				if (c != ' ' && !listTrennzeichen.Contains(c))
					listTrennzeichen.Add(c);
			}

			int iCount = listTrennzeichen.Count * 2;

			StringBuilder sb = new StringBuilder();
			string s = "REPLACE(";

			for (int i = 0; i < iCount; i++)
			{
				sb.Append(s);
			}
			// Two passes reduce up to four spaces to one; for example "A    B" becomes "A  B" and
			// then "A B".
			sb.Append("REPLACE(REPLACE(aArtikelNummer,'  ',' '),'  ',' ')");

			foreach (char c in listTrennzeichen)
			{
				sb.Append(",' ").Append(c).Append("','").Append(c).Append("')");
				sb.Append(",'").Append(c).Append(" ','").Append(c).Append("')");
			}

			return sb.ToString();
		}


		#region Tools/LizenzDropDownMethods

		private void tsLizenzDropDown_LizenzImport_Click(object sender, EventArgs e)
		{
			this.LizenzImportieren();

		}

		private void tsLizenzDropDown_LizenzGenerieren_Click(object sender, EventArgs e)
		{
			string sMsg;
			MessageBoxIcon mbIcon;

			// Cancel and Ignore end silently; any result other than Yes is reported as a failure
			// together with the last license error.
			switch (this.LizenzGenerieren())
			{
				case DialogResult.Cancel:
				case DialogResult.Ignore:
					return;

				case DialogResult.Yes:
					mbIcon = MessageBoxIcon.Information;
					sMsg = Sprachtools.Translate("Die Lizenz wurde erfolgreich generiert.");
					break;

				case DialogResult.No:
				default:
					mbIcon = MessageBoxIcon.Error;
					sMsg = Sprachtools.Translate("Das Generieren der Lizenz ist fehlgeschlagen.\r") + Lizenzen.Get_LastError();
					break;
			}
			FenvitoEvents.Notification(sMsg, Sprachtools.Translate("Lizenz generieren"), mbIcon);
		}

		private void tsLizenzDropDown_RemoveLizenz_Click(object sender, EventArgs e)
		{
			LizenzLöschen();

		}
		#endregion


		private void Artikel_Kopierdienst_Form_Shown(object sender, EventArgs e)
		{
			this.WindowState = FormWindowState.Maximized;
		}


		private void btnArtikelKopieren_Click(object sender, EventArgs e)
		{
			string sBemerkung = Sprachtools.Translate("'Dienst:Artikel kopieren und archivieren'");

			// sBemerkung already carries its own quotes, so it is used directly as an SQL string
			// literal to find the latest earlier run of this service.
			object o = dbConn.getScalar("SELECT Zeitpunkt FROM dbwartung WHERE eTyp=2 AND aBemerkung=" + sBemerkung + " ORDER BY WartungID DESC LIMIT 1");
			if (o != null)
			{
				// Dienst mit selbem Namen wurde zwischenzeitlich schon einmal gestartet.
				if (MessageBox.Show(this, Sprachtools.Translate("Dieser Dienst wurde zum Zeitpunkt '{0}' schon einmal ausgeführt.\nMöchten sie diesen Dienst wirklich noch einmal starten?", Convert.ToDateTime(o).ToString()),
					Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;
			}

			if (MessageBox.Show(this,
				Sprachtools.Translate("Möchten sie wirklich alle nicht archivierten Artikel duplizieren und\ndie Originale archivieren?"),
				Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;

			// Every matching base article is taken once; the progress bar maximum is taken from
			// this list's size.
			IList l = this.dbConn.getSingleColumn_Raw("SELECT DISTINCT ba.BasisArtikelID" +
					" FROM basisartikel ba JOIN varianten v ON ba.BasisArtikelID=v.BasisArtikelID WHERE ba.bArchiv=0"
					+ " AND v.TechnologieID IS NULL AND v.aArtikelNummer<>'0' AND v.aBez<>'" + Sprachtools.Translate("Artikel Voreinstellungen") + "'"
				);


			this.dbConn.BeginTransaction();
			wawi = new WarteWin(Sprachtools.Translate("Artikel werden kopiert ..."));
			wawi.progressBar1.Maximum = l.Count;
			wawi.progressBar1.Minimum = 0;
			wawi.progressBar1.Step = 1;
			wawi.Show(this);
			Application.DoEvents();

			int iCount = 0;
			int iError = 0;


			FenvitoEvents.BeginCacheEvents();


			// Every article is copied and archived inside the one transaction opened above and
			// committed only after the loop.
			foreach (int i in l)
			{
				try
				{
					BasisArtikel ba = new BasisArtikel(User.Current, i);
					// Only the first variant of each base article is used to build the new name
					// and description.
					Artikelstamm.Artikel a = ba.Varianten[0];

					// den fertigen Artikel duplizieren
					BasisArtikel ba2 = new BasisArtikel(ba, true, true);
					Artikelstamm.Artikel a2 = ba2.Varianten[0];


					// altes ba archivieren
					if (!ba.Editiermodus)
						ba.QueryEditmode();
					ba.Archiv = true;
					ba.Save();
					ba.LeaveEditmode();


					// neues ba2 bearbeiten
					if (!ba2.Editiermodus)
						ba2.QueryEditmode();
					// The copy becomes a production article, named "number 1 | number 2" and
					// described as "name 1 | name 2"; for example "4711" and " A-12 " give "4711 |
					// A-12".
					a2.BasisArtikel.ArtikelTyp = ArtikelTyp.Produktionsartikel;
					string sKZ = a.Artikelnummer;
					if (!string.IsNullOrEmpty(a.Artikelnummer2))
					{
						string s = a.Artikelnummer2.Trim();
						sKZ += " | " + s;
					}
					a2.Bezeichnung = sKZ;

					sKZ = a.Bezeichnung;
					if (!string.IsNullOrEmpty(a.Beschreibung))
					{
						string s = a.Beschreibung.Trim();
						sKZ += " | " + s;
					}
					a2.Beschreibung = sKZ;
					ba2.Save();
					ba2.LeaveEditmode();

					if (ppsControl == null)
						ppsControl = ObjectSupport.ObjectLoader(Dlls.PPS, "PPS.Produktionsartikel.ProdArtikelControl") as IPPSControl;
					if (ppsControl != null)
					{
						ppsControl.DatensatzAnlegen(ba2);
						iCount++;
					}

					wawi.progressBar1.PerformStep();
					Application.DoEvents();
				}
				catch (Exception ex)
				{
					// The rollback discards everything done since the last BeginTransaction,
					// including earlier successful copies, so the counter restarts at zero and a
					// fresh transaction continues with the next article.
					iError++;
					iCount = 0;
					this.dbConn.Rollback();
					this.dbConn.BeginTransaction();
					wawi.Hide();
					FenvitoEvents.Notification(ex.Message);
				}
			}
			this.dbConn.Commit();
			wawi.Hide();
			FenvitoEvents.EndCacheEvents(FenvitoBaseForm4.MainWindow);

			// The run is logged only when at least one copy got a production record, so the re-run
			// warning appears only after such a run.
			if (iCount > 0)
				this.dbConn.nonquery("INSERT INTO dbwartung SET eTyp=2,Zeitpunkt=" + DbTools.DateTimeToDBValueApostr(DateTime.Now)
					+ ",aBemerkung=" + sBemerkung + ",aVersion='" + Application.ProductVersion + "'");


			MessageBox.Show(this, Sprachtools.Translate("Der Vorgang wurde {0} abgeschlossen.\nEs wurden {1} Artikel kopiert und deren Originale archiviert."
				, iError == 0 ? Sprachtools.Translate("erfolgreich") : Sprachtools.Translate("mit {0} Fehler(n)", iError), iCount),
				Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}


		private void btnDuplikate_Click(object sender, EventArgs e)
		{
			DuplikateFinden();
		}


		/// <summary>
		/// Searches the article window for the selected row's values in the checked fields; for
		/// example, with boxes 1 and 3 checked it searches "4711 Schraube".
		/// </summary>
		private void lvArtikel_ItemActivate(object sender, EventArgs e)
		{
			if (lvArtikel.SelectedItems == null || lvArtikel.SelectedItems.Count == 0)
				return;
			try
			{
				// Reuses an open article window when there is one; otherwise a new one is created
				// and added as an MDI child.
				ArtikelFormular f = MdiHelper.CheckFormularInstance_ReturnForm(typeof(ArtikelFormular), null, true) as ArtikelFormular;
				if (f == null)
				{
					f = new ArtikelFormular();
					MdiHelper.EndAddChild(f);
				}

				int count = 0;
				int one = 0;
				string sTxt = "";

				ListViewItem item = lvArtikel.SelectedItems[0];
				if (checkBox1.Checked)
				{
					count++;
					one = 1;
					sTxt = item.SubItems[0].Text;
				}
				if (checkBox2.Checked)
				{
					count++;
					one = 2;
					sTxt += " " + item.SubItems[1].Text;
				}
				if (checkBox3.Checked)
				{
					count++;
					one = 3;
					sTxt += " " + item.SubItems[2].Text;
				}
				if (checkBox4.Checked)
				{
					count++;
					one = 4;
					sTxt += " " + item.SubItems[3].Text;
				}

				f.Suchpanel.tbSuchText.Text = sTxt.Trim();
				f.Suchpanel.SucheBeginnen();
				// With exactly one field checked, the search field is set to that field's position
				// (1 to 4); otherwise it is set to index 0. This happens after SucheBeginnen has
				// been called.
				f.Suchpanel.cobSuchFelder.SelectedIndex = count == 1 ? one : 0;
			}
			catch (Exception ex)
			{
				// Ends the pending child addition, then swallows only license errors and rethrows
				// every other exception.
				MdiHelper.EndAddChild(null);
				if (!(ex is LicenseException))
					throw;
			}
		}
	}
}
