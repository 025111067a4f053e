/*
 * Groups a transport technique name with packaging details for a document.
 */
namespace Solletia.OBERON.Shared.Common.Document
{
    public class DocumentShipping
    {
        #region "Konstruktor / Destruktor"       
        
        /// <summary>
        /// Konstruktor
        /// </summary>
        public DocumentShipping() : base()
        {   
            // Created up front so a new instance never starts with null packaging until a caller
            // replaces it.
            this.DocumentPackaging = new DocumentPackaging();
        }


        #endregion

        #region "Properties / Variablen"

        public string TransportationTechnique { get; set; }

        public DocumentPackaging DocumentPackaging { get; set; }

        #endregion
       
    }
}
