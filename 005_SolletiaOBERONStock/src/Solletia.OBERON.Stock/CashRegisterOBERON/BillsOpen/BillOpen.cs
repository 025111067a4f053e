/*
 * Models an open bill and its line items as mutable data objects, with enums for the bill kind,
 * the payment transaction state, device trust and the payment a user asks for. BillOpen is an
 * abstract base for concrete bills. BillOpenItem wraps a shared DocumentItem plus printing and
 * separator data, and can deep-copy itself through Clone. Both classes raise PropertyChanged only
 * through OnPropertyChanged, and none of their auto-properties call it, so code that changes a
 * value must call it with the property name.
 */
using System;
using System.ComponentModel;

namespace Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen
{
    public abstract class BillOpen : INotifyPropertyChanged
    {
        public long IDNum { get; set; }
        public string ExternalGUID { get; set; }

        /// <summary>
        /// Delivery takes the value 2 by following BillOpen. Standard is an alias equal to BillOpen
        /// (1), so the two compare equal and can't be told apart once stored.
        /// </summary>
        public enum enm_BillOpenType : byte
        {
            /// <summary>
            ///     Klasická pokladňa v sklade
            /// </summary>
            CashRegisterDefault = 0,

            /// <summary>
            ///     Stôl v stolovej pokladni v sklade
            /// </summary>
            BillOpen = 1,

            /// <summary>
            ///     Bočná objednávka typu ROZNÁŠKA
            /// </summary>
            Delivery,
            Standard = BillOpen,
        }

        /// <summary>
        /// Values jump from 3 to 11 and 12 to match stored codes. Every later member is an alias:
        /// Approved, Complete and Success all equal Successful (3), and Error equals Rejected (11).
        /// </summary>
        public enum enm_PaymentInfo_TransactionState : byte
        {
            None = 0,
            InProgress = 1,
            Successful = 3,
            Rejected = 11,
            Storno = 12,
            Approved = Successful,
            Complete = Successful,
            Success = Successful,
            TransactionInProgress = InProgress,
            Process = InProgress,
            Error = Rejected,
        }

        /// <summary>
        /// Waiting, TrustWithError and Error reuse the values 0, 1 and 2, so a stored Waiting reads
        /// back the same as Default.
        /// </summary>
        public enum enm_DeviceTrustFlag : byte
        {
            Default = 0,
            Trusted = 1,
            Blocked = 2,
            Waiting = Default,
            TrustWithError = Trusted,
            Error = Blocked
        }

        /// <summary>
        /// Members are distinct powers of two, so combining them with bitwise OR gives a unique
        /// number, e.g. Cash | CreditCard = 3. The aliases after NoFiscalBill add no new values.
        /// </summary>
        public enum enm_IsUserRequiredPayment : int
        {
            None = 0,
            Cash = 1,
            CreditCard =  2,
            StationeryAndCash = 4,
            Other = 32,
            HotelAccount = 64,
            NoFiscalBill = 128,
            No = None,
            PaymentCard = CreditCard,
            PaidWithPaymentCard = CreditCard,
            PaidAtMakingOrder = Cash,
            Stationery = StationeryAndCash,
            AccountRoom = HotelAccount,
        }

        /// <summary>
        /// The null-conditional invoke makes a call with no subscribers do nothing. The name passed
        /// is not checked against real properties.
        /// </summary>
        public void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region Universal data (BillOpenDefinition, detail, payment)

        public BillOpen.enm_BillOpenType BillOpenType { get; set; } //enum
        public long IDNumBillOpenDefinition { get; set; }
        public string SalesPoint { get; set; }
        public DateTime DateTime { get; set; }

        public DateTime DateTime_Delivery { get; set; }
        public DateTime DateTime_LastUpdate { get; set; }

        public int Number { get; set; }
        public string Name { get; set; }
        public string SubBillName { get; set; }
        public decimal TotalPrice { get; set; } //Celková suma bez tipu


        /// <summary>
        /// Celková suma vrátane tipov
        /// </summary>
        public decimal TotalPriceWithTip
        {
            // Computed on every read and never stored, e.g. TotalPrice 100 with tips 5 and 2 gives
            // 107. No change notification is raised for it when its parts change.
            get { return TotalPrice + TipsService + TipsPreparation; }
        }

        public decimal TipsService { get; set; }
        public decimal TipsPreparation { get; set; }


        public string Notice { get; set; }
        public bool IsNewBillOpen { get; set; }
        public bool IsUserCallService { get; set; }

        public BillOpen.enm_IsUserRequiredPayment IsUserRequiredPayment { get; set; }

        public decimal PriceMaking_Discount { get; set; }
        public sbyte PriceMaking_PriceLevel { get; set; }

        public long BusinessPartner_IDNum { get; set; }
        public string BusinessPartner_Name { get; set; }
        public string BusinessPartner_Street { get; set; }
        public string BusinessPartner_City { get; set; }
        public string BusinessPartner_PostalCode { get; set; }
        public string BusinessPartner_Country { get; set; }
        public string BusinessPartner_Branch { get; set; }
        public string BusinessPartner_IN { get; set; }
        public string BusinessPartner_TAX { get; set; }
        public string BusinessPartner_VAT { get; set; }
        public string BusinessPartner_Phone { get; set; }
        public string BusinessPartner_EMail { get; set; }

        public BillOpen.enm_DeviceTrustFlag DeviceTrustFlag { get; set; }

        /// <summary>
        /// 3 úspěšná, 11 zamítnuto, 12 stornovana 
        /// </summary>
        public BillOpen.enm_PaymentInfo_TransactionState PaymentInfo_TransactionState { get; set; }

        public string PaymentInfo_TransactionID { get; set; }

        /// <summary>
        /// Informatívny chybový text
        /// </summary>
        public string PaymentInfo_Text { get; set; }
        public string UserAdd { get; set; }
        #endregion
    }

    public class BillOpenItem : INotifyPropertyChanged
    {
        public long IDNum { get; set; }
        public string ExternalGUID { get; set; }

        /// <summary>
        /// Clone copies this through DocumentItem.Clone, so a null value makes Clone fail and
        /// return null.
        /// </summary>
        public Shared.Common.Document.DocumentItem ItemValues { get; set; }

        #region Additional data

        public DateTime DateTime { get; set; }

        public int PrinterOrderFlag { get; set; }

        public string PrinterOrderNotice { get; set; }

        public bool CourseSeparatorAfter { get; set; }

        public bool SideDishSeparator { get; set; }

        public string UserAdd { get; set; }
        #endregion Additional data

        /// <summary>
        /// Vytvorí úplný klon objektu.
        /// Chyby ignoruje a vráti v tomto prípade null
        /// </summary>
        /// <returns>Vráti klon objektu</returns>
        public BillOpenItem Clone()
        {
            // Any exception is written to the console and swallowed, so callers get null instead
            // and must check for it.
            try
            {
                BillOpenItem temp = new BillOpenItem();

                temp.CourseSeparatorAfter = CourseSeparatorAfter;
                temp.SideDishSeparator = SideDishSeparator;
                temp.DateTime = DateTime;
                temp.ExternalGUID = ExternalGUID;
                temp.IDNum = IDNum;
                temp.PrinterOrderFlag = PrinterOrderFlag;
                temp.PrinterOrderNotice = PrinterOrderNotice;
                temp.UserAdd = UserAdd;
                // The other fields are value types or immutable strings and are assigned directly.
                // Only ItemValues gets its own copy, made in ClonSearchKey mode. PropertyChanged
                // handlers are not carried over to the clone.
                temp.ItemValues = ItemValues.Clone(Shared.Common.Document.DocumentItem.enm_FieldMappingMode.ClonSearchKey);
                return temp;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                return null;
            }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
