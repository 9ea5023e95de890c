using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System;
using System.Xml.Serialization;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="LicensingServiceSoap", Namespace="http://tempuri.org/")]
public partial class LicensingService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback InitiateDeactivationProcessOperationCompleted;
    
    private System.Threading.SendOrPostCallback FinalizeDeactivationProcessOperationCompleted;

    /// <remarks/>
    public LicensingService() {
        this.Url = "https://licensing.example/licensing/deactivation/licensingservice.asmx";
    }

    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InitiateDeactivationProcess", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public long InitiateDeactivationProcess(string productName, string productVersion, string productType, string fingerPrint, string serialNumber, string iPAddress, int activationType) {
        object[] results = this.Invoke("InitiateDeactivationProcess", new object[] {
                    productName,
                    productVersion,
                    productType,
                    fingerPrint,
                    serialNumber,
                    iPAddress,
                    activationType});
        return ((long)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginInitiateDeactivationProcess(string productName, string productVersion, string productType, string fingerPrint, string serialNumber, string iPAddress, int activationType, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("InitiateDeactivationProcess", new object[] {
                    productName,
                    productVersion,
                    productType,
                    fingerPrint,
                    serialNumber,
                    iPAddress,
                    activationType}, callback, asyncState);
    }
    
    /// <remarks/>
    public long EndInitiateDeactivationProcess(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((long)(results[0]));
    }
    
    /// <remarks/>
    public void InitiateDeactivationProcessAsync(string productName, string productVersion, string productType, string fingerPrint, string serialNumber, string iPAddress, int activationType) {
        this.InitiateDeactivationProcessAsync(productName, productVersion, productType, fingerPrint, serialNumber, iPAddress, activationType, null);
    }
    
    /// <remarks/>
    public void InitiateDeactivationProcessAsync(string productName, string productVersion, string productType, string fingerPrint, string serialNumber, string iPAddress, int activationType, object userState) {
        if ((this.InitiateDeactivationProcessOperationCompleted == null)) {
            this.InitiateDeactivationProcessOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInitiateDeactivationProcessOperationCompleted);
        }
        this.InvokeAsync("InitiateDeactivationProcess", new object[] {
                    productName,
                    productVersion,
                    productType,
                    fingerPrint,
                    serialNumber,
                    iPAddress,
                    activationType}, this.InitiateDeactivationProcessOperationCompleted, userState);
    }
    
    private void OnInitiateDeactivationProcessOperationCompleted(object arg) {
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/FinalizeDeactivationProcess", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public void FinalizeDeactivationProcess(long deactivationID) {
        this.Invoke("FinalizeDeactivationProcess", new object[] {
                    deactivationID});
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginFinalizeDeactivationProcess(long deactivationID, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("FinalizeDeactivationProcess", new object[] {
                    deactivationID}, callback, asyncState);
    }
    
    /// <remarks/>
    public void EndFinalizeDeactivationProcess(System.IAsyncResult asyncResult) {
        this.EndInvoke(asyncResult);
    }
    
    /// <remarks/>
    public void FinalizeDeactivationProcessAsync(long deactivationID) {
        this.FinalizeDeactivationProcessAsync(deactivationID, null);
    }
    
    /// <remarks/>
    public void FinalizeDeactivationProcessAsync(long deactivationID, object userState) {
        if ((this.FinalizeDeactivationProcessOperationCompleted == null)) {
            this.FinalizeDeactivationProcessOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFinalizeDeactivationProcessOperationCompleted);
        }
        this.InvokeAsync("FinalizeDeactivationProcess", new object[] {
                    deactivationID}, this.FinalizeDeactivationProcessOperationCompleted, userState);
    }
    
    private void OnFinalizeDeactivationProcessOperationCompleted(object arg) {
    }
    
    /// <remarks/>
    public new void CancelAsync(object userState) {
        base.CancelAsync(userState);
    }
}
