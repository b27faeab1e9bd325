// Part of the plain title-making stand-in (TimelineTitleCreation_V1_0).
namespace Zaltenex.Core.Threading
{
    /// <summary>Where a background job is.</summary>
    public enum AsyncExecutionState
    {
        NotStarted,
        Running,
        Completed
    }
}
