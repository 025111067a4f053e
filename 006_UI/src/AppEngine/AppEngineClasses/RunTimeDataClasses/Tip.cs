/*
 * Holds one tip choice for a bill: the amounts before and after the tip, a display notice, and the
 * tip derived as their difference.
 */
using System;
using Xamarin.Forms;

namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
  public class Tip
  {
    public decimal PriceToPayWithoutTip { get; set; }
    public decimal PriceToPayWithTip { get; set; }
    public decimal PriceTip 
    {
      get 
      {
        try { return (PriceToPayWithTip - PriceToPayWithoutTip); }
        catch (Exception) { return PriceToPayWithoutTip; }
      }
    }
    public String Notice { get; set; }
  }
}
