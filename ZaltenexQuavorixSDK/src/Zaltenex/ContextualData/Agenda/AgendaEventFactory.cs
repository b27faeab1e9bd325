using System;
using System.Threading;
using System.Threading.Tasks;

namespace Zaltenex.ContextualData.Agenda
{
    /// <summary>Reads the device's calendar events around a moment, as context data for a moment and place.</summary>
    public abstract class AgendaEventFactory
    {
        public abstract Task<AgendaEvent[]> Create(DateTime time, double latitude, double longitude, CancellationToken ct);
    }
}
