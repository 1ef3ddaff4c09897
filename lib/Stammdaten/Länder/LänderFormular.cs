using System;
using CallaTia;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Stammdaten.Länder
{
	/// <summary>
	/// Der Konstruktor der Ländermaske (035_Stammdaten/src/Stammdaten/Länder/LänderFormular.cs hat keinen): baut die
	/// Maske auf, füllt die Auswahlen und verbindet Suchpanel, Reiter und Gruppen mit den Handlern der Maske.
	/// Lizenztyp und Rolle wie die Stammdatenmaske Sprachen (SprachModul); die der Währungsmaske
	/// (LizenzTyp.Professional, Module.Stammdaten) stehen nirgends.
	/// </summary>
	public partial class LänderFormular
	{
		public LänderFormular()
			: base(LizenzTyp.Standard, "4C")
		{
			InitializeComponent();

			if (User.Current == null)
				return;

			InitZephirBaseClass(ucSuchPanel!, tcFormular, false);
			TabLoader.Add(tabLand, LadeTabAllgemein);

			foreach (WindowsControlLibrary.BaseControls.ZephirDBComboBox cob in new[] { cobArt, cobReg, cobSprache, cobWährung, cobBundeslandBezeichnungEinz, cobBundeslandEintragMehrz })
				cob.Fill();

			ucSuchPanel!.LänderListView.SelectedIndexChanged += ActiveListView_SelectedIndexChanged;
			ucSuchPanel.LänderListView.ItemActivate += ListView_ItemActivate;
			ucSuchPanel.BundesländerListView.SelectedIndexChanged += BundesländerListView_SelectedIndexChanged;
			ucSuchPanel.BundesländerListView.ItemActivate += ListView_ItemActivate;
			grbLand.Enter += LänderGroupFocused;
			ucSuchPanel.grbLänder.Enter += LänderGroupFocused;
			grbBundesland.Enter += BundesländerGroupFocused;
			ucSuchPanel.grbBundesländer.Enter += BundesländerGroupFocused;

			Editiermodus(false);
		}
	}
}
