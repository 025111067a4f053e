/*
 * Holds the name of one package type and nothing more.
 */
namespace Solletia.OBERON.Shared.Common.Shipping
{
    public class PackageType
    {
        public PackageType()
        { }

        public string Name { get; set; }
    }
}
