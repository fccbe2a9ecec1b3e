// Stands in for the GoKit tween library (not in the tree): AbstractTweenProperty, the base of the values a tween drives.
/// <summary>
/// One value of a tween's target that the tween drives. The tween calls init when the property is added,
/// prepareForUse the first time it sets its target (so the start value is the target's value then), and tick
/// with the eased progress on every step. Callers may call prepareForUse again to take the target's current
/// value as the new start.
/// </summary>
public abstract class AbstractTweenProperty
{
	protected GoTween _ownerTween;
	protected bool _isRelative;
	protected bool _isFrom;

	protected AbstractTweenProperty() { }

	protected AbstractTweenProperty(bool isRelative)
	{
		_isRelative = isRelative;
	}

	/// <summary>False if the property cannot drive this target (a transform property on a non-Transform, say).</summary>
	public virtual bool validateTarget(object target)
	{
		return target != null;
	}

	public virtual void init(GoTween owner)
	{
		_ownerTween = owner;
	}

	/// <summary>Makes the given value the start and the target's current value the end (Go.from).</summary>
	public virtual void setIsFrom()
	{
		_isFrom = true;
	}

	/// <summary>Reads the target's current value as the start and works out the end from it.</summary>
	public abstract void prepareForUse();

	/// <summary>Sets the target to the value at the given eased progress (0 the start, 1 the end; it may overshoot).</summary>
	public abstract void tick(float easedTime);
}
