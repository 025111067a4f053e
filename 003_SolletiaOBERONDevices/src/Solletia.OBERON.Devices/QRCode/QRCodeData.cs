/*
 * Holds login data for a web service and converts it to and from AES-encrypted text for a QR code.
 * The plain text is a list of key=value pairs joined by "|". Encoding writes S, IP, U and an
 * optional P. Decoding also reads Type, T and Z, so the two methods are not symmetric.
 * DecodeQRCodeData clears the fields, decrypts the text, splits it and fills the fields, and it
 * requires an IP address. EncryptDataToQRCode needs an IP address and a user name, and it stores
 * its output in EncryptedQRCodeData. Both report errors through ZalvonoException results and call
 * Clear if an exception occurs.
 */
using Solletia.Basic;
using Solletia.Basic.Exceptions;
using Solletia.Basic.Security;

using System;
using System.Collections.Generic;
using System.Text;

namespace Solletia.OBERON.Devices.QRCode
{
    public class QRCodeData
    {
        /// <summary>
        /// The same key is used to encrypt and to decrypt, so codes can be read only by code that
        /// uses this constant.
        /// </summary>
        private const string CONST_CryptoKey_WebService = "WebService";

        public bool IsSecure;
        public string IPAddress;

        public string UserName;

        public string Password;

        public int TableNumber;

        public string Zone;

        public enm_QRCodeType QRCodeType;

        public string EncryptedQRCodeData = string.Empty;

        /// <summary>
        /// QRCodeType and EncryptedQRCodeData are not reset here.
        /// </summary>
        public void Clear()
        {
            this.IPAddress = string.Empty;
            this.UserName = string.Empty;
            this.Password = string.Empty;
            this.TableNumber = 0;
            this.Zone = string.Empty;
            this.IsSecure = false;
        }

        public ZalvonoException DecodeQRCodeData(string u_QRCode)
        {
            ZalvonoException e = null;
            e = ZalvonoException.GetDefault();

            string dec = string.Empty;
            List<string> lItems = null;

            try
            {
                this.Clear();

                // Only an exactly empty string is rejected here, with code 9200. Any other input
                // goes straight to decryption.
                if (u_QRCode == string.Empty)
                {
                    e = ZalvonoException.Get("QR kód, z ktorého sa majú vyčítať dáta, nie je zadaný.", 9200);
                    return e;
                }
                else
                {
                    dec = Crypto.DecryptText(u_QRCode, CONST_CryptoKey_WebService, Crypto.PDSAEncryptionTypes.AES);
                    // Decrypted text without any "|" counts as having no parameters (code 9160),
                    // even if it holds a single pair.
                    if (!dec.Contains("|"))
                    {
                        e = ZalvonoException.Get("QR kód, z ktorého sa majú vyčítať dáta neobsahuje parametre.", 9160);
                        return e;
                    }
                    else
                    {
                        // A trailing "|" produces an empty last item. For example, "S=1|IP=x|U=y|"
                        // splits into four items, and the empty one is skipped below.
                        lItems = new List<string>(dec.Split("|"));
                        if (lItems == null || lItems.Count <= 0)
                        {
                            e = ZalvonoException.Get("QR kód, z ktorého sa majú vyčítať dáta neobsahuje parametre.", 9160);
                            return e;
                        }

                        foreach (string itm in lItems)
                        {
                            // Splitting into at most two parts keeps any further "=" in the value.
                            // "P=a=b" gives the password "a=b".
                            string[] arr = itm.Split("=", 2);
                            if (arr == null || arr.Length < 2)
                            {
                                continue;
                            }

                            string key = arr[0];

                            // Unknown keys are ignored. A repeated key overwrites the value from
                            // its earlier occurrence.
                            switch (key)
                            {
                                case ("Type"):
                                    {
                                        try
                                        {
                                            // Any integer cast to the enum is accepted, even one
                                            // with no named member. The catch covers only an
                                            // exception thrown by ValInt.
                                            this.QRCodeType = (enm_QRCodeType)(Numerics.ValInt(arr[1]));

                                        }
                                        catch (Exception)
                                        {
                                            this.QRCodeType = enm_QRCodeType.Unknow;
                                        }
                                        break;
                                    }
                                case ("S"):
                                    {
                                        this.IsSecure = Numerics.ConvertVB6_To_Boolean(arr[1]);
                                        break;
                                    }
                                case ("IP"):
                                    {
                                        this.IPAddress = arr[1];
                                        break;
                                    }
                                case ("U"):
                                    {
                                        this.UserName = arr[1];
                                        break;
                                    }
                                case ("P"):
                                    {
                                        this.Password = arr[1];
                                        break;
                                    }
                                case ("T"):
                                    {
                                        // int.Parse throws on a table number that is not numeric.
                                        // The outer catch then clears all fields and returns an
                                        // error.
                                        this.TableNumber = int.Parse(arr[1]);
                                        break;
                                    }

                                case ("Z"):
                                    {
                                        this.Zone = arr[1];
                                        break;
                                    }
                            }
                        }

                        // The IP address is the only field that is required when decoding. Its
                        // error uses code 9191.
                        if (string.IsNullOrEmpty(IPAddress))
                        {
                            e = ZalvonoException.Get("QR kód, neobsahuje IP adresu.", 9191);
                            return e;
                        }

                        e.Result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                e = ZalvonoException.Get("Chyba pri spracovaní QR kódu. " + ex.Message);
                this.Clear();
            }

            return e;
        }

        public ZalvonoException EncryptDataToQRCode()
        {
            ZalvonoException e = null;
            e = ZalvonoException.GetDefault();

            this.EncryptedQRCodeData = string.Empty;

            try
            {
                // These checks compare only with the empty string. A null IP address or user name
                // is not caught here.
                if (IPAddress == string.Empty)
                {
                    e = ZalvonoException.Get("Nie je zadaná IP adresa, nie je možné vytvoriť QR kód.");
                    return e;
                }
                else if (UserName == string.Empty)
                {
                    e = ZalvonoException.Get("Nie je zadaný názov používateľa, nie je možné vytvoriť QR kód.");
                    return e;
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("S=");
                    // The secure flag is written with ConvertVB6_From_Boolean and read back in
                    // DecodeQRCodeData with ConvertVB6_To_Boolean.
                    sb.Append(Numerics.ConvertVB6_From_Boolean(this.IsSecure).ToString());
                    sb.Append("|");
                    sb.Append("IP=");
                    sb.Append(this.IPAddress);
                    sb.Append("|");
                    sb.Append("U=");
                    sb.Append(this.UserName);
                    sb.Append("|");

                    // An empty password is left out, and decoding then leaves Password empty after
                    // Clear.
                    if (this.Password != string.Empty)
                    {
                        sb.Append("P=");
                        sb.Append(this.Password);
                        sb.Append("|");
                    }

                    // The plain text ends with "|", and decoding skips the empty item that this
                    // produces.
                    this.EncryptedQRCodeData = Crypto.EncryptText(sb.ToString(), CONST_CryptoKey_WebService, Crypto.PDSAEncryptionTypes.AES);
                    e.Result = true;
                }
            }
            catch (Exception ex)
            {
                e = ZalvonoException.Get("Chyba pri spracovaní QR kódu. " + ex.Message);
                this.Clear();
            }

            return e;
        }
        /// <summary>
        /// Values are read from the Type key. Unknow is used when the conversion throws.
        /// </summary>
        public enum enm_QRCodeType
        {
            Unknow = 0,
            WebServiceLogin = 1,
            WebServiceLogin_Customer = 8,
            WebServiceLogin_Waiter = 9,
        }
    }
}
