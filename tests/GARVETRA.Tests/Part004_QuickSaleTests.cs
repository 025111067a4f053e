/*
 * Tests for QuickSale.DecodeInputString, which splits a typed quick-sale line into an amount, a
 * code, a custom price and bill or table selectors. A '*' separates the amount, the code and the
 * price, and a '/' introduces a bill and its sub-bill. Fields that are not given come back as -1
 * or null, and empty or null input yields a value marked IsEmpty.
 */
using Solletia.OBERON.Shared.Common.QuickSale;
using Xunit;

namespace GARVETRA.Tests
{
    public class Part004_QuickSaleTests
    {
        [Fact]
        public void DecodeInputString_AmountAndCode()
        {
            // The amount comes before the first '*' and the code after it. No price is given, so
            // both custom values stay at -1.
            QuickSale.stc_UserInputValues lc_Values = QuickSale.DecodeInputString("2*101");

            Assert.False(lc_Values.IsEmpty);
            Assert.Equal(2m, lc_Values.Amount);
            Assert.Equal("101", lc_Values.CODE);
            Assert.Equal(-1m, lc_Values.Custom_Price);
            Assert.Equal(-1, lc_Values.Custom_PriceLevel);
        }

        [Fact]
        public void DecodeInputString_PriceBillsTableAndRefusedInput()
        {
            // The surrounding spaces are trimmed, and the price uses a comma as its decimal
            // separator, so 4,50 becomes 4.50.
            QuickSale.stc_UserInputValues lc_Values = QuickSale.DecodeInputString(" 3*101*4,50 ");
            Assert.Equal(3m, lc_Values.Amount);
            Assert.Equal("101", lc_Values.CODE);
            Assert.Equal(4.50m, lc_Values.Custom_Price);

            // a code alone is one piece
            lc_Values = QuickSale.DecodeInputString("101");
            Assert.Equal(1m, lc_Values.Amount);
            Assert.Equal("101", lc_Values.CODE);

            lc_Values = QuickSale.DecodeInputString("/bill");
            Assert.Equal("bill", lc_Values.BillOpenNumber);
            Assert.Null(lc_Values.SubBillName);
            Assert.Null(lc_Values.CODE);

            lc_Values = QuickSale.DecodeInputString("/bill/sub");
            Assert.Equal("bill", lc_Values.BillOpenNumber);
            Assert.Equal("sub", lc_Values.SubBillName);

            lc_Values = QuickSale.DecodeInputString("//sub");
            Assert.Null(lc_Values.BillOpenNumber);
            Assert.Equal("sub", lc_Values.SubBillName);

            lc_Values = QuickSale.DecodeInputString("/*7");
            Assert.Equal("7", lc_Values.BillOpenTableNumber);
            Assert.False(lc_Values.IsEmpty);

            Assert.True(QuickSale.DecodeInputString(string.Empty).IsEmpty);
            Assert.True(QuickSale.DecodeInputString(null).IsEmpty);
        }

        [Fact]
        public void UserInputValues_IsBarcode()
        {
            // The cases show that 13 and 8 digits count as a barcode, while 7 digits, or digits
            // with a comma, do not.
            Assert.True(QuickSale.DecodeInputString("8588000000011").IsBarcode);
            Assert.True(QuickSale.DecodeInputString("12345678").IsBarcode);
            Assert.False(QuickSale.DecodeInputString("1234567").IsBarcode);
            Assert.False(QuickSale.DecodeInputString("1234,567").IsBarcode);
        }
    }
}
