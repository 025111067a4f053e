/*
 * Lets a waiter edit the list of free-text specifications attached to the stock card currently
 * selected in the app engine's run-time data. The constructor copies that card's specifications
 * into an observable collection. Commands then add a new text entered in a popup, delete a text,
 * or leave the page. Adding and deleting change the collection on the main thread first, send the
 * whole collection to StockCards_Update_Specifications, and undo the change if the returned result
 * reports failure. Each handler checks the shared IsRunning flag and does its work inside
 * Task.Run, sending UI calls back to the main thread through Device.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Solletia.Basic.Exceptions;
using Solletia.CrashAnalytics;
using GARVETRA.Resources.Language;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.PopupLayout;
using Xamarin.Forms;

namespace GARVETRA.UI.WaiterViewModels.FoodMenu
{
    public class WaiterFoodMenuEditSpecificationsViewModel : BaseViewModel
    {
        #region Constants
        const string CONST_ClassName = "BillItemOrderTextViewModel";
        #endregion

        #region Commands
        public ICommand BackCommand
        {
            get { return _BackCommand; }
            private set
            {
                
                if (Equals(_BackCommand, value))
                    return;

                _BackCommand = value;
                OnPropertyChanged();
            }
        }
        public ICommand OKButtonTouchUpCommand
        {
            get { return _OKButtonTouchUpCommand; }
            private set
            {
                
                if (Equals(_OKButtonTouchUpCommand, value))
                    return;

                _OKButtonTouchUpCommand = value;
                OnPropertyChanged();
            }
        }
        public ICommand NewOrderTextCommand
        {
            get { return _NewOrderTextCommand; }
            private set
            {
                
                if (Equals(_NewOrderTextCommand, value))
                    return;

                _NewOrderTextCommand = value;
                OnPropertyChanged();
            }
        }
        public ICommand SaveNewOrderTextCommand
        {
            get { return _SaveNewOrderTextCommand; }
            private set
            {
                
                if (Equals(_SaveNewOrderTextCommand, value))
                    return;

                _SaveNewOrderTextCommand = value;
                OnPropertyChanged();
            }
        }
        public ICommand DeleteOrderTextCommand
        {
            get { return _DeleteOrderTextCommand; }
            private set
            {
                
                if (Equals(_DeleteOrderTextCommand, value))
                    return;

                _DeleteOrderTextCommand = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Data Members
        private ICommand _BackCommand;
        private ICommand _OKButtonTouchUpCommand;
        private ICommand _NewOrderTextCommand;
        private ICommand _SaveNewOrderTextCommand;
        private ICommand _DeleteOrderTextCommand;


        private ContentPage _Page;
        /// <summary>
        /// Bound list of the selected card's specifications. Its contents are turned into the array
        /// that is sent on every add or delete.
        /// </summary>
        private ObservableCollection<string> prp_Specifications;
        private string prp_OrderText;
        private string prp_NewOrderText;
        #endregion

        #region Properties
        /// <summary>
        /// Equals compares references here, so assigning the same collection instance raises
        /// nothing. Changes to the entries notify through the collection itself.
        /// </summary>
        public ObservableCollection<string> Specifications
        {
            get
            {
                return this.prp_Specifications;
            }
            set
            {

                if (Equals(this.Specifications, value))
                    return;

                this.prp_Specifications = value;
                this.OnPropertyChanged();
            }
        }

        public string OrderText
        {
            get
            {
                return this.prp_OrderText;
            }
            set
            {
                if (this.prp_OrderText == value)
                    return;
                this.prp_OrderText = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Read-only and computed on every get from the selected stock card, so it raises no change
        /// notification of its own.
        /// </summary>
        public string SelectedItem_Name
        {
            get
            {
                return this._AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.Name;
            }
        }
        /// <summary>
        /// Text typed in the new-specification popup. On save it is compared with the existing
        /// entries, and it is cleared only after a successful save, so a failed save leaves the
        /// text in place for another try.
        /// </summary>
        public string NewOrderText
        {
            get 
            { 
                return this.prp_NewOrderText; 
            }
            set
            { 
                if (this.prp_NewOrderText == value)
                    return;
                this.prp_NewOrderText = value;
                this.OnPropertyChanged();
            }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Commands are created first. The collection is then created through the field, with no
        /// notification, and it must exist before z_CreateSpecificationsList appends to it. Any
        /// exception is logged, which can leave the view model only partly set up.
        /// </summary>
        public WaiterFoodMenuEditSpecificationsViewModel(ContentPage u_Page, GARVETRA.AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                this._Page = u_Page;
                InitializeCommands();
   
                this.prp_Specifications = new ObservableCollection<string>();
                z_CreateSpecificationsList();
            }
            catch (Exception myEx)
            {
                this._AppEngine.TrackError(myEx,TraceEventType.Error,3,$"{CONST_ClassName} WaiterFoodMenuEditSpecificationsViewModel - Constructor: {myEx.Message}.");
            }
        }

        /// <summary>
        /// The plain commands ignore their parameter. DeleteOrderTextCommand is typed to string,
        /// and the text it receives is the entry to remove.
        /// </summary>
        private void InitializeCommands()
        {
            this.BackCommand = new Command(async () =>
            {
                // Pops without animation.
                await this._Page.Navigation.PopAsync(animated: false);
            });
            this.OKButtonTouchUpCommand = new Command(async (object u_Parameter) =>
            {
                await this.z_OKButtonTouchUp();
            });
            this.NewOrderTextCommand = new Command(async (object u_Parameter) =>
            {
                await this.OpenNewTextPopup();
            });
            this.SaveNewOrderTextCommand = new Command(async (object u_Parameter) =>
            {
                await this.SaveNewOrderText();
            });
            this.DeleteOrderTextCommand = new Command<string>(async (string u_Text) =>
            {
                await this.DeleteOrderText(u_OrderText: u_Text);
            });
        }

        /// <summary>
        /// Saves nothing itself, because add and delete already send each change. It only closes
        /// the page by running BackCommand on the main thread. IsRunning is cleared in finally as
        /// soon as the navigation is posted, not when it completes.
        /// </summary>
        private async Task z_OKButtonTouchUp()
        {
            if (this.IsRunning)
                return;

            await Task.Run(async () =>
            {              
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();
                    this.IsRunning = true;

                    await Task.Delay(0);

                    Device.BeginInvokeOnMainThread(async() =>
                    {
                        await Task.Delay(0);
                        this.BackCommand.Execute(null);
                    });

                }
                catch (Exception myEx)
                {
                    this._AppEngine.TrackError(myEx,TraceEventType.Error,3,$"{CONST_ClassName} - z_OKButtonTouchUp: {myEx.Message}.");
                }
                finally
                {
                    this.IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Removes the first entry equal to u_OrderText (case-sensitive). The main-thread call is
        /// awaited, so the later ToArray snapshot already lacks that entry. If the update fails,
        /// the message is shown, and after the alert closes the text is appended to the end of the
        /// list rather than put back in its former position.
        /// </summary>
        private async Task DeleteOrderText(string u_OrderText)
        {
            if (this.IsRunning)
                return;

            await Task.Run(async () =>
            {              
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();
                    this.IsRunning = true;

                    await Device.InvokeOnMainThreadAsync(() => this.Specifications.Remove(u_OrderText));

                    // Sends the full remaining list, not just the removed entry, for the card
                    // identified by IDNum_Stock and IDNum. Example: deleting "spicy" from
                    // ["spicy", "no salt"] sends ["no salt"].
                    myEx = this._AppEngine.RunTimeData.StockCardsFeatures.StockCards_Update_Specifications(this._AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum_Stock, this._AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum, this.Specifications.ToArray());
                    if (!myEx.Result)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await Application.Current.MainPage.DisplayAlert(AppResources.lbl_GARVETRA, myEx.Message, "OK");
                            this.Specifications.Add(u_OrderText);
                        });
                    }
                    await Task.Delay(0);
                }
                catch (Exception myEx)
                {
                    this._AppEngine.TrackError(myEx,TraceEventType.Error,3,$"{CONST_ClassName} - DeleteOrderText: {myEx.Message}.");
                }
                finally
                {
                    this.IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Looks up the popup by name on the worker thread; only the Show call is posted to the
        /// main thread.
        /// </summary>
        private async Task OpenNewTextPopup()
        {
            if (this.IsRunning)
                return;

            await Task.Run(async () =>
            {              
                try
                {
                        SfPopupLayout popup = this._Page.FindByName("fro_Popup_NewSpecification_NewText") as SfPopupLayout;
                        await Task.Delay(0);

                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await Task.Delay(0);
                            popup.Show(false);
                        });
                }
                catch (Exception myEx)
                {
                    this._AppEngine.TrackError(myEx,TraceEventType.Error,3,$"{CONST_ClassName} - OpenNewTextPopup: {myEx.Message}.");
                }
                finally
                {
                    this.IsRunning = false;
                }
            });
        }
        /// <summary>
        /// The duplicate check compares lower-cased text. With "No salt" in the list, entering "NO
        /// SALT" shows an alert and returns, leaving the popup open and nothing sent. The finally
        /// block still clears IsRunning.
        /// </summary>
        private async Task SaveNewOrderText()
        {
            if (this.IsRunning)
                return;

            await Task.Run(async () =>
            {              
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();
                    this.IsRunning = true;


                    foreach (var item in this.Specifications ?? Enumerable.Empty<string>())
                    {
                        if (item.ToLower() == NewOrderText.ToLower())
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await _Page.DisplayAlert("GARVETRA", "Špecifikácia '" + NewOrderText + "' už existuje v zozname špecifikácií. Zvoľte iný názov.", "OK");
                            });
                            return;
                        }
                    }

                    // Awaited so that the added entry is already in the collection when ToArray
                    // builds the array to send.
                    await Device.InvokeOnMainThreadAsync(() => this.Specifications.Add(this.NewOrderText));

                    myEx = this._AppEngine.RunTimeData.StockCardsFeatures.StockCards_Update_Specifications(this._AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum_Stock, this._AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum, this.Specifications.ToArray());
                    if (!myEx.Result)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await Application.Current.MainPage.DisplayAlert(AppResources.lbl_GARVETRA, myEx.Message, "OK");
                            // On failure the added text is removed again and stays in
                            // NewOrderText. On success the entry text is cleared.
                            this.Specifications.Remove(NewOrderText);
                        });
                    }
                    else
                    {
                        NewOrderText = string.Empty;
                    }

                    // The popup is dismissed whether or not the update succeeded. The
                    // null-conditional call tolerates a page with no popup of that name or type.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SfPopupLayout popup = this._Page.FindByName("fro_Popup_NewSpecification_NewText") as SfPopupLayout;
                        popup?.Dismiss();

                    });
                    await Task.Delay(0);

                }
                catch (Exception myEx)
                {
                    this._AppEngine.TrackError(myEx,TraceEventType.Error,3,$"{CONST_ClassName} - OpenNewTextPopup: {myEx.Message}.");
                }
                finally
                {
                    this.IsRunning = false;
                }
            });
        }

        /// <summary>
        /// A null eMenuSpecifications on the selected card gives an empty list. Exceptions are
        /// logged rather than thrown, which keeps any entries already added.
        /// </summary>
        private void z_CreateSpecificationsList()
        {
            try
            {
                foreach (var item in this._AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSpecifications ?? Enumerable.Empty<string>())
                {
                    this.Specifications.Add(item);
                }
            }
            catch (Exception myEx)
            {
                this._AppEngine.TrackError(myEx,TraceEventType.Error,3,$"{CONST_ClassName} - z_CreateSpecificationsList: {myEx.Message}.");
            }
        }

        #endregion
    }
}
