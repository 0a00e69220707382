using System.Collections.Generic;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;

#endif
public class SimpleAgent : MonoBehaviour
{
    public float speed = 3.5f;
    public bool debugPath;
    public bool foundPath;
    public bool IsMoved { get; private set; }
    public bool stopped = true;
    bool firstPathfinding = true;
    NavMeshPath path = new NavMeshPath();
    private bool startFindPath = false;
    private Vector3 destination;
    private bool myPositon = false;

    private static int framePassed = 0;
    private static int lastPathfindedIndex = 0;
    private static int singleFrameUpdateCount = 3;
    private static List<SimpleAgent> addedList = new List<SimpleAgent>();

    private int currentCorner;
    // Update is called once per frame
    void Update()
    {
        if (framePassed < Time.frameCount)
        {
            //这一帧尚未执行过Pathfind，则执行
            UpdatePathPerFrame();
        }
        if (!stopped)
        {
            IsMoved = FollowPath();
        }
    }

    private void OnEnable()
    {
        addedList.Add(this);
    }

    private void OnDisable()
    {
        addedList.Remove(this);
        IsMoved = false;
        stopped = true;
        startFindPath = false;
    }

    public void SetDestination(Vector3 targetPosition, bool myPos = false)
    {
        myPositon = myPos;
        destination = targetPosition;
        startFindPath = true;
        if (firstPathfinding)
        {
            firstPathfinding = false;
            IsMoved = UpdatePathSelf();
        }
    }

    static void UpdatePathPerFrame()
    {
        framePassed = Time.frameCount;
        for (int i = 0; i < singleFrameUpdateCount; ++i)
        {
            lastPathfindedIndex++;
            var agent = addedList[lastPathfindedIndex % addedList.Count];
            agent.IsMoved = agent.UpdatePathSelf();
        }
    }
    bool UpdatePathSelf()
    {
        if (startFindPath == false) { return false; }
        if (myPositon)
        {
            stopped = true;
            return false;
        }
        stopped = false;
        path.ClearCorners();
        Vector3 moveVec = destination - transform.position;
        if (moveVec.sqrMagnitude < 0.01f)
        {
            foundPath = false;
            return false;
        }
        NavMeshHit hit;
        if (!NavMesh.SamplePosition(transform.position, out hit, 200, -1))
        {
            return false;
        }
        Vector3 samplePosition = hit.position;

        Vector3 findPosition = destination - ((destination - transform.position).normalized * 0.5f);
        if (!NavMesh.SamplePosition(findPosition, out hit, 200, -1))
        {
            return false;
        }
        foundPath = NavMesh.CalculatePath(new Vector3(samplePosition.x, hit.position.y, samplePosition.z), hit.position, 255, path);

        currentCorner = 0;
        //如果找到了路径
        if (currentCorner < path.corners.Length)
        {
            //如果当前位置足以接近拐点
            Vector3 toMove = (path.corners[currentCorner] - transform.position);
            toMove.y = 0;
            if (toMove.magnitude < Time.deltaTime * speed)
            {
                Vector3 pos = path.corners[currentCorner];
                pos.y = 0;
                transform.position = pos;
                //直接移动到拐点（下一次Update的时候拐点则为下一个拐点了）
                currentCorner += 1;
            }
            return true;
        }
        return false;
    }
    bool FollowPath()
    {
        //路径结束
        if (currentCorner >= path.corners.Length)
        {
            return false;
        }

        Vector3 cornerPos = path.corners[currentCorner];
        cornerPos.y = 0;
        Vector3 toMove = cornerPos - transform.position;
        if (toMove.magnitude < Time.deltaTime * speed)
        {
            transform.position = cornerPos;
            currentCorner += 1;
        }
        else
        {
            transform.position += toMove.normalized * (Time.deltaTime * speed);
        }
        if (toMove != Vector3.zero)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(toMove), Time.deltaTime * 10);
        }
        return true;
    }
    public void Stop()
    {
        IsMoved = false;
        stopped = true;
        startFindPath = false;
    }
    public void OnDrawGizmos()
    {
        if (debugPath)
        {
            Color origin = Gizmos.color;
            Gizmos.color = Color.red;
            for (int i = 0; i < path.corners.Length - 1; ++i)
            {
                Gizmos.DrawLine(path.corners[i], path.corners[i + 1]);

            }
            Gizmos.color = origin;
        }
    }
}
