namespace Component.DigitalAssistant.Configuration;

/// <summary>
/// Names the digital assistant shares between its dialog graph and its pages.
/// </summary>
public static class Constants
{
    public const string MediaUriNavigationParamaterKey = "MediaUri";

    /// <summary>
    /// Names of dialog graph nodes the app treats specially.
    /// </summary>
    public static class NodeNames
    {
        public const string SolutionNode = "Solution";
        public const string LeaveChatNode = "LeaveChat";
        public const string SituationContextNode = "SituationContext";
        public const string NoInternetNode = "NoInternet";
        public const string HiNotConnectedNode = "HiNotConnected";
        public const string LowBatteryStatusNode = "LowBatteryStatus";
        public const string RevertSettingsNode = "RevertSettings";
        public const string WhatElseNode = "WhatElse";
        public const string ShouldExecuteNoSolutionAction = "ShouldExecuteNoSolutionAction";
        public const string HelpWithApp = "HelpWithApp";
        public const string HelpWithAppLandingNode = "HelpWithAppLanding";
        public const string CallMLBackendNode = "CallMLBackend";
        public const string RetryNode = "Retry";
    }
}
