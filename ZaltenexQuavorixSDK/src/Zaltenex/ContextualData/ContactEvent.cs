using System;

namespace Zaltenex.ContextualData
{
    /// <summary>A dated event of a contact (birthday, anniversary...); a date stored without a year has year 1.</summary>
    public class ContactEvent
    {
        public DateTime EventDate { get; set; }
        public string Label { get; set; }
        public ContactEventType Type { get; set; }
    }
}
