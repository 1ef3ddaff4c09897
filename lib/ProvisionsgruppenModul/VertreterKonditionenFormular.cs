using System;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WaWi.Geschäftspartner.ProvisionsgruppenModul;

namespace ProvisionsgruppenModul
{
	/// <summary>
	/// Bearbeitet eine Kondition eines Vertreters (Tabelle vertreterkonditionen): Art, Objekt von/bis, Verknüpfung und
	/// Provisionsgruppe; OK übernimmt die Eingaben und speichert die Kondition, Provisionsgruppen ist die gewählte Gruppe.
	/// Mit ObjektFest (aus dem Vertreter-Editor des Kunden/Verkaufsgebiets) sind Art und Objekt vorgegeben und gesperrt.
	/// </summary>
	public class VertreterKonditionenFormular : ZephirDialog
	{
		private readonly VertreterKonditionen kondition;
		private readonly ComboBox cobArt = new ComboBox();
		private readonly TextBox tbVon = new TextBox();
		private readonly TextBox tbBis = new TextBox();
		private readonly ComboBox cobVerknüpfung = new ComboBox();
		private readonly ProvisionsgruppenPicker ucProvisionsgruppe = new ProvisionsgruppenPicker();

		public VertreterKonditionenFormular(User user, ref VertreterKonditionen Kondition, ref Vertreter Vertreter)
			: this(user, ref Kondition, ref Vertreter, false)
		{
		}

		public VertreterKonditionenFormular(User user, ref VertreterKonditionen Kondition, ref Vertreter Vertreter, bool ObjektFest)
		{
			kondition = Kondition;
			Text = Sprachtools.Translate("Vertreterkondition");
			Width = 420;
			Height = 260;
			TableLayoutPanel tlp = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
			tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120));
			tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			Zeile(tlp, "Art", cobArt);
			Zeile(tlp, "Objekt von", tbVon);
			Zeile(tlp, "Objekt bis", tbBis);
			Zeile(tlp, "Verknüpfung", cobVerknüpfung);
			Zeile(tlp, "Provisionsgruppe", ucProvisionsgruppe);
			Controls.Add(tlp);
			tlp.BringToFront();

			cobArt.DropDownStyle = cobVerknüpfung.DropDownStyle = ComboBoxStyle.DropDownList;
			cobArt.Items.AddRange(KonditionenTyp.GetValues());
			cobVerknüpfung.Items.AddRange(KonditionenVerknüpfungsTyp.GetValues());
			cobArt.SelectedItem = kondition.KonditionenTyp;
			cobVerknüpfung.SelectedItem = kondition.VerknüpfungsTyp;
			tbVon.Text = kondition.ObjektVon;
			tbBis.Text = kondition.ObjektBis;
			cobArt.Enabled = tbVon.Enabled = tbBis.Enabled = !ObjektFest;
			if (user == null)
				return;
			ucProvisionsgruppe.User = user;
			if (kondition.ProvisionsgruppenID > 0)
				ucProvisionsgruppe.Provisionsgruppen = new Provisionsgruppen(user, kondition.ProvisionsgruppenID);
		}

		private static void Zeile(TableLayoutPanel Tlp, string Bezeichnung, Control Feld)
		{
			Feld.Dock = DockStyle.Fill;
			Tlp.Controls.Add(new Label { Text = Sprachtools.Translate(Bezeichnung), Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft });
			Tlp.Controls.Add(Feld);
		}

		/// <summary>Die gewählte Provisionsgruppe (null: keine).</summary>
		public Provisionsgruppen Provisionsgruppen
		{
			get { return ucProvisionsgruppe.Provisionsgruppen; }
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (e.Cancel || DialogResult != DialogResult.OK)
				return;
			if (cobArt.SelectedItem != null)
				kondition.KonditionenTyp = (KonditionenTyp)cobArt.SelectedItem;
			if (cobVerknüpfung.SelectedItem != null)
				kondition.VerknüpfungsTyp = (KonditionenVerknüpfungsTyp)cobVerknüpfung.SelectedItem;
			kondition.ObjektVon = tbVon.Text;
			kondition.ObjektBis = tbBis.Text;
			kondition.ProvisionsgruppenID = ucProvisionsgruppe.ProvisionsgruppenID;
			kondition.SetModified();
			kondition.Save();
		}
	}
}
