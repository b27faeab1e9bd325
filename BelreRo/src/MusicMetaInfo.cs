/*
 * Holds the music catalogue that BelreRo.OnCreate hands to Quavorix.Init. It has two jagged URL
 * tables, mandatory and optional, each with a test and a production copy, plus one display-name
 * array for each. The URL properties choose the test or production copy from
 * AppConfig.AppInTestMode on every read, while the names have no test variant. Row i of a URL
 * table and entry i of its name array describe the same track. Rows and names must therefore be
 * added, removed or reordered together in every copy.
 */
using Zaltenex.Data;

namespace BelreRo
{
    /// <summary>
    /// All tables are static field initializers, so they are built no later than the first access
    /// to a static member of this class, which in the shown code is OnCreate reading MandatoryURLs.
    /// </summary>
    public static class MusicMetaInfo
    {
        /// <summary>
        /// Reads AppInTestMode on every get, so the table returned follows the mode at the time of
        /// the call. BelreRo.OnCreate reads it once, at start-up.
        /// </summary>
        public static string[][] MandatoryURLs
        {
            get
            {
                // OnCreate reads MandatoryURLs and OptionalURLs on two separate lines. If
                // AppInTestMode changed between those reads, the mandatory and optional tables
                // would come from different modes.
                if (AppConfig.AppInTestMode)
                {
                    // The test table has the same six rows in the same order as the production
                    // one. MandatoryNames, with six entries, therefore lines up in either mode.
                    return mandatoryMusicsURLsTest;
                }
                else
                {
                    // This returns the field's array itself, not a copy. A caller that writes into
                    // a row or replaces a row element changes the table for every later read of
                    // this property.
                    return mandatoryMusicsURLs;
                }
            }
        }
        /// <summary>
        /// Same selection as MandatoryURLs, for the optional tracks. The result pairs by index with
        /// OptionalNames, which is why OnCreate puts the two together in one Tuple.
        /// </summary>
        public static string[][] OptionalURLs
        {
            get
            {
                // The mode is read again on each get, independently of the read made in
                // MandatoryURLs.
                if (AppConfig.AppInTestMode)
                {
                    // Like the mandatory test table, this one holds the same eight rows in the
                    // same order as the production optional table.
                    return optionalMusicsURLsTest;
                }
                else
                {
                    // As with the mandatory table, the stored array is returned directly, with no
                    // copy.
                    return optionalMusicsURLs;
                }
            }
        }
        /// <summary>
        /// Remmeber that the order of the mandatory archive MUST match the order of the mandatory names
        /// </summary>
        static string[][] mandatoryMusicsURLs = new string[][] {
            new string[]{
                "https://media.example/musics/tfss-ee8de579-1ccc-44cd-b808-79ab7e6b8e9b-04Roadtrip_15.mp3",
                "https://media.example/musics/tfss-daa32fda-9083-440e-88f4-382bb247f150-04Roadtrip_30.mp3",
                "https://media.example/musics/tfss-26590b28-9389-4154-a339-f14e32080639-04Roadtrip_60.mp3",
                "https://media.example/musics/tfss-83e5c870-d9e8-4d19-9bcb-7469fab63921-04_Roadtrip_120.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-70f1e924-1656-405d-806a-d9fb285cc421-02_Magic%20Love_15.mp3",
                "https://media.example/musics/tfss-c89b24b0-2c7b-4bb3-a40b-d0b692c7b096-02_Magic%20Love_30.mp3",
                "https://media.example/musics/tfss-df74bc6a-79a6-47cc-86bf-c172177b4ba6-02_Magic%20Love_60.mp3",
                "https://media.example/musics/tfss-9e958e56-b242-430e-a03e-1e466d0c5064-02_Magic%20Love_120.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-5015d7f8-3437-4695-b4b3-dc502ad47169-01_Sweet%20Life_15.mp3",
                "https://media.example/musics/tfss-e7739074-a2d9-4e6e-8d6e-2ed883da33a9-01_Sweet%20Life_30.mp3",
                "https://media.example/musics/tfss-a6894e5d-d79a-4c02-93fd-7038b2bdb22f-01_Sweet%20Life_60.mp3",
                "https://media.example/musics/tfss-24510173-0ed2-4ead-9b86-00ce1032284c-01_Sweet%20Life_120.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-59689ce8-57ff-4e8d-9ca9-5ca069b0702d-11_Neutral%20Ambient_15s.mp3",
                "https://media.example/musics/tfss-77bab668-f7b7-4129-884b-108200922329-11_Neutral%20Ambient_30s.mp3",
                "https://media.example/musics/tfss-7a88a317-77d5-4ccf-b606-1a7d960d2506-11_Neutral%20Ambient_60s.mp3",
                "https://media.example/musics/tfss-755df5e6-a09f-4240-9a8b-3207da781592-03_Neutral%20ambient_120.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-24067267-06d7-466b-9c26-661b2531b5e0-06Sun%20in%20the%20Park_15.mp3",
                "https://media.example/musics/tfss-c22c4e9b-b7fd-4fa2-8f78-52dee2c5df28-06Sun%20in%20the%20Park_30.mp3",
                "https://media.example/musics/tfss-38b2fa81-983d-45d5-a803-e7e2055df518-06Sun%20in%20the%20Park_60.mp3",
                "https://media.example/musics/tfss-d0bd885a-2c42-4320-891f-e15c8767dec8-06_Sun%20in%20the%20Park_120.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-32f7c49e-08d1-4c69-9e5f-829784dc9249-09Family_Time_15.mp3",
                "https://media.example/musics/tfss-c12ef12c-0eea-4291-9192-71cb9a8c16cb-09Family_Time_30.mp3",
                "https://media.example/musics/tfss-570ba26e-0eaf-4c00-a440-eca73428bc42-09Family_Time_60.mp3",
                "https://media.example/musics/tfss-e5c3422c-02f3-48d0-a5d0-32a6dba494d3-09_Family%20time_120.mp3"
            }
        };
        /// <summary>
        /// Eight rows, matched by position to the eight entries of OptionalNames. Several file
        /// names do not repeat their display name: row 1 holds the track_3_house files, yet
        /// OptionalNames[1] is "City lights". Row 3 holds track_4_ukelele and is shown as "Fun in
        /// the park". So the only link between a row and its name is the index, and inserting a row
        /// here without inserting a name at the same index shifts every later pairing by one. Every
        /// row lists four files whose names end in 15, 30, 60 and then 120 or 2m, in that order. A
        /// new row should follow the same four-entry shape.
        /// </summary>
        static string[][] optionalMusicsURLs = new string[][] {
            new string[]{
                "https://media.example/musics/tfss-d91b70f1-a588-4ec9-8e59-d46b8ab0447d-03_Big%20Sunset_15.mp3",
                "https://media.example/musics/tfss-1153a46a-8460-4f08-9d5f-8a7e6ec3cb34-03_Big%20Sunset_30.mp3",
                "https://media.example/musics/tfss-5aed528c-29e7-4b5d-87f9-8e200a3349f2-03_Big%20Sunset_60.mp3",
                "https://media.example/musics/tfss-6bbd3911-4fdf-4a3a-bfd9-ff4a3af0cd3f-03_Big%20Sunset_120.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-c075ac0e-a7e3-4958-a331-bd83491164ae-track_3_house_15s_128k.mp3",
                "https://media.example/musics/tfss-272ee412-6049-4692-90e5-34269df4690a-track_3_house_30s_128k.mp3",
                "https://media.example/musics/tfss-784aa3f4-8559-4f5a-905f-fa2ebe3ca8e1-track_3_house_60s_128k.mp3",
                "https://media.example/musics/tfss-984bcd9f-e956-40ca-adc7-d42b74106709-track_3_house_2m_128k.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-e9a4445a-c206-4ea0-a009-5cc02c2c5964-05_Epic%20Landscapes_15.mp3",
                "https://media.example/musics/tfss-1026f7c8-6f32-473d-942c-6c2c59cfa120-05_Epic%20Landscapes_30.mp3",
                "https://media.example/musics/tfss-3921fd76-2a24-4a2d-a9ca-8022e6052fd6-05_Epic%20Landscapes_60.mp3",
                "https://media.example/musics/tfss-48c95a3a-3f4c-42c5-ab36-c31fab2cd4bc-05_Epic%20Landscapes_120.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-baed7b66-949b-45fd-a08a-3685ffdd2e87-track_4_ukelele_15s_128k.mp3",
                "https://media.example/musics/tfss-67e12962-f175-4bfa-bb17-fb9a099ba28f-track_4_ukelele_30s_128k.mp3",
                "https://media.example/musics/tfss-4c1555e4-8cff-4474-a78d-c1b3a250d2d3-track_4_ukelele_60s_128k.mp3",
                "https://media.example/musics/tfss-b2a3c16a-99de-4e4d-9dcd-aa1b61dfeb3c-track_4_ukelele_2m_128k.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-bd3848c7-97e5-4819-89ec-6e16c6473824-10_Life%20Rocks_15s.mp3",
                "https://media.example/musics/tfss-82ac258b-fee2-48b7-b0a4-93091a3bcdd6-10_Life%20Rocks_30s.mp3",
                "https://media.example/musics/tfss-5acaeba4-1521-4bc8-bcd6-66166c4874fe-10_Life%20Rocks_60s.mp3",
                "https://media.example/musics/tfss-7420cf78-b627-486b-8b3e-c3ddf900e920-10_Life%20Rocks_120.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-277753b6-c49e-4142-93e4-629fbe076010-track_4_15s_128k.mp3",
                "https://media.example/musics/tfss-64e1a0fa-e28a-4560-93ad-697fa1b053ad-track_4_30s_128k.mp3",
                "https://media.example/musics/tfss-9349a645-b3e3-490f-adc1-1b32249b6b18-track_4_60s_128k.mp3",
                "https://media.example/musics/tfss-161c6d5d-8bbc-4a84-b861-b9105ac1e99e-track_4_2m_128k.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-c5921fed-32bb-427b-b0e2-b932e47cabd7-track_1_15s_128k.mp3",
                "https://media.example/musics/tfss-672f4217-4964-41b7-998b-f7f3ce76b916-track_1_30s_128k.mp3",
                "https://media.example/musics/tfss-564556e9-33d1-4873-ba3f-62b0c0b35aa2-track_1_60s_128k.mp3",
                "https://media.example/musics/tfss-cb81f234-c787-48e0-9e65-fe72105ecd7e-track_1_2m_128k.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-5dfa552f-4c9f-4732-8ff4-5146886c654d-12_Teen%20Pop%20Up_15s.mp3",
                "https://media.example/musics/tfss-ecbaef76-e2e2-45c8-8808-30c2e3d042d3-12_Teen%20Pop%20Up_30s.mp3",
                "https://media.example/musics/tfss-b75a6e27-7797-4536-88ae-1d1d89e39380-12_Teen%20Pop%20Up_60s.mp3",
                "https://media.example/musics/tfss-608c6756-2af0-46a5-acce-ec5154a41874-12_Teen%20Pop%20Up_120.mp3"
            }
        };


        /// <summary>
        /// Row for row, these are the same entries as mandoryMusicsURLs, so turning test mode on
        /// selects identical files. Editing only one of the two tables makes the modes diverge.
        /// Because MandatoryNames has no test copy, both tables must keep six rows in the same
        /// order, or the names will label the wrong track in one mode. The first row here, for
        /// example, must stay the Roadtrip files to match MandatoryNames[0].
        /// </summary>
        static string[][] mandatoryMusicsURLsTest = new string[][] {
            new string[]{
                "https://media.example/musics/tfss-ee8de579-1ccc-44cd-b808-79ab7e6b8e9b-04Roadtrip_15.mp3",
                "https://media.example/musics/tfss-daa32fda-9083-440e-88f4-382bb247f150-04Roadtrip_30.mp3",
                "https://media.example/musics/tfss-26590b28-9389-4154-a339-f14e32080639-04Roadtrip_60.mp3",
                "https://media.example/musics/tfss-83e5c870-d9e8-4d19-9bcb-7469fab63921-04_Roadtrip_120.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-70f1e924-1656-405d-806a-d9fb285cc421-02_Magic%20Love_15.mp3",
                "https://media.example/musics/tfss-c89b24b0-2c7b-4bb3-a40b-d0b692c7b096-02_Magic%20Love_30.mp3",
                "https://media.example/musics/tfss-df74bc6a-79a6-47cc-86bf-c172177b4ba6-02_Magic%20Love_60.mp3",
                "https://media.example/musics/tfss-9e958e56-b242-430e-a03e-1e466d0c5064-02_Magic%20Love_120.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-5015d7f8-3437-4695-b4b3-dc502ad47169-01_Sweet%20Life_15.mp3",
                "https://media.example/musics/tfss-e7739074-a2d9-4e6e-8d6e-2ed883da33a9-01_Sweet%20Life_30.mp3",
                "https://media.example/musics/tfss-a6894e5d-d79a-4c02-93fd-7038b2bdb22f-01_Sweet%20Life_60.mp3",
                "https://media.example/musics/tfss-24510173-0ed2-4ead-9b86-00ce1032284c-01_Sweet%20Life_120.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-59689ce8-57ff-4e8d-9ca9-5ca069b0702d-11_Neutral%20Ambient_15s.mp3",
                "https://media.example/musics/tfss-77bab668-f7b7-4129-884b-108200922329-11_Neutral%20Ambient_30s.mp3",
                "https://media.example/musics/tfss-7a88a317-77d5-4ccf-b606-1a7d960d2506-11_Neutral%20Ambient_60s.mp3",
                "https://media.example/musics/tfss-755df5e6-a09f-4240-9a8b-3207da781592-03_Neutral%20ambient_120.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-24067267-06d7-466b-9c26-661b2531b5e0-06Sun%20in%20the%20Park_15.mp3",
                "https://media.example/musics/tfss-c22c4e9b-b7fd-4fa2-8f78-52dee2c5df28-06Sun%20in%20the%20Park_30.mp3",
                "https://media.example/musics/tfss-38b2fa81-983d-45d5-a803-e7e2055df518-06Sun%20in%20the%20Park_60.mp3",
                "https://media.example/musics/tfss-d0bd885a-2c42-4320-891f-e15c8767dec8-06_Sun%20in%20the%20Park_120.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-32f7c49e-08d1-4c69-9e5f-829784dc9249-09Family_Time_15.mp3",
                "https://media.example/musics/tfss-c12ef12c-0eea-4291-9192-71cb9a8c16cb-09Family_Time_30.mp3",
                "https://media.example/musics/tfss-570ba26e-0eaf-4c00-a440-eca73428bc42-09Family_Time_60.mp3",
                "https://media.example/musics/tfss-e5c3422c-02f3-48d0-a5d0-32a6dba494d3-09_Family%20time_120.mp3"
            }
        };
        /// <summary>
        /// This copy of the optional production table holds the same eight rows in the same order.
        /// It is returned only when AppInTestMode is true, and it shares OptionalNames with the
        /// production table. Adding, dropping or reordering a row here, but not there, breaks the
        /// index pairing in test mode only. For example, removing row 1 would leave "City lights"
        /// labelling the Epic Landscapes files, and every later name would move one row up as well.
        /// </summary>
        static string[][] optionalMusicsURLsTest = new string[][] {
            new string[]{
                "https://media.example/musics/tfss-d91b70f1-a588-4ec9-8e59-d46b8ab0447d-03_Big%20Sunset_15.mp3",
                "https://media.example/musics/tfss-1153a46a-8460-4f08-9d5f-8a7e6ec3cb34-03_Big%20Sunset_30.mp3",
                "https://media.example/musics/tfss-5aed528c-29e7-4b5d-87f9-8e200a3349f2-03_Big%20Sunset_60.mp3",
                "https://media.example/musics/tfss-6bbd3911-4fdf-4a3a-bfd9-ff4a3af0cd3f-03_Big%20Sunset_120.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-c075ac0e-a7e3-4958-a331-bd83491164ae-track_3_house_15s_128k.mp3",
                "https://media.example/musics/tfss-272ee412-6049-4692-90e5-34269df4690a-track_3_house_30s_128k.mp3",
                "https://media.example/musics/tfss-784aa3f4-8559-4f5a-905f-fa2ebe3ca8e1-track_3_house_60s_128k.mp3",
                "https://media.example/musics/tfss-984bcd9f-e956-40ca-adc7-d42b74106709-track_3_house_2m_128k.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-e9a4445a-c206-4ea0-a009-5cc02c2c5964-05_Epic%20Landscapes_15.mp3",
                "https://media.example/musics/tfss-1026f7c8-6f32-473d-942c-6c2c59cfa120-05_Epic%20Landscapes_30.mp3",
                "https://media.example/musics/tfss-3921fd76-2a24-4a2d-a9ca-8022e6052fd6-05_Epic%20Landscapes_60.mp3",
                "https://media.example/musics/tfss-48c95a3a-3f4c-42c5-ab36-c31fab2cd4bc-05_Epic%20Landscapes_120.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-baed7b66-949b-45fd-a08a-3685ffdd2e87-track_4_ukelele_15s_128k.mp3",
                "https://media.example/musics/tfss-67e12962-f175-4bfa-bb17-fb9a099ba28f-track_4_ukelele_30s_128k.mp3",
                "https://media.example/musics/tfss-4c1555e4-8cff-4474-a78d-c1b3a250d2d3-track_4_ukelele_60s_128k.mp3",
                "https://media.example/musics/tfss-b2a3c16a-99de-4e4d-9dcd-aa1b61dfeb3c-track_4_ukelele_2m_128k.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-bd3848c7-97e5-4819-89ec-6e16c6473824-10_Life%20Rocks_15s.mp3",
                "https://media.example/musics/tfss-82ac258b-fee2-48b7-b0a4-93091a3bcdd6-10_Life%20Rocks_30s.mp3",
                "https://media.example/musics/tfss-5acaeba4-1521-4bc8-bcd6-66166c4874fe-10_Life%20Rocks_60s.mp3",
                "https://media.example/musics/tfss-7420cf78-b627-486b-8b3e-c3ddf900e920-10_Life%20Rocks_120.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-277753b6-c49e-4142-93e4-629fbe076010-track_4_15s_128k.mp3",
                "https://media.example/musics/tfss-64e1a0fa-e28a-4560-93ad-697fa1b053ad-track_4_30s_128k.mp3",
                "https://media.example/musics/tfss-9349a645-b3e3-490f-adc1-1b32249b6b18-track_4_60s_128k.mp3",
                "https://media.example/musics/tfss-161c6d5d-8bbc-4a84-b861-b9105ac1e99e-track_4_2m_128k.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-c5921fed-32bb-427b-b0e2-b932e47cabd7-track_1_15s_128k.mp3",
                "https://media.example/musics/tfss-672f4217-4964-41b7-998b-f7f3ce76b916-track_1_30s_128k.mp3",
                "https://media.example/musics/tfss-564556e9-33d1-4873-ba3f-62b0c0b35aa2-track_1_60s_128k.mp3",
                "https://media.example/musics/tfss-cb81f234-c787-48e0-9e65-fe72105ecd7e-track_1_2m_128k.mp3"
            },
            new string[]{
                "https://media.example/musics/tfss-5dfa552f-4c9f-4732-8ff4-5146886c654d-12_Teen%20Pop%20Up_15s.mp3",
                "https://media.example/musics/tfss-ecbaef76-e2e2-45c8-8808-30c2e3d042d3-12_Teen%20Pop%20Up_30s.mp3",
                "https://media.example/musics/tfss-b75a6e27-7797-4536-88ae-1d1d89e39380-12_Teen%20Pop%20Up_60s.mp3",
                "https://media.example/musics/tfss-608c6756-2af0-46a5-acce-ec5154a41874-12_Teen%20Pop%20Up_120.mp3"
            }
        };

        /// <summary>
        /// Display names for the mandatory tracks, indexed in step with the mandatory URL rows (6
        /// entries). This is a public mutable field, so any code can replace or edit it before
        /// Quavorix.Init reads it. Later changes are not seen by anything that has already taken
        /// the array.
        /// </summary>
        public static string[] MandatoryNames = new string[]{
            "Roadtrip",
            "Magic love",
            "Sweet life",
            "Neutral ambient",
            "Sun in the park",
            "Family time"
        };
        /// <summary>
        /// Display names for the optional tracks, eight entries to match the eight rows of both
        /// optional URL tables. Like MandatoryNames, this is a public mutable array with no test
        /// copy. Any change in length or order must be repeated in optionalMusicsURLs and
        /// optionalMusicsURLsTest. For example, OptionalNames[5] "Make it happen" labels row 5,
        /// whose files are the track_4 ones without a ukelele suffix. OptionalNames[6] "Strolling
        /// around" labels the track_1 row.
        /// </summary>
        public static string[] OptionalNames = new string[]{
        "Big sunset",
        "City lights",
        "Epic landscapes",
        "Fun in the park",
        "Life rocks",
        "Make it happen",
        "Strolling around",
        "Teen pop up"
        };

    }
}
