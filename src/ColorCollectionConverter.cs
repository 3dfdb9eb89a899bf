using System;

using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;

using System.Web.UI.WebControls;
using System.Globalization;

using System.Drawing;

namespace alvaTro
{
    /// <summary>
    /// This class provides methods to convert a ColorCollection object to a comma separated string or an InstanceDescriptor and back from a string.
    /// It is used to serialize ColorCollection object to attribute value.        
    /// </summary>
    public class ColorCollectionConverter : TypeConverter
    {
        /// <summary>
        /// This method overrides default method.
        /// The method returns true if sourceType is of type string. Otherwise returns result of base method
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// This method overrides default method.
        /// The method returns true if destinationType is of type string or InstanceDescriptor. Otherwise returns result of base method
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if ((destinationType == typeof(string)) ||
                (destinationType == typeof(InstanceDescriptor)))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }
        
        /// <summary>
        /// This method overrides default method.
        /// The method splits strings on ',' and convert them in to ColorCollection.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Null becomes an empty collection rather than null.
            if (value == null)
            {
                return new ColorCollection();
            }

            if (!(value is string))
            {
                return base.ConvertFrom(context, culture, value);
            }

            string stringValue = (string)value;
            ColorCollection cc = new ColorCollection();

            // Without this check, "".Split(',') would give one empty entry, and that entry would
            // be added as a colour.
            if (stringValue.Length > 0)
            {
                string[] values = stringValue.Split(',');
                for (int i = 0; i < values.Length; i++)
                {
                    // Entries are passed to FromHtml exactly as split, without trimming. An entry
                    // FromHtml cannot read makes the whole conversion fail.
                    cc.Add(ColorTranslator.FromHtml(values[i]));
                }
            }

            return cc;
        }

        /// <summary>
        /// This method overrides default method.
        /// The method converts collection values in to sting adding ',' as delimiter.  
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A value that is not a collection is rejected before any destination type is
            // considered.
            if ((value != null) && !(value is ColorCollection))
            {
                throw new ArgumentException("Invalid ColorCollection object", "value");
            }

            if (destinationType == typeof(string))
            {
                if (value == null)
                {
                    // Null gives an empty string, which ConvertFrom turns back into an empty
                    // collection.
                    return string.Empty;
                }

                ColorCollection cc = (ColorCollection)value;
                string[] cList = new string[cc.Count];
                for (int i = 0; i < cc.Count; i++)
                {
                    // ToHtml writes named colours by name, for example "Red", and other colours as
                    // hex. FromHtml reads both forms back, but alpha is lost.
                    cList[i] = ColorTranslator.ToHtml(cc[i]);
                }

                return String.Join(",", cList);
            }
            // An InstanceDescriptor lets designer code serialisation emit a constructor call that
            // takes the comma-joined string.
            if ((destinationType == typeof(InstanceDescriptor)) &&
                (value is ColorCollection))
            {
                ColorCollection cc = (ColorCollection)value;
                string[] cList = new string[cc.Count];
                for (int i = 0; i < cc.Count; i++)
                {
                    cList[i] = ColorTranslator.ToHtml(cc[i]);
                }

                string ccString = string.Join(",", cList);

                ConstructorInfo ctor = typeof(ColorCollection).GetConstructor(new Type[] { typeof(String) });
                // If ColorCollection has no constructor taking a string, control falls through to
                // the base conversion.
                if (ctor != null)
                {
                    return new InstanceDescriptor(ctor, new object[] { ccString }, false);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
