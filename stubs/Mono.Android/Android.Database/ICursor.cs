// Stand-in for Android.Database.ICursor: read access to the rows a query returned.
using System;

namespace Android.Database
{
    /// <summary>Rows of a query result, read one row at a time; before the first row until moved.</summary>
    public interface ICursor : IDisposable
    {
        int Count { get; }

        bool MoveToFirst();

        bool MoveToNext();

        int GetColumnIndex(string columnName);

        string GetString(int columnIndex);

        int GetInt(int columnIndex);

        long GetLong(int columnIndex);

        double GetDouble(int columnIndex);

        void Close();
    }
}
