/*
 * Describes one configurable state of a received order: a base category stored as an int, the
 * state's own number and name, a separate e-shop number and name, a description, a notice, image
 * bytes and a display colour. The nested enum lists the base categories, each with a Slovak
 * display text attached through a Description attribute.
 */
using System.ComponentModel;
using System.Drawing;

namespace Solletia.OBERON.Stock.OrderReceived
{
    /// <summary>
    /// Stavový režim pre objednávku prijatú
    /// </summary>
    public class OrderReceivedState
    {
        /// <summary>
        /// Stores the base category as the underlying int of enm_StateBase, for example 40 for
        /// NewOrderPaid; nothing here checks that the value is defined in the enum.
        /// </summary>
        public int StateBase { get; set; } //enm_StateBase
        public int Number { get; set; }
        public string Name { get; set; }
        public int NumberEShop { get; set; }
        public string NameEShop { get; set; }
        public string Description { get; set; }
        public string Notice { get; set; }
        public byte[] ImageData { get; set; }
        public Color Color { get; set; }

        public enum enm_StateBase : int
        {
            /// <summary>
            /// Numbers are grouped in gapped ranges: offers 10–18, new orders 20–40, procurement
            /// 50–80, stock movements 100–120, delivery 130–200 and cancellations from 300.
            /// </summary>
            [Description("<Neuvedené>")] None = 0,

            [Description("Nová ponuka")] NewOffer = 10,
            [Description("Akceptovaná ponuka")] AcceptedOffer = 12,
            [Description("Z ponuky objednávka")] OrderFromOffer = 15,
            [Description("Odmietnutá ponuka")] CanceledOffer = 18,

            [Description("Nová objednávka (čaká sa na platbu)")] NewOrderRequiredPaid = 20,
            [Description("Nová objednávka")] NewOrder = 30,
            [Description("Nová objednávka (uhradená)")] NewOrderPaid = 40,

            [Description("Potrebné objednať")] RequiredOrder = 50,
            [Description("Objednané u dodávateľa")] OrderIssuedSentToSupplier = 60,

            [Description("Previesť z iného skladu")] RequiredStockMove = 70,
            [Description("Do výroby")] RequiredMade = 80,

            [Description("Očakávané dodanie")] ExpectedStockIn = 100,
            [Description("Potrebné vyskladniť")] RequiredStockOut = 120,

            [Description("Čiastočne dodaná")] PartialDelivery = 130,
            [Description("Pripravené na odoslanie")] ReadyToSend = 140,
            [Description("Odoslaná")] Shipped = 180,
            [Description("Vybavená")] Finished = 200,

            [Description("Zrušená")] CanceledOrder = 300,
            [Description("Odmietnutá")] RefusedOrder = 320,
        }
    }
}
