/*
 * Carries a stock-out request: a record guid and a stock name, plus a list of item IDs with the
 * amounts to take out of stock.
 */
using System.Collections.Generic;

namespace Solletia.OBERON.Stock.ReleaseNotes
{
    public class ReleaseNoteStockOut
    {

        public ReleaseNoteStockOut()
        {
            Items = new List<ReleaseNoteStockOutItem>();
        }
        public string RecordGuid { get; set; }
        public string StockName { get; set; }
        public List<ReleaseNoteStockOutItem> Items { get; set; }
    }

    public class ReleaseNoteStockOutItem
    {
        public long IDNum { get; set; }
        public decimal StockOutAmount { get; set; }
    }
}
