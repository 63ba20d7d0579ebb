/*
 * Describes one scheduled appointment with a participant, stored under a string Id through the
 * repository entity contract. Every member except AppointmentImagePath is a plain settable
 * property. AppointmentImagePath is computed on each read by joining the address-type reference
 * number and value with a pipe.
 */
using DraneTro.Common.Repository;
using System;

namespace DraneTro.Common.DataModel.Models
{
    public class Appointment : IEntity<string>
    {
        #region Properties

        public string Id { get; set; }

        public string ParticipantId { get; set; }

        public string ParticipantName { get; set; }

        public string ParticipantTitle { get; set; }

        public string ParticipantRole { get; set; }

        public string AppointmentReason { get; set; }

        public TimeSpan AppointmentTimeOfDay { get; set; }

        public DateTime AppointmentTime { get; set; }

        public string AppointmentType { get; set; }

        public long AppointmentAddressTypeRef { get; set; }

        public string AppointmentAddressTypeValue { get; set; }

        public string AppointmentImagePath
        {
            get
            {
                // For example, a reference of 3 and a value of Home give "3|Home", and a null
                // value gives "3|".
                return $"{AppointmentAddressTypeRef}" + "|" + AppointmentAddressTypeValue;
            }
        }

        public bool IsOptimized { get; set; }

        public TimeSpan SlotStartTime { get; set; }

        public TimeSpan SlotEndTime { get; set; }

        public TimeSpan AppointmentEndTime { get; set; }

        public string AppointmentDisplayTime { get; set; }

        #endregion
    }
}
