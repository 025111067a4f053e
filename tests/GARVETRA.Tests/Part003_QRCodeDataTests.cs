/*
 * Round-trips login data through QRCodeData: EncryptDataToQRCode fills EncryptedQRCodeData, and
 * DecodeQRCodeData on another object reads the fields back. A pipe-separated list of KEY=value
 * pairs, encrypted by Crypto with AES and the constant key, decodes as a table code. Bad input is
 * refused: empty text, text without pairs and pairs lacking required entries each give their own
 * error number. An unencrypted link and a text under another key fail, and IPAddress stays empty.
 */
using Solletia.Basic.Security;
using Solletia.OBERON.Devices.QRCode;
using Xunit;

namespace GARVETRA.Tests
{
    public class Part003_QRCodeDataTests
    {
        private const string CONST_Key = "WebService";

        [Fact]
        public void QRCodeData_EncryptedLoginData_DecodesBack()
        {
            // The password contains '=', and the round trip shows a value holding the key-value
            // separator comes back whole.
            QRCodeData lc_Source = new QRCodeData { IsSecure = true, IPAddress = "127.0.0.1:5123", UserName = "waiter", Password = "12=34" };
            Assert.True(lc_Source.EncryptDataToQRCode().Result);

            QRCodeData lc_Decoded = new QRCodeData();
            Assert.True(lc_Decoded.DecodeQRCodeData(lc_Source.EncryptedQRCodeData).Result);
            Assert.True(lc_Decoded.IsSecure);
            Assert.Equal("127.0.0.1:5123", lc_Decoded.IPAddress);
            Assert.Equal("waiter", lc_Decoded.UserName);
            Assert.Equal("12=34", lc_Decoded.Password);

            // A table code as the OBERON server prints it also carries type, table and zone.
            string lc_TableCode = Crypto.EncryptText("Type=8|S=0|IP=127.0.0.1:5123|U=guest|T=12|Z=Terasa|", CONST_Key, Crypto.PDSAEncryptionTypes.AES);
            // The same lc_Decoded object is decoded again, so every field below comes from this
            // second code; IsSecure, true after the first decode, turns false here.
            Assert.True(lc_Decoded.DecodeQRCodeData(lc_TableCode).Result);
            Assert.Equal(QRCodeData.enm_QRCodeType.WebServiceLogin_Customer, lc_Decoded.QRCodeType);
            Assert.False(lc_Decoded.IsSecure);
            Assert.Equal("guest", lc_Decoded.UserName);
            // T=12 comes back as the number 12, and Z as plain zone text.
            Assert.Equal(12, lc_Decoded.TableNumber);
            Assert.Equal("Terasa", lc_Decoded.Zone);
        }

        [Fact]
        public void QRCodeData_InvalidCodes_AreRefused()
        {
            QRCodeData lc_Data = new QRCodeData();

            Assert.Equal(9200, lc_Data.DecodeQRCodeData(string.Empty).ErrNumber);
            Assert.Equal(9160, lc_Data.DecodeQRCodeData(Crypto.EncryptText("no parameters", CONST_Key, Crypto.PDSAEncryptionTypes.AES)).ErrNumber);
            // Here the decrypted text has pairs, but neither IP nor Type, and the decode stops
            // with its own number.
            Assert.Equal(9191, lc_Data.DecodeQRCodeData(Crypto.EncryptText("U=waiter|T=3|", CONST_Key, Crypto.PDSAEncryptionTypes.AES)).ErrNumber);

            // A text that is not encrypted at all fails with a general message.
            var lc_Garbage = lc_Data.DecodeQRCodeData("https://example.com/menu");
            Assert.False(lc_Garbage.Result);
            Assert.StartsWith("Chyba pri spracovaní QR kódu.", lc_Garbage.Message);

            var lc_OtherKey = lc_Data.DecodeQRCodeData(Crypto.EncryptText("IP=127.0.0.1|U=waiter|", "OtherKey", Crypto.PDSAEncryptionTypes.AES));
            Assert.False(lc_OtherKey.Result);
            // The failed decode leaves IPAddress as the empty string.
            Assert.Equal(string.Empty, lc_Data.IPAddress);
        }
    }
}
