using System;
using System.Collections;
using Rewired;
using UnityEngine;

// Helper component for in-game audio sources. Handles fading in/out, following the sound's source, local panning for split screen, and recycling when the clip ends. Also holds information about the source, such as whether it is a 2D sound, whether it ignores slowdown, whether it stops when the player dies, its clip name, etc.
public class SoundHelper : MonoBehaviour
{
	// Constant references that each sound helper has.
	[NonSerialized]
	public GameController gc;
	[NonSerialized]
	public AudioSource audioSource;
	[NonSerialized]
	public GameObject go;
	[NonSerialized]
	public Transform tr;

	// Specifies if the sound used is 2D, meaning it should not pan to match where it is (like a sound from the scenario menu, which has nothing to equal panning to and would be very out of place as a 3D sound).
	[NonSerialized]
	public bool twoDSound;

	// Specifies if the sound should not be slowed down when using the status screen (as this slows down gameplay). For example, used in footstep sounds of the status screen, so they can be heard playing.
	[NonSerialized]
	public bool noSlowdown;

	// EXTRANEOUS: Appears to not be used.
	[NonSerialized]
	public float originalPitch;

	// The name of this source's clip.
	[NonSerialized]
	public string clipName;

	// An extended name of the clip for weapon firing and reloading sounds, since otherwise every variant is merged because the actual clipName is equal across all weapon variants.
	[NonSerialized]
	public string realClipName;

	// Set to true in certain circumstances (other than volume == 0, as that's always starting at 0) to make the volume not start off at full volume but gradually increase.
	[NonSerialized]
	public bool fadeIn;

	// How much time needs to pass before the sound is off cooldown and the diminishing returns rule can kick in.
	[NonSerialized]
	public float delayBeforeOthersCanPlay;

	// Counts the frames since this sound helper was enabled.
	[NonSerialized]
	public int clipTicks;

	// The amount of time this sound will trigger (non-cancelling) diminishing returns, even if it fades out before then (due to 'sporadic' being set, etc.)
	[NonSerialized]
	public float currentTime;

	// If this sound is looping or not.
	[NonSerialized]
	public bool looping;

	// Whether this sound stops playing when you die (is owned by your PlayfieldObject/stored in your SoundHolder).
	[NonSerialized]
	public bool stopOnDeath;

	// Start playing another sound when this one ends.
	[NonSerialized]
	public string playOnEnd;

	// Start playing another sound when this one is stopped or fades out.
	[NonSerialized]
	public string playOnStop;

	// The PlayfieldObject this sound follows. This is null if this sound is a 2D sound.
	[NonSerialized]
	public PlayfieldObject playfieldObject;

	// How long to wait until playing playOnEnd, NOTE that this is not based on clipLength or currentTime at all!! This can cause sounds to overlap if not used properly.
	[NonSerialized]
	public float playOnEndTime;

	// The volume this sound fades in to.
	[NonSerialized]
	public float originalVol;

	// The 'unedited' original volume of this sound, before any adjustments such as ducking.
	[NonSerialized]
	public float preSettingsVol;

	// Indicates if the sound helper is meant to be active, since the audio source is disabled when the sound should not be active.
	[NonSerialized]
	public bool fakeActive;

	// Was this Sound Helper made for some type of music effect?
	[NonSerialized]
	public bool musicEffect;

	// Don't check if you're active if you're already destroyed.
	[NonSerialized]
	public bool destroying;

	// Manages delaying the awake if loadComplete isn't true yet.
	private bool awoken;
	/// <summary>
	/// While doTempAwake is true, DoEnable returns without resetting anything.
	/// </summary>
	private bool doTempAwake;

	// Set to not -1 to start fading out this sound.
	public float fadeOut = -1f;

	// Remaining time of the clip, to know when to recycle this object. -1 when not counting.
	public float clipLength = -1f;

	// Use this for initialization
	private void Awake()
	{
		// If RealAwake hasn't run yet for us, run it now.
		if (!this.awoken)
		{
			// RealAwake can already have run when a pool is being filled. The awoken flag makes
			// this call a no-op then.
			this.RealAwake();
		}
	}

	// Called when about to spawn a pool of this object in particular.
	public void RealAwake()
	{
		// Don't allow Awake to run again for whatever reason.
		if (this.awoken)
		{
			return;
		}
		this.awoken = true;

		// Get our general references.
		this.audioSource = this.GetComponent<AudioSource>();
		this.go = base.gameObject;
		this.tr = base.transform;
		this.gc = GameController.gameController;

		// Pooled sound helpers start with their source disabled.
		if (this.gc.activePooling)
		{
			// With active pooling, a sound is started by enabling its AudioSource (FakeSetActive),
			// not by activating the GameObject.
			this.audioSource.enabled = false;
		}

		// Delay if loading isn't complete yet.
		this.TempAwake();
	}

	// TempAwake is for when loadComplete isn't true yet. Activates the object for a frame and marks that we're still waiting on it until the next frame is over.
	public void TempAwake()
	{
		// If loadComplete isn't true yet, it's too early to call some things.
		if (!this.gc.loadComplete)
		{
			this.doTempAwake = true;
			// doTempAwake is set before activation so DoEnable stays a no-op for the frame the
			// object is briefly active.
			this.go.SetActive(true);
			base.StartCoroutine(this.TempAwake2());
		}
	}

	// TempAwake2 waits a frame, then deactivates the object again and clears the waiting flag.
	private IEnumerator TempAwake2()
	{
		// Wait for a frame.
		yield return null;
		// Deactivating here calls OnDisable, which marks the helper as destroying and removes it
		// from soundHelperList.
		this.go.SetActive(false);

		// DoEnable may now run fully.
		this.doTempAwake = false;
	}

	// This sets all of the variables here to their defaults, such as clipName to .empty, as the sound helper might have been used before (such as a footstep source being recycled).
	public void DoEnable()
	{
		// We aren't quite active yet.
		if (this.doTempAwake)
		{
			return;
		}

		// Without active pooling, register with the game controller here.
		if (!this.gc.activePooling)
		{
			// Under active pooling, FakeSetActive has already added this helper, so adding here
			// too would list it twice.
			this.gc.soundHelperList.Add(this);
		}

		// Not a 2D sound by default.
		this.twoDSound = false;

		// Slowed down like any other sound by default.
		this.noSlowdown = false;

		// EXTRANEOUS: The pitch used. It is 1f if the sound is not pitched differently.
		this.originalPitch = 1f;

		// No clip is playing yet.
		this.clipName = string.Empty;
		this.realClipName = string.Empty;

		// No playfield objects references yet.
		this.playfieldObject = null;

		// Do not fade out.
		this.fadeOut = -1f;

		// No cooldown yet.
		this.delayBeforeOthersCanPlay = 0f;

		// No clip length detected.
		this.clipLength = -1f;
		// A clipLength of -1 means no countdown, so the helper won't recycle itself until a length
		// is set.
		this.clipTicks = 0;

		// We haven't been running for any time yet.
		this.currentTime = 0f;

		// The source is not looping.
		this.looping = false;

		// Doesn't stop when the player dies by default.
		this.stopOnDeath = false;

		// Default max distance of 25.
		this.audioSource.maxDistance = 25f;

		// Sounds can have an optional sound to play when they are over.
		this.playOnEnd = string.Empty;
		this.playOnStop = string.Empty;
		this.playOnEndTime = 0f;

		// Does not fade in.
		this.fadeIn = false;
		// originalVol is the fade-in target, so a fade-in without a set volume ends at full
		// volume.
		this.originalVol = 1f;

		// We aren't destroying when just enabled.
		this.destroying = false;
	}

	// Called when the object is disabled, and by FakeSetInactive.
	private void OnDisable()
	{
		// Setting destroying stops UpdateSoundHelper from recycling a helper that is already being
		// disabled. DoEnable clears it again.
		this.destroying = true;

		// Remove us from the game controller's list of sound helpers.
		this.gc.soundHelperList.Remove(this);
	}

	// Fake activates the sound helper by enabling its audio source rather than its game object.
	public void FakeSetActive()
	{
		// We are pretty much 'active', though not activated.
		this.fakeActive = true;

		// Add us to the list, as we are now being played.
		this.gc.soundHelperList.Add(this);

		// Enable the source so the sound gets played.
		this.audioSource.enabled = true;

		// Reset all of the values to their defaults.
		this.DoEnable();
	}

	// Disables the source and removes us from the list of sound helpers.
	public void FakeSetInactive()
	{
		// We aren't playing a sound anymore...
		this.fakeActive = false;

		// Disable the source so it stops playing.
		this.audioSource.enabled = false;
		// The GameObject stays active here, so Unity won't call OnDisable. It is called directly
		// to drop the helper from the list.
		this.OnDisable();
	}

	// Updates all volumes, etc.
	public void UpdateSoundHelper()
	{
		// Diminishing returns, 0.1 seconds.
		if (this.currentTime < 0.1f && Time.timeScale != 0f)
		{
			// Adjust the audio times by the amount of time passed, adjusted based on the time scale.
			this.currentTime += Time.deltaTime * (1f / Time.timeScale);

			// As soon as we pass 0.1 seconds of passed time, remove us from the list of recently played sounds.
			if (this.currentTime >= 0.1f)
			{
				// Dividing deltaTime by timeScale counts unscaled time. For example, 0.01 at
				// timeScale 0.5 counts as 0.02. While timeScale is 0 this never advances, so the
				// clip stays in soundsPlayingRecently.
				this.gc.audioHandler.soundsPlayingRecently.Remove(this.clipName);
			}
		}

		// Keeps track of position of the sound, to stay with the sound source until the sound finishes.
		if (this.playfieldObject != null)
		{
			// Follow the playfield object.
			this.tr.position = new Vector3(this.playfieldObject.tr.position.x, this.playfieldObject.tr.position.y, 0f);

			// Simulate a listener for each player in split screen by moving the sound relative to player 1.
			if (this.gc.splitScreen)
			{
				// Player 1 and player 2.
				if (this.gc.coopMode)
				{
					// Gets the distance from each player.
					float num2 = Vector3.Distance(this.gc.playerAgent.tr.position, this.tr.position);
					// Only player 1's position is used as the listener. When player 2 is closer,
					// the sound is moved to the same offset from player 1. For example, 3 units
					// right of player 2 becomes 3 units right of player 1.
					float num3 = Vector3.Distance(this.gc.playerAgent2.tr.position, this.tr.position);

					// Player 2 is closer.
					if (num3 < num2)
					{
						// Offset of the sound from player 2.
						float z = this.tr.position.x - this.gc.playerAgent2.tr.position.x;
						float z2 = this.tr.position.y - this.gc.playerAgent2.tr.position.y;

						// Place the sound at the same offset from player 1.
						this.tr.position = new Vector3(this.gc.playerAgent.tr.position.x + z, this.gc.playerAgent.tr.position.y + z2, 0f);
					}
				}

				// Four players.
				else if (this.gc.fourPlayerMode)
				{
					// Find the closest player. If it isn't player 1, place the sound at the same offset from player 1.
					Agent agent = this.gc.playerAgent;
					// d keeps player 1's distance while num4 tracks the smallest. Because the
					// comparison is strict, ties keep the earlier player.
					float d = Vector3.Distance(this.gc.playerAgent.tr.position, this.tr.position);
					float num4 = d;
					float num5 = Vector3.Distance(this.gc.playerAgent2.tr.position, this.tr.position);
					if (num5 < num4)
					{
						num4 = num5;
						agent = this.gc.playerAgent2;
					}
					float num6 = Vector3.Distance(this.gc.playerAgent3.tr.position, this.tr.position);
					if (num6 < num4)
					{
						num4 = num6;
						agent = this.gc.playerAgent3;
					}
					float num7 = Vector3.Distance(this.gc.playerAgent4.tr.position, this.tr.position);
					if (num7 < num4)
					{
						num4 = num7;
						agent = this.gc.playerAgent4;
					}
					// The sound only moves when another player is strictly closer than player 1.
					if (num4 < d)
					{
						float z3 = this.tr.position.x - agent.tr.position.x;
						float z4 = this.tr.position.y - agent.tr.position.y;
						this.tr.position = new Vector3(this.gc.playerAgent.tr.position.x + z3, this.gc.playerAgent.tr.position.y + z4, 0f);
					}
				}
			}
		}

		// Fade out: reduce volume until the sound is stopped.
		if (this.fadeOut >= 0f)
		{
			// Volume drops by 0.1 times the SFX level per 60 fps frame, and fadeOut counts those
			// frames. From 0, the stop comes after 10 frames, about 0.17 s. At SFXVolume 50 that
			// is 0.05 per frame, 0.5 in total.
			float num8 = 1f;

			// Debug mode uses a fixed sfx volume.
			if (this.gc.debugMode)
			{
				num8 *= 0.8f;
			}
			else
			{
				num8 *= this.gc.SFXVolume / 100f;
			}

			// Reduce audio slowly over time.
			this.audioSource.volume -= num8 * Time.deltaTime * 60f * 0.1f;

			// Advance the fade out timer.
			this.fadeOut += Time.deltaTime * 60f;

			// Stop the sound when it has faded out enough.
			if (this.fadeOut >= 10f)
			{
				this.gc.audioHandler.Stop(this.playfieldObject, this.clipName);
			}
		}

		// Fade in volume.
		else if (this.fadeIn)
		{
			// Fade-in climbs at the same per-frame rate as fade-out and is clamped at originalVol.
			float num9 = 1f;

			// Debug mode uses a fixed sfx volume.
			if (this.gc.debugMode)
			{
				num9 *= 0.8f;
			}
			else
			{
				num9 *= this.gc.SFXVolume / 100f;
			}

			// Increase the volume of the sfx slowly over time.
			this.audioSource.volume += num9 * Time.deltaTime * 60f * 0.1f;

			// Don't increase past what originalVol is set to.
			if (this.audioSource.volume >= this.originalVol)
			{
				this.fadeIn = false;

				// Consistency, don't go past where it should be.
				this.audioSource.volume = this.originalVol;
			}
		}
		if (this.delayBeforeOthersCanPlay > 0f)
		{
			// This cooldown counts in scaled time, unlike currentTime.
			this.delayBeforeOthersCanPlay -= Time.deltaTime;
		}

		// The clip length is being counted down.
		if (this.clipLength != -1f)
		{
			// Ignore sound slowdown in certain circumstances.
			if (this.noSlowdown || this.twoDSound)
			{
				// Prevent divide by 0.
				if (Time.timeScale != 0f)
				{
					// 2D and noSlowdown sounds count down in unscaled time. While paused, their
					// remaining length is left unchanged.
					this.clipLength -= Time.deltaTime * (1f / Time.timeScale);
				}
			}
			else
			{
				this.clipLength -= Time.deltaTime;
			}

			// Played for clipLength seconds.
			if (this.clipLength <= 0f)
			{
				// If looping, start counting down the clip's length again.
				if (this.looping)
				{
					// A looping clip reloads its length each cycle, so it never reaches the
					// recycle branch on its own.
					this.clipLength = this.audioSource.clip.length;
				}

				// Remove the source from being played if it ends, before recycling the game object.
				else
				{
					// Setting -1 stops the countdown so the removal and recycle happen only once.
					this.clipLength = -1f;

					// The sound is done, remove from being played.
					this.gc.audioHandler.soundsPlaying.Remove(this.clipName);

					// Remove from recently played if we didn't do that yet.
					if (this.currentTime < 0.1f)
					{
						this.gc.audioHandler.soundsPlayingRecently.Remove(this.clipName);
					}

					// Let the object pools take this source back now that it is done.
					if (!this.destroying)
					{
						// A helper already being disabled is not recycled a second time.
						this.go.Recycle();
					}
				}
			}
		}

		this.clipTicks++;

		// Wait before playing the playOnEnd sound, if we have one.
		if (this.playOnEndTime > 0f)
		{
			// playOnEndTime counts scaled time and is independent of clipLength. The sound fires
			// only on the frame the timer crosses zero. If it is fading out or inactive then,
			// playOnEnd is never played.
			this.playOnEndTime -= Time.deltaTime;

			// Don't play it if the sound is fading out or the object is inactive.
			if (this.playOnEndTime <= 0f && this.fadeOut < 0f && base.gameObject.activeSelf)
			{
				this.gc.audioHandler.Play(this.playfieldObject, this.playOnEnd);
			}
		}
	}
}
