/*
 * Scene singleton holding a rectangle in its transform's local space. WorldPoints maps the
 * rectangle's four corners into world space each time it is read. OnStart sets the object root to
 * this transform when none was assigned.
 */
namespace PetHotel.GameLogic.World
{
    using elbeRo.Extensions;
    using UnityEngine;

    public sealed class WorldBounds : WeakMonoBehaviourSingleton<WorldBounds>
    {
        [SerializeField]
        Transform uiRoot;

        [SerializeField]
        Transform objectRoot;

        [SerializeField]
        Rect bounds;

        public Rect LocalBounds {
            get { return bounds; }
        }

        public Vector3[] WorldPoints {
            get {
                var m = transform.localToWorldMatrix;
                // Allocates a new array on each read, filled from GetLocalRectPoint for indices 0
                // to 3.
                var boundsPoints = new Vector3[4];
                for (int i = 0; i < 4; ++i)
                {
                    boundsPoints[i] = m.MultiplyPoint(bounds.GetLocalRectPoint(i));
                }

                return boundsPoints;
            }
        }

        protected override void OnStart()
        {
            base.OnStart();

            if (objectRoot == null)
            {
                objectRoot = cachedTransform;
            }
        }
    }
}
