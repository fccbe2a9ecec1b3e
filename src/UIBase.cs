/*
 * A base UI component that gathers its child transition components on first request and shares one
 * UIRoot found among its parents. Awake and OnEnable each set the static Root only while it is
 * missing, and a destroyed root counts as missing. OnEnable then calls DoReset, which subclasses
 * override to restore their state on every enable.
 */
using UnityEngine;

[AddComponentMenu("")]
[System.Obsolete("This will be removed sooner later, please don't use it anymore. Inherit from ITransitionContainer")]
public class UIBase : CachedMonoBehaviour, IUIBase, IReset, elbeRo.UI.Transition.ITransitionContainer
{
    private elbeRo.UI.Transition.AbstractTransition[] transitionsDoNotUseDirectly;
    public virtual elbeRo.UI.Transition.AbstractTransition[] Transitions
    {
        get
        {
            // Filled only once and includes inactive children; transitions added later are not
            // seen.
            if (transitionsDoNotUseDirectly == null)
            {
                transitionsDoNotUseDirectly = GetComponentsInChildren<elbeRo.UI.Transition.AbstractTransition>(true);
            }

            return transitionsDoNotUseDirectly;
        }
    }
    Coroutine tweenCoroutine;

	public static UIRoot Root { get; private set; }

    protected override void Awake()
	{
        base.Awake();

        // Automatically assign UIRoot component if it has not been done yet
        if (!Root)
        {
            Root = gameObject.GetComponentInParents<UIRoot>();
        }
    }

	protected override void OnEnable()
	{
        base.OnEnable();

        // Automatically assign UIRoot component if it has not been done yet
        if (!Root)
        {
            Root = gameObject.GetComponentInParents<UIRoot>();
        }

        DoReset();
    }

    protected virtual void OnDisable()
    {
    }

    public virtual void DoReset()
    {
    }
}
