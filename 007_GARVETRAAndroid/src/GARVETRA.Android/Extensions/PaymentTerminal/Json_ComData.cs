namespace GARVETRA.Droid.Extensions.PaymentTerminal
{
    /// <summary>
    /// Transaction Types
    /// </summary>
    public enum enm_TransactionType
    {
        /// <summary>
        /// Sale
        /// </summary>
        Sale = 1,
        /// <summary>
        /// Void
        /// </summary>
        Void = 2,
        /// <summary>
        /// Close Batch
        /// </summary>
        CloseBatch = 4
    }

    /// <summary>
    /// Transaction States
    /// </summary>
    public enum enm_TransactionState
    {
        CREATED = 1,
        STARTED = 2,
        INIT_ERROR = 3,
        IN_PROGRESS = 5,
        COMPLETED = 6,
        CANCELLED = 7,
        ERROR = 8
    }

    /// <summary>
    /// Response Codes
    /// </summary>
    public enum enm_ResponseCode
    {
        /// <summary>
        /// Success
        /// </summary>
        RESP_000 = 0,
        /// <summary>
        /// Wrong Password
        /// </summary>
        RESP_001 = 1,
        /// <summary>
        /// Miss Configuration
        /// </summary>
        RESP_002 = 2,
        /// <summary>
        /// Device Not Found
        /// </summary>
        RESP_003 = 3,
        /// <summary>
        /// Method Not Supported
        /// </summary>
        RESP_004 = 4,
        /// <summary>
        /// Tid And Merchant Is Wrong
        /// </summary>
        RESP_005 = 5,
        /// <summary>
        /// Invalid Data Type
        /// </summary>
        RESP_006 = 6,
        /// <summary>
        /// Invalid Data
        /// </summary>
        RESP_007 = 7,
        /// <summary>
        /// Duplicate Request
        /// </summary>
        RESP_008 = 8,
        /// <summary>
        /// Invalid Id
        /// </summary>
        RESP_009 = 9,
        /// <summary>
        /// Operation Denied
        /// </summary>
        RESP_010 = 10,
        /// <summary>
        /// Action Error Please Try Again
        /// </summary>
        RESP_050 = 50,
        /// <summary>
        /// Failed To Contact Card Scheme
        /// </summary>
        RESP_051 = 51,
        /// <summary>
        /// Bank Unreachable
        /// </summary>
        RESP_052 = 52,
        /// <summary>
        /// Invalid Card
        /// </summary>
        RESP_053 = 53,
        /// <summary>
        /// Unable To Contact Bank
        /// </summary>
        RESP_054 = 54,
        /// <summary>
        /// Invalid Expiry Date
        /// </summary>
        RESP_055 = 55,
        /// <summary>
        /// Failed To Contact Card Scheme
        /// </summary>
        RESP_056 = 56,
        /// <summary>
        /// Swipe Insert Card
        /// </summary>
        RESP_057 = 57,
        /// <summary>
        /// Application Not Available
        /// </summary>
        RESP_058 = 58,
        /// <summary>
        /// Amount Txt 0
        /// </summary>
        RESP_059 = 59,
        /// <summary>
        /// Invalid Tax Amount
        /// </summary>
        RESP_060 = 60,
        /// <summary>
        /// Convenience Fee Not Allowed
        /// </summary>
        RESP_061 = 61,
        /// <summary>
        /// Invalid Dual Pricing Data
        /// </summary>
        RESP_062 = 62,
        /// <summary>
        /// Acceptable For Credit
        /// </summary>
        RESP_063 = 63,
        /// <summary>
        /// Amount Below Minimum Limit
        /// </summary>
        RESP_064 = 64,
        /// <summary>
        /// Amount Exceeds Max Limit
        /// </summary>
        RESP_065 = 65,
        /// <summary>
        /// Tips Not Allowed On This Trn
        /// </summary>
        RESP_066 = 66,
        /// <summary>
        /// Tip Ratio Mismatched
        /// </summary>
        RESP_067 = 67,
        /// <summary>
        /// Support Tip Highest Tipratio
        /// </summary>
        RESP_068 = 68,
        /// <summary>
        /// Void Amount Mismatched
        /// </summary>
        RESP_069 = 69,
        /// <summary>
        /// Void Amount Illegal
        /// </summary>
        RESP_070 = 70,
        /// <summary>
        /// Preauthed Txn Legal
        /// </summary>
        RESP_071 = 71,
        /// <summary>
        /// Preauthed Amout Mismatched
        /// </summary>
        RESP_072 = 72,
        /// <summary>
        /// Void Nobe Match Accvouche
        /// </summary>
        RESP_073 = 73,
        /// <summary>
        /// Voucher No Mustbe Insertput
        /// </summary>
        RESP_074 = 74,
        /// <summary>
        /// Has Preauthed
        /// </summary>
        RESP_075 = 75,
        /// <summary>
        /// Failed To Contact Card Scheme
        /// </summary>
        RESP_076 = 76,
        /// <summary>
        /// Invalid Amount Adjusted
        /// </summary>
        RESP_077 = 77,
        /// <summary>
        /// Not Completed Yet
        /// </summary>
        RESP_078 = 78,
        /// <summary>
        /// Batch Nod Exist
        /// </summary>
        RESP_079 = 79,
        /// <summary>
        /// Batch That Content Nont Be Empty
        /// </summary>
        RESP_080 = 80,
        /// <summary>
        /// Unable To Expand Debit Card Scheme
        /// </summary>
        RESP_081 = 81,
        /// <summary>
        /// Can Only Void
        /// </summary>
        RESP_082 = 82,
        /// <summary>
        /// Invalid Verify Otp
        /// </summary>
        RESP_083 = 83,
        /// <summary>
        /// Invalid Otp That
        /// </summary>
        RESP_084 = 84,
        /// <summary>
        /// Otp That Has Been Reached
        /// </summary>
        RESP_085 = 85,
        /// <summary>
        /// Failed To Contact Card Scheme
        /// </summary>
        RESP_086 = 86,
        /// <summary>
        /// Banking Card Scheme Fail Please Try Agahinc
        /// </summary>
        RESP_087 = 87,
        /// <summary>
        /// This Functionality Is Not Activated
        /// </summary>
        RESP_088 = 88,
        /// <summary>
        /// Ccnot Contact Bank Call Acquisition Host
        /// </summary>
        RESP_089 = 89,
        /// <summary>
        /// Pincode Invalid
        /// </summary>
        RESP_090 = 90,
        /// <summary>
        /// Contact Contactless Trx Min Ticket Size Exceed
        /// </summary>
        RESP_091 = 91,
        /// <summary>
        /// Terminal That Not Configured
        /// </summary>
        RESP_092 = 92,
        /// <summary>
        /// Not Allowed Trx Holidav
        /// </summary>
        RESP_093 = 93,
        /// <summary>
        /// Can Not Void This Txn
        /// </summary>
        RESP_094 = 94,
        /// <summary>
        /// Card Is Not Credit
        /// </summary>
        RESP_095 = 95,
        /// <summary>
        /// Can Not Refund This Card
        /// </summary>
        RESP_096 = 96,
        /// <summary>
        /// Can Not Refund This Trx
        /// </summary>
        RESP_097 = 97,
        /// <summary>
        /// Txn When Effec Date
        /// </summary>
        RESP_098 = 98,
        /// <summary>
        /// Only Card Sta Aid
        /// </summary>
        RESP_099 = 99,
        /// <summary>
        /// Subscription Has Been Created
        /// </summary>
        RESP_100 = 100,
        /// <summary>
        /// Subscription Anyreadv Created
        /// </summary>
        RESP_101 = 101,
        /// <summary>
        /// Card No Exists
        /// </summary>
        RESP_102 = 102,
        /// <summary>
        /// Card Not Support Productcode
        /// </summary>
        RESP_103 = 103,
        /// <summary>
        /// Payment After Effec Date
        /// </summary>
        RESP_104 = 104,
        /// <summary>
        /// Payment Only
        /// </summary>
        RESP_105 = 105,
        /// <summary>
        /// Subscr Date Invalid
        /// </summary>
        RESP_106 = 106,
        /// <summary>
        /// Create Stanle Today
        /// </summary>
        RESP_107 = 107,
        /// <summary>
        /// Not Allowed To Pav Today
        /// </summary>
        RESP_108 = 108,
        /// <summary>
        /// Subscr Not Found
        /// </summary>
        RESP_109 = 109,
        /// <summary>
        /// Not Allowed Pay Cancel
        /// </summary>
        RESP_110 = 110,
        /// <summary>
        /// Subscr Entitled Sub
        /// </summary>
        RESP_111 = 111,
        /// <summary>
        /// Card Scheme Dast
        /// </summary>
        RESP_112 = 112,
        /// <summary>
        /// Service Unavaltable
        /// </summary>
        RESP_113 = 113,
        /// <summary>
        /// Only Payment I
        /// </summary>
        RESP_115 = 115,
        /// <summary>
        /// Host Esceptlor Card Scheme
        /// </summary>
        RESP_120 = 120,
        /// <summary>
        /// Card Scheme Down Or Timeout
        /// </summary>
        RESP_121 = 121,
        /// <summary>
        /// Return From Emv
        /// </summary>
        RESP_122 = 122,
        /// <summary>
        /// Esceptlon Failed To Void Invoice
        /// </summary>
        RESP_130 = 130,
        /// <summary>
        /// Failed To Refund Invoice Cancels
        /// </summary>
        RESP_131 = 131,
        /// <summary>
        /// Failed To Scratch And Disconnected
        /// </summary>
        RESP_132 = 132,
        /// <summary>
        /// Failed To Scratch By Reversal
        /// </summary>
        RESP_133 = 133,
        /// <summary>
        /// Doble Reverse
        /// </summary>
        RESP_134 = 134,
        /// <summary>
        /// Card Declined By  Issuer Bank
        /// </summary>
        RESP_150 = 150,
        /// <summary>
        /// Pln Inquiry Fail
        /// </summary>
        RESP_200 = 200,
        /// <summary>
        /// Pln Customer Inactive Blocked
        /// </summary>
        RESP_201 = 201,
        /// <summary>
        /// Pln Awluuh Not Found
        /// </summary>
        RESP_202 = 202,
        /// <summary>
        /// Have You Way
        /// </summary>
        RESP_203 = 203,
        /// <summary>
        /// Pln Inquiry Meter Is Larger Than Pln Token
        /// </summary>
        RESP_204 = 204,
        /// <summary>
        /// Product Code Invalid
        /// </summary>
        RESP_205 = 205,
        /// <summary>
        /// Productlistnot Found
        /// </summary>
        RESP_206 = 206,
        /// <summary>
        /// Iccid Nank Found
        /// </summary>
        RESP_207 = 207,
        /// <summary>
        /// Unregister Pln Customer
        /// </summary>
        RESP_208 = 208,
        /// <summary>
        /// Meter
        /// </summary>
        RESP_209 = 209,
        /// <summary>
        /// Api Transactionnot Allowed
        /// </summary>
        RESP_251 = 251,
        /// <summary>
        /// Whitelist Ip Address Failed
        /// </summary>
        RESP_400 = 400,
        /// <summary>
        /// Customer Ip Address Info Not Found
        /// </summary>
        RESP_401 = 401,
        /// <summary>
        /// Msisdn Not Found
        /// </summary>
        RESP_402 = 402,
        /// <summary>
        /// Wrong Ip Address
        /// </summary>
        RESP_403 = 403,
        /// <summary>
        /// Contact Has Been Sent
        /// </summary>
        RESP_404 = 404,
        /// <summary>
        /// Email Is Required
        /// </summary>
        RESP_405 = 405,
        /// <summary>
        /// Email Contact Id Mismatch
        /// </summary>
        RESP_406 = 406,
        /// <summary>
        /// Saf Is Receiving All
        /// </summary>
        RESP_407 = 407,
        /// <summary>
        /// No Space Min Is Required Clear The Data
        /// </summary>
        RESP_408 = 408,
        /// <summary>
        /// Bri Terminal Configured Not Found
        /// </summary>
        RESP_800 = 800,
        /// <summary>
        /// Bri Terminal Longitude Doesn Match
        /// </summary>
        RESP_801 = 801,
        /// <summary>
        /// Bri Terminal ChallengecHallenge Doesn Match
        /// </summary>
        RESP_802 = 802,
        /// <summary>
        /// Too Many Transaction In A Day
        /// </summary>
        RESP_809 = 809,
        /// <summary>
        /// Trx Amount Exceed From Limit
        /// </summary>
        RESP_810 = 810,
        /// <summary>
        /// Trx Amount Exceed To Limit
        /// </summary>
        RESP_811 = 811,
        /// <summary>
        /// Bri Merchant Already Locked
        /// </summary>
        RESP_820 = 820,
        /// <summary>
        /// Bri Merchant Data Not Found
        /// </summary>
        RESP_821 = 821,
        /// <summary>
        /// Batch Record Is Empty
        /// </summary>
        RESP_870 = 870,
        /// <summary>
        /// Batch Record Is Pending
        /// </summary>
        RESP_871 = 871,
        /// <summary>
        /// Detail Field Error
        /// </summary>
        RESP_877 = 877,
        /// <summary>
        /// Invalid Requiest Forman
        /// </summary>
        RESP_878 = 878,
        /// <summary>
        /// Invalid Configurationpreventhefice
        /// </summary>
        RESP_880 = 880,
        /// <summary>
        /// Skip Duplicate Validation
        /// </summary>
        RESP_881 = 881,
        /// <summary>
        /// System Error
        /// </summary>
        RESP_898 = 898,
        /// <summary>
        /// Internal Error
        /// </summary>
        RESP_899 = 899,
        /// <summary>
        /// Invalid Argument
        /// </summary>
        RESP_900 = 900,
        /// <summary>
        /// Card Not Allowed
        /// </summary>
        RESP_901 = 901,
        /// <summary>
        /// Currency Notallowed Due Theaw
        /// </summary>
        RESP_902 = 902,
        /// <summary>
        /// Missing Mandatory Data
        /// </summary>
        RESP_903 = 903,
        /// <summary>
        /// Error System Database
        /// </summary>
        RESP_904 = 904,
        /// <summary>
        /// Invalid Trx Type
        /// </summary>
        RESP_905 = 905,
        /// <summary>
        /// Data Not Match
        /// </summary>
        RESP_906 = 906,
        /// <summary>
        /// Empty File Or No Record
        /// </summary>
        RESP_907 = 907,
        /// <summary>
        /// Database Connection Failed
        /// </summary>
        RESP_908 = 908,
        /// <summary>
        /// Database Error
        /// </summary>
        RESP_909 = 909,
        /// <summary>
        /// Data Not Match
        /// </summary>
        RESP_910 = 910,
        /// <summary>
        /// Provider Down
        /// </summary>
        RESP_911 = 911,
        /// <summary>
        /// Api Notallowed
        /// </summary>
        RESP_912 = 912,
        /// <summary>
        /// Invalid Distance Or
        /// </summary>
        RESP_950 = 950,
        /// <summary>
        /// Invalid Distance
        /// </summary>
        RESP_951 = 951,
        /// <summary>
        /// Location Error
        /// </summary>
        RESP_952 = 952,
        /// <summary>
        /// Device Registred Period Invalid
        /// </summary>
        RESP_953 = 953,
        /// <summary>
        /// Cannot Register Device Without Fing
        /// </summary>
        RESP_954 = 954
    }

    /// <summary>
    /// Result Codes
    /// </summary>
    public enum enm_ResultCode
    {
        /// <summary>
        /// SUCCESS = 0
        /// </summary>
        ECR_SUCCESS = 0,
        /// <summary>
        /// FAILED = -1
        /// </summary>
        ECR_FAILED = -1,
        /// <summary>
        /// TRANSACTIONID_INVALID = -2
        /// </summary>
        ECR_TRANSACTIONID_INVALID = -2,
        /// <summary>
        /// TRANSACTION_NOT_FOUND = -3
        /// </summary>
        ECR_TRANSACTION_NOT_FOUND = -3,
        /// <summary>
        /// TRANSACTION_DECLINE = -4
        /// </summary>
        ECR_TRANSACTION_DECLINE = -4,
        /// <summary>
        /// TRANSACTION_ALREADY_VOIDED = -5
        /// </summary>
        ECR_TRANSACTION_ALREADY_VOIDED = -5,
        /// <summary>
        /// PARAMETER_INVALID = -6
        /// </summary>
        ECR_PARAMETER_INVALID = -6,
        /// <summary>
        /// UNAUTHORIZED = -7
        /// </summary>
        ECR_UNAUTHORIZED = -7,
        /// <summary>
        /// NOT_ALLOWED = -8
        /// </summary>
        ECR_NOT_ALLOWED = -8,
        /// <summary>
        /// WRONG_STATUS = -9
        /// </summary>
        ECR_WRONG_STATUS = -9,
    }
}
