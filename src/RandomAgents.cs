/*
 * Registers the random agent lists, category Agents with type Agent, on the RandomSelection
 * component of the ScriptObject scene object. Each list is created by name and then filled with
 * agent names and numbers; unlike most weapon lists, these names carry no difficulty suffix.
 */
using UnityEngine;

public class RandomAgents
{
    public void fillAgents()
    {
        // Requires an active object named ScriptObject with RandomSelection attached; Find returns
        // null otherwise and GetComponent throws.
        GameObject scriptObject = GameObject.Find("ScriptObject");
        RandomSelection randomSelection = scriptObject.GetComponent<RandomSelection>();

        // ################ Agents ################
        RandomList agentList = randomSelection.CreateRandomList("SlumsAgent", "Agents", "Agent");
        // Numbers for SlumsAgent sum to 10: Hobo contributes 4 of them, each gang type 2, Thief
        // and DrugDealer 1.
        randomSelection.CreateRandomElement(agentList, "Hobo", 4);
        randomSelection.CreateRandomElement(agentList, "Gangbanger", 2);
        randomSelection.CreateRandomElement(agentList, "GangbangerB", 2);
        randomSelection.CreateRandomElement(agentList, "Thief", 1);
        randomSelection.CreateRandomElement(agentList, "DrugDealer", 1);

        agentList = randomSelection.CreateRandomList("DowntownAgent", "Agents", "Agent");
        randomSelection.CreateRandomElement(agentList, "OfficeDrone", 4);
        randomSelection.CreateRandomElement(agentList, "Businessman", 2);
        randomSelection.CreateRandomElement(agentList, "Hobo", 1);
        randomSelection.CreateRandomElement(agentList, "Thief", 1);

        agentList = randomSelection.CreateRandomList("UptownAgent", "Agents", "Agent");
        randomSelection.CreateRandomElement(agentList, "UpperCruster", 4);
        randomSelection.CreateRandomElement(agentList, "Businessman", 2);
        randomSelection.CreateRandomElement(agentList, "Slavemaster", 1);

        agentList = randomSelection.CreateRandomList("Hooligans", "Agents", "Agent");
        randomSelection.CreateRandomElement(agentList, "Gangbanger", 3);
        randomSelection.CreateRandomElement(agentList, "GangbangerB", 3);
        randomSelection.CreateRandomElement(agentList, "Thief", 1);

        agentList = randomSelection.CreateRandomList("HideoutAgent", "Agents", "Agent");
        randomSelection.CreateRandomElement(agentList, "Mafia", 3);
        randomSelection.CreateRandomElement(agentList, "Gangbanger", 1);

        agentList = randomSelection.CreateRandomList("HideoutAgentIndustrial", "Agents", "Agent");
        // Same Mafia number as HideoutAgent, but Worker takes the second entry in place of
        // Gangbanger.
        randomSelection.CreateRandomElement(agentList, "Mafia", 3);
        randomSelection.CreateRandomElement(agentList, "Worker", 1);
    }
}
