/*
 * Window flags held as a [Flags] enum whose bit values match Android's WindowManager.LayoutParams
 * flags. IPlatformSpecificHelper takes them through SetScreenStateFlags and ClearScreenStateFlags.
 * Members combine with bitwise OR; for example, KeepScreenOn | TurnScreenOn is 0x00200080.
 */
using System;

//Extracted to here https://developer.android.com/reference/android/view/WindowManager.LayoutParams
namespace DraneTro.Common.Business.Constants
{
    [Flags]
    public enum Screenstate : int
    {
        AllowLockWhileScreenOn = 0x00000001,
        BlurBehind = 0x00000004,
        DismissKeyguard = 0x00400000,
        Fullscreen = 0x00000400,
        ForceNotFullscreen = 0x00000800,
        HardwareAccelerated = 0x01000000,
        IgnoreCheekPresses = 0x00008000,
        KeepScreenOn = 0x00000080,
        LayoutAttachedInDecor = 0x40000000,
        LayoutInOverscan = 0x02000000,
        LayoutInScreen = 0x00000100,
        LayoutInsetDecor = 0x00010000,
        LayoutNoLimits = 0x00000200,
        LocalFocusMode = 0x10000000,
        ShowWallpaper = 0x00100000,
        ShowWhenLocked = 0x00080000,
        SplitTouch = 0x00800000,
        TranslucentNavigation = 0x08000000,
        TranslucentStatus = 0x04000000,
        TurnScreenOn = 0x00200000,
        /// <summary>
        /// The five zero-valued members set and clear no bits and are all equal to each other, so
        /// HasFlag with any of them is always true.
        /// </summary>
        Tabbed = 0,
        IsModal = 0,
        BackButtonVisible = 0,
        PatientHomePage = 0,
        HideBackButton = 0
    }
}
