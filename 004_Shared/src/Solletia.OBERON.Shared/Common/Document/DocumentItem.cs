/*
 * Keeps one document line item's quantities and prices consistent. Writing an amount, unit price,
 * total, VAT rate or discount through a property stores the value and, while _AutoCalculate is on,
 * runs PricesCalculating with the matching enm_PriceCalculation action, which rederives the other
 * fields. Prices exist per base unit, per alternative unit and as totals, both in the default
 * currency and in a foreign currency. Each recalculation ends by converting one currency side into
 * the other through z_Calculating_Prices_To_ForeignCurrency or
 * z_Calculating_Prices_To_DefaultCurrency. Price setters record which side (gross or net, default
 * or foreign) was entered last, and later amount changes reprice from that side.
 */
using Solletia.Basic;
using Solletia.Basic.Exceptions;
using Solletia.OBERON.ApplicationEnvironment;
using Solletia.OBERON.Basic.Common.VAT;
using Solletia.OBERON.Shared.Common.Currency;
using Microsoft.Win32.SafeHandles;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Solletia.OBERON.Shared.Common.Document
{
    /// <summary>
    /// Holds the state of one item as plain fields with no invariant of their own. The fields only
    /// agree with each other when writes go through the public setters with _AutoCalculate on, or
    /// when PricesCalculating is called afterwards. Inside PricesCalculating the cases write the
    /// prp_ fields directly rather than the properties. That way a recalculation does not start
    /// another one, except where a case calls PricesCalculating or a property setter on purpose.
    /// </summary>
    public class DocumentItem : IDisposable
    {
        //Konŝtanty
        public const float CONST_ValidatePrice_Difference = 0.03F;   //Povolenŝ rozdielravkontrulovanŝch cien

        //Premennŝ
        private decimal lc_Amount_Unit_BeforeSet;

        //Properties privatne
        private AppConfiguration prp_AppConfiguration;
        /// <summary>
        /// The constructor sets this to true, so every price-related setter recalculates by
        /// default. PriceSET, Amount_SET and Clone switch it for the length of their work and then
        /// put the previous value back, so callers see their own setting unchanged afterwards.
        /// </summary>
        private bool prp_AutoCalculate;
        /// <summary>
        /// Each decimal-place field uses -1 to mean unset, and the matching _DecimalPlace_ getter
        /// then returns its fallback. The fallbacks are 3 places for amounts and net totals and 2
        /// for gross totals and VAT. Unit prices fall back to the configuration value, or to 4
        /// places without configuration. Clone copies these raw fields, so an unset value stays
        /// unset in the copy and keeps resolving the same way.
        /// </summary>
        private sbyte prp_DecimalPlace_Amount;
        private sbyte prp_DecimalPlace_Price_WithVAT;
        private sbyte prp_DecimalPlace_Price_WithVAT_Unit;
        private sbyte prp_DecimalPlace_Price_WithoutVAT;
        private sbyte prp_DecimalPlace_Price_WithoutVAT_Unit;
        private sbyte prp_DecimalPlace_Price_VAT;
        private sbyte prp_DecimalPlace_Price_VAT_FC;
        /// <summary>
        /// Records the side the user entered last. Each price setter stores set_price_WithVAT or
        /// set_price_WithoutVAT after its recalculation has finished. The amount cases of
        /// PricesCalculating read it to decide whether the gross or the net unit price stays fixed
        /// while the totals follow the new quantity.
        /// </summary>
        private DocumentItem.enm_Price_UserInput_VATMode prp_Price_User_Input_VAT_Mode;
        /// <summary>
        /// Set to set_Currency_Default by default-currency price setters and by PriceSET, and to
        /// set_Currency_Other by the FC_ price setters. Amount changes take the foreign unit prices
        /// as the source, and convert into the default currency, only when this holds
        /// set_Currency_Other.
        /// </summary>
        private DocumentItem.enm_Price_UserInput_CurrencyMode prp_Price_User_Input_Currency_Mode;
        /// <summary>
        /// Starts as Default and is exposed read-only through _FieldMappingMode.
        /// </summary>
        private enm_FieldMappingMode prp_FieldMappingMode = enm_FieldMappingMode.Default;
        private string prp_Number;
        private string prp_Name;
        private string prp_Unit;
        /// <summary>
        /// Alternative unit: a name plus a coefficient that counts base units per alternative unit,
        /// e.g. coefficient 6 turns 12 base units into 2 alternative units. The constructor creates
        /// it, so IsUnitOther and the calculation cases read Coeficient without a null check.
        /// UnitOtherSET and Clear change or clear it.
        /// </summary>
        private DocumentItemUnitInfo prp_UnitOther;
        /// <summary>
        /// Quantity in the base unit. Every total in the calculation is derived as unit price times
        /// this value, and every unit price is derived as total divided by it, so a zero here
        /// triggers the zero-amount branches.
        /// </summary>
        private decimal prp_Amount_Unit;
        /// <summary>
        /// Quantity in the alternative unit. The set_Amount_Unit case keeps it at Amount_Unit /
        /// UnitOther.Coeficient rounded to 3 places, or 0 while no alternative unit is active.
        /// </summary>
        private decimal prp_Amount_UnitOther;
        /// <summary>
        /// Unit prices per base unit and per alternative unit. The _Other variants are normally the
        /// base-unit price times the coefficient, e.g. 2.50 per piece with coefficient 6 gives
        /// 15.00 per alternative unit, and the cases set them to 0 when IsUnitOther is false.
        /// </summary>
        private decimal prp_Price_WithoutVAT_Unit;
        private decimal prp_Price_WithoutVAT_Unit_Other;
        private decimal prp_Price_WithVAT_Unit;
        private decimal prp_Price_WithVAT_Unit_Other;
        /// <summary>
        /// Line totals without and with VAT, which the calculation cases derive from unit price
        /// times amount or set directly when a total is entered.
        /// </summary>
        private decimal prp_Price_WithoutVAT;
        private decimal prp_Price_WithVAT;
        /// <summary>
        /// Gross total before the discount. The set_Discount case subtracts Discount percent of it
        /// to get Price_WithVAT. Cases that take a directly entered price reset Discount to 0 and
        /// copy the new gross total here, so it always holds the base the next discount would apply
        /// to.
        /// </summary>
        private decimal prp_Price_WithVAT_WithoutDiscount;
        /// <summary>
        /// Discount as a percentage of Price_WithVAT_WithoutDiscount, e.g. 10 takes 10 % off the
        /// undiscounted gross total.
        /// </summary>
        private decimal prp_Discount;
        private string prp_CashRegister_Code;
        private string prp_BarCode;
        private string prp_CustomsTariffCode;
        private long prp_IDNum_Stock;
        private long prp_IDNum_StockCard;
        private long prp_IDNum_StockCardVariant;
        /// <summary>
        /// VAT rate handed to VAT_Calculating. A rate of 0 skips that helper everywhere and makes
        /// the other VAT side a rounded copy of the entered side.
        /// </summary>
        private byte prp_VAT_Rate;
        /// <summary>
        /// Passed together with the exchange rate to the Features conversion methods. Only the
        /// FC_CurrencyCode setter and Clear assign it, both to 1; the public property has no
        /// setter.
        /// </summary>
        private int prp_FC_ExchangeAmount;
        /// <summary>
        /// Swaps which Features method each conversion direction calls. It is reset to false by the
        /// FC_CurrencyCode setter and by Clear, like the exchange amount.
        /// </summary>
        private bool prp_FC_IsInverseExchangeRate;
        /// <summary>
        /// Exchange rate for the foreign currency. A value of 0 makes both conversion helpers clear
        /// every foreign price instead of converting.
        /// </summary>
        private decimal prp_FC_ExchangeRate;
        /// <summary>
        /// Empty string means no foreign currency. The setter turns null into empty, and
        /// IsForeignCurrency also treats whitespace and the configuration's own code as no foreign
        /// currency.
        /// </summary>
        private string prp_FC_CurrencyCode = String.Empty;
        /// <summary>
        /// Foreign-currency counterparts of the default-currency price fields. They are filled
        /// either by converting from the default side or by the FC_ setters and their calculation
        /// cases.
        /// </summary>
        private decimal prp_FC_Price_WithoutVAT_Unit;
        private decimal prp_FC_Price_WithoutVAT_Unit_Other;
        private decimal prp_FC_Price_WithVAT_Unit;
        private decimal prp_FC_Price_WithVAT_Unit_Other;
        private decimal prp_FC_Price_WithoutVAT;
        private decimal prp_FC_Price_WithVAT;
        private decimal prp_FC_Price_WithVAT_WithoutDiscount;
        private string prp_VariantName;
        private string prp_Notice;
        /// <summary>
        /// Item kind, stored and returned as given. Clone copies it and Clear resets it to
        /// Standard.
        /// </summary>
        private enm_ItemCalculateTypes prp_ItemCalculateType;
        /// <summary>
        /// Free caller data. Clear does not reset it and Clone does not copy it.
        /// </summary>
        private object prp_Tag;

        /// <summary>
        /// Takes a configuration that may be null. The unit-price decimal getters,
        /// IsForeignCurrency and the currency check in PriceGET test for null before using it. The
        /// constructor sets auto-calculation on, gross default-currency entry as the starting input
        /// mode, and every decimal-place field to -1.
        /// </summary>
        public DocumentItem(AppConfiguration u_AppConfiguration)
        {
            try
            {
                prp_AppConfiguration = u_AppConfiguration;
                
                // RecordGUID is an auto-property that starts null, so every new item gets a fresh
                // GUID string here. Clone replaces it afterwards with the source item's GUID.
                if (String.IsNullOrWhiteSpace(RecordGUID))
                {
                    RecordGUID = Guid.NewGuid().ToString();
                }
                
                // Created up front so IsUnitOther, the Unit setter and the calculation cases can
                // read Coeficient and Name without checking for null.
                prp_UnitOther = new DocumentItemUnitInfo();
                prp_AutoCalculate = true;
                prp_Price_User_Input_VAT_Mode = DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT;
                prp_Price_User_Input_Currency_Mode = enm_Price_UserInput_CurrencyMode.set_Currency_Default;
                // -1 marks each decimal-place setting as unset so its getter supplies the fallback
                // precision until a caller assigns a real value.
                prp_DecimalPlace_Amount = -1;
                prp_DecimalPlace_Price_WithoutVAT = -1;
                prp_DecimalPlace_Price_WithoutVAT_Unit = -1;
                prp_DecimalPlace_Price_WithVAT = -1;
                prp_DecimalPlace_Price_WithVAT_Unit = -1;
                prp_DecimalPlace_Price_VAT = -1;
                prp_DecimalPlace_Price_VAT_FC = -1;
            }
            catch (Exception e)
            {
                // A failure during construction is only written to the console and the partly
                // initialised object is still returned.
                Console.WriteLine(e.Message);
            }
        }

        //Properties public
        public AppConfiguration _AppConfiguration {
            get
            {
                return prp_AppConfiguration;
            }
        }
        /// <summary>
        /// Vracia spôsob mapovania hodnôt z/do objektu. Predvolená hodnota je enm_FieldMappingMode.Default.
        /// </summary>
        public enm_FieldMappingMode _FieldMappingMode { get => prp_FieldMappingMode; }
        /// <summary>
        /// Switching this off lets a caller write several fields without an intermediate
        /// recalculation after each one. The caller then runs PricesCalculating with the right
        /// action, as the set_Price_WithVAT_WithoutDiscount case does itself.
        /// </summary>
        public bool _AutoCalculate
        {
            get
            {
                return prp_AutoCalculate;
            }
            set
            {
                prp_AutoCalculate = value;
            }
        }
        public sbyte _DecimalPlace_Amount
        {
            get
            {
                // An unset amount precision falls back to 3 decimal places.
                if (prp_DecimalPlace_Amount == -1) return 3;
                return prp_DecimalPlace_Amount;
            }
            set
            {
                prp_DecimalPlace_Amount = value;
            }
        }
        public sbyte _DecimalPlace_Price_WithVAT
        {
            get
            {
                // An unset gross-total precision falls back to 2 decimal places.
                if (prp_DecimalPlace_Price_WithVAT == -1) return 2;
                return prp_DecimalPlace_Price_WithVAT;
            }
            set
            {
                prp_DecimalPlace_Price_WithVAT = value;
            }
        }
        public sbyte _DecimalPlace_Price_WithVAT_Unit
        {
            get
            {
                // An unset unit precision falls back to the configuration's
                // Document_DecimalPlace_Price_WithVAT_Unit, or to 4 places when the item was
                // created without a configuration.
                if (prp_DecimalPlace_Price_WithVAT_Unit == -1)
                {
                    if (this._AppConfiguration == null) return 4;
                    return _AppConfiguration.Common.Document_DecimalPlace_Price_WithVAT_Unit;
                }
                return prp_DecimalPlace_Price_WithVAT_Unit;
            }
            set
            {
                prp_DecimalPlace_Price_WithVAT_Unit = value;
            }
        }
        public sbyte _DecimalPlace_Price_WithoutVAT
        {
            get
            {
                // An unset net-total precision falls back to 3 places, one more than gross totals.
                if (prp_DecimalPlace_Price_WithoutVAT == -1) return 3;
                return prp_DecimalPlace_Price_WithoutVAT;
            }
            set
            {
                prp_DecimalPlace_Price_WithoutVAT = value;
            }
        }
        public sbyte _DecimalPlace_Price_WithoutVAT_Unit
        {
            get
            {
                // An unset net unit precision falls back in the same way as the gross one:
                // configuration value first, otherwise 4 places.
                if (prp_DecimalPlace_Price_WithoutVAT_Unit == -1)
                {
                    if (this._AppConfiguration == null) return 4;
                    return _AppConfiguration.Common.Document_DecimalPlace_Price_WithoutVAT_Unit;
                }
                return prp_DecimalPlace_Price_WithoutVAT_Unit;
            }
            set
            {
                prp_DecimalPlace_Price_WithoutVAT_Unit = value;
            }
        }
        public sbyte _DecimalPlace_Price_VAT
        {
            get
            {
                // The VAT part gets 2 places when unset. PricesCalculating passes this value,
                // often plus 1 or plus 3, as the VAT precision argument to VAT_Calculating.
                if (prp_DecimalPlace_Price_VAT == -1) return 2;
                return prp_DecimalPlace_Price_VAT;
            }
            set
            {
                prp_DecimalPlace_Price_VAT = value;
            }
        }
        public sbyte _DecimalPlace_Price_VAT_FC
        {
            get
            {
                // Foreign-currency VAT precision, 2 when unset. The FC_CurrencyCode setter writes
                // 2 into the field on every assignment.
                if (prp_DecimalPlace_Price_VAT_FC == -1) return 2;
                return prp_DecimalPlace_Price_VAT_FC;
            }
            set
            {
                prp_DecimalPlace_Price_VAT_FC = value;
            }
        }
        /// <summary>
        /// The public setter lets a caller choose the driving side without writing a price. Clone
        /// copies it only after all price setters, because each price setter overwrites it.
        /// </summary>
        public enm_Price_UserInput_VATMode _Price_UserInput_VATMode
        {
            get
            {
                return prp_Price_User_Input_VAT_Mode;
            }
            set
            {
                prp_Price_User_Input_VAT_Mode = value;
            }
        }
        /// <summary>
        /// Set together with the VAT mode by every price setter. PriceSET overrides it afterwards
        /// so the stored mode matches the currency the caller asked for.
        /// </summary>
        public enm_Price_UserInput_CurrencyMode _Price_UserInput_CurrencyMode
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
        public string Number
        {
            get
            {
                return prp_Number;
            }
            set
            {
                prp_Number = value;
            }
        }
        public string Name
        {
            get
            {
                return prp_Name;
            }
            set
            {
                prp_Name = value;
            }
        }
        /// <summary>
        /// Display name that, while an alternative unit is active, appends the coefficient and the
        /// base unit in brackets: Name + " [" + formatted coefficient + " " + base unit + "]".
        /// Without an alternative unit it is just Name.
        /// </summary>
        public string Name_UnitOther
        {
            get
            {
                if (IsUnitOther)
                {
                    // The precision comes from Numerics.GetNumericPrecision and is capped at 4, so
                    // a coefficient with more decimals is formatted with 4.
                    byte CoefPrecision = Numerics.GetNumericPrecision(UnitOther.Coeficient);
                    if (CoefPrecision > 4) CoefPrecision = 4;
                    String FC = Numerics.Format_Point(UnitOther.Coeficient, CoefPrecision, false);
                    String JM = prp_Unit;
                    return Name + " [" + FC + " " + JM + "]";
                }
                else
                {
                    return Name;
                }
            }
        }
        public string Unit
        {
            get
            {
                return prp_Unit;
            }
            set
            {
                // The new base unit is stored before the comparison, so when it equals the
                // alternative unit name the value is already in place when ZalvonoException.Throw
                // is called. An alternative unit with an empty name is not compared.
                prp_Unit = value;
                if (prp_UnitOther != null)
                {
                    if (prp_UnitOther.Name != string.Empty)
                    {
                        if (prp_Unit == prp_UnitOther.Name)
                        {
                            ZalvonoException.Throw("Varovanie: základná a alternatívna merná jednotka sú rovnaké.");
                        }
                    }
                }
            }
        }
        public DocumentItemUnitInfo UnitOther
        {
            get
            {
                return prp_UnitOther;
            }
        }
        /// <summary>
        /// A coefficient of 0 (none set) or 1 (same size as the base unit) means no separate
        /// alternative unit, and every other value counts as active. The calculation cases test
        /// this before dividing by the coefficient, which keeps them from dividing by zero.
        /// </summary>
        public bool IsUnitOther
        {
            get
            {
                if (prp_UnitOther.Coeficient == 0 | prp_UnitOther.Coeficient == 1) return false;
                return true;
            }
        }
        /// <summary>
        /// A foreign currency exists only when the code is not blank and differs from the
        /// configuration's CurrencyCode. The comparison here is exact, so "eur" and "EUR" are
        /// different codes. Without a configuration, any non-blank code counts as foreign.
        /// </summary>
        public bool IsForeignCurrency
        {
            get
            {

                if (prp_FC_CurrencyCode == null || prp_FC_CurrencyCode == String.Empty || prp_FC_CurrencyCode.Trim() == string.Empty) return false;
                else if (_AppConfiguration != null && prp_FC_CurrencyCode == this._AppConfiguration.Common.CurrencyCode) return false;
                return true;
            }
        }
        /// <summary>
        /// The getter returns the stored value. Setting a new base amount reprices through
        /// set_Amount_Unit.
        /// </summary>
        public decimal Amount_Unit
        {
            get
            {
                return prp_Amount_Unit;
            }
            set
            {
                // The previous base amount is saved first. With a discount, the amount cases
                // divide the old undiscounted total by this saved amount to get the undiscounted
                // unit price, then multiply it by the new amount.
                lc_Amount_Unit_BeforeSet = prp_Amount_Unit;
                prp_Amount_Unit = value;
                if (prp_AutoCalculate) PricesCalculating(enm_PriceCalculation.set_Amount_Unit);
            }
        }
        public decimal Amount_UnitOther
        {
            get
            {
                return prp_Amount_UnitOther;
            }
            set
            {
                // Saves the base amount rather than the alternative one, because
                // set_Amount_UnitOther rebuilds Amount_Unit and its discount branch divides the
                // old undiscounted total by the old base amount.
                lc_Amount_Unit_BeforeSet = prp_Amount_Unit;
                prp_Amount_UnitOther = value;
                if (prp_AutoCalculate) PricesCalculating(enm_PriceCalculation.set_Amount_UnitOther);
            }
        }
        public decimal Price_WithoutVAT_Unit
        {
            get
            {
                return prp_Price_WithoutVAT_Unit;
            }
            set
            {
                prp_Price_WithoutVAT_Unit = value;
                if (prp_AutoCalculate) PricesCalculating(enm_PriceCalculation.set_Price_WithoutVAT_Unit);
                // The input mode is switched to net and default currency only after the
                // recalculation above, so later amount changes reprice from the net unit price
                // just entered.
                prp_Price_User_Input_VAT_Mode = enm_Price_UserInput_VATMode.set_price_WithoutVAT;
                prp_Price_User_Input_Currency_Mode = enm_Price_UserInput_CurrencyMode.set_Currency_Default;
            }
        }
        public decimal Price_WithoutVAT_Unit_Other
        {
            get
            {
                return prp_Price_WithoutVAT_Unit_Other;
            }
            set
            {
                prp_Price_WithoutVAT_Unit_Other = value;
                if (prp_AutoCalculate) PricesCalculating(enm_PriceCalculation.set_Price_WithoutVAT_Unit_Other);
                prp_Price_User_Input_VAT_Mode = enm_Price_UserInput_VATMode.set_price_WithoutVAT;
                prp_Price_User_Input_Currency_Mode = enm_Price_UserInput_CurrencyMode.set_Currency_Default;
            }
        }
        public decimal Price_WithVAT_Unit
        {
            get
            {
                return prp_Price_WithVAT_Unit;
            }
            set
            {
                prp_Price_WithVAT_Unit = value;
                if (prp_AutoCalculate) PricesCalculating(enm_PriceCalculation.set_Price_WithVAT_Unit);
                // Gross entry: from now on, amount changes keep the gross unit price fixed and
                // derive the net side from it.
                prp_Price_User_Input_VAT_Mode = enm_Price_UserInput_VATMode.set_price_WithVAT;
                prp_Price_User_Input_Currency_Mode = enm_Price_UserInput_CurrencyMode.set_Currency_Default;
            }
        }
        public decimal Price_WithVAT_Unit_Other
        {
            get
            {
                return prp_Price_WithVAT_Unit_Other;
            }
            set
            {
                // With auto-calculation on, a coefficient of 0 or 1 means there is no alternative
                // unit to convert from, so the value is reported instead of stored. With
                // auto-calculation off the value is stored as given, which lets Clone copy prices
                // before it copies the unit.
                if ((UnitOther.Coeficient == 0 | UnitOther.Coeficient == 1) & _AutoCalculate)
                {
                    ZalvonoException.Throw("Nie je možné nastaviť cenu za alternatívnu mernú jednotku, nie je zadaný koeficient prepočtu merných jednotiek.");
                }
                else
                {
                    prp_Price_WithVAT_Unit_Other = value;
                    if (prp_AutoCalculate) PricesCalculating(enm_PriceCalculation.set_Price_WithVAT_Unit_Other);
                    prp_Price_User_Input_VAT_Mode = enm_Price_UserInput_VATMode.set_price_WithVAT;
                    prp_Price_User_Input_Currency_Mode = enm_Price_UserInput_CurrencyMode.set_Currency_Default;
                }
            }
        }
        public decimal Price_WithoutVAT
        {
            get
            {
                return prp_Price_WithoutVAT;
            }
            set
            {
                prp_Price_WithoutVAT = value;
                if (prp_AutoCalculate) PricesCalculating(enm_PriceCalculation.set_Price_WithoutVAT);
                prp_Price_User_Input_VAT_Mode = enm_Price_UserInput_VATMode.set_price_WithoutVAT;
                prp_Price_User_Input_Currency_Mode = enm_Price_UserInput_CurrencyMode.set_Currency_Default;
            }
        }
        public decimal Price_WithVAT
        {
            get
            {
                return prp_Price_WithVAT;
            }
            set
            {
                prp_Price_WithVAT = value;
                if (prp_AutoCalculate) PricesCalculating(enm_PriceCalculation.set_Price_WithVAT);
                prp_Price_User_Input_VAT_Mode = enm_Price_UserInput_VATMode.set_price_WithVAT;
                prp_Price_User_Input_Currency_Mode = enm_Price_UserInput_CurrencyMode.set_Currency_Default;
            }
        }
        /// <summary>
        /// Runs set_Price_WithVAT_WithoutDiscount, which makes this value the new gross total and
        /// then reapplies the discount that was in force.
        /// </summary>
        public decimal Price_WithVAT_WithoutDiscount
        {
            get
            {
                return prp_Price_WithVAT_WithoutDiscount;
            }
            set
            {
                prp_Price_WithVAT_WithoutDiscount = value;
                if (prp_AutoCalculate) PricesCalculating(enm_PriceCalculation.set_Price_WithVAT_WithoutDiscount);
                prp_Price_User_Input_VAT_Mode = enm_Price_UserInput_VATMode.set_price_WithVAT;
                prp_Price_User_Input_Currency_Mode = enm_Price_UserInput_CurrencyMode.set_Currency_Default;
            }
        }
        /// <summary>
        /// Undiscounted gross price per unit, computed on every read. It divides by the alternative
        /// amount while an alternative unit is active and by the base amount otherwise, e.g. 90.00
        /// over 3 units gives 30. A zero total or a zero divisor returns the total itself instead
        /// of dividing, and the result is not rounded.
        /// </summary>
        public decimal Price_WithVAT_WithoutDiscount_Unit
        {
            get
            {
                if (IsUnitOther)
                {
                    if (Price_WithVAT_WithoutDiscount != 0 && Amount_UnitOther != 0)
                    {
                        return this.Price_WithVAT_WithoutDiscount / this.Amount_UnitOther;
                    }
                }
                else
                {
                    if (Price_WithVAT_WithoutDiscount != 0 && Amount_Unit != 0)
                    {
                        return this.Price_WithVAT_WithoutDiscount / this.Amount_Unit;
                    }
                }
                return this.Price_WithVAT_WithoutDiscount;
            }
        }
        /// <summary>
        /// Net value of the undiscounted gross total, recomputed on each read through
        /// VAT_Calculating with the current rate. The VAT precision passed is one place more than
        /// _DecimalPlace_Price_VAT.
        /// </summary>
        public decimal Price_WithoutVAT_WithoutDiscount
        {
            get
            {
                return VAT_Calculating.Get_PriceWithoutVAT(this.Price_WithVAT_WithoutDiscount, prp_VAT_Rate, Convert.ToByte(this._DecimalPlace_Price_WithoutVAT), Convert.ToByte(this._DecimalPlace_Price_VAT + 1));
            }
        }
        public decimal Discount
        {
            get
            {
                return prp_Discount;
            }
            set
            {
                // On the first discount (current discount 0) the current gross total becomes the
                // undiscounted base, so 10 % on an item at 100.00 gives 90.00. While a discount is
                // in place the base is kept, so changing 10 to 20 works from 100.00 again, not
                // from 90.00.
                if (prp_Discount == 0) prp_Price_WithVAT_WithoutDiscount = prp_Price_WithVAT;
                // Assigning the same value again returns before any recalculation, but only after
                // the base snapshot above has run.
                if (prp_Discount == value) return;
                prp_Discount = value;
                if (prp_AutoCalculate) PricesCalculating(enm_PriceCalculation.set_Discount);
            }
        }
        public string CashRegister_Code
        {
            get
            {
                return prp_CashRegister_Code;
            }
            set
            {
                prp_CashRegister_Code = value;
            }
        }
        public string BarCode
        {
            get
            {
                return prp_BarCode;
            }
            set
            {
                prp_BarCode = value;
            }
        }
        public string CustomsTariffCode
        {
            get
            {
                return prp_CustomsTariffCode;
            }
            set
            {
                prp_CustomsTariffCode = value;
            }
        }
        public string RecordGUID { get; set; }
        public long IDNum_Stock
        {
            get
            {
                return prp_IDNum_Stock;
            }
            set
            {
                prp_IDNum_Stock = value;
            }
        }
        public long IDNum_StockCard
        {
            get
            {
                return prp_IDNum_StockCard;
            }
            set
            {
                prp_IDNum_StockCard = value;
            }
        }
        public long IDNum_StockCardVariant
        {
            get
            {
                return prp_IDNum_StockCardVariant;
            }
            set
            {
                prp_IDNum_StockCardVariant = value;
            }
        }
        public byte VAT_Rate
        {
            get
            {
                return prp_VAT_Rate;
            }
            set
            {
                prp_VAT_Rate = value;
                // Recalculation keeps the net unit price, derives new gross values from it and
                // clears any discount.
                if (prp_AutoCalculate) PricesCalculating(enm_PriceCalculation.set_VAT_Rate);
            }
        }

        /// <summary>
        /// Read-only. Only the FC_CurrencyCode setter and Clear assign it, both to 1.
        /// </summary>
        public int FC_ExchangeAmount
        {
            get
            {
                return prp_FC_ExchangeAmount;
            }
        }
        public bool FC_IsInverseExchangeRate
        {
            get
            {
                return prp_FC_IsInverseExchangeRate;
            }
        }
        /// <summary>
        /// Setting the rate does not recalculate; the next price or amount change converts with it,
        /// and a zero rate clears the foreign prices at that point. Assign it after
        /// FC_CurrencyCode, because assigning an empty code sets the rate to 0.
        /// </summary>
        public decimal FC_ExchangeRate {
            get {
                return prp_FC_ExchangeRate;
            }
            set {
                prp_FC_ExchangeRate = value;
            }
        }
        public string FC_CurrencyCode
        {
            get
            {
                return prp_FC_CurrencyCode;
            }
            set
            {
                // Every assignment, even of the same code, resets the exchange amount to 1, the
                // inverse flag to false and the foreign VAT precision to 2.
                prp_FC_CurrencyCode = value;
                if (prp_FC_CurrencyCode == null) prp_FC_CurrencyCode = String.Empty;
                prp_FC_ExchangeAmount = 1;
                prp_FC_IsInverseExchangeRate = false;
                prp_DecimalPlace_Price_VAT_FC = 2;
                // An empty code removes the foreign side: z_FC_Prices_Clear zeroes the exchange
                // rate and all foreign prices. A non-empty code leaves existing foreign prices as
                // they are until the next recalculation converts them.
                if (prp_FC_CurrencyCode == null || prp_FC_CurrencyCode == String.Empty)
                {
                    z_FC_Prices_Clear();
                }
                else
                {
                    ZalvonoException lc_ZalvonoException = null;
                    lc_ZalvonoException = ZalvonoException.GetDefault();
                }
            }
        }
        public decimal FC_Price_WithoutVAT_Unit
        {
            get
            {
                return prp_FC_Price_WithoutVAT_Unit;
            }
            set
            {
                prp_FC_Price_WithoutVAT_Unit = value;
                if (prp_AutoCalculate) PricesCalculating(enm_PriceCalculation.set_FC_Price_WithoutVAT_Unit);
                prp_Price_User_Input_VAT_Mode = enm_Price_UserInput_VATMode.set_price_WithoutVAT;
                // Foreign entry: the next amount change takes the foreign unit price as the source
                // and converts the results into the default currency.
                prp_Price_User_Input_Currency_Mode = enm_Price_UserInput_CurrencyMode.set_Currency_Other;
            }
        }
        public decimal FC_Price_WithoutVAT_Unit_Other
        {
            get
            {
                return prp_FC_Price_WithoutVAT_Unit_Other;
            }
            set
            {
                // Same guard as for the default-currency alternative price. With auto-calculation
                // on, no usable coefficient means the value is reported and not stored.
                if ((this.UnitOther.Coeficient == 0 | this.UnitOther.Coeficient == 1) & _AutoCalculate)
                {
                    ZalvonoException.Throw("Nie je možné nastaviť cenu za alternatívnu mernú jednotku bez DPH, nie je zadaný koeficient prepočtu merných jednotiek.");
                }
                else
                {
                    prp_FC_Price_WithoutVAT_Unit_Other = value;
                    if (prp_AutoCalculate) PricesCalculating(enm_PriceCalculation.set_FC_Price_WithoutVAT_Unit_Other);
                    prp_Price_User_Input_VAT_Mode = enm_Price_UserInput_VATMode.set_price_WithoutVAT;
                    prp_Price_User_Input_Currency_Mode = enm_Price_UserInput_CurrencyMode.set_Currency_Other;
                }
            }
        }
        public decimal FC_Price_WithVAT_Unit
        {
            get
            {
                return prp_FC_Price_WithVAT_Unit;
            }
            set
            {
                prp_FC_Price_WithVAT_Unit = value;
                if (prp_AutoCalculate) PricesCalculating(enm_PriceCalculation.set_FC_Price_WithVAT_Unit);
                prp_Price_User_Input_VAT_Mode = enm_Price_UserInput_VATMode.set_price_WithVAT;
                prp_Price_User_Input_Currency_Mode = enm_Price_UserInput_CurrencyMode.set_Currency_Other;
            }
        }
        public decimal FC_Price_WithVAT_Unit_Other
        {
            get
            {
                return prp_FC_Price_WithVAT_Unit_Other;
            }
            set
            {
                if ((this.UnitOther.Coeficient == 0 | this.UnitOther.Coeficient == 1) & _AutoCalculate)
                {
                    ZalvonoException.Throw("Nie je možné nastaviť cenu za alternatívnu mernú jednotku, nie je zadaný koeficient prepočtu merných jednotiek.");
                }
                else
                {
                    prp_FC_Price_WithVAT_Unit_Other = value;
                    if (prp_AutoCalculate) PricesCalculating(enm_PriceCalculation.set_FC_Price_WithVAT_Unit_Other);
                    prp_Price_User_Input_VAT_Mode = enm_Price_UserInput_VATMode.set_price_WithVAT;
                    prp_Price_User_Input_Currency_Mode = enm_Price_UserInput_CurrencyMode.set_Currency_Other;
                }
            }
        }
        public decimal FC_Price_WithoutVAT
        {
            get
            {
                return prp_FC_Price_WithoutVAT;
            }
            set
            {
                prp_FC_Price_WithoutVAT = value;
                if (prp_AutoCalculate) PricesCalculating(enm_PriceCalculation.set_FC_Price_WithoutVAT);
                prp_Price_User_Input_VAT_Mode = enm_Price_UserInput_VATMode.set_price_WithoutVAT;
                prp_Price_User_Input_Currency_Mode = enm_Price_UserInput_CurrencyMode.set_Currency_Other;
            }
        }
        public decimal FC_Price_WithVAT
        {
            get
            {
                return prp_FC_Price_WithVAT;
            }
            set
            {
                prp_FC_Price_WithVAT = value;
                if (prp_AutoCalculate) PricesCalculating(enm_PriceCalculation.set_FC_Price_WithVAT);
                prp_Price_User_Input_VAT_Mode = enm_Price_UserInput_VATMode.set_price_WithVAT;
                prp_Price_User_Input_Currency_Mode = enm_Price_UserInput_CurrencyMode.set_Currency_Other;
            }
        }
        public decimal FC_Price_WithVAT_WithoutDiscount
        {
            get
            {
                return prp_FC_Price_WithVAT_WithoutDiscount;
            }
            set
            {
                // The recalculation runs before the mode is set to gross foreign entry. It makes
                // this value the foreign gross total and then reapplies the current discount.
                prp_FC_Price_WithVAT_WithoutDiscount = value;
                if (prp_AutoCalculate) PricesCalculating(enm_PriceCalculation.set_FC_Price_WithVAT_WithoutDiscount);
                prp_Price_User_Input_VAT_Mode = enm_Price_UserInput_VATMode.set_price_WithVAT;
                prp_Price_User_Input_Currency_Mode = enm_Price_UserInput_CurrencyMode.set_Currency_Other;
            }
        }
        public string VariantName
        {
            get
            {
                return prp_VariantName;
            }
            set
            {
                prp_VariantName = value;
            }
        }
        public string Notice
        {
            get
            {
                return prp_Notice;
            }
            set
            {
                prp_Notice = value;
            }
        }
        public enm_ItemCalculateTypes ItemCalculateType
        {
            get
            {
                return prp_ItemCalculateType;
            }
            set
            {
                prp_ItemCalculateType = value;
            }
        }
        public object Tag
        {
            get
            {
                return prp_Tag;
            }
            set
            {
                prp_Tag = value;
            }
        }

        //Metódy - Public
        public void PricesCalculating(enm_PriceCalculation u_Action)
        {
            // Recomputes the fields that depend on the one named by u_Action. Each case rounds the
            // entered value, derives totals as unit price times amount or unit prices as total
            // over amount, and fills the other VAT side. It then clears or reapplies the discount,
            // updates the alternative-unit prices and finally converts into the other currency.
            try
            {
                switch (u_Action)
                {
                    // Rebuilds derived values after stored totals were loaded: unit prices that
                    // are still 0, the coefficient when only the two amounts are known, and all
                    // alternative-unit prices. Nonzero stored unit prices are kept, and no
                    // currency conversion runs in this case.
                    case enm_PriceCalculation.initialize_After_Loading:
                        //Tuzemské hodnoty
                        if (prp_Price_WithVAT_Unit == decimal.Zero)
                        {
                            // A zero amount leaves the gross unit price at 0. Otherwise the
                            // undiscounted total is preferred when there is no discount and it is
                            // known, e.g. 90.00 over amount 3 gives 30 per unit. The discounted
                            // total is used in every other case.
                            if (prp_Amount_Unit == decimal.Zero)
                                prp_Price_WithVAT_Unit = decimal.Zero;
                            else
                                if ((prp_Discount == decimal.Zero) & (prp_Price_WithVAT_WithoutDiscount != decimal.Zero))
                                prp_Price_WithVAT_Unit = Numerics.Round(prp_Price_WithVAT_WithoutDiscount / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                            else
                                prp_Price_WithVAT_Unit = Numerics.Round(prp_Price_WithVAT / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        // The coefficient is rebuilt from the two amounts when it is unset,
                        // rounded to 3 places: base 12 and alternative 2 give 6.000. This makes
                        // IsUnitOther true for the steps below.
                        if ((UnitOther.Coeficient == 0 | UnitOther.Coeficient == 1) & prp_Amount_UnitOther != 0)
                            UnitOther.Coeficient = Numerics.Round(prp_Amount_Unit / prp_Amount_UnitOther, 3, Numerics.enm_RoundType.Match);
                        if (IsUnitOther == false)
                        {
                            prp_Price_WithVAT_Unit_Other = decimal.Zero;
                            prp_Price_WithoutVAT_Unit_Other = decimal.Zero;
                        }
                        else
                        {
                            // The alternative-unit price is the base-unit price times the
                            // coefficient, e.g. 2.50 × 6 = 15, rounded to the unit places.
                            prp_Price_WithVAT_Unit_Other = prp_Price_WithVAT_Unit * UnitOther.Coeficient;
                            prp_Price_WithVAT_Unit_Other = Numerics.Round(prp_Price_WithVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                            prp_Price_WithoutVAT_Unit_Other = prp_Price_WithoutVAT_Unit * UnitOther.Coeficient;
                            prp_Price_WithoutVAT_Unit_Other = Numerics.Round(prp_Price_WithoutVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        //Zahraničné hodnoty
                        if (prp_FC_Price_WithVAT_WithoutDiscount == decimal.Zero)
                        {
                            // A zero foreign undiscounted total is filled in. With no discount it
                            // equals the foreign gross total. With a discount, the domestic
                            // undiscounted total is scaled by the foreign/domestic price ratio and
                            // rounded to 2 places, e.g. 100.00 × (45.00 / 90.00) = 50.00. If
                            // either price is 0 it stays 0.
                            if (prp_Discount == decimal.Zero)
                                prp_FC_Price_WithVAT_WithoutDiscount = prp_FC_Price_WithVAT;
                            else if (prp_FC_Price_WithVAT != decimal.Zero & prp_Price_WithVAT != decimal.Zero)
                                prp_FC_Price_WithVAT_WithoutDiscount = Numerics.Round(prp_Price_WithVAT_WithoutDiscount * (prp_FC_Price_WithVAT / prp_Price_WithVAT), 2, Numerics.enm_RoundType.Match);
                        }
                        // The foreign gross unit price follows the same rule as the domestic one
                        // above and uses the same unit precision.
                        if (prp_FC_Price_WithVAT_Unit == decimal.Zero)
                        {
                            if (prp_Amount_Unit == decimal.Zero)
                                prp_FC_Price_WithVAT_Unit = decimal.Zero;
                            else
                                if ((prp_Discount == decimal.Zero) & (prp_FC_Price_WithVAT_WithoutDiscount != decimal.Zero))
                                prp_FC_Price_WithVAT_Unit = Numerics.Round(prp_FC_Price_WithVAT_WithoutDiscount / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                            else
                                prp_FC_Price_WithVAT_Unit = Numerics.Round(prp_FC_Price_WithVAT / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        if (IsUnitOther == false)
                        {
                            prp_FC_Price_WithVAT_Unit_Other = decimal.Zero;
                            prp_FC_Price_WithoutVAT_Unit_Other = decimal.Zero;
                        }
                        else
                        {
                            prp_FC_Price_WithVAT_Unit_Other = prp_FC_Price_WithVAT_Unit * UnitOther.Coeficient;
                            prp_FC_Price_WithVAT_Unit_Other = Numerics.Round(prp_FC_Price_WithVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                            prp_FC_Price_WithoutVAT_Unit_Other = prp_FC_Price_WithoutVAT_Unit * UnitOther.Coeficient;
                            prp_FC_Price_WithoutVAT_Unit_Other = Numerics.Round(prp_FC_Price_WithoutVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        break;
                    // The base amount has changed: the alternative amount is updated first. Then
                    // one currency side is repriced from its unit price and the other side is
                    // converted from it; which side is the source follows the last price input
                    // recorded in the mode fields.
                    case enm_PriceCalculation.set_Amount_Unit:
                        //Tuzemské hodnoty
                        if (IsUnitOther == false)
                            prp_Amount_UnitOther = decimal.Zero;
                        else
                        {
                            // Alternative amount = base amount / coefficient, rounded to 3 places:
                            // 12 / 6 = 2.000.
                            prp_Amount_UnitOther = prp_Amount_Unit / UnitOther.Coeficient;
                            prp_Amount_UnitOther = Numerics.Round(prp_Amount_UnitOther, 3, Numerics.enm_RoundType.Match);
                        }
                        //FC ceny a prepoľty do DMeny
                        if (prp_Price_User_Input_Currency_Mode == enm_Price_UserInput_CurrencyMode.set_Currency_Other)
                        {
                            decimal lc_Price_Unit_FC;
                            //Byl pouľitý princíp akoby bol zmenený prepoľet bez DPH - DPH dopoèítam vdy zo zmeny ceny bez DPH 
                            if (prp_Discount != decimal.Zero)
                            {
                                // With a discount, the foreign undiscounted unit price comes from
                                // the old amount and is rescaled: 50.00 over old amount 2 gives
                                // 25, and a new amount of 4 makes the undiscounted total 100.00.
                                // Math.Abs drops the old sign, so the new total takes the sign of
                                // the new amount. An old amount of 0 gives a unit price of 0.
                                if (lc_Amount_Unit_BeforeSet == decimal.Zero)
                                    lc_Price_Unit_FC = decimal.Zero;
                                else
                                    lc_Price_Unit_FC = Numerics.Round(Math.Abs(prp_FC_Price_WithVAT_WithoutDiscount / lc_Amount_Unit_BeforeSet), Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                                prp_FC_Price_WithVAT_WithoutDiscount = Numerics.Round(lc_Price_Unit_FC * prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                                // set_Discount then recomputes the discounted prices, and the
                                // break ends this case without running the code below.
                                PricesCalculating(enm_PriceCalculation.set_Discount);
                                break;
                            }
                            // Without a discount, the entered side drives the totals. In gross
                            // mode the gross unit price times the new amount gives the gross
                            // total, and the net total is derived from it; in net mode it is the
                            // other way round. With rate 0 the other side is the same value
                            // rounded to its own places.
                            if (prp_Price_User_Input_VAT_Mode == enm_Price_UserInput_VATMode.set_price_WithVAT)
                            {
                                prp_FC_Price_WithVAT = prp_FC_Price_WithVAT_Unit * prp_Amount_Unit;
                                prp_FC_Price_WithVAT = Numerics.Round(prp_FC_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                                if (prp_VAT_Rate == 0)
                                    prp_FC_Price_WithoutVAT = Numerics.Round(prp_FC_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Numerics.enm_RoundType.Match);
                                else
                                    prp_FC_Price_WithoutVAT = VAT_Calculating.Get_PriceWithoutVAT(prp_FC_Price_WithVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Convert.ToByte(_DecimalPlace_Price_VAT_FC + 1));
                            }
                            else
                            {
                                prp_FC_Price_WithoutVAT = prp_FC_Price_WithoutVAT_Unit * prp_Amount_Unit;
                                prp_FC_Price_WithoutVAT = Numerics.Round(prp_FC_Price_WithoutVAT, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Numerics.enm_RoundType.Match);
                                //ºDPH - vray jednotka cena
                                if (prp_VAT_Rate == 0)
                                    prp_FC_Price_WithVAT = Numerics.Round(prp_FC_Price_WithoutVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                                else
                                    prp_FC_Price_WithVAT = VAT_Calculating.Get_PriceWithVAT(prp_FC_Price_WithoutVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithVAT), 2);
                            }
                            ///Druhá merná jednotka
                            if (IsUnitOther == false)
                            {
                                prp_FC_Price_WithVAT_Unit_Other = decimal.Zero;
                                prp_FC_Price_WithoutVAT_Unit_Other = decimal.Zero;
                            }
                            else
                            {
                                prp_FC_Price_WithVAT_Unit_Other = prp_FC_Price_WithVAT_Unit * UnitOther.Coeficient;
                                prp_FC_Price_WithVAT_Unit_Other = Numerics.Round(prp_FC_Price_WithVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                                prp_FC_Price_WithoutVAT_Unit_Other = prp_FC_Price_WithoutVAT_Unit * UnitOther.Coeficient;
                                prp_FC_Price_WithoutVAT_Unit_Other = Numerics.Round(prp_FC_Price_WithoutVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                            }
                            // The undiscounted total follows the new total only when no discount
                            // is in force; otherwise it keeps its base.
                            if (prp_Discount == decimal.Zero) prp_FC_Price_WithVAT_WithoutDiscount = prp_FC_Price_WithVAT;
                            // The default-currency values are then overwritten by converting every
                            // foreign value.
                            z_Calculating_Prices_To_DefaultCurrency();
                        }
                        //Prepoľty do cudzej meny
                        else
                        {
                            //Princíp prepoètu bol vytvorenŝ akoby bola zmenená cena bez DPH - zmenu DPH spôsobuje vdy zmena ceny bez DPH
                            if (prp_Discount != decimal.Zero)
                            {
                                // Default-currency branch, used after a default-currency price
                                // entry. Its discount path mirrors the foreign one above on the
                                // domestic undiscounted total, and its result is converted into
                                // the foreign currency at the end.
                                decimal lc_Price_Unit_DC;
                                //Ak bola cena pred zmenou viaè ako 0 (bala kladná rovnako musí by výsledok)
                                if (lc_Amount_Unit_BeforeSet == decimal.Zero)
                                    lc_Price_Unit_DC = decimal.Zero;
                                else
                                    lc_Price_Unit_DC = Numerics.Round(Math.Abs(prp_Price_WithVAT_WithoutDiscount / lc_Amount_Unit_BeforeSet), Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                                prp_Price_WithVAT_WithoutDiscount = Numerics.Round(lc_Price_Unit_DC * prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                                this.PricesCalculating(enm_PriceCalculation.set_Discount);
                                break;
                            }
                            if (prp_Price_User_Input_VAT_Mode == enm_Price_UserInput_VATMode.set_price_WithVAT)
                            {
                                // Gross-driven: e.g. 30 per unit × 3 = 90.00 gross total. The net
                                // total comes from VAT_Calculating, and the net unit price is the
                                // net total divided by the amount when the amount is not 0.
                                prp_Price_WithVAT = prp_Price_WithVAT_Unit * prp_Amount_Unit;
                                prp_Price_WithVAT = Numerics.Round(prp_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                                if (prp_VAT_Rate == 0)
                                    prp_Price_WithoutVAT = Numerics.Round(prp_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Numerics.enm_RoundType.Match);
                                else
                                    prp_Price_WithoutVAT = VAT_Calculating.Get_PriceWithoutVAT(prp_Price_WithVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Convert.ToByte(_DecimalPlace_Price_VAT + 1));
                                //ºDPH - vray jednotka cena
                                if (prp_Amount_Unit != 0) prp_Price_WithoutVAT_Unit = Numerics.Round(prp_Price_WithoutVAT / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                            }
                            else
                            {
                                // Net-driven: the net unit price times the amount gives the net
                                // total, VAT is added for the gross total, and the gross unit
                                // price is the gross total divided by the amount.
                                prp_Price_WithoutVAT = prp_Price_WithoutVAT_Unit * prp_Amount_Unit;
                                prp_Price_WithoutVAT = Numerics.Round(prp_Price_WithoutVAT, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Numerics.enm_RoundType.Match);
                                if (prp_VAT_Rate == 0)
                                    prp_Price_WithVAT = Numerics.Round(prp_Price_WithoutVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                                else
                                    prp_Price_WithVAT = VAT_Calculating.Get_PriceWithVAT(prp_Price_WithoutVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithVAT), Convert.ToByte(_DecimalPlace_Price_VAT));
                                //ºDPH - vray jednotka cena
                                if (prp_Amount_Unit != 0) prp_Price_WithVAT_Unit = Numerics.Round(prp_Price_WithVAT / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                            }
                            ///Druhá merná jednotka
                            if (!IsUnitOther)
                            {
                                prp_Price_WithVAT_Unit_Other = decimal.Zero;
                                prp_Price_WithoutVAT_Unit_Other = decimal.Zero;
                            }
                            else
                            {
                                prp_Price_WithVAT_Unit_Other = prp_Price_WithVAT_Unit * UnitOther.Coeficient;
                                prp_Price_WithVAT_Unit_Other = Numerics.Round(prp_Price_WithVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                                prp_Price_WithoutVAT_Unit_Other = prp_Price_WithoutVAT_Unit * UnitOther.Coeficient;
                                prp_Price_WithoutVAT_Unit_Other = Numerics.Round(prp_Price_WithoutVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                            }
                            if (prp_Discount == decimal.Zero) prp_Price_WithVAT_WithoutDiscount = prp_Price_WithVAT;
                            // The foreign values are rebuilt from the default-currency ones last,
                            // so they include every change made above.
                            z_Calculating_Prices_To_ForeignCurrency();
                        }
                        break;
                    // The alternative amount has changed. The base amount becomes alternative
                    // amount × coefficient rounded to the amount places, e.g. 2 × 6 = 12.000;
                    // without an alternative unit the value is copied as the base amount. The rest
                    // mirrors set_Amount_Unit and reprices from the last entered side.
                    case enm_PriceCalculation.set_Amount_UnitOther:
                        //Tuzemské hodnoty
                        if (IsUnitOther == false)
                            prp_Amount_Unit = prp_Amount_UnitOther;
                        else
                        {
                            prp_Amount_Unit = prp_Amount_UnitOther * UnitOther.Coeficient;
                            prp_Amount_Unit = Numerics.Round(prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Amount), Numerics.enm_RoundType.Match);
                        }
                        //Prepoľty do druhej meny
                        if (prp_Price_User_Input_Currency_Mode == enm_Price_UserInput_CurrencyMode.set_Currency_Other)
                        {
                            decimal lc_Price_Unit_FC;
                            //Princíp prepoètu bol vytvorenŝ akoby bola zmenená cena bez DPH - zmenu DPH spôsobuje vdy zmena ceny bez DPH
                            if (prp_Discount != decimal.Zero)
                            {
                                //Ak bola cena pred zmenou viaè ako 0 (bala kladná rovnako musí by výsledok)
                                if (lc_Amount_Unit_BeforeSet == decimal.Zero)
                                    lc_Price_Unit_FC = decimal.Zero;
                                else
                                    lc_Price_Unit_FC = Numerics.Round(Math.Abs(prp_FC_Price_WithVAT_WithoutDiscount / lc_Amount_Unit_BeforeSet), Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                                prp_FC_Price_WithVAT_WithoutDiscount = Numerics.Round(lc_Price_Unit_FC * prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                                this.PricesCalculating(enm_PriceCalculation.set_Discount);
                                break;
                            }
                            if (prp_Price_User_Input_VAT_Mode == enm_Price_UserInput_VATMode.set_price_WithVAT)
                            {
                                prp_FC_Price_WithVAT = prp_FC_Price_WithVAT_Unit * prp_Amount_Unit;
                                prp_FC_Price_WithVAT = Numerics.Round(prp_FC_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                                if (prp_VAT_Rate == 0)
                                    prp_FC_Price_WithoutVAT = Numerics.Round(prp_FC_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                                else
                                    prp_FC_Price_WithoutVAT = VAT_Calculating.Get_PriceWithoutVAT(prp_FC_Price_WithVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Convert.ToByte(_DecimalPlace_Price_VAT_FC + 1));
                            }
                            else
                            {
                                prp_FC_Price_WithoutVAT = prp_FC_Price_WithoutVAT_Unit * prp_Amount_Unit;
                                prp_FC_Price_WithoutVAT = Numerics.Round(prp_FC_Price_WithoutVAT, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Numerics.enm_RoundType.Match);
                                //ºDPH - vray jednotka cena
                                if (prp_VAT_Rate == 0)
                                    prp_FC_Price_WithVAT = Numerics.Round(prp_FC_Price_WithoutVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                                else
                                    prp_FC_Price_WithVAT = VAT_Calculating.Get_PriceWithVAT(prp_FC_Price_WithoutVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithVAT), Convert.ToByte(_DecimalPlace_Price_VAT));
                            }
                            // As in set_Amount_Unit, the foreign undiscounted total follows the
                            // new foreign gross total only when no discount is in force.
                            if (prp_Discount == decimal.Zero) prp_FC_Price_WithVAT_WithoutDiscount = prp_FC_Price_WithVAT;

                            z_Calculating_Prices_To_DefaultCurrency();
                        }
                        //Prepoľty do cudzej meny
                        else
                        {
                            //Princíp prepoètu bol vytvorenŝ akoby bola zmenená cena bez DPH - zmenu DPH spôsobuje vdy zmena ceny bez DPH
                            if (prp_Discount != decimal.Zero)
                            {
                                // Here an old amount of 0 falls back to the new base amount as the
                                // divisor, so the undiscounted total carries over unchanged: 50.00
                                // over a new amount of 4 gives 12.5, and times 4 is 50.00 again.
                                decimal lc_Price_Unit_DC;
                                //Ak bola cena pred zmenou viaè ako 0 (bala kladná rovnako musí by výsledok)
                                if (lc_Amount_Unit_BeforeSet == decimal.Zero)
                                    lc_Price_Unit_DC = Numerics.Round(Math.Abs(prp_Price_WithVAT_WithoutDiscount / prp_Amount_Unit), Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                                else
                                    lc_Price_Unit_DC = Numerics.Round(Math.Abs(prp_Price_WithVAT_WithoutDiscount / lc_Amount_Unit_BeforeSet), Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                                prp_Price_WithVAT_WithoutDiscount = Numerics.Round(lc_Price_Unit_DC * prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                                this.PricesCalculating(enm_PriceCalculation.set_Discount);
                                break;
                            }
                            if (prp_Price_User_Input_VAT_Mode == enm_Price_UserInput_VATMode.set_price_WithVAT)
                            {
                                prp_Price_WithVAT = prp_Price_WithVAT_Unit * prp_Amount_Unit;
                                prp_Price_WithVAT = Numerics.Round(prp_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                                if (prp_VAT_Rate == 0)
                                    prp_Price_WithoutVAT = Numerics.Round(prp_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                                else
                                    prp_Price_WithoutVAT = VAT_Calculating.Get_PriceWithoutVAT(prp_Price_WithVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Convert.ToByte(_DecimalPlace_Price_VAT + 1));
                            }
                            else
                            {
                                prp_Price_WithoutVAT = prp_Price_WithoutVAT_Unit * prp_Amount_Unit;
                                prp_Price_WithoutVAT = Numerics.Round(prp_Price_WithoutVAT, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Numerics.enm_RoundType.Match);
                                if (prp_VAT_Rate == 0)
                                    prp_Price_WithVAT = Numerics.Round(prp_Price_WithoutVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                                else
                                    prp_Price_WithVAT = VAT_Calculating.Get_PriceWithVAT(prp_Price_WithoutVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithVAT), Convert.ToByte(_DecimalPlace_Price_VAT));
                            }
                            if (IsUnitOther == false)
                            {
                                prp_Price_WithVAT_Unit_Other = decimal.Zero;
                                prp_Price_WithoutVAT_Unit_Other = decimal.Zero;
                            }
                            else
                            {
                                // The gross alternative price scales the base gross unit price by
                                // the coefficient, and the net alternative price is derived from
                                // it through VAT_Calculating.
                                prp_Price_WithVAT_Unit_Other = prp_Price_WithVAT_Unit * UnitOther.Coeficient;
                                prp_Price_WithVAT_Unit_Other = Numerics.Round(prp_Price_WithVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                                prp_Price_WithoutVAT_Unit_Other = VAT_Calculating.Get_PriceWithoutVAT(prp_Price_WithVAT_Unit_Other, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Convert.ToByte(_DecimalPlace_Price_VAT + 1));
                            }
                            if (prp_Discount == decimal.Zero) prp_Price_WithVAT_WithoutDiscount = prp_Price_WithVAT;
                            z_Calculating_Prices_To_ForeignCurrency();
                        }
                        break;
                    // A net unit price was entered. It is rounded, multiplied by the amount for
                    // the net total and given VAT for the gross total, e.g. 10 × 3 = 30.000 net.
                    // The gross unit price is then derived from the gross total. The discount is
                    // cleared and the new gross total becomes the undiscounted base.
                    case enm_PriceCalculation.set_Price_WithoutVAT_Unit:
                        //Tuzemské hodnoty
                        prp_Price_WithoutVAT_Unit = Numerics.Round(prp_Price_WithoutVAT_Unit, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        prp_Price_WithoutVAT = prp_Price_WithoutVAT_Unit * prp_Amount_Unit;
                        prp_Price_WithoutVAT = Numerics.Round(prp_Price_WithoutVAT, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Numerics.enm_RoundType.Match);
                        if (prp_VAT_Rate == 0)
                        {
                            prp_Price_WithVAT = Numerics.Round(prp_Price_WithoutVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                        }
                        else
                        {
                            prp_Price_WithVAT = VAT_Calculating.Get_PriceWithVAT(prp_Price_WithoutVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithVAT), Convert.ToByte(_DecimalPlace_Price_VAT));
                        }
                        //ºDPH - vray jednotka cena
                        if (prp_Amount_Unit == decimal.Zero)
                        {
                            // A zero amount zeroes both unit prices, including the value just
                            // entered, instead of dividing by zero.
                            prp_Price_WithVAT_Unit = decimal.Zero;
                            prp_Price_WithoutVAT_Unit = decimal.Zero;
                        }
                        else if (prp_VAT_Rate == 0)
                        {
                            prp_Price_WithVAT_Unit = Numerics.Round(prp_Price_WithoutVAT_Unit, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        else
                        {
                            prp_Price_WithVAT_Unit = Numerics.Round(prp_Price_WithVAT / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        prp_Discount = decimal.Zero;
                        // The undiscounted base is 0 when no amount is set, and otherwise the new
                        // gross total.
                        if (prp_Amount_Unit == decimal.Zero)
                            prp_Price_WithVAT_WithoutDiscount = decimal.Zero;
                        else
                            prp_Price_WithVAT_WithoutDiscount = prp_Price_WithVAT;
                        //Druhá merná jednotka
                        if (IsUnitOther == false)
                        {
                            prp_Price_WithVAT_Unit_Other = decimal.Zero;
                            prp_Price_WithoutVAT_Unit_Other = decimal.Zero;
                        }
                        else
                        {
                            prp_Price_WithVAT_Unit_Other = prp_Price_WithVAT_Unit * UnitOther.Coeficient;
                            prp_Price_WithVAT_Unit_Other = Numerics.Round(prp_Price_WithVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                            prp_Price_WithoutVAT_Unit_Other = prp_Price_WithoutVAT_Unit * UnitOther.Coeficient;
                            prp_Price_WithoutVAT_Unit_Other = Numerics.Round(prp_Price_WithoutVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        //Zahranièné hodnoty
                        z_Calculating_Prices_To_ForeignCurrency();
                        break;
                    // A net price per alternative unit was entered. The base net unit price is
                    // that value over the coefficient, e.g. 60.00 / 6 = 10. The gross unit price
                    // comes from VAT_Calculating on the unit price, with the VAT precision plus 3,
                    // and both totals are unit price times amount. The entered alternative net
                    // price stays as given.
                    case enm_PriceCalculation.set_Price_WithoutVAT_Unit_Other:
                        //Tuzemské hodnoty
                        if (IsUnitOther == false)
                            prp_Price_WithoutVAT_Unit = prp_Price_WithoutVAT_Unit_Other;
                        else
                            prp_Price_WithoutVAT_Unit = prp_Price_WithoutVAT_Unit_Other / UnitOther.Coeficient;
                        prp_Price_WithoutVAT_Unit = Numerics.Round(prp_Price_WithoutVAT_Unit, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        //ºDPH - vray jednotka cena
                        if (prp_Amount_Unit == decimal.Zero)
                        {
                            // A zero amount zeroes the base unit prices, so both totals below come
                            // out as 0.
                            prp_Price_WithVAT_Unit = decimal.Zero;
                            prp_Price_WithoutVAT_Unit = decimal.Zero;
                        }
                        else
                            prp_Price_WithVAT_Unit = VAT_Calculating.Get_PriceWithVAT(prp_Price_WithoutVAT_Unit, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Convert.ToByte(_DecimalPlace_Price_VAT + 3));
                        prp_Price_WithVAT = prp_Price_WithVAT_Unit * prp_Amount_Unit;
                        prp_Price_WithVAT = Numerics.Round(prp_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                        prp_Price_WithoutVAT = prp_Price_WithoutVAT_Unit * prp_Amount_Unit;
                        prp_Price_WithoutVAT = Numerics.Round(prp_Price_WithoutVAT, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Numerics.enm_RoundType.Match);
                        //Druhá merná jednotka
                        if (IsUnitOther == false)
                        {
                            prp_Price_WithVAT_Unit_Other = decimal.Zero;
                            prp_Price_WithoutVAT_Unit_Other = decimal.Zero;
                        }
                        else
                        {
                            prp_Price_WithVAT_Unit_Other = prp_Price_WithVAT_Unit * UnitOther.Coeficient;
                            prp_Price_WithVAT_Unit_Other = Numerics.Round(prp_Price_WithVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        prp_Discount = decimal.Zero;
                        prp_Price_WithVAT_WithoutDiscount = prp_Price_WithVAT;
                        //Zahranièné hodnoty
                        z_Calculating_Prices_To_ForeignCurrency();
                        break;
                    // A gross unit price was entered: gross total = unit price × amount, and the
                    // net total comes from VAT_Calculating. With a zero amount both unit prices
                    // are zeroed and ZalvonoException.Throw reports that no quantity is set.
                    case enm_PriceCalculation.set_Price_WithVAT_Unit:
                        //Vypoèítame cenu s DPH
                        prp_Price_WithVAT = prp_Price_WithVAT_Unit * prp_Amount_Unit;
                        prp_Price_WithVAT = Numerics.Round(prp_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                        if (prp_VAT_Rate == 0)
                            prp_Price_WithoutVAT = Numerics.Round(prp_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Numerics.enm_RoundType.Match);
                        else
                            prp_Price_WithoutVAT = VAT_Calculating.Get_PriceWithoutVAT(prp_Price_WithVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Convert.ToByte(_DecimalPlace_Price_VAT));
                        //ºDPH - vray jednotka cena
                        if (prp_Amount_Unit == decimal.Zero)
                        {
                            prp_Price_WithVAT_Unit = decimal.Zero;
                            prp_Price_WithoutVAT_Unit = decimal.Zero;
                            ZalvonoException.Throw("Nie je zadané množstvo.");
                        }
                        else
                        {
                            // The entered gross unit price is rounded to the unit places; with
                            // rate 0 the net unit price equals it.
                            prp_Price_WithVAT_Unit = Numerics.Round(prp_Price_WithVAT_Unit, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                            if (prp_VAT_Rate == 0)
                            {
                                prp_Price_WithoutVAT_Unit = Numerics.Round(prp_Price_WithVAT_Unit, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                            }
                            else
                            {
                                decimal lc_Price_WithoutVAT;
                                lc_Price_WithoutVAT = VAT_Calculating.Get_PriceWithoutVAT(prp_Price_WithVAT_Unit * prp_Amount_Unit, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Convert.ToByte(_DecimalPlace_Price_VAT));
                                prp_Price_WithoutVAT_Unit = Numerics.Round(lc_Price_WithoutVAT / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Numerics.enm_RoundType.Match);
                            }
                        }
                        // Direct price entry cancels the discount, and the new gross total becomes
                        // the undiscounted base.
                        prp_Discount = decimal.Zero;
                        prp_Price_WithVAT_WithoutDiscount = prp_Price_WithVAT;
                        //Druhá merná jednotka
                        if (IsUnitOther == false)
                        {
                            prp_Price_WithVAT_Unit_Other = decimal.Zero;
                            prp_Price_WithoutVAT_Unit_Other = decimal.Zero;
                        }
                        else
                        {
                            prp_Price_WithVAT_Unit_Other = prp_Price_WithVAT_Unit * UnitOther.Coeficient;
                            prp_Price_WithVAT_Unit_Other = Numerics.Round(prp_Price_WithVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                            prp_Price_WithoutVAT_Unit_Other = prp_Price_WithoutVAT_Unit * UnitOther.Coeficient;
                            prp_Price_WithoutVAT_Unit_Other = Numerics.Round(prp_Price_WithoutVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        //Zahranièné hodnoty
                        z_Calculating_Prices_To_ForeignCurrency();
                        break;
                    // A net total was entered and the unit prices are derived from it. The total
                    // is rounded to the net-total places, and a zero amount reports that no
                    // quantity is set.
                    case enm_PriceCalculation.set_Price_WithoutVAT:
                        //Tuzemské hodnoty
                        prp_Price_WithoutVAT = Numerics.Round(prp_Price_WithoutVAT, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Numerics.enm_RoundType.Match);
                        // A negative amount forces the total negative: amount −2 with 30.000
                        // entered gives −30.000. The unit prices below stay positive through
                        // Math.Abs, so 30.000 / 2 gives 15.
                        if (prp_Amount_Unit < decimal.Zero)
                        {
                            if (prp_Price_WithoutVAT > decimal.Zero) prp_Price_WithoutVAT = decimal.MinusOne * prp_Price_WithoutVAT;
                        }
                        if (prp_Amount_Unit == decimal.Zero)
                        {
                            prp_Price_WithoutVAT_Unit = decimal.Zero;
                            ZalvonoException.Throw("Nie je zadané množstvo.");
                        }
                        else
                            prp_Price_WithoutVAT_Unit = Numerics.Round(Math.Abs(prp_Price_WithoutVAT / prp_Amount_Unit), Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        // The gross total comes from the net total through VAT_Calculating, with a
                        // VAT precision one above its setting.
                        if (prp_VAT_Rate == 0)
                            prp_Price_WithVAT = Numerics.Round(prp_Price_WithoutVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                        else
                            prp_Price_WithVAT = VAT_Calculating.Get_PriceWithVAT(prp_Price_WithoutVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithVAT), Convert.ToByte(_DecimalPlace_Price_VAT + 1));
                        if (prp_Amount_Unit == decimal.Zero)
                            prp_Price_WithVAT_Unit = decimal.Zero;
                        else
                            prp_Price_WithVAT_Unit = Numerics.Round(Math.Abs(prp_Price_WithVAT / prp_Amount_Unit), Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                        prp_Discount = decimal.Zero;
                        prp_Price_WithVAT_WithoutDiscount = prp_Price_WithVAT;
                        //Druhá merná jednotka
                        if (IsUnitOther == false)
                        {
                            prp_Price_WithVAT_Unit_Other = decimal.Zero;
                            prp_Price_WithoutVAT_Unit_Other = decimal.Zero;
                        }
                        else
                        {
                            prp_Price_WithVAT_Unit_Other = prp_Price_WithVAT_Unit * UnitOther.Coeficient;
                            prp_Price_WithVAT_Unit_Other = Numerics.Round(prp_Price_WithVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                            prp_Price_WithoutVAT_Unit_Other = prp_Price_WithoutVAT_Unit * UnitOther.Coeficient;
                            prp_Price_WithoutVAT_Unit_Other = Numerics.Round(prp_Price_WithoutVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        //Zahranièné hodnoty
                        z_Calculating_Prices_To_ForeignCurrency();
                        break;
                    // Same steps as the net-total case with the sides swapped, e.g. 90.00 over
                    // amount 3 gives 30 gross per unit, and the net values come from
                    // VAT_Calculating.
                    case enm_PriceCalculation.set_Price_WithVAT:
                        //Tuzemské hodnoty
                        prp_Price_WithVAT = Numerics.Round(prp_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                        if (prp_Amount_Unit < decimal.Zero)
                        {
                            if (prp_Price_WithVAT > decimal.Zero) prp_Price_WithVAT = decimal.MinusOne * prp_Price_WithVAT;
                        }
                        // A zero amount zeroes the gross unit price and reports that no quantity
                        // is set. Otherwise the unit price is the absolute value of total over
                        // amount.
                        if (prp_Amount_Unit == decimal.Zero)
                        {
                            prp_Price_WithVAT_Unit = decimal.Zero;
                            ZalvonoException.Throw("Nie je zadané množstvo.");
                        }
                        else
                            prp_Price_WithVAT_Unit = Numerics.Round(Math.Abs(prp_Price_WithVAT / prp_Amount_Unit), Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                        if (prp_VAT_Rate == 0)
                            prp_Price_WithoutVAT = Numerics.Round(prp_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Numerics.enm_RoundType.Match);
                        else
                            prp_Price_WithoutVAT = VAT_Calculating.Get_PriceWithoutVAT(prp_Price_WithVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Convert.ToByte(_DecimalPlace_Price_VAT + 1));
                        if (prp_Amount_Unit == decimal.Zero)
                            prp_Price_WithoutVAT_Unit = decimal.Zero;
                        else
                            prp_Price_WithoutVAT_Unit = Numerics.Round(Math.Abs(prp_Price_WithoutVAT / prp_Amount_Unit), Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        prp_Discount = decimal.Zero;
                        prp_Price_WithVAT_WithoutDiscount = prp_Price_WithVAT;
                        //Druhá merná jednotka
                        if (IsUnitOther == false)
                        {
                            prp_Price_WithVAT_Unit_Other = decimal.Zero;
                            prp_Price_WithoutVAT_Unit_Other = decimal.Zero;
                        }
                        else
                        {
                            prp_Price_WithVAT_Unit_Other = prp_Price_WithVAT_Unit * UnitOther.Coeficient;
                            prp_Price_WithVAT_Unit_Other = Numerics.Round(prp_Price_WithVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                            prp_Price_WithoutVAT_Unit_Other = prp_Price_WithoutVAT_Unit * UnitOther.Coeficient;
                            prp_Price_WithoutVAT_Unit_Other = Numerics.Round(prp_Price_WithoutVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        //Zahranièné hodnoty
                        z_Calculating_Prices_To_ForeignCurrency();
                        break;
                    // A gross price per alternative unit was entered. The base gross unit price is
                    // that value divided by the coefficient, e.g. 60.00 / 6 = 10. The totals then
                    // follow from the amount, and the net unit price from the net total.
                    case enm_PriceCalculation.set_Price_WithVAT_Unit_Other:
                        //Tuzemské hodnoty
                        if (IsUnitOther == false)
                            prp_Price_WithVAT_Unit = prp_Price_WithVAT_Unit_Other;
                        else
                            prp_Price_WithVAT_Unit = prp_Price_WithVAT_Unit_Other / UnitOther.Coeficient;
                        prp_Price_WithVAT_Unit = Numerics.Round(prp_Price_WithVAT_Unit, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                        prp_Price_WithVAT = prp_Price_WithVAT_Unit * prp_Amount_Unit;
                        prp_Price_WithVAT = Numerics.Round(prp_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                        if (prp_VAT_Rate == 0)
                            prp_Price_WithoutVAT = Numerics.Round(prp_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                        else
                            prp_Price_WithoutVAT = VAT_Calculating.Get_PriceWithoutVAT(prp_Price_WithVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Convert.ToByte(_DecimalPlace_Price_VAT + 1));
                        // A zero amount zeroes the net unit price and reports that no quantity is
                        // set.
                        if (prp_Amount_Unit == decimal.Zero)
                        {
                            prp_Price_WithoutVAT_Unit = decimal.Zero;
                            ZalvonoException.Throw("Nie je zadané množstvo.");
                        }
                        else
                            prp_Price_WithoutVAT_Unit = Numerics.Round(prp_Price_WithoutVAT / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        prp_Discount = decimal.Zero;
                        prp_Price_WithVAT_WithoutDiscount = prp_Price_WithVAT;
                        //Druhá merná jednotka
                        if (IsUnitOther == false)
                        {
                        }
                        else
                        {
                            // Only the net alternative price is rebuilt, and the gross one keeps
                            // the entered value. Without an alternative unit nothing changes here.
                            prp_Price_WithoutVAT_Unit_Other = prp_Price_WithoutVAT_Unit * UnitOther.Coeficient;
                            prp_Price_WithoutVAT_Unit_Other = Numerics.Round(prp_Price_WithoutVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        //Zahranièné hodnoty
                        z_Calculating_Prices_To_ForeignCurrency();
                        break;
                    // An undiscounted gross total was entered. The discount in force is saved, and
                    // the total is applied through the Price_WithVAT property, which clears the
                    // discount and resets the base. The saved discount is then reapplied through
                    // Discount, e.g. 200.00 with 10 % first becomes 200.00 and then 180.00.
                    case enm_PriceCalculation.set_Price_WithVAT_WithoutDiscount:
                        //Tuzemské hodnoty
                        prp_Price_WithVAT_WithoutDiscount = Numerics.Round(prp_Price_WithVAT_WithoutDiscount, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                        decimal lc_Discount = prp_Discount;
                        Price_WithVAT = prp_Price_WithVAT_WithoutDiscount;
                        // The property setters recalculate only while auto-calculation is on, so
                        // with it off the same actions are run here explicitly.
                        if (!prp_AutoCalculate) PricesCalculating(enm_PriceCalculation.set_Price_WithVAT);
                        if (lc_Discount != decimal.Zero)
                        {
                            // Because the discount is now 0, the Discount setter takes the new
                            // gross total as its base before applying the percentage.
                            Discount = lc_Discount;
                            if (!prp_AutoCalculate) PricesCalculating(enm_PriceCalculation.set_Discount);
                        }
                        break;
                    // A new rate was set. With a nonzero rate, the net total is rebuilt from the
                    // net unit price and the gross total is derived, so the net price stays and
                    // the gross price changes. The unit prices are then recomputed from the
                    // totals, and the discount is cleared.
                    case enm_PriceCalculation.set_VAT_Rate:
                        ///DPH
                        if (prp_VAT_Rate == 0)
                        {
                            prp_Price_WithVAT = prp_Price_WithoutVAT;
                            prp_Price_WithVAT_Unit = prp_Price_WithoutVAT;
                        }
                        else
                        {
                            prp_Price_WithoutVAT = prp_Price_WithoutVAT_Unit * prp_Amount_Unit;
                            prp_Price_WithoutVAT = Numerics.Round(prp_Price_WithoutVAT, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Numerics.enm_RoundType.Match);
                            prp_Price_WithVAT = VAT_Calculating.Get_PriceWithVAT(prp_Price_WithoutVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithVAT), Convert.ToByte(_DecimalPlace_Price_VAT + 1));
                        }
                        ///Merná jednotky
                        if (prp_Amount_Unit == decimal.Zero)
                        {
                            // A zero amount zeroes the unit prices while the totals keep their
                            // values.
                            prp_Price_WithVAT_Unit = decimal.Zero;
                            prp_Price_WithoutVAT_Unit = decimal.Zero;
                        }
                        else
                        {
                            prp_Price_WithVAT_Unit = Numerics.Round(prp_Price_WithVAT / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                            prp_Price_WithoutVAT_Unit = Numerics.Round(prp_Price_WithoutVAT / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        ///Zľava
                        prp_Discount = decimal.Zero;
                        prp_Price_WithVAT_WithoutDiscount = prp_Price_WithVAT;
                        //Druhá merná jednotka
                        if (IsUnitOther == false)
                        {
                            prp_Price_WithVAT_Unit_Other = decimal.Zero;
                            prp_Price_WithoutVAT_Unit_Other = decimal.Zero;
                        }
                        else
                        {
                            prp_Price_WithVAT_Unit_Other = prp_Price_WithVAT_Unit * UnitOther.Coeficient;
                            prp_Price_WithVAT_Unit_Other = Numerics.Round(prp_Price_WithVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                            prp_Price_WithoutVAT_Unit_Other = prp_Price_WithoutVAT_Unit * UnitOther.Coeficient;
                            prp_Price_WithoutVAT_Unit_Other = Numerics.Round(prp_Price_WithoutVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        ///Zahranièná mena
                        z_Calculating_Prices_To_ForeignCurrency();
                        break;
                    // Applies Discount to the undiscounted gross total. A zero base sets the gross
                    // total to 0 and reports through ZalvonoException.Throw that no price before
                    // the discount is known.
                    case enm_PriceCalculation.set_Discount:
                        //Tuzemské hodnoty
                        if (prp_Price_WithVAT_WithoutDiscount == decimal.Zero)
                        {
                            prp_Price_WithVAT = decimal.Zero;
                            ZalvonoException.Throw("Nie je známa cena pred zľavou.");
                        }
                        else
                        {
                            // Example: base 100.00 with discount 15 gives 100.00 / 100 × 15 =
                            // 15.00 off, so 85.00; with amount 4 the unit price is 21.25 and the
                            // total stays 85.00. The total is rebuilt as rounded unit price ×
                            // amount, so total and unit price agree even when the division is not
                            // exact.
                            decimal lc_DiscountPrice = Numerics.Round((prp_Price_WithVAT_WithoutDiscount / 100) * prp_Discount, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                            prp_Price_WithVAT = prp_Price_WithVAT_WithoutDiscount - lc_DiscountPrice;
                            // A zero amount is replaced by 1 before dividing, so the item's amount
                            // becomes 1 as a side effect.
                            if (prp_Amount_Unit == decimal.Zero) prp_Amount_Unit = decimal.One;
                            decimal lc_UnitPrice = this.prp_Price_WithVAT / prp_Amount_Unit;
                            lc_UnitPrice = Numerics.Round(lc_UnitPrice, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                            prp_Price_WithVAT = lc_UnitPrice * prp_Amount_Unit;
                        }
                        prp_Price_WithVAT = Numerics.Round(prp_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                        if (prp_VAT_Rate == 0)
                            prp_Price_WithoutVAT = Numerics.Round(prp_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Numerics.enm_RoundType.Match);
                        else
                            prp_Price_WithoutVAT = VAT_Calculating.Get_PriceWithoutVAT(prp_Price_WithVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Convert.ToByte(_DecimalPlace_Price_WithoutVAT));
                        ///Prepoèet cien na 1 mernú jednotku
                        if (prp_Amount_Unit == decimal.Zero)
                        {
                            prp_Price_WithVAT_Unit = decimal.Zero;
                            prp_Price_WithoutVAT_Unit = decimal.Zero;
                        }
                        else
                        {
                            prp_Price_WithVAT_Unit = Numerics.Round(prp_Price_WithVAT / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                            prp_Price_WithoutVAT_Unit = Numerics.Round(prp_Price_WithoutVAT / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        //Druhá merná jednotka
                        if (IsUnitOther == false)
                        {
                            prp_Price_WithVAT_Unit_Other = decimal.Zero;
                            prp_Price_WithoutVAT_Unit_Other = decimal.Zero;
                        }
                        else
                        {
                            prp_Price_WithVAT_Unit_Other = prp_Price_WithVAT_Unit * UnitOther.Coeficient;
                            prp_Price_WithVAT_Unit_Other = Numerics.Round(prp_Price_WithVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                            prp_Price_WithoutVAT_Unit_Other = prp_Price_WithoutVAT_Unit * UnitOther.Coeficient;
                            prp_Price_WithoutVAT_Unit_Other = Numerics.Round(prp_Price_WithoutVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        //Zahranièné hodnoty
                        z_Calculating_Prices_To_ForeignCurrency();
                        break;
                    // The coefficient has changed. The alternative amount is derived from the base
                    // amount and rounded, and the base amount is then rebuilt from it so both
                    // agree. Example: base 3 with coefficient 6 gives 0.500, and 0.500 × 6 gives
                    // 3.000 again.
                    case enm_PriceCalculation.set_UnitOther_Coefficient:
                        lc_Amount_Unit_BeforeSet = prp_Amount_Unit;
                        if (IsUnitOther == false)
                        {
                            prp_Amount_UnitOther = decimal.Zero;
                            prp_Price_WithVAT_Unit_Other = decimal.Zero;
                            prp_Price_WithoutVAT_Unit_Other = decimal.Zero;
                        }
                        else
                        {
                            prp_Amount_UnitOther = prp_Amount_Unit / UnitOther.Coeficient;
                            // With OnlyIntegerAmount the alternative amount is rounded to 0 places
                            // with RoundUp mode; otherwise it is rounded to 3 places like
                            // elsewhere.
                            if (UnitOther.OnlyIntegerAmount)
                                prp_Amount_UnitOther = Numerics.Round(prp_Amount_UnitOther, 0, Numerics.enm_RoundType.RoundUp);
                            else
                                prp_Amount_UnitOther = Numerics.Round(prp_Amount_UnitOther, 3, Numerics.enm_RoundType.Match);
                            // A zero alternative amount becomes 1, so base 0 with coefficient 6
                            // ends as 1 alternative unit and 6 base units.
                            if (prp_Amount_UnitOther == decimal.Zero) prp_Amount_UnitOther = decimal.One;
                            prp_Amount_Unit = Numerics.Round(prp_Amount_UnitOther * UnitOther.Coeficient, Convert.ToByte(_DecimalPlace_Amount), Numerics.enm_RoundType.Match);
                        }
                        // set_Amount_Unit then reprices for the adjusted amount, and the base
                        // amount saved above serves its discount branch.
                        PricesCalculating(enm_PriceCalculation.set_Amount_Unit);
                        break;
                    //###################################################################################
                    case enm_PriceCalculation.set_FC_Price_WithoutVAT_Unit:
                        //Zahranièná mena
                        prp_FC_Price_WithoutVAT = prp_FC_Price_WithoutVAT_Unit * prp_Amount_Unit;
                        // The foreign cases mirror the domestic ones on the FC_ fields. They use
                        // the domestic decimal-place settings plus _DecimalPlace_Price_VAT_FC, and
                        // they end by converting into the default currency rather than into the
                        // foreign one.
                        prp_FC_Price_WithoutVAT = Numerics.Round(prp_FC_Price_WithoutVAT, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Numerics.enm_RoundType.Match);
                        if (prp_VAT_Rate == 0)
                            prp_FC_Price_WithVAT = Numerics.Round(prp_FC_Price_WithoutVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                        else
                            prp_FC_Price_WithVAT = VAT_Calculating.Get_PriceWithVAT(prp_FC_Price_WithoutVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithVAT), Convert.ToByte(_DecimalPlace_Price_VAT_FC + 1));
                        //ºDPH - vray jednotka cena
                        if (prp_Amount_Unit == 0)
                        {
                            prp_FC_Price_WithVAT_Unit = decimal.Zero;
                            prp_FC_Price_WithoutVAT_Unit = decimal.Zero;
                        }
                        else
                        {
                            prp_FC_Price_WithVAT_Unit = Numerics.Round(prp_FC_Price_WithVAT / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                            prp_FC_Price_WithoutVAT_Unit = Numerics.Round(prp_FC_Price_WithoutVAT_Unit, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        //Zľava
                        prp_Discount = decimal.Zero;
                        // The foreign undiscounted base is 0 when no amount is set, and otherwise
                        // the new foreign gross total; the shared discount is cleared.
                        if (prp_Amount_Unit == decimal.Zero)
                            prp_FC_Price_WithVAT_WithoutDiscount = decimal.Zero;
                        else
                            prp_FC_Price_WithVAT_WithoutDiscount = prp_FC_Price_WithVAT;
                        //Druhá merná jednotka
                        if (IsUnitOther == false)
                        {
                            prp_FC_Price_WithVAT_Unit_Other = decimal.Zero;
                            prp_FC_Price_WithoutVAT_Unit_Other = decimal.Zero;
                        }
                        else
                        {
                            prp_FC_Price_WithVAT_Unit_Other = prp_FC_Price_WithVAT_Unit * UnitOther.Coeficient;
                            prp_FC_Price_WithVAT_Unit_Other = Numerics.Round(prp_FC_Price_WithVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                            prp_FC_Price_WithoutVAT_Unit_Other = prp_FC_Price_WithoutVAT_Unit * UnitOther.Coeficient;
                            prp_FC_Price_WithoutVAT_Unit_Other = Numerics.Round(prp_FC_Price_WithoutVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        //Prepoèet tuzemská mena
                        z_Calculating_Prices_To_DefaultCurrency();
                        break;
                    // A foreign net price per alternative unit was entered. Dividing it by the
                    // coefficient gives the base unit price, e.g. 60.00 / 6 = 10. The net total,
                    // the gross total and the gross unit price follow from it.
                    case enm_PriceCalculation.set_FC_Price_WithoutVAT_Unit_Other:
                        //Zahraničné hodnoty
                        if (IsUnitOther == false)
                            prp_FC_Price_WithoutVAT_Unit = prp_FC_Price_WithoutVAT_Unit_Other;
                        else
                            prp_FC_Price_WithoutVAT_Unit = prp_FC_Price_WithoutVAT_Unit_Other / UnitOther.Coeficient;
                        prp_FC_Price_WithoutVAT_Unit = Numerics.Round(prp_FC_Price_WithoutVAT_Unit, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        //Zahranièná mena
                        prp_FC_Price_WithoutVAT = prp_FC_Price_WithoutVAT_Unit * prp_Amount_Unit;
                        prp_FC_Price_WithoutVAT = Numerics.Round(prp_FC_Price_WithoutVAT, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Numerics.enm_RoundType.Match);
                        if (prp_VAT_Rate == 0)
                            prp_FC_Price_WithVAT = Numerics.Round(prp_FC_Price_WithoutVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                        else
                            prp_FC_Price_WithVAT = VAT_Calculating.Get_PriceWithVAT(prp_FC_Price_WithoutVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithVAT), Convert.ToByte(_DecimalPlace_Price_VAT_FC + 1));
                        //ºDPH - vray jednotka cena
                        if (prp_Amount_Unit == 0)
                        {
                            prp_FC_Price_WithVAT_Unit = decimal.Zero;
                            prp_FC_Price_WithoutVAT_Unit = decimal.Zero;
                        }
                        else
                            prp_FC_Price_WithVAT_Unit = Numerics.Round(prp_FC_Price_WithVAT / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                        //Zľava
                        prp_Discount = decimal.Zero;
                        prp_FC_Price_WithVAT_WithoutDiscount = prp_FC_Price_WithVAT;
                        //Prepoèet tuzemská mena
                        z_Calculating_Prices_To_DefaultCurrency();
                        break;
                    case enm_PriceCalculation.set_FC_Price_WithVAT_Unit:
                        //Vypoèítame cenu s DPH
                        prp_FC_Price_WithVAT = prp_FC_Price_WithVAT_Unit * prp_Amount_Unit;
                        prp_FC_Price_WithVAT = Numerics.Round(prp_FC_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                        if (prp_VAT_Rate == 0)
                            prp_FC_Price_WithoutVAT = Numerics.Round(prp_FC_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Numerics.enm_RoundType.Match);
                        else
                            prp_FC_Price_WithoutVAT = VAT_Calculating.Get_PriceWithoutVAT(prp_FC_Price_WithVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Convert.ToByte(_DecimalPlace_Price_VAT_FC + 1));
                        //ºDPH - vray jednotka cena
                        if (prp_Amount_Unit == decimal.Zero)
                        {
                            prp_FC_Price_WithVAT_Unit = decimal.Zero;
                            prp_FC_Price_WithoutVAT_Unit = decimal.Zero;
                            // With a zero amount the foreign unit prices are zeroed and the call
                            // reports that no quantity is set, as in the domestic case.
                            ZalvonoException.Throw("Nie je zadané množstvo.");
                        }
                        else
                        {
                            prp_FC_Price_WithVAT_Unit = Numerics.Round(prp_FC_Price_WithVAT_Unit, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                            prp_FC_Price_WithoutVAT_Unit = Numerics.Round(prp_FC_Price_WithoutVAT / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        //Zľava
                        prp_Discount = decimal.Zero;
                        prp_FC_Price_WithVAT_WithoutDiscount = prp_FC_Price_WithVAT;
                        //Druhá merná jednotka
                        if (IsUnitOther == false)
                        {
                            prp_FC_Price_WithVAT_Unit_Other = decimal.Zero;
                            prp_FC_Price_WithoutVAT_Unit_Other = decimal.Zero;
                        }
                        else
                        {
                            prp_FC_Price_WithVAT_Unit_Other = prp_FC_Price_WithVAT_Unit * UnitOther.Coeficient;
                            prp_FC_Price_WithVAT_Unit_Other = Numerics.Round(prp_FC_Price_WithVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                            prp_FC_Price_WithoutVAT_Unit_Other = prp_FC_Price_WithoutVAT_Unit * UnitOther.Coeficient;
                            prp_FC_Price_WithoutVAT_Unit_Other = Numerics.Round(prp_FC_Price_WithoutVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        //Prepoèet - tuzemská mena
                        z_Calculating_Prices_To_DefaultCurrency();
                        break;
                    // A foreign net total was entered. The unit price is total divided by amount,
                    // the gross total comes from VAT_Calculating, and the gross unit price is
                    // derived from the gross total.
                    case enm_PriceCalculation.set_FC_Price_WithoutVAT:
                        //Zahranièná mena
                        prp_FC_Price_WithoutVAT = Numerics.Round(prp_FC_Price_WithoutVAT, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Numerics.enm_RoundType.Match);
                        if (prp_Amount_Unit == decimal.Zero)
                        {
                            prp_FC_Price_WithoutVAT_Unit = decimal.Zero;
                            ZalvonoException.Throw("Nie je zadané množstvo.");
                        }
                        else
                            prp_FC_Price_WithoutVAT_Unit = Numerics.Round(prp_FC_Price_WithoutVAT / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        if (prp_VAT_Rate == 0)
                            prp_FC_Price_WithVAT = Numerics.Round(prp_FC_Price_WithoutVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                        else
                            prp_FC_Price_WithVAT = VAT_Calculating.Get_PriceWithVAT(prp_FC_Price_WithoutVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithVAT), Convert.ToByte(_DecimalPlace_Price_VAT_FC + 1));
                        if (prp_Amount_Unit == decimal.Zero)
                            prp_FC_Price_WithVAT_Unit = decimal.Zero;
                        else
                            prp_FC_Price_WithVAT_Unit = Numerics.Round(prp_FC_Price_WithVAT / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);

                        //Zľava
                        prp_Discount = decimal.Zero;
                        prp_FC_Price_WithVAT_WithoutDiscount = prp_FC_Price_WithVAT;
                        //Druhá merná jednotka
                        if (IsUnitOther == false)
                        {
                            prp_FC_Price_WithVAT_Unit_Other = decimal.Zero;
                            prp_FC_Price_WithoutVAT_Unit_Other = decimal.Zero;
                        }
                        else
                        {
                            prp_FC_Price_WithVAT_Unit_Other = prp_FC_Price_WithVAT_Unit * UnitOther.Coeficient;
                            prp_FC_Price_WithVAT_Unit_Other = Numerics.Round(prp_FC_Price_WithVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                            prp_FC_Price_WithoutVAT_Unit_Other = prp_FC_Price_WithoutVAT_Unit * UnitOther.Coeficient;
                            prp_FC_Price_WithoutVAT_Unit_Other = Numerics.Round(prp_FC_Price_WithoutVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        //Prepoèet tuzemská mena
                        z_Calculating_Prices_To_DefaultCurrency();
                        break;
                    // A foreign gross total was entered. The unit price is total divided by
                    // amount, the net total comes from VAT_Calculating, and the net unit price is
                    // derived from the net total. The discount is cleared.
                    case enm_PriceCalculation.set_FC_Price_WithVAT:
                        //Zahranièná mena
                        prp_FC_Price_WithVAT = Numerics.Round(prp_FC_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                        if (prp_Amount_Unit == decimal.Zero)
                        {
                            prp_FC_Price_WithVAT_Unit = decimal.Zero;
                            ZalvonoException.Throw("Nie je zadané množstvo.");
                        }
                        else
                            prp_FC_Price_WithVAT_Unit = Numerics.Round(prp_FC_Price_WithVAT / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                        if (prp_VAT_Rate == 0)
                            prp_FC_Price_WithoutVAT = Numerics.Round(prp_FC_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Numerics.enm_RoundType.Match);
                        else
                            prp_FC_Price_WithoutVAT = VAT_Calculating.Get_PriceWithoutVAT(prp_FC_Price_WithVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Convert.ToByte(_DecimalPlace_Price_VAT_FC + 1));
                        if (prp_Amount_Unit == decimal.Zero)
                            prp_FC_Price_WithoutVAT_Unit = decimal.Zero;
                        else
                            prp_FC_Price_WithoutVAT_Unit = Numerics.Round(prp_FC_Price_WithoutVAT / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        //Zľava
                        prp_Discount = decimal.Zero;
                        prp_FC_Price_WithVAT_WithoutDiscount = prp_FC_Price_WithVAT;
                        //Druhá merná jednotka
                        if (IsUnitOther == false)
                        {
                            prp_FC_Price_WithVAT_Unit_Other = decimal.Zero;
                            prp_FC_Price_WithoutVAT_Unit_Other = decimal.Zero;
                        }
                        else
                        {
                            prp_FC_Price_WithVAT_Unit_Other = prp_FC_Price_WithVAT_Unit * UnitOther.Coeficient;
                            prp_FC_Price_WithVAT_Unit_Other = Numerics.Round(prp_FC_Price_WithVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                            prp_FC_Price_WithoutVAT_Unit_Other = prp_FC_Price_WithoutVAT_Unit * UnitOther.Coeficient;
                            prp_FC_Price_WithoutVAT_Unit_Other = Numerics.Round(prp_FC_Price_WithoutVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        //Prepoèet tuzemská mena
                        z_Calculating_Prices_To_DefaultCurrency();
                        break;
                    case enm_PriceCalculation.set_FC_Price_WithVAT_Unit_Other:
                        //Zahraničné hodnoty
                        if (IsUnitOther == false)
                            prp_FC_Price_WithVAT_Unit = prp_FC_Price_WithVAT_Unit_Other;
                        else
                            prp_FC_Price_WithVAT_Unit = prp_FC_Price_WithVAT_Unit_Other / UnitOther.Coeficient;
                        prp_FC_Price_WithVAT_Unit = Numerics.Round(prp_FC_Price_WithVAT_Unit, Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit), Numerics.enm_RoundType.Match);
                        prp_FC_Price_WithVAT = prp_FC_Price_WithVAT_Unit * prp_Amount_Unit;
                        prp_FC_Price_WithVAT = Numerics.Round(prp_FC_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                        if (prp_VAT_Rate == 0)
                            prp_FC_Price_WithoutVAT = Numerics.Round(prp_FC_Price_WithVAT, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                        else
                            prp_FC_Price_WithoutVAT = VAT_Calculating.Get_PriceWithoutVAT(prp_FC_Price_WithVAT, prp_VAT_Rate, Convert.ToByte(_DecimalPlace_Price_WithoutVAT), Convert.ToByte(_DecimalPlace_Price_VAT + 1));
                        if (prp_Amount_Unit == decimal.Zero)
                        {
                            prp_FC_Price_WithoutVAT_Unit = decimal.Zero;
                            ZalvonoException.Throw("Nie je zadané množstvo.");
                        }
                        else
                            prp_FC_Price_WithoutVAT_Unit = Numerics.Round(prp_FC_Price_WithoutVAT / prp_Amount_Unit, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);

                        //Zľava
                        prp_Discount = decimal.Zero;
                        prp_FC_Price_WithVAT_WithoutDiscount = prp_FC_Price_WithVAT;
                        //Druhá merná jednotka
                        if (IsUnitOther == false)
                        {
                        }
                        else
                        {
                            // As in the domestic case, only the net alternative price is rebuilt,
                            // and the foreign gross alternative price keeps the entered value.
                            prp_FC_Price_WithoutVAT_Unit_Other = prp_FC_Price_WithoutVAT_Unit * UnitOther.Coeficient;
                            prp_FC_Price_WithoutVAT_Unit_Other = Numerics.Round(prp_FC_Price_WithoutVAT_Unit_Other, Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit), Numerics.enm_RoundType.Match);
                        }
                        //Prepoèet tuzemská mena
                        z_Calculating_Prices_To_DefaultCurrency();
                        break;
                    // A foreign undiscounted total was entered. It is rounded and applied as the
                    // foreign gross total through FC_Price_WithVAT, and a saved nonzero discount
                    // is then reapplied through Discount.
                    case enm_PriceCalculation.set_FC_Price_WithVAT_WithoutDiscount:
                        prp_FC_Price_WithVAT_WithoutDiscount = Numerics.Round(prp_FC_Price_WithVAT_WithoutDiscount, Convert.ToByte(_DecimalPlace_Price_WithVAT), Numerics.enm_RoundType.Match);
                        decimal lc_FC_Discount = prp_Discount;
                        FC_Price_WithVAT = prp_FC_Price_WithVAT_WithoutDiscount;
                        if (lc_FC_Discount != decimal.Zero)
                            Discount = lc_FC_Discount;
                        break;

                    // Any other action, including None, is reported as unsupported.
                    default:
                        ZalvonoException.Throw("DocumentItem.PriceCalculating - nepodporovaný parameter enm_PriceCalculation");
                        break;
                }
            }
            catch (Exception e)
            {
                // An error is written to the console and passed on through ZalvonoException.Throw
                // with a method prefix. If that call throws, an error in a nested call, such as
                // set_Discount started from an amount case, passes through each enclosing catch in
                // turn.
                Console.WriteLine("Chyba pri DocumentItem - PriceCalculating " + e.Message);
                ZalvonoException.Throw("DocumentItem - PricesCalculating: " + e.Message);
            }
        }
        //Zaokrúhenie ceny pod¾¶ prenastaveného typu ceny
        public byte _DecimalPlacePriceUnitGet(enm_Price_UserInput_VATMode u_Price_User_Input_VAT_Mode)
        {
            // Returns the unit-price decimal places for the given entry side: net unit places for
            // set_price_WithoutVAT, and gross unit places for anything else, including None. The
            // starting value of 3 is always replaced.
            byte lc_DecimalPlace = 3;
            if (u_Price_User_Input_VAT_Mode == enm_Price_UserInput_VATMode.set_price_WithoutVAT)
                lc_DecimalPlace = Convert.ToByte(_DecimalPlace_Price_WithoutVAT_Unit);
            else
                lc_DecimalPlace = Convert.ToByte(_DecimalPlace_Price_WithVAT_Unit);
            return lc_DecimalPlace;
        }
        /// <summary>
        /// Replaces the alternative unit with u_UnitItem.Clone(), or clears it when u_UnitItem is
        /// null. A name equal to the base unit is reported first. With u_PricesCalculate the
        /// amounts and prices are adapted through set_UnitOther_Coefficient; without it, existing
        /// amounts and alternative prices stay as they are.
        /// </summary>
        public void UnitOtherSET(DocumentItemUnitInfo u_UnitItem, bool u_PricesCalculate = false)
        {
            if (!string.IsNullOrWhiteSpace(prp_Unit))
            {
                if (prp_Unit == u_UnitItem?.Name) ZalvonoException.Throw("Varovanie: alternatívna a základná merná jednotka sú rovnaké.");
            }
            if (u_UnitItem == null) prp_UnitOther.Clear(); else prp_UnitOther = u_UnitItem.Clone();
            if (u_PricesCalculate) PricesCalculating(enm_PriceCalculation.set_UnitOther_Coefficient);
        }
        /// <summary>
        /// Sets name and coefficient in place on the existing unit info and resets PriceCoeficient
        /// to 0 and OnlyIntegerAmount to false. A blank name clears the unit instead, and the
        /// coefficient argument is then ignored.
        /// </summary>
        public void UnitOtherSET(string u_UnitOtherName, decimal u_UnitOtherCoeficient, bool u_PricesCalculate = false)
        {

            if ((prp_Unit != null) & (prp_Unit != string.Empty))
            {
                if (prp_Unit == u_UnitOtherName) ZalvonoException.Throw("Varovanie: alternatívna a základná merná jednotka sú rovnaké.");
            }
            if (string.IsNullOrWhiteSpace(u_UnitOtherName))
            {
                UnitOther.Clear();
            }
            else
            {
                UnitOther.Name = u_UnitOtherName;
                UnitOther.Coeficient = u_UnitOtherCoeficient;
                UnitOther.PriceCoeficient = decimal.Zero;
                UnitOther.OnlyIntegerAmount = false;
            }
            if (u_PricesCalculate) PricesCalculating(enm_PriceCalculation.set_UnitOther_Coefficient);
        }
        /// <summary>
        /// Sets the alternative unit name and derives the coefficient from the current amounts,
        /// e.g. base 12 and alternative 2 give 6.000. Amount_UnitOther has to be nonzero
        /// beforehand.
        /// </summary>
        public void UnitOtherSET(string u_UnitOtherName, bool u_PricesCalculate = false)
        {
            if ((prp_Unit != null) & (prp_Unit != string.Empty))
            {
                if (prp_Unit == u_UnitOtherName) ZalvonoException.Throw("Varovanie: alternatívna a základná merná jednotka sú rovnaké.");
            }
            UnitOther.Name = u_UnitOtherName;
            // The coefficient is zeroed before the check. If the report about a zero alternative
            // amount returns, the unit therefore stays inactive, because IsUnitOther is false for
            // coefficient 0.
            UnitOther.Coeficient = decimal.Zero;
            if (prp_Amount_UnitOther == decimal.Zero)
                ZalvonoException.Throw("Varovanie: pri nastavení alternatívnej MJ už musí byť množstvo nastavené.");
            else
                UnitOther.Coeficient = Numerics.Round(prp_Amount_Unit / prp_Amount_UnitOther, 3, Numerics.enm_RoundType.Match);
            if (u_PricesCalculate) PricesCalculating(enm_PriceCalculation.set_UnitOther_Coefficient);
        }
        /// <summary>
        /// Sets a default-currency unit price for the unit named by u_Unit. The alternative-unit
        /// setter is used only when an alternative unit is active and its name matches; otherwise
        /// the base-unit setter receives the price. u_PricesCalculate replaces _AutoCalculate for
        /// this call, and the previous value is put back afterwards.
        /// </summary>
        public void PriceSET(decimal u_Price_Unit, string u_Unit, enm_Price_UserInput_VATMode u_Price_User_Input_VAT_Mode, bool u_PricesCalculate = true)
        {
            try
            {
                bool lc_UnitOther;
                bool lc_AutoCalculate_StoredValue = this.prp_AutoCalculate;
                this.prp_AutoCalculate = u_PricesCalculate;
                // u_Unit has to equal either the base unit or the alternative unit name; this
                // comparison is case-sensitive.
                if (u_Unit != prp_Unit & u_Unit != prp_UnitOther.Name) ZalvonoException.Throw("Merná jednotka '" + u_Unit + "' nie je ani základnou a ani alternatívnou mernou jednotkou.");
                lc_UnitOther = false;
                if (IsUnitOther == false)
                {
                }
                else if (u_Unit != null)
                {
                    if (u_Unit != string.Empty)
                    {
                        if (u_Unit == UnitOther.Name)
                            lc_UnitOther = true;
                    }
                }
                if (lc_UnitOther)
                {
                    if (u_Price_User_Input_VAT_Mode == enm_Price_UserInput_VATMode.set_price_WithoutVAT)
                        this.Price_WithoutVAT_Unit_Other = u_Price_Unit;
                    else
                        this.Price_WithVAT_Unit_Other = u_Price_Unit;
                }
                else if (u_Price_User_Input_VAT_Mode == enm_Price_UserInput_VATMode.set_price_WithoutVAT)
                    Price_WithoutVAT_Unit = u_Price_Unit;
                else
                    Price_WithVAT_Unit = u_Price_Unit;
                this.prp_AutoCalculate = lc_AutoCalculate_StoredValue;
                // The currency input mode is set to default after the setter, whatever the setter
                // recorded.
                this.prp_Price_User_Input_Currency_Mode = enm_Price_UserInput_CurrencyMode.set_Currency_Default;
            }
            catch (Exception e)
            {
                ZalvonoException.Throw("DocumentItem - PriceSET: " + e.Message);
                Console.WriteLine(e.Message);
                return;
            }
        }
        /// <summary>
        /// Works like the PriceSET overload without a currency, but compares unit names ignoring
        /// case. It sends the price to the FC_ setters when IsForeignCurrency is true and
        /// u_CurrencyCode equals the foreign code ignoring case. A null or empty code, or the
        /// configuration's own code, selects the default currency.
        /// </summary>
        public void PriceSET(decimal u_Price_Unit, string u_Unit, string u_CurrencyCode, enm_Price_UserInput_VATMode u_Price_User_Input_VAT_Mode, bool u_PricesCalculate = true)
        {
            try
            {
                bool lc_UnitOther;
                ZalvonoException lc_ZalvonoException = ZalvonoException.GetDefault();
                bool lc_AutoCalculate_StoredValue = this.prp_AutoCalculate;
                this.prp_AutoCalculate = u_PricesCalculate;
                // ToLower runs on both u_Unit and the base unit, so a null value on either side
                // fails here and ends in the catch.
                if (u_Unit.ToLower() != prp_Unit.ToLower() & u_Unit.ToLower() != prp_UnitOther.Name?.ToLower()) ZalvonoException.Throw("Merná jednotka '" + u_Unit + "' nie je ani základnou a ani alternatívnou mernou jednotkou.");
                lc_UnitOther = false;
                if (IsUnitOther == false)
                {
                }
                else if (u_Unit != null)
                {
                    if (u_Unit != string.Empty)
                    {
                        if (u_Unit == UnitOther.Name) lc_UnitOther = true;
                    }
                }

                if (u_CurrencyCode == null) u_CurrencyCode = string.Empty;
                // A non-empty code has to be either the configuration's currency or the foreign
                // code, both compared upper-cased.
                if (u_CurrencyCode != string.Empty)
                {
                    if (u_CurrencyCode.ToUpper() != _AppConfiguration.Common.CurrencyCode.ToUpper() & u_CurrencyCode.ToUpper() != prp_FC_CurrencyCode.ToUpper()) ZalvonoException.Throw("Kód meny '" + u_CurrencyCode + "' nie je ani základný a ani alternatívny kód meny.");
                }

                // Default-currency setters are used unless a foreign currency is active and the
                // requested code is that foreign code; the currency mode is set before the setter
                // runs.
                if (IsForeignCurrency == false || u_CurrencyCode.ToUpper() != prp_FC_CurrencyCode.ToUpper())
                {
                    ///Tuzemská mena
                    this.prp_Price_User_Input_Currency_Mode = enm_Price_UserInput_CurrencyMode.set_Currency_Default;
                    if (lc_UnitOther)
                    {
                        if (u_Price_User_Input_VAT_Mode == enm_Price_UserInput_VATMode.set_price_WithoutVAT)
                            this.Price_WithoutVAT_Unit_Other = u_Price_Unit;
                        else
                            this.Price_WithVAT_Unit_Other = u_Price_Unit;
                    }
                    else
                    {
                        if (u_Price_User_Input_VAT_Mode == enm_Price_UserInput_VATMode.set_price_WithoutVAT)
                            Price_WithoutVAT_Unit = u_Price_Unit;
                        else
                            Price_WithVAT_Unit = u_Price_Unit;
                    }
                }
                else
                {
                    ///Zahranièná mena
                    this.prp_Price_User_Input_Currency_Mode = enm_Price_UserInput_CurrencyMode.set_Currency_Other;
                    // Foreign path: the FC_ setters recalculate the foreign side and then convert
                    // into the default currency.
                    if (lc_UnitOther)
                    {
                        if (u_Price_User_Input_VAT_Mode == enm_Price_UserInput_VATMode.set_price_WithoutVAT)
                            FC_Price_WithoutVAT_Unit_Other = u_Price_Unit;
                        else
                            FC_Price_WithVAT_Unit_Other = u_Price_Unit;
                    }
                    else
                    {
                        if (u_Price_User_Input_VAT_Mode == enm_Price_UserInput_VATMode.set_price_WithoutVAT)
                            FC_Price_WithoutVAT_Unit = u_Price_Unit;
                        else
                            FC_Price_WithVAT_Unit = u_Price_Unit;
                    }
                }
                // Restores the caller's auto-calculation setting after the setter has run.
                this.prp_AutoCalculate = lc_AutoCalculate_StoredValue;
            }
            catch (Exception e)
            {
                ZalvonoException.Throw("DocumentItem - PriceSET: " + e.Message);
                Console.WriteLine(e.Message);
                return;
            }
        }
        /// <summary>
        /// Returns one of eight stored unit prices, chosen by unit (base or alternative), currency
        /// (default or foreign) and VAT side. It only reads fields and never recalculates. An
        /// unknown unit or currency code returns 0 after the report.
        /// </summary>
        public decimal PriceGET(string u_Unit, string u_CurrencyCode, enm_Price_UserInput_VATMode u_Price_User_Input_VAT_Mode)
        {
            bool lc_UnitOther;
            decimal lc_Result;
            try
            {
                ZalvonoException lc_ZalvonoException = ZalvonoException.GetDefault();

                if (u_Unit.ToLower() != prp_Unit.ToLower() & u_Unit.ToLower() != prp_UnitOther.Name?.ToLower())
                {
                    ZalvonoException.Throw("Merná jednotka '" + u_Unit + "' nie je ani základnou a ani alternatívnou mernou jednotkou.");
                    return decimal.Zero;
                }

                if (u_CurrencyCode == null) u_CurrencyCode = string.Empty;
                // Normalizes the stored foreign code to empty as a side effect, so the ToUpper
                // calls below do not fail on null.
                if (prp_FC_CurrencyCode == null) prp_FC_CurrencyCode = string.Empty;
                //Jesliže je dostupný pappconfig
                if (this._AppConfiguration != null)
                {
                    // Currency codes are checked only when a configuration is present. Without
                    // one, any code is accepted and routed by the comparison below.
                    if (u_CurrencyCode != string.Empty)
                    {
                        if (u_CurrencyCode.ToUpper() != this._AppConfiguration.Common.CurrencyCode.ToUpper() & u_CurrencyCode.ToUpper() != prp_FC_CurrencyCode.ToUpper())
                        {
                            ZalvonoException.Throw("Kód meny '" + u_CurrencyCode + "' nie je ani základný a ani alternatívny kód meny.");
                            return decimal.Zero;
                        }
                    }
                }
                ///Zisujem ce zadana cena je za alternativnu MJ
                lc_UnitOther = false;
                if (IsUnitOther == false)
                {
                }
                else if (u_Unit != null)
                {
                    if (u_Unit != string.Empty)
                    {
                        // The alternative unit is matched ignoring case.
                        if (u_Unit.ToLower() == UnitOther.Name.ToLower())
                            lc_UnitOther = true;
                    }
                }

                lc_Result = decimal.Zero;
                // Foreign prices are returned only when a foreign currency is active and the
                // requested code equals it; an empty code, for example, returns default-currency
                // prices.
                if (IsForeignCurrency == false || u_CurrencyCode.ToUpper() != prp_FC_CurrencyCode.ToUpper())
                {
                    //Tuzemská mena
                    if (lc_UnitOther)
                    {
                        if (u_Price_User_Input_VAT_Mode == enm_Price_UserInput_VATMode.set_price_WithoutVAT)
                            lc_Result = Price_WithoutVAT_Unit_Other;
                        else
                            lc_Result = Price_WithVAT_Unit_Other;
                    }
                    else
                    {
                        if (u_Price_User_Input_VAT_Mode == enm_Price_UserInput_VATMode.set_price_WithoutVAT)
                            lc_Result = Price_WithoutVAT_Unit;
                        else
                            lc_Result = Price_WithVAT_Unit;
                    }
                }
                else
                {
                    //Zahranièná mena
                    if (lc_UnitOther)
                    {
                        if (u_Price_User_Input_VAT_Mode == enm_Price_UserInput_VATMode.set_price_WithoutVAT)
                            lc_Result = FC_Price_WithoutVAT_Unit_Other;
                        else
                            lc_Result = FC_Price_WithVAT_Unit_Other;
                    }
                    else
                    {
                        if (u_Price_User_Input_VAT_Mode == enm_Price_UserInput_VATMode.set_price_WithoutVAT)
                            lc_Result = FC_Price_WithoutVAT_Unit;
                        else
                            lc_Result = FC_Price_WithVAT_Unit;
                    }
                }
                return lc_Result;
            }
            catch (Exception e)
            {
                ZalvonoException.Throw("DocumentItem - PriceGET: " + e.Message);
                Console.WriteLine(e.Message);
                return decimal.Zero;
            }
        }
        /// <summary>
        /// Rounds u_Value to the amount places, then sets Amount_UnitOther if u_Unit names the
        /// active alternative unit (ignoring case), and Amount_Unit otherwise. Any other unit name
        /// is treated as the base unit. u_CalculateItem temporarily replaces _AutoCalculate.
        /// </summary>
        public void Amount_SET(decimal u_Value, string u_Unit, bool u_CalculateItem = true)
        {
            try
            {
                bool lc_UnitOther = false;
                // Rounding happens before the setter, so the stored and recalculated amounts
                // already have the amount precision, 3 places when unset.
                u_Value = Numerics.Round(u_Value, Convert.ToByte(_DecimalPlace_Amount), Numerics.enm_RoundType.Match);
                bool lc_AutoCalculate_StoredValue = this.prp_AutoCalculate;
                this.prp_AutoCalculate = u_CalculateItem;
                if (IsUnitOther == false) lc_UnitOther = false;
                else
                    if (u_Unit.ToLower() == UnitOther.Name.ToLower()) lc_UnitOther = true;
                if (lc_UnitOther) this.Amount_UnitOther = u_Value;
                else this.Amount_Unit = u_Value;
                this.prp_AutoCalculate = lc_AutoCalculate_StoredValue;
            }
            catch (Exception e)
            {
                ZalvonoException.Throw("DocumentItem - Amount_SET: " + e.Message);
                Console.WriteLine(e.Message);
                return;
            }
        }
        /// <summary>
        /// Removes the discount without recalculating: the current discounted gross total becomes
        /// the undiscounted base. An item at 90.00 after 10 % therefore keeps 90.00 and now carries
        /// no discount. The method returns a ZalvonoException from GetDefault with Result true, or
        /// with Result false when something throws.
        /// </summary>
        public ZalvonoException DiscountClear()
        {
            ZalvonoException lc_ZalvonoException = ZalvonoException.GetDefault();
            try
            {
                // Nothing to clear: success is returned and the base is left untouched.
                if (prp_Discount == decimal.Zero)
                {
                    lc_ZalvonoException.Result = true;
                    return lc_ZalvonoException;
                }
                prp_Discount = decimal.Zero;
                prp_Price_WithVAT_WithoutDiscount = prp_Price_WithVAT;
                lc_ZalvonoException.Result = true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                lc_ZalvonoException.Result = false;
            }
            return lc_ZalvonoException;
        }
        //Clone - vytvorí nový objekt iba z tých properties ktorÜ majú pristup GET;
        public DocumentItem Clone(DocumentItem.enm_FieldMappingMode u_FieldMappingMode = enm_FieldMappingMode.Default)
        {
            // Builds a new item with the same configuration and copies values through the public
            // setters. Auto-calculation is off on the copy while copying, so each setter stores
            // its value without deriving others. The source item's _AutoCalculate is applied at
            // the end.
            try
            {
                DocumentItem lc_DocumentItem = new DocumentItem(this._AppConfiguration);
                // The constructor's fresh GUID is replaced, so the clone has the same RecordGUID
                // as the source.
                lc_DocumentItem.RecordGUID = RecordGUID;
                lc_DocumentItem._AutoCalculate = false;
                // The raw fields are copied rather than the getter results, so -1 stays unset and
                // keeps falling back the same way in the copy.
                lc_DocumentItem._DecimalPlace_Amount = prp_DecimalPlace_Amount;
                lc_DocumentItem._DecimalPlace_Price_VAT = prp_DecimalPlace_Price_VAT;
                lc_DocumentItem._DecimalPlace_Price_VAT_FC = prp_DecimalPlace_Price_VAT_FC;
                lc_DocumentItem._DecimalPlace_Price_WithoutVAT = prp_DecimalPlace_Price_WithoutVAT;
                lc_DocumentItem._DecimalPlace_Price_WithoutVAT_Unit = prp_DecimalPlace_Price_WithoutVAT_Unit;
                lc_DocumentItem._DecimalPlace_Price_WithVAT = prp_DecimalPlace_Price_WithVAT;
                lc_DocumentItem._DecimalPlace_Price_WithVAT_Unit = prp_DecimalPlace_Price_WithVAT_Unit;
                lc_DocumentItem.ItemCalculateType = ItemCalculateType;
                lc_DocumentItem.Amount_Unit = Amount_Unit;
                lc_DocumentItem.Amount_UnitOther = Amount_UnitOther;
                lc_DocumentItem.BarCode = BarCode;
                lc_DocumentItem.CashRegister_Code = CashRegister_Code;
                lc_DocumentItem.CustomsTariffCode = CustomsTariffCode;
                // The Discount setter snapshots the copy's gross total, still 0 at this point, as
                // the base. The later Price_WithVAT_WithoutDiscount assignment overwrites it with
                // the source value.
                lc_DocumentItem.Discount = Discount;
                // The currency code is copied before the exchange rate, because an empty code sets
                // the rate to 0. The setter also sets the exchange amount to 1 and the inverse
                // flag to false, which are not copied from the source.
                lc_DocumentItem.FC_CurrencyCode = FC_CurrencyCode;
                lc_DocumentItem.FC_ExchangeRate = FC_ExchangeRate;
                lc_DocumentItem.IDNum_Stock = IDNum_Stock;
                lc_DocumentItem.IDNum_StockCard = IDNum_StockCard;
                lc_DocumentItem.IDNum_StockCardVariant = IDNum_StockCardVariant;
                lc_DocumentItem.Name = Name;
                lc_DocumentItem.Number = Number;
                lc_DocumentItem.VariantName = VariantName;
                lc_DocumentItem.Notice = Notice;
                lc_DocumentItem.Price_WithoutVAT = Price_WithoutVAT;
                lc_DocumentItem.Price_WithoutVAT_Unit = Price_WithoutVAT_Unit;
                lc_DocumentItem.Price_WithoutVAT_Unit_Other = Price_WithoutVAT_Unit_Other;
                lc_DocumentItem.Price_WithVAT = Price_WithVAT;
                lc_DocumentItem.Price_WithVAT_Unit = Price_WithVAT_Unit;
                lc_DocumentItem.Price_WithVAT_Unit_Other = Price_WithVAT_Unit_Other;
                lc_DocumentItem.Price_WithVAT_WithoutDiscount = Price_WithVAT_WithoutDiscount;
                lc_DocumentItem.FC_Price_WithoutVAT = FC_Price_WithoutVAT;
                lc_DocumentItem.FC_Price_WithoutVAT_Unit = FC_Price_WithoutVAT_Unit;
                lc_DocumentItem.FC_Price_WithoutVAT_Unit_Other = FC_Price_WithoutVAT_Unit_Other;
                lc_DocumentItem.FC_Price_WithVAT = FC_Price_WithVAT;
                lc_DocumentItem.FC_Price_WithVAT_Unit = FC_Price_WithVAT_Unit;
                lc_DocumentItem.FC_Price_WithVAT_Unit_Other = FC_Price_WithVAT_Unit_Other;
                lc_DocumentItem.FC_Price_WithVAT_WithoutDiscount = FC_Price_WithVAT_WithoutDiscount;
                // The unit and the alternative unit are set after the prices. With
                // auto-calculation off, the alternative-price setters accept their values even
                // before a coefficient exists.
                lc_DocumentItem.Unit = Unit;
                lc_DocumentItem.UnitOtherSET(UnitOther, false);
                lc_DocumentItem.VAT_Rate = VAT_Rate;
                // The input modes are copied after all price setters, because each price setter
                // overwrites them.
                lc_DocumentItem._Price_UserInput_VATMode = _Price_UserInput_VATMode;
                lc_DocumentItem._Price_UserInput_CurrencyMode = _Price_UserInput_CurrencyMode;
                // Auto-calculation is turned back to the source value last, so none of the
                // assignments above triggered a recalculation.
                lc_DocumentItem._AutoCalculate = _AutoCalculate;
                return lc_DocumentItem;
            }
            catch (Exception e)
            {
                ZalvonoException.Throw("DocumentItem - Clone: " + e.Message);
                Console.WriteLine(e.Message);
                return null;
            }
        }
        //Vrati typ cenovej hladiny
        public enm_PriceLevelType GetPriceLevelType(byte u_PriceLevel)
        {
            try
            {
                // Levels 1 to 4 map to the matching SellPrice_ values; 0 and any level above 4
                // fall back to SellPrice_Max.
                switch (u_PriceLevel)
                {
                    case 1:
                        return enm_PriceLevelType.SellPrice_1;
                    case 2:
                        return enm_PriceLevelType.SellPrice_2;
                    case 3:
                        return enm_PriceLevelType.SellPrice_3;
                    case 4:
                        return enm_PriceLevelType.SellPrice_4;
                    default:
                        return enm_PriceLevelType.SellPrice_Max;   //Najvyššia
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return enm_PriceLevelType.SellPrice_Max;
            }
        }
        /// <summary>
        /// Metóda vracia typ predajnej ceny záisimosti od parametrov. 
        /// </summary>
        public enm_PriceType GetPriceType(
          bool u_IsSupply = false,
          bool u_LastPurchase = false,
          bool u_IsSellStandard = false,
          bool u_IsSellDiscount = false,
          bool u_IsSellExtended = false,
          bool u_SellExtendedAction = false,
          bool u_SellLast = false
          )
        {
            try
            {
                // The first true flag in this order wins: Supply, LastPurchase,
                // SellExtendedAction, SellExtended, SellLast, SellDiscount, SellStandard. For
                // example, u_IsSellStandard and u_IsSellDiscount together give SellDiscount. No
                // flag set gives Default.
                if (u_IsSupply) return enm_PriceType.Supply;
                else if (u_LastPurchase) return enm_PriceType.LastPurchase;
                else if (u_SellExtendedAction) return enm_PriceType.SellExtendedAction;
                else if (u_IsSellExtended) return enm_PriceType.SellExtended;
                else if (u_SellLast) return enm_PriceType.SellLast;
                else if (u_IsSellDiscount) return enm_PriceType.SellDiscount;
                else if (u_IsSellStandard) return enm_PriceType.SellStandard;
                return enm_PriceType.Default;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return enm_PriceType.Default;
            }
        }
        /// <summary>
        /// Resets the item data in place without recalculating. Decimal-place settings,
        /// _AutoCalculate, input modes, configuration and Tag keep their values. The foreign code
        /// becomes empty, so IsForeignCurrency turns false.
        /// </summary>
        public void Clear()
        {
            prp_ItemCalculateType = enm_ItemCalculateTypes.Standard;
            prp_Amount_Unit = 0;
            prp_Amount_UnitOther = 0;
            prp_BarCode = null;
            prp_CashRegister_Code = null;
            prp_CustomsTariffCode = null;
            prp_Discount = 0;
            prp_FC_CurrencyCode = String.Empty;
            prp_FC_ExchangeAmount = 1;
            prp_FC_IsInverseExchangeRate = false;
            prp_FC_ExchangeRate = decimal.Zero;
            prp_FC_Price_WithoutVAT = decimal.Zero;
            prp_FC_Price_WithoutVAT_Unit = decimal.Zero;
            prp_FC_Price_WithoutVAT_Unit_Other = decimal.Zero;
            prp_FC_Price_WithVAT = decimal.Zero;
            prp_FC_Price_WithVAT_Unit = decimal.Zero;
            prp_FC_Price_WithVAT_Unit_Other = decimal.Zero;
            prp_FC_Price_WithVAT_WithoutDiscount = decimal.Zero;
            // RecordGUID becomes empty here; unlike in the constructor, no new GUID is generated.
            RecordGUID = string.Empty;
            prp_IDNum_Stock = 0;
            prp_IDNum_StockCard = 0;
            prp_IDNum_StockCardVariant = 0;
            prp_Name = null;
            prp_VariantName = null;
            prp_Notice = null;
            prp_Number = null;
            prp_Price_WithoutVAT = 0;
            prp_Price_WithoutVAT_Unit = 0;
            prp_Price_WithoutVAT_Unit_Other = 0;
            prp_Price_WithVAT = 0;
            prp_Price_WithVAT_Unit = 0;
            prp_Price_WithVAT_Unit_Other = 0;
            prp_Price_WithVAT_WithoutDiscount = 0;
            prp_Unit = null;
            // UnitOther is cleared in place rather than replaced, so the instance created by the
            // constructor is kept.
            prp_UnitOther.Clear();
            prp_VAT_Rate = 0;
        }
        /// <summary>
        /// Drops the alternative unit and zeroes its amount and prices in both currencies.
        /// Base-unit values and totals stay as they are, and nothing is recalculated.
        /// </summary>
        public void UnitOtherClear()
        {
            prp_Amount_UnitOther = decimal.Zero;
            prp_Price_WithoutVAT_Unit_Other = decimal.Zero;
            prp_Price_WithVAT_Unit_Other = decimal.Zero;
            UnitOther.Clear();
            prp_FC_Price_WithoutVAT_Unit_Other = decimal.Zero;
            prp_FC_Price_WithVAT_Unit_Other = decimal.Zero;
        }

        //Metódy - Private
        private void z_Calculating_Prices_To_DefaultCurrency()
        {
            // Overwrites all seven default-currency price fields from their foreign counterparts.
            // It uses Features.ConvertToDefaultCurrency with the rate, the exchange amount and the
            // matching decimal places, and ConvertToForeignCurrency when the rate is inverse.
            // Amounts and Discount are not touched.
            try
            {
                // No foreign currency: the default-currency values are the source and stay as
                // computed.
                if (!IsForeignCurrency) return;
                // A zero rate cannot convert, so the foreign prices are cleared and the
                // default-currency prices keep their current values.
                if (prp_FC_ExchangeRate == decimal.Zero)
                {
                    z_FC_Prices_Clear();
                    return;
                }
                // Direct rate: each foreign value is turned into the default currency with
                // ConvertToDefaultCurrency, each with the precision of its default-currency field.
                if (!FC_IsInverseExchangeRate)
                {
                    prp_Price_WithoutVAT = Features.ConvertToDefaultCurrency(prp_FC_Price_WithoutVAT, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithoutVAT);  //Cena bez DPH - tuzemská mena
                    prp_Price_WithoutVAT_Unit = Features.ConvertToDefaultCurrency(prp_FC_Price_WithoutVAT_Unit, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithoutVAT_Unit);  //Cena bez DPH - jedn. - tuzemská mena
                    prp_Price_WithoutVAT_Unit_Other = Features.ConvertToDefaultCurrency(prp_FC_Price_WithoutVAT_Unit_Other, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithoutVAT_Unit);  //Cena bez DPH - alt. jedn. - tuzemská mena

                    prp_Price_WithVAT = Features.ConvertToDefaultCurrency(prp_FC_Price_WithVAT, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithVAT);  //Cena s DPH - tuzemská mena
                    prp_Price_WithVAT_Unit = Features.ConvertToDefaultCurrency(prp_FC_Price_WithVAT_Unit, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithVAT_Unit);  //Cena s DPH - jedn. - tuzemská mena
                    prp_Price_WithVAT_Unit_Other = Features.ConvertToDefaultCurrency(prp_FC_Price_WithVAT_Unit_Other, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithVAT_Unit);  //Cena s DPH - alt. jedn. - tuzemská mena
                    prp_Price_WithVAT_WithoutDiscount = Features.ConvertToDefaultCurrency(prp_FC_Price_WithVAT_WithoutDiscount, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithVAT);  //Cena s DPH bez zľavy - tuzemská mena
                }
                else
                {
                    prp_Price_WithoutVAT = Features.ConvertToForeignCurrency(prp_FC_Price_WithoutVAT, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithoutVAT);  //Cena bez DPH - tuzemská mena
                    prp_Price_WithoutVAT_Unit = Features.ConvertToForeignCurrency(prp_FC_Price_WithoutVAT_Unit, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithoutVAT_Unit);  //Cena bez DPH - jedn. - tuzemská mena
                    prp_Price_WithoutVAT_Unit_Other = Features.ConvertToForeignCurrency(prp_FC_Price_WithoutVAT_Unit_Other, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithoutVAT_Unit);  //Cena bez DPH - alt. jedn. - tuzemská mena

                    prp_Price_WithVAT = Features.ConvertToForeignCurrency(prp_FC_Price_WithVAT, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithVAT);  //Cena s DPH - tuzemská mena
                    prp_Price_WithVAT_Unit = Features.ConvertToForeignCurrency(prp_FC_Price_WithVAT_Unit, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithVAT_Unit);  //Cena s DPH - jedn. - tuzemská mena
                    prp_Price_WithVAT_Unit_Other = Features.ConvertToForeignCurrency(prp_FC_Price_WithVAT_Unit_Other, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithVAT_Unit);  //Cena s DPH - alt. jedn. - tuzemská mena
                    prp_Price_WithVAT_WithoutDiscount = Features.ConvertToForeignCurrency(prp_FC_Price_WithVAT_WithoutDiscount, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithVAT);  //Cena s DPH bez zľavy - tuzemská mena
                }
            }
            catch (Exception e)
            {
                // A conversion error is only written to the console, and fields converted before
                // the error keep their new values.
                Console.WriteLine(e.Message);
            }
        }
        private void z_Calculating_Prices_To_ForeignCurrency()
        {
            // Mirror of the method above: rebuilds the seven foreign price fields from the
            // default-currency ones, and swaps the two Features methods when the rate is inverse.
            try
            {
                if (!IsForeignCurrency) return;
                // As above, no foreign currency means nothing to do, and a zero rate clears the
                // foreign side instead of converting.
                if (prp_FC_ExchangeRate == decimal.Zero)
                {
                    z_FC_Prices_Clear();
                    return;
                }
                // Direct rate: ConvertToForeignCurrency turns each default-currency value into the
                // foreign currency, using the default-currency decimal places.
                if (!FC_IsInverseExchangeRate)
                {
                    prp_FC_Price_WithoutVAT = Features.ConvertToForeignCurrency(prp_Price_WithoutVAT, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithoutVAT);  //Cena bez DPH - zahranièná mena
                    prp_FC_Price_WithoutVAT_Unit = Features.ConvertToForeignCurrency(prp_Price_WithoutVAT_Unit, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithoutVAT_Unit);  //Cena bez DPH - jedn. - zahranièná mena
                    prp_FC_Price_WithoutVAT_Unit_Other = Features.ConvertToForeignCurrency(prp_Price_WithoutVAT_Unit_Other, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithoutVAT_Unit);  //Cena bez DPH - alt. jedn. - zahranièná mena

                    prp_FC_Price_WithVAT = Features.ConvertToForeignCurrency(prp_Price_WithVAT, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithVAT);  //Cena s DPH - zahranièná mena
                    prp_FC_Price_WithVAT_Unit = Features.ConvertToForeignCurrency(prp_Price_WithVAT_Unit, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithVAT_Unit);  //Cena s DPH - jedn. - zahranièná mena
                    prp_FC_Price_WithVAT_Unit_Other = Features.ConvertToForeignCurrency(prp_Price_WithVAT_Unit_Other, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithVAT_Unit);  //Cena s DPH - alt. jedn. - zahranièná mena
                    prp_FC_Price_WithVAT_WithoutDiscount = Features.ConvertToForeignCurrency(prp_Price_WithVAT_WithoutDiscount, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithVAT);  //Cena s DPH bez zľavy - zahranièná mena
                }
                else
                {
                    prp_FC_Price_WithoutVAT = Features.ConvertToDefaultCurrency(prp_Price_WithoutVAT, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithoutVAT);  //Cena bez DPH - zahranièná mena
                    prp_FC_Price_WithoutVAT_Unit = Features.ConvertToDefaultCurrency(prp_Price_WithoutVAT_Unit, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithoutVAT_Unit);  //Cena bez DPH - jedn. - zahranièná mena
                    prp_FC_Price_WithoutVAT_Unit_Other = Features.ConvertToDefaultCurrency(prp_Price_WithoutVAT_Unit_Other, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithoutVAT_Unit);  //Cena bez DPH - alt. jedn. - zahranièná mena

                    prp_FC_Price_WithVAT = Features.ConvertToDefaultCurrency(prp_Price_WithVAT, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithVAT);  //Cena s DPH - zahranièná mena
                    prp_FC_Price_WithVAT_Unit = Features.ConvertToDefaultCurrency(prp_Price_WithVAT_Unit, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithVAT_Unit);  //Cena s DPH - jedn. - zahranièná mena
                    prp_FC_Price_WithVAT_Unit_Other = Features.ConvertToDefaultCurrency(prp_Price_WithVAT_Unit_Other, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithVAT_Unit);  //Cena s DPH - alt. jedn. - zahranièná mena
                    prp_FC_Price_WithVAT_WithoutDiscount = Features.ConvertToDefaultCurrency(prp_Price_WithVAT_WithoutDiscount, prp_FC_ExchangeRate, prp_FC_ExchangeAmount, _DecimalPlace_Price_WithVAT);  //Cena s DPH bez zľavy - zahranièná mena
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        private void z_FC_Prices_Clear()
        {
            // Zeroes the exchange rate and the seven foreign prices but keeps the currency code,
            // so IsForeignCurrency can still be true afterwards. Later conversions then meet the
            // zero-rate check and clear the foreign side again.
            try
            {
                prp_FC_ExchangeRate = decimal.Zero;
                prp_FC_Price_WithoutVAT = decimal.Zero;
                prp_FC_Price_WithoutVAT_Unit = decimal.Zero;
                prp_FC_Price_WithoutVAT_Unit_Other = decimal.Zero;
                prp_FC_Price_WithVAT = decimal.Zero;
                prp_FC_Price_WithVAT_Unit = decimal.Zero;
                prp_FC_Price_WithVAT_Unit_Other = decimal.Zero;
                prp_FC_Price_WithVAT_WithoutDiscount = decimal.Zero;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        //Podpora pre výraz "using"
        private bool disposed = false; // to detect redundant calls          //Dispose
        /// <summary>
        /// Wraps IntPtr.Zero with ownsHandle false and is released through the dispose pattern
        /// below.
        /// </summary>
        private SafeHandle handle = new SafeFileHandle(IntPtr.Zero, false);  //Dispose
        /// <summary>
        /// Runs the managed cleanup once and tells the GC that no finalization is needed for this
        /// object.
        /// </summary>
        public void Dispose()     //Dispose
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern. Dependent classes can be overriden from this class.
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag turns repeated Dispose calls into no-ops.
            if (disposed) return;
            // The handle is released only on an explicit Dispose(true) call.
            if (disposing)
            {
                handle.Dispose();
            }
            disposed = true;
        }
        


        #region ===================================== Enumeracie a subclasses =====================================

        /// <summary>
        /// Summary values for a set of items, passed by ref to
        /// IStock_Items_DocumentList.Items_GetInfo.
        /// </summary>
        public struct stc_ItemsInfo
        {
            public decimal Discount_Percent { 
                get { 
                    // The percentage is derived on read: discount value divided by the
                    // undiscounted total, times 100, rounded to 2 places, e.g. 15 / 200 × 100 =
                    // 7.50. If either value is 0 the result is 0, and no division takes place.
                    if (Discount_Value != decimal.Zero && Price_WithVAT_WithoutDiscount != decimal.Zero)
                    {
                        return Numerics.Round(Discount_Value / Price_WithVAT_WithoutDiscount * 100, 2, Numerics.enm_RoundType.Match);
                    } else
                    {
                        return decimal.Zero;
                    }
                } 
            }
            public int IsUnit_Other;
            public int Accounting_Number;
            public int Classification;
            public int VAT_Type;
            public decimal Price_WithVAT_WithoutDiscount;
            public decimal Discount_Value;
            public short MaxTextLenght_Name;
            public short MaxTextLenght_VariantName;
            public sbyte DecimalPlace_Amount;
            public sbyte DecimalPlace_PriceWithoutVAT_Unit;
            public sbyte DecimalPlace_PriceWithVAT_Unit;
            public sbyte DecimalPlace_PriceWithVAT;
            /// <summary>
            /// Zeroes every stored field, so Discount_Percent also reads 0 afterwards.
            /// </summary>
            public void Clear()
            {
                this.IsUnit_Other = 0;
                this.Accounting_Number = 0;
                this.Classification = 0;
                this.VAT_Type = 0;
                this.Price_WithVAT_WithoutDiscount = 0;
                this.Discount_Value = 0;
                this.MaxTextLenght_Name = 0;
                this.MaxTextLenght_VariantName = 0;
                this.DecimalPlace_Amount = 0;
                this.DecimalPlace_PriceWithoutVAT_Unit = 0;
                this.DecimalPlace_PriceWithVAT_Unit = 0;
                this.DecimalPlace_PriceWithVAT = 0;
            }
        }

        /// <summary>
        /// Mapping profiles exposed through _FieldMappingMode. The numbers are grouped in tens by
        /// area, so related profiles share a leading digit.
        /// </summary>
        public enum enm_FieldMappingMode
        {
            None = 0,
            Default = 1,
            All = 2,
            ApplicationToWorker = 3,
            ClonSearchKey = 4,
            CashRegister_BillOpen = 21, //Požadované ŝetrenie miesta
            CashRegister_BillJournal = 22,
            CashRegister_Orders = 23, //Nenajdeneŝ pouŝitie
            StockCards_ContractsPrices = 31,    //Rezervovanŝ ale nenajdeneŝ pouŝitie
            InvoicesIssued = 41,    //Vydanŝ faktúry
            InvoicesReceived = 42,  //Prijatŝ faktúry
            ReleaseNote = 51,   //Predajkyzo skladu
            ReceiveNote = 52,   //Prijatkaodposkytovateľa
            Hotel_ReservationPrices = 61,   //Rezervovanŝ ale nenajdeneŝ pouŝitie
            Hotel_HotelAccounts = 62,
            WarrantyServices = 71,
            Orders = 96 //Požadované ŝetrenie miesta
        }
        /// <summary>
        /// Field used to match imported rows, with a readable Description on each value.
        /// </summary>
        public enum enm_Import_Synchro_FieldName
        {
            [Description("Bez Synchronizácie")]
            None = 0,
            [Description("Číslo skladovej karty")]
            Number = 1,
            [Description("Čiarový kód")]
            BarCode = 2
        }
        /// <summary>
        /// Declared as flags over a byte. Standard is 0, so it is the empty combination, and
        /// Advance and AdvanceInvoice are separate bits.
        /// </summary>
        [Flags]
        public enum enm_ItemCalculateTypes : byte
        {
            [Description("Štandardná položka")]
            Standard = 0,
            [Description("Záloha (nezdanená)")]
            Advance = 4,
            [Description("Záloha (zdanená)")]
            AdvanceInvoice = 8
        }
        /// <summary>
        /// Actions for PricesCalculating: 1 to 5 are general, 11 to 17 default-currency prices, 21
        /// to 27 foreign prices, and 99 the rebuild after loading. Every value except None has its
        /// own case, and None reaches the default branch.
        /// </summary>
        public enum enm_PriceCalculation : byte
        {
            None = 0,
            set_VAT_Rate = 1,
            set_Amount_Unit = 2,
            set_Amount_UnitOther = 3,
            set_UnitOther_Coefficient = 4,
            set_Discount = 5,
            //Tuzemská mena
            set_Price_WithoutVAT_Unit = 11,
            set_Price_WithoutVAT_Unit_Other = 12,
            set_Price_WithVAT_Unit = 13,
            set_Price_WithVAT_Unit_Other = 14,
            set_Price_WithoutVAT = 15,
            set_Price_WithVAT = 16,
            set_Price_WithVAT_WithoutDiscount = 17,
            //Zahranièná mena
            set_FC_Price_WithoutVAT_Unit = 21,
            set_FC_Price_WithoutVAT_Unit_Other = 22,
            set_FC_Price_WithVAT_Unit = 23,
            set_FC_Price_WithVAT_Unit_Other = 24,
            set_FC_Price_WithoutVAT = 25,
            set_FC_Price_WithVAT = 26,
            set_FC_Price_WithVAT_WithoutDiscount = 27,
            initialize_After_Loading = 99,
        }
        /// <summary>
        /// Auto and Selling_Price_1 to Selling_Price_4 share their values with SellPrice_Max and
        /// SellPrice_1 to SellPrice_4, so a switch over this type cannot tell them apart. None is
        /// -1.
        /// </summary>
        public enum enm_PriceLevelType
        {
            None = -1,
            [Description("Najvyššia cena")]
            SellPrice_Max = 0,
            [Description("Predajná cena 1")]
            SellPrice_1 = 1,
            [Description("Predajná cena 2")]
            SellPrice_2 = 2,
            [Description("Predajná cena 3")]
            SellPrice_3 = 3,
            [Description("Predajná cena 4")]
            SellPrice_4 = 4,
            [Description("Obstarávacia cena")]
            Purchase_Price = 5,
            Auto = SellPrice_Max,
            Selling_Price_1 = SellPrice_1,
            Selling_Price_2 = SellPrice_2,
            Selling_Price_3 = SellPrice_3,
            Selling_Price_4 = SellPrice_4,
            [Description("Zľava [%]")]
            Discount_Percentage = 8,
            [Description("Navýšenie %")]
            Markup_Percentage = 9
        }
        /// <summary>
        /// Purchase and Last_Purchase share values with Supply and LastPurchase. Every value other
        /// than Default is a power of two.
        /// </summary>
        public enum enm_PriceType
        {
            Default = 0,
            Supply = 1,
            LastPurchase = 2,
            Purchase = Supply,
            Last_Purchase = LastPurchase,
            SellStandard = 8,
            SellDiscount = 16,
            SellExtended = 32,  //Predajná cena - zàakovanséýro
            SellExtendedAction = 64,    //Predajná cena - zàakovanéregistrovanésehotelovéau
            SellLast = 256, //Predajná cena - posledná - nebolo pouŝité !!rezervované
            SellMarkup = 512
        }
        /// <summary>
        /// Which currency the last price was entered in; the amount cases of PricesCalculating read
        /// it to pick their source side.
        /// </summary>
        public enum enm_Price_UserInput_CurrencyMode : byte
        {
            None = 0,
            set_Currency_Default = 1,
            set_Currency_Other = 2,
        }
        /// <summary>
        /// WithVAT and With share their value with set_price_WithVAT. PriceSET, PriceGET and
        /// _DecimalPlacePriceUnitGet treat any value other than set_price_WithoutVAT as gross
        /// entry.
        /// </summary>
        public enum enm_Price_UserInput_VATMode : byte
        {
            None = 0,
            set_price_WithVAT = 1,
            set_price_WithoutVAT = 2,
            WithVAT = set_price_WithVAT,
            With = set_price_WithVAT,
        }
        /// <summary>
        /// Modes passed together with a value to IStock_Items_DocumentList.Items_Revaluation and to
        /// its test variant.
        /// </summary>
        public enum enm_Revaluation_Mode:byte
        {
            None = 0,
            Percento = 1,
            Value = 2,
            EditDiscount = 3,
            OnlyClearDiscount = 5
        }
        /// <summary>
        /// Result codes for property validation: 1 is a general error, the 1x values point to the
        /// field at fault, and 21 to a wrong unit.
        /// </summary>
        public enum enm_Validation_ArePropertiesValuesValid
        {
            None = 0,
            Err = 1,
            Name = 11,
            Amount = 12,
            PriceUnit = 13,
            WrongUnit = 21
        }

        /// <summary>
        /// Totals before and after a markup change, filled through the ref parameter of
        /// Items_Markup_Change_Test.
        /// </summary>
        public struct stc_Items_MarkupChange_Test_Values
        {
            public decimal Price_Total_Befor_WithoutVAT;
            public decimal Price_Total_Before_WithVAT;
            public decimal Price_Total_After_WithoutVAT;
            public decimal Price_Total_After_WithVAT;
            public decimal Price_Supply_Total_WithoutVAT;
            public decimal Price_LastPurchase_Total_WithoutVAT;
        }
        /// <summary>
        /// Results of a revaluation dry run, filled through the ref parameter of
        /// Items_Revaluation_Test.
        /// </summary>
        public struct stc_Items_Revaluation_Test_Values
        {
            public decimal Price_Total;
            public decimal Discount_Percento;
            public decimal Discount_Value;
        }
        #endregion

        //Interface

        public interface IStock_Items_DocumentList
        {
            //Prerrátanie
            Solletia.Basic.Exceptions.ZalvonoException Items_Revaluation(Solletia.OBERON.Shared.Common.Document.DocumentItem.enm_Revaluation_Mode u_Revaluation_Mode, decimal u_Value_By_Mode);
            /// <summary>
            /// The test variant takes the same mode and value as Items_Revaluation and reports its
            /// computed totals through the ref struct.
            /// </summary>
            Solletia.Basic.Exceptions.ZalvonoException Items_Revaluation_Test(Solletia.OBERON.Shared.Common.Document.DocumentItem.enm_Revaluation_Mode u_Revaluation_Mode, decimal u_Value_By_Mode, ref Solletia.OBERON.Shared.Common.Document.DocumentItem.stc_Items_Revaluation_Test_Values urf_Items_Revaluation_Test_Values);
            //Prirážka
            public enum enm_MarkupCalculationMode : byte
            {
                None = 0,
                MarkupFromLastPurchase = 1, //Nasleduje vypoèítanie ak nie je nastavené
                MarkupFromSupply = 2,    //Nasleduje vypoèítanie ak nie je nastavené
                SetPriceLevel = 16,  //nasleduje pri true u_PriceLevel a u_Use_Extended_Sale_Pricing pri false
                SetPriceLevelWithExtendedSalePricing = 32
            }
            /// <summary>
            /// Takes a markup value and a mode from the enm_MarkupCalculationMode nested above. The
            /// test variant fills stc_Items_MarkupChange_Test_Values by ref.
            /// </summary>
            Solletia.Basic.Exceptions.ZalvonoException Items_Markup_Change(decimal u_MarkupCalculationValue, enm_MarkupCalculationMode u_MarkupCalculationMode);
            Solletia.Basic.Exceptions.ZalvonoException Items_Markup_Change_Test(decimal u_MarkupCalculationValue, enm_MarkupCalculationMode u_MarkupCalculationMode, ref stc_Items_MarkupChange_Test_Values urf_ReturnTestValues);
            //Zľava
            Solletia.Basic.Exceptions.ZalvonoException Items_Set_Discount(decimal u_Discount, bool u_Test_User_DiscountMax);
            //Informačné volania pre èasŝ FormLogicIntegF
            Solletia.Basic.Exceptions.ZalvonoException Items_GetGrossWeight(ref decimal urf_GrossWeight);
            /// <summary>
            /// Returns its status as a ZalvonoException and fills stc_ItemsInfo by ref.
            /// </summary>
            Solletia.Basic.Exceptions.ZalvonoException Items_GetInfo(ref DocumentItem.stc_ItemsInfo urf_ItemsInfo);
        }
    }
}
