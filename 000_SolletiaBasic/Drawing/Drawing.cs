// Solletia.Basic (the maker's base library, missing from the first commit): Drawing, colors from text and contrast colors, written from their callers.
using System.Globalization;

namespace Solletia.Basic.Drawing
{
    public static class Drawing
    {
        /// <summary>
        /// Farba z textu: "#RRGGBB", "#AARRGGBB" alebo názov farby ("Red"); prázdny či chybný text vráti u_Default.
        /// </summary>
        public static System.Drawing.Color ColorFromString(string u_Text, System.Drawing.Color u_Default)
        {
            if (string.IsNullOrWhiteSpace(u_Text))
                return u_Default;

            string lc_Text = u_Text.Trim();

            if (lc_Text.StartsWith("#"))
            {
                if (int.TryParse(lc_Text.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int lc_Argb))
                {
                    if (lc_Text.Length == 7) return System.Drawing.Color.FromArgb(255, System.Drawing.Color.FromArgb(lc_Argb));
                    if (lc_Text.Length == 9) return System.Drawing.Color.FromArgb(lc_Argb);
                }
                return u_Default;
            }

            System.Drawing.Color lc_Color = System.Drawing.Color.FromName(lc_Text);
            return lc_Color.IsKnownColor ? lc_Color : u_Default;
        }
    }

    public static class Colors
    {
        /// <summary>
        /// Čierna alebo biela farba textu, ktorá je dobre čitateľná na zadanom pozadí (podľa jasu YIQ).
        /// </summary>
        /// <param name="u_BackgroundColor">Farba pozadia</param>
        /// <param name="u_Inverted">true = vráti opačnú farbu (pre tmavý text na tmavom pozadí)</param>
        public static System.Drawing.Color GetContrastColorBlackWhite(System.Drawing.Color u_BackgroundColor, bool u_Inverted = false)
        {
            int lc_Brightness = (u_BackgroundColor.R * 299 + u_BackgroundColor.G * 587 + u_BackgroundColor.B * 114) / 1000;
            bool lc_Light = lc_Brightness >= 128;

            return (lc_Light != u_Inverted) ? System.Drawing.Color.Black : System.Drawing.Color.White;
        }
    }
}
