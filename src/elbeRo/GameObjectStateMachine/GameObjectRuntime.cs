/*
 * Unity component that builds a Runtime from the assigned controller in Awake, binds "Self" to its
 * own game object, and starts it. It then forwards Update, FixedUpdate, LateUpdate and animator IK
 * calls to that runtime. On destroy the runtime is disposed, except while the application is
 * shutting down.
 */
using UnityEngine;

namespace elbeRo.GameObjectStateMachine
{
	public sealed class GameObjectRuntime : CachedMonoBehaviour 
	{
		[SerializeField]
		GameObjectController controller = null;
		
		Runtime runtime = null;
		
		public Runtime Runtime
		{
			get 
			{
				return runtime;
			}
		}
		
		public GameObjectController Controller
		{
			get 
			{
				return controller;
			}
		}
		
		protected override void Awake() 
		{
			base.Awake();
			
			//Create object runtime object
			runtime = new Runtime(controller, gameObject);
			
			//Initialize self object
			runtime.Controller.SetObject("Self", gameObject);
			
			//Initialize ticks
			runtime.Start();
		}
		
		void OnDestroy()
		{
			if(!IsApplicationShuttingDown)
			{
				if(runtime != null)
				{
					runtime.Dispose();
				}
			}
		}
		
		void Update()
		{
			if(runtime != null)
			{
				runtime.Update();
			}
		}
		
		void FixedUpdate()
		{
			if(runtime != null)
			{
				runtime.FixedUpdate();
			}
		}
		
		void LateUpdate()
		{
			if(runtime != null)
			{
				runtime.LateUpdate();
			}
		}
		
		void OnAnimatorIK(int layer)
		{
			if(runtime != null)
			{
				runtime.OnAnimatorIK(layer);
			}
		}
	}
}
