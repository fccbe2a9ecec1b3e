/*
 * Scene component for one clickable object in an enclosure. It owns a single pooled model instance
 * spawned under its transform, and it switches clicks on and off through the model's collider and
 * the UGUI event listener on its own game object. OnEnable shows the settings' model, also in edit
 * mode, while UpdateUnlocked later shows it only for an unlocked record. The controller link, and
 * the record reached through it, are set by InteractableObjectController.
 */
namespace PetHotel.GameLogic.World.Buildings
{
   using elbeRo;
   using elbeRo.Serialization;
   using elbeRo.UI.UGUI;
   using UnityEngine;
   
   [AddComponentMenu("PetHotel/GameLogic/World/Buildings/InteractableObject")]
   [ExecuteInEditMode]
   public class InteractableObject : CachedMonoBehaviour
   {
      public bool IsInteractable
      {
         get
         {
            return isInteractable;
         }
         set
         {
            // The flag is stored so a model spawned later gets the same collider state; the
            // listener belongs to this object's own game object, not to the model.
            isInteractable = value;
            if (cachedCollider)
            {
               cachedCollider.enabled = value;
            }
            var listener = UGUIEventListener.Get(cachedGameObject);
            listener.Interactable = value;
         }
      }
      
      public InteractableObjectSettings Settings
      {
         get { return settings; }
      }
      
      public Enclosure Enclosure { get; private set; }
      
      public InteractableObjectController Controller { get; set; }
      
      public InteractableObjectRecord Record
      {
         get { return Controller ? Controller.Record : null; }
      }
      
      public Camerapoint Camera
      {
         get { return camerapoint; }
      }
      
      public Spawnpoint Spawnpoint
      {
         get { return spawnpoint; }
      }
      
      public bool UseSpawnpoint
      {
         get { return useSpawnpoint; }
      }

      private GameObject Instance
      {
         get
         {
            return instance;
         }
         set
         {
            instance = value;
            // Animator and collider are cached only in play mode, so in the editor the animation
            // calls do nothing and IsInteractable leaves model colliders untouched.
            if (Application.isPlaying)
            {
               if (instance)
               {
                  cachedAnimator = instance.GetComponent<Animator>();
                  cachedCollider = instance.GetComponent<Collider>();
                  if (cachedCollider)
                  {
                     // A freshly spawned model immediately matches the current interactable flag.
                     cachedCollider.enabled = isInteractable;
                  }
               }
               else
               {
                  cachedCollider = null;
                  cachedAnimator = null;
               }
            }
         }
      }
      
      protected override void Awake()
      {
         base.Awake();
         // The owning enclosure is found among the parents once, at Awake.
         Enclosure = GetComponentInParent<Enclosure>();
      }
      
      protected override void OnEnable()
      {
         base.OnEnable();
         if (Application.isPlaying) {
            SceneManager.OnStartLoadLevel += HandleStartLoadLevelEvent;
         }
         // Shows the settings' model whenever the component is enabled, in edit mode as well
         // through ExecuteInEditMode; a controller's UpdateUnlocked may replace or clear it
         // afterwards.
         SetModel(settings ? settings.Model : null);
      }
      
      private void OnDisable()
      {
         if (Application.isPlaying) {
            SceneManager.OnStartLoadLevel -= HandleStartLoadLevelEvent;
         }
      }
      
      public void UpdateUnlocked(bool immediately)
      {
         // The model appears only when a controller with an effectively unlocked record is linked
         // (own, enclosure and building flags all set); otherwise it is removed.
         if (Record && Record.IsUnlocked)
         {
            SetModel(Controller.Record.Settings.Model);
         }
         else
         {
            SetModel(null);
         }
      }
      
      public void SetModel(GameObject modelPrefab)
      {
         // Any current model goes back to the pool first, so at most one instance exists; a null
         // prefab therefore just clears it.
         if (Instance)
         {
            GameObjectPool.ReturnToPool(instance);
            Instance = null;
         }
         if (modelPrefab)
         {
            Instance = GameObjectPool.Instantiate(modelPrefab, parent: cachedTransform, position: cachedTransform.position, rotation: cachedTransform.rotation);
         }
      }
      
      public GameObject GetModel()
      {
         return Instance;
      }
      
      /// <summary>
      /// Does nothing while no model with an Animator is cached, for example before a model is
      /// spawned or in edit mode.
      /// </summary>
      public void TriggerAnimation(string trigger)
      {
         if (cachedAnimator)
         {
            cachedAnimator.SetTrigger(trigger);
         }
      }
      
      public void PlayAnimation(string name)
      {
         if (cachedAnimator)
         {
            cachedAnimator.Play(name);
         }
      }

      // Unity editor data
      
      [SerializeField]
      [HideInInspector]
      [VerifyNotNull]
      private InteractableObjectSettings settings;
      
      [SerializeField]
      [HideInInspector]
      private Camerapoint camerapoint;
      
      [SerializeField]
      [HideInInspector]
      private bool useSpawnpoint;
      
      [SerializeField]
      [HideInInspector]
      private Spawnpoint spawnpoint;
      
      // Internal data
      
      private Animator cachedAnimator;
      
      private Collider cachedCollider;
      
      private GameObject instance;
      
      private bool isInteractable;

      /// <summary>
      /// Releases the model as soon as a level load starts.
      /// </summary>
      private void HandleStartLoadLevelEvent(string sceneName)
      {
         SetModel(null);
      }
   }
}
