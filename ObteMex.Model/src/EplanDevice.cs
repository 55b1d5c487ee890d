/*
 * Mutable device record implementing IEplanDevice, created from a trade id and a quantity.
 */
namespace ObteMex.Model {

    public class EplanDevice : IEplanDevice {

        #region Constructors (1) 

        /// <summary>
        /// Only TradeId and Quantity are set here. Id stays 0, and GTIN, DeviceTag and PartNumber
        /// stay null until a caller assigns them.
        /// </summary>
        public EplanDevice(string tradeId, int quantity) {
            TradeId = tradeId;
            Quantity = quantity;
        }
        #endregion Constructors

        #region Properties (6) 

        public int Id { get; set; }

        public string TradeId { get; set; }

        public string GTIN { get; set; }

        public int Quantity { get; set; }

        public string DeviceTag { get; set; }

        public string PartNumber { get; set; }

        #endregion Properties 

    }
}
