/*
 * Runs endless pulse loops of Go tweens on a transform, either a punch scale (wobble) or a punch
 * shake, with a random delay before each pulse. Each loop is a Coroutine that starts one tween,
 * waits for its onComplete, then starts the next. The current tween per transform is kept in a
 * static dictionary so the Stop methods can rewind and destroy it. The Stop methods also run when
 * the coroutine completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PetHotel.Extensions
{
    public static class TransformExtension
    {
        /// <summary>
        /// Holds one tween per transform and loop kind, and entries leave only through the Stop
        /// methods.
        /// </summary>
        private static Dictionary<Transform, GoTween> activeWobbleTweens = new Dictionary<Transform, GoTween>();
        private static Dictionary<Transform, GoTween> activeShakeTweens = new Dictionary<Transform, GoTween>();
        /// <summary>
        /// This delay range is used when no frequency is given, so each pulse waits a value drawn
        /// from 2 to 5 before starting.
        /// </summary>
        private static readonly MinMaxFloat defaultFrequency = new MinMaxFloat(2f, 5f);


        public static Coroutine WobbleLoop(this Transform transform, Vector3 strength, float time = 2f, MinMaxFloat? randomFreqency = null)
        {
            var coroutine =  Coroutine.Create(WobbleLoopInternal(transform, strength, time, randomFreqency.HasValue? randomFreqency.Value : defaultFrequency));
            // callback
            coroutine.OnJobComplete += (wasKilled) =>
            {
                // Whenever the job completes, killed or not, the transform's current wobble tween
                // is rewound and removed.
                StopWobbleLoop(transform);
            };

            return coroutine;
        }

        public static Coroutine ShakeLoop(this Transform transform, Vector3 strength, float time = 2f, GoShakeType shakeType = GoShakeType.Eulers, MinMaxFloat? randomFreqency = null)
        {
            var coroutine = Coroutine.Create(ShakeLoopInternal(transform, strength, time, shakeType, randomFreqency.HasValue
                ? randomFreqency.Value
                : defaultFrequency));
            // callback
            coroutine.OnJobComplete += (wasKilled) =>
            {
                StopShakeLoop(transform);
            };

            return coroutine;
        }

        public static void StopWobbleLoop(this Transform transform)
        {
            GoTween tween = null;
            if(activeWobbleTweens.TryGetValue(transform, out tween))
            {
                // Rewind to the start before destroying, so a pulse stopped halfway does not leave
                // the transform scaled or rotated.
                tween.goTo(0f);
                tween.destroy();
                activeWobbleTweens.Remove(transform);
            }
        }

        public static void StopShakeLoop(this Transform transform)
        {
            GoTween tween = null;
            if (activeShakeTweens.TryGetValue(transform, out tween))
            {
                tween.goTo(0f);
                tween.destroy();
                activeShakeTweens.Remove(transform);
            }
        }

        private static IEnumerator WobbleLoopInternal(Transform transform, Vector3 strength, float time, MinMaxFloat randomFreqency)
        {
            // Clear any tween an earlier wobble left on this transform before its dictionary entry
            // is overwritten.
            StopWobbleLoop(transform);

            bool tweening = false;
            while (true)
            {
                // Yield one frame at a time until the previous pulse's onComplete resets the flag,
                // so pulses never overlap.
                while (tweening)
                    yield return null;

                tweening = true;
                // For example, with time 2 and a drawn delay of 3, the pulse starts 3 after launch
                // and ends at 5, and then the next delay is drawn.
                activeWobbleTweens[transform] = Go.to(transform, time,
                    new GoTweenConfig()
                    .setDelay(randomFreqency.RandomRange())
                    .setEaseType(GoEaseType.Punch)
                    .scale(strength, true)
                    .onComplete(t =>
                    {
                        tweening = false;
                    }));
            }
        }

        private static IEnumerator ShakeLoopInternal(Transform transform, Vector3 strength, float time, GoShakeType shakeType, MinMaxFloat randomFreqency)
        {
            StopShakeLoop(transform);

            bool tweening = false;
            while (true)
            {
                while (tweening)
                    yield return null;

                tweening = true;
                activeShakeTweens[transform] = Go.to(transform, time,
                    new GoTweenConfig()
                    .setDelay(randomFreqency.RandomRange())
                    .setEaseType(GoEaseType.Punch)
                    .shake(strength, shakeType)
                    .onComplete(t =>
                    {
                        // Rewind the finished shake to its start so each pulse begins from the
                        // original pose.
                        t.goTo(0);
                        tweening = false;
                    }));
            }
        }
    }
}
