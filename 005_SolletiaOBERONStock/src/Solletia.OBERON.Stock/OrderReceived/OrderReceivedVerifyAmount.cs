using System.Collections.Generic;

namespace Solletia.OBERON.Stock.OrderReceived
{
    /// <summary>
    /// Položka objektu <c>OrderReceivedVerifyAmount</c>
    /// </summary>
    public class OrderReceivedVerifyAmountItem
    {
        /// <summary>
        /// IDNum položky dokumentu <c>OrderReceived</c>
        /// </summary>
        public long IDNum { get; set; }

        /// <summary>
        /// Ověřené množství
        /// </summary>
        public decimal VerifiedAmount {get;set;}    
    }

    /// <summary>
    /// Objekt pro ověření množství
    /// </summary>
    public class OrderReceivedVerifyAmount
    {
        /// <summary>
        /// Items starts as an empty list so callers can add to it directly, though the public
        /// setter can still replace it with null.
        /// </summary>
        public OrderReceivedVerifyAmount()
        {
            Items = new List<OrderReceivedVerifyAmountItem>();
        }
        /// <summary>
        /// GUID dokumentu OrderReceived
        /// </summary>
        public string RecordGuid { get; set; }
        /// <summary>
        /// Název skladu
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// Seznam položek, které se mají ověřit
        /// </summary>
        public List<OrderReceivedVerifyAmountItem> Items { get; set; }
            
    }
}
