// Stand-in for Android.Provider.ContactsContract: the contacts provider's Uris, columns and mimetypes,
// with Android's real values; the rows live in the ContentResolver stand-in.
using Uri = Android.Net.Uri;

namespace Android.Provider
{
    /// <summary>The contract between the contacts provider and applications.</summary>
    public sealed class ContactsContract
    {
        /// <summary>One row per aggregated contact.</summary>
        public sealed class Contacts
        {
            public static Uri ContentUri { get; } = Uri.Parse("content://com.android.contacts/contacts");

            /// <summary>
            /// Android's Contacts table has many more columns than these five, such as lookup and
            /// has_phone_number, but only these are defined in this stub.
            /// </summary>
            public static class InterfaceConsts
            {
                public const string Id = "_id";
                public const string DisplayName = "display_name";
                public const string PhotoThumbnailUri = "photo_thumb_uri";
                public const string PhotoUri = "photo_uri";
                public const string Starred = "starred";
            }
        }

        /// <summary>One row per piece of contact data (phone, e-mail, nickname...), told apart by mimetype.</summary>
        public sealed class Data
        {
            public static Uri ContentUri { get; } = Uri.Parse("content://com.android.contacts/data");

            /// <summary>
            /// Only two of the Data table's columns are named here, while Android's Data table also
            /// has the generic data1 to data15 columns and many others.
            /// </summary>
            public static class InterfaceConsts
            {
                public const string ContactId = "contact_id";
                public const string Mimetype = "mimetype";
            }
        }

        /// <summary>The kinds of data rows and their columns.</summary>
        public sealed class CommonDataKinds
        {
            public sealed class StructuredPostal
            {
                public static Uri ContentUri { get; } = Uri.Parse("content://com.android.contacts/data/postals");
                public const string Street = "data4";
                public const string City = "data7";
                public const string Region = "data8";
                public const string Postcode = "data9";
                public const string Country = "data10";
            }

            public sealed class Email
            {
                public static Uri ContentUri { get; } = Uri.Parse("content://com.android.contacts/data/emails");

                public static class InterfaceConsts
                {
                    public const string Address = "data1";
                }
            }

            /// <summary>
            /// Android's Phone also defines NUMBER as data1 and TYPE as data2, but this stub names
            /// only the normalized number and the contact id.
            /// </summary>
            public sealed class Phone
            {
                public static Uri ContentUri { get; } = Uri.Parse("content://com.android.contacts/data/phones");
                public const string NormalizedNumber = "data4";

                public static class InterfaceConsts
                {
                    public const string ContactId = "contact_id";
                }
            }

            public sealed class Nickname
            {
                public const string ContentItemType = "vnd.android.cursor.item/nickname";
                public const string Name = "data1";
            }

            public sealed class Event
            {
                public const string ContentItemType = "vnd.android.cursor.item/contact_event";
                public const string StartDate = "data1";

                public static class InterfaceConsts
                {
                    public const string Type = "data2";
                    public const string Label = "data3";
                }
            }

            public sealed class Relation
            {
                public const string ContentItemType = "vnd.android.cursor.item/relation";
                public const string Name = "data1";

                public static class InterfaceConsts
                {
                    public const string Type = "data2";
                }
            }

            public sealed class Organization
            {
                public const string ContentItemType = "vnd.android.cursor.item/organization";
                public const string Company = "data1";
                public const string Title = "data4";
                public const string Department = "data5";
                public const string OfficeLocation = "data9";
            }
        }
    }
}
