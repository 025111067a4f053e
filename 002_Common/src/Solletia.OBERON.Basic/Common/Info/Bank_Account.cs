/*
 * Declares a public class with no fields, properties or methods, so its instances hold no data.
 */
using Solletia.Basic;

namespace Solletia.OBERON.Basic.Common.Info
{
    public class Bank_Account
    {
    }
}
