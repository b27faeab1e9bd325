using System.Threading.Tasks;

namespace Zaltenex.Core.Threading
{
    /// <summary>Lets long-running work wait while its PauseTokenSource is paused.</summary>
    public struct PauseToken
    {
        readonly PauseTokenSource source;

        public PauseToken(PauseTokenSource source)
        {
            this.source = source;
        }

        public bool IsPaused
        {
            get { return source != null && source.IsPaused; }
        }

        /// <summary>Completes once the source is not paused.</summary>
        public async Task WaitWhilePausedAsync()
        {
            while (IsPaused)
            {
                await Task.Delay(50);
            }
        }
    }
}
