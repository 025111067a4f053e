/*
 * Works out what kind of code a scanned string is and writes the findings back into the given
 * Barcode, so decoding changes that object. DecodeMainType first checks for a 13-digit in-store
 * weight code and cuts the cash register code and grams out of fixed positions. Any other code
 * goes to DecodeOtherType. There, a string of at least 16 characters that starts with "01" is
 * parsed as GS1. Each parsed pair becomes a BarCodeScanner_ValueItem through From and then
 * DecodeOtherTypeItem, which maps the key to a type and converts dates, weights, prices and
 * counts. Failures come back as a ZalvonoException result object rather than as thrown exceptions.
 */
using Solletia.Basic;
using Solletia.Basic.Exceptions;
using Solletia.OBERON.Devices.Barcode.Gs1;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Solletia.OBERON.Devices.Barcode
{
    public static class BarcodeDecode
    {
        #region "Decode funkcie"

        /// <summary>
        /// Funkcia vráti najvyššiu prioritu rozpoznania čiarového kódu
        /// </summary>
        /// <param name="u_Barcode">Čiarový kód</param>
        /// <param name="u_DisableWeightBarCode">Vypnutie rozpoznania kódu s váhou</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static ZalvonoException DecodeMainType(Barcode u_Barcode, bool u_DisableWeightBarCode)
        {
            // The default result object has its Result flag set to true only after one of the
            // branches has finished without error.
            ZalvonoException e = ZalvonoException.GetDefault();

            try
            {
                //Rozpoznanie typu barcodu s váhou
                if (u_DisableWeightBarCode == false && BarcodeCommon.IsWeightBarCode(u_Barcode.prp_BarCode) == true)
                {
                    // This branch runs only when weight decoding is enabled and IsWeightBarCode
                    // has accepted a 13-character numeric string with a prefix from 20 to 29.
                    u_Barcode.prp_BarCodeType = BarcodeCommon.enm_BarCodeType.Weight_BarCode;
                    // Characters 2 to 5 hold the cash register code. For the scan "2100120012349"
                    // this gives "0012"; position 6 is not read.
                    u_Barcode.prp_CashRegisterCode = u_Barcode.prp_BarCode.Substring(2, 4);
                    // Characters 7 to 11 hold the grams. For "2100120012349" the slice "01234"
                    // becomes 1234 g, and the last (check) digit is ignored.
                    u_Barcode.prp_WeightGram = Convert.ToDecimal(u_Barcode.prp_BarCode.Substring(7, 5));
                }
                else
                {
                    //Ostatné typy
                    e = DecodeOtherType(u_Barcode);
                    // A failed result from DecodeOtherType is passed back unchanged. On success, e
                    // is that result, and Result is then set to true again.
                    if (e.Result == false) return e;
                }

                e.Result = true;
            }
            catch (Exception ex)
            {
                // Any exception, for example one from a null Barcode, becomes an error result with
                // code 1 instead of propagating to the caller.
                return ZalvonoException.Get("Nastala chyba pri dekódovaní čiarového kódu. DecodeMainType - '" + ex.Message + "'", 1);
            }

            return e;
        }


        /// <summary>
        /// Funkcia urči podrobnejší typ kódu
        /// </summary>
        /// <param name="u_Barcode">Čiarový kód</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static ZalvonoException DecodeOtherType(Barcode u_Barcode)
        {
            ZalvonoException e = ZalvonoException.GetDefault();

            // Only codes of at least 16 characters that begin with "01" are decoded. Every other
            // code keeps type Default, gets no items and still returns success.
            try
            {

                // GS1 standard
                if (u_Barcode.BarCode.Length >= 16 && u_Barcode.BarCode.StartsWith("01") == true)
                {
                    //Inicializácia objektu
                    if (u_Barcode.prp_ValueItemList == null)
                        u_Barcode.prp_ValueItemList = new List<BarCodeScanner_ValueItem>();

                    // The type is set to DataBar before parsing, so it stays DataBar even when the
                    // parser returns null or throws.
                    u_Barcode.prp_BarCodeType = BarcodeCommon.enm_BarCodeType.DataBar;

                    Gs1Parser gs1parser = new Gs1Parser();
                    // A null dictionary from the parser leaves the item list empty but still
                    // counts as success.
                    Dictionary<Gs1Parser.ItemInfo, string> dstItems = gs1parser.Parse(u_Barcode.BarCode, false);

                    if(dstItems != null)
                    {

                        // Items are added in the order the dictionary enumerates them.
                        foreach (KeyValuePair<Gs1Parser.ItemInfo, string> item in dstItems)
                        {
                            BarCodeScanner_ValueItem newItem = new BarCodeScanner_ValueItem();

                            // From copies the parser's key, type, description and raw value.
                            // DecodeOtherTypeItem then refines the type and converts the value,
                            // and a memberwise copy of the finished item is what gets stored.
                            newItem.From(item.Key, item.Value);
                            DecodeOtherTypeItem(newItem);
                            u_Barcode.prp_ValueItemList.Add(newItem.Clone());

                            //Doplnenie váhy
                            if (newItem.ItemType == BarcodeCommon.enm_BarCodeScanner_ValueItemType.WeightKg == true
                            && u_Barcode.WeightGram == 0)
                            {
                                // The weight is taken only while WeightGram is still 0, so only
                                // the first weight item counts. Example: key 3103 with value
                                // "001250" decodes to 1.250 kg, which becomes 1250 g.
                                u_Barcode.prp_WeightGram = Convert.ToDecimal(newItem.ValueObj) * 1000;
                            }
                            else
                            if (newItem.ItemType == BarcodeCommon.enm_BarCodeScanner_ValueItemType.GTIN == true)
                            {
                                // The parsed GTIN text replaces BarCode for later lookups, while
                                // BarCodeBase still holds the raw scan.
                                u_Barcode.prp_BarCode = newItem.ValueText;
                            }
                        }
                        
                    }
                }

                e.Result = true;
            }
            catch (Exception ex)
            {
                // Exceptions from the parser or from value conversion, such as long.Parse on
                // non-digits, become an error result with code 1. Items added before the exception
                // stay in the list.
                return ZalvonoException.Get("Nastala chyba pri dekódovaní GS1 čiarového kódu. DecodeOtherType - '" + ex.Message + "'", 1);
            }

            return e;
        }


        /// <summary>
        /// Funkcia určí presnejší typ položky kódu GS1 DataBar
        /// </summary>
        /// <param name="u_ValueItem">Parčiarový kód</param>
        /// <returns></returns>
        /// <remarks></remarks>
        internal static void DecodeOtherTypeItem(BarCodeScanner_ValueItem u_ValueItem)
        {
            //Predvolene nastavenie
            u_ValueItem.ValueObj = u_ValueItem.ValueOriginal;
            // Raw text is the default for both values, so keys that match no branch keep their
            // string value. Their ItemType stays whatever From copied from the parser.
            u_ValueItem.ValueText = u_ValueItem.ValueOriginal;

            //GTIN - Global Trade Item Number
            if (u_ValueItem.Key == "01")
            {
                u_ValueItem.Description = "Číselný identifikátor";
                // The chain is checked from top to bottom and the first matching key wins. Keys
                // "10" and "21" both end up as SerialNumber.
                u_ValueItem.ItemType = BarcodeCommon.enm_BarCodeScanner_ValueItemType.GTIN;
            }
            else
            if (u_ValueItem.Key == "10")
            {
                u_ValueItem.Description = "Šarža";
                u_ValueItem.ItemType = BarcodeCommon.enm_BarCodeScanner_ValueItemType.SerialNumber;
            }
            else
            if (u_ValueItem.Key == "11")
            {
                u_ValueItem.Description = "Dátum výroby";
                u_ValueItem.ItemType = BarcodeCommon.enm_BarCodeScanner_ValueItemType.DateProduction;
            }
            else
            if (u_ValueItem.Key == "15")
            {
                u_ValueItem.Description = "Dátum minimálnej trvanlivosti";
                u_ValueItem.ItemType = BarcodeCommon.enm_BarCodeScanner_ValueItemType.DateBestBefore;
            }
            else
            if (u_ValueItem.Key == "17")
            {
                u_ValueItem.Description = "Dátum exspirácie";
                u_ValueItem.ItemType = BarcodeCommon.enm_BarCodeScanner_ValueItemType.DateExpire;
            }
            else
            if (u_ValueItem.Key == "8008")
            {
                u_ValueItem.Description = "Dátum a čas výroby";
                u_ValueItem.ItemType = BarcodeCommon.enm_BarCodeScanner_ValueItemType.DateTimeProduction;
            }
            else
            if (u_ValueItem.Key == "7003")
            {
                u_ValueItem.Description = "Dátum a čas exspirácie";
                u_ValueItem.ItemType = BarcodeCommon.enm_BarCodeScanner_ValueItemType.DateTimeExpire;
            }
            else
            if (u_ValueItem.Key.Length > 3 && u_ValueItem.Key.StartsWith("390") == true)
            {
                // This matches any key of more than three characters that starts with "390", for
                // example 3902. The fourth character is later read as the number of decimal
                // places.
                u_ValueItem.Description = "Suma k úhrade";
                u_ValueItem.ItemType = BarcodeCommon.enm_BarCodeScanner_ValueItemType.PriceToPay;
            }
            else
            if (u_ValueItem.Key == "8007")
            {
                u_ValueItem.Description = "Číslo účtu vo formáte IBAN";
                u_ValueItem.ItemType = BarcodeCommon.enm_BarCodeScanner_ValueItemType.IBAN;
            }
            else
            if (u_ValueItem.Key == "37")
            {
                u_ValueItem.Description = "Počet kusov v balení";
                u_ValueItem.ItemType = BarcodeCommon.enm_BarCodeScanner_ValueItemType.BatchCount;
            }
            else
            if (u_ValueItem.Key == "400")
            {
                u_ValueItem.Description = "Číslo objednávky";
                u_ValueItem.ItemType = BarcodeCommon.enm_BarCodeScanner_ValueItemType.OrderNumber;
            }
            else
            if (u_ValueItem.Key == "402")
            {
                u_ValueItem.Description = "Identifikačné číslo zásielky";
                u_ValueItem.ItemType = BarcodeCommon.enm_BarCodeScanner_ValueItemType.ShipmentNumber;
            }
            else
            if (u_ValueItem.Key == "241")
            {
                u_ValueItem.Description = "Číslo zákazníckej strany";
                u_ValueItem.ItemType = BarcodeCommon.enm_BarCodeScanner_ValueItemType.CustomerPartNumber;
            }
            else
            if (u_ValueItem.Key == "21")
            {
                u_ValueItem.Description = "Sériové číslo výrobku";
                u_ValueItem.ItemType = BarcodeCommon.enm_BarCodeScanner_ValueItemType.SerialNumber;
            }
            else
            if (u_ValueItem.Key.Length > 3 && u_ValueItem.Key.StartsWith("310"))
            {

                // This matches keys such as 3103. The fourth character gives the decimal places
                // used in the weight conversion below.
                u_ValueItem.Description = "Čistá hmotnosť (kg)";
                u_ValueItem.ItemType = BarcodeCommon.enm_BarCodeScanner_ValueItemType.WeightKg;
            }



            //Konverzia pre DATETIME
            if (u_ValueItem.ItemType == BarcodeCommon.enm_BarCodeScanner_ValueItemType.DateProduction
                || u_ValueItem.ItemType == BarcodeCommon.enm_BarCodeScanner_ValueItemType.DateBestBefore
                || u_ValueItem.ItemType == BarcodeCommon.enm_BarCodeScanner_ValueItemType.DateExpire)
            {
                // Date keys carry six digits in the yyMMdd layout. When parsing fails, the out
                // value is DateTime.MinValue and the item keeps its raw string.
                DateTime dstDateTime = DateTime.MinValue;

                if (DateTime.TryParseExact(u_ValueItem.ValueOriginal, "yyMMdd",
                    CultureInfo.GetCultureInfo("sk-SK"),
                    DateTimeStyles.None, out dstDateTime) == false)
                {
                }

                if (dstDateTime != DateTime.MinValue)
                {
                    u_ValueItem.ValueObj = dstDateTime;
                    // A parsed date is stored as a DateTime, and its display text uses dd.MM.yyyy.
                    u_ValueItem.ValueText = Solletia.Basic.DateAndTime.Convert_Date_To_String(dstDateTime, "dd.MM.yyyy");
                }
            }
            else
            if (u_ValueItem.ItemType == BarcodeCommon.enm_BarCodeScanner_ValueItemType.DateTimeProduction
                || u_ValueItem.ItemType == BarcodeCommon.enm_BarCodeScanner_ValueItemType.DateTimeExpire)
            {
                DateTime dstDateTime = DateTime.MinValue;
                // The value produced by Strings.InsertSpace must match the 12-character
                // yyMMddHHmmss pattern. If it does not, the item keeps its raw string.
                string strDateTime = Strings.InsertSpace(u_ValueItem.ValueOriginal, 12, true, "0");

                if (DateTime.TryParseExact(strDateTime, "yyMMddHHmmss",
                    CultureInfo.GetCultureInfo("sk-SK"),
                    DateTimeStyles.None, out dstDateTime) == false)
                {
                }

                if (dstDateTime != DateTime.MinValue)
                {
                    u_ValueItem.ValueObj = dstDateTime;
                    u_ValueItem.ValueText = Solletia.Basic.DateAndTime.Convert_DateTime_ToString(dstDateTime);
                }
            }


            //Konverzia pre hodnoty váhy
            if (u_ValueItem.ItemType == BarcodeCommon.enm_BarCodeScanner_ValueItemType.WeightKg)
            {
                // The fourth key digit is the power of ten to divide by. Example: key 3102 with
                // value "000450" gives 450 / 10^2 = 4.50 kg. A value that is not numeric throws
                // here, and DecodeOtherType catches it.
                int intPowD2 = int.Parse(u_ValueItem.Key.Substring(3, 1));
                long longValueOriginal = long.Parse(u_ValueItem.ValueOriginal);
                decimal decValue = ((decimal)longValueOriginal / (decimal)Math.Pow(10, intPowD2));

                u_ValueItem.ValueObj = decValue;
                u_ValueItem.ValueText = Numerics.Convert_Number_To_String(Convert.ToDouble(decValue), -1, "");
            }
            else
            if (u_ValueItem.ItemType == BarcodeCommon.enm_BarCodeScanner_ValueItemType.PriceToPay)
            {
                // Price uses the same rule. Example: key 3902 with value "001999" gives 1999 /
                // 10^2 = 19.99.
                int intPowD2 = int.Parse(u_ValueItem.Key.Substring(3, 1));
                long longValueOriginal = long.Parse(u_ValueItem.ValueOriginal);
                decimal decValue = ((decimal)longValueOriginal / (decimal)Math.Pow(10, intPowD2));

                u_ValueItem.ValueObj = decValue;
                u_ValueItem.ValueText = Numerics.Convert_Number_To_String(Convert.ToDouble(decValue), -1, "");
            }
            else
            if (u_ValueItem.ItemType == BarcodeCommon.enm_BarCodeScanner_ValueItemType.BatchCount)
            {
                // The count is kept as a long, so a value like "012" becomes 12. Non-numeric text
                // throws and is caught by the caller.
                long longValueOriginal = long.Parse(u_ValueItem.ValueOriginal);

                u_ValueItem.ValueObj = longValueOriginal;
                u_ValueItem.ValueText = Numerics.Convert_Number_To_String(Convert.ToDouble(longValueOriginal), -1, "");
            }

        }


        /// <summary>
        /// Položka GS1 databar barcodu
        /// </summary>
        public class BarCodeScanner_ValueItem
        {
            /// <summary>
            /// Kód položky, napr.01, 11, 17 atď.
            /// </summary>
            public string Key { get; set; }

            /// <summary>
            /// Rozpoznaný typ položky
            /// </summary>
            public BarcodeCommon.enm_BarCodeScanner_ValueItemType ItemType { get; set; }

            /// <summary>
            /// Hodnota sformátovaná pre nkUI
            /// </summary>
            public string ValueText { get; set; }

            /// <summary>
            /// Originálna/surová hodnota zo scaneru bez formátovania
            /// </summary>
            public string ValueOriginal { get; set; }

            /// <summary>
            /// Hodnota v tvare objektu
            /// </summary>
            public object ValueObj { get; set; }

            /// <summary>
            /// Popis kódu
            /// </summary>
            public string Description { get; set; }

            /// <summary>
            /// Konštruktor
            /// </summary>
            public BarCodeScanner_ValueItem() { }

            /// <summary>
            /// Konštruktor s naplnením hodnôt
            /// </summary>
            /// <param name="u_Key"></param>
            /// <param name="u_Value"></param>
            /// <param name="u_Description"></param>
            /// <param name="u_ItemType"></param>
            /// <returns></returns>
            /// <remarks></remarks>
            public BarCodeScanner_ValueItem(string u_Key, string u_Value, string u_Description = "", BarcodeCommon.enm_BarCodeScanner_ValueItemType u_ItemType = BarcodeCommon.enm_BarCodeScanner_ValueItemType.None)
            {
                // This constructor leaves ValueText and ValueObj unset, unlike From, which fills
                // both with the raw value.
                this.Key = u_Key;
                this.ValueOriginal = u_Value;
                this.ItemType = u_ItemType;
                this.Description = u_Description;
            }


            /// <summary>
            /// Clone objektu
            /// </summary>
            /// <returns>BarcodeDecode.BarCodeScanner_ValueItem</returns>
            public BarCodeScanner_ValueItem Clone()
            {
                try
                {
                    // MemberwiseClone makes a shallow copy. ValueObj, when it is a reference type,
                    // is shared between the original and the copy.
                    return (BarCodeScanner_ValueItem)this.MemberwiseClone();
                }
                catch (Exception)
                {
                    // When cloning fails this returns null, and DecodeOtherType would add that
                    // null to the item list.
                    return null;
                }
            }

            /// <summary>
            /// Naplnenie objektu
            /// </summary>
            /// <param name="u_GS1_ItemInfo"></param>
            /// <param name="u_Value"></param>
            /// <remarks></remarks>
            public void From(Gs1Parser.ItemInfo u_GS1_ItemInfo, string u_Value)
            {
                try
                {
                    // A null item info leaves every property as it was.
                    if (u_GS1_ItemInfo == null)
                        return;

                    this.Key = u_GS1_ItemInfo.AI;
                    // The type comes from the parser's AI_Type. DecodeOtherTypeItem overrides it
                    // only for keys it recognizes.
                    this.ItemType = u_GS1_ItemInfo.AI_Type;
                    this.Description = u_GS1_ItemInfo.Description;
                    this.ValueOriginal = u_Value;

                    this.ValueText = u_Value;
                    this.ValueObj = u_Value;
                }
                catch (Exception)
                {
                }
            }
        }


        #endregion
    }
}
