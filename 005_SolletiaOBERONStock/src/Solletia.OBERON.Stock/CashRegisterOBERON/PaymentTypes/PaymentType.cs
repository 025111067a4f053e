/*
 * Declares an internal PaymentType class that has no members.
 */
namespace Solletia.OBERON.Stock.CashRegisterOBERON.PaymentTypes
{
    class PaymentType
    {
    }
}
