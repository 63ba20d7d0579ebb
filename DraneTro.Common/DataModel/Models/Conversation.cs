/*
 * Models a conversation as a string Id, a call state and participant devices, with the Id either
 * generated or supplied by the caller.
 */
using DraneTro.Common.DataModel.Helpers;
using DraneTro.Common.Repository;
using System.Collections.Generic;

namespace DraneTro.Common.DataModel.Models
{
    public class Conversation : IEntity<string>
    {
        /// <summary>
        /// Takes its Id from Utilities.GetMongoObjectId; ParticipantDevices stays null until
        /// assigned.
        /// </summary>
        public Conversation()
        {
            this.Id = Utilities.GetMongoObjectId();
        }

        public Conversation(string id)
        {
            this.Id = id;
        }

        public string Id { get; set; }
        public CallState CallState { get; set; }
        public List<Device> ParticipantDevices { get; set; }
    }
}
