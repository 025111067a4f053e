/*
 * Holds two stock-related boolean switches. Both are false until set, and the constructor does
 * nothing.
 */
namespace Solletia.OBERON.ApplicationEnvironment;

public class AppConfiguration_Stock
{
    #region Настройка функционала для управления складом

    public bool Firm_StockCardDifferentVATRate { get; set; }

    #endregion

    public bool StockCard_Variant_InputRequired { get; set; }

    public AppConfiguration_Stock()
    {

    }
}
