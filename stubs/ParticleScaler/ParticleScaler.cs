// Stand-in for the ParticleScaler plug-in script: keeps the scale that its model's particle effects are drawn at.
using UnityEngine;

public class ParticleScaler : MonoBehaviour
{
    public float particleScale = 1f;
}
