// Stand-in for Vectrosity's VectorLine: a drawn line; the game only keeps lists of them.
namespace Vectrosity
{
	public class VectorLine
	{
	}
}
