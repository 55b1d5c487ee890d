using System.ComponentModel;
using System.ServiceModel;

namespace ObteMex.Application.EplanWebService.CheckLastUpdate {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Renriza.NL.WebServices")]
    public class AuthenticationInfo : object, System.ComponentModel.INotifyPropertyChanged {
        private string customerNumberField;
        
        private string userIdField;
        
        private string passwordField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string CustomerNumber {
            get {
                return this.customerNumberField;
            }
            set {
                this.customerNumberField = value;
                this.RaisePropertyChanged("CustomerNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string UserId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
                this.RaisePropertyChanged("UserId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
                this.RaisePropertyChanged("Password");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="Renriza.NL.WebServices")]
    public class ItemInfo : object, System.ComponentModel.INotifyPropertyChanged {
        private string eplanPartNumberField;
        
        private string tradeItemIDField;
        
        private string tradeItemDescriptionField;
        
        private string gTINField;
        
        private string stockTypeField;
        
        private string replacingItemNumberField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string EplanPartNumber {
            get {
                return this.eplanPartNumberField;
            }
            set {
                this.eplanPartNumberField = value;
                this.RaisePropertyChanged("EplanPartNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string TradeItemID {
            get {
                return this.tradeItemIDField;
            }
            set {
                this.tradeItemIDField = value;
                this.RaisePropertyChanged("TradeItemID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string TradeItemDescription {
            get {
                return this.tradeItemDescriptionField;
            }
            set {
                this.tradeItemDescriptionField = value;
                this.RaisePropertyChanged("TradeItemDescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string GTIN {
            get {
                return this.gTINField;
            }
            set {
                this.gTINField = value;
                this.RaisePropertyChanged("GTIN");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string StockType {
            get {
                return this.stockTypeField;
            }
            set {
                this.stockTypeField = value;
                this.RaisePropertyChanged("StockType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ReplacingItemNumber {
            get {
                return this.replacingItemNumberField;
            }
            set {
                this.replacingItemNumberField = value;
                this.RaisePropertyChanged("ReplacingItemNumber");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="EplanPartsManagementRequest", WrapperNamespace="Renriza.NL.WebServices", IsWrapped=true)]
    public class EplanPartsManagementRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="Renriza.NL.WebServices")]
        public ObteMex.Application.EplanWebService.CheckLastUpdate.AuthenticationInfo AuthenticationInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Renriza.NL.WebServices", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("EplanPart")]
        public string[] EplanPart;
        
        public EplanPartsManagementRequest() {
        }
        
        public EplanPartsManagementRequest(ObteMex.Application.EplanWebService.CheckLastUpdate.AuthenticationInfo AuthenticationInfo, string[] EplanPart) {
            this.AuthenticationInfo = AuthenticationInfo;
            this.EplanPart = EplanPart;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="Renriza.NL.WebServices", ConfigurationName="EplanWebService.CheckLastUpdate.IEplanWebService")]
    public interface IEplanWebService
    {
        [System.ServiceModel.OperationContractAttribute(Action="Renriza.NL.WebServices/IEplanWebService/CheckLastUpdate", ReplyAction="Renriza.NL.WebServices/IEplanWebService/CheckLastUpdateResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        LastUpdateResponse CheckLastUpdate(BaseMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="Renriza.NL.WebServices/IEplanWebService/CheckLastUpdate", ReplyAction="Renriza.NL.WebServices/IEplanWebService/CheckLastUpdateResponse")]
        System.Threading.Tasks.Task<ObteMex.Application.EplanWebService.CheckLastUpdate.LastUpdateResponse> CheckLastUpdateAsync(BaseMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="Renriza.NL.WebServices/IEplanWebService/RefreshPartsManagement", ReplyAction="Renriza.NL.WebServices/IEplanWebService/RefreshPartsManagementResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        EplanPartsManagementResponse RefreshPartsManagement(EplanPartsManagementRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="Renriza.NL.WebServices/IEplanWebService/RefreshPartsManagement", ReplyAction="Renriza.NL.WebServices/IEplanWebService/RefreshPartsManagementResponse")]
        System.Threading.Tasks.Task<ObteMex.Application.EplanWebService.CheckLastUpdate.EplanPartsManagementResponse> RefreshPartsManagementAsync(EplanPartsManagementRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class EplanWebServiceClient : System.ServiceModel.ClientBase<IEplanWebService>, IEplanWebService {
        
        public EplanWebServiceClient() {
        }
        
        public EplanWebServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public EplanWebServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EplanWebServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EplanWebServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LastUpdateResponse IEplanWebService.CheckLastUpdate(BaseMessageRequest request) {
            return base.Channel.CheckLastUpdate(request);
        }
        
        public System.Nullable<System.DateTime> CheckLastUpdate(ObteMex.Application.EplanWebService.CheckLastUpdate.AuthenticationInfo AuthenticationInfo) {
            BaseMessageRequest inValue = new BaseMessageRequest();
            inValue.AuthenticationInfo = AuthenticationInfo;
            LastUpdateResponse retVal = ((IEplanWebService)(this)).CheckLastUpdate(inValue);
            return retVal.LastUpdate;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<LastUpdateResponse> IEplanWebService.CheckLastUpdateAsync(BaseMessageRequest request) {
            return base.Channel.CheckLastUpdateAsync(request);
        }
        
        public System.Threading.Tasks.Task<LastUpdateResponse> CheckLastUpdateAsync(ObteMex.Application.EplanWebService.CheckLastUpdate.AuthenticationInfo AuthenticationInfo) {
            BaseMessageRequest inValue = new BaseMessageRequest();
            inValue.AuthenticationInfo = AuthenticationInfo;
            return ((IEplanWebService)(this)).CheckLastUpdateAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EplanPartsManagementResponse IEplanWebService.RefreshPartsManagement(EplanPartsManagementRequest request) {
            return base.Channel.RefreshPartsManagement(request);
        }
        
        public ObteMex.Application.EplanWebService.CheckLastUpdate.ItemInfo[] RefreshPartsManagement(ObteMex.Application.EplanWebService.CheckLastUpdate.AuthenticationInfo AuthenticationInfo, string[] EplanPart) {
            ObteMex.Application.EplanWebService.CheckLastUpdate.EplanPartsManagementRequest inValue = new ObteMex.Application.EplanWebService.CheckLastUpdate.EplanPartsManagementRequest();
            inValue.AuthenticationInfo = AuthenticationInfo;
            inValue.EplanPart = EplanPart;
            ObteMex.Application.EplanWebService.CheckLastUpdate.EplanPartsManagementResponse retVal = ((ObteMex.Application.EplanWebService.CheckLastUpdate.IEplanWebService)(this)).RefreshPartsManagement(inValue);
            return retVal.TuItems;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ObteMex.Application.EplanWebService.CheckLastUpdate.EplanPartsManagementResponse> ObteMex.Application.EplanWebService.CheckLastUpdate.IEplanWebService.RefreshPartsManagementAsync(ObteMex.Application.EplanWebService.CheckLastUpdate.EplanPartsManagementRequest request) {
            return base.Channel.RefreshPartsManagementAsync(request);
        }
        
        public System.Threading.Tasks.Task<ObteMex.Application.EplanWebService.CheckLastUpdate.EplanPartsManagementResponse> RefreshPartsManagementAsync(ObteMex.Application.EplanWebService.CheckLastUpdate.AuthenticationInfo AuthenticationInfo, string[] EplanPart) {
            ObteMex.Application.EplanWebService.CheckLastUpdate.EplanPartsManagementRequest inValue = new ObteMex.Application.EplanWebService.CheckLastUpdate.EplanPartsManagementRequest();
            inValue.AuthenticationInfo = AuthenticationInfo;
            inValue.EplanPart = EplanPart;
            return ((ObteMex.Application.EplanWebService.CheckLastUpdate.IEplanWebService)(this)).RefreshPartsManagementAsync(inValue);
        }
    }
}
