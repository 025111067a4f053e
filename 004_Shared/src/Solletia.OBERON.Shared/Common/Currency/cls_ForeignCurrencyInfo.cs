/*
 * Holds one foreign currency's settings (code, name, amount, rounding decimal places and an
 * inverse-rate flag), starts them with defaults, and can copy them or reset them.
 */
using System;

namespace Solletia.OBERON.Shared.Common.Currency
{
    public class cls_ForeignCurrencyInfo
    {
        private string prp_Code;
        private string prp_Name;
        private int prp_Amount;
        private sbyte prp_Rounding_DecimalPlace;
        private bool prp_InverseExchangeRate;

        /// <summary>
        /// A new instance starts as code "EUR", name "Euro", amount 1 and 2 decimal places, with
        /// the inverse flag left false.
        /// </summary>
        public cls_ForeignCurrencyInfo()
        {
            prp_Amount = 1;
            prp_Rounding_DecimalPlace = 2;
            prp_Code = "EUR";
            prp_Name = "Euro";
        }
        public string Code
        {
            get { return prp_Code; }
            set { prp_Code = value; }
        }
        public string Name
        {
            get { return prp_Name; }
            set { prp_Name = value; }
        }
        public int Amount
        {
            get { return prp_Amount; }
            set { prp_Amount = value; }
        }
        public sbyte Rounding_DecimalPlace
        {
            get { return prp_Rounding_DecimalPlace; }
            set { prp_Rounding_DecimalPlace = value; }
        }
        public bool InverseExchangeRate
        {
            get { return prp_InverseExchangeRate; }
            set { prp_InverseExchangeRate = value; }
        }

        public cls_ForeignCurrencyInfo Clone()
        {
            // The shallow copy is fully independent here, since every field is a value type or an
            // immutable string.
            return (cls_ForeignCurrencyInfo)this.MemberwiseClone();
        }
        public void Clear()
        {
            try
            {
                // Unlike the constructor, this leaves Code and Name null instead of restoring
                // "EUR" and "Euro".
                Amount = 1;
                Code = null;
                InverseExchangeRate = false;
                Rounding_DecimalPlace = 2;
                Name = null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
