/*
 * Pairs a position string with a font glyph string, both kept exactly as given. The catch only
 * logs, prefixed with the class name.
 */
using System;

namespace GARVETRA.Helpers.WaiterSettings
{
    public class WaiterBillMenuPosition
    {
        const string CONST_ClassName = nameof(WaiterBillMenuPosition);

        public WaiterBillMenuPosition(string u_Position, string u_FontChar)
        {
            try
            {
                Position = u_Position;
                FontChar = u_FontChar;
            }
            catch (Exception e)
            {
                Console.WriteLine($"{CONST_ClassName} - Constructor WaiterBillMenuPosition: {e.Message}.");
            }
        }

        public string Position { get; set; }
        public string FontChar { get; set; }

    }

}
