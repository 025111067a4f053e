/*
 * Tests how document lines and document totals are priced, from per-item VAT and discount
 * arithmetic to currency conversion. Each item is built from the same configuration, with EUR as
 * the default currency and VAT rates of 20 and 10 %, and is then priced through PriceSET.
 * DocumentPriceValues.Set_Items then sums a list of such items into per-rate bases, VAT, totals
 * and discount. The last two tests cover foreign-currency prices and the Features conversion
 * helpers on their own.
 */
using System.Collections.Generic;
using Solletia.Basic.Exceptions;
using Solletia.OBERON.ApplicationEnvironment;
using Solletia.OBERON.Shared.Common.Currency;
using Solletia.OBERON.Shared.Common.Document;
using Xunit;

namespace GARVETRA.Tests
{
    public class Part004_DocumentPricingTests
    {
        /// <summary>
        /// Only rates 20 and 10 are configured here, so an item at any other rate is refused when
        /// totals are built, as the fourth test checks with rate 5.
        /// </summary>
        private static AppConfiguration z_AppConfiguration()
        {
            AppConfiguration lc_AppConfiguration = new AppConfiguration();
            lc_AppConfiguration.Common.CurrencyCode = "EUR";
            lc_AppConfiguration.Common.VATRateUpper = 20;
            lc_AppConfiguration.Common.VATRateLower = 10;
            return lc_AppConfiguration;
        }

        /// <summary>
        /// VAT_Rate and the unit "ks" are set in the initializer before Amount_Unit is assigned, so
        /// the amount is set on an item that already has its rate and unit.
        /// </summary>
        private static DocumentItem z_Item(AppConfiguration u_AppConfiguration, byte u_VAT_Rate, decimal u_Amount)
        {
            DocumentItem lc_Item = new DocumentItem(u_AppConfiguration) { Unit = "ks", VAT_Rate = u_VAT_Rate };
            lc_Item.Amount_Unit = u_Amount;
            return lc_Item;
        }

        [Fact]
        public void DocumentItem_PriceWithVat_GivesPriceWithoutVatAndLineAmounts()
        {
            DocumentItem lc_Item = z_Item(z_AppConfiguration(), 20, 3);

            lc_Item.PriceSET(2.40m, "ks", DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT);

            // 3 x 2.40 = 7.20 with VAT; 7.20 / 1.20 = 6.00 without VAT, 2.00 a piece
            Assert.Equal(7.20m, lc_Item.Price_WithVAT);
            Assert.Equal(6.00m, lc_Item.Price_WithoutVAT);
            // Asking for the price without VAT per "ks" splits the 6.00 line total over 3 pieces,
            // giving 2.00.
            Assert.Equal(2.00m, lc_Item.PriceGET("ks", null, DocumentItem.enm_Price_UserInput_VATMode.set_price_WithoutVAT));
            Assert.Equal(7.20m, lc_Item.Price_WithVAT_WithoutDiscount);

            // a total with no amount has no unit price: the item says so instead of keeping the old prices without VAT
            DocumentItem lc_NoAmount = z_Item(z_AppConfiguration(), 20, 0);
            // Assert.Throws returns the exception, so its exact Message is compared; with amount 0
            // the 7.20 total cannot be spread over units.
            Assert.Equal("DocumentItem - PricesCalculating: Nie je zadané množstvo.", Assert.Throws<ZalvonoException>(() => lc_NoAmount.Price_WithVAT = 7.20m).Message);
        }

        [Fact]
        public void DocumentItem_Discount_StaysOnAmountChange_AndUnknownUnitIsRefused()
        {
            DocumentItem lc_Item = z_Item(z_AppConfiguration(), 20, 3);
            lc_Item.PriceSET(2.40m, "ks", DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT);

            // 10 % of 7.20 = 0.72 -> 6.48 (2.16 a piece), without VAT 6.48 / 1.20 = 5.40
            lc_Item.Discount = 10;
            Assert.Equal(6.48m, lc_Item.Price_WithVAT);
            Assert.Equal(2.16m, lc_Item.Price_WithVAT_Unit);
            Assert.Equal(5.40m, lc_Item.Price_WithoutVAT);
            // The price before discount keeps 7.20, which is the base the 10 % is taken from.
            Assert.Equal(7.20m, lc_Item.Price_WithVAT_WithoutDiscount);

            // 4 pieces: 9.60 before discount, 0.96 off -> 8.64
            lc_Item.Amount_Unit = 4;
            Assert.Equal(9.60m, lc_Item.Price_WithVAT_WithoutDiscount);
            Assert.Equal(8.64m, lc_Item.Price_WithVAT);
            // The discount is kept as a percentage, so it is reapplied to the new 9.60 and is not
            // kept as a fixed 0.72.
            Assert.Equal(10m, lc_Item.Discount);

            // a package of 3 whole pieces: 4 pieces become 6, 14.40 before discount
            lc_Item.UnitOtherSET(new DocumentItemUnitInfo { Name = "bal", Coeficient = 3, OnlyIntegerAmount = true }, true);
            Assert.Equal(6m, lc_Item.Amount_Unit);
            Assert.Equal(14.40m, lc_Item.Price_WithVAT_WithoutDiscount);

            // "kg" is neither "ks" nor the "bal" unit just added, so PriceSET throws instead of
            // pricing.
            Assert.Throws<ZalvonoException>(() => lc_Item.PriceSET(1m, "kg", DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT));
        }

        [Fact]
        public void DocumentPriceValues_TwoVatRates_RecapAndRoundingCorrection()
        {
            AppConfiguration lc_AppConfiguration = z_AppConfiguration();

            // 2 x 12.00 at 20 %: base 20.00, VAT 4.00
            DocumentItem lc_Upper = z_Item(lc_AppConfiguration, 20, 2);
            lc_Upper.PriceSET(12.00m, "ks", DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT);

            // two lines of 0.835 without VAT at 10 %: VAT 0.0835 -> 0.08, 0.915 -> 0.92 with VAT
            DocumentItem lc_Lower1 = z_Item(lc_AppConfiguration, 10, 1);
            lc_Lower1.PriceSET(0.835m, "ks", DocumentItem.enm_Price_UserInput_VATMode.set_price_WithoutVAT);
            DocumentItem lc_Lower2 = z_Item(lc_AppConfiguration, 10, 1);
            lc_Lower2.PriceSET(0.835m, "ks", DocumentItem.enm_Price_UserInput_VATMode.set_price_WithoutVAT);
            // 0.835 × 1.10 = 0.9185, which rounds to 0.92.
            Assert.Equal(0.92m, lc_Lower1.Price_WithVAT);

            DocumentPriceValues lc_Values = new DocumentPriceValues(lc_AppConfiguration);
            // Set_Items reports its outcome through the returned ZalvonoException object rather
            // than by throwing; Result true with IsWarning false means totals were built with no
            // warning.
            ZalvonoException lc_Result = lc_Values.Set_Items(new List<DocumentItem> { lc_Upper, lc_Lower1, lc_Lower2 });

            Assert.True(lc_Result.Result);
            Assert.False(lc_Result.IsWarning);
            Assert.Equal(4.00m, lc_Values.Price_VAT_Upper);
            // The lower base is the two entered bases, 0.835 + 0.835 = 1.67.
            Assert.Equal(1.67m, lc_Values.Price_VAT_Base_Lower);
            // VAT of 0.92 at 10 % = 0.0836 -> 0.08, twice
            Assert.Equal(0.16m, lc_Values.Price_VAT_Lower);
            // recap 20.00 + 4.00 + 1.67 + 0.16 = 25.83, the lines make 25.84: the cent goes to the upper base
            Assert.Equal(20.01m, lc_Values.Price_VAT_Base_Upper);
            // The total follows the lines, 24.00 + 0.92 + 0.92 = 25.84, not the recap sum.
            Assert.Equal(25.84m, lc_Values.Price_Total);
            Assert.Equal(25.84m, lc_Values.Price_ToPay);
        }

        [Fact]
        public void DocumentPriceValues_DiscountSum_AndUnknownVatRateIsRefused()
        {
            AppConfiguration lc_AppConfiguration = z_AppConfiguration();

            DocumentItem lc_Item = z_Item(lc_AppConfiguration, 20, 2);
            lc_Item.PriceSET(12.00m, "ks", DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT);
            lc_Item.Discount = 10;

            DocumentPriceValues lc_Values = new DocumentPriceValues(lc_AppConfiguration);
            Assert.True(lc_Values.Set_Items(new List<DocumentItem> { lc_Item }).Result);

            // 24.00 - 10 % = 21.60: base 18.00, VAT 3.60, discount 2.40 = 10 % of the price before discount
            Assert.Equal(21.60m, lc_Values.Price_Total);
            Assert.Equal(18.00m, lc_Values.Price_VAT_Base_Upper);
            Assert.Equal(3.60m, lc_Values.Price_VAT_Upper);
            // 24.00 before discount less 21.60 after gives 2.40, and 2.40 / 24.00 gives the 10 %
            // below.
            Assert.Equal(2.40m, lc_Values.Discount_Value);
            Assert.Equal(10m, lc_Values.Discount_Percento);

            // Rate 5 is not one of the configured 20 or 10.
            DocumentItem lc_Unknown = z_Item(lc_AppConfiguration, 5, 1);
            lc_Unknown.PriceSET(1.05m, "ks", DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT);

            ZalvonoException lc_Result = lc_Values.Set_Items(new List<DocumentItem> { lc_Item, lc_Unknown });
            // The refusal comes back as Result false on the returned object, and its message ends
            // with the offending rate.
            Assert.False(lc_Result.Result);
            Assert.EndsWith("neznáma sadzba DPH: 5", lc_Result.Message);
        }

        [Fact]
        public void DocumentItem_ForeignCurrency_PricesFollowTheRate()
        {
            DocumentItem lc_Item = z_Item(z_AppConfiguration(), 20, 3);
            // Currency and rate are set before PriceSET, so the foreign prices checked below come
            // from the pricing call.
            lc_Item.FC_CurrencyCode = "CZK";
            lc_Item.FC_ExchangeRate = 25.5m;

            lc_Item.PriceSET(2.40m, "ks", DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT);

            // 7.20 EUR x 25.50 = 183.60 CZK, 2.40 x 25.50 = 61.20 a piece, and back
            Assert.True(lc_Item.IsForeignCurrency);
            Assert.Equal(183.60m, lc_Item.FC_Price_WithVAT);
            Assert.Equal(61.20m, lc_Item.FC_Price_WithVAT_Unit);
            // 183.60 / 25.50 = 7.20, so this holds with FC_ExchangeAmount at 1 on an item where it
            // was not set.
            Assert.Equal(7.20m, Features.ConvertToDefaultCurrency(lc_Item.FC_Price_WithVAT, lc_Item.FC_ExchangeRate, lc_Item.FC_ExchangeAmount));

            // a price given in the foreign currency, on an item with no other unit: 3 x 51.00 CZK = 153.00 CZK = 6.00 EUR
            lc_Item.PriceSET(51m, "ks", "CZK", DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT);
            Assert.Equal(153.00m, lc_Item.FC_Price_WithVAT);
            Assert.Equal(6.00m, lc_Item.Price_WithVAT);
        }

        [Fact]
        public void CurrencyFeatures_RatePerAmount_RoundingAndMissingRate()
        {
            // a rate given per 100 units: 10 x 390.50 / 100 = 39.05, and back
            Assert.Equal(39.05m, Features.ConvertToForeignCurrency(10m, 390.5m, 100));
            // Going back multiplies by the per-amount and divides by the rate: 39.05 × 100 / 390.5
            // = 10.00.
            Assert.Equal(10.00m, Features.ConvertToDefaultCurrency(39.05m, 390.5m, 100));
            // 2 / 3 = 0.6667 -> 0.67
            Assert.Equal(0.67m, Features.ConvertToDefaultCurrency(2m, 3m, 1));
            // The fourth argument sets the decimals kept; without it the result has two, as 0.67
            // above shows.
            Assert.Equal(0.6667m, Features.ConvertToDefaultCurrency(2m, 3m, 1, 4));

            // A zero rate or a zero per-amount yields 0 instead of throwing.
            Assert.Equal(0m, Features.ConvertToForeignCurrency(10m, 0m, 1));
            Assert.Equal(0m, Features.ConvertToDefaultCurrency(10m, 25.5m, 0));
        }
    }
}
