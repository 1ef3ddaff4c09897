/*
 * Holds one field's text together with its source and target column positions; both positions stay
 * -1 until a caller sets them.
 */
namespace Benutzerimport.Base
{
	public class FeldinhaltUndIndex
	{
		public int QuellIndex
		{
			get 
			{
				return quellIndex;
			}
			set
			{
				quellIndex=value;
			}
		}

		public int ZielIndex
		{
			get 
			{
				return zielIndex;
			}
			set
			{
				zielIndex=value;
			}
		}

		public string FeldInhalt
		{
			get 
			{
				return feldInhalt;
			}
			set
			{
				feldInhalt=value;
			}
		}

		private int zielIndex = -1;
		private int quellIndex = -1;
		private string feldInhalt;
		public FeldinhaltUndIndex()
		{
		}
	}
}
