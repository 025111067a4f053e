// Solletia.Basic (the maker's base library, missing from the first commit): Strings, text helpers, written from their callers.
using System.Globalization;
using System.Text;

namespace Solletia.Basic
{
    public static class Strings
    {
        /// <summary>
        /// Doplní text zadaným znakom na zadanú dĺžku.
        /// </summary>
        /// <param name="u_Text">Text</param>
        /// <param name="u_Length">Požadovaná dĺžka</param>
        /// <param name="u_AlignLeft">true = text vľavo, znaky sa doplnia vpravo; false = text vpravo</param>
        /// <param name="u_Char">Znak výplne</param>
        public static string InsertSpace(string u_Text, int u_Length, bool u_AlignLeft, string u_Char)
        {
            string lc_Text = u_Text ?? string.Empty;
            char lc_Char = string.IsNullOrEmpty(u_Char) ? ' ' : u_Char[0];

            return u_AlignLeft ? lc_Text.PadRight(u_Length, lc_Char) : lc_Text.PadLeft(u_Length, lc_Char);
        }

        /// <summary>
        /// Odstráni diakritiku (á -> a, Č -> C, ô -> o).
        /// </summary>
        public static string RemoveDiacriticalsEx(string u_Text)
        {
            if (string.IsNullOrEmpty(u_Text))
                return string.Empty;

            StringBuilder lc_Result = new StringBuilder(u_Text.Length);

            foreach (char lc_Char in u_Text.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(lc_Char) != UnicodeCategory.NonSpacingMark)
                    lc_Result.Append(lc_Char);
            }

            return lc_Result.ToString().Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// Pripojí hodnotu k textu, oddelenú oddeľovačom (prázdny text oddeľovač nedostane).
        /// </summary>
        /// <param name="u_Text">Text</param>
        /// <param name="u_Value">Pripájaná hodnota</param>
        /// <param name="u_Separator">Oddeľovač</param>
        /// <param name="u_SkipEmpty">Prázdnu hodnotu nepripájať</param>
        public static string StringApendValue(string u_Text, string u_Value, string u_Separator, bool u_SkipEmpty)
        {
            string lc_Text = u_Text ?? string.Empty;

            if (u_SkipEmpty && string.IsNullOrEmpty(u_Value))
                return lc_Text;

            if (lc_Text.Length == 0)
                return u_Value ?? string.Empty;

            return lc_Text + u_Separator + u_Value;
        }
    }
}
