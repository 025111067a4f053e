/*
 * Holds one point-of-sale menu item as a bindable view model. FromWsStockCard fills it from a web
 * service stock card, RefreshValues copies part of another instance into it, and every setter
 * raises change notifications for the UI. Plain properties use hand-written backing fields, while
 * fields marked ObservableProperty get toolkit-generated properties whose partial OnXChanged hooks
 * send the name again through the local OnPropertyChanged. Several display values are computed
 * rather than stored: grid layout from Image and TextAdditional, price color from Unavailable,
 * text color from ItemColor, and the shown price from the configured price level. Errors are
 * logged and swallowed, except in GetPriceWithVAT, which rethrows.
 */
using System;
using System.Threading.Tasks;

namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    /// <summary>
    /// POS Menu items (Stock cards)
    /// </summary>
    public partial class cls_StockCard : CommunityToolkit.Mvvm.ComponentModel.ObservableObject
    {
        #region Class consts
        // Class name
        private const string CONST_ClassName = "StockCard";

        #endregion  // Class consts
        
        #region Internal variables
        /// <summary>
        /// Engine reference used by Show_PriceWithVAT to read the active price level from
        /// configuration.
        /// </summary>
        private AppEngine prp_AppEngine;
        private long prp_IDNum;
        private long prp_IDNum_Stock;
        /// <summary>
        /// Item number
        /// </summary>
        [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
        public string number;
        private string prp_CashRegisterCode;
        private string prp_NumberLinkedItem;
        /// <summary>
        /// Item name
        /// </summary>
        [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
        private string name;
        private string prp_TextAdditional;
        private string prp_Barcode;
        private string prp_Unit;
        private decimal prp_Amount;
        /// <summary>
        /// VAT rate
        /// </summary>
        [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
        public byte vATRate;
        /// <summary>
        /// Price with VAT, price level 1
        /// </summary>
        [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
        public decimal priceWithVAT1;
        /// <summary>
        /// Price with VAT, price level 2
        /// </summary>
        [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
        public decimal priceWithVAT2;
        /// <summary>
        /// Price with VAT, price level 3
        /// </summary>
        [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
        public decimal priceWithVAT3;
        /// <summary>
        /// Price with VAT, price level 4
        /// </summary>
        [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
        public decimal priceWithVAT4;
        private string prp_Location;
        private string prp_MenuCategory;
        private bool prp_Unavailable;
        /// <summary>
        /// Built in FromWsStockCard from the raw bytes also kept in imageData; its null or non-null
        /// state drives the grid layout properties.
        /// </summary>
        private Xamarin.Forms.ImageSource prp_Image;
        /// <summary>
        /// Cache for ColorText; the default value means the contrast color has not been computed
        /// yet.
        /// </summary>
        private System.Drawing.Color prp_ColorText;
        private byte prp_PrinterOrder;
        private byte prp_PrinterOrderCopy;
        private string prp_eMenuAmountText;
        private string[] prp_eMenuSideDishCodes;
        private string[] prp_eMenuSpecifications;
        private bool prp_eMenuSpecificationIsRequired;
        #endregion // Internal variables

        #region Constructor
        /// <summary>
        /// Only stores the engine, and a null engine is accepted. With a null engine,
        /// Show_PriceWithVAT falls into its catch and returns an empty string.
        /// </summary>
        public cls_StockCard(AppEngine u_AppEngine)
        {
            try
            {
                // AppEngine
                prp_AppEngine = u_AppEngine;
            }
            catch (Exception ex)
            {
                // Error
                AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 1, string.Format("{0} - Constructor error: {1}.", CONST_ClassName, ex.Message), true, null);
            }
        }

        #endregion  // Constructor

        #region Public properties
        /// <summary>
        /// Has no setter; the reference comes from the constructor.
        /// </summary>
        public AppEngine AppEngine
        {
            get { return prp_AppEngine; }
        }

        /// <summary>
        /// [LocalIDClient]
        /// </summary>
        public long IDNum
        {
            get { return prp_IDNum; }
            set
            {
                // Notifies only on an actual change, so loading the same ID again from
                // FromWsStockCard raises nothing. The other hand-written setters follow the same
                // compare-then-notify pattern.
                if (prp_IDNum != value)
                {
                    prp_IDNum = value;
                    OnPropertyChanged(nameof(IDNum));
                }
            }
        }

        /// <summary>
        /// rec.Stock.IDNum
        /// </summary>
        public long IDNum_Stock
        {
            get { return prp_IDNum_Stock; }
            set
            {
                if (prp_IDNum_Stock != value)
                {
                    prp_IDNum_Stock = value;
                    OnPropertyChanged(nameof(IDNum_Stock));
                }
            }
        }

        /// <summary>
        /// Cash register code for point of sale system
        /// </summary>
        public string CashRegisterCode
        {
            get { return prp_CashRegisterCode; }
            set
            {
                // Ordinal comparison, so changing only letter case ("abc" to "ABC") still
                // notifies. Going from null to an empty string also notifies, because the two are
                // not equal.
                if (!string.Equals(prp_CashRegisterCode, value, StringComparison.Ordinal))
                {
                    prp_CashRegisterCode = value;
                    OnPropertyChanged(nameof(CashRegisterCode));
                }
            }
        }
        
        /// <summary>
        /// Linked item
        /// </summary>
        public string NumberLinkedItem
        {
            get { return prp_NumberLinkedItem; }
            set
            {
                if (!string.Equals(prp_NumberLinkedItem, value, StringComparison.Ordinal))
                {
                    prp_NumberLinkedItem = value;
                    OnPropertyChanged(nameof(NumberLinkedItem));
                }
            }
        }

        /// <summary>
        /// Text displayed next to the item name
        /// </summary>
        public string TextAdditional
        {
            get { return prp_TextAdditional; }
            set
            {
                if (!string.Equals(prp_TextAdditional, value, StringComparison.Ordinal))
                {
                    prp_TextAdditional = value;
                    // GridRowSpan_Name is computed from this text, so it is raised too. For
                    // example, setting "" to "Spicy" changes that span from 2 to 1.
                    OnPropertyChanged(nameof(GridRowSpan_Name));
                    OnPropertyChanged(nameof(TextAdditional));
                }
            }
        }

        /// <summary>
        /// Z-8, EAN
        /// </summary>
        public string Barcode
        {
            get { return prp_Barcode; }
            set
            {
                if (!string.Equals(prp_Barcode, value, StringComparison.Ordinal))
                {
                    prp_Barcode = value;
                    OnPropertyChanged(nameof(Barcode));
                }
            }
        }

        /// <summary>
        /// Measurement unit
        /// </summary>
        public string Unit
        {
            get { return prp_Unit; }
            set
            {
                if (!string.Equals(prp_Unit, value, StringComparison.Ordinal))
                {
                    prp_Unit = value;
                    OnPropertyChanged(nameof(Unit));
                }
            }
        }

        /// <summary>
        /// Warehouse stock
        /// </summary>
        public decimal Amount
        {
            get { return prp_Amount; }
            set
            {
                // decimal.Equals compares numeric value, so replacing 1.0m with 1.00m counts as no
                // change and raises nothing, even though the scale differs.
                if (decimal.Equals(prp_Amount, value) == false)
                {
                    prp_Amount = value;
                    OnPropertyChanged(nameof(Amount));
                }
            }
        }

        /// <summary>
        /// Warehouse location
        /// </summary>
        public string Location
        {
            get { return prp_Location; }
            set
            {
                if (!string.Equals(prp_Location, value, StringComparison.Ordinal))
                {
                    prp_Location = value;
                    OnPropertyChanged(nameof(Location));
                }
            }
        }

        /// <summary>
        /// Menu category
        /// </summary>
        public string MenuCategory
        {
            get { return prp_MenuCategory; }
            set
            {
                if (!string.Equals(prp_MenuCategory, value, StringComparison.Ordinal))
                {
                    prp_MenuCategory = value;
                    OnPropertyChanged(nameof(MenuCategory));
                }
            }
        }

        /// <summary>
        /// Unavailable
        /// </summary>
        public bool Unavailable
        {
            get { return prp_Unavailable; }
            set
            {
                if (prp_Unavailable != value)
                {
                    prp_Unavailable = value;
                    // ColorPrice is computed from Unavailable, so bound price colors must be told
                    // to re-read it.
                    OnPropertyChanged(nameof(ColorPrice));
                    OnPropertyChanged(nameof(Unavailable));
                }
            }
        }

        /// <summary>
        /// Item image
        /// </summary>
        public Xamarin.Forms.ImageSource Image
        {
            get { return prp_Image; }
            set
            {
                if(Equals(prp_Image, value) == false)
                {
                    prp_Image = value;
                    // Both grid values depend on whether an image exists, so each is raised along
                    // with Image.
                    OnPropertyChanged(nameof(GridColumn_Placement));
                    OnPropertyChanged(nameof(GridColumnSpan_Name));
                    OnPropertyChanged(nameof(Image));
                }
            }
        }

        /// <summary>
        /// Item image
        /// </summary>
        [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
        public byte[] imageData;
        /// <summary>
        /// cls_StockCardCategory.Color
        /// </summary>
        [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
        public System.Drawing.Color categoryColor;
        /// <summary>
        /// cls_StockCard.ColorText
        /// </summary>
        public System.Drawing.Color ColorText
        {
            get
            {
                // Computed on first read only. The first read caches the result in the field, and
                // later reads return the cached value.
                if (this.prp_ColorText == default(System.Drawing.Color))
                {
                    if (ItemColor != default(System.Drawing.Color))
                    {
                        // The contrast helper picks black or white against the item color. When no
                        // item color is set, white text is used instead.
                        this.prp_ColorText = Solletia.Basic.Drawing.Colors.GetContrastColorBlackWhite(ItemColor, false);
                    }
                    else
                        this.prp_ColorText = System.Drawing.Color.White;
                }

                return this.prp_ColorText;
            }
        }
        /// <summary>
        /// POS menu item color
        /// </summary>
        [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
        public System.Drawing.Color itemColor;

        public int GridColumn_Placement
        {
            get
            {
                // With an image, this returns column 1 (the image takes column 0); without one, it
                // returns column 0.
                if(Image != null)
                    return 1;

                return 0;
            }
        }
        public int GridColumnSpan_Name
        {
            get
            {
                // Pairs with GridColumn_Placement: start 1 with span 2, or start 0 with span 3.
                // Both layouts end at column 2.
                if (Image != null)
                    return 2;

                return 3;
            }
        }
        public int GridRowSpan_Name
        {
            get
            {
                // Without additional text, the name fills both rows (span 2). With text, the name
                // takes one row and leaves the other for TextAdditional.
                if(string.IsNullOrEmpty(TextAdditional))
                    return 2;

                return 1;
            }
        }

        /// <summary>
        /// Price color. If item unavailable, color is gray.
        /// </summary>
        public System.Drawing.Color ColorPrice
        {
            get
            {
                // Unavailable items show a gray price; all others show orange.
                if (Unavailable)
                    return System.Drawing.Color.DarkGray;

                return System.Drawing.Color.DarkOrange;
            }
        }

        /// <summary>
        /// Printer order
        /// </summary>
        public byte PrinterOrder
        {
            get { return prp_PrinterOrder; }
            set
            {
                if (prp_PrinterOrder != value)
                {
                    prp_PrinterOrder = value;
                    OnPropertyChanged(nameof(PrinterOrder));
                }
            }
        }

        /// <summary>
        /// Printer order for copy
        /// </summary>
        public byte PrinterOrderCopy
        {
            get { return prp_PrinterOrderCopy; }
            set
            {
                if (prp_PrinterOrderCopy != value)
                {
                    prp_PrinterOrderCopy = value;
                    OnPropertyChanged(nameof(PrinterOrderCopy));
                }
            }
        }

        /// <summary>
        /// Amount description
        /// </summary>
        public string eMenuAmountText
        {
            get { return prp_eMenuAmountText; }
            set
            {
                if (!string.Equals(prp_eMenuAmountText, value, StringComparison.Ordinal))
                {
                    prp_eMenuAmountText = value;
                    OnPropertyChanged(nameof(eMenuAmountText));
                }
            }
        }

        /// <summary>
        /// Include side dish from menu
        /// </summary>
        public string[] eMenuSideDishCodes
        {
            get { return prp_eMenuSideDishCodes; }
            set
            {
                // object.Equals on arrays compares references. A new array with the same codes
                // still counts as a change and notifies.
                if (Equals(prp_eMenuSideDishCodes, value) == false)
                {
                    prp_eMenuSideDishCodes = value;
                    OnPropertyChanged(nameof(eMenuSideDishCodes));
                }
            }
        }

        /// <summary>
        /// Include specification from specification menu
        /// </summary>
        public string[] eMenuSpecifications
        {
            get { return prp_eMenuSpecifications; }
            set
            {
                if (Equals(prp_eMenuSpecifications, value) == false)
                {
                    prp_eMenuSpecifications = value;
                    OnPropertyChanged(nameof(eMenuSpecifications));
                }
            }
        }

        /// <summary>
        /// Specification menu is required. Customer must choose specification first. Or direct also menu is not required.
        /// </summary>
        public bool eMenuSpecificationIsRequired
        {
            get { return prp_eMenuSpecificationIsRequired; }
            set
            {
                if (prp_eMenuSpecificationIsRequired != value)
                {
                    prp_eMenuSpecificationIsRequired = value;
                    OnPropertyChanged(nameof(eMenuSpecificationIsRequired));
                }
            }
        }

        /// <summary>
        /// Amount with active bill not send
        /// </summary>
        [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
        public string show_ActiveBillAmountNotSend;

        /// <summary>
        /// Show PriceWithVAT.
        /// Calculate PrinceWithVAT by currently active price level.
        /// </summary>
        public string Show_PriceWithVAT
        {
            get
            {
                try
                {
                    // Picks the price for the configured level and formats it with two decimals in
                    // the current culture. For example, level 2 with PriceWithVAT2 = 3.5 gives
                    // "3.50" (or "3,50" under a comma-decimal culture).
                    var l_PriceWithVAT = GetPriceWithVAT(AppEngine.AppConfigurationGARVETRA.AppConfigurationBase.Common.PriceLevel);
                    return string.Format("{0}", l_PriceWithVAT.ToString("0.00"));
                }
                catch (System.Exception)
                {
                    // Any failure while reading configuration or the price shows as blank instead
                    // of breaking the binding.
                    return string.Empty;
                }
            }
        }
        #endregion // Public properties

        #region Property changed
        /// <summary>
        /// Hides the base event. Listeners attached through this class's own type subscribe here,
        /// while listeners attached through the base type or interface use the base event.
        /// OnPropertyChanged below raises both.
        /// </summary>
        public new event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raise PropertyChanged for the given property name.
        /// </summary>
        /// <param name="name"></param>
        public new void OnPropertyChanged(string name)
        {
            try
            {
                // Raises the base notification first, then this class's own event. Errors thrown
                // by either are caught and tracked, so no handler failure reaches a setter.
                base.OnPropertyChanged(name);
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
            catch (Exception ex)
            {
                // Chyba
                AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 3, string.Format("{0} - OnPropertyChanged error: {1}.", CONST_ClassName, ex.Message), true, null);
            }
        }

        /// <summary>
        /// The generated setter already notifies through the base class. This hook repeats the name
        /// so that subscribers to the hiding event also receive it. The other OnXChanged hooks
        /// below work the same way.
        /// </summary>
        partial void OnNumberChanged(string value)
        {
            OnPropertyChanged(nameof(Number));
        }

        partial void OnNameChanged(string value)
        {
            OnPropertyChanged(nameof(Name));
        }

        partial void OnVATRateChanged(byte value)
        {
            OnPropertyChanged(nameof(VATRate));
        }

        partial void OnPriceWithVAT1Changed(decimal value)
        {
            // The shown price may come from any of the four levels, so every price hook also
            // refreshes Show_PriceWithVAT.
            OnPropertyChanged(nameof(Show_PriceWithVAT));
            OnPropertyChanged(nameof(PriceWithVAT1));
        }

        partial void OnPriceWithVAT2Changed(decimal value)
        {
            OnPropertyChanged(nameof(Show_PriceWithVAT));
            OnPropertyChanged(nameof(PriceWithVAT2));
        }

        partial void OnPriceWithVAT3Changed(decimal value)
        {
            OnPropertyChanged(nameof(Show_PriceWithVAT));
            OnPropertyChanged(nameof(PriceWithVAT3));
        }

        partial void OnPriceWithVAT4Changed(decimal value)
        {
            OnPropertyChanged(nameof(Show_PriceWithVAT));
            OnPropertyChanged(nameof(PriceWithVAT4));
        }

        partial void OnImageDataChanged(byte[] value)
        {
            OnPropertyChanged(nameof(ImageData));
        }

        partial void OnCategoryColorChanged(System.Drawing.Color value)
        {
            OnPropertyChanged(nameof(CategoryColor));
        }

        partial void OnItemColorChanged(System.Drawing.Color value)
        {
            // ColorText is computed from ItemColor, so it is raised too. The getter only
            // recomputes while its cache still holds the default color.
            OnPropertyChanged(nameof(ColorText));
            OnPropertyChanged(nameof(ItemColor));
        }

        partial void OnShow_ActiveBillAmountNotSendChanged(string value)
        {
            OnPropertyChanged(nameof(Show_ActiveBillAmountNotSend));
        }
        #endregion // Property changed

        #region Public methods and functions
        /// <summary>
        /// Get price with VAT by price level
        /// </summary>
        /// <param name="u_PriceLevel"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public decimal GetPriceWithVAT(int u_PriceLevel)
        {
            try
            {
                // Maps price levels 1 to 4 to the matching price field.
                switch (u_PriceLevel)
                {
                    case 1:
                        return PriceWithVAT1;
                    case 2:
                        return PriceWithVAT2;
                    case 3:
                        return PriceWithVAT3;
                    case 4:
                        return PriceWithVAT4;
                    // Any other level falls back to level 1. For example, 0, -1 or 7 all return
                    // PriceWithVAT1.
                    default:
                        return PriceWithVAT1;
                }
                
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Aktualizuj hodnoty v StockCard
        /// </summary>
        /// <param name="u_StockCard"></param>
        /// <returns></returns>
        internal Solletia.Basic.Exceptions.ZalvonoException RefreshValues(cls_StockCard u_StockCard)
        {
            // Starts from the toolkit's default result. Result is set to true only after every
            // copy succeeds.
            Solletia.Basic.Exceptions.ZalvonoException l_xAns = Solletia.Basic.Exceptions.ZalvonoException.GetDefault();
            try
            {
                // Copies only the name, the four prices, the number and the image bytes; IDs,
                // colors, flags and the other fields keep their current values. Each assignment
                // goes through the generated setter, so only values that differ raise
                // notifications.
                this.Name = u_StockCard.Name;
                this.PriceWithVAT1 = u_StockCard.PriceWithVAT1;
                this.PriceWithVAT2 = u_StockCard.PriceWithVAT2;
                this.PriceWithVAT3 = u_StockCard.PriceWithVAT3;
                this.PriceWithVAT4 = u_StockCard.PriceWithVAT4;
                this.Number = u_StockCard.Number;
                // Only the raw bytes are copied; the Image source is not rebuilt here, unlike in
                // FromWsStockCard.
                this.ImageData = u_StockCard.ImageData;

                l_xAns.Result = true;
            }
            catch (System.Exception ex)
            {
                // Chyba
                AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, 1, string.Format("{0} - RefreshProperties: {1}.", CONST_ClassName, ex.Message));
                // A null source or a failing setter ends up here. Assignments made before the
                // failure stay applied, and the caller gets an error result that carries the
                // exception message.
                l_xAns = Solletia.Basic.Exceptions.ZalvonoException.Get("Chyba pri aktualizácii hodnôt skladovej karty. '" + ex.Message + "'", 0, default(Solletia.Basic.Exceptions.ZalvonoException.enm_ExceptionTypes), null);
            }

            return l_xAns;
        }

        /// <summary>
        /// Refresh UI for bind.
        /// </summary>
        public void RefreshUI()
        {
            // Runs the notification on a thread-pool thread and returns without waiting.
            // Subscribers therefore receive it off the caller's thread, and any handler failure is
            // tracked rather than propagated.
            Task.Run(() =>
            {
                try
                {
                    OnPropertyChanged(nameof(Show_ActiveBillAmountNotSend));
                }
                catch (Exception ex)
                {
                    // Chyba
                    AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 1, string.Format("{0} - RefreshUI error: {1}.", CONST_ClassName, ex.Message), true, null);
                }
            });
            
        }

        /// <summary>
        /// Convert from WS StockCard
        /// </summary>
        /// <param name="u_Ws_StockCard"></param>
        internal void FromWsStockCard(OBERONCashRegisterService.StockCard u_Ws_StockCard)
        {
            try
            {
                // Copies every service field through the property setters, so the UI receives a
                // notification only for values that differ. A null argument fails on this first
                // line and is tracked by the outer catch, leaving the card unchanged.
                this.IDNum = u_Ws_StockCard.IDNum;
                this.IDNum_Stock = u_Ws_StockCard.IDNum_Stock;
                this.Number = u_Ws_StockCard.Number;
                this.CashRegisterCode = u_Ws_StockCard.CashRegisterCode;
                this.NumberLinkedItem = u_Ws_StockCard.NumberLinkedItem;
                this.TextAdditional = u_Ws_StockCard.TextAdditional;
                this.VATRate = u_Ws_StockCard.VATRate;
                this.Barcode = u_Ws_StockCard.Barcode;
                this.Name = u_Ws_StockCard.Name;
                this.Unit = u_Ws_StockCard.Unit;
                this.PriceWithVAT1 = u_Ws_StockCard.PriceWithVAT1;
                this.PriceWithVAT2 = u_Ws_StockCard.PriceWithVAT2;
                this.PriceWithVAT3 = u_Ws_StockCard.PriceWithVAT3;
                this.PriceWithVAT4 = u_Ws_StockCard.PriceWithVAT4;
                this.Amount = u_Ws_StockCard.Amount;
                this.Location = u_Ws_StockCard.Location;
                this.MenuCategory = u_Ws_StockCard.MenuCategory;
                this.Unavailable = u_Ws_StockCard.Unavailable;
                // The service sends the color as text; white is used when it cannot be parsed.
                // That value then drives ColorText.
                this.ItemColor = Solletia.Basic.Drawing.Drawing.ColorFromString(u_Ws_StockCard.ItemColor, System.Drawing.Color.White);
                this.PrinterOrder = u_Ws_StockCard.PrinterOrder;
                this.PrinterOrderCopy = u_Ws_StockCard.PrinterOrderCopy;
                this.eMenuAmountText = u_Ws_StockCard.eMenuAmountText;
                this.eMenuSideDishCodes = u_Ws_StockCard.eMenuSideDishCodes;
                this.eMenuSpecifications = u_Ws_StockCard.eMenuSpecifications;
                this.eMenuSpecificationIsRequired = u_Ws_StockCard.eMenuSpecificationIsRequired;
                try
                {
                    // The bytes are stored even when null, but Image is replaced only when bytes
                    // exist. Otherwise the previous Image stays. The stream factory opens a new
                    // MemoryStream over the same array each time the image source reads it. Any
                    // failure in this image step is swallowed, so all fields assigned above stay
                    // in place.
                    this.ImageData = u_Ws_StockCard.ImageSmall;
                    if (u_Ws_StockCard.ImageSmall != null)
                    this.Image = Xamarin.Forms.ImageSource.FromStream(() => { return new System.IO.MemoryStream(u_Ws_StockCard.ImageSmall); });
                }
                catch(Exception)
                {

                }
            }
            catch (System.Exception ex)
            {
                // Chyba
                AppEngine.TrackError(ex, System.Diagnostics.TraceEventType.Error, 1, string.Format("{0} - ConvertData error: {1}.", CONST_ClassName, ex.Message), true, null);
            }
        }
        #endregion // Public methods and functions
    }
}
