/*
 * Fills the load list, runs the delete prompt, notifications and confirm actions, and reads and
 * writes saved characters. Off a real console (fakeConsole counts as off), each character is
 * stored with BinaryFormatter as name.dat in CloudData/Characters, under persistentDataPath or
 * under the Documents data folder on Windows with usingMyDocuments. On a real console the same
 * data goes through consoleFunctions under "Ch_" plus the name. Loading is split in two: a first
 * method resolves the path or starts a console request, and a second one reads the data.
 * LoadCharacterLight2 retries from the backup copy on failure. CantPressButtons locks input for
 * one frame after each open or close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public partial class CharacterCreation : MonoBehaviour
{
    /// <summary>
    /// Rebuilds the load list from already-loaded save data. Each entry becomes a ButtonData that
    /// carries the save, with characterName as its label and "Load" as its menuType.
    /// </summary>
    public void OpenLoadExtra(List<SaveCharacterData> dataList)
    {
        // Lifts the interface locks that OpenLoad set while the console request ran.
        if (this.gc.consoleVersion && !this.gc.fakeConsole)
        {
            this.gc.mainGUI.noInterfaceControlExternal = false;
            this.gc.menuGUI.blackScreenCanvasGroup.blocksRaycasts = false;
            this.gc.mainGUI.noInterfaceControl = false;
            this.cantPressButtons = false;
        }
        // The scrollbar appears only when the entries do not all fit on screen at once.
        if (dataList.Count <= this.numButtonsOnScreen)
        {
            this.scrollBarLoad.gameObject.SetActive(false);
        }
        else
        {
            this.scrollBarLoad.gameObject.SetActive(true);
        }

                // The previous entries are marked inactive and have their highlight state reset
                // before the list is cleared and rebuilt.
                foreach (ButtonData buttonData2 in this.buttonsDataLoad)
                {
                    if (buttonData2 != null)
                    {
                        buttonData2.isActive = false;
                    }
                    buttonData2.scrollingHighlighted = false;
                    buttonData2.scrollingHighlighted2 = false;
                    buttonData2.scrollingHighlighted3 = false;
                    buttonData2.highlightedSprite = this.solidObjectButton;
                    buttonData2.interactable = true;
                }



        this.buttonsDataLoad.Clear();
        // The content height is one row per save. For example, 5 saves with a yOffset of 60 give a
        // content height of 300.
        this.totalSizeLoad = (float)dataList.Count * this.yOffset;
        RectTransform component = this.contentLoad.GetComponent<RectTransform>();
        component.sizeDelta = new Vector2(component.rect.width, this.totalSizeLoad);
        this.scrollBarLoad.value = 1f;
        base.StartCoroutine(this.MakeButtonsVisible2());
        float y = -(this.yOffset / 2f);
        this.openLoadCount = 0;
        for (int Count = 0; Count < dataList.Count; Count++)
        {
            ButtonData buttonData = new ButtonData();
            buttonData.isActive = true;
            buttonData.mainGUI = this.agent.mainGUI;
            buttonData.worldSpaceGUI = this.agent.worldSpaceGUI;
            buttonData.characterCreation = this;
            buttonData.resizeTextForBestFit = true;
            // scrollingButtonNum is the entry's index in buttonsDataLoad and in dataList.
            buttonData.scrollingButtonNum = Count;
            buttonData.agent = this.agent;
            buttonData.scrollingButtonUnlock = null;
            buttonData.scrollingButtonItem = null;
            buttonData.scrollingButtonTrait = null;
            buttonData.scrollingButtonAgentName = string.Empty;
            buttonData.scrollingButtonLevelFeeling = string.Empty;
            buttonData.canvasGroupAlpha = 1;
            buttonData.menuType = "Load";
            this.buttonsDataLoad.Add(buttonData);
            y -= this.yOffset;
            string text = string.Empty;
            text = dataList[Count].characterName;
            buttonData.scrollingButtonType = text;
            buttonData.buttonText = buttonData.scrollingButtonType;
            buttonData.scrollingHighlighted = false;
            buttonData.scrollingHighlighted2 = false;
            buttonData.scrollingHighlighted3 = false;
            buttonData.highlightedSprite = this.solidObjectButton;
            buttonData.interactable = true;
            buttonData.saveCharacterData = dataList[Count];
        }
        base.StartCoroutine(this.CantPressButtons());
        // Pushes the rebuilt list to the scroller. The scrollbar value is set again afterwards,
        // because refreshing may move it.
        this.scrollerControllerLoad.RefreshMenuData(true);
        this.scrollBarLoad.value = 1f;
        if (this.usingEfficientScroller)
        {
            this.refreshing = true;
            if (this.agent.controllerType == "Gamepad" && this.buttonsDataLoad.Count > 0)
            {
            }
        }
    }

    /// <summary>
    /// Builds the load list from the file names in the Characters folder. Each save is deserialized
    /// one by one and attached to its entry.
    /// </summary>
    public void OpenLoadOld()
    {
        if (this.cantPressButtons)
        {
            return;
        }
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu");
        this.loadMenu.gameObject.SetActive(true);
        this.previousSelectedSpace = this.selectedSpace;
        if (!this.justDeleted)
        {
            this.previousCurSelectedMainGUI = this.agent.mainGUI.curSelected;
        }
        this.previousCurSelectedMenuGUI = this.gc.menuGUI.curSelected;
        if (this.agent.controllerType == "Gamepad")
        {
            this.agent.mainGUI.curSelectedChild = 0;
        }
        this.selectedSpace = "Load";
        string text = Application.persistentDataPath;
        if (!this.gc.consoleVersion || this.gc.fakeConsole)
        {
            if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion)
            {
                text = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
            }
            if (!Directory.Exists(text + "/CloudData/Characters/"))
            {
                DirectoryInfo directoryInfo2 = Directory.CreateDirectory(text + "/CloudData/Characters/");
            }
        }
        DirectoryInfo directoryInfo = new DirectoryInfo(text + "/CloudData/Characters/");
        FileInfo[] files = directoryInfo.GetFiles();
        // Here the row count comes from the number of files, so a file that fails to load still
        // gets an entry, with null save data.
        this.numButtonsLoad = (float)files.Length;
        if (this.numButtonsLoad <= this.numButtonsOnScreen)
        {
            this.scrollBarLoad.gameObject.SetActive(false);
        }
        else
        {
            this.scrollBarLoad.gameObject.SetActive(true);
        }
        foreach (ButtonData buttonData2 in this.buttonsDataLoad)
        {
            buttonData2.isActive = false;
            buttonData2.scrollingHighlighted = false;
            buttonData2.scrollingHighlighted2 = false;
            buttonData2.scrollingHighlighted3 = false;
            buttonData2.highlightedSprite = this.solidObjectButton;
            buttonData2.interactable = true;
        }
        this.buttonsDataLoad.Clear();
        this.totalSizeLoad = this.numButtonsLoad * this.yOffset;
        RectTransform component = this.contentLoad.GetComponent<RectTransform>();
        component.sizeDelta = new Vector2(component.rect.width, this.totalSizeLoad);
        this.scrollBarLoad.value = 1f;
        base.StartCoroutine(this.MakeButtonsVisible2());
        float y = -(this.yOffset / 2f);
        this.openLoadCount = 0;
        for (int Count = 0; Count < this.numButtonsLoad; Count++)
        {
            ButtonData buttonData = new ButtonData();
            buttonData.isActive = true;
            buttonData.mainGUI = this.agent.mainGUI;
            buttonData.worldSpaceGUI = this.agent.worldSpaceGUI;
            buttonData.characterCreation = this;
            buttonData.resizeTextForBestFit = true;
            buttonData.scrollingButtonNum = Count;
            buttonData.agent = this.agent;
            buttonData.scrollingButtonUnlock = null;
            buttonData.scrollingButtonItem = null;
            buttonData.scrollingButtonTrait = null;
            buttonData.scrollingButtonAgentName = string.Empty;
            buttonData.scrollingButtonLevelFeeling = string.Empty;
            buttonData.canvasGroupAlpha = 1;
            this.buttonsDataLoad.Add(buttonData);
            y -= this.yOffset;
            // The label is the file name with ".dat" removed, so "Bob.dat" is listed as "Bob".
            // That label is then used to rebuild the path for reading.
            string text2 = Regex.Replace(files[Count].Name.ToString(), ".dat", string.Empty);
            buttonData.scrollingButtonType = text2;
            buttonData.buttonText = buttonData.scrollingButtonType;
            buttonData.scrollingHighlighted = false;
            buttonData.scrollingHighlighted2 = false;
            buttonData.scrollingHighlighted3 = false;
            buttonData.highlightedSprite = this.solidObjectButton;
            buttonData.interactable = true;
            SaveCharacterData saveCharacterData = null;
            if (this.gc.consoleVersion && !this.gc.fakeConsole)
            {
                // On a real console each entry asks for data asynchronously, and the result
                // arrives through OpenLoad2 with the entry's index.
                this.gc.consoleFunctions.LoadData("Ch_" + this.characterName, "OpenLoad", false, Count);
            }
            else
            {
                if (File.Exists(string.Concat(new string[]
                {
                text,
                "/CloudData/Characters/",
                buttonData.scrollingButtonType,
                ".dat"
                })))
                {
                    try
                    {
                        BinaryFormatter binaryFormatter = new BinaryFormatter();
                        binaryFormatter.Binder = new SaveDataBinder();
                        FileStream fileStream = File.Open(string.Concat(new string[]
                        {
                        text,
                        "/CloudData/Characters/",
                        buttonData.scrollingButtonType,
                        ".dat"
                        }), FileMode.Open);
                        saveCharacterData = (SaveCharacterData)binaryFormatter.Deserialize(fileStream);
                        fileStream.Close();
                    }
                    catch
                    {
                        Debug.LogError("Couldn't load character data!");
                    }
                }
                buttonData.saveCharacterData = saveCharacterData;
            }
        }
        // On gamepad with the efficient scroller, focus moves to the first entry when any exist.
        if (this.buttonsDataLoad.Count > 0)
        {
            if (this.agent.controllerType == "Gamepad" && this.usingEfficientScroller)
            {
                this.agent.mainGUI.curSelected = this.scrollerControllerLoad.myScroller.GetCellViewAtDataIndex(0).GetComponent<Selectable>();
            }
        }
        base.StartCoroutine(this.CantPressButtons());
    }

    /// <summary>
    /// Console callback for the per-entry loads started by OpenLoadOld. It counts completed calls
    /// in openLoadCount and does nothing until the count reaches the number of list entries.
    /// </summary>
    public void OpenLoad2(int buttonNum, object mySaveObject)
    {
        this.gc = GameController.gameController;
        string text = Application.persistentDataPath;
        if (!this.gc.consoleVersion || this.gc.fakeConsole)
        {
            if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion)
            {
                text = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
            }
        }
        // The save file path depends on the gc flags checked above, just as in the other load
        // methods.
        string b = "/CloudData/Characters/" + this.characterName + ".dat";
        this.openLoadCount++;
        ButtonData component = this.scrollerControllerLoad.myScroller.GetCellViewAtDataIndex(buttonNum).GetComponent<ButtonData>();
        if (this.openLoadCount == this.buttonsDataLoad.Count)
        {
            SaveCharacterData saveCharacterData = null;
            if (this.gc.consoleVersion && !this.gc.fakeConsole)
            {
                saveCharacterData = (SaveCharacterData)mySaveObject;
            }
            else
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Binder = new SaveDataBinder();
                FileStream fileStream = File.Open(text + "/CloudData/Characters/" + component.scrollingButtonType + ".dat", FileMode.Open);
                saveCharacterData = (SaveCharacterData)binaryFormatter.Deserialize(fileStream);
                fileStream.Close();
            }
            for (int i = 0; i < this.buttonsDataLoad.Count; i++)
            {
                if (this.buttonsDataLoad[i].scrollingButtonNum == i)
                {
                    this.buttonsDataLoad[i].saveCharacterData = saveCharacterData;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Leaves delete mode and clears the hover flags on the delete and cancel buttons. It then
    /// restores the selection state saved when the load menu opened.
    /// </summary>
    public void CloseLoad()
    {
        if (this.cantPressButtons)
        {
            return;
        }
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CloseMenu");
        this.loadMenu.gameObject.SetActive(false);
        this.SetDeleteMode(false);
        this.selectedSpace = this.previousSelectedSpace;
        this.deleteButton.mouseEnteredSlot = false;
        this.cancelButton2.mouseEnteredSlot = false;
        if (this.agent.controllerType == "Gamepad")
        {
            this.agent.mainGUI.curSelected = this.previousCurSelectedMainGUI;
        }
        this.gc.menuGUI.curSelected = this.previousCurSelectedMenuGUI;
        base.StartCoroutine(this.CantPressButtons());
    }

    /// <summary>
    /// Uses the separate *Load fields for selectedSpace and the main selection, because this prompt
    /// opens on top of the load menu. The load menu's own saved state in previousSelectedSpace
    /// therefore survives for CloseLoad. The name to delete is kept in curDeleting for DoDelete.
    /// </summary>
    public void OpenDeletePrompt(string myCurDeleting)
    {
        if (this.cantPressButtons)
        {
           return;
        }
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu");
        this.deletePrompt.gameObject.SetActive(true);
        this.previousSelectedSpaceLoad = this.selectedSpace;
        this.previousCurSelectedMainGUILoad = this.agent.mainGUI.curSelected;
        this.previousCurSelectedMenuGUI = this.gc.menuGUI.curSelected;
        this.selectedSpace = "DeletePrompt";
        this.curDeleting = myCurDeleting;
        if (this.agent.controllerType == "Gamepad")
        {
            this.agent.mainGUI.curSelected = null;
        }
        this.gc.menuGUI.curSelected = this.deletePrompt.Find("NoButton").GetComponent<Selectable>();
        base.StartCoroutine(this.CantPressButtons());
    }

    /// <summary>
    /// Returns to the load menu using the *Load fields saved by OpenDeletePrompt.
    /// </summary>
    public void CloseDeletePrompt()
    {
        if (this.cantPressButtons)
        {
            return;
        }
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu");
        this.deletePrompt.gameObject.SetActive(false);
        this.selectedSpace = this.previousSelectedSpaceLoad;
        if (this.agent.controllerType == "Gamepad")
        {
            this.agent.mainGUI.curSelected = this.previousCurSelectedMainGUILoad;
        }
        this.gc.menuGUI.curSelected = this.previousCurSelectedMenuGUI;
        base.StartCoroutine(this.CantPressButtons());
        foreach (object obj in this.deletePrompt.transform)
        {
            Transform transform = (Transform)obj;
            if (transform.GetComponent<MenuButtonHelper>())
            {
                transform.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

    }

    /// <summary>
    /// Sets the flag, waits one frame, then clears it. Every open and close handler that starts
    /// this returns early while the flag is set. For example, a click that opens a prompt cannot
    /// also press that prompt's button in the same frame.
    /// </summary>
    private IEnumerator CantPressButtons()
    {
        this.cantPressButtons = true;
        yield return null;
        this.cantPressButtons = false;
        yield break;
    }

    /// <summary>
    /// Shows a localized message looked up by notificationType. The handler returns early during
    /// the one-frame lock, so a notification requested right after another menu change is dropped.
    /// </summary>
    public void OpenNotification(string notificationType)
    {
        if (this.cantPressButtons)
        {
            return;
        }
        this.notification.Find("Text").GetComponent<Text>().text = this.gc.nameDB.GetName(notificationType, "Interface");
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu");
        this.notification.gameObject.SetActive(true);
        // When the load menu is open, selectedSpace is stored in the *Load field so that the load
        // menu's own saved space stays intact. The GUI selections always go to the non-Load
        // fields.
        if (this.loadMenu.gameObject.activeSelf)
        {
            this.previousSelectedSpaceLoad = this.selectedSpace;
        }
        else
        {
            this.previousSelectedSpace = this.selectedSpace;
        }
        this.previousCurSelectedMainGUI = this.agent.mainGUI.curSelected;
        this.previousCurSelectedMenuGUI = this.gc.menuGUI.curSelected;
        this.selectedSpace = "Notification";
        if (this.agent.controllerType == "Gamepad")
        {
            this.agent.mainGUI.curSelected = null;
        }
        this.gc.menuGUI.curSelected = this.notification.Find("OKButton").GetComponent<Selectable>();
        base.StartCoroutine(this.CantPressButtons());
    }

    /// <summary>
    /// Restores selectedSpace from whichever field OpenNotification used, which it finds by
    /// checking the load menu again.
    /// </summary>
    public void CloseNotification()
    {
        if (this.cantPressButtons)
        {
            return;
        }
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu");
        this.notification.gameObject.SetActive(false);
        if (this.loadMenu.gameObject.activeSelf)
        {
            this.selectedSpace = this.previousSelectedSpaceLoad;
        }
        else
        {
            this.selectedSpace = this.previousSelectedSpace;
        }
        if (this.agent.controllerType == "Gamepad")
        {
            this.agent.mainGUI.curSelected = this.previousCurSelectedMainGUI;
        }
        this.gc.menuGUI.curSelected = this.previousCurSelectedMenuGUI;
        base.StartCoroutine(this.CantPressButtons());
    }




    /// <summary>
    /// Saves, then closes the creation screen, but only if saving did not raise a notification.
    /// SaveCharacter reports failure by opening one, which sets selectedSpace to "Notification" and
    /// leaves the notification showing over the creation screen. The unlock call at the end runs in
    /// both cases.
    /// </summary>
    public void DoSave()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu");
        this.SaveCharacter();
        this.savePrompt.gameObject.SetActive(false);
        if (this.selectedSpace != "Notification")
        {
            this.selectedSpace = this.previousSelectedSpace;
            if (this.agent.controllerType == "Gamepad")
            {
                this.agent.mainGUI.curSelected = this.previousCurSelectedMainGUI;
            }
            this.gc.menuGUI.curSelected = this.previousCurSelectedMenuGUI;
            // The session slot was filled by SaveCharacter, so the character select screen can now
            // add the entry for this slot.
            this.agent.mainGUI.characterSelectScript.AddCustomCharacter(this.slotNumber);
            this.openedAlready = false;
            this.showingCharacterCreation = false;
            foreach (object obj in this.savePrompt.transform)
            {
                Transform transform = (Transform)obj;
                if (transform.GetComponent<MenuButtonHelper>())
                {
                    transform.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
                }
            }
            this.CloseCharacterCreation();
        }
        this.gc.unlocks.DoUnlockEarly("CreateCustomCharacter", "Extra");
    }

    /// <summary>
    /// Starts the load, then runs DoLoad2 to wait for it and to close the load menu.
    /// </summary>
    public void DoLoad(string characterName)
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu");
        this.LoadCharacter(characterName, false);
        base.StartCoroutine(this.DoLoad2());
    }

    /// <summary>
    /// Blocks the interface while the load runs. On a real console it waits each frame until
    /// loadedCharacter turns true; LoadCharacter sets it to false before sending the request. On
    /// desktop LoadCharacter has already finished, so the code continues in the same frame.
    /// </summary>
    private IEnumerator DoLoad2()
    {
        this.gc.mainGUI.noInterfaceControlExternal = true;
        this.gc.menuGUI.blackScreenCanvasGroup.blocksRaycasts = true;
        this.gc.mainGUI.noInterfaceControl = true;
        this.cantPressButtons = true;
        if (this.gc.consoleVersion && !this.gc.fakeConsole)
        {
            while (!this.loadedCharacter)
            {
                yield return null;
            }
        }
        this.gc.mainGUI.noInterfaceControlExternal = false;
        this.gc.menuGUI.blackScreenCanvasGroup.blocksRaycasts = false;
        this.gc.mainGUI.noInterfaceControl = false;
        this.cantPressButtons = false;
        // The ability, trait and item lists are refreshed so that they show the loaded character's
        // choices.
        this.scrollerControllerAbilities.myScroller.RefreshActiveCellViews();
        this.scrollerControllerTraits.myScroller.RefreshActiveCellViews();
        this.scrollerControllerItems.myScroller.RefreshActiveCellViews();
        // If the load raised a notification, the load menu stays open beneath it.
        if (!this.notification.gameObject.activeSelf)
        {
            this.loadMenu.gameObject.SetActive(false);
            this.selectedSpace = this.previousSelectedSpace;
            if (this.agent.controllerType == "Gamepad")
            {
                this.agent.mainGUI.curSelected = this.previousCurSelectedMainGUI;
            }
            this.gc.menuGUI.curSelected = this.previousCurSelectedMenuGUI;
        }
        yield break;
    }

    /// <summary>
    /// Confirms clearing. The slot's saved name is queued in removeCustomCharacters, and the
    /// creation screen closes.
    /// </summary>
    public void DoClearCharacter()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu");
        this.clearCharacterPrompt.gameObject.SetActive(false);
        this.selectedSpace = this.previousSelectedSpace;
        if (this.agent.controllerType == "Gamepad")
        {
            this.agent.mainGUI.curSelected = this.previousCurSelectedMainGUI;
        }
        this.gc.menuGUI.curSelected = this.previousCurSelectedMenuGUI;
        this.removeCustomCharacters.Add(this.gc.sessionDataBig.customCharacterSlots[this.slotNumber]);
        this.openedAlready = false;
        this.showingCharacterCreation = false;
        foreach (object obj in this.clearCharacterPrompt.transform)
        {
            Transform transform = (Transform)obj;
            if (transform.GetComponent<MenuButtonHelper>())
            {
                transform.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        this.CloseCharacterCreation();
    }

    /// <summary>
    /// Deletes the data, queues the name for removal, and reopens the load list so it is rebuilt
    /// without the deleted entry.
    /// </summary>
    public void DoDelete()
    {
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu");
        this.DeleteCharacterData();
        // A coroutine runs synchronously up to its first yield. justDeleted is therefore already
        // true when OpenLoad runs below, and it turns false on the next frame.
        base.StartCoroutine(this.JustDeleted());
        this.deletePrompt.gameObject.SetActive(false);
        this.selectedSpace = this.previousSelectedSpace;
        if (this.agent.controllerType == "Gamepad")
        {
            this.agent.mainGUI.curSelected = this.previousCurSelectedMainGUILoad;
        }
        this.gc.menuGUI.curSelected = this.previousCurSelectedMenuGUI;
        this.removeCustomCharacters.Add(this.curDeleting);
        foreach (object obj in this.deletePrompt.transform)
        {
            Transform transform = (Transform)obj;
            if (transform.GetComponent<MenuButtonHelper>())
            {
                transform.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }
        this.OpenLoad();
    }

    private IEnumerator JustDeleted()
    {
        this.justDeleted = true;
        yield return null;
        this.justDeleted = false;
        yield break;
    }

    /// <summary>
    /// Writes the current character and records it in the session slot. Any exception is logged and
    /// reported through the "CantSaveCharacterData" notification, and the rest of the method is
    /// skipped.
    /// </summary>
    public void SaveCharacter()
    {
        try
        {
            bool flag = false;
            string text = Application.persistentDataPath;
            if (!this.gc.consoleVersion || this.gc.fakeConsole)
            {
                if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion)
                {
                    text = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
                }
                if (!Directory.Exists(text))
                {
                    DirectoryInfo directoryInfo = Directory.CreateDirectory(text);
                }
                if (!Directory.Exists(text + "/CloudData/Characters/"))
                {
                    DirectoryInfo directoryInfo2 = Directory.CreateDirectory(text + "/CloudData/Characters/");
                }
                // Checks again after the creation attempt. If the folder still does not exist, the
                // method notifies and stops before writing.
                if (!Directory.Exists(text + "/CloudData/Characters/"))
                {
                    Debug.LogError("Could not create directory");
                    this.OpenNotification("CantCreateFile");
                    return;
                }
            }
            SaveCharacterData saveCharacterData = new SaveCharacterData();
            saveCharacterData.characterName = this.nameChosen;
            saveCharacterData.characterDescription = this.descriptionChosen;
            saveCharacterData.bodyType = this.bodyType;
            saveCharacterData.bodyColorName = this.bodyColor;
            saveCharacterData.hairType = this.hairType;
            saveCharacterData.hairColorName = this.hairColor;
            saveCharacterData.facialHair = this.facialHair;
            saveCharacterData.skinColorName = this.skinColor;
            saveCharacterData.legsColorName = this.legsColor;
            saveCharacterData.eyesType = this.eyesType;
            saveCharacterData.eyesColorName = this.eyesColor;
            saveCharacterData.startingHeadPiece = this.startingHeadPiece;
            saveCharacterData.endurance = this.endurance;
            saveCharacterData.strength = this.strength;
            saveCharacterData.accuracy = this.accuracy;
            saveCharacterData.speed = this.speed;
            // Traits and items are stored by unlockName only.
            foreach (Unlock unlock in this.traitsChosen)
            {
                saveCharacterData.traits.Add(unlock.unlockName);
            }
            foreach (Unlock unlock2 in this.itemsChosen)
            {
                saveCharacterData.items.Add(unlock2.unlockName);
            }
            saveCharacterData.specialAbility = this.abilityChosen;
            // Marks the save as over its limits if any one limit is exceeded. For example,
            // usedPoints 12 with totalPoints 10 sets it, even when the item and trait counts are
            // within their limits.
            if (this.usedPoints > this.totalPoints || this.itemCount > this.itemLimit || this.traitCount > this.traitLimit)
            {
                saveCharacterData.exceededPoints = true;
            }
            else
            {
                saveCharacterData.exceededPoints = false;
            }
            if (this.gc.consoleVersion && !this.gc.fakeConsole)
            {
                this.gc.consoleFunctions.SaveData(saveCharacterData, "Ch_" + this.nameChosen);
            }
            else
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                FileStream fileStream = null;
                // flag records whether the file is new. A new file is written directly. An
                // existing one is written to Temp.dat first, and File.Replace then swaps it in.
                if (!File.Exists(text + "/CloudData/Characters/" + this.nameChosen + ".dat"))
                {
                    flag = true;
                    fileStream = File.Create(text + "/CloudData/Characters/" + this.nameChosen + ".dat");
                }
                else
                {
                    fileStream = File.Create(text + "/CloudData/Characters/Temp.dat");
                }
                binaryFormatter.Serialize(fileStream, saveCharacterData);
                fileStream.Close();
                if (!flag)
                {
                    // File.Replace puts Temp.dat in place of name.dat and moves the previous
                    // name.dat to BackupData/Backup plus the name.
                    File.Replace(text + "/CloudData/Characters/Temp.dat", text + "/CloudData/Characters/" + this.nameChosen + ".dat", text + "/BackupData/Backup" + this.nameChosen + ".dat");
                    base.StartCoroutine(this.BackupCharacter(text, this.nameChosen, saveCharacterData));
                }
            }
            // The session slot takes the name and the data whether the write went to disk or to
            // the console.
            this.gc.sessionDataBig.customCharacterSlots[this.slotNumber] = this.nameChosen;
            this.gc.sessionDataBig.customCharacterSlotsDetails[this.slotNumber] = saveCharacterData;
            this.gc.unlocks.SaveUnlockData(true);
        }
        catch
        {
            Debug.LogError("Couldn't save character data!");
            this.OpenNotification("CantSaveCharacterData");
        }
    }

    /// <summary>
    /// After one second, writes the current data to BackupData/Temp.dat and replaces Backupname.dat
    /// with it, moving the older Backupname.dat to Backupname2.dat. Traced from a save: the old
    /// main file first became Backupname.dat, and here it shifts to Backupname2.dat, which is the
    /// file a second-try load reads.
    /// </summary>
    private IEnumerator BackupCharacter(string myDataPath, string nameChosen, SaveCharacterData data)
    {
        yield return new WaitForSeconds(1f);
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(myDataPath + "/BackupData/Temp.dat");
        bf.Serialize(file, data);
        file.Close();
        File.Replace(myDataPath + "/BackupData/Temp.dat", myDataPath + "/BackupData/Backup" + nameChosen + ".dat", myDataPath + "/BackupData/Backup" + nameChosen + "2.dat");
        yield break;
    }

    /// <summary>
    /// Loads only the save data for a character-select slot, by the name stored in that slot. On a
    /// second try it reads Backupname2.dat instead of the main file. On desktop it checks whether
    /// the file exists and passes the result to LoadCharacterLight2. On a real console it sends a
    /// request tagged "LoadCharacterLight" with the slot number.
    /// </summary>
    public void LoadCharacterLight(int slotNum, bool secondTry)
    {
        string str = this.gc.sessionDataBig.customCharacterSlots[slotNum];
        this.gc = GameController.gameController;
        string str1 = Application.persistentDataPath;
        if (!this.gc.consoleVersion || this.gc.fakeConsole)
        {
            if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion)
            {
                str1 = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "/", this.gc.dataFolder);
            }
        }
        string str2 = string.Concat("/CloudData/Characters/", str, ".dat");
        if (secondTry)
        {
            str2 = string.Concat("/BackupData/Backup", str, "2.dat");
        }
        if (!this.gc.consoleVersion || this.gc.fakeConsole)
        {
            if (File.Exists(string.Concat(str1, str2)))
            {
                this.LoadCharacterLight2(slotNum, secondTry, true, null);
                return;
            }
            else
            {
                this.LoadCharacterLight2(slotNum, secondTry, false, null);
                return;
            }
        }
        else
        {
            this.gc.consoleFunctions.LoadData("Ch_" + str, "LoadCharacterLight", secondTry, slotNum);
            return;
        }
    }

    /// <summary>
    /// Marks the slot as attempted, then stores the save data and sets characterLoaded to true, or
    /// sets characterLoaded to false when nothing was read.
    /// </summary>
    public void LoadCharacterLight2(int slotNum, bool secondTry, bool foundFile, object mySaveObject)
    {
        string text = this.gc.sessionDataBig.customCharacterSlots[slotNum];
        this.gc = GameController.gameController;
        string text2 = Application.persistentDataPath;
        if (!this.gc.consoleVersion || this.gc.fakeConsole)
        {
            if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion)
            {
                text2 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
            }
        }
        string text3 = "/CloudData/Characters/" + text + ".dat";
        if (secondTry)
        {
            text3 = "/BackupData/Backup" + text + "2.dat";
        }
        SaveCharacterData saveCharacterData = null;
        this.gc.mainGUI.characterSelectScript.attemptedCharacterLoad[slotNum] = true;
        if (foundFile)
        {
            try
            {
                if (this.gc.consoleVersion && !this.gc.fakeConsole)
                {
                    saveCharacterData = (SaveCharacterData)mySaveObject;
                }
                else
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Binder = new SaveDataBinder();
                    FileStream fileStream = File.Open(text2 + text3, FileMode.Open);
                    saveCharacterData = (SaveCharacterData)binaryFormatter.Deserialize(fileStream);
                    fileStream.Close();
                }
            }
            catch
            {
                // Off a real console, the first failure retries once from the backup, and the
                // retry sets characterLoaded itself. On a second-try failure, or on a real
                // console, the method logs and falls through to characterLoaded being false.
                if (!secondTry)
                {
                    if (!this.gc.consoleVersion || this.gc.fakeConsole)
                    {
                        Debug.LogError("Failed to Load Character Data for " + text + ", Trying Backup");
                        this.LoadCharacterLight(slotNum, true);
                        return;
                    }
                }
                Debug.LogError("Failed to Load Character Data for " + text + "!");
            }
        }
        if (saveCharacterData != null)
        {
            this.gc.sessionDataBig.customCharacterSlotsDetails[slotNum] = saveCharacterData;
            this.gc.mainGUI.characterSelectScript.characterLoaded[slotNum] = true;
            return;
        }
        this.gc.mainGUI.characterSelectScript.characterLoaded[slotNum] = false;
    }

    /// <summary>
    /// Resolves the path for a named character, using the backup copy on a second try. On desktop
    /// it passes whether the file exists to LoadCharacter2.
    /// </summary>
    public void LoadCharacter(string characterName, bool secondTry)
    {
        this.gc = GameController.gameController;
        string text = Application.persistentDataPath;
        if (!this.gc.consoleVersion || this.gc.fakeConsole)
        {
            if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion)
            {
                text = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
            }
        }
        string str = "/CloudData/Characters/" + characterName + ".dat";
        if (secondTry)
        {
            str = "/BackupData/Backup" + characterName + "2.dat";
        }
        if (!this.gc.consoleVersion || this.gc.fakeConsole)
        {
            if (File.Exists(text + str))
            {
                this.LoadCharacter2(characterName, secondTry, true, null);
                return;
            }
            else
            {
                this.LoadCharacter2(characterName, secondTry, false, null);
                return;
            }
        }
        else
        {
            // Cleared here so that DoLoad2 keeps waiting until the console load completes and sets
            // it again.
            this.loadedCharacter = false;
            this.gc.consoleFunctions.LoadData("Ch_" + characterName, "LoadCharacter", secondTry);
            return;
        }
    }

    private IEnumerator Testt(string characterName, bool secondTry, bool foundFile, object mySaveObject)
    {
        Debug.LogError("LOADING...");
        yield return new WaitForSeconds(5f);
        Debug.LogError("LOADED!");
        this.LoadCharacter2(characterName, secondTry, foundFile, mySaveObject);
        yield break;
    }
}
