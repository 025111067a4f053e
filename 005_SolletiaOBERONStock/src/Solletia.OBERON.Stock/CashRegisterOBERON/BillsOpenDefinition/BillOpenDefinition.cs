/*
 * Abstract base holding a bill definition's display data: identity, sort key, number, name, image
 * name, zone and a System.Drawing color.
 */
using System.Drawing;

namespace Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpenDefinition
{
    public abstract class BillOpenDefinition
    {
        #region Universal data (BillOpenDefinition, detail, payment)

        public long IDNum { get; set; }
        public long Sorting { get; set; }

        public int Number { get; set; }
        public string Name { get; set; }
        public string ImageName { get; set; }
        public string Zone { get; set; }
        public Color Color { get; set; }

        #endregion
    }
}
