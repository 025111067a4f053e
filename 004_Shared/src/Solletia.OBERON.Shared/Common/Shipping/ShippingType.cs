/*
 * Holds the name of one shipping type and nothing more.
 */
namespace Solletia.OBERON.Shared.Common.Shipping
{
    public class ShippingType
    {
        public ShippingType()
        { }

        public string Name { get; set; }
    }
}
