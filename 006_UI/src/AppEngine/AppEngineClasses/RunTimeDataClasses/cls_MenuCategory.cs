/*
 * Represents one menu category. From fills its name, image, item priority and background colour
 * from a service record. Its Items list of stock cards is either loaded whole by GetStockCards or
 * merged in place by RefreshStockCards, both working from RunTimeData.StockCardsFeatures. Setters
 * raise PropertyChanged only when the value changes, and a background change also notifies
 * ItemTextColor, which is derived from it. Name is the key that links the category to its stock
 * cards, both in GetStockCardList and in the MenuCategory comparison of the merge.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Solletia.Basic;
using Solletia.Basic.Exceptions;

namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    public class cls_MenuCategory : System.ComponentModel.INotifyPropertyChanged
    {
        #region Constants.
        private const string CONST_ClassName = "cls_MenuCategory";
        #endregion


        #region Properties.
        private AppEngine prp_AppEngine;
        public AppEngine AppEngine { get { return prp_AppEngine; } }
        #endregion


        #region Constructor.
        public cls_MenuCategory(AppEngine u_AppEngine)
        {
            this.prp_AppEngine = u_AppEngine;
        }
        #endregion

        #region Name.
        private String prp_Name;
        public String Name
        {
            get
            {
                return this.prp_Name;
            }
            set
            {
                // Name is matched against each stock card's MenuCategory, so renaming changes
                // which cards RefreshStockCards merges into Items.
                if (string.Equals(this.prp_Name, value, StringComparison.Ordinal))
                    return;
                this.prp_Name = value;
                this.OnPropertyChanged("Name");
            }
        }
        #endregion


        #region Image.
        private Xamarin.Forms.ImageSource prp_Image;
        public Xamarin.Forms.ImageSource Image
        {
            get
            {
                return this.prp_Image;
            }
            set
            {
                // object.Equals handles null on either side, so clearing an already empty image
                // raises nothing.
                if (object.Equals(this.prp_Image, value))
                    return;
                this.prp_Image = value;
                this.OnPropertyChanged("Image");
            }
        }
        #endregion

        #region ItemBackgroundColor.
        private System.Drawing.Color prp_ItemBackgroundColor;
        public System.Drawing.Color ItemBackgroundColor
        {
            get
            {
                return this.prp_ItemBackgroundColor;
            }
            set
            {
                // Also notifies ItemTextColor, because its getter derives from this colour when no
                // text colour has been cached yet.
                if (this.prp_ItemBackgroundColor == value)
                    return;
                this.prp_ItemBackgroundColor = value;
                this.OnPropertyChanged("ItemTextColor");
                this.OnPropertyChanged("ItemBackgroundColor");
            }
        }
        #endregion




        #region ItemTextColor.
        private System.Drawing.Color prp_ItemTextColor;
        public System.Drawing.Color ItemTextColor
        {
            get
            {
                // Computed on the first read while the cached value is Color.Empty, then reused
                // afterwards. A set background gives black or white from
                // GetContrastColorBlackWhite; with no background, DarkMode gives white and light
                // mode gives black.
                if (this.prp_ItemTextColor == System.Drawing.Color.Empty)
                {
                    if (this.ItemBackgroundColor != System.Drawing.Color.Empty)
                    {
                        this.prp_ItemTextColor = Solletia.Basic.Drawing.Colors.GetContrastColorBlackWhite(this.ItemBackgroundColor);
                    }
                    else if (this.AppEngine.AppConfigurationGARVETRA.UserSettings.DarkMode)
                    {
                        this.prp_ItemTextColor = System.Drawing.Color.White;
                    }
                    else
                    {
                        this.prp_ItemTextColor = System.Drawing.Color.Black;
                    }
                }
                return this.prp_ItemTextColor; 
            }
        }
        #endregion


        #region Items.
        private ObservableCollection<cls_StockCard> prp_Items;
        public ObservableCollection<cls_StockCard> Items
        { 
            get
            {
                return prp_Items;
            }
            set
            {
                // Compares with object.Equals, so assigning the same collection instance raises no
                // notification.
                if (object.Equals(this.Items, value))
                    return;
                this.prp_Items = value;
                this.OnPropertyChanged("Items");
            }
        }

        public ObservableCollection<cls_StockCard> GetStockCards()
        {
            ObservableCollection<cls_StockCard> tmp_Items;

            try
            {
                tmp_Items = null;
                // An empty Name returns a new empty list without querying the stock cards.
                if (Name == string.Empty)
                {
                    return new ObservableCollection<cls_StockCard>();
                }
                // Wait() blocks the calling thread until GetStockCardList finishes. An exception
                // inside surfaces as an AggregateException, which the catch passes to TrackError
                // before returning an empty collection.
                Task.Run(() => tmp_Items = this.AppEngine.RunTimeData.StockCardsFeatures.GetStockCardList(this.Name)).Wait();
                return tmp_Items;
            }
            catch (Exception tmp_Ex)
            {
                this.AppEngine.TrackError(tmp_Ex, System.Diagnostics.TraceEventType.Error, 1, String.Format("{0} - Items: {1}.", CONST_ClassName, tmp_Ex.Message));
                return new ObservableCollection<cls_StockCard>();
            }
        }
        #endregion


        #region ItemsPriority.
        /// <summary>
        /// FromStockCard in cls_BillOpenItem copies this value into each new bill line's
        /// PriorityCategory.
        /// </summary>
        private int prp_ItemsPriority;
        public int ItemsPriority
        {
            get
            {
                return this.prp_ItemsPriority;
            }
            set
            {
                if (this.prp_ItemsPriority == value)
                    return;
                this.prp_ItemsPriority = value;
                this.OnPropertyChanged("ItemsPriority");
            }
        }
        #endregion


        #region IsVisibleCategoriesName.
         public bool IsVisibleCategoriesName
         {
             get
             {
                 // Read straight from user settings on every access; this class raises no
                 // notification when the setting changes.
                 return this.AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_ShowCategoriesName;
             }
         }
         #endregion


        #region RefreshStockCards.
        /// <summary>
        /// The first call loads the whole list. Later calls merge into the existing collection
        /// instead of replacing it, so the same instance stays bound.
        /// </summary>
        public ZalvonoException RefreshStockCards()
        {
            ZalvonoException tmp_Return = ZalvonoException.GetDefault();
            try
            {
                if (this.Items == null)
                {
                    this.Items = this.GetStockCards();
                }
                else
                {
                    // Cards are matched by IDNum: an existing entry is updated in place with
                    // RefreshValues, and a new one is appended at the end. Cards already in Items
                    // are never removed here. A null StockCards list counts as empty.
                    foreach (var tmp_StockCard in this.AppEngine.RunTimeData.StockCardsFeatures.StockCards ?? Enumerable.Empty<cls_StockCard>())
                    {
                        if (tmp_StockCard.MenuCategory == this.Name)
                        {
                            // FirstOrDefault yields null when no card matches, and IndexOf(null)
                            // then gives -1, which sends the card to the Add branch.
                            int i_Index = this.Items.IndexOf(this.Items.Where(StockCard => StockCard.IDNum == tmp_StockCard.IDNum).FirstOrDefault());
                            if (i_Index >= 0)
                            {
                                this.Items[i_Index].RefreshValues(tmp_StockCard);
                            }
                            else
                            {
                                this.Items.Add(tmp_StockCard);
                            }
                        }
                    }

                }
                // Success is reported through Result on the default exception object, while
                // failures return a new one carrying the error message.
                tmp_Return.Result = true;
                return tmp_Return;
            }
            catch (Exception tmp_Ex)
            {
                this.AppEngine.TrackError(tmp_Ex, System.Diagnostics.TraceEventType.Error, 1, String.Format("{0} - RefreshStockCards: {1}.", CONST_ClassName, tmp_Ex.Message));
                return ZalvonoException.Get(String.Format("Chyba pri aktualizácii skladových kariet. '{0}'", tmp_Ex.Message), 0, ZalvonoException.enm_ExceptionTypes.ERR_Default, null);
            }
        }
        #endregion


        #region From.
        /// <summary>
        /// Each optional piece has its own empty catch, so a bad image or colour is dropped while
        /// Name and ItemsPriority are still set.
        /// </summary>
        public void From(AppEngine u_AppEngine, OBERONCashRegisterService.MenuCategory u_ws_MenuCategory)
        { 
            try
            {
                try
                {
                    if (u_ws_MenuCategory.Image != null)
                    {
                        // The factory runs each time the image source opens a stream, creating a
                        // fresh MemoryStream over the same byte array.
                        Image = Xamarin.Forms.ImageSource.FromStream(() => { return new MemoryStream(u_ws_MenuCategory.Image); });
                    }
                }
                catch (Exception)
                {
                }
                
                Name = u_ws_MenuCategory.Name;

                this.ItemsPriority = u_ws_MenuCategory.ItemsPriority;

                try
                {
                    // Color.Empty is passed as the fallback value; an Empty background makes
                    // ItemTextColor use the DarkMode-based default.
                    this.ItemBackgroundColor = Solletia.Basic.Drawing.Drawing.ColorFromString(u_ws_MenuCategory.ItemColor, System.Drawing.Color.Empty);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception tmp_Ex)
            {
                // Errors are tracked through the engine passed as an argument, not the one given
                // to the constructor.
                u_AppEngine.TrackError(tmp_Ex, System.Diagnostics.TraceEventType.Error, 1, String.Format("{0} - ConvertData error: {1}.", CONST_ClassName, tmp_Ex.Message));
            }
        }
        #endregion

        #region PropertyChanged notification.
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        
        /// OnPropertyChanged.
        public void OnPropertyChanged(string name)
        {
            try
            {
                  // Copying the event to a local keeps the null check and the call on the same
                  // delegate, even if handlers unsubscribe in between. Exceptions thrown by
                  // handlers are swallowed.
                  System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
                  if (handler != null)
                     handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
 
            }
            catch (Exception)
            {
            }

         }
         #endregion
    }
}
