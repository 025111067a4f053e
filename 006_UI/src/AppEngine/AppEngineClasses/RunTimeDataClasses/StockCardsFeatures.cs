/*
 * Keeps an in-memory list of stock cards fetched from the web service and answers lookups against
 * that list. LoadData checks communication, asks the service when the cards last changed, and
 * skips the download when the cached list is newer and the language is unchanged. Otherwise it
 * maps every service card into a cls_StockCard, swaps the whole collection in, stores the load
 * time and raises a data-change event. The lookup methods scan the current collection linearly,
 * while the update methods call the service first and then adjust local state. Most public methods
 * catch exceptions, report them through TrackError and return the outcome as a ZalvonoException
 * whose Result flag marks success.
 */
using Solletia.Basic.Exceptions;
using Solletia.CrashAnalytics;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
  public class StockCardsFeatures : IDisposable
  {
    #region Lokálne premenné

    /// <summary>
    /// Used as the class-name prefix in the constructor's error message.
    /// </summary>
    private const string CONST_ClassName = nameof(StockCardsFeatures); // Meno triedy kvôli logovaniu

    #endregion Lokálne premenné

    #region LiveCycle

    /// <summary>
    /// The engine is assigned before the collection is created, so the catch block can already
    /// reach TrackError through the AppEngine property.
    /// </summary>
    public StockCardsFeatures(AppEngine u_AppEngine)
    {
      try
      {
        prp_AppEngine = u_AppEngine;
        prp_StockCards = new BlockingCollection<cls_StockCard>();
      }
      catch (Exception _e)
      {
        this.AppEngine.TrackError(_e, TraceEventType.Error, 1, string.Format("{0} - Constructor error: {1}.", CONST_ClassName, _e.Message), true);
      }
    }

    #region Dispose

    #region IDisposable Support

    private bool disposedValue = false;

    /// <summary>
    /// Disposal only drops the reference to the card collection, after which StockCards returns
    /// null; disposedValue turns repeated calls into no-ops.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (!disposedValue)
      {
        try
        {
          if (prp_StockCards != null) { prp_StockCards = null; }
        }
        catch (Exception)
        {
        }
        disposedValue = true;
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion IDisposable Support

    #endregion Dispose

    #endregion LiveCycle

    #region Properties

    /// <summary>
    /// Vracia inštanciu triedy AppEngine
    /// </summary>
    public AppEngine AppEngine { get { return prp_AppEngine; } }

    /// <summary>
    /// Vracia položky karty. A objekty triedy cls_StockCard
    /// </summary>
    public BlockingCollection<cls_StockCard> StockCards
    {
      // Returns the current collection object; LoadData replaces the object rather than refilling
      // it, so a caller holding an earlier reference keeps seeing the earlier cards.
      get { return prp_StockCards; }
    }

    public cls_StockCard StockCard_Selected { get; set; }

    #endregion Properties

    #region Methods

    /// <summary>
    /// u_CheckIsBusy is passed through to CheckCommunication and u_GetSmallImages to GetStockCards;
    /// the returned object's Result is true both after a reload and when the reload was skipped.
    /// </summary>
    public ZalvonoException LoadData(Boolean u_CheckIsBusy, Boolean u_GetSmallImages)
    {
      ZalvonoException _rv = null;
      _rv = ZalvonoException.GetDefault();
      try
      {
        // Mesage
        try
        {
					// The loading notification has its own try block, so a failing handler cannot
					// stop the load.
					this.AppEngine.OnAplicationLoading(new GARVETRA.AppEngine.AppEngine.cls_AplicationLoadingEventArgs(GARVETRA.AppEngine.
					AppEngine.cls_AplicationLoadingEventArgs.enm_AplicationLoading.LoadStockCards));
				}
				catch (Exception) { }

        // The asynchronous check is awaited synchronously with Wait; when it fails, its own result
        // is returned unchanged to the caller.
        Task<ZalvonoException> _tCheckCommunication = this.AppEngine.CheckCommunication(u_CheckIsBusy, false);
        _tCheckCommunication.Wait();
        if (_tCheckCommunication.Result.Result == false) { return _tCheckCommunication.Result; }


        // Dátum a čas poslednej aktualizácie
        DateTime _StockCardsLastUpdate = new DateTime();
        _rv = this.AppEngine.WebServiceClient.GetStockCardsLastUpdate(ref _StockCardsLastUpdate);
        if (_rv.Result == false) 
        { 
          // On error number 2 the communication check is started again with its second argument
          // true; its task is not awaited, and the original error is still returned.
          if (_rv.ErrNumber == 2) { this.AppEngine.CheckCommunication(u_CheckIsBusy, true); }
          return _rv; 
        }

        // Načítanie zoznamu
				if (StockCards.Count > 0)
				{
					// A default load time means nothing has been loaded yet, so the skip test is
					// bypassed. Example: if the last load was at 10:00 local time and that is
					// 09:00 UTC, a server update time of 08:45 skips the reload. A server time of
					// 09:10, a default server time, or a changed language forces the reload.
					if (lc_StockCardsLoadLastDateTime != new DateTime())
					{
						if (_StockCardsLastUpdate != new DateTime() && _StockCardsLastUpdate < lc_StockCardsLoadLastDateTime.ToUniversalTime() && this.AppEngine.AppConfigurationGARVETRA.UserSettings.CheckIfLanguageWasChanged() == false)
						{
							_rv.Result = true;
							return _rv;
						}
					}
				}

				OBERONCashRegisterService.StockCard[] _WSStockCards = null;
				_rv = this.AppEngine.WebServiceClient.GetStockCards(u_GetSmallImages, ref _WSStockCards);
        if (_rv.Result == false)
        {
          if (_rv.ErrNumber == 2) { this.AppEngine.CheckCommunication(u_CheckIsBusy, true); }
          return _rv;
        }

        // Called only after the card download has succeeded and before the mapping starts.
        this.AppEngine.BackgroundWorkerDelayLastExecute();
        // Premapovanie
        BlockingCollection<cls_StockCard> _tStockCards = new BlockingCollection<cls_StockCard>();
        foreach (OBERONCashRegisterService.StockCard _WSStockCard in _WSStockCards)
        {
          cls_StockCard _StockCard = new cls_StockCard(this.AppEngine);
          _StockCard.FromWsStockCard(_WSStockCard);
          _tStockCards.Add(_StockCard);
        }

        // Premazanie obsahu triedy a nového premapovaného zoznamu
        _WSStockCards = null;

        lock (prp_StockCards)
        {
          // The list is swapped with a single assignment instead of being cleared and refilled, so
          // a foreach already running over StockCards keeps enumerating the old collection to its
          // end.
          prp_StockCards = _tStockCards;
        }
        // The load time is stored in local time and converted to UTC only at the skip comparison
        // above.
        lc_StockCardsLoadLastDateTime = DateTime.Now;

        // Ohlásenie aktualizovaného zoznamu
        try
        {
          // Listeners learn that the card list was replaced; any exception they throw is
          // swallowed.
          this.AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.LoadStockCard));
        }
        catch (Exception) { }

        // Návrat
        _rv.Result = true;
      }
      catch (Exception _e)
      {
        this.AppEngine.TrackError(_e, TraceEventType.Error, 2, "StockCardsFeatures - LoadData error: " + _e.Message + ".");
        _rv = ZalvonoException.Get(_e.Message);
      }
      return _rv;
    }

    /// <summary>
    /// The out detail is first set to an empty instance, so a caller receives a non-null object
    /// even when the communication check or the service call fails.
    /// </summary>
    public ZalvonoException LoadStokCardDetail(long u_StockCardIDNum, ref cls_StockCardDetail urf_StockCardDetail)
    {
      ZalvonoException _rv = null;
      _rv = ZalvonoException.GetDefault();
      try
      {
        urf_StockCardDetail = new cls_StockCardDetail(this.AppEngine);

        // Unlike LoadData, this always passes true as the busy-check argument.
        Task<ZalvonoException> _tCheckCommunication = this.AppEngine.CheckCommunication(true, false);
        _tCheckCommunication.Wait();
        if (_tCheckCommunication.Result.Result == false) { return _tCheckCommunication.Result; }

        OBERONCashRegisterService.StockCardDetail _WSStockCardDetail = null;
        _rv = this.AppEngine.WebServiceClient.GetStockCardDetail(u_StockCardIDNum, ref _WSStockCardDetail);
        if (_rv.Result == false) 
        { 
          if (_rv.ErrNumber == 2) { this.AppEngine.CheckCommunication(true, true); }
          return _rv; 
        }

        // Premapovanie
        urf_StockCardDetail = new cls_StockCardDetail(this.AppEngine);
        urf_StockCardDetail.FromWsStockCardDetail(_WSStockCardDetail);

        _rv.Result = true;
      }
      catch (Exception _e)
      {
        this.AppEngine.TrackError(_e, TraceEventType.Error, 2, "StockCardsFeatures - LoadStokCardDetail error: " + _e.Message + ".");
        _rv = ZalvonoException.Get(_e.Message);
      }
      return _rv;
    }

    /// <summary>
    /// Vráti zoznam skladovej karty zvolenej kategórie
    /// </summary>
    public ObservableCollection<cls_StockCard> GetStockCardList(string u_MenuCategory)
    {
      // Returns the cards of one menu category in collection order, or an empty collection if an
      // exception is tracked.
      ObservableCollection<cls_StockCard> _rv = new ObservableCollection<cls_StockCard>();
      try
      {
        cls_MenuCategory _tMenuCategory = null;
        // The category object is looked up with the name exactly as passed, before an empty name
        // is replaced below, so the colour step depends on what GetCategory returns for that
        // original value.
        _tMenuCategory = this.AppEngine.RunTimeData.MenuCategoriesFeatures.GetCategory(u_MenuCategory);

        // An empty name falls back to the first category and also makes it the selected category,
        // which is a side effect visible to other code. When no categories exist, the name stays
        // empty.
        if (string.IsNullOrEmpty(u_MenuCategory) && this.AppEngine.RunTimeData.MenuCategoriesFeatures.Items.Count > 0)
        {
          u_MenuCategory = this.AppEngine.RunTimeData.MenuCategoriesFeatures.Items[0].Name;
          this.AppEngine.RunTimeData.MenuCategoriesFeatures.SelectedCategory = this.AppEngine.RunTimeData.MenuCategoriesFeatures.Items[0];
        }
        Console.WriteLine("GetStockCardList - MenuCategory: " + u_MenuCategory);
        foreach (cls_StockCard StockCard in StockCards)
        {
          // string.Compare is case-sensitive and culture-aware; only a result of 0 counts as a
          // match.
          if (string.Compare(StockCard.MenuCategory, u_MenuCategory) == 0)
          {
            // Notifies bindings of each matching card so that views showing this value refresh
            // before the list is returned.
            StockCard.OnPropertyChanged(nameof(cls_StockCard.Show_ActiveBillAmountNotSend));

						if (_tMenuCategory != null)
						{
							// The cards are the same objects held in StockCards, so the colour
							// change persists in the main list.
							StockCard.CategoryColor = _tMenuCategory.ItemBackgroundColor;
						}

						_rv.Add(StockCard);
          }
        }
      }
      catch (Exception _e)
      {
        this.AppEngine.TrackError(_e, TraceEventType.Error, 2, "StockCardsFeatures - GetStockCardList error: " + _e.Message + ".");
      }
      return _rv;
    }

    /// <summary>
    /// Vráti zoznam skladových kariet podľa kódov položiek z pokladnice
    /// </summary>
    /// <param name="u_CashRegisterCodes">Pole kódov položiek z pokladnice</param>
    public BlockingCollection<cls_StockCard> GetStockCardList(string[] u_CashRegisterCodes)
    {
      ZalvonoException _rv_e = null;
      _rv_e = ZalvonoException.GetDefault();
      BlockingCollection<cls_StockCard> _Item = new BlockingCollection<cls_StockCard>();
      try
      {
        if (u_CashRegisterCodes == null) { return _Item; }

        Console.WriteLine("GetStockCardList - by CashRegisterCodes");
        foreach (string _u_CashRegisterCode in u_CashRegisterCodes)
        {
          cls_StockCard _tStockCard = null;
          if (this.GetStockCard(enm_GetStockCard_ValueType.CashRegisterCode, _u_CashRegisterCode, ref _tStockCard).Result) { _Item.Add(_tStockCard); }
        }
      }
      catch (Exception _e)
      {
        this.AppEngine.TrackError(_e, TraceEventType.Error, 2, "StockCardsFeatures - GetStockCardList error: " + _e.Message + ".");
      }
      return _Item;
    }

    public enum enm_GetStockCard_ValueType
    {
      CashRegisterCode = 1,
      NumberLinkedItem = 2
    }

    /// <summary>
    /// The first card in collection order that matches wins. An empty value returns error 9200, no
    /// match returns 9170, and an exception returns error number 1; in every failing case
    /// urf_StockCard is left unchanged.
    /// </summary>
    public ZalvonoException GetStockCard(enm_GetStockCard_ValueType u_StockCard_ValueType, string u_Value, ref cls_StockCard urf_StockCard)
    {
      ZalvonoException _rv = null;
      _rv = ZalvonoException.GetDefault();
      try
      {
        if (string.IsNullOrEmpty(u_Value)) { _rv = ZalvonoException.Get("Hodnota pre vyhľadanie nie je zadaná.", 9200); return _rv; }

        foreach (cls_StockCard _StockCard in StockCards)
        {
          switch (u_StockCard_ValueType)
          {
            case enm_GetStockCard_ValueType.CashRegisterCode:
              if (string.Compare(_StockCard.CashRegisterCode, u_Value) == 0) { urf_StockCard = _StockCard; _rv.Result = true; return _rv; }
              break;
            case enm_GetStockCard_ValueType.NumberLinkedItem:
              // NumberLinkedItem compares against the card's Number property.
              if (string.Compare(_StockCard.Number, u_Value) == 0) { urf_StockCard = _StockCard; _rv.Result = true; return _rv; }
              break;
            default:
              _rv = ZalvonoException.Get("Položka nebola nájdená, nie je zadaný typ hodnoty.", 9170);
              break;
          }
        }
        // Reached whenever the scan ends without a match, including when the collection is empty.
        _rv = ZalvonoException.Get("Položka nebola nájdená.", 9170);
      }
      catch (Exception _e)
      {
        this.AppEngine.TrackError(_e, TraceEventType.Error, 2, "StockCardsFeatures - GetStockCard error: " + _e.Message + ".");
        _rv = ZalvonoException.Get(_e.Message, 1); return _rv;
      }
      return _rv;
    }

    public ZalvonoException GetStockCard(long u_StockCardIDNum, ref cls_StockCard urf_StockCard)
    {
      ZalvonoException _rv = null;
      _rv = ZalvonoException.GetDefault();
      try
      {
        // An ID of 0 is rejected as unspecified with error 9200 before the scan.
        if (u_StockCardIDNum == 0) { _rv = ZalvonoException.Get("Jednoznačný identifikátor položky nie je zadaný.", 9200); return _rv; }

        foreach (cls_StockCard _StockCard in StockCards)
        { if (_StockCard.IDNum == u_StockCardIDNum) { urf_StockCard = _StockCard; _rv.Result = true; return _rv; } }
        _rv = ZalvonoException.Get("Položka nebola nájdená.", 9170);
      }
      catch (Exception _e)
      {
        this.AppEngine.TrackError(_e, TraceEventType.Error, 2, "StockCardsFeatures - GetStockCard error: " + _e.Message + ".");
        _rv = ZalvonoException.Get(_e.Message, 1); return _rv;
      }
      return _rv;
    }

    /// <summary>
    /// Returns true at the first card whose category matches and false when none does, including
    /// for an empty list. If an exception occurs, it reports true.
    /// </summary>
    public Boolean CointainMenuCategory(string u_MenuCategory)
    {
      List<cls_StockCard> _Item = new List<cls_StockCard>();
      try
      {
        foreach (cls_StockCard _cStockCard in StockCards)
        {
          if (string.Compare(_cStockCard.MenuCategory, u_MenuCategory) == 0) { return true; }
        }
        return false;
      }
      catch (Exception _e)
      {
        this.AppEngine.TrackError(_e, TraceEventType.Error, 2, "StockCardsFeatures - CointainMenuCategorie error: " + _e.Message + ".");
        return true;
      }
    }

    /// <summary>
    /// The service is updated first. Only after it accepts the change is the local card marked as
    /// requiring a specification, and the caller's array is stored on it; arrays are reference
    /// types, so the caller and the card share the same array.
    /// </summary>
    public ZalvonoException StockCards_Update_Specifications(long u_StockIDNum, long u_StockCardIDNum, string[] u_Specifications)
    {
      ZalvonoException _rv = ZalvonoException.GetDefault();
      try
      {
        Task<ZalvonoException> _tCheckCommunication = this.AppEngine.CheckCommunication(true, false);
        _tCheckCommunication.Wait();
        if (_tCheckCommunication.Result.Result == false) { return _tCheckCommunication.Result; }

        OBERONCashRegisterService.StockCards_Update_SpecificationsArg _arg = new OBERONCashRegisterService.StockCards_Update_SpecificationsArg();

        _arg.StockIDNum = u_StockIDNum;
        _arg.StockCardIDNum = u_StockCardIDNum;
        _arg.Specifications = u_Specifications;

        _rv = this.AppEngine.WebServiceClient.StockCards_Update_Specifications(_arg);
        if (_rv.Result == false)
        {
          if (_rv.ErrNumber == 2) { this.AppEngine.CheckCommunication(true, true); }
          return _rv;
        }

        cls_StockCard _StockCard = null;
        _rv = this.GetStockCard(_arg.StockCardIDNum, ref _StockCard);

        if (_rv.Result == true)
        {
          if (_StockCard.eMenuSpecificationIsRequired == false) { _StockCard.eMenuSpecificationIsRequired = true; }
          _StockCard.eMenuSpecifications = _arg.Specifications;
        }
        else _rv = ZalvonoException.GetDefault();

        _rv.Result = true;
      }
      catch (Exception _e)
      {
        this.AppEngine.TrackError(_e, TraceEventType.Error, 2, "StockCardsFeatures - StockCards_Update_Specifications error: " + _e.Message + ".");
        _rv = ZalvonoException.Get(_e.Message);
      }
      return _rv;
    }

    /// <summary>
    /// After the service accepts the text, the order printer texts are reloaded so the local list
    /// includes it. A reload failure is returned even though the server change has already
    /// happened.
    /// </summary>
    public ZalvonoException CashRegister_Add_PrinterText(string u_Specification)
    {
      ZalvonoException _rv = null;
      _rv = ZalvonoException.GetDefault();
      try
      {
        Task<ZalvonoException> _tCheckCommunication = this.AppEngine.CheckCommunication(true, false);
        _tCheckCommunication.Wait();
        if (_tCheckCommunication.Result.Result == false) { return _tCheckCommunication.Result; }

        OBERONCashRegisterService.CashRegister_Add_PrinterTextArg _arg = new OBERONCashRegisterService.CashRegister_Add_PrinterTextArg();

        _arg.Specification = u_Specification;
				
        _rv = this.AppEngine.WebServiceClient.CashRegister_Add_PrinterText(_arg);
        if (_rv.Result == false)
        {
          if (_rv.ErrNumber == 2) { this.AppEngine.CheckCommunication(true, true); }
          return _rv;
        }

				_rv = this.AppEngine.RunTimeData.OrderPrinterTextsFeatures.LoadData(true);
				if (_rv.Result == false)
				{
					if (_rv.ErrNumber == 2) { this.AppEngine.CheckCommunication(true, true); }
					return _rv;
				}

				_rv.Result = true;
      }
      catch (Exception _e)
      {
        this.AppEngine.TrackError(_e, TraceEventType.Error, 2, "StockCardsFeatures - CashRegister_Add_PrinterText error: " + _e.Message + ".");
        _rv = ZalvonoException.Get(_e.Message);
      }
      return _rv;
    }

    /// <summary>
    /// Follows the same sequence as CashRegister_Add_PrinterText: communication check, service
    /// call, then a reload of the printer texts.
    /// </summary>
    public ZalvonoException CashRegister_Delete_PrinterText(string u_Specification)
    {
      ZalvonoException _rv = null;
      _rv = ZalvonoException.GetDefault();
      try
      {
        Task<ZalvonoException> _tCheckCommunication = this.AppEngine.CheckCommunication(true, false);
        _tCheckCommunication.Wait();
        if (_tCheckCommunication.Result.Result == false) { return _tCheckCommunication.Result; }

        OBERONCashRegisterService.CashRegister_Delete_PrinterTextArg _arg = new OBERONCashRegisterService.CashRegister_Delete_PrinterTextArg();

        _arg.Specification = u_Specification;

        _rv = this.AppEngine.WebServiceClient.CashRegister_Delete_PrinterText(_arg);
        if (_rv.Result == false)
        {
          if (_rv.ErrNumber == 2) { this.AppEngine.CheckCommunication(true, true); }
          return _rv;
        }

				_rv = this.AppEngine.RunTimeData.OrderPrinterTextsFeatures.LoadData(true);
				if (_rv.Result == false)
				{
					if (_rv.ErrNumber == 2) { this.AppEngine.CheckCommunication(true, true); }
					return _rv;
				}

				_rv.Result = true;
      }
      catch (Exception _e)
      {
        this.AppEngine.TrackError(_e, TraceEventType.Error, 2, "StockCardsFeatures - CashRegister_Delete_PrinterText error: " + _e.Message + ".");
        _rv = ZalvonoException.Get(_e.Message);
      }
      return _rv;
    }

    #endregion Methods

    #region Private Variables and Property

    /// <summary>
    /// This stays at the default DateTime until the first successful download, which forces
    /// LoadData to fetch on its first call.
    /// </summary>
    private DateTime lc_StockCardsLoadLastDateTime;
    private AppEngine prp_AppEngine;
    private BlockingCollection<cls_StockCard> prp_StockCards;

		#endregion Private Variables and Property
	}
}
