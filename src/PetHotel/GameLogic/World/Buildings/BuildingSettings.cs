/*
 * Asset describing a building type: its target animal, images, localized name and description
 * keys, unlock flags and costs, enclosure settings, food and treat items, and an in-app purchase
 * item. As a StatemachineController, its root graph is the BuildingStatemachine holding the
 * upgrade states. Two breadth-first searches walk that graph, either forwards to transition
 * destinations or backwards to transition sources. Both searches share the visited list, queue and
 * transition cache fields, so a predicate that starts another search on the same asset would
 * disturb the running one.
 */
using System;
using System.Collections.Generic;
using elbeRo;
using elbeRo.Attributes;
using elbeRo.Database;
using elbeRo.Graphs;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using PetHotel.Platform.IAP;
using UnityEngine;
using UnityEngine.Serialization;

namespace PetHotel.GameLogic.World.Buildings
{
	public sealed class BuildingSettings : StatemachineController, IIdAsset
	{
		#region Constants
		public static readonly string	InvalidId = "InvalidId";
		#endregion



		#region Members
		/// <summary>
		/// Starts as InvalidId until set on the asset, and is exposed as Id.
		/// </summary>
		[SerializeField]
		[VerifyNotNullOrEmpty]
		[HideInInspector]
		private string					id = InvalidId;
		[SerializeField]
		[Header("Target Animal")]
		private AnimalType				animalType = AnimalType.Dog;
		[SerializeField]
		[Preview(typeof(Sprite))]
		private Sprite						image;
		[SerializeField]
		[Preview(typeof(Sprite))]
		private Sprite						animalTypeIcon;
		[SerializeField]
		[LocalizedString]
		private string						buildingName;
		[SerializeField]
		[LocalizedString]
		private string						description;
		/// <summary>
		/// Copied into a new BuildingRecord as its initial unlock flag; while it is set, the
		/// inspector hides the cost and A/B fields below.
		/// </summary>
		[SerializeField]
		private bool						isUnlocked;
		[SerializeField]
		private bool						isUnlockedInPremium;
		[SerializeField]
		[HideIf("isUnlocked", true)]
		private int							unlockCosts;
		[SerializeField]
		[HideIf("isUnlocked", true)]
		private int							unlockFullCosts;
		[SerializeField]
		[HideIf("isUnlocked", true)]
		private bool						useAbTesting;

		[SerializeField]
		[VerifyContiguous]
		[HideInInspector]
		private List<EnclosureSettings>		enclosures;

		[SerializeField]
		private ItemSettings				foodItem;
		[SerializeField]
		private ItemSettings				treatItem;

		[SerializeField]
		private IAPItemSettings				iapItem;
		
		/// <summary>
		/// Search state reused by both breadth-first methods and cleared at the start of each
		/// search. These private fields carry no SerializeField, so Unity does not store them.
		/// </summary>
		private List<INode>					visited = new List<INode>();
		private Queue<INode>				queue = new Queue<INode>();
		
		private IList<elbeRo.Graphs.ITransition>			cachedTransitions = new List<elbeRo.Graphs.ITransition>();
		#endregion



		#region Properties
		public AnimalType					AnimalType
		{
			get
			{
				return animalType;
			}
		}

		public bool							IsUnlocked
		{
			get
			{
				return isUnlocked;
			}
		}

		public List<EnclosureSettings>		Enclosures
		{
			get
			{
				return enclosures;
			}
		}

		public int							UnlockCosts
		{
			get
			{
				return unlockCosts;
			}
		}
		
		/// <summary>
		/// The root graph cast to BuildingStatemachine, or null when the root is another graph
		/// type.
		/// </summary>
		public BuildingStatemachine			BuildingStatemachine
		{
			get
			{
				return rootGraph as BuildingStatemachine;
			}
		}

		public string						Id
		{
			get
			{
				return id;
			}
		}

		public ItemSettings					FoodItem
		{
			get
			{
				return foodItem;
			}
		}

		public ItemSettings					TreatItem
		{
			get
			{
				return treatItem;
			}
		}

		public Sprite						Image
		{
			get
			{
				return image;
			}
		}

		public string						BuildingName
		{
			get
			{
				return buildingName;
			}
		}

		public string						Description
		{
			get
			{
				return description;
			}
		}

		public Sprite						AnimalTypeIcon
		{
			get
			{
				return animalTypeIcon;
			}
		}

		public IAPItemSettings				IAPItem
		{
			get
			{
				return iapItem;
			}
		}

		public bool							UseAbTesting
		{
			get
			{
				return useAbTesting;
			}
		}
		#endregion



		#region Unity
		protected override void			OnEnable()
		{
			base.OnEnable();

			// An asset loaded without this list gets an empty one, so the lookups can loop over
			// it.
			if (enclosures == null)
			{
				enclosures = new List<EnclosureSettings>();
			}
		}
		#endregion



		#region Functions
		public EnclosureSettings		GetEnclosureSettingsById(string enclosureId)
		{
			for (int i = enclosures.Count, j = 0; j < i; ++j)
			{
				var enclosureSettings = enclosures[j];

				// Null entries are skipped; the first id match is returned, otherwise null.
				if (enclosureSettings && enclosureSettings.Id == enclosureId)
				{
					return enclosureSettings;
				}
			}

			return null;
		}

		/// <summary>
		/// Tests the start node first, then the other nodes in order of transition distance,
		/// following each transition to its Destination. A node is marked visited when it is
		/// queued, so each node is queued once even in cycles. Returns the first match, or null.
		/// </summary>
		public INode					BreadthFirst(INode startNode, Predicate<INode> predicate)
		{
			visited.Clear();
			queue.Clear();

			queue.Enqueue(startNode);
			visited.Add(startNode);

			while (queue.Count > 0)
			{
				INode node = queue.Dequeue();

				if (predicate(node))
				{
					return node;
				}

				cachedTransitions.Clear();

				Statemachine.GetTransitionsFromNode(cachedTransitions, node);

				for (int i = 0; i < cachedTransitions.Count; ++i)
				{
					INode dest = cachedTransitions[i].Destination;

					if (!visited.Contains(dest))
					{
						queue.Enqueue(dest);
						visited.Add(dest);
					}
				}
			}
			
			return null;
		}

		public INode					BreadthFirstBottomUp(INode startNode, Predicate<INode> predicate)
		{
			visited.Clear();
			queue.Clear();

			queue.Enqueue(startNode);
			visited.Add(startNode);
			
			while (queue.Count > 0)
			{
				INode node = queue.Dequeue();
				
				if (predicate(node))
				{
					return node;
				}
				
				cachedTransitions.Clear();

				// Example: for L0 → L1 → L2, starting at L2 with a predicate for another
				// UpgradeState, L2 fails, L1 is queued from the transition into L2 and is
				// returned.
				Statemachine.GetTransitionsToNode(cachedTransitions, node);

				for (int i = 0; i < cachedTransitions.Count; ++i)
				{
					INode dest = cachedTransitions[i].Source;

					// Could be the end node with no destination (null), skip it
					if (dest != null && !visited.Contains(dest))
					{
						queue.Enqueue(dest);
						visited.Add(dest);
					}
				}
			}
			
			return null;
		}

		/// <summary>
		/// BuildingName holds a key that Localizer resolves to text.
		/// </summary>
		public string					GetLocalizedName()
		{
			return Localizer.Get(BuildingName);
		}

		public string					GetLocalizedDescription()
		{
			return Localizer.Get(Description);
		}
		#endregion
	}
}
