// Stand-in for Windows' device manager as WMI shows it (System.Management), with only what the
// program calls. The devices are the lines of the tab-separated file named by the environment
// variable PNP_DEVICES (PNPDeviceID, Name, Service), read at each Get(); no file, no devices.
// Only Win32_PnPEntity has rows; the WHERE clause is evaluated: Column LIKE '...' (%, _ and [..])
// or Column = '...', joined by OR, case-insensitive, strings with \\ and \' escapes.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObject
    {
        private readonly Dictionary<string, object> _values;

        internal ManagementObject(Dictionary<string, object> values)
        {
            _values = values;
        }

        public object this[string column]
        {
            get { return _values[column]; }
        }
    }

    /// <summary>
    /// Indexing and Add work here because this stub derives from List; the System.Management
    /// collection can only be enumerated, counted and copied, and is IDisposable, so code that
    /// indexes it builds only against this stub.
    /// </summary>
    public class ManagementObjectCollection : List<ManagementObject>
    {
    }

    public class ManagementObjectSearcher
    {
        private static readonly string[] Columns = { "PNPDeviceID", "Name", "Service" };
        private static readonly Regex Query = new Regex(@"^\s*SELECT\s+.+?\s+FROM\s+(\w+)(?:\s+WHERE\s+(.*))?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Condition = new Regex(@"\G\s*(\w+)\s*(LIKE|=)\s*'((?:[^'\\]|\\.)*)'\s*(OR\s+|$)", RegexOptions.IgnoreCase);
        private readonly string _query;

        public ManagementObjectSearcher(string queryString)
        {
            _query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            Match query = Query.Match(_query);
            if (!query.Success)
            {
                // A malformed query throws ArgumentException here, whereas System.Management
                // reports query errors with ManagementException.
                throw new ArgumentException("Invalid query: " + _query);
            }
            // Each condition as (column, regex matching the whole value).
            var conditions = new List<KeyValuePair<string, Regex>>();
            if (query.Groups[2].Success)
            {
                string where = query.Groups[2].Value.Trim();
                int end = 0;
                for (Match m = Condition.Match(where); m.Success; m = m.NextMatch())
                {
                    string text = Regex.Replace(m.Groups[3].Value, @"\\(.)", "$1");
                    string pattern = m.Groups[2].Value == "=" ? Regex.Escape(text) : LikeToRegex(text);
                    conditions.Add(new KeyValuePair<string, Regex>(m.Groups[1].Value, new Regex("^" + pattern + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline)));
                    end = m.Index + m.Length;
                }
                if (end != where.Length || where.Length == 0)
                {
                    throw new ArgumentException("Invalid query: " + _query);
                }
            }

            var rows = new ManagementObjectCollection();
            string file = Environment.GetEnvironmentVariable("PNP_DEVICES");
            if (!query.Groups[1].Value.Equals("Win32_PnPEntity", StringComparison.OrdinalIgnoreCase) || string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                // Any class other than Win32_PnPEntity gives no rows here, even classes such as
                // Win32_Process that Windows fills.
                return rows;
            }
            foreach (string line in File.ReadAllLines(file).Where(l => l.Trim().Length > 0))
            {
                string[] fields = line.Split('\t');
                var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < Columns.Length; i++)
                {
                    values[Columns[i]] = i < fields.Length ? fields[i] : null;
                }
                if (conditions.Count == 0 || conditions.Any(c => values.ContainsKey(c.Key) && values[c.Key] != null && c.Value.IsMatch((string)values[c.Key])))
                {
                    rows.Add(new ManagementObject(values));
                }
            }
            return rows;
        }

        /// <summary>WQL LIKE: % any run, _ any one character, [..] a set or range ([^..] negated).</summary>
        private static string LikeToRegex(string like)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < like.Length; i++)
            {
                char c = like[i];
                int close = c == '[' ? like.IndexOf(']', i + 2) : -1;
                if (c == '%')
                {
                    sb.Append(".*");
                }
                else if (c == '_')
                {
                    sb.Append('.');
                }
                else if (close > 0)
                {
                    string set = like.Substring(i + 1, close - i - 1);
                    bool negated = set.StartsWith("^");
                    sb.Append(negated ? "[^" : "[").Append(Regex.Escape(negated ? set.Substring(1) : set).Replace("]", @"\]")).Append(']');
                    i = close;
                }
                else
                {
                    sb.Append(Regex.Escape(c.ToString()));
                }
            }
            return sb.ToString();
        }
    }
}
