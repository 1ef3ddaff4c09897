using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.BankenControls
{
	/// <summary>Ein Kreditinstitut: eine Zeile der Tabelle bank (Bankleitzahl, Name, BIC).</summary>
	public class Bank
	{
		private int bankID;
		private string blz = "";
		private string name = "";
		private string swift = "";

		/// <summary>Eine neue, noch nicht gespeicherte Bank.</summary>
		public Bank() {}

		/// <summary>Liest die Bank <paramref name="bankID"/>.</summary>
		public Bank(int bankID)
		{
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM bank WHERE BankID=@id", new Parameter("id", bankID))) {
				if (!dr.Read())
					throw new ApplicationException("Die Bank " + bankID + " existiert nicht.");
				this.bankID = bankID;
				blz = dr.GetNullsafeString("aBLZ");
				name = dr.GetNullsafeString("aBankname");
				swift = dr.GetNullsafeString("aSWIFT");
			}
		}

		public int ID { get { return bankID; } }

		public int BankID { get { return bankID; } }

		public bool IsNew { get { return bankID <= 0; } }

		/// <summary>Die Bankleitzahl.</summary>
		public string BLZ { get { return blz; } set { blz = value ?? ""; } }

		public string Name { get { return name; } set { name = value ?? ""; } }

		/// <summary>Der BIC (SWIFT-Code).</summary>
		public string SWIFT { get { return swift; } set { swift = value ?? ""; } }

		/// <summary>Die Anschrift der Bank (Spalte AnschriftID; ohne: eine leere), wie der Auslandszahlungsverkehr sie liest.</summary>
		public AnschriftControls.Anschrift Anschrift { get { return new AnschriftControls.Anschrift(Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT AnschriftID FROM bank WHERE BankID=@id", new Parameter("id", bankID)) ?? 0)); } }

		public void Save()
		{
			DB_Connection db = User.Current.Datenbankverbindung;
			if (IsNew)
				bankID = db.InsertValues_ID("bank", new Parameter("aBLZ", blz), new Parameter("aBankname", name), new Parameter("aSWIFT", swift));
			else
				db.nonquery("UPDATE bank SET aBLZ=@blz, aBankname=@name, aSWIFT=@swift WHERE BankID=@id",
					new Parameter("blz", blz), new Parameter("name", name), new Parameter("swift", swift), new Parameter("id", bankID));
		}

		public override string ToString()
		{
			return name.Length > 0 ? name : blz;
		}

		public override bool Equals(object obj)
		{
			Bank b = obj as Bank;
			return b != null && (bankID > 0 ? b.bankID == bankID : ReferenceEquals(b, this));
		}

		public override int GetHashCode()
		{
			return bankID;
		}

		/// <summary>Die Bank mit der Bankleitzahl.</summary>
		public static Bank LadenOderErstellen(string blz)
		{
			return LadenOderErstellen(blz, null, null, null, null, null, null, null, null);
		}

		/// <summary>Wie <see cref="LoadByBLZ"/>, über die Datenbankverbindung des angemeldeten Benutzers.</summary>
		public static Bank LadenOderErstellen(string blz, string name, string straße, string plz, string ort, string telefon, string fax, string email, string swift)
		{
			return LoadByBLZ(User.Current.Datenbankverbindung, blz, name, straße, plz, ort, telefon, fax, email, swift);
		}

		/// <summary>
		/// Sucht die Bank nach Bankleitzahl, sonst nach BIC; gibt es keine, wird sie mit den angegebenen Daten angelegt.
		/// Nicht angegebene Werte (null) bleiben leer. Ohne Bankleitzahl und BIC gibt es null.
		/// </summary>
		public static Bank LoadByBLZ(DB_Connection db, string blz, string name, string straße, string plz, string ort, string telefon, string fax, string email, string swift)
		{
			object id = null;
			if (!string.IsNullOrEmpty(blz))
				id = db.getScalar("SELECT BankID FROM bank WHERE aBLZ=@blz ORDER BY BankID LIMIT 1", new Parameter("blz", blz.Trim()));
			if ((id == null || id is DBNull) && !string.IsNullOrEmpty(swift))
				id = db.getScalar("SELECT BankID FROM bank WHERE aSWIFT=@swift ORDER BY BankID LIMIT 1", new Parameter("swift", swift.Trim()));
			if (id != null && !(id is DBNull))
				return new Bank(Convert.ToInt32(id));
			if (string.IsNullOrEmpty(blz) && string.IsNullOrEmpty(swift))
				return null;
			int anschriftID = 0;
			if (!string.IsNullOrEmpty(straße) || !string.IsNullOrEmpty(plz) || !string.IsNullOrEmpty(ort))
				anschriftID = db.InsertValues_ID("anschrift", new Parameter("aStrasse", straße ?? ""), new Parameter("aPLZ", plz ?? ""), new Parameter("aOrt", ort ?? ""));
			Bank bank = new Bank();
			bank.bankID = db.InsertValues_ID("bank", new Parameter("aBLZ", (blz ?? "").Trim()), new Parameter("aBankname", name ?? ""),
				new Parameter("aSWIFT", (swift ?? "").Trim()), new Parameter("AnschriftID", anschriftID), new Parameter("aTelefon", telefon ?? ""),
				new Parameter("aFax", fax ?? ""), new Parameter("aEMail", email ?? ""));
			bank.blz = (blz ?? "").Trim();
			bank.name = name ?? "";
			bank.swift = (swift ?? "").Trim();
			return bank;
		}
	}
}
