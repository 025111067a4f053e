// Stands in for Xamarin.Forms: the value conversions of SetValue, bindings and XAML (implicit operators, numbers, enums, strings to Color / Thickness / GridLength …).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Xamarin.Forms
{
    internal static class TypeConversion
    {
        internal static bool TryConvert(object u_Value, Type u_Type, out object r_Result)
        {
            r_Result = u_Value;
            if (u_Type == null || u_Type == typeof(object)) return true;
            if (u_Value == null) return !u_Type.IsValueType || Nullable.GetUnderlyingType(u_Type) != null;
            if (u_Type.IsInstanceOfType(u_Value)) return true;

            Type lc_Target = Nullable.GetUnderlyingType(u_Type) ?? u_Type;
            if (lc_Target.IsInstanceOfType(u_Value)) return true;
            try
            {
                MethodInfo lc_Operator = FindImplicit(u_Value.GetType(), lc_Target);
                if (lc_Operator != null)
                {
                    r_Result = lc_Operator.Invoke(null, new object[] { u_Value });
                    return true;
                }

                string lc_String = u_Value as string;
                if (lc_String != null)
                {
                    r_Result = FromString(lc_String, lc_Target, null);
                    return r_Result != null || !lc_Target.IsValueType;
                }

                if (lc_Target == typeof(string))
                {
                    r_Result = u_Value is IFormattable ? ((IFormattable)u_Value).ToString(null, CultureInfo.InvariantCulture) : u_Value.ToString();
                    return true;
                }
                if (lc_Target.IsEnum && u_Value is IConvertible)
                {
                    r_Result = Enum.ToObject(lc_Target, Convert.ToInt64(u_Value, CultureInfo.InvariantCulture));
                    return true;
                }
                if (u_Value is IConvertible && typeof(IConvertible).IsAssignableFrom(lc_Target))
                {
                    r_Result = Convert.ChangeType(u_Value, lc_Target, CultureInfo.InvariantCulture);
                    return true;
                }
                if (u_Value is Color && typeof(Brush).IsAssignableFrom(lc_Target))
                {
                    r_Result = new SolidColorBrush((Color)u_Value);
                    return true;
                }

                // OnIdiom<T> / OnPlatform<T> and the like: convert to their T first
                foreach (MethodInfo lc_Method in u_Value.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static))
                {
                    if (lc_Method.Name == "op_Implicit" && lc_Method.GetParameters().Length == 1 && lc_Method.GetParameters()[0].ParameterType == u_Value.GetType())
                    {
                        return TryConvert(lc_Method.Invoke(null, new object[] { u_Value }), u_Type, out r_Result);
                    }
                }
            }
            catch (Exception lc_Exception)
            {
                XfTrace.Write("Convert '" + u_Value + "' to " + lc_Target.Name + ": " + (lc_Exception.InnerException ?? lc_Exception).Message);
            }
            r_Result = null;
            return false;
        }

        static MethodInfo FindImplicit(Type u_From, Type u_To)
        {
            foreach (Type lc_Owner in new[] { u_To, u_From })
            {
                foreach (MethodInfo lc_Method in lc_Owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
                {
                    if ((lc_Method.Name != "op_Implicit" && lc_Method.Name != "op_Explicit") || lc_Method.ReturnType != u_To) continue;
                    ParameterInfo[] lc_Parameters = lc_Method.GetParameters();
                    if (lc_Parameters.Length == 1 && lc_Parameters[0].ParameterType.IsAssignableFrom(u_From)) return lc_Method;
                }
            }
            return null;
        }

        static double ParseDouble(string u_Value)
        {
            return double.Parse(u_Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        static double[] ParseDoubles(string u_Value)
        {
            string[] lc_Parts = u_Value.Split(',');
            double[] lc_Result = new double[lc_Parts.Length];
            for (int lc_Index = 0; lc_Index < lc_Parts.Length; lc_Index++) lc_Result[lc_Index] = ParseDouble(lc_Parts[lc_Index]);
            return lc_Result;
        }

        internal static GridLength ParseGridLength(string u_Value)
        {
            string lc_Value = u_Value.Trim();
            if (lc_Value.Equals("auto", StringComparison.OrdinalIgnoreCase)) return GridLength.Auto;
            if (lc_Value == "*") return GridLength.Star;
            if (lc_Value.EndsWith("*", StringComparison.Ordinal)) return new GridLength(ParseDouble(lc_Value.Substring(0, lc_Value.Length - 1)), GridUnitType.Star);
            return new GridLength(ParseDouble(lc_Value));
        }

        internal static Color ParseColor(string u_Value)
        {
            Color lc_Color;
            string lc_Value = u_Value.Trim();
            if (lc_Value.StartsWith("#", StringComparison.Ordinal) && Color.TryFromHex(lc_Value, out lc_Color)) return lc_Color;
            if (Color.TryFromName(lc_Value, out lc_Color)) return lc_Color;
            if (Color.TryFromHex(lc_Value, out lc_Color)) return lc_Color;
            throw new FormatException("Cannot convert \"" + u_Value + "\" into Color");
        }

        /// <summary>A XAML / setter string into a value of u_Type (u_PropertyName helps with named font sizes).</summary>
        internal static object FromString(string u_Value, Type u_Type, string u_PropertyName)
        {
            Type lc_Type = Nullable.GetUnderlyingType(u_Type) ?? u_Type;
            string lc_Value = u_Value == null ? null : u_Value.Trim();
            if (lc_Type == typeof(string) || lc_Type == typeof(object)) return u_Value;
            if (lc_Value == null) return null;

            if (lc_Type == typeof(bool)) return bool.Parse(lc_Value);
            if (lc_Type == typeof(double))
            {
                double lc_Double;
                if (double.TryParse(lc_Value, NumberStyles.Float, CultureInfo.InvariantCulture, out lc_Double)) return lc_Double;
                NamedSize lc_Named;
                // Any double property accepts a NamedSize name here, sized as for a Label, and
                // u_PropertyName is never read; in Xamarin.Forms only properties converted with
                // FontSizeConverter, such as FontSize, take these names.
                if (Enum.TryParse(lc_Value, true, out lc_Named)) return Device.GetNamedSize(lc_Named, typeof(Label));
                throw new FormatException("Cannot convert \"" + u_Value + "\" into double");
            }
            if (lc_Type.IsEnum)
            {
                return Enum.Parse(lc_Type, lc_Value.Replace('|', ','), true);
            }
            if (lc_Type.IsPrimitive || lc_Type == typeof(decimal))
            {
                return Convert.ChangeType(lc_Value, lc_Type, CultureInfo.InvariantCulture);
            }
            if (lc_Type == typeof(Color)) return ParseColor(lc_Value);
            // Only a single color becomes a brush here, a SolidColorBrush; Xamarin.Forms'
            // BrushTypeConverter also reads CSS gradient strings such as linear-gradient(...),
            // which this code does not parse as gradients.
            if (typeof(Brush).IsAssignableFrom(lc_Type)) return new SolidColorBrush(ParseColor(lc_Value));
            if (lc_Type == typeof(Thickness))
            {
                double[] lc_Numbers = ParseDoubles(lc_Value);
                if (lc_Numbers.Length == 1) return new Thickness(lc_Numbers[0]);
                if (lc_Numbers.Length == 2) return new Thickness(lc_Numbers[0], lc_Numbers[1]);
                if (lc_Numbers.Length == 4) return new Thickness(lc_Numbers[0], lc_Numbers[1], lc_Numbers[2], lc_Numbers[3]);
                throw new FormatException("Cannot convert \"" + u_Value + "\" into Thickness");
            }
            if (lc_Type == typeof(GridLength)) return ParseGridLength(lc_Value);
            if (lc_Type == typeof(RowDefinitionCollection))
            {
                RowDefinitionCollection lc_Rows = new RowDefinitionCollection();
                foreach (string lc_Part in lc_Value.Split(',')) lc_Rows.Add(new RowDefinition { Height = ParseGridLength(lc_Part) });
                return lc_Rows;
            }
            if (lc_Type == typeof(ColumnDefinitionCollection))
            {
                ColumnDefinitionCollection lc_Columns = new ColumnDefinitionCollection();
                foreach (string lc_Part in lc_Value.Split(',')) lc_Columns.Add(new ColumnDefinition { Width = ParseGridLength(lc_Part) });
                return lc_Columns;
            }
            if (lc_Type == typeof(Point))
            {
                double[] lc_Numbers = ParseDoubles(lc_Value);
                return new Point(lc_Numbers[0], lc_Numbers[1]);
            }
            if (lc_Type == typeof(Size))
            {
                double[] lc_Numbers = ParseDoubles(lc_Value);
                return new Size(lc_Numbers[0], lc_Numbers[1]);
            }
            if (lc_Type == typeof(TimeSpan)) return TimeSpan.Parse(lc_Value, CultureInfo.InvariantCulture);
            if (lc_Type == typeof(DateTime)) return DateTime.Parse(lc_Value, CultureInfo.InvariantCulture);
            if (lc_Type == typeof(Uri)) return new Uri(lc_Value, UriKind.RelativeOrAbsolute);
            if (typeof(ImageSource).IsAssignableFrom(lc_Type)) return (ImageSource)lc_Value;
            if (typeof(WebViewSource).IsAssignableFrom(lc_Type)) return new UrlWebViewSource { Url = lc_Value };

            // named static members: LayoutOptions.Center, Keyboard.Numeric …
            foreach (FieldInfo lc_Field in lc_Type.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (lc_Field.FieldType == lc_Type && lc_Field.Name.Equals(lc_Value, StringComparison.OrdinalIgnoreCase)) return lc_Field.GetValue(null);
            }
            foreach (PropertyInfo lc_Property in lc_Type.GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                if (lc_Property.PropertyType == lc_Type && lc_Property.Name.Equals(lc_Value, StringComparison.OrdinalIgnoreCase)) return lc_Property.GetValue(null);
            }
            ConstructorInfo lc_Constructor = lc_Type.GetConstructor(new[] { typeof(string) });
            if (lc_Constructor != null) return lc_Constructor.Invoke(new object[] { u_Value });
            throw new FormatException("Cannot convert \"" + u_Value + "\" into " + lc_Type.FullName);
        }
    }
}
