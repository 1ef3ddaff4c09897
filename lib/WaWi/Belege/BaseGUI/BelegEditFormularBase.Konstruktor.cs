using CallaTia;
using FiBuModul.Base;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Der Konstruktor, den die Einkaufs- und Verkaufsmaske aufrufen (im ersten Stand fehlt er), nach der
	/// älteren Kopie (BelegeModul) und dem parameterlosen Konstruktor: Beleg, Controller und Token,
	/// Formate in der Nachkommazahl der Belegwährung, Auswahllisten; zuletzt lädt er den Beleg in die Maske und passt
	/// sie ihm an (Beschriftungen, sichtbare Felder).
	/// </summary>
	public partial class BelegEditFormularBase
	{
		public BelegEditFormularBase(BelegBase Beleg, LizenzTyp[] Lizenztypen, string Rolle, BelegeFormularBase BelegeFormular, bool IstVerkaufsbelegeAufrufer, bool ÜbernehmeBelegToken)
			: base(Lizenztypen, Rolle)
		{
			this.beleg = Beleg;
			this.IstVerkaufsbelegeAufrufer = IstVerkaufsbelegeAufrufer;
			this.belegeFormular = BelegeFormular;

			InitializeComponent();
			if (User.Current == null)
				return;

			// Mit ÜbernehmeBelegToken arbeitet die Maske unter der Sperre, die der Beleg schon hält
			// (er kommt gesperrt aus einer Überführung), sonst unter einem eigenen Token.
			token = ÜbernehmeBelegToken && Beleg.RowLockerToken != null ? Beleg.RowLockerToken : new Token();
			// Ein eigener Controller wie im parameterlosen Konstruktor; beim Schließen gehen die Belege, die
			// er dann noch hält, an den Controller des Belegs zurück (Parent).
			belegController = BelegController.CreateBelegControllerStrong(true);
			belegController.Parent = Beleg.Belegcontroller;
			enableGAEB = Lizenzen.GetLicenseCount(LizenzTyp.GAEB) > 0;
			we = WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung();
			fibuParam = FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter();

			wnks = Beleg.Währung.Nachkommastellen;
			string format = "n" + wnks;
			tbNettoGesamtwert.Format = format;
			tbSteuer.Format = format;
			tbBruttoGesamtwert.Format = format;
			tbStSchlGesamtwertNetto1.Format = format;
			tbStSchlGesamtwertNetto2.Format = format;
			tbStSchlGesamtwertNetto3.Format = format;
			tbStSchlGesamtwertBrutto1.Format = format;
			tbStSchlGesamtwertBrutto2.Format = format;
			tbStSchlGesamtwertBrutto3.Format = format;
			tbSteuerschlüsselbetrag1.Format = format;
			tbSteuerschlüsselbetrag2.Format = format;
			tbSteuerschlüsselbetrag3.Format = format;
			tbSkontobetrag1.Format = format;
			tbSkontobetrag2.Format = format;
			tbSkontiert1.Format = format;
			tbSkontiert2.Format = format;
			tbRohgewinnPos.Format = format;
			tbMargePos.Format = format;
			tbMarge.Format = format;
			tbRohgewinn.Format = format;
			tbBelegpreis.Format = format;

			ucGeschäftspartner.GeschäftspartnerTyp = GetGeschäftspartnerTyp();
			lvPositionen.Name = "lv" + BelegTypenEnum.GetByID(Beleg.BelegTyp).Bezeichnung;
			InitZephirBaseClass(null, tcFormular, false);

			cobZahlungsart.Items.AddRange(ZahlungsArt.GetValues());
			cobBruttoNetto.Items.AddRange(BruttoNetto.GetValues());
			LagerEinrichtung.GetEinrichtung().Reload();
			cobPreisliste.Items.AddRange(LagerEinrichtung.GetEinrichtung().Preislisten);
			cobWährung.Laden("aKuerzel", "WaehrungID", "Waehrung", "WaehrungID<>0", false);

			Post_Init(Beleg);

			Laden(Beleg);
			MaskeAnpassen();
		}
	}
}
