using System;
using System.Collections.ObjectModel;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Grundlage der Belegübersichten (Einkaufs- und Verkaufsbelege): hält den angezeigten Beleg, den
	/// Belegcontroller und den Zustand einer Belegüberführung (Übernahmemodus, Token des Zielbelegs,
	/// die vom Zielbeleg gesperrten Hauptbelege).
	/// </summary>
	public partial class BelegeFormularBase : ZephirBaseForm2
	{
		/// <summary>
		/// Die im Suchpanel zuletzt gewählte Beleg-ID; die Positionssuche schränkt sich darauf ein.
		/// </summary>
		public static int belegidselektiert;

		/// <summary>Der angezeigte Beleg.</summary>
		protected BelegBase beleg;

		protected BelegController belegController = BelegController.CreateBelegControllerWeak(true);

		protected BelegController belegController4Übernahme;

		/// <summary>Im Übernahmemodus wählt der Anwender Belege zur Überführung in einen Zielbeleg.</summary>
		protected internal bool belegÜbernahmeModus;

		/// <summary>Das Sperrtoken des Zielbelegs einer Überführung (null: keine Überführung).</summary>
		protected internal Token überführungsToken;

		/// <summary>Die Hauptbelege, die der Zielbeleg der Überführung gesperrt hält.</summary>
		protected internal ReadOnlyCollection<int> übfGesperrteHB;

		/// <summary>Die Einrichtung der Warenwirtschaft (Belegtypen der Neu-Liste, Rüstschein, Einlagerung, E-Rechnung).</summary>
		protected WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung we;

		/// <summary>Der zuletzt neu angelegte Belegtyp (None: noch keiner; dann gilt der eingerichtete).</summary>
		protected BelegTyp letzterBelegTyp = BelegTyp.None;

		/// <summary>Ob die Übersicht ihren Belegcontroller beim Schließen freigibt.</summary>
		protected bool belegControllerDispose;

		public BelegeFormularBase()
		{
			SteuerelementeAnlegen();
		}

		/// <summary>Die Belegübersicht unter den Lizenzen der Maske (wie die Bearbeitungsmaske).</summary>
		public BelegeFormularBase(CallaTia.LizenzTyp[] Lizenztypen, string Rolle)
			: base(Lizenztypen, Rolle)
		{
			SteuerelementeAnlegen();
			if (User.Current != null)
				we = WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && belegControllerDispose && belegController != null)
				belegController.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>Die Belegübersicht zur Überführung in den Zielbeleg: der Anwender wählt die zu übernehmenden Belege.</summary>
		public BelegeFormularBase(WaWi.Belege.Interfaces.IBeleg ZielBeleg, CallaTia.LizenzTyp[] Lizenztypen, string Rolle)
			: this(Lizenztypen, Rolle)
		{
			this.zielBeleg = ZielBeleg;
			this.belegÜbernahmeModus = true;
		}

		private WaWi.Belege.Interfaces.IBeleg zielBeleg;

		/// <summary>Der Zielbeleg der Überführung (null: keine Überführung).</summary>
		public WaWi.Belege.Interfaces.IBeleg ZielBeleg
		{
			get { return zielBeleg; }
		}

		public BelegBase Beleg
		{
			get { return beleg; }
		}

		public BelegController Belegcontroller
		{
			get { return belegController; }
		}

		/// <summary>
		/// Gibt die Bearbeitungssperre des angezeigten Belegs frei, außer er gehört zu den Hauptbelegen,
		/// die der Zielbeleg der Überführung gesperrt hält.
		/// </summary>
		protected internal void Unlock_ÜbfBeleg()
		{
			if (beleg != null && beleg.Editiermodus && (übfGesperrteHB == null || !übfGesperrteHB.Contains(beleg.ID)))
				beleg.LeaveEditmode();
		}

		/// <summary>
		/// Nach einer Suche ohne gewählten Beleg: kein Beleg mehr angezeigt.
		/// </summary>
		protected internal virtual void NachSuche_KeinBelegAusgewählt()
		{
			beleg = null;
			belegidselektiert = 0;
		}

		/// <summary>
		/// Zählt die Abschlagsrechnungen, die schon aus dem Hauptbeleg HauptbelegID entstanden sind.
		/// </summary>
		public static int Prüfe_ABR_RE(int HauptbelegID)
		{
			object anzahl = User.Current.Datenbankverbindung.getScalar(
				"SELECT COUNT(DISTINCT eb.BelegID) FROM bestellungartikelpositionen bap JOIN einkaufartikelpositionen eap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID " +
				"JOIN einkaufbeleg eb ON eb.BelegID=eap.BelegID WHERE bap.BestellungID=? AND eb.BelegTyp=?",
				new Parameter("BestellungID", HauptbelegID),
				new Parameter("BelegTyp", (int)BelegTyp.Abschlagsrechnung));
			return anzahl == null || anzahl is DBNull ? 0 : Convert.ToInt32(anzahl);
		}

		/// <summary>Ob die Bearbeitungsformulare als Fenster im Hauptfenster (MDI) statt als Dialog öffnen.</summary>
		public bool BelegEditFormMDI = true;

		/// <summary>Das Sperrtoken der Überführung (null: keine; dann nimmt die Übersicht ein neues).</summary>
		protected Token Token
		{
			get { return überführungsToken; }
		}

		/// <summary>
		/// Legt einen Beleg des Typs an (als zuletzt gewählten Typ gemerkt) und öffnet ihn im Bearbeitungsformular;
		/// nur mit Lizenz und Recht, die der Neu-Knopf verlangt (auch über die Taste einer Belegart).
		/// </summary>
		protected void NeuerBeleg(BelegTyp BelegTyp, TypSchlüssel Typschlüssel = default(TypSchlüssel))
		{
			if (!HatRecht(RoleAccess.New))
				return;
			letzterBelegTyp = BelegTyp;
			BelegBase neuerBeleg = belegController.Erzeuge_Beleg(BelegTyp, Token ?? new Token(), Typschlüssel);
			BelegEditFormularBase formular = GetBelegEditFormular(neuerBeleg, false);
			if (BelegEditFormMDI && MdiParent != null)
			{
				formular.MdiParent = MdiParent;
				formular.Show();
			}
			else
			{
				using (formular)
					formular.ShowDialog(this);
			}
		}

		/// <summary>Nach dem Speichern eines Belegs: die Folgebelege im Suchpanel neu lesen.</summary>
		public void UpdateFolgeBelegListView()
		{
			if (SuchPanel != null)
				SuchPanel.FolgeBelegeFüllen();
		}

		/// <summary>Nach dem Druck aus der Übersicht: der angezeigte Beleg gilt als ausgedruckt.</summary>
		public void DruckInOrdnung()
		{
			if (beleg != null)
				beleg.SetGedruckt(true);
		}

		/// <summary>Zeigt nur die Belege, die in den Zielbeleg überführt werden können.</summary>
		protected virtual void BelegFilterAnwenden(WaWi.Belege.Interfaces.IBeleg ZielBeleg)
		{
		}

		/// <summary>Das Bearbeitungsformular zum Beleg (von Einkaufs- und Verkaufsbelegeformular gestellt).</summary>
		protected virtual BelegEditFormularBase GetBelegEditFormular(BelegBase Beleg, bool ÜbernehmeBelegToken)
		{
			throw new InvalidOperationException("Kein Bearbeitungsformular für Belegtyp " + Beleg.BelegTyp);
		}
	}
}
