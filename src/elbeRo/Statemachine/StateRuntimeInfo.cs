/*
 * A snapshot of one state's hashed name, path and tag plus timing; names and tags are matched by
 * hashing the query with Animator.StringToHash.
 */
using UnityEngine;

namespace elbeRo.Statemachine
{
	public struct StateRuntimeInfo
	{
		public int nameHash;
		public int pathHash;
		public float normalizedTime;
		public float length;
		public int tag;
		public int loop;

		public bool IsName(string name)
		{
			int hash = Animator.StringToHash(name);
			return hash == nameHash || hash == pathHash;
		}

		public bool IsTag(string tag)
		{
			return Animator.StringToHash(tag) == this.tag;
		}
	}

}//#End of namespace
