namespace DrariVo.remotehost {
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Web.Services.WebServiceBindingAttribute(Name="LeoStarActivationServiceSoap", Namespace="http://tempuri.org/")]
    public partial class LeoStarActivationService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback HelloWorldOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterLeoStarEvaluationSoftwareOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRegistrationDeatilsEvalOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivateLeoStarEvaluationSoftwareOperationCompleted;
        
        private System.Threading.SendOrPostCallback VerifyLeoStarEvaluationSoftwareOperationCompleted;
        
        private System.Threading.SendOrPostCallback ResendOtpLeoStarEvalaluationSoftwareOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLeoStarEvalReleaseInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveLeoStarEvalDndStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSystemDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSystemDateTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterLeoStarImodeFreeSoftwareOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterLeoStarImodeFreeSoftwareV2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRegistrationDeatilsIModeFreeOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivateLeoStarImodeFreeSoftwareOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivateLeoStarImodeFreeSoftwareV2OperationCompleted;
        
        private System.Threading.SendOrPostCallback VerifyLeoStarImodeFreeSoftwareOperationCompleted;
        
        private System.Threading.SendOrPostCallback VerifyLeoStarImodeFreeSoftwareV2OperationCompleted;
        
        private System.Threading.SendOrPostCallback ResendOtpLeoStarImodeFreeSoftwareOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateClickIdToDbOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLeoStarPackageDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterImodeUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback VerifyImodeUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveImodePurchaseDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveImodeOrderDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback LoginImodeUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLeoStarOrderDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateUserModeOperationCompleted;
        
        private System.Threading.SendOrPostCallback VerifyUserModeOperationCompleted;
        
        private System.Threading.SendOrPostCallback LeoStarImodeActivationRegistrationOperationCompleted;
        
        private System.Threading.SendOrPostCallback LeoStarImodeGetPaymentStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback LeoStarImodeActivationOperationCompleted;
        
        private System.Threading.SendOrPostCallback LeoStarImodeActivation_V3_02OperationCompleted;
        
        private System.Threading.SendOrPostCallback LeoStarImodeVerificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback LeoStarImodeVerificationNewOperationCompleted;
        
        private System.Threading.SendOrPostCallback LeoStarImodePaidVerificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback LeoStarImodePaidVerificationNewOperationCompleted;
        
        private System.Threading.SendOrPostCallback VerifyOtpForModeChangeOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterOtpForModeChangeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLeoStarImodeOTPOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateImodePurchaseOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateImodePurchaseForRenewalOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateImodePurchaseForRenewalV2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserPaymentStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserPaymentStatusV2OperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckPaymentStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserActivationStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetImodeOrderDetailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLeoStarIModeReleaseInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GeWebsitetUrlOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDbLocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterLeoTouchImodeUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback VerifyLeoTouchImodeUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback LoginLeoTouchImodeUserOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public LeoStarActivationService() {
            this.Url = global::DrariVo.Properties.Settings.Default.DrariVo_remotehost_LeoStarActivationService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event HelloWorldCompletedEventHandler HelloWorldCompleted;
        
        /// <remarks/>
        public event RegisterLeoStarEvaluationSoftwareCompletedEventHandler RegisterLeoStarEvaluationSoftwareCompleted;
        
        /// <remarks/>
        public event GetRegistrationDeatilsEvalCompletedEventHandler GetRegistrationDeatilsEvalCompleted;
        
        /// <remarks/>
        public event ActivateLeoStarEvaluationSoftwareCompletedEventHandler ActivateLeoStarEvaluationSoftwareCompleted;
        
        /// <remarks/>
        public event VerifyLeoStarEvaluationSoftwareCompletedEventHandler VerifyLeoStarEvaluationSoftwareCompleted;
        
        /// <remarks/>
        public event ResendOtpLeoStarEvalaluationSoftwareCompletedEventHandler ResendOtpLeoStarEvalaluationSoftwareCompleted;
        
        /// <remarks/>
        public event GetLeoStarEvalReleaseInfoCompletedEventHandler GetLeoStarEvalReleaseInfoCompleted;
        
        /// <remarks/>
        public event SaveLeoStarEvalDndStatusCompletedEventHandler SaveLeoStarEvalDndStatusCompleted;
        
        /// <remarks/>
        public event GetSystemDataCompletedEventHandler GetSystemDataCompleted;
        
        /// <remarks/>
        public event GetSystemDateTimeCompletedEventHandler GetSystemDateTimeCompleted;
        
        /// <remarks/>
        public event RegisterLeoStarImodeFreeSoftwareCompletedEventHandler RegisterLeoStarImodeFreeSoftwareCompleted;
        
        /// <remarks/>
        public event RegisterLeoStarImodeFreeSoftwareV2CompletedEventHandler RegisterLeoStarImodeFreeSoftwareV2Completed;
        
        /// <remarks/>
        public event GetRegistrationDeatilsIModeFreeCompletedEventHandler GetRegistrationDeatilsIModeFreeCompleted;
        
        /// <remarks/>
        public event ActivateLeoStarImodeFreeSoftwareCompletedEventHandler ActivateLeoStarImodeFreeSoftwareCompleted;
        
        /// <remarks/>
        public event ActivateLeoStarImodeFreeSoftwareV2CompletedEventHandler ActivateLeoStarImodeFreeSoftwareV2Completed;
    }
}
