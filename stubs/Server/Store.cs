// Stand-in for the backend's database: patients loaded from data.json, plus the one-time codes,
// sign-ins, devices, call records and log uploads kept in memory.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using DraneTro.Common.DataModel.Models;

namespace DraneTro.Server
{
    /// <summary>
    /// One thing the server was told about a conversation, e.g. kind "response" with code
    /// "Accepted" from source "1001".
    /// </summary>
    public record CallEvent(string Kind, string SourceId, string Code, DateTime Time);

    public class Store
    {
        #region Properties

        public Dictionary<string, Patient> Patients { get; } = new Dictionary<string, Patient>();

        /// <summary>
        /// The one-time code waiting for each patient id.
        /// </summary>
        public ConcurrentDictionary<string, string> Codes { get; } = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Patient id of each authentication id handed out by OTP verification.
        /// </summary>
        public ConcurrentDictionary<string, string> Sessions { get; } = new ConcurrentDictionary<string, string>();

        public ConcurrentDictionary<string, Device> Devices { get; } = new ConcurrentDictionary<string, Device>();

        public ConcurrentDictionary<string, List<CallEvent>> Conversations { get; } = new ConcurrentDictionary<string, List<CallEvent>>();

        public ConcurrentQueue<string> LogFiles { get; } = new ConcurrentQueue<string>();

        #endregion

        #region Methods

        /// <summary>
        /// Appointment dates are day offsets from today, so the data always lies around the day
        /// the server starts.
        /// </summary>
        public static Store Load(string path)
        {
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
            var data = JsonSerializer.Deserialize<DataFile>(File.ReadAllText(path), options);
            var store = new Store();
            foreach (var patient in data.Patients)
            {
                store.Patients[patient.Id] = new Patient
                {
                    Id = patient.Id,
                    DisplayName = patient.DisplayName,
                    LandmarkContactNumber = patient.LandmarkContactNumber,
                    IsLogEnabled = patient.IsLogEnabled,
                    Appointments = patient.Appointments.Select(ToAppointment).OrderBy(a => a.AppointmentTime).ToList()
                };
            }

            return store;
        }

        /// <summary>
        /// Adds the event to a known conversation; false when the conversation is unknown.
        /// </summary>
        public bool Record(string conversationId, CallEvent callEvent)
        {
            if (conversationId == null || !Conversations.TryGetValue(conversationId, out var events))
            {
                return false;
            }

            lock (events)
            {
                events.Add(callEvent);
            }

            return true;
        }

        private static Appointment ToAppointment(AppointmentData data)
        {
            var timeOfDay = TimeSpan.Parse(data.Time, CultureInfo.InvariantCulture);
            var endTime = timeOfDay.Add(TimeSpan.FromMinutes(data.DurationMinutes));
            var appointmentTime = DateTime.Today.AddDays(data.DayOffset).Add(timeOfDay);
            return new Appointment
            {
                Id = data.Id,
                ParticipantName = data.ParticipantName,
                AppointmentReason = data.AppointmentReason,
                AppointmentType = data.AppointmentType,
                AppointmentTimeOfDay = timeOfDay,
                AppointmentTime = appointmentTime,
                SlotStartTime = timeOfDay,
                SlotEndTime = endTime,
                AppointmentEndTime = endTime,
                AppointmentDisplayTime = appointmentTime.ToString("h:mm tt", CultureInfo.InvariantCulture)
            };
        }

        #endregion

        private record DataFile(List<PatientData> Patients);

        private record PatientData(string Id, string DisplayName, string LandmarkContactNumber, bool IsLogEnabled, List<AppointmentData> Appointments);

        private record AppointmentData(string Id, int DayOffset, string Time, int DurationMinutes, string ParticipantName, string AppointmentReason, string AppointmentType);
    }
}
