/*
 * Runs a waiter's table-selection page: it builds one tab per zone, each hosting a Table_View, and
 * turns taps and long presses on tables into bill actions. A normal tap loads the table's only
 * open bill, starts a new bill when there is none, or opens a bill-picker popup when there are
 * several. A long press opens a second popup listing the table's bills. Navigation events can
 * switch the page into a move-to-other-table or merge mode, held in UserAction and shown by the
 * mode indicator, and these modes send taps into move or merge calls instead. The shared IsRunning
 * flag makes a guarded flow drop a new tap while another is in progress. Dispose releases the tab
 * views and unhooks the navigation event.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using Solletia.Basic.Exceptions;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using static GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses.WaiterTablesFeatures;
using static GARVETRA.AppEngine.AppNavigation;
using GARVETRA.UI.WaiterViews.Tables;
using Syncfusion.XForms.PopupLayout;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using GARVETRA.Resources.Language;

namespace GARVETRA.UI.WaiterViewModels.Tables
{
    /// <summary>
    /// Controls on the page are found by their names fro_TabView_Zones, fro_Popup_Bills_TouchUp and
    /// fro_Popup_Bills_LongPress, so renaming them in the page breaks these lookups. The popup
    /// commands tolerate a missing popup because they null-check it. TableTouchDown and
    /// TableLongPress use the popup without a check.
    /// </summary>
    public class WaiterTablesViewModel : BaseViewModel, IDisposable
    {
        /// <summary>
        /// Prefix for every message passed to TrackError, followed by the method name and the
        /// exception text.
        /// </summary>
        private const string CONST_ClassName = "WaiterTablesViewModel";

        private ICommand _BackCommand;
        public ICommand BackCommand
        {
            get => _BackCommand;
            // The setter is private because the command is assigned only in Initialize_Commands.
            // The equality check avoids a change notice when the same instance is set again.
            private set { if (Equals(_BackCommand, value)) { return; } _BackCommand = value; OnPropertyChanged(nameof(BackCommand)); }
        }

        /// <summary>
        /// Typed with cls_WaiterTable, but its handler ignores the argument and only leaves the
        /// current page mode.
        /// </summary>
        private ICommand _prp_PageModeIndicatorCommand;
        public ICommand PageModeIndicatorCommand
        {
            get => _prp_PageModeIndicatorCommand;
            private set { if (Equals(_prp_PageModeIndicatorCommand, value)) { return; } _prp_PageModeIndicatorCommand = value; OnPropertyChanged(nameof(PageModeIndicatorCommand)); }
        }

        private ICommand _prp_TableTouchUpCommand;
        public ICommand TableTouchUpCommand
        {
            get => _prp_TableTouchUpCommand;
            // Raised by the table views. The handler chooses between moving a bill and the normal
            // tap flow, based on UserAction.
            set { if (Equals(_prp_TableTouchUpCommand, value)) { return; } _prp_TableTouchUpCommand = value; OnPropertyChanged(nameof(TableTouchUpCommand)); }
        }

        private ICommand _prp_TableLongPressCommand;
        public ICommand TableLongPressCommand
        {
            get => _prp_TableLongPressCommand;
            set { if (Equals(_prp_TableLongPressCommand, value)) { return; } _prp_TableLongPressCommand = value; OnPropertyChanged(nameof(TableLongPressCommand)); }
        }

        private ICommand _prp_PopupBillLoadCommand;
        public ICommand PopupBillLoadCommand
        {
            get => _prp_PopupBillLoadCommand;
            set { if (Equals(_prp_PopupBillLoadCommand, value)) { return; } _prp_PopupBillLoadCommand = value; OnPropertyChanged(nameof(PopupBillLoadCommand)); }
        }

        private ICommand _prp_PopupBillNewCommand;
        public ICommand PopupBillNewCommand
        {
            get => _prp_PopupBillNewCommand;
            set { if (Equals(_prp_PopupBillNewCommand, value)) { return; } _prp_PopupBillNewCommand = value; OnPropertyChanged(nameof(PopupBillNewCommand)); }
        }

        private ICommand _prp_PopupBillNewWithRenameCommand;
        public ICommand PopupBillNewWithRenameCommand
        {
            get => _prp_PopupBillNewWithRenameCommand;
            set { if (Equals(_prp_PopupBillNewWithRenameCommand, value)) { return; } _prp_PopupBillNewWithRenameCommand = value; OnPropertyChanged(nameof(PopupBillNewWithRenameCommand)); }
        }

        private ICommand _prp_PopupBillDeleteCommand;
        public ICommand PopupBillDeleteCommand
        {
            get => _prp_PopupBillDeleteCommand;
            set { if (Equals(_prp_PopupBillDeleteCommand, value)) { return; } _prp_PopupBillDeleteCommand = value; OnPropertyChanged(nameof(PopupBillDeleteCommand)); }
        }

        /// <summary>
        /// The page this model drives, used for name lookups and for alerts and prompts. Its named
        /// elements must already exist when the constructor runs, because CreateTabViewItemList
        /// looks up the tab view there.
        /// </summary>
        private ContentPage _Page;

        private ObservableCollection<cls_BillOpen> prp_Bills;
        public ObservableCollection<cls_BillOpen> Bills
        {
            get => prp_Bills;
            // Bound by both bill popups. TableTouchDown and TableLongPress assign the table's own
            // BillsOpen collection, a reference and not a copy, so the popup shows that live
            // collection. Assigning the same collection again raises no notice.
            set { if (Equals(Bills, value)) { return; } prp_Bills = value; OnPropertyChanged(nameof(Bills)); }
        }

        private cls_WaiterTable prp_Table;
        public cls_WaiterTable Table
        {
            get => prp_Table;
            // The last table that was tapped or long-pressed. z_BillNew reads
            // Table.BillOpenDefinition.IDNum, so Table must be set before a new-bill command runs,
            // or the call fails and is tracked.
            set { if (prp_Table == value) { return; } prp_Table = value; OnPropertyChanged(nameof(Table)); }
        }

        private int prp_Clicked;
        public int Clicked
        {
            get => prp_Clicked;
            set { if (prp_Clicked == value) { return; } prp_Clicked = value; OnPropertyChanged(nameof(Clicked)); }
        }

        private string prp_Waiter_TablesSpanCount;
        public string Waiter_TablesSpanCount
        {
            get => prp_Waiter_TablesSpanCount;
            // Filled from user settings in the constructor by writing the field directly, so no
            // change notice is raised at construction.
            set { if (prp_Waiter_TablesSpanCount == value) { return; } prp_Waiter_TablesSpanCount = value; OnPropertyChanged(nameof(Waiter_TablesSpanCount)); }
        }

        private cls_UserActionEventArgs.enm_UserAction prp_UserAction;
        public cls_UserActionEventArgs.enm_UserAction UserAction
        {
            get => prp_UserAction;
            // The current page mode. It is None in normal service, becomes
            // BillOpenMoveToOtherTable or BillOpenMerge through eh_UserActions, and stays that way
            // until z_PageModeIndicatorClear resets it.
            set { if (prp_UserAction == value) { return; } prp_UserAction = value; OnPropertyChanged(nameof(UserAction)); }
        }

        private string prp_PageModeText;
        public string PageModeText
        {
            get => prp_PageModeText;
            set { if (string.Equals(prp_PageModeText, value, StringComparison.Ordinal)) { return; } prp_PageModeText = value; OnPropertyChanged(nameof(PageModeText)); }
        }

        private bool prp_PageModeIndicatorVisible;
        public bool PageModeIndicatorVisible
        {
            get => prp_PageModeIndicatorVisible;
            // Also notifies DefaultModeObjectsVisible, because that value is computed from this
            // one. For example, setting true here makes DefaultModeObjectsVisible false in the
            // same update.
            set { if (prp_PageModeIndicatorVisible == value) { return; } prp_PageModeIndicatorVisible = value; OnPropertyChanged(nameof(PageModeIndicatorVisible)); OnPropertyChanged(nameof(DefaultModeObjectsVisible)); }
        }

        public bool DefaultModeObjectsVisible => !PageModeIndicatorVisible;

        /// <summary>
        /// Set after the first Dispose call, so later calls do nothing.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// With disposing true, this disposes each tab's Table_View, the content type
        /// CreateTabViewItemList stores, and drops the table and bills references. If anything in
        /// the try throws, control jumps to the catch and skips the later steps, including the
        /// event removal. disposedValue is still set, so that work is not retried.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        foreach (TabViewItem tmp_Item in (_Page.FindByName("fro_TabView_Zones") as TabView).TabItems)
                        {
                            ((Table_View)tmp_Item.Content).Dispose();
                        }

                        prp_Table = null;
                        Bills = null;
                    }

                    // Runs for both values of disposing. It detaches eh_UserActions, so the
                    // navigation object no longer holds this model through its event and no longer
                    // sends it mode changes.
                    _AppEngine.GARVETRANavigation.UserAction -= eh_UserActions;
                }
                catch (Exception ex2)
                {
                    _AppEngine.TrackError(ex2, TraceEventType.Error, 3, string.Format("{0} - {1}: {2}.", CONST_ClassName, "Dispose", ex2.Message), showCrashAlert: true);
                }

                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The order matters. Commands are created before the tabs are built, and the event is
        /// hooked last, so a mode change can only arrive after the indicator state has been reset.
        /// If a step throws, the later steps are skipped and the error is tracked rather than
        /// rethrown, which leaves the model partly built.
        /// </summary>
        public WaiterTablesViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, nameof(WaiterTablesViewModel))
        {
            try
            {
                this._Page = u_Page;

                this.PageModeText = null;
                // Starts in normal mode. This also leaves DefaultModeObjectsVisible true, so the
                // normal page objects are shown.
                this.PageModeIndicatorVisible = false;

                this.Initialize_Commands();

                this.prp_Waiter_TablesSpanCount = this._AppEngine.AppConfigurationGARVETRA.UserSettings.Waiter_TablesSpanCount;

                this.CreateTabViewItemList();
  
                this._AppEngine.GARVETRANavigation.UserAction += new UserActionEventHandler(eh_UserActions);
            }
            catch (Exception ex2)
            {
                this._AppEngine.TrackError(ex2, TraceEventType.Error, 3, string.Format("{0} - {1}: {2}.", CONST_ClassName, "TablesViewModel - Constructor", ex2.Message), showCrashAlert: true);
            }
        }

        private void Initialize_Commands()
        {
            try
            {
                // Back from this page means logging the waiter out, not going to a previous page.
                this.BackCommand = new Command(async () =>
                {
                    await this.Logout();
                });

                this.PageModeIndicatorCommand = new Command<cls_WaiterTable>(q =>
                {
                    // Any exception here is ignored. z_PageModeIndicatorClear already tracks its
                    // own errors.
                    try { z_PageModeIndicatorClear(); }
                    catch (Exception) { }
                });

                // Vibrates for 300 ms as feedback. In move mode, the tapped table's
                // BillOpenDefinition.IDNum becomes the target of the move. In any other mode,
                // including merge, the tap goes through TableTouchDown, which handles merge
                // itself.
                this.TableTouchUpCommand = new Command<cls_WaiterTable>(async q =>
                {
                    try
                    {
                        //-> Potvrdenie úkonu.
                        Vibration.Vibrate(TimeSpan.FromMilliseconds(300));

                        //-> V prípade, že obsluha stlačila tlačidlo [MOVE TO OTHER TABLE].
                        if (this.UserAction == cls_UserActionEventArgs.enm_UserAction.BillOpenMoveToOtherTable)
                        {
                            //-> Presun účtu na vybraný stôl.
                            await z_BillMoveOtherTable(u_BillOpenDefinition_IDNum: q.BillOpenDefinition.IDNum);
                        }
                        else //-> Klasická obsluha s výberom stola.
                        {
                            //-> Load/Create
                            await TableTouchDown(q);
                        }
                    }
                    catch (Exception ex2)
                    {
                        this._AppEngine.TrackError(ex2, TraceEventType.Error, 3, string.Format("{0} - {1}: {2}.", CONST_ClassName, "TableTouchUpCommand", ex2.Message), showCrashAlert: true);
                    }
                });

                this.TableLongPressCommand = new Command<cls_WaiterTable>(async q =>
                {
                    try
                    {
                        // A long press is ignored in move mode but still works in merge mode and
                        // in normal mode. Exceptions are dropped without tracking.
                        if (this.UserAction != cls_UserActionEventArgs.enm_UserAction.BillOpenMoveToOtherTable)
                        {
                            await TableLongPress(q);
                        }
                    }
                    catch (Exception)
                    {
                    }
                });

                // Either popup may have raised this command, so both are dismissed before work
                // starts. In merge mode, the chosen bill's IDNum goes to z_BillMerge. Otherwise
                // the bill is loaded and opened.
                this.PopupBillLoadCommand = new Command<cls_BillOpen>(async q => 
                {
                    try
                    {
                        //-> Schovanie popup okienok.
                        SfPopupLayout tmp_Popup = this._Page.FindByName("fro_Popup_Bills_LongPress") as SfPopupLayout;
                        if (tmp_Popup != null) { tmp_Popup.Dismiss(); }

                        tmp_Popup = this._Page.FindByName("fro_Popup_Bills_TouchUp") as SfPopupLayout;
                        if (tmp_Popup != null) { tmp_Popup.Dismiss(); }

                        //-> V prípade merge.
                        if (this.UserAction == cls_UserActionEventArgs.enm_UserAction.BillOpenMerge)
                        {
                            //-> Merge.
                            await z_BillMerge(q.IDNum);
                        }
                        else
                        {
                            //-> Načítanie účtu.
                            await z_BillLoad(q);
                        }
                    }
                    catch (Exception ex2)
                    {
                        this._AppEngine.TrackError(ex2, TraceEventType.Error, 3, string.Format("{0} - {1}: {2}.", CONST_ClassName, "PopupBillLoadCommand", ex2.Message), showCrashAlert: true);
                    }
                });

                this.PopupBillDeleteCommand = new Command<cls_BillOpen>(async q => 
                {
                    try
                    {
                        // IsRunning is set here and again inside z_BillDelete, which clears it in
                        // its finally block. Only the long-press popup is dismissed, because
                        // deletion is offered from that one.
                        this.IsRunning = true;

                        //-> Schovanie popup okienka.
                        SfPopupLayout tmp_Popup = this._Page.FindByName("fro_Popup_Bills_LongPress") as SfPopupLayout;
                        if (tmp_Popup != null) { tmp_Popup.Dismiss(); }

                        await z_BillDelete(q);

                        this.IsRunning = false;
                    }
                    catch (Exception ex2)
                    {
                        this._AppEngine.TrackError(ex2, TraceEventType.Error, 3, string.Format("{0} - {1}: {2}.", CONST_ClassName, "PopupBillDeleteCommand", ex2.Message), showCrashAlert: true);
                    }
                });

                // Dismisses both popups, then creates an unnamed bill on Table. This same command
                // is queued by TableTouchDown when a tapped table has no open bills.
                this.PopupBillNewCommand = new Command( async () => 
                {
                    try
	                {
                        //-> Schovanie popup okienok.
                        SfPopupLayout tmp_Popup = this._Page.FindByName("fro_Popup_Bills_LongPress") as SfPopupLayout;
                        if (tmp_Popup != null) { tmp_Popup.Dismiss(); }

                        tmp_Popup = this._Page.FindByName("fro_Popup_Bills_TouchUp") as SfPopupLayout;
                        if (tmp_Popup != null) { tmp_Popup.Dismiss(); }

                        // z_BillNew also clears IsRunning in its own finally block, so the flag
                        // ends false whether the creation succeeds or fails.
                        this.IsRunning = true;
                        await z_BillNew();
                        this.IsRunning = false;
	                }
	                catch (Exception ex2)
	                {
                        this._AppEngine.TrackError(ex2, TraceEventType.Error, 3, string.Format("{0} - {1}: {2}.", CONST_ClassName, "PopupBillNewCommand", ex2.Message), showCrashAlert: true);
	                }
                });

                // Asks for a sub-bill name with a text keyboard, a limit of 50 characters and an
                // empty starting value, then creates the bill under that name.
                this.PopupBillNewWithRenameCommand = new Command(async () => 
                {
                    try
                    {
                        string tmp_Result = await this._Page.DisplayPromptAsync(GARVETRA.Resources.Language.AppResources.inputBox_Bill_Name_Title,
                                                                                GARVETRA.Resources.Language.AppResources.inputBox_Bill_Name_Text,
                                                                                "OK",
                                                                                GARVETRA.Resources.Language.AppResources.msgBox_Close,
                                                                                null,
                                                                                50,
                                                                                Keyboard.Text,
                                                                                string.Empty);

                        // A null result means the prompt was closed with the cancel button, so
                        // nothing happens and the popups stay open.
                        if (tmp_Result == null) { return; }

                        // An empty name is rejected with an alert, and the popups stay open. Only
                        // length is checked, so a single space, which has length 1, is accepted.
                        if (tmp_Result.Length == 0)
                        {
                            Device.BeginInvokeOnMainThread(async () => { await this._Page.DisplayAlert("GARVETRA", message: "Názov podúčtu musí obsahovať aspoň jeden znak.", cancel: "OK"); });
                            return;
                        }

                        //-> Schovanie popup okienok.
                        SfPopupLayout tmp_Popup = this._Page.FindByName("fro_Popup_Bills_LongPress") as SfPopupLayout;
                        if (tmp_Popup != null) { tmp_Popup.Dismiss(); }

                        tmp_Popup = this._Page.FindByName("fro_Popup_Bills_TouchUp") as SfPopupLayout;
                        if (tmp_Popup != null) { tmp_Popup.Dismiss(); }

                        this.IsRunning = true;
                        await z_BillNew(tmp_Result);
                        this.IsRunning = false;
                    }
                    catch (Exception ex2)
                    {
                        this._AppEngine.TrackError(ex2, TraceEventType.Error, 3, string.Format("{0} - {1}: {2}.", CONST_ClassName, "PopupBillNewWithRenameCommand", ex2.Message), showCrashAlert: true);
                    }
                });
            }
            catch (Exception ex1)
            {
                this._AppEngine.TrackError(ex1, TraceEventType.Error, 3, string.Format("{0} - {1}: {2}.", CONST_ClassName, "Initialize_Commands", ex1.Message), showCrashAlert: true);
            }
        }

        /// <summary>
        /// Rebuilds the zone tabs from GetZones in the order returned. For example, zones "A" and
        /// "B" give two tabs, each holding a new Table_View created for that zone name. Dispose
        /// later casts each tab's content back to Table_View.
        /// </summary>
        private void CreateTabViewItemList()
        {
            try
            {
                TabView tmp_TabView = this._Page.FindByName("fro_TabView_Zones") as Xamarin.CommunityToolkit.UI.Views.TabView;
                ObservableCollection<string> tmp_ZoneList = new ObservableCollection<string>();

                tmp_ZoneList = this._AppEngine.RunTimeData.WaiterTablesFeatures.GetZones();

                // Clears existing tabs first, so calling this again does not duplicate zones.
                if (tmp_TabView.TabItems.Count != 0) { tmp_TabView.TabItems.Clear(); }

                // Additions are batched between BatchBegin and BatchCommit, so the tab view
                // updates once rather than once per tab.
                tmp_TabView.BatchBegin();

                foreach (string tmp_Item in tmp_ZoneList)
                {
                    TabViewItem tmp_TVItem = new TabViewItem();
                    tmp_TVItem.Text = tmp_Item;
                    tmp_TVItem.TextColor = Color.Gray;
                    // Unselected text is gray in both themes. Selected text is white in dark mode
                    // and black otherwise, so it contrasts with the background.
                    if (this._AppEngine.AppConfigurationGARVETRA.UserSettings.DarkMode) { tmp_TVItem.TextColorSelected = Color.White; }
                    else { tmp_TVItem.TextColorSelected = Color.Black; }

                    tmp_TVItem.FontSizeSelected = 18;

                    Table_View tmp_TabViewItemLayout = new Table_View(_AppEngine, tmp_Item);

                    tmp_TVItem.Content = tmp_TabViewItemLayout;

                    tmp_TabView.TabItems.Add(tmp_TVItem);
                }

                tmp_TabView.BatchCommit();
            }
            catch (Exception ex2)
            {
                this._AppEngine.TrackError(ex2, TraceEventType.Error, 3, string.Format("{0} - {1}: {2}.", CONST_ClassName, "CreateTabViewItemList", ex2.Message), showCrashAlert: true);
            }
        }

        /// <summary>
        /// Returns the page to normal mode and hides the indicator, which shows the default objects
        /// again. It is called from the indicator command and after a successful merge or move.
        /// </summary>
        private void z_PageModeIndicatorClear()
        {
            try
            {
                this.UserAction = cls_UserActionEventArgs.enm_UserAction.None;
                this.PageModeText = string.Empty;
                this.PageModeIndicatorVisible = false;
            }
            catch (Exception ex1)
            {
                this._AppEngine.TrackError(ex1, TraceEventType.Error, 3, string.Format("{0} - {1}: {2}.", CONST_ClassName, "z_PageModeIndicatorClear", ex1.Message), showCrashAlert: true);
            }
        }

        /// <summary>
        /// Returns at once if another guarded flow has IsRunning set, so a second tap during a load
        /// is dropped. The work runs on a thread-pool thread, which is why each alert and popup
        /// call is posted with BeginInvokeOnMainThread.
        /// </summary>
        private async Task TableTouchDown(cls_WaiterTable u_Table)
        {
            ZalvonoException tmp_Exception = ZalvonoException.GetDefault();

            //-> Prebieha iná obsluha.
            if (this.IsRunning == true) { return; }

            await Task.Run(async () =>
            {
                this.IsRunning = true;
                // Table is stored so a new-bill command queued below knows which table to create
                // the bill on.
                this.Table = u_Table;

                // Cases by BillsOpen.Count. With 0 bills, a new bill is started, except in merge
                // mode. With 1 bill in merge mode, it is merged unless it is the currently open
                // bill. With 1 bill otherwise, a bill that is already open and has unsent items
                // goes straight to the bill page without reloading, and any other bill is loaded
                // first. With 2 or more bills, the picker popup is shown, and merge mode is then
                // handled by PopupBillLoadCommand.
                try
                {
                    //-> V prípade, že na stole neexistujú účty.
                    if (u_Table.BillsOpen.Count == 0)
                    {
                        //-> Neotvoríme popup v prípade presunu
                        if (this.UserAction == cls_UserActionEventArgs.enm_UserAction.BillOpenMerge) { }
                        else
                        {
                            //-> Vytvorenie nového účtu.
                            Device.BeginInvokeOnMainThread(() => { this.PopupBillNewCommand.Execute(null); });
                        }
                    }
                    //-> V prípade, že existuje iba jeden účet.
                    else if (u_Table.BillsOpen.Count == 1)
                    {
                        //-> V prípade presunu
                        if (this.UserAction == cls_UserActionEventArgs.enm_UserAction.BillOpenMerge)
                        {
                            //-> ... presun na aktuálny účet nemôže nastať.
                            if (this._AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum != u_Table.BillsOpen[0].IDNum)
                            {
                                //-> Merge.
                                await z_BillMerge(u_Table.BillsOpen[0].IDNum);
                            }
                        }
                        else
                        {
                            //-> V prípade, že na otvorenom účte je rozpracovaná špeciálna obsluha, nechceme ho načítavať priamo.
                            if (this._AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum == u_Table.BillsOpen[0].IDNum &&
                                this._AppEngine.RunTimeData.BillFeatures.BillOpen.GetCountItemsNeedToSend() > 0)
                            {
                                //-> Otvorenie stránky BillDetail.
                                await this._AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.Waiter_Bill, true);
                            }
                            else
                            {
                                //-> Delay medzi GoPage.
                                await Task.Delay(0);

                                //-> Načítanie účtu + článkov.
                                Task<ZalvonoException> tmp_TaskResultLoad = this._AppEngine.RunTimeData.BillFeatures.BillLoad(u_CheckIsBusy: true, u_IDNum: u_Table.BillsOpen[0].IDNum, u_IgnoreValidation: false);
                                // Blocks this pool thread until the load finishes, so the result
                                // below is complete when it is read.
                                tmp_TaskResultLoad.Wait();

                                // The inner Result flag reports success. On failure, the load's
                                // own message is shown and the page stays put.
                                if (tmp_TaskResultLoad.Result.Result == true)
                                {
                                    //-> Otvorenie stránky BillDetail.
                                    await this._AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.Waiter_Bill, true);
                                }
                                else
                                {
                                    Device.BeginInvokeOnMainThread(async () => { await this._Page.DisplayAlert("GARVETRA", message: tmp_TaskResultLoad.Result.Message, cancel: "OK"); });
                                }
                            }
                        }
                    }
                    else
                    {
                        //-> Aktivácia Popup - výöberu momentálneho účtu.
                        Syncfusion.XForms.PopupLayout.SfPopupLayout tmp_Popup = this._Page.FindByName("fro_Popup_Bills_TouchUp") as Syncfusion.XForms.PopupLayout.SfPopupLayout;

                        // Bills is set before the popup is shown, so the popup lists this table's
                        // bills and not those of the previous table.
                        this.Bills = u_Table.BillsOpen;

                        // Shown on the main thread. Delay(0) yields once, so the Bills change can
                        // reach the popup before Show runs.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            // Delay medzi zmenou Bills a showom.
                            await Task.Delay(0);

                            tmp_Popup.Show(false);
                        });
                    }
                }
                catch (Exception ex2)
                {
                    this._AppEngine.TrackError(ex2, TraceEventType.Error, 3, string.Format("{0} - {1}: {2}.", CONST_ClassName, "TableTouchDown", ex2.Message), showCrashAlert: true);
                }
                finally
                {
                    // Clears the guard. Any new-bill command queued above may run on the main
                    // thread after this point.
                    if (this.IsRunning == true) { this.IsRunning = false; }
                }
            });
        }

        /// <summary>
        /// Stores the table and its bills, then opens the long-press popup directly on the calling
        /// thread. A missing popup throws, and the error is tracked. Delay(0) only gives the method
        /// something to await.
        /// </summary>
        public async Task TableLongPress(cls_WaiterTable u_Table)
        {
            ZalvonoException tmp_Exception = ZalvonoException.GetDefault();

            try
            {
                this.Table = u_Table;

                Syncfusion.XForms.PopupLayout.SfPopupLayout tmp_Popup = this._Page.FindByName("fro_Popup_Bills_LongPress") as Syncfusion.XForms.PopupLayout.SfPopupLayout;
                this.Bills = u_Table.BillsOpen;
                tmp_Popup.Show(false);

                await Task.Delay(0);
            }
            catch (Exception ex2)
            {
                this._AppEngine.TrackError(ex2, TraceEventType.Error, 3, string.Format("{0} - {1}: {2}.", CONST_ClassName, "TableLongPress", ex2.Message), showCrashAlert: true);
            }
        }

        /// <summary>
        /// Loads the chosen bill and opens the bill page on success. It returns at once if
        /// IsRunning is set. The popup commands that call this do not set IsRunning before the
        /// call.
        /// </summary>
        private async Task z_BillLoad(cls_BillOpen u_BillOpen)
        {
            //-> Prebieha iná obsluha.
            if (this.IsRunning == true) { return; }

            await Task.Run(async () =>
            {
                ZalvonoException tmp_Exception = ZalvonoException.GetDefault();
                this.IsRunning = true;

                try
                {
                    //-> KASA Načítanie vybraného účtu.
                    Task<ZalvonoException> tmp_TaskResultLoad =
                        this._AppEngine.RunTimeData.BillFeatures.BillLoad(u_CheckIsBusy: true, u_IDNum: u_BillOpen.IDNum, u_IgnoreValidation: false);

                    // Blocks the pool thread until the load returns. BillLoad is asked to check
                    // busy state and to keep validation on.
                    tmp_TaskResultLoad.Wait();

                    if (tmp_TaskResultLoad.Result.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () => { await this._Page.DisplayAlert("GARVETRA", message: tmp_TaskResultLoad.Result.Message, cancel: "OK"); });
                    }
                    else
                    {
                        // Navigation is awaited, so IsRunning stays set until the page change
                        // completes.
                        await this._AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.Waiter_Bill, true);
                    }
                }
                catch (Exception ex2)
                {
                    this._AppEngine.TrackError(ex2, TraceEventType.Error, 3, string.Format("{0} - {1}: {2}.", CONST_ClassName, "BillLoad", ex2.Message), showCrashAlert: true);
                }
                finally
                {
                    this.IsRunning = false;
                }
            });
        }


        /// <summary>
        /// Creates a bill for Table's BillOpenDefinition.IDNum, with a sub-bill name if one is
        /// given, and on success moves to the category menu. If Table is null, the call throws, and
        /// the error is tracked.
        /// </summary>
        private Task z_BillNew(string u_SubBillName = null)
        {
            return Task.Run(() =>
            {
                ZalvonoException myEx = ZalvonoException.GetDefault();

                try
                {
                    this.IsRunning = true;

                    myEx = this._AppEngine.RunTimeData.BillFeatures.BillNew(this.Table.BillOpenDefinition.IDNum, u_SubBillName: u_SubBillName);

                    if (myEx.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () => { await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK"); });
                    }
                    else
                    {
                        // The GoPage task is not awaited here, so the finally block can clear
                        // IsRunning before navigation finishes.
                        this._AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.Waiter_CategoryMenu, true);
                    }
                }
                catch (Exception ex2)
                {
                    this._AppEngine.TrackError(ex2, TraceEventType.Error, 3, string.Format("{0} - {1}: {2}.", CONST_ClassName, "BillNew", ex2.Message), showCrashAlert: true);
                }
                finally
                {
                    this.IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Runs on the caller's thread without Task.Run. BillDelete is called synchronously, and on
        /// failure its message is shown. On success this method only completes.
        /// </summary>
        private async Task z_BillDelete(cls_BillOpen u_BillOpen)
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();

            try
            {
                this.IsRunning = true;

                myEx = this._AppEngine.RunTimeData.BillFeatures.BillDelete(true, u_BillOpen);

                if (myEx.Result == false)
                {
                    Device.BeginInvokeOnMainThread(async () => { await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK"); });
                }
                else
                {
                    await Task.Delay(0);
                }
            }
            catch (Exception ex2)
            {
                this._AppEngine.TrackError(ex2, TraceEventType.Error, 3, string.Format("{0} - {1}: {2}.", CONST_ClassName, "BillDelete", ex2.Message), showCrashAlert: true);
            }
            finally
            {
                this.IsRunning = false;
            }
        }

        /// <summary>
        /// Merges the bill with the given IDNum through BillMerge. On success it reloads open
        /// bills, opens the bill page without awaiting it, and returns the page to normal mode. On
        /// failure UserAction stays BillOpenMerge, so another bill can be chosen.
        /// </summary>
        private Task z_BillMerge(long u_BillOpen_IDNum)
        {
            return Task.Run(() =>
            {
                ZalvonoException myEx = ZalvonoException.GetDefault();

                try
                {
                    // An IDNum of 0 queues an alert, and execution continues into BillMerge with
                    // 0.
                    if (u_BillOpen_IDNum == 0) { Device.BeginInvokeOnMainThread(async () => { await this._Page.DisplayAlert("GARVETRA", message: "Otvorený účet nebol vybraný.", cancel: "OK"); }); }

                    this.IsRunning = true;

                    myEx = this._AppEngine.RunTimeData.BillFeatures.BillMerge(true, u_BillOpen_IDNum);

                    if (myEx.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () => { await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK"); });
                    }
                    else
                    {
                        //-> Load open bills.
                        this._AppEngine.RunTimeData.LoadBillsOpen(true, true, true, false);

                        //-> Go to page.
                        this._AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.Waiter_Bill, true);

                        //-> Zmazanie indikátora.
                        z_PageModeIndicatorClear();
                    }
                }
                catch (Exception ex2)
                {
                    this._AppEngine.TrackError(ex2, TraceEventType.Error, 3, string.Format("{0} - {1}: {2}.", CONST_ClassName, "BillMerge", ex2.Message), showCrashAlert: true);
                }
                finally
                {
                    this.IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Moves the open bill to the table whose definition IDNum is given. It is skipped if
        /// IsRunning is set. On failure, UserAction stays BillOpenMoveToOtherTable, so the waiter
        /// can tap another table.
        /// </summary>
        private async Task z_BillMoveOtherTable(long u_BillOpenDefinition_IDNum)
        {
            ZalvonoException myEx = ZalvonoException.GetDefault();

            //-> Prebieha iná obsluha.
            if (this.IsRunning == true) { return; }

            await Task.Run(async () =>
            {
                try
                {
                    // As in z_BillMerge, an IDNum of 0 queues an alert but still reaches
                    // BillMoveToOtherTable.
                    if (u_BillOpenDefinition_IDNum == 0) { Device.BeginInvokeOnMainThread(async () => { await this._Page.DisplayAlert("GARVETRA", message: "Stôl nebol vybraný.", cancel: "OK"); }); }

                    this.IsRunning = true;

                    myEx = this._AppEngine.RunTimeData.BillFeatures.BillMoveToOtherTable(true, u_BillOpenDefinition_IDNum);

                    if (myEx.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () => { await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK"); });
                    }
                    else
                    {
                        //-> Load open bills.
                        this._AppEngine.RunTimeData.LoadBillsOpen(u_CheckIsBusy: true, u_LoadBillOpen: true, u_LoadBillOpenDefinition: false, u_AlwaysRefreshUI: true);

                        //-> Go to page.
                        await this._AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.Waiter_Bill, true);

                        //-> Zmazanie indikátora.
                        z_PageModeIndicatorClear();
                    }
                }
                catch (Exception ex2)
                {
                    this._AppEngine.TrackError(ex2, TraceEventType.Error, 3, string.Format("{0} - {1}: {2}.", CONST_ClassName, "BillMoveOtherTable", ex2.Message), showCrashAlert: true);
                }
                finally
                {
                    this.IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Navigates to the login page first and only then logs out the engine with false.
        /// Exceptions from either step are tracked, not rethrown.
        /// </summary>
        public async Task Logout()
        {
            try
            {
                await this._AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.Waiter_WelcomeLogin, true);
                this._AppEngine.Logout(false);
            }
            catch (Exception ex2)
            {
                this._AppEngine.TrackError(ex2, TraceEventType.Error, 3, string.Format("{0} - {1}: {2}.", CONST_ClassName, "GoBack (Logout)", ex2.Message), showCrashAlert: true);
            }
        }

        /// <summary>
        /// Only the move and merge actions change the page. Both copy the action and its
        /// PageModeText and show the indicator. Any other action is ignored, so the current mode
        /// stays until z_PageModeIndicatorClear runs.
        /// </summary>
        private void eh_UserActions(cls_UserActionEventArgs u_UserActionEventArgs)
        {
            if (u_UserActionEventArgs.UserAction == cls_UserActionEventArgs.enm_UserAction.BillOpenMoveToOtherTable)
            {
                this.UserAction = u_UserActionEventArgs.UserAction;
                this.PageModeText = u_UserActionEventArgs.PageModeText;
                this.PageModeIndicatorVisible = true;
            }
            else if (u_UserActionEventArgs.UserAction == cls_UserActionEventArgs.enm_UserAction.BillOpenMerge)
            {
                this.UserAction = u_UserActionEventArgs.UserAction;
                this.PageModeText = u_UserActionEventArgs.PageModeText;
                this.PageModeIndicatorVisible = true;
            }
        }
    }
}
