/*
 * Holds the menu categories read from the cash-register service, the selected category, and
 * searches over the stock cards that each category contains. LoadData checks communication and
 * fetches categories synchronously. It then replaces the Items reference with a newly built list,
 * selects the first category and raises a LoadMenuCategories data-change event on RunTimeData. The
 * search and update methods walk Items and each category's card list in list order.
 * StockCard_Selected_SideDishList resolves the side-dish codes of the stock card selected in
 * StockCardsFeatures through the same search. PropertyChanged notifies bindings only of changes
 * made through the Items and SelectedCategory setters; LoadData writes the fields directly.
 */
using Solletia.Basic.Exceptions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    public class MenuCategoriesFeatures : IDisposable, INotifyPropertyChanged
    {
        private const string CONST_ClassName = "MenuCategoriesFeatures";
        #region "Properties"
        AppEngine prp_AppEngine;
        public AppEngine AppEngine
        {
            get { return prp_AppEngine; }
        }
        private ObservableCollection<cls_MenuCategory> prp_Items;
        public ObservableCollection<cls_MenuCategory> Items
        {
            get { return prp_Items; }
            // Assigning a new list also raises a change for StockCard_Selected_SideDishList, so
            // bindings on that computed list re-read it.
            set
            {
                // object.Equals on two collections compares references, so assigning the same
                // instance raises nothing.
                if (object.Equals(Items, value)) return;
                prp_Items = value;
                OnPropertyChanged(nameof(Items));
                OnPropertyChanged(nameof(StockCard_Selected_SideDishList));
            }
        }
        /// <summary>
        /// Starts as an empty category created in the constructor, so bindings have an object
        /// before any load.
        /// </summary>
        private cls_MenuCategory prp_SelectedCategory;

        public cls_MenuCategory SelectedCategory
        {
            get { return prp_SelectedCategory; }
            set
            {
                if (object.Equals(prp_SelectedCategory, value)) return;
                prp_SelectedCategory = value;
                OnPropertyChanged(nameof(SelectedCategory));
            }
        }

        /// <summary>
        /// Zoznam príloh v aktuálnej skladovej karte.
        /// </summary>
        public ObservableCollection<cls_StockCard> StockCard_Selected_SideDishList
        {
            // Recomputed on each read and never returns null. It returns a new empty collection
            // when no stock card is selected or the card lists no side-dish codes; otherwise it
            // returns the cards found for those codes, in code order, with unmatched codes
            // dropped.
            get
            {
                if (this.AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected == null || this.AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSideDishCodes == null || this.AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSideDishCodes.Length == 0)
                {
                    return new ObservableCollection<cls_StockCard>(); //Ak v Skladovej karte nie je priradené nič
                }

                ObservableCollection<cls_StockCard> tmp_sideDishList = GetStockCardList(this.AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSideDishCodes);
                if (tmp_sideDishList == null)
                {
                    return new ObservableCollection<cls_StockCard>(); //Ak sme nič nenašli
                }
                else
                {
                    return tmp_sideDishList;
                }
            }
        }
        #endregion "Properties"

        #region "Constructors & Destructors"
        public MenuCategoriesFeatures(AppEngine u_AppEngine)
        {
            try
            {
                prp_AppEngine = u_AppEngine;
                prp_Items = new ObservableCollection<cls_MenuCategory>();
                // The placeholder selection is built with the engine, in the same way as
                // categories created during loading.
                prp_SelectedCategory = new cls_MenuCategory(prp_AppEngine);
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, TraceEventType.Error, 1, string.Format("{0} - Constructor error: {1}.", CONST_ClassName, ex.Message));
            }
        }
        #endregion "Constructors & Destructors"

        #region "Events"
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The handler is copied to a local before the null check, so an unsubscribe between check
        /// and call cannot leave a null delegate. Exceptions from handlers are swallowed.
        /// </summary>
        public void OnPropertyChanged(string name)
        {
            try
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(name));
                }
            }
            catch (Exception)
            {
                //Loggovanie neriešim aby to nebežalo do rekurzie.
            }
        }
        #endregion "Events"

        #region "Constructors & Destructors"
        bool disposedValue;

        /// <summary>
        /// Clears and drops the category list once. SelectedCategory stays in place, and no change
        /// notification is raised.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (prp_Items != null)
                    {
                        prp_Items.Clear();
                        prp_Items = null;
                    }
                }
                catch (Exception)
                {
                }
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            // Do not change this code. Put clean-up code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        #endregion "Constructors & Destructors"

        #region "Public functions"
        /// <summary>
        /// Načítanie Menu kategórií.
        /// </summary>
        /// <param name="u_CheckIsBusy">True kontroluje AppEngine.isbusy a pokiaľ je true tak načítanie neprebehne.</param>
        /// <param name="u_GetSmallImages">True - načíta sa malý ikonku(väčšinou PNG) pre položku v menu AppMenuList. False - nenačíta sa</param>
        /// <returns></returns>
        public ZalvonoException LoadData(bool u_CheckIsBusy, bool u_GetSmallImages)
        {
            ZalvonoException tmp_Res = null;
            tmp_Res = ZalvonoException.GetDefault();


            try
            {
                this.AppEngine.OnAplicationLoading(new AppEngine.cls_AplicationLoadingEventArgs(AppEngine.cls_AplicationLoadingEventArgs.enm_AplicationLoading.LoadCategoriesMenu));
            }
            catch (Exception)
            {
                //nevadi loggovanie nech to trochu ide i dalej
            }

            try
            {
                // Waits synchronously for the communication check; this method blocks its caller
                // for both the check and the service call, and a failed check is returned
                // unchanged.
                Task<ZalvonoException> tmp_Task = this.AppEngine.CheckCommunication(u_CheckIsBusy);
                tmp_Task.Wait();

                if (!tmp_Task.Result.Result)
                {
                    return tmp_Task.Result;
                }

                OBERONCashRegisterService.MenuCategory[] tmp_Ws_Categories = null;

                // u_GetSmallImages is passed through to the service, and the categories come back
                // through the ref array.
                tmp_Res = this.AppEngine.WebServiceClient.GetMenuCategories(u_GetSmallImages, ref tmp_Ws_Categories);

                if (!tmp_Res.Result)
                {
                    // Error number 2 triggers a second communication check with the extra true
                    // flag. That task is not waited for, so the failure is returned at once and
                    // Items is left untouched.
                    if (tmp_Res.ErrNumber == 2)
                    {
                        //Nastavenie nedostupnosti webservice
                        this.AppEngine.CheckCommunication(u_CheckIsBusy, true);
                    }

                    return tmp_Res;
                }

                // Each record becomes a category bound to the engine. A null array throws here and
                // ends with error number 0 while the old list is still in place.
                ObservableCollection<cls_MenuCategory> tmp_Result = new ObservableCollection<cls_MenuCategory>();
                foreach (OBERONCashRegisterService.MenuCategory tmp_Item in tmp_Ws_Categories)
                {
                    cls_MenuCategory tmp_Item_Category = new cls_MenuCategory(prp_AppEngine);
                    tmp_Item_Category.From(this.AppEngine, tmp_Item);
                    tmp_Result.Add(tmp_Item_Category);
                }

                // The field is swapped for the new list rather than refilled. The old collection
                // is cleared first, so bindings still attached to it see it emptied. Because the
                // Items setter is bypassed, no PropertyChanged is raised for Items.
                lock (prp_Items)
                {
                    prp_Items.Clear();
                    prp_Items = tmp_Result;
                }

                // The first category becomes the selection through the field, so no
                // SelectedCategory notification is raised. An empty result keeps the earlier
                // selection even though it is no longer in Items.
                if (prp_Items?.Count > 0)
                {
                    prp_SelectedCategory = prp_Items[0];
                }

                // The data-change event fires only after Items and the selection are set, so its
                // handlers see the new state; a handler failure does not stop the load from
                // reporting success.
                try
                {
                    //Akcia po načítaní a spracovaní dat
                    this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.LoadMenuCategories));
                }
                catch (Exception)
                {
                    //nevadi loggovanie nech to trochu ide i dalej
                }

                tmp_Res.Result = true;
                return tmp_Res;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, TraceEventType.Error, 2, string.Format("MenuCategoriesFeatures - LoadData error: {0}.", ex.Message));
                tmp_Res = ZalvonoException.Get(ex.Message, 0);
            }
            return tmp_Res;
        }

        /// <summary>
        /// Sets the selection through the property, so bindings are notified, then raises the
        /// SelectMenuCategories user action for navigation. With a null category, the null is
        /// stored first, then reading Name throws; the exception is swallowed and navigation is
        /// skipped.
        /// </summary>
        public void SetCategory(cls_MenuCategory u_Category)
        {
            try
            {
                this.SelectedCategory = u_Category;
                Console.WriteLine("SetCategory: " + u_Category.Name);

                //Zoznam príloh si načitáme iba pokiaľ prechádzame na tento zoznam
                this.AppEngine.GARVETRANavigation.OnUserAction(new AppNavigation.cls_UserActionEventArgs(AppNavigation.cls_UserActionEventArgs.enm_UserAction.SelectMenuCategories));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the first category whose Name equals u_Name under the culture-sensitive,
        /// case-sensitive string.Compare. It returns null for an empty name, a null or empty list,
        /// no match, or an exception, which is also logged.
        /// </summary>
        public cls_MenuCategory GetCategory(string u_Name)
        {
            try
            {
                if (u_Name == string.Empty) return null;
                if (this.Items == null) return null;
                if (this.Items.Count == 0) return null;

                foreach (cls_MenuCategory tmp_Category in this.Items)
                {
                    if (string.Compare(tmp_Category.Name, u_Name) == 0)
                    {
                        return tmp_Category;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, TraceEventType.Error, 2, "MenuCategoriesFeatures - GetCategory error: " + ex.Message + ".");
                return null;
            }
        }

        /// <summary>
        /// Odstráni kategórie ktoré nemajú skladové karty v ActiveBill
        /// </summary>
        public void RemoveUnusedCategories()
        {
            try
            {
                if (this.AppEngine.RunTimeData.StockCardsFeatures.StockCards.Count == 0)
                {
                    //znamená že sme práve otvorili AppMenu, a skladové karty nie sú načítané
                    return;
                }

                //prechádzame Menu kategórie
                for (int i = (this.AppEngine.RunTimeData.MenuCategoriesFeatures.Items.Count - 1); i >= 0; i--)
                {
                    // The loop runs from the end, so removing the current entry does not shift the
                    // indices still to visit. A category stays only if StockCardsFeatures reports
                    // a stock card for its name.
                    if (!this.AppEngine.RunTimeData.StockCardsFeatures.CointainMenuCategory(this.AppEngine.RunTimeData.MenuCategoriesFeatures.Items[i].Name))
                    {
                        // Remove takes out the first entry equal to the one at the current index.
                        this.AppEngine.RunTimeData.MenuCategoriesFeatures.Items.Remove(this.AppEngine.RunTimeData.MenuCategoriesFeatures.Items[i]);
                    }
                }

            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, TraceEventType.Error, 2, "MenuCategoriesFeatures - RemoveUnusedCategories error: " + ex.Message + ".");
            }
        }

        /// <summary>
        /// Metóda pre odstránenie rezervácie odoslaného množstva.  .
        /// </summary>
        /// <returns>Vráti .True = Proces prebehol v poriadku. False = Chyba pri načítaní z úložiska(CashRegister).</returns>
        public ZalvonoException RemoveOrderedAmountFromStockCards()
        {
            ZalvonoException tmp_Res = ZalvonoException.GetDefault();
            try
            {
                // Clears the not-yet-sent amount text on every card in every category. If this
                // fails partway, cards already cleared stay cleared, and the error result carries
                // the exception message.
                foreach (cls_MenuCategory tmp_MenuCategory in this.Items)
                {
                    foreach (cls_StockCard tmp_Card in tmp_MenuCategory.Items)
                    {
                        tmp_Card.Show_ActiveBillAmountNotSend = string.Empty;
                    }
                }

                tmp_Res.Result = true;
            }
            catch (Exception ex)
            {
                tmp_Res = ZalvonoException.Get("Chyba pri odstránení objednaného množstva zo skladových kariet. '" + ex.Message + "'");
            }
            return tmp_Res;
        }

        /// <summary>
        /// Metóda pre aktualizáciu odoslaného množstva skladovej karty.  .
        /// </summary>
        /// <returns>Vráti .True = Proces prebehol v poriadku. False = Chyba pri načítaní z úložiska(CashRegister).</returns>
        public ZalvonoException UpdateStockCardUnsendAmount(string u_StockCardName)
        {
            ZalvonoException tmp_Res = ZalvonoException.GetDefault();
            try
            {
                //Prejdeme objekty a v každej karte objekty nastavíme množstvo
                foreach (cls_MenuCategory tmp_MenuCategory in this.Items)
                {
                    foreach (cls_StockCard tmp_Card in tmp_MenuCategory.Items)
                    {
                        // Names match case-insensitively through ToLower. The break leaves only
                        // the inner loop, so a card with that name in each later category is
                        // updated too. A null name or card name throws and yields an error result.
                        if (tmp_Card.Name.ToLower() == u_StockCardName.ToLower())
                        {
                            // The amount text comes from the open bill and is keyed by the card's
                            // IDNum.
                            tmp_Card.Show_ActiveBillAmountNotSend = this.AppEngine.RunTimeData.BillFeatures.BillOpen.ActiveBillAmountNotSend_Get(tmp_Card.IDNum);
                            break;//Nastavíme položku a opustíme
                        }
                    }
                }

                tmp_Res.Result = true;
            }
            catch (Exception ex)
            {
                tmp_Res = ZalvonoException.Get("Chyba pri nastavení objednaného množstva skladových kariet. '" + ex.Message + "'");
            }
            return tmp_Res;
        }

        #endregion "Public functions"

        #region "GetData"
        public ZalvonoException GetStockCards_FullText(string u_Name, ref ObservableCollection<cls_StockCard> urf_StockCards)
        {
            ZalvonoException tmp_Res = null;
            tmp_Res = ZalvonoException.GetDefault();
            try
            {
                // An empty name returns error 9200 without searching.
                if (u_Name == string.Empty)
                {
                    tmp_Res = ZalvonoException.Get("Názov položky nie je zadaný.", 9200);
                    return tmp_Res;
                }

                //Generický zoznam SkladovýchKariet
                string tmp_Text = Solletia.Basic.Strings.RemoveDiacriticalsEx(u_Name);
                foreach (cls_MenuCategory tmp_Menu in this.Items)
                {
                    foreach (cls_StockCard tmp_Card in tmp_Menu.Items)
                    {
                        // The query and each card name both pass through RemoveDiacriticalsEx
                        // before a case-insensitive Contains under the current culture.
                        if (Solletia.Basic.Strings.RemoveDiacriticalsEx(tmp_Card.Name).Contains(tmp_Text, StringComparison.CurrentCultureIgnoreCase))
                        {
                            // Matches are appended to the caller's collection, so items it already
                            // holds count toward the 10-item limit; pass an empty collection to
                            // receive up to 10 matches.
                            urf_StockCards.Add(tmp_Card);
                            if (urf_StockCards.Count == 10)
                            {
                                break;
                            }
                        }
                    }

                    // The inner break leaves only the current category, so this check stops the
                    // outer loop as well.
                    if (urf_StockCards.Count == 10)
                    {
                        break;
                    }
                }


                tmp_Res.Result = true;
                return tmp_Res;
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, TraceEventType.Error, 2, "MenuCategoriesFeatures - GetStockCards_FullText error: " + ex.Message + ".");
                // An exception is logged and returned with error number 1; matches added before it
                // stay in the caller's collection.
                tmp_Res = ZalvonoException.Get(ex.Message, 1);
            }
            return tmp_Res;
        }

        /// <summary>
        /// Vráti zoznam skladových kariet v MENU.
        /// </summary>
        /// <param name="u_CashRegisterCodes">Pole kódov skladových kariet</param>
        /// <returns></returns>
        public ObservableCollection<cls_StockCard> GetStockCardList(string[] u_CashRegisterCodes)
        {
            //Generický zoznam SkladovýchKariet
            ObservableCollection<cls_StockCard> tmp_StockCards = new ObservableCollection<cls_StockCard>();
            try
            {
                // A null code array gives an empty list rather than an error.
                if (u_CashRegisterCodes == null)
                {
                    return tmp_StockCards;
                }


                Console.WriteLine("GetStockCardList - by CashRegisterCodes");
                // Each code is looked up in array order by cash-register code. Empty or unmatched
                // codes are skipped, and a repeated code adds the same card again. An exception is
                // logged and returns the cards collected so far.
                foreach (string u_CashRegisterCode in u_CashRegisterCodes)
                {
                    cls_StockCard tmp_Card = null;
                    if (GetStockCard(StockCardsFeatures.enm_GetStockCard_ValueType.CashRegisterCode, u_CashRegisterCode, ref tmp_Card).Result)
                    {
                        tmp_StockCards.Add(tmp_Card);
                    }
                }
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, TraceEventType.Error, 2, "MenuCategoriesFeatures - GetStockCardList error: " + ex.Message + ".");
            }

            return tmp_StockCards;
        }

        /// <summary>
        /// Searches categories, then their cards, in list order and returns at the first card whose
        /// CashRegisterCode or Number, depending on the value type, equals u_Value under
        /// culture-sensitive, case-sensitive Compare. The card goes out through urf_StockCard,
        /// which is left as it was when nothing matches. Results: 9200 for a null or empty value,
        /// 9170 for no match, and number 1 with logging for an exception.
        /// </summary>
        public ZalvonoException GetStockCard(StockCardsFeatures.enm_GetStockCard_ValueType u_StockCard_ValueType, string u_Value, ref cls_StockCard urf_StockCard)
        {
            ZalvonoException tmp_Res = null;
            tmp_Res = ZalvonoException.GetDefault();
            try
            {
                if (string.IsNullOrEmpty(u_Value))
                {
                    tmp_Res = ZalvonoException.Get("Hodnota pre vyhľadanie nie je zadaná.", 9200);
                    return tmp_Res;
                }

                foreach (cls_MenuCategory tmp_Menu in this.Items)
                {
                    foreach (cls_StockCard tmp_Card in tmp_Menu.Items)
                    {
                        switch (u_StockCard_ValueType)
                        {
                            case StockCardsFeatures.enm_GetStockCard_ValueType.CashRegisterCode:
                                if (string.Compare(tmp_Card.CashRegisterCode, u_Value) == 0)
                                {
                                    urf_StockCard = tmp_Card;
                                    tmp_Res.Result = true;
                                    return tmp_Res;
                                }
                                break;

                            case StockCardsFeatures.enm_GetStockCard_ValueType.NumberLinkedItem:
                                if (string.Compare(tmp_Card.Number, u_Value) == 0)
                                {
                                    urf_StockCard = tmp_Card;
                                    tmp_Res.Result = true;
                                    return tmp_Res;
                                }
                                break;
                            default:
                                // A value type without its own case never matches a card, so the
                                // search always ends with the not-found result 9170 set after the
                                // loops.
                                tmp_Res = ZalvonoException.Get("Položka nebola nájdená, nie je zadaný typ hodnoty.", 9170);
                                break;
                        }
                    }
                }
                tmp_Res = ZalvonoException.Get("Položka nebola nájdená.", 9170);
            }
            catch (Exception ex)
            {
                this.AppEngine.TrackError(ex, TraceEventType.Error, 2, "MenuCategoriesFeatures - GetStockCard error: " + ex.Message + ".");
                tmp_Res = ZalvonoException.Get(ex.Message, 1);
            }

            return tmp_Res;
        }

        #endregion "GetData"
    }
}
