/*
 * Lets the user create or edit an article option for one base article: pick a global option, name
 * it, then tick which of its values apply, each with six price-list amounts and a percent flag.
 * The ucOption picker's AuswahlGeändert event rebuilds the grid through InitDataGrid, which fills
 * one row per value of the chosen global option. glWerteId maps each global value ID to the option
 * value already stored for it; it preselects rows and supplies their prices, and on save it
 * decides between insert, update and delete. On OK, OnClosing validates the input and then calls
 * NewAO when artikelOption is null, otherwise EditAO. A failed save cancels the close, and a
 * successful one makes the base article reload its options.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.GlobaleOptionen;

namespace WaWi.Artikel.Optionen
{
	/// <summary>
	/// Summary description for ArtikelOptionDialog.
	/// </summary>
	public class ArtikelOptionDialog : ZephirDialog
	{
    #region Felder
		/// <summary>
		/// Passed to every ArtikelOption2 and ArtikelOptionsWert2 this dialog creates.
		/// </summary>
		private User user;
		/// <summary>
		/// Taken from the user; its transactions wrap the creation of the option in NewAO and the
		/// deletions in EditAO.
		/// </summary>
		private DB_Connection dbConn;

		/// <summary>
		/// Null means the dialog is creating a new option, and OnClosing uses exactly this test to
		/// choose NewAO over EditAO.
		/// </summary>
		private ArtikelOption2 artikelOption;
		/// <summary>
		/// Its ID becomes the owner of a new option, and its OptionenLaden runs after every
		/// successful save.
		/// </summary>
		private BasisArtikel basisartikel;

		/// <summary>
		/// Hashtabelle über die Globalen-Wert-ID. Wird benötigt um nachher die Artikeloptionswerte zu löschen.
		/// </summary>
		private System.Collections.Hashtable glWerteId;

		/// <summary>
		/// These names are the DataTable column names built in InitDataGrid and must equal the
		/// MappingName values of the designer's column styles. OBJECT has no column style, so the
		/// DataGrid keeps that column hidden.
		/// </summary>
		private const string ISPROZENT = "IsProzent";
		private const string OBJECT = "Object";
		private const string PL1 = "PL1";
		private const string PL2 = "PL2";
		private const string PL3 = "PL3";
		private const string PL4 = "PL4";
		private const string PL5 = "PL5";
		private const string PL6 = "PL6";
		private const string SELECT = "Select";
		private const string WERT = "Wert";

	#endregion Felder

	#region Kontrollvariablen

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbOptionsname;
    private GroupBox groupBox1;
    private DataGridTableStyle dgtsWerte;
    private DataGridTextBoxColumn dgtbcPL1;
    private DataGridTextBoxColumn dgtbcPL2;
    private DataGridTextBoxColumn dgtbcPL3;
    private DataGridTextBoxColumn dgtbcPL4;
    private DataGridTextBoxColumn dgtbcPL5;
    private DataGridTextBoxColumn dgtbcPL6;
    private DataGridBoolColumn dgbcIsProzent;
		private WindowsControlLibrary.BaseControls.ZephirDataGrid dgWerte;
    private DataGridBoolColumn dgbcSelect;
    private DataGridTextBoxColumn dgtbcWert;
    /// <summary>
    /// Its AuswahlGeändert event is wired to ucOption_AuswahlGeändert, which rebuilds the grid.
    /// </summary>
    private OptionenPicker ucOption;

	#endregion Kontrollvariablen

    #region Konstruktoren
    /// <summary>
		/// Nicht verwenden!!!
		/// </summary>
    public ArtikelOptionDialog()
    {
      // Only the controls are built here; user, dbConn, basisartikel and glWerteId stay null.
      InitializeComponent();

      User buffer = User.Current;
    }


    /// <summary>
		/// Konstruktor der zur Anlage neuer ArtikelOptionen dient.
		/// </summary>
		/// <param name="User"></param>
		/// <param name="BA"></param>
		public ArtikelOptionDialog(User User, BasisArtikel BA)
		{      
      // Both arguments are checked before any field is set or any control is built.
      if (User == null)
      {
        throw new ArgumentNullException(Sprachtools.Translate("user"),
          Sprachtools.Translate("Es muss ein Benutzer angegeben werden."));
      }
      if (BA == null)
      {
        throw new ArgumentNullException(Sprachtools.Translate("ba"),
          Sprachtools.Translate("Es muss ein Basisartikel angegeben werden."));
      }

			this.user = User;
			this.dbConn = user.Datenbankverbindung;

			InitializeComponent();

			this.basisartikel = BA;
			// Tints the editor of the read-only Wert column.
			this.dgtbcWert.TextBox.BackColor = Color.Beige;
      this.glWerteId = new System.Collections.Hashtable();

      // basisartikel and glWerteId are set above, so OnClosing and InitDataGrid work
      // whether or not a current user is set.
      if (User.Current == null) return;
		}

	
		/// <summary>
		/// Konstruktor der zum Bearbeiten einer bestehenden ArtikelOption dient.
		/// </summary>
		/// <param name="User"></param>
		/// <param name="BA"></param>
		/// <param name="AO"></param>
		public ArtikelOptionDialog(User User, BasisArtikel BA, ArtikelOption2 AO) : this(User, BA)
		{			
			if (AO == null)
			{
        throw new ArgumentNullException(Sprachtools.Translate("ao"),
          Sprachtools.Translate("ArtikelOption darf nicht null sein."));
			}					
      this.artikelOption = AO;
    
      this.Text = Sprachtools.Translate("Artikeloption bearbeiten");    
			this.tbOptionsname.Text = this.artikelOption.Bezeichnung;

      foreach (ArtikelOptionsWert2 AOW in this.artikelOption.OptionsWerte)
			{
				// Each GlobalerWertID may occur only once, because Hashtable.Add throws on a
				// duplicate key.
				glWerteId.Add(AOW.GlobalerWertID, AOW);
			}

      // glWerteId and the name are filled before the picker gets its option. InitDataGrid reads
      // glWerteId to preselect rows, and ucOption_AuswahlGeändert only writes a name into an empty
      // text box. Protected keeps the option type of an existing option fixed.
      this.ucOption.Protected = true;
      this.ucOption.GlobaleOptionID = AO.GlobaleOptionID;
		}

    #endregion Konstruktoren  

    /// <summary>
    /// Null for a new dialog until NewAO succeeds; NewAO resets it to null again after a failed
    /// save.
    /// </summary>
    public ArtikelOption2 ArtikelOption
    {
      get { return this.artikelOption; }
    }

    /// <summary>
    /// With no rows it returns true. With rows, one ticked row is enough: three rows with only the
    /// second ticked gives true, and none ticked gives false.
    /// </summary>
    private bool CheckIfChecked()
    {
      // wenn es garkeine Werte gibt trotzdem OK
      if (this.dgWerte.Table != null && this.dgWerte.Table.Rows.Count == 0)
        return true;
      foreach (DataRow DR in this.dgWerte.Table.Rows)
      {
        if ((bool)DR[SELECT]) return true;
      }
      return false;
    }

    private bool EditAO()
		{
      // The new name is saved before any value is touched, so a duplicate name stops the method
      // before the grid is processed.
      this.artikelOption.Bezeichnung = this.tbOptionsname.Text;
			try
			{
				artikelOption.Save();
			}
			catch (ZephirDuplicateEntryException ex)
			{
				string message = "";

				// The error text is searched for "key 3", which is read as the name being taken,
				// just as in NewAO.
				if (Regex.IsMatch(ex.Message, "key 3"))
				{
					message = Sprachtools.Translate("Der Name für die Artikeloption ist bereits vergeben.");
				}
				else
				{
          message = Sprachtools.Translate("Die Artikeloption konnte nicht angelegt werden.");
				}

				MessageBox.Show(this, message, Sprachtools.S_Hinweis, 
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			
			// Collects every stored value that is still selected; anything in glWerteId that is
			// not in this list is deleted below.
			System.Collections.ArrayList behalten = new System.Collections.ArrayList();
			for (int i=0; i != this.dgWerte.Table.Rows.Count; i++)
			{
				DataRow DR = this.dgWerte.Table.Rows[i];
				if ((bool)DR[SELECT])
				{
          GlobalerWert GW = (GlobalerWert)DR[OBJECT];
					if (!this.glWerteId.ContainsKey(GW.ID))
					{
						// Recorded like a kept value, so a second OK after a failed delete saves it
						// again instead of inserting it twice.
						ArtikelOptionsWert2 neu = this.NewAOW(DR, GW);
						this.glWerteId.Add(GW.ID, neu);
						behalten.Add(neu);
					}
					else
					{
						ArtikelOptionsWert2 AOW = this.glWerteId[GW.ID] as ArtikelOptionsWert2;
            // Preisliste indices 0 to 5 hold the grid columns PL1 to PL6.
            AOW.Preisliste[0] = (decimal)DR[PL1];
            AOW.Preisliste[1] = (decimal)DR[PL2];
            AOW.Preisliste[2] = (decimal)DR[PL3];
            AOW.Preisliste[3] = (decimal)DR[PL4];
            AOW.Preisliste[4] = (decimal)DR[PL5];
            AOW.Preisliste[5] = (decimal)DR[PL6];
						AOW.IsProzent = (bool)DR[ISPROZENT];
						AOW.Save();
						// Recording the kept value is what protects it from the delete pass below;
						// without this line every existing value would be deleted, including those
						// just saved.
						behalten.Add(AOW);
					}
				}
			}

			try
			{
				this.dbConn.BeginTransaction();
				// After the loop in EditAO, the values in glWerteId that are not in behalten were
				// stored before but are no longer selected; exactly these are deleted here in one
				// transaction.
				foreach (ArtikelOptionsWert2 AOP in this.glWerteId.Values)
				{
					// Inserts and updates above were saved one by one, so only these deletions are
					// rolled back together on failure.
					if (!behalten.Contains(AOP)) AOP.Delete();
				}
				this.dbConn.Commit();
			}
			catch (ZephirConstraintException)
			{
				// After the rollback the method returns false, so OnClosing cancels and the user
				// can change the selection.
				this.dbConn.Rollback();
				MessageBox.Show(this, Sprachtools.Translate(
          "Die Artikeloptionswerte der Artikeloption können nicht entfernt werden da sie bereits von einer Variante benutzt werden."), Sprachtools.S_Fehler, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		private void InitDataGrid()
		{			
			// Clears the previous table and detaches it before FillGrid("Werte") supplies the
			// table that Table then returns. The name matches the table style's MappingName.
			if (this.dgWerte.Table != null) { this.dgWerte.Table.Clear(); }
			this.dgWerte.DataSource = null;
			this.dgWerte.FillGrid("Werte");
			DataTable DT = this.dgWerte.Table;
			GlobaleOption GO = this.ucOption.Option;
			if (GO != null)
			{
				// Columns are added only when an option is chosen; otherwise the table stays empty
				// and CheckIfChecked accepts it.
				DT.Columns.Add(SELECT, typeof(bool));
				DT.Columns.Add(WERT, typeof(string));
				DT.Columns.Add(PL1, typeof(decimal));
        DT.Columns.Add(PL2, typeof(decimal));
        DT.Columns.Add(PL3, typeof(decimal));
        DT.Columns.Add(PL4, typeof(decimal));
        DT.Columns.Add(PL5, typeof(decimal));
        DT.Columns.Add(PL6, typeof(decimal));
        DT.Columns.Add(ISPROZENT, typeof(bool));
				this.dgWerte.FillWidth();

				// Keeps the GlobalerWert object with its row, so the save methods can read its ID
				// without a lookup.
				DT.Columns.Add(OBJECT, typeof(GlobalerWert));
        DT.Rows.Clear();
				for (int i=0; i!=GO.OptionsWerte.Count; i++)
				{
					GlobalerWert GW = GO.OptionsWerte[i];
					DataRow DR = this.dgWerte.Table.NewRow();
					// A row is preselected only if a value for this global value is already
					// stored, and then it shows the stored prices.
					DR[SELECT] = this.glWerteId.ContainsKey(GW.ID);
					if (this.glWerteId.ContainsKey(GW.ID))
					{
            ArtikelOptionsWert2 AOW = this.glWerteId[GW.ID] as ArtikelOptionsWert2;
            DR[PL1] = AOW.Preisliste[0];
            DR[PL2] = AOW.Preisliste[1];
            DR[PL3] = AOW.Preisliste[2];
            DR[PL4] = AOW.Preisliste[3];
            DR[PL5] = AOW.Preisliste[4];
            DR[PL6] = AOW.Preisliste[5];
            DR[ISPROZENT] = AOW.IsProzent;
					}
					else
					{
            // Unstored values start from the global value's own prices. A global value with PL1 =
            // 5 not yet in glWerteId shows 5, unticked.
            DR[PL1] = GW.Preisliste[0];
            DR[PL2] = GW.Preisliste[1];
            DR[PL3] = GW.Preisliste[2];
            DR[PL4] = GW.Preisliste[3];
            DR[PL5] = GW.Preisliste[4];
            DR[PL6] = GW.Preisliste[5];
            DR[ISPROZENT] = GW.IsProzent;
					}
					DR[WERT] = GW.Bezeichnung;
					DR[OBJECT] = GW;

					DT.Rows.Add(DR);
				}
			}
			
			// With these settings the rows are exactly the global option's values, and the user
			// can neither add nor remove rows.
			CurrencyManager CM = (CurrencyManager)this.dgWerte.BindingContext[this.dgWerte.DataSource, this.dgWerte.DataMember];
			((DataView)CM.List).AllowNew = false;
			((DataView)CM.List).AllowDelete = false;

			// InitDataGrid runs on every picker change, so the menu and the mouse handler are
			// attached only once to avoid duplicate handlers.
			if (this.dgWerte.ContextMenu == null)
			{
				this.dgWerte.ContextMenu = new ContextMenu();
				this.dgWerte.ContextMenu.MenuItems.Add(
					new MenuItem(Sprachtools.Translate("Alle auswählen"), new EventHandler(buAlle_Click)));
				this.dgWerte.ContextMenu.MenuItems.Add(
					new MenuItem(Sprachtools.Translate("Auswahl Umkehren"), new EventHandler(buUmkehren_Click)));

				this.dgWerte.MouseUp += new MouseEventHandler(dgWerte_MouseDown);
			}
		}

		/// <summary>
		/// The option itself is saved in a transaction; its values are then saved one per selected
		/// row.
		/// </summary>
		private bool NewAO()
		{
			GlobaleOption GO = this.ucOption.Option;
			try
			{
				this.dbConn.BeginTransaction();
				// The option is tied to the picked global option and to the base article by their
				// IDs.
				artikelOption = new ArtikelOption2(user, GO.ID, this.basisartikel.ID);
				artikelOption.Bezeichnung = this.tbOptionsname.Text;
				artikelOption.Save();
				this.dbConn.Commit();
			}
			catch (ZephirDuplicateEntryException ex)
			{
				this.dbConn.Rollback();
				this.artikelOption = null; // falls ein zweiter Versuch gemacht wird.
				string message = "";

				// The error text is searched for "key 2", which is reported as the position being
				// taken, and for "key 3", which is reported as the name being taken.
				if (Regex.IsMatch(ex.Message, "key 2"))
				{
          message = Sprachtools.Translate("Die Position für die Artikeloption ist bereits vergeben.");
				}
				else if (Regex.IsMatch(ex.Message, "key 3"))
				{
          message = Sprachtools.Translate("Der Name für die Artikeloption ist bereits vergeben.");
				}
				else
				{
          message = Sprachtools.Translate("Die Artikeloption konnte nicht angelegt werden.");
				}

				MessageBox.Show(this, message, Sprachtools.S_Hinweis, 
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			// A duplicate on one value does not stop the loop or the close. A "key 1" match shows
			// a message, other duplicates are passed over, and the method still returns true.
			for (int i=0; i != this.dgWerte.Table.Rows.Count; i++)
			{
				DataRow DR = this.dgWerte.Table.Rows[i];
        GlobalerWert GW = (GlobalerWert)DR[OBJECT];
				try
				{
					if ((bool)DR[SELECT])
					{
						this.NewAOW(DR, GW);
					}
				}
				catch (ZephirDuplicateEntryException ex)
				{
					if (Regex.IsMatch(ex.Message, "key 1"))
					{
						MessageBox.Show(this, Sprachtools.Translate("Es existiert bereits ein Artikeloptionswert für die Artikeloption {0} und den Wert {1}.",
							this.artikelOption.Bezeichnung, GW.Bezeichnung), Sprachtools.S_Hinweis, 
							MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Requires artikelOption to be set, since the new value belongs to it. The six prices and
		/// the percent flag are copied from the row before saving.
		/// </summary>
		private ArtikelOptionsWert2 NewAOW(DataRow DR, GlobalerWert GW)
		{
      ArtikelOptionsWert2 AOW = new ArtikelOptionsWert2(this.user, this.artikelOption, GW);
      AOW.Preisliste[0] = (decimal)DR[PL1];
      AOW.Preisliste[1] = (decimal)DR[PL2];
      AOW.Preisliste[2] = (decimal)DR[PL3];
      AOW.Preisliste[3] = (decimal)DR[PL4];
      AOW.Preisliste[4] = (decimal)DR[PL5];
      AOW.Preisliste[5] = (decimal)DR[PL6];
      AOW.IsProzent = (bool)DR[ISPROZENT];
			AOW.Save();
			return AOW;
		}

		/// <summary>
		/// Ticks every row and leaves rows that are already ticked untouched.
		/// </summary>
		private void buAlle_Click(object sender, System.EventArgs e)
		{
			if (this.dgWerte.Table != null && this.dgWerte.Table.Rows.Count == 0) return;

			foreach (DataRow DR in this.dgWerte.Table.Rows)
				if (!(bool)DR[SELECT])
					DR[SELECT] = true;
		}

		/// <summary>
		/// Flips each row, so ticked rows become unticked and the reverse.
		/// </summary>
		private void buUmkehren_Click(object sender, System.EventArgs e)
		{
			if (this.dgWerte.Table != null && this.dgWerte.Table.Rows.Count == 0) return;

			foreach (DataRow DR in this.dgWerte.Table.Rows)
			{
				DR[SELECT] = !(bool)DR[SELECT];
			}
		}

		/// <summary>
		/// Attached to MouseUp; a right click opens the grid's menu at the pointer.
		/// </summary>
		private void dgWerte_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				this.dgWerte.ContextMenu.Show(this.dgWerte, new Point(e.X, e.Y));
			}
		}

    /// <summary>
    /// Only OK is checked. The order is option type, then name, then at least one value, then the
    /// save, and each failure sets Cancel and returns before base.OnClosing so the dialog stays
    /// open.
    /// </summary>
    protected override void OnClosing(CancelEventArgs e)
		{
      if (this.DialogResult == DialogResult.OK)
			{
        if (this.ucOption.Option == null) // da ja die Optionstyp eine Pflichtangabe ist muss er gewählt sein.
        {
          MessageBox.Show(this, Sprachtools.Translate("Geben Sie einen Optionstyp ein."), Sprachtools.S_Hinweis, 
            MessageBoxButtons.OK, MessageBoxIcon.Information);
          e.Cancel = true;
          return;
        }

				if (this.tbOptionsname.Text == string.Empty) // da ja die Optionsbezeichnung eine Pflichtangabe ist muss sie gefüllt sein.
				{
					MessageBox.Show(this, Sprachtools.Translate("Geben Sie einen Namen für die Artikeloption ein."), Sprachtools.S_Hinweis, 
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					e.Cancel = true;
					return;
				}

				if (!this.CheckIfChecked()) // es muss mindestens ein Wert der Artikeloption ausgewählt sein.
				{
					MessageBox.Show(this, Sprachtools.Translate("Wählen Sie mindestens einen zulässigen Wert für die Artikeloption aus."), Sprachtools.S_Hinweis, 
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					e.Cancel = true;
					return;
				}
				
				if (this.artikelOption == null)
				{
					if (!this.NewAO()) // Wenn eine neue aus irgendwelchen Gründen nicht angelegt werden kann.
					{
						e.Cancel = true;
						return;
					}
				}
				else if (!this.EditAO()) // falls eine vorhandene nicht gesaved werden kann
				{
					e.Cancel = true;
					return;
				}
        // Runs only after a successful save, so the base article sees the new or changed option.
        this.basisartikel.OptionenLaden();
      }
      base.OnClosing(e);
    }

    private void ucOption_AuswahlGeändert(object sender, EventArgs e)
    {
      // A name the user typed is kept; only an empty box takes the option's Bezeichnung. The grid
      // is rebuilt on every change, while glWerteId stays as it is.
      if (this.ucOption.Option != null && this.tbOptionsname.Text == "")
      {
        this.tbOptionsname.Text = this.ucOption.Option.Bezeichnung;
      }
      this.InitDataGrid();
    }

  #region Vom Designer generierter Code
    /// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer's components are released only on an explicit Dispose, not on the
			// finalizer path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.tbOptionsname = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.dgWerte = new WindowsControlLibrary.BaseControls.ZephirDataGrid();
      this.dgtsWerte = new System.Windows.Forms.DataGridTableStyle();
      this.dgbcSelect = new System.Windows.Forms.DataGridBoolColumn();
      this.dgtbcWert = new System.Windows.Forms.DataGridTextBoxColumn();
      this.dgtbcPL1 = new System.Windows.Forms.DataGridTextBoxColumn();
      this.dgtbcPL2 = new System.Windows.Forms.DataGridTextBoxColumn();
      this.dgtbcPL3 = new System.Windows.Forms.DataGridTextBoxColumn();
      this.dgtbcPL4 = new System.Windows.Forms.DataGridTextBoxColumn();
      this.dgtbcPL5 = new System.Windows.Forms.DataGridTextBoxColumn();
      this.dgtbcPL6 = new System.Windows.Forms.DataGridTextBoxColumn();
      this.dgbcIsProzent = new System.Windows.Forms.DataGridBoolColumn();
      this.ucOption = new WaWi.Artikel.GlobaleOptionen.OptionenPicker();
      this.buttonPanel.SuspendLayout();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgWerte)).BeginInit();
      this.SuspendLayout();
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.Location = new System.Drawing.Point(453, 7);
      this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
      // 
      // buOK
      // 
      this.buOK.Location = new System.Drawing.Point(372, 7);
      this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
      // 
      // buttonPanel
      // 
      this.buttonPanel.Location = new System.Drawing.Point(0, 335);
      this.buttonPanel.Size = new System.Drawing.Size(538, 40);
      // 
      // tbOptionsname
      // 
      this.tbOptionsname.BackColor = System.Drawing.SystemColors.Window;
      this.tbOptionsname.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbOptionsname.Location = new System.Drawing.Point(136, 56);
      this.tbOptionsname.Name = "tbOptionsname";
      this.tbOptionsname.Size = new System.Drawing.Size(224, 21);
      this.tbOptionsname.TabIndex = 3;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(16, 24);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(100, 23);
      this.label1.TabIndex = 5;
      this.label1.Text = "Optionstyp";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(16, 56);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(100, 23);
      this.label2.TabIndex = 6;
      this.label2.Text = "Optionsname";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(16, 89);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(100, 23);
      this.label3.TabIndex = 7;
      this.label3.Text = "Optionswerte";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.ucOption);
      this.groupBox1.Controls.Add(this.dgWerte);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this.tbOptionsname);
      this.groupBox1.Location = new System.Drawing.Point(8, 8);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(528, 328);
      this.groupBox1.TabIndex = 9;
      this.groupBox1.TabStop = false;
      // 
      // dgWerte
      // 
      this.dgWerte.AllowNavigation = false;
      this.dgWerte.AllowSorting = false;
      this.dgWerte.BackgroundColor = System.Drawing.SystemColors.Window;
      this.dgWerte.CaptionVisible = false;
      this.dgWerte.DataMember = "";
      this.dgWerte.ForeColor = System.Drawing.SystemColors.ControlText;
      this.dgWerte.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.dgWerte.Location = new System.Drawing.Point(16, 115);
      this.dgWerte.Name = "dgWerte";
      this.dgWerte.ParentRowsVisible = false;
      this.dgWerte.Protected = false;
      this.dgWerte.RowHeadersVisible = false;
      this.dgWerte.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      this.dgWerte.Size = new System.Drawing.Size(504, 205);
      this.dgWerte.TabIndex = 11;
      this.dgWerte.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dgtsWerte});
      // 
      // dgtsWerte
      // 
      this.dgtsWerte.AllowSorting = false;
      this.dgtsWerte.DataGrid = this.dgWerte;
      this.dgtsWerte.ForeColor = System.Drawing.SystemColors.ControlText;
      this.dgtsWerte.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dgbcSelect,
            this.dgtbcWert,
            this.dgtbcPL1,
            this.dgtbcPL2,
            this.dgtbcPL3,
            this.dgtbcPL4,
            this.dgtbcPL5,
            this.dgtbcPL6,
            this.dgbcIsProzent});
      this.dgtsWerte.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.dgtsWerte.MappingName = "Werte";
      // 
      // dgbcSelect
      // 
      this.dgbcSelect.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
      this.dgbcSelect.AllowNull = false;
      this.dgbcSelect.MappingName = "Select";
      this.dgbcSelect.NullText = "";
      this.dgbcSelect.NullValue = "False";
      this.dgbcSelect.Width = 25;
      // 
      // dgtbcWert
      // 
      this.dgtbcWert.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
      this.dgtbcWert.Format = "";
      this.dgtbcWert.FormatInfo = null;
      this.dgtbcWert.HeaderText = "Wert";
      this.dgtbcWert.MappingName = "Wert";
      this.dgtbcWert.NullText = "";
      this.dgtbcWert.ReadOnly = true;
      this.dgtbcWert.Width = 75;
      // 
      // dgtbcPL1
      // 
      this.dgtbcPL1.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
      this.dgtbcPL1.Format = "n";
      this.dgtbcPL1.FormatInfo = null;
      this.dgtbcPL1.HeaderText = "PL 1";
      this.dgtbcPL1.MappingName = "PL1";
      this.dgtbcPL1.NullText = "";
      this.dgtbcPL1.Width = 60;
      // 
      // dgtbcPL2
      // 
      this.dgtbcPL2.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
      this.dgtbcPL2.Format = "n";
      this.dgtbcPL2.FormatInfo = null;
      this.dgtbcPL2.HeaderText = "PL 2";
      this.dgtbcPL2.MappingName = "PL2";
      this.dgtbcPL2.NullText = "";
      this.dgtbcPL2.Width = 60;
      // 
      // dgtbcPL3
      // 
      this.dgtbcPL3.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
      this.dgtbcPL3.Format = "n";
      this.dgtbcPL3.FormatInfo = null;
      this.dgtbcPL3.HeaderText = "PL 3";
      this.dgtbcPL3.MappingName = "PL3";
      this.dgtbcPL3.NullText = "";
      this.dgtbcPL3.Width = 60;
      // 
      // dgtbcPL4
      // 
      this.dgtbcPL4.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
      this.dgtbcPL4.Format = "n";
      this.dgtbcPL4.FormatInfo = null;
      this.dgtbcPL4.HeaderText = "PL 4";
      this.dgtbcPL4.MappingName = "PL4";
      this.dgtbcPL4.NullText = "";
      this.dgtbcPL4.Width = 60;
      // 
      // dgtbcPL5
      // 
      this.dgtbcPL5.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
      this.dgtbcPL5.Format = "n";
      this.dgtbcPL5.FormatInfo = null;
      this.dgtbcPL5.HeaderText = "PL 5";
      this.dgtbcPL5.MappingName = "PL5";
      this.dgtbcPL5.NullText = "";
      this.dgtbcPL5.Width = 60;
      // 
      // dgtbcPL6
      // 
      this.dgtbcPL6.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
      this.dgtbcPL6.Format = "n";
      this.dgtbcPL6.FormatInfo = null;
      this.dgtbcPL6.HeaderText = "PL 6";
      this.dgtbcPL6.MappingName = "PL6";
      this.dgtbcPL6.NullText = "";
      this.dgtbcPL6.Width = 60;
      // 
      // dgbcIsProzent
      // 
      this.dgbcIsProzent.AllowNull = false;
      this.dgbcIsProzent.HeaderText = "in %";
      this.dgbcIsProzent.MappingName = "IsProzent";
      this.dgbcIsProzent.NullText = "";
      this.dgbcIsProzent.NullValue = "False";
      this.dgbcIsProzent.Width = 40;
      // 
      // ucOption
      // 
      this.ucOption.Location = new System.Drawing.Point(136, 24);
      this.ucOption.Name = "ucOption";
      this.ucOption.Option = null;
      this.ucOption.Size = new System.Drawing.Size(224, 21);
      this.ucOption.TabIndex = 12;
      this.ucOption.AuswahlGeändert += new System.EventHandler(this.ucOption_AuswahlGeändert);
      // 
      // ArtikelOptionDialog
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(538, 375);
      this.Controls.Add(this.groupBox1);
      this.Name = "ArtikelOptionDialog";
      this.Text = "Artikeloption";
      this.Controls.SetChildIndex(this.buttonPanel, 0);
      this.Controls.SetChildIndex(this.groupBox1, 0);
      this.buttonPanel.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgWerte)).EndInit();
      this.ResumeLayout(false);

    }
		#endregion

		#endregion

  }
}
