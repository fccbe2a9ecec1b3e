/*
 * Reads settings at runtime from a RuntimePlayerSettings asset loaded from Resources on first use.
 * The four name and version properties each return their own serialized field when it is non-empty
 * and otherwise look up a key of the same name in the key/value list. Get and HasKey search that
 * same list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace elbeRo
{

	public class RuntimePlayerSettings : ScriptableObject
	{
		#region Attribute

		private static string fileName = "RuntimePlayerSettings";

		[SerializeField]
		private string companyName, productName, bundleVersion, bundleIdentifier;


		[Serializable]
		class Pair
		{
			public string key;
			public string value;
		}

		private static RuntimePlayerSettings instance;

		[SerializeField]
		private List<Pair> data = new List<Pair>();
		#endregion

		#region Property

		public static string CompanyName
		{
			get
			{
				if (!String.IsNullOrEmpty(Instance.companyName))
				{
					return Instance.companyName;
				}

                return Get("companyName", String.Empty);
			}
		}


		public static string ProductName
		{
			get
			{

                if (!String.IsNullOrEmpty(Instance.productName))
                {
                    return Instance.productName;
                }

                return Get("productName", String.Empty);
			}
		}


		public static string BundleIdentifier
		{
			get
			{

                if (!String.IsNullOrEmpty(Instance.bundleIdentifier))
                {
                    return Instance.bundleIdentifier;
                }

                return Get("bundleIdentifier", String.Empty);
			}
		}

		public static string BundleVersion
		{
			get
			{

                if (!String.IsNullOrEmpty(Instance.bundleVersion))
                {
                    return Instance.bundleVersion;
                }

                return Get("bundleVersion", String.Empty);
			}
		}

		#endregion


		#region Method


		/// <summary>
		/// An empty value counts as missing. For example, the pair ("productName", "") gives
		/// defaultData.
		/// </summary>
		private string GetData(string key, string defaultData)
		{
            var pair = GetData(key);

            if (pair != null && !String.IsNullOrEmpty(pair.value))
            {
                return pair.value;
            }

            return defaultData;
        }

        /// <summary>
        /// Linear scan with case-sensitive ordinal comparison. With duplicate keys the first pair
        /// wins.
        /// </summary>
        private Pair GetData(string key)
		{
            for (int i = data.Count, n = 0; n < i; n++)
            {
                var pair = data[n];

                if (pair.key.Equals(key))
                {
                    return pair;
                }
            }

            return null;
		}

        /// <summary>
        /// Unlike GetData, this reports true for a key whose value is empty.
        /// </summary>
        private bool HasKeyInternal(string key)
        {
            for (int i = data.Count, n = 0; n < i; n++)
            {
                var pair = data[n];

                if (pair.key.Equals(key))
                {
                    return true;
                }
            }

            return false;
        }

        public static string Get(string key, string defaultValue = "")
		{
			return Instance.GetData(key, defaultValue);
		}


        public static bool HasKey(string key)
        {
            return Instance.HasKeyInternal(key);
        }

		/// <summary>
		/// The asset is loaded once from Resources and cached. Later accesses reuse it until it is
		/// unloaded.
		/// </summary>
		private static RuntimePlayerSettings Instance
		{
			get
			{
                if (!instance)
                {
                    instance = Resources.Load(fileName, typeof(RuntimePlayerSettings)) as RuntimePlayerSettings;
                }

				return instance;
			}
		}

		#endregion
	}
}
