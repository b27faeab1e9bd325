/*
 * Hands out Facebook data readers on Android, each built from the context captured at construction
 * and the caller passed with the request.
 */
using Zaltenex.ContextualData;
using Android.Content;
using Zaltenex.ContextualData.Social;

namespace Zaltenex.QuavorixSDK.Extensions.Droid
{
	public class FacebookReaderFactory_Droid : IFacebookReaderFactory
    {
        private Context context;

        public FacebookReaderFactory_Droid(Context context)
        {
            this.context = context;
        }

        public IFacebookDataReader GetFacebookDataReader(object caller)
        {
            // A new reader is created on every call; none is cached or shared.
            return new Contextual.FacebookDataReader(this.context, caller);
        }
	}
}
