namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	/// <summary>
	/// Common base for all calculations: holds the resulting Selbstkosten and the product and
	/// quantity the calculation applies to.
	/// </summary>
	public abstract class KalkulationK : IKalkulationDurchführen
	{
		private decimal selbstkosten;
		private Auswahldaten auswahldaten;

		private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit mengeAb;
		private int erzeugnisID;
		private WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit erzeugnisEinheit;

		/// <summary>
		///  Liefert die endgültigen Selbstkosten für dieses Obj.
		/// </summary>
		public decimal Selbstkosten
		{
			get	{return selbstkosten;}
			set	{selbstkosten = value;}
		}

		public Auswahldaten Auswahldaten 
		{
			get { return auswahldaten; }
			set { auswahldaten = value; }
		}

		/// <summary>
		/// Die Menge, ab der die Kalkulation zu einem Erzeugnis gilt.
		/// </summary>
		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit MengeAb
		{
			get { return mengeAb;}
			set { mengeAb = value;}
		}

		/// <summary>
		/// Die ErzeugnisID, für das die Kalkulation durchgeführt wird.
		/// </summary>
		public int ErzeugnisID
		{
			get { return erzeugnisID;}
			set { erzeugnisID = value;}
		}

		/// <summary>
		/// Die für die Kalkulationsbasis gewählte Erzeugniseinheit.
		/// </summary>
		public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit ErzeugnisEinheit
		{
			get { return erzeugnisEinheit;}
			set { erzeugnisEinheit = value;}
		}

		public KalkulationK()
		{}

		/// <summary>
		/// Does nothing in the base class; a subclass that does not override it leaves Selbstkosten
		/// unchanged.
		/// </summary>
		public virtual void Kalkulieren()
		{		
		}

		/// <summary>
		/// Empty body: calling Speichern or Laden stores or loads nothing.
		/// </summary>
		public void Speichern(int erzeugnisID)
		{
		}

		public void Laden(int erzeugnisID)
		{
		}
	}
}
