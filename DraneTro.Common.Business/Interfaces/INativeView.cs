/*
 * Exposes a platform view's raw handle, density and native size; IVidyoController.SetNativeView
 * takes one.
 */
using System;

namespace DraneTro.Common.Business.Interfaces
{
    public interface INativeView
    {
        IntPtr Handle { get; }

        float Density { get; }

        uint NativeWidth { get; }

        uint NativeHeight { get; }
    }
}
