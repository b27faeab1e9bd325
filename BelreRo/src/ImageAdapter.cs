/*
 * Turns an album's per-section photo lists into rows of four photos for a list and binds each row
 * to a PhotoLineView. The constructor flattens both the geotagged sections and the all-photos
 * sections up front into parallel row lists. On every call, the static
 * PickerActivity.geoTaggedOnly flag picks which set Count, GetView and the selection code read. A
 * tap on a cell goes through PickerSelection.ItemClicked, raises ItemWasSelected, and then
 * reapplies the cell layouts of every visible row.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Media;
using System.Collections.Concurrent;
using Android.Runtime;
using Android.Provider;
using Java.IO;
using Zaltenex.QuavorixSDK;
using Zaltenex.QuavorixSDK_UI;
using Zaltenex.Storytelling.SpaceTime;
using Zaltenex.Geographic;

namespace BelreRo
{
    public class ImageAdapter : BaseAdapter
    {
        Context context;
        AlbumData albumData;
        /// <summary>
        /// Side of each square cell in pixels: the screen width divided evenly by photosPerLine
        /// using integer division, so 1080 / 4 gives 270.
        /// </summary>
        int tileSize;
        /// <summary>
        /// Passed to a PhotoLineView only when it is created, so a change affects only rows built
        /// afterwards; recycled rows keep the layout they were made with.
        /// </summary>
        bool isLargeLayout;
        int photosPerLine;
        int lastPositionIndex = -1;

        #region FlattenedTimeframe

        /// <summary>
        /// Each Geo or Time triple of lists is parallel: entry n holds flattened row n's photos,
        /// the index of the section it came from, and whether it is that section's first row.
        /// </summary>
        List<GeoTimeRecord[]> imgsPerSectionGeo = new List<GeoTimeRecord[]>();
        List<GeoTimeRecord[]> imgsPerSectionTime = new List<GeoTimeRecord[]>();

        List<int> sectionIndexGeo = new List<int>();
        List<int> sectionIndexTime = new List<int>();

        List<bool> firstLineGeo = new List<bool>();
        List<bool> firstLineTime = new List<bool>();

        /// <summary>
        /// Starts a new row of photosPerLine slots whenever i is a multiple of photosPerLine, and
        /// records the source section and a first-row flag beside it. The last row of a section is
        /// padded with nulls, so 10 photos give rows of 4, 4 and 2, with the last two slots of the
        /// third row null. An empty section adds no row. photosPerLine must be set before this
        /// runs, since it is the divisor.
        /// </summary>
        void FillSections(List<List<GeoTimeRecord>> imgsPerSectionIn, List<GeoTimeRecord[]> imgsPerSectionOut, List<int> sectionIndex, List<bool> firstLine)
        {
            for (int sectionColIdx = 0; sectionColIdx < imgsPerSectionIn.Count; sectionColIdx++)
            {
                var idx = 0;
                GeoTimeRecord[] dataRow = null;

                List<GeoTimeRecord> imgsInCol = imgsPerSectionIn[sectionColIdx];

                for (int i = 0; i < imgsInCol.Count; i++)
                {
                    if (i % photosPerLine == 0)
                    {
                        dataRow = new GeoTimeRecord[photosPerLine];
                        imgsPerSectionOut.Add(dataRow);
                        sectionIndex.Add(sectionColIdx);
                        firstLine.Add(i == 0);
                        idx = 0;
                    }

                    // dataRow is not null here, because i == 0 always opens a row first.
                    dataRow[idx] = imgsInCol[i];
                    idx++;
                }
            }
        }

        #endregion

        public event EventHandler ItemWasSelected;

        public ImageAdapter(Context c, int screenWidth, AlbumData albumData)
        {
            context = c;
            this.albumData = albumData;
            photosPerLine = 4;
            tileSize = screenWidth / photosPerLine;

            FillSections(albumData.AlbumImgsPerSectionGeo, imgsPerSectionGeo, sectionIndexGeo, firstLineGeo);
            FillSections(albumData.AlbumImgsPerSectionAll, imgsPerSectionTime, sectionIndexTime, firstLineTime);
        }

        public bool IsLargeLayout
        {
            get { return isLargeLayout; }

            internal set { isLargeLayout = value; }
        }

        #region Count and GetView

        /// <summary>
        /// Counts rows straight from the album lists, using ceiling division per section, which
        /// matches what FillSections builds: 10 photos give 10 / 4 = 2 full rows, plus 1 for the
        /// remaining 2, for a total of 3.
        /// </summary>
        public override int Count
        {
            get
            {
                var rowCount = 0;

                List<List<GeoTimeRecord>> imagesPerSection;

                if (PickerActivity.geoTaggedOnly)
                {
                    imagesPerSection = albumData.AlbumImgsPerSectionGeo;
                }
                else
                {
                    imagesPerSection = albumData.AlbumImgsPerSectionAll;
                }


                foreach (var group in imagesPerSection)
                {
                    rowCount += group.Count / photosPerLine;

                    var remaining = group.Count % photosPerLine;
                    if (remaining > 0)
                    {
                        rowCount++;
                    }
                }

                return rowCount;
            }

        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        /// <summary>
        /// Reuses convertView when given. Otherwise it creates a line and subscribes to its
        /// ItemSelected, so a recycled line never gets a second handler. Each call rebinds the line
        /// to the row at position, passes the whole source section along with the row, and applies
        /// the current selection layout. Taps are ignored while PickerActivity.AlbumsVisible is
        /// true.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            PhotoLineView line = null;
            // if it's not recycled, initialize some attributes
            if (convertView != null)
            {
                line = (PhotoLineView)convertView;
            }
            else
            {
                if (PickerActivity.geoTaggedOnly)
                {
                    line = new PhotoLineView(context, tileSize, photosPerLine, isLargeLayout);
                }
                else
                {
                    line = new PhotoLineView(context, tileSize, photosPerLine, isLargeLayout);
                }

                line.ItemSelected += (object sender, ItemSelectedEventArgs e) =>
                {
                    if (!PickerActivity.AlbumsVisible)
                    {
                        ItemSelected((PhotoLineView)sender, e.CellIndex, (ListView)e.Parent);
                    }
                };
            }

            if (PickerActivity.geoTaggedOnly)
            {
                line.SetSectionLine(imgsPerSectionGeo[position], position, parent, firstLineGeo[position], albumData.AlbumImgsPerSectionGeo[sectionIndexGeo[position]]);
            }
            else
            {
                line.SetSectionLine(imgsPerSectionTime[position], position, parent, firstLineTime[position], albumData.AlbumImgsPerSectionAll[sectionIndexTime[position]]);
            }

            // Must follow SetSectionLine, because SetLineLayout skips cells whose Record is not
            // set.
            SetLineLayout(line);

            lastPositionIndex = position;

            return line;
        }

        /// <summary>
        /// Joins the distinct, non-empty Locality names with ", ". It stops at the first null
        /// record, which is how padding ends a row. A fourth distinct name appends ETC right after
        /// the third name and ends the loop: A, B, C, D gives "A, B, C" followed by ETC.
        /// </summary>
        private string GetSpaceDefinitionForSection(List<GeoTimeRecord> lstRecords)
        {
            var geographics = new List<string>();
            var geoString = string.Empty;
            foreach (var record in lstRecords)
            {
                if (record == null)
                {
                    return geoString;
                }

                var placeName = string.Empty;

                if (record.PlaceInfo != null && record.PlaceInfo.Locality != null)
                {
                    placeName = record.PlaceInfo.Locality;
                }

                if (!string.IsNullOrEmpty(placeName) && !geographics.Contains(placeName))
                {
                    if (geographics.Count > 2)
                    {
                        geoString += CommonResources.QuavorixStrings.ETC;
                        break;
                    }
                    else if (geographics.Count == 1 || geographics.Count == 2)
                    {
                        geoString += ", ";
                    }

                    geoString += placeName;
                    geographics.Add(placeName);
                }
            }
            return geoString;
        }

        #endregion

        public void End()
        {

        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Loads the MediaStore mini-kind thumbnail for the image id; InSampleSize 2 decodes it at
        /// half width and half height.
        /// </summary>
        public Bitmap GetThumbnail(long id)
        {
            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InSampleSize = 2;
            return MediaStore.Images.Thumbnails.GetThumbnail(Zaltenex.QuavorixSDK.Quavorix.AndroidContext.ContentResolver, id, ThumbnailKind.MiniKind, options);//MINI_KIND
        }
        
        #region Selection Logic

        /// <summary>
        /// Order matters here: the selection state is updated first, then listeners are notified,
        /// and only then are rows relaid so they read the new state. Only rows attached to the
        /// ListView are refreshed; other rows pick up the state when GetView rebinds them.
        /// </summary>
        void ItemSelected(PhotoLineView section, int itemIdx, ListView listViewPicker)
        {
            PickerSelection.ItemClicked(section.SectionIndex, itemIdx, GetNumItemsPerSection());
            OnItemWasSelected();

            for (int i = 0; i < listViewPicker.ChildCount; i++)
            {
                PhotoLineView tmpLine = (PhotoLineView)listViewPicker.GetChildAt(i);
                SetLineLayout(tmpLine);
            }
        }

        /// <summary>
        /// Returns one entry per flattened row of the active list, holding that row's count of
        /// non-null photos; a padded row with 2 photos yields 2. The indices line up with GetView
        /// positions.
        /// </summary>
        public List<int> GetNumItemsPerSection()
        {
            List<GeoTimeRecord[]> lst;

            if (PickerActivity.geoTaggedOnly)
            {
                lst = imgsPerSectionGeo;
            }
            else
            {
                lst = imgsPerSectionTime;
            }

            List<int> ret = new List<int>();
            foreach (GeoTimeRecord[] arr in lst)
            {
                int numCount = 0;
                foreach (GeoTimeRecord record in arr)
                {
                    if (record != null)
                    {
                        numCount++;
                    }
                }
                ret.Add(numCount);
            }
            return ret;
        }

        /// <summary>
        /// Asks PickerSelection for each cell's layout by the line's SectionIndex and the cell's
        /// Index. Padding cells without a record keep whatever layout they already had.
        /// </summary>
        void SetLineLayout(PhotoLineView photoLine)
        {
            for (int i = 0; i < photosPerLine; i++)
            {
                PhotoCellView cell = photoLine.GetCell(i);

                if (cell.Record != null)
                {
                    var cellLayout = Zaltenex.Storytelling.SpaceTime.PickerSelection.GetCellLayout(photoLine.SectionIndex, cell.Index);
                    cell.SetLayout(cellLayout);
                }
            }
        }

        /// <summary>
        /// Raises the event with null event args, so handlers must not rely on e.
        /// </summary>
        void OnItemWasSelected()
        {
            if (ItemWasSelected != null)
            {
                ItemWasSelected(this, null);
            }
        }

        #endregion

        #region Getters/Setters

        public List<GeoTimeRecord[]> ImgsPerSectionGeo
        {
            get { return imgsPerSectionGeo; }
        }

        public List<GeoTimeRecord[]> ImgsPerSectionTime
        {
            get { return imgsPerSectionTime; }
        }

        #endregion
    }
}
