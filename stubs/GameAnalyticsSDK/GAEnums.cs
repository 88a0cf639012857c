namespace GameAnalyticsSDK
{
    /**
     * Progression status parameter
     */
    public enum GAProgressionStatus {
        /// <summary>
        /// Undefined is zero in each of these enums, so an unset field reads as Undefined, not a
        /// real value.
        /// </summary>
        Undefined,
        Start,
        Complete,
        Fail
    }

    /**
     * Error severity parameter
     */
    public enum GAErrorSeverity {
        Undefined,
        Debug,
        Info,
        Warning,
        Error,
        Critical
    }

    /**
     * Resource flow type parameter
     */
    public enum GAResourceFlowType {
        Undefined,
        /// <summary>
        /// Source adds to a resource balance and Sink spends from it. The win screen reports earned
        /// coins as Source.
        /// </summary>
        Source,
        Sink
    }

    /**
     * Gender typing
     */
    public enum GAGender
    {
        Undefined,
        male,
        female
    }
}
