// Stand-in for the Firebase Analytics SDK: no analytics service; LogEvent writes one line per event to
// standard output, "analytics: NAME key=value key=value".
using System;
using System.Globalization;
using System.Text;

namespace Firebase.Analytics
{
    public class Parameter
    {
        private readonly string name;
        private readonly string value;

        public Parameter(string parameterName, string parameterValue)
        {
            name = parameterName;
            value = parameterValue;
        }

        /// <summary>
        /// Kept as invariant-culture text for the printed line; the Firebase SDK sends it to
        /// Analytics as an integer parameter.
        /// </summary>
        public Parameter(string parameterName, long parameterValue)
        {
            name = parameterName;
            value = parameterValue.ToString(CultureInfo.InvariantCulture);
        }

        internal string Text
        {
            get { return name + "=" + value; }
        }
    }

    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            StringBuilder line = new StringBuilder("analytics: ").Append(name);
            if (parameters != null)
            {
                foreach (Parameter parameter in parameters)
                {
                    line.Append(' ').Append(parameter.Text);
                }
            }
            Console.Out.WriteLine(line.ToString());
        }
    }
}
