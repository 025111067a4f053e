// Solletia.Basic (the maker's base library, missing from the first commit): ZalvonoException, the result object of nearly every call, written from its callers.
using System;
using System.Text;

namespace Solletia.Basic.Exceptions
{
    /// <summary>
    /// Výsledok volania: Result, správa, číslo chyby, varovanie a údaje (napr. ID nového účtu).
    /// </summary>
    public class ZalvonoException : Exception
    {
        #region ' Enums '

        public enum enm_ExceptionTypes
        {
            ERR_Default = 0,
            Info = 1,
            SpecializedException = 2,
        }

        public enum enm_ErrorCodes
        {
            Error_WebService_Timeout = 9901,
            Error_WebService_CommunicationException = 9902,
            Error_WebService_NotSupported = 9903,
        }

        public enum enm_ExceptionCodes
        {
            WebService_NotReturnData = 9910,
        }

        #endregion

        #region ' Properties '

        private bool prp_Result;
        public bool Result { get => prp_Result; set => prp_Result = value; }

        private string prp_Message;
        public override string Message => prp_Message;

        private int prp_ErrNumber;
        public int ErrNumber => prp_ErrNumber;

        private bool prp_IsWarning;
        public bool IsWarning => prp_IsWarning;

        private object prp_ExceptionData;
        public object ExceptionData { get => prp_ExceptionData; set => prp_ExceptionData = value; }

        private enm_ExceptionTypes prp_ExceptionType;

        /// <summary>
        /// Druh záznamu pre log: chyba, varovanie alebo informácia (Info / úspech).
        /// </summary>
        public System.Diagnostics.TraceEventType TraceEventType => prp_IsWarning ? System.Diagnostics.TraceEventType.Warning : (prp_Result || prp_ExceptionType == enm_ExceptionTypes.Info) ? System.Diagnostics.TraceEventType.Information : System.Diagnostics.TraceEventType.Error;

        #endregion

        private ZalvonoException(bool u_Result, string u_Message, int u_ErrNumber, enm_ExceptionTypes u_ExceptionType, object u_ExceptionData, Exception u_InnerException)
            : base(u_Message, u_InnerException)
        {
            prp_Result = u_Result;
            prp_Message = u_Message ?? string.Empty;
            prp_ErrNumber = u_ErrNumber;
            prp_ExceptionType = u_ExceptionType;
            prp_ExceptionData = u_ExceptionData;
        }

        #region ' Get '

        /// <summary>
        /// Predvolený výsledok (Result = false), volajúci ho po úspechu nastaví na true.
        /// </summary>
        public static ZalvonoException GetDefault()
        {
            return new ZalvonoException(false, string.Empty, 0, enm_ExceptionTypes.ERR_Default, null, null);
        }

        /// <summary>
        /// Úspešný výsledok, voliteľne so správou.
        /// </summary>
        public static ZalvonoException GetOK(string message = "")
        {
            return new ZalvonoException(true, message, 0, enm_ExceptionTypes.ERR_Default, null, null);
        }

        /// <summary>
        /// Chybový výsledok.
        /// </summary>
        public static ZalvonoException Get(string message, int iZalvonoExceptionTypeException = 0, enm_ExceptionTypes u_ExceptionType = enm_ExceptionTypes.ERR_Default, object u_ExceptionData = null)
        {
            return new ZalvonoException(false, message, iZalvonoExceptionTypeException, u_ExceptionType, u_ExceptionData, null);
        }

        /// <summary>
        /// Chybový výsledok s pôvodnou výnimkou.
        /// </summary>
        public static ZalvonoException Get(string message, Exception u_Exception)
        {
            return new ZalvonoException(false, message, 0, enm_ExceptionTypes.ERR_Default, null, u_Exception);
        }

        /// <summary>
        /// Chybový výsledok nad pôvodným výsledkom: číslo chyby a údaje zostávajú z pôvodného.
        /// </summary>
        public static ZalvonoException Get(string message, ZalvonoException u_ZalvonoException, params object[] u_Args)
        {
            string lc_Message = (u_Args != null && u_Args.Length > 0) ? string.Format(message, u_Args) : message;

            if (u_ZalvonoException == null)
                return Get(lc_Message);

            return new ZalvonoException(false, lc_Message, u_ZalvonoException.ErrNumber, u_ZalvonoException.prp_ExceptionType, u_ZalvonoException.ExceptionData, u_ZalvonoException);
        }

        /// <summary>
        /// Vyvolá výnimku so správou (volajúci ju zachytí).
        /// </summary>
        public static void Throw(string message, int iZalvonoExceptionTypeException = 0)
        {
            throw Get(message, iZalvonoExceptionTypeException);
        }

        #endregion

        #region ' Functions '

        /// <summary>
        /// Označí výsledok ako varovanie so správou, Result sa nemení.
        /// </summary>
        public void SetWarning(string message, int iZalvonoExceptionTypeException = 0)
        {
            prp_IsWarning = true;
            prp_Message = message ?? string.Empty;
            prp_ErrNumber = iZalvonoExceptionTypeException;
        }

        /// <summary>
        /// Správa spolu so správami vnorených výnimiek, každá na novom riadku.
        /// </summary>
        public string GetFullMessage()
        {
            StringBuilder lc_Text = new StringBuilder(this.Message);
            Exception lc_Inner = this.InnerException;

            while (lc_Inner != null)
            {
                if (string.IsNullOrEmpty(lc_Inner.Message) == false)
                {
                    if (lc_Text.Length > 0) lc_Text.Append(Environment.NewLine);
                    lc_Text.Append(lc_Inner.Message);
                }
                lc_Inner = lc_Inner.InnerException;
            }

            return lc_Text.ToString();
        }

        #endregion
    }
}
