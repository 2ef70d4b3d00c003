/*
 * Networked behaviour that starts hosting or joining through the shared NetworkManager and relays
 * chat messages to the server. Its synced state goes out on channel 0 at most every 0.1 seconds.
 */
using UnityEngine;
using UnityEngine.Networking;
using Steamworks;
using System.Xml.Serialization;
using Rewired;


[NetworkSettings(channel = 0, sendInterval = 0.1f)]
public class Multiplayer : NetworkBehaviour
{
    private GameController gc;

    void Awake()
    {
        gc = GameController.gameController;
    }

    public void StartHost()
    {
        NetworkManager.singleton.StartHost();
    }

    public void StartClient()
    {
        NetworkManager.singleton.StartClient();
    }

    //Chat
    [Command]
    public void CmdSendChatMessage(string myMessage)
    {
        // As a UNet Command, this runs on the server when a client calls it, and the message goes
        // into the server's own chat log.
        bool autoScrollChatLog = true;
        if (gc.chatLog.scrollBar.value != 0f)
        {
            autoScrollChatLog = false;
        }
        gc.chatLog.AddChatlogText(myMessage, true);
    }

    //Attack
    [Command]
    private void CmdAttack()
    {
    }

    //SpecialAbility
    [Command]
    private void CmdSpecialAbility()
    {
    }

    private void Interact()
    {
    }

    private void SpawnBullet()
    {
    }

    private void SpawnItem()
    {
    }

    private void SpawnObjectReal()
    {
    }

    private void SpawnAgent()
    {
    }

    private void SpawnExplosion()
    {
    }

    private void SpawnFire()
    {
    }

    private void SpawnGas()
    {
    }

    void Update()
    {
    }

    void UNetVersion()
    {
    }
}
