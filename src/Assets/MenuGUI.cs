/*
 * Starts an offline game for a requested player count, where -1 restores a saved run instead. If
 * the window's aspect ratio rules out the configured split-screen mode, it opens a yes/no prompt
 * and stops. Otherwise it sets the co-op and four-player flags and resets per-run session data. It
 * then fades the black screen in, picks the first level (saved run, daily run or home base),
 * closes the menus and activates the player slots. Finally it prepares the loading tip, spawns
 * player 1 and passes control to PressedStartOfflineButton2.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class MenuGUI : MonoBehaviour
{
    private IEnumerator PressedStartOfflineButton( int numPlayers )
    {
        // The menu sound is skipped on first startup and until the tutorial has been finished.
        if ( !firstStartup && gc.sessionDataBig.finishedTutorial )
        {
            gc.audioHandler.PlayMust( gc.playerAgent, "OpenMenu" );
        }

        // Only aspect ratios between 1.7 and 1.8 pass this check: 16:9 (about 1.78) continues,
        // while 4:3 (about 1.33) opens the prompt when two players would use split screen. Setting
        // okWithNoSplitScreen bypasses the prompt.
        if ( numPlayers == 2 && ( gc.cameraScript.GetComponent<Camera>().aspect < 1.7f || gc.cameraScript.GetComponent<Camera>().aspect > 1.8f ) && ( gc.sessionDataBig.splitScreenMode == "FullAndSplit" || gc.sessionDataBig.splitScreenMode == "Split" ) && !okWithNoSplitScreen )
        {
            // Stores the requested count for the prompt; this coroutine then ends without starting
            // a game.
            splitScreenPromptPlayers = numPlayers;
            yesNoType = "CantDoSplitScreen";
            OpenYesNoScreen();
        }
        else
        {
            // Three or four players get the same check, but only when the four-player mode is
            // exactly "Split".
            if ( numPlayers >= 3 && ( gc.cameraScript.GetComponent<Camera>().aspect < 1.7f || gc.cameraScript.GetComponent<Camera>().aspect > 1.8f ) && gc.sessionDataBig.splitScreenModeFourPlayer == "Split" && !okWithNoSplitScreen )
            {
                splitScreenPromptPlayers = numPlayers;
                yesNoType = "CantDoSplitScreen";
                OpenYesNoScreen();
            }
            else
            {
                if ( numPlayers == 1 )
                {
                    coopMode = false;
                    fourPlayerMode = false;
                }
                else
                {
                    if ( numPlayers == 2 )
                    {
                        coopMode = true;
                        fourPlayerMode = false;
                    }
                    else
                    {
                        if ( numPlayers > 2 )
                        {
                            coopMode = false;
                            fourPlayerMode = true;
                        }
                    }
                }

                gc.sessionDataBig.startedGame       = true;
                gc.sessionDataBig.coopMode          = coopMode;
                gc.sessionDataBig.fourPlayerMode    = fourPlayerMode;
                // A restored run keeps its characters and custom data. A daily run also keeps its
                // first character.
                if ( !gc.sessionDataBig.restoringGame )
                {
                    if ( !gc.sessionDataBig.dailyRun )
                    {
                        gc.sessionDataBig.newCharacter = string.Empty;
                    }

                    gc.sessionDataBig.newCharacter2 = string.Empty;
                    gc.sessionDataBig.customData1   = null;
                    gc.sessionDataBig.customData2   = null;
                    gc.sessionDataBig.customData3   = null;
                    gc.sessionDataBig.customData4   = null;
                }

                if ( numPlayers == 3 )
                {
                    gc.sessionDataBig.threePlayer = true;
                }

                // Raycasts are blocked before the fade, so the menu can't be clicked while the
                // game starts.
                CanvasGroup component = blackScreen.GetComponent<CanvasGroup>();
                component.blocksRaycasts = true;
                if ( gc.logoAnimationOn && charSelectType != "Tutorial" )
                {
                    // Any running fade-in coroutine is stopped first, so it doesn't write alpha at
                    // the same time as this loop.
                    if ( fadeInCoroutine != null )
                    {
                        StopCoroutine( fadeInCoroutine );
                    }

                    gc.audioHandler.MusicFade();
                    float num = component.alpha;
                    // Alpha rises by deltaTime * 6 each frame, so a full fade takes about 1/6
                    // second. At 60 fps that is +0.1 per frame, or about 10 frames from 0.
                    while ( num < 1f )
                    {
                        num += Time.deltaTime * 6f;
                        component.alpha = Mathf.Clamp( num, 0f, 1f );
                        yield return null;
                    }
                    component.alpha = 1f;
                    // The level isn't set up until the music fade coroutine has finished and
                    // cleared its reference.
                    while ( gc.audioHandler.musicFadeCoroutine != null )
                    {
                        yield return null;
                    }
                }
                else
                {
                    component.alpha = 1f;
                }

                // Waits one more frame so the fully black screen is drawn before the heavy loading
                // work begins.
                yield return null;
                if ( numPlayers == -1 )
                {
                    gc.sessionDataBig.restoringGame = true;
                    gc.saveGame.Load( false, false );
                    // On console builds the load finishes over later frames, so this polls
                    // loadedGame. Elsewhere the loop is skipped and the code continues as soon as
                    // Load returns.
                    if ( gc.consoleVersion )
                    {
                        while ( !gc.saveGame.loadedGame )
                        {
                            yield return null;
                        }
                    }

                    // The flag is cleared once consumed here.
                    gc.saveGame.loadedGame              = false;
                    gc.sessionDataBig.nextLevelType     = "Normal";
                    gc.sessionData.gotData              = true;
                    fourPlayerMode                      = gc.sessionDataBig.fourPlayerMode;
                    // The level is increased after the load, starting from the loaded level
                    // values.
                    gc.loadLevel.IncreaseLevel();
                    gc.proTip.myText.text = gc.nameDB.GetName( "GeneratingFloor", "Interface" );
                    gc.sessionDataBig.generatingFloorText = gc.proTip.myText.text;
                    gc.proTip.SetActualText();
                }
                else
                {
                    // A daily run always begins at level 1 with the save invalidated.
                    if ( gc.sessionDataBig.dailyRun )
                    {
                        gc.sessionDataBig.nextLevelType     = "Normal";
                        gc.levelType                        = "Normal";
                        gc.sessionDataBig.curLevel          = 1;
                        Debug.Log( "CURLEVEL_18: " + gc.sessionDataBig.curLevel );
                        gc.sessionDataBig.curLevelEndless   = 1;
                        gc.sessionDataBig.curLevelActual    = 1;
                        gc.saveGame.Invalidate( false );
                        gc.proTip.myText.text = gc.nameDB.GetName( "GeneratingFloor", "Interface" );
                        gc.sessionDataBig.generatingFloorText = gc.proTip.myText.text;
                        gc.proTip.SetActualText();
                    }
                    else
                    {
                        // A normal new game begins at the home base, level 0, with a fixed default
                        // character in each of the four slots.
                        gc.levelType                        = "HomeBase";
                        gc.sessionDataBig.curLevel          = 0;
                        gc.sessionDataBig.curLevelActual    = 0;
                        gc.sessionDataBig.nextLevelType     = "HomeBase";
                        // Only the default char-select type forces character selection. The
                        // tutorial and the home base skip it, and the tutorial becomes the next
                        // level type.
                        if ( charSelectType == "Tutorial" )
                        {
                            gc.sessionDataBig.mustSelectCharacter   = false;
                            gc.sessionDataBig.nextLevelType         = "Tutorial";
                            gc.proTip.myText.text                   = string.Empty;
                        }
                        else
                        {
                            if ( charSelectType == "HomeBase" )
                            {
                                gc.sessionDataBig.mustSelectCharacter   = false;
                                gc.proTip.myText.text                   = string.Empty;
                            }
                            else
                            {
                                gc.sessionDataBig.mustSelectCharacter   = true;
                                gc.proTip.myText.text                   = string.Empty;
                            }
                        }

                        gc.sessionDataBig.newCharacter  = "Hobo";
                        gc.sessionDataBig.newCharacter2 = "Soldier";
                        gc.sessionDataBig.newCharacter3 = "Gangbanger";
                        gc.sessionDataBig.newCharacter4 = "Thief";
                        gc.saveGame.Invalidate( false );
                        gc.sessionDataBig.generatingFloorText = string.Empty;
                    }
                }

                gc.sessionDataBig.player2Controller = "Gamepad";
                gc.sessionDataBig.ResetCharacterLooks();
                // Any leftover networking object is destroyed and its static reference cleared,
                // because the game being started is offline.
                if ( NetworkManagerExtra.networkManagerExtra != null )
                {
                    Destroy( NetworkManagerExtra.networkManagerExtra.gameObject );
                    NetworkManagerExtra.networkManagerExtra = null;
                }

                gc.saveLoad.SaveSettings();
                // The daily run screen is closed instead of character select, because a daily run
                // is started from that screen.
                if ( gc.sessionDataBig.dailyRun )
                {
                    CloseDailyRunScreen();
                    CloseGameStartMenu();
                    CloseMainMenu();
                }
                else
                {
                    CloseCharSelect();
                    CloseGameStartMenu();
                    CloseMainMenu();
                }

                onMenu      = false;
                onMenuReal  = false;
                titleScreen = false;

                if ( fourPlayerMode )
                {
                    // Player slots are enabled right away only for a restored game, or for a home
                    // base start without forced character selection, alpha mode or demo mode.
                    if ( gc.sessionDataBig.restoringGame || ( gc.levelType == "HomeBase" && !gc.sessionDataBig.mustSelectCharacter && !gc.alphasMode && !gc.demoMode ) )
                    {
                        gc.sessionData.fourPlayerActive[0] = true;
                        gc.sessionData.fourPlayerActive[1] = true;
                        gc.sessionData.fourPlayerActive[2] = true;
                        if ( !gc.sessionDataBig.threePlayer )
                        {
                            gc.sessionData.fourPlayerActive[3] = true;
                        }
                    }
                }

                gc.proTip.gameObject.SetActive( true );
                // The loading tip starts at 1 of 8 and is then advanced once.
                gc.proTip.loadTotal     = 8f;
                gc.proTip.loadAmount    = 1f;
                Debug.Log( "25%" );
                gc.proTip.IncreaseLoadAmount();
                // The resume button is enabled and its text alpha set to full, so it can be used
                // once a game exists.
                resumeGame.GetComponent<Button>().interactable = true;
                Color color = resumeGame.transform.Find( "Text" ).GetComponent<Text>().color;
                resumeGame.transform.Find( "Text" ).GetComponent<Text>().color = new Color( color.r, color.g, color.b, 1f );
                resumeGame.SetActive( true );
                gc.SetControllersAndLighting();
                Debug.Log( "CURLEVEL_2: " + gc.sessionDataBig.curLevel );
                Debug.Log( "STARTING GAME" );
                gc.sessionDataBig.startedFirstGame = true;
                transform.Find( "SettingsButton" ).GetComponent<MenuButtonHelper>().SetupText();
                transform.Find( "ReadThisButton" ).GetComponent<MenuButtonHelper>().SetupText();

                if ( !gc.freeVersion && !gc.demoMode )
                {
                    nuggetSlot.SetActive( true );
                    mutatorList.gameObject.SetActive( true );
                }

                gc.SetVersionText();
                // Split screen is turned on for co-op and four-player games, except in debug mode.
                if ( coopMode || fourPlayerMode )
                {
                    if ( !gc.debugMode )
                    {
                        SetSplitScreen( true );
                    }
                }

                gc.offlineGameStarting = true;
                // Player 1's agent is spawned at (7, 1, 0), rotated 270° about z, and registered
                // as player 1.
                GameObject gameObject = Instantiate<GameObject>( gc.spawnerMain.agentPrefab, new Vector3( 7f, 1f, 0f ), Quaternion.Euler( 0f, 0f, 270f ) );
                gc.CreateMultPlayerAgent( gameObject, 1 );
                // The continuation runs on gc's MonoBehaviour, so its lifetime follows gc rather
                // than this menu object.
                gc.StartCoroutine( PressedStartOfflineButton2() );
            }
        }
    }
}
