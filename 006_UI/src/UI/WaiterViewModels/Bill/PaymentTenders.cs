// PaymentTenders: missing from the first commit, written from its caller (WaiterPaymentViewModel).
using Solletia.Basic;
using Solletia.Basic.Exceptions;
using System;
using System.Collections.Generic;

namespace Solletia.OBERON.CashRegister.PaymentTypes
{
    /// <summary>
    /// Platidlá jednej platby (hotovosť, ceniny, karta): suma na úhradu, sumy zadané v platidlách a výdavok.
    /// Základné platidlo (DefaultTenderIndex) berie zvyšok sumy na úhradu a vydáva výdavok. Iné platidlo smie prekročiť
    /// zostatok na úhradu len s povoleným preplatením (ceniny), jeho preplatok sa nevracia.
    /// </summary>
    public class PaymentTenders
    {
        #region ' Enums '

        /// <summary>
        /// Zaokrúhlenie výdavku vydaného v platidle
        /// </summary>
        public enum enm_RoundingMode
        {
            /// <summary>Na najbližších 5 centov (hotovosť)</summary>
            RoundFiveCentsNearest = 0,
            /// <summary>Na najbližšiu poslednú desatinnú číslicu (cent)</summary>
            RoundEndDecimalNearest = 1
        }

        #endregion

        #region ' Properties '

        /// <summary>
        /// DefaultTenderIndex is a position in this list, so adding or clearing tenders can change
        /// which tender is the default or make the index invalid.
        /// </summary>
        private readonly List<PaymentTender> prp_Tenders = new List<PaymentTender>();
        public List<PaymentTender> Tenders => prp_Tenders;

        private decimal prp_AmountDue;
        public decimal AmountDue { get => prp_AmountDue; set => prp_AmountDue = value; }

        private string prp_CurrencyCode = string.Empty;
        public string CurrencyCode { get => prp_CurrencyCode; set => prp_CurrencyCode = value ?? string.Empty; }

        private int prp_DefaultTenderIndex;
        public int DefaultTenderIndex { get => prp_DefaultTenderIndex; set => prp_DefaultTenderIndex = value; }

        /// <summary>
        /// Výdavok: preplatenie sumy na úhradu, vydané v základnom platidle (najviac suma v ňom zadaná) a zaokrúhlené podľa neho.
        /// </summary>
        public decimal AmountChange
        {
            get
            {
                // Example: due 10.00, card 4.00, cash as the default tender with five-cent
                // rounding 7.03. The overpayment is 1.03, the cap is 7.03, and the change rounds
                // to 1.05.
                PaymentTender ls_DefaultTender = this.z_GetDefaultTender();
                // With no valid default tender, no change is given.
                if (ls_DefaultTender == null)
                {
                    return decimal.Zero;
                }

                decimal lc_Over = decimal.Zero;
                foreach (PaymentTender ls_Tender in this.prp_Tenders)
                {
                    lc_Over += ls_Tender.Entered;
                } // foreach
                lc_Over -= this.prp_AmountDue;
                if (lc_Over <= decimal.Zero)
                {
                    return decimal.Zero;
                }

                // Change never exceeds the amount entered in the default tender, because only that
                // tender pays change. Overpayment held in other tenders is kept.
                return z_Round(Math.Min(lc_Over, ls_DefaultTender.Entered), ls_DefaultTender.RoundingMode);
            }
        }

        #endregion

        #region ' Methods '

        /// <summary>
        /// Pridá platidlo. u_Description, u_SortOrder, u_PaymentTypeNumber a u_IsHidden táto aplikácia nepoužíva.
        /// </summary>
        public void AddTender(string u_Guid, string u_Name, string u_Description, decimal u_Entered, int u_SortOrder, bool u_OverTenderAllowed, enm_RoundingMode u_RoundingMode, int u_PaymentTypeNumber, bool u_IsHidden)
        {
            // Duplicate Guids are accepted. Lookups by Guid then always find the first match.
            this.prp_Tenders.Add(new PaymentTender(u_Guid, u_Name, u_OverTenderAllowed, u_RoundingMode, u_Entered));
        }

        /// <summary>
        /// Odstráni všetky platidlá.
        /// </summary>
        public void ClearTenders()
        {
            this.prp_Tenders.Clear();
        }

        /// <summary>
        /// Vynuluje sumy zadané v platidlách (suma na úhradu zostáva).
        /// </summary>
        public void ClearPrices()
        {
            foreach (PaymentTender ls_Tender in this.prp_Tenders)
            {
                ls_Tender.Entered = decimal.Zero;
            } // foreach
        }

        /// <summary>
        /// Poradie platidla, -1 ak nie je.
        /// </summary>
        public int IndexOf(string u_Guid)
        {
            return this.prp_Tenders.FindIndex(t => t.Guid == u_Guid);
        }

        /// <summary>
        /// Zadá sumu v platidle. u_DefaultTenderTakesRest: základné platidlo potom berie zvyšok sumy na úhradu.
        /// </summary>
        public ZalvonoException UpdateTender(string u_Guid, decimal u_Entered, bool u_DefaultTenderTakesRest)
        {
            ZalvonoException ls_ZalvonoException = ZalvonoException.GetDefault();
            try
            {
                int lc_Index = this.IndexOf(u_Guid);
                if (lc_Index == -1)
                {
                    return ZalvonoException.Get(string.Format("Platidlo {0} nebolo nájdené.", u_Guid));
                } // if (lc_Index == -1)

                // All checks run before any amount is written, so a rejected call leaves every
                // tender unchanged.
                if (u_Entered < decimal.Zero)
                {
                    return ZalvonoException.Get("Suma platby nemôže byť záporná.");
                } // if (u_Entered < decimal.Zero)

                PaymentTender ls_Tender = this.prp_Tenders[lc_Index];
                PaymentTender ls_DefaultTender = this.z_GetDefaultTender();

                // The default tender and tenders that allow overpayment skip this cap.
                if (ls_Tender != ls_DefaultTender && !ls_Tender.OverTenderAllowed)
                {
                    // Zostatok na úhradu: bez ostatných platidiel okrem základného (to berie zvyšok a vydáva výdavok).
                    decimal lc_Rest = Math.Max(this.prp_AmountDue - this.z_SumEnteredOthers(ls_Tender), decimal.Zero);
                    // Example: due 20.00 with a voucher already at 5.00 leaves a rest of 15.00, so
                    // entering 16.00 on the card is rejected.
                    if (u_Entered > lc_Rest)
                    {
                        return ZalvonoException.Get(string.Format("Suma v platidle {0} ({1:N2} {3}) nemôže prekročiť zostatok na úhradu ({2:N2} {3}).", ls_Tender.Name, u_Entered, lc_Rest, this.prp_CurrencyCode));
                    } // if (u_Entered > lc_Rest)
                } // if

                ls_Tender.Entered = u_Entered;

                // Example: due 20.00 and card 12.00 set the default tender to 8.00. If the other
                // tenders already cover the amount due, the default tender drops to 0.
                if (u_DefaultTenderTakesRest && ls_DefaultTender != null && ls_Tender != ls_DefaultTender)
                {
                    ls_DefaultTender.Entered = Math.Max(this.prp_AmountDue - this.z_SumEnteredOthers(ls_DefaultTender), decimal.Zero);
                } // if

                ls_ZalvonoException.Result = true;
            }
            catch (Exception ex)
            {
                ls_ZalvonoException = ZalvonoException.Get("Chyba pri zadaní platby. " + ex.Message);
            } // try
            return ls_ZalvonoException;
        }

        #endregion

        #region ' Zdielané kúsky '

        private PaymentTender z_GetDefaultTender()
        {
            // A negative or out-of-range index means there is no default tender.
            if (this.prp_DefaultTenderIndex < 0 || this.prp_DefaultTenderIndex >= this.prp_Tenders.Count)
            {
                return null;
            }
            return this.prp_Tenders[this.prp_DefaultTenderIndex];
        }

        /// <summary>
        /// Súčet súm zadaných v platidlách okrem u_Tender a základného platidla.
        /// </summary>
        private decimal z_SumEnteredOthers(PaymentTender u_Tender)
        {
            PaymentTender ls_DefaultTender = this.z_GetDefaultTender();
            decimal lc_Sum = decimal.Zero;
            foreach (PaymentTender ls_Tender in this.prp_Tenders)
            {
                if (ls_Tender != u_Tender && ls_Tender != ls_DefaultTender)
                {
                    lc_Sum += ls_Tender.Entered;
                } // if
            } // foreach
            return lc_Sum;
        }

        private static decimal z_Round(decimal u_Value, enm_RoundingMode u_RoundingMode)
        {
            switch (u_RoundingMode)
            {
                case enm_RoundingMode.RoundFiveCentsNearest:
                    // Multiplies by 20, rounds to a whole number and divides back. Example: 1.03
                    // becomes 20.6, then 21, then 1.05.
                    return Numerics.Round(u_Value * 20, 0) / 20;

                default:
                    return Numerics.Round(u_Value, 2);
            } // switch
        }

        #endregion

        #region ' Nested class '

        /// <summary>
        /// Platidlo a suma v ňom zadaná
        /// </summary>
        public class PaymentTender
        {
            private readonly string prp_Guid;
            public string Guid => prp_Guid;

            private readonly string prp_Name;
            public string Name => prp_Name;

            private readonly bool prp_OverTenderAllowed;
            public bool OverTenderAllowed => prp_OverTenderAllowed;

            private readonly enm_RoundingMode prp_RoundingMode;
            public enm_RoundingMode RoundingMode => prp_RoundingMode;

            private decimal prp_Entered;
            /// <summary>
            /// The internal setter limits writes to this assembly, such as UpdateTender and
            /// ClearPrices, so limit checks cannot be bypassed from outside.
            /// </summary>
            public decimal Entered { get => prp_Entered; internal set => prp_Entered = value; }

            public PaymentTender(string u_Guid, string u_Name, bool u_OverTenderAllowed, enm_RoundingMode u_RoundingMode, decimal u_Entered)
            {
                this.prp_Guid = u_Guid;
                this.prp_Name = u_Name;
                this.prp_OverTenderAllowed = u_OverTenderAllowed;
                this.prp_RoundingMode = u_RoundingMode;
                this.prp_Entered = u_Entered;
            }
        }

        #endregion
    }
}
