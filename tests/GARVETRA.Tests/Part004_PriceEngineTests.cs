/*
 * Unit tests for the price engine, the document price settings and the profit calculator, each
 * built in memory with fixed amounts so every expected figure can be traced by hand. A helper
 * builds an engine with two standard sell prices at 20 % VAT and a document price level of 2. The
 * engine tests then call SetOutputMode and read the computed Prices list and the default index.
 * Other tests check how a partner, a movement type and the configuration feed
 * DocumentPriceSettings, and how ItemProfitCalculating derives profit, margin and markup from
 * whichever prices are set.
 */
using Solletia.OBERON.ApplicationEnvironment;
using Solletia.OBERON.Shared.Common.Document;
using Solletia.OBERON.Shared.Stock;
using Xunit;
using static Solletia.OBERON.Shared.Common.Document.PriceEngine.BasePricesCollection;

namespace GARVETRA.Tests
{
    public class Part004_PriceEngineTests
    {
        /// <summary>
        /// Only the name is set, with no coefficient, so SetOutputMode leaves the per-piece amounts
        /// unchanged; compare the package of 6, which multiplies them.
        /// </summary>
        private static readonly DocumentItemUnitInfo CONST_Piece = new DocumentItemUnitInfo { Name = "ks" };

        /// <summary>
        /// The tests treat the first argument of SetDocumentSettings, 2, as the document price
        /// level, and the second as the document discount. Only the first base price gets the
        /// discount cap and only the second gets the chosen discount mode, so each limit can be
        /// varied on its own.
        /// </summary>
        private static PriceEngine z_PriceEngine(decimal u_Discount, decimal u_DiscountMax1 = 0, stc_BasePriceItem.enm_DiscountMode u_DiscountMode2 = stc_BasePriceItem.enm_DiscountMode.Default)
        {
            PriceEngine lc_PriceEngine = new PriceEngine();
            lc_PriceEngine.SetDocumentSettings(2, u_Discount, 0, false);
            // Each base price takes its amount without and with VAT (2.00 and 2.40 at 20 %), the
            // VAT rate, the unit, the type, the level number, the discount mode and the cap.
            lc_PriceEngine.BasePrices.Add("Predajná cena 1", 2.00m, 2.40m, 20, "ks", DocumentItem.enm_PriceType.SellStandard, 1, stc_BasePriceItem.enm_DiscountMode.Default, u_DiscountMax1);
            lc_PriceEngine.BasePrices.Add("Predajná cena 2", 1.75m, 2.10m, 20, "ks", DocumentItem.enm_PriceType.SellStandard, 2, u_DiscountMode2, 0);
            return lc_PriceEngine;
        }

        [Fact]
        public void PriceEngine_BasePrices_DefaultAndChosenIndex_RemoveSellExtended()
        {
            // With no document discount, no discounted entries are added, so Prices holds exactly
            // the three base prices.
            PriceEngine lc_PriceEngine = z_PriceEngine(0);
            // The contract price has level 0, which matches no document level; the test still
            // expects it to be the default because of its extended type.
            lc_PriceEngine.BasePrices.Add("Zmluvná cena", 1.50m, 1.80m, 20, "ks", DocumentItem.enm_PriceType.SellExtended, 0, stc_BasePriceItem.enm_DiscountMode.Default, 0);

            // With the VAT mode, the engine lists the amounts with VAT in the order the base
            // prices were added.
            Assert.True(lc_PriceEngine.SetOutputMode(DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT, 20, CONST_Piece).Result);

            Assert.Equal(new[] { 2.40m, 2.10m, 1.80m }, lc_PriceEngine.Prices.ConvertAll(u_Price => u_Price.Price));
            // an extended (contract) price goes before the price level of the document
            Assert.Equal(2, lc_PriceEngine.GetDefaultPriceIndex());
            // GetPriceIndex looks a price up by its amount: 2.10 is the second entry, so its index
            // is 1.
            Assert.Equal(1, lc_PriceEngine.GetPriceIndex(2.10m, 0));

            // Removing the contract price must shrink both BasePrices and the already computed
            // Prices, as the two counts below check.
            lc_PriceEngine.RemoveSellExtended();

            Assert.Equal(2, lc_PriceEngine.BasePrices.Count);
            Assert.Equal(2, lc_PriceEngine.Prices.Count);
            // then the price level 2 of the document
            Assert.Equal(1, lc_PriceEngine.GetDefaultPriceIndex());

            // Switching the mode recomputes the list from the base prices, which now gives the
            // amounts without VAT.
            Assert.True(lc_PriceEngine.SetOutputMode(DocumentItem.enm_Price_UserInput_VATMode.set_price_WithoutVAT, 20, CONST_Piece).Result);
            Assert.Equal(new[] { 2.00m, 1.75m }, lc_PriceEngine.Prices.ConvertAll(u_Price => u_Price.Price));
        }

        [Fact]
        public void PriceEngine_DocumentDiscount_MaximumDisabledPriceAndOtherUnit()
        {
            // 10 % for the document: price 1 allows at most 5 %, price 2 allows no discount
            PriceEngine lc_PriceEngine = z_PriceEngine(10, 5, stc_BasePriceItem.enm_DiscountMode.Disabled);
            // The discounted entries are appended after both standard prices.
            lc_PriceEngine.SetOutputMode(DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT, 20, CONST_Piece);

            // Only one discounted entry appears because price 2 is in Disabled mode, and price 1
            // is held to its 5 % cap instead of the document's 10 %.
            Assert.Equal(3, lc_PriceEngine.Prices.Count);
            PriceEngine.stc_PriceItem lc_Discounted = lc_PriceEngine.Prices[2];
            Assert.Equal(DocumentItem.enm_PriceType.SellDiscount, lc_Discounted.PriceType);
            Assert.Equal(5m, lc_Discounted.Discount);
            // 2.40 - 5 % = 2.28
            Assert.Equal(2.28m, lc_Discounted.Price);
            // a discounted price goes before the standard price of the document level
            Assert.Equal(2, lc_PriceEngine.GetDefaultPriceIndex());

            // without limits both prices get the 10 %: 2.16 and 1.89, the level 2 one is the default
            lc_PriceEngine = z_PriceEngine(10);
            lc_PriceEngine.SetOutputMode(DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT, 20, CONST_Piece);
            Assert.Equal(new[] { 2.40m, 2.10m, 2.16m, 1.89m }, lc_PriceEngine.Prices.ConvertAll(u_Price => u_Price.Price));
            // Index 3 is the discounted level-2 entry, so the document level picks its own
            // discounted price over the standard one.
            Assert.Equal(3, lc_PriceEngine.GetDefaultPriceIndex());

            // a document at 10 % VAT: 2.00 without VAT is 2.20, less 10 % = 1.98
            lc_PriceEngine = z_PriceEngine(10);
            // The rate passed here overrides the 20 % stored with each base price; index 2 is the
            // discounted price 1.
            lc_PriceEngine.SetOutputMode(DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT, 10, CONST_Piece);
            Assert.Equal(1.98m, lc_PriceEngine.Prices[2].Price);

            // a package of 6 pieces
            lc_PriceEngine = z_PriceEngine(0);
            // The coefficient scales every price: 2.40 x 6 = 14.40 and 2.10 x 6 = 12.60. With no
            // discount, no further entries appear.
            lc_PriceEngine.SetOutputMode(DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT, 20, new DocumentItemUnitInfo { Name = "bal", Coeficient = 6 });
            Assert.Equal(new[] { 14.40m, 12.60m }, lc_PriceEngine.Prices.ConvertAll(u_Price => u_Price.Price));
        }

        [Fact]
        public void DocumentPriceSettings_FromBusinessPartnerAndMovementType()
        {
            AppConfiguration lc_AppConfiguration = new AppConfiguration();
            lc_AppConfiguration.Common.VAT_Type = AppConfiguration_Common.enm_VAT_Type.Monthly;
            DocumentBusinessPartner lc_Partner = new DocumentBusinessPartner { LS_Pricing_PriceLevel = 2, LS_Pricing_Discount_Percent = 5 };
            MovementDocument_Type lc_MovementType = new MovementDocument_Type { Markup_Percentage = 15 };

            DocumentPriceSettings lc_Settings = new DocumentPriceSettings();
            // SetPriceSettings takes the level and discount from the partner and the markup from
            // the movement type. It takes the VAT handling from the configuration and the movement
            // type.
            lc_Settings.SetPriceSettings(lc_AppConfiguration, lc_Partner, lc_MovementType);

            // Level 2 is kept both as the type SellPrice_2 and as the plain number.
            Assert.Equal(DocumentItem.enm_PriceLevelType.SellPrice_2, lc_Settings.PriceLevel_Type);
            Assert.Equal(2, lc_Settings.PriceLevel);
            Assert.Equal(5m, lc_Settings.Discount);
            Assert.Equal(15m, lc_Settings.Markup);
            Assert.False(lc_Settings.ItemWithoutVAT);

            // the partner's level 0 is the highest price, level 1 for the document
            lc_Partner.LS_Pricing_PriceLevel = 0;
            lc_MovementType.DocumentItemsWithoutVAT = true;
            // The same settings object is reused, and each call overwrites the earlier values, as
            // the changed level and VAT flag show.
            lc_Settings.SetPriceSettings(lc_AppConfiguration, lc_Partner, lc_MovementType);
            Assert.Equal(DocumentItem.enm_PriceLevelType.SellPrice_Max, lc_Settings.PriceLevel_Type);
            Assert.Equal(1, lc_Settings.PriceLevel);
            Assert.True(lc_Settings.ItemWithoutVAT);

            // a company that is no VAT payer has items without VAT on every document
            lc_AppConfiguration.Common.VAT_Type = AppConfiguration_Common.enm_VAT_Type.VAT_None;
            // A null movement type is accepted, and the markup then comes out as 0 although the
            // earlier call set it to 15.
            lc_Settings.SetPriceSettings(lc_AppConfiguration, lc_Partner, null);
            Assert.True(lc_Settings.ItemWithoutVAT);
            Assert.Equal(0m, lc_Settings.Markup);
        }

        [Fact]
        public void ItemProfitCalculating_ProfitMarginMarkup_BothDirections()
        {
            // Supply 80 and sale 100 without VAT give a profit of 20, a margin of 20 / 100 = 20 %
            // and a markup of 20 / 80 = 25 %. At 20 % VAT the prices with VAT are 120 and 96.
            ItemProfitCalculating lc_Calc = new ItemProfitCalculating { VAT_Rate = 20, Price_Supply_WithoutVAT = 80m, Price_WithoutVAT = 100m };

            Assert.Equal(20m, lc_Calc.Profit);
            Assert.Equal(20m, lc_Calc.Margin_Percento);
            Assert.Equal(25m, lc_Calc.Markup_Percento);
            Assert.Equal(120m, lc_Calc.Price_WithVAT);
            Assert.Equal(96m, lc_Calc.Price_Supply_WithVAT);

            // markup 50 %: 80 + 40 = 120 without VAT, 144 with VAT
            lc_Calc.Markup_Percento = 50;
            // Setting the markup rewrites the sale price from the supply price, which stays at 80.
            Assert.Equal(120m, lc_Calc.Price_WithoutVAT);
            Assert.Equal(144m, lc_Calc.Price_WithVAT);

            // margin 25 %: 80 / 0.75 = 106.6667 without VAT, 128.00 with VAT, that is a markup of 33.33 %
            lc_Calc.Margin_Percento = 25;
            // The price without VAT keeps four decimals, while the price with VAT and the markup
            // come out at two: 106.6667 x 1.2 = 128.00 and 26.6667 / 80 = 33.33 %.
            Assert.Equal(106.6667m, lc_Calc.Price_WithoutVAT);
            Assert.Equal(128m, lc_Calc.Price_WithVAT);
            Assert.Equal(33.33m, lc_Calc.Markup_Percento);

            // from prices with VAT
            ItemProfitCalculating lc_WithVAT = new ItemProfitCalculating { VAT_Rate = 20, Price_Supply_WithVAT = 96m, Price_WithVAT = 120m };
            // The prices without VAT are derived back from those with VAT: 96 / 1.2 = 80 and 120 /
            // 1.2 = 100.
            Assert.Equal(80m, lc_WithVAT.Price_Supply_WithoutVAT);
            Assert.Equal(25m, lc_WithVAT.Markup_Percento);

            // no purchase price: all of it is profit
            ItemProfitCalculating lc_NoSupply = new ItemProfitCalculating { Price_WithoutVAT = 10m };
            // With a supply price of 0, the markup has no base to divide by, and the calculator
            // reports 100 % for both figures.
            Assert.Equal(100m, lc_NoSupply.Margin_Percento);
            Assert.Equal(100m, lc_NoSupply.Markup_Percento);
        }
    }
}
