using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;

[WebServiceBindingAttribute(Name="LicensingServiceSoap", Namespace="http://tempuri.org/")]
[GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[DebuggerStepThroughAttribute()]
[DesignerCategoryAttribute("code")]
class LicensingServiceClient : System.Web.Services.Protocols.SoapHttpClientProtocol
{
    private System.Threading.SendOrPostCallback InitiateDeactivationProcessOperationCompleted;

    private System.Threading.SendOrPostCallback FinalizeDeactivationProcessOperationCompleted;

    public LicensingServiceClient()
    {
        this.Url = "https://licensing.bravovan.com/LicensingService.asmx";
    }

    [SoapDocumentMethodAttribute("http://tempuri.org/InitiateDeactivationProcess", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public long InitiateDeactivationProcess(string customerNum, string resellerLoginName, string resellerPassword, string licenseNum, string productLine, string workstationName, int comServerPort)
    {
        object[] results = base.Invoke("InitiateDeactivationProcess", new object[] {
                    customerNum,
                    resellerLoginName,
                    resellerPassword,
                    licenseNum,
                    productLine,
                    workstationName,
                    comServerPort});
        return  (long)results[0];
    }

    public System.IAsyncResult BeginInitiateDeactivationProcess(string customerNum, string resellerLoginName, string resellerPassword, string licenseNum, string productLine, string workstationName, int comServerPort, System.AsyncCallback callback, object asyncState)
    {
        return base.BeginInvoke("InitiateDeactivationProcess", new object[] {
                    customerNum,
                    resellerLoginName,
                    resellerPassword,
                    licenseNum,
                    productLine,
                    workstationName,
                    comServerPort}, callback, asyncState);
    }

    public long EndInitiateDeactivationProcess(System.IAsyncResult asyncResult)
    {
        object[] results = this.EndInvoke(asyncResult);
        return  (long)results[0];
    }

    public void InitiateDeactivationProcessAsync(string customerNum, string resellerLoginName, string resellerPassword, string licenseNum, string productLine, string workstationName, int comServerPort)
    {
        this.InitiateDeactivationProcessAsync(customerNum, resellerLoginName, resellerPassword, licenseNum, productLine, workstationName, comServerPort, null);
    }

    public void InitiateDeactivationProcessAsync(string customerNum, string resellerLoginName, string resellerPassword, string licenseNum, string productLine, string workstationName, int comServerPort, object userState)
    {
        if ((this.InitiateDeactivationProcessOperationCompleted == null))
        {
            this.InitiateDeactivationProcessOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInitiateDeactivationProcessOperationCompleted);
        }
        this.InvokeAsync("InitiateDeactivationProcess", new object[] {
                    customerNum,
                    resellerLoginName,
                    resellerPassword,
                    licenseNum,
                    productLine,
                    workstationName,
                    comServerPort}, this.InitiateDeactivationProcessOperationCompleted, userState);
    }

    private void OnInitiateDeactivationProcessOperationCompleted(object arg)
    {
    }

    [SoapDocumentMethodAttribute("http://tempuri.org/FinalizeDeactivationProcess", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public void FinalizeDeactivationProcess(long deactivationTrackingNumber)
    {
        this.Invoke("FinalizeDeactivationProcess", new object[] {
                    deactivationTrackingNumber});
    }

    public System.IAsyncResult BeginFinalizeDeactivationProcess(long deactivationTrackingNumber, System.AsyncCallback callback, object asyncState)
    {
        return this.BeginInvoke("FinalizeDeactivationProcess", new object[] {
                    deactivationTrackingNumber}, callback, asyncState);
    }

    public void EndFinalizeDeactivationProcess(System.IAsyncResult asyncResult)
    {
        this.EndInvoke(asyncResult);
    }

    public void FinalizeDeactivationProcessAsync(long deactivationTrackingNumber)
    {
        this.FinalizeDeactivationProcessAsync(deactivationTrackingNumber, null);
    }

    public void FinalizeDeactivationProcessAsync(long deactivationTrackingNumber, object userState)
    {
        if ((this.FinalizeDeactivationProcessOperationCompleted == null))
        {
            this.FinalizeDeactivationProcessOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFinalizeDeactivationProcessOperationCompleted);
        }
        this.InvokeAsync("FinalizeDeactivationProcess", new object[] {
                    deactivationTrackingNumber}, this.FinalizeDeactivationProcessOperationCompleted, userState);
    }

    private void OnFinalizeDeactivationProcessOperationCompleted(object arg)
    {
    }

    public new void CancelAsync(object userState)
    {
        base.CancelAsync(userState);
    }
}
