using System;
using DatabaseLibrary;

namespace WindowsControlLibrary.BankenControls.KontenControls
{
	/// <summary>Eine Bankverbindung (Konto): eine Zeile der Tabelle bankverbindung, die zu einer <see cref="Bankverbindungen"/>-Liste gehört.</summary>
	public class Bankverbindung
	{
		private readonly Bankverbindungen liste;
		private int bankverbindungID;
		private int bankID;
		private Bank bank;
		private string kontonummer = "";
		private string iban = "";
		private string swift = "";
		private string bemerkung = "";
		private bool standard;
		private int kontotyp;

		/// <summary>Eine neue Verbindung in der Liste; gespeichert wird sie mit der Liste.</summary>
		public Bankverbindung(Bankverbindungen liste)
		{
			this.liste = liste;
			standard = liste.Count == 0;
			liste.Hinzufügen(this);
		}

		internal Bankverbindung(Bankverbindungen liste, IDataReaderEx dr)
		{
			this.liste = liste;
			bankverbindungID = dr.GetInt32("BankVerbindungID");
			bankID = dr.GetNullsafeInt("BankID");
			kontonummer = dr.GetNullsafeString("aKontonummer");
			iban = dr.GetNullsafeString("aIBAN");
			swift = dr.GetNullsafeString("aSWIFT");
			bemerkung = dr.GetNullsafeString("aBemerkung");
			standard = dr.GetBoolean("bStandard");
			kontotyp = dr.GetNullsafeInt("eKontotyp");
		}

		public int ID { get { return bankverbindungID; } }

		public int BankverbindungID { get { return bankverbindungID; } }

		public Bankverbindungen Bankverbindungen { get { return liste; } }

		/// <summary>Die Bank; ohne eine, null.</summary>
		public Bank Bank
		{
			get
			{
				if (bank == null && bankID > 0)
					bank = new Bank(bankID);
				return bank;
			}
			set
			{
				bank = value;
				bankID = value == null ? 0 : value.ID;
			}
		}

		public string Kontonummer { get { return kontonummer; } set { kontonummer = value ?? ""; } }

		public string IBAN { get { return iban; } set { iban = (value ?? "").Replace(" ", "").ToUpperInvariant(); } }

		/// <summary>Der BIC; ist keiner eingetragen, der der Bank.</summary>
		public string SWIFT
		{
			get { return swift.Length > 0 || Bank == null ? swift : Bank.SWIFT; }
			set { swift = value ?? ""; }
		}

		public string Bemerkung { get { return bemerkung; } set { bemerkung = value ?? ""; } }

		/// <summary>Ob dies die Standardverbindung der Liste ist; setzen nimmt die Markierung den anderen.</summary>
		public bool Standard
		{
			get { return standard; }
			set
			{
				if (value)
					foreach (Bankverbindung b in liste)
						b.standard = false;
				standard = value;
			}
		}

		/// <summary>Die Art des Kontos (Spalte eKontotyp).</summary>
		public int Kontotyp { get { return kontotyp; } set { kontotyp = value; } }

		/// <summary>Nimmt die Verbindung aus der Liste; gelöscht wird sie beim Speichern der Liste.</summary>
		public void Delete()
		{
			liste.Entfernen(this);
		}

		internal void Speichern(DB_Connection db, int bankverbindungenID)
		{
			if (bank != null && bank.IsNew)
				bank.Save();
			if (bank != null)
				bankID = bank.ID;
			Parameter[] werte = {
				new Parameter("BankID", bankID), new Parameter("BankVerbindungenID", bankverbindungenID), new Parameter("aKontonummer", kontonummer),
				new Parameter("bStandard", standard), new Parameter("aBemerkung", bemerkung), new Parameter("aIBAN", iban),
				new Parameter("aSWIFT", swift), new Parameter("eKontotyp", kontotyp)
			};
			if (bankverbindungID <= 0)
				bankverbindungID = db.InsertValues_ID("bankverbindung", werte);
			else
				db.nonquery("UPDATE bankverbindung SET BankID=@BankID, BankVerbindungenID=@BankVerbindungenID, aKontonummer=@aKontonummer, bStandard=@bStandard, " +
					"aBemerkung=@aBemerkung, aIBAN=@aIBAN, aSWIFT=@aSWIFT, eKontotyp=@eKontotyp WHERE BankVerbindungID=" + bankverbindungID, werte);
		}

		public override string ToString()
		{
			return iban.Length > 0 ? iban : kontonummer;
		}
	}
}
