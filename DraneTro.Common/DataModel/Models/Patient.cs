/*
 * Represents a patient stored under a string Id, with display and contact details, a logging flag
 * and the patient's appointments as a sequence.
 */
using DraneTro.Common.Repository;

using System.Collections.Generic;

namespace DraneTro.Common.DataModel.Models
{
    public class Patient : IEntity<string>
    {
        #region Properties

        public string Id { get; set; }

        public string DisplayName { get; set; }

        public string LandmarkContactNumber { get; set; }

        public bool IsLogEnabled { get; set; }

        public IEnumerable<Appointment> Appointments { get; set; }

        #endregion
    }
}
