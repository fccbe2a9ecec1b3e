/*
 * Decorative scene object that reacts to a click with a one-second punch tween on its scale, an
 * optional effect where the click hits its own collider, and an optional sound at its transform.
 */
namespace PetHotel.GameLogic.World
{
   using elbeRo;
   using UnityEngine;
   using UnityEngine.EventSystems;
   
   [AddComponentMenu("PetHotel/GameLogic/World/Foliage")]
   public sealed class Foliage: CachedMonoBehaviour, IPointerClickHandler
   {
      [SerializeField]
      private AudioObject sound;
      
      [SerializeField]
      private GameObject effect;
      
      // Unity events
      
      protected override void Awake()
      {
         base.Awake();
         cachedCollider = GetComponent<Collider>();
      }
      
      private void OnDisable()
      {
         // Stops any tweens still running on the transform when the object is disabled.
         Go.killAllTweensWithTarget(cachedTransform);
      }
      
      public void OnPointerClick(PointerEventData eventData)
      {
         Go.to(cachedTransform, 1f, new GoTweenConfig()
            .setEaseType(GoEaseType.Punch)
            .scale(new Vector3(0.05f, 0.025f, 0.025f), true)
         );
         if (effect)
         {
            PlayEffect(effect, eventData.position);
         }
         if (sound)
         {
            AudioManager.Play(sound, cachedTransform);
         }
      }
      
      // Privates
      
      private void PlayEffect(GameObject effect, Vector2 position)
      {
         if (effect && cachedCollider)
         {
            // Casts a ray from the main camera through the click's screen position and tests only
            // this object's collider; if the ray misses it, no effect spawns.
            var ray = Camera.main.ScreenPointToRay(position);
            RaycastHit hit;
            if (cachedCollider.Raycast(ray, out hit, Mathf.Infinity))
            {
               var goEffect = GameObjectPool.Instantiate(effect, position: hit.point);
            }
         }
      }

      private Collider cachedCollider;
   }
}
