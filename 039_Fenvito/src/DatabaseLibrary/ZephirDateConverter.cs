/*
 * Type converter that turns a non-empty string into a ZephirDate via DateTime.Parse and a
 * ZephirDate into its short date string. An empty string converts to null and any other value to
 * the empty string, while other types fall through to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace DatabaseLibrary
{
    public class ZephirDateConverter : TypeConverter
    {
        public override Boolean CanConvertFrom(ITypeDescriptorContext Context, Type SourceType) { return SourceType == typeof(String) || base.CanConvertFrom(Context, SourceType); }
        public override Boolean CanConvertTo(ITypeDescriptorContext Context, Type DestinationType) { return DestinationType == typeof(String) || base.CanConvertTo(Context, DestinationType); }

        public override Object ConvertFrom(ITypeDescriptorContext Context, CultureInfo Culture, Object Value)
        {
            if (Value is String)
            {
                // DateTime.Parse uses the current culture, not the Culture argument, and throws
                // FormatException on text it cannot read.
                if (!Value.Equals("")) return new ZephirDate(DateTime.Parse((String)Value));
                return null;
            }
            return base.ConvertFrom(Context, Culture, Value);
        }

        public override Object ConvertTo(ITypeDescriptorContext Context, CultureInfo Culture, Object Value, Type DestinationType)
        {
            if (DestinationType == typeof(String))
            {
                ZephirDate vDate = Value as ZephirDate;
                // ToShortDateString formats with the current culture's short date pattern.
                if (vDate != null) return vDate.Date.ToShortDateString();
                return "";
            }
            return base.ConvertTo(Context, Culture, Value, DestinationType);
        }
    }
}
