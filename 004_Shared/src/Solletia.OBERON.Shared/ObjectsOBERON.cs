/*
 * Shared container for lookup lists: units, foreign currencies, movement document types and
 * company branches, plus the application configuration passed to the constructor. The lists are
 * settable properties that start as null and are filled from outside. The release and receive type
 * lists are rebuilt on every read by filtering MovementDocument_Type_List on MovementType. Dispose
 * drops the references to four of the lists.
 */
using System;
using System.Collections.Generic;
using Solletia.OBERON.ApplicationEnvironment;
using Solletia.OBERON.Shared.Common.Units;
using Solletia.OBERON.Shared.Common.Currency;
using Solletia.OBERON.Shared.Stock;
using Solletia.OBERON.Shared.Common.Company;

namespace Solletia.OBERON.Shared
{
    public class ObjectsOBERON : IDisposable
    {
        #region    Construction & Destruction

        public ObjectsOBERON(AppConfiguration u_AppConfiguration)
        {
            try
            {
                this.prp_AppConfiguration = u_AppConfiguration;
            }
            catch (Exception exc) { Console.WriteLine(exc.Message); }
        }

        #region    "IDisposable Support"

        /// <summary>
        /// Makes Dispose(bool) run its body only once; later calls do nothing.
        /// </summary>
        private bool disposedValue = false;        // Aby sa zistili nadbytočné volania

        /// <summary>
        /// The disposing branch is empty, so the list references are cleared whether or not
        /// disposing is true, but only on the first call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                }

                // After this, the four list properties return null and the derived release and
                // receive lists come back empty, because their getters treat a null
                // MovementDocument_Type_List as no types.
                if ((this.Unit_List != null))
                {
                    this.Unit_List = null;
                }
                if ((this.Currency_List != null))
                {
                    this.Currency_List = null;
                }
                if ((this.MovementDocument_Type_List != null))
                {
                    this.MovementDocument_Type_List = null;
                }
                if ((this.CompanyBranchList != null))
                {
                    this.CompanyBranchList = null;
                }

                this.disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Nemeňte tento kód. Vložte kód na vyčistenie do "Dispose(bool disposing)" vyššie.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        #endregion

        #region    Properties

        /// <summary>
        /// Assigned only in the constructor and exposed read-only through _AppConfiguration.
        /// </summary>
        private AppConfiguration prp_AppConfiguration;
        public AppConfiguration _AppConfiguration { get { return this.prp_AppConfiguration; } }

        private List<Unit> prp_Unit_List;
        public List<Unit> Unit_List { get { return this.prp_Unit_List; } set { this.prp_Unit_List = value; } }

        private List<cls_ForeignCurrencyInfo> prp_Currency_List;
        public List<cls_ForeignCurrencyInfo> Currency_List { get { return this.prp_Currency_List; } set { this.prp_Currency_List = value; } }

        private List<MovementDocument_Type> prp_MovementDocument_Type_List;
        public List<MovementDocument_Type> MovementDocument_Type_List { get { return this.prp_MovementDocument_Type_List; } set { this.prp_MovementDocument_Type_List = value; } }

        private List<MovementDocument_Type> prp_MovementDocument_ReleaseType_List;
        /// <summary>
        /// Each read builds a new list of the types whose MovementType is Outcoming, keeping their
        /// source order. For types A (Outcoming), B (Incoming) and C (SupplyingBack) the result is
        /// [A]. Two reads return different list objects that hold the same MovementDocument_Type
        /// instances, so editing an item changes it in MovementDocument_Type_List too. A failure
        /// while filtering is logged, and the list built so far is returned.
        /// </summary>
        public List<MovementDocument_Type> MovementDocument_ReleaseType_List
        {
            get
            {
                this.prp_MovementDocument_ReleaseType_List = new List<MovementDocument_Type>();
                try
                {
                    if (this.MovementDocument_Type_List == null) { return this.prp_MovementDocument_ReleaseType_List; }
                    foreach (MovementDocument_Type x in this.MovementDocument_Type_List)
                    {
                        if (x.MovementType == MovementDocument_Type.enm_MovementTypes.Outcoming)
                        {
                            this.prp_MovementDocument_ReleaseType_List.Add(x);
                        }
                    }
                }
                catch (Exception exc) { Console.WriteLine(exc.Message); }
                return this.prp_MovementDocument_ReleaseType_List;
            }
        }

        private List<MovementDocument_Type> prp_MovementDocument_ReceiveType_List;
        /// <summary>
        /// Same construction as the release list, but it keeps only Incoming.
        /// Incoming_PurchaseCosts, SupplyingBack and ReceivedOrder types land in neither list.
        /// </summary>
        public List<MovementDocument_Type> MovementDocument_ReceiveType_List
        {
            get
            {
                this.prp_MovementDocument_ReceiveType_List = new List<MovementDocument_Type>();
                try
                {
                    if (this.MovementDocument_Type_List == null) { return this.prp_MovementDocument_ReceiveType_List; }
                    foreach (MovementDocument_Type x in this.MovementDocument_Type_List)
                    {
                        if (x.MovementType == MovementDocument_Type.enm_MovementTypes.Incoming)
                        {
                            this.prp_MovementDocument_ReceiveType_List.Add(x);
                        }
                    }
                }
                catch (Exception exc) { Console.WriteLine(exc.Message); }
                return this.prp_MovementDocument_ReceiveType_List;
            }
        }

        private List<Branch> prp_CompanyBranchList;
        public List<Branch> CompanyBranchList { get { return this.prp_CompanyBranchList; } set { this.prp_CompanyBranchList = value; } }
        #endregion
    }
}
