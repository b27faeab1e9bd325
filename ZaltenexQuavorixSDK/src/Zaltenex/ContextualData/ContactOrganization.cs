/*
 * Holds a contact's workplace as four text fields; a PersonContact has at most one, in
 * Organization.
 */
namespace Zaltenex.ContextualData
{
    /// <summary>Where a contact works.</summary>
    public class ContactOrganization
    {
        public string Company { get; set; }
        public string Department { get; set; }
        public string Location { get; set; }
        public string Title { get; set; }
    }
}
