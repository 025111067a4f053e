/*
 * Plain data record for one payment transaction, holding terminal and transaction identifiers,
 * time, amount, tip, info text and state.
 */
using System;  
namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
      public class cls_BillOpenPayment
   { 
		
	   /// <summary>
	   /// The numeric values are explicit and non-consecutive, so the number stored for each state
	   /// stays fixed.
	   /// </summary>
	   public enum enm_TransactionState : int 
	   {  
		   None = 0,
	       InProgress = 1,
           Successful = 3,
           Rejected = 11,
           Storno = 12
	   }

	   public System.String TerminalID { get; set; }

	   public System.String TransactionID { get; set; }

	   public System.DateTime TransactionDateTime { get; set; }

	   public System.Decimal TransactionPrice { get; set; }

	   public System.Decimal TransactionPriceTips { get; set; }

	   public System.String TransactionInfoText { get; set; }

	   public enm_TransactionState TransactionState { get; set; }
   }
}
