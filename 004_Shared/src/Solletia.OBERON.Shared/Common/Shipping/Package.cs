/*
 * Describes one shipping package: count, type name, total weight, dimensions text and a note. Each
 * new instance gets a fresh GUID string as its identifier.
 */
using System;

namespace Solletia.OBERON.Shared.Common.Shipping
{
    public class Package
    {
        public Package()
        {
            this.GUID = Guid.NewGuid().ToString();
        }

        public string GUID { get; set; }

        public int Quantity { get; set; }

        public string PackageType { get; set; }

        public decimal WeightTotal { get; set; }

        public string Dimensions { get; set; }

        public string Notice { get; set; }
    }
}
