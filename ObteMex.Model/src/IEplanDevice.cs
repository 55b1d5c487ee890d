/*
 * Contract for a device record with id, trade id, GTIN, quantity, device tag and part number, all
 * readable and writable.
 */
namespace ObteMex.Model {

    public interface IEplanDevice {

        #region Properties (6) 

        int Id { get; set; }

        string TradeId { get; set; }

        string GTIN { get; set; }

        int Quantity { get; set; }

        string DeviceTag { get; set; }

        string PartNumber { get; set; }

        #endregion Properties 
    }
}
