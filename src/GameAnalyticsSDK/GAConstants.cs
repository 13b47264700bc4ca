namespace GameAnalyticsSDK
{
    #region constants
    /// <summary>
    /// Resource flow type.
    /// </summary>
    public enum GAResourceFlowType
    {
        /// <summary>
        /// Undefined is 0 in each enum here, so an unset field reads as Undefined.
        /// </summary>
        Undefined=0,
        Source=1,
        Sink=2
    }

    /// <summary>
    /// Progression status type.
    /// </summary>
    public enum GAProgressionStatus
    {
        /// <summary>
        /// Start, Complete and Fail take the values 1 to 3.
        /// </summary>
        Undefined=0,
        Start=1,
        Complete=2,
        Fail=3
    }

    /// <summary>
    /// Error severity type.
    /// </summary>
    public enum GAErrorSeverity
    {
        /// <summary>
        /// Severity rises with the value, from Debug 1 to Critical 5.
        /// </summary>
        Undefined=0,
        Debug=1,
        Info=2,
        Warning=3,
        Error=4,
        Critical=5
    }

    /// <summary>
    /// Gender for profile subject.
    /// </summary>
    public enum GAGender
    {
        /// <summary>
        /// Lowercase member names kept as declared.
        /// </summary>
        Undefined=0,
        male=1,
        female=2
    }

   

    #endregion
}
