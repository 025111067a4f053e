/*
 * A CommunityToolkit.Mvvm message that carries a selected cls_StockCard in Value. It is internal,
 * so it is visible only inside this assembly.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;

namespace GARVETRA.Messages.Common.FoodMenu
{
    internal class FoodSelectedMessage : ValueChangedMessage<cls_StockCard>
    {
        public FoodSelectedMessage(cls_StockCard value) : base(value)
        {
        }
    }
}
