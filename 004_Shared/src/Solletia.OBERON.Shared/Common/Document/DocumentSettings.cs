/*
 * Holds a document's unit name, whether prices include VAT, and a VAT rate kept as text. The
 * setters skip the assignment when the value is unchanged, and Clone copies all three values into
 * a new instance.
 */
using System;

namespace Solletia.OBERON.Shared.Common.Document
{
    public class DocumentSettings
    {
            public DocumentSettings() : base()
            {
            }


            #region "Properties"

        private string _UnitName;
        private bool _PriceWithVAT;
        private string _VATRate;
        public string UnitName
        {
            get => _UnitName;
            set
            {
                if (_UnitName == value)
                    return;
                _UnitName = value;
            }
        }

        public bool PriceWithVAT
        {
            get => _PriceWithVAT;
            set
            {
                if (_PriceWithVAT == value)
                    return;
                _PriceWithVAT = value;
            }
        }

        public string VATRate
        {
            get => _VATRate;
            set
            {
                if (_VATRate == value)
                    return;
                _VATRate = value;
            }
        }

            #endregion


            #region "Methods"
        
        /// <summary>
        /// Builds a new instance and copies the three values through their setters. The VAT flag is
        /// a value copy and the strings are assigned by reference.
        /// </summary>
        public DocumentSettings Clone()
        {
            try
            {
                var newDocumentSettings = new DocumentSettings();
                newDocumentSettings.PriceWithVAT = PriceWithVAT;
                newDocumentSettings.UnitName = UnitName;
                newDocumentSettings.VATRate = VATRate;
                return newDocumentSettings;
            }
            catch (Exception ex)
            {
                // On an exception the message is written to the console and the method falls
                // through to return null, so a caller gets either a full copy or null.
                Console.WriteLine(ex.Message);
            }

            return null;
        }

            #endregion
    }
}
