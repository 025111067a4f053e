/*
 * Groups per-item stock-in quantities under a record identifier and stock name; Items starts as an
 * empty list.
 */
using System.Collections.Generic;

namespace Solletia.OBERON.Stock.ReceiveNotes
{
    public class ReceiveNoteStockIn
    {
        public ReceiveNoteStockIn()
        {
            this.Items = new List<ReceiveNoteStockInItem>();
        }

        public string RecordGuid { get; set; }

        public string StockName { get; set; }

        public List<ReceiveNoteStockInItem> Items { get; set; }
    }
}
