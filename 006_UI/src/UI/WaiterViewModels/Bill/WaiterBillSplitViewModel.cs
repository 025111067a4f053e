/*
 * Runs a bill-splitting screen in which the page binds to the commands here and each command
 * forwards to BillFeatures on the shared RunTimeData, which changes the open bill's per-item split
 * amounts. The view model holds no split state of its own: it re-reads BillOpen whenever
 * RunTimeData raises DataChanges with a bill-selected or bill-values event. Tapping an item adds
 * one to its split amount. Long-pressing stores the item and opens a popup whose three commands
 * clear, fill or type that stored item's split amount, so a long press must come before any popup
 * command. The constructor subscribes to DataChanges and Dispose unsubscribes.
 */
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using static GARVETRA.AppEngine.RunTimeData;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using static GARVETRA.AppEngine.RunTimeData.cls_DataChangesEventArgs;
using GARVETRA.Resources.Language;
using Solletia.Basic.Exceptions;
using Solletia.Basic;
using Solletia.OBERON.Stock;

namespace GARVETRA.UI.WaiterViewModels.Bill
{
    public class WaiterBillSplitViewModel : BaseViewModel, IDisposable
    {
        /// <summary>
        /// Passed to the base class and used as the prefix of every TrackError message in this
        /// class.
        /// </summary>
        private const string CONST_ClassName = "WaiterBillViewModel";
        private Command _BackCommand;
        private Command _BillItemTouchUpCommand;
        private Command _BillItemLongPressedCommand;
        private Command _PopupAmountSplitClearCommand;
        private Command _PopupAmountSplitSetAllCommand;
        private Command _PopupEditSplitAmountCommand;
        private Command _BillSpitCommand;
        /// <summary>
        /// Used both to look up the long-press popup by its name and to show alerts and the amount
        /// prompt, so it must be the page that holds a popup named fro_Popup_Items_LongPress.
        /// </summary>
        private ContentPage _Page = null;
        /// <summary>
        /// Set only by the long-press command and read by the three popup commands. It is null
        /// until the first long press and keeps its item after the popup closes.
        /// </summary>
        private cls_BillOpenItem lc_PopupSelectedBillItem = null;

        private cls_BillOpen prp_BillOpen = null;
        /// <summary>
        /// Every command property follows the same pattern: the private setter skips notification
        /// when the same instance is assigned, and each is assigned once in InitializeCommands.
        /// </summary>
        public ICommand BackCommand
        {
            get => _BackCommand;
            private set
            {
                if (Equals(_BackCommand, value))
                    return;
                _BackCommand = (Command)value;
                OnPropertyChanged(nameof(BackCommand));
            }
        }
        public ICommand BillItemTouchUpCommand
        {
            get => _BillItemTouchUpCommand;
            private set
            {
                if (Equals(_BillItemTouchUpCommand, value))
                    return;
                _BillItemTouchUpCommand = (Command)value;
                OnPropertyChanged(nameof(BillItemTouchUpCommand));
            }
        }
        public ICommand BillItemLongPressedCommand
        {
            get => _BillItemLongPressedCommand;
            private set
            {
                if (Equals(_BillItemLongPressedCommand, value))
                    return;
                _BillItemLongPressedCommand = (Command)value;
                OnPropertyChanged(nameof(BillItemLongPressedCommand));
            }
        }
        public ICommand PopupAmountSplitClearCommand
        {
            get => _PopupAmountSplitClearCommand;
            private set
            {
                if (Equals(_PopupAmountSplitClearCommand, value))
                    return;
                _PopupAmountSplitClearCommand = (Command)value;
                OnPropertyChanged(nameof(PopupAmountSplitClearCommand));
            }
        }
        public ICommand PopupAmountSplitSetAllCommand
        {
            get => _PopupAmountSplitSetAllCommand;
            private set
            {
                if (Equals(_PopupAmountSplitSetAllCommand, value))
                    return;
                _PopupAmountSplitSetAllCommand = (Command)value;
                OnPropertyChanged(nameof(PopupAmountSplitSetAllCommand));
            }
        }
        public ICommand PopupEditSplitAmountCommand
        {
            get => _PopupEditSplitAmountCommand;
            private set
            {
                if (Equals(_PopupEditSplitAmountCommand, value))
                    return;
                _PopupEditSplitAmountCommand = (Command)value;
                OnPropertyChanged(nameof(PopupEditSplitAmountCommand));
            }
        }

        public ICommand BillSpitCommand
        {
            get => _BillSpitCommand;
            private set
            {
                if (Equals(_BillSpitCommand, value))
                    return;
                _BillSpitCommand = (Command)value;
                OnPropertyChanged(nameof(BillSpitCommand));
            }
        }



        /// <summary>
        /// The order matters: commands are created first so bindings find them, then the handler is
        /// subscribed, and then it is called directly so BillOpen is filled at once instead of
        /// waiting for the next event. Any failure is tracked rather than thrown, so the object is
        /// still returned.
        /// </summary>
        public WaiterBillSplitViewModel(ContentPage u_Page, GARVETRA.AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                //Set basic data
                _Page = u_Page;
                InitializeCommands();
                _AppEngine.RunTimeData.DataChanges += eh_DataChanges;
                eh_DataChanges(new cls_DataChangesEventArgs(enm_DataChangeEvidence.ActiveBillOpenSelected));
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} WaiterBillItemsSplitViewModel - Constructor: {1}.", CONST_ClassName, ex.Message), showCrashAlert: true);
            }
        }

        /// <summary>
        /// Equality here is by reference. If the handler assigns the same bill instance again, no
        /// PropertyChanged is raised for BillOpen.
        /// </summary>
        public cls_BillOpen BillOpen
        {
            get => prp_BillOpen;
            set
            {
                if (prp_BillOpen == value)
                {
                    return;
                }

                prp_BillOpen = value;
                OnPropertyChanged(nameof(BillOpen));
            }
        }

        /// <summary>
        /// Wires each bindable command to its worker. The item commands take the bound
        /// cls_BillOpenItem as their parameter, while the popup commands act on
        /// lc_PopupSelectedBillItem.
        /// </summary>
        private void InitializeCommands()
        {
            BackCommand = new Command(async () => await GoBack());
            BillSpitCommand = new Command(async () => await z_BillSpitCommand());


            // Each tap asks BillFeatures to raise the tapped item's split amount by exactly 1.
            BillItemTouchUpCommand = new Command<cls_BillOpenItem>(async (cls_BillOpenItem sender) => await z_BillItemAmountIncrease(sender));

            BillItemLongPressedCommand = new Command<cls_BillOpenItem>((cls_BillOpenItem sender) =>
            {
                try
                {
                    // The item is stored before the popup is shown, so whichever popup command
                    // runs next applies to this item.
                    lc_PopupSelectedBillItem = sender;

                    // The popup is a view, so showing it is posted to the UI thread.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        (_Page.FindByName("fro_Popup_Items_LongPress") as Syncfusion.XForms.PopupLayout.SfPopupLayout).Show(false);

                        await Task.Delay(0);
                    });
                }
                catch (Exception ex)
                {
                    //Track Error
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - BillItemLongPressedCommand: {1}.", CONST_ClassName, ex.Message), showCrashAlert: true);
                }
            });


            // Clearing requests a split amount of 0 with min/max correction on, then closes the
            // popup.
            PopupAmountSplitClearCommand = new Command(async () =>
            {
                try
                {
                    await z_BillItemAmountSetAmountForSplit(lc_PopupSelectedBillItem, 0, true);
                    z_PopupMenuClose();
                }
                catch (Exception ex)
                {
                    //Track Error
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - BillItemLongPressedCommand: {1}.", CONST_ClassName, ex.Message), showCrashAlert: true);
                }
            });
            PopupAmountSplitSetAllCommand = new Command(async () =>
            {
                try
                {
                    // Setting all uses the item's own Amount_Unit as the target split amount, also
                    // with correction on.
                    await z_BillItemAmountSetAmountForSplit(lc_PopupSelectedBillItem, lc_PopupSelectedBillItem.ItemValues.Amount_Unit, true);
                    z_PopupMenuClose();
                }
                catch (Exception ex)
                {
                    //Track Error
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - BillItemLongPressedCommand: {1}.", CONST_ClassName, ex.Message), showCrashAlert: true);
                }
            });
            PopupEditSplitAmountCommand = new Command(async () =>
            {
                try
                {
                    // The prompt allows up to 10 characters on a numeric keyboard and starts
                    // empty. Xamarin.Forms returns null when the user cancels, and that case just
                    // closes the popup.
                    string result = await _Page.DisplayPromptAsync(AppResources.inputBox_BillItem_EnterAmount_Title, AppResources.inputBox_BillItem_EnterSplitAmount_Text, "OK", AppResources.msgBox_Close, null, maxLength: 10, keyboard: Keyboard.Numeric, initialValue: string.Empty);
                    if (result == null)
                    {
                        z_PopupMenuClose();
                        return;
                    }

                    // A non-numeric entry shows an alert and returns without closing the popup, so
                    // the menu stays open after the message.
                    if (!Numerics.IsNumeric(result))
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", $"Zadaná hodnota '{result}' nie je číslo.", "OK");
                        });

                        return;
                    }


                    // The typed value is passed with correction off, so BillFeatures receives it
                    // as entered. If BillFeatures rejects it, the rejection appears as an alert
                    // from z_BillItemAmountSetAmountForSplit.
                    decimal amount = Numerics.ValDec(result);
                    await z_BillItemAmountSetAmountForSplit(lc_PopupSelectedBillItem, amount, false);
                    z_PopupMenuClose();
                }

                catch (Exception ex)
                {
                    //Track Error
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - PopupEditSplitAmountCommand: {1}.", CONST_ClassName, ex.Message), showCrashAlert: true);
                }
            });
        }
        //********************************************* Private Class Functions **************************************************
        private void z_PopupMenuClose()
        {
            try
            {
                //Close Menu
                Device.BeginInvokeOnMainThread(() =>
                {
                    if ((_Page.FindByName("fro_Popup_Items_LongPress") as Syncfusion.XForms.PopupLayout.SfPopupLayout) is Syncfusion.XForms.PopupLayout.SfPopupLayout popupLayout)
                        popupLayout.Dismiss();

                    Task.Delay(0);
                });
            }
            catch (Exception ex)
            {
                //Track Error
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_PopupMenuClose: {1}.", CONST_ClassName, ex.Message), showCrashAlert: true);
            }
        }



        #region SubProcedures
        /// <summary>
        /// Only two events are handled, bill selected and bill values changed, and both re-read the
        /// same BillOpen from BillFeatures. Every other event is ignored. The assignment is posted
        /// to the UI thread because BillFeatures is called from Task.Run in this class, so any
        /// event it raises synchronously arrives on a pool thread.
        /// </summary>
        public void eh_DataChanges(cls_DataChangesEventArgs DataChangesEventArgs)
        {
            try
            {
                if (DataChangesEventArgs.DataChangeEvidence == enm_DataChangeEvidence.ActiveBillOpenSelected)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                        await Task.Delay(0);
                    });

                }
                if (DataChangesEventArgs.DataChangeEvidence == enm_DataChangeEvidence.ActiveBillOpenChangeValues)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        BillOpen = _AppEngine.RunTimeData.BillFeatures.BillOpen;
                        await Task.Delay(0);
                    });

                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs on a pool thread and checks two guards in order: an empty bill, then no items
        /// marked for splitting. Each guard shows its own alert and returns before IsRunning is
        /// set. For example, with three items whose split amounts are all 0, IsEmpty passes but
        /// GetCountItemsForSplit returns 0, so the second alert appears.
        /// </summary>
        private Task z_BillSpitCommand()
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = null;
                    myEx = ZalvonoException.GetDefault();

                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty == true)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendErr_BillIsEmpty, "OK");
                        });

                        return;
                    }

                    if (_AppEngine.RunTimeData.BillFeatures.BillOpen.GetCountItemsForSplit() == 0)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", AppResources.msg_BillSendSplitErr_NoSelectedItems, "OK");
                        });

                        return;
                    }



                    // IsRunning is true only around the split call and is reset on the normal path
                    // and in the catch.
                    this.IsRunning = true;

                    // BillFeatures reports its outcome through Result and Message on the returned
                    // ZalvonoException rather than by throwing, and a false Result shows Message
                    // to the user.
                    myEx = _AppEngine.RunTimeData.BillFeatures.BillSplitAndSend(true);
                    if (myEx.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }
                    else
                    {

                        // On success the screen leaves through the same navigation call that
                        // GoBack uses.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _AppEngine.GARVETRANavigation.GoBack(false);
                        });
                    }

                    this.IsRunning = false;
                }
                catch (Exception ex)
                {


                    //Track Error
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - BillSpitCommand: {1}.", CONST_ClassName, ex.Message), showCrashAlert: true);
                    this.IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Runs on a pool thread and requests an increase of 1 for the given item. For example, a
        /// split amount of 2 becomes 3 if BillFeatures accepts it. A refusal is shown as an alert
        /// with BillFeatures' message.
        /// </summary>
        private Task z_BillItemAmountIncrease(cls_BillOpenItem u_BillOpenItem)
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = null;
                    myEx = ZalvonoException.GetDefault();

                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemAmountSplitIncrease(u_BillOpenItem, 1);
                    if (myEx.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }


                }
                catch (Exception ex)
                {


                    //Track Error
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_BillItemAmountIncrease: {1}.", CONST_ClassName, ex.Message), showCrashAlert: true);
                }

                return;
            });
        }

        /// <summary>
        /// Shared by all three popup commands. u_CorrectMinMaxValue is true for clear and set-all
        /// and false for typed input, and it is passed straight to BillSplitSet. Failures from
        /// BillFeatures show its message, and thrown exceptions are tracked, so the awaiting
        /// command still goes on to close the popup.
        /// </summary>
        private Task z_BillItemAmountSetAmountForSplit(cls_BillOpenItem u_BillOpenItem, decimal u_Amount, bool u_CorrectMinMaxValue)
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = null;
                    myEx = ZalvonoException.GetDefault();

                    myEx = _AppEngine.RunTimeData.BillFeatures.BillItemAmountSplitSet(u_BillOpenItem, u_Amount, u_CorrectMinMaxValue);
                    if (myEx.Result == false)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                        });
                    }


                }
                catch (Exception ex)
                {
                    //Track Error
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_BillItemAmountSetAmoutForSplit: {1}.", CONST_ClassName, ex.Message), showCrashAlert: true);
                }

                return;
            });
        }



        #endregion

        /// <summary>
        /// Leaves the screen through the app navigation. Errors are tracked instead of propagated,
        /// so the bound BackCommand never faults.
        /// </summary>
        public async Task GoBack()
        {
            try
            {
                await _AppEngine.GARVETRANavigation.GoBack(false);
            }
            catch (Exception ex)
            {


                //Track Error
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - GoBack: {1}.", CONST_ClassName, ex.Message), showCrashAlert: true);
            }
        }



        #region IDisposable Support
        /// <summary>
        /// Makes every Dispose call after the first do nothing.
        /// </summary>
        private bool disposedValue = false; // To detect redundant calls
        /// <summary>
        /// The DataChanges unsubscribe runs whether disposing is true or false, and only the bill
        /// reference depends on disposing. disposedValue is set even when the unsubscribe throws,
        /// so a failed cleanup is not retried.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {


                    if (disposing)
                    {
                        // dispose managed state (managed objects).
                        prp_BillOpen = null;
                    }
                    _AppEngine.RunTimeData.DataChanges -= eh_DataChanges;
                }
                catch (Exception ex)
                {


                    //Track Error
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, ex.Message), showCrashAlert: true);
                }

                disposedValue = true;
            }
        }
        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            // Completes the standard dispose pattern after the managed cleanup in Dispose(true).
            GC.SuppressFinalize(this);
        }
        #endregion

    }
}
