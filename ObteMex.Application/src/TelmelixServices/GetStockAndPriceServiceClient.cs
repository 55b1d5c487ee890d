using System.ComponentModel;
using System.ServiceModel;

namespace ObteMex.Application.TelmelixServices
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetStockAndPriceServiceClient : System.ServiceModel.ClientBase<ObteMex.Application.TelmelixServices.IGetStockAndPriceService>, ObteMex.Application.TelmelixServices.IGetStockAndPriceService {
        
        public GetStockAndPriceServiceClient() {
        }
        
        public GetStockAndPriceServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public GetStockAndPriceServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public GetStockAndPriceServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public GetStockAndPriceServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ObteMex.Application.TelmelixServices.StockAndPriceResponse ObteMex.Application.TelmelixServices.IGetStockAndPriceService.GetStockAndPrice(ObteMex.Application.TelmelixServices.StockAndPriceRequest request) {
            return base.Channel.GetStockAndPrice(request);
        }
        
        public ObteMex.Application.TelmelixServices.StockAndPriceResponseLine GetStockAndPrice(ObteMex.Application.TelmelixServices.ServiceAuthenticator ServiceAuthenticator, ObteMex.Application.TelmelixServices.StockAndPriceRequestLine line) {
            ObteMex.Application.TelmelixServices.StockAndPriceRequest inValue = new ObteMex.Application.TelmelixServices.StockAndPriceRequest();
            inValue.ServiceAuthenticator = ServiceAuthenticator;
            inValue.line = line;
            ObteMex.Application.TelmelixServices.StockAndPriceResponse retVal = ((ObteMex.Application.TelmelixServices.IGetStockAndPriceService)(this)).GetStockAndPrice(inValue);
            return retVal.Line;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ObteMex.Application.TelmelixServices.StockAndPriceResponse> ObteMex.Application.TelmelixServices.IGetStockAndPriceService.GetStockAndPriceAsync(ObteMex.Application.TelmelixServices.StockAndPriceRequest request) {
            return base.Channel.GetStockAndPriceAsync(request);
        }
        
        public System.Threading.Tasks.Task<ObteMex.Application.TelmelixServices.StockAndPriceResponse> GetStockAndPriceAsync(ObteMex.Application.TelmelixServices.ServiceAuthenticator ServiceAuthenticator, ObteMex.Application.TelmelixServices.StockAndPriceRequestLine line) {
            ObteMex.Application.TelmelixServices.StockAndPriceRequest inValue = new ObteMex.Application.TelmelixServices.StockAndPriceRequest();
            inValue.ServiceAuthenticator = ServiceAuthenticator;
            inValue.line = line;
            return ((ObteMex.Application.TelmelixServices.IGetStockAndPriceService)(this)).GetStockAndPriceAsync(inValue);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ObteMex.Application.TelmelixServices.StockAndPriceForItemsResponse ObteMex.Application.TelmelixServices.IGetStockAndPriceService.GetStockAndPriceForItems(ObteMex.Application.TelmelixServices.StockAndPriceForItemsRequest request) {
            return base.Channel.GetStockAndPriceForItems(request);
        }
        
        public ObteMex.Application.TelmelixServices.StockAndPriceForItemsResponseLine[] GetStockAndPriceForItems(ObteMex.Application.TelmelixServices.ServiceAuthenticator ServiceAuthenticator, ObteMex.Application.TelmelixServices.StockAndPriceForItemsRequestLine[] RequestLines) {
            ObteMex.Application.TelmelixServices.StockAndPriceForItemsRequest inValue = new ObteMex.Application.TelmelixServices.StockAndPriceForItemsRequest();
            inValue.ServiceAuthenticator = ServiceAuthenticator;
            inValue.RequestLines = RequestLines;
            ObteMex.Application.TelmelixServices.StockAndPriceForItemsResponse retVal = ((ObteMex.Application.TelmelixServices.IGetStockAndPriceService)(this)).GetStockAndPriceForItems(inValue);
            return retVal.ResponseLines;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ObteMex.Application.TelmelixServices.StockAndPriceForItemsResponse> ObteMex.Application.TelmelixServices.IGetStockAndPriceService.GetStockAndPriceForItemsAsync(ObteMex.Application.TelmelixServices.StockAndPriceForItemsRequest request) {
            return base.Channel.GetStockAndPriceForItemsAsync(request);
        }
        
        public System.Threading.Tasks.Task<ObteMex.Application.TelmelixServices.StockAndPriceForItemsResponse> GetStockAndPriceForItemsAsync(ObteMex.Application.TelmelixServices.ServiceAuthenticator ServiceAuthenticator, ObteMex.Application.TelmelixServices.StockAndPriceForItemsRequestLine[] RequestLines) {
            ObteMex.Application.TelmelixServices.StockAndPriceForItemsRequest inValue = new ObteMex.Application.TelmelixServices.StockAndPriceForItemsRequest();
            inValue.ServiceAuthenticator = ServiceAuthenticator;
            inValue.RequestLines = RequestLines;
            return ((ObteMex.Application.TelmelixServices.IGetStockAndPriceService)(this)).GetStockAndPriceForItemsAsync(inValue);
        }
    }
}
