/*
 * Holds one postal address of a contact as five text parts; a PersonContact keeps several in
 * Addresses.
 */
namespace Zaltenex.ContextualData
{
    /// <summary>A postal address of a contact.</summary>
    public class ContactAddress
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
    }
}
