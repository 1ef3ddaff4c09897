/*
 * Shows the serial-numbered stock items of one article variant in a list view and reloads it after
 * an item has been edited. Loading runs a serial search over stock and adds hits that are
 * ILagerObjekt directly. It collects the IDs of plain LagerObjekt hits and loads them as
 * LagerEinzelobjekt in one batch call. Activating a LagerEinzelobjekt row opens the main window's
 * serial search with this control's close-notification ID. When that notification comes back, the
 * last loaded variant is loaded again.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using BelegeModul;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using FormularModul;
using LagerModul;
using Logistik;
using WindowsControlLibrary.Base;
using Fenvito.Dal.Schema;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul
{
	public class ArtikelSeriennummernControl : UserControl
	{
		private IContainer components;
		private ObjekteListView lvSerials;
		private ZephirEinrichtung einr;
		/// <summary>
		/// Stays fixed for the control's lifetime, so OnCloseNotification reacts only to
		/// notifications for searches this control opened.
		/// </summary>
		Guid closeNotificationID = Guid.NewGuid();
		private Artikel variante;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				lvSerials.SaveListViewColumns();
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lvSerials = new ObjekteListView();
			this.SuspendLayout();
			// 
			// lvSerials
			// 
			this.lvSerials.AllowColumnReorder = true;
			this.lvSerials.AutoSaveUserSettings = false;
			this.lvSerials.BackColor = SystemColors.Window;
			this.lvSerials.Dock = DockStyle.Fill;
			this.lvSerials.ForeColor = SystemColors.ControlText;
			this.lvSerials.FullRowSelect = true;
			this.lvSerials.GridLines = true;
			this.lvSerials.HideSelection = false;
			this.lvSerials.ItemActivateAktion = ItemActivateAktion.Bearbeiten;
			this.lvSerials.Location = new Point(0, 0);
			this.lvSerials.Name = "lvSerials";
			this.lvSerials.PositionsObjekteControl = null;
			this.lvSerials.Protected = false;
			this.lvSerials.Size = new Size(608, 224);
			this.lvSerials.TabIndex = 0;
			this.lvSerials.UseCompatibleStateImageBehavior = false;
			this.lvSerials.View = View.Details;
			this.lvSerials.ItemBearbeiten += new ListViewEditEventHandler(this.lvSerials_ItemBearbeiten);
			// 
			// ArtikelSeriennummernControl
			// 
			this.Controls.Add(this.lvSerials);
			this.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
			this.Name = "ArtikelSeriennummernControl";
			this.Size = new Size(608, 224);
			this.ResumeLayout(false);
		}

		public ArtikelSeriennummernControl()
		{
			InitializeComponent();
			// Without a current user, the column setup is skipped and einr stays null.
			if (User.Current == null)
				return;
			this.lvSerials.ResetUserSettingsLoaded();
			this.lvSerials.SetListViewColumns();

			this.einr = ZephirEinrichtung.GetEinrichtung();
		}

		public void ArtikelSeriennummernLaden(Artikel variante)
		{
			this.variante = variante;

			SerialSuchGenerator suchgen = new SerialSuchGenerator(SerialSuchOrt.Lager, (ZephirDate)null, (ZephirDate)null, variante);

			lvSerials.Empty();
			lvSerials.BeginUpdate();

			// The static flag is set only while loading and is reset in finally, so an exception
			// cannot leave it set for other code.
			LagerEinzelobjekt.CacheDataFromDB_GetLager = true;
			try
			{
				List<int> einzelobjektIDs = new List<int>();
				foreach (SuchergebnisObjekt so in suchgen.SuchergebnisObjekte)
				{
					if (so is ILagerObjekt)
						lvSerials.InsertItemOptimiert((ILagerObjekt)so);
					else if (so is LagerObjekt)
						einzelobjektIDs.Add(((LagerObjekt)so).LagerObjektID);
				}
				if (einzelobjektIDs.Count > 0)
					foreach (LagerEinzelobjekt leo in LagerEinzelobjekt.LagerEinzelobjekteLaden(einzelobjektIDs))
						lvSerials.InsertItemOptimiert(leo);
				lvSerials.Items.ShowAddedListViewItems();
				
				// Falls back to the default sort when no stored custom sort column is applied.
				if (!lvSerials.Load_CustomSortColumn(User.Current.Datenbankverbindung, true))
					lvSerials.SortBy();
			}
			finally
			{
				LagerEinzelobjekt.CacheDataFromDB_GetLager = false;
			}
			lvSerials.EndUpdate();
		}

		private void OnCloseNotification(Object sender, CloseNotificationEventArgs e)
		{
			// A control that is no longer in a parent skips the reload.
			if (this.Parent == null)
				return;

			if (e.Guid.Equals(closeNotificationID))
			{
				ArtikelSeriennummernLaden(variante);
			}
		}

		private void lvSerials_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			if (e.Item.Tag is LagerEinzelobjekt)
			{
				LagerEinzelobjekt leo = (LagerEinzelobjekt) e.Item.Tag;
				if (leo != null)
				{
					(ZephirBaseForm.MainWindow as ISerienSuche).SerialSuche(leo, closeNotificationID, OnCloseNotification);
				}
			}
		}
	}
}
