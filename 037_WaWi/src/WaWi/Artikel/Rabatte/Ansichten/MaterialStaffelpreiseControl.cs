/*
 * Lists the price tiers of one material position and offers menu actions that link them to the
 * article master data. Material is set first and clears the position ID. EigenleistungID then
 * loads the tiers through RabattCollection.materialPositionStaffelpreise, using the material and
 * its description. Three context-menu items are added: one copies master tiers into the position
 * and reloads them, one turns the selected row into a new master record, and one opens the master
 * price dialog. ContextMenu_Popup shows these items only for a material whose VariantenID is above
 * 1. New or edited rows open a MaterialStaffelpreiseDialog.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Rabatte.Ansichten
{
	public class MaterialStaffelpreiseControl : RabatteControl
	{
		/// <summary>
		/// Master article of the position; null for a direct article.
		/// </summary>
		private WaWi.Artikel.Artikelstamm.Artikel material;
		private MenuItem miAusDemStammZiehen;
		private MenuItem miInStamm;
	    private MenuItem miPreiseAusStamm;
	    /// <summary>
	    /// ID of the material position whose tiers are listed; 0 right after Material is set.
	    /// </summary>
	    private int eigenleistungid;
		/// <summary>
		/// Description passed when loading the tiers, and compared against in the
		/// MaterialBezeichnung setter.
		/// </summary>
		private string materialBez = "";
	    private IContainer components;

		public MaterialStaffelpreiseControl()
		{
			InitializeComponent();
			if (User.Current == null)
				return;
			// Article columns are hidden and also flagged in SpaltenGeschützt, since every row
			// belongs to the one material.
			this.lvStaffelpreise.HideColumn(this.chArtikel);
			this.lvStaffelpreise.SpaltenGeschützt[this.chArtikel.Index] = 1;
			this.lvStaffelpreise.HideColumn(this.chZeichnungsnummer);
			this.lvStaffelpreise.SpaltenGeschützt[this.chZeichnungsnummer.Index] = 1;
			this.lvStaffelpreise.HideColumn(this.chArtikelnummer);
			this.lvStaffelpreise.SpaltenGeschützt[this.chArtikelnummer.Index] = 1;			

			this.miAusDemStammZiehen = new MenuItem(Sprachtools.Translate("Staffelpreise aus dem Stamm ziehen"), new EventHandler(this.miAusDemStammZiehen_Click));
			this.miInStamm = new MenuItem(Sprachtools.Translate("In den Artikelstamm überführen"), new EventHandler(this.miInStamm_Click));

            this.miPreiseAusStamm = new MenuItem(Sprachtools.Translate("Staffelpreise und Rabatte"), new EventHandler(this.miPreiseAusStamm_Click));

			// The items are appended to the list's existing context menu.
			this.lvStaffelpreise.ContextMenu.MenuItems.Add(this.miAusDemStammZiehen);
			this.lvStaffelpreise.ContextMenu.MenuItems.Add(this.miInStamm);
            this.lvStaffelpreise.ContextMenu.MenuItems.Add(this.miPreiseAusStamm);


		}

		public WaWi.Artikel.Artikelstamm.Artikel Material
		{
			get
			{
				return this.material;
			}
			set
			{
				this.material = value;
				// A new material starts the next position: until EigenleistungID is set, the
				// previous position's ID no longer applies, so a description set in between renames
				// nothing.
				this.eigenleistungid = 0;
			}
		}

		public int EigenleistungID
		{
			get
			{
				return this.eigenleistungid;
			}
			set
			{
				this.eigenleistungid = value;
				// Setting a valid ID reloads the list from the database; an invalid ID empties it.
				if (DatensatzToolkit.IsValidID(value))
					this.Rabatte = RabattCollection.materialPositionStaffelpreise(value, this.material, this.materialBez);
				else
					this.Rabatte = null;
			}
		}

		public string MaterialBezeichnung
		{
			get
			{
				return this.materialBez;
			}
			set
			{
				// Only for a direct article, no master article, is the stored description renamed,
				// and only on the position whose ID is set (none right after Material is set, so
				// the rows of no position, ID 0, are not touched); empty or unchanged values are skipped.
				if (value != "" && value != this.materialBez && this.material == null && DatensatzToolkit.IsValidID(this.eigenleistungid))
					RabattCollection.AktualisiereArtikelBezVonDirektArtikel(this.eigenleistungid, this.materialBez, value);
				this.materialBez = value;
			}
		}

		public override void ContextMenu_Popup(object sender, EventArgs e)
		{
			base.ContextMenu_Popup(sender, e);
			// Transferring to the master needs a selected row because it copies that row; the
			// other two items only need a master article.
			this.miInStamm.Visible = this.material != null && this.material.VariantenID > 1 && this.lvStaffelpreise.SelectedItems.Count != 0;
			this.miAusDemStammZiehen.Visible = this.material != null && this.material.VariantenID > 1;
			this.miPreiseAusStamm.Visible = this.material != null && this.material.VariantenID > 1;
		}

		private void miAusDemStammZiehen_Click(object sender, EventArgs e)
		{
			if (this.material == null)
				return;
			// Copies the master tiers of the variant into this position, then assigns the same ID
			// again so the list reloads and shows them.
			RabattCollection.ArtikelRabatteZuMaterialPositionKopieren(this.material.VariantenID, string.Empty, this.eigenleistungid, 0);
			this.EigenleistungID = this.eigenleistungid;
		}

		/// <summary>
		/// Builds a new master record from the selected row. It copies the values, detaches the
		/// record from the position, fills in a missing currency, rejects an existing duplicate,
		/// and links a valid supplier catalogue entry before saving. Any exception, the duplicate
		/// included, ends in a notification with nothing saved.
		/// </summary>
		private void miInStamm_Click(object sender, EventArgs e)
		{
			if (this.lvStaffelpreise.SelectedItems.Count == 0)
				return;
			try
			{
				Rabatt tag = (Rabatt)this.lvStaffelpreise.SelectedItems[0].Tag;
				// The new record is created from the position's tier collection, reloaded without
				// a description.
				Rabatt rabatt = new Rabatt(RabattCollection.materialPositionStaffelpreise(this.eigenleistungid, this.material, string.Empty));
				rabatt.Wert = tag.Wert;
				rabatt.Menge = tag.Menge;
				rabatt.ArtikelID = tag.ArtikelID;
				rabatt.Artikelbezeichnung = tag.Artikelbezeichnung;
			    rabatt.LieferantID = tag.LieferantID;
				rabatt.DateVon = tag.DateVon;
				rabatt.DateBis = tag.DateBis;
                rabatt.Lieferzeit = tag.Lieferzeit;
                rabatt.AngebotNr = tag.AngebotNr;
				rabatt.Bemerkung = tag.Bemerkung;
				// An ID of 0 detaches the record from the material position, which makes it a
				// master record.
				rabatt.MaterialEigenleistungID = 0;
				if (tag.lieferantenartikelID != 0)
					rabatt.lieferantenartikelID = tag.lieferantenartikelID;
				if (rabatt.WährungID == 0)
					rabatt.WährungID = tag.Katalogartikel != null && tag.Katalogartikel.Währung.ID != 0 ? tag.Katalogartikel.Währung.ID : User.Current.Mandant.WährungID;
				// A duplicate is a master-level record with the same variant, supplier and minimum
				// quantity, with no TechPosID and no MatEigenleistungID.
				if (User.Current.Datenbankverbindung.gettext("SELECT COUNT(*) FROM rabatte WHERE VariantenID=" + tag.ArtikelID.ToString() + " AND LieferantID=" + tag.LieferantID.ToString() + " AND TechPosID IS NULL AND MatEigenleistungID IS NULL AND fpAbMenge=" + DbTools.ValueToDBValue(tag.Menge)) != "0")
					throw new Exception("Ein Rabatt mit diesen Werten ist bereits vorhanden.");
				// Takes the first supplier catalogue entry that has no expiry or expires in the
				// future. It sets the link and, if the remark is empty, a default remark.
				string sql = "SELECT LieferantenArtikelStammID FROM lieferantenartikelstamm WHERE VariantenID=" + tag.ArtikelID.ToString() + " AND LieferantID=" + tag.LieferantID.ToString() + " AND (dateGueltig IS NULL OR dateGueltig >NOW()) ";
				using (DataReaderEx dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx(sql))
				{
					if (dataReaderEx.Read())
					{
						int lieferantenArtikelStammID = dataReaderEx.GetInt32("LieferantenArtikelStammID");
						new Lieferantenkatalog.Lieferantenkatalog(lieferantenArtikelStammID);
						rabatt.lieferantenartikelID = lieferantenArtikelStammID;
						if (rabatt.Bemerkung == "")
							rabatt.Bemerkung = Sprachtools.Translate("Lieferantenspezifischer Staffelpreis");
					}
				}
				rabatt.Save();
			}
			catch (Exception ex)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Der Rabatt konnte nicht hinzugefügt werden.\r\n") + ex.Message);
			}
		}

        private void miPreiseAusStamm_Click(object sender, EventArgs e)
        {

            // Opens the master price dialog for the material as a modal window and disposes it on
            // return.
            using (EinkaufArtikelStaffelpreisePPSDialog Dialog = new EinkaufArtikelStaffelpreisePPSDialog(material))
            {
                Dialog.ShowDialog(this);
            }

        }

		protected override RabattDialogBase GetRabattDialog(Rabatt Rabatt)
		{
			// Edit and new-entry dialogs show fixed prices for the current material.
			return new MaterialStaffelpreiseDialog(Rabatt, AnzeigeFilter.Festpreise, this.Material);
		}

		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
	}
}
