/*
 * Two cancel modes, numbered from 1, so zero matches neither.
 */
namespace GARVETRA.Droid.Extensions.PaymentTerminal
{
    public enum enm_CancelMode
    {
        LastTransaction = 1,
        OlderTransaction = 2,
    }
}
