using System;
using UnityEngine;

namespace ChartboostSDK {
    #region Enums

    /// <summary>
    /// Constants representing Chartboost's click errors on URI events. A click error occurs when a user
    /// taps on an ad, but there is a problem generating the URI.
    /// </summary>
    public enum CBClickError {
        /// <summary>
        /// URI is invalid.
        /// </summary>
        UriInvalid = 0,

        /// <summary>
        /// URI might be valid but cannot be recognized by the runtime.
        /// </summary>
        UriUnrecognized = 1,

        /// <summary>
        /// URI failed to pass age gate successfully.
        /// </summary>
        AgeGateFailure = 2,

        /// <summary>
        /// Click error not covered by the other URI cases.
        /// </summary>
        Internal = 3,
    }

    /// <summary>
    /// Constants representing Chartboost's level types.
    /// </summary>
    public enum CBLevelType {
        /// <summary>
        /// Level-type codes 1 to 5 sent with level tracking calls; keep the values fixed.
        /// </summary>
        HIGHEST_LEVEL_REACHED = 1,
        CURRENT_AREA = 2,
        CHARACTER_LEVEL = 3,
        OTHER_SEQUENTIAL = 4,
        OTHER_NONSEQUENTIAL = 5,
    }

    /// <summary>
    /// Enum representing the StatusBarBehavior to be used inside Ad Controllers.
    /// </summary>
    public enum CBStatusBarBehavior : int {
        /// <summary>
        /// Status bar handling inside ad controllers; 0 ignores the status bar.
        /// </summary>
        Ignore = 0,

        RespectButtons = 1,

        /// <summary>
        /// Respect is 2, while RespectButtons, 1, applies only to buttons.
        /// </summary>
        Respect = 2,
    }

    #endregion // Enums
}
