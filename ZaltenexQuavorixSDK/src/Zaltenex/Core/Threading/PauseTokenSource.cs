namespace Zaltenex.Core.Threading
{
    /// <summary>Pauses and resumes the long-running work it hands its token to.</summary>
    public class PauseTokenSource
    {
        volatile bool isPaused;

        public bool IsPaused
        {
            get { return isPaused; }
            set { isPaused = value; }
        }

        public PauseToken Token
        {
            get { return new PauseToken(this); }
        }
    }
}
