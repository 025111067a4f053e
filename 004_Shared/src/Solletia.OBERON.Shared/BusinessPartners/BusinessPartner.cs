/*
 * Holds a business partner's data as a settable object, with nested enums for partner type, vendor
 * type, lookup keys and validation error codes. The constructor creates the residence address, the
 * three bank accounts and the GPS coordinates, so those nested objects start non-null. Strings,
 * the group array, numbers, dates and the vendor-type field keep their language defaults until
 * assigned. Nothing here reads or checks the values.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Solletia.OBERON.Basic.Common.Info;

namespace Solletia.OBERON.Shared.BusinessPartners
{
    public class BusinessPartner
    {
        public enum enm_Business_Partner_Type
        {
            Supplier = 1,
            Customer = 2
        }
        /// <summary>
        /// Retailer is 0, so an unassigned field of this type, such as CustomsOffice_Vendor_Type on
        /// a new partner, reads as Retailer rather than Not_Set (99).
        /// </summary>
        public enum enm_BussinesPartner_Vendor_Type
        {
            [Description("Neuvedené")] Not_Set = 99,
            [Description("Veľkoobchod")] Wholesaler = 1,
            [Description("Maloobchod")] Retailer = 0,
        }

        /// <summary>
        /// The values are not contiguous, so stored or compared numbers must match the declared
        /// values, e.g. ExteralSystem_ID is 12, not 6.
        /// </summary>
        public enum enm_Load_Option
        {
            IdentificationNumber = 0,
            IdentificationNumberTAX = 1,
            IdentificationNumberVAT = 3,
            VariableSymbol = 4,
            BarCode = 5,
            LoayltyCardNumber = 8,
            ExteralSystem_ID = 12,
        }

        /// <summary>
        /// None (0) is the default; the field-specific codes are 11, 12, 14 and 21, so a code's
        /// number cannot be derived from its position.
        /// </summary>
        public enum enm_Validation_ErrNumbers
        {
            None = 0,
            Err = 1,
            /// <summary>
            /// Pole Nazov nesmie byť prázde.
            /// </summary>
            Name = 11,

            /// <summary>
            /// Pole Ič Obchodného partnera nesmie byť prázde.
            /// </summary>
            IdentificationNumber = 12,
            BarCode= 14,
            /// <summary>
            /// Pole Mesto nesmie byť prázde.
            /// </summary>
            AddressResidence_City=21,
        }

        /// <summary>
        /// Creating the nested objects here lets callers set, for example, Address_Residence
        /// members without a null check; the other reference-typed properties stay null.
        /// </summary>
        public BusinessPartner()
        {
            Address_Residence = new Address();
            Bank_Account_1 = new Bank_Account();
            Bank_Account_2 = new Bank_Account();
            Bank_Account_3 = new Bank_Account();
            GPS_Coordinates = new Coordinates();
        }

        /// <summary>
        /// Stays 0 on a new instance, since the constructor does not set it.
        /// </summary>
        public Int64 IDNum { get; set; }
        public Address Address_Residence { get; set; }
        public string Name { get; set; }
        public string IdentificationNumber { get; set; }
        public string IdentificationNumber_Tax { get; set; }
        public string IdentificationNumber_VAT { get; set; }
        public string BusinessRegister_1 { get; set; }
        public string BusinessRegister_2 { get; set; }
        public string Partner_Language { get; set; }
        public string CustomsOffice_Number_SBL { get; set; }
        public bool Disabled { get; set; }
        public bool PotentialBusinessPartner { get; set; }
        public  string CertificateDigitalSignature { get; set; }
        public string Phone_Number { get; set; }
        public string Email { get; set; }
        public string Contact { get; set; }
        public Coordinates GPS_Coordinates { get; set; }
        public string Notice { get; set; }
        public string Notice_Warning { get; set; }

        public Bank_Account Bank_Account_1 { get; set; }
        public Bank_Account Bank_Account_2 { get; set; }
        public Bank_Account Bank_Account_3 { get; set; }

        public Int32 Invoice_Expiration_Term { get; set; }

        public string Invoice_Variable_Symbol { get; set; }

        /// <summary>
        /// The limit is decimal while the test value beside it is Double, so combining them needs
        /// an explicit conversion.
        /// </summary>
        public decimal CreditLimit_Value { get; set; }
        public Double CreditLimit_Test_FreeValue { get; set; }

        public enm_BussinesPartner_Vendor_Type CustomsOffice_Vendor_Type { get; set; }

        public string AssignedReferent { get; set; }
        public string Tax_Authority { get; set; }
        public string Other_Records { get; set; }
        public string Web_Page { get; set; }

        /// <summary>
        /// Stays null until assigned, because the constructor does not create an array.
        /// </summary>
        public string[] Partner_Groups { get; set; }
        public string LS_CardNumber { get; set; }
        public decimal LS_Pricing_Discount_Percent { get; set; }
        /// <summary>
        /// Byte, so the price level can only be 0 to 255.
        /// </summary>
        public Byte LS_Pricing_PriceLevel { get; set; }
        public decimal LS_TotalPoints { get; set; }
        /// <summary>
        /// Reads DateTime.MinValue when never assigned, as does LS_DateLastTransaction.
        /// </summary>
        public DateTime LS_ExpirationDate { get; set; }
        public DateTime LS_DateLastTransaction { get; set; }
    }
}
