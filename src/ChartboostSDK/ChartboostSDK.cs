using System;
using UnityEngine;
using AOT;

namespace ChartboostSDK
{
    /// <summary>
    /// Flags that describe the error that caused a click to fail.
    /// </summary>
    public enum CBClickError
    {
        /// <summary>
        /// Check the URI.
        /// </summary>
        UriInvalid,

        /// <summary>
        /// Check the URI and the platform.
        /// </summary>
        UriUnrecognized,

        /// <summary>
        /// The age gate was not passed.
        /// </summary>
        AgeGateFailure,

        /// <summary>
        /// An internal error occurred.
        /// </summary>
        Internal
    };

    /// <summary>
    /// Status bar behaviors 
    /// </summary>
    public enum CBStatusBarBehavior
    {
        /// <summary>
        /// Let the status bar do whatever it normally does
        /// </summary>
        Ignore = 0,
        /// <summary>
        /// Attempt to respect visiblility settings of soft keys
        /// </summary>
        RespectButtons = 1,
        /// <summary>
        /// Ensure status bar closes
        /// </summary>
        Respect = 2
    }

    /// <summary>
    /// Level types enumeration, used for setting progression in games. 
    /// </summary>
    public enum CBLevelType
    {
        /// <summary>
        /// Indicates highest level reached during progression e.g. last level on the map.
        /// </summary>
        HIGHEST_LEVEL_REACHED = 1,

        /// <summary>
        /// Indicates level category, shouldn't be used in Unity.
        /// </summary>
        CURRENT_AREA = 2,

        /// <summary>
        /// Indicates level category, shouldn't be used in Unity.
        /// </summary>
        CHARACTER_LEVEL = 3,

        /// <summary>
        /// Use this level type for non-dynamic progression sequences (A-B-C-...).
        /// </summary>
        OTHER_SEQUENTIAL = 4,

        /// <summary>
        /// For any other non-sequential content progression you want to measure. 
        /// </summary>
        OTHER_NONSEQUENTIAL = 5,
    };
}
