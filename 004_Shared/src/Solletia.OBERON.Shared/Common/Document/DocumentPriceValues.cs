/*
 * Keeps the price recapitulation of a document in two parallel sets of fields: one in the document
 * currency and one, prefixed FC_, in a foreign currency. Each set holds the zero, lower and upper
 * VAT bases, the VAT amounts, a rounding, the total, the advances and the amount to pay.
 * Prices_Calculating_From_Items rebuilds every sum from the items given to Set_Items or ItemAdd,
 * then reconciles the fields with the item totals and reports any gaps as warnings. Once
 * _Prices_Calculating_Flag is true, most price setters run a fixed chain of Prices_Calculating
 * actions that re-split and re-sum the other fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solletia.OBERON.ApplicationEnvironment;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Solletia.Basic.Exceptions;
using Solletia.Basic;
using Solletia.OBERON.Basic.Common.VAT;

namespace Solletia.OBERON.Shared.Common.Document
{
    /// <summary>
    /// Třída definující ceny jako třída pro doklady !!! pro cizi menu tu neni pouzite zaokrouhleni podle Itemu, ale zaokrouhleni na 2 desetinna mista
    /// </summary>
    public class DocumentPriceValues : IDisposable, INotifyPropertyChanged
    {
        #region >>> PROPERTIES <<<



        #region >>> AppConfiguration <<<

        /// <summary>
        /// Configuration given to the constructor; it can be null, and then the constructor leaves
        /// CurrencyCode null and both VAT rates at 0.
        /// </summary>
        private AppConfiguration prp_AppConfiguration;

        #endregion >>> AppConfiguration <<<



        #region >>> Prices_Calculating_Flag <<<

        /// <summary>
        /// Gate for the setter cascades, false on a new object. While false, assigning a price only
        /// stores it. While true, the setters of bases, VAT amounts, rounding, totals and
        /// Price_Payment_Advance call Prices_Calculating.
        /// </summary>
        private bool prp_Prices_Calculating_Flag;

        #endregion >>> Prices_Calculating_Flag <<<



        #region >>> Price_User_Input_Currency_Mode <<<

        /// <summary>
        /// Zadávanie celkových súm dokladu v cudzej mene, tento parameter rozhodne o tom, či sa meni konverzný kurz.
        /// </summary>
        private OBERON.Shared.Common.Document.DocumentItem.enm_Price_UserInput_CurrencyMode prp_Price_User_Input_Currency_Mode;

        #endregion >>> Price_User_Input_Currency_Mode <<<



        #region >>> Prices_Calculation_Mode_Rounding_PriceTotal <<<

        private enm_PricesCalculation_Mode_RoundingPriceTotal prp_Prices_Calculation_Mode_Rounding_PriceTotal;

        #endregion >>> Prices_Calculation_Mode_Rounding_PriceTotal <<<



        #region >>> Prices_Calculation_Mode <<<

        /// <summary>
        /// Read by Prices_Calculating: ColnyDlh leaves the lower and upper bases out of the totals,
        /// and AccountingBook_Payment changes how Change_PriceTotal spreads a newly typed total
        /// over the parts.
        /// </summary>
        private enm_PricesCalculation_Mode prp_Prices_Calculation_Mode;

        #endregion >>> Prices_Calculation_Mode <<<



        #region >>> FC_Price_ToPay <<<

        /// <summary>
        /// Foreign amount to pay. CalculateSumFC_Total and Prices_Calculating_From_Items write it
        /// as FC_Price_Total minus FC_Price_Payment_Advance.
        /// </summary>
        private decimal prp_FC_Price_ToPay;

        #endregion >>> FC_Price_ToPay <<<



        #region >>> FC_Price_Payment_Advance <<<

        /// <summary>
        /// Foreign advances. Prices_Calculating_From_Items adds up the FC gross price of each
        /// Advance item with its sign reversed.
        /// </summary>
        private decimal prp_FC_Price_Payment_Advance;

        #endregion >>> FC_Price_Payment_Advance <<<



        #region >>> Price_ToPay <<<

        /// <summary>
        /// Domestic amount to pay. CalculateSum_Total, CalculateSum_CorrectRounding and
        /// Prices_Calculating_From_Items write it as Price_Total minus Price_Payment_Advance.
        /// </summary>
        private decimal prp_Price_ToPay;

        #endregion >>> Price_ToPay <<<



        #region >>> Price_Payment_Advance <<<

        /// <summary>
        /// Domestic advances, summed from Advance items with reversed sign; they are subtracted
        /// from the total to give Price_ToPay and are not part of Price_Total.
        /// </summary>
        private decimal prp_Price_Payment_Advance;

        #endregion >>> Price_Payment_Advance <<<



        #region >>> VAT_Rate_Lower <<<

        /// <summary>
        /// Lower VAT rate from the configuration. An item lands in the lower base and VAT fields
        /// only when its VAT_Rate equals this value and does not equal the upper rate, because the
        /// upper rate is tested first.
        /// </summary>
        private byte prp_VAT_Rate_Lower;

        #endregion >>> VAT_Rate_Lower <<<



        #region >>> VAT_Rate_Upper <<<

        /// <summary>
        /// Upper VAT rate in percent; Change_PriceTotal divides it by 100m when it splits a typed
        /// total. A value of 0 makes that split put the whole total into the zero base.
        /// </summary>
        private byte prp_VAT_Rate_Upper;

        #endregion >>> VAT_Rate_Upper <<<



        #region >>> FC_ExchangeAmount <<<

        /// <summary>
        /// Units of foreign currency the exchange rate refers to. In this class only the
        /// FC_CurrencyCode setter writes it, and only when the code is null or empty.
        /// </summary>
        private int prp_FC_ExchangeAmount;

        #endregion >>> FC_ExchangeAmount <<<



        #region >>> FC_IsInverseExchangeRate <<<

        private bool prp_FC_IsInverseExchangeRate;

        #endregion >>> FC_IsInverseExchangeRate <<<



        #region >>> FC_Price_Rounding <<<

        /// <summary>
        /// Foreign rounding that closes the gap between the summed FC bases and VAT and
        /// FC_Price_Total. CalculateSumFC_Rounding and ChangeFC_PriceTotal recompute it, and the
        /// reconciliation in Prices_Calculating_From_Items adjusts it.
        /// </summary>
        private decimal prp_FC_Price_Rounding;

        #endregion >>> FC_Price_Rounding <<<



        #region >>> FC_Code <<<

        private string prp_FC_Code;

        #endregion >>> FC_Code <<<



        #region >>> FC_ExchangeRate <<<

        private decimal prp_FC_ExchangeRate;

        #endregion >>> FC_ExchangeRate <<<



        #region >>> CurrencyCode <<<

        /// <summary>
        /// Document currency. It starts as the configured currency and is compared with
        /// FC_CurrencyCode in IsForeignCurrency.
        /// </summary>
        private string prp_CurrencyCode;

        #endregion >>> CurrencyCode <<<



        #region >>> FC_CurrencyCode <<<

        /// <summary>
        /// Foreign currency of the document. A null, empty or blank value, or one equal to a home
        /// currency, makes IsForeignCurrency false.
        /// </summary>
        private string prp_FC_CurrencyCode;

        #endregion >>> FC_CurrencyCode <<<



        #region >>> FC_Price_VAT_Base_Zero <<<

        private decimal prp_FC_Price_VAT_Base_Zero;

        #endregion >>> FC_Price_VAT_Base_Zero <<<



        #region >>> Price_VAT_Base_Zero <<<

        /// <summary>
        /// Sum of zero-rate items taken at their gross price, since there is no VAT to remove.
        /// ConvertToNoVAT and a VAT_None configuration also fold other amounts into this field.
        /// </summary>
        private decimal prp_Price_VAT_Base_Zero;

        #endregion >>> Price_VAT_Base_Zero <<<



        #region >>> FC_Price_VAT_Base_Lower <<<

        private decimal prp_FC_Price_VAT_Base_Lower;

        #endregion >>> Price_VAT_Base_Lower <<<



        #region >>> FC_Price_VAT_Base_Upper <<<

        private decimal prp_FC_Price_VAT_Base_Upper;

        #endregion >>> FC_Price_VAT_Base_Upper <<<



        #region >>> FC_Price_VAT_Upper <<<

        private decimal prp_FC_Price_VAT_Upper;

        #endregion >>> FC_Price_VAT_Upper <<<



        #region >>> FC_Price_Total <<<

        private decimal prp_FC_Price_Total;

        #endregion >>> FC_Price_Total <<<



        #region >>> FC_Price_VAT_Lower <<<

        private decimal prp_FC_Price_VAT_Lower;

        #endregion >>> FC_Price_VAT_Lower <<<



        #region >>> Price_Rounding <<<

        /// <summary>
        /// Domestic rounding. It is part of every sum that forms Price_Total, but Change_PriceTotal
        /// leaves it out when it computes a new rounding from a typed total.
        /// </summary>
        private decimal prp_Price_Rounding;

        #endregion >>> Price_Rounding <<<



        #region >>> Price_VAT_Base_Lower <<<

        private decimal prp_Price_VAT_Base_Lower;

        #endregion >>> Price_VAT_Base_Lower <<<



        #region >>> Price_VAT_Lower <<<

        private decimal prp_Price_VAT_Lower;

        #endregion >>> Price_VAT_Lower <<<



        #region >>> Price_VAT_Upper <<<

        private decimal prp_Price_VAT_Upper;

        #endregion >>> Price_VAT_Upper <<<



        #region >>> Price_VAT_Base_Upper <<<

        private decimal prp_Price_VAT_Base_Upper;

        #endregion >>> Price_VAT_Base_Upper <<<



        #region >>> Price_Total <<<

        /// <summary>
        /// Domestic total with VAT. CalculateSum_Total sets it from the parts, rounded to 2
        /// decimals.
        /// </summary>
        private decimal prp_Price_Total;

        #endregion >>> Price_Total <<<



        #region >>> Discount_Value <<<

        /// <summary>
        /// Total discount over all items. Only Prices_Calculating_From_Items fills it and only
        /// Prices_Clear resets it; Discount_Percento derives the percentage from it.
        /// </summary>
        private decimal prp_Discount_Value;

        #endregion >>> Discount_Value <<<



        #region >>> FieldMapping_Mode <<<

        /// <summary>
        /// Get-only and initialized to None; the constructor does not assign it, so it stays None
        /// for the object's lifetime.
        /// </summary>
        public enm_FieldMapping_Mode _FieldMapping_Mode { get; } = enm_FieldMapping_Mode.None;

        #endregion >>> FieldMapping_Mode <<<



        #endregion >>> PROPERTIES <<<



        #region >>> CONSTRUCTOR & DISPOSE <<<

        /// <summary>
        /// Creates an empty item list so ItemAdd works right away, keeps the configuration, and
        /// copies the home currency and both VAT rates from it. Any exception is only written to
        /// the console, so the object keeps whatever state it reached.
        /// </summary>
        public DocumentPriceValues(AppConfiguration u_AppConfiguration)
        {
            try
            {
                lc_DocumentItems = new List<DocumentItem>();

                prp_AppConfiguration = u_AppConfiguration;

                if (u_AppConfiguration != null)
                {
                    prp_CurrencyCode = u_AppConfiguration.Common.CurrencyCode;
                    prp_VAT_Rate_Upper = u_AppConfiguration.Common.VATRateUpper;
                    prp_VAT_Rate_Lower = u_AppConfiguration.Common.VATRateLower;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// The first call sets disposedValue and later calls do nothing. The items are not disposed
        /// here; ItemsClear is the method that disposes them.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        #endregion >>> CONSTRUCTOR & DISPOSE <<<



        #region >>> DOCUMENT ITEMS <<<

        /// <summary>
        /// Items the recapitulation is built from. Set_Items stores the caller's list object
        /// itself, while ItemAdd appends the result of Clone.
        /// </summary>
        private List<DocumentItem> lc_DocumentItems { get; set; }

        #endregion >>> DOCUMENT ITEMS <<<



        #region >>> CALCULATING PROPERTIES <<<

        /// <summary>
        /// Konfiguracná trieda
        /// </summary>
        public AppConfiguration _AppConfiguration
        {
            get
            {
                return prp_AppConfiguration;
            }
        }

        /// <summary>
        /// True - kalkulacia prebieha, false - kalkulacia neprebieha
        /// </summary>
        public bool _Prices_Calculating_Flag
        {
            get
            {
                return prp_Prices_Calculating_Flag;
            }
            // Switching the flag on recalculates nothing by itself. Values already stored stay as
            // they are until a cascading setter or Prices_Calculating_From_Items runs.
            set
            {
                prp_Prices_Calculating_Flag = value;
            }
        }

        /// <summary>
        /// Zadávanie celkových súm dokladu v cudzej mene, tento parameter rozhodne o tom, či sa menu konversný kurz.
        /// </summary>
        public OBERON.Shared.Common.Document.DocumentItem.enm_Price_UserInput_CurrencyMode _Price_User_Input_Currency_Mode
        {
            get
            {
                return prp_Price_User_Input_Currency_Mode;
            }
            set
            {
                prp_Price_User_Input_Currency_Mode = value;
            }
        }

        /// <summary>
        /// zaokruhlovani ceny celkem
        /// </summary>
        public enm_PricesCalculation_Mode_RoundingPriceTotal _Prices_Calculation_Mode_Rounding_PriceTotal
        {
            get
            {
                return prp_Prices_Calculation_Mode_Rounding_PriceTotal;
            }
            set
            {
                prp_Prices_Calculation_Mode_Rounding_PriceTotal = value;
            }
        }

        /// <summary>
        /// zpusob vypoctu
        /// </summary>
        public enm_PricesCalculation_Mode _Prices_Calculation_Mode
        {
            get
            {
                return prp_Prices_Calculation_Mode;
            }
            set
            {
                prp_Prices_Calculation_Mode = value;
            }
        }

        /// <summary>
        /// Priznak vypocitany na zaklade LMV a CurrencyCode. (Priznak systemovy, vypocitava sa.)
        /// Pokud je priznak True tak pozadujem vypocitat pole v cudzej mene ktore sa samo nerozepocita.
        /// </summary>
        public bool IsForeignCurrency
        {
            get
            {
                // The foreign code counts only when it is non-blank (the Trim check catches
                // whitespace-only codes) and differs from the currency in
                // _AppConfiguration.Common.
                if (prp_FC_CurrencyCode == null || string.Empty == prp_FC_CurrencyCode || string.Empty == prp_FC_CurrencyCode.Trim() || prp_FC_CurrencyCode == _AppConfiguration.Common.CurrencyCode)
                {
                    return false;
                }

                // A null document currency is compared as an empty string, which a non-blank code
                // never equals. Example: configuration EUR, CurrencyCode EUR and FC_CurrencyCode
                // USD pass both checks and give true; FC_CurrencyCode EUR already stops at the
                // first check.
                if ((prp_CurrencyCode ?? string.Empty) == prp_FC_CurrencyCode)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// celkem k uhrade
        /// </summary>
        public decimal FC_Price_ToPay
        {
            get
            {
                return prp_FC_Price_ToPay;
            }
            set
            {
                // Only stores the value; the next CalculateSumFC_Total overwrites it.
                prp_FC_Price_ToPay = value;
            }
        }

        /// <summary>
        /// prijate / vydane zalohy
        /// </summary>
        public decimal FC_Price_Payment_Advance
        {
            get
            {
                return prp_FC_Price_Payment_Advance;
            }
            // Unlike Price_Payment_Advance, this setter triggers no recalculation, so
            // FC_Price_ToPay reflects the new advance only after CalculateSumFC_Total runs.
            set
            {
                prp_FC_Price_Payment_Advance = value;
            }
        }

        /// <summary>
        /// celkem k uhrade
        /// </summary>
        public decimal Price_ToPay
        {
            get
            {
                return prp_Price_ToPay;
            }
            // Only stores the value; CalculateSum_Total and CalculateSum_CorrectRounding overwrite
            // it from the total and the advance.
            set
            {
                prp_Price_ToPay = value;
            }
        }

        /// <summary>
        /// prijate / vydane zalohy
        /// </summary>
        public decimal Price_Payment_Advance
        {
            get
            {
                return prp_Price_Payment_Advance;
            }
            set
            {
                prp_Price_Payment_Advance = value;

                // The advance is not part of either total, but both totals are recomputed because
                // CalculateSum_Total and CalculateSumFC_Total also rewrite the two amounts to pay
                // from the advance fields.
                if (prp_Prices_Calculating_Flag)
                {
                    Prices_Calculating(enm_PriceCalculation.CalculateSum_Total);
                    Prices_Calculating(enm_PriceCalculation.CalculateSumFC_Total);

                    Prices_Calculating(enm_PriceCalculation.ConvertPrices_To_ForeignCurrency);
                }
            }
        }

        /// <summary>
        /// zakladna sadzba DPH
        /// </summary>
        public byte VAT_Rate_Lower
        {
            get
            {
                return prp_VAT_Rate_Lower;
            }
            set
            {
                // Changing a rate recalculates nothing. Existing sums keep their old split until
                // the items are processed again.
                prp_VAT_Rate_Lower = value;
            }
        }

        /// <summary>
        /// stupnovana sadzba DPH
        /// </summary>
        public byte VAT_Rate_Upper
        {
            get
            {
                return prp_VAT_Rate_Upper;
            }
            set
            {
                // Same as the lower rate: no recalculation. Note that Change_PriceTotal and
                // ChangeFC_PriceTotal read this rate when they split a typed total.
                prp_VAT_Rate_Upper = value;
            }
        }

        /// <summary>
        /// Hodnota 'FC_ExchangeAmount' je prebrana z ciselniku 'DR_Currency', bud z polozky 'CM_Currency_Default' (v zalozke 'Cudzi mena' v aktivnom riadku ctverce ciselnika 'CM_Currency') alebo z polozky 'FC_ExchangeAmount_Default' (v zalozke 'Cudzi mena' v ciselniku 'DR_Currency' v aktivnom riadku ctverce ciselnika).
        /// Format hodnoty je: 'CM_Currency.ExchangeAmount CM_Currency.FC_Code = CM_Currency.FC_ExchangeRate CM_Currency.CurrencyCode' (napr. '1000 JPY = 0,16 EUR').
        /// Pokud je pole 'CM_Dokument.FC_CurrencyCode' prazdne alebo rovne vybranej hodnote mene v poli 'CM_Dokument.CurrencyCode' (teda cudzia mena je nastavena ako aktualna tuzemska mena), tak do pola 'CM_Dokument.FC_ExchangeAmount' bude nastavena hodnota '1'.
        /// </summary>
        public int FC_ExchangeAmount
        {
            get
            {
                return prp_FC_ExchangeAmount;
            }
        }

        /// <summary>
        /// Hodnota 'FC_IsInverseExchangeRate' je prebrana z ciselniku 'DR_Currency', bud z polozky 'CM_Currency_Default' (v zalozke 'Cudzi mena' v aktivnom riadku ctverce ciselnika 'CM_Currency') alebo z polozky 'FC_IsInverseExchangeRate_Default' (v zalozke 'Cudzi mena' v ciselniku 'DR_Currency' v aktivnom riadku ctverce ciselnika).
        /// Pokud je pole 'CM_Dokument.FC_CurrencyCode' prazdne alebo rovne vybranej hodnote mene v poli 'CM_Dokument.CurrencyCode' (teda cudzia mena je nastavena ako aktualna tuzemska mena), tak do pola 'CM_Dokument.FC_IsInverseExchangeRate' bude nastavena hodnota 'false' (nezaskrtnute).
        /// </summary>
        public bool FC_IsInverseExchangeRate
        {
            get
            {
                return prp_FC_IsInverseExchangeRate;
            }
        }

        /// <summary>
        /// zaokrouhleni items u cizi meny
        /// </summary>
        public decimal FC_Price_Rounding
        {
            get
            {
                return prp_FC_Price_Rounding;
            }
            set
            {
                prp_FC_Price_Rounding = value;

                // ChangeFC_PriceRounding has no case in Prices_Calculating and reaches only the
                // default branch and its closing domestic rounding. The new rounding enters
                // FC_Price_Total through CalculateSumFC_Total.
                if (prp_Prices_Calculating_Flag)
                {
                    Prices_Calculating(enm_PriceCalculation.ChangeFC_PriceRounding);
                    Prices_Calculating(enm_PriceCalculation.CalculateSumFC_Total);

                    Prices_Calculating(enm_PriceCalculation.ConvertPricesFC_To_DefaultCurrency);
                }
            }
        }

        /// <summary>
        /// Hodnota 'FC_Code' je prebrana z ciselniku 'DR_Currency', bud z polozky 'CM_Currency_Default' (v zalozke 'Cudzi mena' v aktivnom riadku ctverce ciselnika 'CM_Currency') alebo z polozky 'FC_Code' (v zalozke 'Cudzi mena' v ciselniku 'DR_Currency' v aktivnom riadku ctverce ciselnika).
        /// Pokud je pole 'CM_Dokument.FC_CurrencyCode' prazdne alebo rovne vybranej hodnote mene v poli 'CM_Dokument.CurrencyCode' (teda cudzia mena je nastavena ako aktualna tuzemska mena), tak do pola 'CM_Dokument.FC_Code' bude nastavena hodnota 'CM_Dokument.CurrencyCode'.
        /// </summary>
        public string FC_Code
        {
            get
            {
                return prp_FC_Code;
            }
            set
            {
                prp_FC_Code = value;
            }
        }

        /// <summary>
        /// Hodnota 'FC_ExchangeRate' je prebrana z ciselniku 'DR_Currency', bud z polozky 'CM_Currency_Default' (v zalozke 'Cudzi mena' v aktivnom riadku ctverce ciselnika 'CM_Currency') alebo z polozky 'FC_ExchangeRate_Default' (v zalozke 'Cudzi mena' v ciselniku 'DR_Currency' v aktivnom riadku ctverce ciselnika).
        /// Pokud je pole 'CM_Dokument.FC_CurrencyCode' prazdne alebo rovne vybranej hodnote mene v poli 'CM_Dokument.CurrencyCode' (teda cudzia mena je nastavena ako aktualna tuzemska mena), tak do pola 'CM_Dokument.FC_ExchangeRate' bude nastavena hodnota '1'.
        /// </summary>
        public decimal FC_ExchangeRate
        {
            get
            {
                return prp_FC_ExchangeRate;
            }
            set
            {
                prp_FC_ExchangeRate = value;
            }
        }

        /// <summary>
        /// kod meny v cislenriku
        /// </summary>
        public string CurrencyCode
        {
            get
            {
                return prp_CurrencyCode;
            }
            set
            {
                // Changing the document currency does not reset any FC field; it only affects the
                // result of IsForeignCurrency.
                prp_CurrencyCode = value;
            }
        }

        /// <summary>
        /// cizi menova zmena v doklady
        /// </summary>
        public string FC_CurrencyCode
        {
            get
            {
                return prp_FC_CurrencyCode;
            }
            set
            {
                prp_FC_CurrencyCode = value;

                // Clearing the foreign currency resets the exchange amount to 1 and the inverse
                // flag to false, while a non-empty code leaves both unchanged. These are the only
                // writes to the two fields in this class, since their properties have no setter.
                if (string.IsNullOrEmpty(prp_FC_CurrencyCode))
                {
                    prp_FC_ExchangeAmount = 1;
                    prp_FC_IsInverseExchangeRate = false;
                }
            }
        }

        /// <summary>
        /// zaklad ceny 0% FC
        /// </summary>
        public decimal FC_Price_VAT_Base_Zero
        {
            get
            {
                return prp_FC_Price_VAT_Base_Zero;
            }
            set
            {
                prp_FC_Price_VAT_Base_Zero = value;

                // A zero-rate base needs no VAT split, so only the FC total and FC_Price_ToPay are
                // recomputed.
                if (prp_Prices_Calculating_Flag)
                {
                    Prices_Calculating(enm_PriceCalculation.CalculateSumFC_Total);
                    Prices_Calculating(enm_PriceCalculation.ConvertPricesFC_To_DefaultCurrency);
                }
            }
        }

        /// <summary>
        /// zaklad ceny 0%
        /// </summary>
        public decimal Price_VAT_Base_Zero
        {
            get
            {
                return prp_Price_VAT_Base_Zero;
            }
            set
            {
                prp_Price_VAT_Base_Zero = value;

                // A zero-rate base needs no VAT split, so only Price_Total and Price_ToPay are
                // recomputed from the parts.
                if (prp_Prices_Calculating_Flag)
                {
                    Prices_Calculating(enm_PriceCalculation.CalculateSum_Total);

                    Prices_Calculating(enm_PriceCalculation.ConvertPrices_To_ForeignCurrency);
                }
            }
        }

        /// <summary>
        /// zaklad ceny low FC
        /// </summary>
        public decimal FC_Price_VAT_Base_Lower
        {
            get
            {
                return prp_FC_Price_VAT_Base_Lower;
            }
            set
            {
                prp_FC_Price_VAT_Base_Lower = value;

                // The order matters. The lower FC VAT is first derived from the new base, then the
                // FC rounding is rebuilt from bases plus VAT, and only then the total is summed,
                // so the total already includes the fresh rounding.
                if (prp_Prices_Calculating_Flag)
                {
                    Prices_Calculating(enm_PriceCalculation.ChangeFC_Price_VAT_Base_Lower);

                    Prices_Calculating(enm_PriceCalculation.CalculateSumFC_Rounding);

                    Prices_Calculating(enm_PriceCalculation.CalculateSumFC_Total);
                    Prices_Calculating(enm_PriceCalculation.ConvertPricesFC_To_DefaultCurrency);
                }
            }
        }

        /// <summary>
        /// zaklad ceny upper FC
        /// </summary>
        public decimal FC_Price_VAT_Base_Upper
        {
            get
            {
                return prp_FC_Price_VAT_Base_Upper;
            }
            set
            {
                prp_FC_Price_VAT_Base_Upper = value;

                // Same chain as for the lower FC base, using the upper rate and upper VAT field.
                if (prp_Prices_Calculating_Flag)
                {
                    Prices_Calculating(enm_PriceCalculation.ChangeFC_Price_VAT_Base_Upper);

                    Prices_Calculating(enm_PriceCalculation.CalculateSumFC_Rounding);

                    Prices_Calculating(enm_PriceCalculation.CalculateSumFC_Total);
                    Prices_Calculating(enm_PriceCalculation.ConvertPricesFC_To_DefaultCurrency);
                }
            }
        }

        /// <summary>
        /// DPH upper FC
        /// </summary>
        public decimal FC_Price_VAT_Upper
        {
            get
            {
                return prp_FC_Price_VAT_Upper;
            }
            set
            {
                prp_FC_Price_VAT_Upper = value;

                // ChangeFC_Price_VAT_Upper and CalculateSumFC_Total_Rounding have no cases in
                // Prices_Calculating. In effect the typed VAT is kept, and the FC total becomes
                // bases plus VAT plus the existing rounding.
                if (prp_Prices_Calculating_Flag)
                {
                    Prices_Calculating(enm_PriceCalculation.ChangeFC_Price_VAT_Upper);

                    Prices_Calculating(enm_PriceCalculation.CalculateSumFC_Total_Rounding);

                    Prices_Calculating(enm_PriceCalculation.CalculateSumFC_Total);
                    Prices_Calculating(enm_PriceCalculation.ConvertPricesFC_To_DefaultCurrency);
                }
            }
        }

        /// <summary>
        /// cena celkem FC
        /// </summary>
        public decimal FC_Price_Total
        {
            get
            {
                return prp_FC_Price_Total;
            }
            set
            {
                prp_FC_Price_Total = value;

                // ChangeFC_PriceTotal either splits the typed total into base and VAT or turns the
                // gap into FC rounding. CalculateSumFC_Total then rebuilds FC_Price_Total from
                // those parts, so the stored total ends up as the 2-decimal sum.
                if (prp_Prices_Calculating_Flag)
                {
                    Prices_Calculating(enm_PriceCalculation.ChangeFC_PriceTotal);
                    Prices_Calculating(enm_PriceCalculation.CalculateSumFC_Total_Rounding);

                    Prices_Calculating(enm_PriceCalculation.CalculateSumFC_Total);
                    Prices_Calculating(enm_PriceCalculation.ConvertPricesFC_To_DefaultCurrency);
                }
            }
        }

        /// <summary>
        /// DPH low FC
        /// </summary>
        public decimal FC_Price_VAT_Lower
        {
            get
            {
                return prp_FC_Price_VAT_Lower;
            }
            set
            {
                prp_FC_Price_VAT_Lower = value;

                if (prp_Prices_Calculating_Flag)
                {
                    // As for the upper FC VAT: the action has no case of its own, so the typed
                    // lower VAT is kept and summed into the FC total.
                    Prices_Calculating(enm_PriceCalculation.ChangeFC_Price_VAT_Lower);

                    Prices_Calculating(enm_PriceCalculation.CalculateSumFC_Total_Rounding);

                    Prices_Calculating(enm_PriceCalculation.CalculateSumFC_Total);
                    Prices_Calculating(enm_PriceCalculation.ConvertPricesFC_To_DefaultCurrency);
                }
            }
        }

        /// <summary>
        /// zaokrouhleni items
        /// </summary>
        public decimal Price_Rounding
        {
            get
            {
                return prp_Price_Rounding;
            }
            set
            {
                prp_Price_Rounding = value;

                if (prp_Prices_Calculating_Flag)
                {
                    // Change_PriceRounding has no case of its own. The new rounding reaches
                    // Price_Total through CalculateSum_Total, which also refreshes Price_ToPay.
                    Prices_Calculating(enm_PriceCalculation.Change_PriceRounding);

                    Prices_Calculating(enm_PriceCalculation.CalculateSum_Total);

                    Prices_Calculating(enm_PriceCalculation.ConvertPrices_To_ForeignCurrency);
                }
            }
        }

        /// <summary>
        /// zaklad ceny low
        /// </summary>
        public decimal Price_VAT_Base_Lower
        {
            get
            {
                return prp_Price_VAT_Base_Lower;
            }
            set
            {
                prp_Price_VAT_Base_Lower = value;

                if (prp_Prices_Calculating_Flag)
                {
                    // Change_Price_VAT_Base_Lower derives the lower VAT from the new base. Unlike
                    // the FC chain, the rounding is not rebuilt, so the total is the parts plus
                    // the rounding already stored.
                    Prices_Calculating(enm_PriceCalculation.Change_Price_VAT_Base_Lower);

                    Prices_Calculating(enm_PriceCalculation.CalculateSum_Total);

                    Prices_Calculating(enm_PriceCalculation.ConvertPrices_To_ForeignCurrency);
                }
            }
        }

        /// <summary>
        /// DPH low
        /// </summary>
        public decimal Price_VAT_Lower
        {
            get
            {
                return prp_Price_VAT_Lower;
            }
            set
            {
                prp_Price_VAT_Lower = value;

                if (prp_Prices_Calculating_Flag)
                {
                    // Change_Price_VAT_Lower has no case of its own. The typed VAT is kept,
                    // rounded to 2 decimals by the closing step in Prices_Calculating, and added
                    // into the new total.
                    Prices_Calculating(enm_PriceCalculation.Change_Price_VAT_Lower);

                    Prices_Calculating(enm_PriceCalculation.CalculateSum_Total);

                    Prices_Calculating(enm_PriceCalculation.ConvertPrices_To_ForeignCurrency);
                }
            }
        }

        /// <summary>
        /// DPH upper
        /// </summary>
        public decimal Price_VAT_Upper
        {
            get
            {
                return prp_Price_VAT_Upper;
            }
            set
            {
                prp_Price_VAT_Upper = value;

                if (prp_Prices_Calculating_Flag)
                {
                    // Change_Price_VAT_Upper has no case either. The typed upper VAT survives
                    // unchanged apart from the closing rounding and flows into Price_Total.
                    Prices_Calculating(enm_PriceCalculation.Change_Price_VAT_Upper);

                    Prices_Calculating(enm_PriceCalculation.CalculateSum_Total);

                    Prices_Calculating(enm_PriceCalculation.ConvertPrices_To_ForeignCurrency);
                }
            }
        }

        /// <summary>
        /// zaklad ceny upper
        /// </summary>
        public decimal Price_VAT_Base_Upper
        {
            get
            {
                return prp_Price_VAT_Base_Upper;
            }
            set
            {
                prp_Price_VAT_Base_Upper = value;

                if (prp_Prices_Calculating_Flag)
                {
                    // Example with upper rate 20: setting 100.00 gives an upper VAT of 20.00 if
                    // Get_PriceWithVAT returns 120.00. Price_Total then becomes 120.00 plus any
                    // zero base, lower parts and rounding.
                    Prices_Calculating(enm_PriceCalculation.Change_Price_VAT_Base_Upper);

                    Prices_Calculating(enm_PriceCalculation.CalculateSum_Total);

                    Prices_Calculating(enm_PriceCalculation.ConvertPrices_To_ForeignCurrency);
                }
            }
        }

        /// <summary>
        /// cena celkem
        /// </summary>
        public decimal Price_Total
        {
            get
            {
                return prp_Price_Total;
            }
            set
            {
                prp_Price_Total = value;

                if (prp_Prices_Calculating_Flag)
                {
                    // Change_PriceTotal adjusts the parts to the typed total, and
                    // CalculateSum_Total sums them back. Example outside AccountingBook_Payment:
                    // parts of 120.00 and a typed 120.50 give a rounding of 0.50, and the
                    // recomputed total is again 120.50.
                    Prices_Calculating(enm_PriceCalculation.Change_PriceTotal);

                    Prices_Calculating(enm_PriceCalculation.CalculateSum_Total);

                    Prices_Calculating(enm_PriceCalculation.ConvertPrices_To_ForeignCurrency);
                }
            }
        }

        /// <summary>
        /// spocitana sleva
        /// </summary>
        public decimal Discount_Value
        {
            get
            {
                // Read-only; only Prices_Calculating_From_Items fills it and Prices_Clear resets
                // it.
                return prp_Discount_Value;
            }
        }

        /// <summary>
        /// provedena sleva v procentech
        /// </summary>
        public decimal Discount_Percento
        {
            get
            {
                // With no discount it returns 0 at once. Otherwise the discounted total is passed
                // as the supply price and the total before discount as the price, and
                // ItemProfitCalculating's Margin_Percento is returned. For example, a total of 90
                // with a discount of 10 compares 90 with 100.
                if (prp_Discount_Value == 0)
                {
                    return decimal.Zero;
                }

                ItemProfitCalculating lc_ItemProfitCalculating = new ItemProfitCalculating();

                lc_ItemProfitCalculating.Price_Supply_WithVAT = prp_Price_Total;
                lc_ItemProfitCalculating.Price_WithVAT = prp_Price_Total + prp_Discount_Value;

                return lc_ItemProfitCalculating.Margin_Percento;
            }
        }

        #endregion >>> CALCULATING PROPERTIES <<<





        /// <summary>
        /// Vrati listu koreponujici s pouzivanymi sazbami DPH podle nastaveni aplikace
        /// </summary>
        /// <returns></returns>
        public List<byte> VATRate_GetList()
        {
            // The order is upper rate, lower rate, then 0. Example: rates 20 and 10 give [20, 10,
            // 0], while a zero rate is skipped and 0 is still appended at the end. Under VAT_None
            // only [0] comes back, and equal non-zero rates would appear twice.
            List<byte> lc_VATRate_List = new List<byte>();

            try
            {
                // neplatci dph
                if (_AppConfiguration.Common.VAT_Type == AppConfiguration_Common.enm_VAT_Type.VAT_None)
                {
                    lc_VATRate_List.Add(Convert.ToByte(0));
                }
                else
                {
                    // stupnovana sazba dph
                    if (prp_VAT_Rate_Upper != 0)
                    {
                        lc_VATRate_List.Add(Convert.ToByte(prp_VAT_Rate_Upper));
                    }

                    // zakladni sazba dph
                    if (prp_VAT_Rate_Lower != 0)
                    {
                        lc_VATRate_List.Add(Convert.ToByte(prp_VAT_Rate_Lower));
                    }

                    // jakakoliv sazba dph, pro pripad externi neregistrace
                    lc_VATRate_List.Add(Convert.ToByte(0));
                }
            }
            catch (Exception ex)
            {
                // On an exception the list built so far is returned, possibly empty, rather than
                // null.
                Console.WriteLine("VATRate_GetList error : " + ex.Message);
            }

            return lc_VATRate_List;
        }


        /// <summary>
        /// Nastavi items dokladu pro vypocet i s prekalkulovanim celkovych sum dokladu.
        /// </summary>
        /// <param name="u_DocumentItemList"></param>
        /// <returns></returns>
        public ZalvonoException Set_Items(List<DocumentItem> u_DocumentItemList)
        {
            // The result starts from GetDefault and is then replaced by the outcome of
            // Prices_Calculating_From_Items, so any warnings set there reach the caller.
            ZalvonoException lc_Result = null;
            lc_Result = ZalvonoException.GetDefault();

            try
            {
                // The caller's list is kept by reference, so ItemsClear later disposes and empties
                // that same list. A null list makes the recalculation fail inside its own try: the
                // sums are already cleared and an error result is returned.
                lc_DocumentItems = u_DocumentItemList;

                lc_Result = Prices_Calculating_From_Items();
                if (!lc_Result.Result)
                {
                    return lc_Result;
                }

                // Reached only after a successful recalculation; setting Result again keeps any
                // warnings attached to it.
                lc_Result.Result = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                lc_Result = ZalvonoException.Get(string.Format("Chyba pri vytvárání nových súm dokladu. '{0}'", ex.Message));
            }

            return lc_Result;
        }

        /// <summary>
        /// Vyprazdni seznam items pro provedeni vypoctu cen a udela clear cen. DocumentItemsClear + DocumentPriceClear
        /// </summary>
        /// <returns></returns>
        public ZalvonoException ItemsClear()
        {
            ZalvonoException lc_Result = null;
            lc_Result = ZalvonoException.GetDefault();

            try
            {
                // A null list counts as already empty and is reported as success.
                if (lc_DocumentItems == null)
                {
                    lc_Result.Result = true;
                    return lc_Result;
                }

                // Every item is disposed and its slot set to null before the list is emptied. The
                // price fields are left as they are; Prices_Clear or a new Set_Items resets them.
                for (int i = 0; i <= lc_DocumentItems.Count - 1; i++)
                {
                    lc_DocumentItems[i].Dispose();
                    lc_DocumentItems[i] = null;
                }

                lc_DocumentItems.Clear();
                lc_Result.Result = true;

                return lc_Result;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                lc_Result = ZalvonoException.Get(string.Format("Chyba pri čistení položiek zo zoznamu. '{0}'", ex.Message));
            }

            return lc_Result;
        }

        /// <summary>
        /// Metoda prida do lokalniho seznamu cenovou polozku v in/out zadani -
        /// vyuziti u skriptu CashRegisterInvoice, Stock u pouzije primo metodu ItemsSet_From_DataBase
        /// </summary>
        /// <param name="u_DocumentItem"></param>
        /// <returns></returns>
        public ZalvonoException ItemAdd(DocumentItem u_DocumentItem)
        {
            ZalvonoException lc_Result = null;
            lc_Result = ZalvonoException.GetDefault();

            try
            {
                // A null item is reported as an error result rather than thrown.
                if (u_DocumentItem == null)
                {
                    lc_Result = ZalvonoException.Get("Chyba pri výpočte celkovej sumy dokladu. Objekt 'Document_PriceValues', chybný parameter funkcie 'DocumentItem'.");
                    return lc_Result;
                }

                // Stores the object returned by Clone, not the given instance. Adding an item does
                // not recalculate the sums; run Prices_Calculating_From_Items or Set_Items
                // afterwards.
                lc_DocumentItems.Add(u_DocumentItem.Clone(DocumentItem.enm_FieldMappingMode.None));

                lc_Result.Result = true;
                return lc_Result;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                lc_Result = ZalvonoException.Get(string.Format("Chyba pri výpočte celkovej sumy dokladu. '{0}'", ex.Message));
            }

            return lc_Result;
        }

        /// <summary>
        /// Urci prislusne ceny property / total price na zaklade items - metoda volana z property Prices_Calculating_Flag (pokud je true)
        /// </summary>
        /// <returns></returns>
        public ZalvonoException Prices_Calculating_From_Items()
        {
            ZalvonoException lc_Result = null;
            lc_Result = ZalvonoException.GetDefault();
            decimal lc_Diference;
            decimal lc_DecimalCheck;
            decimal lc_DecimalCheck_FC;

            decimal lc_Price_Total_Items;
            decimal lc_FC_Price_Total_Items;
            decimal lc_Price_VAT_Base_Upper_Items;
            decimal lc_Price_VAT_Base_Lower_Items;

            lc_Price_Total_Items = 0;
            lc_FC_Price_Total_Items = 0;
            lc_Price_VAT_Base_Upper_Items = 0;
            lc_Price_VAT_Base_Lower_Items = 0;

            try
            {
                // Every sum, including advances, rounding and discount, starts from zero, so
                // earlier manual input is discarded and the items become the only source.
                Prices_Clear();

                DocumentItem lc_DocumentItem = null;

                for (int i = 0; i <= lc_DocumentItems.Count - 1; i++)
                {
                    lc_DocumentItem = lc_DocumentItems[i];

                    // Advance items stay out of bases, totals and discount. Their gross price is
                    // added with reversed sign, so an advance line of -50.00 raises
                    // Price_Payment_Advance by 50.00 and later lowers Price_ToPay by 50.00.
                    if (lc_DocumentItem.ItemCalculateType == DocumentItem.enm_ItemCalculateTypes.Advance)
                    {
                        prp_Price_Payment_Advance += decimal.MinusOne * lc_DocumentItem.Price_WithVAT;
                        prp_FC_Price_Payment_Advance += decimal.MinusOne * lc_DocumentItem.FC_Price_WithVAT;
                        continue;
                    }

                    // Rates are matched by value in the order zero, upper, lower. A zero-rate item
                    // goes entirely into the zero base at its gross price.
                    if (lc_DocumentItem.VAT_Rate == 0)
                    {
                        prp_Price_VAT_Base_Zero += lc_DocumentItem.Price_WithVAT;
                        prp_FC_Price_VAT_Base_Zero += lc_DocumentItem.FC_Price_WithVAT;
                    }
                    else if (lc_DocumentItem.VAT_Rate == prp_VAT_Rate_Upper)
                    {
                        lc_Price_VAT_Base_Upper_Items += lc_DocumentItem.Price_WithVAT;

                        // The base is the item's own net price, but the VAT is recomputed from its
                        // gross price with the item's VAT decimal places. Base plus VAT can
                        // therefore differ slightly from the gross sum; the reconciliation below
                        // absorbs that gap.
                        prp_Price_VAT_Base_Upper += lc_DocumentItem.Price_WithoutVAT;
                        prp_FC_Price_VAT_Base_Upper += lc_DocumentItem.FC_Price_WithoutVAT;

                        decimal lc_PriceItem_VAT_Calculating = 0;
                        lc_PriceItem_VAT_Calculating = VAT_Calculating.Get_VAT_FromPriceWithVAT(lc_DocumentItem.Price_WithVAT, lc_DocumentItem.VAT_Rate, Convert.ToByte(lc_DocumentItem._DecimalPlace_Price_VAT));
                        prp_Price_VAT_Upper += lc_PriceItem_VAT_Calculating;

                        lc_PriceItem_VAT_Calculating = 0;
                        lc_PriceItem_VAT_Calculating = VAT_Calculating.Get_VAT_FromPriceWithVAT(lc_DocumentItem.FC_Price_WithVAT, lc_DocumentItem.VAT_Rate, Convert.ToByte(lc_DocumentItem._DecimalPlace_Price_VAT_FC));
                        prp_FC_Price_VAT_Upper += lc_PriceItem_VAT_Calculating;
                    }
                    else if (lc_DocumentItem.VAT_Rate == prp_VAT_Rate_Lower)
                    {
                        lc_Price_VAT_Base_Lower_Items += lc_DocumentItem.Price_WithVAT;

                        // Same split as for the upper rate: the item's net price goes into the
                        // base, and the VAT is computed from the gross price in each currency with
                        // that currency's decimal places.
                        prp_Price_VAT_Base_Lower += lc_DocumentItem.Price_WithoutVAT;
                        prp_FC_Price_VAT_Base_Lower += lc_DocumentItem.FC_Price_WithoutVAT;

                        decimal lc_PriceItem_VAT_Calculating = 0;
                        lc_PriceItem_VAT_Calculating = VAT_Calculating.Get_VAT_FromPriceWithVAT(lc_DocumentItem.Price_WithVAT, lc_DocumentItem.VAT_Rate, Convert.ToByte(lc_DocumentItem._DecimalPlace_Price_VAT));
                        prp_Price_VAT_Lower += lc_PriceItem_VAT_Calculating;

                        lc_PriceItem_VAT_Calculating = 0;
                        lc_PriceItem_VAT_Calculating = VAT_Calculating.Get_VAT_FromPriceWithVAT(lc_DocumentItem.FC_Price_WithVAT, lc_DocumentItem.VAT_Rate, Convert.ToByte(lc_DocumentItem._DecimalPlace_Price_VAT_FC));
                        prp_FC_Price_VAT_Lower += lc_PriceItem_VAT_Calculating;
                    }
                    else
                    {
                        // A rate matching neither configured rate nor zero stops the whole
                        // calculation. Its price is added to the zero base and an error naming the
                        // rate is returned at once; later items, both totals and the amounts to
                        // pay are not computed.
                        prp_Price_VAT_Base_Zero += lc_DocumentItem.Price_WithVAT;
                        prp_FC_Price_VAT_Base_Zero += lc_DocumentItem.FC_Price_WithVAT;

                        string lc_Warning_Message = "Prices_Calculating_From_Items - neznáma sadzba DPH: " + lc_DocumentItem.VAT_Rate.ToString();
                        lc_Result = ZalvonoException.Get(lc_Warning_Message);
                        return lc_Result;
                    }

                    if (lc_DocumentItem.Discount != decimal.Zero)
                    {
                        // Only items with a non-zero Discount contribute, each with the gap
                        // between its gross price before and after discount.
                        prp_Discount_Value += (lc_DocumentItem.Price_WithVAT_WithoutDiscount - lc_DocumentItem.Price_WithVAT);
                    }

                    // These gross item totals are the reference that the recapitulation fields are
                    // checked against.
                    lc_Price_Total_Items += lc_DocumentItem.Price_WithVAT;
                    lc_FC_Price_Total_Items += lc_DocumentItem.FC_Price_WithVAT;
                }

                prp_Discount_Value = Numerics.Round(prp_Discount_Value, 2, Numerics.enm_RoundType.MoveInDirectionFarFromZero);

                /// DOMACI MENA DOKLAD
                lc_DecimalCheck = prp_Price_VAT_Base_Zero
                                + prp_Price_VAT_Base_Lower
                                + prp_Price_VAT_Lower
                                + prp_Price_VAT_Base_Upper
                                + prp_Price_VAT_Upper
                                + prp_Price_Rounding;
                // Price_Rounding is still 0 here after Prices_Clear, so this is bases plus VAT
                // only, rounded to 4 decimals.
                lc_DecimalCheck = Numerics.Round(lc_DecimalCheck, Convert.ToByte(4), Numerics.enm_RoundType.MoveInDirectionFarFromZero); /// pro pripad drobnych zakokrouhlovacich chyb, ty se nakonec moc nepromitnou do prp_Price_Total

                /// zaokrouhleni slouzi pro srovnani rekapitulace ceny a prat_Price_Total
                lc_Diference = Numerics.Round(lc_Price_Total_Items - lc_DecimalCheck, 4, Numerics.enm_RoundType.MoveInDirectionFarFromZero);

                // The gap goes into the upper base if that is non-zero, else into the lower base,
                // else it is taken off a non-zero rounding. Example: items 120.00, upper base
                // 100.00 and upper VAT 20.01 give a gap of -0.01, so the base becomes 99.99. If no
                // target is non-zero, the gap stays and shows up in the warning below.
                if (lc_Diference != decimal.Zero) //dopocitani zaokrouhleni se podle poli ve SC dokladu!
                {
                    if (prp_Price_VAT_Base_Upper != decimal.Zero & lc_Diference != decimal.Zero)
                    {
                        prp_Price_VAT_Base_Upper += lc_Diference;
                        lc_Diference = 0;
                    }

                    if (prp_Price_VAT_Base_Lower != decimal.Zero & lc_Diference != decimal.Zero)
                    {
                        prp_Price_VAT_Base_Lower += lc_Diference;
                        lc_Diference = 0;
                    }

                    if (prp_Price_Rounding != decimal.Zero & lc_Diference != decimal.Zero)
                    {
                        prp_Price_Rounding -= lc_Diference;
                        lc_Diference = 0;
                    }
                }

                // Rebuilds Price_Total from the adjusted parts and rounds the domestic bases and
                // VAT to 2 decimals through the closing step of Prices_Calculating.
                Prices_Calculating(enm_PriceCalculation.CalculateSum_Total);

                // Any gap left at 2 decimals becomes a warning, not an error, and Result still
                // ends true.
                lc_Diference = Numerics.Round(lc_Price_Total_Items - prp_Price_Total, 2, Numerics.enm_RoundType.MoveInDirectionFarFromZero);

                if (lc_Diference != decimal.Zero)
                {
                    string lc_Warning_Message = "Chyba pri výpočte rekapitulácie súm dokladu, súčet základov a DPH celkového dokladu nie je súčtom položiek. Zistený rozdiel: " + lc_Diference.ToString();
                    lc_Result.SetWarning(lc_Warning_Message);
                }


                /// ZAHRANICNI MENA DOKLAD
                lc_DecimalCheck_FC = prp_FC_Price_VAT_Base_Zero
                                   + prp_FC_Price_VAT_Base_Lower
                                   + prp_FC_Price_VAT_Lower
                                   + prp_FC_Price_VAT_Base_Upper
                                   + prp_FC_Price_VAT_Upper
                                   + prp_FC_Price_Rounding;
                // Same reconciliation in the foreign currency, using the FC fields and the items'
                // FC gross prices.
                lc_DecimalCheck_FC = Numerics.Round(lc_DecimalCheck_FC, Convert.ToByte(4), Numerics.enm_RoundType.MoveInDirectionFarFromZero); /// pro pripad drobnych zakokrouhlovacich chyb, ty se nakonec moc nepromitnou do prp_Price_Total

                // The gap goes into the upper FC base, else the lower FC base, else it is taken
                // off a non-zero FC rounding, the same order as in the domestic part.
                lc_Diference = Numerics.Round(lc_FC_Price_Total_Items - lc_DecimalCheck_FC, 4, Numerics.enm_RoundType.MoveInDirectionFarFromZero);

                if (lc_Diference != decimal.Zero) //dopocitani zaokrouhleni se podle poli ve SC dokladu!
                {
                    if (prp_FC_Price_VAT_Base_Upper != decimal.Zero & lc_Diference != decimal.Zero)
                    {
                        prp_FC_Price_VAT_Base_Upper += lc_Diference;
                        lc_Diference = 0;
                    }

                    if (prp_FC_Price_VAT_Base_Lower != decimal.Zero & lc_Diference != decimal.Zero)
                    {
                        prp_FC_Price_VAT_Base_Lower += lc_Diference;
                        lc_Diference = 0;
                    }

                    if (prp_FC_Price_Rounding != decimal.Zero & lc_Diference != decimal.Zero)
                    {
                        prp_FC_Price_Rounding -= lc_Diference;
                        lc_Diference = 0;
                    }
                }

                // Rebuilds FC_Price_Total and FC_Price_ToPay from the adjusted FC parts.
                Prices_Calculating(enm_PriceCalculation.CalculateSumFC_Total);

                // The FC check compares at 3 decimals while the domestic one uses 2, so a gap of
                // 0.001 is reported only for the foreign currency.
                lc_Diference = Numerics.Round(lc_FC_Price_Total_Items - prp_FC_Price_Total, 3, Numerics.enm_RoundType.MoveInDirectionFarFromZero);

                if (lc_Diference != decimal.Zero)
                {
                    string lc_Warning_Message = "Chyba pri výpočte rekapitulácie súm dokladu, súčet základov a DPH celkového dokladu v cudzej mene nie je súčtom položiek. Zistený rozdiel: " + lc_Diference.ToString();
                    lc_Result.SetWarning(lc_Warning_Message);
                }

                // Both amounts to pay are set again from the final totals and the advances summed
                // from the Advance items.
                prp_Price_ToPay = prp_Price_Total - prp_Price_Payment_Advance;
                prp_FC_Price_ToPay = prp_FC_Price_Total - prp_FC_Price_Payment_Advance;

                lc_Result.Result = true;

                return lc_Result;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                lc_Result = ZalvonoException.Get(string.Format("Chyba pri výpočte ceny dokladu. '{0}'", ex.Message));
            }

            return lc_Result;
        }

        /// <summary>
        /// enum parametru predavany do metody prici_calculating
        /// </summary>
        public enum enm_PriceCalculation
        {
            /// <summary>
            /// Actions understood by Prices_Calculating. Members without a case there fall to
            /// default and only trigger the closing domestic rounding:
            /// CalculateSumFC_Total_Rounding, Change_PriceRounding, the Change and ChangeFC
            /// VAT-amount members, ChangeFC_PriceRounding and Change_ExchangeRate.
            /// </summary>
            CalculateSum_Total,

            CalculateSum_CorrectRounding,

            CalculateSumFC_Total,

            CalculateSumFC_Total_Rounding,

            CalculateSumFC_Rounding,

            ConvertPrices_To_ForeignCurrency,

            ConvertPricesFC_To_DefaultCurrency,

            ConvertPricesFC_To_DefaultCurrency_NoVAT,

            Change_PriceTotal,

            Change_PriceRounding,

            Change_Price_VAT_Lower,

            Change_Price_VAT_Base_Lower,

            Change_Price_VAT_Upper,

            Change_Price_VAT_Base_Upper,

            ChangeFC_PriceTotal,

            ChangeFC_PriceRounding,

            ChangeFC_Price_VAT_Lower,

            ChangeFC_Price_VAT_Base_Lower,

            ChangeFC_Price_VAT_Upper,

            ChangeFC_Price_VAT_Base_Upper,

            Change_ExchangeRate,

            ConvertToNoVAT
        }

        public enum enm_PricesCalculation_Mode
        {
            /// <summary>
            /// Explicit numeric values. Among them, only ColnyDlh and AccountingBook_Payment change
            /// the results of the calculations in this class.
            /// </summary>
            Default = 0,
            AccountingBook = 90,
            AccountingBook_Payment = 91,
            ColnyDlh = 5
        }

        public enum enm_PricesCalculation_Mode_RoundingPriceTotal
        {
            /// <summary>
            /// None and DecimalPlace_0 share the value 0, so they compare equal, and converting 0
            /// back to a name may yield either one.
            /// </summary>
            [Description("Nezaokrúhľovať")]
            None = 0,
            [Description("Celé číslo")]
            DecimalPlace_0 = 0,
            [Description("Jedno desatinné miesto")]
            DecimalPlace_1 = 1,
            [Description("Dva desatinné miesta")]
            DecimalPlace_2 = 2,
            DecimalPlace_3 = 3,
            Halier_50 = 9
        }


        /// <summary>
        /// enum zpusobu ulozeni dat (mapovani na konktretni pole v DA/ST)
        /// </summary>
        public enum enm_FieldMapping_Mode
        {
            /// <summary>
            /// The values are explicit and not consecutive, so a number cast to this enum must be
            /// one of those listed here to match a member.
            /// </summary>
            None = 0,

            AccDouble_AccountingBook = 5,

            AccSingle_AccountingBook = 6,

            VAT_Book = 10,

            InvoicesIssued = 11,

            InvoicesReceived = 12,

            CashRegister_BillOpen = 21,

            CashRegister_BillJournal = 22,

            Stock_ReleaseNote = 31,

            Stock_ReceiveNote = 32,

            Stock_OrderIssued = 41,

            Stock_OrderReceived = 42
        }

        /// <summary>
        /// Provadi vypocet cen dokladu
        /// </summary>
        /// <param name="u_Action"></param>
        public void Prices_Calculating(enm_PriceCalculation u_Action)
        {
            decimal lc_DecimalCheck;
            decimal lc_Diference;

            // Both are 2 but kept apart. The first sets the decimals of a base split out of a
            // typed total; the second is passed to Get_PriceWithVAT and used by
            // CalculateSumFC_Rounding.
            sbyte lc_DecimalPlace_VAT_Calculating = 2; /// podle clanku: DPH standard se pocita na 2 mista
            sbyte lc_DecimalPlace_VAT_Recapitulation = 2; /// podle clanku: DPH standard se scita na 2 mista

            enm_PriceCalculation lc_Action = u_Action;

            switch (lc_Action)
            {

                #region >>> DOMÁCÍ MĚNA <<<

                case enm_PriceCalculation.CalculateSum_Total:

                    lc_DecimalCheck = 0;

                    /// cena celkem
                    if (prp_Prices_Calculation_Mode == enm_PricesCalculation_Mode.ColnyDlh)
                    {
                        // In ColnyDlh mode the lower and upper bases are left out, and only the
                        // zero base, VAT amounts and rounding form the total. Example: upper base
                        // 100.00, upper VAT 20.00 and rounding 0 give Price_Total 20.00 here and
                        // 120.00 in other modes.
                        lc_DecimalCheck = prp_Price_VAT_Base_Zero
                                        + prp_Price_VAT_Lower
                                        + prp_Price_VAT_Upper
                                        + prp_Price_Rounding;
                    }
                    else
                    {
                        lc_DecimalCheck = prp_Price_VAT_Base_Zero
                                        + prp_Price_VAT_Base_Lower
                                        + prp_Price_VAT_Lower
                                        + prp_Price_VAT_Base_Upper
                                        + prp_Price_VAT_Upper
                                        + prp_Price_Rounding;
                    }

                    lc_DecimalCheck = Numerics.Round(lc_DecimalCheck, Convert.ToByte(4), Numerics.enm_RoundType.MoveInDirectionFarFromZero); /// pro pripad drobnych zakokrouhlovacich chyb, ty se nakonec moc nepromitnou do prp_Price_Total

                    // The 4-decimal sum is rounded to 2 to give Price_Total, and Price_ToPay
                    // follows by subtracting the advance.
                    prp_Price_Total = Numerics.Round(lc_DecimalCheck, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
                    prp_Price_ToPay = prp_Price_Total - prp_Price_Payment_Advance;
                    break;

                #endregion >>> DOMÁCÍ MĚNA <<<



                #region >>> OPRAVA ZAOKROUHLENI <<<

                case enm_PriceCalculation.CalculateSum_CorrectRounding:

                    /// popisuje podminku 3 v operaci 2 ze clanku
                    ///    Jestliže je mezi součtem základů plus daň a cenou celkem včetně DPH nějaký rozdíl, postupuje se následovně:
                    ///  
                    ///a) pokud existuje pole pro základ ve druhé nebo první snížené sazbě, je mu odečten tento rozdíl, anebo 
                    ///b) pokud neexistuje pole ve druhé nebo první snížené sazbě, je rozdíl přičten k zaokrouhlení cen v dokladu.
                    
                    lc_DecimalCheck = 0;

                    // Uses all parts, with no ColnyDlh variant, because the goal is to make the
                    // parts match the Price_Total already stored.
                    lc_DecimalCheck = prp_Price_VAT_Base_Zero
                                    + prp_Price_VAT_Base_Lower
                                    + prp_Price_VAT_Lower
                                    + prp_Price_VAT_Base_Upper
                                    + prp_Price_VAT_Upper
                                    + prp_Price_Rounding;
                    lc_DecimalCheck = Numerics.Round(lc_DecimalCheck, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero); /// pro pripad drobnych zakokrouhlovacich chyb, ty se nakonec moc nepromitnou do prp_Price_Total

                    // The gap is taken off the upper base if that is non-zero, else the lower
                    // base, else the rounding; Price_Total itself stays. Example: Price_Total
                    // 108.00, upper base 90.01 and upper VAT 18.00 give a gap of 0.01, so the base
                    // becomes 90.00.
                    lc_Diference = Numerics.Round(lc_DecimalCheck - prp_Price_Total, 4, Numerics.enm_RoundType.MoveInDirectionFarFromZero);


                    if (lc_Diference != decimal.Zero)
                    {
                        if (prp_Price_VAT_Base_Upper != decimal.Zero & lc_Diference != decimal.Zero)
                        {
                            prp_Price_VAT_Base_Upper -= lc_Diference;
                            lc_Diference = 0;
                        }

                        if (prp_Price_VAT_Base_Lower != decimal.Zero & lc_Diference != decimal.Zero)
                        {
                            prp_Price_VAT_Base_Lower -= lc_Diference;
                            lc_Diference = 0;
                        }

                        if (prp_Price_Rounding != decimal.Zero & lc_Diference != decimal.Zero)
                        {
                            prp_Price_Rounding -= lc_Diference;
                            lc_Diference = 0;
                        }
                    }

                    prp_Price_ToPay = prp_Price_Total - prp_Price_Payment_Advance;
                    break;

                #endregion >>> OPRAVA ZAOKROUHLENI <<<



                #region >>> ZAHRANIČNÍ MĚNA <<<

                case enm_PriceCalculation.CalculateSumFC_Total:

                    lc_DecimalCheck = default(decimal);

                    /// cena celkem
                    if (prp_Prices_Calculation_Mode == enm_PricesCalculation_Mode.ColnyDlh)
                    {
                        // As in the domestic case, except that the sum goes straight to 2 decimals
                        // without a 4-decimal step, and the closing rounding of this method does
                        // not touch FC fields.
                        lc_DecimalCheck = prp_FC_Price_VAT_Base_Zero
                                        + prp_FC_Price_VAT_Lower
                                        + prp_FC_Price_VAT_Upper
                                        + prp_FC_Price_Rounding;
                    }
                    else
                    {
                        lc_DecimalCheck = prp_FC_Price_VAT_Base_Zero
                                        + prp_FC_Price_VAT_Base_Lower
                                        + prp_FC_Price_VAT_Lower
                                        + prp_FC_Price_VAT_Base_Upper
                                        + prp_FC_Price_VAT_Upper
                                        + prp_FC_Price_Rounding;
                    }
                    
                    prp_FC_Price_Total = Numerics.Round(lc_DecimalCheck, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
                    prp_FC_Price_ToPay = prp_FC_Price_Total - prp_FC_Price_Payment_Advance;
                    break;

                case enm_PriceCalculation.CalculateSumFC_Rounding:

                    lc_DecimalCheck = default(decimal);

                    // The FC rounding is rebuilt from scratch: bases plus VAT, without the old
                    // rounding, are rounded to 2 decimals, and the rounding is the rounded sum
                    // minus the exact sum, or 0 when they match. Setting an FC base therefore
                    // replaces an FC rounding typed by hand.
                    lc_DecimalCheck = prp_FC_Price_VAT_Base_Zero
                                    + prp_FC_Price_VAT_Base_Lower
                                    + prp_FC_Price_VAT_Lower
                                    + prp_FC_Price_VAT_Base_Upper
                                    + prp_FC_Price_VAT_Upper;

                    //zaokrouhlit cislo na pozadovany pocet desatinych mist nepreochazet bankovni zaokr.
                    lc_Diference = Numerics.Round(lc_DecimalCheck, Convert.ToByte(lc_DecimalPlace_VAT_Recapitulation), Numerics.enm_RoundType.MoveInDirectionFarFromZero);

                    if (lc_DecimalCheck != lc_Diference)
                    {
                        // provest zaokrouhleni rozdilu
                        prp_FC_Price_Rounding = Numerics.Round(lc_Diference - lc_DecimalCheck, 2, Numerics.enm_RoundType.MoveInDirectionFarFromZero);
                    }
                    else
                    {
                        prp_FC_Price_Rounding = 0; //cole v cizi mene tu muze byt 0,00
                    }

                    break;

                case enm_PriceCalculation.Change_PriceTotal:
                    // The parts without rounding decide the path. A VAT_None configuration
                    // overrides everything; a zero sum means the total was typed on an empty
                    // document and is split; otherwise the parts stay and the gap is absorbed.
                    lc_DecimalCheck = prp_Price_VAT_Base_Zero
                                    + prp_Price_VAT_Base_Lower
                                    + prp_Price_VAT_Lower
                                    + prp_Price_VAT_Base_Upper
                                    + prp_Price_VAT_Upper;

                    if (_AppConfiguration.Common.VAT_Type == AppConfiguration_Common.enm_VAT_Type.VAT_None)
                    {/// neplatce DPH
                        // Without VAT the whole total becomes the zero base, and every other part,
                        // including the rounding, is set to zero.
                        prp_Price_VAT_Lower = 0;
                        prp_Price_VAT_Upper = 0;

                        prp_Price_VAT_Base_Lower = 0;
                        prp_Price_VAT_Base_Upper = 0;

                        prp_Price_Rounding = 0;

                        prp_Price_VAT_Base_Zero = prp_Price_Total;
                    }
                    else
                    {
                        if (lc_DecimalCheck == 0)
                        {/// takhle se to rozpocita jenom pri manualnim zadavani ceny celem dokladu!!! 
                            /// zjistim, zda existuje aspon jedna sazba dph
                            if (prp_VAT_Rate_Upper == 0)
                            {
                                /// pokud jsou nastaveny vsechny sazby na 0, tak se vsechno jde do zaskrouhleni -  pri pouziti item cena je zaokrouhlena na 2 desatine mista
                                prp_Price_VAT_Base_Zero = prp_Price_Total;
                            }
                            else
                            {
                                /// jesli je prp_Price_VAT_Base_Upper rovnez 0, pak se vse, tak jako u (VAT standard) tak i u (VAT superstandard) hozi vsechno do zakladu prp_Price_VAT_Base_Upper
                                lc_DecimalCheck = prp_Price_Total / (1 + prp_VAT_Rate_Upper / 100m);

                                // With a non-zero upper rate the total is split into an upper base
                                // and VAT, and the lower rate plays no part. Example with rate 20
                                // and total 120.00: the base is 120.00 / 1.2 = 100.00.
                                prp_Price_VAT_Base_Upper = Numerics.Round(lc_DecimalCheck, Convert.ToByte(lc_DecimalPlace_VAT_Calculating), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
                                // VAT is taken as the remainder, so base plus VAT equals the typed
                                // total at 2 decimals: 120.00 - 100.00 = 20.00.
                                prp_Price_VAT_Upper = Numerics.Round(prp_Price_Total - prp_Price_VAT_Base_Upper, 2, Numerics.enm_RoundType.MoveInDirectionFarFromZero);
                            }
                        }
                        else
                        {
                            //prp_Price_Rounding--> prp_Price_Total neuvazoval kvuli podmince in if (lc_DecimalCheck == 0)
                            lc_DecimalCheck = prp_Price_VAT_Base_Zero
                                              + prp_Price_VAT_Base_Lower
                                              + prp_Price_VAT_Lower
                                              + prp_Price_VAT_Base_Upper
                                              + prp_Price_VAT_Upper;

                            if (prp_Prices_Calculation_Mode != enm_PricesCalculation_Mode.AccountingBook_Payment)
                            {
                                // Outside AccountingBook_Payment the parts stay and the whole gap
                                // replaces the old rounding. Example: parts of 120.00 and a new
                                // total of 120.50 give a rounding of 0.50.
                                lc_Diference = prp_Price_Total - lc_DecimalCheck;
                                prp_Price_Rounding = lc_Diference;
                            }
                            else
                            {
                                // The rounding is kept, and the excess of parts over the new total
                                // is taken off the zero base, upper base, lower base, upper VAT
                                // and lower VAT in that order. A positive part smaller than the
                                // remaining excess is zeroed and the rest carried on. Example:
                                // zero base 30, upper base 100, upper VAT 20, new total 100 give
                                // an excess of 50, leaving 0 + 80 + 20. A larger total gives a
                                // negative gap, which is added to the first positive part.
                                lc_Diference = lc_DecimalCheck - prp_Price_Total - prp_Price_Rounding;

                                if (prp_Price_VAT_Base_Zero > decimal.Zero & lc_Diference != decimal.Zero)
                                {
                                    if (prp_Price_VAT_Base_Zero >= lc_Diference)
                                    {
                                        prp_Price_VAT_Base_Zero = Numerics.Round(prp_Price_VAT_Base_Zero - lc_Diference, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
                                        lc_Diference = 0;
                                    }
                                    else
                                    {
                                        lc_Diference = lc_Diference - prp_Price_VAT_Base_Zero;
                                        prp_Price_VAT_Base_Zero = 0;
                                    }
                                }

                                if (prp_Price_VAT_Base_Upper > decimal.Zero & lc_Diference != decimal.Zero)
                                {
                                    if (prp_Price_VAT_Base_Upper >= lc_Diference & lc_Diference != decimal.Zero)
                                    {
                                        prp_Price_VAT_Base_Upper = Numerics.Round(prp_Price_VAT_Base_Upper - lc_Diference, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
                                        lc_Diference = 0;
                                    }
                                    else
                                    {
                                        lc_Diference = lc_Diference - prp_Price_VAT_Base_Upper;
                                        prp_Price_VAT_Base_Upper = 0;
                                    }
                                }

                                if (prp_Price_VAT_Base_Lower > decimal.Zero & lc_Diference != decimal.Zero)
                                {
                                    if (prp_Price_VAT_Base_Lower >= lc_Diference & lc_Diference != decimal.Zero)
                                    {
                                        prp_Price_VAT_Base_Lower = Numerics.Round(prp_Price_VAT_Base_Lower - lc_Diference, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
                                        lc_Diference = 0;
                                    }
                                    else
                                    {
                                        lc_Diference = lc_Diference - prp_Price_VAT_Base_Lower;
                                        prp_Price_VAT_Base_Lower = 0;
                                    }
                                }

                                if (prp_Price_VAT_Upper > decimal.Zero & lc_Diference != decimal.Zero)
                                {
                                    if (prp_Price_VAT_Upper >= lc_Diference & lc_Diference != decimal.Zero)
                                    {
                                        prp_Price_VAT_Upper = Numerics.Round(prp_Price_VAT_Upper - lc_Diference, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
                                        lc_Diference = 0;
                                    }
                                    else
                                    {
                                        lc_Diference = lc_Diference - prp_Price_VAT_Upper;
                                        prp_Price_VAT_Upper = 0;
                                    }
                                }

                                if (prp_Price_VAT_Lower > decimal.Zero & lc_Diference != decimal.Zero)
                                {
                                    if (prp_Price_VAT_Lower >= lc_Diference & lc_Diference != decimal.Zero)
                                    {
                                        prp_Price_VAT_Lower = Numerics.Round(prp_Price_VAT_Lower - lc_Diference, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
                                        lc_Diference = 0;
                                    }
                                    else
                                    {
                                        lc_Diference = lc_Diference - prp_Price_VAT_Lower;
                                        prp_Price_VAT_Lower = 0;
                                    }
                                }
                            }
                        }
                    }
                    break;

                case enm_PriceCalculation.Change_Price_VAT_Base_Upper:
                    // The VAT is the gross price from Get_PriceWithVAT minus the base. A zero base
                    // or zero rate leaves the VAT untouched, so clearing the base keeps its old
                    // VAT.
                    if (prp_VAT_Rate_Upper != 0)
                    {
                        if (prp_Price_VAT_Base_Upper != decimal.Zero)
                        {
                            lc_DecimalCheck = VAT_Calculating.Get_PriceWithVAT(prp_Price_VAT_Base_Upper, prp_VAT_Rate_Upper, 2, Convert.ToByte(lc_DecimalPlace_VAT_Recapitulation));
                            prp_Price_VAT_Upper = Numerics.Round((lc_DecimalCheck - prp_Price_VAT_Base_Upper), 2, Numerics.enm_RoundType.MoveInDirectionFarFromZero);
                        }
                    }

                    break;

                case enm_PriceCalculation.Change_Price_VAT_Base_Lower:
                    // Same derivation for the lower rate and lower base; a zero base or rate again
                    // leaves the lower VAT as it was.
                    if (prp_VAT_Rate_Lower != 0)
                    {
                        if (prp_Price_VAT_Base_Lower != decimal.Zero)
                        {
                            lc_DecimalCheck = VAT_Calculating.Get_PriceWithVAT(prp_Price_VAT_Base_Lower, prp_VAT_Rate_Lower, 2, Convert.ToByte(lc_DecimalPlace_VAT_Recapitulation));
                            prp_Price_VAT_Lower = Numerics.Round(lc_DecimalCheck - prp_Price_VAT_Base_Lower, 2, Numerics.enm_RoundType.MoveInDirectionFarFromZero);
                        }
                    }
                    break;

                case enm_PriceCalculation.ChangeFC_PriceTotal:
                    // Unlike the domestic case, this sum includes the FC rounding when deciding
                    // whether the document is empty. There is no AccountingBook_Payment variant: a
                    // non-empty document always takes the gap into the FC rounding.
                    lc_DecimalCheck = prp_FC_Price_VAT_Base_Zero
                                    + prp_FC_Price_VAT_Base_Lower
                                    + prp_FC_Price_VAT_Lower
                                    + prp_FC_Price_VAT_Base_Upper
                                    + prp_FC_Price_VAT_Upper
                                    + prp_FC_Price_Rounding;

                    // Without VAT the whole FC total becomes the FC zero base, and every other FC
                    // part is set to zero.
                    if (_AppConfiguration.Common.VAT_Type == AppConfiguration_Common.enm_VAT_Type.VAT_None)
                    {/// neplatce DPH
                        prp_FC_Price_VAT_Lower = 0;
                        prp_FC_Price_VAT_Upper = 0;

                        prp_FC_Price_VAT_Base_Lower = 0;
                        prp_FC_Price_VAT_Base_Upper = 0;

                        prp_FC_Price_Rounding = 0;

                        prp_FC_Price_VAT_Base_Zero = prp_FC_Price_Total;
                    }
                    else
                    {
                        if (lc_DecimalCheck == 0)
                        {
                            if (prp_VAT_Rate_Upper == 0)
                            {
                                prp_FC_Price_VAT_Base_Zero = prp_FC_Price_Total;
                            }
                            else
                            {
                                // Same split as the domestic one. Example with rate 20 and FC
                                // total 240.00: the base is 200.00 and the VAT is the remainder,
                                // 40.00.
                                lc_DecimalCheck = prp_FC_Price_Total / (1 + prp_VAT_Rate_Upper / 100m);

                                prp_FC_Price_VAT_Base_Upper = Numerics.Round(lc_DecimalCheck, Convert.ToByte(lc_DecimalPlace_VAT_Calculating), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
                                prp_FC_Price_VAT_Upper = Numerics.Round(prp_FC_Price_Total - prp_FC_Price_VAT_Base_Upper, 2, Numerics.enm_RoundType.MoveInDirectionFarFromZero);
                            }
                        }
                        else
                        {
                            lc_DecimalCheck = prp_FC_Price_VAT_Base_Zero
                                              + prp_FC_Price_VAT_Base_Lower
                                              + prp_FC_Price_VAT_Lower
                                              + prp_FC_Price_VAT_Base_Upper
                                              + prp_FC_Price_VAT_Upper;

                            // The rounding equals the FC total minus the parts without rounding,
                            // with no rounding step applied here.
                            prp_FC_Price_Rounding = prp_FC_Price_Total - lc_DecimalCheck;
                        }
                    }
                    break;

                case enm_PriceCalculation.ChangeFC_Price_VAT_Base_Upper:
                    if (prp_VAT_Rate_Upper != 0)
                    {
                        if (prp_FC_Price_VAT_Base_Upper != decimal.Zero)
                        {
                            // Same derivation as the domestic upper base, applied to the FC
                            // fields; a zero FC base or zero rate leaves the FC VAT as it was.
                            lc_DecimalCheck = VAT_Calculating.Get_PriceWithVAT(prp_FC_Price_VAT_Base_Upper, prp_VAT_Rate_Upper, 2, Convert.ToByte(lc_DecimalPlace_VAT_Recapitulation));
                            prp_FC_Price_VAT_Upper = Numerics.Round(lc_DecimalCheck - prp_FC_Price_VAT_Base_Upper, 2, Numerics.enm_RoundType.MoveInDirectionFarFromZero);
                        }
                    }
                    break;

                case enm_PriceCalculation.ChangeFC_Price_VAT_Base_Lower:
                    if (prp_VAT_Rate_Lower != 0)
                    {
                        if (prp_FC_Price_VAT_Base_Lower != decimal.Zero)
                        {
                            lc_DecimalCheck = VAT_Calculating.Get_PriceWithVAT(prp_FC_Price_VAT_Base_Lower, prp_VAT_Rate_Lower, 2, Convert.ToByte(lc_DecimalPlace_VAT_Recapitulation));
                            prp_FC_Price_VAT_Lower = Numerics.Round(lc_DecimalCheck - prp_FC_Price_VAT_Base_Lower, 2, Numerics.enm_RoundType.MoveInDirectionFarFromZero);
                        }
                    }
                    break;
                #endregion >>> ZAHRANIČNÍ MĚNA <<<



                #region >>> CONVERT <<<

                case enm_PriceCalculation.ConvertPrices_To_ForeignCurrency:
                case enm_PriceCalculation.ConvertPricesFC_To_DefaultCurrency:
                case enm_PriceCalculation.ConvertPricesFC_To_DefaultCurrency_NoVAT:
                    // All three conversion actions between the currencies go to
                    // ZalvonoException.Throw with the message 'Not supported.' and compute
                    // nothing.
                    ZalvonoException.Throw("Not supported.");
                    break;

                #endregion >>> CONVERT <<<



                case enm_PriceCalculation.ConvertToNoVAT:

                    // Folds every base and VAT amount into the zero base in both currencies and
                    // zeroes the rest. Rounding, totals and advances stay, so outside ColnyDlh a
                    // later CalculateSum_Total gives the same total. Example: upper base 100 and
                    // upper VAT 20 become a zero base of 120.
                    if (prp_Price_VAT_Base_Upper != decimal.Zero)
                    {
                        prp_Price_VAT_Base_Zero = prp_Price_VAT_Base_Zero + prp_Price_VAT_Base_Upper;
                        prp_Price_VAT_Base_Upper = 0;
                    }

                    if (prp_Price_VAT_Base_Lower != decimal.Zero)
                    {
                        prp_Price_VAT_Base_Zero = prp_Price_VAT_Base_Zero + prp_Price_VAT_Base_Lower;
                        prp_Price_VAT_Base_Lower = 0;
                    }

                    if (prp_Price_VAT_Upper != decimal.Zero)
                    {
                        prp_Price_VAT_Base_Zero = prp_Price_VAT_Base_Zero + prp_Price_VAT_Upper;
                        prp_Price_VAT_Upper = 0;
                    }

                    if (prp_Price_VAT_Lower != decimal.Zero)
                    {
                        prp_Price_VAT_Base_Zero = prp_Price_VAT_Base_Zero + prp_Price_VAT_Lower;
                        prp_Price_VAT_Lower = 0;
                    }

                    if (prp_FC_Price_VAT_Base_Upper != decimal.Zero)
                    {
                        prp_FC_Price_VAT_Base_Zero = prp_FC_Price_VAT_Base_Zero + prp_FC_Price_VAT_Base_Upper;
                        prp_FC_Price_VAT_Base_Upper = 0;
                    }

                    if (prp_FC_Price_VAT_Base_Lower != decimal.Zero)
                    {
                        prp_FC_Price_VAT_Base_Zero = prp_FC_Price_VAT_Base_Zero + prp_FC_Price_VAT_Base_Lower;
                        prp_FC_Price_VAT_Base_Lower = 0;
                    }

                    if (prp_FC_Price_VAT_Upper != decimal.Zero)
                    {
                        prp_FC_Price_VAT_Base_Zero = prp_FC_Price_VAT_Base_Zero + prp_FC_Price_VAT_Upper;
                        prp_FC_Price_VAT_Upper = 0;
                    }

                    if (prp_FC_Price_VAT_Lower != decimal.Zero)
                    {
                        prp_FC_Price_VAT_Base_Zero = prp_FC_Price_VAT_Base_Zero + prp_FC_Price_VAT_Lower;
                        prp_FC_Price_VAT_Lower = 0;
                    }

                    break;

                default:
                    break;
            }

            // After every action, including default, the domestic bases and VAT amounts are
            // rounded first to 4 and then to 2 decimals. FC fields, Price_Total and Price_Rounding
            // are not touched here, so the foreign parts can keep more decimals.
            prp_Price_VAT_Base_Zero = Numerics.Round(prp_Price_VAT_Base_Zero, Convert.ToByte(4), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
            prp_Price_VAT_Base_Lower = Numerics.Round(prp_Price_VAT_Base_Lower, Convert.ToByte(4), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
            prp_Price_VAT_Base_Upper = Numerics.Round(prp_Price_VAT_Base_Upper, Convert.ToByte(4), Numerics.enm_RoundType.MoveInDirectionFarFromZero);

            prp_Price_VAT_Lower = Numerics.Round(prp_Price_VAT_Lower, Convert.ToByte(4), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
            prp_Price_VAT_Upper = Numerics.Round(prp_Price_VAT_Upper, Convert.ToByte(4), Numerics.enm_RoundType.MoveInDirectionFarFromZero);

            prp_Price_VAT_Base_Zero = Numerics.Round(prp_Price_VAT_Base_Zero, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
            prp_Price_VAT_Base_Lower = Numerics.Round(prp_Price_VAT_Base_Lower, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
            prp_Price_VAT_Base_Upper = Numerics.Round(prp_Price_VAT_Base_Upper, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero);

            prp_Price_VAT_Lower = Numerics.Round(prp_Price_VAT_Lower, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
            prp_Price_VAT_Upper = Numerics.Round(prp_Price_VAT_Upper, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
        }

        /// <summary>
        /// Umi provest prepocet cen dokladu s pouzitim korepondenciho koeficientu, priklad muze byt slevovy koeficient
        /// </summary>
        /// <param name="u_Coeficient"></param>
        public void Prices_Calculating(decimal u_Coeficient)
        {
            if (u_Coeficient < 0)
            {
                // A negative coefficient goes to ZalvonoException.Throw, and nothing is scaled.
                ZalvonoException.Throw("Koeficient prepočtu nemôže byť záporný.");
                return;
            }

            if (u_Coeficient == decimal.One)
            {
                return;
            }

            if (u_Coeficient == decimal.Zero)
            {
                // A zero coefficient clears every price in both currencies instead of multiplying,
                // and a coefficient of 1 has already returned unchanged.
                Prices_Clear();
                return;
            }

            /// volat vypocet pouze po nacteni vsech hodnot do promennych!
            bool lc_Prices_Calculating_Flag = _Prices_Calculating_Flag;
            // Cascades are switched off so each property below only stores its scaled value.
            // Otherwise each assignment would run its own recalculation on partly scaled data.
            _Prices_Calculating_Flag = false;

            // Each domestic value is scaled and rounded to 2 decimals on its own, while
            // Price_Rounding and the FC fields are not scaled. Example with 0.9: total 120.00
            // becomes 108.00, upper base 100.00 becomes 90.00 and upper VAT 20.00 becomes 18.00.
            Price_Total = Numerics.Round(u_Coeficient * Price_Total, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
            Price_Payment_Advance = Numerics.Round(u_Coeficient * Price_Payment_Advance, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
            Price_ToPay = Numerics.Round(u_Coeficient * Price_ToPay, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero);

            Price_VAT_Upper = Numerics.Round(u_Coeficient * Price_VAT_Upper, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
            Price_VAT_Lower = Numerics.Round(u_Coeficient * Price_VAT_Lower, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
            Price_VAT_Base_Zero = Numerics.Round(u_Coeficient * Price_VAT_Base_Zero, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
            Price_VAT_Base_Upper = Numerics.Round(u_Coeficient * Price_VAT_Base_Upper, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero);
            Price_VAT_Base_Lower = Numerics.Round(u_Coeficient * Price_VAT_Base_Lower, Convert.ToByte(2), Numerics.enm_RoundType.MoveInDirectionFarFromZero);

            // Parts rounded one by one may not add up to the scaled total, so
            // CalculateSum_CorrectRounding moves the gap into a base or the rounding and keeps
            // Price_Total.
            Prices_Calculating(enm_PriceCalculation.CalculateSum_CorrectRounding);

            // Foreign prices are touched only through the conversion action, and only when the
            // document uses a foreign currency.
            if (IsForeignCurrency)
            {
                Prices_Calculating(enm_PriceCalculation.ConvertPrices_To_ForeignCurrency);
            }

            // Restores the flag value the caller had, rather than simply setting it to true.
            _Prices_Calculating_Flag = lc_Prices_Calculating_Flag;
        }

        /// <summary>
        /// Wrapper pro clear zakladnich promennych ceny
        /// </summary>
        public void Prices_Clear(bool u_OnlyForeignCurrency = false)
        {
            // The foreign fields are cleared first, so u_OnlyForeignCurrency can stop right after
            // them. VAT rates, currency codes, exchange values and the items are left alone in
            // both modes.
            prp_FC_Price_ToPay = 0;
            prp_FC_Price_Payment_Advance = 0;
            prp_FC_Price_Rounding = 0;
            prp_FC_Price_Total = 0;
            prp_FC_Price_VAT_Base_Zero = 0;
            prp_FC_Price_VAT_Base_Lower = 0;
            prp_FC_Price_VAT_Base_Upper = 0;
            prp_FC_Price_VAT_Lower = 0;
            prp_FC_Price_VAT_Upper = 0;

            if (u_OnlyForeignCurrency)
            {
                return;
            }

            // The domestic part also resets Discount_Value, which has no foreign counterpart.
            prp_Price_ToPay = 0;
            prp_Price_Payment_Advance = 0;
            prp_Price_Rounding = 0;
            prp_Price_Total = 0;
            prp_Price_VAT_Base_Zero = 0;
            prp_Price_VAT_Base_Lower = 0;
            prp_Price_VAT_Base_Upper = 0;
            prp_Price_VAT_Lower = 0;
            prp_Price_VAT_Upper = 0;
            prp_Discount_Value = 0;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises Property changed event if there are suscribers.
        /// </summary>
        /// <param name="name" bindable="true">Name of property to refresh. Use nameof for parameter.</param>
        public void OnPropertyChanged(string name)
        {
            try
            {
                // The handler is copied to a local variable so the null check and the call use the
                // same delegate even if subscribers change in between. Exceptions from handlers
                // are written to the console and not passed on.
                PropertyChangedEventHandler _tmpPropertyChanged = PropertyChanged;
                //just check if current delegate has suscribers
                if (_tmpPropertyChanged == null) return;

                _tmpPropertyChanged(this, new PropertyChangedEventArgs(name));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Sets provided value to property and raises PropertyChanged event only
        /// if the provided value differ from current. 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="urf_Property" bindable="true">Reference to property backing value.</param>
        /// <param name="value" bindable="true">Value to set.</param>
        /// <param name="propertyName" bindable="true">Name of the property to use with OnPropertyChanged method. Level up the Call Hierarchy to 
        /// find the property name when not specified at design time.</param>
        /// <returns>True if value was different and properly set.</returns>
        public bool SetProperty<T>(ref T urf_Property, T value, [CallerMemberName] string propertyName = "")
        {
            try
            {
                // Uses the default equality comparer for T, so the value is stored and true
                // returned only on a real change. A blank property name skips the event but still
                // stores the value; any exception in the comparison or assignment makes the method
                // return false.
                if (!EqualityComparer<T>.Default.Equals(urf_Property, value))
                {
                    urf_Property = value;
                    if (!String.IsNullOrWhiteSpace(propertyName)) OnPropertyChanged(propertyName);
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
