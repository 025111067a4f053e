/*
 * Holds common application settings: currency, stock selection, price level, VAT type and rates,
 * and document price rounding. The constructor keeps a reference to the owning AppConfiguration
 * and sets both price decimal-place settings to 4. Every other value keeps its type default until
 * a caller sets it. Dispose only sets a flag.
 */
using System;

namespace Solletia.OBERON.ApplicationEnvironment;

public class AppConfiguration_Common : IDisposable
{
    /// <summary>
    /// Определение констант
    /// </summary>
    private const string SECTION_NAME = @"AppConfiguration_Common";

    /// <summary>
    /// Back-reference to the owning configuration, assigned once in the constructor.
    /// </summary>
    private AppConfiguration _AppConfiguration;

    public AppConfiguration_Common(AppConfiguration u_AppConfiguration)
    {
        try
        {
            //Places
            _AppConfiguration = u_AppConfiguration;

            //Document
            prp_Document_DecimalPlace_Price_WithoutVAT_Unit = 4;
            // Only these two settings get a non-default start value. The currency and stock
            // strings start null, and the numbers and VAT type start at 0.
            prp_Document_DecimalPlace_Price_WithVAT_Unit = 4;
        }
        catch (Exception ex)
        {
            Console.WriteLine("AppConfiguration_Common Constructor Error " + ex.Message);
        }
    }

    /// <summary>
    /// Currency Code
    /// </summary>
    public string CurrencyCode
    {
        get => prp_CurrencyCode;
        set => prp_CurrencyCode = value;
    }

    /// <summary>
    /// Currency Code Mark
    /// </summary>
    public string CurrencyCodeMark
    {
        get
        {
            // The comparisons are exact and case-sensitive. "EUR" gives "€" and "USD" gives "$".
            // Any other code, such as "eur" or "CZK", is returned unchanged, and a null code
            // returns null.
            if (CurrencyCode == @"EUR")
            {
                return "€";
            }

            if (CurrencyCode == @"USD")
            {
                return "$";
            }

            return CurrencyCode;
        }
    }

    /// <summary>
    /// Stock
    /// </summary>
    public string Stock
    {
        get => prp_Stock;
        set => prp_Stock = value;
    }

    public int StockIDNum
    {
        get => prp_StockIDNum;
        set => prp_StockIDNum = value;
    }

    /// <summary>
    /// Starts at 0, and the setter accepts any int without checks.
    /// </summary>
    public int PriceLevel { get; set; }

    public enum enm_VAT_Level
    {
        VAT_None = 0,

        VAT_Upper = 1,

        VAT_Lower = 2
    }

    /// <summary>
    /// Monthly and Quarterly take implicit values 1 and 2 after VAT_None = 0, and
    /// VAT_None_OnlyRegistration is set to 9 explicitly. An unset VAT_Type therefore reads as
    /// VAT_None (0), not NotDefined (-1).
    /// </summary>
    public enum enm_VAT_Type
    {
        NotDefined = -1,

        VAT_None = 0,

        Monthly,

        Quarterly,

        VAT_None_OnlyRegistration = 9
    }
    public enm_VAT_Type VAT_Type
    {
        get => prp_VAT_Type;
        set => prp_VAT_Type = value;
    }

    /// <summary>
    /// A byte, so the upper rate is limited to whole numbers from 0 to 255 and starts at 0.
    /// </summary>
    public byte VATRateUpper
    {
        get => prp_VATRateUpper;
        set => prp_VATRateUpper = value;
    }

    public byte VATRateLower
    {
        get => prp_VATRateLower;
        set => prp_VATRateLower = value;
    }

    /// <summary>
    ///   Настройка числа дополнительных усекаемых разрядов после запятой для отображения цен без учёта НДС
    /// </summary>
    /// <returns>
    ///   (сбайт)
    /// </returns>
    public sbyte Document_DecimalPlace_Price_WithoutVAT_Unit
    {
        // Signed, so the setter accepts values from -128 to 127 with no range check.
        get => prp_Document_DecimalPlace_Price_WithoutVAT_Unit;
        set => prp_Document_DecimalPlace_Price_WithoutVAT_Unit = value;
    }

    /// <summary>
    ///   Настройка числа дополнительных усекаемых разрядов после запятой для отображения цен с учётом НДС
    /// </summary>
    /// <returns>
    ///   (сбайт)
    /// </returns>
    public sbyte Document_DecimalPlace_Price_WithVAT_Unit
    {
        get => prp_Document_DecimalPlace_Price_WithVAT_Unit;
        set => prp_Document_DecimalPlace_Price_WithVAT_Unit = value;
    }

    #region "Destructors"

    /// <summary>
    /// Nothing is released when disposing is true. The flag only makes repeated calls do nothing.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            if (disposing)
            { }

            disposedValue = true;
        }
    }

    public void Dispose()
    {
        Dispose(true);
    }

    #endregion

    #region "Private"

    private string prp_CurrencyCode;

    private string prp_Stock;

    private int prp_StockIDNum;

    private enm_VAT_Type prp_VAT_Type;

    private byte prp_VATRateUpper;

    private byte prp_VATRateLower;

    private sbyte prp_Document_DecimalPlace_Price_WithoutVAT_Unit;

    private sbyte prp_Document_DecimalPlace_Price_WithVAT_Unit;

    private bool disposedValue;

    #endregion
}
