/*
 * Collects the pricing inputs for a document's items: the price level, the discount and markup
 * percentages, and whether items carry no VAT. SetPriceSettings fills these from the business
 * partner, the document type and the application's VAT mode, and PriceLevel turns the stored level
 * type into a number from 1 to 4. Failures are logged to the console rather than thrown.
 */
using System;
using Solletia.OBERON.ApplicationEnvironment;
using Solletia.OBERON.Shared.Stock;

namespace Solletia.OBERON.Shared.Common.Document
{
    public class DocumentPriceSettings
    {
        private DocumentItem.enm_PriceLevelType prp_PriceLevel_Type;

        public DocumentItem.enm_PriceLevelType PriceLevel_Type
        {
            get { return prp_PriceLevel_Type; }
            set { prp_PriceLevel_Type = value; }
        }

        /// <summary>
        /// None and SellPrice_1 map to 1, and SellPrice_2 to SellPrice_4 map to their own number;
        /// any other value, including an out-of-range cast, also gives 1.
        /// </summary>
        public byte PriceLevel
        {
            get
            {
                switch (PriceLevel_Type)
                {
                    case DocumentItem.enm_PriceLevelType.None:
                        {
                            return 1;
                        }
                    case DocumentItem.enm_PriceLevelType.SellPrice_1:
                        {
                            return 1;
                        }
                    case DocumentItem.enm_PriceLevelType.SellPrice_2:
                        {
                            return 2;
                        }
                    case DocumentItem.enm_PriceLevelType.SellPrice_3:
                        {
                            return 3;
                        }
                    case DocumentItem.enm_PriceLevelType.SellPrice_4:
                        {
                            return 4;
                        }
                }
                return 1;
            }
        }

        private decimal prp_Discount = decimal.Zero;

        public decimal Discount
        {
            get { return prp_Discount; }
            set { prp_Discount = value; }
        }

        private decimal prp_Markup = decimal.Zero;

        public decimal Markup
        {
            get { return prp_Markup; }
            set { prp_Markup = value; }
        }

        private bool prp_ItemWithoutVAT = false;

        public bool ItemWithoutVAT
        {
            get { return prp_ItemWithoutVAT; }
            set { prp_ItemWithoutVAT = value; }
        }

        public void SetPriceSettings(AppConfiguration u_AppConfiguration, DocumentBusinessPartner u_DocumentBusinessPartner, MovementDocument_Type u_MovementDocument_Type)
        {
            try
            {
                // If reading the partner's price level throws, for example because the partner is
                // null, the level type falls back to SellPrice_Max.
                try
                {
                    PriceLevel_Type = (DocumentItem.enm_PriceLevelType)u_DocumentBusinessPartner.LS_Pricing_PriceLevel;
                }
                catch (Exception)
                {
                    PriceLevel_Type = DocumentItem.enm_PriceLevelType.SellPrice_Max;
                }
                // A null partner fails again here, so the outer catch logs it, and Discount,
                // Markup and ItemWithoutVAT keep their earlier values.
                Discount = u_DocumentBusinessPartner.LS_Pricing_Discount_Percent;
                // Without a document type, the markup is zero.
                Markup = u_MovementDocument_Type == null ? decimal.Zero : u_MovementDocument_Type.Markup_Percentage;
                ItemWithoutVAT = Set_ItemWithoutVAT(u_AppConfiguration, u_MovementDocument_Type);
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }

        private bool Set_ItemWithoutVAT(AppConfiguration u_AppConfiguration, MovementDocument_Type u_MovementDocument_Type)
        {
            try
            {
                // Either VAT-free configuration mode means items have no VAT, whatever the
                // document type says; in other modes, a missing document type means items carry
                // VAT.
                if (u_AppConfiguration.Common.VAT_Type == AppConfiguration_Common.enm_VAT_Type.VAT_None | u_AppConfiguration.Common.VAT_Type == AppConfiguration_Common.enm_VAT_Type.VAT_None_OnlyRegistration) return true;
                if (u_MovementDocument_Type == null) return false;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
            // This is reached when the VAT mode is an ordinary one and a document type exists, or
            // when reading the configuration threw; in both cases the document type's own flag
            // decides.
            return u_MovementDocument_Type.DocumentItemsWithoutVAT;
        }
    }
}
