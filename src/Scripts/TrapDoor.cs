/*
 * A floor trap door that opens into a hole and closes again. Opening, by a trap trigger or a
 * network action, sets opened, lets the server spawn a 1.5 by 1.5 hole and hides the sprite.
 * Closing destroys that hole and shows the sprite again. The opened flag makes a repeated call do
 * nothing, and the server relays changes to clients through objectMult.
 */
using UnityEngine;

public class TrapDoor : ObjectReal
{
	public SwitchFloor switchFloor;

	public bool opened;

	public Hole hole;

	/// <summary>
	/// Called from both Awake and RecycleAwake, so these fixed flags hold again after a recycle.
	/// </summary>
	public void SetVars()
	{
		noInterest = true;
		OnFloor = true;
		bulletsCanPass = true;
		meleeCanPass = true;
		interactable = false;
		mouseable = false;
		fireProof = true;
		noShadow = true;
		noWreckage = true;
		cantMakeFollowersAttack = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		switchFloor = null;
		opened = false;
		hole = null;
	}

	protected override void Awake()
	{
		base.Awake();
		SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		SetVars();
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		// noMoreObjectActions is reset below after every call, so a set flag skips the switch for
		// one action only.
		if (!noMoreObjectActions)
		{
			switch (myAction)
			{
			case "OpenTrapDoor":
				// Passing fromClient as true keeps OpenTrapDoor from relaying this action again.
				OpenTrapDoor(true, false, false);
				break;
			case "CloseTrapDoor":
				CloseTrapDoor();
				break;
			}
		}
		noMoreObjectActions = false;
	}

	public override void Trap(Agent myAgent)
	{
		base.Trap(myAgent);
		OpenTrapDoor(false, true, false);
	}

	public void OpenTrapDoor(bool fromClient, bool fromTrap, bool fromSwitch)
	{
		if (opened || destroyed)
		{
			return;
		}
		opened = true;
		// Only the server spawns the hole; elsewhere hole stays null, and closing only shows the
		// sprite.
		if (gc.serverPlayer)
		{
			hole = gc.spawnerMain.SpawnHole(this, tr.position, new Vector3(1.5f, 1.5f, 1f), Quaternion.identity, false, true);
		}
		objectSprite.meshRenderer.enabled = false;
		gc.audioHandler.Play(this, "OperateTrapDoor");
		if (gc.serverPlayer && gc.multiplayerMode && !fromClient && !fromSwitch)
		{
			gc.playerAgent.objectMult.ObjectAction(objectNetID, "OpenTrapDoor");
		}
	}

	public void CloseTrapDoor()
	{
		if (!opened)
		{
			return;
		}
		opened = false;
		if (hole != null)
		{
			gc.holeList.Remove(hole);
			Object.Destroy(hole.gameObject);
			hole = null;
		}
		objectSprite.meshRenderer.enabled = true;
		gc.audioHandler.Play(this, "TrapDoorClose");
		if (gc.serverPlayer && gc.multiplayerMode)
		{
			gc.playerAgent.objectMult.ObjectAction(objectNetID, "CloseTrapDoor");
		}
	}
}
