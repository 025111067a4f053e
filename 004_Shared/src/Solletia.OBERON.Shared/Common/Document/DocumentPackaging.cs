/*
 * Groups the shipping packages of one document; Packages starts out null.
 */
using System.Collections.Generic;
using Solletia.OBERON.Shared.Common.Shipping;

namespace Solletia.OBERON.Shared.Common.Document
{
    public class DocumentPackaging
    {
        public List<Package> Packages { get; set; }
    }
}
