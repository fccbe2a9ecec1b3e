using UnityEngine;

namespace elbeRo
{
	/// <summary>
	/// Used to pass the dragging event to a parent scroll view from the children.
	/// </summary>
	[AddComponentMenu("elbeRo/UI/Scroll ScrollView")]
	public class UIScrollScrollView : CachedMonoBehaviour
	{
		[SerializeField]
		public UIScrollView scrollView;
		
		UIScrollView mScroll;
		bool mAutoFind = false;
		bool mStarted = false;

		/// <summary>
		/// Cache the event listener.
		/// </summary>
		void Start () 
		{
			mStarted = true;
			FindScrollView();
		}

        protected override void OnEnable () 
		{
			base.OnEnable();

            // Searches again only after Start. It does so only when the view was auto-found or
            // nothing is cached, so a view set in the inspector that differs from the parent is
            // kept.
            if (mStarted && (mAutoFind || mScroll == null))
            {
				FindScrollView();
			}
		}

		/// <summary>
		/// Find the scroll view parent.
		/// </summary>
		void FindScrollView()
		{
            // Scroll view always takes the .parent over .source, if it was not specifically set
            UIScrollView sv = NGUITools.FindInParents<UIScrollView>(cachedTransform);

            // Replaces the view only when it is unset, or when it was auto-found and the parent
            // has since changed. A set view equal to the parent becomes auto-found, so it follows
            // later reparenting.
            if (scrollView == null || (mAutoFind && sv != scrollView))
            {
				scrollView = sv;
				mAutoFind = true;
			}
            else if (scrollView == sv)
            {
				mAutoFind = true;
			}
			mScroll = scrollView;
		}

		/// <summary>
		/// Pass on the event to the scroll view.
		/// </summary>
		void OnScroll	(float delta)
		{
			// Forwards the delta only while this component is active and the content overflows on
			// a movable axis.
			if (scrollView && NGUITools.GetActive(this) && ShouldMove(scrollView))
				scrollView.Scroll(delta);
		}

		/// <summary>
		/// Determine if the scroll view should be allowed to move or not.
		/// </summary>
		bool ShouldMove (UIScrollView scrollView) 
		{
			if (!scrollView.disableDragIfFits)
				return true;

			Vector4 clip = scrollView.panel.finalClipRegion;
			Bounds b = scrollView.bounds;

			// A zero clip size counts as unclipped, and the full screen size is used. Otherwise
			// this is the half-extent: clip.z 400 gives 200, so content from clip.x-200 to
			// clip.x+200 fits.
			float hx = (clip.z == 0f) ? Screen.width  : clip.z * 0.5f;
			float hy = (clip.w == 0f) ? Screen.height : clip.w * 0.5f;

			if (scrollView.canMoveHorizontally) {
				if (b.min.x < clip.x - hx)	return scrollView.shouldMoveHorizontally;
				if (b.max.x > clip.x + hx)	return scrollView.shouldMoveHorizontally;
			}

			if (scrollView.canMoveVertically) {
				if (b.min.y < clip.y - hy)	return scrollView.shouldMoveVertically;
				if (b.max.y > clip.y + hy)	return scrollView.shouldMoveVertically;
			}
			// The content fits inside the clip on every axis it can move along.
			return false;
		}
	}
}
