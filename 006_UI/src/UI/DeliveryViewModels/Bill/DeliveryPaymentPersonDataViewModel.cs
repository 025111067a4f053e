/*
 * Collects the customer's name, phone, address, note, delivery time and agreement for a delivery
 * order, then writes them onto the open bill and continues to payment selection. The text fields
 * start from the delivery data saved in user settings, and each edit is written back and saved at
 * once, so the form comes up prefilled next time. The suggested delivery time is derived in the
 * constructor from the current delivery lead time. ButtonNext runs z_PersonData_Validation first
 * and copies the values onto the app engine's open bill only when every check passes.
 */
using Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen;
using GARVETRA.AppEngine;
using System;
using System.Windows.Input;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using System.Diagnostics;
using Solletia.OBERON.Stock.CashRegisterOBERON;
using static Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using Solletia.Basic;
using Solletia.Basic.Exceptions;
using System.Threading.Tasks;
using GARVETRA.Resources.Language;

namespace GARVETRA.UI.DeliveryViewModels.Bill
{
    public class DeliveryPaymentPersonDataViewModel : BaseViewModel
    {
        // local const
        private const string CONST_ClassName = "DeliveryPaymentWelcomeViewModel";


        // local variables
        private ICommand prp_BackCommand;
        private ICommand prp_ButtonNextCommand;
        private Xamarin.Forms.ContentPage _Page;
        private cls_BillOpen prp_BillOpen;
        /// <summary>
        /// Only the hours and minutes are used when the time is validated and copied onto the bill.
        /// </summary>
        private TimeSpan prp_DeliveryTime;
        private string prp_DeliveryPersonName;
        private string prp_DeliveryPhone;
        private string prp_DeliveryAddress;
        private string prp_OrderNote;
        /// <summary>
        /// Copied from the open bill once in the constructor, so later changes to the bill do not
        /// show up here.
        /// </summary>
        private Boolean prp_DeliveryIsPickUp;
        private Boolean prp_DeliveryUserAgreement;

        // Commands
        public ICommand BackCommand
        {
            get => prp_BackCommand;
            private set
            {
                if (object.Equals(prp_BackCommand, value)) return;
                prp_BackCommand = value;
                OnPropertyChanged(nameof(BackCommand));
            }
        }
        public ICommand ButtonNextCommand
        {
            get => prp_ButtonNextCommand;
            private set
            {
                if (object.Equals(prp_ButtonNextCommand, value)) return;
                prp_ButtonNextCommand = value;
                OnPropertyChanged(nameof(ButtonNextCommand));
            }
        }

        // Constructor
        public DeliveryPaymentPersonDataViewModel(Xamarin.Forms.ContentPage u_Page, GARVETRA.AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
                _Page = u_Page;
                InitializeCommands();
                // The backing fields are assigned directly so the setters, which save user
                // settings, do not run while the form is being filled.
                prp_DeliveryIsPickUp = _AppEngine.RunTimeData.BillFeatures.BillOpen.Delivery_IsPickUp;
                var a = DateTime.Now;
                // The suggested time is now plus the lead time plus 3 minutes, passed to
                // RoundMinute with step 5 and Ceiling; for example, at 12:01 with a 30-minute
                // lead, 12:34 is passed in.
                a = Solletia.Basic.DateAndTime.RoundMinute(a.AddMinutes(_AppEngine.RunTimeData.DeliveryTimeFeatures.ActualDeliveryTimeMinutes + 3), 5, Solletia.Basic.DateAndTime.enm_RoundingDirection.Ceiling);
                // Only the time of day is kept; ButtonNext later attaches today's date to it.
                this.DeliveryTime = a.TimeOfDay;
                prp_DeliveryPersonName = _AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.Name;
                prp_DeliveryPhone = _AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.Phone;
                prp_DeliveryAddress = _AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.Address;
                prp_OrderNote = _AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.OrderNote;
                prp_DeliveryUserAgreement = _AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.UserAgreement;
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Constructor: {ex.Message}.");
            }
        }

        // Properties
        public cls_BillOpen BillOpen
        {
            get => prp_BillOpen;
            set
            {
                if (prp_BillOpen == value) return;
                prp_BillOpen = value;
                OnPropertyChanged(nameof(BillOpen));
            }
        }

        public TimeSpan DeliveryTime
        {
            get => prp_DeliveryTime;
            set
            {
                if (prp_DeliveryTime == value) return;
                prp_DeliveryTime = value;
                OnPropertyChanged(nameof(DeliveryTime));
            }
        }


        public string DeliveryPersonName
        {
            get => prp_DeliveryPersonName;
            set
            {
                try
                {
                    // Each accepted change is copied into CustomerDeliveryData and user settings
                    // are saved straight away; any exception is ignored after the field has
                    // already been updated. Phone, address and note follow the same pattern.
                    if (prp_DeliveryPersonName == value) return;
                    prp_DeliveryPersonName = value;
                    OnPropertyChanged(nameof(DeliveryPersonName));
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.Name = prp_DeliveryPersonName;
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                }
                catch (Exception) { }
            }
        }
        public string DeliveryPhone
        {
            get => prp_DeliveryPhone;
            set
            {
                try
                {
                    if (prp_DeliveryPhone == value) return;
                    prp_DeliveryPhone = value;
                    OnPropertyChanged(nameof(DeliveryPhone));
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.Phone = prp_DeliveryPhone;
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                }
                catch (Exception) { }
            }
        }
        public string DeliveryAddress
        {
            get => prp_DeliveryAddress;
            set
            {
                try
                {
                    if (prp_DeliveryAddress == value) return;
                    prp_DeliveryAddress = value;
                    OnPropertyChanged(nameof(DeliveryAddress));
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.Address = prp_DeliveryAddress;
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                }
                catch (Exception) { }
            }
        }
        public string OrderNote
        {
            get => prp_OrderNote;
            set
            {
                try
                {
                    if (prp_OrderNote == value) return;
                    prp_OrderNote = value;
                    OnPropertyChanged(nameof(OrderNote));
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.OrderNote = prp_OrderNote;
                    _AppEngine.AppConfigurationGARVETRA.UserSettings.Save();
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Read-only and inverted: returns true when the bill is not a pickup and false for a
        /// pickup.
        /// </summary>
        public Boolean DeliveryIsPickUp
        {
            get
            {
                if (prp_DeliveryIsPickUp)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Its setter does not save; ButtonNext stores true only after validation, and validation
        /// requires the box to be checked.
        /// </summary>
        public Boolean DeliveryUserAgreement
        {
            get => prp_DeliveryUserAgreement;
            set
            {
                if (prp_DeliveryUserAgreement == value) return;
                prp_DeliveryUserAgreement = value;
                OnPropertyChanged(nameof(DeliveryUserAgreement));
            }
        }

        /// BUTTONS EVENTS
        // initialize Commands
        private void InitializeCommands()
        {
            // The async lambdas are not awaited by anyone, so each handler logs its own
            // exceptions.
            BackCommand = new Command(async () => await GoBack());
            ButtonNextCommand = new Command(async () => await ButtonNext());
        }

        // back button
        public async System.Threading.Tasks.Task GoBack()
        {
            try
            {
                await _AppEngine.GARVETRANavigation.GoBack(false);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - GoBack: {ex.Message}.");
            }
        }

        // main button
        private async System.Threading.Tasks.Task ButtonNext()
        {
            ZalvonoException myEx;
            try
            {
                myEx = z_PersonData_Validation();
                if (!myEx.Result)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                    });
                    return;
                }

                // After validation the form values are copied onto the shared open bill; the
                // person name goes to both SubBillName and BusinessPartner_Name.
                _AppEngine.RunTimeData.BillFeatures.BillOpen.IsNewBillOpen = true;
                _AppEngine.RunTimeData.BillFeatures.BillOpen.SubBillName = this.DeliveryPersonName;
                _AppEngine.RunTimeData.BillFeatures.BillOpen.BusinessPartner_Name = this.DeliveryPersonName;
                // The address is set only for deliveries, so a pickup bill keeps whatever address
                // it already had.
                if (_AppEngine.RunTimeData.BillFeatures.BillOpen.Delivery_IsPickUp)
                {

                }
                else
                {
                    _AppEngine.RunTimeData.BillFeatures.BillOpen.SetAddress(this.DeliveryAddress);
                }

                _AppEngine.RunTimeData.BillFeatures.BillOpen.BusinessPartner_Phone = this.DeliveryPhone;
                _AppEngine.RunTimeData.BillFeatures.BillOpen.Notice = this.OrderNote;
                // The delivery date is today at the chosen hour and minute with zero seconds, so a
                // chosen 12:35 becomes today at 12:35:00.
                _AppEngine.RunTimeData.BillFeatures.BillOpen.DateTime_Delivery = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, this.DeliveryTime.Hours, this.DeliveryTime.Minutes, 0);

                _AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.UserAgreement = true;
                // The agreement is saved through CustomerDeliveryData.Save, unlike the field
                // setters, which call UserSettings.Save.
                _AppEngine.AppConfigurationGARVETRA.UserSettings.CustomerDeliveryData.Save();
                await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.CustomerDelivery_PaymentSelect);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - ButtonNext: {ex.Message}.");
            }
        }

        // Validations
        private ZalvonoException z_PersonData_Validation()
        {
            ZalvonoException myEx = null;
            myEx = ZalvonoException.GetDefault();
            try
            {
                // The same bill checks as the order-info page come first, then the form fields in
                // this order: agreement, name, phone, address for deliveries, earliest time and
                // delivery hours; the first failure returns its message.
                if (BillOpen.IsRegistered)
                {
                    myEx = ZalvonoException.Get(AppResources.msg_BilRegisterErr_HasRegistered);
                    return myEx;
                }

                if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty)
                {
                    myEx = ZalvonoException.Get(AppResources.msg_BillSendErr_BillIsEmpty);
                    return myEx;
                }

                if (_AppEngine.RunTimeData.BillFeatures.BillOpen.Items.Count == 0)
                {
                    myEx = ZalvonoException.Get(AppResources.msg_BilRegisterErr_NoItems);
                    return myEx;
                }

                if (_AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum != 0)
                {
                    myEx = ZalvonoException.Get(AppResources.msg_Bill_Delivery_AlreadySend);
                    return myEx;
                }

                if (!this.DeliveryUserAgreement)
                {
                    myEx = ZalvonoException.Get(AppResources.msg_Bill_Delivery_Customer_UserAgreement);
                    return myEx;
                }

                // The name needs at least 6 characters and the phone at least 9, so a 5-character
                // name such as "abcde" is rejected.
                if (string.IsNullOrEmpty(this.DeliveryPersonName) || this.DeliveryPersonName.Length <= 5)
                {
                    myEx = ZalvonoException.Get(AppResources.msg_Bill_Delivery_Customer_NameIsEmpty);
                    return myEx;
                }

                if (string.IsNullOrEmpty(this.DeliveryPhone) || this.DeliveryPhone.Length <=8)
                {
                    myEx = ZalvonoException.Get(AppResources.msg_Bill_Delivery_Customer_PhoneIsEmpty);
                    return myEx;
                }

                if (_AppEngine.RunTimeData.BillFeatures.BillOpen.Delivery_IsPickUp)
                {

                }
                else
                {
                    // The address needs at least 6 characters and is checked only when the bill is
                    // not a pickup.
                    if (string.IsNullOrEmpty(this.DeliveryAddress) || this.DeliveryAddress.Length <= 5)
                    {
                        myEx = ZalvonoException.Get(AppResources.msg_Bill_Delivery_Customer_AddressIsEmpty);
                        return myEx;
                    }
                }

                TimeSpan actual = new TimeSpan(this.DeliveryTime.Hours, this.DeliveryTime.Minutes, 0);
                TimeSpan min;
                // The earliest allowed time is now plus the current lead time, cut to the minute,
                // and the comparison uses the time of day only. For example, at 12:01:40 with a
                // 30-minute lead the minimum is 12:31, so 12:30 fails and 12:31 passes.
                var a = DateTime.Now.AddMinutes(_AppEngine.RunTimeData.DeliveryTimeFeatures.ActualDeliveryTimeMinutes);
                min = new TimeSpan(a.Hour, a.Minute, 0);
                if (actual < min)
                {
                    myEx = ZalvonoException.Get(AppResources.msg_Bill_Delivery_Customer_TimeErr);
                    return myEx;
                }

                // The chosen time also has to fall within the configured delivery hours; if it
                // does not, that check's own result object is returned.
                myEx = _AppEngine.AppConfigurationGARVETRA.DeliverySettings.OrderDeliveryHoursValidate(_AppEngine, actual);
                if (!myEx.Result)
                {
                    return myEx;
                }

                // Reaching this point marks the object returned by the delivery-hours check as
                // passed.
                myEx.Result = true;
            }
            catch (Exception ex)
            {
                // An exception is logged and turned into a failed result carrying its message,
                // which ButtonNext then shows as an alert.
                _AppEngine.TrackError(ex, TraceEventType.Error, 1, $"{CONST_ClassName} - z_BillRegister_Validation: {ex.Message}.");
                myEx = ZalvonoException.Get(ex.Message);
            }

            return myEx;
        }
    }
}
