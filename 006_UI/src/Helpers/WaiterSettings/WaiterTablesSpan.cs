/*
 * Pairs a span count, held as a string rather than a number, with a font glyph string. The catch
 * only logs, prefixed with the class name.
 */
using System;

namespace GARVETRA.Helpers.WaiterSettings
{
    public class WaiterTablesSpan
    {
        const string CONST_ClassName = nameof(WaiterTablesSpan);

        public WaiterTablesSpan(String u_SpanCount, String u_FontChar)
        {
            try
            {
                SpanCount = u_SpanCount;
                FontChar = u_FontChar;
            }
            catch (Exception e)
            {
                Console.WriteLine($"{CONST_ClassName} - Constructor WaiterTablesSpan: {e.Message}.");
            }
        }

        public string SpanCount { get; set; }
        public string FontChar { get; set; }

    }

}
