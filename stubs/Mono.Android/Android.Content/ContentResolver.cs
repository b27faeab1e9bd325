// Stand-in for Android.Content.ContentResolver: the content providers' rows are kept here, per content
// Uri, instead of in the phone's databases; Query evaluates projections, selections and sort orders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Database;
using Uri = Android.Net.Uri;

namespace Android.Content
{
    /// <summary>Reads the rows of the content providers; tests, examples and the host fill them with AddRow.</summary>
    public class ContentResolver : Java.Lang.Object
    {
        static readonly Dictionary<string, List<Dictionary<string, object>>> tables = new Dictionary<string, List<Dictionary<string, object>>>();

        // Uris that are views of the contacts data table: view -> mimetype of its rows.
        static readonly Dictionary<string, string> dataViews = new Dictionary<string, string>
        {
            { "content://com.android.contacts/data/phones", "vnd.android.cursor.item/phone_v2" },
            { "content://com.android.contacts/data/emails", "vnd.android.cursor.item/email_v2" },
            { "content://com.android.contacts/data/postals", "vnd.android.cursor.item/postal-address_v2" },
        };

        const string DataTable = "content://com.android.contacts/data";

        static readonly Regex Comparison = new Regex(@"^\s*(\w+)\s*(<=|>=|!=|<>|=|<|>)\s*(\?\d+|'[^']*'|-?[\d.]+)\s*$");
        static readonly Regex NullTest = new Regex(@"^\s*(\w+)\s+IS\s+(NOT\s+)?NULL\s*$", RegexOptions.IgnoreCase);

        /// <summary>Adds a row to the provider at uri (a contacts data view adds to the data table with its mimetype).</summary>
        public static void AddRow(Uri uri, IDictionary<string, object> values)
        {
            Dictionary<string, object> row = new Dictionary<string, object>(values);
            string table = uri.ToString();
            string mimetype;
            if (dataViews.TryGetValue(table, out mimetype))
            {
                table = DataTable;
                row["mimetype"] = mimetype;
            }
            lock (tables)
            {
                if (!tables.ContainsKey(table))
                {
                    tables[table] = new List<Dictionary<string, object>>();
                }
                tables[table].Add(row);
            }
        }

        /// <summary>Removes every row of the provider at uri.</summary>
        public static void ClearRows(Uri uri)
        {
            lock (tables)
            {
                tables.Remove(uri.ToString());
            }
        }

        /// <summary>
        /// The rows at uri that match the selection (terms "col op ?", "col op literal", "col IS [NOT] NULL",
        /// joined by AND, then OR), sorted by sortOrder ("col [ASC|DESC], ..."), with the projection's columns (null: all).
        /// </summary>
        public ICursor Query(Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            string table = uri.ToString();
            string mimetype;
            dataViews.TryGetValue(table, out mimetype);
            List<Dictionary<string, object>> rows;
            lock (tables)
            {
                List<Dictionary<string, object>> stored;
                tables.TryGetValue(mimetype != null ? DataTable : table, out stored);
                rows = stored == null ? new List<Dictionary<string, object>>() : stored.ToList();
            }
            if (mimetype != null)
            {
                rows = rows.Where(r => Equals(Get(r, "mimetype"), mimetype)).ToList();
            }
            if (!string.IsNullOrEmpty(selection))
            {
                int next = 0;
                string numbered = Regex.Replace(selection, @"\?", m => "?" + next++);
                // AND binds tighter than OR, as in SQL, but only the simple terms listed are
                // understood: parentheses, LIKE, IN and the like make Matches throw
                // ArgumentException, where Android's SQLite would evaluate them.
                string[][] terms = Regex.Split(numbered, @"\s+OR\s+", RegexOptions.IgnoreCase)
                    .Select(part => Regex.Split(part, @"\s+AND\s+", RegexOptions.IgnoreCase)).ToArray();
                rows = rows.Where(r => terms.Any(all => all.All(term => Matches(r, term, selectionArgs)))).ToList();
            }
            if (!string.IsNullOrEmpty(sortOrder))
            {
                rows.Sort((a, b) =>
                {
                    foreach (string key in sortOrder.Split(','))
                    {
                        string[] words = key.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        int result = Compare(Get(a, words[0]), Get(b, words[0]));
                        if (result != 0)
                        {
                            return words.Length > 1 && words[1].Equals("DESC", StringComparison.OrdinalIgnoreCase) ? -result : result;
                        }
                    }
                    return 0;
                });
            }
            // A null projection takes its columns from the keys of the stored rows, so an empty
            // result has no columns, whereas Android returns the provider's own columns.
            string[] columns = projection ?? rows.SelectMany(r => r.Keys).Distinct().ToArray();
            MatrixCursor cursor = new MatrixCursor(columns);
            foreach (Dictionary<string, object> row in rows)
            {
                cursor.AddRow(columns.Select(c => Get(row, c)).ToArray());
            }
            return cursor;
        }

        static bool Matches(Dictionary<string, object> row, string term, string[] args)
        {
            Match match = NullTest.Match(term);
            if (match.Success)
            {
                return (Get(row, match.Groups[1].Value) == null) != match.Groups[2].Success;
            }
            match = Comparison.Match(term);
            if (!match.Success)
            {
                throw new ArgumentException("The stand-in cannot evaluate the selection term: " + term);
            }
            object left = Get(row, match.Groups[1].Value);
            string operand = match.Groups[3].Value;
            object right = operand.StartsWith("?") ? args[int.Parse(operand.Substring(1))] : operand.Trim('\'');
            if (left == null || right == null)
            {
                return false;
            }
            int result = Compare(left, right);
            switch (match.Groups[2].Value)
            {
                case "=": return result == 0;
                case "<": return result < 0;
                case ">": return result > 0;
                case "<=": return result <= 0;
                case ">=": return result >= 0;
                default: return result != 0;
            }
        }

        /// <summary>Numbers compare as numbers, other values as text; NULL sorts first.</summary>
        static int Compare(object a, object b)
        {
            if (a == null || b == null)
            {
                return a == null ? (b == null ? 0 : -1) : 1;
            }
            string textA = Convert.ToString(a, CultureInfo.InvariantCulture);
            string textB = Convert.ToString(b, CultureInfo.InvariantCulture);
            double numberA, numberB;
            if (double.TryParse(textA, NumberStyles.Float, CultureInfo.InvariantCulture, out numberA)
                && double.TryParse(textB, NumberStyles.Float, CultureInfo.InvariantCulture, out numberB))
            {
                return numberA.CompareTo(numberB);
            }
            return string.CompareOrdinal(textA, textB);
        }

        static object Get(Dictionary<string, object> row, string column)
        {
            object value;
            return row.TryGetValue(column, out value) ? value : null;
        }
    }
}
