using System;

namespace Solletia.OBERON.Shared.BusinessPartners
{
    /// <summary>
    /// IsExceeded is stored, not computed from AllowedValue and the turnovers, so whoever fills
    /// this object must keep them consistent. Stock release turnover excludes VAT while the invoice
    /// turnovers include it, so don't add them directly. Amounts default to 0 and the name to null.
    /// </summary>
    public class BusinessPartnerCreditLimit
    {
        #region [ Public properties ]

        /// <summary>
        /// Nočží názo obchodného partnera.
        /// </summary>
        public string BusinessPartnerName { get; set; }

        /// <summary>
        /// Značý, či sa prekročil povolený limit.
        /// </summary>
        public Boolean IsExceeded { get; set; }

        /// <summary>
        /// Nočží povolenú sumu.
        /// </summary>
        public Decimal AllowedValue { get; set; }

        /// <summary>
        /// Nočží obrat z vydaných skladových výdajok, bez DPH.
        /// </summary>
        public Decimal Turnover_StockReleaseNotes { get; set; }

        /// <summary>
        /// Nočží obrat s DPH z faktúr.
        /// </summary>
        public Decimal Turnover_InvoiceIssued_Total { get; set; }

        /// <summary>
        /// Nočží obrat s DPH neuhradených faktúr.
        /// </summary>
        public Decimal Turnover_InvoiceIssued_Unpaid { get; set; }

        /// <summary>
        /// Nočží obrat s DPH po splatnosti z faktúr.
        /// </summary>
        public Decimal Turnover_InvoiceIssued_Expiration_Total { get; set; }

        /// <summary>
        /// Nočží obrat s DPH po splatnosti za uhradené faktúry.
        /// </summary>
        public Decimal Turnover_InvoiceIssued_ExpirationPaid { get; set; }

        /// <summary>
        /// Nočží obrat s DPH po splatnosti nezaplatených faktúr.
        /// </summary>
        public Decimal Turnover_InvoiceIssued_ExpirationUnpaidTotal { get; set; }

        /// <summary>
        /// Nočží dĺžku času po splatnosti faktúr.
        /// </summary>
        public Decimal InvoiceIssued_ExpirationDays { get; set; }
        #endregion [ Public properties ]
    }
}
