/*
 * A CommunityToolkit.Mvvm message that carries a specification string in Value, internal to this
 * assembly.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace GARVETRA.Messages.Common.FoodMenu
{
    internal class SpecificationSelectedMessage : ValueChangedMessage<string>
    {
        public SpecificationSelectedMessage(string value) : base(value)
        {
        }
    }
}
