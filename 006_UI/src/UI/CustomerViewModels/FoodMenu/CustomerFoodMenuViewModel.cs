/*
 * Runs the customer food menu screen: the page binds to these commands, which add stock cards to
 * the open bill, create a bill for the scanned table, and edit or delete unsent bill items through
 * a long-press popup. Shared state lives in _AppEngine.RunTimeData, and StockCard_Selected is the
 * link between steps: MenuItemLongPress or FoodSelectedMessage sets it, and the popup commands
 * read it later, so a selection must come first. The IsRunning flag from the base class blocks a
 * second tap while a touch or bill-creation flow is still working. CashRegisterWebServiceMode
 * decides whether a tap adds an item or acts like a long press, and whether a new bill is offered.
 * The constructor subscribes to RunTimeData.DataChanges and the default WeakReferenceMessenger,
 * and Dispose removes both.
 */
namespace GARVETRA.UI.CustomerViewModels.FoodMenu
{
	using Solletia.Basic;
	using Solletia.Basic.Exceptions;
	using CommunityToolkit.Mvvm.Messaging;
	using GARVETRA.AppEngine;
	using RunTimeDataClasses = GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
	using GARVETRA.AppEngine.AppConfiguration;
	using static GARVETRA.AppEngine.AppNavigation;
	using GARVETRA.AppEngine.AppEngineClasses;
	using GARVETRA.Interfaces.Message;
	using Microsoft.AppCenter.Analytics;
	using Microsoft.AppCenter.Crashes;
	using Syncfusion.XForms.PopupLayout;
	using System;
	using System.Diagnostics;
	using System.Threading.Tasks;
	using System.Windows.Input;
	using Xamarin.Forms;

	/// <summary>
	/// Instances must be disposed when the page goes away, because the constructor subscribes to
	/// RunTimeData.DataChanges and registers messenger handlers under this instance.
	/// </summary>
	internal class CustomerFoodMenuViewModel : BaseViewModel, IDisposable
	{
		private const string CONST_ClassName = "CustomerFoodMenuViewModel";
		private ICommand _BackCommand;
		private ICommand _BillNameTouchCommand;
		private ICommand _MenuItemTouchUpCommand;
		private ICommand _MenuItemLongPressCommand;
		private ICommand _PopupEditAmountCommand;
		private ICommand _PopupDeleteAmountCommand;
		private ICommand _PopupOpenSideDishesCommand;
		private ICommand _PopupOpenDetailCommand;
		/// <summary>
		/// Alerts and prompts are shown on this page, and the popup named fro_Popup_Items_LongPress
		/// is found on it; dialogs are posted to the main thread through
		/// Device.BeginInvokeOnMainThread.
		/// </summary>
		private ContentPage _Page;
		/// <summary>
		/// Set after the first Dispose(bool) run, so a repeated Dispose does not unsubscribe again.
		/// </summary>
		private bool disposedValue;

		public ICommand BackCommand
		{
			get
			{
				return this._BackCommand;
			}

			private set
			{
				// Setting the same command instance again returns early without raising a change
				// notification; every command property below follows this pattern.
				if (Object.Equals(this._BackCommand, value))
				{
					return;
				}

				this._BackCommand = value;
				this.OnPropertyChanged(nameof(this.BackCommand));
			}
		}

		public ICommand BillNameTouchCommand
		{
			get
			{
				return this._BillNameTouchCommand;
			}

			private set
			{
				if (Object.Equals(this._BillNameTouchCommand, value))
				{
					return;
				}

				this._BillNameTouchCommand = value;
				this.OnPropertyChanged(nameof(this.BillNameTouchCommand));
			}
		}

		public ICommand MenuItemTouchUpCommand
		{
			get
			{
				return this._MenuItemTouchUpCommand;
			}
			set
			{
				if (Object.Equals(this._MenuItemTouchUpCommand, value))
				{
					return;
				}

				this._MenuItemTouchUpCommand = value;
				this.OnPropertyChanged(nameof(this.MenuItemTouchUpCommand));
			}
		}

		public ICommand MenuItemLongPressCommand
		{
			get
			{
				return this._MenuItemLongPressCommand;
			}
			set
			{
				if (Object.Equals(this._MenuItemLongPressCommand, value))
				{
					return;
				}

				this._MenuItemLongPressCommand = value;
				this.OnPropertyChanged(nameof(this.MenuItemLongPressCommand));
			}
		}

		public ICommand PopupEditAmountCommand
		{
			get
			{
				return this._PopupEditAmountCommand;
			}
			set
			{
				if (Object.Equals(this._PopupEditAmountCommand, value))
				{
					return;
				}

				this._PopupEditAmountCommand = value;
				this.OnPropertyChanged(nameof(this.PopupEditAmountCommand));
			}
		}

		public ICommand PopupDeleteAmountCommand
		{
			get
			{
				return this._PopupDeleteAmountCommand;
			}
			set
			{
				if (Object.Equals(this._PopupDeleteAmountCommand, value))
				{
					return;
				}

				this._PopupDeleteAmountCommand = value;
				this.OnPropertyChanged(nameof(this.PopupDeleteAmountCommand));
			}
		}

		public ICommand PopupOpenSideDishesCommand
		{
			get
			{
				return this._PopupOpenSideDishesCommand;
			}
			set
			{
				if (Object.Equals(this._PopupOpenSideDishesCommand, value))
				{
					return;
				}

				this._PopupOpenSideDishesCommand = value;
				this.OnPropertyChanged(nameof(this.PopupOpenSideDishesCommand));
			}
		}

		public ICommand PopupOpenDetailCommand
		{
			get
			{
				return this._PopupOpenDetailCommand;
			}
			set
			{
				if (Object.Equals(this._PopupOpenDetailCommand, value))
				{
					return;
				}

				this._PopupOpenDetailCommand = value;
				this.OnPropertyChanged(nameof(this.PopupOpenDetailCommand));
			}
		}

		public CustomerFoodMenuViewModel(ContentPage u_Page, AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
		{
			try
			{
				this._Page = u_Page;
				this.InitializeCommands();

				// ===== Events =====
				this._AppEngine.RunTimeData.DataChanges += this.eh_DataChanges;
				this.eh_DataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.LoadStockCard));

				// ===== Messaging =====
				this.z_RegisterMessages();
			}
			catch (Exception ex)
			{
				// Constructor failures are logged and not rethrown, so the instance can exist with
				// commands or subscriptions only partly set up.
				this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Constructor: {ex.Message}.", true);
			}
		}

		public string ActiveCategoryName
		{
			get
			{
				// The null-conditional chain returns null when there is no category feature or no
				// selected category.
				return this._AppEngine.RunTimeData.MenuCategoriesFeatures?.SelectedCategory?.Name;
			}
		}

		public string ActiveBillName
		{
			get
			{
				// There is no null guard here, so BillFeatures and BillOpen must exist before the
				// page reads this property.
				return this._AppEngine.RunTimeData.BillFeatures.BillOpen.Show_Name;
			}
		}

		public bool BillNameTextReadOnlyIsVisible
		{
			get
			{
				// True only in Menu_ReadOnly mode; InitializeCommands checks the same mode to send
				// taps to the long-press path.
				if (this._AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_ReadOnly)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		private void InitializeCommands()
		{
			this.BackCommand = new Command(async () => await this.GoBack());
			this.BillNameTouchCommand = new Command(async () => await this.z_BillOpenCustomerNew());

			this.MenuItemTouchUpCommand = new Command<RunTimeDataClasses.cls_StockCard>(
				async (q) =>
				{
					// In Menu_ReadOnly mode a tap never adds to the bill; it selects the card and
					// opens the detail page or the popup, exactly like a long press.
					if (this._AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_ReadOnly)
					{
						await this.MenuItemLongPress(q);
					}
					else
					{
						await this.MenuItemTouchUp(q);
					}
				});
			this.MenuItemLongPressCommand = new Command<RunTimeDataClasses.cls_StockCard>(async (q) => await this.MenuItemLongPress(q));

			// ===== Popup Commands =====
			this.PopupEditAmountCommand = new Command(async () =>
			{
				try
				{
					// zavri popup
					this.z_PopupMenuClose();

					// Every early return below still passes through finally, which resets
					// IsRunning.
					this.IsRunning = true;
					ZalvonoException myEx = null;
					myEx = ZalvonoException.GetDefault();

					// najdi neodoslanu polozku
					RunTimeDataClasses.cls_BillOpenItem tmp_BillOpenItem = null;
					// The found item comes back through the ref parameter, and myEx.Result reports
					// whether the lookup succeeded.
					myEx = this._AppEngine.RunTimeData.BillFeatures.BillOpen.GetBillOpenItemNotSend(this._AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum, ref tmp_BillOpenItem);
					if (!myEx.Result)
					{
						// Error number 9170 gets the fixed resource text
						// msg_BillItemDeleteFromEMenu_NotFound; any other error shows
						// myEx.Message.
						if (myEx.ErrNumber == 9170)
						{
							Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", GARVETRA.Resources.Language.AppResources.msg_BillItemDeleteFromEMenu_NotFound, "OK"));
							return;
						}

						Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
						return;
					}

					// The prompt allows at most 10 characters, opens the numeric keyboard with an
					// empty start value, and returns null when the msgBox_Close button is pressed.
					string tmp_Input = await this._Page.DisplayPromptAsync(
						GARVETRA.Resources.Language.AppResources.inputBox_BillItem_EnterAmount_Title,
						GARVETRA.Resources.Language.AppResources.inputBox_BillItem_EnterAmount_Text,
						"OK",
						GARVETRA.Resources.Language.AppResources.msgBox_Close,
						null,
						maxLength: 10,
						keyboard: Keyboard.Numeric,
						initialValue: string.Empty);
					// A cancelled prompt leaves the bill unchanged, and finally clears IsRunning.
					if (tmp_Input == null)
					{
						// zavri popup
						this.z_PopupMenuClose();
						return;
					}

					// The text is checked with Numerics.IsNumeric before Numerics.ValDec turns it
					// into a decimal; text such as "abc" only raises an alert.
					if (!Numerics.IsNumeric(tmp_Input))
					{
						Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", $"Zadaná hodnota '{tmp_Input}' nie je číslo.", "OK"));
						return;
					}

					// Awaited so that RefreshUI on the selected card runs only after
					// BillItemAmountSet has finished on the background thread.
					await this.z_BillItemEditAmount(tmp_BillOpenItem, Numerics.ValDec(tmp_Input));
					this._AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.RefreshUI();
				}
				catch (Exception ex)
				{
					this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(this.PopupEditAmountCommand)}: {ex.Message}.", true);
				}
				finally
				{
					this.IsRunning = false;
				}
			});

			this.PopupDeleteAmountCommand = new Command(async () => await this.z_BillItemDelete());
			this.PopupOpenSideDishesCommand = new Command(async () => await this.OpenPageSideDishes());
			this.PopupOpenDetailCommand = new Command(async () => await this.OpenPageFoodMenuDetail());
		}

		/// <summary>
		/// close popup layout
		/// </summary>
		private void z_PopupMenuClose()
		{
			try
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					// The popup is looked up by name on the page; if nothing is found or the cast
					// fails, the queued action does nothing.
					SfPopupLayout tmp_PopupLayout = this._Page.FindByName("fro_Popup_Items_LongPress") as SfPopupLayout;
					if (tmp_PopupLayout != null)
					{
						tmp_PopupLayout.Dismiss();
					}
				});
			}
			catch (Exception ex)
			{
				// The try covers only the posting of the action; an exception inside the queued
				// lambda is thrown later on the main thread, outside this handler.
				this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(z_PopupMenuClose)}: {ex.Message}.", true);
			}
		}

		private Task z_BillItemEditAmount(RunTimeDataClasses.cls_BillOpenItem u_BillOpenItem, decimal u_Amount)
		{
			// BillItemAmountSet runs on a thread-pool thread, and any failure message is sent back
			// to the main thread for DisplayAlert.
			return Task.Run(() =>
			{
				try
				{
					ZalvonoException myEx = null;
					myEx = ZalvonoException.GetDefault();

					myEx = this._AppEngine.RunTimeData.BillFeatures.BillItemAmountSet(u_BillOpenItem, u_Amount);
					if (!myEx.Result)
					{
						Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
					}
				}
				catch (Exception ex)
				{
					this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(this.z_BillItemEditAmount)}: {ex.Message}.", true);
				}
			});
		}

		private void z_RegisterMessages()
		{
			try
			{
				// The payload is not read: when a specification is chosen and the selected card
				// has at least one side-dish code, the app goes to the waiter food-menu select
				// page; with null or empty codes nothing happens.
				CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Register<Messages.Common.FoodMenu.SpecificationSelectedMessage>(this, (sender, SpecificationSelected) =>
			   {
			      Device.BeginInvokeOnMainThread(async () =>
			      {
			         if ((this._AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSideDishCodes == null) || (this._AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSideDishCodes.Length == 0))
			         {
			            return;
			         }

			         await this._AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.Waiter_FoodMenuSelect);
			      });
			   });

				// The message value becomes StockCard_Selected, and the bill item last added under
				// that card's Name becomes BillOpenItemSelected.
				CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Register<Messages.Common.FoodMenu.FoodSelectedMessage>(this, (sender, FoodSelected) =>
				{
					Device.BeginInvokeOnMainThread(async () =>
					{
						this._AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected = FoodSelected.Value;
						this._AppEngine.RunTimeData.BillFeatures.BillOpenItemSelected = this._AppEngine.RunTimeData.BillFeatures.BillLastItemAdded(FoodSelected.Value.Name);
						// Only when a specification is required and at least one exists does it
						// wait 300 ms and open the bill order text page.
						if ((FoodSelected.Value.eMenuSpecificationIsRequired) && (FoodSelected.Value.eMenuSpecifications.Length > 0))
						{
							await Task.Delay(300);
							await this._AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.BillOrderTextPage);
						}
					});
				});
			}
			catch (Exception ex)
			{
				this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(this.z_RegisterMessages)}: {ex.Message}.", true);
			}
		}

		#region ===== Bill =====
		/// <summary>
		/// Offers a new bill for the scanned table only when the mode is Menu_WithOrders,
		/// TableNumber is nonzero, and the open bill is empty with IDNum 0; if any guard fails it
		/// returns without a message.
		/// </summary>
		private Task z_BillOpenCustomerNew()
		{
			return Task.Run(() =>
			{
				if (this.IsRunning)
				{
					return;
				}
				// Once the dialog is queued, the main-thread lambda takes over clearing IsRunning,
				// so finally must not clear it; otherwise a tap could start again while the dialog
				// is still open.
				bool tmp_DialogQueued = false;
				this.IsRunning = true;
				try
				{
					ZalvonoException myEx = null;
					myEx = ZalvonoException.GetDefault();

					if (this._AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode != AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_WithOrders)
					{
						return;
					}
					if (this._AppEngine.RunTimeData.QRCodeData.TableNumber == 0)
					{
						return;
					}
					if (!this._AppEngine.RunTimeData.BillFeatures.BillOpen.IsEmpty)
					{
						return;
					}
					if (this._AppEngine.RunTimeData.BillFeatures.BillOpen.IDNum != 0)
					{
						return;
					}

					tmp_DialogQueued = true;
					Device.BeginInvokeOnMainThread(async () =>
					{
						bool tmp_Result = await this._Page.DisplayAlert("GARVETRA", GARVETRA.Resources.Language.AppResources.msg_BillNew_CustomerQuestion,
							GARVETRA.Resources.Language.AppResources.msgBox_Yes, GARVETRA.Resources.Language.AppResources.msgBox_No);
						if (!tmp_Result)
						{
							this.IsRunning = false;
							return;
						}

						this.IsRunning = true;

						RunTimeDataClasses.BillsOpenDefinitionFeatures.cls_BillOpenDefinition tmp_BillOpenDefinition = null;
						// If no definition is found for the table, no bill is created and no alert
						// is shown; IsRunning is simply reset.
						myEx = this._AppEngine.RunTimeData.BillOpenDefinitionFeatures.GetBillOpenDefinition(this._AppEngine.RunTimeData.QRCodeData.TableNumber, ref tmp_BillOpenDefinition);
						if (myEx.Result)
						{
							myEx = this._AppEngine.RunTimeData.BillFeatures.BillNew(tmp_BillOpenDefinition.IDNum);
							if (!myEx.Result)
							{
								this.IsRunning = false;
								// This code already runs on the main thread, so posting again only
								// queues the alert after the current lambda finishes.
								Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
								return;
							}
						}

						this.IsRunning = false;
					});
				}
				catch (Exception ex)
				{
					this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(this.z_BillOpenCustomerNew)}: {ex.Message}.", true);
				}
				finally
				{
					if (tmp_DialogQueued == false)
					{
						this.IsRunning = false;
					}
				}
			});
		}
		#endregion ===== Bill =====

		#region ===== Menu Comands =====
		/// <summary>
		/// Adds one unit (1m) of the card to the open bill and then calls
		/// FoodMenuFeatures.MenuItemSelected; a tap that arrives while IsRunning is true is
		/// dropped.
		/// </summary>
		private async Task MenuItemTouchUp(RunTimeDataClasses.cls_StockCard u_StockCard)
		{
			if (IsRunning)
			{
				return;
			}
			this.IsRunning = true;
			try
			{
				ZalvonoException myEx = null;
				myEx = ZalvonoException.GetDefault();

				// A null, empty or whitespace bill name counts as no active bill; a null
				// BillFeatures also gives null here, so it takes this branch too.
				if (string.IsNullOrWhiteSpace(this._AppEngine.RunTimeData.BillFeatures?.BillOpen.Name))
				{
					Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", GARVETRA.Resources.Language.AppResources.msg_BillItemAdd_NoActiveBill, "OK"));
					return;
				}

				myEx = this._AppEngine.RunTimeData.BillFeatures.BillItemAdd(u_StockCard, 1m, false);
				if (!myEx.Result)
				{
					this.IsRunning = false;
					Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
				}

				await this._AppEngine.RunTimeData.FoodMenuFeatures.MenuItemSelected(u_StockCard);
			}
			catch (Exception ex)
			{
				this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(this.MenuItemTouchUp)}: {ex.Message}.", true);
			}
			finally
			{
				this.IsRunning = false;
			}
		}

		/// <summary>
		/// Stores the card as StockCard_Selected for the popup commands, then branches on its
		/// unsent amount: for example 0 opens the item detail page, and 2 opens the long-press
		/// popup.
		/// </summary>
		private async Task MenuItemLongPress(RunTimeDataClasses.cls_StockCard u_StockCard)
		{
			try
			{
				ZalvonoException myEx = ZalvonoException.GetDefault();


				this._AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected = u_StockCard;

				if (this._AppEngine.RunTimeData.BillFeatures.BillOpen.GetStockCardAmountNotSend(u_StockCard.IDNum) == 0)
				{
					// classic edit item
					await this._AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.FoodMenuItemDetail);
				}
				else
				{
					Device.BeginInvokeOnMainThread(
						async () =>
						{
							// open popup
							(this._Page.FindByName("fro_Popup_Items_LongPress") as SfPopupLayout).Show();

							await Task.Delay(0);
						});
				}

				await Task.Delay(0);

			}
			catch (Exception ex)
			{
				this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(this.MenuItemLongPress)}: {ex.Message}.", true);
			}
			finally
			{
				this.IsRunning = false;
			}
		}

		/// <summary>
		/// The popup close is only queued, so navigation can start before the popup has actually
		/// closed.
		/// </summary>
		private async Task OpenPageFoodMenuDetail()
		{
			try
			{
				this.z_PopupMenuClose();
				await this._AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.FoodMenuItemDetail);
			}
			catch (Exception ex)
			{
				this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(this.OpenPageFoodMenuDetail)}: {ex.Message}.", true);
			}
		}
		#endregion ===== Menu Comands =====


		#region ===== Popup =====
		private Task z_BillItemDelete()
		{
			// Unlike the edit command there is no prompt: the unsent item for StockCard_Selected
			// is deleted directly with true as the first argument, all on a thread-pool thread.
			return Task.Run(() =>
			{
				try
				{
					ZalvonoException myEx = null;
					myEx = ZalvonoException.GetDefault();

					// zavri popup
					this.z_PopupMenuClose();

					this.IsRunning = true;

					// najdi neodoslanu polozku
					RunTimeDataClasses.cls_BillOpenItem tmp_BillOpenItem = null;
					myEx = this._AppEngine.RunTimeData.BillFeatures.BillOpen.GetBillOpenItemNotSend(this._AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum, ref tmp_BillOpenItem);
					if (!myEx.Result)
					{
						if (myEx.ErrNumber == 9170)
						{
							Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", GARVETRA.Resources.Language.AppResources.msg_BillItemDeleteFromEMenu_NotFound, "OK"));
						}
						else
						{
							Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
						}
					}
					else
					{
						myEx = this._AppEngine.RunTimeData.BillFeatures.BillItemDelete(true, tmp_BillOpenItem);
						if (!myEx.Result)
						{
							Device.BeginInvokeOnMainThread(async () => await this._Page.DisplayAlert("GARVETRA", myEx.Message, "OK"));
						}
					}

					// Runs whether or not the lookup or the delete succeeded.
					this._AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.RefreshUI();

				}
				catch (Exception ex)
				{
					this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(z_BillItemDelete)}: {ex.Message}.", true);
				}
				finally
				{
					this.IsRunning = false;
				}
			});
		}

		/// <summary>
		/// Cases for StockCard_Selected.eMenuSideDishCodes: null does nothing; a first code equal
		/// to string.Empty returns; any other non-empty array closes the popup and navigates; an
		/// empty array shows a long toast-style alert.
		/// </summary>
		private async Task OpenPageSideDishes()
		{
			try
			{
				if (this._AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSideDishCodes != null)
				{
					if ((this._AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSideDishCodes.Length > 0) &&
						(this._AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSideDishCodes[0] == string.Empty))
					{
						return;
					}

					if (this._AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.eMenuSideDishCodes.Length > 0)
					{
						this.z_PopupMenuClose();
						// Waits 300 ms after queuing the popup close, then navigates to the
						// customer food-menu select page.
						await Task.Delay(300);
						await this._AppEngine.GARVETRANavigation.GoPage(enm_GARVETRA_PageNumbers.Customer_FoodMenuSelect);
					}
					else
					{
						DependencyService.Get<IMessage>(DependencyFetchTarget.GlobalInstance).LongAlert(GARVETRA.Resources.Language.AppResources.msg_Alert_eMenuSideDishNotFound);
					}
				}

				await Task.Delay(0);
			}
			catch (Exception ex)
			{
				this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(this.OpenPageSideDishes)}: {ex.Message}.", true);
			}
		}
		#endregion ===== Popup =====

		public async Task GoBack()
		{
			try
			{
				// Navigation failures are logged and not rethrown, so the back command always
				// completes.
				await this._AppEngine.GARVETRANavigation.GoBackTabbedPage();
			}
			catch (Exception ex)
			{
				this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(GoBack)}: {ex.Message}.", true);
			}
		}

		/// <summary>
		/// Raises change notifications so bound labels read ActiveCategoryName and ActiveBillName
		/// again; BillNameTextReadOnlyIsVisible is not included.
		/// </summary>
		public void RefreshUI()
		{
			try
			{
				this.OnPropertyChanged(nameof(this.ActiveCategoryName));
				this.OnPropertyChanged(nameof(this.ActiveBillName));
			}
			catch (Exception ex)
			{
				this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(this.RefreshUI)}: {ex.Message}.", true);
			}
		}

		#region ===== Events =====
		/// <summary>
		/// Only ActiveBillOpenSelected is handled, and the notification is posted to the main
		/// thread; every other evidence value is ignored.
		/// </summary>
		private void eh_DataChanges(RunTimeData.cls_DataChangesEventArgs DataChangesEventArgs)
		{
			if (DataChangesEventArgs.DataChangeEvidence == RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.ActiveBillOpenSelected)
			{
				Device.BeginInvokeOnMainThread(
					async () =>
					{
						this.OnPropertyChanged(nameof(this.ActiveBillName));
						await Task.Delay(0);
					});
			}
		}
		#endregion ===== Events =====

		/// <summary>
		/// The disposing argument is not checked; disposedValue is set even when unsubscribing
		/// throws, so a failed cleanup is not tried again.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposedValue)
			{
				// ===== unregister events and messages =====
				try
				{
					// A subscribed handler keeps this instance reachable from RunTimeData, so
					// removing it must come before the page is released.
					this._AppEngine.RunTimeData.DataChanges -= this.eh_DataChanges;

					// Removes every messenger registration made under this recipient in
					// z_RegisterMessages.
					CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.UnregisterAll(this);
				}
				catch (Exception ex)
				{
					this._AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - {nameof(this.Dispose)}: {ex.Message}.", true);
				}

				this.disposedValue = true;
			}
		}

		public void Dispose()
		{
			// Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
			this.Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}
