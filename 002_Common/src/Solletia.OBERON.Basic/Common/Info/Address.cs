/*
 * Holds a postal address as four settable strings, each null until assigned, with no validation.
 */
using Solletia.Basic;

namespace Solletia.OBERON.Basic.Common.Info
{
    public class Address
    {
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Street { get; set; }
        public string Country { get; set; }
    }
}
