// Stand-in for the video SDK's room enums (nested in the binding's partial Room) and the
// EventSchedule type of the room properties, with the members the vendored binding names.
using System;

namespace VidyoClient
{
    public partial class Room
    {
        /// <summary>
        /// Each enum in this stub declares no members, unlike the SDK's, which names its values; a
        /// value cast from a native int still fits, since C# enums take any value of their
        /// underlying type.
        /// </summary>
        public enum Role
        {
        }

        public enum RoomConferenceHostState
        {
        }

        public enum RoomConferenceMode
        {
        }

        public enum RoomDeleteResult
        {
        }

        public enum RoomEnterResult
        {
        }

        public enum RoomExitReason
        {
        }

        public enum RoomGetPropertiesResult
        {
        }

        public enum RoomInviteResult
        {
        }

        public enum RoomMediaDisableReason
        {
        }

        public enum RoomMediaFailReason
        {
        }

        public enum RoomModerationActionType
        {
        }

        public enum RoomModerationResult
        {
        }

        public enum RoomModerationType
        {
        }

        public enum RoomProfileControlMode
        {
        }

        public enum RoomRecordingState
        {
        }

        public enum RoomRequestRoleChangeResult
        {
        }

        public enum RoomSearchResult
        {
        }

        public enum RoomSetFavoriteResult
        {
        }

        public enum RoomSetPropertiesResult
        {
        }

        public enum RoomShowThrottle
        {
        }

        public enum RoomType
        {
        }

        public enum RoomWebcastingState
        {
        }
    }

    public class EventSchedule
    {
        private IntPtr objPtr;

        public EventSchedule(IntPtr obj)
        {
            objPtr = obj;
        }

        public IntPtr GetObjectPtr()
        {
            return objPtr;
        }
    }
}
