/*
 * A dialog for editing one article variant. The user picks a value for each option of the base
 * article, and the dialog builds a short code from those values. It also works out selling prices
 * for six price lists: the base variant's list price plus the summed percent and euro surcharges
 * of the chosen values. LoadVariante fills the shared state (werte, addOn and the two surcharge
 * arrays), and the list views, the calculation grid and the checks all read from it. When the
 * dialog closes with OK, OnClosing checks the input, copies texts and prices into the variant, and
 * creates or updates and saves one value object per option. CheckWerte can swap the edited variant
 * for an existing one with the same code, so callers should read the Variante and VarianteGeladen
 * properties afterwards.
 */
using WindowsControlLibrary.Base;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul
{
	/// <summary>
	/// Zusammenfassung für VariantenKonfigurator.
	/// </summary>
	public class VariantenKonfigurator : ZephirDialog
	{
		#region private Fields
		/// <summary>
		/// Height of the dialog when the variant is locked. Otherwise LoadVariante makes it smaller
		/// by label5's height plus 8 pixels.
		/// </summary>
		private const	int					DLGHEIGHT				= 712;
		/// <summary>
		/// Shown in the value column for an option that has no value chosen yet.
		/// </summary>
		private const	string				unbestimmt				= "(unbestimmt)";
		/// <summary>
		/// Column names of the calculation table. They must match the MappingName of the grid
		/// column styles, or the columns lose their binding.
		/// </summary>
		private const	string				PL						= "PL";
		private const	string				Listenpreis				= "Listenpreis";
		private const	string				AufschlägeEU			= "AufschlägeEU";
		private const	string				AufschlägePR			= "AufschlägePR";
		private const	string				VKP						= "VKP";
		/// <summary>
		/// Indexes into imageList: OKICON marks an option with a chosen value, NOKICON one without.
		/// </summary>
		private const	int					OKICON					= 0;
		private const	int					NOKICON					= 1;

		private			User				user;
		private			DB_Connection		dbConn;
		private			Artikel				variante;
		/// <summary>
		/// Surcharge totals per price list, indexes 0 to 5. They match the six grid rows.
		/// </summary>
		private			decimal[]			sumAufschlägeEU;
		private			decimal[]			sumAufschlägePR;
		/// <summary>
		/// One code segment per option position. Until a value is chosen, the segment is 'X'
		/// repeated as many times as the option's Stellen.
		/// </summary>
		private			string[]			addOn;
		/// <summary>
		/// Maps each option ID to its WerteContainer.
		/// </summary>
		private			Hashtable			werte;
		/// <summary>
		/// False when the variant already appears in documents. The option values are then locked.
		/// </summary>
		private			bool				allowWerteEdit;
		/// <summary>
		/// The grid row that was current before the last cell change. Its selling price is worked
		/// out again when the user leaves it.
		/// </summary>
		private			DataRow				lastRow;
		/// <summary>
		/// Set to true once CheckWerte has replaced the edited variant with an existing one.
		/// </summary>
		private			bool				varianteGeladen;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbAddon;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbHerstellernummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBeschreibung;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvVariantenwerte;
		private System.Windows.Forms.ColumnHeader chOption;
		private System.Windows.Forms.ColumnHeader chWert;
		private System.Windows.Forms.GroupBox groupBox3;
		private WindowsControlLibrary.BaseControls.ZephirDataGrid dgKalkulation;
		private System.Windows.Forms.DataGridTableStyle dgtsKalkulation;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbcPL;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbcAufschlägeEU;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbcVKP;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbcAufschlägePR;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvArtikeloptionswerte;
		private System.Windows.Forms.ColumnHeader chAOW;
		private WindowsControlLibrary.BaseControls.ZephirButton buÜbernehmen;
		private System.Windows.Forms.ImageList imageListAOW;
		private System.Windows.Forms.ImageList imageList;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbcListenpreis;
		#endregion

		#region private Fields

		/// <summary>
		/// Links one option of the base article to its chosen value and the variant's stored value
		/// object. Position comes from the option's key and is used as an index into addOn, into
		/// the list view item array and into variante.OptionsWerte.
		/// </summary>
		private class WerteContainer
		{
			public ArtikelOption2			AO;
			public ArtikelOptionsWert2		AOW;
			public VariantenOptionsWert2	VOW;
			public int						Position;
		}
		#endregion

		#region Construction && Destruction
		/// <summary>
		/// Nur für den Designer; zur Laufzeit wird eine Exception geworfen.
		/// </summary>
		public VariantenKonfigurator()
		{
			// InitializeComponent runs before the check, so the designer still gets all controls.
			// When a user is logged in, this constructor throws.
			InitializeComponent();
			if (User.Current != null)
			{
				throw new InvalidOperationException(Sprachtools.Translate("Designmode only."));
			}
		}

		/// <summary>
		/// Konstructor
		/// </summary>
		public VariantenKonfigurator(User user, ref Artikel variante)
		{
			// The exception gets the translated parameter name, not a message.
			if (user == null)
				throw new ArgumentNullException(Sprachtools.Translate("user"));
			this.user			= user;
			this.dbConn			= user.Datenbankverbindung;
			// Only the field is replaced later in CheckWerte, never the caller's variable. That is
			// why callers must read Variante.
			this.variante		= variante;
			InitializeComponent();

			// Handles the editing textbox of the list-price column; a minus key clears it.
			dgtbcListenpreis.TextBox.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);

			// These four columns are read-only, so their editing boxes get the protected
			// background colour.
			dgtbcPL.TextBox.BackColor			= ZephirColors.ProtectedBackColor;
			dgtbcAufschlägeEU.TextBox.BackColor = ZephirColors.ProtectedBackColor;
			dgtbcAufschlägePR.TextBox.BackColor = ZephirColors.ProtectedBackColor;
			dgtbcVKP.TextBox.BackColor			= ZephirColors.ProtectedBackColor;
			lvVariantenwerte.SmallImageList		= imageList;
			lvArtikeloptionswerte.SmallImageList = imageListAOW;
			lvArtikeloptionswerte.GridLines		= false;

			this.varianteGeladen = false;

			// Needs the controls, so it must run after InitializeComponent.
			LoadVariante();
		}

		/// <summary>
		/// übergibt das OnLoad, da hier die Control-Size schon bekannt ist
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			// Rebuilds the table. List prices are reset to the base variant's values, and selling
			// prices are worked out again from the current surcharge totals.
			InitDataGrid();
		}

		/// <summary>
		/// Cancel the Closing eventhandling
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Checks run only for OK. Each failing check cancels the close and leaves the dialog
			// open.
			if (this.DialogResult == DialogResult.OK)
			{
				// sind alle Felder ausgefüllt
				if (tbBezeichnung.Text == string.Empty)
				{
					MessageBox.Show(Sprachtools.Translate("Geben Sie eine Bezeichnung für die Variante an."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					e.Cancel = true;
					return;
				}
				// CheckWerte may also ask whether to load an existing variant with the same code,
				// and it returns false when it does. The close is then cancelled, and the user
				// sees the loaded data.
				if (!CheckWerte())
				{
					MessageBox.Show(Sprachtools.Translate("Geben Sie für jede Artikeloption einen Wert an."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					e.Cancel = true;
					return;
				}
				if (!CheckDataGrid())
				{
					MessageBox.Show(Sprachtools.Translate("Geben Sie mindestens einen Verkaufspreis für die Variante an."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					e.Cancel = true;
					return;
				}
				// Werte ins Variantenobjekt übernehmen...
				variante.Bezeichnung		= tbBezeichnung.Text;
				variante.Beschreibung		= tbBeschreibung.Text;
				variante.Herstellernummer	= tbHerstellernummer.Text;
				// Grid rows were built in price-list order 1 to 6, so row i fills PreisListe[i].
				for (int i = 0; i != 6; i++)
				{
					variante.PreisListe[i] = (decimal)dgKalkulation.Table.Rows[i][VKP];
				}

				// Variantenoptionswerte anlegen...
				VariantenOptionsWert2 newVOW, oldVOW;
				// An option without a stored value object gets a new one, placed at its position
				// in OptionsWerte. An existing object only has its chosen value replaced. Each
				// object is saved here.
				foreach (WerteContainer wc in werte.Values)
				{
					if (wc.VOW == null)
					{
						newVOW = new VariantenOptionsWert2(User.Current, variante, wc.AOW);
						variante.OptionsWerte[wc.Position] = newVOW;
						wc.VOW = newVOW;
					}
					else
					{
						oldVOW = (VariantenOptionsWert2)variante.OptionsWerte[wc.Position];
						oldVOW.ArtikelOptionsWert = wc.AOW;
					}
					
					wc.VOW.Save();
				}
			}
			base.OnClosing(e);
		}

		/// <summary>
		/// Tells the caller that the dialog now holds a different, already existing variant.
		/// </summary>
		public bool VarianteGeladen
		{
			get{return varianteGeladen;}
		}

		/// <summary>
		/// After CheckWerte this may be a different object than the one passed to the constructor.
		/// </summary>
		public Artikel Variante
		{
			get{return variante;}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Erstellt die Hashtable werte mit den Optionen und Werten als WerteContainer
		/// </summary>
		private void LoadVariante()
		{
			string[] productionRunSizes;

			// All state is reset, because CheckWerte calls this method again after it loads
			// another variant.
			allowWerteEdit	= true;
			werte			= new Hashtable();
			sumAufschlägeEU	= new decimal[6];
			sumAufschlägePR	= new decimal[6];

			if (!variante.IsNew)
			{
				// je nachdem ob Artikel schon in einem Auftrag verwendet wurde...
				productionRunSizes = BasisArtikel.CheckArtikelExistsInBeleg(variante.ID);
				// The first two entries are parsed as counts. If either is above zero, the values
				// are locked and the full height is used.
				if (int.Parse(productionRunSizes[0]) > 0 || int.Parse(productionRunSizes[1]) > 0)
				{
					allowWerteEdit	= false;
					this.Height		= DLGHEIGHT;

					lvArtikeloptionswerte.Protected	= true;
					lvVariantenwerte.Protected		= true;
				}
				else
				{
					this.Height		= DLGHEIGHT - label5.Height - 8;

					lvArtikeloptionswerte.Protected	= false;
					lvVariantenwerte.Protected		= false;
				}
				tbHerstellernummer.Text	= variante.Herstellernummer;
			}
			else
			{
				this.Height		= DLGHEIGHT - label5.Height - 8;

				lvArtikeloptionswerte.Protected	= false;
				lvVariantenwerte.Protected		= false;

				// A new variant takes the manufacturer number of the base article's default
				// variant.
				tbHerstellernummer.Text	= variante.BasisArtikel.DefaultVariante.Herstellernummer;
			}
				
			// Each option key must lie between 0 and Count-1, because it indexes this array.
			// Example: three options with Stellen 2, 1 and 3 give segments "XX", "X" and "XXX", so
			// the code reads "XX X XXX".
			addOn = new string[variante.BasisArtikel.Optionen.Count];
			WerteContainer wc;
			ArtikelOption2 ao;
			foreach (DictionaryEntry option in variante.BasisArtikel.Optionen)
			{
				ao				= (ArtikelOption2)option.Value;
				wc				= new WerteContainer();
				wc.AO			= ao;
				wc.AOW			= null;
				wc.VOW			= null;
				wc.Position		= Convert.ToInt32(option.Key);
				// Hashtable.Add throws if two options share an ID.
				werte.Add(ao.ID, wc);
				addOn[wc.Position] = new string('X', ao.Stellen);
			}

			// Stored values are read only when slot 0 of OptionsWerte is filled.
			if (variante.OptionsWerte[0] != null)
				VariantenOptionsWerteLaden();

			tbBezeichnung.Text	= variante.Bezeichnung;
			tbBeschreibung.Text	= variante.Beschreibung;
			tbAddon.Text		= AddonString();
			LoadVariantenWerteListView();
			// Called after the surcharge totals are set, so the first grid fill shows them.
			InitDataGrid();
		}

		/// <summary>
		/// Empties the table and creates it again through FillGrid. It adds five typed columns and
		/// six rows, one per price list, and works out each row's selling price. Last, it turns off
		/// adding and deleting rows through the bound DataView.
		/// </summary>
		private void InitDataGrid()
		{
			if (dgKalkulation.Table != null)
			{
				dgKalkulation.Table.Clear();
			}
			dgKalkulation.DataSource = null;
			dgKalkulation.FillGrid("Kalkulation");

			DataTable dt		= dgKalkulation.Table;
			dt.Columns.Add(PL, typeof(int));
			dt.Columns.Add(Listenpreis, typeof(decimal));
			dt.Columns.Add(AufschlägeEU, typeof(decimal));
			dt.Columns.Add(AufschlägePR, typeof(decimal));
			dt.Columns.Add(VKP, typeof(decimal));

			dgKalkulation.FillWidth();

			dt.Rows.Clear();
			DataRow dr;
			for (int i = 0; i != 6; i++)
			{
				dr					= dgKalkulation.Table.NewRow();
				// Shown as price list 1 to 6, while the array index i runs from 0 to 5.
				dr[PL]				= i+1;
				dr[Listenpreis]		= variante.BasisArtikel.DefaultVariante.PreisListe[i];
				dr[AufschlägeEU]	= sumAufschlägeEU[i];
				dr[AufschlägePR]	= sumAufschlägePR[i];
				BerechneVKP(dr);
				dt.Rows.Add(dr);
			}
			// The cast expects the grid's binding list to be a DataView.
			CurrencyManager cm = (CurrencyManager)this.BindingContext[dgKalkulation.DataSource, dgKalkulation.DataMember];
			((DataView)cm.List).AllowNew	= false;
			((DataView)cm.List).AllowDelete = false;
		}

		/// <summary>
		/// Fills an array indexed by Position, so options appear in their own order and not in the
		/// Hashtable's order. The value list is cleared too, so no values of an old selection stay
		/// visible.
		/// </summary>
		private void LoadVariantenWerteListView()
		{
			lvVariantenwerte.Items.Clear();
			lvArtikeloptionswerte.Items.Clear();

			ListViewItem[] lvi = new ListViewItem[werte.Count];
			foreach (WerteContainer wc in werte.Values)
			{
				// An array of empty strings sized to the column count, so that subitems exist for
				// both the option and value columns.
				lvi[wc.Position] = new ListViewItem(new string[lvVariantenwerte.Columns.Count]);
				lvi[wc.Position].Tag = wc.AO;
				lvi[wc.Position].SubItems[chOption.Index].Text	= wc.AO.Bezeichnung;

				if (wc.AOW == null)
				{
					lvi[wc.Position].SubItems[chWert.Index].Text	= unbestimmt;
					lvi[wc.Position].ImageIndex	= NOKICON;
				}
				else
				{
					lvi[wc.Position].SubItems[chWert.Index].Text	= wc.AOW.Bezeichnung;
					lvi[wc.Position].ImageIndex	= OKICON;
				}
			}
			lvVariantenwerte.Items.AddRange(lvi);
		}

		/// <summary>
		/// Finds each stored value's container by its option ID, restores the value object and its
		/// code segment, and adds the value's six price-list amounts to the percent or euro totals.
		/// It adds to the existing totals, so the caller must zero them first, as LoadVariante
		/// does.
		/// </summary>
		private void	VariantenOptionsWerteLaden()
		{
			WerteContainer wc;
			foreach (VariantenOptionsWert2 vow in variante.OptionsWerte.Values)
			{
				if (vow != null)
				{
					wc		= (WerteContainer)werte[vow.ArtikelOptionsWert.Option.ID];
					wc.AOW	= vow.ArtikelOptionsWert;
					wc.VOW	= vow;
					addOn[wc.Position] = wc.AOW.AddOn;

					if (wc.AOW.IsProzent)
					{
						sumAufschlägePR[0] += wc.AOW.Preisliste[0];
						sumAufschlägePR[1] += wc.AOW.Preisliste[1];
						sumAufschlägePR[2] += wc.AOW.Preisliste[2];
						sumAufschlägePR[3] += wc.AOW.Preisliste[3];
						sumAufschlägePR[4] += wc.AOW.Preisliste[4];
						sumAufschlägePR[5] += wc.AOW.Preisliste[5];
					}
					else
					{
						sumAufschlägeEU[0] += wc.AOW.Preisliste[0];
						sumAufschlägeEU[1] += wc.AOW.Preisliste[1];
						sumAufschlägeEU[2] += wc.AOW.Preisliste[2];
						sumAufschlägeEU[3] += wc.AOW.Preisliste[3];
						sumAufschlägeEU[4] += wc.AOW.Preisliste[4];
						sumAufschlägeEU[5] += wc.AOW.Preisliste[5];
					}
				}
			}
		}

		/// <summary>
		/// Puts the value selected on the right into the option row selected on the left. It then
		/// updates the container, the code and the surcharges. The result of CheckWerte is ignored,
		/// but once every option has a value it may offer to load an existing variant.
		/// </summary>
		private void	ArtikelOptionsWertÜbernehmen()
		{
			if (lvVariantenwerte.SelectedItems.Count > 0)
			{
				lvVariantenwerte.SelectedItems[0].SubItems[chWert.Index].Text = lvArtikeloptionswerte.SelectedItems[0].Text;
				lvVariantenwerte.SelectedItems[0].ImageIndex	= OKICON;

				ArtikelOption2 ao = lvVariantenwerte.SelectedItems[0].Tag as ArtikelOption2;
				WerteContainer wc = (WerteContainer)werte[ao.ID];

				wc.AOW = lvArtikeloptionswerte.SelectedItems[0].Tag as ArtikelOptionsWert2;
				addOn[wc.Position] = wc.AOW.AddOn;
				tbAddon.Text = AddonString();

				ZuschlägeBerechnen();
				CheckWerte();
			}
		}

		/// <summary>
		/// Builds both totals again from zero over all containers that have a value. It then writes
		/// them into every grid row and works out each selling price again.
		/// </summary>
		private void ZuschlägeBerechnen()
		{
			sumAufschlägeEU	= new decimal[6];
			sumAufschlägePR	= new decimal[6];
			foreach (WerteContainer wc in werte.Values)
			{
				if (wc.AOW != null && wc.AOW.IsProzent)
				{
					sumAufschlägePR[0] += wc.AOW.Preisliste[0];
					sumAufschlägePR[1] += wc.AOW.Preisliste[1];
					sumAufschlägePR[2] += wc.AOW.Preisliste[2];
					sumAufschlägePR[3] += wc.AOW.Preisliste[3];
					sumAufschlägePR[4] += wc.AOW.Preisliste[4];
					sumAufschlägePR[5] += wc.AOW.Preisliste[5];
				}
				else if (wc.AOW != null)
				{
					sumAufschlägeEU[0] += wc.AOW.Preisliste[0];
					sumAufschlägeEU[1] += wc.AOW.Preisliste[1];
					sumAufschlägeEU[2] += wc.AOW.Preisliste[2];
					sumAufschlägeEU[3] += wc.AOW.Preisliste[3];
					sumAufschlägeEU[4] += wc.AOW.Preisliste[4];
					sumAufschlägeEU[5] += wc.AOW.Preisliste[5];
				}
			}
			DataRow dr;
			for (int i = 0; i != dgKalkulation.Table.Rows.Count; i++)
			{
				dr					= dgKalkulation.Table.Rows[i];
				dr[AufschlägeEU]	= sumAufschlägeEU[i];
				dr[AufschlägePR]	= sumAufschlägePR[i];
				BerechneVKP(dr);
			}
		}

		/// <summary>
		/// Selling price = list price + list price × percent / 100 + euro surcharge. Example: a
		/// list price of 100 with 10 % and 5 € gives 100 + 10 + 5 = 115. The percent applies only
		/// to the list price. All three cells must hold decimals for the casts to work.
		/// </summary>
		private void BerechneVKP(DataRow dr)
		{
			decimal listenpreis		= (decimal)dr[Listenpreis];
			decimal zuschlagPr		= (decimal)dr[AufschlägePR];
			decimal zuschlagEu		= (decimal)dr[AufschlägeEU];
			dr[VKP]					= listenpreis + listenpreis * zuschlagPr / 100 + zuschlagEu;
		}

		/// <summary>
		/// The button is enabled only when editing is allowed and both lists have a selection.
		/// </summary>
		private void	ButtonsPrüfen()
		{
			if (!allowWerteEdit)
			{
				buÜbernehmen.Protected				= true;
				return;
			}

			if (lvVariantenwerte.SelectedItems.Count > 0 &&
				lvArtikeloptionswerte.SelectedItems.Count > 0)
			{
				buÜbernehmen.Protected				= false;
			}
			else
			{
				buÜbernehmen.Protected				= true;
			}
		}

		/// <summary>
		/// Joins the segments with one space each and then removes the trailing space. Example:
		/// "AB" and "C" give "AB C".
		/// </summary>
		private string AddonString()
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i != addOn.Length; i++)
			{
				sb.Append(addOn[i]);
				sb.Append(' ');
			}
			sb.Remove(sb.Length-1, 1);
			return sb.ToString();
		}

		/// <summary>
		/// Returns true as soon as any of the six rows has a positive value in the Listenpreis
		/// column.
		/// </summary>
		private bool CheckDataGrid()
		{
			decimal vkp;
			for (int i = 0; i != 6; i++)
			{
				vkp	= (decimal)dgKalkulation.Table.Rows[i][Listenpreis];
				if (vkp > 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns false while any option lacks a value. If the code differs from the variant's
		/// stored one, it looks for a variant of the same base article with this code; 0 means none
		/// was found. If one exists, Yes loads it and No clears all chosen values; both paths
		/// return false.
		/// </summary>
		private bool CheckWerte()
		{
			int						varianteID;
			DialogResult			load;

			foreach (WerteContainer wc in werte.Values)
				if (wc.AOW == null)
					return false;

			if (variante.Addon != AddonString())
			{
				varianteID			= BasisArtikel.VarianteExists(variante.BasisArtikel.ID, AddonString());
				if (varianteID != 0)
				{
					load			= MessageBox.Show(Sprachtools.Translate("Die Variante existiert bereits soll Sie jetzt geladen werden?"), Sprachtools.Translate("Hinweis"), MessageBoxButtons.YesNo, MessageBoxIcon.Information);
					if (load == DialogResult.Yes)
					{
						if (variante.IsNew)
						{
							// Only a new, unsaved variant is rejected before the other one is
							// loaded.
							variante.Reject();
						}
						variante			= Artikel.Load(varianteID);
						varianteGeladen		= true;
						LoadVariante();
					}
					else
					{
						foreach (WerteContainer wc in werte.Values)
							wc.AOW			= null;
						LoadVariantenWerteListView();
					}
					return false;
				}
			}
			return true;
		}
		#endregion

		#region Eventhandling

		/// <summary>
		/// Rebuilds the value list for the selected option. Each value's image is added to
		/// imageListAOW, and the index returned is stored on its item. Clearing the images first
		/// keeps those indexes in step with the items. The option's current value, if any, is
		/// selected again.
		/// </summary>
		private void lvVariantenwerte_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			lvArtikeloptionswerte.Items.Clear();
			imageListAOW.Images.Clear();
			if (lvVariantenwerte.SelectedItems.Count > 0)
			{
				ArtikelOption2 ao = lvVariantenwerte.SelectedItems[0].Tag as ArtikelOption2;
				if (ao == null)
					return;

				ListViewItem lvi;
				foreach (ArtikelOptionsWert2 aow in ao.OptionsWerte)
				{
					lvi			= new ListViewItem(aow.Bezeichnung);
					lvi.Tag		= aow;
					lvi.ImageIndex = imageListAOW.Images.Add(aow.Image, Color.Transparent);
					lvArtikeloptionswerte.Items.Add(lvi);
				}

				WerteContainer wc = (WerteContainer)werte[ao.ID];
				if (wc.AOW != null)
				{
					ListViewItem aow			= lvArtikeloptionswerte.FindByTag(wc.AOW);
					aow.Selected				= true;
				}
			}
			ButtonsPrüfen();
		}

		private void buÜbernehmen_Click(object sender, System.EventArgs e)
		{
			ArtikelOptionsWertÜbernehmen();
		}

		private void lvArtikeloptionswerte_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ButtonsPrüfen();
		}

		/// <summary>
		/// Works out the selling price of the row being left, so an edited list price shows its
		/// result once the user moves to another cell.
		/// </summary>
		private void dgKalkulation_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// letzte Zeile berechnen
			if (lastRow != null)
			{
				BerechneVKP(lastRow);
			}
			lastRow = dgKalkulation.CurrentRow;
		}

		private void dgKalkulation_Enter(object sender, System.EventArgs e)
		{
			lastRow = dgKalkulation.CurrentRow;
		}

		private void dgKalkulation_Leave(object sender, System.EventArgs e)
		{
			// Commits a pending cell edit first, so BerechneVKP reads the new list price.
			dgKalkulation.ValidateAndAcceptChanges();

			// aktuelle Zeile berechnen
			BerechneVKP(dgKalkulation.CurrentRow);
		}

		/// <summary>
		/// A minus key clears the textbox and is swallowed, so a minus sign is never typed into a
		/// list price.
		/// </summary>
		private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '-')
			{
				TextBox tb		= sender as TextBox;
				tb.Text			= string.Empty;
				e.Handled		= true;
			}
		}

		private void lvArtikeloptionswerte_ItemActivate(object sender, System.EventArgs e)
		{
			ArtikelOptionsWertÜbernehmen();
		}

		/// <summary>
		/// F4 applies the selected value, if there is one, and moves focus back to the option list.
		/// </summary>
		private void lvArtikeloptionswerte_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyData == Keys.F4)
			{
				if (lvArtikeloptionswerte.SelectedItems.Count > 0)
					ArtikelOptionsWertÜbernehmen();
				lvVariantenwerte.Focus();
				e.Handled = true;
			}
		}
		#endregion

		#region constructor/deconstructor
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container only on explicit disposal, then lets the base class
			// clean up.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VariantenKonfigurator));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tbAddon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbHerstellernummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbBeschreibung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.lvVariantenwerte = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chOption = new System.Windows.Forms.ColumnHeader();
            this.chWert = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buÜbernehmen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.lvArtikeloptionswerte = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chAOW = new System.Windows.Forms.ColumnHeader();
            this.imageListAOW = new System.Windows.Forms.ImageList(this.components);
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.dgKalkulation = new WindowsControlLibrary.BaseControls.ZephirDataGrid();
            this.dgtsKalkulation = new System.Windows.Forms.DataGridTableStyle();
            this.dgtbcPL = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgtbcListenpreis = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgtbcAufschlägeEU = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgtbcAufschlägePR = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dgtbcVKP = new System.Windows.Forms.DataGridTextBoxColumn();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgKalkulation)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbAddon);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.tbHerstellernummer);
            this.groupBox2.Controls.Add(this.tbBeschreibung);
            this.groupBox2.Controls.Add(this.tbBezeichnung);
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(536, 168);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Variante";
            // 
            // tbAddon
            // 
            this.tbAddon.BackColor = System.Drawing.Color.Beige;
            this.tbAddon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAddon.Location = new System.Drawing.Point(408, 136);
            this.tbAddon.Name = "tbAddon";
            this.tbAddon.Protected = true;
            this.tbAddon.ReadOnly = true;
            this.tbAddon.Size = new System.Drawing.Size(104, 21);
            this.tbAddon.TabIndex = 6;
            this.tbAddon.TabStop = false;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(360, 136);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 23);
            this.label4.TabIndex = 5;
            this.label4.Text = "Kürzel";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 136);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 23);
            this.label3.TabIndex = 3;
            this.label3.Text = "Hersteller Art.-Nr.";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 23);
            this.label2.TabIndex = 5;
            this.label2.Text = "Beschreibung";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Bezeichnung";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbHerstellernummer
            // 
            this.tbHerstellernummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbHerstellernummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbHerstellernummer.Location = new System.Drawing.Point(128, 136);
            this.tbHerstellernummer.Name = "tbHerstellernummer";
            this.tbHerstellernummer.Size = new System.Drawing.Size(224, 21);
            this.tbHerstellernummer.TabIndex = 4;
            // 
            // tbBeschreibung
            // 
            this.tbBeschreibung.AcceptsReturn = true;
            this.tbBeschreibung.AcceptsTab = true;
            this.tbBeschreibung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBeschreibung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBeschreibung.Location = new System.Drawing.Point(128, 56);
            this.tbBeschreibung.MaxLength = 65000;
            this.tbBeschreibung.Multiline = true;
            this.tbBeschreibung.Name = "tbBeschreibung";
            this.tbBeschreibung.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbBeschreibung.Size = new System.Drawing.Size(384, 72);
            this.tbBeschreibung.TabForwardHandling = false;
            this.tbBeschreibung.TabIndex = 2;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung.Location = new System.Drawing.Point(128, 24);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(384, 21);
            this.tbBezeichnung.TabIndex = 1;
            // 
            // lvVariantenwerte
            // 
            this.lvVariantenwerte.AllowColumnReorder = true;
            this.lvVariantenwerte.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvVariantenwerte.BackColor = System.Drawing.SystemColors.Window;
            this.lvVariantenwerte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chOption,
            this.chWert});
            this.lvVariantenwerte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvVariantenwerte.FullRowSelect = true;
            this.lvVariantenwerte.GridLines = true;
            this.lvVariantenwerte.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvVariantenwerte.HideSelection = false;
            this.lvVariantenwerte.Location = new System.Drawing.Point(8, 25);
            this.lvVariantenwerte.Name = "lvVariantenwerte";
            this.lvVariantenwerte.Protected = false;
            this.lvVariantenwerte.Size = new System.Drawing.Size(264, 215);
            this.lvVariantenwerte.TabIndex = 0;
            this.lvVariantenwerte.UseCompatibleStateImageBehavior = false;
            this.lvVariantenwerte.View = System.Windows.Forms.View.Details;
            this.lvVariantenwerte.SelectedIndexChanged += new System.EventHandler(this.lvVariantenwerte_SelectedIndexChanged);
            // 
            // chOption
            // 
            this.chOption.Text = "Option";
            this.chOption.Width = 133;
            // 
            // chWert
            // 
            this.chWert.Text = "Wert";
            this.chWert.Width = 125;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.buÜbernehmen);
            this.groupBox1.Controls.Add(this.lvArtikeloptionswerte);
            this.groupBox1.Controls.Add(this.lvVariantenwerte);
            this.groupBox1.Location = new System.Drawing.Point(0, 168);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(536, 288);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Merkmale";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 248);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(480, 32);
            this.label5.TabIndex = 3;
            this.label5.Text = "Die Merkmale der Variante können nicht geändert werden, da die Variante bereits v" +
                "erwendet wird.";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buÜbernehmen
            // 
            this.buÜbernehmen.Enabled = false;
            this.buÜbernehmen.Image = ((System.Drawing.Image)(resources.GetObject("buÜbernehmen.Image")));
            this.buÜbernehmen.Location = new System.Drawing.Point(272, 112);
            this.buÜbernehmen.Name = "buÜbernehmen";
            this.buÜbernehmen.Size = new System.Drawing.Size(32, 32);
            this.buÜbernehmen.TabIndex = 1;
            this.buÜbernehmen.Click += new System.EventHandler(this.buÜbernehmen_Click);
            // 
            // lvArtikeloptionswerte
            // 
            this.lvArtikeloptionswerte.AllowColumnReorder = true;
            this.lvArtikeloptionswerte.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lvArtikeloptionswerte.BackColor = System.Drawing.SystemColors.Window;
            this.lvArtikeloptionswerte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chAOW});
            this.lvArtikeloptionswerte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvArtikeloptionswerte.FullRowSelect = true;
            this.lvArtikeloptionswerte.GridLines = true;
            this.lvArtikeloptionswerte.HideSelection = false;
            this.lvArtikeloptionswerte.Location = new System.Drawing.Point(304, 25);
            this.lvArtikeloptionswerte.Name = "lvArtikeloptionswerte";
            this.lvArtikeloptionswerte.Protected = false;
            this.lvArtikeloptionswerte.Size = new System.Drawing.Size(208, 216);
            this.lvArtikeloptionswerte.TabIndex = 2;
            this.lvArtikeloptionswerte.UseCompatibleStateImageBehavior = false;
            this.lvArtikeloptionswerte.View = System.Windows.Forms.View.Details;
            this.lvArtikeloptionswerte.ItemActivate += new System.EventHandler(this.lvArtikeloptionswerte_ItemActivate);
            this.lvArtikeloptionswerte.SelectedIndexChanged += new System.EventHandler(this.lvArtikeloptionswerte_SelectedIndexChanged);
            this.lvArtikeloptionswerte.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lvArtikeloptionswerte_KeyUp);
            // 
            // chAOW
            // 
            this.chAOW.Text = "Artikeloptionswerte";
            this.chAOW.Width = 200;
            // 
            // imageListAOW
            // 
            this.imageListAOW.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListAOW.ImageSize = new System.Drawing.Size(48, 48);
            this.imageListAOW.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.dgKalkulation);
            this.groupBox3.Location = new System.Drawing.Point(0, 456);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(536, 184);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Kalkulation";
            // 
            // dgKalkulation
            // 
            this.dgKalkulation.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgKalkulation.CaptionVisible = false;
            this.dgKalkulation.DataMember = "";
            this.dgKalkulation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgKalkulation.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dgKalkulation.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgKalkulation.Location = new System.Drawing.Point(3, 17);
            this.dgKalkulation.Name = "dgKalkulation";
            this.dgKalkulation.ParentRowsVisible = false;
            this.dgKalkulation.Protected = false;
            this.dgKalkulation.RowHeadersVisible = false;
            this.dgKalkulation.Size = new System.Drawing.Size(530, 164);
            this.dgKalkulation.TabIndex = 0;
            this.dgKalkulation.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dgtsKalkulation});
            this.dgKalkulation.Enter += new System.EventHandler(this.dgKalkulation_Enter);
            this.dgKalkulation.Leave += new System.EventHandler(this.dgKalkulation_Leave);
            this.dgKalkulation.CurrentCellChanged += new System.EventHandler(this.dgKalkulation_CurrentCellChanged);
            // 
            // dgtsKalkulation
            // 
            this.dgtsKalkulation.AllowSorting = false;
            this.dgtsKalkulation.DataGrid = this.dgKalkulation;
            this.dgtsKalkulation.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dgtbcPL,
            this.dgtbcListenpreis,
            this.dgtbcAufschlägeEU,
            this.dgtbcAufschlägePR,
            this.dgtbcVKP});
            this.dgtsKalkulation.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgtsKalkulation.MappingName = "Kalkulation";
            // 
            // dgtbcPL
            // 
            this.dgtbcPL.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dgtbcPL.Format = "";
            this.dgtbcPL.FormatInfo = null;
            this.dgtbcPL.HeaderText = "Preisliste";
            this.dgtbcPL.MappingName = "PL";
            this.dgtbcPL.NullText = "0,00";
            this.dgtbcPL.ReadOnly = true;
            this.dgtbcPL.Width = 70;
            // 
            // dgtbcListenpreis
            // 
            this.dgtbcListenpreis.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dgtbcListenpreis.Format = "n2";
            this.dgtbcListenpreis.FormatInfo = null;
            this.dgtbcListenpreis.HeaderText = "Basis VK-Preis";
            this.dgtbcListenpreis.MappingName = "Listenpreis";
            this.dgtbcListenpreis.NullText = "0,00";
            this.dgtbcListenpreis.Width = 90;
            // 
            // dgtbcAufschlägeEU
            // 
            this.dgtbcAufschlägeEU.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dgtbcAufschlägeEU.Format = "n2";
            this.dgtbcAufschlägeEU.FormatInfo = null;
            this.dgtbcAufschlägeEU.HeaderText = "Aufschlag in €";
            this.dgtbcAufschlägeEU.MappingName = "AufschlägeEU";
            this.dgtbcAufschlägeEU.NullText = "0,00";
            this.dgtbcAufschlägeEU.ReadOnly = true;
            this.dgtbcAufschlägeEU.Width = 90;
            // 
            // dgtbcAufschlägePR
            // 
            this.dgtbcAufschlägePR.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dgtbcAufschlägePR.Format = "n2";
            this.dgtbcAufschlägePR.FormatInfo = null;
            this.dgtbcAufschlägePR.HeaderText = "Aufschlag in %";
            this.dgtbcAufschlägePR.MappingName = "AufschlägePR";
            this.dgtbcAufschlägePR.NullText = "0,00";
            this.dgtbcAufschlägePR.ReadOnly = true;
            this.dgtbcAufschlägePR.Width = 90;
            // 
            // dgtbcVKP
            // 
            this.dgtbcVKP.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.dgtbcVKP.Format = "n2";
            this.dgtbcVKP.FormatInfo = null;
            this.dgtbcVKP.HeaderText = "Verkaufspreis";
            this.dgtbcVKP.MappingName = "VKP";
            this.dgtbcVKP.NullText = "0,00";
            this.dgtbcVKP.ReadOnly = true;
            this.dgtbcVKP.Width = 85;
            // 
            // VariantenKonfigurator
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(538, 687);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Name = "VariantenKonfigurator";
            this.Text = "Variantenkonfigurator";
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.groupBox3, 0);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgKalkulation)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
