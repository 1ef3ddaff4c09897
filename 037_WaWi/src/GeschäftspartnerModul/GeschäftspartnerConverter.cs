/*
 * Translates business partners to and from text: outgoing, a partner becomes its Nummer as a
 * string; incoming, a numeric string is parsed and the matching Lieferant is loaded. Empty text
 * and null values map to each other, and other types go to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using WaWi.Geschäftspartner;

namespace GeschäftspartnerModul
{
	public class GeschäftspartnerConverter : TypeConverter
	{
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string)) 
				return true;

			return base.CanConvertFrom (context, sourceType);
		}

		public override bool CanConvertTo (ITypeDescriptorContext context, Type destinationType) 
		{
			if (destinationType == typeof(string)) 
				return true;

			return base.CanConvertTo (context, destinationType);
		}

		public override object ConvertTo (ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
		{
			if (destinationType == typeof(string)) 
				return value != null ? ((Geschäftspartner)value).Nummer.ToString() : "";

			return base.ConvertTo (context, culture, value, destinationType);
		}
		
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) 
		{
			object result = null;
			if (value is string)
			{
                if (((string)value).Equals(string.Empty))
                    return null;

                // Aktueller Lieferant aus String laden!
				try
				{
					// Convert.ToInt32 throws for non-numeric or out-of-range text such as "12a",
					// and that exception reaches the caller.
					result = Lieferant.LieferantLaden(Convert.ToInt32(value));
				}
				catch (System.Exception)
				{ 
					throw;
				}
			}
			else
			{
				return base.ConvertFrom(context, culture, value);
			}
			return result;
        }
	}
}
