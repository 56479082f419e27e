// Stand-ins for the packages bought for the game: the first-person character kit (FPSPlayer,
// PlayerWeapons, WeaponBehavior, CharacterDamage, AI, NPCRegistry, WaypointGroup), the spline
// mover (SWS.splineMove), iTween and the camera filter pack. Only the members the scripts call,
// written from those calls: no movement, shooting, AI or image effects.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public GameObject weaponObj;
	public bool invulnerable;
	public float hitPoints = 100f;
	public float maximumHitPoints = 100f;
}

public class PlayerWeapons : MonoBehaviour
{
	public int maxWeapons;
	public GameObject[] weaponOrder;
	public int firstWeapon;
	public int currentWeapon;

	void Start()
	{
		StartCoroutine(SelectWeapon(firstWeapon, false, false));
	}

	/// <summary>Makes the slot the held weapon: its object is the only active one.</summary>
	public IEnumerator SelectWeapon(int index, bool quickSwitch, bool pickedUp)
	{
		currentWeapon = index;
		for (int i = 0; i < weaponOrder.Length; i++)
		{
			weaponOrder[i].SetActive(i == index);
		}
		yield break;
	}
}

public class WeaponBehavior : MonoBehaviour
{
	public bool haveWeapon;
	public int ammo;
	public int bulletsLeft;
}

public class CharacterDamage : MonoBehaviour
{
	public float hitPoints = 100f;
}

public class WaypointGroup : MonoBehaviour { }

public class AI : MonoBehaviour
{
	public WaypointGroup waypointGroup;
	public bool walkOnPatrol = true;
	public bool followPlayer = true;

	void Awake()
	{
		NPCRegistry.npcReg.Npcs.Add(this);
	}
}

public class NPCRegistry : MonoBehaviour
{
	public static NPCRegistry npcReg;
	public List<AI> Npcs = new List<AI>();

	void Awake()
	{
		npcReg = this;
	}
}

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public bool paused;
		public void Pause(float seconds) { paused = true; }
		public void Resume() { paused = false; }
	}
}

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float time, passed;

	/// <summary>Moves the object to the position over the given seconds, replacing its move in
	/// progress.</summary>
	public static void MoveTo(GameObject target, Vector3 position, float seconds)
	{
		iTween tween = target.GetComponent<iTween>();
		if (!tween) tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = position;
		tween.time = seconds;
		tween.passed = 0f;
	}

	void Update()
	{
		if (passed >= time) return;
		passed += Time.deltaTime;
		transform.position = from + (to - from) * (passed >= time ? 1f : passed / time);
	}
}

public class CameraFilterPack_Atmosphere_Rain_Pro : MonoBehaviour { }
public class CameraFilterPack_TV_BrokenGlass : MonoBehaviour { }
public class CameraFilterPack_AAA_Blood_Plus : MonoBehaviour { }

public class CameraFilterPack_AAA_Blood_Hit : MonoBehaviour
{
	public float LightReflect;
}

public class CameraFilterPack_TV_BrokenGlass2 : MonoBehaviour
{
	public float Bullet_2, Bullet_7, Bullet_9, Bullet_10, Bullet_12;
}
