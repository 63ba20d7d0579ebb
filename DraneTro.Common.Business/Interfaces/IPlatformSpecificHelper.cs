/*
 * Platform services used by shared code: stored login and messaging IDs and consent flags, the
 * phone dialer, and placing, accepting and rejecting calls. It also covers host reachability,
 * screen flags, the app version, and reading and storing an access token, refresh token, token
 * creation date and expiry time. Screen flag setting and clearing, along with call placing, are
 * delegate properties rather than methods.
 */
using DraneTro.Common.Business.Constants;
using DraneTro.Common.DataModel;
using System;
using System.Threading.Tasks;

namespace DraneTro.Common.Business.Interfaces
{
    public interface IPlatformSpecificHelper
    {
        CallAction CallAction { get; set; }
        string LoginId { get; set; }
        string MessagingId { get; set; }
        string AuthenticationGuid { get; set; }
        bool IsOTPAuthenticated { get; set; }
        bool HasAgreedToTerms { get; set; }
        bool IsUIInitialized { get; }

        void DeleteLoginDetails();

        void InvokePhoneDialer(string phoneNumber);

        /// <summary>
        /// A delegate property taking a named tuple. Invoke it as PlaceCall((destination, name, true))
        /// and await the resulting ICall.
        /// </summary>
        Func<(string destination, string displayName, bool allowVideo), Task<ICall>> PlaceCall { get; }

        void AcceptCall(ICall call);

        void RejectCall(ICall call);

        bool GetIsHostReachable();

        /// <summary>
        /// Called like a method with combined flags, for example
        /// SetScreenStateFlags(Screenstate.KeepScreenOn | Screenstate.TurnScreenOn); zero-valued
        /// members add nothing.
        /// </summary>
        Action<Screenstate> SetScreenStateFlags { get; }

        Action<Screenstate> ClearScreenStateFlags { get; }

        Version ApplicationVersion { get; }

        string GetAccessToken();

        string GetRefreshToken();

        /// <summary>
        /// The token getters line up with the four parameters of
        /// IServiceCall.ValidatingAccessToken: access token, refresh token, int expiry time and
        /// creation date.
        /// </summary>
        DateTime GetAccessTokenCreationDate();

        int GetAccessTokenExpiryTime();

        string GetServerPool();

        void StoreAccessToken(string accessToken);

        void StoreRefreshToken(string refreshToken);

        void StoreAccessTokenExpiryTime(int accessTokenExpiryTime);

        void StoreAccessTokenCreationDate(DateTime accessTokenCreationDate);
    }
}
