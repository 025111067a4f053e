/*
 * Wraps one line of an open bill for display and editing. The item data itself lives in the
 * inherited ItemValues document item, and this class adds display strings, colours, permission
 * flags and change notifications that bindings read. A line is filled by one of three routes:
 * FromWsItem from a service record, FromStockCard when a stock card is added, or FromBillOpenItem
 * when an existing line is copied with a new amount. ToWsItem writes a line back into a service
 * record. IDNum 0 marks a line made on this device, and CanEdit, CanDelete, ItemColor and the cook
 * icon all branch on it. The From and To methods catch their own exceptions and log them through
 * AppEngine.Logger instead of rethrowing.
 */
#region Using directives.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Solletia.Basic;
using Solletia.Basic.Exceptions;
using Solletia.OBERON.Stock.CashRegisterOBERON;



#endregion

namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    public class cls_BillOpenItem : Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpenItem
    {
        #region Constants.
        /// <summary>
        /// Prefix for the messages this class writes to AppEngine.Logger.
        /// </summary>
        private const String CONST_ClassName = "BillOpenItem";
        #endregion


        #region Inner classes.
        public class cls_SplitValues
        {
            public decimal Amount { get; set; }
            public decimal PriceWithWAT { get; set; }
        }
        #endregion


        #region Properties.
        private AppEngine prp_AppEngine;
        public AppEngine AppEngine { get { return prp_AppEngine; } }
        #endregion


        #region Constructor.
        /// <summary>
        /// Creates an empty DocumentItem from the base configuration, so ItemValues exists before
        /// any From method fills it. If this throws, the error is logged and the object is still
        /// returned.
        /// </summary>
        public cls_BillOpenItem(AppEngine u_AppEngine)
        {
            try
            {
                prp_AppEngine = u_AppEngine;
                this.ItemValues = new Solletia.OBERON.Shared.Common.Document.DocumentItem(prp_AppEngine.AppConfigurationGARVETRA.AppConfigurationBase);
            }
            catch (Exception tmp_Ex)
            {
                this.AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, 1, String.Format("{0} - Constructor error: {1}.", CONST_ClassName, tmp_Ex.Message));
            }
        }
        #endregion


        #region Lifetime.
       /// <summary>
       /// Time elapsed since the line's DateTime. FromStockCard and FromBillOpenItem set DateTime
       /// to the moment of creation, and FromWsItem takes it from the service record. Any exception
       /// yields a zero span, which Show_LifeTime renders as a blank.
       /// </summary>
       public System.TimeSpan LifeTime
        {
            get
            {
                System.TimeSpan tmp_TimeSpan;
            
                tmp_TimeSpan = new System.TimeSpan();

                try
                {
                    tmp_TimeSpan = System.DateTime.Now - this.DateTime;
                }
                catch (System.Exception tmp_Exception)
                {
                    System.Console.WriteLine(tmp_Exception.Message);
                }

                return tmp_TimeSpan;
            }
        }
        /// <summary>
        /// Shows the two largest units: 1 day 3 h 20 min gives '1 d 3 h', 2 h 5 min gives '2 h 5
        /// m', and 45 min gives '45 m'. A zero span, or any span the checks below do not match,
        /// returns a single space rather than an empty string.
        /// </summary>
        public string Show_LifeTime
        {
            get
            {
                System.TimeSpan tmp_TimeSpan = this.LifeTime;

                try 
                {
                    if(tmp_TimeSpan.TotalSeconds == 0)
                    {
                       return " ";
                    }
                    
                    if(tmp_TimeSpan.Days >= 1)
                    {
                       return String.Format("{0} d {1} h", tmp_TimeSpan.Days, tmp_TimeSpan.Hours); 
                    }
                    
                    if(tmp_TimeSpan.Days == 0 && tmp_TimeSpan.Hours >= 1)
                    {
                        return String.Format("{0} h {1} m", tmp_TimeSpan.Hours, tmp_TimeSpan.Minutes);
                    }
    
                    // Reached only when Days and Hours are both below their thresholds; anything
                    // under a minute shows as '0 m'.
                    if(tmp_TimeSpan.Hours == 0)
                    {
                        return String.Format("{0} m", tmp_TimeSpan.Minutes);
                    }

                    return " ";
                }
                catch (Exception)
                {
                       return " ";
                }
            }

        }
        #endregion  

        #region Other properties. 
        private string prp_NumberLinkedItem;
        public string NumberLinkedItem
        {
            get
            {
                return this.prp_NumberLinkedItem;
            }
            set
            {
                // The ordinal comparison skips the notification when the same text is assigned
                // again.
                if (String.Equals(this.prp_NumberLinkedItem , value, StringComparison.Ordinal))
                    return;
                this.prp_NumberLinkedItem = value;
                this.OnPropertyChanged("NumberLinkedItem");
            }
        }
        #endregion

        #region AmountSplit - Pocet kusov obchodneho polozky z orig. pol.
        private decimal prp_AmountSplit;
        public decimal AmountSplit { 
            get
            {
                return this.prp_AmountSplit;
            }
            set
            {
                // The setter also notifies Show_AmountSplit, because that text is derived from
                // this value.
                if (this.prp_AmountSplit == value)
                    return;
                this.prp_AmountSplit = value;
                this.OnPropertyChanged("Show_AmountSplit");
                this.OnPropertyChanged("AmountSplit");
            }

        }
        #endregion


        #region Show_Name.
        public String Show_Name
        {
            get
            {
                return this.ItemValues.Name;
            }
        }
        #endregion



        #region Show_NameWithCode.
        public String Show_NameWithCode
        {
            get
            {
                // Code and name joined with a dash; for example, code 12 and name Soup give '12 -
                // Soup'.
                return this.ItemValues.CashRegister_Code + " - " + this.ItemValues.Name;
            }
        }
        #endregion


        #region Show_Amount_WithUnit.
        public String Show_Amount_WithUnit
        {
            get
            {
                // A one-character unit gets two extra trailing spaces. Amount 2 with 'l' gives '2
                // l  ', while amount 2 with 'kg' gives '2 kg'. A null unit leaves only the amount
                // followed by a space.
                if (this.ItemValues.Unit != null && this.ItemValues.Unit.Length == 1)
                { 
                    return String.Format("{0} {1}  ", this.ItemValues.Amount_Unit, this.ItemValues.Unit);
                }
                    return String.Format("{0} {1}", this.ItemValues.Amount_Unit, this.ItemValues.Unit);
            }
        }
        #endregion

        #region Enable_Discount.
        public bool Enable_Discount
        {
            get
            {   
                // True for any non-zero discount, negative values included.
                if (this.ItemValues.Discount != 0)
                {
                    return true;
                }
                return false;
            }
        }
        #endregion



        #region Show_Discount.
        public String Show_Discount
        {
            get
            {
                // The discount is rounded to a whole number and gets a leading space; 10 gives '
                // 10%'.
                return String.Format(" {0}%", this.ItemValues.Discount.ToString("0"));
            }
        }
        #endregion


        #region Show_PriceWithVAT_Unit.
        public String Show_PriceWithVAT_Unit
        {
            get
            {
                // At 1000 and above, the custom format rounds to a whole number and puts a literal
                // space before the last three digits, so 1234.5 shows as '1 235'. Smaller values
                // keep two decimals, so 12.5 shows as '12.50'.
                if (this.ItemValues.Price_WithVAT_Unit >= 1000)
                {
                    return String.Format("{0}", this.ItemValues.Price_WithVAT_Unit.ToString("0 000"));
                }
                return String.Format("{0}", this.ItemValues.Price_WithVAT_Unit.ToString("0.00"));
             }
         }
         #endregion


        #region Show_PriceWithVAT.
        public String Show_PriceWithVAT
        {
            get
            {
                // The same two formats as the unit price, applied to the line total.
                if (this.ItemValues.Price_WithVAT >= 1000)
                {
                    return String.Format("{0}", this.ItemValues.Price_WithVAT.ToString("0 000"));
                }
                return String.Format("{0}", this.ItemValues.Price_WithVAT.ToString("0.00"));
             }
         }
        #endregion


        #region Show_CurrencyCodeMark.
        public string Show_CurrencyCodeMark
        {
             get
             {
                 // A null or whitespace-only mark becomes an empty string, so bindings never show
                 // stray spaces.
                 if (String.IsNullOrWhiteSpace(this.AppEngine.AppConfigurationGARVETRA.AppConfigurationBase.Common.CurrencyCodeMark))
                 {
                     return string.Empty;
                 }
                 return this.AppEngine.AppConfigurationGARVETRA.AppConfigurationBase.Common.CurrencyCodeMark;
            }
        }
        #endregion


        #region Show_AmountSplit.
        public string Show_AmountSplit
        {
            get
            {
                try
                {
                    // A zero split amount shows nothing, so only lines that carry a split quantity
                    // display a number.
                    if (this.AmountSplit == 0)
                    {          
                        return string.Empty;
                    }
                    return this.AmountSplit.ToString();
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }
        #endregion

      
        #region CanEdit.
        public bool CanEdit
        {
            get
            {
                try
                {
                    // Only lines without a server IDNum are editable. IDNum 0 is what
                    // FromStockCard and FromBillOpenItem set, while FromWsItem copies the
                    // service's value.
                    if (this.IDNum == 0)
                    {
                        return true;
                    }
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        #endregion


        #region CategoryColor.
        private System.Drawing.Color prp_CategoryColor; 
        public System.Drawing.Color CategoryColor
        {
            get
            { 
                return this.prp_CategoryColor;
            }
            set 
            {
                // Besides its own name, the setter notifies CategoryBrush and
                // Enable_CategoryBrush, because both are derived from this colour.
                if (this.prp_CategoryColor == value ) 
                    return; 
                this.prp_CategoryColor = value; 
                this.OnPropertyChanged("CategoryBrush"); 
                this.OnPropertyChanged("Enable_CategoryBrush"); 
                this.OnPropertyChanged("CategoryColor"); }
        }
        public Xamarin.Forms.Brush CategoryBrush
        {
            get
            {
                try
                {
                    // Converts the System.Drawing colour to a Xamarin.Forms colour for the brush.
                    // If that throws, a brush made from Color.Empty is returned instead.
                    return new SolidColorBrush((Xamarin.Forms.Color)this.CategoryColor);
                }
                catch (Exception)
                {
                    return new SolidColorBrush((Xamarin.Forms.Color)System.Drawing.Color.Empty);
                }
            }
        }
        public bool Enable_CategoryBrush
        {
            get
            {
                try
                {
                    // Color.Empty means no category colour. The field holds Empty until a From
                    // method or Clone supplies a colour.
                    if (this.CategoryColor == System.Drawing.Color.Empty)
                    {          
                        return false;
                    }
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        #endregion


        #region Item color.
         public Xamarin.Forms.Color ItemColor
        {
            get
            {
                try
                {
                    // Editable (unsaved) lines get one fixed colour regardless of mode; all other
                    // lines follow the DarkMode user setting.
                    if (this.CanEdit)
                    {
                        return Xamarin.Forms.Color.FromHex("#001a00");
                    }
                    if (this.AppEngine.AppConfigurationGARVETRA.UserSettings.DarkMode)
                    {
                        return Xamarin.Forms.Color.FromHex("#262626");
                    }
                    return Xamarin.Forms.Color.FromHex("#ffffff"); 
                }
                catch (Exception)
                {
                    // Repeats the mode-based choice without the CanEdit branch.
                    if (this.AppEngine.AppConfigurationGARVETRA.UserSettings.DarkMode)
                    {
                        return Xamarin.Forms.Color.FromHex("#262626");
                    }
                    return Xamarin.Forms.Color.FromHex("#ffffff");
                }
                
            }
            
        }
        #endregion


        #region CanDelete.
        public bool CanDelete
        {
            get
            {
                try
                {
                    // Unsaved lines can always be deleted, saved lines only in MobileWaiter mode,
                    // and any exception denies deletion.
                    if (this.IDNum == 0)
                    {
                        return true;
                    }

                    if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                    {
                        return true;
                    }
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        #endregion


        #region Icon cook.
        public bool Show_IconCook
        {
            get
            {
                // The cook icon appears only in MobileWaiter mode. On an unsaved line any non-zero
                // PrinterOrderFlag shows it; on a saved line only a negative flag does.
                // FromStockCard stores the card's PrinterOrder negated, so PrinterOrder 2 gives
                // flag -2 and the icon shows.
                if (this.AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode != AppConfiguration.AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.MobileWaiter)
                {
                    return false;
                }

                if (this.IDNum == 0)
                {
                    if (this.PrinterOrderFlag == 0)
                    {
                        return false;
                    }
                    return true;
                }
                else
                {
                    if (this.PrinterOrderFlag < 0)
                    {
                        return true; 
                    }
                    return false;
                }
            }
        }

        /// Show_IconCookColor
        public System.Drawing.Color Show_IconCookColor
        {
            get
            {
                // Red only for saved lines with a negative PrinterOrderFlag, the same case that
                // shows the icon on saved lines. Every other case is white, and this getter does
                // not check the service mode.
                if (this.IDNum == 0)
                {
                    return System.Drawing.Color.White;
                }
                else
                {
                    if (this.PrinterOrderFlag < 0)
                    {
                        return System.Drawing.Color.Red; 
                    }
                    return System.Drawing.Color.White;
                }
            }
        }
        #endregion


        #region Show_PrinterOrderNotice.
        public String Show_PrinterOrderNotice
        {
            get
            {
                return this.PrinterOrderNotice;
            }
        }
        public bool IsVisiblePrinterOrderNotice
        {
            get
            {
                try
                {
                    // A null or empty notice hides the notice element.
                    if (String.IsNullOrEmpty(this.PrinterOrderNotice))
                    {
                        return false;
                    }
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        #endregion


        #region PriorityCategory.
        private int prp_PriorityCategory;
        public int PriorityCategory
        {
            get
            {
                return this.prp_PriorityCategory;
            }
            set
            {
                // Set from the menu category's ItemsPriority by FromStockCard and from the source
                // line by FromBillOpenItem; FromWsItem does not touch it.
                if (this.prp_PriorityCategory == value)
                    return;
                this.prp_PriorityCategory = value;
                this.OnPropertyChanged("PriorityCategory");
            }
        }
        #endregion

        #region FromWsItem.
        /// <summary>
        /// Takes over IDNum and ExternalGUID from the service record, so the line keeps the
        /// server's identity, then fills ItemValues, the printer fields and the category colour.
        /// </summary>
        public void FromWsItem(OBERONCashRegisterService.BillOpenItem u_ws_BillOpenItem)
        {
            try
            {
                this.IDNum = u_ws_BillOpenItem.IDNum;
                this.ExternalGUID = u_ws_BillOpenItem.ExternalGUID;
                this.NumberLinkedItem = u_ws_BillOpenItem.NumberLinkedItem;

                // _AutoCalculate is off while the identifying and quantity fields are copied, and
                // it is switched back on before the price is set through PriceSET.
                this.ItemValues._AutoCalculate = false;
                this.ItemValues.IDNum_Stock = u_ws_BillOpenItem.IDNumStock;
                this.ItemValues.IDNum_StockCard = u_ws_BillOpenItem.IDNumStockCard;
                this.ItemValues.Number = u_ws_BillOpenItem.Number;
                this.ItemValues.CashRegister_Code = u_ws_BillOpenItem.CashRegisterCode;
                this.ItemValues.Name = u_ws_BillOpenItem.Name;
                this.ItemValues.Notice = u_ws_BillOpenItem.Notice;
                this.ItemValues.VAT_Rate = u_ws_BillOpenItem.VatRate ;

                this.ItemValues.Unit = u_ws_BillOpenItem.Unit;
                this.ItemValues.Amount_Unit = u_ws_BillOpenItem.Amount;
                this.ItemValues._AutoCalculate = true;

                // Without a discount, the unit price is the absolute value of PriceWithVAT /
                // Amount: 7.50 over 3 pieces gives 2.50, and -7.50 over -3 also gives 2.50. With a
                // discount, the pre-discount total is divided instead and the percentage is set
                // afterwards. An Amount of zero throws here; the outer catch logs it, and the
                // remaining fields keep their earlier values.
                if (u_ws_BillOpenItem.DiscountPercent == decimal.Zero)
                {
                    this.ItemValues.PriceSET(System.Math.Abs(u_ws_BillOpenItem.PriceWithVAT / u_ws_BillOpenItem.Amount), u_ws_BillOpenItem.Unit, Solletia.OBERON.Shared.Common.Document.DocumentItem.enm_Price_UserInput_VATMode.WithVAT);
                }
                else
                {
                    this.ItemValues.PriceSET(System.Math.Abs(u_ws_BillOpenItem.PriceWithVATWithoutDiscount / u_ws_BillOpenItem.Amount), u_ws_BillOpenItem.Unit, Solletia.OBERON.Shared.Common.Document.DocumentItem.enm_Price_UserInput_VATMode.WithVAT, true);
                    this.ItemValues.Discount = u_ws_BillOpenItem.DiscountPercent;
                }

                // The SOAP date form is converted back to a local DateTime, which LifeTime then
                // measures from.
                this.DateTime = Solletia.Basic.DateAndTime.Convert_DateTime_FromSOAP(u_ws_BillOpenItem.DateTime);
                this.PrinterOrderFlag = u_ws_BillOpenItem.PrinterOrderFlag ;
                this.PrinterOrderNotice = u_ws_BillOpenItem.PrinterOrderNotice;
                this.CourseSeparatorAfter = u_ws_BillOpenItem.CourseSeparatorAfter;


                // Barva kategorie.
                try 
                {
                    // Linear search of the loaded stock cards for this line's card. The first
                    // match supplies the colour, and no match leaves CategoryColor unchanged. Its
                    // own try logs a failure here under a separate message without affecting the
                    // fields already set.
                    foreach (var tmp_StockCard in this.AppEngine.RunTimeData.StockCardsFeatures.StockCards)
                    {
                        if (this.ItemValues.IDNum_StockCard == tmp_StockCard.IDNum)
                        {
                            this.CategoryColor = tmp_StockCard.CategoryColor;
                            break;
                        }
                    }
                }
                catch (Exception tmp_Ex)
                {
                     this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, String.Format("{0} - Category color conversion error: {1}.", CONST_ClassName, tmp_Ex.Message));
                }
            }
            catch (Exception tmp_Exception)
            {
                this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, String.Format("{0} - ConvertData error: {1}.", CONST_ClassName, tmp_Exception.Message));
            }
        }
        #endregion

        #region FromStockCard.
        /// <summary>
        /// Builds a new line from a stock card. IDNum 0 and a fresh GUID mark it as not yet saved,
        /// and u_Amount becomes the quantity.
        /// </summary>
        public void FromStockCard(cls_StockCard u_StockCard, decimal u_Amount)
        {
            try
            {
                this.IDNum = 0; 
                this.ExternalGUID = System.Guid.NewGuid().ToString();
                this.NumberLinkedItem = u_StockCard.NumberLinkedItem;
                
                this.ItemValues._AutoCalculate = false;
                this.ItemValues.IDNum_Stock = u_StockCard.IDNum_Stock;
                this.ItemValues.IDNum_StockCard = u_StockCard.IDNum;
                this.ItemValues.Number = u_StockCard.Number;
                this.ItemValues.CashRegister_Code = u_StockCard.CashRegisterCode;
                this.ItemValues.Name = u_StockCard.Name;
                this.ItemValues.Notice = string.Empty;
                this.ItemValues.VAT_Rate = u_StockCard.VATRate;

                this.ItemValues.Unit = u_StockCard.Unit;
                this.ItemValues.Amount_Unit = u_Amount;
                this.ItemValues._AutoCalculate = true;
                
                // The unit price comes from the card at the price level set in the common
                // configuration, and it is assigned after _AutoCalculate is back on.
                this.ItemValues.Price_WithVAT_Unit = u_StockCard.GetPriceWithVAT(this.AppEngine.AppConfigurationGARVETRA.AppConfigurationBase.Common.PriceLevel);
                // The creation time is the starting point for LifeTime.
                this.DateTime = System.DateTime.Now;
                // The card's PrinterOrder is negated, so PrinterOrder 3 yields -3; Show_IconCook
                // reads the sign and zero-ness of this flag.
                this.PrinterOrderFlag = -1 * u_StockCard.PrinterOrder;
                this.PrinterOrderNotice = string.Empty;
                this.CourseSeparatorAfter = false;
                
                // Barva kategorie.
                this.CategoryColor = u_StockCard.CategoryColor;
                
                // Priorita poradia kategorie.
                try
                { 
                    // If no category matches, PriorityCategory keeps its current value. A lookup
                    // failure is logged separately and leaves the fields already set in place.
                    cls_MenuCategory tmp_Category = this.AppEngine.RunTimeData.MenuCategoriesFeatures.GetCategory(u_StockCard.MenuCategory);
                    if (tmp_Category != null)
                    {
                        this.PriorityCategory = tmp_Category.ItemsPriority;
                    }
                }
                catch (Exception tmp_Ex)
                {   
                    this.AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, 1, String.Format("{0} - Sort category conversion error: {1}.", CONST_ClassName, tmp_Ex.Message));
                }

            }
            catch (Exception tmp_Exception)
            {
                this.AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, 1, String.Format("{0} - ConvertData error: {1}.", CONST_ClassName, tmp_Exception.Message));
            }
        }
        #endregion


        #region FromBillOpenItem.
        /// <summary>
        /// Copies another line as a new unsaved line with u_Amount pieces. The identity is renewed
        /// (IDNum 0 and a new GUID), the notice is cleared, and the unit price, colour and priority
        /// are taken over from the source.
        /// </summary>
        public void FromBillOpenItem(cls_BillOpenItem u_BillOpenItem, decimal u_Amount)
        {
            try
            {
                this.IDNum = 0; 
                this.ExternalGUID = System.Guid.NewGuid().ToString();
                this.NumberLinkedItem = u_BillOpenItem.NumberLinkedItem;
                
                this.ItemValues._AutoCalculate = false;
                this.ItemValues.IDNum_Stock = u_BillOpenItem.ItemValues.IDNum_Stock;
                this.ItemValues.IDNum_StockCard = u_BillOpenItem.ItemValues.IDNum_StockCard;
                this.ItemValues.Number = u_BillOpenItem.ItemValues.Number;
                this.ItemValues.CashRegister_Code = u_BillOpenItem.ItemValues.CashRegister_Code;
                this.ItemValues.Name = u_BillOpenItem.ItemValues.Name;
                this.ItemValues.Notice = string.Empty;
                this.ItemValues.VAT_Rate = u_BillOpenItem.ItemValues.VAT_Rate;

                this.ItemValues.Unit = u_BillOpenItem.ItemValues.Unit;
                this.ItemValues.Amount_Unit = u_Amount;
                this.ItemValues._AutoCalculate = true;

                this.ItemValues.Price_WithVAT_Unit = u_BillOpenItem.ItemValues.Price_WithVAT_Unit;
                this.DateTime = System.DateTime.Now;
                // The source flag is negated, so -2 becomes 2 and 2 becomes -2.
                this.PrinterOrderFlag = -1 * u_BillOpenItem.PrinterOrderFlag;
                this.PrinterOrderNotice = string.Empty;
                this.CourseSeparatorAfter = false;
                
                this.CategoryColor = u_BillOpenItem.CategoryColor;
                this.PriorityCategory = u_BillOpenItem.PriorityCategory;
            }
            catch (Exception tmp_Exception)
            {
                this.AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, 1, String.Format("{0} - ConvertData error: {1}.", CONST_ClassName, tmp_Exception.Message));
            }
        }
        #endregion
        #region ToWsItem
        /// <summary>
        /// Writes this line into the given service record one field at a time. If an exception
        /// occurs part way, the fields written before it stay written and the error is only logged.
        /// </summary>
        public void ToWsItem(ref OBERONCashRegisterService.BillOpenItem urf_ws_BillOpenItem)
        {
            try
            {
                urf_ws_BillOpenItem.IDNum = this.IDNum;
                urf_ws_BillOpenItem.ExternalGUID = this.ExternalGUID;

                urf_ws_BillOpenItem.DateTime = Solletia.Basic.DateAndTime.Convert_DateTime_ToSOAP(this.DateTime);

                urf_ws_BillOpenItem.IDNumStock = this.ItemValues.IDNum_Stock;
                urf_ws_BillOpenItem.IDNumStockCard = this.ItemValues.IDNum_StockCard;
                urf_ws_BillOpenItem.Number = this.ItemValues.Number;
                urf_ws_BillOpenItem.CashRegisterCode = this.ItemValues.CashRegister_Code;
                urf_ws_BillOpenItem.Name = this.ItemValues.Name;
                urf_ws_BillOpenItem.Notice = this.ItemValues.Notice;
                urf_ws_BillOpenItem.VatRate = this.ItemValues.VAT_Rate;

                urf_ws_BillOpenItem.Unit = this.ItemValues.Unit;
                urf_ws_BillOpenItem.Amount = this.ItemValues.Amount_Unit;
                // Sends the total, unit price, pre-discount total and discount percentage
                // together, so the receiver gets both the price and how it was derived.
                urf_ws_BillOpenItem.PriceWithVAT = this.ItemValues.Price_WithVAT;
                urf_ws_BillOpenItem.PriceWithVATUnit = this.ItemValues.Price_WithVAT_Unit;
                urf_ws_BillOpenItem.PriceWithVATWithoutDiscount = this.ItemValues.Price_WithVAT_WithoutDiscount;
                urf_ws_BillOpenItem.DiscountPercent = this.ItemValues.Discount;
                urf_ws_BillOpenItem.PriceWithVAT = this.ItemValues.Price_WithVAT;

                urf_ws_BillOpenItem.PrinterOrderFlag = this.PrinterOrderFlag;
                urf_ws_BillOpenItem.PrinterOrderNotice = this.PrinterOrderNotice;
                urf_ws_BillOpenItem.CourseSeparatorAfter = this.CourseSeparatorAfter;

                urf_ws_BillOpenItem.UserAdd = this.UserAdd;
            }
            catch (Exception tmp_Exception)
            {
                this.AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, 1, String.Format("{0} - ToWsItem ConvertData error: {1}.", CONST_ClassName, tmp_Exception.Message));
            }
        }
        #endregion
        
        #region RefreshUI.
        /// <summary>
        /// Raises change notifications for the display properties that read ItemValues or
        /// PrinterOrderNotice directly. Call it after those values change so bound views re-read
        /// them.
        /// </summary>
        public void RefreshUI()
        {
            try
            {
                this.OnPropertyChanged("Show_Amount_WithUnit");
                this.OnPropertyChanged("Show_PriceWithVAT_Unit");
                this.OnPropertyChanged("Show_PriceWithVAT");
                this.OnPropertyChanged("Show_AmountSplit");
                this.OnPropertyChanged("Show_PrinterOrderNotice");
                this.OnPropertyChanged("IsVisiblePrinterOrderNotice");
            }
            catch (Exception tmp_Exception)
            {
                this.AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, 1, String.Format("{0} - RefreshUI error: {1}.", CONST_ClassName, tmp_Exception.Message));
            }
        }
        #endregion


        #region Clone.
        public cls_BillOpenItem Clone()
        {
            try
            {
                // The object initializer runs after the constructor and replaces its fresh
                // DocumentItem with a clone of this one. IDNum and ExternalGUID are kept, so the
                // copy stands for the same line. On failure the message goes to the console and
                // null is returned.
                return new cls_BillOpenItem(this.AppEngine)
                { ItemValues = this.ItemValues.Clone(), 
                  NumberLinkedItem = this.NumberLinkedItem, 
                  CourseSeparatorAfter = this.CourseSeparatorAfter, 
                  DateTime = this.DateTime, 
                  ExternalGUID = this.ExternalGUID, 
                  IDNum = this.IDNum, 
                  PrinterOrderFlag = this.PrinterOrderFlag, 
                  PrinterOrderNotice = this.PrinterOrderNotice,
                  CategoryColor = this.CategoryColor, 
                  UserAdd = this.UserAdd,
                  AmountSplit = this.AmountSplit
            };
        
             }
            catch (Exception tmp_Exception)
            { 
                 System.Console.WriteLine(tmp_Exception.Message) ;
             }
        
             return null;
        }
        #endregion

   }
}
