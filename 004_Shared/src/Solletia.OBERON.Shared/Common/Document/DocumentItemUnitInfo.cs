/*
 * Holds a unit of measure for a document item: its name, its quantity and price coefficients, and
 * whether amounts must be whole numbers.
 */
using System;

namespace Solletia.OBERON.Shared.Common.Document
{
    public class DocumentItemUnitInfo
    {
        public string Name;
        public decimal Coeficient = decimal.Zero;
        public decimal PriceCoeficient;
        public bool OnlyIntegerAmount;

        /// <summary>
        /// Resets every field to the value a new instance starts with, so a cleared object matches
        /// a fresh one.
        /// </summary>
        public void Clear()
        {
            try
            {
                Name = null;
                Coeficient = decimal.Zero;
                OnlyIntegerAmount = false;
                PriceCoeficient = decimal.Zero;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }

        public DocumentItemUnitInfo Clone()
        {
            return (DocumentItemUnitInfo)MemberwiseClone();
        }
    }
}
