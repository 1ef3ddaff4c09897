using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Logistik.Tools;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace Logistik.Fahrtenbücher
{
	/// <summary>
	/// Logistik > Routen: die gespeicherten Strecken des Fahrtenbuchs (Tabelle fahrzeugroute); Neu und Bearbeiten
	/// öffnen den Routendialog (EingabeDlg), Löschen entfernt die gewählte Route. Lizenz und Rolle wie das Fahrtenbuch:
	/// Neu mit dem Recht New, Bearbeiten mit Edit, Löschen mit Delete; ohne das Recht sind die Knöpfe grau.
	/// </summary>
	public class RoutenFormular : Form
	{
		private ListView lvRouten;
		private ZephirButton buNeu, buBearbeiten, buLöschen;
		private DatensatzPermSet dsPermSet;

		public RoutenFormular()
		{
			dsPermSet = new DatensatzPermSet("A1", CallaTia.LizenzTyp.WaWi_Logistik, false, this);
			ClientSize = new Size(696, 348);
			lvRouten = new ListView();
			lvRouten.View = View.Details;
			lvRouten.FullRowSelect = true;
			lvRouten.HideSelection = false;
			lvRouten.MultiSelect = false;
			foreach (string spalte in new[] { "Route", "Von PLZ", "Von Ort", "Nach PLZ", "Nach Ort", "Entfernung" })
				lvRouten.Columns.Add(Sprachtools.Translate(spalte), 110);
			lvRouten.SetBounds(8, 8, 680, 300);
			lvRouten.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvRouten.ItemActivate += (s, e) => Bearbeiten(GewählteRoute());
			buNeu = Schaltfläche("Neu", 0, (s, e) => Bearbeiten(new Route(User.Current)));
			buBearbeiten = Schaltfläche("Bearbeiten", 1, (s, e) => Bearbeiten(GewählteRoute()));
			buLöschen = Schaltfläche("Löschen", 2, (s, e) => Löschen());
			buNeu.Enabled = dsPermSet.New;
			buBearbeiten.Enabled = dsPermSet.Edit;
			buLöschen.Enabled = dsPermSet.Delete;
			Controls.AddRange(new Control[] { lvRouten, buNeu, buBearbeiten, buLöschen });
			Text = Sprachtools.Translate("Routen");
			RoutenLaden();
		}

		private ZephirButton Schaltfläche(string Text, int Nr, EventHandler Klick)
		{
			ZephirButton bu = new ZephirButton();
			bu.Text = Sprachtools.Translate(Text);
			bu.SetBounds(8 + Nr * 116, 316, 110, 24);
			bu.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			bu.Click += Klick;
			return bu;
		}

		public ListView Routen => lvRouten;

		public void RoutenLaden()
		{
			lvRouten.Items.Clear();
			if (User.Current == null)
				return;
			foreach (IList zeile in User.Current.Datenbankverbindung.getmore(
				"SELECT FahrzeugRouteID, aRoute, aVonPLZ, aVonOrt, aNachPLZ, aNachOrt, fpEntfernung FROM fahrzeugroute ORDER BY aRoute"))
				lvRouten.Items.Add(new ListViewItem(new[] { Convert.ToString(zeile[1]), Convert.ToString(zeile[2]), Convert.ToString(zeile[3]),
					Convert.ToString(zeile[4]), Convert.ToString(zeile[5]), Convert.ToDecimal(zeile[6]).ToString("N1") }) { Tag = Convert.ToInt32(zeile[0]) });
		}

		private Route GewählteRoute()
		{
			return lvRouten.SelectedItems.Count == 1 ? new Route(User.Current, (int)lvRouten.SelectedItems[0].Tag) : null;
		}

		/// <summary>Zeigt die Route im Routendialog (eine neue leer) und speichert sie mit OK (ohne das Recht nicht).</summary>
		private void Bearbeiten(Route Route)
		{
			if (Route == null || !(Route.IsNew ? dsPermSet.New : dsPermSet.Edit))
				return;
			using (EingabeDlg dlg = Route.IsNew ? new EingabeDlg("", "", "", "", "", "") : new EingabeDlg(Route))
				if (dlg.ShowDialog(this) == DialogResult.OK)
					Speichern(Route, dlg);
		}

		/// <summary>Übernimmt Name, Orte und Entfernung aus dem Routendialog in die Route und speichert sie.</summary>
		public void Speichern(Route Route, EingabeDlg Dlg)
		{
			Route.aRoute = Dlg.Route;
			Route.VonOrt = Dlg.VonOrt;
			Route.VonPLZ = Dlg.VonPLZ;
			Route.VonStrasse = Dlg.VonStrasse;
			Route.NachOrt = Dlg.NachOrt;
			Route.NachPLZ = Dlg.NachPLZ;
			Route.NachStrasse = Dlg.NachStrasse;
			Route.Entfernung = Dlg.Entfernung;
			Route.Save();
			RoutenLaden();
		}

		private void Löschen()
		{
			Route route = GewählteRoute();
			if (route == null || !dsPermSet.Delete || MessageBox.Show(this, Sprachtools.Translate("Diese Route wirklich löschen?"), Sprachtools.S_Achtung,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
			route.Delete();
			RoutenLaden();
		}
	}
}
