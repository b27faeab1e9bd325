/*
 * Gathers one address-book contact's details: its id, names, photo links and flags, plus arrays of
 * addresses, emails, phone numbers, events and relations, and one organization.
 */
namespace Zaltenex.ContextualData
{
    /// <summary>One contact of the address book with its details.</summary>
    public class PersonContact
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string NickName { get; set; }
        public string ThumbnailUrl { get; set; }
        public string PhotoUrl { get; set; }
        public bool HasPhoto { get; set; }
        public bool Starred { get; set; }
        public ContactAddress[] Addresses { get; set; }
        public string[] Emails { get; set; }
        public string[] PhoneNumbers { get; set; }
        /// <summary>
        /// An event stored without a year has year 1 in its EventDate.
        /// </summary>
        public ContactEvent[] Events { get; set; }
        public ContactRelation[] Relations { get; set; }
        public ContactOrganization Organization { get; set; }
    }
}
