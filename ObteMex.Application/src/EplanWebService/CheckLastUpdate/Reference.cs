using System.Xml.Serialization;

namespace ObteMex.Application.EplanWebService.CheckLastUpdate
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="BaseMessageRequest", WrapperNamespace="Renriza.NL.WebServices", IsWrapped=true)]
    public class BaseMessageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="Renriza.NL.WebServices")]
        public ObteMex.Application.EplanWebService.CheckLastUpdate.AuthenticationInfo AuthenticationInfo;
        
        public BaseMessageRequest() {
        }
        
        public BaseMessageRequest(ObteMex.Application.EplanWebService.CheckLastUpdate.AuthenticationInfo AuthenticationInfo) {
            this.AuthenticationInfo = AuthenticationInfo;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="LastUpdateResponse", WrapperNamespace="Renriza.NL.WebServices", IsWrapped=true)]
    public class LastUpdateResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Renriza.NL.WebServices", Order=0)]
        public System.Nullable<System.DateTime> LastUpdate;
        
        public LastUpdateResponse() {
        }
        
        public LastUpdateResponse(System.Nullable<System.DateTime> LastUpdate) {
            this.LastUpdate = LastUpdate;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="EplanPartsManagementResponse", WrapperNamespace="Renriza.NL.WebServices", IsWrapped=true)]
    public class EplanPartsManagementResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Renriza.NL.WebServices", Order=0)]
        [XmlElementAttribute("TuItems")]
        public ObteMex.Application.EplanWebService.CheckLastUpdate.ItemInfo[] TuItems;
        
        public EplanPartsManagementResponse() {
        }
        
        public EplanPartsManagementResponse(ObteMex.Application.EplanWebService.CheckLastUpdate.ItemInfo[] TuItems) {
            this.TuItems = TuItems;
        }
    }
}
