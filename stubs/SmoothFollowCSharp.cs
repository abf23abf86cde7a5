// Stand-in for the follow-camera script: it only holds the view that the driving scenes set.
using UnityEngine;

public class SmoothFollowCSharp : MonoBehaviour
{
    public float distance;
    public float height;
}
