/*
 * Flies a bullet along a closed-form ballistic arc toward aimPosition, and can send it back to
 * returnBone or to its launch point. InitBullet solves the launch speed from the range formula so
 * the arc covers 95% of the x gap, with z following x at a fixed slope. Each frame the base calls
 * BulletTransformUpdate and CheckDistAndTrigger, which run the bulletMoveUpdate and
 * CheckDestDeleagte delegates. ReturnBullet swaps both delegates to start the return leg. Hit
 * checks work in two phases: intoAimPos is armed near the aim first, and targets are tested only
 * on later checks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ParabolaBullet : NonTargetingBullet {

    private delegate void TransformUpdateDelegate();

    /// <summary>
    /// Point the parabolic return leg flies to; ReturnBullet and ReturnParalobicMoveCheck read it,
    /// so it must be set whenever hasReturnMove is on.
    /// </summary>
    public Transform returnBone = null;

    /// <summary>
    /// Horizontal range v0²·sin(2θ)/g, set only in the non-freeFall branch and read only by the
    /// gizmos.
    /// </summary>
    private float r;
    private float durationTime = 1f;
    /// <summary>
    /// Time to the top of the arc, v0·sinθ/g; twice this is the flight time back to launch height.
    /// </summary>
    private float durationhY;

    public bool isAutoRotate = true;

    /// <summary>
    /// Outward x direction, +1 or -1; the arc formulas use the unsigned shotVelocity.x and multiply
    /// by this.
    /// </summary>
    private float xDir;

    public float g = 85; // 중력가속도
    
    /// <summary>
    /// Launch angle in degrees for the normal arc and the parabolic return; freeFall uses 10
    /// degrees instead.
    /// </summary>
    public float constTheta = 45;

    protected Vector3 returnFromPos;

    /// <summary>
    /// Horizontal distance the arc is solved for: 95% of the x gap on the way out, the XZ gap to
    /// returnBone on a parabolic return.
    /// </summary>
    public float destDistance;
    float vx;

    private bool isReturnMoveParabolic = true;

    private delegate bool checkDelegate();

    public bool hasReturnMove = false;

    /// <summary>
    /// x and y are the unsigned horizontal and vertical launch speeds; z is not a speed but the
    /// change of z per unit of x, so the path is a straight line in the XZ plane.
    /// </summary>
    public Vector3 shotVelocity;

    public bool freeFall = false;
    

    public bool hitAlone = false;
    public bool showMark = false;
    private GameObject hitMark;

    /// <summary>
    /// Current hit or arrival test; ReturnBullet replaces it with the return-leg test.
    /// </summary>
    private checkDelegate CheckDestDeleagte;
    private TransformUpdateDelegate bulletMoveUpdate;

    /// <summary>
    /// Keeps ReturnBullet from being started more than once when several checks hit.
    /// </summary>
    private bool isAlreadyTrigger = false;
    /// <summary>
    /// Armed once the bullet is near the aim; target tests run only while it is set.
    /// </summary>
    bool intoAimPos = false;

    /// <summary>
    /// Set only by OnHitOneCheck after it destroys the bullet, so later DestroyBullet calls do
    /// nothing.
    /// </summary>
    bool isDestroy = false;
    #region override

    public override void InitBullet()
    {
        base.InitBullet();

        characterBound = 0.5f;
        isDestroy = false;
        intoAimPos = false;
        from = transform.position;
        destDistance = Mathf.Abs(aimPosition.x - from.x);
        // Solving for 95% of the gap lands the arc slightly short: an aim 10 units ahead in x
        // gives destDistance 9.5.
        destDistance *= 0.95f;


        if (hitAlone)
            CheckDestDeleagte = OnHitOneCheck;
        else
            CheckDestDeleagte = OnHitArealCheck;

        bulletMoveUpdate = MoveParabolic;

        float Deg45Rad = constTheta * Mathf.Deg2Rad;

        if ((aimPosition.x - from.x) < 0)
            xDir = -1;
        else
            xDir = 1;   




        if(freeFall)
        {
            // freeFall keeps the same range but uses a flat 10 degree angle, so the launch is
            // faster and lower; r is not set in this branch.
            Deg45Rad = 10 * Mathf.Deg2Rad;
            // 각 초기속도 v0
            bulletSpeed = Mathf.Sqrt(destDistance * g / Mathf.Sin(2 * Deg45Rad));
            durationhY = bulletSpeed * Mathf.Sin(Deg45Rad) / g;

            //수평 초기속도 vx
            shotVelocity.x = bulletSpeed * Mathf.Cos(Deg45Rad);

            //수직 초기속도 
            shotVelocity.y = bulletSpeed * Mathf.Sin(Deg45Rad);
        }

        else
        {
            // 각 초기속도 v0
            bulletSpeed = Mathf.Sqrt(destDistance * g / Mathf.Sin(2 * Deg45Rad));
            // Example with destDistance 10, g 85 and θ 45°: v0 = √850 ≈ 29.15, vx = vy ≈ 20.6,
            // apex at ≈ 0.243 s, back at launch height after ≈ 0.485 s and 20.6 × 0.485 ≈ 10 units
            // in x.
            r = bulletSpeed * bulletSpeed * Mathf.Sin(2 * Deg45Rad) / g;
            durationhY = bulletSpeed * Mathf.Sin(Deg45Rad) / g;

            //수평 초기속도 vx
            shotVelocity.x = bulletSpeed * Mathf.Cos(Deg45Rad);

            //수직 초기속도 
            shotVelocity.y = bulletSpeed * Mathf.Sin(Deg45Rad);
        }

        // Slope dz/dx from launch to aim, e.g. 4 units of z over 8 units of x gives 0.5; z is
        // recomputed from x every frame.
        shotVelocity.z = (aimPosition.z - from.z) / (aimPosition.x - from.x);

        // When aim and launch share x the slope divides by zero; an infinite or undefined slope is
        // reset here.
        if (float.IsInfinity(shotVelocity.z) || float.IsNaN(shotVelocity.z))
            shotVelocity.z = 0;

        Vector3 tempMarkPos = from;


        // The mark goes where the arc returns to launch height (after 2·durationhY), set on the
        // ground at y 0 with z on the same XZ line.
        tempMarkPos.x = from.x + xDir * shotVelocity.x * (durationhY * 2);

        tempMarkPos.x *= 1.1f;

        tempMarkPos.y = 0;
        tempMarkPos.z = from.z + shotVelocity.z * (tempMarkPos.x - from.x);

        if (showMark)
        {
            // The ring is a separate object that RemoveVFX deletes after 3 s; DestroyBullet also
            // removes it at once when showMark is set.
            GameObject tempMarkResource = Resources.Load<GameObject>("Prefabs/Effect/Common/Ground_test_Ring");
            if(tempMarkResource != null)
            {
                hitMark = Object.Instantiate(tempMarkResource, Vector3.zero, Quaternion.identity) as GameObject;
                RemoveVFX removeVFX = hitMark.AddComponent<RemoveVFX>();
                removeVFX.removeTime = 3;
                hitMark.transform.position = tempMarkPos;
            }
        }
        

        // 공기 저항은 무시

        // 포물선 운동의 이동거리 r
    }

    protected override void Update()
    {
        base.Update();

        // For final skills the ground mark is moved each frame to the layer that matches the
        // attacker's display state. That is Special when m_bShowEffect is set, else Highlight when
        // m_bHighlight is set, else Default. With no BattleMgr it is always Default, and a mark
        // already on the Billboard layer is left alone.
        if (((skillArg != null && skillArg.m_eSkillType == eSkillType.FINAL)))
        {
            string layerName = "Default";
            
            if (BattleMgr.s_Instance != null)
            {
                if (attacker.m_bShowEffect)
                {
                    layerName = "Special";
                }
                else if (attacker.m_bHighlight)
                {
                    layerName = "Highlight";
                }

                // hit mark
                if (showMark && hitMark != null)
                {
                    if (hitMark.gameObject.layer != LayerMask.NameToLayer("Billboard"))
                        hitMark.gameObject.layer = LayerMask.NameToLayer(layerName);
                }
            } 

            else
            {
                if (showMark && hitMark != null)
                {
                    if (hitMark.gameObject.layer != LayerMask.NameToLayer("Billboard"))
                        hitMark.gameObject.layer = LayerMask.NameToLayer(layerName);
                }
            }
        }

        

    }


    protected override void BulletTransformUpdate()
    {
        // Runs the current path delegate: MoveParabolic on the way out, then MoveReverseParabolic
        // or MoveForwardDir once ReturnBullet has run.
        bulletMoveUpdate.Invoke();
    }

    void MoveParabolic()
    {
        Vector3 tempPos;
        tempPos = new Vector3();
        Vector3 disAB = aimPosition - from;

        // Position is computed in closed form from total elapsed time, not stepped from the last
        // frame: x = from.x ± vx·t, y = from.y + vy·t − g·t²/2, and z follows x along the fixed
        // slope.
        tempPos.x = from.x + xDir * (shotVelocity.x * totDeltaTime);
        tempPos.y = from.y + (shotVelocity.y * totDeltaTime - 0.5f * g * Mathf.Pow(totDeltaTime, 2));
        tempPos.z = from.z + shotVelocity.z * (tempPos.x - from.x);

        transform.position = tempPos;


        if (isAutoRotate)
        {
            // Looks at where the bullet will be one frame later so it faces along the path; with
            // freeFall only the first child is turned, so the object needs a child.
            float autoTimer = totDeltaTime + Time.deltaTime;

            if (freeFall)
            {
                float x = from.x + xDir * (shotVelocity.x * autoTimer);

                float y = from.y + (shotVelocity.y * autoTimer - g * Mathf.Pow(autoTimer, 2) / 2);
                float z = from.z + shotVelocity.z * (x - from.x);


                transform.GetChild(0).LookAt(new Vector3(x, y, z));
            }

            else
            {
                float x = from.x + xDir * (shotVelocity.x * autoTimer);

                float y = from.y + (shotVelocity.y * autoTimer - g * Mathf.Pow(autoTimer, 2) / 2);
                float z = from.z + shotVelocity.z * (x - from.x);


                transform.LookAt(new Vector3(x, y, z));
            }
        }
    }

    void MoveReverseParabolic()
    {
        Vector3 tempPos;
        tempPos = new Vector3();
        Vector3 disAB = aimPosition - from;

        tempPos.x = from.x + xDir * (shotVelocity.x * totDeltaTime);
        tempPos.y = from.y + (shotVelocity.y * totDeltaTime - 0.5f * g * Mathf.Pow(totDeltaTime, 2));
        tempPos.z = from.z + shotVelocity.z * (tempPos.x - from.x);

        transform.position = tempPos;


        if (isAutoRotate)
        {
            // Uses the point one frame earlier, so while returning the model faces the point it
            // has just left.
            float autoTimer = totDeltaTime - Time.deltaTime;

            if (freeFall)
            {
                float x = from.x + xDir * (shotVelocity.x * autoTimer);

                float y = from.y + (shotVelocity.y * autoTimer - g * Mathf.Pow(autoTimer, 2) / 2);
                float z = from.z + shotVelocity.z * (x - from.x);


                transform.GetChild(0).LookAt(new Vector3(x, y, z));
            }

            else
            {
                float x = from.x + xDir * (shotVelocity.x * autoTimer);

                float y = from.y + (shotVelocity.y * autoTimer - g * Mathf.Pow(autoTimer, 2) / 2);
                float z = from.z + shotVelocity.z * (x - from.x);

                
                transform.LookAt(new Vector3(x, y, z));
            }
        }
    }


    void MoveForwardDir()
    {
        // Straight-line return from where the bullet stood when ReturnBullet ran, toward the
        // launch point from at bulletSpeed; the model is turned to face from.
        Vector3 beforePos = from - returnFromPos;
        Vector3 tempForwardNormalize = beforePos.normalized;

        Vector3 intoForwardNormalize = returnFromPos + tempForwardNormalize * bulletSpeed * totDeltaTime;

        if (isAutoRotate)
            transform.GetChild(0).LookAt(from);

        transform.position = intoForwardNormalize;
    }


    public override bool CheckDistAndTrigger()
    {
        return CheckDestDeleagte.Invoke();
    }

    bool OnHitArealCheck()
    {
        #region transform distance;
        Vector3 calcPos = transform.position;
        #endregion

        if(!intoAimPos)
        {
            // Arming radius scales with range as max(1, 10% of destDistance), so 20 units gives 2
            // and 5 units gives 1. The bullet must also be at or below aim height.
            if (Vector3.Distance(calcPos, aimPosition) <= Mathf.Max(1, destDistance * 0.1f) && calcPos.y <= aimPosition.y)
            {
                intoAimPos = true;
            }
        }
        else if(intoAimPos)
        {
            if (hitTargetList != null && hitTargetList.Count > 0)
            {
                List<CharObj> explosiveList = new List<CharObj>();

                for (int i = 0; i < hitTargetList.Count; i++)
                {
                    if (!CharObj.IsActiveChar(hitTargetList[i]))
                        continue;

                    float distance = 0;

                    // Targets are matched by XZ distance from the aim point, not from the bullet,
                    // within boundDistance + characterBound (0.5).
                    float dis = Vector2.Distance(new Vector2(aimPosition.x, aimPosition.z), new Vector2(hitTargetList[i].transform.position.x, hitTargetList[i].transform.position.z));

                    if (dis <= boundDistance + characterBound)
                    {
                        explosiveList.Add(hitTargetList[i]);

                    }
                }

                // All matches are hit together; with hasReturnMove the bullet survives and starts
                // the return once, otherwise it is destroyed.
                if (explosiveList.Count > 0)
                {
                    OnTrigger(explosiveList);

                    if (hasReturnMove)
                    {
                        if (!isAlreadyTrigger)
                        {
                            StartCoroutine(ReturnBullet());
                            isAlreadyTrigger = true;
                        }

                    }
                    else
                        DestroyBullet();

                    return true;
                }
            } else if (explosionAmount > 0 && calcPos.y <= 0) {
                // Armed but nothing in range: an exploding bullet is destroyed once it reaches
                // ground height.
                DestroyBullet();
            }
        }

        // Whatever happened above, reaching y 0.1 or lower ends the bullet with hit and ground
        // effects and a removal delayed by 0.5 s.
        if (calcPos.y <= 0.1)
        {
            DestroyBulletStucked(0.5f);

            return false;
        }
        return false;
    }

    bool OnHitOneCheck()
    {
        #region transform distance;
        Vector3 calcPos = transform.position;
        #endregion

        if (!intoAimPos)
        {
            // Single-hit arming uses max(1, boundDistance) and has no height condition.
            if (Vector3.Distance(calcPos, aimPosition) <= Mathf.Max(1, boundDistance))
            {
                intoAimPos = true;
            }
        }
        else if (intoAimPos)
        {
            if (hitTargetList != null && hitTargetList.Count > 0)
            {
                List<CharObj> explosiveList = new List<CharObj>();

                // 타겟 설정
                float minDistance = 999;
                // Only the one closest target within boundDistance + characterBound of the aim in
                // XZ is hit; minDistance starts at 999 as an upper bound.
                CharObj hitChar = null;
                for (int i = 0; i < hitTargetList.Count; i++)
                {
                    if (hitTargetList[i] == null)
                        continue;

                    float distance = 0;

                    float dis = Vector2.Distance(new Vector2(aimPosition.x, aimPosition.z), new Vector2(hitTargetList[i].transform.position.x, hitTargetList[i].transform.position.z));

                    if (dis <= boundDistance + characterBound)
                    {
                        if(dis < minDistance)
                        {
                            minDistance = dis;
                            hitChar = hitTargetList[i];
                        }
                    }
                }
                if (hitChar != null)
                {
                    explosiveList.Add(hitChar);
                }

                if (explosiveList.Count > 0)
                {
                    OnTrigger(explosiveList);

                    if (hasReturnMove)
                    {
                        if (!isAlreadyTrigger)
                        {
                            StartCoroutine(ReturnBullet());
                            isAlreadyTrigger = true;
                        }
                    }
                    else
                    {
                        DestroyBullet();
                        isDestroy = true;
                    }

                    return true;
                }
            } else if (explosionAmount > 0 && calcPos.y <= 0) {
                DestroyBullet();
            }
        }

        // Unlike the area check, reaching the ground here arms the hit test instead of destroying
        // the bullet.
        if (calcPos.y <= 0.1)
        {
            intoAimPos = true;

            return false;
        }
        return false;
    }


    bool ReturnParalobicMoveCheck()
    {
        #region transform distance;
        Vector3 calcPos = transform.position;
        #endregion

        // Arrival is measured in XZ only, so the height of returnBone does not matter; a bullet
        // that drops below y -3 without arriving is destroyed and reports false.
        float distance = Vector2.Distance(new Vector2(calcPos.x, calcPos.z), new Vector2(returnBone.position.x, returnBone.position.z));

        if (distance <= boundDistance)
        {
            DestroyBullet();
            return true;
        }

        // Destroy
        if (calcPos.y <= -3)
        {
            DestroyBullet();
            return false;
        }
        return false;
    }

    bool ReturnmoveCheck()
    {
        #region transform distance;
        Vector3 calcPos = transform.position;
        #endregion

        // Used by the straight return: the bullet is removed once it is within 1 unit of the
        // launch point.
        float distance = Vector3.Distance(from, calcPos);

        if (distance < 1)
        {
            DestroyBullet();
            return true;
        }
        return false;
    }

    protected override bool IsFinishing()
    {
        // No battle, or no final-skill time left, means not finishing. Otherwise a stopped
        // attacker always finishes, and a running one finishes unless the skill is FINAL; a null
        // skillArg counts as not FINAL.
        if (BattleMgr.s_Instance == null)
            return false;

        if (BattleMgr.s_Instance.m_iFinalSkillTime <= 0)
            return false;


        if (!attacker.m_bStateStop)
        {
            if (skillArg == null)
                return true;

            return skillArg.m_eSkillType != eSkillType.FINAL;
        }

        return true;
    }

    protected override void OnDrawGizmos()
    {
        Vector3 tempPos;

        tempPos = new Vector3();
        // Debug markers: green for the launch point, red for the arc height at apex time drawn at
        // half of r in +x, and cyan for r ahead at launch height. Yellow marks the aim, magenta
        // the arc's return to launch height (ground for freeFall), and white the arc at time
        // 2·(from.y + vy)/g.
        tempPos = from;

        Gizmos.color = Color.green;
        Gizmos.DrawSphere(tempPos, 0.1f);

        
        tempPos.x = from.x + r / 2;
        tempPos.y = from.y + (shotVelocity.y * durationhY - g * Mathf.Pow(durationhY, 2) / 2);
        tempPos.z = from.z + shotVelocity.z * (tempPos.x - from.x);

        Gizmos.color = Color.red;
        Gizmos.DrawSphere(tempPos, 0.1f);

        tempPos.x = from.x + r;
        tempPos.y = from.y;
        tempPos.z = from.z + shotVelocity.z * (tempPos.x - from.x);

        Gizmos.color = Color.cyan;
        Gizmos.DrawSphere(tempPos, 0.1f);

        // at
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(aimPosition, 0.25f);

        // 수평착지 지점
        tempPos.x = from.x + xDir * shotVelocity.x * (durationhY * 2);
        if (freeFall)
            tempPos.y = 0;
        else
            tempPos.y = from.y;
        tempPos.z = from.z + shotVelocity.z * (tempPos.x - from.x);

        Gizmos.color = Color.magenta;
        Gizmos.DrawSphere(tempPos, 0.1f);

        // 낙지 지점
        float land = 2 * (from.y + shotVelocity.y) / g;


        tempPos.x = from.x + shotVelocity.x * land;
        tempPos.y = from.y + (shotVelocity.y*land - g * Mathf.Pow(land, 2) / 2);
        tempPos.z = from.z + shotVelocity.z * (tempPos.x - from.x);

        

        Gizmos.color = Color.white;
        Gizmos.DrawSphere(tempPos, 0.1f);
    }

    IEnumerator ReturnBullet()
    {

        // Short pause after the hit before the return leg starts.
        yield return new WaitForSeconds(0.2f);

        if (isReturnMoveParabolic)
        {
            // Restarts the arc from the current position toward returnBone. Speed is solved again
            // for the XZ distance, and totDeltaTime goes back to 0 so the closed-form path starts
            // here. xDir is negated so x runs back the other way.
            from = transform.position;

            aimPosition = returnBone.position;
            destDistance = Mathf.Abs(Vector2.Distance(new Vector2(from.x, from.z), new Vector2(aimPosition.x, aimPosition.z)));

            durationTime = Mathf.Abs(destDistance / bulletSpeed);

            float Deg45Rad = constTheta * Mathf.Deg2Rad;

            durationhY = bulletSpeed * Mathf.Sin(Deg45Rad) / g;

            bulletSpeed = Mathf.Sqrt(destDistance * g / Mathf.Sin(2 * Deg45Rad));

            shotVelocity.x = bulletSpeed * Mathf.Cos(Deg45Rad);
            shotVelocity.y = bulletSpeed * Mathf.Sin(Deg45Rad);
            shotVelocity.z = (aimPosition.z - from.z) / (aimPosition.x - from.x);
            if (float.IsInfinity(shotVelocity.z) || float.IsNaN(shotVelocity.z))
                shotVelocity.z = 0;


            totDeltaTime = 0;

            xDir = -1 * xDir;
            CheckDestDeleagte = ReturnParalobicMoveCheck;
            bulletMoveUpdate = MoveReverseParabolic;
        }
        else
        {

            // The straight return keeps from as the launch point and moves from the current
            // position toward it.
            totDeltaTime = 0;

            returnFromPos = transform.position;

            CheckDestDeleagte = ReturnmoveCheck;
            bulletMoveUpdate = MoveForwardDir;
        }


    }

    protected override bool IsTargetPassBy()
    {
        // Compares the x positions at the previous and current time. It returns true when
        // aimPosition.x lies strictly between them, catching an aim stepped over within one frame.
        // Example: x 4.8 then 5.3 with aim 5 gives true, while landing exactly on 5 gives false.
        float beforeDistance = from.x + xDir * (shotVelocity.x * beforeDeltaTime);
        float distance = from.x + xDir * (shotVelocity.x * totDeltaTime);

        if (aimPosition.x > beforeDistance && aimPosition.x < distance)
            return true;

        if (aimPosition.x < beforeDistance && aimPosition.x > distance)
            return true;

        return false;
    }

    protected override  bool OnTargetPassed()
    {
        // Snaps to the aim, arms the hit test and runs it at once; if nothing is hit the bullet is
        // destroyed. Always returns true.
        transform.position = aimPosition;
        intoAimPos = true;
        if (CheckDestDeleagte.Invoke())
        {
            if (isRunning)
            {
                return true;
            }
            else
                isRunning = false;
        }
        else
        {
            DestroyBullet();
        }

        

        return true;
    }

    public override void DestroyBullet()
    {
        // Only while isDestroy is false does this remove the hit mark and run the base
        // destruction.
        if(!isDestroy)
        {
            // hit mark
            if (showMark )
            {
                DestroyObject(hitMark, 0);
            }
            base.DestroyBullet();
        }
    }

    protected void DestroyBulletStucked(float destroyTime)
    {

        // Ground impact: shows both effects at the current position, fires the OnDestroy callback,
        // stops the bullet and removes it after destroyTime.
        ShowHitVFX(transform.position);

        ShowGroundVFX();


        if (OnDestroy != null)
            OnDestroy();

        isRunning = false;
        if (this != null && gameObject != null)
            DestroyBullet(destroyTime);
    }
    #endregion override
    protected override float DistanceFromAimPosToTarget(Vector3 targetPosition)
    {
        // XZ distance rounded to a whole number: 1.4 gives 1 and 1.6 gives 2; Mathf.Round sends
        // halves to the even number, so 2.5 gives 2.
        float distance = Vector2.Distance(new Vector2(aimPosition.x, aimPosition.z), new Vector2(targetPosition.x, targetPosition.z));
        return Mathf.Round(   distance);
    }
}
