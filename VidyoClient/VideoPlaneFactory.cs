/*
 * Creates a VideoPlane that wraps a new default native plane, by passing a zero pointer.
 */
using System;

namespace VidyoClient {
public class VideoPlaneFactory {
	public static VideoPlane Create () {

		return new VideoPlane (IntPtr.Zero);
	}

	public static void Destroy (VideoPlane obj) {

	}
}

} // End of namespace VidyoClient
