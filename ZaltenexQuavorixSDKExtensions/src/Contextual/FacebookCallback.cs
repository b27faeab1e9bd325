/*
 * Adapts Facebook SDK Java callback interfaces to .NET delegates. FacebookCallback forwards
 * cancel, error and success to the optional Handle* actions, and casts the success result to
 * TResult on the way. FacebookGraphCallback receives Graph JSON responses in OnCompleted.
 */
using System;
using Android.Runtime;
using Java.Lang;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;

namespace Zaltenex.QuavorixSDK.Extensions.Contextual
{
    class FacebookGraphCallback<TResult> : Java.Lang.Object, GraphRequest.IGraphJSONObjectCallback
                                          where TResult : Java.Lang.Object
    {
        public void OnCompleted(Org.Json.JSONObject obj, GraphResponse response)
        {

        }
    }

    class FacebookCallback<TResult> : Java.Lang.Object, IFacebookCallback
                                          where TResult : Java.Lang.Object
    {
        public Action HandleCancel { get; set; }
        public Action<FacebookException> HandleError { get; set; }
        public Action<TResult> HandleSuccess { get; set; }

        public void OnCancel()
        {
            HandleCancel?.Invoke();
        }

        public void OnError(FacebookException error)
        {
            HandleError?.Invoke(error);
        }

        public void OnSuccess(Java.Lang.Object result)
        {
            // JavaCast rewraps the Java object as the TResult binding, so a LoginResult can be
            // used as one. If no HandleSuccess is set, the result is dropped.
            HandleSuccess?.Invoke(result.JavaCast<TResult>());
        }
    }   
}
