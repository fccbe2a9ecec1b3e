/*
 * Base asset for a placeholder in quest text: it holds the token string and supplies either a
 * constant or the value of a named public property read at run time. Subclasses choose between the
 * two paths through the constant flag. The property path looks on the goal record first and then
 * on the goal asset.
 */
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;
using System;
using System.Reflection;
using UnityEngine;

namespace PetHotel.GameLogic.Quests.Tokens
{
    public abstract class AbstractToken : ScriptableObject
    {
        [SerializeField]
        private string token;
        [SerializeField]
        [HideInInspector]
        private QuestSettings parent;
        [SerializeField]
        [HideInInspector]
        private AbstractQuestGoal targetGoal;
        [SerializeField]
        [HideInInspector]
        private string propertyName;
        [SerializeField]
        [HideInInspector]
        protected bool constant = true;

        public string Token
        {
            get
            {
                return token;
            }
        }
        public string PropertyName
        {
            get
            {
                return propertyName;
            }
        }
        public AbstractQuestGoal TargetGoal
        {
            get
            {
                return targetGoal;
            }
        }


        protected virtual void OnEnable()
        {
            // Keeps token assets out of the hierarchy view.
            hideFlags = HideFlags.HideInHierarchy;
        }

        public abstract string GetValue(QuestGoalRecord record);

        protected string GetPropertyValue(QuestGoalRecord record)
        {
            // PropertyName must be non-null for this lookup, and the record's runtime type is
            // searched, so properties declared on subclasses count.
            PropertyInfo property = record.GetType().GetProperty(PropertyName, BindingFlags.Instance | BindingFlags.Public);
            if (property != null)
            {
                return Convert.ToString(property.GetGetMethod().Invoke(record, null));
            }

            property = TargetGoal.GetType().GetProperty(PropertyName, BindingFlags.Instance | BindingFlags.Public);
            if (property != null)
            {
                return Convert.ToString(property.GetGetMethod().Invoke(TargetGoal, null));
            }

            // Null when neither type has a public instance property with that name.
            return null;
        }
    }
}
