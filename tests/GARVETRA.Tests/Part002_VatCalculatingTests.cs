/*
 * Checks VAT arithmetic at a 20 % rate: adding VAT to a price without VAT, and splitting a price
 * with VAT into its VAT and its price without VAT, all rounded to cents.
 */
using Solletia.OBERON.Basic.Common.VAT;
using Xunit;

namespace GARVETRA.Tests
{
    public class Part002_VatCalculatingTests
    {
        [Fact]
        public void VatCalculating_PriceWithVat_PriceWithoutVat_Vat()
        {
            // 8.37 + 20 % = 8.37 + 1.674 (VAT rounded to 1.67) = 10.04
            Assert.Equal(10.04m, VAT_Calculating.Get_PriceWithVAT(8.37m, 20));

            // 10.05 / 1.20 = 8.375, VAT = 1.675 -> 1.68 (half away from zero), 10.05 - 1.68 = 8.37
            Assert.Equal(1.68m, VAT_Calculating.Get_VAT_FromPriceWithVAT(10.05m, 20));
            // Both halves come from the same 10.05, and 8.37 + 1.68 adds back to exactly 10.05.
            Assert.Equal(8.37m, VAT_Calculating.Get_PriceWithoutVAT(10.05m, 20));
        }
    }
}
