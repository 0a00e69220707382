/*
 * Static hit tests that pick which components lie inside a forward rectangle, a forward sector or
 * a plain radius around an origin. An editor gizmo draws the rectangle or sector for this object's
 * transform and marks the target with a small sphere when it falls inside. The rectangle tests
 * rotate each offset into a frame where the origin faces world +Z, then check an axis-aligned
 * rectangle on the XZ plane. The sector tests compare squared distance, and the angle between the
 * origin's rotation and the direction to the input. Each test has a list form that keeps matching
 * inputs in order and a single-input form returning bool.
 */
using System.Collections.Generic;
using UnityEngine;

public class RangeUtility : MonoBehaviour {

    /// <summary>
    /// Object tested and marked by the gizmo; with no target, nothing is drawn.
    /// </summary>
    public Transform target;

    /// <summary>
    /// False draws and tests the rectangle from width and height; true uses the sector's range and
    /// angle.
    /// </summary>
    public bool isRangeTest = false;
    public float width = 2.0f;
    public float height = 4.0f;
    public float range = 4.0f;
    /// <summary>
    /// Full opening in degrees; each sector edge sits at half of it from forward.
    /// </summary>
    public float angle = 50.0f;

    private void OnDrawGizmos() {

        if(target != null) {

            List<Transform> list = new List<Transform>() { target };

            if (!this.isRangeTest) {
                Rect rect = new Rect((this.transform.position + Vector3.right * width * -0.5f).x, this.transform.position.z, width, height);                
                // Outline: a back edge across the origin, two side edges reaching height forward,
                // then the front edge.
                Gizmos.DrawLine(this.transform.position + this.transform.right * width * 0.5f,
                                this.transform.position + this.transform.right * width * -0.5f);
                Gizmos.DrawLine(this.transform.position + this.transform.right * width * 0.5f,
                                this.transform.position + this.transform.right * width * 0.5f + this.transform.forward * height);
                Gizmos.DrawLine(this.transform.position + this.transform.right * width * -0.5f,
                                this.transform.position + this.transform.right * width * -0.5f + this.transform.forward * height);
                Gizmos.DrawLine(this.transform.position + this.transform.right * width * 0.5f + this.transform.forward * height,
                                this.transform.position + this.transform.right * width * -0.5f + this.transform.forward * height);

                List<Transform> containsList = RangeUtility.GetRectContains(width, height, this.transform, list);                
                if (RangeUtility.GetRectContains(width, height, this.transform, target)) Gizmos.DrawWireSphere(target.position, 0.1f);

            }
            else {
                // Centre line plus two edges at plus and minus half the angle, turned about world
                // up; the arc between them is not drawn.
                Gizmos.DrawLine(this.transform.position + this.transform.forward * range, this.transform.position);
                Gizmos.DrawLine(this.transform.position + Quaternion.AngleAxis(angle * 0.5f, Vector3.up) * this.transform.forward * range, this.transform.position);
                Gizmos.DrawLine(this.transform.position + Quaternion.AngleAxis(angle * -0.5f, Vector3.up) * this.transform.forward * range, this.transform.position);

                List<Transform> containsList = RangeUtility.GetSectorContains(range, angle, this.transform, list);                
                if (RangeUtility.GetSectorContains(range, angle, this.transform, target)) Gizmos.DrawWireSphere(target.position, 0.1f);
            }
        }
    }

    /// <summary>
    /// The rectangle starts at the origin, reaches height units ahead and width/2 to each side.
    /// Rect.Contains includes the lower edges and excludes the upper ones, and height differences
    /// are ignored. Example: with width 2 and height 4, and the origin at (0,0,0) facing +Z, an
    /// input at (0.5,0,3) is kept and one at (0,0,-1) is not.
    /// </summary>
    public static List<T> GetRectContains<T>(float width, float height, T origin, List<T> inputs, bool bReverse = false) where T : Component {

        List<T> resultList = new List<T>();

        Rect rect = new Rect((origin.transform.position + Vector3.right * width * -0.5f).x, origin.transform.position.z, width, height);
        Quaternion rot = Quaternion.identity;
        // Maps the origin's forward onto world +Z, so offsets along forward land on +Z. With
        // bReverse, backward is mapped instead, which places the rectangle behind the origin.
        if (bReverse) rot = Quaternion.FromToRotation(-origin.transform.forward, Vector3.forward);
        else rot = Quaternion.FromToRotation(origin.transform.forward, Vector3.forward);

        for (int i = 0; i < inputs.Count; i++) {

            T input = inputs[i];
            Vector3 dir = input.transform.position - origin.transform.position;
            // Adding the origin back keeps the rotated point in world coordinates, matching the
            // rectangle placed at the origin's world position.
            Vector3 result = origin.transform.position + rot * dir;

            if (rect.Contains(new Vector2(result.x, result.z))) {
                resultList.Add(input);
            }
        }

        return resultList;
    }

    /// <summary>
    /// Single-input form of the same rectangle test.
    /// </summary>
    public static bool GetRectContains(float width, float height, Component origin, Component input, bool bReverse = false) {

        Rect rect = new Rect((origin.transform.position + Vector3.right * width * -0.5f).x, origin.transform.position.z, width, height);
        Quaternion rot = Quaternion.identity;
        if (bReverse) rot = Quaternion.FromToRotation(-origin.transform.forward, Vector3.forward);
        else rot = Quaternion.FromToRotation(origin.transform.forward, Vector3.forward);
        Vector3 dir = input.transform.position - origin.transform.position;
        Vector3 result = origin.transform.position + rot * dir;

        return rect.Contains(new Vector2(result.x, result.z));
    }

    /// <summary>
    /// Keeps inputs within range, inclusive and compared as squares to avoid a square root, whose
    /// direction lies within angle/2 of the origin's facing. Example: with range 4 and angle 50, an
    /// input 3 units away and 20 degrees off forward is kept, and one at 30 degrees is not.
    /// Quaternion.Angle compares whole rotations, so height difference and any pitch or roll of the
    /// origin add to the measured angle.
    /// </summary>
    public static List<T> GetSectorContains<T>(float range, float angle, T origin, List<T> inputs, bool bReverse = false) where T : Component {

        List<T> resultList = new List<T>();

        for (int i = 0; i < inputs.Count; i++) {

            T input = inputs[i];
            Vector3 dir = input.transform.position - origin.transform.position;

            if (bReverse) {
                // The origin is turned 180 degrees about its own up axis, so the sector opens
                // backward.
                if (dir.sqrMagnitude <= range * range && Mathf.Abs(Quaternion.Angle(origin.transform.rotation * Quaternion.Euler(0, 180, 0), Quaternion.LookRotation(dir))) <= angle * 0.5f) {
                    resultList.Add(input);
                }
            }
            else {
                if (dir.sqrMagnitude <= range * range && Mathf.Abs(Quaternion.Angle(origin.transform.rotation, Quaternion.LookRotation(dir))) <= angle * 0.5f) {
                    resultList.Add(input);
                }
            }
        }

        return resultList;
    }

    /// <summary>
    /// Single-input form of the sector test.
    /// </summary>
    public static bool GetSectorContains(float range, float angle, Component origin, Component input, bool bReverse = false) {

        Vector3 dir = input.transform.position - origin.transform.position;

        if (bReverse)
            return dir.sqrMagnitude <= range * range && Mathf.Abs(Quaternion.Angle(origin.transform.rotation * Quaternion.Euler(0, 180, 0), Quaternion.LookRotation(dir))) <= angle * 0.5f;
        else
            return dir.sqrMagnitude <= range * range && Mathf.Abs(Quaternion.Angle(origin.transform.rotation, Quaternion.LookRotation(dir))) <= angle * 0.5f;
    }

    /// <summary>
    /// Uses full 3D distance, inclusive of range, so height differences count.
    /// </summary>
    public static List<T> GetRangeContains<T>(float range, T origin, List<T> inputs) where T : Component {

        List<T> resultList = new List<T>();

        for (int i = 0; i < inputs.Count; i++) {

            T input = inputs[i];
            if (Vector3.Distance(origin.transform.position, input.transform.position) <= range) {
                resultList.Add(input);
            }

        }
        return resultList;
    }

    /// <summary>
    /// Same radius test, centred on a world point instead of a component.
    /// </summary>
    public static List<T> GetRangeContains<T>(float range, Vector3 origin, List<T> inputs) where T : Component {

        List<T> resultList = new List<T>();

        for (int i = 0; i < inputs.Count; i++) {

            T input = inputs[i];
            if (Vector3.Distance(origin, input.transform.position) <= range) {
                resultList.Add(input);
            }

        }
        return resultList;
    }

    public static bool GetRangeContains(float range, Component origin, Component input) {        
        return Vector3.Distance(origin.transform.position, input.transform.position) <= range;
    }

}
