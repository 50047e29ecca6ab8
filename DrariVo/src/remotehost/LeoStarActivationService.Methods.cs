namespace DrariVo.remotehost {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    
    
    public partial class LeoStarActivationService {
        
        private VerifyLeoStarImodeFreeSoftwareCompletedEventHandler dwb;
        
        private VerifyLeoStarImodeFreeSoftwareV2CompletedEventHandler dwc;
        
        private ResendOtpLeoStarImodeFreeSoftwareCompletedEventHandler dwd;
        
        private UpdateClickIdToDbCompletedEventHandler dwe;
        
        private GetLeoStarPackageDetailsCompletedEventHandler dwf;
        
        private RegisterImodeUserCompletedEventHandler dwg;
        
        private VerifyImodeUserCompletedEventHandler dwh;
        
        private SaveImodePurchaseDetailsCompletedEventHandler dwi;
        
        private SaveImodeOrderDetailsCompletedEventHandler dwj;
        
        private LoginImodeUserCompletedEventHandler dwk;
        
        private GetLeoStarOrderDetailsCompletedEventHandler dwl;
        
        private UpdateUserModeCompletedEventHandler dwm;
        
        private VerifyUserModeCompletedEventHandler dwn;
        
        private LeoStarImodeActivationRegistrationCompletedEventHandler dwo;
        
        private LeoStarImodeGetPaymentStatusCompletedEventHandler dwp;
        
        private LeoStarImodeActivationCompletedEventHandler dwq;
        
        private LeoStarImodeActivation_V3_02CompletedEventHandler dwr;
        
        private LeoStarImodeVerificationCompletedEventHandler dws;
        
        private LeoStarImodeVerificationNewCompletedEventHandler dwt;
        
        private LeoStarImodePaidVerificationCompletedEventHandler dwu;
        
        private LeoStarImodePaidVerificationNewCompletedEventHandler dwv;
        
        private VerifyOtpForModeChangeCompletedEventHandler dww;
        
        private RegisterOtpForModeChangeCompletedEventHandler dwx;
        
        private GetLeoStarImodeOTPCompletedEventHandler dwy;
        
        private UpdateImodePurchaseCompletedEventHandler dwz;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RegisterLeoStarEvaluationSoftware", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RegisterLeoStarEvaluationSoftware(string userName, string emailID, string mobilePhone, string requestKey, string opt1) {
            object[] results = this.Invoke("RegisterLeoStarEvaluationSoftware", new object[] {
                        userName,
                        emailID,
                        mobilePhone,
                        requestKey,
                        opt1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ActivateLeoStarEvaluationSoftware", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ActivateLeoStarEvaluationSoftware(string mobilePhone, string userOTP, string requestKey, string opt1) {
            object[] results = this.Invoke("ActivateLeoStarEvaluationSoftware", new object[] {
                        mobilePhone,
                        userOTP,
                        requestKey,
                        opt1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ResendOtpLeoStarEvalaluationSoftware", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ResendOtpLeoStarEvalaluationSoftware(string mobilePhone, string requestKey, string opt1) {
            object[] results = this.Invoke("ResendOtpLeoStarEvalaluationSoftware", new object[] {
                        mobilePhone,
                        requestKey,
                        opt1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLeoStarEvalReleaseInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetLeoStarEvalReleaseInfo(string softwareName, string softwareSerial, string opt1) {
            object[] results = this.Invoke("GetLeoStarEvalReleaseInfo", new object[] {
                        softwareName,
                        softwareSerial,
                        opt1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SaveLeoStarEvalDndStatus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SaveLeoStarEvalDndStatus(string softwareSerial, string opt1) {
            object[] results = this.Invoke("SaveLeoStarEvalDndStatus", new object[] {
                        softwareSerial,
                        opt1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RegisterLeoStarImodeFreeSoftwareV2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RegisterLeoStarImodeFreeSoftwareV2(string saveStr, string opt1, string opt2) {
            object[] results = this.Invoke("RegisterLeoStarImodeFreeSoftwareV2", new object[] {
                        saveStr,
                        opt1,
                        opt2});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ActivateLeoStarImodeFreeSoftwareV2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ActivateLeoStarImodeFreeSoftwareV2(string activationSaveStr, string demoSerial, string curSerial) {
            object[] results = this.Invoke("ActivateLeoStarImodeFreeSoftwareV2", new object[] {
                        activationSaveStr,
                        demoSerial,
                        curSerial});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/LeoStarImodeActivationRegistration", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string LeoStarImodeActivationRegistration(string keyStr, string opt1, string opt2) {
            object[] results = this.Invoke("LeoStarImodeActivationRegistration", new object[] {
                        keyStr,
                        opt1,
                        opt2});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/LeoStarImodeActivation", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string LeoStarImodeActivation(string keyStr, string opt1, string opt2) {
            object[] results = this.Invoke("LeoStarImodeActivation", new object[] {
                        keyStr,
                        opt1,
                        opt2});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/LeoStarImodeActivation_V3_02", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string LeoStarImodeActivation_V3_02(string activationSaveStr, string demoSerial, string curSerial) {
            object[] results = this.Invoke("LeoStarImodeActivation_V3_02", new object[] {
                        activationSaveStr,
                        demoSerial,
                        curSerial});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckPaymentStatus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CheckPaymentStatus(string mobileNo, string emailId, string keyStr) {
            object[] results = this.Invoke("CheckPaymentStatus", new object[] {
                        mobileNo,
                        emailId,
                        keyStr});
            return ((string)(results[0]));
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
