using Solletia.Basic;
using Solletia.Basic.Exceptions;
using Solletia.OBERON.Devices.Barcode.Gs1;
using System;
using System.Collections.Generic;
using System.Dynamic;
using static Solletia.OBERON.Devices.Barcode.BarcodeCommon;

namespace Solletia.OBERON.Devices.Barcode
{
    /// <summary>
    /// Objekt predstavuje načítaný čiarový kód v POS device
    /// </summary>
    public class Barcode : IDisposable
    {
        #region "Properties"

        /// <summary>
        /// ID_Event
        /// </summary>
        private int prp_ID_Event;

        /// <summary>
        /// ID_Event
        /// </summary>
        public int ID_Event
        {
            get
            {
                return prp_ID_Event;
            }
        }


        #region "Base BarCode"

        /// <summary>
        /// Pôvodný BarCod načítaný v scanery
        /// </summary>
        private string prp_BarCodeBase;

        /// <summary>
        /// Pôvodný BarCod načítaný v scanery
        /// </summary>
        public string BarCodeBase
        {
            get
            {
                return prp_BarCodeBase;
            }
        }

        #endregion


        /// <summary>
        /// BarCod načítaný v scanery
        /// </summary>
        internal string prp_BarCode;

        /// <summary>
        /// BarCod načítaný v scanery
        /// </summary>
        public string BarCode
        {
            get
            {
                return prp_BarCode;
            }
        }


        /// <summary>
        /// prp_BarCodeType
        /// </summary>
        internal BarcodeCommon.enm_BarCodeType prp_BarCodeType;

        /// <summary>
        /// Typ BarCodu
        /// </summary>
        public BarcodeCommon.enm_BarCodeType BarCodeType
        {
            get
            {
                return prp_BarCodeType;
            }
        }


        /// <summary>
        /// Rozpoznanie kódu pokladne pre čiarové kódy s váhou
        /// </summary>
        internal string prp_CashRegisterCode;

        /// <summary>
        /// Rozpoznanie kódu pokladne pre čiarové kódy s váhou
        /// </summary>
        public string CashRegisterCode
        {
            get
            {
                return prp_CashRegisterCode;
            }
        }


        /// <summary>
        /// Rozpoznaná váha v gramoch pre čiarové kódy s váhou
        /// </summary>
        internal decimal prp_WeightGram;

        /// <summary>
        /// Rozpoznaná váha v gramoch pre čiarové kódy s váhou
        /// Napr. 1234 = 1234g
        /// </summary>
        public decimal WeightGram
        {
            get
            {
                return prp_WeightGram;
            }
        }

        /// <summary>
        /// Váha kusu v základnej jednotke (kg,g,dg,dkg,tn)
        /// U tovaru s presnosťou 3 je vrátené číslo už zaokrúhlené
        /// Napr. z NK tovaru máme váhu 123,45 (g). 
        /// Pri GetWeight("kg") prepočítame na kg s presnosťou N - Napr. 0,1234 kg
        /// Pri GetWeight("g") dostaneme rovnakú hodnotu v gramoch
        /// </summary>
        ///<param name="u_Unit">Základná jednotka.
        /// Aktuálne platné: kg,g,dg,dkg,tn
        /// Default hodnota ak je Nothing je g</param>
        /// <param name="u_PrecisionOffset">Posun presnosti
        /// NK interná precesnosť je 1.
        /// Napr. pre 0,1234 kg zadaním 3 dostaneme presnosť 0,123</param>
        /// <returns>Váha v zadanej umiestnosti</returns>
        public decimal GetWeight(string u_Unit, int u_PrecisionOffset = 0)
        {
            // A weight of 0 means no weight was decoded. It is returned as 0 for every unit, and
            // none of the rounding below is applied.
            if (this.prp_WeightGram == 0)
                return 0;

            if (u_Unit == null) u_Unit = string.Empty;

            decimal decWeight = this.prp_WeightGram;

            // The offset rounds the gram value before any unit conversion, using Math.Round's
            // default half-to-even rule. Example: 123.45 g with offset 1 becomes 123.4 g.
            // Math.Round accepts only 0 to 28 decimals, so a negative offset throws
            // ArgumentOutOfRangeException.
            if (u_PrecisionOffset != 0)
                decWeight = Math.Round(decWeight, u_PrecisionOffset);

            // Units are matched case-insensitively. "dg" and "dkg" both divide by 10, and "t",
            // "tn" and "tona" divide by 1,000,000. Example for 1234 g: "kg" passes 1.234 to
            // Numerics.Round with 3 decimals, and "dkg" passes 123.4 with 4 decimals.
            switch (u_Unit.ToLower())
            {
                case "kg":
                case "kilo":
                    return Numerics.Round(decWeight / 1000, 3, Numerics.enm_RoundType.Aritmetic);
                case "dg":
                case "dkg":
                    return Numerics.Round(decWeight / 10, 4, Numerics.enm_RoundType.Aritmetic);
                case "t":
                case "tn":
                case "tona":
                    // Example: 1234 g / 1,000,000 = 0.001234 t, which is passed to Numerics.Round
                    // with 4 decimals.
                    return Numerics.Round(decWeight / 1000000, 4, Numerics.enm_RoundType.Aritmetic);
            }

            // Any other unit, including "g", null and empty, returns grams. With the default
            // offset 0 this rounds to whole grams, half to even: 122.5 g gives 122 and 123.5 g
            // gives 124.
            return Math.Round(decWeight, u_PrecisionOffset);
        }


        /// <summary>
        /// prp_ValueItemList
        /// </summary>
        internal List<BarcodeDecode.BarCodeScanner_ValueItem> prp_ValueItemList;

        /// <summary>
        /// Položky dekódované z barcodu, napr. GS1 formáty
        /// </summary>
        public List<BarcodeDecode.BarCodeScanner_ValueItem> ValueItemList
        {
            get
            {
                return prp_ValueItemList;
            }
        }


        /// <summary>
        /// prp_BarCodeObject
        /// </summary>
        internal object prp_BarCodeObject;

        /// <summary>
        /// Všeobecný objekt načítaný s barcodu (napr. JSON)
        /// </summary>
        public object BarCodeObject
        {
            get
            {
                return prp_BarCodeObject;
            }
        }

        #endregion


        /// <summary>
        /// Konštruktor
        /// </summary>
        /// <param name="u_Barcode">Načítaný čiarový kód</param>
        public Barcode(string u_Barcode)
        {
            // BarCode may later be replaced by the decoded GTIN in BarcodeDecode.DecodeOtherType.
            // BarCodeBase keeps the scanned text unchanged.
            this.prp_BarCode = u_Barcode;
            this.prp_BarCodeBase = u_Barcode;
        }


        #region "Functions"

        /// <summary>
        /// Vráti hodnotu dekódovaného barcodu na základe typu DataBar
        /// </summary>
        /// <param name="u_ValueItemType">Typ položky</param>
        /// <returns>Objekt s hodnotou</returns>
        public object GetValueByType(BarcodeCommon.enm_BarCodeScanner_ValueItemType u_ValueItemType)
        {
            try
            {
                // Null is returned when nothing was decoded, after Dispose, when no item has the
                // type, and on any exception. A null result therefore does not tell these cases
                // apart.
                if (this.ValueItemList == null)
                    return null;

                // Find returns the first match in list order. Several items can share a type, e.g.
                // AI 10 and AI 21 both map to SerialNumber, so only the first of them is reachable
                // here.
                BarcodeDecode.BarCodeScanner_ValueItem itm = this.ValueItemList.Find(delegate (BarcodeDecode.BarCodeScanner_ValueItem u_Item)
                {
                    if (u_Item.ItemType == u_ValueItemType)
                        return true;
                    else
                        return false;

                });

                if (itm == null)
                    return null;

                return itm.ValueObj;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion


        #region "Interface IDisposable"

        #region " IDisposable Support "

        // To detect redundant calls
        private bool disposedValue = false;

        /// <summary>
        /// Clears and drops the decoded item list. Afterwards ValueItemList is null and
        /// GetValueByType returns null, while the scalar properties keep their values. Repeated
        /// calls change nothing further.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                }

                if (this.prp_ValueItemList != null)
                {
                    this.prp_ValueItemList.Clear();
                    this.prp_ValueItemList = null;
                }
            }
            this.disposedValue = true;
        }

        /// <summary>
        /// Explicit implementation: Dispose is reachable only through an IDisposable reference,
        /// e.g. a using statement.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #endregion
    }

    public static class BarcodeCommon
    {
        /// <summary>
        /// ENM pre typy položkách z čiarového kódu
        /// </summary>
        public enum enm_BarCodeScanner_ValueItemType
        {
            /// <summary>
            /// Most values equal the GS1 application identifier that Gs1Parser maps to them (11,
            /// 15, 17, 21, 37, 241, 400, 402, 7003, 8007, 8008). WeightKg and PriceToPay stand for
            /// the whole 310n and 390n families, and GTIN is 1 for AI 01.
            /// </summary>
            None = 0,

            [System.ComponentModel.Description("Číslo")]
            GTIN = 1,

            [System.ComponentModel.Description("Hmotnosť v kg")]
            WeightKg = 310,

            [System.ComponentModel.Description("Dátum výroby")]
            DateProduction = 11,

            [System.ComponentModel.Description("Dátum splatnosti")]
            DateDue = 12,

            [System.ComponentModel.Description("Dátum a čas výroby")]
            DateTimeProduction = 8008,

            [System.ComponentModel.Description("Dátum minimálnej trvanlivosti")]
            DateBestBefore = 15,

            [System.ComponentModel.Description("Dátum exspirácie")]
            DateExpire = 17,

            [System.ComponentModel.Description("Dátum a čas exspirácie")]
            DateTimeExpire = 7003,

            [System.ComponentModel.Description("Sériové číslo")]
            SerialNumber = 21,

            [System.ComponentModel.Description("Identifikačné číslo u odberateľa")]
            CustomerPartNumber = 241,

            [System.ComponentModel.Description("Počet kusov v balení")]
            BatchCount = 37,

            [System.ComponentModel.Description("Číslo objednávky")]
            OrderNumber = 400,

            [System.ComponentModel.Description("Číslo zásielky")]
            ShipmentNumber = 402,

            [System.ComponentModel.Description("Suma k úhrade")]
            PriceToPay = 390,

            [System.ComponentModel.Description("IBAN číslo účtu")]
            IBAN = 8007,

        }

        /// <summary>
        /// ENM pre typ rozpoznanej barCode.
        /// </summary>
        public enum enm_BarCodeType
        {
            /// <summary>
            /// DecodeMainType and DecodeOtherType assign only Weight_BarCode and DataBar. A code
            /// that neither path recognizes keeps Default.
            /// </summary>
            Default = 0,
            Weight_BarCode = 5,
            QRCode = 6,
            QRCodeeKasa = 7,
            DataBar = 8,
            CouponReturnedPackage = 9,
        }

        /// <summary>
        /// Pomocná funkcia na rozpoznanie čiarového kódu s váhou
        /// Kontroluje sa:
        /// 1) Dĺžka musí mať 13 znakov
        /// 2) Všetky znaky sú číselné
        /// 3) Kontrola na zvolený začiatočný prefix kódu
        /// </summary>
        /// <param name="u_BarCode">EAN kód EAN13</param>
        /// <returns>Indikuje či čiarový kód je typ váhy</returns>
        public static bool IsWeightBarCode(string u_BarCode)
        {
            bool blnResult = false;

            if (u_BarCode == null)
                return false;

            if (u_BarCode == string.Empty)
                return false;


            bool blnNumeric;
            // The whole string must parse with double.TryParse. The parsed value itself is not
            // used.
            blnNumeric = double.TryParse(u_BarCode, out double dblValue);

            if (u_BarCode.Length == 13 == true && blnNumeric == true)
            {
                // Prefixes 20 to 29 mark a weight code. DecodeMainType reads it as 2 prefix
                // digits, 4 register-code digits, 1 skipped digit, 5 weight digits in grams and a
                // final check digit.
                switch (u_BarCode.Substring(0, 2))
                {
                    case "20":
                    case "21":
                    case "22":
                    case "23":
                    case "24":
                    case "25":
                    case "26":
                    case "27":
                    case "28":
                    case "29":
                        {
                            blnResult = true;
                            break;
                        }
                }
            }

            return blnResult;
        }
    }
}
