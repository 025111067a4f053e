/*
 * Tests for the stock documents (release notes, receive notes and received orders), each built on
 * the shared fixtures with a card holding 10 pieces. The price engine picks the item price from
 * the document and the card, and AddItem_Async merges lines of the same card and price and
 * recalculates the totals. It refuses more than the stock, or a zero amount, unless negative stock
 * is allowed. The update methods record the amounts stocked out, stocked in or verified by record
 * GUID, converting other units by their coefficient, and return error number 1 for an unknown
 * GUID; FindItem searches the lines by card code or barcode.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Solletia.Basic.Exceptions;
using Solletia.OBERON.ApplicationEnvironment;
using Solletia.OBERON.Shared.Common.Document;
using Solletia.OBERON.Stock.OrderReceived;
using Solletia.OBERON.Stock.ReceiveNotes;
using Solletia.OBERON.Stock.ReleaseNotes;
using Solletia.OBERON.Stock.StockCards;
using Solletia.OBERON.Stock.StockDocumentItems;
using Xunit;

namespace GARVETRA.Tests
{
    public class Part005_StockDocumentTests
    {
        /// <summary>
        /// Builds a release note line that ties the card to a new document item with the given
        /// price with VAT and the given amount.
        /// </summary>
        private static ReleaseNoteItem z_ReleaseNoteItem(AppConfiguration u_AppConfiguration, StockCard u_StockCard, decimal u_Price, decimal u_Amount)
        {
            return new ReleaseNoteItem(u_AppConfiguration) { StockCard = u_StockCard, ItemValues = Part005_Data.NewDocumentItem(u_StockCard, u_Price, u_Amount) };
        }

        [Fact]
        public async Task ReleaseNote_PriceFromEngine_AddItemMergesTheSameCard()
        {
            AppConfiguration lc_AppConfiguration = Part005_Data.NewAppConfiguration();
            StockCard lc_StockCard = Part005_Data.NewStockCard(lc_AppConfiguration);
            ReleaseNote lc_ReleaseNote = new ReleaseNote(Part005_Data.NewObjectsOBERON(lc_AppConfiguration));
            // PriceEngineSet passes on the partner's level 2, so the engine's default becomes
            // price 2.
            lc_ReleaseNote.Document_BusinessPartner.LS_Pricing_PriceLevel = 2;

            // the price the engine offers for the partner's level 2
            PriceEngine lc_PriceEngine = new PriceEngine();
            // PriceEngineSet loads the card's prices into the engine, and PriceEngineSetOutputMode
            // then computes them for this item's VAT mode and unit; Prices is read only after both
            // calls.
            Assert.True(lc_ReleaseNote.PriceEngineSet(ref lc_PriceEngine, lc_StockCard).Result);
            // The line starts at price 0 and amount 1, and the engine's price is set on it
            // afterwards.
            ReleaseNoteItem lc_First = z_ReleaseNoteItem(lc_AppConfiguration, lc_StockCard, 0m, 1);
            Assert.True(lc_ReleaseNote.PriceEngineSetOutputMode(ref lc_PriceEngine, lc_First.ItemValues).Result);
            decimal lc_Price = lc_PriceEngine.Prices[lc_PriceEngine.GetDefaultPriceIndex()].Price;
            Assert.Equal(2.10m, lc_Price);

            lc_First.ItemValues.PriceSET(lc_Price, "ks", DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT);
            lc_First.ItemValues.Amount_SET(2, "ks");
            // Two additions of the same card at the same price end as one line of 5 pieces: 5 x
            // 2.10 = 10.50.
            Assert.True((await lc_ReleaseNote.AddItem_Async(lc_First)).Result);
            Assert.True((await lc_ReleaseNote.AddItem_Async(z_ReleaseNoteItem(lc_AppConfiguration, lc_StockCard, lc_Price, 3))).Result);

            Assert.Single(lc_ReleaseNote.Items);
            Assert.Equal(5m, lc_ReleaseNote.Items[0].ItemValues.Amount_Unit);
            Assert.Equal(10.50m, lc_ReleaseNote.PriceValues.Price_Total);
        }

        [Fact]
        public async Task ReleaseNote_AddItem_RefusesNegativeStockAndZeroAmount_KeepsOtherPrices()
        {
            AppConfiguration lc_AppConfiguration = Part005_Data.NewAppConfiguration();
            StockCard lc_StockCard = Part005_Data.NewStockCard(lc_AppConfiguration);
            ReleaseNote lc_ReleaseNote = new ReleaseNote(Part005_Data.NewObjectsOBERON(lc_AppConfiguration));

            // 11 pieces of the 10 in stock
            ZalvonoException lc_Result = await lc_ReleaseNote.AddItem_Async(z_ReleaseNoteItem(lc_AppConfiguration, lc_StockCard, 2.40m, 11));
            // The refusal message names the stock that would remain, 10 - 11 = -1, together with
            // the unit.
            Assert.False(lc_Result.Result);
            Assert.Contains("'-1 ks'", lc_Result.Message);
            // A zero amount is refused too, and neither refused call adds a line.
            Assert.False((await lc_ReleaseNote.AddItem_Async(z_ReleaseNoteItem(lc_AppConfiguration, lc_StockCard, 2.40m, 0))).Result);
            Assert.Empty(lc_ReleaseNote.Items);

            // The privilege is set on the configuration the note and its items were built from,
            // after which the same 11 pieces are accepted.
            lc_AppConfiguration.UserInfo.Privileges.Stock.StockCard_Amount_Negative_Enabled = true;
            ReleaseNoteItem lc_Item = z_ReleaseNoteItem(lc_AppConfiguration, lc_StockCard, 2.40m, 11);
            Assert.True((await lc_ReleaseNote.AddItem_Async(lc_Item)).Result);

            // another price is another line, the same record replaces its line
            Assert.True((await lc_ReleaseNote.AddItem_Async(z_ReleaseNoteItem(lc_AppConfiguration, lc_StockCard, 2.10m, 1))).Result);
            Assert.Equal(2, lc_ReleaseNote.Items.Count);
            ReleaseNoteItem lc_Changed = z_ReleaseNoteItem(lc_AppConfiguration, lc_StockCard, 2.40m, 4);
            // Copying the GUID makes AddItem_Async replace that line: the 11 pieces at 2.40 become
            // 4, so the count stays at 2.
            lc_Changed.ItemValues.RecordGUID = lc_Item.ItemValues.RecordGUID;
            Assert.True((await lc_ReleaseNote.AddItem_Async(lc_Changed)).Result);
            Assert.Equal(2, lc_ReleaseNote.Items.Count);
            // 4 x 2.40 + 2.10
            Assert.Equal(11.70m, lc_ReleaseNote.PriceValues.Price_Total);
        }

        [Fact]
        public async Task ReleaseNote_UpdateItemAmountStockOut_AndDeleteItem()
        {
            AppConfiguration lc_AppConfiguration = Part005_Data.NewAppConfiguration();
            StockCard lc_StockCard = Part005_Data.NewStockCard(lc_AppConfiguration);
            ReleaseNote lc_ReleaseNote = new ReleaseNote(Part005_Data.NewObjectsOBERON(lc_AppConfiguration));
            ReleaseNoteItem lc_Item = z_ReleaseNoteItem(lc_AppConfiguration, lc_StockCard, 2.40m, 8);
            await lc_ReleaseNote.AddItem_Async(lc_Item);
            string lc_GUID = lc_Item.ItemValues.RecordGUID;

            // A later call with the last argument set to true adds to the recorded amount: 2 + 1 x
            // 4 = 6, and then 6 + 2 = 8 reaches the line's 8 pieces and gives Yes.
            Assert.True(lc_ReleaseNote.UpdateItemAmountStockOut(lc_GUID, 2, "ks").Result);
            Assert.Equal(ReleaseNote.enm_HasAmountStockOut.Partial, lc_Item.HasAmountStockOut);

            // a package of 4 pieces counts 4
            lc_Item.ItemValues.UnitOtherSET("bal", 4);
            Assert.True(lc_ReleaseNote.UpdateItemAmountStockOut(lc_GUID, 1, "bal", true).Result);
            Assert.Equal(6m, lc_Item.AmountStockOut);
            Assert.True(lc_ReleaseNote.UpdateItemAmountStockOut(lc_GUID, 2, "ks", true).Result);
            Assert.Equal(ReleaseNote.enm_HasAmountStockOut.Yes, lc_Item.HasAmountStockOut);

            Assert.Equal(1, lc_ReleaseNote.UpdateItemAmountStockOut("unknown", 1, "ks").ErrNumber);

            // An empty GUID is refused; deleting the real GUID empties the note and brings the
            // total down to 0.
            Assert.False(lc_ReleaseNote.DeleteItem(string.Empty).Result);
            Assert.True(lc_ReleaseNote.DeleteItem(lc_GUID).Result);
            Assert.Empty(lc_ReleaseNote.Items);
            Assert.Equal(0m, lc_ReleaseNote.PriceValues.Price_Total);
        }

        [Fact]
        public async Task ReceiveNote_LastPurchasePrice_StockInMergedAndCounted()
        {
            AppConfiguration lc_AppConfiguration = Part005_Data.NewAppConfiguration();
            StockCard lc_StockCard = Part005_Data.NewStockCard(lc_AppConfiguration);
            ReceiveNote lc_ReceiveNote = new ReceiveNote(Part005_Data.NewObjectsOBERON(lc_AppConfiguration));

            PriceEngine lc_PriceEngine = new PriceEngine();
            // A receive note gives the engine the incoming prices, and with
            // GetDefaultPriceIndex(true) the default is the last purchase price without VAT.
            Assert.True(lc_ReceiveNote.PriceEngineSet(ref lc_PriceEngine, lc_StockCard).Result);
            DocumentItem lc_Values = Part005_Data.NewDocumentItem(lc_StockCard, 0m, 1, DocumentItem.enm_Price_UserInput_VATMode.set_price_WithoutVAT);
            Assert.True(lc_ReceiveNote.PriceEngineSetOutputMode(ref lc_PriceEngine, lc_Values).Result);
            decimal lc_Price = lc_PriceEngine.Prices[lc_PriceEngine.GetDefaultPriceIndex(true)].Price;
            Assert.Equal(1.30m, lc_Price);

            ReceiveNoteItem lc_Item = new ReceiveNoteItem(lc_AppConfiguration) { StockCard = lc_StockCard, ItemValues = Part005_Data.NewDocumentItem(lc_StockCard, lc_Price, 10, DocumentItem.enm_Price_UserInput_VATMode.set_price_WithoutVAT) };
            Assert.True((await lc_ReceiveNote.AddItem_Async(lc_Item)).Result);
            // more than is in stock is fine for a receipt
            ReceiveNoteItem lc_More = new ReceiveNoteItem(lc_AppConfiguration) { StockCard = lc_StockCard, ItemValues = Part005_Data.NewDocumentItem(lc_StockCard, lc_Price, 14, DocumentItem.enm_Price_UserInput_VATMode.set_price_WithoutVAT) };
            // The 14 further pieces merge into the line of 10, making 24 in all, although the card
            // holds only 10.
            Assert.True((await lc_ReceiveNote.AddItem_Async(lc_More)).Result);

            // 24 x 1.30 = 31.20 without VAT, 37.44 with VAT
            Assert.Single(lc_ReceiveNote.Items);
            // The whole amount falls into the upper VAT base, since the card's 20 % equals the
            // configured VATRateUpper.
            Assert.Equal(31.20m, lc_ReceiveNote.PriceValues.Price_VAT_Base_Upper);
            Assert.Equal(37.44m, lc_ReceiveNote.PriceValues.Price_Total);

            // one carton of 24 is stocked in
            lc_Item.ItemValues.UnitOtherSET("krt", 24);
            // Setting the coefficient of 24 on the item beforehand lets 1 krt count as 24 pieces.
            Assert.True(lc_ReceiveNote.UpdateItemAmountStockIn(lc_Item.ItemValues.RecordGUID, 1, "krt").Result);
            Assert.Equal(24m, lc_Item.AmountStockIn);
            Assert.Equal(1, lc_ReceiveNote.UpdateItemAmountStockIn("unknown", 1, "ks").ErrNumber);
        }

        [Fact]
        public async Task OrderReceived_VerifyAmounts_AndFindSentItems()
        {
            AppConfiguration lc_AppConfiguration = Part005_Data.NewAppConfiguration();
            StockCard lc_StockCard = Part005_Data.NewStockCard(lc_AppConfiguration);
            OrderReceived lc_Order = new OrderReceived(Part005_Data.NewObjectsOBERON(lc_AppConfiguration));
            // The line is marked Sent, and a package of 6 is set on it so that verification can be
            // given in packages.
            OrderReceivedItem lc_Item = new OrderReceivedItem(lc_AppConfiguration) { StockCard = lc_StockCard, SynchroState = OrderReceivedItem.enm_SynchroState.Sent, ItemValues = Part005_Data.NewDocumentItem(lc_StockCard, 2.40m, 12) };
            lc_Item.ItemValues.UnitOtherSET("bal", 6);
            Assert.True((await lc_Order.AddItem_Async(lc_Item)).Result);
            string lc_GUID = lc_Item.ItemValues.RecordGUID;

            Assert.True(lc_Order.UpdateItemAmountVerify(lc_GUID, 1, "bal").Result);
            // One package gives 6, then the true flag adds 2 pieces, which makes 8 of the 12
            // ordered.
            Assert.True(lc_Order.UpdateItemAmountVerify(lc_GUID, 2, "ks", true).Result);
            Assert.Equal(8m, lc_Item.AmountVerified);
            Assert.True(lc_Item.AmountVerifiedIsSet);
            Assert.Equal(1, lc_Order.UpdateItemAmountVerify("unknown", 1, "ks").ErrNumber);

            // a new line not sent yet is not verified
            await lc_Order.AddItem_Async(new OrderReceivedItem(lc_AppConfiguration) { StockCard = lc_StockCard, ItemValues = Part005_Data.NewDocumentItem(lc_StockCard, 2.10m, 1) });
            Assert.Equal(2, lc_Order.Items.Count);

            // FindItem matches the card's barcode and returns the line objects themselves, so the
            // match shares its ItemValues with the added line.
            Assert.True(lc_Order.FindItem("8588000000011", StockCard.enm_FindMethod.StockCard_Barcode, out List<StockDocumentItem> lc_Found).Result);
            Assert.Single(lc_Found);
            Assert.Same(lc_Item.ItemValues, lc_Found[0].ItemValues);
            // A code found on no line gives error number 9170, unlike the 1 the update methods
            // return for an unknown GUID.
            Assert.Equal(9170, lc_Order.FindItem("999", StockCard.enm_FindMethod.StockCard_ItemCode, out lc_Found).ErrNumber);
        }
    }
}
