/// <summary>
/// Gives two names, NoWall and Open, for the same None wall material.
/// </summary>
public static class WallType
{
	public const TileData.wallMaterialType NoWall = TileData.wallMaterialType.None;

	public const TileData.wallMaterialType Open = TileData.wallMaterialType.None;
}
