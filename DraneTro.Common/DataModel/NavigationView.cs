/*
 * Names the app screens that navigation can target, along with None, the zero default, and
 * Previous.
 */
namespace DraneTro.Common.DataModel
{
    public enum NavigationView
    {
        None,
        Previous,
        Login,
        Verification,
        CallHistory,
        CallFilter,
        InProgressCall,
        Appointments,
        AppointmentDetails,
        PatientProfile,
        Terms,
        PatientOTP
    }
}
