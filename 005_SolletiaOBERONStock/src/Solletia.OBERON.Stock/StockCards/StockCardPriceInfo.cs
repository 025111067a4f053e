/*
 * Holds a stock card's pricing settings: calculation and rounding modes, discount rules, and sale
 * and supply VAT rates. It also stores four price levels, each with and without VAT, a
 * VAT-inclusive recommended price, supply and last-purchase prices, and promotional price fields.
 * StockCard reads it in Price_Get, GetPriceWithVAT and ConvertTo_DocumentItem.
 * PriceRoundingDecimalPlaces turns the rounding mode into a number of decimal places.
 */
using System;

// Ta:1568 20170621 Úprava nastavenia cien pri predvoľby
// Ta:2267 20180315 Zmena písavany priznakov

namespace Solletia.OBERON.Stock.StockCards
{
    public class StockCardPriceInfo
    {
        /// <summary>
        /// Each mode is identified by its byte value, not by declaration order: Fixed_Price is 2
        /// although it is listed first.
        /// </summary>
        public enum enm_PriceCalculationType : byte
        {
            [System.ComponentModel.Description("Pevná predajná cena")]
            Fixed_Price = 2,
            [System.ComponentModel.Description("Navýšenie (suma)")]
            Markup_Value = 0,
            [System.ComponentModel.Description("Navýšenie v percentách")]
            Markup_Percentage = 1,
            [System.ComponentModel.Description("Zľava z doporučenej predajnej ceny")]
            RecomendedPrice = 3
        }

        public enum enm_PricesReevaluation : byte
        {
            Price_Percentage_Up = 1,
            Price_Percentage_Down = 2,
            Price_Percentage_Set = 3
        }

        /// <summary>
        /// Decimal_0 to Decimal_4 have values equal to their number of decimal places, and
        /// PriceRoundingDecimalPlaces relies on this. The cent modes use 8 and 9 so they cannot be
        /// read that way.
        /// </summary>
        public enum enm_PricesRounding : byte
        {
            [System.ComponentModel.Description("12,7777 => 13,0000")]
            Decimal_0 = 0,
            [System.ComponentModel.Description("12,7777 => 12,8000")]
            Decimal_1 = 1,
            [System.ComponentModel.Description("12,7777 => 12,7800")]
            Decimal_2 = 2,
            [System.ComponentModel.Description("12,7777 => 12,7780")]
            Decimal_3 = 3,
            [System.ComponentModel.Description("12,7777 => 12,7777")]
            Decimal_4 = 4,
            [System.ComponentModel.Description("5 centov (0.05 €)")]
            Cents_5 = 8,
            [System.ComponentModel.Description("5 centov nahor")]
            Cents_5_Up = 9
        }

        public enum enm_DiscountApplyMode : sbyte
        {
            NotSet = 0,
            [System.ComponentModel.Description("Umožniť zadať")]
            Allow = 1,
            [System.ComponentModel.Description("Pýtať sa")]
            Ask = 2,
            [System.ComponentModel.Description("Neumožniť")]
            Disallow = 3
        }

        public enm_PriceCalculationType PriceCalculationType { get; set; }
        public enm_PricesRounding PriceRounding { get; set; }
        public enm_DiscountApplyMode DiscountApplyMode { get; set; }
        public decimal PriceDiscountMaxPercento { get; set; }
        /// <summary>
        /// Besides filling document items, Price_Get uses this rate to derive the net recommended
        /// price.
        /// </summary>
        public byte VATRate { get; set; }
        /// <summary>
        /// ConvertTo_DocumentItem uses this rate instead of VATRate for SupplyingBack movements
        /// when it is nonzero.
        /// </summary>
        public byte VATRateonSuply { get; set; }

        public decimal Price1WithoutVAT { get; set; }
        public decimal Price1WithVAT { get; set; }
        public decimal Price2WithoutVAT { get; set; }
        public decimal Price2WithVAT { get; set; }
        public decimal Price3WithoutVAT { get; set; }
        public decimal Price3WithVAT { get; set; }
        public decimal Price4WithoutVAT { get; set; }
        public decimal Price4WithVAT { get; set; }

        public decimal PriceWithVATRecommended { get; set; }

        public decimal PriceSupply { get; set; }

        public decimal PriceLastPurchase { get; set; }

        public string PriceInActionName { get; set; }
        public decimal PriceInActionWithoutVAT { get; set; }
        public decimal PriceInActionWithVAT { get; set; }
        public decimal PriceInActionDiscount { get; set; }
        public decimal PriceInActionPriceWithoutVATWithoutDiscount { get; set; }
        public decimal PriceInActionPriceWithVATWithoutDiscount { get; set; }
        public bool PricesIgnoreExtendedSalePricing { get; set; }

        /// <summary>
        /// Converts the rounding mode's value directly, so Decimal_3 gives 3. Both 5-cent modes
        /// give 2, because their steps are expressed in two decimal places. A value above 127
        /// overflows sbyte, and the catch then returns 2.
        /// </summary>
        public sbyte PriceRoundingDecimalPlaces
        {
            get
            {
                try
                {
                    if (PriceRounding == enm_PricesRounding.Cents_5 || PriceRounding == enm_PricesRounding.Cents_5_Up) return 2;
                    return Convert.ToSByte(PriceRounding);
                }
                catch (System.Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    return Convert.ToSByte(enm_PricesRounding.Decimal_2);
                }
            }
        }
    }
}
