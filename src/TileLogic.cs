/*
 * Picks tile indices for walls, the wall tops above them, and shadows on a grid by checking which
 * of a cell's eight neighbours hold a matching tile, and writes the results through the shared
 * TileInfo component. SetupWalls sets the wall index at (x, y) and the top index, the four border
 * values and the two over values at (x, y + 1). setupWallNearDoor then reads the top value stored
 * at (x, y + 1) and swaps in door variants. SetupShadows writes shadow indices into the cells to
 * the right of, above and above-right of (x, y). All three need Awake to have fetched TileInfo
 * first, and each is a run of condition blocks where a later matching block overwrites an earlier
 * one, so the order of the blocks is part of the result.
 */
using UnityEngine;

public class TileLogic : MonoBehaviour
{
    /// <summary>
    /// Taken from the static GameController.gameController in Awake, and used only to reach the
    /// object that carries TileInfo.
    /// </summary>
    private GameController gc;
    /// <summary>
    /// Grid store that every method reads neighbour tests and tileArray from and writes wall,
    /// border and shadow values into. Awake assigns it unconditionally, so any value set in the
    /// Inspector is replaced.
    /// </summary>
    public TileInfo ti;

    /// <summary>
    /// Unity runs Awake before any Start, so ti is ready for other components that call these
    /// methods from their own Start. GameController.gameController must already be set; if it is
    /// null, the member access on gc throws.
    /// </summary>
    private void Awake()
    {
        gc = GameController.gameController;
        // GetComponent returns null when scriptObject has no TileInfo, and every later call
        // through ti would then throw.
        ti = gc.scriptObject.GetComponent<TileInfo>();
    }

    /// <summary>
    /// Empty; all setup happens in Awake.
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// Chooses the wall index for (x, y) and the top, border and over values for (x, y + 1) from
    /// which of the eight surrounding cells hold a wall of the same type. The first chain always
    /// enters exactly one outer branch. Three later chains, each opened with a fresh if rather than
    /// else if, test narrower patterns that bring in the diagonals, and each overwrites the earlier
    /// choice when it matches. Every write goes to the same two cells, so the last matching block
    /// sets the final state.
    /// </summary>
    public void SetupWalls(int x, int y)
    {
        // Neighbour flags by offset: w1 (x+1, y), w2 (x-1, y), w3 (x, y+1), w4 (x, y-1), w5 (x-1,
        // y-1), w6 (x+1, y-1), w7 (x-1, y+1), w8 (x+1, y+1). Every condition below refers to these
        // names.
        bool w1 = ti.WallExist(x + 1, y, tileExistType.SameType);
        bool w2 = ti.WallExist(x - 1, y, tileExistType.SameType);
        bool w3 = ti.WallExist(x, y + 1, tileExistType.SameType);
        bool w4 = ti.WallExist(x, y - 1, tileExistType.SameType);
        bool w5 = ti.WallExist(x - 1, y - 1, tileExistType.SameType);
        bool w6 = ti.WallExist(x + 1, y - 1, tileExistType.SameType);
        bool w7 = ti.WallExist(x - 1, y + 1, tileExistType.SameType);
        bool w8 = ti.WallExist(x + 1, y + 1, tileExistType.SameType);


        // First chain: one outer branch for each of the eight combinations of w1, w2 and w3, so
        // exactly one runs. The inner tests on w4 and on the lower diagonals w5 and w6 choose the
        // variant. Here no neighbour is set to the sides or above, so only w4 matters: wall 0 with
        // top 0 when the cell below is empty, and wall 4 with top 20 when it holds a wall.
        if (!w1 && !w2 && !w3)
        {
            if (!w4)
            {
                ti.setWall(x, y, 0);
                
                // 00 is an ordinary int literal equal to 0. setupWallNearDoor's tile == 0 branch
                // keys on this value.
                ti.setWallTop(x, y + 1, 00);
                ti.setWallBorderN(x, y + 1, borderType.M);
                ti.setWallBorderS(x, y + 1, borderType.M);
                ti.setWallBorderE(x, y + 1, borderType.MS);
                ti.setWallBorderW(x, y + 1, borderType.MS);

                ti.setWallOverN(x, y + 1, borderType.None);
                ti.setWallOverS(x, y + 1, borderType.M);
            }
            else
            {
                // In this method, wall indices 4 to 7 are only written in branches where w4 is
                // true. In this column case the top's S border drops from M to None, while E and W
                // stay MS.
                ti.setWall(x, y, 4);
                
                ti.setWallTop(x, y + 1, 20);
                ti.setWallBorderN(x, y + 1, borderType.M);
                ti.setWallBorderS(x, y + 1, borderType.None);
                ti.setWallBorderE(x, y + 1, borderType.MS);
                ti.setWallBorderW(x, y + 1, borderType.MS);

                ti.setWallOverN(x, y + 1, borderType.None);
                ti.setWallOverS(x, y + 1, borderType.M);
            }
        }
        else if (w1 && w2 && !w3)
        {
            if (!w4)
            {
                ti.setWall(x, y, 1);
                
                ti.setWallTop(x, y + 1, 1);
                ti.setWallBorderN(x, y + 1, borderType.All);
                ti.setWallBorderS(x, y + 1, borderType.All);
                ti.setWallBorderE(x, y + 1, borderType.None);
                ti.setWallBorderW(x, y + 1, borderType.None);

                ti.setWallOverN(x, y + 1, borderType.None);
                ti.setWallOverS(x, y + 1, borderType.All);
            }
            else if (w6)
            {
                ti.setWall(x, y, 5);
                
                ti.setWallTop(x, y + 1, 21);
                ti.setWallBorderN(x, y + 1, borderType.All);
                ti.setWallBorderS(x, y + 1, borderType.None);
                ti.setWallBorderE(x, y + 1, borderType.None);
                ti.setWallBorderW(x, y + 1, borderType.None);
                
                ti.setWallOverN(x, y + 1, borderType.None);
                ti.setWallOverS(x, y + 1, borderType.All);
            }
            else if (!w6 && !w5)
            {
                ti.setWall(x, y, 1);
                
                ti.setWallTop(x, y + 1, 41);
                ti.setWallBorderN(x, y + 1, borderType.All);
                ti.setWallBorderS(x, y + 1, borderType.EW);
                ti.setWallBorderE(x, y + 1, borderType.None);
                ti.setWallBorderW(x, y + 1, borderType.None);

                ti.setWallOverN(x, y + 1, borderType.None);
                ti.setWallOverS(x, y + 1, borderType.All);
            }
        }
        else if (w1 && !w2 && !w3)
        {
            if (!w4)
            {
                ti.setWall(x, y, 2);
                
                ti.setWallTop(x, y + 1, 2);
                ti.setWallBorderN(x, y + 1, borderType.ME);
                ti.setWallBorderS(x, y + 1, borderType.ME);
                ti.setWallBorderE(x, y + 1, borderType.None);
                ti.setWallBorderW(x, y + 1, borderType.MS);
                ti.setWallOverN(x, y + 1, borderType.None);
                // OverS takes E, the side where the neighbour is, while the W border keeps MS.
                ti.setWallOverS(x, y + 1, borderType.E);
            }
            else if (w6)
            {
                ti.setWall(x, y, 6);
                
                ti.setWallTop(x, y + 1, 22);
                ti.setWallBorderN(x, y + 1, borderType.ME);
                ti.setWallBorderS(x, y + 1, borderType.None);
                ti.setWallBorderE(x, y + 1, borderType.None);
                ti.setWallBorderW(x, y + 1, borderType.MS);

                ti.setWallOverN(x, y + 1, borderType.None);
                ti.setWallOverS(x, y + 1, borderType.E);
            }
            else
            {
                ti.setWall(x, y, 2);
                
                ti.setWallTop(x, y + 1, 42);
                ti.setWallBorderN(x, y + 1, borderType.ME);
                ti.setWallBorderS(x, y + 1, borderType.E);
                ti.setWallBorderE(x, y + 1, borderType.None);
                ti.setWallBorderW(x, y + 1, borderType.MS);

                ti.setWallOverN(x, y + 1, borderType.None);
                ti.setWallOverS(x, y + 1, borderType.E);
            }
        }
        else if (!w1 && w2 && !w3)
        {
            if (!w4)
            {
                ti.setWall(x, y, 3);

                ti.setWallTop(x, y + 1, 3);
                ti.setWallBorderN(x, y + 1, borderType.MW);
                ti.setWallBorderS(x, y + 1, borderType.MW);
                ti.setWallBorderE(x, y + 1, borderType.MS);
                ti.setWallBorderW(x, y + 1, borderType.None);

                ti.setWallOverN(x, y + 1, borderType.None);
                ti.setWallOverS(x, y + 1, borderType.W);
            }
            else if (w5)
            {
                ti.setWall(x, y, 7);
                
                ti.setWallTop(x, y + 1, 23);
                ti.setWallBorderN(x, y + 1, borderType.MW);
                ti.setWallBorderS(x, y + 1, borderType.None);
                ti.setWallBorderE(x, y + 1, borderType.MS);
                ti.setWallBorderW(x, y + 1, borderType.None);

                ti.setWallOverN(x, y + 1, borderType.None);
                ti.setWallOverS(x, y + 1, borderType.W);
            }
            else
            {
                ti.setWall(x, y, 3);

                ti.setWallTop(x, y + 1, 43);
                ti.setWallBorderN(x, y + 1, borderType.MW);
                ti.setWallBorderS(x, y + 1, borderType.W);
                ti.setWallBorderE(x, y + 1, borderType.MS);
                ti.setWallBorderW(x, y + 1, borderType.None);

                ti.setWallOverN(x, y + 1, borderType.None);
                ti.setWallOverS(x, y + 1, borderType.W);
            }
        }
        else if (!w1 && !w2 && w3)
        {
            if (!w4)
            {
                ti.setWall(x, y, 0);
                
                ti.setWallTop(x, y + 1, 8);
                ti.setWallBorderN(x, y + 1, borderType.None);
                ti.setWallBorderS(x, y + 1, borderType.M);
                ti.setWallBorderE(x, y + 1, borderType.MAll);
                ti.setWallBorderW(x, y + 1, borderType.MAll);
                ti.setWallOverN(x, y + 1, borderType.M);
                ti.setWallOverS(x, y + 1, borderType.M);
            }
            else
            {
                ti.setWall(x, y, 4);
                
                ti.setWallTop(x, y + 1, 28);
                ti.setWallBorderN(x, y + 1, borderType.None);
                ti.setWallBorderS(x, y + 1, borderType.None);
                ti.setWallBorderE(x, y + 1, borderType.MAll);
                ti.setWallBorderW(x, y + 1, borderType.MAll);
                ti.setWallOverN(x, y + 1, borderType.M);
                ti.setWallOverS(x, y + 1, borderType.M);
            }
        }
        else if (w1 && w2 && w3)
        {
            if (!w4)
            {
                ti.setWall(x, y, 1);
                
                ti.setWallTop(x, y + 1, 9);
                ti.setWallBorderN(x, y + 1, borderType.None);
                ti.setWallBorderS(x, y + 1, borderType.All);
                ti.setWallBorderE(x, y + 1, borderType.None);
                ti.setWallBorderW(x, y + 1, borderType.None);
                ti.setWallOverN(x, y + 1, borderType.All);
                ti.setWallOverS(x, y + 1, borderType.All);
            }
            else if (w6)
            {
                ti.setWall(x, y, 5);
                
                ti.setWallTop(x, y + 1, 29);
                ti.setWallBorderN(x, y + 1, borderType.None);
                ti.setWallBorderS(x, y + 1, borderType.None);
                ti.setWallBorderE(x, y + 1, borderType.None);
                ti.setWallBorderW(x, y + 1, borderType.None);
                ti.setWallOverN(x, y + 1, borderType.All);
                ti.setWallOverS(x, y + 1, borderType.All);
            }
            else if (!w6 && !w5)
            {
                ti.setWall(x, y, 1);
                
                ti.setWallTop(x, y + 1, 45);
                ti.setWallBorderN(x, y + 1, borderType.None);
                ti.setWallBorderS(x, y + 1, borderType.EW);
                ti.setWallBorderE(x, y + 1, borderType.None);
                ti.setWallBorderW(x, y + 1, borderType.None);
                ti.setWallOverN(x, y + 1, borderType.All);
                ti.setWallOverS(x, y + 1, borderType.All);
            }
        }
        else if (w1 && !w2 && w3)
        {
            if (!w4)
            {
                ti.setWall(x, y, 2);
                
                ti.setWallTop(x, y + 1, 10);
                ti.setWallBorderN(x, y + 1, borderType.None);
                ti.setWallBorderS(x, y + 1, borderType.ME);
                ti.setWallBorderE(x, y + 1, borderType.None);
                ti.setWallBorderW(x, y + 1, borderType.MAll);
                ti.setWallOverN(x, y + 1, borderType.E);
                ti.setWallOverS(x, y + 1, borderType.E);
            }
            else if (w6)
            {
                ti.setWall(x, y, 6);
                
                ti.setWallTop(x, y + 1, 30);
                ti.setWallBorderN(x, y + 1, borderType.None);
                ti.setWallBorderS(x, y + 1, borderType.None);
                ti.setWallBorderE(x, y + 1, borderType.None);
                ti.setWallBorderW(x, y + 1, borderType.MAll);
                ti.setWallOverN(x, y + 1, borderType.E);
                ti.setWallOverS(x, y + 1, borderType.E);
            }
            else
            {
                ti.setWall(x, y, 2);
                
                ti.setWallTop(x, y + 1, 46);
                ti.setWallBorderN(x, y + 1, borderType.None);
                ti.setWallBorderS(x, y + 1, borderType.E);
                ti.setWallBorderE(x, y + 1, borderType.None);
                ti.setWallBorderW(x, y + 1, borderType.MAll);
                ti.setWallOverN(x, y + 1, borderType.E);
                ti.setWallOverS(x, y + 1, borderType.E);
            }
        }
        else if (!w1 && w2 && w3)
        {
            if (!w4)
            {
                ti.setWall(x, y, 3);
                
                ti.setWallTop(x, y + 1, 11);
                ti.setWallBorderN(x, y + 1, borderType.None);
                ti.setWallBorderS(x, y + 1, borderType.MW);
                ti.setWallBorderE(x, y + 1, borderType.MAll);
                ti.setWallBorderW(x, y + 1, borderType.None);
                ti.setWallOverN(x, y + 1, borderType.W);
                ti.setWallOverS(x, y + 1, borderType.W);
            }
            else if (w5)
            {
                ti.setWall(x, y, 7);
                
                ti.setWallTop(x, y + 1, 31);
                ti.setWallBorderN(x, y + 1, borderType.None);
                ti.setWallBorderS(x, y + 1, borderType.None);
                ti.setWallBorderE(x, y + 1, borderType.MAll);
                ti.setWallBorderW(x, y + 1, borderType.None);
                ti.setWallOverN(x, y + 1, borderType.W);
                ti.setWallOverS(x, y + 1, borderType.W);
            }
            else
            {
                ti.setWall(x, y, 3);

                ti.setWallTop(x, y + 1, 47);
                ti.setWallBorderN(x, y + 1, borderType.None);
                ti.setWallBorderS(x, y + 1, borderType.W);
                ti.setWallBorderE(x, y + 1, borderType.MAll);
                ti.setWallBorderW(x, y + 1, borderType.None);
                ti.setWallOverN(x, y + 1, borderType.W);
                ti.setWallOverS(x, y + 1, borderType.W);
            }
        }
        // Second chain. It opens with if, not else if, so it runs after the first chain and
        // replaces its result. It only applies when w3 is set and an upper diagonal next to a set
        // side neighbour is missing. Example: w1, w2 and w3 true, w7, w8 and w4 false. The first
        // chain writes wall 1 and top 9, then this branch writes top 13, changes the N border from
        // None to EW and sets OverN to M.
        if (w1 && w2 && w3 && !w7 && !w8)
        {
            if (!w4)
            {
                ti.setWall(x, y, 1);

                ti.setWallTop(x, y + 1, 13);
                ti.setWallBorderN(x, y + 1, borderType.EW);
                ti.setWallBorderS(x, y + 1, borderType.All);
                ti.setWallBorderE(x, y + 1, borderType.MN);
                ti.setWallBorderW(x, y + 1, borderType.MN);
                ti.setWallOverN(x, y + 1, borderType.M);
                ti.setWallOverS(x, y + 1, borderType.All);
            }
            else if (w6)
            {
                ti.setWall(x, y, 5);

                ti.setWallTop(x, y + 1, 33);
                ti.setWallBorderN(x, y + 1, borderType.EW);
                ti.setWallBorderS(x, y + 1, borderType.None);
                ti.setWallBorderE(x, y + 1, borderType.MN);
                ti.setWallBorderW(x, y + 1, borderType.MN);
                ti.setWallOverN(x, y + 1, borderType.M);
                ti.setWallOverS(x, y + 1, borderType.All);
            }
            else
            {
                ti.setWall(x, y, 1);

                ti.setWallTop(x, y + 1, 49);
                ti.setWallBorderN(x, y + 1, borderType.EW);
                ti.setWallBorderS(x, y + 1, borderType.EW);
                ti.setWallBorderE(x, y + 1, borderType.MN);
                ti.setWallBorderW(x, y + 1, borderType.MN);  
                ti.setWallOverN(x, y + 1, borderType.M);
                ti.setWallOverS(x, y + 1, borderType.EW);
            }
        }
        else if (w1 && !w2 && w3 && !w7 && !w8)
        {
            if (!w4)
            {
                ti.setWall(x, y, 2);

                ti.setWallTop(x, y + 1, 14);
                ti.setWallBorderN(x, y + 1, borderType.E);
                ti.setWallBorderS(x, y + 1, borderType.ME);
                ti.setWallBorderE(x, y + 1, borderType.MN);
                ti.setWallBorderW(x, y + 1, borderType.MAll);
                ti.setWallOverN(x, y + 1, borderType.M);
                ti.setWallOverS(x, y + 1, borderType.E);
            }
            else if (w6)
            {
                ti.setWall(x, y, 6);

                ti.setWallTop(x, y + 1, 34);
                ti.setWallBorderN(x, y + 1, borderType.E);
                ti.setWallBorderS(x, y + 1, borderType.None);
                ti.setWallBorderE(x, y + 1, borderType.MN);
                ti.setWallBorderW(x, y + 1, borderType.MAll);
                ti.setWallOverN(x, y + 1, borderType.M);
                ti.setWallOverS(x, y + 1, borderType.E);
            }
            else
            {
                ti.setWall(x, y, 2);

                ti.setWallTop(x, y + 1, 50);
                ti.setWallBorderN(x, y + 1, borderType.E);
                ti.setWallBorderS(x, y + 1, borderType.E);
                ti.setWallBorderE(x, y + 1, borderType.MN);
                ti.setWallBorderW(x, y + 1, borderType.MAll);
                ti.setWallOverN(x, y + 1, borderType.M);
                ti.setWallOverS(x, y + 1, borderType.E);
            }
        }
        else if (!w1 && w2 && w3 && !w7 && !w8)
        {
            if (!w4)
            {
                ti.setWall(x, y, 3);

                ti.setWallTop(x, y + 1, 15);
                ti.setWallBorderN(x, y + 1, borderType.W);
                ti.setWallBorderS(x, y + 1, borderType.MW);
                ti.setWallBorderE(x, y + 1, borderType.MAll);
                ti.setWallBorderW(x, y + 1, borderType.MN);
                ti.setWallOverN(x, y + 1, borderType.M);
                ti.setWallOverS(x, y + 1, borderType.W);
            }
            else if (w5)
            {
                ti.setWall(x, y, 7);

                ti.setWallTop(x, y + 1, 35);
                ti.setWallBorderN(x, y + 1, borderType.W);
                ti.setWallBorderS(x, y + 1, borderType.None);
                ti.setWallBorderE(x, y + 1, borderType.MAll);
                ti.setWallBorderW(x, y + 1, borderType.MN);
                ti.setWallOverN(x, y + 1, borderType.M);
                ti.setWallOverS(x, y + 1, borderType.W);
            }
            else
            {
                ti.setWall(x, y, 3);

                ti.setWallTop(x, y + 1, 51);
                ti.setWallBorderN(x, y + 1, borderType.W);
                ti.setWallBorderS(x, y + 1, borderType.W);
                ti.setWallBorderE(x, y + 1, borderType.MAll);
                ti.setWallBorderW(x, y + 1, borderType.MN);
                ti.setWallOverN(x, y + 1, borderType.M);
                ti.setWallOverS(x, y + 1, borderType.W);
            }
        }
        else if (w1 && w2 && w3 && w7 && !w8)
        {
            if (!w4)
            {
                ti.setWall(x, y, 1);

                ti.setWallTop(x, y + 1, 18);
                ti.setWallBorderN(x, y + 1, borderType.E);
                ti.setWallBorderS(x, y + 1, borderType.All);
                ti.setWallBorderE(x, y + 1, borderType.MN);
                ti.setWallBorderW(x, y + 1, borderType.None);
                ti.setWallOverN(x, y + 1, borderType.W);
                ti.setWallOverS(x, y + 1, borderType.All);
            }
            else if (w6)
            {
                ti.setWall(x, y, 5);

                ti.setWallTop(x, y + 1, 38);
                ti.setWallBorderN(x, y + 1, borderType.E);
                ti.setWallBorderS(x, y + 1, borderType.None);
                ti.setWallBorderE(x, y + 1, borderType.MN);
                ti.setWallBorderW(x, y + 1, borderType.None);
                ti.setWallOverN(x, y + 1, borderType.W);
                ti.setWallOverS(x, y + 1, borderType.All);
            }
            else
            {
                ti.setWall(x, y, 1);

                ti.setWallTop(x, y + 1, 54);
                ti.setWallBorderN(x, y + 1, borderType.E);
                ti.setWallBorderS(x, y + 1, borderType.E);
                ti.setWallBorderE(x, y + 1, borderType.MN);
                ti.setWallBorderW(x, y + 1, borderType.None);
                ti.setWallOverN(x, y + 1, borderType.W);
                ti.setWallOverS(x, y + 1, borderType.All);
            }
        }
        else if (w1 && w2 && w3 && !w7 && w8)
        {
            // With w4 set this branch tests w5 rather than w6, the opposite of the w7-only branch
            // above.
            if (!w4)
            {
                ti.setWall(x, y, 1);

                ti.setWallTop(x, y + 1, 19);
                ti.setWallBorderN(x, y + 1, borderType.W);
                ti.setWallBorderS(x, y + 1, borderType.All);
                ti.setWallBorderE(x, y + 1, borderType.None);
                ti.setWallBorderW(x, y + 1, borderType.MN);
                ti.setWallOverN(x, y + 1, borderType.E);
                ti.setWallOverS(x, y + 1, borderType.All);
            }
            else if (w5)
            {
                ti.setWall(x, y, 5);

                ti.setWallTop(x, y + 1, 39);
                ti.setWallBorderN(x, y + 1, borderType.W);
                ti.setWallBorderS(x, y + 1, borderType.None);
                ti.setWallBorderE(x, y + 1, borderType.None);
                ti.setWallBorderW(x, y + 1, borderType.MN);
                ti.setWallOverN(x, y + 1, borderType.E);
                ti.setWallOverS(x, y + 1, borderType.All); 
            }
            else
            {
                ti.setWall(x, y, 1);

                ti.setWallTop(x, y + 1, 55);
                ti.setWallBorderN(x, y + 1, borderType.W);
                ti.setWallBorderS(x, y + 1, borderType.W);
                ti.setWallBorderE(x, y + 1, borderType.None);
                ti.setWallBorderW(x, y + 1, borderType.MN);
                ti.setWallOverN(x, y + 1, borderType.E);
                ti.setWallOverS(x, y + 1, borderType.All);
            }
        }

        // Third chain. These are exact patterns over w1 to w6 for combinations the first chain's
        // inner branches skip or need to replace. Example: w1, w2, w4 and w5 true, w3 and w6
        // false. The first chain matches no inner branch and the second needs w3, so this block is
        // the only writer, giving wall 2 and top 56.
        if (w1 && w2 && !w3 && w4 && w5 && !w6)
        {
            ti.setWall(x, y, 2);

            ti.setWallTop(x, y + 1, 56);
            ti.setWallBorderN(x, y + 1, borderType.All);
            ti.setWallBorderS(x, y + 1, borderType.E);
            ti.setWallBorderE(x, y + 1, borderType.None);
            ti.setWallBorderW(x, y + 1, borderType.None);
            ti.setWallOverN(x, y + 1, borderType.None);
            ti.setWallOverS(x, y + 1, borderType.All);
        } else if (w1 && w2 && !w3 && w4 && !w5 && w6)
        {
            // Mirror of the case above, with w6 set and w5 clear, giving wall 3 and top 57.
            ti.setWall(x, y, 3);

            ti.setWallTop(x, y + 1, 57);
            ti.setWallBorderN(x, y + 1, borderType.All);
            ti.setWallBorderS(x, y + 1, borderType.W);
            ti.setWallBorderE(x, y + 1, borderType.None);
            ti.setWallBorderW(x, y + 1, borderType.None);
            ti.setWallOverN(x, y + 1, borderType.None);
            ti.setWallOverS(x, y + 1, borderType.All);
        } else if (w1 && w2 && w3 && w4 && w5 && !w6)
        {
            // Fills the w1 && w2 && w3 case with w4 and w5 set and w6 clear, which the first chain
            // leaves unwritten. It also replaces any top 49 the second chain wrote for it when w7
            // and w8 are clear.
            ti.setWall(x, y, 2);
            
            ti.setWallTop(x, y + 1, 58);
            ti.setWallBorderN(x, y + 1, borderType.None);
            ti.setWallBorderS(x, y + 1, borderType.E);
            ti.setWallBorderE(x, y + 1, borderType.None);
            ti.setWallBorderW(x, y + 1, borderType.None);
            ti.setWallOverN(x, y + 1, borderType.All);
            ti.setWallOverS(x, y + 1, borderType.All);
        }
        else if (w1 && w2 && w3 && w4 && !w5 && w6)
        {
            // Mirror with w6 set and w5 clear. Together with the w1, w2, w3, w4 and w6 case, the
            // first and second chains can already have written wall 5 before this turns it into 3.
            ti.setWall(x, y, 3);
            
            ti.setWallTop(x, y + 1, 59);
            ti.setWallBorderN(x, y + 1, borderType.None);
            ti.setWallBorderS(x, y + 1, borderType.W);
            ti.setWallBorderE(x, y + 1, borderType.None);
            ti.setWallBorderW(x, y + 1, borderType.None);
            ti.setWallOverN(x, y + 1, borderType.All);
            ti.setWallOverS(x, y + 1, borderType.All);
        }

        // Fourth chain. These are full eight-flag patterns and are checked last, so a match
        // replaces every earlier chain. Example: w1 to w5 and w7 set, w6 and w8 clear. The first
        // chain writes nothing. The second chain's w7-only else writes wall 1 and top 54. The
        // third writes wall 2 and top 58. This block ends with wall 2 and top 54, with the same
        // borders the second chain chose.
        if (w1 && w2 && w3 && w4 && w5 && !w6 && w7 && !w8)
        {
            ti.setWall(x, y, 2);

            ti.setWallTop(x, y + 1, 54);
            ti.setWallBorderN(x, y + 1, borderType.E);
            ti.setWallBorderS(x, y + 1, borderType.E);
            ti.setWallBorderE(x, y + 1, borderType.MN);
            ti.setWallBorderW(x, y + 1, borderType.None);
            ti.setWallOverN(x, y + 1, borderType.W);
            ti.setWallOverS(x, y + 1, borderType.All);
        } else if (w1 && w2 && w3 && w4 && !w5 && w6 && !w7 && w8)
        {
            // Mirror of the pattern above with w6 and w8 in place of w5 and w7, giving wall 3 and
            // top 55.
            ti.setWall(x, y, 3);

            ti.setWallTop(x, y + 1, 55);
            ti.setWallBorderN(x, y + 1, borderType.W);
            ti.setWallBorderS(x, y + 1, borderType.W);
            ti.setWallBorderE(x, y + 1, borderType.None);
            ti.setWallBorderW(x, y + 1, borderType.MN);
            ti.setWallOverN(x, y + 1, borderType.E);
            ti.setWallOverS(x, y + 1, borderType.All);
        } else if (w1 && !w2 && w3 && !w4 && !w5 && w6 && w7 && !w8)
        {
            // The second chain does not match this shape because w7 is set, so the first chain's
            // top 10 would stand. This branch gives it the values that the second chain's w1 &&
            // !w2 && w3 branch writes when w7 is clear.
            ti.setWall(x, y, 2);
            
            ti.setWallTop(x, y + 1, 14);
            ti.setWallBorderN(x, y + 1, borderType.E);
            ti.setWallBorderS(x, y + 1, borderType.ME);
            ti.setWallBorderE(x, y + 1, borderType.MN);
            ti.setWallBorderW(x, y + 1, borderType.MAll);
            ti.setWallOverN(x, y + 1, borderType.M);
            ti.setWallOverS(x, y + 1, borderType.E);
        } else if (!w1 && w2 && w3 && !w4 && w5 && !w6 && !w7 && w8)
        {
            // Mirror shape. w8 blocks the second chain, so this writes the top-15 values of the
            // second chain's !w1 && w2 && w3 branch over the first chain's top 11.
            ti.setWall(x, y, 3);

            ti.setWallTop(x, y + 1, 15);
            ti.setWallBorderN(x, y + 1, borderType.W);
            ti.setWallBorderS(x, y + 1, borderType.MW);
            ti.setWallBorderE(x, y + 1, borderType.MAll);
            ti.setWallBorderW(x, y + 1, borderType.MN);
            ti.setWallOverN(x, y + 1, borderType.M);
            ti.setWallOverS(x, y + 1, borderType.W);
        } else if (w1 && w2 && w3 && w4 && !w5 && w6 && w7 && !w8)
        {
            // Here the second chain's w7-only w6 branch would end at wall 5 and top 38. This
            // replaces them with wall 3 and top 36, and the S border becomes W instead of None.
            ti.setWall(x, y, 3);

            ti.setWallTop(x, y + 1, 36);
            ti.setWallBorderN(x, y + 1, borderType.E);
            ti.setWallBorderS(x, y + 1, borderType.W);
            ti.setWallBorderE(x, y + 1, borderType.MN);
            ti.setWallBorderW(x, y + 1, borderType.None);
            ti.setWallOverN(x, y + 1, borderType.W);
            ti.setWallOverS(x, y + 1, borderType.All);
        } else if (w1 && w2 && w3 && w4 && w5 && !w6 && !w7 && w8)
        {
            // With w8 set and w6 clear, the second chain's else writes wall 1 and top 55 and the
            // third chain writes top 58. This ends at wall 2 and top 37.
            ti.setWall(x, y, 2);

            ti.setWallTop(x, y + 1, 37);
            ti.setWallBorderN(x, y + 1, borderType.W);
            ti.setWallBorderS(x, y + 1, borderType.E);
            ti.setWallBorderE(x, y + 1, borderType.None);
            ti.setWallBorderW(x, y + 1, borderType.MN);
            ti.setWallOverN(x, y + 1, borderType.E);
            ti.setWallOverS(x, y + 1, borderType.All);
        } else if (w1 && w2 && w3 && w4 && w5 && !w6 && !w7 && !w8)
        {
            // w7 and w8 both clear. The second chain writes top 49, the third replaces it with 58,
            // and this block settles on wall 2 and top 52.
            ti.setWall(x, y, 2);

            ti.setWallTop(x, y + 1, 52);
            ti.setWallBorderN(x, y + 1, borderType.EW);
            ti.setWallBorderS(x, y + 1, borderType.E);
            ti.setWallBorderE(x, y + 1, borderType.MN);
            ti.setWallBorderW(x, y + 1, borderType.MN);
            ti.setWallOverN(x, y + 1, borderType.M);
            ti.setWallOverS(x, y + 1, borderType.All);
        } else if (w1 && w2 && w3 && w4 && !w5 && w6 && !w7 && !w8)
        {
            // Mirror of the case above, ending at wall 3 and top 53.
            ti.setWall(x, y, 3);

            ti.setWallTop(x, y + 1, 53);
            ti.setWallBorderN(x, y + 1, borderType.EW);
            ti.setWallBorderS(x, y + 1, borderType.W);
            ti.setWallBorderE(x, y + 1, borderType.MN);
            ti.setWallBorderW(x, y + 1, borderType.MN);
            ti.setWallOverN(x, y + 1, borderType.M);
            ti.setWallOverS(x, y + 1, borderType.All);
        } else if (w1 && !w2 && w3 && !w4 && !w5 && !w6 && w7 && !w8)
        {
            // Same values as the w1, w3, w6, w7 pattern above. The two patterns differ only in w6.
            ti.setWall(x, y, 2);
            
            ti.setWallTop(x, y + 1, 14);
            ti.setWallBorderN(x, y + 1, borderType.E);
            ti.setWallBorderS(x, y + 1, borderType.ME);
            ti.setWallBorderE(x, y + 1, borderType.MN);
            ti.setWallBorderW(x, y + 1, borderType.MAll);
            ti.setWallOverN(x, y + 1, borderType.M);
            ti.setWallOverS(x, y + 1, borderType.E);
        } else if (!w1 && w2 && w3 && !w4 && !w5 && !w6 && !w7 && w8)
        {
            // Same values as the w2, w3, w5, w8 pattern above. The two patterns differ only in w5.
            ti.setWall(x, y, 3);

            ti.setWallTop(x, y + 1, 15);
            ti.setWallBorderN(x, y + 1, borderType.W);
            ti.setWallBorderS(x, y + 1, borderType.MW);
            ti.setWallBorderE(x, y + 1, borderType.MAll);
            ti.setWallBorderW(x, y + 1, borderType.MN);
            ti.setWallOverN(x, y + 1, borderType.M);
            ti.setWallOverS(x, y + 1, borderType.W);
        } else if (w1 && !w2 && w3 && w4 && w5 && !w6 && w7 && !w8)
        {
            // The first chain's w1 && !w2 && w3 else branch writes wall 2 and top 46. This raises
            // it to wall 6 and top 34, the second chain's w6 values.
            ti.setWall(x, y, 6);

            ti.setWallTop(x, y + 1, 34);
            ti.setWallBorderN(x, y + 1, borderType.E);
            ti.setWallBorderS(x, y + 1, borderType.None);
            ti.setWallBorderE(x, y + 1, borderType.MN);
            ti.setWallBorderW(x, y + 1, borderType.MAll);
            ti.setWallOverN(x, y + 1, borderType.M);
            ti.setWallOverS(x, y + 1, borderType.E);
        }
        else if (!w1 && w2 && w3 && w4 && !w5 && w6 && !w7 && w8)
        {
            // Mirror shape, raised to wall 7 and top 35.
            ti.setWall(x, y, 7);

            ti.setWallTop(x, y + 1, 35);
            ti.setWallBorderN(x, y + 1, borderType.W);
            ti.setWallBorderS(x, y + 1, borderType.None);
            ti.setWallBorderE(x, y + 1, borderType.MAll);
            ti.setWallBorderW(x, y + 1, borderType.MN);
            ti.setWallOverN(x, y + 1, borderType.M);
            ti.setWallOverS(x, y + 1, borderType.W);
        } else if (w1 && !w2 && w3 && w4 && !w5 && w6 && w7 && !w8)
        {
            // Gives the same output as the w5-set pattern two branches above.
            ti.setWall(x, y, 6);
            
            ti.setWallTop(x, y + 1, 34);
            ti.setWallBorderN(x, y + 1, borderType.E);
            ti.setWallBorderS(x, y + 1, borderType.None);
            ti.setWallBorderE(x, y + 1, borderType.MN);
            ti.setWallBorderW(x, y + 1, borderType.MAll);
            ti.setWallOverN(x, y + 1, borderType.M);
            ti.setWallOverS(x, y + 1, borderType.E);
        } else if (!w1 && w2 && w3 && w4 && w5 && !w6 && !w7 && w8)
        {
            // Gives the same output as the mirror pattern with w6 and w8 set.
            ti.setWall(x, y, 7);

            ti.setWallTop(x, y + 1, 35);
            ti.setWallBorderN(x, y + 1, borderType.W);
            ti.setWallBorderS(x, y + 1, borderType.None);
            ti.setWallBorderE(x, y + 1, borderType.MAll);
            ti.setWallBorderW(x, y + 1, borderType.MN);
            ti.setWallOverN(x, y + 1, borderType.M);
            ti.setWallOverS(x, y + 1, borderType.W);
        } else if (!w1 && w2 && !w3 && w4 && w5 && !w6 && !w7 && w8)
        {
            // w3 is clear here, so neither the second nor the fourth chain's earlier entries
            // apply. The first chain's !w1 && w2 branch writes wall 7 and top 23 for w5, and this
            // replaces them with wall 5 and top 38.
            ti.setWall(x, y, 5);

            ti.setWallTop(x, y + 1, 38);
            ti.setWallBorderN(x, y + 1, borderType.E);
            ti.setWallBorderS(x, y + 1, borderType.None);
            ti.setWallBorderE(x, y + 1, borderType.MN);
            ti.setWallBorderW(x, y + 1, borderType.None);
            ti.setWallOverN(x, y + 1, borderType.W);
            ti.setWallOverS(x, y + 1, borderType.All);
        } else if (w1 && !w2 && !w3 && w4 && !w5 && w6 && w7 && !w8)
        {
            // Mirror of the case above. The first chain's w6 branch writes wall 6 and top 22, and
            // this replaces them with wall 5 and top 39.
            ti.setWall(x, y, 5);

            ti.setWallTop(x, y + 1, 39);
            ti.setWallBorderN(x, y + 1, borderType.W);
            ti.setWallBorderS(x, y + 1, borderType.None);
            ti.setWallBorderE(x, y + 1, borderType.None);
            ti.setWallBorderW(x, y + 1, borderType.MN);
            ti.setWallOverN(x, y + 1, borderType.E);
            ti.setWallOverS(x, y + 1, borderType.All);
        } else if (!w1 && w2 && w3 && w4 && !w5 && w6 && !w7 && w8)
        {
            ti.setWall(x, y, 3);

            ti.setWallTop(x, y + 1, 50);
            ti.setWallBorderN(x, y + 1, borderType.W);
            ti.setWallBorderS(x, y + 1, borderType.W);
            ti.setWallBorderE(x, y + 1, borderType.MAll);
            ti.setWallBorderW(x, y + 1, borderType.MN);
            ti.setWallOverN(x, y + 1, borderType.M);
            ti.setWallOverS(x, y + 1, borderType.W);
        } else if (w1 && !w2 && w3 && w4 && w5 && !w6 && w7 && !w8)
        {
            ti.setWall(x, y, 2);

            ti.setWallTop(x, y + 1, 51);
            ti.setWallBorderN(x, y + 1, borderType.E);
            ti.setWallBorderS(x, y + 1, borderType.E);
            ti.setWallBorderE(x, y + 1, borderType.MN);
            ti.setWallBorderW(x, y + 1, borderType.MAll);
            ti.setWallOverN(x, y + 1, borderType.M);
            ti.setWallOverS(x, y + 1, borderType.E);
        } else if (w1 && !w2 && !w3 && w4 && !w5 && w6 && w7 && !w8)
        {
            ti.setWall(x, y, 6);

            ti.setWallTop(x, y + 1, 22);
            ti.setWallBorderN(x, y + 1, borderType.ME);
            ti.setWallBorderS(x, y + 1, borderType.None);
            ti.setWallBorderE(x, y + 1, borderType.None);
            ti.setWallBorderW(x, y + 1, borderType.MS);
            ti.setWallOverN(x, y + 1, borderType.None);
            ti.setWallOverS(x, y + 1, borderType.E);
        } else if (!w1 && w2 && !w3 && w4 && w5 && !w6 && !w7 && w8)
        {
            ti.setWall(x, y, 7);

            ti.setWallTop(x, y + 1, 23);
            ti.setWallBorderN(x, y + 1, borderType.MW);
            ti.setWallBorderS(x, y + 1, borderType.None);
            ti.setWallBorderE(x, y + 1, borderType.MS);
            ti.setWallBorderW(x, y + 1, borderType.None);
            ti.setWallOverN(x, y + 1, borderType.None);
            ti.setWallOverS(x, y + 1, borderType.W);
        }
    }

    /// <summary>
    /// Rewrites the wall at (x, y) and the top at (x, y + 1) for a wall cell next to a door, keyed
    /// on the top value already stored at (x, y + 1). Where a branch separates sides, nearDoor 1
    /// chooses one side and any other value chooses the other. Every tested tile value is one that
    /// SetupWalls passes to setWallTop. Any other stored value changes nothing unless nearDoor is
    /// 3.
    /// </summary>
    public void setupWallNearDoor(int x, int y, int nearDoor)
    {
        // This is the two-argument WallExist, not the SameType test SetupWalls uses. A cell that
        // fails it is left alone entirely, including the nearDoor 3 block.
        if (ti.WallExist(x, y))
        {
            // Requires y + 1 to be a valid row of tileArray. The value read is the stored top
            // value of the cell above, not the wall index at (x, y).
            int tile = ti.tileArray[x, y + 1].wallTileBeforeOffsetTop;

            // The isolated-column case that SetupWalls writes as 00. nearDoor 1 puts the S side
            // marker on E, and any other value puts it on W.
            if (tile == 0)
            {
                
                if (nearDoor == 1)
                {
                    //Start/End Pillar with Door
                    ti.setWall(x, y, 2);

                    ti.setWallTop(x, y + 1, 40);
                    ti.setWallBorderN(x, y + 1, borderType.ME);
                    ti.setWallBorderS(x, y + 1, borderType.ME);
                    ti.setWallBorderE(x, y + 1, borderType.None);
                    ti.setWallBorderW(x, y + 1, borderType.MS);
                    ti.setWallOverN(x, y + 1, borderType.None);
                    ti.setWallOverS(x, y + 1, borderType.E);
                    ti.setWallBorderSideE(x,y + 1, borderType.S);
                }
                else
                {
                    //Start/End Pillar with Door
                    ti.setWall(x, y, 3);

                    ti.setWallTop(x, y + 1, 48);
                    ti.setWallBorderN(x, y + 1, borderType.MW);
                    ti.setWallBorderS(x, y + 1, borderType.MW);
                    ti.setWallBorderE(x, y + 1, borderType.MS);
                    ti.setWallBorderW(x, y + 1, borderType.None);
                    ti.setWallOverN(x, y + 1, borderType.None);
                    ti.setWallOverS(x, y + 1, borderType.W);
                    ti.setWallBorderSideW(x,y + 1, borderType.S);
                }
            }
            else if (tile == 2)
            {
                //Both Sides
                ti.setWall(x, y, 1);

                // nearDoor is ignored here. A top of 2 always becomes 6 with its side marker on W.
                ti.setWallTop(x, y + 1, 6);
                ti.setWallBorderN(x, y + 1, borderType.All);
                ti.setWallBorderS(x, y + 1, borderType.All);
                ti.setWallBorderE(x, y + 1, borderType.None);
                ti.setWallBorderW(x, y + 1, borderType.None);

                ti.setWallOverN(x, y + 1, borderType.None);
                ti.setWallOverS(x, y + 1, borderType.All);
                ti.setWallBorderSideW(x,y + 1, borderType.S);
            }
            else if (tile == 3)
            {
                    ti.setWall(x, y, 1);

                    // nearDoor is ignored here. A top of 3 becomes 7 with the marker on E, the
                    // opposite side from the tile 2 case.
                    ti.setWallTop(x, y + 1, 7);
                    ti.setWallBorderN(x, y + 1, borderType.All);
                    ti.setWallBorderS(x, y + 1, borderType.All);
                    ti.setWallBorderE(x, y + 1, borderType.None);
                    ti.setWallBorderW(x, y + 1, borderType.None);

                    ti.setWallOverN(x, y + 1, borderType.None);
                    ti.setWallOverS(x, y + 1, borderType.All);
                    ti.setWallBorderSideE(x,y + 1, borderType.S);
            }
            else if (tile == 20)
            {
                // Same split as tile 0, but the S border becomes E or W instead of ME or MW,
                // matching the difference between SetupWalls' tops 20 and 0.
                if (nearDoor == 1)
                {
                    //Top Left Door Add
                    ti.setWall(x, y, 2);

                    ti.setWallTop(x, y + 1, 40);
                    ti.setWallBorderN(x, y + 1, borderType.ME);
                    ti.setWallBorderS(x, y + 1, borderType.E);
                    ti.setWallBorderE(x, y + 1, borderType.None);
                    ti.setWallBorderW(x, y + 1, borderType.MS);
                    ti.setWallOverN(x, y + 1, borderType.None);
                    ti.setWallOverS(x, y + 1, borderType.E);
                    ti.setWallBorderSideE(x,y + 1, borderType.S);
                }
                else
                {
                    //Top Right Door Add
                    ti.setWall(x, y, 3);
                    ti.setWallTop(x, y + 1, 48);
                    ti.setWallBorderN(x, y + 1, borderType.MW);
                    ti.setWallBorderS(x, y + 1, borderType.W);
                    ti.setWallBorderE(x, y + 1, borderType.MS);
                    ti.setWallBorderW(x, y + 1, borderType.None);
                    ti.setWallOverN(x, y + 1, borderType.None);
                    ti.setWallOverS(x, y + 1, borderType.W);
                    ti.setWallBorderSideW(x,y + 1, borderType.S);
                }
            }
            else if (tile == 22)
            {
                //Left Edge Door Top
                ti.setWall(x, y, 1);

                // nearDoor is ignored. Top 22 becomes 26 with the marker on E, and the next branch
                // maps 23 to 27 with the marker on W.
                ti.setWallTop(x, y + 1, 26);
                ti.setWallBorderN(x, y + 1, borderType.ME);
                ti.setWallBorderS(x, y + 1, borderType.None);
                ti.setWallBorderE(x, y + 1, borderType.None);
                ti.setWallBorderW(x, y + 1, borderType.MS);
                ti.setWallOverN(x, y + 1, borderType.None);
                ti.setWallOverS(x, y + 1, borderType.E);
                ti.setWallBorderSideE(x,y + 1, borderType.S);
            }
            else if (tile == 23)
            {
                //Right Edge Door Top
                ti.setWall(x, y, 1);

                ti.setWallTop(x, y + 1, 27);
                ti.setWallBorderN(x, y + 1, borderType.MW);
                ti.setWallBorderS(x, y + 1, borderType.None);
                ti.setWallBorderE(x, y + 1, borderType.MS);
                ti.setWallBorderW(x, y + 1, borderType.None);
                ti.setWallOverN(x, y + 1, borderType.None);
                ti.setWallOverS(x, y + 1, borderType.W);
                ti.setWallBorderSideW(x,y + 1, borderType.S);
            }
            else if ( tile == 8 )
            {
                if ( nearDoor == 1 )
                {
                    //Left Side of Pillar Top
                    ti.setWall(x, y, 2);

                    // Only N, S, E and OverS are set here, and N, S, W and OverS in the else. The
                    // other border and over values are not rewritten by this branch.
                    ti.setWallTop(x, y + 1, 4);
                    ti.setWallBorderN(x, y + 1, borderType.E);
                    ti.setWallBorderS(x, y + 1, borderType.ME);
                    ti.setWallBorderE(x, y + 1, borderType.MN);

                    ti.setWallOverS(x, y + 1, borderType.E);
                    ti.setWallBorderSideE(x,y + 1, borderType.S);
                }
                else
                {
                    //Right Side Of Pillar Top
                    ti.setWall(x, y, 3);

                    ti.setWallTop(x, y + 1, 12);
                    ti.setWallBorderN(x, y + 1, borderType.W);
                    ti.setWallBorderS(x, y + 1, borderType.MW);
                    ti.setWallBorderW(x, y + 1, borderType.MN);
                    ti.setWallOverS(x, y + 1, borderType.W);
                    ti.setWallBorderSideW(x,y + 1, borderType.S);
                }
            } 
            else if ( tile == 28 )
            {
                if ( nearDoor == 1 )
                {
                    //Left Side of Pillar Bottom 
                    ti.setWall(x, y, 2);

                    // This branch sets fewer values than the tile 8 branch. The S border is not
                    // rewritten on either side, and each side rewrites only N, OverS and one side
                    // border.
                    ti.setWallTop(x, y + 1, 24);
                    ti.setWallBorderN(x, y + 1, borderType.E);
                    ti.setWallBorderE(x, y + 1, borderType.MN);

                    ti.setWallOverS(x, y + 1, borderType.E);
                    ti.setWallBorderSideE(x,y + 1, borderType.S);
                }
                else
                {
                    //Right Side of Pillar Bottom 
                    ti.setWall(x, y, 3);

                    ti.setWallTop(x, y + 1, 32);
                    ti.setWallBorderN(x, y + 1, borderType.W);
                    ti.setWallBorderW(x, y + 1, borderType.MN);
                    ti.setWallOverS(x, y + 1, borderType.W);
                    ti.setWallBorderSideW(x,y + 1, borderType.S);
                }
            } 
            else if (tile == 14)
            {
                
                //Bottom Edge Left Door
                ti.setWall(x, y, 1);

                // nearDoor is ignored. Top 14 becomes 17 with a W marker, and top 15 below becomes
                // 16 with an E marker.
                ti.setWallTop(x, y + 1, 17);
                ti.setWallBorderN(x, y + 1, borderType.EW);
                ti.setWallBorderW(x, y + 1, borderType.MN);

                ti.setWallOverS(x, y + 1, borderType.All);
                ti.setWallBorderSideW(x,y + 1, borderType.S);

            }
            else if (tile == 15)
            {
                
                //Bottom Edge Right Door
                ti.setWall(x, y, 1);

                ti.setWallTop(x, y + 1, 16);
                ti.setWallBorderN(x, y + 1, borderType.EW);
                ti.setWallBorderE(x, y + 1, borderType.MN);
                ti.setWallOverS(x, y + 1, borderType.All);
                ti.setWallBorderSideE(x,y + 1, borderType.S);
            }
            else if (tile == 34)
            {
                //Top Edge Left Door
                ti.setWall(x, y, 1);

                // Tiles 34, 35, 50 and 51 each set N to EW, OverS to All and one side border.
                // Tiles 50 and 51 also rewrite S as EW.
                ti.setWallTop(x, y + 1, 62);
                ti.setWallBorderN(x, y + 1, borderType.EW);
                ti.setWallBorderW(x, y + 1, borderType.MN);
                ti.setWallOverS(x, y + 1, borderType.All);
                ti.setWallBorderSideW(x,y + 1, borderType.S);
            }
            else if (tile == 35)
            {
                //Top Edge Right Door
                ti.setWall(x, y, 1);

                ti.setWallTop(x, y + 1, 63);
                ti.setWallBorderN(x, y + 1, borderType.EW);
                ti.setWallBorderE(x, y + 1, borderType.MN);
                ti.setWallOverS(x, y + 1, borderType.All);
                ti.setWallBorderSideE(x,y + 1, borderType.S);
            }
            else if (tile == 50)
            {
                //Top Edge Left Door
                ti.setWall(x, y, 1);

                ti.setWallTop(x, y + 1, 61);
                ti.setWallBorderN(x, y + 1, borderType.EW);
                ti.setWallBorderS(x, y + 1, borderType.EW);
                ti.setWallBorderW(x, y + 1, borderType.MN);

                ti.setWallOverS(x, y + 1, borderType.All);
                ti.setWallBorderSideW(x,y + 1, borderType.S);
            }
            else if (tile == 51)
            {
                //Top Edge Right Door
                ti.setWall(x, y, 1);

                ti.setWallTop(x, y + 1, 60);
                ti.setWallBorderN(x, y + 1, borderType.EW);
                ti.setWallBorderS(x, y + 1, borderType.EW);
                ti.setWallBorderE(x, y + 1, borderType.MN);
                ti.setWallOverS(x, y + 1, borderType.All);
                ti.setWallBorderSideE(x,y + 1, borderType.S); 
            }
            // This is a separate if after the tile chain. With nearDoor 3 the tile branch runs
            // first and takes its non-1 side, then this block rewrites the wall, the top, all four
            // borders, both overs and both side markers. That covers every setter the tile
            // branches call, so the result is the same for any stored top value once WallExist has
            // passed.
            if (nearDoor == 3)
            {
                //Right Hand Edge With Door
                ti.setWall(x, y, 1);

                ti.setWallTop(x, y + 1, 40);
                ti.setWallBorderN(x, y + 1, borderType.All);
                ti.setWallBorderS(x, y + 1, borderType.All);
                ti.setWallBorderE(x, y + 1, borderType.None);
                ti.setWallBorderW(x, y + 1, borderType.None);

                ti.setWallOverN(x, y + 1, borderType.None);
                ti.setWallOverS(x, y + 1, borderType.All);
                ti.setWallBorderSideE(x, y + 1, borderType.S);
                ti.setWallBorderSideW(x, y + 1, borderType.S);
            }
        }
    }

    /// <summary>
    /// Writes shadow indices into the three cells to the right of (x, y), above it and above-right
    /// of it, based on which of its eight neighbours count as Shadow. The neighbour offsets are
    /// those of w1 to w8 in SetupWalls. The ifs are independent, so each target cell takes the
    /// value of the last test that matches. (x, y) itself is only read for its wall value, never
    /// written.
    /// </summary>
    public void SetupShadows(int x, int y)
    {
        bool w1 = ti.WallExist(x + 1, y, tileExistType.Shadow);
        bool w2 = ti.WallExist(x - 1, y, tileExistType.Shadow);
        bool w3 = ti.WallExist(x, y + 1, tileExistType.Shadow);
        bool w4 = ti.WallExist(x, y - 1, tileExistType.Shadow);
        bool w5 = ti.WallExist(x - 1, y - 1, tileExistType.Shadow);
        bool w6 = ti.WallExist(x + 1, y - 1, tileExistType.Shadow);
        bool w7 = ti.WallExist(x - 1, y + 1, tileExistType.Shadow);
        bool w8 = ti.WallExist(x + 1, y + 1, tileExistType.Shadow);

        // Right cell when it, the cell below and the cell below-right are all non-shadow. The 9 is
        // written first and then replaced by 28 when this cell's stored wall value is one of 1,
        // 24, 25 or 28. For example, a stored 24 leaves 28.
        if (!w1 && !w4 && !w6)
        {
            ti.setShadow(x + 1, y, 9);
            TileData tile = ti.tileArray[x, y];
            if (tile.wallTileBeforeOffset == 1 || tile.wallTileBeforeOffset == 24 || tile.wallTileBeforeOffset == 25 || tile.wallTileBeforeOffset == 28)
            {
                ti.setShadow(x + 1, y, 28);
            }
        }
        // Cannot overlap the block above because the two need opposite w4. When w6 is also set,
        // the !w1 && w6 test further down replaces this 7 with 12.
        if (!w1 && w4)
        {
            ti.setShadow(x + 1, y, 7);
        }
        
        // Above-right cell. It uses the same list of wall values as the right cell to choose 29
        // over 10.
        if (!w8 && !w1 && !w3)
        {
            TileData tile = ti.tileArray[x, y];
            ti.setShadow(x + 1, y + 1, 10);
            if (tile.wallTileBeforeOffset == 1 || tile.wallTileBeforeOffset == 24 || tile.wallTileBeforeOffset == 25 || tile.wallTileBeforeOffset == 28)
            {
                ti.setShadow(x + 1, y + 1, 29);
            }
        }
        // The three tests that write (x+1, y+1) split on w1 and w8 and never overlap. When w1 is
        // set and w8 is not, none of them writes that cell.
        if (w8 && !w1)
        {
            ti.setShadow(x + 1, y + 1, 10);
        }

        // Cell above, with w3 clear. These tests run in order. w2 set gives 5 and w2 clear gives
        // 11, then w7 set replaces either with 12. For example, w2 and w7 set with w3 clear ends
        // at 12.
        if (!w3 && w2)
        {
            ti.setShadow(x, y + 1, 5);
        }
        if (w1 && !w3 && !w2)
        {
            ti.setShadow(x, y + 1, 11);
        }
        if (!w2 && !w3)
        {
            ti.setShadow(x, y + 1, 11);
        }
        if (w7 && !w3)
        {
            ti.setShadow(x, y + 1, 12);
        }

        // Right cell again. This overrides the 7 from the w4 test when both w4 and w6 are set. It
        // cannot clash with the 9 or 28 block, which needs w6 clear.
        if (!w1 && w6)
        {
            ti.setShadow(x + 1, y, 12);
        }
        if (w1 && w8 && !w3)
        {
            ti.setShadow(x + 1, y + 1, 30);
        }

     

        // Last say on the right cell, using ShadowOtherWall and SameType tests instead of the
        // Shadow flags above. Every outcome needs (x+1, y) to be ShadowOtherWall. If (x, y-1) is
        // SameType and (x+1, y-1) is not ShadowOtherWall, it gets 32. If (x, y-1) is not SameType,
        // it gets 34. The remaining case, (x, y-1) SameType with (x+1, y-1) also ShadowOtherWall,
        // gets 33.
        if (ti.WallExist(x + 1, y, tileExistType.ShadowOtherWall) && !ti.WallExist(x + 1, y - 1, tileExistType.ShadowOtherWall) && ti.WallExist(x, y - 1, tileExistType.SameType))
        {
            ti.setShadow(x + 1, y, 32);

        }
        else if (ti.WallExist(x + 1, y, tileExistType.ShadowOtherWall) && !ti.WallExist(x, y - 1, tileExistType.SameType))
        {
            ti.setShadow(x + 1, y, 34);

        }
        else if (ti.WallExist(x + 1, y, tileExistType.ShadowOtherWall))
        {
            ti.setShadow(x + 1, y, 33);
        }
    }
}
