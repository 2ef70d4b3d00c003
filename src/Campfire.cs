/*
 * Places a fireproof floor campfire that is dangerous to walk on and, when it starts, spawns a
 * Fire at its own position and keeps it in myFire.
 */
using UnityEngine;

public class Campfire : ObjectReal
{
	public Fire myFire;

	/// <summary>
	/// The value is stored in ora.objectInt1 rather than in a field, and a revert resets it to 0.
	/// </summary>
	public int state {
		get {
			return ora.objectInt1;
		}
		set {
			ora.objectInt1 = value;
		}
	}

	public void SetVars ()
	{
		OnFloor = true;
		interactable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		damageAccumulates = false;
		noInterest = true;
		noLight = true;
		fireProof = true;
		damageAccumulates = false;
		noShadow = true;
		SetSDangerousToWalk (true);
		chargeSpecialDestroy = true;
	}

	public override void RevertAllVars ()
	{
		// revert all vars function
		base.RevertAllVars ();
		state = 0;
		myFire = null;
	}

	protected override void Awake ()
	{
		base.Awake ();
		SetVars ();
	}

	public override void RecycleAwake ()
	{
		base.RecycleAwake ();
		SetVars ();
	}

	protected override void Start ()
	{
		base.Start ();

		myFire = gc.spawnerMain.SpawnFire (this, tr.position, false, true);

		TileData curTileData = gc.tileInfo.GetTileData (tr.position);
	}
}
