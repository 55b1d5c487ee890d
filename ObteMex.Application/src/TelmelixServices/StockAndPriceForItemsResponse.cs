#pragma warning disable 1591

namespace ObteMex.Application.TelmelixServices {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseLineStatus", Namespace="Renriza.NL.WebServices.GetStockAndPrice")]
    public enum ResponseLineStatus : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ok = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ItemNotFound = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Error = 2,
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="StockAndPriceForItemsResponse", WrapperNamespace="Renriza.NL.WebServices.GetStockAndPrice", IsWrapped=true)]
    public class StockAndPriceForItemsResponse 
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Renriza.NL.WebServices", Order=0)]
        public StockAndPriceForItemsResponseLine[] ResponseLines;
        
        public StockAndPriceForItemsResponse() {
        }
        
        public StockAndPriceForItemsResponse(StockAndPriceForItemsResponseLine[] ResponseLines) {
            this.ResponseLines = ResponseLines;
        }
    }
}
#pragma warning restore 1591
