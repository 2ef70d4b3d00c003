/*
 * Loads a saved character into the creation screen, deletes a character's save file, toggles a
 * delete mode and drives gamepad menu navigation. Loading and deleting build the save folder the
 * same way, so both point at the same files. A load gets the data either by reading and
 * deserializing the file or, on console builds, from an object passed in. It then copies the
 * fields into this screen's state and text fields. Last, it clears every trait, item and ability
 * button before highlighting only the saved picks, and refreshes the point tally.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class CharacterCreation : MonoBehaviour {

    public void LoadCharacter2(string characterName, bool secondTry, bool foundFile, object mySaveObject)
    {
        //https://docs.unity3d.com/ScriptReference/Application-persistentDataPath.html
        gc = GameController.gameController;

        // The save folder is the persistent data path unless a non-console (or fake console)
        // Windows build is set to use My Documents, where it becomes that folder plus
        // gc.dataFolder.
        string dataPath;
        dataPath = Application.persistentDataPath;

        if (!gc.consoleVersion || gc.fakeConsole)
        {
            if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion)
            {
                dataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
            }
        }

        // For "Bob" the primary path is "/CloudData/Characters/Bob.dat" and the backup path is
        // "/BackupData/BackupBob2.dat".
        string myFile = "/CloudData/Characters/" + characterName + ".dat";
        if (secondTry)
        {
            myFile = "/BackupData/Backup" + characterName + "2.dat";
        }

        SaveCharacterData saveCharacterData = null;

        // This flag is set before any read, so it stays true even when no file is found or the
        // load fails.
        loadedCharacter = true;

        // With foundFile false nothing is read, saveCharacterData stays null and no state or UI is
        // changed below.
        if (foundFile)
        {
            try
            {

                // Real and fake console builds that are not true consoles read the file from disk;
                // true console builds take the already-loaded object passed in as mySaveObject.
                if (!gc.consoleVersion || gc.fakeConsole)
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    // The custom binder is set before Deserialize so it takes part in resolving
                    // the types found in the stream.
                    bf.Binder = new SaveDataBinder();
                    FileStream file = File.Open(dataPath + myFile, FileMode.Open);
                    saveCharacterData = (SaveCharacterData)bf.Deserialize(file);
                    file.Close();
                }
                else
                {
                    saveCharacterData = (SaveCharacterData)mySaveObject;
                }
  
            }
            catch
            {
                // A failed primary read on a disk build logs and calls LoadCharacter with true as
                // its second argument, one retry only. A failed backup read, or any failure on a
                // true console, shows the notification instead.
                if (!secondTry && (!gc.consoleVersion || gc.fakeConsole))
                {
                    Debug.LogError("Failed to Load Character Data for " + characterName + ", Trying Backup");
                    LoadCharacter(characterName, true);
                } else
                {
                    Debug.LogError("Failed to Load Character Data for " + characterName + "!");

                    OpenNotification("CantLoadCharacterData");
                }
            }
        }

        // Reached with null when the file was not found or loading threw, which leaves the current
        // choices untouched.
        if (saveCharacterData != null)
        {
            nameChosen = saveCharacterData.characterName;
            descriptionChosen = saveCharacterData.characterDescription;

            bodyType = saveCharacterData.bodyType;
            bodyColor = saveCharacterData.bodyColorName;
            hairType = saveCharacterData.hairType;
            hairColor = saveCharacterData.hairColorName;
            facialHair = saveCharacterData.facialHair;
            skinColor = saveCharacterData.skinColorName;
            legsColor = saveCharacterData.legsColorName;
            eyesType = saveCharacterData.eyesType;
            eyesColor = saveCharacterData.eyesColorName;
            startingHeadPiece = saveCharacterData.startingHeadPiece;
            endurance = saveCharacterData.endurance;
            strength = saveCharacterData.strength;
            accuracy = saveCharacterData.accuracy;
            speed = saveCharacterData.speed;

            // The lists are emptied first so a loaded character never keeps picks from the
            // previous one.
            traitsChosen.Clear();
            itemsChosen.Clear();
            foreach (string myTrait in saveCharacterData.traits)
            {
                // Each saved name is looked up with its kind, "Trait" here and "Item" below, and
                // the result is added to the chosen list.
                traitsChosen.Add(gc.unlocks.GetUnlock(myTrait, "Trait"));
            }
            foreach (string myItem in saveCharacterData.items)
            {
                itemsChosen.Add(gc.unlocks.GetUnlock(myItem, "Item"));
            }

            abilityChosen = saveCharacterData.specialAbility;

            // Empty or missing eye fields fall back to "Eyes" and "White".
            if (eyesType == string.Empty || eyesType == null){
                eyesType = "Eyes";
            }
            if (eyesColor == string.Empty || eyesColor == null){
                eyesColor = "White";
            }

            characterNameField.text = nameChosen;
            descriptionField.text = descriptionChosen;

            // Stats are shown one higher than stored, so a stored strength of 2 displays as "3".
            enduranceTextAmount.text = string.Empty + (endurance + 1);
            speedTextAmount.text = string.Empty + (speed + 1);
            strengthTextAmount.text = string.Empty + (strength + 1);
            accuracyTextAmount.text = string.Empty + (accuracy + 1);

            ShowSlotAgent();

            //Reset All
            foreach (ButtonData myButton in buttonsDataTraits)
            {
                myButton.scrollingHighlighted = false;
                myButton.scrollingHighlighted2 = false;

                if (myButton.highlightedSprite == solidObjectButtonSelected)
                {
                    myButton.highlightedSprite = solidObjectButton;
                }
                myButton.interactable = true;
            }
            foreach (ButtonData myButton in buttonsDataItems)
            {
                myButton.scrollingHighlighted = false;
                myButton.scrollingHighlighted2 = false;
                if (myButton.highlightedSprite == solidObjectButtonSelected)
                {
                    myButton.highlightedSprite = solidObjectButton;
                }
                myButton.interactable = true;
            }
            foreach (ButtonData myButton in buttonsDataAbilities)
            {
                myButton.scrollingHighlighted = false;
                myButton.scrollingHighlighted2 = false;

                if (myButton.highlightedSprite == solidObjectButtonSelected)
                {
                    myButton.highlightedSprite = solidObjectButton;
                }
                myButton.interactable = true;
            }

            //Enable olds
            foreach (ButtonData myButton in buttonsDataTraits)
            {
                foreach (Unlock myUnlock in traitsChosen)
                {
                    if (myUnlock.unlockName == myButton.scrollingButtonType)
                    {
                        myButton.scrollingHighlighted = true;
                        myButton.highlightedSprite = solidObjectButtonSelected;
                    }
                }
            }
            foreach (ButtonData myButton in buttonsDataItems)
            {
                foreach (Unlock myUnlock in itemsChosen)
                {
                    if (myUnlock.unlockName == myButton.scrollingButtonType)
                    {
                        myButton.scrollingHighlighted = true;
                        myButton.highlightedSprite = solidObjectButtonSelected;
                    }
                }
            }
            foreach (ButtonData myButton in buttonsDataAbilities)
            {
                if (abilityChosen == myButton.scrollingButtonType)
                {
                    myButton.scrollingHighlighted = true;
                    myButton.highlightedSprite = solidObjectButtonSelected;
                }
            }
            CreatePointTallyText();
        }
    }


    /// <summary>
    /// Deletes the file named by curDeleting under the same folder rule as loading. Only the
    /// primary file is removed, and File.Delete does not throw when that file is already absent.
    /// </summary>
    public void DeleteCharacterData()
    {
        string toDelete = curDeleting;

        string dataPath;
        dataPath = Application.persistentDataPath;

        if (!gc.consoleVersion || gc.fakeConsole)
        {
            if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion)
            {
                dataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
            }
        }

        File.Delete(dataPath + "/CloudData/Characters/" + toDelete + ".dat");
    }


    /// <summary>
    /// Plays the menu sound first, then sets delete mode to the opposite of its current value.
    /// </summary>
    public void ToggleDeleteMode()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (!deleteMode)
        {
            SetDeleteMode(true);
        }
        else
        {
            SetDeleteMode(false);
        }
    }

    /// <summary>
    /// The button's isRed flag and its colour are always set together, so the colour tells whether
    /// delete mode is on.
    /// </summary>
    public void SetDeleteMode(bool myMode)
    {
        deleteMode = myMode;
        if (deleteMode)
        {
            deleteButton.isRed = true;
            deleteButton.image.color = new Color32(197, 0, 94, 255);

        }
        else
        {
            deleteButton.isRed = false;
            deleteButton.image.color = new Color32(60, 56, 204, 255);
        }
    }

    /// <summary>
    /// Gamepad navigation runs only while the canvas is shown and one of the listed menu spaces or
    /// prompts is selected.
    /// </summary>
    private void Update()
    {
        if (!canvas.enabled)
        {
            return;
        }

        if (selectedSpace == "Appearance" || selectedSpace == "Attributes" || selectedSpace == "BasicDetails" || selectedSpace == "CancelPrompt" || 
            selectedSpace == "DeletePrompt" || selectedSpace == "SavePrompt" || selectedSpace == "Notification" || selectedSpace == "ClearCharacterPrompt")
        {
            gc.menuGUI.GamepadNavigation();
        }
    }
}
