using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Solletia.Basic.Exceptions;
using Solletia.OBERON.Shared.Common.Document;
using Solletia.OBERON.ApplicationEnvironment;
using Solletia.OBERON.Stock.StockCards;
using Solletia.OBERON.Shared.Stock;

namespace Solletia.OBERON.Stock.StockDocumentItems
{
    [SuppressMessage("Naming", "MA0048:File name must match type name", Justification = "<Pending>")]
    /// <summary> Tato položka uchováva informácie o skladovej križovatke položky dokladu oproti skladovej karte.  </summary>
    public class StockDocumentItem
    {
        #region "VARIABLES, PROPERTIES - BASE"
        /// <summary> Hodnoty položky dokladu, ktoré sú následne uložené do databázy. </summary>
        public DocumentItem ItemValues
        {
            get;
            set;
        }

        /// <summary> Skladová karta, ktorá je použitá pre konkrétnu položku dokladu. </summary>
        public StockCard StockCard
        {
            get;
            set;
        }
        #endregion

        #region "NEW"
        /// <summary> Konštruktor triedy  </summary>
        public StockDocumentItem()
        {
        }
        #endregion
    }

    /// <summary> Trieda obsahujúca pomocné funkcie k položkám dokladov. </summary>
    [SuppressMessage("Style", "VSTHRD200:Use Async suffix for async methods", Justification = "<Pending>")]
    public static class Features
    {
        /// <summary> Funkcia vyhľadá skladovú položku na základe zadaných parametrov. </summary>
        /// <param name="u_Value"> Hodnota zadaná užívateľom, podľa ktorej sa bude skladová položka vyhľadávať. </param>
        /// <param name="u_FindMethod"> Metóda vyhľadávania, ktorá bude použitá pre vyhľadanie položky dokladu. </param>
        /// <param name="u_StockCard">Skladová karta pre kontrolu položky.</param>
        /// <param name="u_DocumentItem">Položka dokladu, ktorá je práve spracovávaná.</param>
        /// <returns>True, ak bola položka vyhľadaná. False, ak položka nebola nájdená a miesto toho si treba vytvoriť novú skladovú položku.</returns>
        public static ZalvonoException FindStockDocumentItem(string u_Value, StockCard.enm_FindMethod u_FindMethod, StockCard u_StockCard, DocumentItem u_DocumentItem)
        {
            // Result stays at its default unless a branch finds a match. A lookup that fails
            // because of bad input comes back as an error (code 9170), not as a non-match.
            ZalvonoException zalvonoException = ZalvonoException.GetDefault();

            try
            {
                switch (u_FindMethod)
                {
                    case StockCard.enm_FindMethod.Automatic:
                        // Automatic never matches here.
                        return zalvonoException;
                    case StockCard.enm_FindMethod.StockCard_IDNum:
                        // A non-numeric value throws in Convert.ToInt64. The exception is caught
                        // and returned as an error, not as a non-match.
                        if (u_StockCard.IDNum == Convert.ToInt64(u_Value))
                            zalvonoException.Result = true;
                        return zalvonoException;
                    case StockCard.enm_FindMethod.StockCard_Number:
                        // The card number is compared case-insensitively. A null CardNumber throws
                        // and ends up in the error path.
                        if (u_StockCard.CardNumber.ToLower() == u_Value.ToLower())
                            zalvonoException.Result = true;
                        return zalvonoException;
                    case StockCard.enm_FindMethod.StockCard_Barcode:
                        // A match on the card barcode does not return early. The variant loop can
                        // only add a match, never remove one.
                        if (u_StockCard.BarCode == u_Value)
                            zalvonoException.Result = true;
                        if (!u_StockCard.HasVariants)
                            return zalvonoException;
                        // The null guard keeps the loop safe when Variants is null.
                        foreach (StockCard_Variant stockCardVariant in u_StockCard.Variants ?? Enumerable.Empty<StockCard_Variant>())
                        {
                            if (stockCardVariant.Barcode == u_Value)
                            {
                                // When the document item already names a variant ID, only that
                                // exact variant counts. The name comparison is then skipped.
                                if (u_DocumentItem.IDNum_StockCardVariant != 0L)
                                {
                                    if (u_DocumentItem.IDNum_StockCardVariant == stockCardVariant.IDNum)
                                    {
                                        zalvonoException.Result = true;
                                        break;
                                    }
                                }
                                else if (!string.IsNullOrEmpty(u_DocumentItem.VariantName) && !string.IsNullOrEmpty(stockCardVariant.Name) && u_DocumentItem.VariantName.ToLower() == stockCardVariant.Name.ToLower())
                                {
                                    zalvonoException.Result = true;
                                    break;
                                }
                            }
                        }
                        return zalvonoException;
                    case StockCard.enm_FindMethod.StockCard_ItemCode:
                        // The cash register code is compared exactly, including case.
                        if (u_StockCard.CashRegisterCode == u_Value)
                            zalvonoException.Result = true;
                        return zalvonoException;
                    case StockCard.enm_FindMethod.StockCard_Name:
                        // This is a case-insensitive substring test, so "ab" matches a card named
                        // "Tabak".
                        if (u_StockCard.Name.ToLower().Contains(u_Value.ToLower()))
                            zalvonoException.Result = true;
                        return zalvonoException;
                    default:
                        return zalvonoException;
                }
            }
            catch (Exception ex)
            {
                return ZalvonoException.Get(string.Format("Chyba pri hľadaní skladovej položky. '{0}'", ex.Message), 9170);
            }
        }
    }
}
