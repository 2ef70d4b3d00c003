/*
 * Picks and spawns named particle effects and UI animations, tests whether a world point lies near
 * any active player's view, and routes every SpawnStatusText call into one seven-argument
 * overload. SpawnParticleEffect turns an effect name into a prefab through a string switch and
 * spawns it at z = 0. It then records the result in gc.particleEffectsList, parents it, and fixes
 * its scale and name. SpawnUIAnim parents an animation under UIAnimTransform once, sets its sprite
 * and speed for known types, and plays the animator state named by animType. PositionOnCamera uses
 * gc's coop, four-player and split-screen flags to choose between a fixed world-space box test and
 * a viewport projection test, checking each active player's camera in turn.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public partial class SpawnerMain : MonoBehaviour {

    /// <summary>
    /// Returns the spawned effect, or null when effectType matches no case or when a blood-gated
    /// case runs with gc.bloodEnabled false. Only the blood hit, blood trail, bullet hit, bullet
    /// trail, Electrocution and MeleeTrail cases use angle, as a rotation about z. Every other case
    /// spawns with zero rotation and ignores angle.
    /// </summary>
    public GameObject SpawnParticleEffect(string effectType, Vector3 particleEffectPos, float angle, Transform myParent)
    {

        // Stays null when no case spawns anything, and then the whole setup block below is
        // skipped.
        GameObject tempParticle = null;

        Vector3 pPos;

        // Only the bullet trail cases set this, so every trail variant ends up with the same
        // object name.
        bool resetName = false;
        string newName = string.Empty;

        // Every effect is flattened onto this plane whatever the caller's z is. For example, (3,
        // 4, -2) is spawned at (3, 4, 0).
        float zPos = 0;

        // Matching is exact and case-sensitive, and there is no default case, so a misspelled name
        // just returns null.
        switch (effectType)
        {
            case "AirParticles":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleAirParticlesPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            // Only this explosion is gated by gc.bloodEnabled; the Ghost variant below always
            // spawns.
            case "BloodExplosion":
                if (gc.bloodEnabled)
                {
                    pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                    tempParticle = particleBloodExplosionPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                }
                break;
            case "BloodExplosionGhost":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleBloodExplosionGhostPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            // All six BloodHit variants require gc.bloodEnabled and rotate by angle, so the splash
            // can follow the direction of the hit.
            case "BloodHit":
                if (gc.bloodEnabled)
                {
                    pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                    tempParticle = particleBloodHitPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                }
                break;
            case "BloodHitMed":
                if (gc.bloodEnabled)
                {
                    pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                    tempParticle = particleBloodHitMedPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                }
                break;
            case "BloodHitLarge":
                if (gc.bloodEnabled)
                {
                    pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                    tempParticle = particleBloodHitLargePrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                }
                break;
            case "BloodHitYellow":
                if (gc.bloodEnabled)
                {
                    pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                    tempParticle = particleBloodHitYellowPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                }
                break;
            case "BloodHitYellowMed":
                if (gc.bloodEnabled)
                {
                    pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                    tempParticle = particleBloodHitYellowMedPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                }
                break;
            case "BloodHitYellowLarge":
                if (gc.bloodEnabled)
                {
                    pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                    tempParticle = particleBloodHitYellowLargePrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                }
                break;
            // Unlike the blood hits, the blood trail is not gated by gc.bloodEnabled.
            case "BloodTrail":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleBloodTrailPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                break;
            // Bullet hit variants differ only in prefab, and all are rotated by angle.
            case "BulletHit":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleBulletHitPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                break;
            case "BulletHitTranquilizer":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleBulletHitTranquilizerPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                break;
            case "BulletHitTaser":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleBulletHitTaserPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                break;
            case "BulletHitShrinkRay":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleBulletHitShrinkRayPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                break;
            case "BulletHitFreezeRay":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleBulletHitFreezeRayPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                break;
            case "BulletHitZombieSpit":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleBulletHitZombieSpitPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                break;
            // Each trail is renamed after spawning, so code that looks objects up by name sees
            // "BulletTrail" for every weapon variant.
            case "BulletTrail":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleBulletTrailPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                resetName = true;
                newName = "BulletTrail";
                break;
            case "BulletTrailTranquilizer":
                Debug.LogError("TRANQ");
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleBulletTrailTranquilizerPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                resetName = true;
                newName = "BulletTrail";
                break;
            case "BulletTrailTaser":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleBulletTrailTaserPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                resetName = true;
                newName = "BulletTrail";
                break;
            case "BulletTrailShrinkRay":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleBulletTrailShrinkRayPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                resetName = true;
                newName = "BulletTrail";
                break;
            case "BulletTrailFreezeRay":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleBulletTrailFreezeRayPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                resetName = true;
                newName = "BulletTrail";
                break;
            case "BulletTrailZombieSpit":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleBulletTrailZombieSpitPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                resetName = true;
                newName = "BulletTrail";
                break;
            case "BulletTrailGhostBlaster":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleBulletTrailGhostBlasterPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                resetName = true;
                newName = "BulletTrail";
                break;
            case "BulletTrailClear":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleBulletTrailClearPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                resetName = true;
                newName = "BulletTrail";
                break;
            // Electrocution is the one rotated effect outside the blood, bullet and melee groups.
            case "Electrocution":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleElectrocutionPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                break;
            // The explosion sizes and types use fixed zero rotation, so angle has no effect here.
            case "Explosion":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleExplosionPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "ExplosionBig":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleExplosionBigPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "ExplosionHuge":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleExplosionHugePrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "ExplosionRidiculous":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleExplosionRidiculousPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "ExplosionEMP":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleExplosionEMPPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "ExplosionDizzy":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleExplosionDizzyPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "Fire":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleFirePrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "FireBarrel":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleFireBarrelPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "FireExtinguisher":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleFireExtinguisherPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "Flamethrower":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleFlamethrowerPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "Gas":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleGasPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "LeafBlower":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleLeafBlowerPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "ResearchGun":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleResearchGunPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            // MeleeTrail takes angle so the trail lines up with the swing direction.
            case "MeleeTrail":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleMeleeTrailPrefab.Spawn(pPos, Quaternion.Euler(0, 0, angle));
                break;
            case "MusicNotes":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleMusicNotesPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "ObjectDestroyed":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleObjectDestroyedPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "ObjectDestroyedSmoke":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleObjectDestroyedSmokePrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "SecurityCamBeam":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleSecurityCamBeamPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "SecurityCamBeam2":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleSecurityCamBeam2Prefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "SecurityCamBeam3":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleSecurityCamBeam3Prefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "SecurityCamBeam4":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleSecurityCamBeam4Prefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "SecurityCamBeam5":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleSecurityCamBeam5Prefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "SecurityCamBeam6":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleSecurityCamBeam6Prefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "SlimeExplosion":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleSlimeExplosionPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "OozeExplosion":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleOozeExplosionPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "WaterSpray":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleWaterSprayPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "WaterExplosion":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleWaterExplosionPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "Smoke":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleSmokePrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "SmokePuffs":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleSmokePuffsPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "Hack":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleHackPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "Hack2":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleHack2Prefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "Spawn":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleSpawnPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
            case "WallDestroyed":
                pPos = new Vector3(particleEffectPos.x, particleEffectPos.y, zPos);
                tempParticle = particleWallDestroyedPrefab.Spawn(pPos, Quaternion.Euler(0, 0, 0));
                break;
        }

        // Runs only when a prefab was spawned, so null results are returned untouched.
        if (tempParticle != null)
        {

            // Registers the effect's ParticleEffect component in the shared list kept on gc.
            gc.particleEffectsList.Add(tempParticle.GetComponent<ParticleEffect>());

            // Without a caller-supplied parent, the effect is grouped under the shared
            // particleEffectTransform.
            if (myParent == null)
            {
                tempParticle.transform.parent = particleEffectTransform;
            }
            else
            {
                // A caller-supplied parent makes the effect follow that object, and hasParent is
                // raised on its ParticleEffect to mark this.
                ParticleEffect particleEffect = tempParticle.GetComponent<ParticleEffect>();
                particleEffect.hasParent = true;

                tempParticle.transform.parent = myParent;
            }

            // Reparenting through transform.parent keeps the world transform, which can change
            // localScale, so scale is forced back to one afterwards.
            tempParticle.transform.localScale = Vector3.one;

            // The rename happens after Spawn, so it overrides whatever name the spawned instance
            // carried.
            if (resetName)
            {
                tempParticle.name = newName;
            }

            // When gc.scaledDown is set, this overrides the reset above, shrinking x and y to
            // 0.666 while z stays 1.
            if (gc.scaledDown)
            {
                tempParticle.transform.localScale = new Vector3(.666f, .666f, 1);
            }
        }

        return tempParticle;

    }

    //------------------------------------------------------------------------------------------------------------


    public UIAnim SpawnUIAnim(string animType, Vector3 animPos, Sprite mySprite, MainGUI myMainGUI)
    {
        
        // The caller's z is replaced by 1, so only the x and y of animPos matter.
        Vector3 myPos = new Vector3(animPos.x, animPos.y, 1);
        UIAnim uiAnim = uiAnimPrefab.Spawn(myPos);

        // hasSetParent lives on the UIAnim, so an instance that already carries the flag from an
        // earlier spawn skips SetParent and keeps its current parent.
        if (!uiAnim.hasSetParent)
        {
            uiAnim.tr.SetParent(UIAnimTransform);
            uiAnim.hasSetParent = true;
        }

        // Only these two types set sprite and speed. Any other animType keeps whatever sprite and
        // animator speed the instance already has. EquipItem clears the sprite, while UseItem
        // shows mySprite at speed 4.
        switch (animType)
        {
            case "UseItem":
                uiAnim.image.sprite = mySprite;
                uiAnim.animator.speed = 4;
                break;
            case "EquipItem":
                uiAnim.image.sprite = null;
                uiAnim.animator.speed = 5;
                break;
        }

        // animType must also name a state in the animator, since the same string picks the state
        // to play.
        uiAnim.animator.Play(animType);

        return uiAnim;
    }

    //------------------------------------------------------------------------------------------------------------

    public bool PositionOnCamera(Vector2 pos)
    {

        // The box test runs for a single player (neither coop nor four-player) and for split
        // screen; shared-screen coop and four-player use the viewport test in the else branch.
        // Player 1's camera is always checked first, and the method returns true as soon as any
        // camera passes.
        if (((!gc.coopMode && !gc.fourPlayerMode) || gc.splitScreen))
        {

            // Half-extents of the box in world units, with strict comparisons. With a camera at
            // (0, 0), pos (12.9, 7.9) passes but (13, 0) fails.
            float x = 13;
            float y = 8f;

            // The test asks whether the camera's curPosition lies within the box around pos, which
            // is the same as pos lying within the box around the camera.
            Vector2 p1 = gc.playerAgent.agentCamera.curPosition;
            if (p1.x > pos.x - x && p1.x < pos.x + x && p1.y > pos.y - y && p1.y < pos.y + y)
            {
                return true;
            }

            // In split screen with coop or four players, player 2's camera gets the same box test.
            if (gc.coopMode || gc.fourPlayerMode)
            {

                p1 = gc.playerAgent2.agentCamera.curPosition;
                if (p1.x > pos.x - x && p1.x < pos.x + x && p1.y > pos.y - y && p1.y < pos.y + y)
                {
                    return true;
                }

                // Player 3 is checked only in four-player mode, and player 4 only when the session
                // is not marked threePlayer.
                if (gc.fourPlayerMode)
                {
                    p1 = gc.playerAgent3.agentCamera.curPosition;
                    if (p1.x > pos.x - x && p1.x < pos.x + x && p1.y > pos.y - y && p1.y < pos.y + y)
                    {
                        return true;
                    }

                    if (!gc.sessionDataBig.threePlayer)
                    {
                        p1 = gc.playerAgent4.agentCamera.curPosition;
                        if (p1.x > pos.x - x && p1.x < pos.x + x && p1.y > pos.y - y && p1.y < pos.y + y)
                        {
                            return true;
                        }
                    }


                }

            }
        }
        else
        {

            // WorldToViewportPoint maps the visible area of the camera to 0..1 on each axis. The
            // bounds allow a margin of 0.1 past each edge, so x = 1.05 passes and x = 1.1 fails.
            Vector2 p1 = gc.playerAgent.agentCamera.originalCamera.WorldToViewportPoint(pos);
            if (p1.x > -.1f && p1.x < 1.1f && p1.y > -.1f && p1.y < 1.1f)
            {
               return true;
            }

            // The same coop and four-player cascade as the box branch, using each player's
            // originalCamera projection.
            if (gc.coopMode || gc.fourPlayerMode)
            {

                p1 = gc.playerAgent2.agentCamera.originalCamera.WorldToViewportPoint(pos);
                if (p1.x > -.1f && p1.x < 1.1f && p1.y > -.1f && p1.y < 1.1f)
                {
                    return true;
                }

                if (gc.fourPlayerMode)
                {

                    p1 = gc.playerAgent3.agentCamera.originalCamera.WorldToViewportPoint(pos);
                    if (p1.x > -.1f && p1.x < 1.1f && p1.y > -.1f && p1.y < 1.1f)
                    {
                       return true;
                    }

                    // In three-player four-player mode the fourth camera is never queried.
                    if (!gc.sessionDataBig.threePlayer)
                    {
                        p1 = gc.playerAgent4.agentCamera.originalCamera.WorldToViewportPoint(pos);
                        if (p1.x > -.1f && p1.x < 1.1f && p1.y > -.1f && p1.y < 1.1f)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        // Reached only when no active player's camera passed its test.
        return false;
    }

    //------------------------------------------------------------------------------------------------------------

    public StatusText SpawnStatusText(PlayfieldObject myPlayfieldObject, string textType, string myText)
    {
        // The shortest form, with no textDB, no client id (NetworkInstanceId.Invalid) and empty
        // extra texts, all passed on to the seven-argument overload.
        return SpawnStatusText(myPlayfieldObject, textType, myText, string.Empty, NetworkInstanceId.Invalid, string.Empty, string.Empty);
    }

    public StatusText SpawnStatusText(PlayfieldObject myPlayfieldObject, string textType, string myText, string extraText1, string extraText2)
    {
        // The two trailing strings are extraText1 and extraText2, not textDB. A single fourth
        // string selects the textDB overload below instead.
        return SpawnStatusText(myPlayfieldObject, textType, myText, string.Empty, NetworkInstanceId.Invalid, extraText1, extraText2);
    }

    public StatusText SpawnStatusText(PlayfieldObject myPlayfieldObject, string textType, string myText, string textDB)
    {
        // A lone fourth string is treated as textDB, with the client id left Invalid and the extra
        // texts empty.
        return SpawnStatusText(myPlayfieldObject, textType, myText, textDB, NetworkInstanceId.Invalid, string.Empty, string.Empty);
    }

    public StatusText SpawnStatusText(PlayfieldObject myPlayfieldObject, string textType, string myText, string textDB, string extraText1, string extraText2)
    {
        // Supplies textDB and both extra texts; only the client id defaults to Invalid.
        return SpawnStatusText(myPlayfieldObject, textType, myText, textDB, NetworkInstanceId.Invalid, extraText1, extraText2);
    }

    public StatusText SpawnStatusText(PlayfieldObject myPlayfieldObject, string textType, string myText, NetworkInstanceId cameFromClient)
    {
        // Carries the client id through while textDB and the extra texts stay empty. Overload
        // resolution tells this apart from the textDB form by the NetworkInstanceId parameter
        // type.
        return SpawnStatusText(myPlayfieldObject, textType, myText, string.Empty, cameFromClient, string.Empty, string.Empty);
    }

    public StatusText SpawnStatusText(PlayfieldObject myPlayfieldObject, string textType, string myText, NetworkInstanceId cameFromClient, string extraText1, string extraText2)
    {
        // Client id plus both extra texts, with textDB left empty.
        return SpawnStatusText(myPlayfieldObject, textType, myText, string.Empty, cameFromClient, extraText1, extraText2);
    }

    public StatusText SpawnStatusText(PlayfieldObject myPlayfieldObject, string textType, string myText, string textDB, NetworkInstanceId cameFromClient)
    {
        // Every argument is supplied except the two extra texts, which default to empty strings.
        return SpawnStatusText(myPlayfieldObject, textType, myText, textDB, cameFromClient, string.Empty, string.Empty);
    }


}
