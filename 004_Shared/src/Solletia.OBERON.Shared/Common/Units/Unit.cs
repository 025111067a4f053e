/*
 * A measurement unit with a name, a note and a flag for integer-only amounts.
 */
namespace Solletia.OBERON.Shared.Common.Units
{
    public class Unit
    {
        public Unit()
        { }

        public string Name { get; set; }

        public string Notice { get; set; }

        public bool OnlyIntegerAmount { get; set; }
    }
}
