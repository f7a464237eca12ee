/*
 * Carries one dependency result line: a declaration, its resolved path and two flags. Equality and
 * hashing depend only on Declaration, so two lines with the same declaration but different paths
 * or flags compare equal and collapse in hashed collections.
 */
using System;

namespace QuavaNex.VisualStudio.IDE.Application.Shell.DataModels
{
    public class LineDataModel : IEquatable<LineDataModel>
    {

        private string _declaration;

	    private string _path;

	    private bool _isInternal;

	    private bool _isMatch;

	    public LineDataModel()
	    {

	    }

	    public string Declaration
	    {
		    get
		    {
			    return _declaration;
		    }
		    set
		    {
			    _declaration = value;
		    }
	    }

	    public string Path
	    {
		    get
		    {
			    return _path;
		    }
		    set
		    {
			    _path = value;
		    }
	    }

	    public bool IsInternal
	    {
		    get
		    {
			    return _isInternal;
		    }
		    set
		    {
			    _isInternal = value;
		    }
	    }

	    public bool IsMatch
	    {
		    get
		    {
			    return _isMatch;
		    }
		    set
		    {
			    _isMatch = value;
		    }
	    }

        public override bool Equals(object obj)
        {
            // Null or any other type compares unequal; otherwise this defers to the typed Equals.
            if (!(obj is LineDataModel)) return false;
            return Equals((LineDataModel)obj);
        }

        /// <summary>
        /// Hashes only Declaration to stay consistent with Equals; a null Declaration hashes as 17
        /// * 23 + 0 = 391.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;
            hash = hash * 23 + (Declaration != null ? Declaration.GetHashCode() : 0);
            return hash;
        }

        public bool Equals(LineDataModel other)
        {
			if (Object.ReferenceEquals(null, other))
			{
				return false;
			}

			if (Object.ReferenceEquals(this, other))
			{
				return true;
			}

			// Object.Equals treats two null declarations as equal and otherwise compares the
			// strings ordinally and case-sensitively.
			if (!Object.Equals(other.Declaration, Declaration))
			{
				return false;
			}

			return true;
        }
    }
}
