/*
 * Turns a name into an int hash using Unity's Animator.StringToHash.
 */
using System.Xml.Serialization;

using UnityEngine;

namespace elbeRo.Graphs {
	public class GraphUtilities {

		public static int StringToHash(string uniqueName) {
			return Animator.StringToHash(uniqueName);
		}
	}
}
