/*
 * Keeps a line item's sale and supply prices in step in both net and VAT-inclusive form, and
 * derives profit, margin and markup from the net prices. Each price setter and the VAT_Rate setter
 * stores its value and, while the calculating flag is set, calls Prices_Calculating. That method
 * recomputes only the counterpart of the changed price, or both VAT-inclusive prices when the rate
 * changes, using the decimal places held in the fields. The margin and markup setters compute a
 * net sale price from the net supply price and assign it through Price_WithoutVAT, so the same
 * recalculation follows. The price setters also record whether the last input was net or
 * VAT-inclusive.
 */
using Solletia.OBERON.ApplicationEnvironment;
using Solletia.OBERON.Basic;
using Solletia.OBERON.Basic.Common.VAT;
using System;

namespace Solletia.OBERON.Shared.Common.Document
{
    public class ItemProfitCalculating
    {
        #region "Konstruktor / Destruktor"

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ItemProfitCalculating() : base()
        {
            // Recalculation is on by default. For VAT and VAT-inclusive prices, -1 makes
            // Prices_Calculating fall back to 2 and 3 places, while net prices start at an
            // explicit 4 places.
            prp_Prices_Calculating_Flag = true;
            prp_DecimalPlace_VAT = -1;
            prp_DecimalPlace_Price_WithVAT = -1;
            prp_DecimalPlace_Price_WithoutVAT = 4;
        }

        #endregion

        #region "Properties / Variablen"


        private AppConfiguration prp_AppConfiguration;

        /// <summary>
        /// When false, the price setters only store their value and leave the paired price as it
        /// was until Prices_Calculating is run.
        /// </summary>
        private bool prp_Prices_Calculating_Flag;

        private short prp_DecimalPlace_VAT;
        private short prp_DecimalPlace_Price_WithVAT;
        private short prp_DecimalPlace_Price_WithoutVAT;

        /// <summary>
        /// Written by the four price setters: net setters record set_price_WithoutVAT and
        /// VAT-inclusive setters record set_price_WithVAT. The VAT_Rate setter leaves it as it is.
        /// </summary>
        private DocumentItem.enm_Price_UserInput_VATMode prp_Price_User_Input_VAT_Mode;


        private decimal prp_Price_WithoutVAT;
        private decimal prp_Price_WithVAT;
        private decimal prp_Price_Supply_WithVAT;
        private decimal prp_Price_Supply_WithoutVAT;

        /// <summary>
        /// A whole-number rate held in a byte, so 0 to 255. The value 0 takes the branches in
        /// Prices_Calculating that do not call VAT_Calculating.
        /// </summary>
        private byte prp_VAT_Rate;


        public AppConfiguration _AppConfiguration
        {
            get => prp_AppConfiguration;
            set => prp_AppConfiguration = value;
        }

        public bool _Prices_Calculating_Flag
        {
            get => prp_Prices_Calculating_Flag;
            set => prp_Prices_Calculating_Flag = value;
        }

        public short _DecimalPlace_Price_VAT
        {
            get => prp_DecimalPlace_VAT;
            set => prp_DecimalPlace_VAT = value;
        }

        public short _DecimalPlace_Price_WithVAT
        {
            get => prp_DecimalPlace_Price_WithVAT;
            set => prp_DecimalPlace_Price_WithVAT = value;

        }

        public short _DecimalPlace_Price_WithoutVAT
        {
            get => prp_DecimalPlace_Price_WithoutVAT;
            set => prp_DecimalPlace_Price_WithoutVAT = value;
        }

        public DocumentItem.enm_Price_UserInput_VATMode _Price_User_Input_VAT_Mode
        {
            get => prp_Price_User_Input_VAT_Mode;
            set => prp_Price_User_Input_VAT_Mode = value;
        }


        public decimal Price_WithoutVAT
        {
            get => prp_Price_WithoutVAT;
            set
            {
                // The field is written before the recalculation so that Prices_Calculating reads
                // the new value. The input mode is recorded even when the flag is off.
                prp_Price_WithoutVAT = value;
                if (prp_Prices_Calculating_Flag)
                    Prices_Calculating(enm_PriceCalculation.set_Price_WithoutVAT);
                prp_Price_User_Input_VAT_Mode = DocumentItem.enm_Price_UserInput_VATMode.set_price_WithoutVAT;
            }
        }

        public decimal Price_WithVAT
        {
            get => prp_Price_WithVAT;
            set
            {
                prp_Price_WithVAT = value;
                if (prp_Prices_Calculating_Flag)
                    Prices_Calculating(enm_PriceCalculation.set_Price_WithVAT);
                prp_Price_User_Input_VAT_Mode = DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT;
            }
        }


        public decimal Price_Supply_WithVAT
        {
            get => prp_Price_Supply_WithVAT;
            set
            {
                prp_Price_Supply_WithVAT = value;
                if (prp_Prices_Calculating_Flag)
                    Prices_Calculating(enm_PriceCalculation.set_Price_Supply_WithVAT);
                // The supply setters share the same input-mode field as the sale setters, so
                // setting a supply price overwrites the mode left by a sale price.
                prp_Price_User_Input_VAT_Mode = DocumentItem.enm_Price_UserInput_VATMode.set_price_WithVAT;
            }
        }

        public decimal Price_Supply_WithoutVAT
        {
            get => prp_Price_Supply_WithoutVAT;
            set
            {
                prp_Price_Supply_WithoutVAT = value;
                if (prp_Prices_Calculating_Flag)
                    Prices_Calculating(enm_PriceCalculation.set_Price_Supply_WithoutVAT);
                prp_Price_User_Input_VAT_Mode = DocumentItem.enm_Price_UserInput_VATMode.set_price_WithoutVAT;
            }
        }



        public byte VAT_Rate
        {
            get => prp_VAT_Rate;
            set
            {
                // A rate change keeps both net prices and recomputes both VAT-inclusive prices
                // from them. The input mode is not touched.
                prp_VAT_Rate = value;
                if (prp_Prices_Calculating_Flag)
                    Prices_Calculating(enm_PriceCalculation.set_VAT_Rate);
            }
        }

        public decimal Profit  // => zisk
        {
            get
            {
                var OUT_Vysl = decimal.Zero;
                // Net sale minus net supply, rounded to 3 places. For example, 120 - 100 gives 20.
                // The result is negative when supply exceeds sale.
                OUT_Vysl = prp_Price_WithoutVAT - prp_Price_Supply_WithoutVAT;
                OUT_Vysl = Solletia.Basic.Numerics.Round(OUT_Vysl, 3);
                return OUT_Vysl;
            }
        }


        public decimal Margin_Percento // => rozpocet_pomer
       // => Gross Profit Margin
        {
            get
            {

                
                var OUT_Percento = decimal.Zero;
                //(Gross Profit/Revenue) * 100

                if (prp_Price_WithoutVAT == decimal.Zero)
                    return decimal.Zero;

                // A zero net price has already returned 0, so 100 is reached only for a nonzero
                // sale price with no supply cost.
                if (prp_Price_Supply_WithoutVAT == decimal.Zero)
                    return 100;

                // Profit over the net sale price. For example, a profit of 20 on a price of 120
                // gives 16.666…, which rounds to 16.67. Profit is itself already rounded to 3
                // places.
                OUT_Percento = Profit  / prp_Price_WithoutVAT * 100;
                OUT_Percento = Solletia.Basic.Numerics.Round(OUT_Percento, 2);

                return OUT_Percento;
            }
            set
            {
              

                var OUT_Percento = decimal.Zero;
                // With no supply price there is nothing to derive from, so the net sale price is
                // set to zero through its setter, which still recalculates the VAT-inclusive
                // price.
                if (prp_Price_Supply_WithoutVAT == decimal.Zero)
                {
                    Price_WithoutVAT = decimal.Zero;
                }
                else
                {
                    // Inverts the margin formula: a supply of 100 and a margin of 20 give
                    // 100*100/80 = 125, whose margin reads back as 20. The result is rounded to
                    // the net places (4 when -1) and assigned through Price_WithoutVAT, which
                    // triggers recalculation.
                    OUT_Percento = prp_Price_Supply_WithoutVAT * 100 / (100 - value);
                    OUT_Percento = Solletia.Basic.Numerics.Round(OUT_Percento, Convert.ToByte(prp_DecimalPlace_Price_WithoutVAT == -1 ? 4 : prp_DecimalPlace_Price_WithoutVAT));
                    Price_WithoutVAT = OUT_Percento;
                }
            }
        }


        public decimal Markup_Percento // => prirazka_pomer
        // cenova rezerva v %

        {
            get
            {
                
                var OUT_Percento = decimal.Zero;

                if (prp_Price_WithoutVAT == decimal.Zero)
                    return decimal.Zero;
         
                if (prp_Price_Supply_WithoutVAT == decimal.Zero)
                    return 100;

                // The sale price as a percentage of supply, minus 100. For example, 120 over 100
                // gives 120 - 100 = 20.
                OUT_Percento = prp_Price_WithoutVAT / prp_Price_Supply_WithoutVAT * 100;
                OUT_Percento = OUT_Percento - 100;

                OUT_Percento = Solletia.Basic.Numerics.Round(OUT_Percento, 2);
                return OUT_Percento;
            }
            set
            {
                decimal OUT_Percento = default(decimal);
                if (prp_Price_Supply_WithoutVAT == decimal.Zero)
                {
                    Price_WithoutVAT = 0;
                }
                else
                {
                    // A supply of 100 and a markup of 20 give 100 + 100*(20/100) = 120, which
                    // reads back as a markup of 20.
                    OUT_Percento = prp_Price_Supply_WithoutVAT + (prp_Price_Supply_WithoutVAT * (value / 100));
                    OUT_Percento = Solletia.Basic.Numerics.Round(OUT_Percento, Convert.ToByte(prp_DecimalPlace_Price_WithoutVAT == -1 ? 4 : prp_DecimalPlace_Price_WithoutVAT));
                    Price_WithoutVAT = OUT_Percento;
                }
            }
        }


        #endregion

        #region "Methods"

        /// <summary>
        /// Names which price changed so Prices_Calculating knows which counterpart to derive.
        /// set_Markup_Percento has no case in the switch, so passing it changes nothing.
        /// </summary>
        public enum enm_PriceCalculation
        {
            set_Price_WithoutVAT,
            set_Price_WithVAT,
            set_Price_Supply_WithoutVAT,
            set_Price_Supply_WithVAT,
            set_Markup_Percento,
            set_VAT_Rate,
        }

        /// <summary>
        /// Derives prices from the one named by u_Action using the current field values. It can
        /// also be called directly, for example after values were set with the flag off, to bring
        /// the counterpart in line.
        /// </summary>
        public void Prices_Calculating(enm_PriceCalculation u_Action)
        {
            // -1 means no configured precision. The defaults are 4 places for net prices, 3 for
            // VAT-inclusive prices and 2 for VAT, and the VAT places are passed to VAT_Calculating
            // one higher (3 by default).
            short TMP_DecimalPlace_Price_WithoutVAT;

            if (prp_DecimalPlace_Price_WithoutVAT == -1)
                TMP_DecimalPlace_Price_WithoutVAT = 4;
            else
                TMP_DecimalPlace_Price_WithoutVAT = prp_DecimalPlace_Price_WithoutVAT;


            short TMP_DecimalPlace_Price_WithVAT;
            if (prp_DecimalPlace_Price_WithVAT == -1)
                TMP_DecimalPlace_Price_WithVAT = 3;
            else
                TMP_DecimalPlace_Price_WithVAT = prp_DecimalPlace_Price_WithVAT;


            short TMP_DecimalPlace_Price_VAT;
            if (prp_DecimalPlace_VAT == -1)
                TMP_DecimalPlace_Price_VAT = 2;
            else
                TMP_DecimalPlace_Price_VAT = prp_DecimalPlace_VAT;


            switch (u_Action)
            {
                case enm_PriceCalculation.set_Price_WithoutVAT:

                    // With a zero rate both prices are equal, only rounded to the VAT-inclusive
                    // places; for example, 10.12345 becomes 10.123 by default.
                    if (prp_VAT_Rate == 0)
                    {
                        prp_Price_WithVAT = Solletia.Basic.Numerics.Round(prp_Price_WithoutVAT, Convert.ToByte(TMP_DecimalPlace_Price_WithVAT));
                    }
                    else
                    {
                        prp_Price_WithVAT = VAT_Calculating.Get_PriceWithVAT(prp_Price_WithoutVAT, prp_VAT_Rate, Convert.ToByte(TMP_DecimalPlace_Price_WithVAT), Convert.ToByte(TMP_DecimalPlace_Price_VAT + 1));
                    }

                    // The result is rounded again to the VAT-inclusive places, whichever branch
                    // ran.
                    prp_Price_WithVAT = Solletia.Basic.Numerics.Round(prp_Price_WithVAT, Convert.ToByte(TMP_DecimalPlace_Price_WithVAT));
                    break;

                case enm_PriceCalculation.set_Price_WithVAT:

                    if (prp_VAT_Rate == 0)
                    {
                        // The zero-rate branch rounds to the VAT-inclusive places, and the next
                        // step rounds again to the net places (3 and then 4 by default).
                        prp_Price_WithoutVAT = Solletia.Basic.Numerics.Round(prp_Price_WithVAT, Convert.ToByte(TMP_DecimalPlace_Price_WithVAT));
                    }
                    else
                    {
                        prp_Price_WithoutVAT = VAT_Calculating.Get_PriceWithoutVAT(prp_Price_WithVAT, prp_VAT_Rate, Convert.ToByte(TMP_DecimalPlace_Price_WithoutVAT), Convert.ToByte(TMP_DecimalPlace_Price_VAT + 1));
                    }

                    prp_Price_WithoutVAT = Solletia.Basic.Numerics.Round(prp_Price_WithoutVAT, Convert.ToByte(TMP_DecimalPlace_Price_WithoutVAT));
                    break;


                // The supply cases mirror the sale cases above but touch only the supply fields,
                // so the sale prices stay unchanged.
                case enm_PriceCalculation.set_Price_Supply_WithoutVAT:

                    if (prp_VAT_Rate == 0)
                    {
                        prp_Price_Supply_WithVAT = Solletia.Basic.Numerics.Round(prp_Price_Supply_WithoutVAT, Convert.ToByte(TMP_DecimalPlace_Price_WithVAT));
                    }
                    else
                    {
                        prp_Price_Supply_WithVAT = VAT_Calculating.Get_PriceWithVAT(prp_Price_Supply_WithoutVAT, prp_VAT_Rate, Convert.ToByte(TMP_DecimalPlace_Price_WithVAT), Convert.ToByte(TMP_DecimalPlace_Price_VAT + 1));
                    }

                    prp_Price_Supply_WithVAT = Solletia.Basic.Numerics.Round(prp_Price_Supply_WithVAT, Convert.ToByte(TMP_DecimalPlace_Price_WithVAT));
                    break;



                case enm_PriceCalculation.set_Price_Supply_WithVAT:

                    if (prp_VAT_Rate == 0)
                    {
                        prp_Price_Supply_WithoutVAT = Solletia.Basic.Numerics.Round(prp_Price_Supply_WithVAT, Convert.ToByte(TMP_DecimalPlace_Price_WithVAT));
                    }
                    else
                    {
                        prp_Price_Supply_WithoutVAT = VAT_Calculating.Get_PriceWithoutVAT(prp_Price_Supply_WithVAT, prp_VAT_Rate, Convert.ToByte(TMP_DecimalPlace_Price_WithoutVAT), Convert.ToByte(TMP_DecimalPlace_Price_VAT + 1));
                    }

                    prp_Price_Supply_WithoutVAT = Solletia.Basic.Numerics.Round(prp_Price_Supply_WithoutVAT, Convert.ToByte(TMP_DecimalPlace_Price_WithoutVAT));
                    break;


                case enm_PriceCalculation.set_VAT_Rate:

                    if (prp_VAT_Rate == 0)
                    {
                        // A zero rate copies the net prices across without rounding, unlike the
                        // single-price cases.
                        prp_Price_WithVAT = prp_Price_WithoutVAT;
                        prp_Price_Supply_WithVAT = prp_Price_Supply_WithoutVAT;
                    }
                    else
                    {
                        // A nonzero rate recomputes both VAT-inclusive prices from the stored net
                        // prices. The supply result is passed and rounded with the net-price
                        // places.
                        prp_Price_WithVAT = VAT_Calculating.Get_PriceWithVAT(prp_Price_WithoutVAT, prp_VAT_Rate, Convert.ToByte(TMP_DecimalPlace_Price_WithVAT), Convert.ToByte(TMP_DecimalPlace_Price_VAT + 1));
                        prp_Price_WithVAT = Solletia.Basic.Numerics.Round(prp_Price_WithVAT, Convert.ToByte(TMP_DecimalPlace_Price_WithVAT));

                        prp_Price_Supply_WithVAT = VAT_Calculating.Get_PriceWithVAT(prp_Price_Supply_WithoutVAT, prp_VAT_Rate, Convert.ToByte(TMP_DecimalPlace_Price_WithoutVAT), Convert.ToByte(TMP_DecimalPlace_Price_VAT + 1));
                        prp_Price_Supply_WithVAT = Solletia.Basic.Numerics.Round(prp_Price_Supply_WithVAT, Convert.ToByte(TMP_DecimalPlace_Price_WithoutVAT));
                    }

                    break;


            }



        }

        #endregion

    }
}
