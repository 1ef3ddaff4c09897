using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Text;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using DatabaseLibrary;
using BelegeModul;


namespace Import
{
    /// <summary>
    /// Mit dieser Klasse werden Belege importiert.
    /// </summary>
    public class Belegimport : BasisImport
    {
        private IdZuordnung		idzuordnungAusgangRechnung;
        private IdZuordnung		idzuordnungAngebot;
		private IdZuordnung		idzuordnungAuftrag;
		private IdZuordnung		idzuordnungRueckgabe;
		private IdZuordnung		idzuordnungAusgangGutschrift;
		private IdZuordnung		idzuordnungLieferschein;
        private IdZuordnung		idzuordnungLieferscheinZuAusgangsRechnung;
		private IdZuordnung		idzuordnungAuftragZuLieferschein;
		private IdZuordnung		idzuordnungAuftragZuAusgangsrechnung;
		private IdZuordnung		idzuordnungAuftragZuRueckgabe;
		private IdZuordnung		idzuordnungAuftragZuGutschrift;
		private IdZuordnung		idzuordnungRückgabeZuGutschrift;

		private IdZuordnung		idzuordnungEingangRechnung;
		private IdZuordnung		idzuordnungWareneingang;
		private IdZuordnung		idzuordnungBestellung;
		private IdZuordnung		idzuordnungPreisanfrage;
		private IdZuordnung		idzuordnungEingangGutschrift;
		private IdZuordnung		idzuordnungWarenrückgabe;
		private IdZuordnung		BestellungZuWareneingang;
		private IdZuordnung		WareneingangZuEingangsrechnung;
		private IdZuordnung		BestellungZuEingangsrechnung;
		private IdZuordnung     AuftragZuEingangsGutschrift;
		private IdZuordnung		WarenrückgabeZuGutschrift;
		private IdZuordnung		AuftragZuWarenrückgabe;
		private IdZuordnung     idzuordnungLieferAnschrift;

        private StringBuilder DatenbankqueryAutrag;
        private StringBuilder DatenbankqueryAnschrift;
        private StringBuilder DatenbankqueryBestellungLieferanschrift;
        
        private int Belegid;
        private int Anschriftid;
        private int Lieferanschriftid;
		public int anzahl;

        private bool A;
        private bool Lief;
		private bool AU;

        private int BL;
        private int LA;
        private int LB;

        private Info i;

        private bool folgebelege;
        private Steuerschluessel steuerschluessel;

        // Data from import file fields
        private bool archiv;
        private int Bestaetigt;
        private int RechnungErhalten;
        private int WareErhalten;
        private int Bezahlt;
        private int Archiv;
        private int VorgangAbgeschlossen;

        // list for storing the actual document number
        // The list is used to prevent generation of two identical numbers
        // for a document type
        private ArrayList lfdAuftrag;
        private ArrayList lfdLieferschein;
        private ArrayList lfdWarenruecknahme;
        private ArrayList lfdWareneingang;
        private ArrayList lfdBestellung;
        private ArrayList lfdWarenrueckgabe;

        private int Auftraglfd;
        private int Lieferscheinlfd;
        private int Ruecknahmeauftraglfd;
        private int Warenruecknahmelfd;
        private int RuecknahmeauftragVKlfd;
        private int Wareneinganglfd;
        private int Bestellunglfd;
        private int Warenrueckgabelfd;

        private decimal Mandantenkurs;
        private int Fremdkey;

        private string Belegjahr;


        /// <summary>
		/// Belegimport
		/// </summary>
        public Belegimport(Benutzerverwaltung.User user, string Transferdatei, string Zuordnung, string Struk, string mdnr, string [] tableNames, 
            bool a, int key, decimal kurs, string j) : base(user ,Transferdatei, Zuordnung, Struk, mdnr, tableNames)
		{
            this.steuerschluessel = new Steuerschluessel(this.user, MDNr);
            this.anzahl = 0;

            this.Belegid = 0;
            this.Anschriftid = 0;
            this.Lieferanschriftid = 0;
            this.Mandantenkurs = kurs;
            this.Fremdkey = key;
            this.Belegjahr = j;

            this.BL = 0;
            this.LA = 0;
            this.LB = 0;
            this.archiv = a;

            this.lfdAuftrag = new ArrayList();
            this.lfdLieferschein = new ArrayList();
            this.lfdWarenruecknahme = new ArrayList();
            this.lfdWareneingang = new ArrayList();
            this.lfdBestellung = new ArrayList();
            this.lfdWarenrueckgabe = new ArrayList();

            // ID-Zuordnung create or load
            this.idzuordnungAusgangRechnung = new IdZuordnung(this.MDNr, "Belege_AusgangsRechnung", true);
            this.idzuordnungLieferschein = new IdZuordnung(this.MDNr, "Belege_Lieferschein", true);
            this.idzuordnungAuftrag = new IdZuordnung(this.MDNr, "Belege_Auftrag", true);
            this.idzuordnungAngebot = new IdZuordnung(this.MDNr, "Belege_Angbeot", true);
            this.idzuordnungAusgangGutschrift = new IdZuordnung(this.MDNr, "Belege_AusgangsGutschrift", true);
            this.idzuordnungRueckgabe = new IdZuordnung(this.MDNr, "Rueckgabe", true);
            this.idzuordnungAuftragZuLieferschein = new IdZuordnung(this.MDNr, "Auftrag_Zu_Lieferschein", true);
            this.idzuordnungAuftragZuAusgangsrechnung = new IdZuordnung(this.MDNr, "Auftrag_Zu_Ausgangsrechnung", true);
            this.idzuordnungAuftragZuRueckgabe = new IdZuordnung(this.MDNr, "Auftrag_Zu_Rueckgabe", true);
            this.idzuordnungAuftragZuGutschrift = new IdZuordnung(this.MDNr, "Auftrag_Zu_Gutschrift", true);
            this.idzuordnungLieferscheinZuAusgangsRechnung = new IdZuordnung(this.MDNr, "Lieferschein_Zu_Ausgangsrechnung", true);
            this.idzuordnungRückgabeZuGutschrift = new IdZuordnung(this.MDNr, "Rueckgabe_Zu_Gutschrift", true);

            this.idzuordnungEingangRechnung = new IdZuordnung(this.MDNr, "Belege_EingangRechnung", true);
            this.idzuordnungWareneingang = new IdZuordnung(this.MDNr, "Belege_Wareneingang", true);
            this.idzuordnungBestellung = new IdZuordnung(this.MDNr, "Belege_Bestellung", true);
            this.idzuordnungPreisanfrage = new IdZuordnung(this.MDNr, "Belege_Preisanfrage", true);
            this.idzuordnungEingangGutschrift = new IdZuordnung(this.MDNr, "Belege_EingangGutschrift", true);
            this.idzuordnungWarenrückgabe = new IdZuordnung(this.MDNr, "Belege_Warenrueckgabe", true);
            this.BestellungZuWareneingang = new IdZuordnung(this.MDNr, "Bestellung_Zu_Wareneingang", true);
            this.WareneingangZuEingangsrechnung = new IdZuordnung(this.MDNr, "Wareneingang_Zu_Eingangsrechnung", true);
            this.BestellungZuEingangsrechnung = new IdZuordnung(this.MDNr, "Bestellung_Zu_Eingangsrechnung", true);
            this.AuftragZuEingangsGutschrift = new IdZuordnung(this.MDNr, "Auftrag_Zu_EingangsGutschrift", true);
            this.WarenrückgabeZuGutschrift = new IdZuordnung(this.MDNr, "Warenrückgabe_Zu_Gutschrift", true);
            this.AuftragZuWarenrückgabe = new IdZuordnung(this.MDNr, "Auftrag_Zu_Warenrückgabe", true);

            this.idzuordnungLieferAnschrift = new IdZuordnung(this.MDNr, "Lieferanschrift", true);

            this.stat = new Statusdialog();
            this.stat.Show();
            this.stat.UpdateTextBox("Belege");
            this.stat.ProgressbarWerteSetzen (Transferdatei, "B");
			this.error = new ErrorLog("Belegköpfe");
		}
		/// <summary>
		/// ImportVorbereiten
		/// </summary>
		protected override void ImportVorbereiten()
		{
            this.Belegid = GetMaxID("einkaufbeleg", "belegid");
            this.Anschriftid = GetMaxID("anschrift", "anschriftid");
            this.Lieferanschriftid = GetMaxID("bestellunglieferanschriften", "BestellungLieferanschriftenID");

            dbConn = user.Datenbankverbindung;

            this.DatenbankqueryAutrag = new StringBuilder(10000);
            this.DatenbankqueryAnschrift = new StringBuilder(10000);
            this.DatenbankqueryBestellungLieferanschrift = new StringBuilder(10000);

			this.DatenbankqueryAutrag.Append("insert into einkaufbeleg (belegid,anschriftID,Belegtyp,BelegNummer,eBruttoNetto,fpGesamtwert,StSchlID1,fpStSchlSteuerBetrag1,BearbeiterID,StSchlID2,fpStSchlSteuerBetrag2,fpStSchlWert1,fpStSchlWert2,ZahlungsBedID,DefaultKostenstelleID,DefaultLagerplatzID,GeschaeftspartnerID,eZahlungsart,dateLetzteAenderung,dateErstellung,Druckstatus,bGebucht,bGeschuetzt,bVerbucht,bBestaetigt,bRechnungErhalten,bWareErhalten,bBezahlt,bArchiv,preisliste,fpkurs,waehrungid,bIsFremdwaehrung,xDefaultArtikelDruckAnsicht,bVorgangAbgeschlossen");
			this.DatenbankqueryAnschrift.Append("insert into anschrift (anschriftid,Landid");
            this.DatenbankqueryBestellungLieferanschrift.Append("insert into bestellunglieferanschriften (bestellungLieferanschriftenid,belegid,anschriftid,aBez) values (");

			this.DatenbankqueryAnschrift = FieldNamesBuild(this.DatenbankqueryAnschrift, 0);
			this.DatenbankqueryAutrag = FieldNamesBuild(this.DatenbankqueryAutrag, 1);

			this.LB = this.DatenbankqueryAutrag.Length;
			this.LA = this.DatenbankqueryAnschrift.Length;
            this.BL = this.DatenbankqueryBestellungLieferanschrift.Length;

            // Get next actual document ids. It is safer to fill the document numbers in the import file,
            // but we have to do either.
            this.Auftraglfd = Convert.ToInt32(GetValueFromTabelleWithWhereClausel("laufendenummern", "aWert", "aBez", BelegTyp.Auftrag.TypName()));
            this.Lieferscheinlfd = Convert.ToInt32(GetValueFromTabelleWithWhereClausel("laufendenummern", "aWert", "aBez", BelegTyp.Lieferschein.TypName()));
            this.Ruecknahmeauftraglfd = Convert.ToInt32(GetValueFromTabelleWithWhereClausel("laufendenummern", "aWert", "aBez", BelegTyp.Rücknahmeauftrag.TypName()));
            this.Warenruecknahmelfd = Convert.ToInt32(GetValueFromTabelleWithWhereClausel("laufendenummern", "aWert", "aBez", BelegTyp.Warenrücknahme.TypName()));
            this.RuecknahmeauftragVKlfd = Convert.ToInt32(GetValueFromTabelleWithWhereClausel("laufendenummern", "aWert", "aBez", BelegTyp.Rücknahmeauftrag_VK.TypName()));
            this.Wareneinganglfd = Convert.ToInt32(GetValueFromTabelleWithWhereClausel("laufendenummern", "aWert", "aBez", BelegTyp.Wareneingang.TypName()));
            this.Bestellunglfd = Convert.ToInt32(GetValueFromTabelleWithWhereClausel("laufendenummern", "aWert", "aBez", BelegTyp.Bestellung.TypName()));
            this.Warenrueckgabelfd = Convert.ToInt32(GetValueFromTabelleWithWhereClausel("laufendenummern", "aWert", "aBez", BelegTyp.Warenrückgabe.TypName()));

            this.Transferdateilesen();
		}
		
		/// <summary>
		/// Datenbanktransaktion
		/// </summary>
        protected override void Datenbanktransaktion()
        {
            try
            {
                this.A = true;
                this.Lief = true;
                this.AU = true;

                for (int i = 0; i < this.anzdatensaetze; i++)
                {
                    if (list[i, 3] != "          " && list[i, 43] == "J")
                    {
                        if (Belegjahr != "")
                            if (DateTime.Parse(list[i, 3]).Year < int.Parse(Belegjahr)) continue;

                        // Get the data from the import file
                        this.Bestaetigt = 1;
                        this.RechnungErhalten = 1;
                        this.WareErhalten = 1;
                        this.Bezahlt = 1;
                        this.Archiv = 0;
                        this.VorgangAbgeschlossen = 0;

                        if (this.MDNr == list[i, 18] && list[i, 50] == "13")
                        {
                            if (!this.folgebelege)
                            {
                                this.RechnungErhalten = 0;
                                this.WareErhalten = 0;
                                this.Bezahlt = 0;
                                this.AnschriftBauen(i);
                                this.BelegBauen(i, "A", (int)BelegTyp.Auftrag, int.Parse(list[i, 1]));
                                this.lfdAuftrag.Add(int.Parse(list[i, 1]));
                            }
                        }

                        else if (this.MDNr == list[i, 18] && list[i, 50] == "14")
                        {
                            if (!this.folgebelege)
                            {
                                this.RechnungErhalten = 0;
                                this.WareErhalten = 0;
                                this.Bezahlt = 0;
                                this.AnschriftBauen(i);
                                this.BelegBauen(i, "AN", (int)BelegTyp.Angebot, int.Parse(list[i, 1]));
                            }
                        }

                        else if (this.MDNr == list[i, 18] && list[i, 50] == "11")
                        {
                            if (this.archiv) this.Archiv = 1;
                            else if (list[i, 3] != "          ")
                            {
                                int Year;
                                Year = DateTime.Parse(list[i, 3]).Year;
                                this.Archiv = (Year == DateTime.Now.Year ? 0 : 1);
                            }

                            if (this.folgebelege)
                            {
                                this.RechnungErhalten = 1;
                                this.WareErhalten = 1;
                                this.AnschriftBauen(i);
                                this.Auftraglfd = GetLaufNummer(this.lfdAuftrag, this.Auftraglfd);
                                this.BelegBauen(i, "AAR", (int)BelegTyp.Auftrag, this.Auftraglfd);
                                this.Auftraglfd++;
                                this.AnschriftBauen(i);
                                this.Lieferscheinlfd = GetLaufNummer(this.lfdLieferschein, this.Lieferscheinlfd);
                                this.BelegBauen(i, "LAR", (int)BelegTyp.Lieferschein, this.Lieferscheinlfd);
                                this.Lieferscheinlfd++;
                            }
                            else
                            {
                                this.RechnungErhalten = 0;
                                this.WareErhalten = 0;
                                this.AnschriftBauen(i);
                                this.BelegBauen(i, "AR", (int)BelegTyp.Ausgangsrechnung, int.Parse(list[i, 1]));
                            }
                        }

                        else if (this.MDNr == list[i, 18] && list[i, 50] == "12")
                        {
                            this.VorgangAbgeschlossen = 1;
                            if (this.folgebelege)
                            {
                                this.RechnungErhalten = 0;
                                this.WareErhalten = 1;
                                this.AnschriftBauen(i);
                                this.Auftraglfd = GetLaufNummer(this.lfdAuftrag, this.Auftraglfd);
                                this.BelegBauen(i, "AL", (int)BelegTyp.Auftrag, this.Auftraglfd);
                                this.Auftraglfd++;
                            }
                            else
                            {
                                this.RechnungErhalten = 0;
                                this.WareErhalten = 0;
                                this.AnschriftBauen(i);
                                this.BelegBauen(i, "L", (int)BelegTyp.Lieferschein, int.Parse(list[i, 1]));
                                this.lfdLieferschein.Add(int.Parse(list[i, 1]));
                            }
                        }

                        else if (this.MDNr == list[i, 18] && list[i, 50] == "15")
                        {
                            this.VorgangAbgeschlossen = 1;
                            if (this.archiv) this.Archiv = 1;
                            else if (list[i, 3] != "          ")
                            {
                                int Year;
                                Year = DateTime.Parse(list[i, 3]).Year;
                                this.Archiv = (Year == DateTime.Now.Year ? 0 : 1);
                            }

                            if (this.folgebelege)
                            {
                                this.RechnungErhalten = 1;
                                this.WareErhalten = 1;
                                this.AnschriftBauen(i);
                                this.BelegBauen(i, "AG", (int)BelegTyp.Rücknahmeauftrag_VK, RuecknahmeauftragVKlfd);
                                this.RuecknahmeauftragVKlfd++;

                                this.RechnungErhalten = 1;
                                this.WareErhalten = 1;
                                this.AnschriftBauen(i);
                                this.Warenruecknahmelfd = GetLaufNummer(this.lfdWarenruecknahme, this.Warenruecknahmelfd);
                                this.BelegBauen(i, "RG", (int)BelegTyp.Warenrücknahme, this.Warenruecknahmelfd);
                                this.Warenruecknahmelfd++;
                            }
                            else
                            {
                                this.RechnungErhalten = 1;
                                this.WareErhalten = 1;
                                this.AnschriftBauen(i);
                                this.BelegBauen(i, "G", (int)BelegTyp.Gutschrift, int.Parse(list[i, 1]));
                            }
                        }

                        else if (this.MDNr == list[i, 18] && list[i, 50] == "16")
                        {
                            this.VorgangAbgeschlossen = 1;
                            if (this.folgebelege)
                            {
                                this.RechnungErhalten = 1;
                                this.WareErhalten = 1;
                                this.AnschriftBauen(i);
                                this.BelegBauen(i, "ARUE", (int)BelegTyp.Rücknahmeauftrag_VK, this.RuecknahmeauftragVKlfd);
                                this.RuecknahmeauftragVKlfd++;
                            }
                            else
                            {
                                this.RechnungErhalten = 1;
                                this.WareErhalten = 0;
                                this.AnschriftBauen(i);
                                this.BelegBauen(i, "R", (int)BelegTyp.Warenrücknahme, int.Parse(list[i, 1]));
                                this.lfdWarenruecknahme.Add(int.Parse(list[i, 1]));
                            }
                        }

                        else if (this.MDNr == list[i, 18] && list[i, 50] == "21")
                        {
                            this.VorgangAbgeschlossen = 1;
                            if (this.archiv) this.Archiv = 1;
                            else if (list[i, 3] != "          ")
                            {
                                int Year;
                                Year = DateTime.Parse(list[i, 3]).Year;
                                this.Archiv = (Year == DateTime.Now.Year ? 0 : 1);
                            }

                            if (this.folgebelege)
                            {
                                this.RechnungErhalten = 1;
                                this.WareErhalten = 1;
                                this.AnschriftBauen(i);
                                this.Wareneinganglfd = GetLaufNummer(this.lfdWareneingang, this.Wareneinganglfd);
                                this.BelegBauen(i, "WER", (int)BelegTyp.Wareneingang, this.Wareneinganglfd);
                                this.Wareneinganglfd++;

                                this.RechnungErhalten = 1;
                                this.WareErhalten = 1;
                                this.AnschriftBauen(i);
                                this.Bestellunglfd = GetLaufNummer(this.lfdBestellung, this.Bestellunglfd);
                                this.BelegBauen(i, "BER", (int)BelegTyp.Bestellung, this.Bestellunglfd);
                                this.Bestellunglfd++;

                            }
                            else
                            {
                                this.RechnungErhalten = 0;
                                this.WareErhalten = 0;
                                this.AnschriftBauen(i);
                                this.BelegBauen(i, "ER", (int)BelegTyp.Eingangsrechnung, int.Parse(list[i, 1]));
                            }
                        }

                        else if (this.MDNr == list[i, 18] && list[i, 50] == "22")
                        {
                            this.VorgangAbgeschlossen = 1;
                            if (this.folgebelege)
                            {
                                this.RechnungErhalten = 0;
                                this.WareErhalten = 1;
                                this.AnschriftBauen(i);
                                this.Bestellunglfd = GetLaufNummer(this.lfdBestellung, this.Bestellunglfd);
                                this.BelegBauen(i, "BW", (int)BelegTyp.Bestellung, this.Bestellunglfd);
                                this.Bestellunglfd++;
                            }
                            else
                            {
                                this.RechnungErhalten = 0;
                                this.WareErhalten = 0;
                                this.AnschriftBauen(i);
                                this.BelegBauen(i, "W", (int)BelegTyp.Wareneingang, int.Parse(list[i, 1]));
                                this.lfdWareneingang.Add(int.Parse(list[i, 1]));
                            }
                        }

                        else if (this.MDNr == list[i, 18] && list[i, 50] == "23")
                        {
                            this.RechnungErhalten = 0;
                            this.WareErhalten = 0;
                            this.Bezahlt = 0;
                            if (!this.folgebelege)
                            {
                                this.AnschriftBauen(i);
                                this.BelegBauen(i, "B", (int)BelegTyp.Bestellung, int.Parse(list[i, 1]));
                                this.lfdBestellung.Add(int.Parse(list[i, 1]));
                            }
                        }

                        else if (this.MDNr == list[i, 18] && list[i, 50] == "24")
                        {
                            this.RechnungErhalten = 0;
                            this.WareErhalten = 0;
                            this.Bezahlt = 0;
                            if (!this.folgebelege)
                            {
                                this.AnschriftBauen(i);
                                this.BelegBauen(i, "P", (int)BelegTyp.Preisanfrage, int.Parse(list[i, 1]));
                            }
                        }

                        else if (this.MDNr == list[i, 18] && list[i, 50] == "25")
                        {
                            this.VorgangAbgeschlossen = 1;
                            this.RechnungErhalten = 1;
                            this.WareErhalten = 1;
                            if (this.archiv) this.Archiv = 1;
                            else if (list[i, 3] != "          ")
                            {
                                int Year;
                                Year = DateTime.Parse(list[i, 3]).Year;
                                this.Archiv = (Year == DateTime.Now.Year ? 0 : 1);
                            }

                            if (this.folgebelege)
                            {
                                this.AnschriftBauen(i);
                                this.BelegBauen(i, "AEG", (int)BelegTyp.Rücknahmeauftrag, Ruecknahmeauftraglfd);
                                this.Ruecknahmeauftraglfd++;
                                this.AnschriftBauen(i);
                                this.Warenrueckgabelfd = GetLaufNummer(this.lfdWarenrueckgabe, this.Warenrueckgabelfd);
                                this.BelegBauen(i, "WG", (int)BelegTyp.Warenrückgabe, this.Warenrueckgabelfd);
                                this.Warenrueckgabelfd++;
                            }
                            else
                            {
                                this.AnschriftBauen(i);
                                this.BelegBauen(i, "EG", (int)BelegTyp.Eingangsgutschrift, int.Parse(list[i, 1]));
                            }
                        }

                        else if (this.MDNr == list[i, 18] && list[i, 50] == "26")
                        {
                            this.VorgangAbgeschlossen = 1;
                            if (this.folgebelege)
                            {
                                this.RechnungErhalten = 1;
                                this.WareErhalten = 1;
                                this.AnschriftBauen(i);
                                this.BelegBauen(i, "AW", (int)BelegTyp.Rücknahmeauftrag, this.Ruecknahmeauftraglfd);
                                this.Ruecknahmeauftraglfd++;
                            }
                            else
                            {
                                this.RechnungErhalten = 1;
                                this.WareErhalten = 0;
                                this.AnschriftBauen(i);
                                this.BelegBauen(i, "WR", (int)BelegTyp.Warenrückgabe, int.Parse(list[i, 1]));
                                this.lfdWarenrueckgabe.Add(int.Parse(list[i, 1]));
                            }
                        }
                    }
                }

                if (this.DatenbankqueryAnschrift.Length > this.LA || 
                    this.DatenbankqueryAutrag.Length > this.LB ||
                    this.DatenbankqueryBestellungLieferanschrift.Length > this.BL)
                {
                    dbConn.BeginTransaction();
                    if (this.DatenbankqueryAnschrift.Length > this.LA) dbConn.nonquery(this.DatenbankqueryAnschrift.ToString());
                    if (this.DatenbankqueryAutrag.Length > this.LB) dbConn.nonquery(this.DatenbankqueryAutrag.ToString());
                    if (this.DatenbankqueryBestellungLieferanschrift.Length > this.BL) dbConn.nonquery(DatenbankqueryBestellungLieferanschrift.ToString());
                    this.dbConn.Commit();

                    DatenbankqueryAnschrift.Length = LA;
                    DatenbankqueryAutrag.Length = LB;
                    DatenbankqueryBestellungLieferanschrift.Length = BL;
                }

                this.stat.Schritt(this.anzdatensaetze, 0);
            }
            catch (System.Exception e)
            {
                dbConn.Rollback();

                throw(e);
            }
        }

        private void SaveLaufNummer()
        {
            this.dbConn.BeginTransaction();
            this.dbConn.UpdateValues(
                "laufendenummern", "aBez= '" + BelegTyp.Auftrag.TypName() + "'",
                new Parameter("aWert", Auftraglfd));
            this.dbConn.UpdateValues(
                "laufendenummern", "aBez= '" + BelegTyp.Lieferschein.TypName() + "'",
                new Parameter("aWert", Lieferscheinlfd));
            this.dbConn.UpdateValues(
                "laufendenummern", "aBez= '" + BelegTyp.Rücknahmeauftrag.TypName() + "'",
                new Parameter("aWert", Ruecknahmeauftraglfd));
            this.dbConn.UpdateValues(
                "laufendenummern", "aBez= '" + BelegTyp.Warenrücknahme.TypName() + "'",
                new Parameter("aWert", Warenruecknahmelfd));
            this.dbConn.UpdateValues(
                "laufendenummern", "aBez= '" + BelegTyp.Rücknahmeauftrag_VK.TypName() + "'",
                new Parameter("aWert", RuecknahmeauftragVKlfd));
            this.dbConn.UpdateValues(
                "laufendenummern", "aBez= '" + BelegTyp.Wareneingang.TypName() + "'",
                new Parameter("aWert", Wareneinganglfd));
            this.dbConn.UpdateValues(
                "laufendenummern", "aBez= '" + BelegTyp.Bestellung.TypName() + "'",
                new Parameter("aWert", Bestellunglfd));
            this.dbConn.UpdateValues(
                "laufendenummern", "aBez= '" + BelegTyp.Warenrückgabe.TypName() + "'",
                new Parameter("aWert", Warenrueckgabelfd));
            this.dbConn.Commit();
        }

        private int GetLaufNummer(ArrayList Nummernliste, int Nummervorschlag)
        {
            int left = 0;
            int right = 0;
            int middle = 0;
            Nummernliste.Sort();
            try
            {
                if (Nummernliste.Count > 0)
                {
                    bool bFindeAnotherOne = false;
                    do // run if number is in list
                    {
                        // search part
                        right = Nummernliste.Count;
                        bFindeAnotherOne = false;
                        do // until element is found
                        {
                            // looking in middle
                            middle = (left + right) / 2;
                            if (middle < Nummernliste.Count)
                            {
                                if (Nummervorschlag < (int)Nummernliste[middle])
                                {
                                    // number is maybe on left side
                                    right = middle - 1;
                                }
                                else
                                {
                                    // number is maybe on right side
                                    left = middle + 1;
                                }
                            }
                            else
                            {
                                // number is not in list
                                Nummernliste.Add(Nummervorschlag);
                                return Nummervorschlag;
                            }
                        }
                        while (Nummervorschlag != (int)Nummernliste[middle] && left <= right);

                        if (Nummervorschlag == (int)Nummernliste[middle])
                        {
                            Nummervorschlag++;
                            bFindeAnotherOne = true;
                        }
                    }
                    while (bFindeAnotherOne);
                }
                Nummernliste.Add(Nummervorschlag);
                return Nummervorschlag;
            }
            catch
            {
                return 0;
            }
        }

		public void BelegBauen(int idx, string type, int typ, int belegnummer)
        {
            try
            {
                if (this.list[idx, 2] != "")
                {
                    string zuordnung = null;
                    this.anzahl++;
                    this.Belegid++;
                    if (BelegTypen.IsHauptbeleg((BelegTyp)typ))
                    {
                        this.Lieferanschriftid++;
                        if (!this.Lief)
                        {
   						    this.DatenbankqueryBestellungLieferanschrift.Append(",");
                            this.DatenbankqueryBestellungLieferanschrift.Append("(");
                        }

                        this.Lief = false;
                        this.DatenbankqueryBestellungLieferanschrift.Append(this.Lieferanschriftid);
                        this.DatenbankqueryBestellungLieferanschrift.Append(",");
                        this.DatenbankqueryBestellungLieferanschrift.Append(this.Belegid);
                        this.DatenbankqueryBestellungLieferanschrift.Append(",");
                        this.DatenbankqueryBestellungLieferanschrift.Append(this.Anschriftid);
                        this.DatenbankqueryBestellungLieferanschrift.Append(",");
                        this.DatenbankqueryBestellungLieferanschrift.Append("'" + DbTools.Escape(list[idx, 53]) + "'");
                        this.DatenbankqueryBestellungLieferanschrift.Append(")");

                        this.idzuordnungLieferAnschrift.Schreiben_(this.Belegid.ToString(), this.Lieferanschriftid.ToString(), "Not use");
                    }

                    if (!this.AU)
                    {
                        this.DatenbankqueryAutrag.Append(",");
                        this.DatenbankqueryAutrag.Append("(");
                    }
                    this.AU = false;

                    this.DatenbankqueryAutrag.Append(this.Belegid);
                    this.DatenbankqueryAutrag.Append(",");
                    this.DatenbankqueryAutrag.Append(this.Anschriftid);
                    this.DatenbankqueryAutrag.Append(",");
                    this.DatenbankqueryAutrag.Append(typ); // Belegtyp
                    this.DatenbankqueryAutrag.Append(",");
                    this.DatenbankqueryAutrag.Append(belegnummer);
                    this.DatenbankqueryAutrag.Append(",");

                    string bruttoNetto = this.Enum("BN", this.list[idx, 12]);
                    this.DatenbankqueryAutrag.Append(bruttoNetto);
                    this.DatenbankqueryAutrag.Append(","); // Brutto-Nettodkz
                    this.DatenbankqueryAutrag.Append("'" + DbTools.Escape(this.list[idx, 14]) + "'");
                    this.DatenbankqueryAutrag.Append(","); // Bruttogesamtwert

                    string stschlid ="NULL";

                    this.i = this.Zuordnung("SM", this.list[idx, 19]);
                    if (this.i.neuID != null && this.list[idx, 19] != "0")
                    {

                        int id = 0;
                        if (i.neuID == "NULL") 
                        {
                            id=1;

                            try
                            {
                                using (System.IO.StreamWriter strw = new System.IO.StreamWriter(@"d:\import_stschl.txt", true))
                                {
                                    strw.Write("StSchl. nicht gefunden: ");
                                    for (int spalte = 1; spalte < this.list.GetLength(1); spalte++)
                                    {
                                        strw.Write(this.list[idx, spalte]);
                                        strw.Write(';');
                                    }
                                    strw.WriteLine();

                                    strw.Flush();
                                    strw.Close();
                                }
                            }
                            catch (IOException)
                            {
                            }
                        }
                        else
                        {
                            id = int.Parse(i.neuID);
                        }

                        int stschl = this.steuerschluessel.GetSteuerschluessel(id, Int32.Parse(this.list[idx, 36]));
                        stschlid = stschl.ToString();

                        zuordnung = this.list[idx, 19] + "-" + stschlid.ToString() + "-" + this.list[idx, 36];
                    }
                    else
                    {
                        stschlid = "NULL";
                        zuordnung = "0-0-0";
                    }
                    if (stschlid == "-1") stschlid = "NULL";
                    this.DatenbankqueryAutrag.Append(stschlid);
                    this.DatenbankqueryAutrag.Append(",");

                    decimal stschlbetrag = 0.0M;;
                    if (this.list[idx, 36] != "0")
                    {
                        if (this.list[idx, 12] == "N")
                        {
                            stschlbetrag = Convert.ToDecimal(this.list[idx, 45].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) * (1.0M - Convert.ToDecimal(this.list[idx, 48].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) / 100.0M);
                            stschlbetrag = FMath.Round(stschlbetrag);
                            stschlbetrag *= Convert.ToDecimal(this.list[idx, 36].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) / 100.0M;
                            stschlbetrag = FMath.Round(stschlbetrag);
                        }
                        else if (this.list[idx, 12] == "B")
                        {
                            stschlbetrag = Convert.ToDecimal(this.list[idx, 45].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) * (1.0M - Convert.ToDecimal(this.list[idx, 48].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) / 100.0M);
                            stschlbetrag = FMath.Round(stschlbetrag);
                            stschlbetrag *= Convert.ToDecimal(this.list[idx, 36].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) / (100.0M + Convert.ToDecimal(this.list[idx, 36].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture));
                            stschlbetrag = FMath.Round(stschlbetrag);
                        }
                    }
                    this.DatenbankqueryAutrag.Append(stschlbetrag.ToString().Replace(',', '.'));
                    this.DatenbankqueryAutrag.Append(",");		// Betrag St.-Schlüssel 1

     				this.i = this.Zuordnung("U", this.list[idx, 42]);
                    if (this.i.neuID == "NULL") this.i = this.Zuordnung("U", "*");
                    this.DatenbankqueryAutrag.Append(this.i.neuID);
                    this.DatenbankqueryAutrag.Append(",");

                    stschlid ="NULL";

                    this.i = this.Zuordnung("SM", this.list[idx, 44]);
                    if (this.i.neuID != null && list[idx, 44] != "0")
                    {
                        int id;
                        if (i.neuID == "NULL") 
                        {
                            id=1;

                            try
                            {
                                using (System.IO.StreamWriter strw = new System.IO.StreamWriter(@"d:\import_stschl.txt", true))
                                {
                                    strw.Write("StSchl. nicht gefunden: ");
                                    for (int spalte = 1; spalte < this.list.GetLength(1); spalte++)
                                    {
                                        strw.Write(this.list[idx, spalte]);
                                        strw.Write(';');
                                    }
                                    strw.WriteLine();

                                    strw.Flush();
                                    strw.Close();
                                }
                            }
                            catch (IOException)
                            {
                            }
                        }
                        else
                        {
                            id = int.Parse(i.neuID);
                        }                        
                        int stschl = this.steuerschluessel.GetSteuerschluessel(id, Int32.Parse(this.list[idx, 47]));
                        stschlid = stschl.ToString();
                        zuordnung += ("-" + this.list[idx, 44] + "-" + stschlid.ToString() + "-" + this.list[idx, 47]);
                    }
                    else
                    {
                        stschlid = "NULL";
                        zuordnung += "-0-0-0";
                    }
                    if (stschlid == "-1") stschlid = "NULL";
                    this.DatenbankqueryAutrag.Append(stschlid);
                    this.DatenbankqueryAutrag.Append(",");

                    stschlbetrag = 0.0M;;
                    if (this.list[idx, 47] != "0")
                    {
                        if (this.list[idx, 12] == "N")
                        {
                            stschlbetrag = Convert.ToDecimal(this.list[idx, 46].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) * (1.0M - Convert.ToDecimal(this.list[idx, 48].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) / 100.0M);
                            stschlbetrag = FMath.Round(stschlbetrag);
                            stschlbetrag *= Convert.ToDecimal(this.list[idx, 47].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) / 100.0M;
                            stschlbetrag = FMath.Round(stschlbetrag);
                        }
                        else if (this.list[idx, 12] == "B")
                        {
                            stschlbetrag = Convert.ToDecimal(this.list[idx, 46].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) * (1.0M - Convert.ToDecimal(this.list[idx, 48].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) / 100.0M);
                            stschlbetrag = FMath.Round(stschlbetrag);
                            stschlbetrag *= Convert.ToDecimal(this.list[idx, 47].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) / (100.0M + Convert.ToDecimal(this.list[idx, 47].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture));
                            stschlbetrag = FMath.Round(stschlbetrag);
                        }
                    }
                    this.DatenbankqueryAutrag.Append(stschlbetrag.ToString().Replace(',', '.'));
                    this.DatenbankqueryAutrag.Append(",");

                    decimal wert = 0.0M;;
                    wert = Convert.ToDecimal(this.list[idx, 45].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) * (1.0M - Convert.ToDecimal(this.list[idx, 48].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) / 100.0M);
                    this.DatenbankqueryAutrag.Append(wert.ToString().Replace(',', '.'));
                    this.DatenbankqueryAutrag.Append(",");		// Wert St.-Schlüssel 1

                    wert = 0.0M;;
                    wert = Convert.ToDecimal(this.list[idx, 46].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) * (1.0M - Convert.ToDecimal(this.list[idx, 48].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) / 100.0M);

                    this.DatenbankqueryAutrag.Append(wert.ToString().Replace(',', '.'));
                    this.DatenbankqueryAutrag.Append(",");		// Wert St.-Schlüssel 2

                    if (type == "A")
                    {
                        this.idzuordnungAuftrag.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "AL")
                    {
                        this.idzuordnungAuftragZuLieferschein.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "AAR")
                    {
                        this.idzuordnungAuftragZuAusgangsrechnung.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "ARUE")
                    {
                        this.idzuordnungAuftragZuRueckgabe.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "AG")
                    {
                        this.idzuordnungAuftragZuGutschrift.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "L")
                    {
                        this.idzuordnungLieferschein.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "LAR")
                    {
                        this.idzuordnungLieferscheinZuAusgangsRechnung.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "AN")
                    {
                        this.idzuordnungAngebot.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "AR")
                    {
                        this.idzuordnungAusgangRechnung.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "R")
                    {
                        this.idzuordnungRueckgabe.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "G")
                    {
                        this.idzuordnungAusgangGutschrift.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "RG")
                    {
                        this.idzuordnungRückgabeZuGutschrift.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "ER")
                    {
                        this.idzuordnungEingangRechnung.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "W")
                    {
                        this.idzuordnungWareneingang.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "B")
                    {
                        this.idzuordnungBestellung.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "P")
                    {
                        this.idzuordnungPreisanfrage.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "EG")
                    {
                        this.idzuordnungEingangGutschrift.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "WR")
                    {
                        this.idzuordnungWarenrückgabe.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "BW")
                    {
                        this.BestellungZuWareneingang.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "WER")
                    {
                        this.WareneingangZuEingangsrechnung.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "BER")
                    {
                        this.BestellungZuEingangsrechnung.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "AEG")
                    {
                        this.AuftragZuEingangsGutschrift.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "WG")
                    {
                        this.WarenrückgabeZuGutschrift.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }
                    else if (type == "AW")
                    {
                        this.AuftragZuWarenrückgabe.Schreiben_(this.list[idx, 1], this.Belegid.ToString(), zuordnung);
                    }

                    this.i = this.Zuordnung("Z", this.list[idx, 37]); // Zahlungsbedingungen
                    if (this.i.neuID == "NULL")
                    {
                        this.i.neuID = "1";
                    }
                    this.DatenbankqueryAutrag.Append(this.i.neuID);
                    this.DatenbankqueryAutrag.Append(",");

                    this.i = this.Zuordnung("K", this.list[idx, 78]); // Kostenstellen
                    this.DatenbankqueryAutrag.Append(this.i.neuID);
                    this.DatenbankqueryAutrag.Append(",");

                    this.DatenbankqueryAutrag.Append(5); //Lagerplatz
                    this.DatenbankqueryAutrag.Append(",");

                    if (int.Parse(this.list[idx, 2]) < 70000)
                    {
                        this.i = this.Zuordnung("KU", this.list[idx, 2]);
                    }
                    else if (int.Parse(this.list[idx, 2]) > 69999)
                    {
                        this.i = this.Zuordnung("L", this.list[idx, 2]);
                    }
                    else
                    {
                        this.i = new Info();
                        this.i.neuID = "NULL";
                    }
                    this.DatenbankqueryAutrag.Append(this.i.neuID);
                    this.DatenbankqueryAutrag.Append(",");
                    string zahlungsart = this.Enum("ZA", this.list[idx, 137]);
                    this.DatenbankqueryAutrag.Append(zahlungsart); // 0 = undefiniert, 1 = bar, 2 = ec-Karte, 3= Kreditkarte
                    this.DatenbankqueryAutrag.Append(",");
                    this.DatenbankqueryAutrag.Append("'" + DatabaseLibrary.DB_Connection.DateToDBString(DateTime.Now) + "'");
                    this.DatenbankqueryAutrag.Append(",");
                    this.DatenbankqueryAutrag.Append("'" + DatabaseLibrary.DB_Connection.DateToDBString(DateTime.Now) + "'");
                    this.DatenbankqueryAutrag.Append(",");
                    if (this.list[idx, 10] == "J") this.DatenbankqueryAutrag.Append(1);
                    else this.DatenbankqueryAutrag.Append(0);
                    this.DatenbankqueryAutrag.Append(",");

                    // Gebucht
                    if (this.list[idx, 9] == "J")
                    {
                        this.DatenbankqueryAutrag.Append(1);
                        this.DatenbankqueryAutrag.Append(",");
                        this.DatenbankqueryAutrag.Append(1);
                        this.DatenbankqueryAutrag.Append(",");
                        this.DatenbankqueryAutrag.Append(1);
                    }
                    else if (this.list[idx, 9] == "N")
                    {
                        this.DatenbankqueryAutrag.Append(0);
                        this.DatenbankqueryAutrag.Append(",");
                        this.DatenbankqueryAutrag.Append(0);
                        this.DatenbankqueryAutrag.Append(",");
                        this.DatenbankqueryAutrag.Append(0);
                    }
                    this.DatenbankqueryAutrag.Append(",");
					
					//Bestätigt
					this.DatenbankqueryAutrag.Append(Bestaetigt);
					this.DatenbankqueryAutrag.Append(",");
					
					//Rechnung erhalten
					this.DatenbankqueryAutrag.Append(RechnungErhalten);
					this.DatenbankqueryAutrag.Append(",");
					
					//Ware erhalten
					this.DatenbankqueryAutrag.Append(WareErhalten);
					this.DatenbankqueryAutrag.Append(",");
					
					//Bezahlt
					this.DatenbankqueryAutrag.Append(Bezahlt);
					this.DatenbankqueryAutrag.Append(",");
					
					//Archiv
					this.DatenbankqueryAutrag.Append(Archiv);
					this.DatenbankqueryAutrag.Append(",");

                    if (int.Parse(this.list[idx, 66]) > 0)
                    {
                        this.DatenbankqueryAutrag.Append(int.Parse(this.list[idx, 66]) - 1); // -1 ; cPreisListe_VK.Items[0] = Default
                    }
                    else
                    {
                        this.DatenbankqueryAutrag.Append(0); // -1 ; cPreisListe_VK.Items[0] = Default
                    }

                    this.DatenbankqueryAutrag.Append(",");

                    if (this.list[idx, 125] == "J")
                    {
                        //euro
                        this.DatenbankqueryAutrag.Append(1);
                        //waehrungid
                        this.DatenbankqueryAutrag.Append(",");
                        this.DatenbankqueryAutrag.Append(this.user.Mandant.WährungID);
                        this.DatenbankqueryAutrag.Append(",");
                        this.DatenbankqueryAutrag.Append(0);
                    }
                    else if (this.list[idx, 125] == "N")
                    {
                        this.DatenbankqueryAutrag.Append("'" + this.Mandantenkurs.ToString().Replace(',', '.') + "'");
                        this.DatenbankqueryAutrag.Append(",");
                        this.DatenbankqueryAutrag.Append(this.Fremdkey);
                        this.DatenbankqueryAutrag.Append(",");
                        this.DatenbankqueryAutrag.Append(1);
                    }

                    this.DatenbankqueryAutrag.Append(",");
                    this.DatenbankqueryAutrag.Append(DruckStatus(this.list[idx, 115]));
                    this.DatenbankqueryAutrag.Append(",");
                    if (BelegTypen.IsRechnungsbeleg((BelegTyp)typ)
                        || (RechnungErhalten == 1 && WareErhalten == 1
                        || (typ == (int)BelegTyp.Lieferschein && RechnungErhalten == 1
                        || (typ == (int)BelegTyp.Wareneingang && RechnungErhalten == 1
                        || typ == (int)BelegTyp.Eingangsgutschrift
                        || typ == (int)BelegTyp.Gutschrift
                        ))))
                    {
                        VorgangAbgeschlossen = 1;
                    }
                    else
                    {
                        VorgangAbgeschlossen = 0;
                    }
                    this.DatenbankqueryAutrag.Append(VorgangAbgeschlossen);

                    this.DatenbankqueryAutrag = FieldContentsAppend(this.DatenbankqueryAutrag, 1, idx);
                }
                else
                {
                    this.error.ErrologSchreiben("Beleg wurde gelöscht   Nummer:" + list[idx, 1]);
                }
            }
            catch (Exception e)
            {
#if TRACE
                System.Diagnostics.Trace.WriteLine(e.Message);
#endif
                throw (e);
            }
        }
        private int DruckStatus(string dkz)
        {
            int status = 0;
            for (int i = 0; i < dkz.Length; i++)
            {
                if (i == 1 && dkz[i] == '1') status |= ((EnumWrapper)ArtikelDruckAnsicht.Kurztext).ID;
                if (i == 7 && dkz[i] == '1') status |= ((EnumWrapper)ArtikelDruckAnsicht.Langtext).ID;
            }
            status |= 0x40000000;

            return status;
        }
		
		/// <summary>
		/// AllesSchließen
		/// </summary>
		public override void AllesSchließen()
		{
            if (!this.folgebelege)
            {
                this.folgebelege = true;
                this.stat.Close();
                this.stat = new Statusdialog();
                this.stat.Show();
                this.stat.UpdateTextBox("Folgebelege");
                this.stat.ProgressbarWerteSetzen (this.Transferdatei, "B");
                this.Transferdateilesen();
            }

            this.SaveLaufNummer();

            this.idzuordnungAusgangRechnung.SchreibenSchließen();
            this.idzuordnungLieferschein.SchreibenSchließen();
            this.idzuordnungAuftrag.SchreibenSchließen();
			this.idzuordnungAngebot.SchreibenSchließen();

            this.idzuordnungAuftragZuLieferschein.SchreibenSchließen();
            this.idzuordnungAuftragZuAusgangsrechnung.SchreibenSchließen();
            this.idzuordnungAuftragZuGutschrift.SchreibenSchließen();
            this.idzuordnungAuftragZuRueckgabe.SchreibenSchließen();
            this.idzuordnungLieferscheinZuAusgangsRechnung.SchreibenSchließen();

            this.idzuordnungAusgangGutschrift.SchreibenSchließen();
            this.idzuordnungRueckgabe.SchreibenSchließen();
            this.idzuordnungRückgabeZuGutschrift.SchreibenSchließen();
            this.idzuordnungLieferAnschrift.SchreibenSchließen();

            this.idzuordnungEingangRechnung.SchreibenSchließen();
            this.idzuordnungWareneingang.SchreibenSchließen();
            this.idzuordnungBestellung.SchreibenSchließen();
            this.idzuordnungPreisanfrage.SchreibenSchließen();
            this.idzuordnungEingangGutschrift.SchreibenSchließen();
            this.idzuordnungWarenrückgabe.SchreibenSchließen();

            this.BestellungZuWareneingang.SchreibenSchließen();		
            this.WareneingangZuEingangsrechnung.SchreibenSchließen();
            this.BestellungZuEingangsrechnung.SchreibenSchließen();
            this.AuftragZuEingangsGutschrift.SchreibenSchließen();
            this.WarenrückgabeZuGutschrift.SchreibenSchließen();
            this.AuftragZuWarenrückgabe.SchreibenSchließen();

            this.steuerschluessel.Schließen();
            this.error.SchreibenSchließen();
            this.stat.Close();
		}
		public void AnschriftBauen(int index)
		{
			int i = index;
            this.Anschriftid++;

            if (this.DatenbankqueryAnschrift[this.DatenbankqueryAnschrift.Length - 1] == ')')
            {
		        this.DatenbankqueryAnschrift.Append(",(");
			}
            this.DatenbankqueryAnschrift.Append(this.Anschriftid);
            this.DatenbankqueryAnschrift.Append(",");
			this.DatenbankqueryAnschrift.Append(4);//LandID
			
            DatenbankqueryAnschrift = FieldContentsAppend(DatenbankqueryAnschrift, 0, i);

			this.A = false;
		}

	}
}
