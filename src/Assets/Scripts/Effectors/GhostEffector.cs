/*
 * Timed invulnerability: the colliders under the grandparent are moved to the "Immortal" layer and
 * the renderer blinks until the base timer ends, then the "Husky" layer and visibility are
 * restored.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Effectors
{
    public class GhostEffector : HuskyEffector
    {
        private Text _timeText;
        private List<Collider> colliders;
        private SoundInvoker soundInvoker;

        public SkinnedMeshRenderer mRenderer;
        private Color tempColor;

        private Coroutine routine;

        private void Awake()
        {
            soundInvoker = GetComponent<SoundInvoker>();
        }

        public override void DoEffect(float duration)
        {
            base.DoEffect(duration);

            soundInvoker.PlaySound();

            // The collider list is gathered on the first activation and reused afterwards.
            if (colliders == null)
                colliders = transform.parent.parent.GetComponentsInChildren<Collider>().ToList();

            colliders.ForEach(x => x.gameObject.layer = LayerMask.NameToLayer("Immortal"));

            // A blink still running from an earlier pickup is stopped, so only one toggles.
            if (routine != null)
                StopCoroutine(routine);
            routine = StartCoroutine(Blink(duration));
        }

        /// <summary>
        /// Toggles visibility every 0.2 s for time / 0.2 steps, e.g. 3 s gives 15 toggles, then
        /// leaves the renderer visible; WaitForSeconds follows scaled time.
        /// </summary>
        private IEnumerator Blink(float time)
        {
            for (int i = 0; i < time / 0.2f; ++i)
            {
                mRenderer.enabled = !mRenderer.enabled;

                yield return new WaitForSeconds(0.2f);
            }

            mRenderer.enabled = true;
        }

        protected override void DisableEffect()
        {
            base.DisableEffect();
            // Stopping the blink first keeps it from hiding the renderer again after visibility is
            // restored below.
            this.StopCoroutine(routine);

            colliders.ForEach(x => x.gameObject.layer = LayerMask.NameToLayer("Husky"));

            mRenderer.enabled = true;
        }
    }
}
