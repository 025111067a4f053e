/*
 * Plain data holder pairing a category name with an image string.
 */
namespace Solletia.OBERON.Stock.CashRegisterOBERON.MenuCategory
{
    public class MenuCategory
    {
        public string Name { get; set; }
        public string Image { get; set; }
    }
}
