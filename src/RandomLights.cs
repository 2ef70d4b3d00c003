/*
 * Registers named lists of light colours with the scene's RandomSelection component. fillLights
 * fetches that component, then for each list calls CreateRandomList with a list name and the
 * category "Lights", followed by one CreateRandomElement call per light name, every entry given
 * the number 1. Entries attach to whichever list the most recent CreateRandomList call returned.
 * Each group of element calls must therefore stay directly after its own list call, or its names
 * land in the wrong list.
 */
using UnityEngine;

public class RandomLights
{
    /// <summary>
    /// Needs an active GameObject named ScriptObject with a RandomSelection attached.
    /// GameObject.Find returns null for a missing or inactive object, and the GetComponent call
    /// would then throw before any list is built.
    /// </summary>
    public void fillLights()
    {
        GameObject scriptObject = GameObject.Find("ScriptObject");
        RandomSelection randomSelection = scriptObject.GetComponent<RandomSelection>();
        // ################ Lights ################
        RandomList lightList = randomSelection.CreateRandomList("BarLight", "Lights");
        // Every entry in this method passes 1, so within any one list no name is given a larger
        // number than another.
        randomSelection.CreateRandomElement(lightList, "WhiteLight", 1);
        randomSelection.CreateRandomElement(lightList, "HomeLight", 1);
        randomSelection.CreateRandomElement(lightList, "RedLight", 1);
        randomSelection.CreateRandomElement(lightList, "PinkLight", 1);
        randomSelection.CreateRandomElement(lightList, "BlueLight", 1);
        randomSelection.CreateRandomElement(lightList, "PurpleLight", 1);
        randomSelection.CreateRandomElement(lightList, "CyanLight", 1);

        // The variable is reused, so element calls from here on go to BarMoodLight, not BarLight.
        // BarMoodLight, DanceFloorLight, ShadyInteriorLight and MilitaryOutpostLight carry the
        // same five colours, which is BarLight's set without WhiteLight and HomeLight.
        lightList = randomSelection.CreateRandomList("BarMoodLight", "Lights");
        randomSelection.CreateRandomElement(lightList, "RedLight", 1);
        randomSelection.CreateRandomElement(lightList, "PinkLight", 1);
        randomSelection.CreateRandomElement(lightList, "BlueLight", 1);
        randomSelection.CreateRandomElement(lightList, "PurpleLight", 1);
        randomSelection.CreateRandomElement(lightList, "CyanLight", 1);

        lightList = randomSelection.CreateRandomList("DanceFloorLight", "Lights");
        randomSelection.CreateRandomElement(lightList, "RedLight", 1);
        randomSelection.CreateRandomElement(lightList, "PinkLight", 1);
        randomSelection.CreateRandomElement(lightList, "BlueLight", 1);
        randomSelection.CreateRandomElement(lightList, "PurpleLight", 1);
        randomSelection.CreateRandomElement(lightList, "CyanLight", 1);

        lightList = randomSelection.CreateRandomList("CasinoLight", "Lights");
        randomSelection.CreateRandomElement(lightList, "RedLight", 1);
        randomSelection.CreateRandomElement(lightList, "PinkLight", 1);
        randomSelection.CreateRandomElement(lightList, "PurpleLight", 1);

        lightList = randomSelection.CreateRandomList("ShadyInteriorLight", "Lights");
        randomSelection.CreateRandomElement(lightList, "RedLight", 1);
        randomSelection.CreateRandomElement(lightList, "PinkLight", 1);
        randomSelection.CreateRandomElement(lightList, "BlueLight", 1);
        randomSelection.CreateRandomElement(lightList, "PurpleLight", 1);
        randomSelection.CreateRandomElement(lightList, "CyanLight", 1);

        // CyanGreenLight also appears in CaveLight, while GreenLight appears only here.
        lightList = randomSelection.CreateRandomList("ShadyInteriorLightLevel3", "Lights");
        randomSelection.CreateRandomElement(lightList, "CyanGreenLight", 1);
        randomSelection.CreateRandomElement(lightList, "GreenLight", 1);

        // This list has a single entry, so any pick from it can only be HomeLight.
        lightList = randomSelection.CreateRandomList("HomeLightVaried", "Lights");
        randomSelection.CreateRandomElement(lightList, "HomeLight", 1);

        lightList = randomSelection.CreateRandomList("PrisonLight", "Lights");
        randomSelection.CreateRandomElement(lightList, "WhiteLight", 1);
        randomSelection.CreateRandomElement(lightList, "LabLight", 1);

        // Like HomeLightVaried, this list holds one name, and PinkWhiteLight is used nowhere else
        // here.
        lightList = randomSelection.CreateRandomList("ArenaLight", "Lights");
        randomSelection.CreateRandomElement(lightList, "PinkWhiteLight", 1);

        lightList = randomSelection.CreateRandomList("PoliceStationLight", "Lights");
        // This list has PrisonLight's two names plus BlueLight and CyanLight.
        randomSelection.CreateRandomElement(lightList, "WhiteLight", 1);
        randomSelection.CreateRandomElement(lightList, "LabLight", 1);
        randomSelection.CreateRandomElement(lightList, "BlueLight", 1);
        randomSelection.CreateRandomElement(lightList, "CyanLight", 1);

        lightList = randomSelection.CreateRandomList("CaveLight", "Lights");
        randomSelection.CreateRandomElement(lightList, "CyanLight", 1);
        randomSelection.CreateRandomElement(lightList, "LightBlueLight", 1);
        randomSelection.CreateRandomElement(lightList, "CyanGreenLight", 1);

        lightList = randomSelection.CreateRandomList("MilitaryOutpostLight", "Lights");
        randomSelection.CreateRandomElement(lightList, "RedLight", 1);
        randomSelection.CreateRandomElement(lightList, "PinkLight", 1);
        randomSelection.CreateRandomElement(lightList, "BlueLight", 1);
        randomSelection.CreateRandomElement(lightList, "PurpleLight", 1);
        randomSelection.CreateRandomElement(lightList, "CyanLight", 1);
    }
}
