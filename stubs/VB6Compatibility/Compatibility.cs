// Stand-in for Microsoft.VisualBasic.Compatibility (the VB6 compatibility library), which neither
// Mono nor NuGet provides. It holds only the members the program calls: FixedLengthString and
// Support.Format.
using System;
using System.Globalization;

namespace Microsoft.VisualBasic.Compatibility.VB6
{
    /// <summary>A string that always holds exactly Length characters.</summary>
    public class FixedLengthString
    {
        private readonly int m_Length;
        private string m_Value;

        public FixedLengthString(int MaxChars)
        {
            m_Length = MaxChars;
            Value = "";
        }

        /// <summary>Pads with spaces, or cuts, to the fixed length.</summary>
        public string Value
        {
            get { return m_Value; }
            set
            {
                string text = value ?? "";
                m_Value = text.Length >= m_Length ? text.Substring(0, m_Length) : text.PadRight(m_Length);
            }
        }

        public override string ToString()
        {
            return m_Value;
        }
    }

    public static class Support
    {
        /// <summary>
        /// VB6's Format: a string that reads as a number is formatted as that number, so
        /// Format(" 3", "00") gives "03"; any other value is formatted as it is.
        /// </summary>
        public static string Format(object Expression, string Style = "")
        {
            double number;
            string text = Expression as string;
            if (text != null && double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return Strings.Format(number, Style);
            return Strings.Format(Expression, Style);
        }
    }
}
