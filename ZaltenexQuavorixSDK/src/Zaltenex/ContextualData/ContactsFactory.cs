using System;
using System.Threading;
using System.Threading.Tasks;

namespace Zaltenex.ContextualData
{
    /// <summary>Reads the user's contacts on the device, as context data for a moment and place.</summary>
    public abstract class ContactsFactory
    {
        public abstract Task<PersonContact[]> Create(DateTime time, double latitude, double longitude, CancellationToken ct);
    }
}
