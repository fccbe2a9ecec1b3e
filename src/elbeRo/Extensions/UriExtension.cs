using System;
using System.Text;

namespace elbeRo.Extensions
{
	public static class UriExtension {
		/// <summary>
		/// Makes the relative URI.
		/// </summary>
		/// <returns>The relative URI.</returns>
		/// <param name="toUri">To URI.</param>
		public static Uri MakeRelativeUriNet(this Uri fromUri, Uri toUri)
		{
			// Throws on a null toUri or on either URI being relative. Returns toUri unchanged when
			// the scheme, host or port differs.
			if (toUri == null)
				throw new ArgumentNullException("uri");
			
			if (!fromUri.IsAbsoluteUri || !toUri.IsAbsoluteUri)
				throw new InvalidOperationException("net_uri_NotAbsolute");
			
			if (fromUri.Scheme != toUri.Scheme || fromUri.Host != toUri.Host || fromUri.Port != toUri.Port)
				return toUri;
			
			string toAbsolutePath = toUri.AbsolutePath;
			// Only AbsolutePath is compared, without regard to case. The query and fragment of
			// toUri are dropped.
			string relativePath = PathDifference(fromUri.AbsolutePath, toAbsolutePath, false);
			
			return new Uri(relativePath, UriKind.Relative);
		}
		/// <summary>
		/// Pathes the difference.
		/// </summary>
		/// <returns>The difference.</returns>
		/// <param name="path1">Path1.</param>
		/// <param name="path2">Path2.</param>
		/// <param name="compareCase">If set to <c>true</c> compare case.</param>
		private static string PathDifference (string path1, string path2, bool compareCase)
		{
			int i;
			// si is the index of the last '/' inside the shared prefix, or -1 if there is none.
			int si = -1;
			// Skip the common path components
			for (i=0; i < path1.Length && i < path2.Length &&
				(path1 [i] == path2 [i] || (!compareCase && Char.ToLowerInvariant (path1 [i]) == Char.ToLowerInvariant (path2 [i]))); i++) {
				if (path1 [i] == '/') si = i;
			}
			
			// If nothing matches, return the full path
			if (i == 0) return path2;
			
			// Same path
			if (i == path1.Length && i == path2.Length) return String.Empty;
			
			// Example: "/a/b/c.html" to "/a/d/e.html" stops at i=3 with si=2. One '/' is left in
			// path1, so the result is "../d/e.html". From "/a/b.html" to "/a/" it is "./".
			StringBuilder sb = new StringBuilder ();
			// Add a .. for each unmatched part of path1
			for (; i < path1.Length; i++) {
				// Adds one "../" for each '/' left in path1 after the first difference.
				if (path1 [i] == '/') sb.Append ("../");
			}
			
			// If there are no additional dirs, add the file name
			if (sb.Length == 0 && path2.Length - 1 == si)
				return "./";
			
			// Add the rest of the path
			return sb + path2.Substring (si + 1);
		}
		/// <summary>
		/// Checks for colon in first path segment.
		/// </summary>
		/// <returns><c>true</c>, if for colon in first path segment was checked, <c>false</c> otherwise.</returns>
		/// <param name="uriString">URI string.</param>
		private static bool CheckForColonInFirstPathSegment (string uriString)
		{
			// only check if the colon is found, not starts with a colon, and contains no forward slashes before the first colon
			int indexOfColon = uriString.IndexOfAny (new char [] { ':', '\\', '/', '?', '#' } );
			// True only when the first of ':', '\\', '/', '?', '#' found is a colon. For example,
			// "a:b/c" is true and "a/b:c" is false.
			if (indexOfColon < 0) {
				return false;
			}
			else {
				return uriString [indexOfColon] == ':';
			}
		}
		
	}
}
