// Stand-in for Android.OS.PowerManager: wake locks only record whether they are held.
namespace Android.OS
{
    /// <summary>Hands out wake locks.</summary>
    public class PowerManager : Java.Lang.Object
    {
        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag)
        {
            return new WakeLock();
        }

        /// <summary>Keeps the screen or CPU on while held; here it only records that.</summary>
        public class WakeLock : Java.Lang.Object
        {
            public bool IsHeld { get; private set; }

            public void Acquire()
            {
                IsHeld = true;
            }

            public void Acquire(long timeout)
            {
                IsHeld = true;
            }

            public void Release()
            {
                IsHeld = false;
            }
        }
    }
}
