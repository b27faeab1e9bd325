using System.Collections.Generic;
using Zaltenex.ContextualData.Social;

namespace Zaltenex.QuavorixSDK.Extensions.Contextual
{
    public partial class FacebookDataReader
    {
        /// <summary>
        /// The people and pages a post's story names, from its story_tags list; entries without id and name
        /// keep those fields null. A post without story_tags gives an empty array.
        /// </summary>
        FacebookUser[] GetStoryTags(IDictionary<string, object> dic)
        {
            List<FacebookUser> users = new List<FacebookUser>();

            if (dic.ContainsKey("story_tags") && dic["story_tags"] is IList<object> tagData)
            {
                foreach (IDictionary<string, object> t in tagData)
                {
                    FacebookUser user = new FacebookUser();
                    user.Id = GetInfo(t, "id");
                    user.Name = GetInfo(t, "name");
                    users.Add(user);
                }
            }
            return users.ToArray();
        }
    }
}
