/*
 * Shows staff and temporary workers as checkable rows and, when the dialog closes with OK, runs
 * the monthly closing for every checked row. The constructor builds two object lists, either from
 * the number strings it is given or, when an argument is null, from the lists held by the
 * Monatsabschluss object. MaskenLaden then adds one row per object and stores the object in the
 * row's Tag. The execute button sets DialogResult to OK, and OnClosing does the actual work. It
 * asks for confirmation, shows a StatusDialog, and calls MonatsabschlussDurchführen for each
 * checked row, stopping at the first failure. An exception cancels the close so the user can
 * correct the selection.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary;

namespace PersonalModul.PersonalEinrichtung.Monatsabschluss
{
	using Leiharbeiter = PersonalModul.Leiharbeiter.Leiharbeiter;
	/// <summary>
	/// Dialog zur Selektierung des abzuschliessenden Mitarbeiters
	/// </summary>
	/// <since>28.01.08</since>
	public class MonatsabschlussDialog : FenvitoBaseDialog
	{
		private System.ComponentModel.IContainer components;
		private GroupBox groupBox1;	
		private Button buAlleDeselektieren;		
		private FenvitoLabel laDeselekt;		
		private FenvitoLabel laSelekt;		
		private Button buAlleSelektieren;
		private Button buAbbrechen;
		private Button buJahresabschluss;
		private GroupBox groupBox2;
		private FenvitoListView lvPersonal;
		private ColumnHeader chCheck;
		private ColumnHeader chPersNr;
		private ColumnHeader chName;
		private ColumnHeader chAbteilung;
		private ColumnHeader chFunktion;
		private Button buDeselect;
		private FenvitoLabel laSelect;
		private Button buSelect;
		private Button buCancel;
		private Button buDurchführen;

		#region Declarations

		/// <summary>
		/// enthaelt den StatusDialog
		/// </summary>
		public StatusDialog statdialog = null;
		/// <summary>
		/// enthaelt die Monatsabschluss-Klasse
		/// </summary>
		public Monatsabschluss mon = null;
		/// <summary>
		/// Holds Personal objects, which become row Tags. The constructor may replace this list
		/// with the Monatsabschluss object's own list, and then both share the same list object.
		/// </summary>
		private IList personalListe = new ArrayList();
		/// <summary>
		/// Holds Leiharbeiter objects, used the same way as personalListe.
		/// </summary>
		private IList leiharbeiterListe = new ArrayList();
		/// <summary>
		/// das aktuelle abzuschliessende Jahr
		/// </summary>
		private int aktAbschlussJahr;
		/// <summary>
		/// der aktuelle abzuschliessende Monat
		/// </summary>
		private int aktAbschlussMonat;
		/// <summary>
		/// Datenbankverbindung
		/// </summary>
		DatabaseLibrary.DB_Connection dbConn;

		#endregion
		/// <summary>
		///  Gibt die verwendeten Ressourcen frei.
		/// </summary>
		/// <param name="disposing">Bestimmt, ob die verwalteten Ressourcen verworfen werden sollten.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
				  components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonatsabschlussDialog));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.buDeselect = new System.Windows.Forms.Button();
			this.laSelect = new WindowsControlLibrary.FenvitoLabel();
			this.buSelect = new System.Windows.Forms.Button();
			this.lvPersonal = new WindowsControlLibrary.FenvitoListView();
			this.chCheck = new System.Windows.Forms.ColumnHeader();
			this.chPersNr = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chAbteilung = new System.Windows.Forms.ColumnHeader();
			this.chFunktion = new System.Windows.Forms.ColumnHeader();
			this.buCancel = new System.Windows.Forms.Button();
			this.buDurchführen = new System.Windows.Forms.Button();
			this.buAlleDeselektieren = new System.Windows.Forms.Button();
			this.laDeselekt = new WindowsControlLibrary.FenvitoLabel();
			this.laSelekt = new WindowsControlLibrary.FenvitoLabel();
			this.buAlleSelektieren = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.buJahresabschluss = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.buAlleDeselektieren);
			this.groupBox1.Controls.Add(this.laDeselekt);
			this.groupBox1.Controls.Add(this.laSelekt);
			this.groupBox1.Controls.Add(this.buAlleSelektieren);
			this.groupBox1.Controls.Add(this.buAbbrechen);
			this.groupBox1.Controls.Add(this.buJahresabschluss);
			this.groupBox1.Location = new System.Drawing.Point(-41, -103);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(492, 660);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.buDeselect);
			this.groupBox2.Controls.Add(this.laSelect);
			this.groupBox2.Controls.Add(this.buSelect);
			this.groupBox2.Controls.Add(this.lvPersonal);
			this.groupBox2.Controls.Add(this.buCancel);
			this.groupBox2.Controls.Add(this.buDurchführen);
			this.groupBox2.Location = new System.Drawing.Point(48, 108);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(400, 444);
			this.groupBox2.TabIndex = 17;
			this.groupBox2.TabStop = false;
			// 
			// buDeselect
			// 
			this.buDeselect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buDeselect.Image = ((System.Drawing.Image)(resources.GetObject("buDeselect.Image")));
			this.buDeselect.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buDeselect.Location = new System.Drawing.Point(8, 16);
			this.buDeselect.Name = "buDeselect";
			this.buDeselect.Size = new System.Drawing.Size(24, 24);
			this.buDeselect.TabIndex = 15;
			this.buDeselect.Visible = false;
			this.buDeselect.Click += new System.EventHandler(this.buDeselect_Click);
			// 
			// laSelect
			// 
			this.laSelect.Location = new System.Drawing.Point(40, 24);
			this.laSelect.Name = "laSelect";
			this.laSelect.Size = new System.Drawing.Size(120, 16);
			this.laSelect.TabIndex = 13;
			this.laSelect.Text = "Alle selektieren";
			this.laSelect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buSelect
			// 
			this.buSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buSelect.Image = ((System.Drawing.Image)(resources.GetObject("buSelect.Image")));
			this.buSelect.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buSelect.Location = new System.Drawing.Point(8, 16);
			this.buSelect.Name = "buSelect";
			this.buSelect.Size = new System.Drawing.Size(24, 24);
			this.buSelect.TabIndex = 12;
			this.buSelect.Click += new System.EventHandler(this.buSelect_Click);
			// 
			// lvPersonal
			// 
			this.lvPersonal.AllowColumnReorder = true;
			this.lvPersonal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvPersonal.BackColor = System.Drawing.SystemColors.Window;
			this.lvPersonal.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                               this.chCheck,
                                               this.chPersNr,
                                               this.chName,
                                               this.chAbteilung,
                                               this.chFunktion});
			this.lvPersonal.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPersonal.FullRowSelect = true;
			this.lvPersonal.GridLines = true;
			this.lvPersonal.HideSelection = false;
			this.lvPersonal.Location = new System.Drawing.Point(8, 48);
			this.lvPersonal.Name = "lvPersonal";
			this.lvPersonal.Protected = false;
			this.lvPersonal.Size = new System.Drawing.Size(384, 352);
			this.lvPersonal.TabIndex = 3;
			this.lvPersonal.UseCompatibleStateImageBehavior = false;
			this.lvPersonal.View = System.Windows.Forms.View.Details;
			this.lvPersonal.SelectedIndexChanged += new System.EventHandler(this.lvPersonal_SelectedIndexChanged);
			// 
			// chCheck
			// 
			this.chCheck.Text = "";
			this.chCheck.Width = 20;
			// 
			// chPersNr
			// 
			this.chPersNr.Text = "Nr.";
			this.chPersNr.Width = 55;
			// 
			// chName
			// 
			this.chName.Text = "Name";
			this.chName.Width = 120;
			// 
			// chAbteilung
			// 
			this.chAbteilung.Text = "Abteilung";
			this.chAbteilung.Width = 90;
			// 
			// chFunktion
			// 
			this.chFunktion.Text = "Funktion";
			this.chFunktion.Width = 90;
			// 
			// buCancel
			// 
			this.buCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buCancel.Location = new System.Drawing.Point(296, 412);
			this.buCancel.Name = "buCancel";
			this.buCancel.Size = new System.Drawing.Size(96, 24);
			this.buCancel.TabIndex = 2;
			this.buCancel.Text = "Abbrechen";
			this.buCancel.Click += new System.EventHandler(this.buCancel_Click);
			// 
			// buDurchführen
			// 
			this.buDurchführen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buDurchführen.Location = new System.Drawing.Point(104, 412);
			this.buDurchführen.Name = "buDurchführen";
			this.buDurchführen.Size = new System.Drawing.Size(184, 24);
			this.buDurchführen.TabIndex = 1;
			this.buDurchführen.Text = "Monatsabschluss durchführen";
			this.buDurchführen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buDurchführen.Click += new System.EventHandler(this.buDurchführen_Click);
			// 
			// buAlleDeselektieren
			// 
			this.buAlleDeselektieren.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buAlleDeselektieren.Image = ((System.Drawing.Image)(resources.GetObject("buAlleDeselektieren.Image")));
			this.buAlleDeselektieren.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buAlleDeselektieren.Location = new System.Drawing.Point(8, 16);
			this.buAlleDeselektieren.Name = "buAlleDeselektieren";
			this.buAlleDeselektieren.Size = new System.Drawing.Size(24, 24);
			this.buAlleDeselektieren.TabIndex = 15;
			this.buAlleDeselektieren.Visible = false;
			// 
			// laDeselekt
			// 
			this.laDeselekt.Location = new System.Drawing.Point(40, 24);
			this.laDeselekt.Name = "laDeselekt";
			this.laDeselekt.Size = new System.Drawing.Size(128, 16);
			this.laDeselekt.TabIndex = 14;
			this.laDeselekt.Text = "Alle deselektieren";
			this.laDeselekt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.laDeselekt.Visible = false;
			// 
			// laSelekt
			// 
			this.laSelekt.Location = new System.Drawing.Point(40, 24);
			this.laSelekt.Name = "laSelekt";
			this.laSelekt.Size = new System.Drawing.Size(88, 16);
			this.laSelekt.TabIndex = 13;
			this.laSelekt.Text = "Alle selektieren";
			this.laSelekt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buAlleSelektieren
			// 
			this.buAlleSelektieren.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buAlleSelektieren.Image = ((System.Drawing.Image)(resources.GetObject("buAlleSelektieren.Image")));
			this.buAlleSelektieren.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buAlleSelektieren.Location = new System.Drawing.Point(8, 16);
			this.buAlleSelektieren.Name = "buAlleSelektieren";
			this.buAlleSelektieren.Size = new System.Drawing.Size(24, 24);
			this.buAlleSelektieren.TabIndex = 12;
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(388, 628);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(96, 24);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// buJahresabschluss
			// 
			this.buJahresabschluss.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buJahresabschluss.Location = new System.Drawing.Point(204, 628);
			this.buJahresabschluss.Name = "buJahresabschluss";
			this.buJahresabschluss.Size = new System.Drawing.Size(176, 24);
			this.buJahresabschluss.TabIndex = 1;
			this.buJahresabschluss.Text = "Jahresabschluss durchführen";
			this.buJahresabschluss.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MonatsabschlussDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(410, 455);
			this.Controls.Add(this.groupBox1);
			this.Name = "MonatsabschlussDialog";
			this.Text = "Monatsabschluss";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#region Constructors

		/// <summary>
		/// Konstruktor somit Initialisierung
		/// </summary>
		/// <param name="user">derzeit eingeloggter Benutzer</param>
		/// <param name="jahr">aktuelle abzuschliessende Jahr</param>
		/// <param name="monat">aktuelle abzuschliessende Monat</param>
		/// <param name="personal">zu abzuschliessendes Personal</param>
		/// <param name="leiharbeiter">zu abzuschliessendes Leiharbeiter</param>
		public MonatsabschlussDialog(Benutzerverwaltung.User user, int jahr, int monat, IList personal, IList leiharbeiter)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Turning on check boxes matters because OnClosing reads each row's Checked state to
			// decide which entries are processed.
			lvPersonal.CheckBoxes = true;

			this.aktAbschlussJahr = jahr;
			this.aktAbschlussMonat = monat;
			this.dbConn = user.Datenbankverbindung;

			// This must come before the list setup, because the null branches below take their
			// lists from mon.
			mon = new Monatsabschluss(user, jahr, monat);

			if (personal != null)
			{
				// Each element must be a string of digits. For example, "1042" becomes new
				// Personal(1042). A non-numeric string makes int.Parse throw, and a non-string
				// element makes the foreach cast throw.
				foreach (string persNr in personal)
				{
					personalListe.Add(new Personal(int.Parse(persNr)));
				}
			}
			else
			{
				// A null argument means all staff known to mon are offered. The reference is
				// assigned, so no copy is made.
				personalListe = mon.personalliste;
			}

			if (leiharbeiter != null)
			{
				foreach (string leihNr in leiharbeiter)
				{
					leiharbeiterListe.Add(new Leiharbeiter(int.Parse(leihNr)));
				}
			}
			else
			{
				leiharbeiterListe = mon.leiharbeiterliste;
			}

			// Runs last because it needs both lists to be set.
			MaskenLaden();
		}

		#endregion
		/// <summary>
		/// Füllt die Liste mit dem Personal und den Leiharbeitern.
		/// </summary>		
		private void MaskenLaden()
		{
			if(personalListe.Count != 0)
			{
				foreach (Personal pl in personalListe)
				{
					// The array holds one entry per column (five), so the row gets a subitem for
					// every column and SubItems can be indexed by each header's Index.
					ListViewItem item = new ListViewItem(new string[lvPersonal.Columns.Count]);
					item.Tag = pl;
					lvPersonal.Items.Add(item);
					// The prefix tells the kinds apart in the number column. For example, Nummer
					// 17 shows as "P 17" here, and a temporary worker 17 shows as "FP 17".
					item.SubItems[chPersNr.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("P {0}", pl.Nummer.ToString());
					item.SubItems[chName.Index].Text = pl.VollName;
					item.SubItems[chAbteilung.Index].Text = pl.Abteilung;
					item.SubItems[chFunktion.Index].Text = pl.Funktion;
				}
			}
			if(leiharbeiterListe.Count != 0)
			{
				foreach (Leiharbeiter leihl in leiharbeiterListe)
				{
					ListViewItem item = new ListViewItem(new string[lvPersonal.Columns.Count]);
					item.Tag = leihl;
					lvPersonal.Items.Add(item);
					item.SubItems[chPersNr.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("FP {0}", leihl.Nummer.ToString());
					item.SubItems[chName.Index].Text = leihl.VollName;
					item.SubItems[chAbteilung.Index].Text = leihl.Abteilung;
					item.SubItems[chFunktion.Index].Text = leihl.Funktion;
				}
			}
		}
		
		/// <summary>
		/// Dialog wird geschlossen. Monatabschluss wird durchgeführt.
		/// </summary>
		/// <param name="e">Cancel-Argument</param>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Only a close with DialogResult OK runs the closing. Cancel or any other result
			// simply closes the form.
			base.OnClosing (e);

			if (this.DialogResult == DialogResult.OK)
			{
				try
				{
					bool hatSelektiert = false;
					bool funktion = true;
					string name = "";
					
					foreach (ListViewItem li in lvPersonal.Items)
					{
						if (li.Checked) 
						{
							hatSelektiert = true;
							break;
						}
					}

					// This exception is caught below, reported through Notification, and cancels
					// the close, so the dialog stays open.
					if (!hatSelektiert) throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte markieren Sie mindestens einen Mitarbeiter/Fremdmitarbeiter."));
					
					// Button2 (No) is the default. Answering No sets DialogResult to Cancel and
					// returns, so the form closes without any closing being done.
					if (MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Möchten Sie den Monatsabschluss für den Monat {0}/{1} wirklich durchführen?", aktAbschlussMonat, aktAbschlussJahr), 
						WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"), 
						MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
					{
						DialogResult = DialogResult.Cancel;
						return;
					}

					int anzSelektiert = 0;
					foreach (ListViewItem li in lvPersonal.Items)
					{
						if (li.Checked) 
						{
							anzSelektiert++;
						}
					}
					
					statdialog = new StatusDialog();
					// The maximum is the checked count times ten, and each processed row calls
					// Schritt with that count. With 3 checked rows the maximum is 30, and
					// Schritt(3) is called three times.
					statdialog.MaximalWert(anzSelektiert*10);
					statdialog.Show();
					
					foreach(ListViewItem li in lvPersonal.Items)
					{
						if (li.Checked)
						{
							// Uses an exact type comparison, so a subclass instance falls through
							// to the else branch and counts as a failure.
							if (li.Tag.GetType() == typeof(Personal))
							{
								funktion = mon.MonatsabschlussDurchführen((Personal)li.Tag);
								statdialog.UpdateTextBox("Personal: " + ((Personal)li.Tag).VollName);
								statdialog.Schritt(anzSelektiert);
							}
							else if (li.Tag.GetType() == typeof(Leiharbeiter))
							{
								funktion = mon.MonatsabschlussDurchführen((Leiharbeiter)li.Tag);
								statdialog.UpdateTextBox("Fremdpersonal: " + ((Leiharbeiter)li.Tag).VollName);
								statdialog.Schritt(anzSelektiert);
							}
							else
							{
								funktion = false;
							}
						}
						// This check also runs for unchecked rows, but funktion still holds the
						// previous result there. It only triggers right after a failed checked
						// row. Example: A checked and succeeds, B unchecked, C checked and fails;
						// the loop breaks at C with name set to C's name, and later rows are not
						// processed.
						if (!funktion)
						{
							if (li.Tag.GetType() == typeof(Personal))
							{
								name = ((Personal)li.Tag).VollName;
								break;
							}
							
							if (li.Tag.GetType() == typeof(Leiharbeiter))
							{
								name = ((Leiharbeiter)li.Tag).VollName;
								break;
							}

							// Used when the Tag is neither a Personal nor a Leiharbeiter.
							name = "-nicht definiert-";
							break;
						}
					}
					// The status window is closed before either message box appears.
					statdialog.Close();
					// In the failure case the form still closes with OK, because only an exception
					// sets e.Cancel.
					if (funktion)
					{
						MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Monatsabschluss wurde für alle gewählten Mitarbeiter/Fremdmitarbeiter erfolgreich durchgeführt."), WindowsControlLibrary.Globalization.Sprachtools.Translate("Information"), 
							MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es trat ein Fehler bei \"{0}\" auf.\nBitte überprüfen Sie dessen Eingaben.", name), 
							WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				catch (Exception ex)
				{
					// statdialog is still null if the exception came before it was created, for
					// example when no row was checked.
					if (statdialog != null) statdialog.Close();
					FenvitoEvents.Notification(ex, WindowsControlLibrary.Globalization.Sprachtools.Translate("Eingabefehler"));
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Hebt die Markierung aller Elemente im ListView auf.
		/// </summary>
		/// <param name="sender">.</param>
		/// <param name="e">.</param>
		private void buDeselect_Click(object sender, EventArgs e)
		{
			// laSelect and one of the two overlapping buttons are shared by both toggle handlers.
			// Each handler swaps the buttons' visibility and the label text, so only the matching
			// action is offered.
			foreach(ListViewItem li in lvPersonal.Items)
			{
				li.Checked = false;
			}

			buDeselect.Visible = false;
			buSelect.Visible = true;
			laSelect.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Alle selektieren");
		}

		/// <summary>
		/// Die im ListView anwählbaren Elemente werden selektiert.
		/// </summary>
		/// <param name="sender">.</param>
		/// <param name="e">.</param>
		private void buSelect_Click(object sender, EventArgs e)
		{
			foreach(ListViewItem li in lvPersonal.Items)
			{
				li.Checked = true;
			}
			
			buDeselect.Visible = true;
			buSelect.Visible = false;
			laSelect.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Alle deselektieren");
		}
		
		/// <summary>
		/// OK-Button.
		/// </summary>
		/// <param name="sender">.</param>
		/// <param name="e">.</param>
		private void buDurchführen_Click(object sender, EventArgs e)
		{
			// Setting DialogResult on a modally shown form closes it, and that triggers OnClosing,
			// where the closing is carried out.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Cancel-Button.
		/// </summary>
		/// <param name="sender">.</param>
		/// <param name="e">.</param>
		private void buCancel_Click(object sender, EventArgs e)
		{
			// Any result other than OK makes OnClosing skip the closing.
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Kehrt die Markierung der ausgewählten Einträge um.
		/// </summary>
		/// <param name="sender">.</param>
		/// <param name="e">.</param>
		private void lvPersonal_SelectedIndexChanged(object sender, EventArgs e)
		{
			foreach( ListViewItem li in lvPersonal.SelectedItems )
			{
				// Selecting a row toggles the check state of the focused row only, so clicking a
				// row works like clicking its checkbox. The event also fires when the selection is
				// cleared, but then SelectedItems is empty.
				if( li != lvPersonal.FocusedItem ) continue;
				li.Checked = !li.Checked;
			}		
        }		
	}
}
