/*
 * Bindable details for one stock card: description, allergens, nutrition text and a list of
 * images. Each property raises PropertyChanged only when its value actually changes.
 * FromWsStockCardDetail fills the properties from a web service object, normalizes a few values
 * and turns each image byte array into a stream-based ImageSource. Change events go through
 * OnPropertyChanged, which catches and logs any exception thrown by a handler.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Xamarin.Forms;

namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    public class cls_StockCardDetail : INotifyPropertyChanged
    {
        private const string CONST_ClassName = "StockCardDetail";
        private readonly AppEngine prp_AppEngine;

        public AppEngine AppEngine { get => prp_AppEngine; }



        private long prp_StockCardIDNum;
        private string prp_Description;
        private string prp_Allergens;
        private string prp_Nutrition;
        private ObservableCollection<ImageSource> prp_Images;

        public cls_StockCardDetail(AppEngine u_AppEngine)
        {
            try
            {
                prp_AppEngine = u_AppEngine;
            }
            catch (Exception myEx)
            {
                this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, $"{CONST_ClassName} - Constructor error: {myEx.Message}.");
            }
        }



        /// <summary>
        /// Every setter compares before assigning, so bound views are notified only on a real
        /// change.
        /// </summary>
        public long StockCardIDNum
        {
            get => prp_StockCardIDNum;
            set
            {
                if (prp_StockCardIDNum == value)
                    return;
                prp_StockCardIDNum = value;
                OnPropertyChanged("StockCardIDNum");
            }
        }
        public string Description
        {
            get => prp_Description;
            set
            {
                // Uses ordinal comparison, so a change in letter case alone counts as a change;
                // null replaced by null does not.
                if (string.Equals(prp_Description, value, StringComparison.Ordinal))
                    return;
                prp_Description = value;
                OnPropertyChanged("Description");
            }
        }
        public string Allergens
        {
            get => prp_Allergens;
            set
            {
                if (string.Equals(prp_Allergens, value, StringComparison.Ordinal))
                    return;
                prp_Allergens = value;
                OnPropertyChanged("Allergens");
            }
        }
        public string Nutrition
        {
            get => prp_Nutrition;
            set
            {
                if (string.Equals(prp_Nutrition, value, StringComparison.Ordinal))
                    return;
                prp_Nutrition = value;
                OnPropertyChanged("Nutrition");
            }
        }



        public ObservableCollection<ImageSource> Images
        {
            get => prp_Images;
            set
            {
                // Compares the collection reference, not its contents, so a new collection holding
                // the same images still raises the event.
                if (object.Equals(this.Images, value))
                    return;
                prp_Images = value;
                OnPropertyChanged("Images");
            }
        }

        /// <summary>
        /// Values are set through the property setters, so each change raises PropertyChanged. If
        /// an exception occurs midway, earlier properties stay set and the error is logged.
        /// </summary>
        internal void FromWsStockCardDetail(OBERONCashRegisterService.StockCardDetail u_Ws_StockCardDetail)
        {
            try
            {
                this.StockCardIDNum = u_Ws_StockCardDetail.StockCardIDNum;
                this.Description = u_Ws_StockCardDetail.Description;
                // A null description is shown as empty text.
                if (this.Description == null)
                    this.Description = string.Empty;
                this.Nutrition = u_Ws_StockCardDetail.Nutrition;
                // The exact text "0 g" counts as no nutrition data and is cleared; any other
                // value, including null, is kept.
                if (this.Nutrition == "0 g")
                    this.Nutrition = string.Empty;
                this.Allergens = u_Ws_StockCardDetail.Allergens;
                // A new collection is always assigned, so earlier images are replaced and Images
                // raises its event even when the service sends no images.
                this.Images = new ObservableCollection<ImageSource>();
                if (u_Ws_StockCardDetail.Images != null)
                {
                    foreach (byte[] image in u_Ws_StockCardDetail.Images)
                    {
                        try
                        {
                            // Null entries are logged and skipped; a conversion error for one
                            // image is logged and does not stop the others.
                            if (image == null)
                            {
                                this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, $"{CONST_ClassName} - Image Data is null (StockCardIDNum: {u_Ws_StockCardDetail.StockCardIDNum}).");
                            }
                            else
                            {
                                ImageSource imageSource = null;
                                // The factory creates a new MemoryStream over the same byte array
                                // each time the source is opened, so the array must not change
                                // afterwards.
                                imageSource = ImageSource.FromStream(() => new MemoryStream(image));
                                // These additions come after the assignment, so they raise
                                // CollectionChanged on the collection, not PropertyChanged.
                                Images.Add(imageSource);
                            }
                        }
                        catch (Exception myEx)
                        {
                            this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, "StockCardDetail - Convert image error: " + myEx.Message + ".");
                        }
                    }
                }
            }
            catch (Exception myEx)
            {
                this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, $"{CONST_ClassName} - ConvertData error: {myEx.Message}.");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            try
            {
                // The handler is copied to a local first, so a subscriber removed on another
                // thread between the check and the call cannot cause a call on null.
                PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
                if (propertyChanged == null)
                    return;
                propertyChanged(this, new PropertyChangedEventArgs(name));
            }
            catch (Exception myEx)
            {
                this.AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, $"{CONST_ClassName} - OnPropertyChanged error: {myEx.Message}.");
            }
        }
    }
}
