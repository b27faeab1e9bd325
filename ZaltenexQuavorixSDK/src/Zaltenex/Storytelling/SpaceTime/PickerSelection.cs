using System;
using System.Collections.Generic;

namespace Zaltenex.Storytelling.SpaceTime
{
    /// <summary>
    /// The picker's selection, as (row, cell) pairs of its grid in time order. In single mode
    /// each tap selects or deselects one photo. In time-frame mode the first tap picks the first
    /// photo, the second the last one, and every photo between them is selected; a further tap
    /// starts a new time frame. First and last are the earliest and latest selected photos.
    /// </summary>
    public static class PickerSelection
    {
        static List<Tuple<int, int>> selected = new List<Tuple<int, int>>();

        public static bool SinglePhotoSelectMode { get; set; }

        /// <summary>The selected (row, cell) pairs, in grid order.</summary>
        public static List<Tuple<int, int>> SelectedIndexes
        {
            get { return selected; }
            set
            {
                selected = new List<Tuple<int, int>>(value);
                selected.Sort(Compare);
            }
        }

        public static bool HasFirst
        {
            get { return selected.Count > 0; }
        }

        /// <summary>In single mode: any photo is selected; in time-frame mode: the frame's last photo is picked.</summary>
        public static bool HasLast
        {
            get { return SinglePhotoSelectMode ? selected.Count > 0 : selected.Count > 1; }
        }

        public static int FirstSection
        {
            get { return HasFirst ? selected[0].Item1 : -1; }
        }

        public static int FirstIndex
        {
            get { return HasFirst ? selected[0].Item2 : -1; }
        }

        public static int LastSection
        {
            get { return HasLast ? selected[selected.Count - 1].Item1 : -1; }
        }

        public static int LastIndex
        {
            get { return HasLast ? selected[selected.Count - 1].Item2 : -1; }
        }

        public static void Clear()
        {
            selected = new List<Tuple<int, int>>();
        }

        /// <summary>A tap on a cell; cellsPerRow holds how many photos each row has.</summary>
        public static void ItemClicked(int row, int cell, List<int> cellsPerRow)
        {
            Tuple<int, int> item = Tuple.Create(row, cell);
            if (SinglePhotoSelectMode)
            {
                if (!selected.Remove(item))
                {
                    selected.Add(item);
                    selected.Sort(Compare);
                }
            }
            else if (HasLast || !HasFirst)
            {
                selected = new List<Tuple<int, int>> { item };
            }
            else if (selected[0].Equals(item))
            {
                Clear();
            }
            else
            {
                selected.Add(item);
                selected.Sort(Compare);
                SelectAllInTimeFrame(cellsPerRow);
            }
        }

        /// <summary>Selects every photo from the first selected to the last selected one.</summary>
        public static void SelectAllInTimeFrame(List<int> cellsPerRow)
        {
            if (!HasFirst)
            {
                return;
            }
            Tuple<int, int> first = selected[0];
            Tuple<int, int> last = selected[selected.Count - 1];
            List<Tuple<int, int>> range = new List<Tuple<int, int>>();
            for (int row = first.Item1; row <= last.Item1; row++)
            {
                int from = row == first.Item1 ? first.Item2 : 0;
                int to = row == last.Item1 ? last.Item2 : cellsPerRow[row] - 1;
                for (int cell = from; cell <= to; cell++)
                {
                    range.Add(Tuple.Create(row, cell));
                }
            }
            selected = range;
        }

        /// <summary>How the cell should look for the current selection.</summary>
        public static CellLayout GetCellLayout(int row, int cell)
        {
            Tuple<int, int> item = Tuple.Create(row, cell);
            if (SinglePhotoSelectMode)
            {
                return selected.Contains(item) ? CellLayout.SingleSelectInside : CellLayout.Normal;
            }
            if (!HasFirst)
            {
                return CellLayout.Normal;
            }
            if (item.Equals(selected[0]))
            {
                return CellLayout.TimeFrameStart;
            }
            if (!HasLast)
            {
                return CellLayout.Normal;
            }
            if (item.Equals(selected[selected.Count - 1]))
            {
                return CellLayout.TimeFrameEnd;
            }
            return selected.Contains(item) ? CellLayout.TimeFrame : CellLayout.NotInTimeFrame;
        }

        static int Compare(Tuple<int, int> a, Tuple<int, int> b)
        {
            return a.Item1 != b.Item1 ? a.Item1.CompareTo(b.Item1) : a.Item2.CompareTo(b.Item2);
        }
    }
}
