/*
 * Feeds scanned texts to BarcodeDecode.DecodeMainType and checks what it writes back into the
 * Barcode object it is given. A weight EAN-13 yields its type, cash register code and grams. A GS1
 * code yields its application identifiers in scan order, with typed values. A letter inside a GS1
 * weight makes the call return a failed result, which the test reads for its error number and
 * message.
 */
using Solletia.OBERON.Devices.Barcode;
using Xunit;

namespace GARVETRA.Tests
{
    public class Part003_BarcodeTests
    {
        [Fact]
        public void DecodeMainType_WeightEan13_GivesCashRegisterCodeAndWeight()
        {
            // 28 | 1234 (cash register code) | 0 | 01250 (grams) | 7
            Barcode lc_Barcode = new Barcode("2812340012507");

            Assert.True(BarcodeDecode.DecodeMainType(lc_Barcode, false).Result);

            Assert.Equal(BarcodeCommon.enm_BarCodeType.Weight_BarCode, lc_Barcode.BarCodeType);
            Assert.Equal("1234", lc_Barcode.CashRegisterCode);
            Assert.Equal(1250m, lc_Barcode.WeightGram);
            // GetWeight converts the stored 1250 grams by unit name: 1250 / 1000 = 1.25 kg, 1250 /
            // 10 = 125 dkg.
            Assert.Equal(1.25m, lc_Barcode.GetWeight("kg"));
            Assert.Equal(125m, lc_Barcode.GetWeight("dkg"));
        }

        [Fact]
        public void DecodeMainType_Gs1Code_GivesItsApplicationIdentifiers()
        {
            // (01) GTIN, (3103) net weight 1.250 kg, (17) use by 31.01.2025, (10) batch ended by GS, (21) serial
            Barcode lc_Barcode = new Barcode("0109501101530003" + "3103001250" + "17250131" + "10LOT42" + (char)29 + "21SN7");

            Assert.True(BarcodeDecode.DecodeMainType(lc_Barcode, false).Result);

            Assert.Equal(BarcodeCommon.enm_BarCodeType.DataBar, lc_Barcode.BarCodeType);
            // For a GS1 code, BarCode holds only the 14 digits after (01), not the whole scanned
            // text.
            Assert.Equal("09501101530003", lc_Barcode.BarCode);
            // The last digit of 3103 gives three decimals, so 001250 reads as 1.250 kg and is
            // stored as 1250 grams.
            Assert.Equal(1250m, lc_Barcode.WeightGram);
            Assert.Equal(new[] { "01", "3103", "17", "10", "21" }, lc_Barcode.ValueItemList.ConvertAll(u_Item => u_Item.Key));
            Assert.Equal(1.25m, lc_Barcode.GetValueByType(BarcodeCommon.enm_BarCodeScanner_ValueItemType.WeightKg));
            // The date keeps its scanned YYMMDD form in ValueOriginal, and ItemType alone marks it
            // as an expiry date.
            Assert.Equal("250131", lc_Barcode.ValueItemList[2].ValueOriginal);
            Assert.Equal(BarcodeCommon.enm_BarCodeScanner_ValueItemType.DateExpire, lc_Barcode.ValueItemList[2].ItemType);
            // (10) has variable length, and the GS character is what ends LOT42 before (21)
            // begins.
            Assert.Equal("LOT42", lc_Barcode.ValueItemList[3].ValueOriginal);
            Assert.Equal("SN7", lc_Barcode.ValueItemList[4].ValueOriginal);
        }

        [Fact]
        public void DecodeMainType_Gs1CodeWithLetterInWeight_IsRefused()
        {
            Barcode lc_Barcode = new Barcode("0109501101530003" + "310300125X");

            var lc_Result = BarcodeDecode.DecodeMainType(lc_Barcode, false);

            Assert.False(lc_Result.Result);
            // A failure comes back in the result as error number 1 and a message, not as an
            // exception.
            Assert.Equal(1, lc_Result.ErrNumber);
            Assert.StartsWith("Nastala chyba pri dekódovaní GS1 čiarového kódu.", lc_Result.Message);
        }
    }
}
