/*
 * Drives the lights exposed by the AlienFX managed wrapper as feedback for game events. Start
 * initializes the controller once outside console builds and sets the Normal color. Public event
 * methods check CanDoEffect and the importantEffect flag, then start a coroutine that calls
 * ChangeColor for a short flash and back to Normal. ChangeColor maps a color name to a packed uint
 * and writes it to one fixed position value with LFX_Light followed by LFX_Update. While the
 * level-up blink runs, importantEffect stops the short pulse effects from overwriting it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Rewired;
using AlienFXManagedWrapper;

public class AlienFX : MonoBehaviour
{
    /// <summary>
    /// Created with the component; no hardware call happens until InitializeAlienFX runs
    /// LFX_Initialize.
    /// </summary>
    private AlienFXManagedWrapper.ILightFXController lightFX = new AlienFXManagedWrapper.LightFXController();
    private GameController gc;
    /// <summary>
    /// Read by CanDoEffect, ReturnToNormal, ReleaseAlienFX and TestAlienFX; this class sets it only
    /// after LFX_Initialize returned LFX_Success.
    /// </summary>
    public bool initializedAlienFX = false;
    /// <summary>
    /// Held true by GainLevel2 and Death2 while they run; the pulse effect methods skip starting
    /// their coroutine while it is set, so a level-up blink is not cut short by a hit flash.
    /// </summary>
    private bool importantEffect = false;
    /// <summary>
    /// Chooses between the two Pulse values in ChangeColor; any value other than "High", null
    /// included, gives the lower one.
    /// </summary>
    private string lightSetting;

    private void Start()
    {
        gc = GameController.gameController;
        // Console builds skip hardware setup, and ReturnToNormal does nothing if initialization
        // failed because it checks initializedAlienFX.
        if (!gc.consoleVersion)
        {
            InitializeAlienFX();
            ReturnToNormal();
        }
    }

    public void InitializeAlienFX()
    {
        // Does nothing once the flag is set.
        if (!initializedAlienFX)
        {
            var initRes = lightFX.LFX_Initialize();
            // A failed LFX_Initialize returns with the flag still false, so a later call tries
            // again.
            if (initRes != AlienFXManagedWrapper.LFX_Result.LFX_Success)
            {
                return;
            }
            initializedAlienFX = true;
            // Reset is sent only after a successful initialize, before Start sets the Normal
            // color.
            lightFX.LFX_Reset();
        }
    }

    /// <summary>
    /// The flag stays true after LFX_Release, so a later InitializeAlienFX will not initialize
    /// again and the other methods still pass their checks.
    /// </summary>
    public void ReleaseAlienFX()
    {
        if (initializedAlienFX)
        {
            lightFX.LFX_Release();
        }
    }

    /// <summary>
    /// A null agent stands for a global event such as Death or GainLevel, and only the session
    /// toggle and initialization count. A non-null agent must also have isPlayer equal to 1, so
    /// isPlayer 0 or 2 returns false.
    /// </summary>
    public bool CanDoEffect(Agent agent)
    {
        if (agent == null)
        {
            if (gc.sessionDataBig.alienFXEnabled == true && initializedAlienFX)
            {
                return true;
            }
            return false;
        }

        if (agent.isPlayer == 1 && gc.sessionDataBig.alienFXEnabled == true && initializedAlienFX)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Does not check initializedAlienFX itself, so callers must gate it. An unrecognized name
    /// leaves myColor at 0 and still writes and updates.
    /// </summary>
    public void ChangeColor(string colorName)
    {
        uint myColor = 0;

        if (colorName == "Red")
        {
            myColor = 0xFFFF0000;
        }
        else if (colorName == "Yellow")
        {
            myColor = 0xFF7F8000;
        }
        else if (colorName == "Green")
        {
            myColor = 0xFF00FF00;
        }
        else if (colorName == "Blue")
        {
            myColor = 0xFF0000FF;
        }
        else if (colorName == "White")
        {
            myColor = 0xFFFFFFFF;
        }
        else if (colorName == "Normal")
        {
            myColor = 0xFF00007F;
        }
        else if (colorName == "Pulse")
        {
            if (lightSetting == "High")
            {
                myColor = 0xFF0000E0;
            }
            else
            {
                myColor = 0xFF0000C0;
            }
        }
        else if (colorName == "Off")
        {
            myColor = 0xBF00FF;
        }

        // Every color goes to the same fixed position value, and LFX_Update follows so the change
        // is applied.
        lightFX.LFX_Light((AlienFXManagedWrapper.LFX_Position)(0x7FFFFFF), myColor);
        lightFX.LFX_Update();
    }

    /// <summary>
    /// Sets Pulse, then steps myVal down by 4 from 193 while it stays above 127, writing it once
    /// per fixed update: 193, 189, ... 129, which is 17 writes. At 125 the loop ends, and the last
    /// color, 129 | 0xFF000000, is written once more.
    /// </summary>
    private IEnumerator PulseAndFade()
    {
        ChangeColor("Pulse");

        uint myColor = 0xFF0000C1;
        int myVal = 193;
        while (myVal > 127)
        {
            // Shifting by 0 leaves myVal unchanged; the OR sets the top byte.
            myColor = (uint)(myVal << 0 | 0xFF000000);
            lightFX.LFX_Light((AlienFXManagedWrapper.LFX_Position)(0x7FFFFFF), myColor);
            lightFX.LFX_Update();
            myVal -= 4;

            yield return new WaitForFixedUpdate();
        }
        lightFX.LFX_Light((AlienFXManagedWrapper.LFX_Position)(0x7FFFFFF), myColor);
        lightFX.LFX_Update();
    }

    public void ReturnToNormal()
    {
        if (initializedAlienFX)
        {
            ChangeColor("Normal");
        }
    }

    /// <summary>
    /// Shared pattern for the hit, hurt, block, object, fire, explosion and health events: each
    /// starts its own coroutine that shows Pulse and then Normal. Overlapping calls each start a
    /// coroutine, and each ends by setting Normal.
    /// </summary>
    public void PlayerHitEnemy(Agent agent)
    {
        if (CanDoEffect(agent))
        {
            if (!importantEffect)
            {
                StartCoroutine(PlayerHitEnemy2());
            }
        }
    }

    private IEnumerator PlayerHitEnemy2()
    {
        ChangeColor("Pulse");
        // WaitForSecondsRealtime ignores Time.timeScale, so the 0.05 second flash lasts the same
        // when the game is paused or slowed.
        yield return new WaitForSecondsRealtime(0.05f);
        ChangeColor("Normal");
    }

    public void PlayerHurt(Agent agent)
    {
        if (CanDoEffect(agent))
        {
            if (!importantEffect)
            {
                StartCoroutine(EnemyHitPlayer2());
            }
        }
    }

    private IEnumerator EnemyHitPlayer2()
    {
        ChangeColor("Pulse");
        yield return new WaitForSecondsRealtime(0.05f);
        ChangeColor("Normal");
    }

    public void BlockAttack(Agent agent)
    {
        if (CanDoEffect(agent))
        {
            if (!importantEffect)
            {
                StartCoroutine(BlockAttack2());
            }
        }
    }

    private IEnumerator BlockAttack2()
    {
        ChangeColor("Pulse");
        yield return new WaitForSecondsRealtime(0.05f);
        ChangeColor("Normal");
    }

    public void HitObject(Agent agent)
    {
        if (CanDoEffect(agent))
        {
            if (!importantEffect)
            {
                StartCoroutine(HitObject2());
            }
        }
    }

    private IEnumerator HitObject2()
    {
        ChangeColor("Pulse");
        yield return new WaitForSecondsRealtime(0.05f);
        ChangeColor("Normal");
    }

    public void FireGun(Agent agent)
    {
        if (CanDoEffect(agent))
        {
            if (!importantEffect)
            {
                StartCoroutine(FireGun2());
            }
        }
    }

    private IEnumerator FireGun2()
    {
        ChangeColor("Pulse");
        yield return new WaitForSecondsRealtime(0.05f);
        ChangeColor("Normal");
    }

    public void ExplosionHit(Agent agent)
    {
        if (CanDoEffect(agent))
        {
            if (!importantEffect)
            {
                StartCoroutine(ExplosionHit2());
            }
        }
    }

    private IEnumerator ExplosionHit2()
    {
        ChangeColor("Pulse");
        yield return new WaitForSecondsRealtime(0.05f);
        ChangeColor("Normal");
    }

    public void GainHealth(Agent agent)
    {
        if (CanDoEffect(agent))
        {
            if (!importantEffect)
            {
                StartCoroutine(GainHealth2());
            }
        }
    }

    private IEnumerator GainHealth2()
    {
        ChangeColor("Pulse");
        yield return new WaitForSecondsRealtime(0.05f);
        ChangeColor("Normal");
    }

    /// <summary>
    /// Sets Red directly, without a coroutine, and leaves importantEffect unchanged, so a later
    /// pulse effect ends by setting Normal over the red.
    /// </summary>
    public void Death()
    {
        if (CanDoEffect(null))
        {
            ChangeColor("Red");
        }
    }

    /// <summary>
    /// Holds importantEffect true for 0.1 seconds of real time without changing any color.
    /// </summary>
    private IEnumerator Death2()
    {
        importantEffect = true;
        yield return new WaitForSecondsRealtime(0.1f);
        importantEffect = false;
    }

    /// <summary>
    /// Not blocked by importantEffect, so a second call during a blink starts another coroutine,
    /// and the first to finish clears the flag while the other is still blinking.
    /// </summary>
    public void GainLevel()
    {
        if (CanDoEffect(null))
        {
            StartCoroutine(GainLevel2());
        }
    }

    /// <summary>
    /// Five Yellow/Off pairs with 0.05 second waits hold the flag for about 0.5 seconds and end on
    /// Off, not Normal; the next pulse effect or ReturnToNormal restores Normal.
    /// </summary>
    private IEnumerator GainLevel2()
    {
        importantEffect = true;
        ChangeColor("Yellow");
        yield return new WaitForSecondsRealtime(0.05f);
        ChangeColor("Off");
        yield return new WaitForSecondsRealtime(0.05f);
        ChangeColor("Yellow");
        yield return new WaitForSecondsRealtime(0.05f);
        ChangeColor("Off");
        yield return new WaitForSecondsRealtime(0.05f);
        ChangeColor("Yellow");
        yield return new WaitForSecondsRealtime(0.05f);
        ChangeColor("Off");
        yield return new WaitForSecondsRealtime(0.05f);
        ChangeColor("Yellow");
        yield return new WaitForSecondsRealtime(0.05f);
        ChangeColor("Off");
        yield return new WaitForSecondsRealtime(0.05f);
        ChangeColor("Yellow");
        yield return new WaitForSecondsRealtime(0.05f);
        ChangeColor("Off");
        yield return new WaitForSecondsRealtime(0.05f);
        importantEffect = false;
    }

    /// <summary>
    /// Reports each device's index, description, type and light count to the console, then writes
    /// the same value ChangeColor uses for White and updates. It then waits on Console.ReadLine and
    /// calls LFX_Release outside the initialized check, leaving the flag set.
    /// </summary>
    public void TestAlienFX()
    {
        if (initializedAlienFX)
        {
            uint numDevices;
            lightFX.LFX_GetNumDevices(out numDevices);
            for (uint devIndex = 0; devIndex < numDevices; devIndex++)
            {
                // The capacity of 255 matches the size argument passed to
                // LFX_GetDeviceDescription.
                var description = new System.Text.StringBuilder(255);
                AlienFXManagedWrapper.LFX_DeviceType deviceType = default(AlienFXManagedWrapper.LFX_DeviceType);
                lightFX.LFX_GetDeviceDescription(devIndex, description, 255, ref deviceType);

                uint numLights = 0;
                lightFX.LFX_GetNumLights(devIndex, ref numLights);

                Console.WriteLine("Device Index: {0}, Description: {1}, Type: {2}, Lights: {3}", devIndex, description, deviceType, numLights);

                AlienFXManagedWrapper.LFX_ColorStruct colorStruct;
                colorStruct = new AlienFXManagedWrapper.LFX_ColorStruct();

                AlienFXManagedWrapper.LFX_ColorStruct GreenLight = new AlienFXManagedWrapper.LFX_ColorStruct
                {
                    brightness = 255,
                    green = 255
                };
                AlienFXManagedWrapper.LFX_ColorStruct RedLight = new AlienFXManagedWrapper.LFX_ColorStruct
                {
                    brightness = 255,
                    red = 255
                };
                AlienFXManagedWrapper.LFX_ColorStruct BlueLight = new AlienFXManagedWrapper.LFX_ColorStruct
                {
                    brightness = 255,
                    blue = 255
                };
                Debug.Log(colorStruct.blue + " - " + colorStruct.red);
                uint somethingelse = 0xFFFFFFFF;
                lightFX.LFX_Light((AlienFXManagedWrapper.LFX_Position)(0x7FFFFFF), somethingelse);
                lightFX.LFX_Update();
            }
        }
        Console.WriteLine("Press ENTER key to finish ...");
        Console.ReadLine();
        lightFX.LFX_Release();
    }
}
