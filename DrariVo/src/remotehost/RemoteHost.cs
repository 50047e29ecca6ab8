namespace DrariVo.remotehost {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetLeoStarEvalReleaseInfoCompletedEventHandler(object sender, GetLeoStarEvalReleaseInfoCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetLeoStarIModeReleaseInfoCompletedEventHandler(object sender, GetLeoStarIModeReleaseInfoCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void ActivateLeoStarEvaluationSoftwareCompletedEventHandler(object sender, ActivateLeoStarEvaluationSoftwareCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetDbLocationCompletedEventHandler(object sender, GetDbLocationCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetImodeOrderDetailsCompletedEventHandler(object sender, GetImodeOrderDetailsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetRegistrationDeatilsEvalCompletedEventHandler(object sender, GetRegistrationDeatilsEvalCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void CheckPaymentStatusCompletedEventHandler(object sender, CheckPaymentStatusCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetLeoStarImodeOTPCompletedEventHandler(object sender, GetLeoStarImodeOTPCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void ActivateLeoStarImodeFreeSoftwareCompletedEventHandler(object sender, ActivateLeoStarImodeFreeSoftwareCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void ActivateLeoStarImodeFreeSoftwareV2CompletedEventHandler(object sender, ActivateLeoStarImodeFreeSoftwareV2CompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetLeoStarOrderDetailsCompletedEventHandler(object sender, GetLeoStarOrderDetailsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetLeoStarPackageDetailsCompletedEventHandler(object sender, GetLeoStarPackageDetailsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GeWebsitetUrlCompletedEventHandler(object sender, GeWebsitetUrlCompletedEventArgs e);
}
