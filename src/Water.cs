/*
 * Spreads status effects through a connected body of water tiles and reverts them when the effects
 * expire. Each Water adds itself to gc.watersList. SpreadPoison flood-fills the tiles of
 * tilemapFloors4, shifting tile indices between the swamp/sewer, poison water and toxic acid
 * ranges, and records every tile it passes through in waterTiles. On the server, SpreadPoisonStart
 * applies an item's effect, starts its countdown, stores a colour code for each lake tile in
 * tileInfo's paired lists and calls ChangeLakeColor. When the countdowns leave no effect, a
 * "Clean" spread reverts the tiles. On other machines, item use goes to objectMult.ObjectAction
 * instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Water : PlayfieldObject
{
    public TileInfo tileInfo;
    public PlayfieldObject playfieldObject;
    public int agentsInHole;
    public BoxCollider2D noWalkZone;

    public bool holeJustOpened;
    public int lakeNTile;
    public int lakeSTile;
    public int lakeETile;
    public int lakeWTile;

    /// <summary>
    /// Names of drug and permanent effects currently in the water. EffectCountdown2 removes a name
    /// before adding it, so each name appears once and a repeated name moves to the end.
    /// </summary>
    public List<string> effectContents;
    public List<string> syringeContents;
    /// <summary>
    /// Grid coordinates of every tile SpreadPoison continued from, stored without duplicates. The
    /// server loops use this list to reset the tile markers and to recolour the lake.
    /// </summary>
    public List<Vector2> waterTiles;

    public Agent causerAgent;
    public WaterPump waterPump;

    public Chunk factory;// the chunk that includes this water if any

    /// <summary>
    /// Only gc.watersList[0] is ever read for this flag, so the first registered Water holds the
    /// level-wide value for all of them.
    /// </summary>
    public bool poisonedWholeLevel;

    public Water()
    {
        this.effectContents = new List<string>();
        this.syringeContents = new List<string>();
        this.waterTiles = new List<Vector2>();
    }

    /// <summary>
    /// Registration order matters, because the first Water in gc.watersList is the one whose
    /// poisonedWholeLevel every Water reads.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        gc.watersList.Add(this);
    }

    void Start()
    {
        this.originalLocation = this.tr.position;
        this.curPosition = this.tr.position;

        this.tileInfo = this.gc.scriptObject.GetComponent<TileInfo>();

        this.objectName = "Water";
    }

    /// <summary>
    /// Runs the countdown as a coroutine on this component, so it stops if the GameObject is
    /// disabled or destroyed before the timer ends.
    /// </summary>
    public void EffectCountdown(string effectName, string effectType)
    {
        StartCoroutine(this.EffectCountdown2(effectName, effectType));
    }

    IEnumerator EffectCountdown2(string effectName, string effectType)
    {
        // Example: adding "Effect" X when the list is [X, Y] gives [Y, X], not [X, Y, X].
        if (effectType == "Effect")
        {
            if (this.effectContents.Contains(effectName))
            {
                this.effectContents.Remove(effectName);
            }
            this.effectContents.Add(effectName);
        }
        else if (effectType == "PermEffect")
        {
            if (this.effectContents.Contains(effectName))
            {
                this.effectContents.Remove(effectName);
            }
            this.effectContents.Add(effectName);
        }
        else if (effectType == "Syringe")
        {
            if (this.syringeContents.Contains(effectName))
            {
                this.syringeContents.Remove(effectName);
            }
            this.syringeContents.Add(effectName);
        }

        // PermEffect names skip the timer, so they are never removed by this method.
        if (effectType != "PermEffect")
        {
            // WaitForSeconds counts scaled time, so a lowered Time.timeScale stretches this wait
            // in real time.
            yield return new WaitForSeconds(60f);

            if(effectType == "Effect")
            {
                this.effectContents.Remove(effectName);
            }
            else if(effectType == "Syringe")
            {
                this.syringeContents.Remove(effectName);
            }

            // && binds tighter than ||, so the test is (both lists empty) or (exactly one name
            // left and watersList[0] is poisoned). Example: with one permanent effect left on a
            // poisoned level, the water is cleaned.
            if(this.syringeContents.Count == 0 && this.effectContents.Count == 0 || this.syringeContents.Count + this.effectContents.Count == 1 && gc.watersList[0].poisonedWholeLevel == true)
            {
                this.SpreadPoisonStart((InvItem)null, true);
            }

            // danger comes from PlayfieldObject and may be unset, hence the null check.
            if(this.danger != null)
            {
                this.danger.DestroyLate();
            }
        }
    }

    public void SpreadPoisonWait(string statusEffect)
    {
        StartCoroutine(SpreadPoisonWait2(statusEffect));
    }

    IEnumerator SpreadPoisonWait2(string statusEffect)
    {
        // Polls once per frame, so the spread starts on the first frame after gc.loadCompleteEarly
        // turns true.
        while (gc.loadCompleteEarly == false)
            yield return null;

        SpreadPoisonStart(statusEffect);

    }

    /// <summary>
    /// The temporary item carries the "Temp" category, so it takes the PermEffect path and never
    /// expires. The null-item call runs first, flagging the swamp tiles with poisonWaterFake and
    /// waterReal before the effect itself spreads.
    /// </summary>
    public void SpreadPoisonStart(string statusEffect)
    {
        InvItem statusItem = new InvItem();
        statusItem.itemType = "Consumable";
        statusItem.invItemName = "Temp";
        statusItem.Categories.Add("Temp");
        statusItem.statusEffect = statusEffect;

        SpreadPoisonStart((InvItem)null,false);
        SpreadPoisonStart(statusItem,false);
    }

    public void SpreadPoisonStart(InvItem item, bool doClean)
    {
        SpreadPoisonStart(item, doClean, (Agent)null);
    }

    public void SpreadPoisonStart(InvItem item, bool doClean, Agent myCauserAgent)
    {
        // Only the server changes tiles, timers and colour records. Other machines just forward
        // item use.
        if (gc.serverPlayer)
        {
            string effectType = string.Empty;

            // Cleaning clears the causer, reverts the tiles, rebuilds the tilemap and broadcasts
            // "Clean". It then drops this lake's entries from the paired colour lists and clears
            // each tile's poisonWaterType.
            if (doClean)
            {
                causerAgent = null;

                TileData td = gc.tileInfo.GetTileData(tr.position);
                SpreadPoison(td.posX, td.posY, true, "Clean");

                // The rebuild has to follow the SetTile calls made during the spread.
                gc.tileInfo.tilemapFloors4.Build();

                gc.playerAgent.objectMult.ChangeLakeColor(this,"Clean", 0);

                for (int i = 0; i < waterTiles.Count; i++)
                {
                    for (int j = 0; j < gc.tileInfo.changedLakeColorTiles.Count; j++)
                    {
                        if (waterTiles[i] == gc.tileInfo.changedLakeColorTiles[j])
                        {
                            gc.tileInfo.changedLakeColor.RemoveAt(j);
                        }
                    }

                    gc.tileInfo.changedLakeColorTiles.Remove(waterTiles[i]);

                    // poisonWaterType doubles as the flood fill's visited marker, so clearing it
                    // lets a later spread of the same effect pass through these tiles again.
                    gc.tileInfo.tileArray[(int)waterTiles[i].x, (int)waterTiles[i].y].poisonWaterType.Clear();
                }
            }
            else
            {
                // With no item, the spread runs with an empty effect type, which only flags
                // swamp/sewer tiles with poisonWaterFake and points them at this Water.
                if (item == null)
                {
                    causerAgent = myCauserAgent;
                    TileData td = gc.tileInfo.GetTileData(tr.position);
                    SpreadPoison(td.posX, td.posY, true, effectType);
                }
                else
                {

                    // Only contents[0] is used. Syringes and "Cocktail" start a "Syringe" timer,
                    // Drugs consumables an "Effect" timer, and Temp consumables a permanent one.
                    // Any other item leaves effectType empty.
                    if (item.invItemName.Contains("Syringe") || item.invItemName == "Cocktail")
                    {
                        effectType = item.contents[0];
                        EffectCountdown(item.contents[0], "Syringe");
                    }
                    else if (item.itemType == "Consumable" && item.Categories.Contains("Drugs"))
                    {
                        effectType = item.statusEffect;
                        EffectCountdown(item.statusEffect, "Effect");
                    }
                    else if (item.itemType == "Consumable" && item.Categories.Contains("Temp"))
                    {
                        effectType = item.statusEffect;
                        EffectCountdown(item.statusEffect, "PermEffect");
                    }

                    causerAgent = myCauserAgent;
                    TileData td = gc.tileInfo.GetTileData(tr.position);
                    SpreadPoison(td.posX, td.posY, true, effectType);

                    gc.tileInfo.tilemapFloors4.Build();

                    // The markers are cleared right after the spread, so the next effect can
                    // traverse the lake again.
                    for (int i = 0; i < waterTiles.Count; i++)
                    {
                        gc.tileInfo.tileArray[(int)waterTiles[i].x, (int)waterTiles[i].y].poisonWaterType.Clear();
                    }

                    for (int i = 0; i < waterTiles.Count; i++)
                    {
                        // The tile is read after the spread, so the code records the new state: 0
                        // for swamp/sewer, 1 for poison water, 2 for toxic acid. Any other index
                        // also stays 0.
                        int myTile = gc.tileInfo.tilemapFloors4.GetTile((int)waterTiles[i].x, (int)waterTiles[i].y, 0);
                        byte b = 0;
                        if ((myTile >= 688 && myTile <= 711) || (myTile >= 1024 && myTile <= 1043)) // swamp/sewer
                        {
                            b = 0;
                        }
                        else if ((myTile >= 776 && myTile <= 799) || (myTile >= 1284 && myTile <= 1303)) // poison water
                        {
                            b = 1;
                        }
                        else if ((myTile >= 800 && myTile <= 823)) // toxic acid
                        {
                            b = 2;
                        }


                        // changedLakeColorTiles and changedLakeColor are parallel lists that share
                        // an index. An existing position gets its code overwritten; a new one gets
                        // a pair appended to both lists.
                        bool addJustOnce = false;
                        for (int j = 0; j < gc.tileInfo.changedLakeColorTiles.Count; j++)
                        {
                            if (gc.tileInfo.changedLakeColorTiles[j].x == waterTiles[i].x)
                            {
                                if (gc.tileInfo.changedLakeColorTiles[j].y == waterTiles[i].y)
                                {
                                    gc.tileInfo.changedLakeColor[j] = b;
                                    addJustOnce = true;
                                    break;
                                }
                            }
                        }

                        if (addJustOnce == false)
                        {
                            gc.tileInfo.changedLakeColorTiles.Add(new Vector2(waterTiles[i].x, waterTiles[i].y));
                            gc.tileInfo.changedLakeColor.Add(b);
                        }
                    }

                    gc.playerAgent.objectMult.ChangeLakeColor(this, effectType, 0);
                }
            }
        }
        else
        {
            // These machines change no tiles themselves. With no item they run the empty-type
            // flagging spread; otherwise they pass the action on.
            string effectType = string.Empty;

            Debug.Log("SPREADPOISON");

            if (item == null)
            {
                TileData td = gc.tileInfo.GetTileData(this.tr.position);
                this.SpreadPoison(td.posX, td.posY, true, effectType);
            }
            else
            {
                if (item.invItemName.Contains("Syringe") || item.invItemName == "Cocktail")
                {
                    // Sends the item name and its first content through the interacting agent.
                    // Items that are neither syringes, Cocktail nor Drugs send nothing.
                    interactingAgent.objectMult.ObjectAction(objectNetID, item.invItemName, item.contents[0]);
                }
                else if (item.itemType == "Consumable" && item.Categories.Contains("Drugs"))
                {
                    interactingAgent.objectMult.ObjectAction(objectNetID, item.invItemName);
                }
            }

            gc.tileInfo.tilemapFloors4.Build();
        }
    }

    /// <summary>
    /// Recursive eight-neighbour flood fill starting at (posX, posY). A tile is converted only if
    /// it lies in a matching index range and has no effectType entry in poisonWaterType. That entry
    /// then stops the recursion from revisiting the tile. Recursion depth grows with the size of
    /// the lake.
    /// </summary>
    public void SpreadPoison(int posX, int posY, bool firstSpread, string effectType)
    {
        bool continueSearch = false;
        // Out-of-grid neighbours at the map edge throw on the array access. The catch logs the
        // error and ends only that branch of the fill.
        try
        {
            int curTile = gc.tileInfo.tilemapFloors4.GetTile(posX, posY, 0);

            if (effectType == "Clean")
            {
                // Reverting poison water: 1284–1303 minus 260 gives 1024–1043, and 776–799 minus
                // 88 gives 688–711. On a level poisoned as a whole, 776–799 plus 24 gives 800–823
                // instead. Example: 780 becomes 692, or 804 if the whole level is poisoned.
                if (((curTile >= 776 && curTile <= 799) || (curTile >= 1284 && curTile <= 1303)) && !gc.tileInfo.tileArray[posX, posY].poisonWaterType.Contains(effectType))
                {
                    gc.tileInfo.tileArray[posX, posY].poisonWaterType.Add(effectType);
                    if(curTile >= 1284 && curTile <= 1303)
                    {
                        gc.tileInfo.tilemapFloors4.SetTile(posX, posY, 0, gc.tileInfo.tilemapFloors4.GetTile(posX, posY, 0) - 260); // self cleaning
                    }
                    else if (gc.watersList[0].poisonedWholeLevel == false)
                    {
                        gc.tileInfo.tilemapFloors4.SetTile(posX, posY, 0, gc.tileInfo.tilemapFloors4.GetTile(posX, posY, 0) - 88); // self cleaning
                    }
                    else
                    {
                        gc.tileInfo.tilemapFloors4.SetTile(posX, posY, 0, gc.tileInfo.tilemapFloors4.GetTile(posX, posY, 0) + 24); // self cleaning
                    }
                    continueSearch = true;
                }
                else if (curTile >= 800 && curTile <= 823 && !gc.tileInfo.tileArray[posX, posY].poisonWaterType.Contains(effectType))
                {
                    gc.tileInfo.tileArray[posX, posY].poisonWaterType.Add(effectType);
                    gc.tileInfo.tilemapFloors4.SetTile(posX, posY, 0, gc.tileInfo.tilemapFloors4.GetTile(posX, posY, 0) - 24); // self cleaning
                    continueSearch = true;
                }
                else if (firstSpread == true)
                {
                    continueSearch = true;
                }
            }
            else if (effectType == string.Empty)
            {
                // The empty type changes no tile index. It flags each swamp/sewer tile once
                // through poisonWaterFake, and an already flagged tile stops the fill.
                if ((curTile >= 688 && curTile <= 711) || (curTile >= 1024 && curTile <= 1043)) // swamp/sewer
                {
                    if (!gc.tileInfo.tileArray[posX, posY].poisonWaterFake)
                    {
                        gc.tileInfo.tileArray[posX, posY].poisonWaterFake = true;
                        gc.tileInfo.tileArray[posX, posY].waterReal = this;
                        gc.tileInfo.tileArray[posX, posY].waterRealID = this.UID; // fix bug where old agent collides

                        continueSearch = true;
                    }
                }

                if (firstSpread == true)
                {
                    continueSearch = true;
                }
            }
            else
            {
                // Poisoning: 1024–1043 plus 260 gives 1284–1303, and 688–711 plus 88 gives
                // 776–799. Example: tile 700 becomes 788.
                if (((curTile >= 688 && curTile <= 711) || (curTile >= 1024 && curTile <= 1043)) && !gc.tileInfo.tileArray[posX, posY].poisonWaterType.Contains(effectType)) // swamp/sewer
                {
                    gc.tileInfo.tileArray[posX, posY].poisonWaterType.Add(effectType);
                    if (curTile >= 1024 && curTile <= 1043)
                    {
                        gc.tileInfo.tilemapFloors4.SetTile(posX, posY, 0, gc.tileInfo.tilemapFloors4.GetTile(posX, posY, 0) + 260); // poison
                    }
                    else
                    {
                        gc.tileInfo.tilemapFloors4.SetTile(posX, posY, 0, gc.tileInfo.tilemapFloors4.GetTile(posX, posY, 0) + 88); // poison
                    }

                    gc.tileInfo.tileArray[posX, posY].waterReal = this;
                    gc.tileInfo.tileArray[posX, posY].waterRealID = this.UID; // fix bug where old agent collides

                    continueSearch = true;
                }
                else if (curTile >= 800 && curTile <= 823 && !gc.tileInfo.tileArray[posX, posY].poisonWaterType.Contains(effectType))
                {
                    gc.tileInfo.tileArray[posX, posY].poisonWaterType.Add(effectType);
                    gc.tileInfo.tilemapFloors4.SetTile(posX, posY, 0, gc.tileInfo.tilemapFloors4.GetTile(posX, posY, 0) - 24);

                    gc.tileInfo.tileArray[posX, posY].waterReal = this;
                    gc.tileInfo.tileArray[posX, posY].waterRealID = this.UID; // fix bug where old agent collides

                    continueSearch = true;
                }
                else if (firstSpread == true)
                {
                    continueSearch = true;
                }
            }

            // The tile is recorded, then all eight neighbours, diagonals included, are tried.
            if(continueSearch == true)
            {
                Vector2 myVec = new Vector2((float)posX, (float)posY);
                if(!waterTiles.Contains(myVec))
                {
                    waterTiles.Add(myVec);
                }
                SpreadPoison(posX, posY + 1, false, effectType);
                SpreadPoison(posX + 1, posY + 1, false, effectType);
                SpreadPoison(posX + 1, posY, false, effectType);
                SpreadPoison(posX + 1, posY - 1, false, effectType);
                SpreadPoison(posX, posY - 1, false, effectType);
                SpreadPoison(posX - 1, posY - 1, false, effectType);
                SpreadPoison(posX - 1, posY, false, effectType);
                SpreadPoison(posX - 1, posY + 1, false, effectType);
            }
        }
        catch
        {
            Debug.LogError("Error spreading poison to " + posX + ", " + posY);
        }
    }

}
