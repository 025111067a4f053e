/*
 * Drives the waiter's food-menu search page. The page binds to the commands and properties here.
 * Tapping a stock card adds one unit of it to the open bill. A long press stores the card as the
 * selected stock card and opens a long-press popup. The popup's side-dish, edit-amount and delete
 * commands read that stored selection, so a long press must come before them, while the
 * course-separator command works on the bill's last item instead. Bill work goes through
 * _AppEngine.RunTimeData, whose result objects are checked and turned into alerts on the main
 * thread, and IsRunning is cleared in finally blocks.
 */
using Solletia.Basic;
using Solletia.Basic.Exceptions;

using GARVETRA.AppEngine.AppEngineClasses;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using GARVETRA.UI.WaiterViewModels.FoodMenu;

using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Security;
using System.Threading.Tasks;

using Xamarin.CommunityToolkit.Extensions;

using Xamarin.Forms;
using System.Windows.Input;
using GARVETRA.Resources.Language;
using GARVETRA.Interfaces.Message;

using Syncfusion.XForms.PopupLayout;

namespace GARVETRA.UI.WaiterViewModels.FoodMenu
{
    public class WaiterFoodMenuSearchViewModel : BaseViewModel,IDisposable
    {
        #region " Definícia konštánt "

        /// <summary>
        /// Prefix for every error message passed to TrackError, and also handed to the base class,
        /// so logged entries name this view model.
        /// </summary>
        private const string CONST_ClassName = "WaiterFoodMenuSearchViewModel";

        #endregion


        private ICommand _BackCommand;
        /// <summary>
        /// The private setter raises PropertyChanged only when a different instance is assigned,
        /// which happens once, in InitializeCommands.
        /// </summary>
        public ICommand BackCommand
        {
            get
            {
                return _BackCommand;
            }
            private set
            {
                if (Equals(_BackCommand, value))
                {
                    return;
                }
                _BackCommand = value;
                OnPropertyChanged(nameof(BackCommand));
            }
        }

        private ICommand _MenuItemTouchUpCommand;
        /// <summary>
        /// The public setter lets a bound page replace this command, in which case MenuItemTouchUp
        /// is no longer reached from it.
        /// </summary>
        public ICommand MenuItemTouchUpCommand
        {
            get
            {
                return _MenuItemTouchUpCommand;
            }
            set
            {
                if (Equals(_MenuItemTouchUpCommand, value))
                {
                    return;
                }
                _MenuItemTouchUpCommand = value;
                OnPropertyChanged(nameof(MenuItemTouchUpCommand));
            }
        }
        private ICommand _MenuItemLongPressCommand;
        /// <summary>
        /// Within this class this is the only path that sets StockCard_Selected, which the
        /// side-dish, edit and delete commands then read.
        /// </summary>
        public ICommand MenuItemLongPressCommand
        {
            get
            {
                return _MenuItemLongPressCommand;
            }
            set
            {
                if (Equals(_MenuItemLongPressCommand, value))
                {
                    return;
                }
                _MenuItemLongPressCommand = value;
                OnPropertyChanged(nameof(MenuItemLongPressCommand));
            }
        }

        private ICommand _PopupEditAmountCommand;
        /// <summary>
        /// Bound to the popup's edit-amount action; its logic is the inline lambda in
        /// InitializeCommands.
        /// </summary>
        public ICommand PopupEditAmountCommand
        {
            get
            {
                return _PopupEditAmountCommand;
            }
            private set
            {
                if (Equals(_PopupEditAmountCommand, value))
                {
                    return;
                }
                _PopupEditAmountCommand = value;
                OnPropertyChanged(nameof(PopupEditAmountCommand));
            }
        }

        private ICommand _PopupDeleteAmountCommand;
        /// <summary>
        /// Bound to the popup's delete action, which runs z_BillItemDelete.
        /// </summary>
        public ICommand PopupDeleteAmountCommand
        {
            get
            {
                return _PopupDeleteAmountCommand;
            }
            set
            {
                if (Equals(_PopupDeleteAmountCommand, value))
                {
                    return;
                }
                _PopupDeleteAmountCommand = value;
                OnPropertyChanged(nameof(PopupDeleteAmountCommand));
            }
        }

        private ICommand _PopupSplitMealsCommand;
        /// <summary>
        /// Toggles the course-separator flag on the bill's last item, not on the long-pressed card.
        /// </summary>
        public ICommand PopupSplitMealsCommand
        {
            get
            {
                return _PopupSplitMealsCommand;
            }
            set
            {
                if (Equals(_PopupSplitMealsCommand, value))
                {
                    return;
                }
                _PopupSplitMealsCommand = value;
                OnPropertyChanged(nameof(PopupSplitMealsCommand));
            }
        }



        private ICommand _PopupOpenSideDishesCommand;
        /// <summary>
        /// Bound to the popup's side-dish action, which runs OpenPageSideDishes.
        /// </summary>
        public ICommand PopupOpenSideDishesCommand
        {
            get
            {
                return _PopupOpenSideDishesCommand;
            }
            set
            {
                if (Equals(_PopupOpenSideDishesCommand, value))
                {
                    return;
                }
                _PopupOpenSideDishesCommand = value;
                OnPropertyChanged(nameof(PopupOpenSideDishesCommand));
            }
        }


        private ICommand _PopupOpenDetailCommand;
        /// <summary>
        /// Bound to the popup's detail action, which runs OpenPageFoodMenuDetail.
        /// </summary>
        public ICommand PopupOpenDetailCommand
        {
            get
            {
                return _PopupOpenDetailCommand;
            }
            set
            {
                if (Equals(_PopupOpenDetailCommand, value))
                {
                    return;
                }
                _PopupOpenDetailCommand = value;
                OnPropertyChanged(nameof(PopupOpenDetailCommand));
            }
        }


        #region " Definícia premenných "
        /// <summary>
        /// Page passed to the constructor. It is used for alerts, prompts and back navigation, and
        /// the long-press popup is looked up on it by its name fro_Popup_Items_LongPress.
        /// </summary>
        private ContentPage _Page;
        #endregion

        #region " Definícia konštruktorov "

        /// <summary>
        /// Stores the page before creating the commands because the command lambdas close over
        /// _Page.
        /// </summary>
        public WaiterFoodMenuSearchViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                _Page = u_Page;

                #region " Definícia commandov "
                InitializeCommands();
                #endregion
            }
            catch (Exception ex)
            {
                // An exception here is logged, not thrown, so any command not yet assigned stays
                // null.
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Constructor: {ex.Message}.");
            }
        }

        #endregion


        #region " Definícia get set vlastností "

        private string _SearchText;
        /// <summary>
        /// Raises change notification only when the new string differs by ordinal comparison.
        /// </summary>
        public string SearchText
        {
            get
            {
                return _SearchText;
            }
            set
            {
                if (_SearchText != value)
                {
                    _SearchText = value;
                    OnPropertyChanged(nameof(SearchText));
                }
            }
        }

        
        /// <summary>
        /// Computed on each read. The null-conditional chain gives null when there are no category
        /// features or no selected category, and no change notification is raised for it in this
        /// class.
        /// </summary>
        public string ActiveCategoryName
        {
            get
            {
                return _AppEngine.RunTimeData.MenuCategoriesFeatures?.SelectedCategory?.Name;
            }
        }

        /// <summary>
        /// Read straight from the open bill. RefreshUI raises its change notification so bindings
        /// read it again.
        /// </summary>
        public string ActiveBillName
        {
            get
            {
                return _AppEngine.RunTimeData.BillFeatures.BillOpen.Show_Name;
            }
        }

        #endregion


        #region " Definícia inicializačných funkcií "
        /// <summary>
        /// Builds each bound command once. Command does not observe the tasks from async lambdas,
        /// so the methods they call wrap their work in try/catch and log through TrackError.
        /// </summary>
        private void InitializeCommands()
        {
            BackCommand = new Command(async () =>
            {
                // Pops from the navigation of the page this view model was created with.
                await _Page.Navigation.PopAsync();
            });

            // Command<cls_StockCard> hands the bound CommandParameter to MenuItemTouchUp as a
            // stock card.
            MenuItemTouchUpCommand = new Command<cls_StockCard>(async (x) =>
            {
                await MenuItemTouchUp(x);
            });

            MenuItemLongPressCommand = new Command<cls_StockCard>(async (x) =>
            {
                await MenuItemLongPress(x);
            });


            PopupOpenDetailCommand = new Command(async () =>
            {
                await OpenPageFoodMenuDetail();
            });

            // Closes the popup, looks up the bill line for the selected card, prompts for a
            // number, sets the amount and refreshes the card. Every early return still passes
            // through finally, which clears IsRunning.
            PopupEditAmountCommand = new Command(async () =>
            {
                ZalvonoException myEx = null;

                try
                {
                    z_PopupMenuClose();


                    IsRunning = true;
                    

                    myEx = ZalvonoException.GetDefault();


                    //zisti či tovar už bol odoslany na server, ak áno tak ho neodstraňuj
                    cls_BillOpenItem myClsBillOpenItem = null;

                    // The ref argument receives the bill line found for the selected card's IDNum.
                    // It is used only when Result is true.
                    myEx = _AppEngine.RunTimeData.BillFeatures.BillOpen.GetBillOpenItemNotSend(_AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum, ref myClsBillOpenItem);

                    if (!myEx.Result)
                    {
                        // Error number 9170 gets the localized not-found text; any other failure
                        // shows the message carried by the result object.
                        if (myEx.ErrNumber == 9170)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItemDeleteFromEMenu_NotFound, "OK");
                            });

                            return;
                        }
                        else
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                            });

                            return;
                        }
                    }



                    // Allows at most 10 characters on a numeric keyboard, starting empty. Pressing
                    // the cancel button (AppResources.msgBox_Close) returns null.
                    string myResult = await _Page.DisplayPromptAsync(AppResources.inputBox_BillItem_EnterAmount_Title, AppResources.inputBox_BillItem_EnterAmount_Text, "OK", AppResources.msgBox_Close, null, 10, Keyboard.Numeric, string.Empty);

                    if (myResult is null)
                    {
                        z_PopupMenuClose();
                        return;
                    }

                    // Text that fails Numerics.IsNumeric, e.g. "abc", gets a hard-coded alert
                    // quoting the input and stops without touching the bill.
                    if (!Numerics.IsNumeric(myResult))
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", $"Zadaná hodnota '{ myResult }' nie je číslo.", "OK");
                        });

                        return;
                    }


                    //Uprav položku
                    await z_BillItemEditAmount(myClsBillOpenItem, Numerics.ValDec(myResult));

                    // Runs only after the awaited z_BillItemEditAmount finishes, so the card is
                    // redrawn after BillItemAmountSet has been called with Numerics.ValDec of the
                    // prompt text.
                    _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.RefreshUI();
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - PopupEditAmountCommand: {ex.Message}.");
                }
                finally
                {
                    // Clears the busy flag on every exit path, including the early returns above.
                    IsRunning = false;
                }
            });


            // The delete work, including popup closing and busy flag, lives in z_BillItemDelete.
            PopupDeleteAmountCommand = new Command(async () =>
            {
                await z_BillItemDelete();
            });

            // Synchronous checks in order: an open bill with a non-blank name, a last item on that
            // bill, and that item's IDNum equal to 0. Only then is the separator toggled.
            PopupSplitMealsCommand = new Command(() =>
            {
                ZalvonoException myEx = null;
                try
                {
                    myEx = ZalvonoException.GetDefault();

                    IsRunning = true;


                    // A null BillFeatures makes the ?. chain give null, which counts as no active
                    // bill.
                    if (string.IsNullOrWhiteSpace(_AppEngine.RunTimeData.BillFeatures?.BillOpen.Name))
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItemAdd_NoActiveBill, "OK");
                        });

                        return;
                    }


                    //we do not separate for not exist item
                    if (_AppEngine.RunTimeData.BillFeatures.BillLastItem is null)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_Bill_NotItems, "OK");
                        });

                        return;
                    }


                    //onlyy not send items
                    if (_AppEngine.RunTimeData.BillFeatures.BillLastItem.IDNum != 0)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItem_NotEditHasSend, "OK");
                        });

                        return;
                    }




                    // The toggle is queued to the main thread and not awaited, so the popup close
                    // and the finally block run without waiting for it.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await z_BillItemSetCourseSeparator(_AppEngine.RunTimeData.BillFeatures.BillLastItem);
                    });
                    
                    z_PopupMenuClose();

                }
                catch (Exception ex)
                {
                    // Logged under the name PopupCourseSeparatorAfterCommand, so logs for this
                    // command carry that text.
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - PopupCourseSeparatorAfterCommand: {ex.Message}.");
                }
                finally
                {
                    IsRunning = false;
                }
            });


            // All checks on the selected card happen inside OpenPageSideDishes.
            PopupOpenSideDishesCommand = new Command(async () =>
            {
                await OpenPageSideDishes();
            });
        }
        #endregion


        #region " Definícia handle udalostí "
        /// <summary>
        /// Adds one unit of the tapped card to the open bill. While IsRunning is true, taps are
        /// dropped. The work runs on a thread-pool task, so its alerts and navigation are queued
        /// with Device.BeginInvokeOnMainThread.
        /// </summary>
        private async Task MenuItemTouchUp(cls_StockCard u_StockCard)
        {
            if (IsRunning)
            {
                return;
            }

            // The returned task is awaited, so the command's lambda finishes only after the
            // background work ends.
            await Task.Run(async () =>
            {
                try
                {
                    ZalvonoException myEx = null;

                    myEx = ZalvonoException.GetDefault();


                    IsRunning = true;


                    // A blank or missing open-bill name shows the no-active-bill alert, and the
                    // finally block clears IsRunning.
                    if (string.IsNullOrWhiteSpace(_AppEngine.RunTimeData.BillFeatures?.BillOpen.Name))
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItemAdd_NoActiveBill, "OK");
                        });

                        return;
                    }

                    // Passes quantity 1 and false to BillItemAdd. The returned object's Result and
                    // Message drive the alert below.
                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemAdd(u_StockCard, 1, false);

                    if (!myEx.Result)
                    {
                        // On failure the busy flag is cleared at once, before the alert is queued.
                        IsRunning = false;
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }




                    // When the user setting Waiter_ClosePageAfterSearch is on, this pops from the
                    // application's main page navigation rather than from _Page.
                    if (_AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_ClosePageAfterSearch)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await Application.Current.MainPage.Navigation.PopAsync();
                        });
                    }


                    // The card is then handed to FoodMenuFeatures.MenuItemSelected and awaited
                    // inside the background task.
                    await _AppEngine.RunTimeData.FoodMenuFeatures.MenuItemSelected(u_StockCard);
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - MenuItemTouchUp: {ex.Message}.");
                }
                finally
                {
                    IsRunning = false;
                }
            });
            
        }



        /// <summary>
        /// Stores the card as StockCard_Selected first, so later popup commands act on this card,
        /// then shows the popup on the main thread.
        /// </summary>
        private async Task MenuItemLongPress(cls_StockCard u_StockCard)
        {
            ZalvonoException myEx = null;

            myEx = ZalvonoException.GetDefault();

            try
            {
                _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected = u_StockCard;

                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The popup is found by name on _Page each time rather than kept in a field.
                    SfPopupLayout myPopupLayout = _Page.FindByName("fro_Popup_Items_LongPress") as SfPopupLayout;

                    myPopupLayout.Show();

                    await Task.Delay(0);

                });


                // Task.Delay(0) completes at once; it gives the method an await.
                await Task.Delay(0);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - MenuItemLongPress: {ex.Message}.");
            }
            finally
            {
                // Clears IsRunning even though this method never sets it.
                IsRunning = false;
            }
        }



        /// <summary>
        /// Closes the popup, then navigates through GARVETRANavigation to the FoodMenuItemDetail
        /// page.
        /// </summary>
        private async Task OpenPageFoodMenuDetail()
        {
            try
            {
                z_PopupMenuClose();

                //Do Stránky
                await _AppEngine.GARVETRANavigation.GoPage(AppEngine.AppNavigation.enm_GARVETRA_PageNumbers.FoodMenuItemDetail, true);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - OpenPageFoodMenuDetail: {ex.Message}.");
            }
        }




        /// <summary>
        /// Branches on the selected card's eMenuSideDishCodes. If it is null, nothing happens. If
        /// it is non-empty and its first entry is an empty string, the method also returns
        /// silently. Any other non-empty array opens Waiter_FoodMenuSelect. An empty array shows a
        /// long toast. For example, {"A","B"} navigates, while {} shows the not-found message.
        /// </summary>
        private async Task OpenPageSideDishes()
        {
            try
            {
                if (_AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSideDishCodes is not null)
                {
                    if (_AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSideDishCodes.Length > 0 && _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSideDishCodes[0] == string.Empty)
                    { 
                        return;
                    }

                    if (_AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSideDishCodes.Length > 0)
                    {
                        z_PopupMenuClose();

                        // The 300 ms wait gives the dismissal queued by z_PopupMenuClose time to
                        // run before navigation.
                        await Task.Delay(300);

                        //Do Stránky
                        await _AppEngine.GARVETRANavigation.GoPage(AppEngine.AppNavigation.enm_GARVETRA_PageNumbers.Waiter_FoodMenuSelect, false);
                    }
                    else
                    {
                        // The toast goes through the IMessage service resolved from
                        // DependencyService, not through a page alert.
                        DependencyService.Get<IMessage>().LongAlert(AppResources.msg_Alert_eMenuSideDishNotFound);

                    }
                    
                }
                

                await Task.Delay(0);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - OpenPageSideDishes: {ex.Message}.");
            }
            finally
            {
                IsRunning = false;
            }
        }

        

        /// <summary>
        /// Sets the line's amount on a thread-pool task. A failed result becomes an alert and an
        /// exception is logged, so the returned task completes normally either way.
        /// </summary>
        private Task z_BillItemEditAmount(cls_BillOpenItem u_BillOpenItem, decimal u_Amount)
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = null;

                    myEx = ZalvonoException.GetDefault();

                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemAmountSet(u_BillOpenItem, u_Amount);

                    if (!myEx.Result)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - z_BillItemEditAmount: {ex.Message}.");
                }
            });
        }



        /// <summary>
        /// Same lookup as the edit command. BillItemDelete is called with true only when the line
        /// for the selected card is found, and error 9170 shows the localized not-found text. The
        /// card is refreshed on every path that throws no exception, whether the line was found or
        /// not.
        /// </summary>
        private Task z_BillItemDelete()
        {
            return Task.Run(() =>
            {
                ZalvonoException myEx = null;



                try
                {
                    myEx = ZalvonoException.GetDefault();

                    // Callable from this background task because the dismissal is queued to the
                    // main thread.
                    z_PopupMenuClose();

                    IsRunning = true;

                    cls_BillOpenItem myClsBillOpenItem = null;

                    //zisti či tovar už bol odoslany na server, ak áno tak ho neodstraňuj
                    myEx = _AppEngine.RunTimeData.BillFeatures.BillOpen.GetBillOpenItemNotSend(_AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum, ref myClsBillOpenItem);

                    if (!myEx.Result)
                    {
                        if (myEx.ErrNumber == 9170)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillItemDeleteFromEMenu_NotFound, "OK");
                            });
                        }
                        else
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                            });
                        }
                    }
                    else
                    {
                        myEx = _AppEngine.RunTimeData.BillFeatures.BillItemDelete(true, myClsBillOpenItem);

                        if (!myEx.Result)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                            });
                        }
                    }

                    _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.RefreshUI();
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - z_BillItemDelete: {ex.Message}.");
                }
                finally
                {
                    IsRunning = false;
                }
            });
        }
        #endregion




        #region " Definícia pomocných funkcií "
        /// <summary>
        /// Dismisses the long-press popup through the main thread, so background tasks may call it.
        /// If the popup lookup gives null, the ?. call skips the dismissal. The try covers only the
        /// queuing, not the queued action.
        /// </summary>
        private void z_PopupMenuClose()
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    SfPopupLayout myPopupLayout = _Page.FindByName("fro_Popup_Items_LongPress") as SfPopupLayout;

                    myPopupLayout?.Dismiss();
                });
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - z_PopupMenuClose: {ex.Message}.");
            }
        }

        #endregion


        /// <summary>
        /// Re-raises change notification only for ActiveBillName; ActiveCategoryName and SearchText
        /// are not refreshed here.
        /// </summary>
        public void RefreshUI()
        {
            try
            {
                OnPropertyChanged(nameof(ActiveBillName));
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - RefreshUI: {ex.Message}.");
            }
        }


        /// <summary>
        /// Looks for fro_WaiterFoodMenuSearchBar on the last page of the main navigation stack, not
        /// on _Page, and focuses it if it is an Entry not already focused. A missing or non-Entry
        /// element makes the as-cast give null and the method returns. An empty stack makes
        /// LastOrDefault give null, and the resulting exception is logged.
        /// </summary>
        public void z_Focus_SearchBar()
        {
            Entry myEntry_FocusSearchBar = null;

            try
            {
                myEntry_FocusSearchBar = Application.Current.MainPage.Navigation.NavigationStack.LastOrDefault().FindByName("fro_WaiterFoodMenuSearchBar") as Entry;

                if (myEntry_FocusSearchBar is null)
                {
                    return;
                }


                if (myEntry_FocusSearchBar?.IsFocused == false)
                {
                    myEntry_FocusSearchBar.Focus();
                }
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - z_Focus_SearchBar: {ex.Message}.");
            }
        }



        /// <summary>
        /// Flips CourseSeparatorAfter by passing the negation of the item's current flag, so true
        /// becomes false and false becomes true. A failed result becomes an alert on the main
        /// thread.
        /// </summary>
        private Task z_BillItemSetCourseSeparator(cls_BillOpenItem u_BillOpenItem)
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = null;
                    myEx = ZalvonoException.GetDefault();

                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemSetCourseSeparator(u_BillOpenItem, !u_BillOpenItem.CourseSeparatorAfter);

                    if (!myEx.Result)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - z_BillItemSetCourseSeparator: {ex.Message}.");
                }
            });
        }

        #region " IDisposable Support "
        /// <summary>
        /// Set on the first Dispose so later calls do nothing more.
        /// </summary>
        private bool disposedValue = false;

        /// <summary>
        /// Marks the instance disposed on the first call; later calls find disposedValue true and
        /// return.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                }
                catch (Exception)
                {
                    //do nothing
                }

                disposedValue = true;
            }
        }




        /// <summary>
        /// Calls Dispose(true), then GC.SuppressFinalize, following the usual IDisposable pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
