using System.Collections.Generic;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;

#endif
public class CustomAgent : MonoBehaviour
{
    public Transform target;
    public float range;
    public float speed;

    NavMeshObstacle obs;
    bool stopped;
    bool isOnNavMesh = true;
    void Start()
    {
        Declaimer.Init();
        obs = GetComponent<NavMeshObstacle>();
        if (obs == null)
        {
            obs = gameObject.AddComponent<NavMeshObstacle>();
        }
        obs.carvingMoveThreshold = 3;
        obs.carving = true;
        obs.radius = 0.25f;
        obs.enabled = false;

    }

    // Update is called once per frame
    void Update()
    {
        isOnNavMesh = IsOnNavMesh();
        Move();
    }

    void Move()
    {
        if (target == null) { return; }
        NavMeshHit hit;
        Vector3 sampelPos = (target.position - ((target.position - transform.position).normalized * 0.5f));
        sampelPos.y = -0.5f;
        if (!NavMesh.SamplePosition(sampelPos, out hit, range, -1))
        {
            return;
        }
        Debug.DrawLine(transform.position, hit.position);
        Vector3 targetPos = hit.position;
        Vector3 moveGap = target.position - transform.position;
        Vector3 moveVec = targetPos - transform.position;
        moveVec.y = 0;
        //只要靠近 对象点 obs开启 减速路线
        if (moveGap.sqrMagnitude <= range * range)
        {
            if (!obs.enabled)
            {
                if (isOnNavMesh && Declaimer.TryStopPosition(transform.position, 2f))
                {
                    obs.enabled = true;
                }
                else
                {
                    if (moveVec.magnitude > Time.deltaTime * speed)
                    {
                        transform.position += moveVec.normalized * Time.deltaTime * speed;
                    }
                    else
                    {
                        transform.position = new Vector3(transform.position.x, targetPos.y, transform.position.z);
                    }
                }
            }
        }
        else
        {
            obs.enabled = false;
            stopped = false;
            if (moveVec.magnitude > Time.deltaTime * speed)
            {
                transform.position += moveVec.normalized * Time.deltaTime * speed;
            }
            else
            {
                transform.position = new Vector3(transform.position.x, targetPos.y, transform.position.z);
            }
        }

    }

    bool IsOnNavMesh()
    {
        NavMeshHit hit;
        if (!NavMesh.SamplePosition(transform.position, out hit, 5, -1))
        {
            return false;
        }
        Vector3 hitPos = hit.position;
        hitPos.y = transform.position.y;
        return Vector3.Distance(transform.position, hitPos) < speed * Time.deltaTime * 1.5f;
    }
    class Declaimer : MonoBehaviour
    {
        static Declaimer instance;
        static List<Rect> rects = new List<Rect>();

        public static bool TryStopPosition(Vector3 transformPos, float extends)
        {
            Vector2 pos2 = new Vector2(transformPos.x, transformPos.z);
            for (int i = 0; i < rects.Count; ++i)
            {
                if (rects[i].Contains(pos2))
                {
                    return false;
                }
            }
            rects.Add(new Rect(pos2.x - extends, pos2.y - extends, extends * 2, extends * 2));
            return true;
        }
        public static void Init()
        {
            if (instance != null)
            {
                return;
            }
            GameObject go = new GameObject("_CustomAgentDeclaimer");
            go.hideFlags = HideFlags.HideInHierarchy;
            DontDestroyOnLoad(go);
            instance = go.AddComponent<Declaimer>();
        }
        private void LateUpdate()
        {
            if (rects.Count > 0)
            {
                rects.Clear();
            }
        }
    }
}
