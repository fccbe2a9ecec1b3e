/*
 * Keeps a saveable copy of a state machine's current state hash and its parameter values, whether
 * or not the live StatemachineController that a subclass supplies through GetController exists.
 * SynchronizeParameters copies the controller's parameters, except Object and GameObject typed
 * ones, into a serialized list and into two lookup dictionaries keyed by name and by hash that are
 * not serialized. The serialization callbacks keep these in step: before writing, the list is
 * refreshed from the controller when there is one, and after reading, both dictionaries are
 * rebuilt from the list. Each typed setter writes to the live controller when present and then
 * mirrors the value into the matching record. Each getter reads the live controller when present,
 * otherwise the record, and otherwise returns a fixed default.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using elbeRo.Serialization;
using elbeRo.Statemachine;

namespace PetHotel.GameLogic
{
    /// <summary>
    /// Every accessor below calls GetController again on each call, so a controller that appears or
    /// goes away between calls is picked up without re-binding this record.
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class AbstractStatemachineRecord : SerializedUnique
    {
        /// <summary>
        /// Zero means no state: the constructor and SetState(null) both store it, and they are the
        /// only writes here whose value does not come from IState.GuidHash.
        /// </summary>
        [SerializeField]
        [DataMember]
        private int currentStateUniqueHash;

        /// <summary>
        /// The result may test false; every caller in this class checks it before use and then
        /// falls back to the stored records.
        /// </summary>
        public abstract StatemachineController GetController();

        /// <summary>
        /// This list is the serialized store for parameter values; the two dictionaries below index
        /// the same ParameterRecord objects and must be rebuilt whenever this list is replaced.
        /// </summary>
        [SerializeField]
        [DataMember]
        private List<ParameterRecord> parameters = new List<ParameterRecord>();

        /// <summary>
        /// Not serialized; rebuilt by OnDeserialized and SynchronizeParameters. When two records
        /// share a name, the later one in list order wins here, while both stay in the list.
        /// </summary>
        private Dictionary<string, ParameterRecord> stringParameterDictionary = new Dictionary<string, ParameterRecord>();

        /// <summary>
        /// Same rebuild rule as the name index, keyed by ParameterRecord.hash; if two records share
        /// a hash, the later one in list order wins.
        /// </summary>
        private Dictionary<int, ParameterRecord> intParameterDictionary = new Dictionary<int, ParameterRecord>();

        /// <summary>
        /// A controller that tests false, such as null, leaves the parameter list and both indexes
        /// empty, because SynchronizeParameters clears first and then copies nothing.
        /// </summary>
        public AbstractStatemachineRecord(StatemachineController statemachineController)
        {
            currentStateUniqueHash = 0;
            SynchronizeParameters(statemachineController);
        }

        [IgnoreDataMember]
        public int CurrentStateUniqueHash
        {
            get
            {
                return currentStateUniqueHash;
            }
        }

        [IgnoreDataMember]
        public ParameterRecord[] Parameters
        {
            // Returns a new array on each call, so adding or removing entries in it does not
            // change this record. The elements are the same ParameterRecord objects held in the
            // list and dictionaries, so writing to their fields does change the record.
            get
            {
                return parameters.ToArray();
            }
        }

        /// <summary>
        /// Only the state's GuidHash is kept, not the state object; a null state stores 0, the same
        /// value the constructor starts with.
        /// </summary>
        public virtual void SetState(IState state)
        {
            if (state != null)
            {
                currentStateUniqueHash = state.GuidHash;
            }
            else
            {
                currentStateUniqueHash = 0;
            }
        }

        /// <summary>
        /// DataContract-style serializers call this after the fields are read; it only forwards to
        /// the protected virtual overload, which subclasses can extend.
        /// </summary>
        [OnDeserialized()]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            OnDeserialized();
        }

        protected virtual void OnDeserialized()
        {
            // New instances are created rather than cleared because a deserializer that skips
            // constructors and field initializers, as DataContractSerializer does, leaves both
            // fields null at this point.
            stringParameterDictionary = new Dictionary<string, ParameterRecord>();
            intParameterDictionary = new Dictionary<int, ParameterRecord>();

            ParameterRecord parameterRecord;
            // The count is read once into i. Each record is indexed by both name and hash, so a
            // lookup by either key finds the same object.
            for (int i = parameters.Count, n = 0; n < i; ++n)
            {
                parameterRecord = parameters[n];
                stringParameterDictionary[parameterRecord.name] = parameterRecord;
                intParameterDictionary[parameterRecord.hash] = parameterRecord;
            }
        }

        /// <summary>
        /// This runs before the fields are written, so the saved list reflects the live
        /// controller's current values rather than the values last mirrored by the setters.
        /// </summary>
        [OnSerializing()]
        private void OnSerializing(StreamingContext streamingContext)
        {
            OnSerializing();
        }

        protected virtual void OnSerializing()
        {
            // With no controller nothing is refreshed, and the list is written as it stands: the
            // values last mirrored by the setters or last read from a save.
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                SynchronizeParameters(statemachineController);
            }
        }

        /// <summary>
        /// Replaces rather than merges: all three collections are emptied first, so parameters the
        /// controller no longer has disappear from the record together with their stored values.
        /// </summary>
        public void SynchronizeParameters(StatemachineController statemachineController)
        {
            parameters.Clear();
            stringParameterDictionary.Clear();
            intParameterDictionary.Clear();

            if (statemachineController)
            {
                SerializedParameter serializedParameter;
                ParameterRecord parameterRecord;
                for (int i = statemachineController.ParameterCount, n = 0; n < i; ++n)
                {
                    serializedParameter = statemachineController.GetSerializedParameter(n);
                    // Object and GameObject parameters get no record, so list indices skip them:
                    // controller parameters [Int a, Object b, Float c] become records [a, c]. A
                    // FindParameter call for such a name then misses and logs a warning.
                    if (serializedParameter.type != ParameterType.Object && serializedParameter.type != ParameterType.GameObject)
                    {
                        parameterRecord = new ParameterRecord(serializedParameter);
                        parameterRecord.objectValue = serializedParameter.ObjectValue;
                        parameterRecord.instanceValue = serializedParameter.InstanceValue;
                        parameters.Add(parameterRecord);
                        stringParameterDictionary[parameterRecord.name] = parameterRecord;
                        intParameterDictionary[parameterRecord.hash] = parameterRecord;
                    }
                }
            }
        }

        /// <summary>
        /// The index follows list order, not the controller's parameter index, because skipped
        /// Object and GameObject parameters leave no entry; in the example above, GetParameterAt(1)
        /// returns c. An index outside 0 to Count-1 makes the list throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ParameterRecord GetParameterAt(int index)
        {
            return parameters[index];
        }

        /// <summary>
        /// Returns null when the name is unknown and logs a warning on every miss, which the typed
        /// accessors below also trigger whenever they fall back to or mirror into a missing record.
        /// A null name makes Dictionary.TryGetValue throw ArgumentNullException.
        /// </summary>
        public ParameterRecord FindParameter(string name)
        {
            ParameterRecord parameterRecord = null;
            if (!stringParameterDictionary.TryGetValue(name, out parameterRecord))
            {
                Debug.LogWarning("Parameter: " + name + " cannot be found!");
            }
            return parameterRecord;
        }

        /// <summary>
        /// Same lookup keyed by ParameterRecord.hash; an int key has no null case, and a miss logs
        /// the hash and returns null.
        /// </summary>
        public ParameterRecord FindParameter(int hash)
        {
            ParameterRecord parameterRecord = null;
            if (!intParameterDictionary.TryGetValue(hash, out parameterRecord))
            {
                Debug.LogWarning("Parameter with hash: " + hash + " cannot be found!");
            }
            return parameterRecord;
        }

        /// <summary>
        /// The controller is updated first and the record second. The record update matters for
        /// saves made while no controller exists, because otherwise OnSerializing overwrites the
        /// list from the controller. The mirror step does not check the record's parameter type,
        /// and a name with no record still reaches the controller but logs a warning.
        /// </summary>
        public void SetInt(string name, int value)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                statemachineController.SetInt(name, value);
            }

            ParameterRecord parameterRecord = FindParameter(name);
            if (parameterRecord != null)
            {
                parameterRecord.intValue = value;
            }
        }

        /// <summary>
        /// Hash form of the same write-through; the hash must equal ParameterRecord.hash for the
        /// mirror step to find the record.
        /// </summary>
        public void SetInt(int hash, int value)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                statemachineController.SetInt(hash, value);
            }

            ParameterRecord parameterRecord = FindParameter(hash);
            if (parameterRecord != null)
            {
                parameterRecord.intValue = value;
            }
        }

        /// <summary>
        /// While a controller exists, its value is returned and the record is not read, even if the
        /// two differ. Without a controller, the record's intValue is used, or 0 when the name has
        /// no record.
        /// </summary>
        public int GetInt(string name)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                return statemachineController.GetInt(name);
            }

            ParameterRecord parameterRecord = FindParameter(name);
            if (parameterRecord != null)
            {
                return parameterRecord.intValue;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Hash form of the read, with the same order: controller, then record, then 0.
        /// </summary>
        public int GetInt(int hash)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                return statemachineController.GetInt(hash);
            }

            ParameterRecord parameterRecord = FindParameter(hash);
            if (parameterRecord != null)
            {
                return parameterRecord.intValue;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Same order as SetInt: the controller first, then boolValue on the record.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                statemachineController.SetBool(name, value);
            }

            ParameterRecord parameterRecord = FindParameter(name);
            if (parameterRecord != null)
            {
                parameterRecord.boolValue = value;
            }
        }

        public void SetBool(int hash, bool value)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                statemachineController.SetBool(hash, value);
            }

            ParameterRecord parameterRecord = FindParameter(hash);
            if (parameterRecord != null)
            {
                parameterRecord.boolValue = value;
            }
        }

        /// <summary>
        /// Falls back to the record and then to false.
        /// </summary>
        public bool GetBool(string name)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                return statemachineController.GetBool(name);
            }

            ParameterRecord parameterRecord = FindParameter(name);
            if (parameterRecord != null)
            {
                return parameterRecord.boolValue;
            }
            return false;
        }

        public bool GetBool(int hash)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                return statemachineController.GetBool(hash);
            }

            ParameterRecord parameterRecord = FindParameter(hash);
            if (parameterRecord != null)
            {
                return parameterRecord.boolValue;
            }
            return false;
        }

        /// <summary>
        /// Same order as SetInt: the controller first, then floatValue on the record.
        /// </summary>
        public void SetFloat(string name, float value)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                statemachineController.SetFloat(name, value);
            }

            ParameterRecord parameterRecord = FindParameter(name);
            if (parameterRecord != null)
            {
                parameterRecord.floatValue = value;
            }
        }

        public void SetFloat(int hash, float value)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                statemachineController.SetFloat(hash, value);
            }

            ParameterRecord parameterRecord = FindParameter(hash);
            if (parameterRecord != null)
            {
                parameterRecord.floatValue = value;
            }
        }

        /// <summary>
        /// Returns 0f when there is neither a controller nor a record.
        /// </summary>
        public float GetFloat(string name)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                return statemachineController.GetFloat(name);
            }

            ParameterRecord parameterRecord = FindParameter(name);
            if (parameterRecord != null)
            {
                return parameterRecord.floatValue;
            }
            return 0f;
        }

        public float GetFloat(int hash)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                return statemachineController.GetFloat(hash);
            }

            ParameterRecord parameterRecord = FindParameter(hash);
            if (parameterRecord != null)
            {
                return parameterRecord.floatValue;
            }
            return 0f;
        }

        /// <summary>
        /// The value, null included, is passed as it is to the controller and then stored on the
        /// record.
        /// </summary>
        public void SetString(string name, string value)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                statemachineController.SetString(name, value);
            }

            ParameterRecord parameterRecord = FindParameter(name);
            if (parameterRecord != null)
            {
                parameterRecord.stringValue = value;
            }
        }

        public void SetString(int hash, string value)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                statemachineController.SetString(hash, value);
            }

            ParameterRecord parameterRecord = FindParameter(hash);
            if (parameterRecord != null)
            {
                parameterRecord.stringValue = value;
            }
        }

        /// <summary>
        /// Returns null, not an empty string, when neither source has the parameter, so a stored
        /// null and a missing parameter look the same to callers.
        /// </summary>
        public string GetString(string name)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                return statemachineController.GetString(name);
            }

            ParameterRecord parameterRecord = FindParameter(name);
            if (parameterRecord != null)
            {
                return parameterRecord.stringValue;
            }
            return null;
        }

        public string GetString(int hash)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                return statemachineController.GetString(hash);
            }

            ParameterRecord parameterRecord = FindParameter(hash);
            if (parameterRecord != null)
            {
                return parameterRecord.stringValue;
            }
            return null;
        }

        /// <summary>
        /// Same order as SetInt: the controller first, then colorValue on the record.
        /// </summary>
        public void SetColor(string name, Color value)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                statemachineController.SetColor(name, value);
            }

            ParameterRecord parameterRecord = FindParameter(name);
            if (parameterRecord != null)
            {
                parameterRecord.colorValue = value;
            }
        }

        public void SetColor(int hash, Color value)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                statemachineController.SetColor(hash, value);
            }

            ParameterRecord parameterRecord = FindParameter(hash);
            if (parameterRecord != null)
            {
                parameterRecord.colorValue = value;
            }
        }

        /// <summary>
        /// A missing parameter reads as Color.black.
        /// </summary>
        public Color GetColor(string name)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                return statemachineController.GetColor(name);
            }

            ParameterRecord parameterRecord = FindParameter(name);
            if (parameterRecord != null)
            {
                return parameterRecord.colorValue;
            }
            return Color.black;
        }

        public Color GetColor(int hash)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                return statemachineController.GetColor(hash);
            }

            ParameterRecord parameterRecord = FindParameter(hash);
            if (parameterRecord != null)
            {
                return parameterRecord.colorValue;
            }
            return Color.black;
        }

        /// <summary>
        /// Same order as SetInt: the controller first, then vector2Value on the record.
        /// </summary>
        public void SetVector2(string name, Vector2 value)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                statemachineController.SetVector2(name, value);
            }

            ParameterRecord parameterRecord = FindParameter(name);
            if (parameterRecord != null)
            {
                parameterRecord.vector2Value = value;
            }
        }

        public void SetVector2(int hash, Vector2 value)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                statemachineController.SetVector2(hash, value);
            }

            ParameterRecord parameterRecord = FindParameter(hash);
            if (parameterRecord != null)
            {
                parameterRecord.vector2Value = value;
            }
        }

        /// <summary>
        /// A missing parameter reads as (0, 0).
        /// </summary>
        public Vector2 GetVector2(string name)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                return statemachineController.GetVector2(name);
            }

            ParameterRecord parameterRecord = FindParameter(name);
            if (parameterRecord != null)
            {
                return parameterRecord.vector2Value;
            }
            return Vector3.zero;
        }

        public Vector2 GetVector2(int hash)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                return statemachineController.GetVector2(hash);
            }

            ParameterRecord parameterRecord = FindParameter(hash);
            if (parameterRecord != null)
            {
                return parameterRecord.vector2Value;
            }
            return Vector2.zero;
        }

        /// <summary>
        /// Same order as SetInt: the controller first, then vector3Value on the record.
        /// </summary>
        public void SetVector3(string name, Vector3 value)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                statemachineController.SetVector3(name, value);
            }

            ParameterRecord parameterRecord = FindParameter(name);
            if (parameterRecord != null)
            {
                parameterRecord.vector3Value = value;
            }
        }

        public void SetVector3(int hash, Vector3 value)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                statemachineController.SetVector3(hash, value);
            }

            ParameterRecord parameterRecord = FindParameter(hash);
            if (parameterRecord != null)
            {
                parameterRecord.vector3Value = value;
            }
        }

        /// <summary>
        /// A missing parameter reads as (0, 0, 0).
        /// </summary>
        public Vector3 GetVector3(string name)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                return statemachineController.GetVector3(name);
            }

            ParameterRecord parameterRecord = FindParameter(name);
            if (parameterRecord != null)
            {
                return parameterRecord.vector3Value;
            }
            return Vector3.zero;
        }

        public Vector3 GetVector3(int hash)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                return statemachineController.GetVector3(hash);
            }

            ParameterRecord parameterRecord = FindParameter(hash);
            if (parameterRecord != null)
            {
                return parameterRecord.vector3Value;
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Same order as SetInt: the controller first, then quaternionValue on the record.
        /// </summary>
        public void SetQuaternion(string name, Quaternion value)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                statemachineController.SetQuaternion(name, value);
            }

            ParameterRecord parameterRecord = FindParameter(name);
            if (parameterRecord != null)
            {
                parameterRecord.quaternionValue = value;
            }
        }

        public void SetQuaternion(int hash, Quaternion value)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                statemachineController.SetQuaternion(hash, value);
            }

            ParameterRecord parameterRecord = FindParameter(hash);
            if (parameterRecord != null)
            {
                parameterRecord.quaternionValue = value;
            }
        }

        /// <summary>
        /// A missing parameter reads as Quaternion.identity, the no-rotation value, rather than the
        /// all-zero default(Quaternion).
        /// </summary>
        public Quaternion GetQuaternion(string name)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                return statemachineController.GetQuaternion(name);
            }

            ParameterRecord parameterRecord = FindParameter(name);
            if (parameterRecord != null)
            {
                return parameterRecord.quaternionValue;
            }
            return Quaternion.identity;
        }

        public Quaternion GetQuaternion(int hash)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                return statemachineController.GetQuaternion(hash);
            }

            ParameterRecord parameterRecord = FindParameter(hash);
            if (parameterRecord != null)
            {
                return parameterRecord.quaternionValue;
            }
            return Quaternion.identity;
        }

        /// <summary>
        /// Object and GameObject typed parameters never get a record, so the mirror step finds one
        /// only when a parameter of another type has this name. Otherwise it logs a warning, and
        /// the value is held only by the controller.
        /// </summary>
        public void SetObject(string name, UnityEngine.Object value)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                statemachineController.SetObject(name, value);
            }

            ParameterRecord parameterRecord = FindParameter(name);
            if (parameterRecord != null)
            {
                parameterRecord.objectValue = value;
            }
        }

        public void SetObject(int hash, UnityEngine.Object value)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                statemachineController.SetObject(hash, value);
            }

            ParameterRecord parameterRecord = FindParameter(hash);
            if (parameterRecord != null)
            {
                parameterRecord.objectValue = value;
            }
        }

        /// <summary>
        /// Without a controller, Object or GameObject typed parameters have no record to read from,
        /// so the result is null.
        /// </summary>
        public UnityEngine.Object GetObject(string name)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                return statemachineController.GetObject(name);
            }

            ParameterRecord parameterRecord = FindParameter(name);
            if (parameterRecord != null)
            {
                return parameterRecord.objectValue;
            }
            return null;
        }

        public UnityEngine.Object GetObject(int hash)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                return statemachineController.GetObject(hash);
            }

            ParameterRecord parameterRecord = FindParameter(hash);
            if (parameterRecord != null)
            {
                return parameterRecord.objectValue;
            }
            return null;
        }

        /// <summary>
        /// Null is stored as given; a later read without a controller then returns null, just as it
        /// does for a missing parameter.
        /// </summary>
        public void SetInstance(string name, object value)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                statemachineController.SetInstance(name, value);
            }

            ParameterRecord parameterRecord = FindParameter(name);
            if (parameterRecord != null)
            {
                parameterRecord.instanceValue = value;
            }
        }

        public void SetInstance(int hash, object value)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                statemachineController.SetInstance(hash, value);
            }

            ParameterRecord parameterRecord = FindParameter(hash);
            if (parameterRecord != null)
            {
                parameterRecord.instanceValue = value;
            }
        }

        public object GetInstance(string name)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                return statemachineController.GetInstance(name);
            }

            ParameterRecord parameterRecord = FindParameter(name);
            if (parameterRecord != null)
            {
                return parameterRecord.instanceValue;
            }
            return null;
        }

        /// <summary>
        /// Hash form of the instance read, with the same order: controller, then record, then null.
        /// </summary>
        public object GetInstance(int hash)
        {
            StatemachineController statemachineController = GetController();
            if (statemachineController)
            {
                return statemachineController.GetInstance(hash);
            }

            ParameterRecord parameterRecord = FindParameter(hash);
            if (parameterRecord != null)
            {
                return parameterRecord.instanceValue;
            }
            return null;
        }
    }
}
