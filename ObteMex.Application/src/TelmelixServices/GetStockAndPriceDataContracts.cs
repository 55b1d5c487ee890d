#pragma warning disable 1591

namespace ObteMex.Application.TelmelixServices {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceAuthenticator", Namespace="Renriza.NL.WebServices.GetStockAndPrice")]
    public class ServiceAuthenticator : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string loginIDField;
        
        private string accountField;
        
        private string passwordField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string LoginID {
            get {
                return this.loginIDField;
            }
            set {
                if ((object.ReferenceEquals(this.loginIDField, value) != true)) {
                    this.loginIDField = value;
                    this.RaisePropertyChanged("LoginID");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public string Account {
            get {
                return this.accountField;
            }
            set {
                if ((object.ReferenceEquals(this.accountField, value) != true)) {
                    this.accountField = value;
                    this.RaisePropertyChanged("Account");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                if ((object.ReferenceEquals(this.passwordField, value) != true)) {
                    this.passwordField = value;
                    this.RaisePropertyChanged("Password");
                }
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
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StockAndPriceRequestLine", Namespace="Renriza.NL.WebServices.GetStockAndPrice")]
    public class StockAndPriceRequestLine : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string tradeItemIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string gTINField;
        
        private decimal orderingUnitQuantityField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string TradeItemID {
            get {
                return this.tradeItemIDField;
            }
            set {
                if ((object.ReferenceEquals(this.tradeItemIDField, value) != true)) {
                    this.tradeItemIDField = value;
                    this.RaisePropertyChanged("TradeItemID");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string GTIN {
            get {
                return this.gTINField;
            }
            set {
                if ((object.ReferenceEquals(this.gTINField, value) != true)) {
                    this.gTINField = value;
                    this.RaisePropertyChanged("GTIN");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public decimal OrderingUnitQuantity {
            get {
                return this.orderingUnitQuantityField;
            }
            set {
                if ((this.orderingUnitQuantityField.Equals(value) != true)) {
                    this.orderingUnitQuantityField = value;
                    this.RaisePropertyChanged("OrderingUnitQuantity");
                }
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
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StockAndPriceResponseLine", Namespace="Renriza.NL.WebServices.GetStockAndPrice")]
    public class StockAndPriceResponseLine : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int tradeItemIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool availableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> quantityAvailableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> quantityAvailableSalesOfficeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> orderingUnitQuantityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string salesOfficeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string noteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string replacingItemNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketability marketabilityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string marketabilityTextField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> grossPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> advisedPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> priceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> wasteDisposalFeeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string discountTextField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string vATField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ResponseLineStatus responseStatusField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TradeItemID {
            get {
                return this.tradeItemIDField;
            }
            set {
                if ((this.tradeItemIDField.Equals(value) != true)) {
                    this.tradeItemIDField = value;
                    this.RaisePropertyChanged("TradeItemID");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public bool Available {
            get {
                return this.availableField;
            }
            set {
                if ((this.availableField.Equals(value) != true)) {
                    this.availableField = value;
                    this.RaisePropertyChanged("Available");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public System.Nullable<decimal> QuantityAvailable {
            get {
                return this.quantityAvailableField;
            }
            set {
                if ((this.quantityAvailableField.Equals(value) != true)) {
                    this.quantityAvailableField = value;
                    this.RaisePropertyChanged("QuantityAvailable");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Nullable<decimal> QuantityAvailableSalesOffice {
            get {
                return this.quantityAvailableSalesOfficeField;
            }
            set {
                if ((this.quantityAvailableSalesOfficeField.Equals(value) != true)) {
                    this.quantityAvailableSalesOfficeField = value;
                    this.RaisePropertyChanged("QuantityAvailableSalesOffice");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.Nullable<decimal> OrderingUnitQuantity {
            get {
                return this.orderingUnitQuantityField;
            }
            set {
                if ((this.orderingUnitQuantityField.Equals(value) != true)) {
                    this.orderingUnitQuantityField = value;
                    this.RaisePropertyChanged("OrderingUnitQuantity");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public string SalesOffice {
            get {
                return this.salesOfficeField;
            }
            set {
                if ((object.ReferenceEquals(this.salesOfficeField, value) != true)) {
                    this.salesOfficeField = value;
                    this.RaisePropertyChanged("SalesOffice");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public string Note {
            get {
                return this.noteField;
            }
            set {
                if ((object.ReferenceEquals(this.noteField, value) != true)) {
                    this.noteField = value;
                    this.RaisePropertyChanged("Note");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public string ReplacingItemNumber {
            get {
                return this.replacingItemNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.replacingItemNumberField, value) != true)) {
                    this.replacingItemNumberField = value;
                    this.RaisePropertyChanged("ReplacingItemNumber");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public Marketability Marketability {
            get {
                return this.marketabilityField;
            }
            set {
                if ((this.marketabilityField.Equals(value) != true)) {
                    this.marketabilityField = value;
                    this.RaisePropertyChanged("Marketability");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public string MarketabilityText {
            get {
                return this.marketabilityTextField;
            }
            set {
                if ((object.ReferenceEquals(this.marketabilityTextField, value) != true)) {
                    this.marketabilityTextField = value;
                    this.RaisePropertyChanged("MarketabilityText");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public System.Nullable<decimal> GrossPrice {
            get {
                return this.grossPriceField;
            }
            set {
                if ((this.grossPriceField.Equals(value) != true)) {
                    this.grossPriceField = value;
                    this.RaisePropertyChanged("GrossPrice");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public System.Nullable<decimal> AdvisedPrice {
            get {
                return this.advisedPriceField;
            }
            set {
                if ((this.advisedPriceField.Equals(value) != true)) {
                    this.advisedPriceField = value;
                    this.RaisePropertyChanged("AdvisedPrice");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public System.Nullable<decimal> Price {
            get {
                return this.priceField;
            }
            set {
                if ((this.priceField.Equals(value) != true)) {
                    this.priceField = value;
                    this.RaisePropertyChanged("Price");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public System.Nullable<decimal> WasteDisposalFee {
            get {
                return this.wasteDisposalFeeField;
            }
            set {
                if ((this.wasteDisposalFeeField.Equals(value) != true)) {
                    this.wasteDisposalFeeField = value;
                    this.RaisePropertyChanged("WasteDisposalFee");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=14)]
        public string DiscountText {
            get {
                return this.discountTextField;
            }
            set {
                if ((object.ReferenceEquals(this.discountTextField, value) != true)) {
                    this.discountTextField = value;
                    this.RaisePropertyChanged("DiscountText");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=15)]
        public string VAT {
            get {
                return this.vATField;
            }
            set {
                if ((object.ReferenceEquals(this.vATField, value) != true)) {
                    this.vATField = value;
                    this.RaisePropertyChanged("VAT");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=16)]
        public ResponseLineStatus ResponseStatus {
            get {
                return this.responseStatusField;
            }
            set {
                if ((this.responseStatusField.Equals(value) != true)) {
                    this.responseStatusField = value;
                    this.RaisePropertyChanged("ResponseStatus");
                }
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
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StockAndPriceForItemsRequestLine", Namespace="Renriza.NL.WebServices.GetStockAndPrice")]
    public class StockAndPriceForItemsRequestLine : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int lineIdField;
        
        private int tradeItemIDField;
        
        private decimal orderingUnitQuantityField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int LineId {
            get {
                return this.lineIdField;
            }
            set {
                if ((this.lineIdField.Equals(value) != true)) {
                    this.lineIdField = value;
                    this.RaisePropertyChanged("LineId");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int TradeItemID {
            get {
                return this.tradeItemIDField;
            }
            set {
                if ((this.tradeItemIDField.Equals(value) != true)) {
                    this.tradeItemIDField = value;
                    this.RaisePropertyChanged("TradeItemID");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public decimal OrderingUnitQuantity {
            get {
                return this.orderingUnitQuantityField;
            }
            set {
                if ((this.orderingUnitQuantityField.Equals(value) != true)) {
                    this.orderingUnitQuantityField = value;
                    this.RaisePropertyChanged("OrderingUnitQuantity");
                }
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
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StockAndPriceForItemsResponseLine", Namespace="http://schemas.datacontract.org/2004/07/Renriza.NL.WebServices.GetStockAndPrice")]
    public class StockAndPriceForItemsResponseLine : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int lineIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private StockAndPriceResponseLine stockAndPriceResponseLineField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LineId {
            get {
                return this.lineIdField;
            }
            set {
                if ((this.lineIdField.Equals(value) != true)) {
                    this.lineIdField = value;
                    this.RaisePropertyChanged("LineId");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public StockAndPriceResponseLine StockAndPriceResponseLine {
            get {
                return this.stockAndPriceResponseLineField;
            }
            set {
                if ((object.ReferenceEquals(this.stockAndPriceResponseLineField, value) != true)) {
                    this.stockAndPriceResponseLineField = value;
                    this.RaisePropertyChanged("StockAndPriceResponseLine");
                }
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="StockAndPriceRequest", WrapperNamespace="Renriza.NL.WebServices.GetStockAndPrice", IsWrapped=true)]
    public class StockAndPriceRequest 
    {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="Renriza.NL.WebServices")]
        public ServiceAuthenticator ServiceAuthenticator;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Renriza.NL.WebServices", Order=0)]
        public StockAndPriceRequestLine line;
        
        public StockAndPriceRequest() {
        }
        
        public StockAndPriceRequest(ServiceAuthenticator ServiceAuthenticator, StockAndPriceRequestLine line) {
            this.ServiceAuthenticator = ServiceAuthenticator;
            this.line = line;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="StockAndPriceResponse", WrapperNamespace="Renriza.NL.WebServices.GetStockAndPrice", IsWrapped=true)]
    public class StockAndPriceResponse 
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Renriza.NL.WebServices", Order=0)]
        public StockAndPriceResponseLine Line;
        
        public StockAndPriceResponse() {
        }
        
        public StockAndPriceResponse(StockAndPriceResponseLine Line) {
            this.Line = Line;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="StockAndPriceForItemsRequest", WrapperNamespace="Renriza.NL.WebServices.GetStockAndPrice", IsWrapped=true)]
    public class StockAndPriceForItemsRequest 
    {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="Renriza.NL.WebServices")]
        public ServiceAuthenticator ServiceAuthenticator;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="Renriza.NL.WebServices", Order=0)]
        public StockAndPriceForItemsRequestLine[] RequestLines;
        
        public StockAndPriceForItemsRequest() {
        }
        
        public StockAndPriceForItemsRequest(ServiceAuthenticator ServiceAuthenticator, StockAndPriceForItemsRequestLine[] RequestLines) {
            this.ServiceAuthenticator = ServiceAuthenticator;
            this.RequestLines = RequestLines;
        }
    }
}
