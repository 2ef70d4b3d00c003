/*
 * Runs a floor mine whose sprite is cleared at Start; a colliding object arms it through SetOff. A
 * client only sets its local flag and asks the server to run "SetOff". The server plays the arming
 * sound and counts down with a repeating Countdown call that ends in DestroyMe. DestroyMe saves
 * the damager and stops the sound, and DestroyMe3 spawns one explosion on the server, credited to
 * that damager.
 */
using UnityEngine;

public class Mine : ObjectReal
{
	/// <summary>
	/// Holds the damager passed to DestroyMe so the explosion in DestroyMe3 can be credited to it.
	/// It stays null if the countdown runs out with no earlier DestroyMe call.
	/// </summary>
	PlayfieldObject savedDamagerObject;

	public bool setOff
    {
        get
        {
            return ora.bool1;
        }

        set
        {
			ora.bool1 = value;
        }
    }

	public void SetVars()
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

		electronic = true;
		dontDestroyImmediateOnClient = true;
		hasUpdate = true;

		mouseable = false;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();

		setOff = false;
		savedDamagerObject = null;
		CancelInvoke();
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
	
	protected override void Start()
	{
		base.Start();

		spr.SetSprite("Clear");
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		if (functional == true)
		{
			functional = false;
			DestroyLightReal();
		}
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);

		if (noMoreObjectActions == false)
		{
			if (myAction == "SetOff")
            {
				SetOff();
			}
		}

		noMoreObjectActions = false;
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
		base.DamagedObject(damagerObject, damageAmount);

		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		savedDamagerObject = damagerObject;

		gc.audioHandler.Stop(this, "ArmedMine");

		base.DestroyMe(damagerObject);
	}

	public override void DestroyMe3()
	{
		if (gc.serverPlayer == true && spawnedExplosion == false)
		{
			spawnedExplosion = true;

			gc.spawnerMain.SpawnExplosion(savedDamagerObject, tr.position, "Normal", false, -1, false, FindMustSpawnExplosionOnClients(savedDamagerObject));
		}
	}

	public void SetOff()
    {
		if (gc.serverPlayer == true)
        {
			gc.audioHandler.Play(this, "ArmedMine");

			setOff = true;

			// The countdown starts at 3; Countdown first runs 0.01 seconds later and then every
			// 0.5 seconds.
			timer = 3;
			timeCountdownClock = (int)timer;
			InvokeRepeating("Countdown", 0.01f, 0.5f);
		}
		else
		{
			setOff = true;

			//tell the server we did this
			gc.playerAgent.objectMult.ObjectAction(objectNetID, "SetOff");
		}
	}

	public override void ObjectCollideStay(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollideStay(collidingObject, isTrigger);

		//some guys don't see this, so check every step to see if we can blow up
		if (collidingObject.isAgent == true && collidingObject.playfieldObjectAgent.justLandedFrame == true)
        {
			ObjectCollide(collidingObject, isTrigger);
        }
	}

	public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);

		// Once armed, further contact changes nothing.
		if (setOff == false)
		{
			SetOff();
		}
	}

	public void Countdown()
	{
		// Starting from 3, the first three calls show "3", "2" and "1". The fourth call shows
		// nothing and drops the clock to -1, so the mine goes off about 1.51 seconds after arming.
		string countdownText = timeCountdownClock + "";

		if (timeCountdownClock > 0)
        {
			gc.spawnerMain.SpawnStatusText(this, "Countdown", countdownText);
		}
		
		timeCountdownClock -= 1;
		// The repeat also stops if the mine was already destroyed some other way. DestroyMe is
		// skipped while loading or during a level transition.
		if (timeCountdownClock == -1 || destroyed == true)
		{
			CancelInvoke();

			if (gc.loadComplete == true && gc.levelTransitioning == false)
			{
				DestroyMe(savedDamagerObject);
			}
		}
	}

	public override void ObjectUpdate()
	{
		// Counts timer down by frame time until it reaches zero or below.
		if (timer > 0)
		{
			timer -= Time.deltaTime;
		}
	}

}
