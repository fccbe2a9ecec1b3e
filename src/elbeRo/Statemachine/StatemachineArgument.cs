/*
 * A serializable named argument holding one field per supported value type, each exposed
 * read-only. The class declares no setters or constructor, so its values come from Unity
 * serialization. A consumer reads the property matching the type it expects, and the other fields
 * keep their defaults.
 */
using UnityEngine;

namespace elbeRo.Statemachine
{
	[System.Serializable]
	public class StatemachineArgument
	{
        [SerializeField]
        private string name;
        [SerializeField]
        private GameObject gameObjectValue;
        [SerializeField]
        private string stringValue;
        [SerializeField]
        private int intValue;
        [SerializeField]
        private bool boolValue;
        [SerializeField]
        private float floatValue;
        [SerializeField]
        private Quaternion quaternionValue;
        [SerializeField]
        private Vector2 vector2Value;
        [SerializeField]
        private Vector3 vector3Value;
        [SerializeField]
        private Color colorValue;
        
        /// <summary>
        /// The name is the only key; no type tag is stored, so nothing here says which value field
        /// is meaningful.
        /// </summary>
        public string Name { get { return name; } }

        public int IntValue { get { return intValue; } }

        public float FloatValue { get { return floatValue; } }

        public bool BoolValue { get { return boolValue; } }

        public string StringValue { get { return stringValue; } }

        public Vector2 Vector2Value { get { return vector2Value; } }

        public Vector3 Vector3Value { get { return vector3Value; } }

        public Quaternion QuaternionValue { get { return quaternionValue; } }

        public Color ColorValue { get { return colorValue; } }

        public GameObject GameObjectValue { get { return gameObjectValue; } }
	}
}//#End of namespace
