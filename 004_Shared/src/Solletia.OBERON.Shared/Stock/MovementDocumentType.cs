/*
 * Describes one stock movement document type: name and note, circulation kind, movement direction,
 * price source and markup, and flags for settlement and credit-limit checks, foreign currency,
 * items without VAT and required customs tariff codes. ObjectsOBERON filters a list of these on
 * MovementType to build its release (Outcoming) and receive (Incoming) lists.
 */
using Solletia.OBERON.Basic;

namespace Solletia.OBERON.Shared.Stock
{
    public class MovementDocument_Type
    {
        #region    Constructors

        public MovementDocument_Type() { }

        #endregion

        #region    Enumerators

        /// <summary>
        /// An unset Circulation defaults to BusinessPartners (0); Empty is 3, not the default.
        /// </summary>
        public enum enm_CirculationTypes : byte
        {
            [System.ComponentModel.Description("Obchodných partnerov")] BusinessPartners = 0,
            [System.ComponentModel.Description("Sklady")] Stocks = 1,
            [System.ComponentModel.Description("Pracovníkov")] Employees = 2,
            [System.ComponentModel.Description("*** Nezadáva sa ***")] Empty = 3
        }

        /// <summary>
        /// Shares the numbers 1 and 2 with enm_MovementTypes, but here 0 means All rather than
        /// None.
        /// </summary>
        public enum enm_MovementDocumentTypes : sbyte
        {
            All = 0,
            Outcoming = 1,
            Incoming = 2
        }

        /// <summary>
        /// An unset Price_Type defaults to Automatic (0).
        /// </summary>
        public enum enm_PriceTypes
        {
            [System.ComponentModel.Description("Automaticky")] Automatic = 0,
            [System.ComponentModel.Description("Predajná cena 1")] SellPrice_1 = 1,
            [System.ComponentModel.Description("Predajná cena 2")] SellPrice_2 = 2,
            [System.ComponentModel.Description("Predajná cena 3")] SellPrice_3 = 3,
            [System.ComponentModel.Description("Predajná cena 4")] SellPrice_4 = 4,
            [System.ComponentModel.Description("Navýšenie")] Markup_Percentage = 5
        }

        #endregion
        #region    Enumerators

        /// <summary>
        /// An unset MovementType is None (0). Only Outcoming and Incoming are picked up by the
        /// ObjectsOBERON filters, so values 3 to 5 appear in neither derived list.
        /// </summary>
        public enum enm_MovementTypes : sbyte
        {
            None = 0,
            [System.ComponentModel.Description("Výdaj")] Outcoming = 1,
            [System.ComponentModel.Description("Príjem")] Incoming = 2,
            [System.ComponentModel.Description("Príjem (obstarávacie náklady)")] Incoming_PurchaseCosts = 3,
            [System.ComponentModel.Description("Spätný príjem")] SupplyingBack = 4,
            [System.ComponentModel.Description("Prijatá objednávka")] ReceivedOrder = 5,
        }
        #endregion

        #region    Properties
        public string Name { get; set; }

        public string Notice { get; set; }

        public enm_CirculationTypes Circulation { get; set; }

        public enm_MovementTypes MovementType { get; set; }

        public bool Check_Settled { get; set; }

        public bool Check_CreditLimit { get; set; }

        public decimal Markup_Percentage { get; set; }

        public MovementDocument_Type.enm_PriceTypes Price_Type { get; set; }

        public bool ForeignCurrency { get; set; }

        public bool DocumentItemsWithoutVAT { get; set; }

        public bool RequiredCustomsTariffCode { get; set; }

        #endregion
    }
}
