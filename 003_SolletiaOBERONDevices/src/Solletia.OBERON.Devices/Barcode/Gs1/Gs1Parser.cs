// Gs1Parser (missing from the first commit, used by BarcodeDecode): splits a GS1-128 / GS1 DataBar code into application identifiers and values.
using System;
using System.Collections.Generic;

namespace Solletia.OBERON.Devices.Barcode.Gs1
{
    /// <summary>
    /// Rozklad čiarového kódu GS1-128 / GS1 DataBar na aplikačné identifikátory (AI) a ich hodnoty.
    /// Polia s premenlivou dĺžkou končia oddeľovačom skupín (znak 29, FNC1) alebo koncom kódu.
    /// </summary>
    public class Gs1Parser
    {
        /// <summary>
        /// Oddeľovač skupín (GS, FNC1)
        /// </summary>
        public const char CONST_GroupSeparator = (char)29;

        /// <summary>
        /// Popis aplikačného identifikátora
        /// </summary>
        public class ItemInfo
        {
            /// <summary>
            /// Key into z_ItemInfos; its length (2 to 4 characters) is also how far Parse moves
            /// past the identifier before the value starts.
            /// </summary>
            public string AI { get; }
            public BarcodeCommon.enm_BarCodeScanner_ValueItemType AI_Type { get; }
            public string Description { get; }

            /// <summary>
            /// Dĺžka hodnoty (pevná), alebo najväčšia dĺžka (premenlivá)
            /// </summary>
            internal int prp_DataLength;

            /// <summary>
            /// Hodnota má pevnú dĺžku
            /// </summary>
            internal bool prp_FixedLength;

            internal ItemInfo(string u_AI, BarcodeCommon.enm_BarCodeScanner_ValueItemType u_AI_Type, string u_Description, int u_DataLength, bool u_FixedLength)
            {
                this.AI = u_AI;
                this.AI_Type = u_AI_Type;
                this.Description = u_Description;
                // For a fixed-length AI, Parse takes exactly this many characters; otherwise the
                // value may have 1 up to this many characters, ending at a group separator or the
                // end of the code.
                this.prp_DataLength = u_DataLength;
                this.prp_FixedLength = u_FixedLength;
            }
        }

        #region ' AI '

        /// <summary>
        /// Built once when the class is first used and shared by every Parse call and instance;
        /// Parse only reads it.
        /// </summary>
        private static readonly Dictionary<string, ItemInfo> z_ItemInfos = z_CreateItemInfos();

        private static Dictionary<string, ItemInfo> z_CreateItemInfos()
        {
            Dictionary<string, ItemInfo> lc_Items = new Dictionary<string, ItemInfo>();

            // Dictionary.Add throws on a repeated AI, so a duplicate entry in the table would make
            // type initialization fail.
            void lc_Add(string u_AI, BarcodeCommon.enm_BarCodeScanner_ValueItemType u_Type, string u_Description, int u_DataLength, bool u_FixedLength)
            {
                lc_Items.Add(u_AI, new ItemInfo(u_AI, u_Type, u_Description, u_DataLength, u_FixedLength));
            }

            lc_Add("01", BarcodeCommon.enm_BarCodeScanner_ValueItemType.GTIN, "GTIN", 14, true);
            lc_Add("10", BarcodeCommon.enm_BarCodeScanner_ValueItemType.SerialNumber, "BATCH/LOT", 20, false);
            lc_Add("11", BarcodeCommon.enm_BarCodeScanner_ValueItemType.DateProduction, "PROD DATE", 6, true);
            lc_Add("15", BarcodeCommon.enm_BarCodeScanner_ValueItemType.DateBestBefore, "BEST BEFORE", 6, true);
            lc_Add("17", BarcodeCommon.enm_BarCodeScanner_ValueItemType.DateExpire, "USE BY", 6, true);
            lc_Add("21", BarcodeCommon.enm_BarCodeScanner_ValueItemType.SerialNumber, "SERIAL", 20, false);
            lc_Add("37", BarcodeCommon.enm_BarCodeScanner_ValueItemType.BatchCount, "COUNT", 8, false);
            lc_Add("241", BarcodeCommon.enm_BarCodeScanner_ValueItemType.CustomerPartNumber, "CUST. PART No.", 30, false);
            lc_Add("400", BarcodeCommon.enm_BarCodeScanner_ValueItemType.OrderNumber, "ORDER NUMBER", 30, false);
            lc_Add("402", BarcodeCommon.enm_BarCodeScanner_ValueItemType.ShipmentNumber, "GSIN", 17, true);
            lc_Add("7003", BarcodeCommon.enm_BarCodeScanner_ValueItemType.DateTimeExpire, "EXPIRY TIME", 10, true);
            lc_Add("8007", BarcodeCommon.enm_BarCodeScanner_ValueItemType.IBAN, "IBAN", 34, false);
            lc_Add("8008", BarcodeCommon.enm_BarCodeScanner_ValueItemType.DateTimeProduction, "PROD TIME", 12, false);

            // 310n a 390n: n = počet desatinných miest
            for (int lc_Decimals = 0; lc_Decimals <= 9; lc_Decimals++)
            {
                lc_Add("310" + lc_Decimals, BarcodeCommon.enm_BarCodeScanner_ValueItemType.WeightKg, "NET WEIGHT (kg)", 6, true);
                lc_Add("390" + lc_Decimals, BarcodeCommon.enm_BarCodeScanner_ValueItemType.PriceToPay, "AMOUNT", 15, false);
            }

            return lc_Items;
        }

        #endregion

        /// <summary>
        /// Rozloží kód na AI a hodnoty.
        /// </summary>
        /// <param name="barcode">Čiarový kód</param>
        /// <param name="throwException">true = chybný kód vyvolá výnimku, false = vráti null</param>
        /// <returns>AI s hodnotami v poradí v kóde</returns>
        public Dictionary<ItemInfo, string> Parse(string barcode, bool throwException)
        {
            // Keys are the shared ItemInfo instances compared by reference, so the same AI
            // appearing twice in one code makes Add throw, which is then handled like any other
            // format error.
            Dictionary<ItemInfo, string> lc_Result = new Dictionary<ItemInfo, string>();

            try
            {
                if (string.IsNullOrEmpty(barcode))
                    throw new FormatException("GS1 kód je prázdny.");

                int lc_Position = 0;

                while (lc_Position < barcode.Length)
                {
                    // Skipping separators here lets a leading FNC1, doubled separators or the
                    // separator after a variable value pass without a lookup.
                    if (barcode[lc_Position] == CONST_GroupSeparator)
                    {
                        lc_Position++;
                        continue;
                    }

                    ItemInfo lc_ItemInfo = null;
                    // Tries a 2-, then 3-, then 4-character prefix, and the first match wins. For
                    // "3103001234", "31" and "310" miss and "3103" matches. None of the current 2-
                    // or 3-character keys is the start of a longer key, so the order decides
                    // nothing today.
                    for (int lc_Length = 2; lc_Length <= 4 && lc_ItemInfo == null; lc_Length++)
                    {
                        // Near the end of the code, longer prefixes are skipped instead of letting
                        // Substring throw, so a lone trailing digit ends as an unknown AI.
                        if (lc_Position + lc_Length <= barcode.Length)
                            z_ItemInfos.TryGetValue(barcode.Substring(lc_Position, lc_Length), out lc_ItemInfo);
                    }

                    if (lc_ItemInfo == null)
                        throw new FormatException(string.Format("GS1 kód obsahuje neznámy aplikačný identifikátor na pozícii {0}.", lc_Position));

                    lc_Position += lc_ItemInfo.AI.Length;

                    string lc_Value;
                    if (lc_ItemInfo.prp_FixedLength)
                    {
                        // A fixed-length value ignores separators and must be complete. For "01"
                        // followed by 13 digits, 14 are needed, so it fails.
                        if (lc_Position + lc_ItemInfo.prp_DataLength > barcode.Length)
                            throw new FormatException(string.Format("Hodnota AI ({0}) v GS1 kóde je kratšia ako {1} znakov.", lc_ItemInfo.AI, lc_ItemInfo.prp_DataLength));

                        lc_Value = barcode.Substring(lc_Position, lc_ItemInfo.prp_DataLength);
                    }
                    else
                    {
                        // For "10ABC", then GS, then "21X", the value of AI 10 is "ABC" and the
                        // scan resumes at the separator.
                        int lc_End = barcode.IndexOf(CONST_GroupSeparator, lc_Position);
                        if (lc_End < 0) lc_End = barcode.Length;

                        lc_Value = barcode.Substring(lc_Position, lc_End - lc_Position);

                        // An AI directly followed by a separator or the end of the code, or a
                        // value longer than the limit (21 characters for AI 10), is rejected.
                        if (lc_Value.Length == 0 || lc_Value.Length > lc_ItemInfo.prp_DataLength)
                            throw new FormatException(string.Format("Hodnota AI ({0}) v GS1 kóde má mať 1 až {1} znakov.", lc_ItemInfo.AI, lc_ItemInfo.prp_DataLength));
                    }

                    lc_Result.Add(lc_ItemInfo, lc_Value);
                    // Moves only past the value; a following separator is consumed by the skip at
                    // the top of the loop.
                    lc_Position += lc_Value.Length;
                }
            }
            catch (Exception)
            {
                // With throwException false, every failure returns null, including a duplicate AI.
                // Values found before the error are discarded and the reason is lost.
                if (throwException) throw;
                return null;
            }

            // Never empty on success, because an empty or null code throws at the start of the try
            // block.
            return lc_Result;
        }
    }
}
