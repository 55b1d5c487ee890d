/*
 * Plain data row for one part: device tag, part number, item number, net price and availability,
 * all kept as strings.
 */
namespace ObteMex.Model {

    public class DynamicPartsItem {
        
        public string DeviceTag { get; set; }
        public string PartNo { get; set; }
        public string TuItemNo { get; set; }
        public string NetPrice { get; set; }
        public string Availibility { get; set; }
    }

}
