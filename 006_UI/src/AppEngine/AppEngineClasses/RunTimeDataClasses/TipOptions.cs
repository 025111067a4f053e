/*
 * Builds six tip choices from a bill's TotalPrice. Each choice rounds the total up to a whole unit
 * with Math.Ceiling; the first keeps that rounded sum, and the others add 1, 5, 10, 20 and 30 to
 * it. The results are stored in Tip_List in that order. Only the first choice's notice shows the
 * tip itself, while the others show just the amount to pay.
 */
using System;
using System.Collections.Generic;

namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
  public class TipOptions
  {
    public TipOptions(cls_BillOpen u_cls_BillOpen)
    {
      // Hore
      Tip_List = new List<Tip>();
      Tip _rv = new Tip();
      _rv.PriceToPayWithoutTip = u_cls_BillOpen.TotalPrice;
      // Example: a total of 12.30 gives 13, so PriceTip is 0.70. The next choices are 14, 18, 23,
      // 33 and 43, with tips of 1.70, 5.70 and so on. A whole total such as 12.00 gives a first
      // tip of 0.
      _rv.PriceToPayWithTip = Math.Ceiling(_rv.PriceToPayWithoutTip);
      _rv.Notice = string.Format("Zaukrúhlenie {0} - {1}€", _rv.PriceTip, _rv.PriceToPayWithTip);
      Tip_List.Add(_rv);
      _rv = new Tip();
      _rv.PriceToPayWithoutTip = u_cls_BillOpen.TotalPrice;
      _rv.PriceToPayWithTip = Math.Ceiling(_rv.PriceToPayWithoutTip);
      _rv.PriceToPayWithTip = _rv.PriceToPayWithTip + 1;
      _rv.Notice = string.Format("+1 - {0}€", _rv.PriceToPayWithTip);
      Tip_List.Add(_rv);
      _rv = new Tip();
      _rv.PriceToPayWithoutTip = u_cls_BillOpen.TotalPrice;
      _rv.PriceToPayWithTip = Math.Ceiling(_rv.PriceToPayWithoutTip);
      _rv.PriceToPayWithTip = _rv.PriceToPayWithTip + 5;
      _rv.Notice = string.Format("+5 - {0}€", _rv.PriceToPayWithTip);
      Tip_List.Add(_rv);
      _rv = new Tip();
      _rv.PriceToPayWithoutTip = u_cls_BillOpen.TotalPrice;
      _rv.PriceToPayWithTip = Math.Ceiling(_rv.PriceToPayWithoutTip);
      _rv.PriceToPayWithTip = _rv.PriceToPayWithTip + 10;
      _rv.Notice = string.Format("+10 - {0}€", _rv.PriceToPayWithTip);
      Tip_List.Add(_rv);
      _rv = new Tip();
      _rv.PriceToPayWithoutTip = u_cls_BillOpen.TotalPrice;
      _rv.PriceToPayWithTip = Math.Ceiling(_rv.PriceToPayWithoutTip);
      _rv.PriceToPayWithTip = _rv.PriceToPayWithTip + 20;
      _rv.Notice = string.Format("+20 - {0}€", _rv.PriceToPayWithTip);
      Tip_List.Add(_rv);
      _rv = new Tip();
      _rv.PriceToPayWithoutTip = u_cls_BillOpen.TotalPrice;
      _rv.PriceToPayWithTip = Math.Ceiling(_rv.PriceToPayWithoutTip);
      _rv.PriceToPayWithTip = _rv.PriceToPayWithTip + 30;
      _rv.Notice = string.Format("+30 - {0}€", _rv.PriceToPayWithTip);
      Tip_List.Add(_rv);
    }

    public List<Tip> Tip_List { get; set; }
  }
}
