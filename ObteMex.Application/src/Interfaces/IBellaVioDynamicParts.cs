/*
 * Service contract that requests stock and price data, either for one request line or for a list
 * of lines in one call.
 */
using System.Collections.Generic;
using ObteMex.Application.TelmelixServices;
using ObteMex.Framework;

namespace ObteMex.Application.Interfaces
{
    public interface IBellaVioDynamicParts : IService
    {
        StockAndPriceForItemsResponse GetStockAndPriceForItems(List<StockAndPriceForItemsRequestLine> lines);
        StockAndPriceResponse GetStockAndPrice(StockAndPriceRequestLine line);
    }
}
