#pragma warning disable 1591

namespace ObteMex.Application.TelmelixServices {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="Renriza.NL.WebServices.GetStockAndPrice", ConfigurationName="TelmelixServices.IGetStockAndPriceService")]
    public interface IGetStockAndPriceService {
        
        [System.ServiceModel.OperationContractAttribute(Action="Renriza.NL.WebServices.GetStockAndPrice/IGetStockAndPriceService/GetStockAndPrice" +
            "", ReplyAction="Renriza.NL.WebServices.GetStockAndPrice/IGetStockAndPriceService/GetStockAndPrice" +
            "Response")]
        ObteMex.Application.TelmelixServices.StockAndPriceResponse GetStockAndPrice(ObteMex.Application.TelmelixServices.StockAndPriceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="Renriza.NL.WebServices.GetStockAndPrice/IGetStockAndPriceService/GetStockAndPrice" +
            "", ReplyAction="Renriza.NL.WebServices.GetStockAndPrice/IGetStockAndPriceService/GetStockAndPrice" +
            "Response")]
        System.Threading.Tasks.Task<ObteMex.Application.TelmelixServices.StockAndPriceResponse> GetStockAndPriceAsync(ObteMex.Application.TelmelixServices.StockAndPriceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="Renriza.NL.WebServices.GetStockAndPrice/IGetStockAndPriceService/GetStockAndPriceF" +
            "orItems", ReplyAction="Renriza.NL.WebServices.GetStockAndPrice/IGetStockAndPriceService/GetStockAndPrice" +
            "ForItemsResponse")]
        ObteMex.Application.TelmelixServices.StockAndPriceForItemsResponse GetStockAndPriceForItems(ObteMex.Application.TelmelixServices.StockAndPriceForItemsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="Renriza.NL.WebServices.GetStockAndPrice/IGetStockAndPriceService/GetStockAndPriceF" +
            "orItems", ReplyAction="Renriza.NL.WebServices.GetStockAndPrice/IGetStockAndPriceService/GetStockAndPrice" +
            "ForItemsResponse")]
        System.Threading.Tasks.Task<ObteMex.Application.TelmelixServices.StockAndPriceForItemsResponse> GetStockAndPriceForItemsAsync(ObteMex.Application.TelmelixServices.StockAndPriceForItemsRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Marketability", Namespace="Renriza.NL.WebServices.GetStockAndPrice")]
    public enum Marketability : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Standard = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Expiring = 8,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Expired = 9,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SpecialOrder = 7,
    }
}
#pragma warning restore 1591
