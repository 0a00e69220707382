using UnityEngine;

/// <summary>
/// 지점 생성 이펙트. A bullet switches it with isRunning while the bullet pauses and resumes.
/// </summary>
public class PointSpawner : Fx_Base
{
}
