// Stand-in for the Camera Shake plug-in's ThinksquirrelSoftware.Utilities.CameraShake: a script on a camera;
// Shake() shakes every enabled one for a moment and puts it back.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ThinksquirrelSoftware.Utilities
{
    public class CameraShake : MonoBehaviour
    {
        static readonly List<CameraShake> shakers_ = new List<CameraShake>();
        public float amount = 0.1f, duration = 0.3f;

        void OnEnable() { shakers_.Add(this); }
        void OnDisable() { shakers_.Remove(this); }

        public static void Shake()
        {
            foreach (CameraShake s in shakers_.ToArray()) s.StartCoroutine(s.Shaking());
        }

        IEnumerator Shaking()
        {
            Vector3 rest = transform.localPosition;
            for (float t = 0; t < duration; t += Time.deltaTime)
            {
                transform.localPosition = rest + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
                yield return null;
            }
            transform.localPosition = rest;
        }
    }
}
