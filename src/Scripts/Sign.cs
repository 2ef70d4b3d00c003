/*
 * Sign whose text depends on where it was placed and on the current level. SetVars hides it by
 * default and lets it spawn only on specific level and theme pairs, with QuickGame using an
 * earlier schedule. On the server, Start picks signLocation from the starting chunk. Interact then
 * maps signLocation and the level to localized dialogue lines, joins them with newlines and shows
 * them as a big image. signLocation is kept in ora.objectInt1, and RevertAllVars resets it to 0
 * for reuse.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;

public class Sign : ObjectReal
{
    public Sign()
    {
    }

    public int signLocation
    {
        get { return ora.objectInt1; }
        set { ora.objectInt1 = value; }
    }

    public void SetVars()
    {
        damageThreshold = 15;
        dontSpawn = true;

        // Each line pairs a level with a theme because && binds tighter than ||, and theme 5
        // spawns on every level. QuickGame uses levels 1, 2, 3, 5, 7 and 9; otherwise the levels
        // are 1, 2, 4, 7, 10 and 13. For example, level 3 with theme 1 spawns in QuickGame but
        // keeps dontSpawn true in a normal game.
        if (gc.challenges.Contains("QuickGame"))
        {
            if (gc.sessionDataBig.curLevelEndless == 1 && gc.levelTheme == 0 ||
            gc.sessionDataBig.curLevelEndless == 2 && gc.levelTheme == 0 ||
            gc.sessionDataBig.curLevelEndless == 3 && gc.levelTheme == 1 ||
            gc.sessionDataBig.curLevelEndless == 5 && gc.levelTheme == 2 ||
            gc.sessionDataBig.curLevelEndless == 7 && gc.levelTheme == 3 ||
            gc.sessionDataBig.curLevelEndless == 9 && gc.levelTheme == 4 ||
            gc.levelTheme == 5)
            {
                dontSpawn = false;
            }
        }

        else
        {
            if (gc.sessionDataBig.curLevelEndless == 1 && gc.levelTheme == 0 ||
            gc.sessionDataBig.curLevelEndless == 2 && gc.levelTheme == 0 ||
            gc.sessionDataBig.curLevelEndless == 4 && gc.levelTheme == 1 ||
            gc.sessionDataBig.curLevelEndless == 7 && gc.levelTheme == 2 ||
            gc.sessionDataBig.curLevelEndless == 10 && gc.levelTheme == 3 ||
            gc.sessionDataBig.curLevelEndless == 13 && gc.levelTheme == 4 ||
            gc.levelTheme == 5)
            {
                dontSpawn = false;
            }
        }

        pickUppable = true;
        customShadow = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        signLocation = 0;
    }
    protected override void Awake()
    {
        base.Awake();
        SetVars();
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        SetVars();
    }

    protected override void Start()
    {
        base.Start();

        // Only the server assigns signLocation. OfficeBuilding wins over shape, shape 10 gives 0
        // and shape 11 gives 1. Any other chunk keeps the current value, which is 0 after
        // RevertAllVars.
        if (gc.serverPlayer)
        {
            if (startingChunkRealDescription == "OfficeBuilding")
            {
                signLocation = 2;
            }

            else if (startingChunkReal.shape == 10)
            {
                signLocation = 0;
            }

            else if (startingChunkReal.shape == 11)
            {
                signLocation = 1;
            }

            // Shape-11 signs start RemoveAtStartOfLevel on every level except level 1.
            if (gc.sessionDataBig.curLevelEndless != 1 && startingChunkReal.shape == 11)
            {
                StartCoroutine(RemoveAtStartOfLevel());
            }
        }
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        string bigString = string.Empty;
        bool quickGame = gc.challenges.Contains("QuickGame");

        // Location 0 checks theme 5 before the level number, so theme 5 always shows the
        // MayorOffice text. The level checks follow the spawn schedule in SetVars; for example,
        // level 7 shows the downtown text in QuickGame and the park text otherwise. If no branch
        // matches, bigString stays empty and is still passed to ShowBigImage.
        if (signLocation == 0)
        {
            if (gc.levelTheme == 5)
            {
                //Mayor's Office
                bigString = gc.nameDB.GetName("Sign_MayorOffice1", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_MayorOffice2", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_MayorOffice3", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_MayorOffice4", "Dialogue");
            }

            else if (gc.sessionDataBig.curLevelEndless == 1)
            {
                //first floor sign, start the game
                bigString = gc.nameDB.GetName("Sign_StartGame", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_StartGame2", "Dialogue");
            }

            else if (gc.sessionDataBig.curLevelEndless == 2)
            {
                //second floor sign, cop rules
                bigString = gc.nameDB.GetName("Sign_CopRules", "Dialogue") + "\n" + gc.nameDB.GetName("Sign_CopRules2", "Dialogue") + "\n" + gc.nameDB.GetName("Sign_CopRules3", "Dialogue") + "\n" + gc.nameDB.GetName("Sign_CopRules4", "Dialogue") + "\n" + gc.nameDB.GetName("Sign_CopRules5", "Dialogue") + "\n" + gc.nameDB.GetName("Sign_CopRules6", "Dialogue") + "\n" + gc.nameDB.GetName("Sign_CopRules7", "Dialogue") + "\n" + gc.nameDB.GetName("Sign_CopRules9", "Dialogue");
            }

            else if (!quickGame && gc.sessionDataBig.curLevelEndless == 4 || quickGame && gc.sessionDataBig.curLevelEndless == 3)
            {
                //entering industrial
                bigString = gc.nameDB.GetName("Sign_Industrial", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_Industrial2", "Dialogue");
            }

            else if (!quickGame && gc.sessionDataBig.curLevelEndless == 7 || quickGame && gc.sessionDataBig.curLevelEndless == 5)
            {
                //entering park
                bigString = gc.nameDB.GetName("Sign_Park", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_Park2", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_Park3", "Dialogue");
            }

            else if (!quickGame && gc.sessionDataBig.curLevelEndless == 10 || quickGame && gc.sessionDataBig.curLevelEndless == 7)
            {
                //entering downtown
                bigString = gc.nameDB.GetName("Sign_Downtown", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_Downtown2", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_Downtown3", "Dialogue");
            }

            else if (!quickGame && gc.sessionDataBig.curLevelEndless == 13 || quickGame && gc.sessionDataBig.curLevelEndless == 9)
            {
                //entering uptown
                bigString = gc.nameDB.GetName("Sign_Uptown", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_Uptown2", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_Uptown3", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_Uptown4", "Dialogue");
            }
        }

        else if (signLocation == 1)
        {
            //First hallway after first elevator
            bigString = gc.nameDB.GetName("Sign_FirstElevator", "Dialogue");
        }

        else if (signLocation == 2)
        {
            //office building - invest
            bigString = gc.nameDB.GetName("Sign_InvestMoney", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_InvestMoney2", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_InvestMoney3", "Dialogue");
        }

        ShowBigImage(bigString, string.Empty, null);
    }

    /// <summary>
    /// A single hit of at least 15 destroys the sign; weaker hits only run the base handling.
    /// </summary>
    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);

        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }
}
