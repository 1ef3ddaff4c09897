using System;
using DatabaseLibrary.Base.MultiRowLock;
using FiBuModul.FiBuEinrichtung;

namespace FiBuModul.Base
{
	/// <summary>
	/// Was das Personenkonto (004_FiBuModul/src/PersonKonto.cs) für IKontoInterface/ILockableDatensatz3
	/// noch braucht: Mehrzeilensperre, temporärer Editiermodus, Kontoexistiert und die Zählung der
	/// Buchungen des aktuellen Jahres.
	/// </summary>
	public partial class PersonKonto : IMultiRowLockerSupport
	{
		private IMultiRowLocker multiRowLocker;
		private bool kontoexistiert = true;

		/// <summary>
		/// Ein aus der Datenbank geladenes Personenkonto existiert; der Aufrufer kann das zurücksetzen.
		/// </summary>
		public bool Kontoexistiert
		{
			get { return kontoexistiert; }
			set { kontoexistiert = value; }
		}

		/// <summary>
		/// Zählt die Buchungen (ohne die Saldenvorträge) des Geschäftsjahrs AktJahr, an denen das
		/// Konto auf einer der beiden Seiten beteiligt ist; jede Buchung einmal.
		/// </summary>
		public int AnzahlNichtVortragsbuchungenAktjahr(GeschaeftsJahr AktJahr)
		{
			return Convert.ToInt32(dbConn.getScalar("SELECT COUNT(DISTINCT b.BuchungID) FROM buchung b"
				+ " JOIN buchungsvorgang bv ON bv.BuchungID = b.BuchungID"
				+ " WHERE ((bv.KontoID = " + kontoID + " AND bv.eKontoArtKonto = " + KontoArt.ID
				+ ") OR (bv.GegenKontoID = " + kontoID + " AND bv.eKontoArtGegenKonto = " + KontoArt.ID
				+ ")) AND b.eHerkunft <> " + (int)Herkunft.SV
				+ " AND b.PeriodeID >= " + AktJahr.ErstePeriodeID
				+ " AND b.PeriodeID <= " + AktJahr.LetztePeriodeID));
		}

		/// <summary>
		/// Setzt den vom aufrufenden Programmteil erstellten Locker, der dieses Konto mit den anderen
		/// Konten einer Buchung sperrt.
		/// </summary>
		public void SetMultiRowLocker(IMultiRowLocker MRL)
		{
			multiRowLocker = MRL;
		}

		public IMultiRowLocker GetMultiRowLocker()
		{
			return multiRowLocker;
		}

		public void SetTempEditiermodus(bool Value)
		{
			rowVersionInfo.SetTempEditiermodus(Value);
		}

		public void SetTempEditiermodus(bool Value, int Version)
		{
			rowVersionInfo.SetTempEditiermodus(Value, Version);
		}
	}
}
