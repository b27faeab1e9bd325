/*
 * Reads the signed-in user's profile, and the photos and posts between two dates, from the
 * Facebook Graph API, starting a login when no suitable token exists. Both public readers first
 * look for an unexpired token holding user_photos, user_likes and user_posts. With one, they issue
 * a single Graph request and map the returned dictionaries through the small Get* helpers. Without
 * one, they start a login, block on a pool thread until a login callback sets waitLoginSemaphore
 * or ct is cancelled, then call themselves again. The host must forward its activity results
 * through SetResult or the CallbackManager property, because the login callbacks run only when the
 * callback manager receives them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Facebook;
using Org.Json;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using Xamarin.Facebook.Login.Widget;
using Android.OS;
using Zaltenex.ContextualData.Social;
using Zaltenex.Data;

namespace Zaltenex.QuavorixSDK.Extensions.Contextual
{
	public partial class FacebookDataReader : IFacebookDataReader
	{
        /// <summary>
        /// Activity from which LoginManager opens the login screen; each of the two readers sets it
        /// before any login starts.
        /// </summary>
        private Activity callerActivity;
        private FacebookClient fb;
        private ICallbackManager callbackManager;
        /// <summary>
        /// Created anew before each login. The login callbacks set whichever instance this field
        /// holds when they fire, which releases the waiting reader.
        /// </summary>
        private ManualResetEvent waitLoginSemaphore;
        /// <summary>
        /// Activity given to the constructor; GetFacebookData logs in from it, while
        /// GetUserLoginInfo uses its own caller argument instead.
        /// </summary>
        private object caller;

        public FacebookDataReader(Context context, object caller)
        {
            if (caller == null)
            {
                throw new ArgumentNullException("caller");
            }
            if (!(caller is Activity))
            {
                throw new Exception("Argument caller must be an Activity");
            }

            this.caller = caller;
            FacebookSdk.SdkInitialize(context);
            fb = new FacebookClient();
            // This one manager receives both the login callback registration and the activity
            // results from SetResult, so it must live as long as the reader.
            callbackManager = CallbackManagerFactory.Create();
        }

        /// <summary>
        /// Returns the token string only when it is unexpired and grants all three of user_photos,
        /// user_likes and user_posts. A token missing any one of them yields null, the same as
        /// having no token, which makes both readers start a fresh login.
        /// </summary>
        public static string GetCurrentAccessToken()
		{
			AccessToken accessToken = AccessToken.CurrentAccessToken;

			if (accessToken != null)
			{
				if (!accessToken.IsExpired 
					&& accessToken.Permissions.Contains("user_photos")
					&& accessToken.Permissions.Contains("user_likes")
					&& accessToken.Permissions.Contains("user_posts"))
				{
					return accessToken.Token;
				}
			}
			return null; 
		}

        /// <summary>
        /// Returns the profile read with the current token, or after a login. Yields null when the
        /// Graph request faults or when the login ends without a token carrying the three required
        /// permissions.
        /// </summary>
        public async Task<UserInfoDB> GetUserLoginInfo(object caller, CancellationToken ct)
        {
            if (caller == null)
            {
                throw new ArgumentNullException("caller");
            }
            if (!(caller is Activity))
            {
                throw new Exception("Argument caller must be an Activity");
            }
            callerActivity = (Activity)caller;

			string accessToken = GetCurrentAccessToken();
            FacebookClient fb;

			// We have logged in already and got the required permissions
			// so we don't need to do it again, we get the user profile information.
			if (accessToken != null)
			{
                fb = new FacebookClient(accessToken);

                UserInfoDB userInfo = null;

                // picture{is_silhouette,url} asks for nested fields of the picture object, which
                // GetInfoFromInfo later reads either directly or through its data member.
                string path = "me?fields=first_name,last_name,birthday,id,link,email,gender,locale,updated_time,verified,timezone,picture{is_silhouette,url}";
                // The continuation fills userInfo and is awaited, so the return below sees the
                // filled object. On a faulted request userInfo stays null and the failure is only
                // written to the console.
                await fb.GetTaskAsync(path, null, ct).ContinueWith(r =>
                {
                    if (!r.IsFaulted)
                    {
                        var json = (IDictionary<string, object>)r.Result;

                        userInfo = new UserInfoDB();

                        userInfo.UserInfoId = GetInfo(json, "id");
                        userInfo.Birthday = GetInfo(json, "birthday");
                        userInfo.First_Name = GetInfo(json, "first_name");
                        userInfo.Last_Name = GetInfo(json, "last_name");
                        userInfo.Link = GetInfo(json, "link");
                        userInfo.EMail = GetInfo(json, "email");
                        userInfo.Gender = GetInfo(json, "gender");
                        userInfo.Locale = GetInfo(json, "locale");
                        userInfo.Timezone = GetInfo(json, "timezone");
                        userInfo.Updated_time = GetInfo(json, "updated_time");
                        userInfo.Verified = GetInfo(json, "verified");
                        userInfo.PictureUrl = GetInfoFromInfo(json, "picture", "url");
                        // Lowercasing lets a boolean rendered as True match; a missing picture or
                        // flag gives null, which compares as false.
                        userInfo.PictureIsSilhouette = GetInfoFromInfo(json, "picture", "is_silhouette")?.ToLower() == "true";
                        userInfo.AccessToken = accessToken;
                        userInfo.Source = 1;
                        userInfo.Reserved1 = json.ToString();
                        userInfo.Timestamp = DateTime.UtcNow;
                    }
                    else
                    {
                        Console.WriteLine("Failed to Log In", "Reason: " + r.Exception.ToString());
                    }
                });

                return userInfo;
			}
			// We have to login, because we don't have the permissions or user is not logged yet.
			else
			{
                // The wait runs on a pool thread rather than the calling thread, so that thread
                // stays free to deliver the activity result that ends the login; cancelling ct
                // ends the wait too.
                waitLoginSemaphore = new ManualResetEvent(false);
                LoginFacebook4PhotosAndPosts();

                await Task.Run(() => { WaitHandle.WaitAny(new WaitHandle[] { waitLoginSemaphore, ct.WaitHandle }); });

                // Re-checks the token rather than trusting the callback. A cancel, an error, a
                // cancelled ct or a login that grants only some of the permissions all give null
                // here, and only a full grant recurses into the token branch above.
                if (FacebookDataReader.GetCurrentAccessToken() != null)
                {
                    return await GetUserLoginInfo(caller, ct);
                }
                else
                {
                    return null;
                }

            }

        }
        /// <summary>
        /// Fetches the user's id and name plus photos and posts between fromDate and toDate in one
        /// Graph request. Unlike GetUserLoginInfo, it logs in through the constructor's activity,
        /// and when the request faults it still returns the FacebookData object rather than null.
        /// </summary>
        public async Task<FacebookData> GetFacebookData(DateTime fromDate, DateTime toDate, CancellationToken ct)
        {
            callerActivity = (Activity)caller;

            FacebookData facebookResult = new FacebookData();


            AccessToken accessToken = AccessToken.CurrentAccessToken;

            // Same test as GetCurrentAccessToken, written inline because the AccessToken object
            // itself is needed below for its Token.
            if (accessToken != null && !accessToken.IsExpired &&
                accessToken.Permissions.Contains("user_photos") && accessToken.Permissions.Contains("user_likes") && accessToken.Permissions.Contains("user_posts"))
            {
                FacebookClient fb = new FacebookClient(accessToken.Token);

                // since and until receive the helper's value for each date divided by 1000 with
                // integer division, and each edge carries its own nested field list. For instance,
                // a helper value of 1500000000123 becomes since(1500000000).
                string path =
                    "me" +
                    String.Format("?fields=id,name,photos.since({0}).until({1})", Utils_android.ToUnixTimestamp(fromDate) / 1000, Utils_android.ToUnixTimestamp(toDate) / 1000) +
                    "{name,created_time,images,link,from,backdated_time,place,tags{name,x,y},likes{name}}" +
                    String.Format(",posts.since({0}).until({1})", Utils_android.ToUnixTimestamp(fromDate) / 1000, Utils_android.ToUnixTimestamp(toDate) / 1000) +
                    "{name,created_time,story,story_tags,type,timeline_visibility,place,message,link,full_picture,picture,privacy,likes{name}}";

                await fb.GetTaskAsync(path, null, ct).ContinueWith(r =>
                {
                    if (!r.IsFaulted)
                    {
                        var json = (IDictionary<string, object>)r.Result;

                        facebookResult.AccessToken = accessToken.Token;
                        facebookResult.StartDate = fromDate;
                        facebookResult.EndDate = toDate;
                        facebookResult.UserId = GetInfo(json, "id");
                        facebookResult.UserName = GetInfo(json, "name");

                        // Photos and Posts are left untouched when the edge is absent or its data
                        // array is empty.
                        if (json != null && json.ContainsKey("photos"))
                        {
                            var photosData = (IDictionary<string, object>)json["photos"];

                            if (photosData != null && photosData.ContainsKey("data") && ((IList<object>)photosData["data"]).Count > 0)
                            {
                                List<FacebookPhoto> photos = new List<FacebookPhoto>();

                                // Each entry is cast to the SDK's JsonObject, which the helpers
                                // accept as an IDictionary<string, object>; an entry of another
                                // type makes the cast throw inside the continuation.
                                foreach (JsonObject p in (IEnumerable<object>)photosData["data"])
                                {
                                    FacebookPhoto photo = new FacebookPhoto();
                                    photo.BackDate = GetDate(p, "backdated_time");
                                    photo.CreatedDate = GetDate(p, "created_time");
                                    photo.From = GetFrom(p);
                                    photo.Name = GetInfo(p, "name");
                                    photo.Link = GetInfo(p, "link");
                                    photo.Images = GetPhotoImages(p);
                                    photo.Tags = GetTags(p);
                                    photo.Place = GetPlace(p);
                                    photo.Likes = GetLikes(p);

                                    photos.Add(photo);
                                }
                                facebookResult.Photos = photos.ToArray();
                            }
                        }
                        if (json != null && json.ContainsKey("posts"))
                        {
                            var postsData = (IDictionary<string, object>)json["posts"];

                            if (postsData != null && postsData.ContainsKey("data") && ((IList<object>)postsData["data"]).Count > 0)
                            {
                                List<FacebookPost> posts = new List<FacebookPost>();

                                foreach (JsonObject p in (IEnumerable<object>)postsData["data"])
                                {
                                    FacebookPost post = new FacebookPost();
                                    post.CreatedDate = GetDate(p, "created_time");
                                    post.Name = GetInfo(p, "name");
                                    post.Story = GetInfo(p, "story");
                                    post.StoryTags = GetStoryTags(p);
                                    post.Type = GetInfo(p, "type");
                                    post.TimelineVisibiility = GetInfo(p, "timeline_visibility");
                                    post.Place = GetPlace(p);
                                    post.Message = GetInfo(p, "message");
                                    post.Link = GetInfo(p, "link");
                                    post.Privacy = GetInfoFromInfo(p, "privacy", "value");
                                    post.Likes = GetLikes(p);
                                    // Posts carry no list of sizes, so picture and full_picture
                                    // fill the thumbnail and photo links directly, and the size
                                    // fields keep their defaults.
                                    FacebookImages image = new FacebookImages();
                                    image.ThumbnailLink = GetInfo(p, "picture");
                                    image.PhotoLink = GetInfo(p, "full_picture");
                                    post.Images = image;
                                    posts.Add(post);
                                }
                                facebookResult.Posts = posts.ToArray();
                            }
                        }
                    }
                    else
                    {
                        Console.WriteLine("Failed to Login to facebook to get photos.", "Reason: " + r.Exception.ToString());
                    }

                });
                return facebookResult;
            }
            else
            {
                // Same login-and-wait sequence as in GetUserLoginInfo: the event must exist before
                // the login starts, because the callbacks set it.
                waitLoginSemaphore = new ManualResetEvent(false);
                LoginFacebook4PhotosAndPosts();

                await Task.Run(() => { WaitHandle.WaitAny(new WaitHandle[] { waitLoginSemaphore, ct.WaitHandle }); });

                if (FacebookDataReader.GetCurrentAccessToken() != null)
                {
                    return await GetFacebookData(fromDate, toDate, ct);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Requests the email field for the given token through the Android SDK's own GraphRequest
        /// rather than FacebookClient. ExecuteAsync returns at once, and the response goes to
        /// FacebookGraphCallback.OnCompleted.
        /// </summary>
        void GetFacebookInfoWithoutFacebookClient(AccessToken accessToken)
        {
            Xamarin.Facebook.GraphRequest meInfo = Xamarin.Facebook.GraphRequest.NewMeRequest(
                accessToken,
                new FacebookGraphCallback<Xamarin.Facebook.GraphResponse>());

            Bundle parameters = new Bundle();
            parameters.PutString("fields", "email");
            meInfo.Parameters = parameters;
            meInfo.ExecuteAsync();

        }

        /// <summary>
        /// Counts the entries of dic[key].data and returns 0 when key is absent; a present key
        /// without a data list makes the casts throw.
        /// </summary>
        Int32 GetCountOf(IDictionary<string, object> dic, string key)
        {
            if (dic.ContainsKey(key))
            {
                return ((IList<object>)((IDictionary<string, object>)dic[key])["data"]).Count;
            }
            return 0;
        }

        /// <summary>
        /// Maps tags.data to FacebookTag values. A tag gets a User only when both id and name
        /// exist, X and Y are parsed from their text form, and a missing coordinate keeps its
        /// default.
        /// </summary>
        FacebookTag[] GetTags(IDictionary<string, object> dic)
        {
            List<FacebookTag> tags = new List<FacebookTag>();

            if (dic.ContainsKey("tags"))
            {
                var tagData = (IList<object>)((IDictionary<string, object>)dic["tags"])["data"];

                foreach (IDictionary<string, object> t in tagData)
                {
                    FacebookTag tag = new FacebookTag();
                    if (t.ContainsKey("id") && t.ContainsKey("name"))
                    {

                        FacebookUser user = new FacebookUser();
                        user.Id = t["id"].ToString();
                        user.Name = t["name"].ToString();

                        tag.User = user;
                    }

                    if (t.ContainsKey("x"))
                    {
                        tag.XPos = Double.Parse(t["x"].ToString());
                    }
                    if (t.ContainsKey("y"))
                    {
                        tag.YPos = Double.Parse(t["y"].ToString());
                    }
                    tags.Add(tag);
                }
            }

            return tags.ToArray();
        }
        /// <summary>
        /// Turns the likes of an item into users. An entry missing id or name leaves that property
        /// unset, and no likes edge gives an empty array.
        /// </summary>
        FacebookUser[] GetLikes(IDictionary<string, object> dic)
        {
            List<FacebookUser> users = new List<FacebookUser>();

            if (dic.ContainsKey("likes"))
            {
                var userData = (IList<object>)((IDictionary<string, object>)dic["likes"])["data"];

                foreach (IDictionary<string, object> u in userData)
                {
                    FacebookUser user = new FacebookUser();
                    if (u.ContainsKey("id"))
                    {
                        user.Id = u["id"].ToString();
                    }

                    if (u.ContainsKey("name"))
                    {
                        user.Name = u["name"].ToString();
                    }

                    users.Add(user);
                }
            }
            return users.ToArray();
        }

        /// <summary>
        /// Picks two sizes from images: the largest area becomes the photo, and the smallest area
        /// with width or height of at least 256 becomes the thumbnail. For 720x720, 130x130 and
        /// 320x320, the photo is 720x720 (518400) and the thumbnail 320x320 (102400), since 130x130
        /// is under 256 on both sides. If no image reaches 256, the thumbnail fields keep their
        /// defaults.
        /// </summary>
        FacebookImages GetPhotoImages(IDictionary<string, object> dic)
        {
            FacebookImages photoImages = new FacebookImages();

            // Starts high so that the first qualifying image with a smaller area replaces it;
            // maxMeasure starts at 0 for the same reason.
            Int32 minMeasure = 100000000;
            Int32 maxMeasure = 0;


            if (dic.ContainsKey("images"))
            {
                var imagesData = (IList<object>)dic["images"];

                foreach (IDictionary<string, object> i in imagesData)
                {
                    // Entries lacking width, height or source are skipped for both choices.
                    if (i.ContainsKey("width") && i.ContainsKey("height") && i.ContainsKey("source"))
                    {
                        Int32 width = Int32.Parse(i["width"].ToString());
                        Int32 height = Int32.Parse(i["height"].ToString());
                        Int32 measure = width * height;

                        if (measure < minMeasure)
                        {
                            if (width >= 256 || height >= 256)
                            {
                                minMeasure = measure;

                                photoImages.ThumbnailLink = i["source"].ToString();
                                photoImages.ThumbnailWidth = width;
                                photoImages.ThumbnailHeight = height;
                            }
                        }
                        if (measure > maxMeasure)
                        {
                            maxMeasure = measure;

                            photoImages.PhotoLink = i["source"].ToString();
                            photoImages.PhotoWidth = width;
                            photoImages.PhotoHeight = height;
                        }
                    }
                }
            }
            return photoImages;
        }

        /// <summary>
        /// Returns null when there is no place entry. Otherwise the name and location parts are
        /// copied as present, with latitude and longitude parsed from text.
        /// </summary>
        FacebookPlace GetPlace(IDictionary<string, object> dic)
        {
            FacebookPlace place = null;

            if (dic.ContainsKey("place"))
            {
                var placeData = (IDictionary<string, object>)dic["place"];

                place = new FacebookPlace();
                if (placeData.ContainsKey("name"))
                {
                    place.Name = placeData["name"].ToString();
                }

                if (placeData.ContainsKey("location"))
                {
                    var locationData = (IDictionary<string, object>)placeData["location"];

                    if (locationData.ContainsKey("city"))
                    {
                        place.City = locationData["city"].ToString();
                    }
                    if (locationData.ContainsKey("country"))
                    {
                        place.Country = locationData["country"].ToString();
                    }
                    if (locationData.ContainsKey("latitude"))
                    {
                        place.Latitude = Double.Parse(locationData["latitude"].ToString());

                    }
                    if (locationData.ContainsKey("longitude"))
                    {
                        place.Longitude = Double.Parse(locationData["longitude"].ToString());
                    }
                }
            }
            return place;
        }

        /// <summary>
        /// Returns null without a from entry, else a user carrying whichever of id and name exist.
        /// </summary>
        FacebookUser GetFrom(IDictionary<string, object> dic)
        {
            FacebookUser user = null;

            if (dic.ContainsKey("from"))
            {
                user = new FacebookUser();
                var fromData = (IDictionary<string, object>)dic["from"];

                if (fromData.ContainsKey("id"))
                {
                    user.Id = fromData["id"].ToString();
                }
                if (fromData.ContainsKey("name"))
                {
                    user.Name = fromData["name"].ToString();
                }
            }


            return user;
        }

        /// <summary>
        /// Base lookup used throughout: returns the value's ToString, or null when the key is
        /// missing.
        /// </summary>
        string GetInfo(IDictionary<string, object> dic, string key)
        {
            if (dic.ContainsKey(key))
            {
                return dic[key].ToString();
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Reads fixed character positions, so 2014-10-23T16:40:40+0000 gives 2014-10-23 16:40:40
        /// with Kind Unspecified, and any zone suffix is ignored. A missing key, a string too
        /// short, or non-numeric text at those positions gives DateTime.MinValue.
        /// </summary>
        DateTime GetDate(IDictionary<string, object> dic, string key)
        {
            if (dic.ContainsKey(key))
            {
                string dateString = dic[key].ToString();
                DateTime date;
                try
                {
                    date = new DateTime(
                        Int32.Parse(dateString.Substring(0, 4)),
                        Int32.Parse(dateString.Substring(5, 2)),
                        Int32.Parse(dateString.Substring(8, 2)),
                        Int32.Parse(dateString.Substring(11, 2)),
                        Int32.Parse(dateString.Substring(14, 2)),
                        Int32.Parse(dateString.Substring(17, 2)));
                    //2014-10-23T16:40:40+0000
                    //2016-07-20T19:38:38
                }
                catch (Exception)
                {
                    return DateTime.MinValue;
                }
                return date;
            }
            else
            {
                return DateTime.MinValue;
            }
        }
        /// <summary>
        /// Reads dic[key1][key2], falling back to dic[key1].data[key2] when key2 is not directly
        /// under key1. A picture whose url sits under data is therefore still found. A missing
        /// level at any point yields null.
        /// </summary>
        string GetInfoFromInfo(IDictionary<string, object> dic, string key1, string key2)
        {
            if (dic.ContainsKey(key1))
            {
                if (((IDictionary<string, object>)dic[key1]).ContainsKey(key2)) //{is_silhouette,url}
                {
                    return ((IDictionary<string, object>)dic[key1])[key2].ToString();
                }
                else if (((IDictionary<string, object>)dic[key1]).ContainsKey("data"))// {privacy{"value"}}
                {
                    if (((IDictionary<string, object>)((IDictionary<string, object>)dic[key1])["data"]).ContainsKey(key2)) //"value"
                    {
                        return ((IDictionary<string, object>)((IDictionary<string, object>)dic[key1])["data"])[key2].ToString();
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
 
        /// <summary>
        /// Starts the Graph login. The caller must assign waitLoginSemaphore first, because each of
        /// the three outcomes only logs and sets it, leaving the reader to re-check the token.
        /// </summary>
        void LoginFacebook4PhotosAndPosts()
        {
            var loginCallback = new FacebookCallback<Xamarin.Facebook.Login.LoginResult>
            {
                HandleSuccess = loginResult =>
                {
                    System.Console.WriteLine("Facebook Success");
                    waitLoginSemaphore.Set();

                },
                HandleCancel = () =>
                {
                    System.Console.WriteLine("Facebook Cancel");
                    waitLoginSemaphore.Set();
                },
                HandleError = loginError =>
                {
                    System.Console.WriteLine("Facebook Error");
                    waitLoginSemaphore.Set();
                }
            };

            // Logging out first clears the current token, so the login asks again even when a
            // token with fewer permissions exists.
            LoginManager.Instance.LogOut();
            // Registration ties the callback to callbackManager, which fires it only when an
            // activity result is passed in through SetResult or the CallbackManager property.
            LoginManager.Instance.RegisterCallback(callbackManager, loginCallback);
            LoginManager.Instance.SetLoginBehavior(LoginBehavior.NativeWithFallback);

            System.Collections.Generic.ICollection<string> permissions = new string[]
            {
                "public_profile",
                "user_about_me",
                "user_photos",
                "user_likes",
                "user_posts"

            };

            // The permissions requested include user_photos, user_likes and user_posts, the three
            // GetCurrentAccessToken checks for; the login screen opens from callerActivity.
            LoginManager.Instance.LogInWithReadPermissions(callerActivity, permissions);
        }

        #region IFacebookDataReader implementation

        /// <summary>
        /// Exposes the same manager that SetResult feeds, for hosts that deliver activity results
        /// themselves.
        /// </summary>
        public ICallbackManager CallbackManager { get { return callbackManager; } }

        /// <summary>
        /// Forwards the host activity's result to the Facebook callback manager. The data must be
        /// an Intent or null (Android passes null when the login screen is cancelled).
        /// </summary>
        public void SetResult(int requestCode, int resultCode, object data)
        {
            if (data != null && !(data is Intent))
            {
                throw new Exception("Argument data must be an Intent");
            }

            // Passing the result here is what makes the registered login callback run and set the
            // wait event.
            if (callbackManager != null)
            {
                callbackManager.OnActivityResult(requestCode, resultCode, ((Intent)data));
            }
        }
        #endregion

    }
}
