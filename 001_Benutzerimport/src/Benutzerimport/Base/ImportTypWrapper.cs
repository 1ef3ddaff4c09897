/*
 * Pairs an ImportTyp value with a display label that ToString returns, so list controls show the
 * label while the enum value stays attached. Without a label, the enum name is used.
 */
namespace Benutzerimport.Base
{
	public class ImportTypWrapper 
	{
		public ImportTyp ImportTyp;
		public string Bezeichner = "";
		
		public  ImportTypWrapper(ImportTyp importTyp, string bezeichner)
		{
			this.ImportTyp = importTyp;
			this.Bezeichner = bezeichner;
		}
        public ImportTypWrapper(ImportTyp importTyp)
        {
            this.ImportTyp = importTyp;
            this.Bezeichner = importTyp.ToString();
        }

		public override string ToString()
		{
			return Bezeichner;
		}
	}
}
