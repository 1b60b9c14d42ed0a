/*
 * Client proxy for a single SOAP operation, "Service", which takes Data and Key strings and
 * returns a string. It can be called blocking or as a Begin/End pair. The defaults set the
 * endpoint and a Timeout of 60000 ms, which ManagerObj also uses as its own wait limit.
 */
namespace Library {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ManagerSoap", Namespace="http://service.example/Service/")]
    public class ManagerSoap : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public ManagerSoap() {
            this.Url = "http://service.example/Service/Service.asmx";
			this.Timeout = 60000;
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://service.example/Service/Service", RequestNamespace="http://service.example/Service/", ResponseNamespace="http://service.example/Service/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Service(string Data, string Key) {
            // The parameters are sent in the order Data, Key to match the wrapped request; the
            // single string result is the first array element.
            object[] results = this.Invoke("Service", new object[] {
                        Data,
                        Key});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginService(string Data, string Key, System.AsyncCallback callback, object asyncState) {
            // A call begun here has no time limit, as on .NET Framework (its caller keeps the time); Mono would end it at Timeout.
            int t = this.Timeout;
            this.Timeout = System.Threading.Timeout.Infinite;
            // Restoring in finally keeps the caller's Timeout even if BeginInvoke throws, so later
            // blocking calls keep their limit.
            try {
            return this.BeginInvoke("Service", new object[] {
                        Data,
                        Key}, callback, asyncState);
            } finally { this.Timeout = t; }
        }
        
        /// <summary>
        /// Needs the IAsyncResult returned by BeginService. EndInvoke rethrows any error from the
        /// call, and that error reaches ManagerObj.Service.
        /// </summary>
        public string EndService(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
