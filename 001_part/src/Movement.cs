using UnityEngine;

// Moving and turning an object in the plane: placing, facing, stepping forward, knockback, and line of sight.
// Two facings are used: turning "to" an object or by angle points the object's right (x) axis at it, the way agents
// and their melee face; turning to the mouse, and the offset turn to an object, point its up (y) axis, the way
// MoveForwardTransform steps.
public class Movement : MonoBehaviour
{
	private GameController gc;
	public Transform tr;
	public Agent agent;
	public Rigidbody2D rb;

	// How quickly a knock dies away (per second), and how much speed a unit of force gives
	public float drag = 8f;
	public const float forceToSpeed = 0.02f;

	// How fast an agent walks (units a second), and what a point of its speed stat adds
	public float walkSpeed = 2.56f;
	public const float speedPerPoint = 0.32f;
	private bool walking;

	void Awake()
	{
		gc = GameController.gameController;
		tr = transform;
		agent = GetComponent<Agent>();
		rb = GetComponent<Rigidbody2D>();
	}
//---

	void FixedUpdate()
	{
		if (rb == null)
			rb = GetComponent<Rigidbody2D>();
		if (rb == null)
			return;
		// An agent walks at its speed (a player as its keys say, a follower as its orders say), unless a knock moves it
		// faster; stopping stops it
		float speed = agent != null ? Mathf.Max(walkSpeed + agent.speedStatMod * speedPerPoint, speedPerPoint) : 0f;
		Vector2 walk = agent == null ? Vector2.zero : (agent.isPlayer > 0 ? PlayerWalkDirection() : FollowerWalkDirection()) * speed;
		if ((walk != Vector2.zero || walking) && rb.velocity.magnitude <= speed)
			rb.velocity = walk;
		else if (rb.velocity != Vector2.zero)
		{
			rb.velocity = rb.velocity * Mathf.Clamp01(1f - drag * Time.deltaTime);
			if (rb.velocity.magnitude < 0.01f)
				rb.velocity = Vector2.zero;
		}
		walking = walk != Vector2.zero;
	}
//---

	// A follower walks to the place it was ordered to (GoHere, StandGuard, CauseRuckus) and stays there; with no such
	// order it keeps near its leader.
	private Vector2 FollowerWalkDirection()
	{
		if (agent.dead || agent.sleeping || agent.knockedOut || !agent.brain.active)
			return Vector2.zero;
		Vector2 toPlace;
		if (agent.job == "GoHere" || agent.job == "Ruckus")
		{
			toPlace = (Vector2)agent.assignedPos - (Vector2)tr.position;
			if (toPlace.magnitude < 0.08f)
				return Vector2.zero;
		}
		else if (agent.employer != null && !agent.employer.dead)
		{
			toPlace = (Vector2)agent.employer.tr.position - (Vector2)tr.position;
			if (toPlace.magnitude < 1.28f)
				return Vector2.zero;
		}
		else
			return Vector2.zero;
		return toPlace.normalized;
	}
//---

	// The player's move actions (keys, or the left stick), read where PlayerControl reads its other gameplay buttons.
	private Vector2 PlayerWalkDirection()
	{
		PlayerControl pc = gc.playerControl;
		int i = agent.isPlayer - 1;
		if (pc == null || pc.leftStr == null || agent.dead || agent.stopTime || gc.mainTimeScale == 0f || gc.finishedLevel || pc.cantPressButtons
			|| pc.cantPressGameplayButtonsP[i] != 0 || agent.mainGUI.noGameplayControl || agent.mainGUI.noInterfaceControl)
			return Vector2.zero;
		Rewired.Player input = pc.rewiredPlayer[i];
		Vector2 dir = new Vector2(input.GetAxis(pc.rightStr[i]) - input.GetAxis(pc.leftStr[i]), input.GetAxis(pc.upStr[i]) - input.GetAxis(pc.downStr[i]));
		return dir.magnitude > 1f ? dir.normalized : dir;
	}
//---

	public void SetPositionToObject(GameObject myObject)
	{
		Vector3 pos = myObject.transform.position;
		tr.position = new Vector3(pos.x, pos.y, tr.position.z);
	}
//---

	public void SetPositionToMouse(tk2dCamera myCamera)
	{
		Vector3 mousePos = MouseWorldPosition(myCamera);
		tr.position = new Vector3(mousePos.x, mousePos.y, tr.position.z);
	}
//---

	private Vector3 MouseWorldPosition(tk2dCamera myCamera)
	{
		return myCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition);
	}
//---

	private float AngleTo(Vector3 pos)
	{
		return Mathf.Atan2(pos.y - tr.position.y, pos.x - tr.position.x) * Mathf.Rad2Deg;
	}
//---

	public void RotateToObject(GameObject myObject)
	{
		RotateToAngle(AngleTo(myObject.transform.position));
	}
//---

	public void RotateToObjectOffset(GameObject myObject)
	{
		RotateToAngle(AngleTo(myObject.transform.position) - 90f);
	}
//---

	public void RotateToMouse(tk2dCamera myCamera)
	{
		RotateToAngle(AngleTo(MouseWorldPosition(myCamera)) - 90f);
	}
//---

	public void RotateToMouseOffset(tk2dCamera myCamera)
	{
		RotateToAngle(AngleTo(MouseWorldPosition(myCamera)));
	}
//---

	public void RotateToAngle(float angle)
	{
		tr.rotation = Quaternion.Euler(0f, 0f, angle);
	}
//---

	// A step along the object's up axis (back when negative).
	public void MoveForwardTransform(float distance)
	{
		tr.position = tr.position + tr.rotation * new Vector3(0f, distance, 0f);
	}
//---

	public float GetDistance(GameObject object1, GameObject object2)
	{
		return Vector2.Distance(object1.transform.position, object2.transform.position);
	}
//---

	public float GetDistanceMouse(GameObject myObject, tk2dCamera myCamera)
	{
		return Vector2.Distance(myObject.transform.position, MouseWorldPosition(myCamera));
	}
//---

	// The agent a player's swing locks on to: the nearest one in reach it is fighting (or that is fighting it),
	// alive and in sight. None if there is none.
	public PlayfieldObject FindAimTarget()
	{
		if (agent == null)
			return null;
		Agent closest = null;
		float closestDist = 0.96f;
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent otherAgent = gc.agentList[i];
			if (otherAgent == agent || otherAgent.dead || otherAgent.ghost || otherAgent.invisible)
				continue;
			if (agent.relationships.GetRel(otherAgent) != "Hateful" && otherAgent.relationships.GetRel(agent) != "Hateful")
				continue;
			float dist = Vector2.Distance(tr.position, otherAgent.tr.position);
			if (dist < closestDist && HasLOSObject(otherAgent, "360", true, true))
			{
				closest = otherAgent;
				closestDist = dist;
			}
		}
		return closest;
	}
//---

	// A push along a facing (an attack's lunge).
	public void KnockForward(Quaternion rotation, float force, bool fromAttack)
	{
		Push(rotation * new Vector3(1f, 0f, 0f), force);
	}
//---

	// A push away from what hit it.
	public void KnockBackBullet(GameObject source, float force, bool fromMelee, Agent causerAgent)
	{
		Push(tr.position - source.transform.position, KnockbackForce(force));
	}
//---

	public void KnockBack(GameObject source, float force, PlayfieldObject causer)
	{
		Push(tr.position - source.transform.position, KnockbackForce(force));
	}
//---

	public void KnockBackRocket(Vector3 direction, float force, PlayfieldObject causer)
	{
		Push(direction, KnockbackForce(force));
	}
//---

	private float KnockbackForce(float force)
	{
		if (agent != null)
		{
			if (agent.statusEffects.hasTrait("KnockbackLess"))
				force *= 0.5f;
			if (agent.agentSpriteTransform.localScale.x > 1f)
				force *= 0.25f;
		}
		return force;
	}
//---

	private void Push(Vector3 direction, float force)
	{
		Vector2 dir = new Vector2(direction.x, direction.y);
		if (dir == Vector2.zero)
			dir = new Vector2(1f, 0f);
		dir = dir.normalized;
		if (agent != null && agent.statusEffects.hasStatusEffect("Paralyzed"))
			return;
		if (rb == null)
			rb = GetComponent<Rigidbody2D>();
		if (rb != null)
			rb.velocity = rb.velocity + dir * force * forceToSpeed;
		else
			tr.position = tr.position + new Vector3(dir.x, dir.y, 0f) * force * forceToSpeed / drag;
	}
//---

	// Whether this agent sees the other one: it is not behind it (within the front half-turn of its facing) and no
	// wall is between them.
	public bool HasLOSObjectBehind(Agent otherAgent)
	{
		Vector3 toOther = otherAgent.tr.position - tr.position;
		Vector3 facing = tr.rotation * new Vector3(1f, 0f, 0f);
		if (toOther.x * facing.x + toOther.y * facing.y < 0f)
			return false;
		return HasLOSObject(otherAgent, "360", true, true);
	}
//---

	// Whether the object can be seen from here: walls block (and doors and bars when doorsBlock); agents and other
	// things never do. "360" looks all round; otherwise only ahead.
	public bool HasLOSObject(PlayfieldObject otherObject, string losType, bool doorsBlock, bool agentsDontBlock)
	{
		Vector2 origin = tr.position;
		Vector2 toObject = (Vector2)otherObject.tr.position - origin;
		float dist = toObject.magnitude;
		if (dist < 0.001f)
			return true;
		if (losType != "360")
		{
			Vector3 facing = tr.rotation * new Vector3(1f, 0f, 0f);
			if (toObject.x * facing.x + toObject.y * facing.y < 0f)
				return false;
		}
		RaycastHit2D[] hits = Physics2D.RaycastAll(origin, toObject, dist);
		for (int i = 0; i < hits.Length; i++)
		{
			Collider2D hitCollider = hits[i].collider;
			if (PartOf(hitCollider.transform, otherObject.tr) || PartOf(hitCollider.transform, tr))
				continue;
			if (hitCollider.CompareTag("Wall"))
				return false;
			if (doorsBlock && hitCollider.CompareTag("ObjectReal"))
			{
				ObjectReal objectReal = hitCollider.GetComponent<ObjectReal>();
				if (objectReal != null && (objectReal.objectName == "Door" || objectReal.objectName == "Bars"))
					return false;
			}
		}
		return true;
	}
//---

	private static bool PartOf(Transform part, Transform whole)
	{
		for (Transform t = part; t != null; t = t.parent)
		{
			if (t == whole)
				return true;
		}
		return false;
	}
}
