/*
 * Holds shooter settings as public fields and copies them onto each bullet it spawns.
 * ShootParabola creates a ParabolaBullet through InstanceBulletAndVFX, then gives it the launch
 * angle, the rotation, return and free-fall switches, the ground effect and the target list.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class BulletShooterGear
{
	public GameObject bulletDefaultVFX = null;

	[AutoRegexCatch(propName = "id")]
	public ProtoSkill skill = null;
	[RegexPropertyCatch(propName = "m_attacker")]
	public CharObj attacker = null;
	[RegexPropertyCatch(propName = "shootBone")]
	public Transform shootBone = null;
	[RegexPropertyCatch(propName = "targetTransform")]
	public Transform targetTransform = null;
	
	public float bulletSpeed = 20f;
	public bool IsHitAction = true;
	public bool reviseYAxis = true;
	public bool randomBulletSpeed = false;
	public float maximumMoveDist = 50;

	private float hitBoundSize = 0.5f;

	public float shootHeight = 0f;
	public bool notRotationLocalVFX = false;

	public float totTimeDuration = 0f;
	public float explosionAmount = 0f;
	public GameObject hitVFX = null;
	public bool onlyShowHitVFXOnTarget = false;
	public float hitVFXRemoveTime = 2;
	public bool injectAvailable = true;
	public bool inViewScene = false;
	public float removeDelayTime = 2f;

	public float shootTheta = 50;
	public bool autoRotation = true;
	public GameObject groundVFX = null;
	public float groundDuration = 0.5f;
	public bool hasReturnMove = false;
	public bool freeFall = false;

	protected BulletBase.removeAction removeAction = null;
	
	public BulletBase.VoidDelegate OnDestroy = null;

	protected BulletShooter.HitEventAction hitAction = null;
	protected BulletShooter.HitTheyEventAction hitTheyAction = null;
	
	public BulletShooter.InjectShootTargetOne elseTargetOnAction = null;
	
	public BulletShooter.ToggleEventAction toggleAction = null;
	public BulletShooter.ToggleTheyEventAction toggleTheyAction = null;
	/// <summary>
	/// Static, so every gear instance shares this one pool reference.
	/// </summary>
	public static BulletShooter.BulletPool poolInstance = null;

	public void ShootParabola(Vector3 from, Vector3 lookAt, List<CharObj> targetArray, float speed)
	{
		ParabolaBullet b = InstanceBulletAndVFX<ParabolaBullet>(from, lookAt, null, true);
		b.constTheta = shootTheta;
		// The caller's list is assigned, not copied, so the bullet sees any later changes to it.
		b.hitTargetList = targetArray;
		b.isAutoRotate = autoRotation;
		b.hasReturnMove = hasReturnMove;
		b.freeFall = freeFall;
		b.groundVFX = groundVFX;
		b.groundDestroyTime = groundDuration;
		// The same bone the shot leaves from is given to the bullet as its returnBone.
		b.returnBone = shootBone;
		// The bullet's g is four times the speed passed in, so a speed of 5 gives a g of 20. The
		// gear's own bulletSpeed field is not used here.
		b.g = speed * 4;
	}
}
