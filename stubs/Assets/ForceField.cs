// Stand-in for the force-field shield asset's ForceField (src/DetectHit.cs and
// src/ShieldUvAnimation.cs come with it): plain holder of the shield values DetectHit reads and
// sets; draws nothing (see README).
using UnityEngine;

public class ForceField : MonoBehaviour
{
    public MeshRenderer[] mesh;
    public int i;
    public float armor;
    public float brightnessCollision;
    public Color shieldColor;
    public float mTime;
    public bool hit;
    public bool hit2;
}
