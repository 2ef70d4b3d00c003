/*
 * Runs the main menu's multiplayer join, retry and cancel flow, plus the option pickers for match
 * region, match-list filter, player limit, starting level, resolution, full screen, volumes and
 * several on/off gameplay settings. Most handlers play the "MenuMove" sound, step a setting
 * through a fixed ring of values, and then call a matching Set...Text method that rewrites the
 * button's "Text2" label. Settings live in fields on this class and are copied into the shared
 * game controller `gc` and its `sessionDataBig`. Region and filter changes are also written out at
 * once through `gc.saveLoad.SaveSettings`.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Rewired;
using System.Runtime;
using UnityEngine.SceneManagement;
using System.Linq;
using UnityEngine.Networking.Match;

public partial class MenuGUI : MonoBehaviour
{
    /// <summary>
    /// Puts the game into client-joining state before the connection completes. It leaves the menu,
    /// shows the loading tip with the "waiting for host" text, and wipes the session and per-slot
    /// character data so nothing from an earlier game carries over. It then turns on the network
    /// manager object, which takes over the join.
    /// </summary>
    public void BeginJoinMatch2()
    {
        gc.audioHandler.MusicStop();
        onMenu = false;
        onMenuReal = false;
        titleScreen = false;

        gc.multiplayerMode = true;
        gc.sessionDataBig.multiplayerMode = true;

        gc.proTip.gameObject.SetActive(true);
        // The same localized text is copied into sessionDataBig so the floor-generation message
        // matches what the tip shows.
        gc.proTip.myText.text = gc.nameDB.GetName(string.Empty + "WaitingForHost", "Interface");
        gc.sessionDataBig.generatingFloorText = gc.proTip.myText.text;
        // With loadTotal 8 and loadAmount 1, the IncreaseLoadAmount call below advances the bar
        // from this starting point.
        gc.proTip.loadTotal = 8.0f;
        gc.proTip.loadAmount = 1f;

        Debug.Log(string.Concat("25%"));
        gc.proTip.startingClient = true;
        gc.proTip.IncreaseLoadAmount();
        gc.proTip.SetupEscText();
        // The resume button is made clickable and its label's alpha is forced to 1, so it shows at
        // full opacity even if it was greyed out before.
        resumeGame.GetComponent<Button>().interactable = true;
        Color textColor = resumeGame.transform.Find("Text").GetComponent<Text>().color;
        resumeGame.transform.Find("Text").GetComponent<Text>().color = new Color(textColor.r, textColor.g, textColor.b, 1f);
        resumeGame.SetActive(true);

        // Both the general and NPC session data are cleared, and gotData is reset, so the client
        // waits for fresh data from the host rather than using stale chunks.
        gc.sessionData.ClearData();
        gc.sessionData.ClearNPCData();
        gc.sessionData.gotData = false;
        gc.sessionData.usedChunks.Clear();
        gc.clientRestoringCharacter = false;
        // An onlineClientSaveValid value of 2 means the client restores its saved character. Any
        // other value creates a new client save instead.
        if (onlineClientSaveValid == 2)
        {
            gc.clientRestoringCharacter = true;
        }
        else
        {
            gc.saveGame.CreateSavedGameClient();
        }
        // All three level counters restart at 1 because the client always enters at the first
        // level and then follows the host.
        gc.sessionDataBig.curLevel = 1;
        Debug.Log("CURLEVEL_3: " + gc.sessionDataBig.curLevel);
        gc.sessionDataBig.curLevelEndless = 1;
        gc.sessionDataBig.curLevelActual = 1;
        gc.sessionDataBig.startedGame = true;
        gc.SetControllersAndLighting();
        gc.sessionDataBig.coopMode = coopMode;
        gc.sessionDataBig.fourPlayerMode = fourPlayerMode;
        gc.sessionDataBig.newCharacter = string.Empty;
        gc.sessionDataBig.newCharacter2 = string.Empty;
        gc.sessionDataBig.customData1 = null;
        gc.sessionDataBig.customData2 = null;
        gc.sessionDataBig.customData3 = null;
        gc.sessionDataBig.customData4 = null;

        // Each per-slot pending character is blanked and each colour is marked available again, so
        // slot state left over from an earlier lobby is reset. Each loop runs over the list's
        // current Count, so the lists are never resized here.
        for (int i = 0; i < gc.networkManagerExtra.nextCharacter.Count; i++)
        {
            gc.networkManagerExtra.nextCharacter[i] = string.Empty;
        }
        for (int i = 0; i < gc.networkManagerExtra.nextCharacterSuperSpecial.Count; i++)
        {
            gc.networkManagerExtra.nextCharacterSuperSpecial[i] = false;
        }
        for (int i = 0; i < gc.networkManagerExtra.colorsAvailable.Count; i++)
        {
            gc.networkManagerExtra.colorsAvailable[i] = true;
        }

        // Only logs. The match name is printed only when a match object is set, which avoids
        // dereferencing null.
        if (myCurrentMatch == null)
        {
            Debug.Log("JOINING MATCH");
        }
        else
        {
            Debug.Log("JOINING MATCH " + myCurrentMatch.name);
        }
        gc.networkManagerExtra.gameObject.SetActive(true);
        gc.sessionDataBig.startedFirstGame = true;
        // Marks this machine as a client and not the server, which other code reads to choose
        // host-only behaviour.
        gc.serverPlayer = false;

        transform.Find("SettingsButton").GetComponent<MenuButtonHelper>().SetupText();
        transform.Find("ReadThisButton").GetComponent<MenuButtonHelper>().SetupText();
        // The nugget slot and mutator list are shown only in the full, non-demo build.
        if (!gc.freeVersion && !gc.demoMode)
        {
            nuggetSlot.SetActive(true);
            mutatorList.gameObject.SetActive(true);
        }
        gc.SetVersionText();
    }

    /// <summary>
    /// Handles a failed join. On Steam or console it first retries on up to three other matchmaking
    /// hosts. Only after those are used up, or on any other platform, does it show a failure
    /// notice.
    /// </summary>
    public void JoinMatchFailed(string failReason)
    {
        Debug.Log("JoinMatchFailed " + failReason);
        // tryAnotherRegion counts the retries made. It goes 0→1→2→3 over three failures, and a
        // fourth failure (counter already 3) falls through to the notice.
        if (tryAnotherRegion < 3)
        {
            if (gc.sessionDataBig.usingSteam || gc.consoleVersion)
            {
                tryAnotherRegion++;
                string matchHost = string.Empty;
                // Each retry count picks a different matchmaking host, in the order US, EU, AP.
                // Counter 1 uses the US host and counter 3 the AP host.
                if (tryAnotherRegion == 1)
                {
                    matchHost = "us1-mm.unet.unity3d.com";
                }
                else if (tryAnotherRegion == 2)
                {
                    matchHost = "eu1-mm.unet.unity3d.com";
                }
                else if (tryAnotherRegion == 3)
                {
                    matchHost = "ap1-mm.unet.unity3d.com";
                }
                Debug.Log("Retrying connect on " + matchHost);
                // The host is switched before rejoining, so the retry goes to the new host. The
                // same stored match and password are reused.
                gc.networkManagerExtra.SetMatchHost(matchHost, gc.networkManagerExtra.matchPort, true);
                if (gc.consoleVersion)
                {
                    gc.networkManagerExtra.JoinMatchConsole(myCurrentMatchConsole, myRealPassword);
                }
                else
                {
                    gc.networkManagerExtra.JoinMatchSteam(myCurrentMatchSteam, myRealPassword);
                }
                // Returns early so the failure notice is not shown while a retry is in flight.
                return;
            }
        }
        gc.audioHandler.PlayMust(gc.playerAgent, "CantDo", false, 0.0f);
        CloseConnecting();
        notificationType = "JoinMatchFailed";
        // A reason containing "match is already full" swaps in the more specific "ServerFull"
        // notice. Any other reason keeps the generic one.
        if (failReason.Contains("match is already full"))
        {
            notificationType = "ServerFull";
        }
        OpenNotification();
        // Resets the retry counter only on final failure, so the next join attempt again gets
        // three host retries.
        tryAnotherRegion = 0;
    }

    /// <summary>
    /// Aborts a pending host or client connection. Each branch stops the networking role, stops its
    /// own polling coroutines (null-checked, as they may never have started), and shuts down every
    /// NAT helper activity. It then returns to the main menu with a reason string for that role.
    /// Any other connecting type only closes the connecting panel.
    /// </summary>
    public void PressedCancelConnectingButton()
    {
        CloseConnecting();
        if (currentConnectingType == "Host")
        {
            gc.networkManagerExtra.StopHost();
            if (checkForHostStartedCoroutine != null)
            {
                StopCoroutine(checkForHostStartedCoroutine);
            }
            gc.multiplayerMode = false;
            startingGame = false;
            gc.networkManagerExtra.natHelper.StopAllCoroutines();
            gc.networkManagerExtra.natHelper.StopListeningForPunchthrough();
            gc.networkManagerExtra.natHelper.stopPortForwarding();
            gc.networkManagerExtra.natHelper.StopPunchingThrough();

            // The reason string passed here differs between host, LAN client and online client, so
            // the main menu can tell which screen the cancel came from.
            gc.loadLevel.QuitToMainMenu("CancelFromCharacterSelectMultHost");
        }
        else if (currentConnectingType == "Client")
        {
            gc.networkManagerExtra.StopClient();
            if (checkForLANConnectCoroutine != null)
            {
                StopCoroutine(checkForLANConnectCoroutine);
            }
            if (checkForInternetConnectCoroutine != null)
            {
                StopCoroutine(checkForInternetConnectCoroutine);
            }
            gc.networkManagerExtra.natHelper.StopAllCoroutines();
            gc.networkManagerExtra.natHelper.StopListeningForPunchthrough();
            gc.networkManagerExtra.natHelper.stopPortForwarding();
            gc.networkManagerExtra.natHelper.StopPunchingThrough();

            if (gc.sessionDataBig.multGameType == "LAN")
            {
                gc.loadLevel.QuitToMainMenu("CancelFromCharacterSelectMultLAN");
            }
            else
            {
                gc.loadLevel.QuitToMainMenu("CancelFromCharacterSelectMultJoin");
            }
        }
    }

    /// <summary>
    /// Plays the menu sound, then re-queries the match list through RefreshMatches.
    /// </summary>
    public void PressedRefreshMatches()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        RefreshMatches();
    }

    /// <summary>
    /// Writes the current region to the region button's label. The free version uses the four-value
    /// set ClosestRegion/US/EU/AP and the full version uses Far/Worldwide/Close. A value outside
    /// the active set leaves the label unchanged.
    /// </summary>
    public void SetRegionText()
    {
        Text myText = multiplayerJoinContent.transform.Find("RegionButton").transform.Find("Text2").GetComponent<Text>();
        if (gc.freeVersion)
        {
            switch (matchRegion)
            {
                case "ClosestRegion":
                    myText.text = gc.nameDB.GetName(string.Empty + "ClosestRegion", "Interface");
                    break;
                case "US":
                    // The region codes are shown as the raw strings. Only the closest-region entry
                    // goes through nameDB localization.
                    myText.text = "US";
                    break;
                case "EU":
                    myText.text = "EU";
                    break;
                case "AP":
                    myText.text = "AP";
                    break;
            }
        }
        else
        {
            switch (matchRegion)
            {
                case "Far":
                    myText.text = gc.nameDB.GetName(string.Empty + "RegionFar", "Interface");
                    break;
                case "Worldwide":
                    myText.text = gc.nameDB.GetName(string.Empty + "RegionWorldwide", "Interface");
                    break;
                case "Close":
                    myText.text = gc.nameDB.GetName(string.Empty + "RegionClose", "Interface");
                    break;
            }
        }
    }

    /// <summary>
    /// Moves the region one step forward through the ring for the build type. Free:
    /// ClosestRegion→US→EU→AP→ClosestRegion. Full: Far→Worldwide→Close→Far.
    /// </summary>
    public void PressedIncreaseRegion()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (gc.freeVersion)
        {
            if (matchRegion == "ClosestRegion")
            {
                matchRegion = "US";
            }
            else if (matchRegion == "US")
            {
                matchRegion = "EU";
            }
            else if (matchRegion == "EU")
            {
                matchRegion = "AP";
            }
            else if (matchRegion == "AP")
            {
                matchRegion = "ClosestRegion";
            }
        }
        else
        {
            if (matchRegion == "Far")
            {
                matchRegion = "Worldwide";
            }
            else if (matchRegion == "Worldwide")
            {
                matchRegion = "Close";
            }
            else if (matchRegion == "Close")
            {
                matchRegion = "Far";
            }
        }
        // The new region is stored in sessionDataBig, shown on the label, and saved to settings
        // right away.
        gc.sessionDataBig.regionSetting = matchRegion;
        SetRegionText();
        gc.saveLoad.SaveSettings();
    }

    /// <summary>
    /// Steps the region backward through the same rings as PressedIncreaseRegion. For example, in
    /// the full version Far goes to Close and Close goes to Worldwide.
    /// </summary>
    public void PressedDecreaseRegion()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (gc.freeVersion)
        {
            if (matchRegion == "ClosestRegion")
            {
                matchRegion = "AP";
            }
            else if (matchRegion == "AP")
            {
                matchRegion = "EU";
            }
            else if (matchRegion == "EU")
            {
                matchRegion = "US";
            }
            else if (matchRegion == "US")
            {
                matchRegion = "ClosestRegion";
            }
        }
        else
        {
            if (matchRegion == "Far")
            {
                matchRegion = "Close";
            }
            else if (matchRegion == "Worldwide")
            {
                matchRegion = "Far";
            }
            else if (matchRegion == "Close")
            {
                matchRegion = "Worldwide";
            }

        }
        gc.sessionDataBig.regionSetting = matchRegion;
        SetRegionText();
        gc.saveLoad.SaveSettings();
    }

    /// <summary>
    /// Refreshes the filter label, re-sorts the match list for the new filter, and saves the
    /// choice. A null or empty filter is first normalized to "None", so both the label lookup and
    /// FilterMatches always see a named filter.
    /// </summary>
    public void SetFilterText()
    {
        Text myText = multiplayerJoinContent.transform.Find("FilterButton").transform.Find("Text2").GetComponent<Text>();
        if (multFilter == string.Empty || multFilter == null)
        {
            multFilter = "None";
        }
        // "None" and "Mutators" use the filter name itself as the nameDB key. Every other filter
        // appends "Heading", so "GameName" looks up "GameNameHeading".
        if (multFilter == "None" || multFilter == "Mutators")
        {
            myText.text = gc.nameDB.GetName(string.Empty + multFilter, "Interface");
        } else
        {
            myText.text = gc.nameDB.GetName(string.Empty + multFilter + "Heading", "Interface");
        }
        FilterMatches();
        gc.sessionDataBig.multFilter = multFilter;
        gc.saveLoad.SaveSettings();
    }

    /// <summary>
    /// Orders the match listings and lays them out. The list is sorted whenever a filter is set,
    /// and then possibly reversed. justFilteredReverse and prevMultFilter decide whether this call
    /// is a fresh choice of filter or a repeat that flips the direction. Because the sort is redone
    /// each call, a reverse always applies to a freshly sorted list.
    /// </summary>
    public void FilterMatches()
    {
        if (multFilter != "None")
        {
            matchHelpers.Sort();
        }
        // These three filters default to reversed order. Choosing one fresh reverses it. A first
        // repeat only sets the flag and leaves it unreversed, and a second repeat reverses it and
        // clears the flag. So repeated presses alternate the direction.
        if (multFilter == "NumPlayers" || multFilter == "LevelName" || multFilter == "Mutators")
        {
            if (multFilter != prevMultFilter)
            {
                matchHelpers.Reverse();
            }
            else
            {
                if (!justFilteredReverse)
                {
                    justFilteredReverse = true;
                }
                else
                {
                    justFilteredReverse = false;
                    matchHelpers.Reverse();
                }
            }
        }
        else
        {
            // The other filters, "None" included, default to unreversed. Choosing one fresh does
            // nothing here, a first repeat reverses and sets the flag, and the next repeat clears
            // the flag and leaves it unreversed.
            if (multFilter == prevMultFilter)
            {
                if (!justFilteredReverse)
                {
                    matchHelpers.Reverse();
                    justFilteredReverse = true;
                }
                else
                {
                    justFilteredReverse = false;
                }
            }
        }
        // Listings are stacked 60 units apart from matchListingYOffset at x = -20. With an offset
        // of 0, the third listing (index 2) lands at y = -120.
        int curListing = 0;
        foreach (MenuButtonHelper listing in matchHelpers)
        {
            listing.transform.localPosition = new Vector2(-20f, curListing * -60 + matchListingYOffset);
            curListing++;
        }
        // Starts the scrolling setup as a coroutine after the listings have been positioned.
        StartCoroutine(SetGameListingScrolling(false));
    }

    /// <summary>
    /// Moves the filter forward: None→PasswordProtected→(Friends, console
    /// only)→NumPlayers→GameName→HostName→LevelName→Mutators→VersionNum→None. prevMultFilter is
    /// recorded and the flag is cleared first, so FilterMatches treats the new value as a fresh
    /// choice with its default direction.
    /// </summary>
    public void PressedIncreaseFilter()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        prevMultFilter = multFilter;
        justFilteredReverse = false;
        // A null or empty filter is treated as "None" here too, so an unset filter steps to
        // "PasswordProtected".
        if (multFilter == "None" || multFilter == string.Empty || multFilter == null)
        {
            multFilter = "PasswordProtected";
        }
        else if (multFilter == "PasswordProtected")
        {
            if (gc.consoleVersion)
            {
                multFilter = "Friends";
            }
            else
            {
                multFilter = "NumPlayers";
            }
        }
        else if (multFilter == "Friends")
        {
            multFilter = "NumPlayers";
        }
        else if (multFilter == "NumPlayers")
        {
            multFilter = "GameName";
        }
        else if (multFilter == "GameName")
        {
            multFilter = "HostName";
        }
        else if (multFilter == "HostName")
        {
            multFilter = "LevelName";
        }
        else if (multFilter == "LevelName")
        {
            multFilter = "Mutators";
        }
        else if (multFilter == "Mutators")
        {
            multFilter = "VersionNum";
        }
        else if (multFilter == "VersionNum")
        {
            multFilter = "None";
        }
        SetFilterText();
    }

    /// <summary>
    /// Moves the filter backward through the ring used by PressedIncreaseFilter. A null, empty or
    /// "None" filter wraps to "VersionNum". Friends is reached only from NumPlayers on console, so
    /// off console NumPlayers steps straight back to PasswordProtected.
    /// </summary>
    public void PressedDecreaseFilter()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        prevMultFilter = multFilter;
        justFilteredReverse = false;
        if (multFilter == "None" || multFilter == string.Empty || multFilter == null)
        {
            multFilter = "VersionNum";
        }
        else if (multFilter == "PasswordProtected")
        {
            multFilter = "None";
        }
        else if (multFilter == "NumPlayers")
        {
            if (gc.consoleVersion)
            {
                multFilter = "Friends";
            }
            else
            {
                multFilter = "PasswordProtected";
            }
        }
        else if (multFilter == "Friends")
        {
            multFilter = "PasswordProtected";
        }
        else if (multFilter == "GameName")
        {
            multFilter = "NumPlayers";
        }
        else if (multFilter == "HostName")
        {
            multFilter = "GameName";
        }
        else if (multFilter == "LevelName")
        {
            multFilter = "HostName";
        }
        else if (multFilter == "Mutators")
        {
            multFilter = "LevelName";
        }
        else if (multFilter == "VersionNum")
        {
            multFilter = "Mutators";
        }
        SetFilterText();
    }

    /// <summary>
    /// Sets the filter from a clicked column heading. When the same heading is clicked again,
    /// prevMultFilter ends up equal to the new filter, so FilterMatches treats it as a repeat and
    /// flips the direction. The flag is cleared only when the previous and current filters already
    /// differed before this click.
    /// </summary>
    public void PressedFilterHeading(string filterType)
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (prevMultFilter != multFilter)
        {
            justFilteredReverse = false;
        }
        prevMultFilter = multFilter;
        multFilter = filterType;
        SetFilterText();
    }

    /// <summary>
    /// Toggles music on or off, stopping or starting playback at once. The label text here is a
    /// fixed English string and does not come from nameDB.
    /// </summary>
    public void PressedMusicSetting()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (gc.musicOn)
        {
            gc.musicOn = false;
            gc.sessionDataBig.musicOn = false;
            gc.musicPlayer.Stop();
            transform.Find("MusicSetting").GetComponentInChildren<Text>().text = "Music: Off";
        }
        else
        {
            gc.musicOn = true;
            gc.sessionDataBig.musicOn = true;
            gc.audioHandler.MusicPlay();
            transform.Find("MusicSetting").GetComponentInChildren<Text>().text = "Music: On";
        }
    }

    /// <summary>
    /// Shows the numeric player limit. Concatenating with an empty string turns the int into its
    /// decimal text.
    /// </summary>
    public void SetPlayerLimitText()
    {
        Text myText = multiplayerHostContent.transform.Find("PlayerLimitButton").transform.Find("Text2").GetComponent<Text>();
        myText.text = string.Empty + playerLimitSetting;
    }

    /// <summary>
    /// Raises the player limit by one only while it is below 4, so presses from 2 give 3, then 4,
    /// then stay at 4.
    /// </summary>
    public void PressedIncreasePlayerLimit()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (playerLimitSetting < 4)
        {
            playerLimitSetting++;
        }
        SetPlayerLimitText();
    }

    /// <summary>
    /// Lowers the player limit by one only while it is above 2, so the limit set from the menu
    /// never goes below 2.
    /// </summary>
    public void PressedDecreasePlayerLimit()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (playerLimitSetting > 2)
        {
            playerLimitSetting--;
        }
        SetPlayerLimitText();
    }

    /// <summary>
    /// Turns a starting-level setting into display text. "NewGame" and "FloorN" (N from 2 to 5)
    /// become "N-1", so "Floor3" shows "3-1" and "NewGame" shows "1-1". Any other setting, such as
    /// "HomeBase" or "ResumeSavedGame", is used as a nameDB key.
    /// </summary>
    public void SetLevelTextGeneral(Text myText, string mySetting)
    {
        if (mySetting == "NewGame")
        {
            myText.text = "1-1";
        }
        else if (mySetting == "Floor2")
        {
            myText.text = "2-1";
        }
        else if (mySetting == "Floor3")
        {
            myText.text = "3-1";
        }
        else if (mySetting == "Floor4")
        {
            myText.text = "4-1";
        }
        else if (mySetting == "Floor5")
        {
            myText.text = "5-1";
        }
        else
        {
            myText.text = gc.nameDB.GetName(string.Empty + mySetting, "Interface");
        }
    }

    public void SetLevelTextHost()
    {
        Text myText = multiplayerHostContent.transform.Find("LevelHostButton").transform.Find("Text2").GetComponent<Text>();
        SetLevelTextGeneral(myText, levelSettingHost);
    }

    /// <summary>
    /// Moves the host's starting level forward. Each floor advances to the next floor only if that
    /// floor is unlocked, and otherwise jumps to HomeBase. HomeBase goes to ResumeSavedGame when a
    /// saved multiplayer game can be resumed, and otherwise to NewGame. For example, with Floors 2
    /// and 3 unlocked, presses go NewGame→Floor2→Floor3→HomeBase. In the free version the setting
    /// never changes, but the label is still refreshed.
    /// </summary>
    public void PressedIncreaseLevelHost()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (!gc.freeVersion)
        {
            if (levelSettingHost == "NewGame")
            {
                if (gc.unlocks.GetUnlock("Floor2", "Floor").unlocked)
                {
                    levelSettingHost = "Floor2";
                }
                else
                {
                    levelSettingHost = "HomeBase";
                }
            }
            else if (levelSettingHost == "Floor2")
            {
                if (gc.unlocks.GetUnlock("Floor3", "Floor").unlocked)
                {
                    levelSettingHost = "Floor3";
                }
                else
                {
                    levelSettingHost = "HomeBase";
                }
            }
            else if (levelSettingHost == "Floor3")
            {
                if (gc.unlocks.GetUnlock("Floor4", "Floor").unlocked)
                {
                    levelSettingHost = "Floor4";
                }
                else
                {
                    levelSettingHost = "HomeBase";
                }
            }
            else if (levelSettingHost == "Floor4")
            {
                if (gc.unlocks.GetUnlock("Floor5", "Floor").unlocked)
                {
                    levelSettingHost = "Floor5";
                }
                else
                {
                    levelSettingHost = "HomeBase";
                }
            }
            else if (levelSettingHost == "Floor5")
            {
                levelSettingHost = "HomeBase";
            }
            else if (levelSettingHost == "HomeBase")
            {
                if (!canResumeSavedMultGame)
                {
                    levelSettingHost = "NewGame";
                }
                else
                {
                    levelSettingHost = "ResumeSavedGame";
                }
            }
            else if (levelSettingHost == "ResumeSavedGame")
            {
                levelSettingHost = "NewGame";
            }
        }
        SetLevelTextHost();
    }

    /// <summary>
    /// Moves the host's starting level backward. NewGame goes to ResumeSavedGame or HomeBase,
    /// depending on canResumeSavedMultGame. HomeBase jumps to the highest unlocked floor and falls
    /// back to NewGame. Each floor steps down one without any unlock check, because lower floors
    /// are reached first. With Floors 2 and 3 unlocked, HomeBase goes to Floor3.
    /// </summary>
    public void PressedDecreaseLevelHost()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (!gc.freeVersion)
        {
            if (levelSettingHost == "NewGame")
            {
                if (!canResumeSavedMultGame)
                {
                    levelSettingHost = "HomeBase";
                }
                else
                {
                    levelSettingHost = "ResumeSavedGame";
                }
            }
            else if (levelSettingHost == "HomeBase")
            {
                if (gc.unlocks.GetUnlock("Floor5", "Floor").unlocked)
                {
                    levelSettingHost = "Floor5";
                }
                else if (gc.unlocks.GetUnlock("Floor4", "Floor").unlocked)
                {
                    levelSettingHost = "Floor4";
                }
                else if (gc.unlocks.GetUnlock("Floor3", "Floor").unlocked)
                {
                    levelSettingHost = "Floor3";
                }
                else if (gc.unlocks.GetUnlock("Floor2", "Floor").unlocked)
                {
                    levelSettingHost = "Floor2";
                }
                else
                {
                    levelSettingHost = "NewGame";
                }
            }
            else if (levelSettingHost == "Floor2")
            {
                levelSettingHost = "NewGame";
            }
            else if (levelSettingHost == "Floor3")
            {
                levelSettingHost = "Floor2";
            }
            else if (levelSettingHost == "Floor4")
            {
                levelSettingHost = "Floor3";
            }
            else if (levelSettingHost == "Floor5")
            {
                levelSettingHost = "Floor4";
            }
            else if (levelSettingHost == "ResumeSavedGame")
            {
                levelSettingHost = "HomeBase";
            }
        }
        SetLevelTextHost();
    }

    /// <summary>
    /// The LAN equivalent of SetLevelTextHost. It reads levelSettingLAN and writes to the LAN
    /// panel's level button.
    /// </summary>
    public void SetLevelTextLAN()
    {
        Text myText = multiplayerLANContent.transform.Find("LevelLANButton").transform.Find("Text2").GetComponent<Text>();
        SetLevelTextGeneral(myText, levelSettingLAN);
    }

    /// <summary>
    /// Same forward cycle and unlock checks as PressedIncreaseLevelHost, applied to
    /// levelSettingLAN. The two settings are kept separately, so changing one never moves the
    /// other.
    /// </summary>
    public void PressedIncreaseLevelLAN()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (!gc.freeVersion)
        {
            if (levelSettingLAN == "NewGame")
            {
                if (gc.unlocks.GetUnlock("Floor2", "Floor").unlocked)
                {
                    levelSettingLAN = "Floor2";
                }
                else
                {
                    levelSettingLAN = "HomeBase";
                }
            }
            else if (levelSettingLAN == "Floor2")
            {
                if (gc.unlocks.GetUnlock("Floor3", "Floor").unlocked)
                {
                    levelSettingLAN = "Floor3";
                }
                else
                {
                    levelSettingLAN = "HomeBase";
                }
            }
            else if (levelSettingLAN == "Floor3")
            {
                if (gc.unlocks.GetUnlock("Floor4", "Floor").unlocked)
                {
                    levelSettingLAN = "Floor4";
                }
                else
                {
                    levelSettingLAN = "HomeBase";
                }
            }
            else if (levelSettingLAN == "Floor4")
            {
                if (gc.unlocks.GetUnlock("Floor5", "Floor").unlocked)
                {
                    levelSettingLAN = "Floor5";
                }
                else
                {
                    levelSettingLAN = "HomeBase";
                }
            }
            else if (levelSettingLAN == "Floor5")
            {
                levelSettingLAN = "HomeBase";
            }
            else if (levelSettingLAN == "HomeBase")
            {
                if (!canResumeSavedMultGame)
                {
                    levelSettingLAN = "NewGame";
                }
                else
                {
                    levelSettingLAN = "ResumeSavedGame";
                }
            }
            else if (levelSettingLAN == "ResumeSavedGame")
            {
                levelSettingLAN = "NewGame";
            }
        }
        SetLevelTextLAN();
    }

    /// <summary>
    /// Same backward cycle as PressedDecreaseLevelHost, applied to levelSettingLAN. HomeBase again
    /// jumps to the highest unlocked floor.
    /// </summary>
    public void PressedDecreaseLevelLAN()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (!gc.freeVersion)
        {
            if (levelSettingLAN == "NewGame")
            {
                if (!canResumeSavedMultGame)
                {
                    levelSettingLAN = "HomeBase";
                }
                else
                {
                    levelSettingLAN = "ResumeSavedGame";
                }
            }
            else if (levelSettingLAN == "HomeBase")
            {
                if (gc.unlocks.GetUnlock("Floor5", "Floor").unlocked)
                {
                    levelSettingLAN = "Floor5";
                }
                else if (gc.unlocks.GetUnlock("Floor4", "Floor").unlocked)
                {
                    levelSettingLAN = "Floor4";
                }
                else if (gc.unlocks.GetUnlock("Floor3", "Floor").unlocked)
                {
                    levelSettingLAN = "Floor3";
                }
                else if (gc.unlocks.GetUnlock("Floor2", "Floor").unlocked)
                {
                    levelSettingLAN = "Floor2";
                }
                else
                {
                    levelSettingLAN = "NewGame";
                }
            }
            else if (levelSettingLAN == "Floor2")
            {
                levelSettingLAN = "NewGame";
            }
            else if (levelSettingLAN == "Floor3")
            {
                levelSettingLAN = "Floor2";
            }
            else if (levelSettingLAN == "Floor4")
            {
                levelSettingLAN = "Floor3";
            }
            else if (levelSettingLAN == "Floor5")
            {
                levelSettingLAN = "Floor4";
            }
            else if (levelSettingLAN == "ResumeSavedGame")
            {
                levelSettingLAN = "HomeBase";
            }
        }
        SetLevelTextLAN();
    }

    /// <summary>
    /// Shows the selected resolution as width "x" height. When the first-run graphics panel is
    /// active, its button is written instead of the normal settings panel's button. resNum must be
    /// a valid index into resolutions, which the increase and decrease handlers keep it within.
    /// </summary>
    public void SetResolutionText()
    {
        Text myText = settingsGraphicsContent.transform.Find("ResolutionButton").transform.Find("Text2").GetComponent<Text>();
        if (firstGraphicsSelect.activeSelf)
        {
            myText = firstGraphicsSelect.transform.Find("ResolutionButton").transform.Find("Text2").GetComponent<Text>();
        }
        myText.text = string.Concat(resolutions[resNum].width, "x", resolutions[resNum].height);
    }

    public void PressedIncreaseResolution()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        // Wraps past the end back to 0. With 3 resolutions, resNum 2 goes to 0.
        resNum++;
        if (resNum >= resolutions.Length)
        {
            resNum = 0;
        }
        SetResolutionText();
    }

    public void PressedDecreaseResolution()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        // Wraps below 0 to the last entry. With 3 resolutions, resNum 0 goes to 2.
        resNum--;
        if (resNum < 0)
        {
            resNum = resolutions.Length - 1;
        }
        SetResolutionText();
    }

    /// <summary>
    /// Labels the full-screen flag, writing to the first-run graphics panel when it is active, just
    /// as SetResolutionText does. Only the session flag is changed here. The display mode itself is
    /// not changed by this method.
    /// </summary>
    public void SetFullScreenText()
    {
        Text myText = settingsGraphicsContent.transform.Find("FullScreenButton").transform.Find("Text2").GetComponent<Text>();
        if (firstGraphicsSelect.activeSelf)
        {
            myText = firstGraphicsSelect.transform.Find("FullScreenButton").transform.Find("Text2").GetComponent<Text>();
        }
        if (gc.sessionDataBig.fullScreen)
        {
            myText.text = gc.nameDB.GetName("On", "Interface");
        }
        else
        {
            myText.text = gc.nameDB.GetName("Off", "Interface");
        }
    }

    /// <summary>
    /// Flips the full-screen flag in sessionDataBig and refreshes the label.
    /// </summary>
    public void PressedIncreaseFullScreen()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (gc.sessionDataBig.fullScreen)
        {
            gc.sessionDataBig.fullScreen = false;
        }
        else
        {
            gc.sessionDataBig.fullScreen = true;
        }
        SetFullScreenText();
    }

    /// <summary>
    /// Shows musicVol as a plain number.
    /// </summary>
    public void SetMusicVolText()
    {
        Text myText = settingsAudioContent.transform.Find("MusicVolumeButton").transform.Find("Text2").GetComponent<Text>();
        myText.text = string.Empty + musicVol;
    }

    /// <summary>
    /// Adds 5 only while the volume is below 100, so from 95 it reaches 100 and then stays. The
    /// value is mirrored into sessionDataBig and gc before SetMusicVol, so the audio handler
    /// applies the new level.
    /// </summary>
    public void PressedIncreaseMusicVolume()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (musicVol < 100)
        {
            musicVol += 5;
        }
        gc.sessionDataBig.musicVolume = musicVol;
        gc.musicVolume = musicVol;
        gc.audioHandler.SetMusicVol();
        SetMusicVolText();
    }

    /// <summary>
    /// Subtracts 5 only while the volume is above 0, then mirrors and applies it in the same order
    /// as the increase handler.
    /// </summary>
    public void PressedDecreaseMusicVolume()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (musicVol > 0)
        {
            musicVol -= 5;
        }
        gc.sessionDataBig.musicVolume = musicVol;
        gc.musicVolume = musicVol;
        gc.audioHandler.SetMusicVol();
        SetMusicVolText();
    }

    /// <summary>
    /// Shows SFXVol as a plain number.
    /// </summary>
    public void SetSFXVolText()
    {
        Text myText = settingsAudioContent.transform.Find("SFXVolumeButton").transform.Find("Text2").GetComponent<Text>();
        myText.text = string.Empty + SFXVol;
    }

    /// <summary>
    /// Adds 5 while SFXVol is below 100, mirrors it to sessionDataBig and gc, then calls
    /// ChangeAllSoundVolumes so sounds already playing pick up the new level.
    /// </summary>
    public void PressedIncreaseSFXVolume()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (SFXVol < 100)
        {
            SFXVol += 5;
        }
        gc.sessionDataBig.SFXVolume = SFXVol;
        gc.SFXVolume = SFXVol;
        gc.audioHandler.ChangeAllSoundVolumes();
        SetSFXVolText();
    }

    /// <summary>
    /// Subtracts 5 while SFXVol is above 0, then mirrors and applies it like the increase handler.
    /// </summary>
    public void PressedDecreaseSFXVolume()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (SFXVol > 0)
        {
            SFXVol -= 5;
        }
        gc.sessionDataBig.SFXVolume = SFXVol;
        gc.SFXVolume = SFXVol;
        gc.audioHandler.ChangeAllSoundVolumes();
        SetSFXVolText();
    }

    /// <summary>
    /// Labels the sound-when-unfocused flag. isHere is always true, so the else-if matches every
    /// true value and one of the two labels is always written.
    /// </summary>
    public void SetSoundWhenUnfocusedText()
    {
        bool isHere = true;
        Text myText = settingsAudioContent.transform.Find("SoundWhenUnfocusedButton").transform.Find("Text2").GetComponent<Text>();
        bool currentTypeBool = gc.soundWhenUnfocused;
        if (!currentTypeBool)
        {
            myText.text = gc.nameDB.GetName("Off", "Interface");
        }
        else if (currentTypeBool == isHere)
        {
            myText.text = gc.nameDB.GetName("On", "Interface");
        }
    }

    /// <summary>
    /// Flips gc.soundWhenUnfocused and copies it to sessionDataBig, so the session copy matches the
    /// live flag.
    /// </summary>
    public void PressedIncreaseSoundWhenUnfocused()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (gc.soundWhenUnfocused)
        {
            gc.soundWhenUnfocused = false;
        }
        else
        {
            gc.soundWhenUnfocused = true;
        }
        gc.sessionDataBig.soundWhenUnfocused = gc.soundWhenUnfocused;
        SetSoundWhenUnfocusedText();
    }

    /// <summary>
    /// The stored flag means disabled, so the label is inverted: false shows "On" and true shows
    /// "Off".
    /// </summary>
    public void SetScreenShakeText()
    {
        bool isHere = true;
        Text myText = settingsGameplayContent.transform.Find("ScreenShakeButton").transform.Find("Text2").GetComponent<Text>();
        bool currentTypeBool = gc.screenShakeDisabled;
        if (!currentTypeBool)
        {
            myText.text = gc.nameDB.GetName("On", "Interface");
        }
        else if (currentTypeBool == isHere)
        {
            myText.text = gc.nameDB.GetName("Off", "Interface");
        }
    }

    /// <summary>
    /// Toggles gc.screenShakeDisabled and mirrors it into sessionDataBig. The decrease handler
    /// below does the same thing, because a two-state toggle has no direction.
    /// </summary>
    public void PressedIncreaseScreenShake()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (gc.screenShakeDisabled)
        {
            gc.screenShakeDisabled = false;
        }
        else
        {
            gc.screenShakeDisabled = true;
        }
        gc.sessionDataBig.screenShakeDisabled = gc.screenShakeDisabled;
        SetScreenShakeText();
    }

    /// <summary>
    /// Identical to PressedIncreaseScreenShake, so either arrow flips the setting.
    /// </summary>
    public void PressedDecreaseScreenShake()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (gc.screenShakeDisabled)
        {
            gc.screenShakeDisabled = false;
        }
        else
        {
            gc.screenShakeDisabled = true;
        }
        gc.sessionDataBig.screenShakeDisabled = gc.screenShakeDisabled;
        SetScreenShakeText();
    }

    /// <summary>
    /// Labels the blood flag directly: true shows "On" and false shows "Off".
    /// </summary>
    public void SetBloodTypeText()
    {
        bool isHere = true;
        Text myText = settingsGameplayContent.transform.Find("BloodButton").transform.Find("Text2").GetComponent<Text>();
        bool currentTypeBool = gc.bloodEnabled;
        if (!currentTypeBool)
        {
            myText.text = gc.nameDB.GetName("Off", "Interface");
        }
        else if (currentTypeBool == isHere)
        {
            myText.text = gc.nameDB.GetName("On", "Interface");
        }
    }

    /// <summary>
    /// Toggles gc.bloodEnabled and mirrors it into sessionDataBig. The decrease handler behaves the
    /// same way.
    /// </summary>
    public void PressedIncreaseBloodType()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (gc.bloodEnabled)
        {
            gc.bloodEnabled = false;
        }
        else
        {
            gc.bloodEnabled = true;
        }
        gc.sessionDataBig.bloodEnabled = gc.bloodEnabled;
        SetBloodTypeText();
    }

    public void PressedDecreaseBloodType()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (gc.bloodEnabled)
        {
            gc.bloodEnabled = false;
        }
        else
        {
            gc.bloodEnabled = true;
        }
        gc.sessionDataBig.bloodEnabled = gc.bloodEnabled;
        SetBloodTypeText();
    }

    /// <summary>
    /// Reads the AlienFX flag from sessionDataBig, which is its only copy. There is no separate
    /// field on gc as there is for the other toggles.
    /// </summary>
    public void SetAlienFXText()
    {
        bool isHere = true;
        Text myText = settingsGameplayContent.transform.Find("AlienFXButton").transform.Find("Text2").GetComponent<Text>();
        bool currentTypeBool = gc.sessionDataBig.alienFXEnabled;
        if (!currentTypeBool)
        {
            myText.text = gc.nameDB.GetName("Off", "Interface");
        }
        else if (currentTypeBool == isHere)
        {
            myText.text = gc.nameDB.GetName("On", "Interface");
        }
    }

    /// <summary>
    /// Toggles the AlienFX flag. InitializeAlienFX runs only when the flag is being turned on, so
    /// turning it off makes no call into gc.alienFX.
    /// </summary>
    public void PressedIncreaseAlienFX()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove", false, 0.0f);
        if (gc.sessionDataBig.alienFXEnabled)
        {
            gc.sessionDataBig.alienFXEnabled = false;
        }
        else
        {
            gc.sessionDataBig.alienFXEnabled = true;
            gc.alienFX.InitializeAlienFX();
        }
        SetAlienFXText();
    }
}
