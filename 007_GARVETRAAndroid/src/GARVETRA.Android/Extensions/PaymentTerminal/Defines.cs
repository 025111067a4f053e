/*
 * Shared payment-terminal constants: a registration timeout and four distinct decimal result codes
 * for card sales.
 */
namespace GARVETRA.Droid.Extensions.PaymentTerminal
{
    public class Defines
    {
        public const int TRANSACTION_REGISTER_TIMEOUTMS = 2000;

        public static readonly decimal CARD_SALE_SUCCESS_ACCEPTED = 1111;
        public static readonly decimal CARD_SALE_FAIL_DECLINED = 1122;
        public static readonly decimal CARD_SALE_FAIL_TIMEOUT = 1123;
        public static readonly decimal CARD_SALE_FAIL_EXCEPTION = 1124;
    }
}
