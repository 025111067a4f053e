/*
 * Parses one text command into a stc_UserInputValues. The command is either a bill, table or
 * sub-bill reference introduced by slashes, or an article code with an optional amount, custom
 * price or price level separated by asterisks. DecodeInputString tries the slash forms in a fixed
 * order and returns at the first match, and otherwise splits on '*'. IsBarcode then classifies the
 * resulting CODE by its length and characters. Errors are logged to the console, and the struct is
 * returned as filled so far.
 */
using Solletia.Basic;
using System;

namespace Solletia.OBERON.Shared.Common.QuickSale
{
    public class QuickSale
    {
        public struct stc_UserInputValues
        {
            public string CODE;
            public decimal Amount;
            public decimal Custom_Price;
            public int Custom_PriceLevel;
            public string BillOpenNumber;
            public string BillOpenTableNumber;
            public string SubBillName;

            /// <summary>
            /// Only code in this assembly can set it. A default-constructed struct has it false, so
            /// IsEmpty reads false until DecodeInputString sets it; that method sets it true first
            /// and clears it once an input is recognised.
            /// </summary>
            internal bool prp_IsEmpty;
            public bool IsEmpty { get { return this.prp_IsEmpty; } }

            /// <summary>
            /// Judges CODE by shape only. Null, empty or under 8 characters is false, 13 or more
            /// characters is always true, and 8 to 12 characters is true unless it contains '.',
            /// ',', '/' or '-'. For example "12345678" is true, "1234.567" is false and
            /// "ABC-12345678" (12 characters) is false.
            /// </summary>
            public bool IsBarcode
            {
                get
                {
                    try
                    {
                        if((this.CODE??"") == string.Empty || this.CODE.Length < 8) { return false; }

                        if(this.CODE.Length >= 13) { return true; }

                        if(this.CODE.Contains(".") || this.CODE.Contains(",") || this.CODE.Contains("/") || this.CODE.Contains("-")) { return false; }
                        return true;
                    }
                    catch(Exception) { return false; }
                }
            }
        }

        #region    static

        public static stc_UserInputValues DecodeInputString(string u_Text)
        {
            var t_UserInputValues = new stc_UserInputValues();


            t_UserInputValues = default;
            // Starting values, returned as they are for empty input: IsEmpty true, Amount 1, and
            // -1 for Custom_Price and Custom_PriceLevel, which stay -1 unless the input supplies a
            // price or level.
            t_UserInputValues.prp_IsEmpty = true;
            t_UserInputValues.Amount = decimal.One;
            t_UserInputValues.Custom_Price = (-1m);
            t_UserInputValues.Custom_PriceLevel = -1;

            try
            {
                // Only null or "" return the empty defaults here. Whitespace-only text trims to ""
                // below, matches no rule, and comes back with CODE "", Amount 1 and IsEmpty false.
                if((u_Text??"") == (string.Empty ?? ""))
                {
                    return t_UserInputValues;
                }

                u_Text = u_Text.Trim();

                // The rules are tried in this order and the first match returns. "//" needs at
                // least one more character: "//B" sets SubBillName "B", but "//" alone falls
                // through to the single-slash rule and gives BillOpenNumber "/".
                if(u_Text.Length > 2)
                {
                    if(u_Text.Substring(0, 2) == "//")
                    {
                        t_UserInputValues.SubBillName = u_Text.Substring(2);
                        t_UserInputValues.prp_IsEmpty = false;
                        return t_UserInputValues;
                    }
                }


                if(u_Text.Length > 2)
                {
                    if(u_Text.Substring(0, 2) == "/*")
                    {
                        t_UserInputValues.BillOpenTableNumber = u_Text.Substring(2);
                        t_UserInputValues.prp_IsEmpty = false;
                        return t_UserInputValues;
                    }
                }


                // Any text of 4 or more characters with two or more slashes takes this branch, and
                // the part before the first slash is ignored. "/12/B" and "X/12/B" both give
                // BillOpenNumber "12" and SubBillName "B", and parts after the third are dropped.
                // This rule must run before the single-slash rule, which would otherwise take
                // "/12/B" whole.
                if(u_Text.Length >= 4)
                {
                    if(u_Text.Contains("/"))
                    {
                        string[] t_Strings_ = u_Text.Trim().Split('/');
                        if(t_Strings_.Length > 2)
                        {
                            t_UserInputValues.BillOpenNumber = t_Strings_[1];
                            t_UserInputValues.SubBillName = t_Strings_[2];
                            t_UserInputValues.prp_IsEmpty = false;
                            return t_UserInputValues;
                        }
                    }
                }


                // "/15" gives BillOpenNumber "15". A lone "/" is shorter than 2 and is treated as
                // an article code.
                if(u_Text.Length >= 2)
                {
                    if(u_Text.Substring(0, 1) == "/")
                    {
                        t_UserInputValues.BillOpenNumber = u_Text.Substring(1);
                        t_UserInputValues.prp_IsEmpty = false;
                        return t_UserInputValues;
                    }
                }


                string t_value_Amount_ = string.Empty;
                string t_value_CODE_Article_ = string.Empty;
                string t_value_Price_ = string.Empty;
                string t_value_PriceLevel_ = string.Empty;

                // "3*ABC" gives amount 3 and code ABC, and "3*ABC*2.5" adds price 2.5. "3*ABC**2"
                // has four parts, so the price level comes from the fourth part and the third is
                // ignored. Five or more parts match no branch and leave CODE empty and Amount 1.
                if(u_Text.Contains("*"))
                {
                    // amount, code, price
                    string[] t_Strings_ = u_Text.Split('*');
                    if(t_Strings_.Length == 2)
                    {
                        t_value_Amount_ = t_Strings_[0].Trim();
                        t_value_CODE_Article_ = t_Strings_[1].Trim();
                    }
                    else if(t_Strings_.Length == 3)
                    {
                        t_value_Amount_ = t_Strings_[0].Trim();
                        t_value_CODE_Article_ = t_Strings_[1].Trim();
                        t_value_Price_ = t_Strings_[2].Trim();
                    }
                    else if(t_Strings_.Length == 4)
                    {
                        t_value_Amount_ = t_Strings_[0].Trim();
                        t_value_CODE_Article_ = t_Strings_[1].Trim();
                        t_value_PriceLevel_ = t_Strings_[3].Trim();
                    }
                }
                else { t_value_CODE_Article_ = u_Text; }

                t_UserInputValues.CODE = t_value_CODE_Article_;

                // An empty amount part, as in "*ABC", means an amount of one.
                if((t_value_Amount_ ?? "") == (string.Empty ?? ""))
                {
                    t_UserInputValues.Amount = decimal.One;
                }
                else
                {
                    // A leading "--" is removed before parsing, so "--2*ABC" yields the same
                    // amount as "2*ABC".
                    if((t_value_Amount_.Length >= 2) && (t_value_Amount_.Substring(0, 2) == "--"))
                    {
                        t_value_Amount_ = t_value_Amount_.Substring(2);
                    }
                    t_UserInputValues.Amount = Numerics.ValDec(t_value_Amount_);
                }

                if((t_value_Price_ ?? "") != (string.Empty ?? ""))
                {
                    t_UserInputValues.Custom_Price = Numerics.ValDec(t_value_Price_);
                }

                if((t_value_PriceLevel_ ?? "") != (string.Empty ?? ""))
                {
                    t_UserInputValues.Custom_PriceLevel = Numerics.ValInt(t_value_PriceLevel_);
                }

                t_UserInputValues.prp_IsEmpty = false;
                return t_UserInputValues;
            }
            catch(Exception exc) { Console.WriteLine("QuickSale-DecodeInputString error: " + exc.Message); }

            return t_UserInputValues;
        }

        #endregion
    }
}
