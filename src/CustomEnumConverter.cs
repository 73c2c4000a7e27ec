/*
 * Lets a property grid show enum values as the text of their Description attribute and parse that
 * text back. Members without a Description fall back to their name in both directions.
 */
using System;
using System.ComponentModel;

namespace NorreRen
{
    internal class CustomEnumConverter : EnumConverter
    {
        private Type _enumType;
        public CustomEnumConverter(Type type) : base(type)
        {
            _enumType = type;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return destType == typeof(String);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            // Maps the value to its member name and then to that field's attribute, so only values
            // equal to a defined member have a name to look up.
            DescriptionAttribute da = (DescriptionAttribute)System.Attribute.GetCustomAttribute(_enumType.GetField(Enum.GetName(_enumType, value)), typeof(DescriptionAttribute));
            if (da != null)
                return da.Description;
            else
                return value.ToString();
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(String);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Without binding flags this returns the public fields; only the enum members carry
            // Description, so the first member whose text matches exactly (case-sensitive) wins.
            foreach (System.Reflection.FieldInfo fi in _enumType.GetFields())
            {
                DescriptionAttribute dna = (DescriptionAttribute)System.Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));

                if ((dna != null) && ((string)value == dna.Description))
                    return Enum.Parse(_enumType, fi.Name);
            }

            // When no description matches, the text is parsed as a member name; unknown text makes
            // Enum.Parse throw.
            return Enum.Parse(_enumType, (string)value);
        }
    }
}
