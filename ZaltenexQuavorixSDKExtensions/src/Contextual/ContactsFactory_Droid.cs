/*
 * Builds a PersonContact for every contact on the device, filling in its details from the Android
 * contacts provider. Create queries the contacts table once. For each row it then calls one of the
 * two GetContactDetail overloads several times, once each for addresses, emails, phones, nickname,
 * events, relations and organization. Each of those calls runs its own query filtered by the
 * contact's id. Both overloads return rows as string arrays in projection order, which is why the
 * callers read fields by index. Cancellation is checked between contacts, and the contacts built
 * so far are returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Zaltenex.ContextualData;
using Android.Net;
using Android.Provider;
using Android.Database;
using Android.Text;
using Android.Content;
using Uri = Android.Net.Uri;

namespace Zaltenex.QuavorixSDK.Extensions.Contextual
{
    public class ContactsFactory_Droid : ContactsFactory
    {
        /// <summary>
        /// The resolver given at construction serves every query in this class, both in Create and
        /// in the GetContactDetail overloads.
        /// </summary>
        ContentResolver contentResolver;
        public ContactsFactory_Droid(ContentResolver contentResolver)
        {
            this.contentResolver = contentResolver;
        }

        public override async Task<PersonContact[]> Create(DateTime time, double latitude, double longitude, CancellationToken ct)
        {
            List<PersonContact> contactsList = new List<PersonContact>();

            await Task.Run(() =>
            {
                Uri contactsUri = ContactsContract.Contacts.ContentUri;

                string[] projectionFields =
             {
                ContactsContract.Contacts.InterfaceConsts.Id,
                ContactsContract.Contacts.InterfaceConsts.DisplayName,
                ContactsContract.Contacts.InterfaceConsts.PhotoThumbnailUri,
                ContactsContract.Contacts.InterfaceConsts.PhotoUri,
                ContactsContract.Contacts.InterfaceConsts.Starred,
                };

                // No selection and no sort order, so every contact is returned in the provider's
                // default order.
                ICursor cursor = contentResolver.Query(contactsUri,
                                                       projectionFields,
                                                       null,
                                                       null, null);

                try
                {
                    // An empty contacts table makes MoveToFirst return false, so the result is an
                    // empty array.
                    if (cursor.MoveToFirst())
                    {
                        do
                        {
                            // Breaking here does not throw. The contacts completed so far are
                            // still returned, so a cancelled call yields a partial list.
                            if (ct.IsCancellationRequested) { break; }

                            // Get the contacts's Id 
                            PersonContact pc = new PersonContact();

                            string id = cursor.GetString(0);

                            // The numeric form goes on the contact, while the original string id
                            // is what the detail queries below bind to their ContactId
                            // placeholder.
                            pc.Id = Convert.ToInt64(id);

                            // Get Contacts Name 
                            pc.Name = cursor.GetString(1);

                            // Thumb photo file path
                            pc.ThumbnailUrl = cursor.GetString(2);
                            // Both photo fields may be null when the contact has no picture.
                            pc.PhotoUrl = cursor.GetString(3);
                            // Only the full-size photo URI decides HasPhoto; the thumbnail value
                            // is not considered.
                            pc.HasPhoto = !string.IsNullOrEmpty(pc.PhotoUrl);

                            // Only the exact string "1" marks a contact as starred; null or any
                            // other value gives false.
                            pc.Starred = cursor.GetString(4) == "1";

                            //ADRESSES
                            Uri detailAddressUri = ContactsContract.CommonDataKinds.StructuredPostal.ContentUri;
                            string[] projectionFieldsAddress = {
                        ContactsContract.CommonDataKinds.StructuredPostal.Street,
                        ContactsContract.CommonDataKinds.StructuredPostal.City,
                        ContactsContract.CommonDataKinds.StructuredPostal.Country,
                        ContactsContract.CommonDataKinds.StructuredPostal.Region,
                        ContactsContract.CommonDataKinds.StructuredPostal.Postcode,
                    };
                            // Item indices 0 to 4 follow the order of projectionFieldsAddress:
                            // street, city, country, region, postcode.
                            List<string[]> detailAddress = GetContactDetail(detailAddressUri, id, projectionFieldsAddress);
                            List<ContactAddress> addressList = new List<ContactAddress>();
                            foreach (var item in detailAddress)
                            {
                                ContactAddress ad = new ContactAddress();
                                ad.Street = item[0];
                                ad.City = item[1];
                                ad.Country = item[2];
                                ad.Region = item[3];
                                ad.ZipCode = item[4];
                                addressList.Add(ad);
                            }
                            // Always an array, empty when the contact has no postal address.
                            pc.Addresses = addressList.ToArray();

                            //EMAILS
                            Uri detailEmailsUri = ContactsContract.CommonDataKinds.Email.ContentUri;
                            string[] projectionFieldsEmails = { ContactsContract.CommonDataKinds.Email.InterfaceConsts.Address };
                            List<string[]> detailEmails = GetContactDetail(detailEmailsUri, id, projectionFieldsEmails);
                            List<string> emailsList = new List<string>();
                            foreach (var item in detailEmails)
                            {
                                emailsList.Add(item[0]);
                            }
                            pc.Emails = emailsList.ToArray();


                            //PHONES
                            Uri detailPhonesUri = ContactsContract.CommonDataKinds.Phone.ContentUri;
                            // The normalized number can differ from the number as typed. Rows
                            // without one yield a null entry.
                            string[] projectionFieldsPhones = { ContactsContract.CommonDataKinds.Phone.NormalizedNumber };
                            List<string[]> detailPhones = GetContactDetail(detailPhonesUri, id, projectionFieldsPhones);
                            List<string> phonesList = new List<string>();
                            foreach (var item in detailPhones)
                            {
                                // Drops repeats. For example, two phone rows that normalize to the
                                // same number are stored once. A null number can also be added,
                                // but only once.
                                if (!phonesList.Contains(item[0]))
                                {
                                    phonesList.Add(item[0]);
                                }
                            }
                            pc.PhoneNumbers = phonesList.ToArray();


                            //NICKNAME
                            string nicknameType = ContactsContract.CommonDataKinds.Nickname.ContentItemType;
                            string[] projectionFieldsNickname = { ContactsContract.CommonDataKinds.Nickname.Name };
                            // Uses the overload that queries the Data table by MIME type. Only the
                            // first nickname row is kept, and NickName is left unset when there is
                            // none.
                            List<string[]> detailNickname = GetContactDetail(nicknameType, id, projectionFieldsNickname);
                            if (detailNickname.Count > 0 && detailNickname[0].Length > 0)
                            {
                                pc.NickName = detailNickname[0][0];
                            }

                            //EVENTS
                            string eventType = ContactsContract.CommonDataKinds.Event.ContentItemType;
                            string[] projectionFieldsEvent = { ContactsContract.CommonDataKinds.Event.StartDate, ContactsContract.CommonDataKinds.Event.InterfaceConsts.Type, ContactsContract.CommonDataKinds.Event.InterfaceConsts.Label };
                            List<string[]> detailEvent = GetContactDetail(eventType, id, projectionFieldsEvent);
                            List<ContactEvent> eventsList = new List<ContactEvent>();
                            foreach (var item in detailEvent)
                            {
                                // An event saved without a start date has no date to read, so it is skipped.
                                if (string.IsNullOrEmpty(item[0]))
                                {
                                    continue;
                                }
                                ContactEvent eventData = new ContactEvent();
                                // Expects a date starting "yyyy-MM-dd", e.g. "1990-04-17" gives year
                                // 1990, month 4, day 17, or "--MM-dd" without a year, which gives year 1.
                                // Other formats make Substring or Parse throw.
                                eventData.EventDate = item[0].StartsWith("--") ? new DateTime(1, int.Parse(item[0].Substring(2, 2)), int.Parse(item[0].Substring(5, 2))) : new DateTime(int.Parse(item[0].Substring(0, 4)), int.Parse(item[0].Substring(5, 2)), int.Parse(item[0].Substring(8, 2)));
                                // Item indices follow projectionFieldsEvent: 0 start date, 1 type,
                                // 2 label.
                                eventData.Label = item[2];
                                int type = 0;
                                // A null or non-numeric type fails TryParse and leaves 0, which is
                                // then matched like any other number. Values that match neither
                                // Birthday nor Anniversary become other.
                                int.TryParse(item[1], out type);

                                switch (type)
                                {
                                    case (int)EventDataKind.Birthday:
                                        eventData.Type = ContactEventType.birthday;
                                        break;
                                    case (int)EventDataKind.Anniversary:
                                        eventData.Type = ContactEventType.anniversary;
                                        break;

                                    default:
                                        eventData.Type = ContactEventType.other;
                                        break;
                                }
                                eventsList.Add(eventData);
                            }
                            pc.Events = eventsList.ToArray();

                            //RELATIONS
                            string relationType = ContactsContract.CommonDataKinds.Relation.ContentItemType;
                            string[] projectionFieldsRelation = { ContactsContract.CommonDataKinds.Relation.Name, ContactsContract.CommonDataKinds.Relation.InterfaceConsts.Type };
                            List<string[]> detailRelation = GetContactDetail(relationType, id, projectionFieldsRelation);
                            // Relations is assigned only when at least one row exists; otherwise
                            // it keeps whatever PersonContact gives it by default. Addresses,
                            // emails and phones differ: they are always set, even when empty.
                            if (detailRelation.Count > 0)
                            {
                                List<ContactRelation> relationList = new List<ContactRelation>();
                                foreach (var item in detailRelation)
                                {
                                    ContactRelation relationData = new ContactRelation();
                                    relationData.Description = item[0];
                                    // Convert.ToInt32 returns 0 for a null type, and a non-numeric
                                    // type throws. A code matching none of the cases leaves
                                    // relationData.Type at its default.
                                    switch (Convert.ToInt32(item[1]))
                                    {
                                        case (int)RelationDataKind.Assistant:
                                            relationData.Type = ContactRelationType.assistant;
                                            break;
                                        case (int)RelationDataKind.Brother:
                                            relationData.Type = ContactRelationType.brother;
                                            break;
                                        case (int)RelationDataKind.Child:
                                            relationData.Type = ContactRelationType.child;
                                            break;
                                        case (int)RelationDataKind.DomesticPartner:
                                            relationData.Type = ContactRelationType.domesticPartner;
                                            break;
                                        case (int)RelationDataKind.Father:
                                            relationData.Type = ContactRelationType.father;
                                            break;
                                        case (int)RelationDataKind.Friend:
                                            relationData.Type = ContactRelationType.friend;
                                            break;
                                        case (int)RelationDataKind.Manager:
                                            relationData.Type = ContactRelationType.manager;
                                            break;
                                        case (int)RelationDataKind.Mother:
                                            relationData.Type = ContactRelationType.mother;
                                            break;
                                        case (int)RelationDataKind.Parent:
                                            relationData.Type = ContactRelationType.parent;
                                            break;
                                        case (int)RelationDataKind.Partner:
                                            relationData.Type = ContactRelationType.partner;
                                            break;
                                        case (int)RelationDataKind.ReferredBy:
                                            relationData.Type = ContactRelationType.referredBy;
                                            break;
                                        case (int)RelationDataKind.Relative:
                                            relationData.Type = ContactRelationType.relative;
                                            break;
                                        case (int)RelationDataKind.Sister:
                                            relationData.Type = ContactRelationType.sister;
                                            break;
                                        case (int)RelationDataKind.Spouse:
                                            relationData.Type = ContactRelationType.spouse;
                                            break;

                                    }
                                    relationList.Add(relationData);
                                }

                                pc.Relations = relationList.ToArray();
                            }
                            //ORGANIZATION
                            string organizationType = ContactsContract.CommonDataKinds.Organization.ContentItemType;
                            string[] projectionFieldsOrganization = { ContactsContract.CommonDataKinds.Organization.Company, ContactsContract.CommonDataKinds.Organization.Department, ContactsContract.CommonDataKinds.Organization.OfficeLocation, ContactsContract.CommonDataKinds.Organization.Title };
                            List<string[]> detailOrganization = GetContactDetail(organizationType, id, projectionFieldsOrganization);

                            // A contact may have several organization rows; only the first is
                            // used, with indices following projectionFieldsOrganization.
                            if (detailOrganization.Count > 0)
                            {
                                ContactOrganization organization = new ContactOrganization();


                                organization.Company = detailOrganization[0][0];
                                organization.Department = detailOrganization[0][1];
                                organization.Location = detailOrganization[0][2];
                                organization.Title = detailOrganization[0][3];

                                pc.Organization = organization;
                            }




                            // A contact is added only after all of its detail queries and parses
                            // succeed. An exception in any of them aborts the whole call, and the
                            // finally block still closes the main cursor.
                            contactsList.Add(pc);



                        } while (cursor.MoveToNext());
                    }
                }
                finally
                {
                    cursor.Close();
                }
            });
            return contactsList.ToArray();
        }




        /// <summary>
        /// Queries the given detail table for rows whose ContactId equals contactId, and returns
        /// one string array per row. Values are placed in the same order as fields. Each column is
        /// located by name with GetColumnIndex, so the array order is set by fields and not by the
        /// cursor's column order. The loop starts with MoveToNext from the before-first position,
        /// so no row is skipped, and no rows gives an empty list.
        /// </summary>
        List<string[]> GetContactDetail(Uri uri, string contactId, string[] fields)
        {
            List<string[]> lista = new List<string[]>();

            ICursor cursor = contentResolver.Query(uri,
                                                   fields,
                                                   ContactsContract.CommonDataKinds.Phone.InterfaceConsts.ContactId + "=?",
                                                   new string[] { contactId }, null);
            while (cursor.MoveToNext())
            {
                string[] detalle = new string[fields.Length];
                for (int i = 0; i < fields.Length; i++)
                {
                    detalle[i] = cursor.GetString(cursor.GetColumnIndex(fields[i]));
                }

                lista.Add(detalle);
            }
            cursor.Close();

            return lista;
        }
        /// <summary>
        /// Same row-to-array shape as the Uri overload, but it queries the generic Data table
        /// filtered by contact id and MIME type. This lets one table serve the nickname, event,
        /// relation and organization kinds.
        /// </summary>
        List<string[]> GetContactDetail(string contentItemType, string contactId, string[] fields)
        {
            List<string[]> lista = new List<string[]>();

            ICursor cursor = contentResolver.Query(ContactsContract.Data.ContentUri,
                                                   fields,
                                                   ContactsContract.Data.InterfaceConsts.ContactId + "=? AND " + ContactsContract.Data.InterfaceConsts.Mimetype + "=?",
                                                   new string[] { contactId, contentItemType }, null);
            while (cursor.MoveToNext())
            {
                string[] detalle = new string[fields.Length];
                for (int i = 0; i < fields.Length; i++)
                {
                    detalle[i] = cursor.GetString(cursor.GetColumnIndex(fields[i]));
                }

                lista.Add(detalle);
            }
            cursor.Close();

            return lista;
        }


    }
}
