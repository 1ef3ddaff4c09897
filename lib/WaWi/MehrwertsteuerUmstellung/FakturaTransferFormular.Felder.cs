using System;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.MehrwertsteuerUmstellung
{
	/// <summary>
	/// Die Teile der Mehrwertsteuerumstellung, die neben Designer und Prüfung fehlten: die Felder der Steuerelemente,
	/// der Konstruktor (Werkzeugleiste Ausführen/Funktionen, Vorbelegung aus der Umstellung und den FiBu-Parametern),
	/// Ausführen (Prüfung, dann Gesamtmehrwertumstellung.Ausführung in einer Transaktion) und die Zählung der
	/// angemeldeten Benutzer.
	/// </summary>
	public partial class FakturaTransferFormular
	{
		private System.ComponentModel.IContainer components = null;
		private Gesamtmehrwertumstellung gesamtumstellung;
		private System.Windows.Forms.GroupBox gbSteuerschlüsselNormal;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobStSatzNormalNeu;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbStSchlNeuEKNormal;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbStSchlNeuVKNormal;
		private WindowsControlLibrary.BaseControls.ZephirLabel label43;
		private WindowsControlLibrary.BaseControls.ZephirLabel label42;
		private FiBuModul.SteuerschlüsselPicker ucStSchlVerkaufAltNormal;
		private FiBuModul.SteuerschlüsselPicker ucStSchlEinkaufAltNormal;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox riInfo;
		private System.Windows.Forms.GroupBox gbSachkontenNormal;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel43;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErlVStaltNormal;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErlVStneuNormal;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel44;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErwMwStaltNormal;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel37;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel38;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErwVStaltNormal;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErwVStneuNormal;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErwMwStneuNormal;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel39;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel40;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel41;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErlMwStaltNormal;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErlMwStneuNormal;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel42;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel8;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbSkontiKualtNormal;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbSkontiLialtNormal;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel9;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel10;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErwaltNormal;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErwneuNormal;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbSkontiLineuNormal;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbSkontiKuneuNormal;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel11;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel12;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel13;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbErlösealtNormal;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbKostenaltNormal;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel4;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErlaltNormal;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErlneuNormal;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbKostenneuNormal;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbErlöseneuNormal;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel5;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel6;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel7;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbMwStNFaltNormal;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbMwStaltNormal;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbVorstaltNormal;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbVorstneuNormal;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbMwStneuNormal;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbMwStNFneuNormal;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.BaseControls.ZephirLabel label10;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private System.Windows.Forms.ToolStripSplitButton tsFunktionen;
		private System.Windows.Forms.ToolStripButton tsAusführen;
		private System.Windows.Forms.GroupBox gbAllgemein;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobStSatzErmäßigtAlt;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel54;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobStSatzNormalAlt;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel53;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbFiBu;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbArtikelstamm;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbErmäßigung;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dpUmstellungsdatum;
		private WindowsControlLibrary.BaseControls.ZephirLabel lUmstellungsdatum;
		private System.Windows.Forms.GroupBox gbNormal;
		private System.Windows.Forms.GroupBox gbErmäßigt;
		private System.Windows.Forms.GroupBox gbSachkontenErmäßigt;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel49;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErlMwStaltErmäßigt;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErlMwStneuErmäßigt;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel50;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel51;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErlVStaltErmäßigt;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErlVStneuErmäßigt;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel52;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel45;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErwMwStaltErmäßigt;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErwMwStneuErmäßigt;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel46;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel47;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErwVStaltErmäßigt;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErwVStneuErmäßigt;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel48;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel14;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbSkontiKualtErmäßigt;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbSkontiLialtErmäßigt;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel15;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel16;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErwaltErmäßigt;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErwneuErmäßigt;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbSkontiLineuErmäßigt;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbSkontiKuneuErmäßigt;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel17;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel18;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel19;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel20;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbErlösealtErmäßigt;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbKostenaltErmäßigt;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel21;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel22;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErlaltErmäßigt;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbInnergErlneuErmäßigt;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbKostenneuErmäßigt;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbErlöseneuErmäßigt;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel23;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel24;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel25;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel26;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbMwStNFaltErmäßigt;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbMwStaltErmäßigt;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel27;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel28;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbVorstaltErmäßigt;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbVorstneuErmäßigt;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbMwStneuErmäßigt;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbMwStNFneuErmäßigt;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel29;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel30;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel31;
		private System.Windows.Forms.GroupBox gbSteuerschlüsselErmäßigt;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobStSatzErmäßigtNeu;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel32;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel33;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel34;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbStSchlNeuEKErmäßigt;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbStSchlNeuVKErmäßigt;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel35;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel36;
		private FiBuModul.SteuerschlüsselPicker ucStSchlVerkaufAltErmäßigt;
		private FiBuModul.SteuerschlüsselPicker ucStSchlEinkaufAltErmäßigt;
		private System.Windows.Forms.ToolStripMenuItem miBelegAktivieren;
		private System.Windows.Forms.ToolStripMenuItem miBelegDeAktivieren;

		public FakturaTransferFormular(User user) : base(user, CallaTia.LizenzTyp.Buchhaltung, "40")
		{
			this.InitializeComponent();
			if (this.DesignMode) return;
			this.InitZephirBaseClass(null, null, false);

			//Ausführen und Funktionen (Belegüberprüfung) in die Werkzeugleiste
			this.tsFunktionen.DropDownItems.AddRange(new ToolStripItem[] { this.miBelegAktivieren, this.miBelegDeAktivieren });
			this.toolStripBase.Items.Insert(0, this.tsFunktionen);
			this.toolStripBase.Items.Insert(0, this.tsAusführen);
			// Ausführen stores the changeover, the Belegüberprüfung items switch the check: lit only with the right they ask (PermSet.Edit)
			this.tsAusführen.Enabled = this.miBelegAktivieren.Enabled = this.miBelegDeAktivieren.Enabled = this.PermSet.Edit;
			this.toolStripBase.Items.Remove(this.tsNeu);
			this.toolStripBase.Items.Remove(this.tsSpeichern);
			this.toolStripBase.Items.Remove(this.tsVerwerfen);
			this.toolStripBase.Items.Remove(this.tsLöschen);
			this.toolStripBase.Items.Remove(this.tsKopieren);
			this.toolStripBase.Items.Remove(this.tsDrucken);

			this.ucStSchlEinkaufAltNormal.Schlüsselart = WindowsControlLibrary.Belege.SchlüsselArt.Vorsteuer;
			this.ucStSchlVerkaufAltNormal.Schlüsselart = WindowsControlLibrary.Belege.SchlüsselArt.Mehrwertsteuer;
			this.ucStSchlEinkaufAltErmäßigt.Schlüsselart = WindowsControlLibrary.Belege.SchlüsselArt.Vorsteuer;
			this.ucStSchlVerkaufAltErmäßigt.Schlüsselart = WindowsControlLibrary.Belege.SchlüsselArt.Mehrwertsteuer;
			this.cobStSatzErmäßigtAlt.TextChanged += this.ErmäßigteKontenLaden;

			this.gesamtumstellung = new Gesamtmehrwertumstellung();
			this.MaskenLaden();
			this.Editiermodus(true);
		}

		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get { return null; }
		}

		/// <summary>Steuersätze und Datum der Umstellung, die Standardschlüssel und die alten Konten (Erlöse, Kosten, MwSt, MwSt
		/// nicht fällig, Vorsteuer, Skonti) der FiBu-Parameter und des Verkaufsschlüssels, die des ermäßigten Satzes aus dessen alten Schlüsseln.</summary>
		protected override void MaskenLaden()
		{
			FiBuParameter fibuParam = FiBuParameter.GetFibuParameter();
			this.dpUmstellungsdatum.ZephirValue = this.gesamtumstellung.Umstellungsdatum;
			this.cobStSatzNormalAlt.Text = this.gesamtumstellung.AlterSteuersatzNormal.ToString("0.##");
			this.cobStSatzNormalNeu.Text = this.gesamtumstellung.NeuerSteuersatzNormal.ToString("0.##");
			this.cobStSatzErmäßigtAlt.Text = this.gesamtumstellung.AlterSteuersatzErmäßigt.ToString("0.##");
			this.cobStSatzErmäßigtNeu.Text = this.gesamtumstellung.NeuerSteuersatzErmäßigt.ToString("0.##");
			this.ucStSchlEinkaufAltNormal.Steuerschlüssel = fibuParam.SteuerschlüsselEinkauf;
			this.ucStSchlVerkaufAltNormal.Steuerschlüssel = fibuParam.SteuerschlüsselVerkauf;
			this.tbMwStaltNormal.Value = fibuParam.MwStkonto != null ? fibuParam.MwStkonto.KontoNr : 0;
			this.tbVorstaltNormal.Value = fibuParam.Vorsteuerkonto != null ? fibuParam.Vorsteuerkonto.KontoNr : 0;
			this.tbErlösealtNormal.Value = fibuParam.Erlöskonto != null ? fibuParam.Erlöskonto.KontoNr : 0;
			this.tbKostenaltNormal.Value = fibuParam.Kostenkonto != null ? fibuParam.Kostenkonto.KontoNr : 0;
			this.tbMwStNFaltNormal.Value = fibuParam.SteuerschlüsselVerkauf?.MwStNFKonto != null ? fibuParam.SteuerschlüsselVerkauf.MwStNFKonto.KontoNr : 0;
			this.tbSkontiKualtNormal.Value = fibuParam.KuSkontikonto != null ? fibuParam.KuSkontikonto.KontoNr : 0;
			this.tbSkontiLialtNormal.Value = fibuParam.LiSkontikonto != null ? fibuParam.LiSkontikonto.KontoNr : 0;
			this.ErmäßigteKontenLaden(this, EventArgs.Empty);
		}

		/// <summary>Ermäßigter Satz: die alten Schlüssel mit dem alten ermäßigten Satz der Maske und deren Konten.</summary>
		private void ErmäßigteKontenLaden(object sender, EventArgs e)
		{
			decimal satz;
			if (!decimal.TryParse(this.cobStSatzErmäßigtAlt.Text, out satz) || satz == 0)
				return;
			Steuerschlüssel ekE = Steuerschlüssel.SteuerschlüsselSuchenNachSteuersatz(satz, false);
			Steuerschlüssel vkE = Steuerschlüssel.SteuerschlüsselSuchenNachSteuersatz(satz, true);
			this.ucStSchlEinkaufAltErmäßigt.Steuerschlüssel = ekE;
			this.ucStSchlVerkaufAltErmäßigt.Steuerschlüssel = vkE;
			this.tbMwStaltErmäßigt.Value = vkE?.MwStKonto != null ? vkE.MwStKonto.KontoNr : 0;
			this.tbMwStNFaltErmäßigt.Value = vkE?.MwStNFKonto != null ? vkE.MwStNFKonto.KontoNr : 0;
			this.tbErlösealtErmäßigt.Value = vkE?.Erlöskonto != null ? vkE.Erlöskonto.KontoNr : 0;
			this.tbSkontiKualtErmäßigt.Value = vkE?.SkontoKonto != null ? vkE.SkontoKonto.KontoNr : this.tbSkontiKualtNormal.Value;
			this.tbVorstaltErmäßigt.Value = ekE?.VstKonto != null ? ekE.VstKonto.KontoNr : 0;
			this.tbKostenaltErmäßigt.Value = ekE?.Kostenkonto != null ? ekE.Kostenkonto.KontoNr : 0;
			this.tbSkontiLialtErmäßigt.Value = ekE?.SkontoKonto != null ? ekE.SkontoKonto.KontoNr : this.tbSkontiLialtNormal.Value;
		}

		/// <summary>
		/// Nach der Prüfung werden Datum und Steuersätze der Maske in die Umstellung übernommen, gespeichert
		/// (mwstumstellung) und die Umstellung ausgeführt; ein Fehler nimmt alles zurück. Nur mit dem Recht zum Bearbeiten
		/// (Werkzeugleiste und Taste).
		/// </summary>
		public void Ausführen()
		{
			if (!this.PermSet.Edit || !this.Validierung()) return;

			this.gesamtumstellung.Umstellungsdatum = this.dpUmstellungsdatum.ZephirValue;
			this.gesamtumstellung.AlterSteuersatzNormal = decimal.Parse(this.cobStSatzNormalAlt.Text);
			this.gesamtumstellung.NeuerSteuersatzNormal = decimal.Parse(this.cobStSatzNormalNeu.Text);
			this.gesamtumstellung.AlterSteuersatzErmäßigt = decimal.Parse(this.cobStSatzErmäßigtAlt.Text);
			this.gesamtumstellung.NeuerSteuersatzErmäßigt = decimal.Parse(this.cobStSatzErmäßigtNeu.Text);
			foreach (Mehrwertsteuerumstellung item in this.gesamtumstellung.Umstellungen)
			{
				item.Umstellungsdatum = this.gesamtumstellung.Umstellungsdatum;
				item.AlterSteuersatz = item.Ermäßigt ? this.gesamtumstellung.AlterSteuersatzErmäßigt : this.gesamtumstellung.AlterSteuersatzNormal;
				item.NeuerSteuersatz = item.Ermäßigt ? this.gesamtumstellung.NeuerSteuersatzErmäßigt : this.gesamtumstellung.NeuerSteuersatzNormal;
				// die geprüften neuen Schlüsselnummern und Konten des Satzes (normal oder ermäßigt)
				bool e = item.Ermäßigt;
				item.StSchlNrEinkaufNeu = e ? this.tbStSchlNeuEKErmäßigt.Value : this.tbStSchlNeuEKNormal.Value;
				item.StSchlNrVerkaufNeu = e ? this.tbStSchlNeuVKErmäßigt.Value : this.tbStSchlNeuVKNormal.Value;
				item.ErlöseAlt = e ? this.tbErlösealtErmäßigt.Value : this.tbErlösealtNormal.Value; item.ErlöseNeu = e ? this.tbErlöseneuErmäßigt.Value : this.tbErlöseneuNormal.Value;
				item.KostenAlt = e ? this.tbKostenaltErmäßigt.Value : this.tbKostenaltNormal.Value; item.KostenNeu = e ? this.tbKostenneuErmäßigt.Value : this.tbKostenneuNormal.Value;
				item.MwStAlt = e ? this.tbMwStaltErmäßigt.Value : this.tbMwStaltNormal.Value; item.MwStNeu = e ? this.tbMwStneuErmäßigt.Value : this.tbMwStneuNormal.Value;
				item.MwStNFAlt = e ? this.tbMwStNFaltErmäßigt.Value : this.tbMwStNFaltNormal.Value; item.MwStNFNeu = e ? this.tbMwStNFneuErmäßigt.Value : this.tbMwStNFneuNormal.Value;
				item.VorsteuerAlt = e ? this.tbVorstaltErmäßigt.Value : this.tbVorstaltNormal.Value; item.VorsteuerNeu = e ? this.tbVorstneuErmäßigt.Value : this.tbVorstneuNormal.Value;
				item.SkontiKuAlt = e ? this.tbSkontiKualtErmäßigt.Value : this.tbSkontiKualtNormal.Value; item.SkontiKuNeu = e ? this.tbSkontiKuneuErmäßigt.Value : this.tbSkontiKuneuNormal.Value;
				item.SkontiLiAlt = e ? this.tbSkontiLialtErmäßigt.Value : this.tbSkontiLialtNormal.Value; item.SkontiLiNeu = e ? this.tbSkontiLineuErmäßigt.Value : this.tbSkontiLineuNormal.Value;
			}

			DB_Connection dbConn = User.Current.Datenbankverbindung;
			try
			{
				dbConn.BeginTransaction();
				this.gesamtumstellung.Speichern();
				this.gesamtumstellung.Ausführung(this.cbFiBu.Checked, this.cbArtikelstamm.Checked, this.cbErmäßigung.Checked, this.cbArtikelstamm.Checked, this.cbArtikelstamm.Checked);
				dbConn.Commit();
				ZephirEvents.Notification(Sprachtools.Translate("Die Umstellung wurde erfolgreich ausgeführt. Bitte beachten Sie dass Sie ggf. noch weitere Konten anlegen bzw. ändern müssen. Nähere Informationen dazu holen Sie sich bitte bei Ihrem Zephir-Händler oder Ihrem Steuerberater ein."));
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>Zahl der am Mandanten angemeldeten Benutzer (Verbindungen der Lizenzliste).</summary>
		private int UserTest()
		{
			IList nutzer = CallaTia.Lizenzen.GetUserList(User.Current.Mandant.Datenbank);
			string usercons = "";
			// ohne Lizenzverwaltung (nicht eingerichtet) gibt es keine Liste
			if (nutzer != null)
				foreach (ArrayList al in nutzer)
					usercons = usercons + al[2].ToString() + ',';
			if (usercons.Length > 0)
			{
				usercons = usercons.Substring(0, usercons.Length - 1);
				ZephirDataTable zdt = new ZephirDataTable(User.Current.Datenbankverbindung, "SELECT u.aUsername,CONCAT(u.aVName,' ',u.aName),u.dateEingeloggt,u.UserID,u.CurrentPort FROM User u, DbVerbindungen v"
					+ " WHERE v.ConnID in (" + usercons + ") AND u.UserID=v.UserID");
				return zdt.RowCount;
			}
			else return 1;
		}
	}
}
