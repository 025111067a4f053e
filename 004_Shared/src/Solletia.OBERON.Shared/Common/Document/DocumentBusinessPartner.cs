/*
 * Holds one business partner record: identity and tax numbers, residence address, three bank
 * accounts, contact data, credit limits and loyalty-card values. The constructor allocates the
 * nested address, bank accounts and coordinates so their members can be filled in place.
 * Set_DefaultValues resets the partner to a placeholder customer (Partner_Groups is not touched),
 * while SetDefaultValues only fills a name and blank address parts. Clone pulls every value from
 * another instance into this one. NameWithAddress and Address_StreetWithCity join name, street and
 * city for display. Errors in the constructor, Clone and SetDefaultValues are written to the
 * console, not thrown.
 */
using System;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using Solletia.OBERON.Basic.Common.Info;
using System.ComponentModel;

namespace Solletia.OBERON.Shared.Common.Document
{
    public class DocumentBusinessPartner
    {
        #region    enumerators
        public enum enm_Business_Partner_Type : int
        {
            Supplier = 1,
            Customer = 2,
        }

        /// <summary>
        /// Retailer is 0, so the enum's default value is Retailer, not Not_Set (99): a partner that
        /// never passes through Set_DefaultValues reports Retailer. The Description attributes hold
        /// the Slovak text for each value.
        /// </summary>
        public enum enm_BussinesPartner_Vendor_Type : int
        {
            [Description("Neuvedené")] Not_Set = 99,
            [Description("Veľkoobchod")] Wholesaler = 1,
            [Description("Maloobchod")] Retailer = 0,
        }

        public enum enm_Validation_ErrNumbers : int
        {
            None = 0,
            Err = 1,
            Name = 11,
            IdentificationNumber = 12,
            BarCode = 14,
            AddressResidence_City = 21
        }

        public enum enm_Load_Option : int
        {
            IdentificationNumber = 0,
            IdentificationNumberTAX = 1,
            IdentificationNumberVAT = 3,
            VariableSymbol = 4,
            BarCode = 5,
            LoayltyCardNumber = 8,
            ExteralSystem_ID = 12
        }

        #endregion
        #region    construction & destruction

        #region    "IDisposable Support"

        /// <summary>
        /// Set by Dispose(bool) so that a second call returns at once without disposing the handle
        /// again.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Wraps a zero pointer with ownsHandle false, so disposing it releases no operating-system
        /// handle.
        /// </summary>
        private SafeHandle handle = new SafeFileHandle(IntPtr.Zero, false);

        /// <summary>
        /// Allocates the residence address, three bank accounts and GPS coordinates so that callers
        /// and Clone can set their members directly. An exception while allocating is written to
        /// the console and leaves the members after it null.
        /// </summary>
        public DocumentBusinessPartner()
        {
            try
            {
                this.Address_Residence = new Address();
                this.Bank_Account_1 = new Bank_Account();
                this.Bank_Account_2 = new Bank_Account();
                this.Bank_Account_3 = new Bank_Account();

                this.GPS_Coordinates = new Coordinates();
            }
            catch (Exception exc) { Console.WriteLine(exc.Message); }
        }

        public long IDNum { get; set; }

        public Address Address_Residence { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Needs Address_Residence with a non-null Street and City, otherwise StartsWith throws.
        /// When the street already begins with the city, the city is not repeated: Name "ABC",
        /// Street "Senica 45", City "Senica" gives "ABC,  Senica 45", while Street "Hlavná 3" gives
        /// "ABC,  Hlavná 3, Senica". The first separator is a comma and two spaces.
        /// </summary>
        public string NameWithAddress
        {
            get
            {
                if (this.Address_Residence.Street.StartsWith(this.Address_Residence.City))
                {
                    return string.Format("{0},  {1}", this.Name, this.Address_Residence.Street);
                }
                else return string.Format("{0},  {1}, {2}", this.Name, this.Address_Residence.Street, this.Address_Residence.City);
            }
        }

        /// <summary>
        /// Same street-versus-city rule as NameWithAddress, without the name: "Senica 45" with city
        /// "Senica" stays "Senica 45", while "Hlavná 3" becomes "Hlavná 3,  Senica" (comma plus two
        /// spaces).
        /// </summary>
        public string Address_StreetWithCity
        {
            get
            {
                if (this.Address_Residence.Street.StartsWith(this.Address_Residence.City))
                {
                    return string.Format("{0}", this.Address_Residence.Street);
                }
                else return string.Format("{0},  {1}", this.Address_Residence.Street, this.Address_Residence.City);
            }
        }

        public string Person { get; set; }

        public string IdentificationNumber { get; set; }

        public string IdentificationNumber_Tax { get; set; }

        public string IdentificationNumber_VAT { get; set; }

        public string BusinessRegister_1 { get; set; }

        public string BusinessRegister_2 { get; set; }

        public string Partner_Language { get; set; }

        public string CustomsOffice_Number_SBL { get; set; }

        public bool Disabled { get; set; }

        public bool PotentialBusinessPartner { get; set; }

        public string CertificateDigitalSignature { get; set; }

        public string Phone_Number { get; set; }

        public string Email { get; set; }

        public string Contact { get; set; }

        public Coordinates GPS_Coordinates { get; set; }

        public string Notice { get; set; }

        public string Notice_Warning { get; set; }

        public Bank_Account Bank_Account_1 { get; set; }

        public Bank_Account Bank_Account_2 { get; set; }

        public Bank_Account Bank_Account_3 { get; set; }

        public int Invoice_Expiration_Term { get; set; }

        public string Invoice_Variable_Symbol { get; set; }

        public decimal CreditLimit_Value { get; set; }

        public decimal CreditLimit_Test_FreeValue { get; set; }

        public DocumentBusinessPartner.enm_BussinesPartner_Vendor_Type CustomsOffice_Vendor_Type { get; set; }

        public string AssignedReferent { get; set; }

        public string Tax_Authority { get; set; }

        public string Other_Records { get; set; }

        public string Web_Page { get; set; }

        public string[] Partner_Groups { get; set; }

        #region    Loyalty system

        public string LS_CardNumber { get; set; }

        public decimal LS_Pricing_Discount_Percent { get; set; }

        public byte LS_Pricing_PriceLevel { get; set; }

        public decimal LS_TotalPoints { get; set; }

        public DateTime LS_ExpirationDate { get; set; }

        public DateTime LS_DateLastTransaction { get; set; }
        #endregion

        #region    functions
        /// <summary>
        /// Copies every value from u_DocumentBusinessPartner into this instance, overwriting what
        /// is here, and a null argument returns with nothing changed. Any exception is written to
        /// the console and stops the copy, so the fields after the failing line keep their old
        /// values.
        /// </summary>
        public void Clone(DocumentBusinessPartner u_DocumentBusinessPartner)
        {
            try
            {
                if (u_DocumentBusinessPartner == null)
                {
                    return;
                }

                // Address parts are copied one by one into this object's existing Address, so both
                // the source's Address_Residence and this one must be non-null. If either is null,
                // the copy stops here before any field changes.
                Address_Residence.City = u_DocumentBusinessPartner.Address_Residence.City;
                Address_Residence.Country = u_DocumentBusinessPartner.Address_Residence.Country;
                Address_Residence.PostalCode = u_DocumentBusinessPartner.Address_Residence.PostalCode;
                Address_Residence.Street = u_DocumentBusinessPartner.Address_Residence.Street;

                AssignedReferent = u_DocumentBusinessPartner.AssignedReferent;
                Bank_Account_1 = u_DocumentBusinessPartner.Bank_Account_1;
                Bank_Account_2 = u_DocumentBusinessPartner.Bank_Account_2;
                Bank_Account_3 = u_DocumentBusinessPartner.Bank_Account_3;
                BusinessRegister_1 = u_DocumentBusinessPartner.BusinessRegister_1;
                BusinessRegister_2 = u_DocumentBusinessPartner.BusinessRegister_2;
                CertificateDigitalSignature = u_DocumentBusinessPartner.CertificateDigitalSignature;
                Contact = u_DocumentBusinessPartner.Contact;
                CreditLimit_Test_FreeValue = u_DocumentBusinessPartner.CreditLimit_Test_FreeValue;
                CreditLimit_Value = u_DocumentBusinessPartner.CreditLimit_Value;
                CustomsOffice_Number_SBL = u_DocumentBusinessPartner.CustomsOffice_Number_SBL;
                CustomsOffice_Vendor_Type = u_DocumentBusinessPartner.CustomsOffice_Vendor_Type;
                Disabled = u_DocumentBusinessPartner.Disabled;
                Email = u_DocumentBusinessPartner.Email;
                GPS_Coordinates = u_DocumentBusinessPartner.GPS_Coordinates;
                IdentificationNumber = u_DocumentBusinessPartner.IdentificationNumber;
                IdentificationNumber_Tax = u_DocumentBusinessPartner.IdentificationNumber_Tax;
                IdentificationNumber_VAT = u_DocumentBusinessPartner.IdentificationNumber_VAT;
                IDNum = u_DocumentBusinessPartner.IDNum;
                Invoice_Expiration_Term = u_DocumentBusinessPartner.Invoice_Expiration_Term;
                Invoice_Variable_Symbol = u_DocumentBusinessPartner.Invoice_Variable_Symbol;

                #region    Loyalty system

                LS_CardNumber = u_DocumentBusinessPartner.LS_CardNumber;
                LS_DateLastTransaction = u_DocumentBusinessPartner.LS_DateLastTransaction;
                LS_ExpirationDate = u_DocumentBusinessPartner.LS_ExpirationDate;
                LS_Pricing_Discount_Percent = u_DocumentBusinessPartner.LS_Pricing_Discount_Percent;
                LS_Pricing_PriceLevel = u_DocumentBusinessPartner.LS_Pricing_PriceLevel;
                LS_TotalPoints = u_DocumentBusinessPartner.LS_TotalPoints;
                #endregion


                Name = u_DocumentBusinessPartner.Name;
                Person = u_DocumentBusinessPartner.Person;
                Notice = u_DocumentBusinessPartner.Notice;
                Notice_Warning = u_DocumentBusinessPartner.Notice_Warning;
                Other_Records = u_DocumentBusinessPartner.Other_Records;
                // The array itself is assigned, so both partners then hold the same string[], and
                // changing an element through one is seen through the other.
                Partner_Groups = u_DocumentBusinessPartner.Partner_Groups;
                Partner_Language = u_DocumentBusinessPartner.Partner_Language;
                Phone_Number = u_DocumentBusinessPartner.Phone_Number;
                PotentialBusinessPartner = u_DocumentBusinessPartner.PotentialBusinessPartner;
                Tax_Authority = u_DocumentBusinessPartner.Tax_Authority;
                Web_Page = u_DocumentBusinessPartner.Web_Page;
            }
            catch (Exception exc) { Console.WriteLine("Document_BusinessPartner Clone Error " + exc.Message); }
        }

        /// <summary>
        /// Resets the partner to a placeholder customer. Name, city, country and contact person get
        /// fixed Slovak texts, the other strings become empty, numbers zero, flags false and the
        /// vendor type Not_Set. Address_Residence must be non-null. Partner_Groups keeps its
        /// previous value.
        /// </summary>
        public void Set_DefaultValues()
        {
            this.Name = "Zákazník";
            this.Address_Residence.City = "<Nezadané>";
            this.Address_Residence.Country = "Slovensko";
            this.Person = "<Nezadané>";

            // With an empty Street and the placeholder City, the display properties take the
            // two-part branch, e.g. NameWithAddress returns "Zákazník,  , <Nezadané>".
            this.Address_Residence.PostalCode = string.Empty;
            this.Address_Residence.Street = string.Empty;
            this.AssignedReferent = string.Empty;
            // Bank accounts and coordinates are replaced by fresh instances, while
            // Address_Residence keeps its existing object and only has its fields overwritten.
            this.Bank_Account_1 = new Bank_Account();
            this.Bank_Account_2 = new Bank_Account();
            this.Bank_Account_3 = new Bank_Account();
            this.BusinessRegister_1 = string.Empty;
            this.BusinessRegister_2 = string.Empty;
            this.CertificateDigitalSignature = string.Empty;
            this.Contact = string.Empty;
            this.CreditLimit_Test_FreeValue = decimal.Zero;
            this.CreditLimit_Value = decimal.Zero;
            this.CustomsOffice_Number_SBL = string.Empty;
            this.CustomsOffice_Vendor_Type = enm_BussinesPartner_Vendor_Type.Not_Set;// 99
            this.Disabled = false;
            this.Email = string.Empty;
            this.GPS_Coordinates = new Coordinates();
            this.IdentificationNumber = string.Empty;
            this.IdentificationNumber_Tax = string.Empty;
            this.IdentificationNumber_VAT = string.Empty;
            this.IDNum = 0L;
            this.Invoice_Expiration_Term = 0;
            this.Invoice_Variable_Symbol = string.Empty;

            #region    Loyalty system

            this.LS_CardNumber = string.Empty;
            // Both loyalty dates take the current local time, so a reset partner shows today
            // rather than DateTime.MinValue.
            this.LS_DateLastTransaction = DateTime.Now;
            this.LS_ExpirationDate = DateTime.Now;
            this.LS_Pricing_Discount_Percent = decimal.Zero;
            this.LS_Pricing_PriceLevel = 0;
            this.LS_TotalPoints = decimal.Zero;
            #endregion

            this.Notice = string.Empty;
            this.Notice_Warning = string.Empty;
            this.Other_Records = string.Empty;
            this.Partner_Language = string.Empty;
            this.Phone_Number = string.Empty;
            this.PotentialBusinessPartner = false;
            this.Tax_Authority = string.Empty;
            this.Web_Page = string.Empty;
        }

        /// <summary>
        /// Lighter variant of Set_DefaultValues: it always sets Name and fills City or Street only
        /// when the matching argument is null, empty or whitespace. A non-blank argument is only
        /// tested, never stored, so SetDefaultValues("Nitra", "") keeps the current City and sets
        /// Street to "Obec".
        /// </summary>
        public void SetDefaultValues(string u_City = "", string u_Street = "")
        {
            try
            {
                this.Name = "Zákazník";

                if (string.IsNullOrWhiteSpace(u_City))
                {
                    this.Address_Residence.City = "Mesto";
                }

                if (string.IsNullOrWhiteSpace(u_Street))
                {
                    this.Address_Residence.Street = "Obec";
                }
            }
            catch (Exception exc) { Console.WriteLine(exc.Message); }
        }

        /// <summary>
        /// Runs the shared disposal path with disposing true and tells the garbage collector not to
        /// run a finalizer for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Idempotent: after the first call disposed is true and later calls return immediately.
        /// The handle is disposed only when disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                handle.Dispose();
            }

            disposed = true;
        }
        #endregion
        #endregion
        #endregion
    }
}
