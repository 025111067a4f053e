/*
 * Pins down the behaviour of the shared Solletia.Basic helpers: the rounding modes of
 * Numerics.Round and BRound, lenient number parsing, SOAP and JSON date conversion, and how
 * ZalvonoException carries a result flag, warning state, error number and nested messages. Each
 * test checks results only, so the expected values here are the contract that callers depend on.
 */
using System;
using Solletia.Basic;
using Solletia.Basic.Exceptions;
using Xunit;

namespace GARVETRA.Tests
{
    public class SolletiaBasicTests
    {
        [Fact]
        public void Numerics_Round_Modes()
        {
            // Half away from zero, never banker's: Normal, Aritmetic, Mathematical, MidpointRounding_AwayFromZero, MoveInDirectionFarFromZero
            foreach (Numerics.enm_RoundType lc_Type in new[] { Numerics.enm_RoundType.Normal, Numerics.enm_RoundType.Aritmetic, Numerics.enm_RoundType.Mathematical,
                                                               Numerics.enm_RoundType.MidpointRounding_AwayFromZero, Numerics.enm_RoundType.MoveInDirectionFarFromZero })
            {
                // With 2.345 the third digit is a tie, so these modes go away from zero.
                Assert.Equal(2.35m, Numerics.Round(2.345m, 2, lc_Type));
                // Negative ties also go away from zero, to -2.35, so the modes are symmetric.
                Assert.Equal(-2.35m, Numerics.Round(-2.345m, 2, lc_Type));
                // Without a tie, every one of these modes rounds to the nearest value.
                Assert.Equal(2.34m, Numerics.Round(2.341m, 2, lc_Type));
            }

            // Match = System.Math.Round: half to the even digit
            Assert.Equal(2.34m, Numerics.Round(2.345m, 2, Numerics.enm_RoundType.Match));
            // 2.355 goes up to 2.36 because 6 is the even digit, while 2.345 goes down to 2.34.
            Assert.Equal(2.36m, Numerics.Round(2.355m, 2, Numerics.enm_RoundType.Match));

            // Right cuts the digits off, RoundUp goes up away from zero
            Assert.Equal(11m, Numerics.Round(11.99m, 0, Numerics.enm_RoundType.Right));
            // Cutting off goes toward zero for negative values too, giving -11 and not -12.
            Assert.Equal(-11m, Numerics.Round(-11.99m, 0, Numerics.enm_RoundType.Right));
            Assert.Equal(3m, Numerics.Round(2.01m, 0, Numerics.enm_RoundType.RoundUp));
            Assert.Equal(-3m, Numerics.Round(-2.01m, 0, Numerics.enm_RoundType.RoundUp));
            // An already whole value is left as it is by RoundUp.
            Assert.Equal(2m, Numerics.Round(2m, 0, Numerics.enm_RoundType.RoundUp));

            // BRound(x, 2) rounds to halves, a tie to the even half
            Assert.Equal(10.5m, Numerics.BRound(10.30, 2));
            // 10.25 lies midway between 10 and 10.5, and the tie goes to 10.
            Assert.Equal(10m, Numerics.BRound(10.25, 2));
            Assert.Equal(11m, Numerics.BRound(10.75, 2));
        }

        [Fact]
        public void Numerics_Val_And_IsNumeric_AreLenient()
        {
            // The comma and the dot are both accepted as the decimal separator.
            Assert.Equal(1.5m, Numerics.ValDec("1,5"));
            Assert.Equal(1.5m, "1.5".ValDec());
            // Spaces in front and trailing text are skipped, so " 12 ks" reads as 12.
            Assert.Equal(12m, Numerics.ValDec(" 12 ks"));
            Assert.Equal(-3m, Numerics.ValDec("-3"));
            // Unreadable text and null both give 0 rather than throwing.
            Assert.Equal(0m, Numerics.ValDec("abc"));
            Assert.Equal(0m, Numerics.ValDec(null));
            Assert.Equal(9, "9".ValInt());

            Assert.True(Numerics.IsNumeric("2,5"));
            Assert.True(Numerics.IsNumeric('5'));
            Assert.True(Numerics.IsNumeric((object)123L));
            // IsNumeric is stricter than ValDec: trailing text makes it false, even though ValDec
            // would still read a number.
            Assert.False(Numerics.IsNumeric("2 ks"));
            Assert.False(Numerics.IsNumeric(string.Empty));
            Assert.False(Numerics.IsNumeric(null));
        }

        [Fact]
        public void DateAndTime_Soap_And_Json()
        {
            DateTime lc_Date = new DateTime(2024, 3, 15, 18, 45, 30, 250);

            string lc_Soap = DateAndTime.Convert_DateTime_ToSOAP(lc_Date);
            // The SOAP form has no time zone and always shows three digits of milliseconds.
            Assert.Equal("2024-03-15T18:45:30.250", lc_Soap);
            // Reading the SOAP text back gives the same DateTime, milliseconds included.
            Assert.Equal(lc_Date, DateAndTime.Convert_DateTime_FromSOAP(lc_Soap));

            // A JSON date is no SOAP date: refused quietly or with an exception, then read as JSON
            string lc_Json = "/Date(1710528330000+0100)/";
            // The bool argument chooses between quiet failure, which returns DateTime.MinValue,
            // and a FormatException.
            Assert.Equal(DateTime.MinValue, DateAndTime.Convert_DateTime_FromSOAP(lc_Json, false));
            Assert.ThrowsAny<FormatException>(() => DateAndTime.Convert_DateTime_FromSOAP(lc_Json, true));
            // The expected value takes the millisecond count as UTC, then converts it to local
            // time.
            Assert.Equal(new DateTime(2024, 3, 15, 18, 45, 30, DateTimeKind.Utc).ToLocalTime(), DateAndTime.Convert_DateTime_FromJSON(lc_Json, true));
        }

        [Fact]
        public void ZalvonoException_Get_GetOK_SetWarning_Throw()
        {
            // A default exception stands for a failure until it is set otherwise.
            Assert.False(ZalvonoException.GetDefault().Result);

            ZalvonoException lc_OK = ZalvonoException.GetOK("Bez zmeny.");
            Assert.True(lc_OK.Result);
            Assert.Equal("Bez zmeny.", lc_OK.Message);

            // A warning keeps Result true but replaces both the message and the error number.
            lc_OK.SetWarning("Rozdiel v rekapitulácii.", 7);
            Assert.True(lc_OK.Result);
            Assert.True(lc_OK.IsWarning);
            Assert.Equal("Rozdiel v rekapitulácii.", lc_OK.Message);
            Assert.Equal(7, lc_OK.ErrNumber);

            ZalvonoException lc_Error = ZalvonoException.Get("Používateľ nie je prihlásený.", 2);
            Assert.False(lc_Error.Result);
            Assert.False(lc_Error.IsWarning);
            Assert.Equal(2, lc_Error.ErrNumber);

            // Wrapping keeps the error number (callers test ErrNumber == 2 afterwards) and the full message keeps both texts
            ZalvonoException lc_Wrapped = ZalvonoException.Get("Nový účet bol vytvorený, avšak došlo k chybe.", lc_Error);
            Assert.False(lc_Wrapped.Result);
            Assert.Equal(2, lc_Wrapped.ErrNumber);
            Assert.Equal("Nový účet bol vytvorený, avšak došlo k chybe." + Environment.NewLine + "Používateľ nie je prihlásený.", lc_Wrapped.GetFullMessage());

            // Wrapping a plain .NET exception also joins the two messages with
            // Environment.NewLine.
            Assert.Equal("Chyba." + Environment.NewLine + "Disk je plný.", ZalvonoException.Get("Chyba.", new InvalidOperationException("Disk je plný.")).GetFullMessage());

            // Throw raises a ZalvonoException whose Result is false.
            ZalvonoException lc_Thrown = Assert.Throws<ZalvonoException>(() => ZalvonoException.Throw("Nie je zadané množstvo."));
            Assert.False(lc_Thrown.Result);
            Assert.Equal("Nie je zadané množstvo.", lc_Thrown.Message);
        }
    }
}
