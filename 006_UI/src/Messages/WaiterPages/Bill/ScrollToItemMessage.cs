/*
 * A CommunityToolkit.Mvvm message that carries an int in Value. Its own type lets recipients
 * register for it alone.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace GARVETRA.Messages.WaiterPages.Bill
{

    public class ScrollToItemMessage : ValueChangedMessage<int>
    {
        public ScrollToItemMessage(int value) : base(value)
        {
        }
    }
}
