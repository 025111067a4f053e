/*
 * Reacts to tab changes on the payment page. Selecting the last tab reloads hotel accounts into
 * their list. When NFC is enabled in user settings, the last tab also attaches the tag handler and
 * starts listening, and any other tab detaches it and stops. The tmp_NFCIsMapped flag, shared with
 * the main page file, keeps the handler from being attached twice.
 */
using System;
using System.Linq;
using System.Diagnostics;
using Xamarin.Forms;
using GARVETRA.Controls;
using Syncfusion.ListView.XForms;
using Plugin.NFC;
using Solletia.Basic;
using Solletia.Basic.Exceptions;
using Solletia.OBERON.Shared;

namespace GARVETRA.UI.WaiterPages.Bill;

public partial class WaiterPaymentPage : ContentPage
{
    async void fro_TabView_Main_SelectionChanged(System.Object sender, Syncfusion.XForms.TabView.SelectionChangedEventArgs e)
    {
        try
        {
            if (this.fro_TabView_Main?.Items == null)
                return;

            // Only the last tab triggers the load; with three tabs that means SelectedIndex 2,
            // since Count() - 1 is 2.
            if (this.fro_TabView_Main?.SelectedIndex == this.fro_TabView_Main?.Items?.Count() - 1)
            {
                var myEx = ZalvonoException.GetDefault();

                myEx = await this._AppEngine.RunTimeData.HotelAccountsFeatures.GetHotelAccounts();
                if (!myEx.Result)
                {
                    // On failure the returned Message is shown, and on success the list is
                    // rebound; both UI changes are dispatched to the main thread.
                    Device.BeginInvokeOnMainThread(async () => await Application.Current.MainPage.DisplayAlert("GARVETRA", myEx.Message, "OK"));
                }
                else
                {
                    Device.BeginInvokeOnMainThread(() => this.fro_ListView_HotelAccounts.ItemsSource = this._AppEngine.RunTimeData.HotelAccountsFeatures.Items);
                }
            }

            if (this._AppEngine.AppConfigurationGARVETRA.UserSettings.NFC_IsEnabled)
            {
                if (this.fro_TabView_Main?.SelectedIndex == this.fro_TabView_Main?.Items?.Count() - 1)
                {
                    // Without this guard, repeated visits to the last tab would add another
                    // OnMessageReceived subscription and run the handler once more per scanned
                    // tag.
                    if (!this.tmp_NFCIsMapped)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            this.tmp_NFCIsMapped = true;
                            CrossNFC.Current.OnMessageReceived += Current_OnMessageReceived;
                            if (CrossNFC.Current.IsAvailable)
                            {
                                CrossNFC.Current.StartListening();
                            }
                        });
                    }
                }
                else
                {
                    // Removing a handler that is not attached does nothing in C#, so this branch
                    // is harmless when nothing was mapped.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        this.tmp_NFCIsMapped = false;
                        CrossNFC.Current.StopListening();
                        CrossNFC.Current.OnMessageReceived -= Current_OnMessageReceived;
                    });
                }
            }
        }
        catch (Exception myEx)
        {
            // An exception escaping an async void handler cannot be caught by its caller, so it is
            // logged here instead.
            this._AppEngine.TrackError(myEx, System.Diagnostics.TraceEventType.Error, 3, $"fro_TabView_Main_SelectionChanged - {myEx.Message}.", true);
        }
    }
}
