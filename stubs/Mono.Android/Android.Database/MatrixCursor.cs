// Stand-in for Android.Database.MatrixCursor: a cursor over rows held in memory; Open counts the cursors not yet closed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Android.Database
{
    /// <summary>A cursor over in-memory rows, one value per column; values are read back as Android's SQLite would.</summary>
    public class MatrixCursor : ICursor
    {
        readonly string[] columnNames;
        readonly List<object[]> rows = new List<object[]>();
        int position = -1;
        bool closed;
        static int open;

        public MatrixCursor(string[] columnNames)
        {
            this.columnNames = columnNames;
            Interlocked.Increment(ref open);
        }

        /// <summary>How many cursors have been made and not yet closed (tests read it to find a cursor left open).</summary>
        public static int Open
        {
            get { return open; }
        }

        public int Count
        {
            get { return rows.Count; }
        }

        public void AddRow(object[] columnValues)
        {
            rows.Add(columnValues);
        }

        public bool MoveToFirst()
        {
            position = 0;
            return rows.Count > 0;
        }

        public bool MoveToNext()
        {
            if (position < rows.Count)
            {
                position++;
            }
            return position < rows.Count;
        }

        public int GetColumnIndex(string columnName)
        {
            return Array.IndexOf(columnNames, columnName);
        }

        public string GetString(int columnIndex)
        {
            object value = Value(columnIndex);
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public int GetInt(int columnIndex)
        {
            return (int)GetLong(columnIndex);
        }

        public long GetLong(int columnIndex)
        {
            object value = Value(columnIndex);
            long number;
            // A string that does not parse reads as 0 here, as from a SQLite cursor; Android's
            // MatrixCursor parses the text and throws NumberFormatException instead.
            return value is string text ? (long.TryParse(text, out number) ? number : 0) : Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        public double GetDouble(int columnIndex)
        {
            object value = Value(columnIndex);
            double number;
            return value is string text ? (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : 0) : Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        public void Close()
        {
            rows.Clear();
            position = -1;
            if (!closed)
            {
                closed = true;
                Interlocked.Decrement(ref open);
            }
        }

        public void Dispose()
        {
            Close();
        }

        object Value(int columnIndex)
        {
            if (position < 0 || position >= rows.Count)
            {
                throw new CursorIndexOutOfBoundsException("Index " + position + " requested, with a size of " + rows.Count);
            }
            return rows[position][columnIndex];
        }
    }
}
