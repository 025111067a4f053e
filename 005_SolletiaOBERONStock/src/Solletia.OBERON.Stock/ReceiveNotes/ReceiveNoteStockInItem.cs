/*
 * Pairs an item identifier with the quantity to receive into stock.
 */
namespace Solletia.OBERON.Stock.ReceiveNotes
{
    public class ReceiveNoteStockInItem
    {
        public long IDNum { get; set; }
        public decimal StockInAmount { get; set; }
    }
}
