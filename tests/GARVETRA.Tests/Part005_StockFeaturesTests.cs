/*
 * Checks the stock features end to end through their public results. It covers guessing the search
 * method from typed text, detecting and converting weight barcodes, turning a decoded GS1 barcode
 * into a release note item with serial numbers, converting an inventory card into a document item,
 * and finding a document item by id, number, barcode, item code, name or variant. Every GS1 test
 * runs BarcodeDecode.DecodeMainType before FromDataBar, and the cards and configuration come from
 * Part005_Data.
 */
using System;
using Solletia.OBERON.ApplicationEnvironment;
using Solletia.OBERON.Devices.Barcode;
using Solletia.OBERON.Shared.Common.Document;
using Solletia.OBERON.Stock.ReleaseNotes;
using Solletia.OBERON.Stock.SerialNumbers;
using Solletia.OBERON.Stock.StockCards;
using Solletia.OBERON.Stock.StockCards_Inventory;
using Solletia.OBERON.Stock.StockDocumentItems;
using Xunit;

namespace GARVETRA.Tests
{
    public class Part005_StockFeaturesTests
    {
        [Fact]
        public void StockCardFeatures_SearchDetectionAndWeightCodes()
        {
            // A short numeric text such as "11" is expected to be taken as an item code.
            Assert.Equal(StockCard.enm_FindMethod.StockCard_ItemCode, StockCardFeatures.StockCard_AutomaticSearchDetection("11"));
            // The array overload takes a 13-digit code as a barcode.
            Assert.Equal(StockCard.enm_FindMethod.StockCard_Barcode, StockCardFeatures.StockCard_AutomaticSearchDetection(new[] { "8588000000011" }));
            // Plain text stays Automatic here. ConvertAutomatic on the next line is what resolves
            // such text to a name search.
            Assert.Equal(StockCard.enm_FindMethod.Automatic, StockCardFeatures.StockCard_AutomaticSearchDetection("Espresso"));
            Assert.Equal(StockCard.enm_FindMethod.StockCard_Name, StockCardFeatures.ConvertAutomatic("Espresso"));

            // EAN-13 with the prefixes 20 to 29 carry a weight
            Assert.True(StockCardFeatures.WeightCode_Detection("2812340012507"));
            // A 13-digit code outside the 20 to 29 prefix range is not a weight code.
            Assert.False(StockCardFeatures.WeightCode_Detection("8588000000011"));
            // The same weight prefix with only 12 digits is refused, so the length is checked as
            // well as the prefix.
            Assert.False(StockCardFeatures.WeightCode_Detection("281234001250"));

            // a weight of 1250 g is 1.25 of a card kept in kg
            WeightCode lc_WeightCode = new WeightCode();
            // The card unit decides the scale: with "kg" the grams are divided by 1000, and with
            // "g" they are kept as they are.
            Assert.Equal(1.25m, lc_WeightCode.SetAmount_FromWeightCode(1250, "kg"));
            Assert.Equal(1250m, lc_WeightCode.SetAmount_FromWeightCode(1250, "g"));
            // -1: no weight known, one piece
            Assert.Equal(1m, lc_WeightCode.SetAmount_FromWeightCode(-1, "kg"));
        }

        [Fact]
        public void ReleaseNoteItem_SerialNumberFromGs1Code()
        {
            // (01) GTIN, (11) made 15.01.2024, (17) expires 31.01.2026, (7003) expires 31.01.2026 12:30, (21) serial, (10) batch
            Barcode lc_Barcode = new Barcode("0109501101530003" + "11240115" + "17260131" + "70032601311230" + "21SN7" + (char)29 + "10LOT7");
            // Decoding must come first, so that FromDataBar finds the application identifiers
            // already split out.
            Assert.True(BarcodeDecode.DecodeMainType(lc_Barcode, false).Result);

            AppConfiguration lc_AppConfiguration = Part005_Data.NewAppConfiguration();
            StockCard lc_StockCard = Part005_Data.NewStockCard(lc_AppConfiguration);
            // Only a card in SerialNumber mode makes FromDataBar create serial number entries.
            lc_StockCard.SerialNumbersMode = StockCard.enm_StockCard_SerialNumbers_Mode.SerialNumber;
            ReleaseNoteItem lc_Item = new ReleaseNoteItem(lc_AppConfiguration) { StockCard = lc_StockCard };

            Assert.True(lc_Item.FromDataBar(lc_Barcode).Result);

            // Exactly one serial number entry is expected for the one (21) value.
            SerialNumberItem lc_Serial = Assert.Single(lc_Item.SerialNumbers);
            Assert.Equal("SN7", lc_Serial.SerialNumber);
            // Each serial number counts as one piece, with amount 1 and unit "ks".
            Assert.Equal(1m, lc_Serial.Amount);
            Assert.Equal("ks", lc_Serial.Unit);
            // GS1 dates and times carry no time zone: they are read as printed
            Assert.Equal(new DateTime(2024, 1, 15), lc_Serial.DateProduction);
            Assert.Equal(new DateTime(2026, 1, 31), lc_Serial.DateWarrantedIn);
            Assert.Equal(new DateTime(2026, 1, 31, 12, 30, 0), lc_Serial.DateWarrantedOut);
        }

        [Fact]
        public void SerialNumbers_CardWithoutSerialNumbers_AndUnreadableDate()
        {
            Barcode lc_Barcode = new Barcode("0109501101530003" + "21SN7");
            Assert.True(BarcodeDecode.DecodeMainType(lc_Barcode, false).Result);
            AppConfiguration lc_AppConfiguration = Part005_Data.NewAppConfiguration();
            ReleaseNoteItem lc_Item = new ReleaseNoteItem(lc_AppConfiguration) { StockCard = Part005_Data.NewStockCard(lc_AppConfiguration) };

            // The code is accepted on a card without serial numbers, but no serial number entry is
            // kept.
            Assert.True(lc_Item.FromDataBar(lc_Barcode).Result);
            Assert.Empty(lc_Item.SerialNumbers);

            // a production date with month 13 stays text and is refused
            Barcode lc_BadDate = new Barcode("0109501101530003" + "11241315" + "21SN7");
            Assert.True(BarcodeDecode.DecodeMainType(lc_BadDate, false).Result);
            // A SerialNumberItem alone refuses the code whose production date cannot be read.
            Assert.False(new SerialNumberItem().FromDataBar(lc_BadDate).Result);
            // a card with serial numbers refuses the code and keeps no serial number
            StockCard lc_SerialCard = Part005_Data.NewStockCard(lc_AppConfiguration);
            lc_SerialCard.SerialNumbersMode = StockCard.enm_StockCard_SerialNumbers_Mode.SerialNumber;
            ReleaseNoteItem lc_SerialItem = new ReleaseNoteItem(lc_AppConfiguration) { StockCard = lc_SerialCard };
            // Unlike the plain card above, a serial-number card passes the refusal on to the item.
            Assert.False(lc_SerialItem.FromDataBar(lc_BadDate).Result);
            Assert.Empty(lc_SerialItem.SerialNumbers);
        }

        [Fact]
        public void StockCardsInventory_ConvertToDocumentItem()
        {
            AppConfiguration lc_AppConfiguration = Part005_Data.NewAppConfiguration();
            // The inventory card is filled by hand. Only its price info is borrowed from a stock
            // card built by the test data.
            StockCards_Inventory lc_Card = new StockCards_Inventory
            {
                IDNum = 42,
                CardNumber = "101",
                Name = "Espresso",
                Unit = "ks",
                BarCode = "8588000000011",
                Location = "A1",
                Preferred_Price = StockCards_Inventory.enm_Preferred_Price.Price_2,
                StockCardPriceInfo = Part005_Data.NewStockCard(lc_AppConfiguration).StockCardPriceInfo
            };

            // The item starts as null and is handed in by ref, so ConvertTo_DocumentItem is
            // expected to supply it.
            DocumentItem lc_Item = null;
            Assert.True(lc_Card.ConvertTo_DocumentItem(ref lc_Item, lc_AppConfiguration).Result);

            Assert.Equal("Espresso", lc_Item.Name);
            Assert.Equal(42, lc_Item.IDNum_StockCard);
            Assert.Equal("A1", lc_Item.Tag);
            // A converted card always counts as one unit.
            Assert.Equal(1m, lc_Item.Amount_Unit);
            // Preferred_Price Price_2 selects the prices expected here, 2.10 with VAT and 1.75
            // without.
            Assert.Equal(2.10m, lc_Item.Price_WithVAT);
            Assert.Equal(1.75m, lc_Item.Price_WithoutVAT);

            // an action price goes first; the first variant is taken
            lc_Card.StockCardPriceInfo.PriceInActionName = "Happy hour";
            lc_Card.StockCardPriceInfo.PriceInActionWithVAT = 1.80m;
            lc_Card.StockCardPriceInfo.PriceInActionWithoutVAT = 1.50m;
            // The variant is added only after the first conversion, so that the first result has
            // no variant.
            lc_Card.Inventory_Variants.Add(new StockCards_Inventory_Variant { IDNum = 7, Name = "Decaf" });
            // The second call passes the item from the first call back in by ref.
            Assert.True(lc_Card.ConvertTo_DocumentItem(ref lc_Item, lc_AppConfiguration).Result);
            Assert.Equal(1.80m, lc_Item.Price_WithVAT);
            Assert.Equal(1.50m, lc_Item.Price_WithoutVAT);
            Assert.Equal("Decaf", lc_Item.VariantName);
            Assert.Equal(7, lc_Item.IDNum_StockCardVariant);
        }

        [Fact]
        public void FindStockDocumentItem_ByIdNumberBarcodeCodeName()
        {
            StockCard lc_StockCard = Part005_Data.NewStockCard(Part005_Data.NewAppConfiguration());
            // A single DocumentItem is reused for every lookup. Each line passes only if the value
            // matches the card by the given method.
            DocumentItem lc_Item = new DocumentItem(null);

            Assert.True(Features.FindStockDocumentItem("42", StockCard.enm_FindMethod.StockCard_IDNum, lc_StockCard, lc_Item).Result);
            Assert.True(Features.FindStockDocumentItem("101", StockCard.enm_FindMethod.StockCard_Number, lc_StockCard, lc_Item).Result);
            Assert.True(Features.FindStockDocumentItem("8588000000011", StockCard.enm_FindMethod.StockCard_Barcode, lc_StockCard, lc_Item).Result);
            Assert.True(Features.FindStockDocumentItem("11", StockCard.enm_FindMethod.StockCard_ItemCode, lc_StockCard, lc_Item).Result);
            // An upper-case fragment is expected to match the card's name, so the name search
            // matches part of the name and ignores case.
            Assert.True(Features.FindStockDocumentItem("PRESS", StockCard.enm_FindMethod.StockCard_Name, lc_StockCard, lc_Item).Result);
        }

        [Fact]
        public void FindStockDocumentItem_VariantsAutomaticAndBadId()
        {
            StockCard lc_StockCard = Part005_Data.NewStockCard(Part005_Data.NewAppConfiguration());
            lc_StockCard.Variants.Add(new StockCard_Variant { IDNum = 7, Name = "Decaf", Barcode = "8588000000028" });
            lc_StockCard.Variants.Add(new StockCard_Variant { IDNum = 8, Name = "Ristretto", Barcode = "8588000000035" });

            // a variant's barcode finds the item of that variant only, by its id or by its name
            DocumentItem lc_Decaf = new DocumentItem(null) { IDNum_StockCardVariant = 7 };
            Assert.True(Features.FindStockDocumentItem("8588000000028", StockCard.enm_FindMethod.StockCard_Barcode, lc_StockCard, lc_Decaf).Result);
            // The barcode belongs to variant 8, so it does not find an item bound to variant 7.
            Assert.False(Features.FindStockDocumentItem("8588000000035", StockCard.enm_FindMethod.StockCard_Barcode, lc_StockCard, lc_Decaf).Result);
            // This item names its variant only by name, in lower case, and is expected to match
            // "Ristretto".
            DocumentItem lc_Named = new DocumentItem(null) { VariantName = "ristretto" };
            Assert.True(Features.FindStockDocumentItem("8588000000035", StockCard.enm_FindMethod.StockCard_Barcode, lc_StockCard, lc_Named).Result);

            // With Automatic, "42" is expected not to find the item, although an explicit id
            // search for "42" succeeds in the previous test.
            Assert.False(Features.FindStockDocumentItem("42", StockCard.enm_FindMethod.Automatic, lc_StockCard, lc_Decaf).Result);
            // A card number that differs from the card's fails.
            Assert.False(Features.FindStockDocumentItem("102", StockCard.enm_FindMethod.StockCard_Number, lc_StockCard, lc_Decaf).Result);
            // A non-numeric id is not simply a miss. It is reported with error number 9170.
            Assert.Equal(9170, Features.FindStockDocumentItem("abc", StockCard.enm_FindMethod.StockCard_IDNum, lc_StockCard, lc_Decaf).ErrNumber);
        }
    }
}
