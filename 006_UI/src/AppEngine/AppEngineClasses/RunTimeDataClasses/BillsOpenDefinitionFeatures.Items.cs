/*
 * Keeps the table definitions in an observable collection field of a nested type that extends the
 * shared bill-open definition class. From fills one definition from a web-service record: it
 * copies each member across, converts only the color, and logs a failure through the engine
 * instead of throwing. Clone gives a shallow copy of a definition.
 */
namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// BillsOpenDefinitionFeatures - the table definitions
    /// </summary>
    public partial class BillsOpenDefinitionFeatures
    {
        #region private

        /// <summary>
        /// prp_Items
        /// </summary>
        private ObservableCollection<cls_BillOpenDefinition> prp_Items = null;

        #endregion

        #region Nested class cls_BillOpenDefinition

        /// <summary>
        /// cls_BillOpenDefinition - one table (open bill definition)
        /// </summary>
        public class cls_BillOpenDefinition : Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpenDefinition.BillOpenDefinition
        {
            /// <summary>
            /// CONST_ClassName
            /// </summary>
            private const string CONST_ClassName = "cls_BillOpenDefinition";

            /// <summary>
            /// From
            /// </summary>
            /// <param name="u_AppEngine">u_AppEngine</param>
            /// <param name="u_Ws_BillOpenDefinition">u_Ws_BillOpenDefinition</param>
            public void From(AppEngine u_AppEngine, OBERONCashRegisterService.BillOpenDefinition u_Ws_BillOpenDefinition)
            {
                // Any exception while copying is logged and swallowed, such as the
                // NullReferenceException a null record raises on the first read. The caller gets
                // no signal, and members set before the failing line keep their new values.
                try
                {
                    this.IDNum = u_Ws_BillOpenDefinition.IDNum;
                    this.Sorting = u_Ws_BillOpenDefinition.Sorting;
                    this.Number = u_Ws_BillOpenDefinition.Number;
                    this.Name = u_Ws_BillOpenDefinition.Name;
                    this.ImageName = u_Ws_BillOpenDefinition.ImageName;
                    this.Zone = u_Ws_BillOpenDefinition.Zone;
                    // Color is the one member converted rather than copied: ColorFromString gets
                    // the record's value, with White as its second argument.
                    this.Color = Solletia.Basic.Drawing.Drawing.ColorFromString(u_Ws_BillOpenDefinition.Color, System.Drawing.Color.White);
                }
                catch (Exception e)
                {
                    // The error is logged at Error level with event id 2, and the message starts
                    // with the class name.
                    u_AppEngine.TrackError(e, System.Diagnostics.TraceEventType.Error, 2, string.Format("{0} - From error: {1}.", CONST_ClassName, e.Message));
                }
            }

            /// <summary>
            /// Clone
            /// </summary>
            public cls_BillOpenDefinition Clone()
            {
                // MemberwiseClone builds a new object without running a constructor and copies
                // every field, inherited ones too, so any reference-typed member ends up shared by
                // both copies.
                return (cls_BillOpenDefinition)this.MemberwiseClone();
            }
        }

        #endregion
    }
}
