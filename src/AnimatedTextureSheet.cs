/*
 * Plays a flipbook from a texture sheet that is width frames across and height frames down. It
 * sets the shared material's texture scale to one frame and moves its offset one frame at a time.
 * Awake derives the frame size, the seconds per frame and the frame count from the serialized
 * fields, then shows frame 0. Update advances a frame each time the accumulated time reaches the
 * frame period and applies the wrap mode at the end. UpdateFrame turns the frame index into a
 * column and row, and UpdateUVs writes them to the material.
 */
using UnityEngine;

[AddComponentMenu("ELBERO/Animation/AnimatedTextureSheet")]
public class AnimatedTextureSheet : CachedMonoBehaviour
{
    [SerializeField]
    private float fps = 30.0f;

    public WrapMode wrapeMode = WrapMode.Loop;
    public bool autoStart = true;

    [SerializeField]
    private int height = 1;

    /// <summary>
    /// Set only in Awake as width times height, so changing Width or Height afterwards leaves the
    /// old count.
    /// </summary>
    private int numTotalFrames;

    [SerializeField]
    private int width = 1;

    private int currentFrame;
    private Vector2 frame;
    private Vector2[] originalUVs;
    private bool play = true;
    /// <summary>
    /// Fraction of the texture that one frame covers on each axis; for example, a sheet 4 wide
    /// gives x = 0.25.
    /// </summary>
    private Vector2 size = Vector2.one;
    private float time;
    /// <summary>
    /// Seconds per frame; an fps of 30 gives about 0.0333.
    /// </summary>
    private float invertedFrameRate;

    private Renderer cachedRenderer;

    public float FPS
    {
        get { return fps; }
        set
        {
            fps = value;
            invertedFrameRate = 1.0f / fps;
        }
    }

    public int Height
    {
        get { return height; }
        set
        {
            height = value;
            size.y = 1.0f / height;
        }
    }

    public int Width
    {
        get { return width; }
        set
        {
            width = value;
            size.x = 1.0f / width;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        cachedRenderer = GetComponent<Renderer>();

        invertedFrameRate = 1.0f / FPS;
        size.x = 1.0f / width;
        size.y = 1.0f / height;

        numTotalFrames = width * height;
        currentFrame = 0;
        time = 0;
        play = autoStart;
        frame = Vector2.zero;
        UpdateFrame();
    }

    public void Update()
    {
        if (play)
        {
            time += Time.deltaTime;

            // Time is reset to zero rather than reduced by the period, so leftover time is dropped
            // and at most one frame advances per Update.
            if (time >= invertedFrameRate)
            {
                time = 0;
                currentFrame++;
                if (currentFrame > numTotalFrames - 1)
                {
                    // Loop restarts at frame 0, Once goes back to frame 0 and stops, ClampForever
                    // stops on the last frame, and any other mode acts like Once.
                    switch (wrapeMode)
                    {
                        case WrapMode.Loop:
                            currentFrame = 0;
                            break;
                        case WrapMode.Once:
                            currentFrame = 0;
                            play = false;
                            break;
                        case WrapMode.ClampForever:
                            currentFrame = numTotalFrames - 1;
                            play = false;
                            break;
                        default:
                            currentFrame = 0;
                            play = false;
                            break;
                    }
                }
                UpdateFrame();
            }
        }
    }

    private void UpdateFrame()
    {
        // Frames run left to right, then row by row; for example, frame 6 in a 4 by 4 sheet gives
        // u = 2 and v = 1, so frame becomes (0.5, 0.25).
        int u = currentFrame % width;
        int v = (currentFrame - u) / width;

        frame.x = u / (float)width;
        frame.y = v / (float)height;

        UpdateUVs(false);
    }

    private void UpdateUVs(bool force)
    {
        Vector2 offset = frame;
        // The row is flipped against the V axis: a frame.y of 0.25 in a sheet 4 high becomes an
        // offset of 0.5, the bottom of that row.
        offset.y = 1.0f - frame.y - size.y;

        cachedRenderer.sharedMaterial.mainTextureScale = size;
        cachedRenderer.sharedMaterial.mainTextureOffset = offset;
    }

    public void Play()
    {
        // Resumes from the current frame without resetting it or the timer.
        play = true;
    }
}
