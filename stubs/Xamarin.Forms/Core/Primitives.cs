// Stands in for Xamarin.Forms: value types and enums (Color, Thickness, GridLength, LayoutOptions, Point, Keyboard …) and the type converters the app calls.
using System;
using System.Globalization;

namespace Xamarin.Forms
{
    #region ' Enums '

    [Flags]
    public enum FontAttributes { None = 0, Bold = 1, Italic = 2 }
    public enum TextAlignment { Start, Center, End }
    public enum LineBreakMode { NoWrap, WordWrap, CharacterWrap, HeadTruncation, TailTruncation, MiddleTruncation }
    [Flags]
    public enum TextDecorations { None = 0, Underline = 1, Strikethrough = 2 }
    public enum TextTransform { None, Default, Lowercase, Uppercase }
    public enum TextType { Text, Html }
    public enum StackOrientation { Vertical, Horizontal }
    public enum Aspect { AspectFit, AspectFill, Fill }
    public enum ScrollBarVisibility { Default, Always, Never }
    public enum SelectionMode { None, Single, Multiple }
    public enum ItemsLayoutOrientation { Vertical, Horizontal }
    public enum ItemSizingStrategy { MeasureAllItems, MeasureFirstItem }
    public enum OSAppTheme { Unspecified, Light, Dark }
    public enum ScrollToPosition { MakeVisible, Start, Center, End }
    public enum ScrollOrientation { Vertical, Horizontal, Both, Neither }
    public enum SeparatorVisibility { Default, None }
    public enum ListViewCachingStrategy { RetainElement = 0, RecycleElement = 1, RecycleElementAndDataTemplate = 3 }
    public enum ClearButtonVisibility { Never, WhileEditing }
    public enum ReturnType { Default, Done, Go, Next, Search, Send }
    public enum GridUnitType { Absolute, Star, Auto }
    public enum LayoutAlignment { Start, Center, End, Fill }
    public enum SwipeMode { Reveal, Execute }

    #endregion

    public struct Color : IEquatable<Color>
    {
        readonly double prp_R, prp_G, prp_B, prp_A;
        readonly bool prp_IsDefault;

        #region ' Construction '

        public Color(double r, double g, double b, double a)
        {
            this.prp_R = Clamp(r);
            this.prp_G = Clamp(g);
            this.prp_B = Clamp(b);
            this.prp_A = Clamp(a);
            this.prp_IsDefault = false;
        }

        public Color(double r, double g, double b) : this(r, g, b, 1)
        {
        }

        public Color(double value) : this(value, value, value, 1)
        {
        }

        Color(bool u_IsDefault)
        {
            this.prp_R = this.prp_G = this.prp_B = this.prp_A = -1;
            this.prp_IsDefault = u_IsDefault;
        }

        static double Clamp(double u_Value)
        {
            return u_Value < 0 ? 0 : u_Value > 1 ? 1 : u_Value;
        }

        #endregion

        #region ' Properties '

        public double R { get { return this.prp_R; } }
        public double G { get { return this.prp_G; } }
        public double B { get { return this.prp_B; } }
        public double A { get { return this.prp_A; } }
        public bool IsDefault { get { return this.prp_IsDefault; } }

        public static Color Default { get { return new Color(true); } }

        #endregion

        #region ' Factories '

        public static Color FromRgb(int r, int g, int b)
        {
            return FromRgba(r, g, b, 255);
        }

        public static Color FromRgba(int r, int g, int b, int a)
        {
            return new Color(r / 255.0, g / 255.0, b / 255.0, a / 255.0);
        }

        public static Color FromRgb(double r, double g, double b)
        {
            return new Color(r, g, b, 1);
        }

        public static Color FromRgba(double r, double g, double b, double a)
        {
            return new Color(r, g, b, a);
        }

        public static Color FromUint(uint argb)
        {
            return FromRgba((int)((argb >> 16) & 0xff), (int)((argb >> 8) & 0xff), (int)(argb & 0xff), (int)(argb >> 24));
        }

        public static Color FromHex(string hex)
        {
            Color lc_Color;
            if (!TryFromHex(hex, out lc_Color)) return Default;
            return lc_Color;
        }

        internal static bool TryFromHex(string u_Hex, out Color r_Color)
        {
            r_Color = Default;
            if (string.IsNullOrWhiteSpace(u_Hex)) return false;
            string lc_Hex = u_Hex.Trim();
            if (lc_Hex.StartsWith("#", StringComparison.Ordinal)) lc_Hex = lc_Hex.Substring(1);
            uint lc_Value;
            if (!uint.TryParse(lc_Hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out lc_Value)) return false;
            switch (lc_Hex.Length)
            {
                case 3:
                    r_Color = FromRgb((int)((lc_Value >> 8) & 0xf) * 17, (int)((lc_Value >> 4) & 0xf) * 17, (int)(lc_Value & 0xf) * 17);
                    return true;
                case 4:
                    r_Color = FromRgba((int)((lc_Value >> 8) & 0xf) * 17, (int)((lc_Value >> 4) & 0xf) * 17, (int)(lc_Value & 0xf) * 17, (int)((lc_Value >> 12) & 0xf) * 17);
                    return true;
                case 6:
                    r_Color = FromRgb((int)((lc_Value >> 16) & 0xff), (int)((lc_Value >> 8) & 0xff), (int)(lc_Value & 0xff));
                    return true;
                case 8:
                    r_Color = FromUint(lc_Value);
                    return true;
                default:
                    return false;
            }
        }

        public Color WithAlpha(double alpha)
        {
            return new Color(this.R, this.G, this.B, alpha);
        }

        public string ToHex()
        {
            return "#" + ((int)(this.A * 255)).ToString("X2") + ((int)(this.R * 255)).ToString("X2") + ((int)(this.G * 255)).ToString("X2") + ((int)(this.B * 255)).ToString("X2");
        }

        #endregion

        #region ' Named colours used by the app (others resolve by name through System.Drawing) '

        /// <summary>
        /// Only these colours exist as named fields in this stub, unlike Xamarin.Forms, which
        /// defines the full set of named colours as fields.
        /// </summary>
        public static readonly Color Black = FromRgb(0, 0, 0);
        public static readonly Color Gray = FromRgb(128, 128, 128);
        public static readonly Color Green = FromRgb(0, 128, 0);
        public static readonly Color GreenYellow = FromRgb(173, 255, 47);
        public static readonly Color IndianRed = FromRgb(205, 92, 92);
        public static readonly Color MediumPurple = FromRgb(147, 112, 219);
        public static readonly Color Orange = FromRgb(255, 165, 0);
        public static readonly Color Red = FromRgb(255, 0, 0);
        public static readonly Color Transparent = FromRgba(255, 255, 255, 0);
        public static readonly Color White = FromRgb(255, 255, 255);

        internal static bool TryFromName(string u_Name, out Color r_Color)
        {
            r_Color = Default;
            if (string.IsNullOrWhiteSpace(u_Name)) return false;
            string lc_Name = u_Name.Trim();
            if (lc_Name.Equals("Default", StringComparison.OrdinalIgnoreCase)) return true;
            System.Drawing.Color lc_Known = System.Drawing.Color.FromName(lc_Name);
            if (!lc_Known.IsKnownColor) return false;
            r_Color = lc_Known;
            return true;
        }

        #endregion

        #region ' Conversions and equality '

        public static implicit operator Color(System.Drawing.Color color)
        {
            if (color.IsEmpty) return Default;
            return FromRgba(color.R, color.G, color.B, color.A);
        }

        public static implicit operator System.Drawing.Color(Color color)
        {
            if (color.IsDefault) return System.Drawing.Color.Empty;
            return System.Drawing.Color.FromArgb((int)(color.A * 255), (int)(color.R * 255), (int)(color.G * 255), (int)(color.B * 255));
        }

        public bool Equals(Color other)
        {
            if (this.prp_IsDefault || other.prp_IsDefault) return this.prp_IsDefault == other.prp_IsDefault;
            return this.prp_R == other.prp_R && this.prp_G == other.prp_G && this.prp_B == other.prp_B && this.prp_A == other.prp_A;
        }

        public override bool Equals(object obj)
        {
            return obj is Color && this.Equals((Color)obj);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(this.prp_R, this.prp_G, this.prp_B, this.prp_A, this.prp_IsDefault);
        }

        public static bool operator ==(Color color1, Color color2) { return color1.Equals(color2); }
        public static bool operator !=(Color color1, Color color2) { return !color1.Equals(color2); }

        /// <summary>
        /// This stub gives the "#AARRGGBB" hex text, or "[Color: Default]", unlike Xamarin.Forms,
        /// which lists the A, R, G, B, hue, saturation and luminosity values.
        /// </summary>
        public override string ToString()
        {
            return this.prp_IsDefault ? "[Color: Default]" : this.ToHex();
        }

        #endregion
    }

    public struct Thickness : IEquatable<Thickness>
    {
        public Thickness(double uniformSize) : this(uniformSize, uniformSize, uniformSize, uniformSize) { }
        public Thickness(double horizontalSize, double verticalSize) : this(horizontalSize, verticalSize, horizontalSize, verticalSize) { }

        public Thickness(double left, double top, double right, double bottom)
        {
            this.Left = left;
            this.Top = top;
            this.Right = right;
            this.Bottom = bottom;
        }

        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
        public double HorizontalThickness { get { return this.Left + this.Right; } }
        public double VerticalThickness { get { return this.Top + this.Bottom; } }

        public static implicit operator Thickness(double uniformSize) { return new Thickness(uniformSize); }

        public bool Equals(Thickness other)
        {
            return this.Left == other.Left && this.Top == other.Top && this.Right == other.Right && this.Bottom == other.Bottom;
        }

        public override bool Equals(object obj) { return obj is Thickness && this.Equals((Thickness)obj); }
        public override int GetHashCode() { return HashCode.Combine(this.Left, this.Top, this.Right, this.Bottom); }
        public static bool operator ==(Thickness left, Thickness right) { return left.Equals(right); }
        public static bool operator !=(Thickness left, Thickness right) { return !left.Equals(right); }
        public override string ToString() { return this.Left + "," + this.Top + "," + this.Right + "," + this.Bottom; }
    }

    public struct GridLength : IEquatable<GridLength>
    {
        public GridLength(double value) : this(value, GridUnitType.Absolute) { }

        public GridLength(double value, GridUnitType type)
        {
            if (value < 0 || double.IsNaN(value)) throw new ArgumentException("value is less than 0 or is not a number", "value");
            this.Value = value;
            this.GridUnitType = type;
        }

        public double Value { get; private set; }
        public GridUnitType GridUnitType { get; private set; }
        public bool IsAbsolute { get { return this.GridUnitType == GridUnitType.Absolute; } }
        public bool IsAuto { get { return this.GridUnitType == GridUnitType.Auto; } }
        public bool IsStar { get { return this.GridUnitType == GridUnitType.Star; } }

        public static GridLength Auto { get { return new GridLength(1, GridUnitType.Auto); } }
        public static GridLength Star { get { return new GridLength(1, GridUnitType.Star); } }

        public static implicit operator GridLength(double absoluteValue) { return new GridLength(absoluteValue); }

        public bool Equals(GridLength other) { return this.Value == other.Value && this.GridUnitType == other.GridUnitType; }
        public override bool Equals(object obj) { return obj is GridLength && this.Equals((GridLength)obj); }
        public override int GetHashCode() { return HashCode.Combine(this.Value, this.GridUnitType); }

        public override string ToString()
        {
            return this.IsAuto ? "Auto" : this.IsStar ? this.Value.ToString(CultureInfo.InvariantCulture) + "*" : this.Value.ToString(CultureInfo.InvariantCulture);
        }
    }

    public struct LayoutOptions : IEquatable<LayoutOptions>
    {
        public static readonly LayoutOptions Start = new LayoutOptions(LayoutAlignment.Start, false);
        public static readonly LayoutOptions Center = new LayoutOptions(LayoutAlignment.Center, false);
        public static readonly LayoutOptions End = new LayoutOptions(LayoutAlignment.End, false);
        public static readonly LayoutOptions Fill = new LayoutOptions(LayoutAlignment.Fill, false);
        public static readonly LayoutOptions StartAndExpand = new LayoutOptions(LayoutAlignment.Start, true);
        public static readonly LayoutOptions CenterAndExpand = new LayoutOptions(LayoutAlignment.Center, true);
        public static readonly LayoutOptions EndAndExpand = new LayoutOptions(LayoutAlignment.End, true);
        public static readonly LayoutOptions FillAndExpand = new LayoutOptions(LayoutAlignment.Fill, true);

        /// <summary>
        /// This stub stores any alignment value without checking it, unlike Xamarin.Forms, which
        /// throws ArgumentOutOfRangeException for a value outside the four LayoutAlignment members.
        /// </summary>
        public LayoutOptions(LayoutAlignment alignment, bool expands)
        {
            this.Alignment = alignment;
            this.Expands = expands;
        }

        public LayoutAlignment Alignment { get; set; }
        public bool Expands { get; set; }

        public bool Equals(LayoutOptions other) { return this.Alignment == other.Alignment && this.Expands == other.Expands; }
        public override bool Equals(object obj) { return obj is LayoutOptions && this.Equals((LayoutOptions)obj); }
        public override int GetHashCode() { return HashCode.Combine(this.Alignment, this.Expands); }
        public override string ToString() { return this.Alignment + (this.Expands ? "AndExpand" : ""); }
    }

    public struct Point : IEquatable<Point>
    {
        public Point(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public static Point Zero { get { return new Point(); } }

        public bool Equals(Point other) { return this.X == other.X && this.Y == other.Y; }
        public override bool Equals(object obj) { return obj is Point && this.Equals((Point)obj); }
        public override int GetHashCode() { return HashCode.Combine(this.X, this.Y); }
        public override string ToString() { return "{X=" + this.X + " Y=" + this.Y + "}"; }
    }

    public struct Size
    {
        public Size(double width, double height)
        {
            this.Width = width;
            this.Height = height;
        }

        public double Width { get; set; }
        public double Height { get; set; }
    }

    public struct Rectangle
    {
        public Rectangle(double x, double y, double width, double height)
        {
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    [Flags]
    public enum KeyboardFlags { None = 0, CapitalizeSentence = 1, Spellcheck = 2, Suggestions = 4, CapitalizeWord = 8, CapitalizeCharacter = 16, CapitalizeNone = 32, All = -1 }

    public class Keyboard
    {
        readonly string prp_Name;

        Keyboard(string u_Name)
        {
            this.prp_Name = u_Name;
        }

        public static Keyboard Default { get; } = new Keyboard("Default");
        public static Keyboard Plain { get; } = new Keyboard("Plain");
        public static Keyboard Text { get; } = new Keyboard("Text");
        public static Keyboard Chat { get; } = new Keyboard("Chat");
        public static Keyboard Email { get; } = new Keyboard("Email");
        public static Keyboard Numeric { get; } = new Keyboard("Numeric");
        public static Keyboard Telephone { get; } = new Keyboard("Telephone");
        public static Keyboard Url { get; } = new Keyboard("Url");

        /// <summary>
        /// The flags are ignored here: every call gives a new keyboard named "Custom" with no
        /// capitalisation, spellcheck or suggestion settings, unlike Xamarin.Forms, which builds a
        /// custom keyboard that carries the given flags.
        /// </summary>
        public static Keyboard Create(KeyboardFlags flags)
        {
            return new Keyboard("Custom");
        }

        public override string ToString()
        {
            return this.prp_Name;
        }
    }

    #region ' Type converters '

    public abstract class TypeConverter
    {
        public virtual bool CanConvertFrom(Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public virtual object ConvertFromInvariantString(string value)
        {
            throw new NotSupportedException();
        }
    }

    public class FontSizeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            return TypeConversion.FromString(value, typeof(double), "FontSize");
        }
    }

    public class GridLengthTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            return TypeConversion.FromString(value, typeof(GridLength), null);
        }
    }

    public class TextAlignmentConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            return TypeConversion.FromString(value, typeof(TextAlignment), null);
        }
    }

    public class FontAttributesConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            return TypeConversion.FromString(value, typeof(FontAttributes), null);
        }
    }

    public class PointTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            return TypeConversion.FromString(value, typeof(Point), null);
        }
    }

    #endregion
}
