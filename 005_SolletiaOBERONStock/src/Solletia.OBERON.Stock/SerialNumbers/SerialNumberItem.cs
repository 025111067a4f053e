/*
 * Holds one serial number with its amount, unit and dates, and fills the serial number and dates
 * from the value items of a decoded barcode. Success or failure is reported through a
 * ZalvonoException result rather than by throwing.
 */
using System;
using System.Linq;
using Solletia.Basic.Exceptions;
using Solletia.OBERON.Devices.Barcode;
using static Solletia.OBERON.Devices.Barcode.BarcodeDecode;

namespace Solletia.OBERON.Stock.SerialNumbers
{
    public class SerialNumberItem
    {
        public SerialNumberItem()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(GUID))
                {
                    this.GUID = System.Guid.NewGuid().ToString();
                }
            }
            catch
            {
            }
        }
        public string GUID { get; set; }
        public string SerialNumber { get; set; }
        public decimal Amount { get; set; } = 0;
        public string Unit { get; set; }
        public DateTime DateProduction { get; set; } = DateTime.MinValue;
        public DateTime DateWarrantedIn { get; set; } = DateTime.MinValue;
        public DateTime DateWarrantedOut { get; set; } = DateTime.MinValue;


        /// <summary>
        /// Later items of the same type overwrite earlier ones, and fields with no matching item,
        /// including Amount and Unit, keep their current values.
        /// </summary>
        public ZalvonoException FromDataBar(Barcode u_Barcode)
        {
            ZalvonoException ex = ZalvonoException.GetDefault();
            try
            {
                // A null item list is treated as empty, so the method succeeds without changing
                // anything.
                foreach (BarCodeScanner_ValueItem v in u_Barcode.ValueItemList ?? Enumerable.Empty<BarCodeScanner_ValueItem>())
                {
                    switch (v.ItemType)
                    {
                        // Each date cast throws when ValueObj is not a boxed DateTime; the catch
                        // turns that into a failed result, and fields assigned before that item
                        // stay changed.
                        case BarcodeCommon.enm_BarCodeScanner_ValueItemType.DateProduction: DateProduction = (DateTime)v.ValueObj; break;
                        case BarcodeCommon.enm_BarCodeScanner_ValueItemType.DateExpire: DateWarrantedIn = (DateTime)v.ValueObj; break;
                        case BarcodeCommon.enm_BarCodeScanner_ValueItemType.DateTimeExpire: DateWarrantedOut = (DateTime)v.ValueObj; break;
                        // Serial number items whose Key is not "21" are ignored.
                        case BarcodeCommon.enm_BarCodeScanner_ValueItemType.SerialNumber: if (v.Key == "21") SerialNumber = v.ValueText; break;
                    }
                }

                ex.Result = true;
                return ex;
            }
            catch (Exception ex2)
            {
                return ZalvonoException.Get(message: string.Format("Chyba pri napĺňaní údajov sériového čísla z čiarového kódu. {0}", ex2.Message));
            }
        }
    }
}
