/*
 * Runs one explosion from setup to removal. DoEnable resets the per-explosion state, and
 * SetupExplosion picks the damage, collider radius and effects for explosionType. It then starts
 * the delayed noise, sound, liquid and fire coroutines, and finishes with oil-fire spreading in
 * TileHit. Physics trigger callbacks send every overlapping collider to ExplosionHit while the
 * canHit window is open, and objectList makes sure each object is handled only once. In
 * multiplayer, ExplosionHit either applies a hit or only flashes the target, depending on which
 * machine runs it and who caused and received the blast. Update calls DestroyMe once two seconds
 * have passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
public class Explosion : PlayfieldObject{
	public Agent agent;
	/// <summary>
	/// Every object already handled by ExplosionHit, so repeated trigger callbacks for the same
	/// object are ignored. DoEnable clears it.
	/// </summary>
	public List<GameObject> objectList = new List<GameObject>();
	public int explosionNetID;
	public string explosionType;
	public int damage;
	public TileInfo tileInfo;
	/// <summary>
	/// Seconds until Update calls DestroyMe. DoEnable sets it to 2.
	/// </summary>
	float timeLeft;
	/// <summary>
	/// Hit window in seconds. DoEnable sets it to 0.2 and FixedUpdate counts it down; once it
	/// reaches zero, ExplosionHit returns without doing anything.
	/// </summary>
	float canHit;
	/// <summary>
	/// First child transform. HasLOSExplosion casts its rays from here, and the rocket knockback
	/// code moves it for a moment to work out a point.
	/// </summary>
	public Transform explosionHelperTr;
	public bool spawnedNoise;
	public CircleCollider2D circleCollider2D;
	/// <summary>
	/// Set by wall hits in ExplosionHit. PlaySoundAfterTick waits several frames and then reads
	/// these three flags to choose a breaking, steel or plain explosion sound.
	/// </summary>
	public bool initialBreak;
	public bool initialHitSteel;
	public bool initialHitGlass;
	public bool immediateHit;
	/// <summary>
	/// When set, the client-side flash-only shortcuts in ExplosionHit are skipped, and a client
	/// does not spawn the explosion through objectMult in SetupExplosion.
	/// </summary>
	public bool mustHitOnServer;
	public bool mustSpawnOnClients;
	public bool playedSound;
	/// <summary>
	/// Lets rays pass steel walls, lets steel walls break, and raises damage to 200 against
	/// objects.
	/// </summary>
	public bool destroySteel;
	public PlayfieldObject realSource;
	public AudioClip newClip;
	/// <summary>
	/// HasLOSExplosion uses myLayerMask when damage is above zero and myLayerMaskOther when damage
	/// is zero.
	/// </summary>
	public LayerMask myLayerMask;
	public LayerMask myLayerMaskOther;
	/// <summary>
	/// Set to true by Testt for a single frame only.
	/// </summary>
	public static bool exploTest;

	protected override void Awake (){
		base.Awake ();
		playfieldObjectType = "Explosion";
		objectName = "Explosion";
		playfieldObjectExplosion = this;
		isExplosion = true;
	}
	/// <summary>
	/// Must run before SetupExplosion. It resets every field that SetupExplosion and ExplosionHit
	/// read, so nothing carries over from an earlier use. It also registers the explosion in
	/// gc.explosionList.
	/// </summary>
	public void DoEnable(){
		timeLeft = 2f;
		canHit = 0.2f;
		gc.explosionList.Add (this);
		agent = null;
		explosionNetID = -1;
		explosionType = string.Empty;
		damage = 0;
		objectList.Clear ();
		// Moves the ray origin onto the explosion's centre.
		explosionHelperTr = tr.GetChild (0).transform;
		explosionHelperTr.position = new Vector3(tr.position.x,tr.position.y,tr.position.z);
		tileInfo = GameController.gameController.tileInfo;
		spawnedNoise = false;
		initialBreak = false;
		initialHitSteel = false;
		initialHitGlass = false;
		circleCollider2D = GetComponent<CircleCollider2D> ();
		immediateHit = false;
		mustHitOnServer = false;
		circleCollider2D.gameObject.SetActive (true);
		mustSpawnOnClients = false;
		playedSound = false;
		realSource = null;
		destroySteel = false;
	}
	void OnDisable(){

	}
	/// <summary>
	/// Needs explosionType, and usually agent, to be set first. The radii used below are multiples
	/// of a 0.64 tile: 1.28 is two tiles, 1.92 is three and 5.12 is eight. An unknown type changes
	/// none of the settings, but it still reaches the immediate hit and TileHit.
	/// </summary>
	public void SetupExplosion(){
		// A client skips this step when mustHitOnServer is set.
		if(gc.serverPlayer || !mustHitOnServer){
			gc.playerAgent.objectMult.SpawnExplosion (this);
		}
		switch(explosionType){
			case "Normal":
				StartCoroutine (SpawnNoiseLate());
				StartCoroutine (PlaySoundAfterTick());
				damage = 30;

				if(gc.levelType == "Tutorial"){
					if(gc.tutorial.tutorialPart == "ThrowItemAtTarget" || gc.tutorial.tutorialPart == "UseSpecialAbility"){
						// 1.5 × 0.64 gives a radius of 0.96 for these tutorial steps.
						circleCollider2D.radius = 1.5f*0.64f;
					}
					else{
						circleCollider2D.radius = 1.4f;
					}
				}else{
					circleCollider2D.radius = 1.28f;
				}

				gc.spawnerMain.SpawnParticleEffect ("Explosion",tr.position,0f);
				gc.spawnerMain.SpawnLightTemp (tr.position,this,"Explosion");
				gc.FreezeFrames (1);

				if (agent != null && agent.statusEffects.hasTrait ("ExplosionsBreakEverything")) {
					destroySteel = true;
				}
				break;
			case "Big":
				StartCoroutine (SpawnNoiseLate());
				StartCoroutine (PlaySoundAfterTick());

				if(gc.levelType == "Tutorial"){
					damage = 30;
				}else{
					damage = 50;
				}
				circleCollider2D.radius = 1.92f;
				GameObject particleExplo2 = gc.spawnerMain.SpawnParticleEffect ("Explosion",tr.position,0f);
				particleExplo2.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
				gc.spawnerMain.SpawnLightTemp (tr.position,this,"Explosion");
				// The slow-motion effect needs single-player and a player within 13.44 units,
				// which is 21 tiles.
				bool nearbyPlayer = false;
				if(!gc.multiplayerMode){
					for(int i = 0; i < gc.playerAgentList.Count; i++){
						if(Vector2.Distance(gc.playerAgentList[i].tr.position,tr.position) < 13.44f){
							nearbyPlayer = true;
						}
					}
				}
				if(nearbyPlayer && gc.sessionDataBig.slowMotionCinematic){
					gc.StartCoroutine (gc.SetSecondaryTimeScale(0.5f,0.8f));
				}
				gc.FreezeFrames (2);

				if (agent != null && agent.statusEffects.hasTrait ("ExplosionsBreakEverything")) {
					destroySteel = true;
				}
				break;
			case "Huge":
				StartCoroutine (SpawnNoiseLate());
				StartCoroutine (PlaySoundAfterTick());

				damage = 200;
				circleCollider2D.radius = 5.12f;

				GameObject particleExplo3 = gc.spawnerMain.SpawnParticleEffect ("Explosion",tr.position,0f);
				particleExplo3.transform.localScale = new Vector3(2f,2f,2f);
				gc.spawnerMain.SpawnLightTemp (tr.position,this,"Explosion");
				nearbyPlayer = false;
				if(!gc.multiplayerMode){
					for(int i = 0; i < gc.playerAgentList.Count; i++){
						if(Vector2.Distance(gc.playerAgentList[i].tr.position,tr.position) < 13.44f){
							nearbyPlayer = true;
						}
					}
				}
				if(nearbyPlayer && gc.sessionDataBig.slowMotionCinematic){
					gc.StartCoroutine (gc.SetSecondaryTimeScale(0.3f,0.8f));
				}
				gc.FreezeFrames (2);

				// A Huge explosion always breaks steel, whatever traits the causer has.
				destroySteel = true;
				break;
			case "Ridiculous":
				StartCoroutine (SpawnNoiseLate());
				StartCoroutine (PlaySoundAfterTick());
				// The collider is disabled and damage stays at 0, so no triggers fire. No radius
				// is set here, so the immediate-hit check below uses whatever radius the collider
				// already has.
				circleCollider2D.enabled = false;

				GameObject particleExplo4 = gc.spawnerMain.SpawnParticleEffect ("Explosion",tr.position,0f);
				particleExplo4.transform.localScale = new Vector3(15f,15f,15f);
				gc.spawnerMain.SpawnLightTemp (tr.position,this,"Explosion");

				if(gc.sessionDataBig.slowMotionCinematic){
					gc.StartCoroutine (gc.SetSecondaryTimeScale(0.2f,0.8f));
				}
			break;
			case "EMP":
				StartCoroutine (SpawnNoiseLate());
				StartCoroutine (PlaySoundAfterTick());
				circleCollider2D.radius = 1.92f;
				GameObject particleExplo5 = gc.spawnerMain.SpawnParticleEffect ("ExplosionEMP",tr.position,0f);
				particleExplo5.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
				gc.spawnerMain.SpawnLightTemp (tr.position,this,"Explosion");
				gc.FreezeFrames (1);
			break;
			// Knocker sets no damage, no radius and no sound coroutine.
			case "Knocker":
				StartCoroutine (SpawnNoiseLate());
				break;
			case "Dizzy":
				StartCoroutine (SpawnNoiseLate());
				StartCoroutine (PlaySoundAfterTick());
				circleCollider2D.radius = 1.92f;
				GameObject particleExplo7 = gc.spawnerMain.SpawnParticleEffect ("ExplosionDizzy",tr.position,0f);
				particleExplo7.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
				gc.spawnerMain.SpawnLightTemp (tr.position,this,"Explosion");
				gc.FreezeFrames (1);
				break;
			case "Water":
				StartCoroutine (SpawnNoiseLate());
				StartCoroutine (PlaySoundAfterTick());
				circleCollider2D.radius = 1.28f;
				GameObject particleWater = gc.spawnerMain.SpawnParticleEffect ("WaterExplosion",tr.position,0f);
				StartCoroutine (SpillLiquidLate());
			break;
			case "Slime":
				StartCoroutine (SpawnNoiseLate());
				StartCoroutine (PlaySoundAfterTick());
				circleCollider2D.radius = 1.28f;
				GameObject particleSlime = gc.spawnerMain.SpawnParticleEffect ("SlimeExplosion",tr.position,0f);
				StartCoroutine (SpillLiquidLate());
			break;
			case "Ooze":
				StartCoroutine (SpawnNoiseLate());
				StartCoroutine (PlaySoundAfterTick());
				circleCollider2D.radius = 1.28f;
				GameObject particleOoze = gc.spawnerMain.SpawnParticleEffect ("OozeExplosion",tr.position,0f);
			break;
			case "FireBomb":
				StartCoroutine (SpawnNoiseLate());
				StartCoroutine (PlaySoundAfterTick());
				circleCollider2D.radius = 1.28f;
				// Only the server spawns fire.
				if(gc.serverPlayer){
					StartCoroutine (SpawnFiresLate());
				}
			break;
		}
		// If no player is within 15 units, hits are applied right away by plain distance instead
		// of waiting for physics triggers. For example, if the nearest player is 20 units away,
		// every agent and object within the radius is hit now. A value that is already true skips
		// the check.
		if(!immediateHit){
			immediateHit = true;
			for(int i = 0; i < gc.playerAgentList.Count; i++){
				if(Vector2.Distance(tr.position,gc.playerAgentList[i].tr.position) < 15f){
					immediateHit = false;
					break;
				}
			}
		}
		if(immediateHit){
			for(int i = 0; i < gc.agentList.Count; i++){
				// Object agents, ghosts and holograms are left out of the distance sweep.
				if(Vector2.Distance(tr.position,gc.agentList[i].tr.position) <= circleCollider2D.radius && !gc.agentList[i].objectAgent && !gc.agentList[i].ghost && !gc.agentList[i].hologram){
					ExplosionHit(gc.agentList[i].agentColliderNormalGo,false);
				}
			}
			for(int i = 0; i < gc.objectRealList.Count; i++){
				if(!gc.objectRealList[i].notRealObject && gc.objectRealList[i].tr != null && Vector2.Distance(tr.position,gc.objectRealList[i].tr.position) <= circleCollider2D.radius && gc.objectRealList[i].objectHitbox != null){
					ExplosionHit(gc.objectRealList[i].objectHitbox.gameObject,false);
				}
			}
		}

		TileHit();
	}
	/// <summary>
	/// Waits 0.2 s. Slime also starts this coroutine, but only Water spills liquid.
	/// </summary>
	IEnumerator SpillLiquidLate(){
		yield return new WaitForSeconds (0.2f);
		if(explosionType == "Water"){
			gc.tileInfo.SpillLiquidLarge(tr.position,"Water",true,0,true);
		}
	}
	/// <summary>
	/// Makes at most one noise per explosion, and only on the server. The noise is 4 for Huge, 1
	/// for EMP and Dizzy, 2 for the liquid and fire types, and 3 for everything else.
	/// </summary>
	public void SpawnNoiseIfNotSpawned(){
		if(!spawnedNoise && gc.serverPlayer){
			if(explosionType == "Huge"){
				gc.spawnerMain.SpawnNoise(tr.position,4f,null,null,agent);
			}else if(explosionType == "EMP" || explosionType == "Dizzy"){
				gc.spawnerMain.SpawnNoise(tr.position,1f,null,null,agent);
			}else if(explosionType == "Water" || explosionType == "Slime" || explosionType == "Ooze" || explosionType == "FireBomb"){
				gc.spawnerMain.SpawnNoise(tr.position,2f,null,null,agent);
			}else{
				gc.spawnerMain.SpawnNoise(tr.position,3f,null,null,agent);
			}
			spawnedNoise = true;
		}
	}
	/// <summary>
	/// Liquid and FireBomb explosions wait one frame and the others wait four. The longer wait
	/// gives trigger hits time to set the initialBreak, initialHitSteel and initialHitGlass flags
	/// before a sound is chosen.
	/// </summary>
	public IEnumerator PlaySoundAfterTick(){
		yield return null;
		if(explosionType != "Water" && explosionType != "Slime" && explosionType != "Ooze" && explosionType != "FireBomb"){
			yield return null;
			yield return null;
			yield return null;
		}
		if(explosionType == "EMP"){
			gc.audioHandler.Play(this,"ExplodeEMP");
		}else if(explosionType == "Dizzy"){
			gc.audioHandler.Play(this,"ExplodeDizzy");
		}else if(explosionType == "Water"){
			gc.audioHandler.Play(this,"ExplodeWater");
		}else if(explosionType == "Slime"){
			gc.audioHandler.Play(this,"ExplodeSlime");
		}else if(explosionType == "Ooze"){
			gc.audioHandler.Play(this,"ExplodeSlime");
		}else if(explosionType == "FireBomb"){
			gc.audioHandler.Play(this,"MolotovCocktailBreak");
		}else{
			// For a Normal explosion, this branch only plays if ExplosionHit has not already
			// played the wall-destroy sound and set playedSound.
			if(initialBreak && (explosionType != "Normal" || !playedSound)){
				if(initialHitGlass && gc.audioHandler.newCraig){
					if(explosionType == "Big"){
						gc.audioHandler.Play(this,"ExplodeBreakWallGlassBig");
					}else if(explosionType == "Huge"){
						gc.audioHandler.Play(this,"ExplodeBreakWallGlassHuge");
					}else if(explosionType == "Ridiculous"){
						gc.audioHandler.Play(this,"ExplodeBreakWallGlassRidiculous");
					}else{
						gc.audioHandler.Play(this,"ExplodeBreakWallGlass");
					}
				}
				else if(explosionType == "Big"){
					gc.audioHandler.Play(this,"ExplodeBreakWallBig");
				}else if(explosionType == "Huge"){
					gc.audioHandler.Play(this,"ExplodeBreakWallHuge");
				}else if(explosionType == "Ridiculous"){
					gc.audioHandler.Play(this,"ExplodeBreakWallRidiculous");
				}else{
					gc.audioHandler.Play(this,"ExplodeBreakWall");
				}
			}else if(initialHitSteel && !initialBreak && !destroySteel){
				if(explosionType == "Big"){
					gc.audioHandler.Play(this,"ExplodeHitSteelBig");
				}else if(explosionType == "Huge"){
					gc.audioHandler.Play(this,"ExplodeHitSteelHuge");
				}else if(explosionType == "Ridiculous"){
					gc.audioHandler.Play(this,"ExplodeHitSteelRidiculous");
				}else{
					gc.audioHandler.Play(this,"ExplodeHitSteel");
				}
			}else if(!initialBreak){
				if(explosionType == "Big"){
					gc.audioHandler.Play(this,"ExplodeBig");
				}else if(explosionType == "Huge"){
					gc.audioHandler.Play(this,"ExplodeHuge");
				}else if(explosionType == "Ridiculous"){
					gc.audioHandler.Play(this,"ExplodeRidiculous");
				}else{
					gc.audioHandler.Play(this,"Explode");
				}
			}
		}
		// Set even when no branch played a sound, such as a Normal break after the wall-destroy
		// sound.
		playedSound = true;
	}
	/// <summary>
	/// Waits 0.1 s. If an earlier wall or object hit already made the noise, the spawnedNoise flag
	/// stops a second one.
	/// </summary>
	public IEnumerator SpawnNoiseLate(){
		yield return new WaitForSeconds(0.1f);
		SpawnNoiseIfNotSpawned();
	}
	/// <summary>
	/// Waits one frame, then tests nine points: the centre and its eight neighbours one tile (0.64)
	/// away. A point is kept if it has line of sight and none of its overlapping colliders is a
	/// fire, object, hole, conveyor belt, water or non-wood wall. Only the first 10 overlaps are
	/// checked because the buffer holds 10.
	/// </summary>
	public IEnumerator SpawnFiresLate(){
		yield return null;
		List<Vector2> checkList = new List<Vector2>();
		List<Vector2> fireList = new List<Vector2>();
		checkList.Add (new Vector2(tr.position.x,tr.position.y));
		checkList.Add (new Vector2(tr.position.x + 0.64f,tr.position.y));
		checkList.Add (new Vector2(tr.position.x + 0.64f,tr.position.y + 0.64f));
		checkList.Add (new Vector2(tr.position.x,tr.position.y + 0.64f));
		checkList.Add (new Vector2(tr.position.x - 0.64f,tr.position.y + 0.64f));
		checkList.Add (new Vector2(tr.position.x - 0.64f,tr.position.y));
		checkList.Add (new Vector2(tr.position.x - 0.64f,tr.position.y - 0.64f));
		checkList.Add (new Vector2(tr.position.x,tr.position.y - 0.64f));
		checkList.Add (new Vector2(tr.position.x + 0.64f,tr.position.y - 0.64f));
		Collider2D[] colliders = new Collider2D[10];
		for(int i = 0; i < checkList.Count; i++){
			if(HasLOSExplosion(checkList[i])){
				int numFound = Physics2D.OverlapPointNonAlloc(checkList[i],colliders);
				bool canAdd = true;
				for(int a = 0; a < numFound; a++){
					Collider2D myCollider = colliders[a];
					if(myCollider.CompareTag("Fire") || myCollider.CompareTag("ObjectReal") || myCollider.CompareTag("ObjectRealSprite") || myCollider.CompareTag("Hole") || myCollider.CompareTag("ConveyorBelt") || myCollider.CompareTag("Water")){
						canAdd = false;
						break;
					}
					if(myCollider.CompareTag("Wall")){
						TileData tileData = gc.tileInfo.GetTileData(myCollider.transform.position);
						if (tileData.wallMaterial != wallMaterialType.Wood) {
							canAdd = false;
							break;
						}
					}
				}
				if(canAdd){
					fireList.Add(checkList[i]);
				}
			}
		}
		// Fisher–Yates shuffle, so the fires below land on random candidate points.
		for (int i = 0; i < fireList.Count; i++) {
			Vector2 tempRel = fireList[i];
			int randomIndex = UnityEngine.Random.Range(i, fireList.Count);
			fireList[i] = fireList[randomIndex];
			fireList[randomIndex] = tempRel;
		}
		int howMany = 0;
		// Random.Range with ints leaves out the upper bound. With 9 candidates, 4 to 8 fires are
		// lit; with 3 candidates, all 3 are lit.
		if(fireList.Count < 5){
			howMany = fireList.Count;
		}else{
			howMany = UnityEngine.Random.Range(4,fireList.Count);
		}
		for(int i = 0; i < howMany; i++){
			// A failure at one point is swallowed, so the remaining fires still spawn.
			try{
				gc.spawnerMain.SpawnFire(this,fireList[i],true);
			}catch{
			}
		}
	}
	void OnTriggerEnter2D (Collider2D other){
		ExplosionHit(other.gameObject,false);
	}
	/// <summary>
	/// Stay sends the same objects again, but objectList turns repeats into early returns. It still
	/// catches objects that were already inside the collider.
	/// </summary>
	void OnTriggerStay2D(Collider2D other){
		ExplosionHit(other.gameObject,false);
	}
	public bool HasLOSExplosion(GameObject otherGameObject){
		return HasLOSExplosion(otherGameObject.transform.position);
	}
	/// <summary>
	/// EMP always counts as having sight. Otherwise every hit up to 13.44 units along the ray is
	/// scanned, and the nearest blocker distance is kept. Blockers are steel walls unless
	/// destroySteel is set, any wall when damage is 0, windows not yet hit, hard doors for
	/// Normal-like types without destroySteel, and lockdown walls. The target is visible only if it
	/// is closer than that distance. For example, a steel wall 1.2 away blocks a target 2.0 away.
	/// </summary>
	public bool HasLOSExplosion(Vector3 myPosition){
		if(explosionType == "EMP"){
			return true;
		}
		Vector2 directionVector = myPosition - explosionHelperTr.position;
		RaycastHit2D[] hits;
		if(damage > 0){
			hits = Physics2D.RaycastAll(explosionHelperTr.position,directionVector.normalized,13.44f,myLayerMask);
		}else{
			hits = Physics2D.RaycastAll(explosionHelperTr.position,directionVector.normalized,13.44f,myLayerMaskOther);
		}
		// This large starting value means nothing blocks the ray.
		float distToBlockingObject = 1000000f;
		for(int i = 0; i < hits.Length; i++){
			RaycastHit2D hit = hits[i];
			bool shootThroughAnyway = false;
			if(destroySteel && hit.collider.name.Contains("Steel")){
				shootThroughAnyway = true;
			}
			if(hit.collider.CompareTag("Wall")){
				if((hit.collider.name.Contains("Steel") && !shootThroughAnyway) || damage == 0){
					// Walls are measured from the helper to the wall's centre. Blocking objects
					// below store hit.distance, which is the distance to the ray's contact point.
					if(Vector2.Distance(explosionHelperTr.position,hit.collider.transform.position) < distToBlockingObject){
						distToBlockingObject = Vector2.Distance(explosionHelperTr.position,hit.collider.transform.position);
					}
				}
				continue;
			}
			if(hit.collider.CompareTag("ObjectReal")){
				ObjectReal objectReal = hit.collider.GetComponent<ObjectReal>();
				bool countsAsBlocking = false;
				if(objectReal.objectName == "Window"){
					Window window = (Window)objectReal;
					if(!window.hitWindowOnce){
						countsAsBlocking = true;
					}
				}
				if(objectReal.objectName == "Door"){
					Door door = (Door)objectReal;
					if(door.doorType == "Hard" && explosionType != "EMP" && explosionType != "Big" && explosionType != "Huge" && explosionType != "Ridiculous"  && !destroySteel){
						countsAsBlocking = true;
					}else{
						countsAsBlocking = false;
					}
				}
				if(objectReal.objectName == "LockdownWall"){
					countsAsBlocking = true;
				}
				if(countsAsBlocking){
					if(Vector2.Distance(explosionHelperTr.position,hit.collider.transform.position) < distToBlockingObject){
						distToBlockingObject = hit.distance;
					}
				}
				continue;
			}
		}
		if(Vector2.Distance(myPosition,explosionHelperTr.position) < distToBlockingObject){
			return true;
		}
		return false;
	}
	/// <summary>
	/// A visual flash only, with no damage. An ExtraSprite's owner is found two parents up, and an
	/// object flashes only if its damage accumulates.
	/// </summary>
	public void FakeHit(GameObject hitObject){
		if(hitObject.CompareTag("ObjectRealSprite")){
			ObjectReal objectReal = null;
			if(hitObject.name.Contains("ExtraSprite")){
				objectReal = hitObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
			}else{
				objectReal = hitObject.GetComponent<ObjectSprite>().objectReal;
			}
			if(objectReal.damageAccumulates){
				hitObject.GetComponent<ObjectSprite>().Flash();
			}
		}else if(hitObject.CompareTag("AgentSprite")){
			hitObject.GetComponent<ObjectSprite>().Flash();
		}
	}
	/// <summary>
	/// Normalises agent colliders to their sprite object, rejects repeats and hits after the window
	/// closes, and applies the multiplayer rules. It then handles the target by its tag: objects,
	/// items, agents, fires or walls.
	/// </summary>
	public void ExplosionHit(GameObject hitObject,bool fromClient){ 
		if(hitObject.CompareTag("AgentSprite")){
			try{
				hitObject = hitObject.GetComponent<AgentColliderBox>().objectSprite.go;
			}catch{
				// Fallback used when the collider has no AgentColliderBox: the first child under
				// AgentHitboxColliders is used instead.
				hitObject = hitObject.transform.Find("AgentHitboxColliders").transform.GetChild(0).GetComponent<AgentColliderBox>().objectSprite.go;
			}
		}
		if(objectList.Contains(hitObject) || canHit <= 0f){
			return;
		}
		objectList.Add (hitObject);
		bool hitMyOwner = false;
		if(gc.multiplayerMode){
			// A client running a mustSpawnOnClients explosion only goes on for hits on its own
			// local player's agent.
			if(!gc.serverPlayer && mustSpawnOnClients){
				Agent agent2 = null;
				bool myAgentTrue = false;
				if(hitObject.CompareTag("AgentSprite")){
					agent2 = hitObject.GetComponent<ObjectSprite>().agent;
					if(agent2.localPlayer){
						myAgentTrue = true;
					}
				}
				if(!myAgentTrue){
					return;
				}
			}
			if(agent !=  null){
				if(hitObject.CompareTag("AgentSprite")){
					Agent agent2 = hitObject.GetComponent<ObjectSprite>().agent;
					if(gc.serverPlayer && !agent.localPlayer && agent.isPlayer != 0 && agent2.localPlayer){
						hitMyOwner = true;
					}
				}
				// On the server, an explosion caused by a remote player only records the wall
				// flags for the sound choice and flashes the target. The hit is applied only when
				// the hit comes from a client, mustHitOnServer or mustSpawnOnClients is set, or
				// the target is the server's own local agent.
				if(gc.serverPlayer && !agent.localPlayer && agent.isPlayer != 0 && !fromClient && !mustHitOnServer && !hitMyOwner && !mustSpawnOnClients){ //This means that clients to client explosion effects are visual only
					if(hitObject.CompareTag("Wall")){
						if(hitObject.name.Contains("Steel") && !destroySteel){
							initialHitSteel = true;
						}else if(hitObject.name.Contains("Glass")){
							initialHitGlass = true;
						}else{
							bool LOSExplosion = HasLOSExplosion(hitObject);
							if((!hitObject.name.Contains("Steel") || destroySteel) && LOSExplosion){
								initialBreak = true;
							}
						}
					}
					FakeHit(hitObject);
					return;
				}
			}
		}
		if(hitObject.CompareTag("ObjectRealSprite")){
			ObjectReal objectReal = null;
			if(hitObject.name.Contains("ExtraSprite")){
				objectReal = hitObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
			}else{
				objectReal = hitObject.GetComponent<ObjectSprite>().objectReal;
			}
			// On a client, an explosion caused by another machine's agent only flashes objects
			// unless mustHitOnServer is set.
			if(agent != null && !gc.serverPlayer && !agent.localPlayer && !mustHitOnServer){
				FakeHit(hitObject);
				return;
			}
			if(HasLOSExplosion(objectReal.go)){
				if(damage > 0){
					if(!objectReal.notRealObject){
						objectReal.damagerExplosion = this;
						// Damage is raised to 200 only for this Damage call and then restored, so
						// later targets get the normal value.
						int myNormalDamage = damage;
						if(destroySteel){
							damage = 200;
						}
						objectReal.Damage(this,fromClient);
						damage = myNormalDamage;
						SpawnNoiseIfNotSpawned();
						if(agent != null && gc.serverPlayer){
							gc.OwnCheck(agent,hitObject,"Explosion",0);
						}
					}
				}
				else if(explosionType == "EMP"){
					if(objectReal.objectName == "Door"){
						Door door = (Door)objectReal;
						if(door.hasDetonator){
							gc.audioHandler.Play(objectReal,"Hack");
							door.Disarm();
						}
					}
					if(objectReal.electronic){
						if(objectReal.functional){
							gc.audioHandler.Play(objectReal,"Hack");
							gc.spawnerMain.SpawnParticleEffect("Hack",objectReal.tr.position,0f);
							objectReal.MakeNonFunctional(agent);
						}
					}
				}
				else if(explosionType == "FireBomb"){
					bool alreadyOnFire = false;
					if(objectReal.objectMultObject != null && objectReal.ora.onFire){
						alreadyOnFire = true;
					}
					if(!objectReal.fireProof && !alreadyOnFire){
						gc.spawnerMain.SpawnFire(this,objectReal.gameObject);
					}
				}
				else if(explosionType == "Water"){
					if(objectReal.canStartFireInObject){
						objectReal.StopFireInObject(agent);
					}
				}
				// A client whose local player caused the blast reports the object hit to the
				// server by network IDs.
				if(agent != null && !gc.serverPlayer && agent.localPlayer){ 
					agent.objectMult.CallCmdExplosionHitObject(objectReal.objectNetID,explosionNetID);
				}
			}
		}else if(hitObject.CompareTag("ItemImage")){
			Item item = hitObject.GetComponent<ObjectSprite>().item;
			if(agent != null && !gc.serverPlayer && !agent.localPlayer && !mustHitOnServer){
				FakeHit(hitObject);
				return;
			}
			if(item != null){
				// Items flagged justSpilled are skipped here, and the flag is cleared after a
				// damaging hit.
				if(HasLOSExplosion(item.go) && !item.justSpilled){
					if(damage > 0){
						// An item whose containerExplosion is this explosion is not damaged, but
						// it is still knocked back.
						if(item.containerExplosion != this){
							item.Damage(this,fromClient);
						}
						if(!fromClient){
							item.movement.KnockBack(this.gameObject,300f,this);
						}
						if(item.justSpilled){
							item.justSpilled = false;
						}
						if(agent != null){
							if(item.startingOwner != 0 && gc.serverPlayer){
								gc.OwnCheck(agent,hitObject,"Explosion",0);
							}
							item.thrower = agent;
						}
					}
					// Works out a point 10 units past the item on the side away from the blast.
					// The item is turned to face the explosion, its helper is placed at local
					// (-10,0,0) and read back, and both transforms are restored. The point is sent
					// to the server with force 300.
					if(agent != null && !gc.serverPlayer && agent.localPlayer){
						agent.objectMultPlayfield.TempDisableNetworkTransform(item);
						Quaternion tempRotIt = item.tr.rotation;
						Vector3 normFinal = tr.position - item.tr.position;
						normFinal.Normalize();
						float rotateAmount = Mathf.Atan2(normFinal.y,normFinal.x) * Mathf.Rad2Deg;
						item.tr.rotation = Quaternion.Euler(0f,0f,rotateAmount);
						item.itemHelperTr.localRotation = Quaternion.identity;
						item.itemHelperTr.localPosition = Vector3.zero;
						item.itemHelperTr.localPosition = new Vector3(-10f,0f,0f);
						Vector3 cloTester = item.itemHelperTr.position;
						item.itemHelperTr.localPosition = Vector3.zero;
						item.tr.rotation = tempRotIt;
						agent.objectMult.CallCmdExplosionHitObject2(item.objectNetID,explosionNetID,cloTester,300,item.tr.position);
					}
				}
			}
		}else if(hitObject.CompareTag("AgentSprite")){
			Agent agent2 = hitObject.GetComponent<ObjectSprite>().agent;
			if(gc.levelType == "Tutorial" && realSource != null && realSource.objectName == "Television"){
				return;
			}
			// These checks make the hit visual only for certain pairings of causer and target. For
			// example, on the server, a blast with no causer or from the host's local agent only
			// flashes a remote player's agent, unless mustHitOnServer is set or the target is the
			// owner.
			if(gc.serverPlayer && agent == null && agent2.isPlayer > 0 && !agent2.localPlayer && !mustHitOnServer && !hitMyOwner){
				FakeHit(hitObject);
				return;
			}
			if(gc.multiplayerMode && agent != null){
				if(!mustHitOnServer && !hitMyOwner){
					if(gc.serverPlayer && agent.isPlayer > 0 && !agent.localPlayer && agent2.isPlayer > 0 && !agent2.localPlayer){
						FakeHit(hitObject);
						return;
					}else if(gc.serverPlayer && agent.localPlayer && agent2.isPlayer > 0 && !agent2.localPlayer){
						FakeHit(hitObject);
						return;
					}else if(gc.serverPlayer && agent.isPlayer == 0 && agent2.isPlayer > 0 && !agent2.localPlayer){
						FakeHit(hitObject);
						return;
					}else if(!gc.serverPlayer && agent.isPlayer == 0 && !agent2.localPlayer){
						FakeHit(hitObject);
						return;
					}else if(!gc.serverPlayer && agent.isPlayer > 0 && !agent.localPlayer && !agent2.localPlayer){
						FakeHit(hitObject);
						return;
					}else if(!gc.serverPlayer && agent.localPlayer && agent2.isPlayer != 0 && !agent2.localPlayer){
						FakeHit(hitObject);
						return;
					}
				}
				if(!gc.serverPlayer && agent.isPlayer != 0 && !agent.localPlayer && agent2.isPlayer != 0 && !agent2.localPlayer){
					FakeHit(hitObject);
					return;
				}
			}
			if(HasLOSExplosion(agent2.go) && !agent2.ghost){
				if(!gc.cinematic){
					// A causer with ExplosionsDontDamageCauser is spared by their own blast.
					if(!(agent == agent2 && agent.statusEffects.hasTrait("ExplosionsDontDamageCauser"))){
						if(damage > 0){
							// Only the four blast types deal damage and knockback. EMP, Dizzy,
							// Slime and FireBomb use the effects below.
							if(explosionType == "Normal" ||	explosionType == "Big" || explosionType == "Huge" || explosionType == "Ridiculous"){
								agent2.Damage(this,fromClient);
								// A non-zero hitByRocket sends the knockback along the rocket's
								// direction, and the value is then cleared so it is used only
								// once.
								if(agent2.hitByRocket == Vector3.zero){
									if(!fromClient){
										agent2.movement.KnockBack(this.gameObject,150f,this);
									}
								}else{
									if(!fromClient){
										agent2.movement.KnockBackRocket(agent2.hitByRocket,150f,this);
									}
									agent2.hitByRocket = Vector3.zero;
								}
							}
						}
						if(explosionType == "Dizzy"){
							if(!agent2.statusEffects.hasStatusEffect("ResistGas")){
								agent2.statusEffects.AddStatusEffect("Dizzy",agent,agent);
							}
						}
						else if(explosionType == "Slime"){
							agent2.statusEffects.AddStatusEffect("Poisoned",agent,agent);
						}
						else if(explosionType == "EMP"){
							if(agent2.killerRobot || agent2.copBot){
								if(agent2.killerRobot){
									agent2.statusEffects.AddStatusEffect("Paralyzed",true,true);
								}
								// EMP damage is 0, so it is raised to 100 only for this call and
								// then set back to zero.
								damage = 100;
								agent2.Damage(this,fromClient);
								damage = 0;
							}else if(agent2.slaveOwners.Count > 0 && gc.serverPlayer){
								if(agent2 != null && agent != null && agent2.relationships.GetRel(agent) != "Aligned" && agent2.isPlayer == 0){
									agent2.relationships.SetRel(agent,"Friendly");
								}
								foreach(Agent slaveOwner in agent2.slaveOwners){
									if(slaveOwner.movement.HasLOSObjectNormal(agent)){
										slaveOwner.relationships.SetRel(agent,"Hateful");
										slaveOwner.relationships.SetRelHate(agent,5);
									}

									slaveOwner.gc.spawnerMain.SpawnDanger(slaveOwner,"Targeted","Huge",agent2);
									slaveOwner.relationships.SetRel(agent2,"Hateful");
									slaveOwner.relationships.SetRelHate(agent2,5);
									agent2.relationships.SetRel(slaveOwner,"Neutral");
								}
								agent2.agentInteractions.FreeSlave(agent2);
								foreach(InvItem iitem in agent2.inventory.InvItemList){
									if(iitem.invItemName == "SlaveHelmet"){
										agent2.inventory.DestroyItem(iitem);
										break;
									}
								}
								gc.audioHandler.Play(agent2,"Hack");
								gc.spawnerMain.SpawnParticleEffect("Hack",agent2.tr.position,0f);
							}
						}
						else if(explosionType == "FireBomb"){
							// FireBomb sets unburnt corpses alight, only on the server. Player
							// corpses burn only outside coop, four-player and multiplayer modes,
							// and agents set to resurrect never burn.
							if(gc.serverPlayer && agent2.dead && !agent2.burnt && !agent2.disappeared && (agent2.isPlayer <= 0 || (!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode))){
								if(!agent2.resurrect){
									gc.spawnerMain.SpawnFire(agent2,agent2.go);
									agent2.statusEffects.ChangeHealth(0f);
								}
							}
						}
						// A client whose local player caused the blast sends a knockback target
						// point for a non-player agent. It is the point 10 units away from the
						// blast, or, after a rocket hit, 10 units along the helper turned to the
						// rocket's angles.
						if(agent != null && !gc.serverPlayer && agent.localPlayer && agent2.isPlayer == 0){
							agent.objectMultPlayfield.TempDisableNetworkTransform(agent2);
							if(agent2.hitByRocket == Vector3.zero){
								Quaternion tempRotBut = agent2.tr.rotation;
								Vector3 normFin = tr.position - agent2.tr.position;
								normFin.Normalize();
								float rotateAmo = Mathf.Atan2(normFin.y,normFin.x) * Mathf.Rad2Deg;
								agent2.tr.rotation = Quaternion.Euler(0f,0f,rotateAmo);
								agent2.agentHelperTr.localRotation = Quaternion.identity;
								agent2.agentHelperTr.localPosition = Vector3.zero;
								agent2.agentHelperTr.localPosition = new Vector3(-10f,0f,0f);
								Vector3 cloTester2 = agent2.agentHelperTr.position;
								agent2.agentHelperTr.localPosition = Vector3.zero;
								agent2.tr.rotation = tempRotBut;
								agent.objectMult.CallCmdExplosionHitObject2(agent2.objectNetID,explosionNetID,cloTester2,150,agent2.tr.position);
							}else{
								Quaternion tempRotIn = explosionHelperTr.localRotation;
								explosionHelperTr.eulerAngles = agent2.hitByRocket;
								explosionHelperTr.localPosition = Vector3.zero;
								explosionHelperTr.localPosition = new Vector3(0f,10f,0f);
								Vector3 cloTester = explosionHelperTr.position;
								explosionHelperTr.localPosition = Vector3.zero;
								explosionHelperTr.localRotation = tempRotIn;
								agent.objectMult.CallCmdExplosionHitObject2(agent2.objectNetID,explosionNetID,cloTester,150,agent2.tr.position);
							}
						}
					}
				}
			}
		}
		else if(hitObject.CompareTag("Fire")){
			Fire fire = hitObject.GetComponent<Fire>();
			if(agent != null && !gc.serverPlayer && !agent.localPlayer && !mustHitOnServer){
				FakeHit(hitObject);
				return;
			}
			// Water puts out any fire it can see.
			if(fire != null && HasLOSExplosion(fire.go)){
				if(explosionType == "Water"){
					fire.DestroyMe();
				}
			}
		}
		else if(hitObject.CompareTag("Wall")){ 
			// The flags are set before the flash-only return below, so every machine picks the
			// same sound.
			bool LOSExplosion = HasLOSExplosion(hitObject);
			if(hitObject.name.Contains("Steel") && !destroySteel){
				initialHitSteel = true;
			}else if(!hitObject.name.Contains("Steel") || destroySteel){
				if(LOSExplosion){
					initialBreak = true;
					if(hitObject.name.Contains("Glass")){
						initialHitGlass = true;
					}
				}
			}
			if(agent != null && !gc.serverPlayer && !agent.localPlayer && !mustHitOnServer){
				FakeHit(hitObject);
				return;
			}
			// FireBomb sets fire to walls whose name contains Wood.
			if(explosionType == "FireBomb"){
				TileData mySpawnTileData = gc.tileInfo.GetTileData(hitObject.transform.position);
				if(hitObject.name.Contains("Wood")){
					gc.spawnerMain.SpawnFire(this,hitObject);
				}
			}
			if(damage > 0){
				if(hitObject.name.Contains("Steel") && !destroySteel){
					initialHitSteel = true;
				}else if(!hitObject.name.Contains("Steel") || destroySteel){
					if(LOSExplosion){
						if(hitObject.name.Contains("Glass")){
							initialHitGlass = true;
						}
						initialBreak = true;
						// Door.freerAgent is a static value set to the causer just before the tile
						// is destroyed.
						Door.freerAgent = agent;
						// For mustSpawnOnClients explosions, the destruction is credited to
						// gc.playerAgent instead of the causer.
						if(!mustSpawnOnClients){
							tileInfo.DestroyWallTileAtPosition(hitObject.transform.position.x,hitObject.transform.position.y,true,agent);
						}else{
							tileInfo.DestroyWallTileAtPosition(hitObject.transform.position.x,hitObject.transform.position.y,true,gc.playerAgent);
						}
						if(explosionType == "Normal"){
							gc.audioHandler.Play(this,"WallDestroy");
							if(hitObject.name.Contains("Glass")){
								gc.audioHandler.Play(this,"WallDestroyGlass");
							}
							playedSound = true;
						}
						// Moves the broken wall to layer 1 and reapplies its GraphUpdateScene, so
						// the pathfinding graph is updated for that area.
						hitObject.layer = 1;
						hitObject.GetComponent<GraphUpdateScene>().Apply();
						gc.spawnerMain.SpawnNoise(hitObject.transform.position,1f,null,null,agent);
						SpawnNoiseIfNotSpawned();
						if(agent != null){
							gc.OwnCheck(agent,hitObject,"Explosion",0);
							if(agent.isPlayer > 0 && agent.localPlayer){
								gc.stats.AddToStat(agent,"Destruction",1);
							}
						}
					}
				}
			}
		}
	}

	
	/// <summary>
	/// Only Normal, Big and Huge are handled, using half-widths of 8, 12 and 32 tiles. The loops
	/// run from posX−r to posX+r−1, so Normal scans 16×16 = 256 tiles, each at index × 0.64 in
	/// world units. FireSpreadOil is called for each scanned tile that overlaps the explosion.
	/// </summary>
	public void TileHit(){
		TileData myTileData = gc.tileInfo.GetTileData(tr.position);
		int radiusHowMany = 0;
		if(explosionType == "Normal"){
			radiusHowMany = 8;
		}else if(explosionType == "Big"){
			radiusHowMany = 12;
		}else if(explosionType == "Huge"){
			radiusHowMany = 32;
		}
		if(radiusHowMany > 0){
			for(int i = myTileData.posX - radiusHowMany; i < myTileData.posX + radiusHowMany; i++){
				for(int a = myTileData.posY - radiusHowMany; a < myTileData.posY + radiusHowMany; a++){
					if(gc.tileInfo.IsOverlapping(new Vector2(i * 0.64f,a * 0.64f),"Explosion")){
						gc.tileInfo.FireSpreadOil(gc.tileInfo.GetTileData(new Vector3(i * 0.64f,a * 0.64f,0)),agent);
					}
				}
			}
		}
	}
	//Called once per frame
	void Update(){
		// DestroyMe is called every frame once time runs out, until the object leaves play.
		timeLeft -= Time.deltaTime;
		if(timeLeft <= 0){
			DestroyMe();
		}
	}
	void FixedUpdate(){
		if(canHit > 0){
			// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the 0.2 s window is
			// counted in physics steps.
			canHit -= Time.deltaTime;
		}
	}
	void LateUpdate(){
		// Sets z from y for draw order: z = −2 + y/1000. For example, y = 10 gives z = −1.99.
		Vector3 tempVector = new Vector3(tr.position.x,tr.position.y,-2f + (tr.position.y*100)/100000);
		tr.position = tempVector;
	}
	/// <summary>
	/// Raises exploTest for a single frame, then updates the A* graphs over a square centred on the
	/// explosion. Its side is 3.28 by default, 4.64 for Big and 11.04 for Huge.
	/// </summary>
	IEnumerator Testt(string myExplosionType){
		exploTest = true;
		yield return null;
		exploTest = false;
		float distance = 3.28f;

		if (myExplosionType == "Big") {
			distance = 4.64f;
		}else if (myExplosionType == "Huge") {
			distance = 11.04f;
		}

		Bounds bounds = new Bounds (tr.position, new Vector3 (distance, distance, 0));
		AstarPath.active.UpdateGraphs (bounds);
	}
}
