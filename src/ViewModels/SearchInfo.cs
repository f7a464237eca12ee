/*
 * Holds a search text and a search mode as an immutable value with equality over both. Empty pairs
 * a null text with OnAny.
 */
using System;

namespace QuavaNex.VisualStudio.IDE.Application.Shell.ViewModels
{
    /// <summary>
    /// Members start at 1, so default(SearchMode), which is 0, is not a named mode.
    /// </summary>
    public enum SearchMode
    {
        OnFeature = 1,
        OnInterface = 2,
        OnLibrary = 3,
        OnFramework = 4,
        OnAny = 5
    }

    public class SearchInfo : IEquatable<SearchInfo>
    {
        public static readonly SearchInfo Empty = new SearchInfo(null, SearchMode.OnAny);

        private readonly string _text;
        private readonly SearchMode _mode;

        public String Text
        {
            get { return _text; }
        }

        public SearchMode Mode
        {
            get { return _mode; }
        }

        public SearchInfo(string text, SearchMode mode)
        {
            _text = text;
            _mode = mode;
        }

        public override string ToString()
        {
            // For example, text "foo" with OnLibrary gives "foo on OnLibrary"; a null text gives "
            // on OnAny".
            return String.Format("{0} on {1}", Text, Mode);
        }

        public override bool Equals(object obj)
        {
            // Returns false for null and for any object that is not a SearchInfo.
            if (!(obj is SearchInfo))
                return false;
            return Equals((SearchInfo)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int result = 17;
                // For Empty, 17 * 23 = 391, plus 0 for the null text, then 391 * 23 + 5 = 8998,
                // since the enum hashes to its value.
                result = (result * 23) + ((Text != null) ? Text.GetHashCode() : 0);
                result = (result * 23) + Mode.GetHashCode();
                return result;
            }
        }

        public bool Equals(SearchInfo other)
        {
            if (Object.ReferenceEquals(null, other))
                return false;
            if (Object.ReferenceEquals(this, other))
                return true;
            // The texts are compared case-sensitively, and two null texts count as equal.
            if (!Object.Equals(other.Text, Text))
                return false;
            if (!Object.Equals(other.Mode, Mode))
                return false;
            return true;
        }
    }
}
