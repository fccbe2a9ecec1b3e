/*
 * Drives frame-by-frame sprite animation for subclasses, which supply the frame count and redraw
 * the sprite for currentFrame. Awake sets the frame rate and the starting frame. Each OnUpdate
 * adds elapsed time, and once a frame interval has passed it steps the frame one way, applies the
 * wrap mode at either end and calls UpdateSprite. Play, Stop, Pause and Continue only change the
 * shared play flag and the frame index.
 */
using UnityEngine;

[ExecuteInEditMode, AddComponentMenu("")]
public abstract class UIAbstractAnimatedSprite : UISprite
{
	public enum Direction
	{
		Forward,
		Reverse
	}

	[SerializeField]
	protected float fps = 30f;
	public WrapMode wrapeMode = WrapMode.Loop;
	public bool autoStart = true;
	public bool ignoreTimeScale;
	public Direction direction = Direction.Forward;

	protected float time;
	protected float invertedFrameRate;
	protected int currentFrame;
	protected int currentIteration;
	protected Direction initialDirection;

	public abstract int NumTotalFrames { get; }
	protected bool play = true;

	/// <summary>
	/// Returns seconds per frame, not the clip length: 30 fps gives about 0.033.
	/// </summary>
	public float Length
	{
		get { return 1f / fps; }
	}

	private int FirstFrame
	{
		get { return direction == Direction.Reverse ? NumTotalFrames - 1 : 0; }
	}

	private int LastFrame
	{
		get { return direction == Direction.Forward ? NumTotalFrames - 1 : 0; }
	}

	public float FPS
	{
		get { return fps; }
		// Keeps invertedFrameRate in step with fps; an fps of 0 gives infinity, so OnUpdate never
		// advances a frame.
		set
		{
			fps = value;
			invertedFrameRate = 1f / fps;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		initialDirection = direction;
		invertedFrameRate = 1f / fps;
		currentFrame = FirstFrame;
		time = 0f;
		play = autoStart;
		UpdateSprite();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		direction = initialDirection;
		currentFrame = FirstFrame;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnUpdate()
	{
		base.OnUpdate();

		if(play)
		{
			time += !ignoreTimeScale ? Time.deltaTime : Time.unscaledDeltaTime;

			// Time resets to zero rather than carrying the remainder, so at most one frame
			// advances per update.
			if(time >= invertedFrameRate)
			{
				time = 0f;

				currentFrame += direction == Direction.Forward ? 1 : -1;
				if(currentFrame > NumTotalFrames - 1 || currentFrame < 0)
				{
					switch(wrapeMode)
					{
						case WrapMode.Loop:
							currentFrame = FirstFrame;
							break;
						case WrapMode.Once:
							currentFrame = FirstFrame;
							play = false;
							break;
						case WrapMode.ClampForever:
							currentFrame = LastFrame;
							play = false;
							break;
						// With N frames played forward, stepping past N-1 holds N-1 and reverses,
						// then the frames run down to 0; stepping below 0 reverses again and
						// stops, because currentIteration has reached 2. Only Play resets that
						// count.
						case WrapMode.PingPong:
							{
								currentFrame = LastFrame;
								currentIteration++;
								if(currentIteration > 1)
								{
									direction = direction == Direction.Forward ? Direction.Reverse : Direction.Forward;
									play = false;
								}
								else
								{
									direction = direction == Direction.Forward ? Direction.Reverse : Direction.Forward;
								}
							}
							break;
						default:
							currentFrame = FirstFrame;
							play = false;
							break;
					}
				}

				UpdateSprite();
			}
		}
	}

	protected override void OnStart()
	{
		base.OnStart();
		OnEnable();
	}

	protected abstract void UpdateSprite();

	public virtual void Play()
	{
		currentIteration = 0;
		currentFrame = FirstFrame;
		play = true;
	}

	public virtual void Stop()
	{
		currentFrame = FirstFrame;
		UpdateSprite();
		play = false;
	}


	public void Pause()
	{
		play = false;
	}

	public void Continue()
	{
		play = true;
	}
}
