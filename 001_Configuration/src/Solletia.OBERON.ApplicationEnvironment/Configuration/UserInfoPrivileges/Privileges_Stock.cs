/*
 * Holds three stock-card permission flags as auto-properties. A new instance, such as the one
 * Privileges_Main.Clear creates, has all three false, so each permission starts off until a caller
 * sets it.
 */
namespace Solletia.OBERON.ApplicationEnvironment.UserInfoPrivileges;

public class Privileges_Stock
{
    /// <summary>
    /// StockCard_Amount_Negative_Enabled
    /// </summary>
    public bool StockCard_Amount_Negative_Enabled { get; set; }

    /// <summary>
    /// StockCard_Inventory_ShowAmountEvidence
    /// </summary>
    public bool StockCard_Inventory_ShowAmountEvidence { get; set; }

    /// <summary>
    /// StockCard_PricesSupply_Visible
    /// </summary>
    public bool StockCard_PricesSupply_Visible { get; set; }

    public Privileges_Stock()
    {

    }
}
