/*
 * Tests for how a stock card turns its stored prices into document price lists and document items.
 * Part005_Data builds the shared fixtures: a configuration with 20 % and 10 % VAT rates and a flag
 * for seeing supply prices, and a card with two sell prices, a supply price and a last purchase
 * price. It also builds a container with one unit, a sale movement type and a receipt movement
 * type, plus a document item made from the card. The tests call Prices_DocumentOutcomingGet or
 * Prices_DocumentIncomingGet and check the list and its default index, in some cases after feeding
 * it into a PriceEngine through ToPriceEngine. They also check Price_Get, the card's other units
 * and ConvertTo_DocumentItem.
 */
using System.Collections.Generic;
using Solletia.OBERON.ApplicationEnvironment;
using Solletia.OBERON.Shared;
using Solletia.OBERON.Shared.Common.Document;
using Solletia.OBERON.Shared.Common.Units;
using Solletia.OBERON.Shared.Stock;
using Solletia.OBERON.Stock.StockCards;
using Xunit;

namespace GARVETRA.Tests
{
    /// <summary> Data for the tests of part 005: the configuration, a stock card and the OBERON objects the caller hands in. </summary>
    internal static class Part005_Data
    {
        /// <summary>
        /// The privilege flag decides whether the supply and last purchase prices appear in
        /// outgoing price lists, as the test with hidden prices shows.
        /// </summary>
        public static AppConfiguration NewAppConfiguration(bool u_SupplyPricesVisible = true)
        {
            AppConfiguration lc_AppConfiguration = new AppConfiguration();
            lc_AppConfiguration.Common.CurrencyCode = "EUR";
            lc_AppConfiguration.Common.VATRateUpper = 20;
            lc_AppConfiguration.Common.VATRateLower = 10;
            lc_AppConfiguration.UserInfo.Privileges.Stock.StockCard_PricesSupply_Visible = u_SupplyPricesVisible;
            return lc_AppConfiguration;
        }

        /// <summary> Espresso: 10 pieces in stock, prices 1 and 2 with 20 % VAT, supply 1.20, last purchase 1.30. </summary>
        public static StockCard NewStockCard(AppConfiguration u_AppConfiguration)
        {
            // The card receives the configuration in its constructor, which is how the privilege
            // flag reaches its price methods.
            StockCard lc_StockCard = new StockCard(u_AppConfiguration)
            {
                IDNum = 42,
                CardNumber = "101",
                Name = "Espresso",
                CashRegisterCode = "11",
                Unit = "ks",
                Amount = 10,
                BarCodes = new[] { "8588000000011" }
            };
            lc_StockCard.StockCardPriceInfo.VATRate = 20;
            lc_StockCard.StockCardPriceInfo.PriceRounding = StockCardPriceInfo.enm_PricesRounding.Decimal_2;
            lc_StockCard.StockCardPriceInfo.Price1WithoutVAT = 2.00m;
            lc_StockCard.StockCardPriceInfo.Price1WithVAT = 2.40m;
            lc_StockCard.StockCardPriceInfo.Price2WithoutVAT = 1.75m;
            lc_StockCard.StockCardPriceInfo.Price2WithVAT = 2.10m;
            // Supply 1.20 and last purchase 1.30 are stored without VAT only; the tests expect
            // them at 20 % VAT as 1.44 and 1.56.
            lc_StockCard.StockCardPriceInfo.PriceSupply = 1.20m;
            lc_StockCard.StockCardPriceInfo.PriceLastPurchase = 1.30m;
            return lc_StockCard;
        }

        /// <summary>
        /// One unit and two movement types, one outgoing and one incoming, are enough for the note
        /// documents the other tests build on this container.
        /// </summary>
        public static ObjectsOBERON NewObjectsOBERON(AppConfiguration u_AppConfiguration)
        {
            return new ObjectsOBERON(u_AppConfiguration)
            {
                Unit_List = new List<Unit> { new Unit { Name = "ks" } },
                MovementDocument_Type_List = new List<MovementDocument_Type>
                {
                    new MovementDocument_Type { Name = "Predaj", MovementType = MovementDocument_Type.enm_MovementTypes.Outcoming },
                    new MovementDocument_Type { Name = "Príjem", MovementType = MovementDocument_Type.enm_MovementTypes.Incoming }
                }
            };
        }

        /// <summary> A document item of the card as the documents take it: one piece, then the price and the amount. </summary>
        public static DocumentItem NewDocumentItem(StockCard u_StockCard, decimal u_Price, decimal u_Amount, DocumentItem.enm_Price_UserInput_VATMode u_VATMode = DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT)
        {
            // The item starts as null and is filled through the ref argument; the Result of the
            // returned value reports success.
            DocumentItem lc_Item = null;
            Assert.True(u_StockCard.ConvertTo_DocumentItem(UnitInfo.enm_UnitMovementType.Outcoming, ref lc_Item).Result);
            lc_Item._AutoCalculate = true;
            // The price is set before the amount, each with the card's own unit; the VAT mode says
            // whether u_Price includes VAT.
            lc_Item.PriceSET(u_Price, u_StockCard.Unit, u_VATMode);
            lc_Item.Amount_SET(u_Amount, u_StockCard.Unit);
            return lc_Item;
        }
    }

    public class Part005_StockCardTests
    {
        /// <summary>
        /// Collects the per-unit amount with VAT of each entry, in list order, so that a whole list
        /// can be compared in one assertion.
        /// </summary>
        private static decimal[] z_WithVAT(DocumentBasePrice u_Prices)
        {
            return u_Prices.Prices.ConvertAll(u_Price => u_Price.Price_WithVAT_Unit).ToArray();
        }

        [Fact]
        public void StockCard_OutcomingAndIncomingDocumentPrices()
        {
            AppConfiguration lc_AppConfiguration = Part005_Data.NewAppConfiguration();
            StockCard lc_StockCard = Part005_Data.NewStockCard(lc_AppConfiguration);

            // The arguments are the VAT rate 20, the level SellPrice_2 and a last argument of 0,
            // which the Markup_Percentage case passes as 25.
            DocumentBasePrice lc_Out = lc_StockCard.Prices_DocumentOutcomingGet(20, DocumentItem.enm_PriceLevelType.SellPrice_2, 0);

            // supply 1.20 (+20 % = 1.44), prices 1 and 2, last purchase 1.30 (1.56); price 2 is the default
            Assert.Equal(new[] { 1.44m, 2.40m, 2.10m, 1.56m }, z_WithVAT(lc_Out));
            // The supply price comes first and the last purchase price last, with the sell prices
            // between them in level order.
            Assert.Equal(new[] { DocumentItem.enm_PriceType.Supply, DocumentItem.enm_PriceType.SellStandard, DocumentItem.enm_PriceType.SellStandard, DocumentItem.enm_PriceType.LastPurchase }, lc_Out.Prices.ConvertAll(u_Price => u_Price.PriceType).ToArray());
            // Index 2 is the level-2 sell price, because the supply price occupies index 0 and
            // price 1 index 1.
            Assert.Equal(2, lc_Out.DefaultPrice_Index);
            Assert.Equal(1.75m, lc_Out.Prices[2].Price_WithoutVAT_Unit);

            // a sale leaves the purchase prices out of the price engine, a receipt keeps them and takes the last purchase
            PriceEngine lc_PriceEngine = new PriceEngine();
            lc_Out.ToPriceEngine(ref lc_PriceEngine, true, MovementDocument_Type.enm_MovementTypes.Outcoming);
            Assert.Equal(2, lc_PriceEngine.BasePrices.Count);

            DocumentBasePrice lc_In = lc_StockCard.Prices_DocumentIncomingGet(20);
            Assert.Equal(0, lc_In.DefaultPrice_Index);
            lc_In.ToPriceEngine(ref lc_PriceEngine, true, MovementDocument_Type.enm_MovementTypes.Incoming);
            lc_PriceEngine.SetOutputMode(DocumentItem.enm_Price_UserInput_VATMode.set_price_WithoutVAT, 20, new DocumentItemUnitInfo { Name = "ks" });
            Assert.Equal(4, lc_PriceEngine.Prices.Count);
            // GetDefaultPriceIndex(true) is the call the receipt uses, and it lands on the last
            // purchase price of 1.30 without VAT.
            Assert.Equal(1.30m, lc_PriceEngine.Prices[lc_PriceEngine.GetDefaultPriceIndex(true)].Price);
        }

        [Fact]
        public void StockCard_DocumentPrices_LevelFallbackMarkupPurchaseVatAndPrivilege()
        {
            AppConfiguration lc_AppConfiguration = Part005_Data.NewAppConfiguration();
            StockCard lc_StockCard = Part005_Data.NewStockCard(lc_AppConfiguration);

            // the highest price, and a level without a price falls back to it
            Assert.Equal(1, lc_StockCard.Prices_DocumentOutcomingGet(20, DocumentItem.enm_PriceLevelType.SellPrice_Max, 0).DefaultPrice_Index);
            // The card stores no third sell price, so SellPrice_3 falls back, like SellPrice_Max,
            // to price 1 at index 1.
            Assert.Equal(1, lc_StockCard.Prices_DocumentOutcomingGet(20, DocumentItem.enm_PriceLevelType.SellPrice_3, 0).DefaultPrice_Index);

            // markup 25 % on the last purchase price: 1.30 + 0.325 = 1.625, with VAT 1.95; it is the default
            DocumentBasePrice lc_Markup = lc_StockCard.Prices_DocumentOutcomingGet(20, DocumentItem.enm_PriceLevelType.Markup_Percentage, 25);
            Assert.Equal("Navýšenie 25 %", lc_Markup.Prices[1].Name);
            Assert.Equal(DocumentItem.enm_PriceType.SellMarkup, lc_Markup.Prices[1].PriceType);
            Assert.Equal(1.625m, lc_Markup.Prices[1].Price_WithoutVAT_Unit);
            Assert.Equal(1.95m, lc_Markup.Prices[1].Price_WithVAT_Unit);
            Assert.Equal(1, lc_Markup.DefaultPrice_Index);

            // purchase prices only, the last purchase is the default
            DocumentBasePrice lc_Purchase = lc_StockCard.Prices_DocumentOutcomingGet(20, DocumentItem.enm_PriceLevelType.Purchase_Price, 0);
            Assert.Equal(new[] { 1.44m, 1.56m }, z_WithVAT(lc_Purchase));
            Assert.Equal(1, lc_Purchase.DefaultPrice_Index);

            // a document VAT rate other than the card's: 2.00 + 10 % = 2.20
            Assert.Equal(2.20m, lc_StockCard.Prices_DocumentOutcomingGet(10, DocumentItem.enm_PriceLevelType.SellPrice_1, 0).Prices[1].Price_WithVAT_Unit);

            // a user who may not see purchase prices
            StockCard lc_Hidden = Part005_Data.NewStockCard(Part005_Data.NewAppConfiguration(false));
            // Without the privilege, the supply and last purchase entries are dropped, so price 2
            // moves from index 2 to index 1.
            DocumentBasePrice lc_Sell = lc_Hidden.Prices_DocumentOutcomingGet(20, DocumentItem.enm_PriceLevelType.SellPrice_2, 0);
            Assert.Equal(new[] { 2.40m, 2.10m }, z_WithVAT(lc_Sell));
            Assert.Equal(1, lc_Sell.DefaultPrice_Index);

            // an action price, and prices that allow no discount
            lc_Hidden.StockCardPriceInfo.PriceInActionName = "Happy hour";
            lc_Hidden.StockCardPriceInfo.PriceInActionWithoutVAT = 1.50m;
            lc_Hidden.StockCardPriceInfo.PriceInActionWithVAT = 1.80m;
            lc_Hidden.StockCardPriceInfo.PriceInActionDiscount = 25;
            lc_Hidden.StockCardPriceInfo.PriceInActionPriceWithoutVATWithoutDiscount = 2.00m;
            lc_Hidden.StockCardPriceInfo.PriceInActionPriceWithVATWithoutDiscount = 2.40m;
            // Disallow keeps the engine's 10 % document discount off the card's prices, so no
            // discounted entries are added.
            lc_Hidden.StockCardPriceInfo.DiscountApplyMode = StockCardPriceInfo.enm_DiscountApplyMode.Disallow;
            PriceEngine lc_PriceEngine = new PriceEngine();
            lc_PriceEngine.SetDocumentSettings(2, 10, 0, false);
            // The action price becomes a third entry after both sell prices and is chosen as the
            // default over the document level 2.
            lc_Hidden.Prices_DocumentOutcomingGet(20, DocumentItem.enm_PriceLevelType.SellPrice_2, 0).ToPriceEngine(ref lc_PriceEngine, true, MovementDocument_Type.enm_MovementTypes.Outcoming);
            lc_PriceEngine.SetOutputMode(DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT, 20, new DocumentItemUnitInfo { Name = "ks" });
            Assert.Equal(new[] { 2.40m, 2.10m, 1.80m }, lc_PriceEngine.Prices.ConvertAll(u_Price => u_Price.Price));
            Assert.Equal(2, lc_PriceEngine.GetDefaultPriceIndex());
        }

        [Fact]
        public void StockCard_PriceGet_LevelsRecommendedCoefficientAndUnits()
        {
            StockCard lc_StockCard = Part005_Data.NewStockCard(Part005_Data.NewAppConfiguration());
            // The recommended price is given only with VAT, and Price_Get derives the amount
            // without VAT from it.
            lc_StockCard.StockCardPriceInfo.PriceWithVATRecommended = 2.50m;

            // Price_Get takes a level, a flag for VAT and an optional coefficient. Levels 0 and 1
            // both give price 1, and level 2 gives price 2.
            Assert.Equal(1.75m, lc_StockCard.Price_Get(2, false));
            Assert.Equal(2.40m, lc_StockCard.Price_Get(0, true));
            // a package of 6: 6 x 2.40
            Assert.Equal(14.40m, lc_StockCard.Price_Get(1, true, 6));
            // the recommended price; without VAT 2.50 - 0.42 = 2.08
            Assert.Equal(2.50m, lc_StockCard.Price_Get(StockCard.CONST_PriceLevelRecommended, true));
            Assert.Equal(2.08m, lc_StockCard.Price_Get(StockCard.CONST_PriceLevelRecommended, false));
            // A level with no stored price returns 0 rather than failing.
            Assert.Equal(0m, lc_StockCard.Price_Get(5, true));

            // Each other unit carries a movement type, and UnitOtherGet picks by direction: an
            // outgoing request skips the incoming-only carton and gets the package, together with
            // its coefficient.
            lc_StockCard.UnitOthers.Add(new UnitInfo { UnitName = "krt", UnitCoeficient = 24, UnitMovementType = UnitInfo.enm_UnitMovementType.Incoming });
            lc_StockCard.UnitOthers.Add(new UnitInfo { UnitName = "bal", UnitCoeficient = 6, UnitMovementType = UnitInfo.enm_UnitMovementType.IncomingAndOutcoming });
            Assert.Equal("krt", lc_StockCard.UnitOtherGet(UnitInfo.enm_UnitMovementType.Incoming).Name);
            DocumentItemUnitInfo lc_Out = lc_StockCard.UnitOtherGet(UnitInfo.enm_UnitMovementType.Outcoming);
            Assert.Equal("bal", lc_Out.Name);
            Assert.Equal(6m, lc_Out.Coeficient);

            DocumentItem lc_Item = null;
            // The outgoing conversion copies the name, the number and the VAT rate from the card,
            // and sets the outgoing other unit with an amount of 1.
            Assert.True(lc_StockCard.ConvertTo_DocumentItem(UnitInfo.enm_UnitMovementType.Outcoming, ref lc_Item).Result);
            Assert.Equal("Espresso", lc_Item.Name);
            Assert.Equal("101", lc_Item.Number);
            Assert.Equal("bal", lc_Item.UnitOther.Name);
            Assert.Equal(1m, lc_Item.Amount_UnitOther);
            Assert.Equal(20, lc_Item.VAT_Rate);

            // a return to stock takes the VAT rate of the receipt, a document without VAT none
            lc_StockCard.StockCardPriceInfo.VATRateonSuply = 10;
            lc_Item = null;
            // With the SupplyingBack movement type the item takes the card's receipt rate of 10,
            // whereas the item made above without a movement type took the card's 20.
            lc_StockCard.ConvertTo_DocumentItem(UnitInfo.enm_UnitMovementType.Outcoming, ref lc_Item, new MovementDocument_Type { MovementType = MovementDocument_Type.enm_MovementTypes.SupplyingBack });
            Assert.Equal(10, lc_Item.VAT_Rate);
            lc_Item = null;
            // DocumentItemsWithoutVAT sets the item's rate to 0, whatever the card's rate is.
            lc_StockCard.ConvertTo_DocumentItem(UnitInfo.enm_UnitMovementType.Outcoming, ref lc_Item, new MovementDocument_Type { DocumentItemsWithoutVAT = true });
            Assert.Equal(0, lc_Item.VAT_Rate);
        }
    }
}
